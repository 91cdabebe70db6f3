/*
 * Hosts the application's single main window, which sends both its buttons and its Options menu to
 * four workflows: viewing status, setting up a logging run, downloading data and viewing a saved
 * file. Each device workflow asks DeviceManager.GetFirstDevice for the connected logger, treats a
 * DeviceDriverException as no logger attached, warns about battery state, then picks a dialog by
 * testing the device's runtime type. Setup and download let the user back out at every warning,
 * while status only informs. A one-second timer, started when the form loads, keeps the local time
 * and UTC offset in the status bar. The constructor fills in a default CSV folder in user settings
 * whenever it finds none stored.
 */
using System;
using System.Diagnostics;
using System.IO;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Reflection;
using USB500.Devices;
using USB500.Devices.Usb500;
using USB500.Devices.Usb600;
using USB500.Setup;
using USB500.Download;
using USB500.Status;

namespace USB500
{
	[Obfuscation(Exclude=false, ApplyToMembers=true)]
	public class MainForm : Form
	{
        /// <summary>
        /// Only a file name; MenuHelpTopics_Click joins it to the executable's folder, so the help
        /// file must sit beside the program.
        /// </summary>
        const string ApplicationHelpFile = "USB500600.chm";

        #region Dispose
        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the container owns the
            // tool tip and the UTC timer, so disposing it also stops the timer from ticking into a
            // closed form.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Generated Windows Forms Designer code

       /// <summary>
       ///     Required method for Designer support - do not modify
       ///     the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USB500.MainForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.mainMenu1 = new System.Windows.Forms.MenuStrip();
            this.menuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.SetupLoggerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewStatusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.SetupButton = new System.Windows.Forms.Button();
            this.DownloadButton = new System.Windows.Forms.Button();
            this.ViewButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.utcTimer = new System.Windows.Forms.Timer(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusTimeOffset = new System.Windows.Forms.ToolStripStatusLabel();
            this.debugButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.mainMenu1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(240, 250);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // mainMenu1
            // 
            this.mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptions,
            this.menuHelp});
            this.mainMenu1.Location = new System.Drawing.Point(0, 0);
            this.mainMenu1.Name = "mainMenu1";
            this.mainMenu1.Size = new System.Drawing.Size(394, 24);
            this.mainMenu1.TabIndex = 0;
            this.mainMenu1.Text = "mainMenu1";
            // 
            // menuOptions
            // 
            this.menuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetupLoggerMenuItem,
            this.DownloadDataMenuItem,
            this.ViewDataMenuItem,
            this.ViewStatusMenuItem});
            this.menuOptions.Name = "menuOptions";
            this.menuOptions.Size = new System.Drawing.Size(61, 20);
            this.menuOptions.Text = "Options";
            // 
            // SetupLoggerMenuItem
            // 
            this.SetupLoggerMenuItem.Name = "SetupLoggerMenuItem";
            this.SetupLoggerMenuItem.Size = new System.Drawing.Size(180, 22);
            this.SetupLoggerMenuItem.Text = "&Setup Data Logger...";
            this.SetupLoggerMenuItem.Click += new System.EventHandler(this.SetupLoggerMenuItem_Click);
            // 
            // DownloadDataMenuItem
            // 
            this.DownloadDataMenuItem.Name = "DownloadDataMenuItem";
            this.DownloadDataMenuItem.Size = new System.Drawing.Size(180, 22);
            this.DownloadDataMenuItem.Text = "&Download Data...";
            this.DownloadDataMenuItem.Click += new System.EventHandler(this.DownloadDataMenuItem_Click);
            // 
            // ViewDataMenuItem
            // 
            this.ViewDataMenuItem.Name = "ViewDataMenuItem";
            this.ViewDataMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ViewDataMenuItem.Text = "&View Data...";
            this.ViewDataMenuItem.Click += new System.EventHandler(this.ViewDataMenuItem_Click);
            // 
            // ViewStatusMenuItem
            // 
            this.ViewStatusMenuItem.Name = "ViewStatusMenuItem";
            this.ViewStatusMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ViewStatusMenuItem.Text = "View S&tatus...";
            this.ViewStatusMenuItem.Click += new System.EventHandler(this.ViewStatusMenuItem_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpTopics,
            this.menuItem4,
            this.menuAbout});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(44, 20);
            this.menuHelp.Text = "Help";
            // 
            // menuHelpTopics
            // 
            this.menuHelpTopics.Name = "menuHelpTopics";
            this.menuHelpTopics.Size = new System.Drawing.Size(177, 22);
            this.menuHelpTopics.Text = "Help Topics...";
            this.menuHelpTopics.Click += new System.EventHandler(this.MenuHelpTopics_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Name = "menuItem4";
            this.menuItem4.Size = new System.Drawing.Size(174, 6);
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new System.Drawing.Size(177, 22);
            this.menuAbout.Text = "About USB-500/600";
            this.menuAbout.Click += new System.EventHandler(this.MenuAbout_Click);
            // 
            // SetupButton
            // 
            this.SetupButton.Location = new System.Drawing.Point(256, 50);
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.Size = new System.Drawing.Size(120, 32);
            this.SetupButton.TabIndex = 1;
            this.SetupButton.Text = "Setup Data Logger...";
            this.toolTip1.SetToolTip(this.SetupButton, "Setup and start the USB Data Logger");
            this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
            // 
            // DownloadButton
            // 
            this.DownloadButton.Location = new System.Drawing.Point(256, 124);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Size = new System.Drawing.Size(120, 32);
            this.DownloadButton.TabIndex = 2;
            this.DownloadButton.Text = "Download Data...";
            this.toolTip1.SetToolTip(this.DownloadButton, "Stop the USB Data Logger and download data to a specified file");
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // ViewButton
            // 
            this.ViewButton.Location = new System.Drawing.Point(256, 198);
            this.ViewButton.Name = "ViewButton";
            this.ViewButton.Size = new System.Drawing.Size(120, 32);
            this.ViewButton.TabIndex = 3;
            this.ViewButton.Text = "View Data...";
            this.toolTip1.SetToolTip(this.ViewButton, "View Logger data in a graph");
            this.ViewButton.Click += new System.EventHandler(this.ViewButton_Click);
            // 
            // utcTimer
            // 
            this.utcTimer.Interval = 1000;
            this.utcTimer.Tick += new System.EventHandler(this.UpdateTime);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusTimeOffset});
            this.statusStrip.Location = new System.Drawing.Point(0, 278);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(394, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusTimeOffset
            // 
            this.statusTimeOffset.Enabled = false;
            this.statusTimeOffset.Name = "statusTimeOffset";
            this.statusTimeOffset.Size = new System.Drawing.Size(379, 17);
            this.statusTimeOffset.Spring = true;
            this.statusTimeOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // debugButton
            // 
            this.debugButton.Location = new System.Drawing.Point(256, 236);
            this.debugButton.Name = "debugButton";
            this.debugButton.Size = new System.Drawing.Size(120, 39);
            this.debugButton.TabIndex = 5;
            this.debugButton.Text = "Debug Menu...";
            this.debugButton.UseVisualStyleBackColor = true;
            this.debugButton.Visible = false;
            this.debugButton.Click += new System.EventHandler(this.debugButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(394, 300);
            this.Controls.Add(this.debugButton);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu1);
            this.Controls.Add(this.ViewButton);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.SetupButton);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "USB-500/600 Series Data Logger Software";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.mainMenu1.ResumeLayout(false);
            this.mainMenu1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
		static void Main() 
		{
			// Application.Run shows the form and pumps messages until it closes; the STAThread
			// attribute is needed because Windows Forms and common dialogs such as OpenFileDialog
			// require a single-threaded apartment.
			Application.Run(new MainForm());
		}

		public MainForm()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Set the default CSV Directory
            //
            if (String.IsNullOrEmpty(Properties.Settings.Default.DefaultCSVPath))
            {
                // Empty is the setting's declared default, so this branch runs on first launch and
                // builds three nested folder names under the user's Documents folder; the folders
                // themselves are not created here.
                Properties.Settings.Default.DefaultCSVPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Northwind Labs", "USB-500 & 600 Series", "CSV");
                // Saving writes the value to the user-scoped settings store, so later launches
                // skip this branch unless the value is cleared again.
                Properties.Settings.Default.Save();
            }
		}

        /// <summary>
        /// Shows a read-only status window for the first detected logger. Battery warnings here
        /// offer only OK, so the status window always follows them. The whole body sits in one try,
        /// so a DeviceDriverException raised while a status window is open is reported the same way
        /// as a missing logger.
        /// </summary>
        private void ViewStatus()
        {
            // Get the first supported device
            try
            {
                Device CurrentDevice = DeviceManager.GetFirstDevice();

                // An unsupported logger comes back as null and has no status to show.
                if (CurrentDevice == null)
                {
                    MessageBox.Show(this, "No status information is available for this device.", "No Status Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Check the battery state
                switch (CurrentDevice.BatteryStatus)
                {
                    // Failed and Low get different wording; any other battery value passes through
                    // the switch with no message.
                    case BatteryStatus.Failed:
                        {
                            string WarningMsg = "Warning: The data logger's battery is critically low!";
                            WarningMsg += System.Environment.NewLine;
                            WarningMsg += "Logging data may have stopped prematurely.";
                            WarningMsg += System.Environment.NewLine;
                            WarningMsg += System.Environment.NewLine;
                            WarningMsg += "Please replace the data logger's battery as soon as possible.";

                            MessageBox.Show(this, WarningMsg, "Low Battery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    case BatteryStatus.Low:
                        {
                            string WarningMsg = "Warning: The data logger's battery is low.";
                            WarningMsg += System.Environment.NewLine;
                            WarningMsg += System.Environment.NewLine;
                            WarningMsg += "Please download data and replace the battery as soon as possible.";

                            MessageBox.Show(this, WarningMsg, "Low Battery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                }

                // The type tests run in this order and the first match wins, so a device that fits
                // more than one test gets the earliest listed window.
                if (CurrentDevice is Usb600Device)
                {
                    Usb600Status StatusWindow = new Usb600Status((Usb600Device)CurrentDevice);
                    StatusWindow.ShowDialog();
                }
                else if (CurrentDevice is Usb500TempDevice)
                {
                    TempHumidStatus StatusWindow = new TempHumidStatus((Usb500TempDevice)CurrentDevice);
                    StatusWindow.ShowDialog();
                }
                else if (CurrentDevice is Usb500VmADevice)
                {
                    VmAStatus StatusWindow = new VmAStatus((Usb500VmADevice)CurrentDevice);
                    StatusWindow.ShowDialog();
                }
                else if (CurrentDevice is Usb505)
                {
                    EventStatus StatusWindow = new EventStatus((Usb505)CurrentDevice);
                    StatusWindow.ShowDialog();
                }
                else
                {
                    // Reached for any device type without a dedicated status window.
                    string NotSupportedMsg = "No status information is available for this device.";
                    MessageBox.Show(this, NotSupportedMsg, "No Status Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (DeviceDriverException)
            {
                MessageBox.Show(this, "The data logger was not detected. Make sure the device is plugged into a USB port.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Prepares a new logging run. Every check below can end the method before the wizard
        /// opens, so the wizard is reached only when the user answers Yes to each warning shown.
        /// </summary>
        private void SetupDataLogger()
        {
            Device CurrentDevice;

            // Get the first supported device
            try
            {
                CurrentDevice = DeviceManager.GetFirstDevice();
            }
            catch (DeviceDriverException)
            {
                string msg = "No data logger was detected. Make sure the device is plugged into a USB port.";
                MessageBox.Show(msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A null device is treated as a logger that was found but is not supported, distinct
            // from the exception path that reports no logger at all.
            if (CurrentDevice == null)
            {
                string NotSupportedMsg = "Error: The detected data logger is not supported by this software.";
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += "Please see the device's documentation for instructions.";

                MessageBox.Show(this, NotSupportedMsg, "Unsupported Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Check the battery state
            switch (CurrentDevice.BatteryStatus)
            {
                // Both battery warnings ask Yes or No; any answer but Yes returns without touching
                // the device.
                case BatteryStatus.Failed:
                    {
                        string WarningMsg = "Warning: The data logger's battery is critically low!";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Logging data may have stopped prematurely.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Please replace the data logger's battery before continuing.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Do you wish to continue?";

                        DialogResult Result = MessageBox.Show(this, WarningMsg, "Low Battery", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (Result != DialogResult.Yes)
                        {
                            return;
                        }
                        break;
                    }
                case BatteryStatus.Low:
                    {
                        string WarningMsg = "Warning: The data logger's battery is low.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Please replace the battery before continuing,";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "or the data logger might stop before completion.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Do you wish to continue?";

                        DialogResult Result = MessageBox.Show(this, WarningMsg, "Low Battery", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (Result != DialogResult.Yes)
                        {
                            return;
                        }
                        break;
                    }
            }

            // One last check to see if we are already logging
            if (CurrentDevice.LoggingStatus == LoggingStatus.Logging)
            {
                // Logging state is checked first, and unread data is examined only when the device
                // is not logging, so at most one of these two prompts appears.
                string WarningMsg = "The data logger is currently logging data.";
                WarningMsg += System.Environment.NewLine;
                WarningMsg += "If you continue and haven't downloaded data from the device, you will lose data currently stored on the device.";
                WarningMsg += System.Environment.NewLine;
                WarningMsg += System.Environment.NewLine;
                WarningMsg += "Do you wish to continue?";

                DialogResult Result = MessageBox.Show(this, WarningMsg, "Currently Logging", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (Result != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (CurrentDevice.HasUnreadData)
            {
                string WarningMsg = "The data logger has unread data.";
                WarningMsg += System.Environment.NewLine;
                WarningMsg += "If you continue and haven't downloaded data from the device, you will lose data currently stored on the device.";
                WarningMsg += System.Environment.NewLine;
                WarningMsg += System.Environment.NewLine;
                WarningMsg += "Do you wish to continue?";

                DialogResult Result = MessageBox.Show(this, WarningMsg, "Unread Data", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (Result != DialogResult.Yes)
                {
                    return;
                }
            }

            // Now send the user to the setup wizard
            WizardForm SetupWizard = new WizardForm(CurrentDevice);
            // Modal with this form as owner, so the main window stays blocked until the wizard
            // closes; all work on the device after this point happens inside the wizard.
            SetupWizard.ShowDialog(this);
        }

        /// <summary>
        /// Runs the same detection and battery checks as setup, with wording aimed at a finished
        /// session and no check of the logging state, then chooses a download dialog by device
        /// family.
        /// </summary>
        private void DownloadData()
        {
            Device CurrentDevice;

            // First, see if they have a supported data logger connected
            try
            {
                CurrentDevice = DeviceManager.GetFirstDevice();
            }
            catch (DeviceDriverException)
            {
                string msg = "No data logger was detected. Make sure the device is plugged into a USB port.";
                MessageBox.Show(this, msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CurrentDevice == null)
            {
                string NotSupportedMsg = "Error: The detected data logger is not supported by this software.";
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += "Please see the device's documentation for instructions.";

                MessageBox.Show(this, NotSupportedMsg, "Unsupported Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Check the battery state
            switch (CurrentDevice.BatteryStatus)
            {
                case BatteryStatus.Failed:
                    {
                        string WarningMsg = "Warning: The data logger's battery failed during the last session.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Logging may have stopped prematurely.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Please replace the data logger's battery before continuing.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Do you wish to continue?";

                        DialogResult Result = MessageBox.Show(this, WarningMsg, "Battery Failed", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (Result != DialogResult.Yes)
                        {
                            return;
                        }
                        break;
                    }
                case BatteryStatus.Low:
                    {
                        string WarningMsg = "Warning: The data logger's battery is low.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Please replace the battery as soon as possible.";
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += System.Environment.NewLine;
                        WarningMsg += "Do you wish to continue?";

                        DialogResult Result = MessageBox.Show(this, WarningMsg, "Battery Low", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (Result != DialogResult.Yes)
                        {
                            return;
                        }
                        break;
                    }
            }

            // Finally, look for the device type so we know which download dialog to use
            if (CurrentDevice is Usb600Device)
            {
                // Usb600Device is tested before Usb500Device. Data presence is judged by session
                // count for this family and by sample count for the other; for example, a device
                // with Sessions.Length of 0 gets the error box and no download dialog.
                Usb600Device Device = (Usb600Device)CurrentDevice;

                if (Device.Sessions.Length < 1)
                {
                    MessageBox.Show("No data is available on the device.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Usb600DownloadForm DownloadForm = new Usb600DownloadForm(Device);
                DownloadForm.ShowDialog(this);
            }
            else if (CurrentDevice is Usb500Device)
            {
                // The is test also matches any type derived from Usb500Device.
                Usb500Device Device = (Usb500Device)CurrentDevice;

                if (Device.SampleCount < 1)
                {
                    MessageBox.Show("No data is available on the device.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                DownloadForm DownloadForm = new DownloadForm(Device);
                DownloadForm.ShowDialog(this);
            }
            else
            {
                // Reached only for a non-null device that matches neither family.
                string NotSupportedMsg = "Error: The detected data logger is not supported by this software.";
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += System.Environment.NewLine;
                NotSupportedMsg += "Please see the device's documentation for instructions.";

                MessageBox.Show(this, NotSupportedMsg, "Unsupported Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Lets the user pick a saved file and opens the chart window for it; cancelling the file
        /// dialog ends the method with nothing shown.
        /// </summary>
        private void ViewData()
        {
            OpenFileDialog open = new OpenFileDialog();

            // Each filter is a description and pattern pair separated by a bar, giving two choices
            // with CSV first, which is selected by default.
            open.Filter = "csv files (*.csv)|*.csv|Text files (*.txt)|*.txt";
            // Appended when the typed name has no extension, because AddExtension defaults to
            // true.
            open.DefaultExt = "csv";

            if (open.ShowDialog() == DialogResult.OK)
            {
                // Stores the chosen path in the form's field before handing it to the display
                // window.
                m_downloadFile = open.FileName;

                DisplayForm display = new DisplayForm();
                display.DisplayFileName = m_downloadFile;

                // The window is shown only if FileOpened reports true after DisplayFileName is
                // assigned; otherwise it is dropped without appearing.
                if (display.FileOpened)
                {
                    display.ShowDialog();
                }
                display.Dispose();
            }
            open.Dispose();
        }

		private void MenuAbout_Click(object sender, EventArgs e)
		{
            HelpAboutForm about_form = new HelpAboutForm();

            about_form.ShowDialog();
		}

        /// <summary>
        /// Builds the help path from the startup folder, a backslash and the fixed file name, then
        /// Help.ShowHelp opens it as a compiled HTML Help file owned by this form.
        /// </summary>
        private void MenuHelpTopics_Click(object sender, EventArgs e)
        {
            string HelpFile = Application.StartupPath;
            HelpFile += "\\";
            HelpFile += ApplicationHelpFile;

            Help.ShowHelp(this, HelpFile);
        }

        /// <summary>
        /// Buttons and Options menu items call the same workflow methods, so a change to a workflow
        /// affects both entry points.
        /// </summary>
        private void SetupButton_Click(object sender, EventArgs e)
        {
            SetupDataLogger();
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            DownloadData();
        }

        private void ViewButton_Click(object sender, EventArgs e)
        {
            ViewData();
        }

        private void SetupLoggerMenuItem_Click(object sender, EventArgs e)
        {
            SetupDataLogger();
        }

        private void DownloadDataMenuItem_Click(object sender, EventArgs e)
        {
            DownloadData();
        }

        private void ViewDataMenuItem_Click(object sender, EventArgs e)
        {
            ViewData();
        }

        private void ViewStatusMenuItem_Click(object sender, EventArgs e)
        {
            ViewStatus();
        }

        /// <summary>
        /// Runs on every timer tick, about once a second, and rewrites the whole status label each
        /// time.
        /// </summary>
        private void UpdateTime(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            // GetUtcOffset is taken for the current moment, so a daylight saving change is picked
            // up on the next tick; fractional hours are kept, so -3.5 shows as -3.50.
            double offset = TimeZoneInfo.Local.GetUtcOffset(now).TotalHours;

            // At 14:03:07 with an offset of -5 hours the label reads "  14:03:07 (UTC Offset:
            // -5.00)".
            statusTimeOffset.Text = String.Format("  {0} (UTC Offset: {1})", now.ToString("HH:mm:ss"), offset.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The designer sets only the interval, so the timer starts here; the label stays empty
            // until the first tick about one second after load.
            utcTimer.Enabled = true;
        }

        private void debugButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Written by ViewData with the last file chosen for viewing; no other method in this class
        /// reads it.
        /// </summary>
        private string m_downloadFile;

        private PictureBox pictureBox1;
        private MenuStrip mainMenu1;
        private ToolStripMenuItem menuOptions;
        private ToolStripMenuItem menuHelp;
        private ToolStripMenuItem menuHelpTopics;
        private ToolStripMenuItem menuAbout;
        private ToolTip toolTip1;
        private Button SetupButton;
        private Button DownloadButton;
        private Button ViewButton;
        /// <summary>
        /// Container passed to the tool tip and the timer when they are created, which is what lets
        /// Dispose release both.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private ToolStripMenuItem SetupLoggerMenuItem;
		private ToolStripMenuItem DownloadDataMenuItem;
        private ToolStripMenuItem ViewDataMenuItem;
        private ToolStripMenuItem ViewStatusMenuItem;
        /// <summary>
        /// Drives UpdateTime at the 1000 ms interval set in InitializeComponent.
        /// </summary>
        private Timer utcTimer;
        private StatusStrip statusStrip;
        /// <summary>
        /// Disabled in the designer, so it shows greyed text and serves only as a display.
        /// </summary>
        private ToolStripStatusLabel statusTimeOffset;
        private ToolStripSeparator menuItem4;
        private Button debugButton;
    }
}
