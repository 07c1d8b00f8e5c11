/*
 * Lets the user edit a list of compiler entries, each with a name, version, path and description,
 * that is held by MainController.Instance. synchronizeData renders the controller's list into a
 * fresh DataTable bound to the grid and fills the default-compiler combo box. Edits made in the
 * grid come back through synchronizeTable, which rebuilds the list from the table, hands it to the
 * controller and renders again. The Autodetect and Reload buttons change the controller first and
 * then re-render. OK checks for duplicates and saves before closing. The controller is the shared
 * state; the form keeps no copy apart from the bound table.
 */
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controls;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Exceptions;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;

    public class MainForm : Form
    {
        # region DataGridView

        /// <summary>
        /// These names are the DataTable column names, the keys synchronizeTable reads rows back
        /// by, and the header text set in InitializeComponent, so renaming one changes all three.
        /// </summary>
        private const string columnCompilerName = "Compiler";
        private const string columnVersionName = "Version";
        private const string columnPathName = "Path";
        private const string columnDescriptionName = "Description";

        # endregion DataGridView

        private IContainer components;
        private SplitContainer splitContainerMain;
        private Button buttonReload;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelDefaultCompiler;
        private ComboBox comboBoxDefaultCompiler;
        /// <summary>
        /// After the constructor runs, this refers to the CustomDataGridView built there, not the
        /// grid created in InitializeComponent; synchronizeTable relies on its DataSource being a
        /// DataTable.
        /// </summary>
        private DataGridView dataGridView;
        /// <summary>
        /// These columns belong to the designer-built grid and leave the form with it when the
        /// constructor clears Panel1.
        /// </summary>
        private DataGridViewTextBoxColumn columnNull;
        private DataGridViewTextBoxColumn columnCompiler;
        private DataGridViewTextBoxColumn columnVersion;
        private DataGridViewTextBoxColumn columnPath;
        private Button buttonAutodetect;
        private SplitContainer splitContainerMainUp;
        private Label labelMain;

        public MainForm()
        {
            this.InitializeComponent();
            // The designer grid is swapped for a CustomDataGridView whose SynchronizeData callback
            // is synchronizeTable, so grid edits are routed back through the controller.
            CustomDataGridView dataGridView = new CustomDataGridView();
            dataGridView.DataSource = createEmptyDataTable();
            dataGridView.SynchronizeData = this.synchronizeTable;
            // Panel1 holds only the designer grid, so clearing it leaves the custom grid as the
            // sole control there.
            this.splitContainerMainUp.Panel1.Controls.Clear();
            this.splitContainerMainUp.Panel1.Controls.Add(dataGridView);
            this.dataGridView = dataGridView;
            this.labelMain.Text = Properties.Resources.MainLabelText;
            // Fills the grid and combo box from whatever the controller currently holds, replacing
            // the empty table bound just above.
            this.synchronizeData();
        }

        #region Controller

        /// <summary>
        /// Builds four string columns keyed by the name constants; synchronizeData builds the same
        /// schema in the same order, because it writes cells by index.
        /// </summary>
        private DataTable createEmptyDataTable()
        {
            DataTable retVal = new DataTable();

            DataColumn columnName = new DataColumn(columnCompilerName, typeof(string));
            DataColumn columnVersion = new DataColumn(columnVersionName, typeof(string));
            DataColumn columnPath = new DataColumn(columnPathName, typeof(string));
            DataColumn columnDescription = new DataColumn(columnDescriptionName, typeof(string));

            retVal.Columns.Add(columnName);
            retVal.Columns.Add(columnVersion);
            retVal.Columns.Add(columnPath);
            retVal.Columns.Add(columnDescription);

            return retVal;
        }

        /// <summary>
        /// Synchronizes the table.
        /// </summary>
        private void synchronizeTable()
        {
            // create new list
            List<CompilerInformation> newData = new List<CompilerInformation>();

            // casting datasoource from datagridview to datatable is save
            // because only one datatable will be set as datasource, while
            // runtime
            DataTable datatable = this.dataGridView.DataSource as DataTable;

            // add row elements to the list
            foreach (DataRow row in datatable.Rows)
            {
                // An empty cell holds DBNull, which 'as string' turns into null, so each field is
                // normalized to empty and CompilerInformation never receives null. For example, a
                // new row with only Compiler typed yields ("GCC", "", "", "").
                string tmpName = row[columnCompilerName] as string;

                if (string.IsNullOrEmpty(tmpName))
                {
                    tmpName = string.Empty;
                }

                string tmpVersion = row[columnVersionName] as string;

                if (string.IsNullOrEmpty(tmpVersion))
                {
                    tmpVersion = string.Empty;
                }

                string tmpPath = row[columnPathName] as string;

                if (string.IsNullOrEmpty(tmpPath))
                {
                    tmpPath = string.Empty;
                }

                string tmpDescription = row[columnDescriptionName] as string;

                if (string.IsNullOrEmpty(tmpDescription))
                {
                    tmpDescription = string.Empty;
                }

                newData.Add(new CompilerInformation(tmpName, tmpVersion, tmpPath, tmpDescription));
            }

            // Gives the controller a list built from the grid's rows as they stand now; the
            // following synchronizeData then rebuilds the grid from that list.
            MainController.Instance.CompilerInformation = newData;

            // synchronize the datagridview content and the combobox elements
            this.synchronizeData();
        }

        /// <summary>
        /// Synchronizes the gui content.
        /// </summary>
        private void synchronizeData()
        {
            // create table
            DataTable dataTable = new DataTable();
            // The columns match createEmptyDataTable in name and order; the writes to row[0]
            // through row[3] below depend on the order Compiler, Version, Path, Description.
            dataTable.Columns.Add(new DataColumn(columnCompilerName, typeof(string)));
            dataTable.Columns.Add(new DataColumn(columnVersionName, typeof(string)));
            dataTable.Columns.Add(new DataColumn(columnPathName, typeof(string)));
            dataTable.Columns.Add(new DataColumn(columnDescriptionName, typeof(string)));

            // transfer data table to gui components
            List<CompilerInformation> compilerInformations = MainController.Instance.CompilerInformation;

            // A new table is filled on each call and bound at the end, instead of editing the
            // table already bound.
            foreach (CompilerInformation item in compilerInformations)
            {
                DataRow row = dataTable.NewRow();

                // Entries whose four fields are all null or empty get no grid row, so a blank row
                // stored by synchronizeTable disappears on the next render.
                if (string.IsNullOrEmpty(item.Name) == false ||
                    string.IsNullOrEmpty(item.Version) == false ||
                    string.IsNullOrEmpty(item.Description) == false ||
                    string.IsNullOrEmpty(item.Path) == false)
                {
                    row[0] = item.Name;
                    row[1] = item.Version;
                    row[2] = item.Path;
                    row[3] = item.Description;
                    dataTable.Rows.Add(row);

                    // Only non-blank paths are checked. A missing directory sets RowError, which
                    // the grid shows as an error mark on that row without rejecting the entry.
                    if (string.IsNullOrWhiteSpace(item.Path) == false)
                    {
                        try
                        {
                        DirectoryInfo dirInfo = new DirectoryInfo(item.Path);

                        if (dirInfo.Exists == false)
                        {
                            row.RowError = Resources.ErrorProviderPathDoesNotExist;
                        }
                        }
                        catch (Exception)
                        {
                            // DirectoryInfo throws for malformed paths, such as ones containing
                            // illegal characters; these are reported the same way as a directory
                            // that does not exist.
                            row.RowError = Resources.ErrorProviderPathDoesNotExist;
                        }
                    }
                }
            }

            // Binding the new table replaces the old one, so later casts in synchronizeTable see
            // this instance.
            dataGridView.DataSource = dataTable;

            comboBoxDefaultCompiler.Items.Clear();
            // The combo box holds the CompilerInformation objects themselves and shows each one's
            // DisplayName property.
            comboBoxDefaultCompiler.DisplayMember = "DisplayName";
            
            foreach (CompilerInformation item in compilerInformations)
            {
                if (string.IsNullOrEmpty(item.Name) == false)
                {
                    // Only GCC 3.4.5 and MSVC 10.0 or 9.0 are offered as default. The comparison
                    // is exact and case-sensitive, so "gcc" or "10" is not listed.
                    if (string.Equals(item.Name, "GCC") && string.Equals(item.Version, "3.4.5"))
                    {
                        comboBoxDefaultCompiler.Items.Add(item);
                    }

                    if (string.Equals(item.Name, "MSVC"))
                    {
                        if (string.Equals(item.Version, "10.0") || string.Equals(item.Version, "9.0"))
                        {
                            comboBoxDefaultCompiler.Items.Add(item);
                        }
                    }
                }

                // The selection is matched by DisplayName rather than by reference, because the
                // controller's default may be a different object from the list entries. Setting
                // SelectedItem can raise SelectedValueChanged, which stores this entry as the
                // default.
                if (MainController.Instance.DefaultCompiler != null &&
                    string.Equals(item.DisplayName, MainController.Instance.DefaultCompiler.DisplayName))
                {
                    comboBoxDefaultCompiler.SelectedItem = item;
                }
            }
        }

        #endregion Controller

        #region Gui

        #region Events called from buttons

        /// <summary>
        /// comboboxDefaultCompiler_s the selected value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxDefaultCompiler_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no selection, SelectedItem is null and the controller's default is cleared.
            ComboBox cb = sender as ComboBox;
            CompilerInformation ci = cb.SelectedItem as CompilerInformation;
            MainController.Instance.DefaultCompiler = ci;
        }

        /// <summary>
        /// buttonAutodetect_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonAutodetect_Click(object sender, EventArgs e)
        {
            // Detected entries go to the controller's AddCompilerSet, and the view is then rebuilt
            // from the controller so the new rows and default candidates appear.
            List<CompilerInformation> compilerInformations = AutodetectController.Instance.detectInstalledCompiler();

            MainController.Instance.AddCompilerSet(compilerInformations);

            this.synchronizeData();
        }

        /// <summary>
        /// buttonReload_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonReload_Click(object sender, EventArgs e)
        {
            // A failed reload is shown to the user but not rethrown; the view is still refreshed
            // from whatever the controller holds afterwards.
            try
            {
                MainController.Instance.LoadConfigFile();
            }
            catch (Exception ex)
            {
                string caption = Properties.Resources.CaptionLoadConfigFile;
                string errorMsg = Properties.Resources.ErrorMsgConfigFileLoading;
                MessagesHandler.Instance.ShowError(caption, errorMsg, ex);
            }

            this.synchronizeData();
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // When CheckDoubleOccurences returns true, nothing is saved and the form stays open.
            if (MainController.Instance.CheckDoubleOccurences())
            {
                return;
            }

            // The loop runs while this is true. A successful save or Ignore sets it false, Retry
            // leaves it true and saves again, and Abort returns without closing the form.
            bool breakLoop = true;

            while (breakLoop)
            {
                try
                {
                    MainController.Instance.SaveConfigFile();
                    breakLoop = false;
                }
                catch (CanNotSaveFileException ex)
                {
                    string caption = Properties.Resources.CaptionSaveConfigFile;
                    string errorMsg = Resources.ErrorMsgConfigFileSaving;
                    // The details shown are those of the wrapped inner exception; a separate
                    // Abort/Retry/Ignore box then asks how to continue.
                    MessagesHandler.Instance.ShowError(caption, errorMsg, ex.InnerException);

                    DialogResult result = MessageBox.Show(errorMsg, caption, MessageBoxButtons.AbortRetryIgnore);

                    if (result == DialogResult.Abort)
                    {
                        return;
                    }
                    else if (result == DialogResult.Ignore)
                    {
                        // Ignore closes the form even though the configuration was not written.
                        // Only CanNotSaveFileException is handled here, so other exceptions leave
                        // this handler.
                        breakLoop = false;
                    }
                }
            }

            this.Close();
        }

        /// <summary>
        /// buttonCancel_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // This button is also the form's CancelButton, so Escape ends here too; nothing is
            // saved.
            this.Close();
        }

        #endregion Events called from buttons

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it exists and disposal was requested explicitly;
            // base.Dispose then releases the form's controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerMainUp = new System.Windows.Forms.SplitContainer();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.columnNull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompiler = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelMain = new System.Windows.Forms.Label();
            this.buttonAutodetect = new System.Windows.Forms.Button();
            this.labelDefaultCompiler = new System.Windows.Forms.Label();
            this.comboBoxDefaultCompiler = new System.Windows.Forms.ComboBox();
            this.buttonReload = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMainUp)).BeginInit();
            this.splitContainerMainUp.Panel1.SuspendLayout();
            this.splitContainerMainUp.Panel2.SuspendLayout();
            this.splitContainerMainUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerMainUp);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.buttonAutodetect);
            this.splitContainerMain.Panel2.Controls.Add(this.labelDefaultCompiler);
            this.splitContainerMain.Panel2.Controls.Add(this.comboBoxDefaultCompiler);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonReload);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonOK);
            this.splitContainerMain.Size = new System.Drawing.Size(692, 366);
            this.splitContainerMain.SplitterDistance = 311;
            this.splitContainerMain.TabIndex = 0;
            // 
            // splitContainerMainUp
            // 
            this.splitContainerMainUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMainUp.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMainUp.IsSplitterFixed = true;
            this.splitContainerMainUp.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMainUp.Name = "splitContainerMainUp";
            this.splitContainerMainUp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMainUp.Panel1
            // 
            this.splitContainerMainUp.Panel1.Controls.Add(this.dataGridView);
            // 
            // splitContainerMainUp.Panel2
            // 
            this.splitContainerMainUp.Panel2.Controls.Add(this.labelMain);
            this.splitContainerMainUp.Size = new System.Drawing.Size(692, 311);
            this.splitContainerMainUp.SplitterDistance = 279;
            this.splitContainerMainUp.TabIndex = 1;
            this.splitContainerMainUp.TabStop = false;
            // 
            // dataGridView
            // 
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnNull,
            this.columnCompiler,
            this.columnVersion,
            this.columnPath});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(692, 279);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            // 
            // columnNull
            // 
            this.columnNull.HeaderText = "";
            this.columnNull.Name = "columnNull";
            this.columnNull.Visible = false;
            // 
            // columnCompiler
            // 
            this.columnCompiler.HeaderText = columnCompilerName;
            this.columnCompiler.Name = "columnCompiler";
            // 
            // columnVersion
            // 
            this.columnVersion.HeaderText = columnVersionName;
            this.columnVersion.Name = "columnVersion";
            // 
            // columnPath
            // 
            this.columnPath.HeaderText = columnPathName;
            this.columnPath.Name = "columnPath";
            this.columnPath.Width = 350;
            // 
            // labelMain
            // 
            this.labelMain.Location = new System.Drawing.Point(0, 0);
            this.labelMain.Name = "labelMain";
            this.labelMain.Size = new System.Drawing.Size(692, 28);
            this.labelMain.TabIndex = 0;
            this.labelMain.Text = "Text will be inserted from StringResources";
            this.labelMain.Click += new System.EventHandler(this.labelMain_Click);
            // 
            // buttonAutodetect
            // 
            this.buttonAutodetect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAutodetect.Location = new System.Drawing.Point(362, 16);
            this.buttonAutodetect.Name = "buttonAutodetect";
            this.buttonAutodetect.Size = new System.Drawing.Size(75, 23);
            this.buttonAutodetect.TabIndex = 5;
            this.buttonAutodetect.Text = "&Autodetect";
            this.buttonAutodetect.UseVisualStyleBackColor = true;
            this.buttonAutodetect.Click += new System.EventHandler(this.buttonAutodetect_Click);
            // 
            // labelDefaultCompiler
            // 
            this.labelDefaultCompiler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.labelDefaultCompiler.AutoSize = true;
            this.labelDefaultCompiler.Location = new System.Drawing.Point(3, 21);
            this.labelDefaultCompiler.Name = "labelDefaultCompiler";
            this.labelDefaultCompiler.Size = new System.Drawing.Size(126, 13);
            this.labelDefaultCompiler.TabIndex = 4;
            this.labelDefaultCompiler.Text = "Default HostPC Compiler:";
            this.labelDefaultCompiler.Click += new System.EventHandler(this.labelDefaultCompiler_Click);
            // 
            // comboBoxDefaultCompiler
            // 
            this.comboBoxDefaultCompiler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.comboBoxDefaultCompiler.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultCompiler.Location = new System.Drawing.Point(135, 18);
            this.comboBoxDefaultCompiler.Name = "comboBoxDefaultCompiler";
            this.comboBoxDefaultCompiler.Size = new System.Drawing.Size(216, 21);
            this.comboBoxDefaultCompiler.TabIndex = 3;
            this.comboBoxDefaultCompiler.SelectedValueChanged += new System.EventHandler(this.comboBoxDefaultCompiler_SelectedValueChanged);
            // 
            // buttonReload
            // 
            this.buttonReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReload.Location = new System.Drawing.Point(443, 16);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(75, 23);
            this.buttonReload.TabIndex = 2;
            this.buttonReload.Text = "&Reload";
            this.buttonReload.UseVisualStyleBackColor = true;
            this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(605, 16);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(524, 16);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(692, 366);
            this.Controls.Add(this.splitContainerMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 400);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "Compiler Installation Paths Editor";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerMainUp.Panel1.ResumeLayout(false);
            this.splitContainerMainUp.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMainUp)).EndInit();
            this.splitContainerMainUp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Gui
        /// <summary>
        /// This is attached to the designer grid's CellContentClick in InitializeComponent; its
        /// body is empty, so the event has no effect.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Like labelMain_Click below, this is attached in InitializeComponent and has an empty
        /// body.
        /// </summary>
        private void labelDefaultCompiler_Click(object sender, EventArgs e)
        {

        }

        private void labelMain_Click(object sender, EventArgs e)
        {

        }
    }
}
