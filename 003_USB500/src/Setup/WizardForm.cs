/*
 * Walks the user through the setup pages the device class chooses. The form shows one page at a
 * time; Back and Next first let the page write its values into the device's in-memory image,
 * because the device picks the neighbouring page from those values. On the last page Next reads
 * Finish, and Finish uploads the image, which starts the logger. Cancel closes the form without
 * writing anything to the logger.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Setup.Pages;

namespace USB500.Setup
{
    /// <summary>
    /// Setup wizard for one data logger.
    /// </summary>
    public class WizardForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor; it builds the pages and receives their values.
        /// </summary>
        private Device device;
        /// <summary>
        /// The page on screen, the only one alive at a time.
        /// </summary>
        private SetupPage currentPage;

        private System.Windows.Forms.Panel pagePanel;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public WizardForm(Device device)
        {
            InitializeComponent();

            this.device = device;
            this.Text += " - " + device.ModelName;
            ShowPage(device.FirstSetupPage);
        }

        /// <summary>
        /// Replaces the page on screen and sets the buttons for it.
        /// </summary>
        private void ShowPage(SetupPage page)
        {
            if (currentPage != null)
            {
                pagePanel.Controls.Remove(currentPage);
                currentPage.Dispose();
            }
            currentPage = page;
            page.Dock = DockStyle.Fill;
            pagePanel.Controls.Add(page);

            backButton.Enabled = device.HasPrevSetupPage(page);
            nextButton.Text = device.HasNextSetupPage(page) ? "&Next >" : "&Finish";
        }

        private void backButton_Click(object sender, System.EventArgs e)
        {
            if (currentPage.Save())
            {
                ShowPage(device.PrevSetupPage(currentPage));
            }
        }

        /// <summary>
        /// Moves on, or on the last page uploads the configuration and closes the form.
        /// </summary>
        private void nextButton_Click(object sender, System.EventArgs e)
        {
            if (!currentPage.Save())
            {
                return;
            }
            if (device.HasNextSetupPage(currentPage))
            {
                ShowPage(device.NextSetupPage(currentPage));
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                device.UploadConfig();
            }
            catch (DeviceDriverException)
            {
                Cursor.Current = oldCursor;
                string msg = "The data logger is no longer detected. The data logger must remain connected to the PC for the entire setup process. The batteries may need to be replaced.";
                MessageBox.Show(this, msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = oldCursor;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagePanel = new System.Windows.Forms.Panel();
            this.backButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pagePanel
            // 
            this.pagePanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.pagePanel.Location = new System.Drawing.Point(12, 12);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(440, 250);
            this.pagePanel.TabIndex = 0;
            // 
            // backButton
            // 
            this.backButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.backButton.Location = new System.Drawing.Point(215, 275);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(75, 23);
            this.backButton.TabIndex = 1;
            this.backButton.Text = "< &Back";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(296, 275);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 2;
            this.nextButton.Text = "&Next >";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(377, 275);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // WizardForm
            // 
            this.AcceptButton = this.nextButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(464, 310);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.pagePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Data Logger Setup";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
