/*
 * Edits a folder path with a text box and a "..." button that opens a folder browser. Leaving the
 * text box and closing the dialog both store the new text in the path field. They show an info
 * message when a non-empty path names no existing directory, and raise PathChanged with the path.
 * Setting Path only copies the value into the text box and raises nothing. The grid's path editor
 * reads Path when this control loses focus. Under Mono the grid finds the inner text box by its
 * name, "textBoxPath", to focus it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controls
{
    public class TextBoxButtonControl : UserControl
    {
        /// <summary>
        /// Holds the last committed path; typed text reaches it only when the text box loses focus
        /// or the dialog closes, so Path can lag behind the visible text while the user types.
        /// </summary>
        private string path;
        private PathChangedEventHandler pathChanged;
        private IContainer components;
        private Button buttonFolderBrowse;
        private TextBox textBoxPath;

        public TextBoxButtonControl()
        {
            InitializeComponent();
        }

        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
                this.textBoxPath.Text = this.path;
            }
        }

        /// <summary>
        /// Subscribers are combined into one multicast delegate field, which stays null while
        /// nobody subscribes; both handlers check for null before raising it.
        /// </summary>
        public event PathChangedEventHandler PathChanged
        {
            add
            {
                this.pathChanged = (PathChangedEventHandler)System.Delegate.Combine(this.pathChanged, value);
            }

            remove
            {
                this.pathChanged = (PathChangedEventHandler)System.Delegate.Remove(this.pathChanged, value);
            }
        }

        private void textBoxPath_Leave(object sender, EventArgs e)
        {
            string path = null;

            try
            {
                path = this.textBoxPath.Text;

                // if the directory not exist, add message
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    string sCaption = Resources.CaptionEditField;
                    string sMessage = Resources.InfoMsgDirectoryNotExists;
                    MessagesHandler.Instance.ShowInfo(sCaption, sMessage);
                }

                // A missing directory is still stored and reported; the message only informs and
                // blocks nothing.
                this.path = path;

                if (this.pathChanged != null)
                {
                    this.pathChanged(this, new PathChangedEventArgs(path));
                }
            }
            catch (Exception exception)
            {
                MessagesHandler.Instance.ShowError("Application Error", "Internal error in TextBoxButtonControl:textBoxPath_Leave.", exception);
            }
        }

        private void buttonFolderBrowse_Click(object sender, EventArgs e)
        {
            DialogResult result;
            var fbdialog = new FolderBrowserDialog();
            // Opens the dialog at the last committed path.
            fbdialog.SelectedPath = this.path;

            string path = null;

            try
            {
                result = fbdialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    path = fbdialog.SelectedPath;
                    // A confirmed selection that comes back null or empty is stored as an empty
                    // string.
                    if (string.IsNullOrEmpty(path))
                    {
                        path = "";
                    }
                }
                else
                {
                    // Cancel keeps the old path, but it is still checked, written back to the text
                    // box and raised through PathChanged.
                    path = this.path;
                }

                // if the directory not exist, add message
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    string sCaption = Resources.CaptionEditField;
                    string sMessage = Resources.InfoMsgDirectoryNotExists;
                    MessagesHandler.Instance.ShowInfo(sCaption, sMessage);
                }

                this.path = path;
                // Unlike the Leave handler, the text box is rewritten here because the value came
                // from the dialog.
                this.textBoxPath.Text = this.path;

                if (this.pathChanged != null)
                {
                    this.pathChanged(this, new PathChangedEventArgs(path));
                }
            }
            catch (Exception exception)
            {
                MessagesHandler.Instance.ShowError("Application Error", "Internal error in TextBoxButtonControl:buttonFolderBrowse_Click.", exception);
            }
            finally
            {
                // The dialog is disposed whether it closed normally or threw.
                fbdialog.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 400 by 20 control. The text box sits at x=3, is 363 wide and is anchored left
        /// and right so it stretches. The 25-wide button sits at x=372, anchored right. The text
        /// box keeps the name "textBoxPath" that the grid looks up.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFolderBrowse = new Button();
            this.textBoxPath = new TextBox();
            this.SuspendLayout();

            // buttonFolderBrowse
            this.buttonFolderBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonFolderBrowse.Location = new Point(372, 0);
            this.buttonFolderBrowse.Name = "buttonFolderBrowse";
            this.buttonFolderBrowse.Size = new Size(25, 20);
            this.buttonFolderBrowse.TabIndex = 0;
            this.buttonFolderBrowse.Text = "...";
            this.buttonFolderBrowse.UseVisualStyleBackColor = true;
            this.buttonFolderBrowse.Click += new EventHandler(this.buttonFolderBrowse_Click);

            // textBoxPath
            this.textBoxPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPath.Location = new Point(3, 0);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(363, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.Leave += new EventHandler(this.textBoxPath_Leave);

            // TextBoxButtonControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonFolderBrowse);
            this.Name = "TextBoxButtonControl";
            this.Size = new Size(400, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Carries the committed path in a public field; it does not derive from EventArgs.
    /// </summary>
    public class PathChangedEventArgs
    {
        public string Path;

        public PathChangedEventArgs(string path)
        {
            this.Path = path;
        }
    }
}
