/*
 * Shows a dialog summarising one connected logger and, on OK, saves its data to a CSV file the
 * user chooses and opens it in a graph window. The constructor fills the labels once through
 * UpdateView. OkButton_Click then asks for a path, calls the device's SaveData and reports file or
 * device errors. After that it shows the graph, and only after a successful save does it remember
 * the folder for next time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using USB500.Devices;
using USB500.Devices.Usb500;

namespace USB500.Download
{
    /// <summary>
    /// Shows a device's logging summary and saves its data to a CSV file.
    /// </summary>
    [Obfuscation(Exclude = false, ApplyToMembers = true)]
    public class DownloadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor and read by UpdateView and OkButton_Click.
        /// </summary>
        private Usb500Device device;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblReadingsLabel;
        private System.Windows.Forms.Label logNameLabel;
        private System.Windows.Forms.Label readingsLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label StatusLbl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DownloadForm(Usb500Device device)
        {
            // This must run before UpdateView, because UpdateView writes to the labels it creates,
            // which are null until then.
            InitializeComponent();

            this.device = device;
            UpdateView();
        }

        /// <summary>
        /// Update the labels on our display for this device
        /// </summary>
        private void UpdateView()
        {
            logNameLabel.Text = device.Name;

            // USB-505 readings depend on the mode. Period count shows stored samples, totalize
            // shows the device's running total, and event or state-change modes show memory use,
            // where 0.25 appears as "25.0 %".
            if (device is Usb505)
            {
                Usb505 usb505 = (Usb505)device;

                if (usb505.Mode == EventMode.PeriodCount)
                {
                    lblReadingsLabel.Text = "Readings:";
                    readingsLabel.Text = device.SampleCount.ToString();
                }
                else if (usb505.Mode == EventMode.Totalize)
                {
                    lblReadingsLabel.Text = "Count Total:";
                    readingsLabel.Text = usb505.CountTotal.ToString();
                }
                else
                {
                    lblReadingsLabel.Text = "Memory Usage:";
                    readingsLabel.Text = string.Format("{0} %", (usb505.MemoryUsage * 100).ToString("N1"));
                }
            }
            else
            {
                lblReadingsLabel.Text = "Readings:";
                readingsLabel.Text = device.SampleCount.ToString();
            }

            // The three waiting states share one message; Idle and any status not listed fall
            // through to the stopped message.
            switch (device.LoggingStatus)
            {
                case LoggingStatus.Logging:
                    StatusLbl.Text = "The device is still logging data.";
                    break;
                case LoggingStatus.Delayed:
                case LoggingStatus.AwaitingButtonPress:
                case LoggingStatus.AwaitingThreshold:
                    StatusLbl.Text = "The device has not begun acquiring data.";
                    break;
                case LoggingStatus.Idle:
                default:
                    StatusLbl.Text = "The data logger has stopped acquiring data.";
                    break;
            }

        }

        /// <summary>
        /// okButton has DialogResult OK, so when this form is shown with ShowDialog it closes after
        /// this handler returns, whether the save succeeded or an error was shown.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = ".csv";
            System.IO.Directory.CreateDirectory(Properties.Settings.Default.DefaultCSVPath);
            saveFileDialog.InitialDirectory = Properties.Settings.Default.DefaultCSVPath;
            // Slashes in the device name would read as folders in the suggested file name, so they
            // become spaces; "Freezer/A" suggests "Freezer A.csv".
            saveFileDialog.FileName = device.Name.Replace('\\', ' ').Replace('/', ' ') + ".csv";
            saveFileDialog.Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                //Do post processing
                Cursor oldCursor = Cursor.Current;
                // The earlier cursor is restored on every handled exit, before any message box
                // appears.
                Cursor.Current = Cursors.WaitCursor;

                //Save the data file
                string fileName = saveFileDialog.FileName;
                // Only IOException and DeviceDriverException are handled. Each restores the
                // cursor, reports the problem and returns before the graph and settings steps.
                try
                {
                    // An empty log saves nothing, shows an error and returns, so neither the graph
                    // nor the folder setting is touched.
                    if (device.SampleCount > 0)
                    {
                        device.SaveData(fileName);
                    }
                    else
                    {
                        Cursor.Current = oldCursor;
                        MessageBox.Show(this, "No data or events are available on the device.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Cursor.Current = oldCursor;
                }
                catch (System.IO.IOException error)
                {
                    Cursor.Current = oldCursor;
                    MessageBox.Show(this, "Unable to save the CSV file. " + error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (DeviceDriverException)
                {
                    Cursor.Current = oldCursor;
                    string msg = "The data logger is no longer detected. The data logger must remain connected to the PC for the entire download process. The batteries may need to be replaced.";
                    MessageBox.Show(this, msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                //Display the graphed data
                DisplayForm displayForm = new DisplayForm();
                displayForm.DisplayFileName = fileName;
                // The graph dialog appears only when DisplayForm reports that the saved file was
                // opened.
                if (displayForm.FileOpened)
                {
                    displayForm.ShowDialog();
                }
                displayForm.Dispose();

                //Save the setting (in case the user chose a different directory) after all exceptions have had a
                // chance to happen.
                Properties.Settings.Default.DefaultCSVPath = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                Properties.Settings.Default.Save();
            }
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Releases the designer-created components only on an explicit dispose, then lets the base
        /// form release its controls.
        /// </summary>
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
        /// Designer layout code. It creates the labels UpdateView fills and wires OK and Cancel
        /// both to their click handlers and as the form's accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadForm));
            this.StatusLbl = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.readingsLabel = new System.Windows.Forms.Label();
            this.logNameLabel = new System.Windows.Forms.Label();
            this.lblReadingsLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusLbl
            // 
            this.StatusLbl.AutoSize = true;
            this.StatusLbl.Location = new System.Drawing.Point(12, 9);
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.Size = new System.Drawing.Size(216, 13);
            this.StatusLbl.TabIndex = 0;
            this.StatusLbl.Text = "The data logger has stopped acquiring data.";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.readingsLabel);
            this.groupBox1.Controls.Add(this.logNameLabel);
            this.groupBox1.Controls.Add(this.lblReadingsLabel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(15, 51);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 86);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // readingsLabel
            // 
            this.readingsLabel.Location = new System.Drawing.Point(126, 50);
            this.readingsLabel.Name = "readingsLabel";
            this.readingsLabel.Size = new System.Drawing.Size(128, 16);
            this.readingsLabel.TabIndex = 3;
            this.readingsLabel.Text = "0";
            this.readingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logNameLabel
            // 
            this.logNameLabel.Location = new System.Drawing.Point(126, 24);
            this.logNameLabel.Name = "logNameLabel";
            this.logNameLabel.Size = new System.Drawing.Size(128, 16);
            this.logNameLabel.TabIndex = 2;
            this.logNameLabel.Text = "Log Name";
            this.logNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReadingsLabel
            // 
            this.lblReadingsLabel.Location = new System.Drawing.Point(6, 50);
            this.lblReadingsLabel.Name = "lblReadingsLabel";
            this.lblReadingsLabel.Size = new System.Drawing.Size(114, 16);
            this.lblReadingsLabel.TabIndex = 1;
            this.lblReadingsLabel.Text = "Readings:";
            this.lblReadingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(9, 161);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(398, 107);
            this.label4.TabIndex = 2;
            this.label4.Text = "To save data to the PC and graph, press OK. The data will be stored as a text fil" +
                "e with a name that you specify.\r\n\r\nNote: The data logger will be stopped when da" +
                "ta is downloaded.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(251, 271);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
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
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // DownloadForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(419, 306);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.StatusLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Data Download";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
