/*
 * Drives the real MainForm in a shown window and checks that grid edits, deletions, sorting, the
 * default compiler box and the buttons reach the MainController singleton and the config file.
 * Controls are found by name through the base class, and Application.DoEvents is pumped after
 * actions whose effects arrive through queued window messages. Where the grid offers no public way
 * to raise an input event, its protected handler is invoked by reflection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Forms;
using Xunit;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Tests
{
    public class MainFormTests : EditorTestBase
    {
        /// <summary>
        /// DoEvents lets the new window handle the messages queued by Show before a test reads or
        /// edits its controls.
        /// </summary>
        private MainForm ShowForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The grid is taken as the first control in the upper panel of splitContainerMainUp, so
        /// another control placed before it there would be returned instead.
        /// </summary>
        private static DataGridView Grid(MainForm form)
        {
            return (DataGridView)Find<SplitContainer>(form, "splitContainerMainUp").Panel1.Controls[0];
        }

        /// <summary>
        /// Writes MSVC then GCC, with GCC as default and both folders existing, to the config file,
        /// then resets the controller so the file holds the only copy.
        /// </summary>
        private void SaveGccAndMsvc()
        {
            CompilerInformation gcc = new CompilerInformation("GCC", "3.4.5", this.ExistingFolder("gcc"), "GNU");
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("MSVC", "9.0", this.ExistingFolder("vc"), ""), gcc
            };
            MainController.Instance.DefaultCompiler = gcc;
            MainController.Instance.SaveConfigFile();
            MainController.Reset();
        }

        [Fact]
        public void TheWindowShowsTheLoadedListAndCancelClosesWithoutSaving()
        {
            this.SaveGccAndMsvc();
            MainController.Instance.LoadConfigFile();
            // Once loaded, the file is deleted so the final check can tell whether Cancel wrote it
            // again.
            File.Delete(MainController.ConfigFilename);
            MainForm form = this.ShowForm();

            DataGridView grid = Grid(form);
            Assert.Equal("MSVC", grid.Rows[0].Cells["Compiler"].Value);
            Assert.Equal("GCC", grid.Rows[1].Cells["Compiler"].Value);
            ComboBox defaultBox = Find<ComboBox>(form, "comboBoxDefaultCompiler");
            Assert.Equal(2, defaultBox.Items.Count);
            Assert.Equal("GCC (3.4.5)", ((CompilerInformation)defaultBox.SelectedItem).DisplayName);

            // Choosing index 0 sets the controller's default at once, before any button is
            // pressed.
            defaultBox.SelectedIndex = 0;
            Assert.Equal("MSVC (9.0)", MainController.Instance.DefaultCompiler.DisplayName);

            Find<Button>(form, "buttonCancel").PerformClick();
            Application.DoEvents();

            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(MainController.ConfigFilename));
        }

        [Fact]
        public void AnEditInTheBlankRowReachesTheController()
        {
            MainForm form = this.ShowForm();
            DataGridView grid = Grid(form);

            // The last row is the grid's blank row for new entries; editing its first cell opens
            // an editor whose first child is a ComboBox of compiler names.
            grid.CurrentCell = grid[0, grid.Rows.Count - 1];
            grid.BeginEdit(true);
            Application.DoEvents();
            ComboBox compilerBox = (ComboBox)grid.EditingControl.Controls[0];
            Assert.Contains("MSVC", compilerBox.Items.Cast<string>());
            compilerBox.Text = "MSVC";
            // Moving focus out of the grid ends the edit, and DoEvents lets the commit reach the
            // controller.
            Find<ComboBox>(form, "comboBoxDefaultCompiler").Focus();
            Application.DoEvents();

            Assert.Single(MainController.Instance.CompilerInformation, c => c.Name == "MSVC");
            Assert.Equal("MSVC", grid.Rows[0].Cells["Compiler"].Value);
            form.Close();
        }

        [Fact]
        public void AnEditInAGridSortedByItsHeaderReachesTheRowItShows()
        {
            MainController.Instance.CompilerInformation.Add(new CompilerInformation("MSVC", "9.0", "/vc", ""));
            MainForm form = this.ShowForm();
            DataGridView grid = Grid(form);

            // Sorted, the blank row comes first and the editor of the first cell moves to it.
            grid.Sort(grid.Columns["Compiler"], ListSortDirection.Ascending);
            Application.DoEvents();
            grid.EditingControl.Controls[0].Text = "GCC";
            Find<ComboBox>(form, "comboBoxDefaultCompiler").Focus();
            Application.DoEvents();

            // Empty names are filtered out; GCC landing after MSVC shows the edit reached the
            // blank row shown first, not the list's first entry.
            Assert.Equal(new[] { "MSVC", "GCC" }, MainController.Instance.CompilerInformation.Select(c => c.Name).Where(n => n != ""));
            form.Close();
        }

        [Fact]
        public void DeleteRemovesTheSelectedRow()
        {
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("GCC", "3.4.5", "/gcc", ""),
                new CompilerInformation("MSVC", "9.0", "/vc", ""),
                new CompilerInformation("MSVC", "10.0", "/vc10", "")
            };
            MainForm form = this.ShowForm();
            DataGridView grid = Grid(form);

            Find<Button>(form, "buttonOK").Focus();
            // A left mouse-down 5 pixels inside the header of row 0, raised through the protected
            // OnMouseDown, moves focus from the OK button into the grid so key events are handled
            // there.
            System.Drawing.Rectangle header = grid.GetCellDisplayRectangle(-1, 0, false);
            MethodInfo mouseDown = typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            mouseDown.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, header.X + 5, header.Y + 5, 0) });
            Assert.True(grid.ContainsFocus);
            // Selects only the given display row and raises Delete as key-down then key-up, as a
            // key press would.
            System.Action<int> deleteRow = rowIndex =>
            {
                grid.ClearSelection();
                grid.Rows[rowIndex].Selected = true;
                foreach (string keyEvent in new[] { "OnKeyDown", "OnKeyUp" })
                {
                    MethodInfo raise = typeof(DataGridView).GetMethod(keyEvent, BindingFlags.NonPublic | BindingFlags.Instance);
                    raise.Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
                }
            };
            deleteRow(0);
            Assert.DoesNotContain(MainController.Instance.CompilerInformation, c => c.Name == "GCC");

            // Sorted by version, the rows are the blank one, 10.0 and 9.0.
            grid.Sort(grid.Columns["Version"], ListSortDirection.Ascending);
            // In ascending string order "10.0" sorts before "9.0", so display row 2 is MSVC 9.0
            // and deleting it leaves 10.0 as the only named entry.
            deleteRow(2);

            Assert.Equal("10.0", Assert.Single(MainController.Instance.CompilerInformation, c => c.Name != "").Version);
            form.Close();
        }

        [Fact]
        public void AutodetectAddsTheDetectedCompilerOnce()
        {
            string vc = this.ExistingFolder("vc");
            MainForm form = this.ShowForm();

            // The detected path ends in a backslash and the button is clicked twice; the checks
            // show one entry, stored without the backslash.
            WithProductDir("9.0", vc + @"\", () =>
            {
                Find<Button>(form, "buttonAutodetect").PerformClick();
                Find<Button>(form, "buttonAutodetect").PerformClick();
            });

            Assert.Single(MainController.Instance.CompilerInformation, c => c.Version == "9.0" && c.Path == vc);
            Assert.Equal(vc, Grid(form).Rows[0].Cells["Path"].Value);
            form.Close();
        }

        [Fact]
        public void ReloadShowsTheFileAgainOrTheLoadError()
        {
            // The form is shown before the file is written, so its grid starts empty and only
            // Reload can bring in MSVC and GCC.
            MainForm form = this.ShowForm();
            this.SaveGccAndMsvc();

            Find<Button>(form, "buttonReload").PerformClick();
            Assert.Equal("GCC", Grid(form).Rows[1].Cells["Compiler"].Value);

            // Text that is not XML makes Reload show the load error as a single message rather
            // than letting it escape the click.
            File.WriteAllText(MainController.ConfigFilename, "not xml");
            Find<Button>(form, "buttonReload").PerformClick();
            Assert.StartsWith("Can not load configuration file", Assert.Single(Shown.Messages));
            form.Close();
        }

        [Fact]
        public void OkRefusesDoubleEntriesAndOtherwiseSavesAndCloses()
        {
            string gcc = this.ExistingFolder("gcc");
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("GCC", "3.4.5", gcc, ""),
                new CompilerInformation("GCC", "3.4.5", gcc, "")
            };
            MainForm form = this.ShowForm();

            // Two GCC 3.4.5 entries make OK show the duplicate error, leave the form open and
            // write no file.
            Find<Button>(form, "buttonOK").PerformClick();
            Assert.Contains("Multiple definition for: GCC 3.4.5", Assert.Single(Shown.Messages));
            Assert.False(form.IsDisposed);
            Assert.False(File.Exists(MainController.ConfigFilename));

            MainController.Instance.CompilerInformation.RemoveAt(1);
            // With the duplicate removed, OK saves and closes; DoEvents lets the close finish
            // before the form is checked.
            Find<Button>(form, "buttonOK").PerformClick();
            Application.DoEvents();

            Assert.True(form.IsDisposed);
            Assert.Contains("<Path>" + gcc + "</Path>", File.ReadAllText(MainController.ConfigFilename));
        }
    }
}
