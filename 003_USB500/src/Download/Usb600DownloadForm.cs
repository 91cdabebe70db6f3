/*
 * Lists the sessions stored on a USB-600 logger and, on OK, saves each checked session to a CSV
 * file in the chosen folder and opens it in a graph window. The files are named by the sessions
 * themselves (SessionInfo.FileName: device name and start time), so only the folder is asked for;
 * it starts as the default CSV folder, is created when missing and is remembered afterwards. The
 * logger is not stopped: stored sessions are read while a new one may still be recording.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using USB500.Devices.Usb600;

namespace USB500.Download
{
    /// <summary>
    /// Saves a USB-600 logger's sessions to CSV files.
    /// </summary>
    [Obfuscation(Exclude = false, ApplyToMembers = true)]
    public class Usb600DownloadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor; its Sessions read there also caches the sample memory
        /// that BuildCSVString exports from.
        /// </summary>
        private Usb600Device device;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label logNameLabel;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its items are the SessionInfo objects themselves rather than strings, so OkButton_Click
        /// can take CheckedItems straight back as sessions to export.
        /// </summary>
        private System.Windows.Forms.CheckedListBox sessionsListBox;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// ReadOnly, so the folder changes only through the Browse dialog, and OkButton_Click
        /// writes to whatever text this box holds.
        /// </summary>
        private System.Windows.Forms.TextBox folderTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Reads device.Name and device.Sessions at once, so device must be non-null and able to
        /// list its sessions when the dialog is built.
        /// </summary>
        public Usb600DownloadForm(Usb600Device device)
        {
            InitializeComponent();

            this.device = device;
            logNameLabel.Text = device.Name;
            // This is only the starting folder; the setting is written back in OkButton_Click, and
            // only after every checked session has been saved.
            folderTextBox.Text = Properties.Settings.Default.DefaultCSVPath;

            // Each session shows as the file name it will be saved under, and all start checked.
            foreach (SessionInfo session in device.Sessions)
            {
                sessionsListBox.Items.Add(session, true);
            }
        }

        private void BrowseButton_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            // The dialog opens at the current folder, and if it is cancelled the text box keeps
            // its old value.
            folderDialog.SelectedPath = folderTextBox.Text;

            if (folderDialog.ShowDialog(this) == DialogResult.OK)
            {
                folderTextBox.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// okButton has DialogResult OK, so the form closes after this handler returns. All
        /// checked sessions are written before any graph is shown; a file error stops the
        /// download with a message, before the graphs and the folder setting.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            string folder = folderTextBox.Text;
            // Collects the paths in write order, so the graphs later open in the same order as the
            // checked list.
            List<string> fileNames = new List<string>();

            // The wait cursor covers only the file writing; each exit from the try restores it
            // before any message box or graph window appears.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Creates any missing parent folders too, and does nothing when the folder already
                // exists.
                Directory.CreateDirectory(folder);
                foreach (SessionInfo session in sessionsListBox.CheckedItems)
                {
                    string fileName = Path.Combine(folder, session.FileName);
                    // File.WriteAllText replaces a file of the same name. Encoding.Default writes
                    // in the system's default code page, not UTF-8.
                    File.WriteAllText(fileName, device.BuildCSVString(session), System.Text.Encoding.Default);
                    fileNames.Add(fileName);
                }
                Cursor.Current = oldCursor;
            }
            catch (IOException error)
            {
                // Only IOException is handled here. Files written before the failure stay in the
                // folder, and returning early leaves DefaultCSVPath unchanged.
                Cursor.Current = oldCursor;
                MessageBox.Show(this, "Unable to save the CSV file. " + error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The form still closes after the message, because the button's DialogResult of OK
                // is applied when it is clicked, whatever the handler does.
                return;
            }

            //Display the graphed data, one session after the other
            foreach (string fileName in fileNames)
            {
                DisplayForm displayForm = new DisplayForm();
                displayForm.DisplayFileName = fileName;
                // A file whose FileOpened reads false after DisplayFileName is set is skipped
                // without a message, and the loop goes on to the next file.
                if (displayForm.FileOpened)
                {
                    // ShowDialog is modal, so each graph must be closed before the next session's
                    // graph appears.
                    displayForm.ShowDialog();
                }
            }

            Properties.Settings.Default.DefaultCSVPath = folder;
            // Save persists the setting, so the next dialog starts in this folder.
            Properties.Settings.Default.Save();
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // cancelButton already carries DialogResult.Cancel, so the caller sees Cancel
            // whichever way the form is closed.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // The icon is DownloadForm's: both download dialogs share it.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sessionsListBox = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.logNameLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.folderTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.sessionsListBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.logNameLabel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(15, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 150);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // sessionsListBox
            // 
            this.sessionsListBox.CheckOnClick = true;
            this.sessionsListBox.Location = new System.Drawing.Point(126, 50);
            this.sessionsListBox.Name = "sessionsListBox";
            this.sessionsListBox.Size = new System.Drawing.Size(257, 94);
            this.sessionsListBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Sessions:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // logNameLabel
            // 
            this.logNameLabel.Location = new System.Drawing.Point(126, 24);
            this.logNameLabel.Name = "logNameLabel";
            this.logNameLabel.Size = new System.Drawing.Size(128, 16);
            this.logNameLabel.TabIndex = 1;
            this.logNameLabel.Text = "Log Name";
            this.logNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(21, 171);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Save to folder:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // folderTextBox
            // 
            this.folderTextBox.Location = new System.Drawing.Point(141, 169);
            this.folderTextBox.Name = "folderTextBox";
            this.folderTextBox.ReadOnly = true;
            this.folderTextBox.Size = new System.Drawing.Size(188, 20);
            this.folderTextBox.TabIndex = 2;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(335, 167);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 3;
            this.browseButton.Text = "&Browse...";
            this.browseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(9, 200);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(398, 68);
            this.label4.TabIndex = 4;
            this.label4.Text = "To save the checked sessions to the PC and graph, press OK. Each session will be " +
                "stored as a text file named after the data logger and the session\'s start time.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(251, 271);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "&OK";
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(332, 271);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // Usb600DownloadForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(419, 306);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.folderTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Usb600DownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Data Download";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
