using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controls
{
    /// <summary>
    /// Grid bound to a DataTable that swaps each cell's default editor for its own control, writes
    /// the value back on Leave and then calls SynchronizeData.
    /// </summary>
    internal class CustomDataGridView : DataGridView
    {
        private string columnCompilerName = "Compiler";
        private string columnVersionName = "Version";
        private string columnPathName = "Path";
        private string columnDescriptionName = "Description";
        /// <summary>
        /// Called after every committed edit or deletion. A null value means no listener and is
        /// skipped.
        /// </summary>
        private SynchronizeDataDelegate synchronizeData;
        private Dictionary<string, List<string>> compilers;
        /// <summary>
        /// True under Mono, whose DataGridView has no EditingPanel, gives the custom editors no
        /// focus and cannot be rebound while it changes the current cell or edits its new row.
        /// </summary>
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        public CustomDataGridView()
        {
            this.DataSource = new DataTable();

            this.Dock = DockStyle.Fill;
            this.MultiSelect = false;
            this.BackgroundColor = SystemColors.Control;
            this.EditMode = DataGridViewEditMode.EditOnEnter;
            this.AllowUserToOrderColumns = false;
            // Under Mono the table keeps one blank row at its end in place of the grid's new row,
            // and Delete is left to the KeyUp handler.
            this.AllowUserToAddRows = !isMono;
            this.AllowUserToDeleteRows = !isMono;
            if (isMono)
            {
                this.DataSourceChanged += new EventHandler(this.CustomDataGridView_DataSourceChanged);
                this.MouseDown += new MouseEventHandler(this.CustomDataGridView_MouseDown);
            }

            // event handler for editing controls
            this.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(EditingControlShowingHandler);
            // event handler for delete or backspace key
            this.KeyUp += new KeyEventHandler(this.CustomDataGridView_KeyUp);
            // event handler for enter
            this.Enter += new EventHandler(this.CustomDataGridView_Enter);
        }

        public SynchronizeDataDelegate SynchronizeData
        {
            get { return this.synchronizeData; }
            set { this.synchronizeData = value; }
        }

        /// <summary>
        /// Built once on first use and cached, so later changes to the settings are not seen.
        /// Entries are read as alternating compiler, version pairs, e.g. "A","1","A","2" gives A →
        /// [1, 2]. A pair with either part empty is dropped.
        /// </summary>
        private Dictionary<string, List<string>> Compilers
        {
            get
            {
                if (this.compilers == null)
                {
                    this.compilers = new Dictionary<string, List<string>>();
                    StringEnumerator enumerator = Settings.Default.SupportedCompilers.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string compiler = enumerator.Current;
                        enumerator.MoveNext();
                        string version = enumerator.Current;

                        if (!string.IsNullOrEmpty(compiler)
                              && !string.IsNullOrEmpty(version))
                        {
                            // A compiler named in several pairs collects all its versions in one
                            // list.
                            if (!this.compilers.ContainsKey(compiler))
                            {
                                this.compilers[compiler] = new List<string>();
                            }

                            this.compilers[compiler].Add(version);
                        }
                    }
                }

                return this.compilers;
            }
        }

        public delegate void SynchronizeDataDelegate();

        /// <summary>
        /// Every cell is set to "" rather than left as DBNull, so later reads with "as string" get
        /// text and not null.
        /// </summary>
        private void AddEmptyRow()
        {
            try
            {
                DataRow dr2 = (this.DataSource as DataTable).NewRow();
                for (int i_element = 0; i_element < dr2.ItemArray.Length; i_element++)
                {
                    dr2[i_element] = "";
                }

                (this.DataSource as DataTable).Rows.Add(dr2);
            }
            catch (Exception ex)
            {
                MessagesHandler.Instance.ShowError("Application Error", "Internal error in CustomDataGridView:AddEmptyRow.", ex);
            }
        }

        /// <summary>
        /// Gives the table index of the row shown at a grid row index: a grid sorted by a column
        /// header shows the rows in the order of the table's default view. An index past the
        /// table's rows, the grid's new row, is returned as it is.
        /// </summary>
        private int tableRowIndex(int gridRowIndex)
        {
            DataTable table = this.DataSource as DataTable;
            return gridRowIndex < table.Rows.Count ? table.Rows.IndexOf(table.DefaultView[gridRowIndex].Row) : gridRowIndex;
        }

        /// <summary>
        /// Under Mono, appends the blank row that stands in for the grid's new row.
        /// </summary>
        private void CustomDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            this.AddEmptyRow();
        }

        /// <summary>
        /// Under Mono, focuses the grid when it is clicked, e.g. on a row header, so that Delete
        /// reaches the KeyUp handler; a click while a cell editor has the focus changes nothing.
        /// </summary>
        private void CustomDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.ContainsFocus)
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Calls SynchronizeData after an editor has written its value. Mono raises Leave while it
        /// changes the current cell, where rebinding the grid fails, so there the call waits for
        /// the current message; while the cell is still in edit mode (focus went to another
        /// control, such as the OK button) it is made at once.
        /// </summary>
        private void synchronizeEdit()
        {
            if (this.SynchronizeData == null)
            {
                return;
            }

            if (!isMono || this.IsCurrentCellInEditMode)
            {
                this.SynchronizeData();
            }
            else
            {
                this.BeginInvoke(new MethodInvoker(this.synchronizeKeepingCurrentCell));
            }
        }

        /// <summary>
        /// Synchronizes, then puts the current cell back where the user moved it.
        /// </summary>
        private void synchronizeKeepingCurrentCell()
        {
            Point currentCellAddress = this.CurrentCellAddress;
            this.SynchronizeData();
            if (currentCellAddress.X >= 0 && currentCellAddress.Y >= 0 && currentCellAddress.Y < this.Rows.Count)
            {
                this.CurrentCell = this[currentCellAddress.X, currentCellAddress.Y];
            }
        }

        /// <summary>
        /// Deletes the selected row from the table on Delete or Backspace, then moves the selection
        /// to a neighbour.
        /// </summary>
        private void CustomDataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back)
            {
                return;
            }

            if (this.SelectedRows.Count <= 0)
            {
                return;
            }

            var selectedRowIndex = this.SelectedRows[0].Index;
            // Counted before removal. An index at or past this count is the grid's trailing new
            // row, which has no table row to remove.
            var rowsCount = (this.DataSource as DataTable).Rows.Count;
            if (selectedRowIndex < 0 || selectedRowIndex >= rowsCount)
            {
                return;
            }

            (this.DataSource as DataTable).Rows.RemoveAt(this.tableRowIndex(selectedRowIndex));

            if (this.SynchronizeData != null)
            {
                this.SynchronizeData();
            }

            // Selects the row above. If the first row was removed and others remain, the row that
            // moved up into index 0 is selected instead. E.g. deleting row 0 of 3 selects the new
            // row 0.
            if (selectedRowIndex > 0)
            {
                this.Rows[selectedRowIndex - 1].Selected = true;
            }
            else
            {
                if (selectedRowIndex < rowsCount - 1)
                {
                    this.Rows[selectedRowIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// Columns are looked up by name, so the bound table must already have these four columns
        /// when the grid first gets focus. The handler removes itself, so the widths are set only
        /// once.
        /// </summary>
        private void CustomDataGridView_Enter(object sender, EventArgs e)
        {
            this.Columns[this.columnCompilerName].Width = 70;
            this.Columns[this.columnVersionName].Width = 50;
            this.Columns[this.columnPathName].Width = 440;
            this.Columns[this.columnDescriptionName].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.Enter -= this.CustomDataGridView_Enter;
        }

        private void EditingControlShowingHandler(
          object sender,
          DataGridViewEditingControlShowingEventArgs args)
        {
            try
            {
                // The custom control is placed over the default editor, and any control left from
                // the previous cell is cleared and disposed first. Mono has no EditingPanel, so
                // there the custom control is hosted in the default editor, which covers the cell.
                Control editingHost = isMono ? args.Control : this.EditingPanel;
                List<Control> previousEditors = editingHost.Controls.Cast<Control>().ToList();
                editingHost.Controls.Clear();
                previousEditors.ForEach(previousEditor => previousEditor.Dispose());
                string sCurrentCellValue = "";
                // Falls back to the default editor's text when no cell is selected. Mono still
                // names the previous cell in SelectedCells here, so the current cell is read.
                if (isMono)
                {
                    sCurrentCellValue = this.CurrentCell.Value as string;
                }
                else if (this.SelectedCells.Count > 0)
                {
                    sCurrentCellValue = this.SelectedCells[0].Value as string;
                }
                else
                {
                    sCurrentCellValue = args.Control.Text;
                }

                if (this.CurrentCell.ColumnIndex == (this.DataSource as DataTable).Columns.IndexOf(this.columnCompilerName))
                {
                    // compiler column
                    var comboBoxCompiler = new ComboBox();
                    // The leading empty entry lets the user clear the cell.
                    comboBoxCompiler.Items.Add("");
                    comboBoxCompiler.Items.AddRange(this.Compilers.Keys.ToArray());
                    comboBoxCompiler.Text = sCurrentCellValue;
                    comboBoxCompiler.Dock = DockStyle.Fill;
                    comboBoxCompiler.BringToFront();
                    comboBoxCompiler.Leave += new EventHandler(this.cboxcompiler_Leave);
                    editingHost.Controls.Add(comboBoxCompiler);
                }
                else if (this.CurrentCell.ColumnIndex == (this.DataSource as DataTable).Columns.IndexOf(this.columnVersionName))
                {
                    // version column
                    var compilerValue = this.CurrentRow.Cells[0].Value as string;

                    // Stays empty when the row has no compiler or an unknown one, so only the
                    // blank entry is offered.
                    IEnumerable<string> versionValues = new List<string>();
                    if (!string.IsNullOrEmpty(compilerValue))
                    {
                        if (this.Compilers.ContainsKey(compilerValue))
                        {
                            versionValues = this.Compilers[compilerValue];
                        }
                    }

                    var comboBoxVersion = new ComboBox();
                    comboBoxVersion.Items.Add("");
                    comboBoxVersion.Items.AddRange(versionValues.ToArray());
                    comboBoxVersion.Text = sCurrentCellValue;
                    comboBoxVersion.Dock = DockStyle.Fill;
                    comboBoxVersion.BringToFront();
                    comboBoxVersion.Leave += new EventHandler(this.cboxversion_Leave);
                    editingHost.Controls.Add(comboBoxVersion as Control);
                }
                else if (this.CurrentCell.ColumnIndex == (this.DataSource as DataTable).Columns.IndexOf(this.columnPathName))
                {
                    // path column
                    TextBoxButtonControl textBoxLocal = new TextBoxButtonControl();
                    textBoxLocal.Path = sCurrentCellValue;
                    textBoxLocal.Dock = DockStyle.Fill;
                    textBoxLocal.Leave += new EventHandler(this.pathcontrol_Leave);
                    textBoxLocal.BringToFront();
                    editingHost.Controls.Add(textBoxLocal);
                }
                else if (this.CurrentCell.ColumnIndex == (this.DataSource as DataTable).Columns.IndexOf(this.columnDescriptionName))
                {
                    // description column
                    var textBoxDescription = new TextBox();
                    textBoxDescription.Text = sCurrentCellValue;
                    textBoxDescription.Dock = DockStyle.Fill;
                    textBoxDescription.Leave += new EventHandler(this.descriptionTextBox_Leave);
                    textBoxDescription.BringToFront();
                    editingHost.Controls.Add(textBoxDescription);
                }

                // Mono gives the custom control no focus, so it is focused once the message loop
                // has shown it; for the path control that is its text box, not its "..." button.
                if (isMono && this.IsHandleCreated && editingHost.Controls.Count > 0)
                {
                    Control editor = editingHost.Controls[0];
                    if (editor.Controls.ContainsKey("textBoxPath"))
                    {
                        editor = editor.Controls["textBoxPath"];
                    }

                    this.BeginInvoke(new Func<bool>(editor.Focus));
                }
            }
            catch (Exception exception)
            {
                string errorText = Resources.ErrorMsgDataGridViewShowingCellHandler;
                MessagesHandler.Instance.ShowError("Application Error", errorText, exception);
            }
        }

        private void pathcontrol_Leave(object sender, System.EventArgs e)
        {
            var newValue = (sender as TextBoxButtonControl).Path;
            // The target comes from the selection at the moment focus leaves, not from the cell
            // the editor was opened on.
            var rowIndex = this.tableRowIndex(this.SelectedCells[0].RowIndex);
            var colIndex = this.SelectedCells[0].ColumnIndex;

            // Editing the grid's new row has no table row behind it yet. An empty row is appended
            // first so the index below is valid.
            if (rowIndex >= (this.DataSource as DataTable).Rows.Count)
            {
                this.AddEmptyRow();
            }
            (this.DataSource as DataTable).Rows[rowIndex][colIndex] = newValue;

            this.synchronizeEdit();
        }

        private void cboxversion_Leave(object sender, System.EventArgs e)
        {
            var rowIndex = this.tableRowIndex(this.SelectedCells[0].RowIndex);
            var colIndex = this.SelectedCells[0].ColumnIndex;
            // Same append as in pathcontrol_Leave. It runs before the sender check, so a row can
            // be added even when nothing is written.
            if (rowIndex >= (this.DataSource as DataTable).Rows.Count)
            {
                this.AddEmptyRow();
            }
            var combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            string sVersion = combo.Text;
            // Empty or null text is stored as "" so the cell never holds null.
            if (string.IsNullOrEmpty(sVersion))
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = "";
            }
            else
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = sVersion;
            }

            this.synchronizeEdit();
        }

        private void cboxcompiler_Leave(object sender, System.EventArgs e)
        {
            var rowIndex = this.tableRowIndex(this.SelectedCells[0].RowIndex);
            var colIndex = this.SelectedCells[0].ColumnIndex;
            if (rowIndex >= (this.DataSource as DataTable).Rows.Count)
            {
                this.AddEmptyRow();
            }

            var combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            string sCompiler = combo.Text;
            if (string.IsNullOrEmpty(sCompiler))
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = "";
            }
            else
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = sCompiler;
            }

            this.synchronizeEdit();
        }

        private void descriptionTextBox_Leave(object sender, System.EventArgs e)
        {
            var rowIndex = this.tableRowIndex(this.SelectedCells[0].RowIndex);
            var colIndex = this.SelectedCells[0].ColumnIndex;
            if (rowIndex >= (this.DataSource as DataTable).Rows.Count)
            {
                this.AddEmptyRow();
            }

            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            string sText = textBox.Text;

            if (string.IsNullOrEmpty(sText))
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = "";
            }
            else
            {
                (this.DataSource as DataTable).Rows[rowIndex][colIndex] = sText;
            }

            this.synchronizeEdit();
        }

        protected void textButton_OnChanged(object sender, PathChangedEventArgs e)
        {
            var rowIndex = this.tableRowIndex(this.SelectedCells[0].RowIndex);
            if (rowIndex >= (this.DataSource as DataTable).Rows.Count)
            {
                this.AddEmptyRow();
            }

            string sText = e.Path;
            (this.DataSource as DataTable).Rows[rowIndex][this.SelectedCells[0].ColumnIndex] = sText;

            if (this.SynchronizeData != null)
            {
                this.SynchronizeData();
            }
        }
    }
}
