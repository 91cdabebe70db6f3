/*
 * Shows the status of a USB-501 family or USB-502 logger: the details every USB-500 logger has
 * (Usb500Status), its sample interval, the temperature channel and, on the humidity models, the
 * humidity channel. The thermocouple type, LCD mode and LED rows show only on the models that
 * have them.
 */
using System;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb500;

namespace USB500.Status
{
    /// <summary>
    /// One window serves the whole temperature family; optional rows are chosen by runtime type
    /// tests rather than by separate classes.
    /// </summary>
    public class TempHumidStatus : Usb500Status
    {
        private Usb500TempDevice device;

        public TempHumidStatus(Usb500TempDevice device) : base(device)
        {
            InitializeComponent();
            this.device = device;
            // Runs only after the typed device field is set, for the same reason as in
            // EventStatus.
            UpdateView();
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            // Unlike EventStatus, the interval row is always visible here.
            SampleIntervalLabel.Text = device.SamplePeriod.ToString();

            // Each "as" gives null when the device lacks that type or interface, and a null hides
            // that caption/value pair; e.g. a device with ILEDDevice but not ILCDDevice shows the
            // LED row and hides the LCD row.
            Usb500TCDevice tcDevice = device as Usb500TCDevice;
            ILCDDevice lcdDevice = device as ILCDDevice;
            ILEDDevice ledDevice = device as ILEDDevice;
            label13.Visible = TCTypeLabel.Visible = tcDevice != null;
            label14.Visible = LCDModeLabel.Visible = lcdDevice != null;
            label15.Visible = LEDLabel.Visible = ledDevice != null;
            // Only present features get text; hidden labels keep their designer placeholders.
            if (tcDevice != null)
                TCTypeLabel.Text = tcDevice.TCType.ToString();
            if (lcdDevice != null)
                LCDModeLabel.Text = Words(lcdDevice.LCDMode);
            if (ledDevice != null)
                LEDLabel.Text = ledDevice.DisableLED ? "Disabled" : "Enabled";

            // Temperature is always channel row 1; a humidity model adds row 2, otherwise
            // ShowChannels hides row 2.
            Usb500HumidityDevice humidDevice = device as Usb500HumidityDevice;
            if (humidDevice != null)
                ShowChannels(Row("Temperature", device.TempChannel), Row("Humidity", humidDevice.HumidChannel));
            else
                ShowChannels(Row("Temperature", device.TempChannel));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Adds the thermocouple type, LCD mode and LED rows to the details table as rows 11 to 13.
        /// </summary>
        private void InitializeComponent()
        {
            this.label13 = new System.Windows.Forms.Label();
            this.TCTypeLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.LCDModeLabel = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.LEDLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.TCTypeLabel, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.LCDModeLabel, 1, 12);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.LEDLabel, 1, 13);
            this.tableLayoutPanel1.RowCount = 14;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Name = "label13";
            this.label13.Text = "Thermocouple Type:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TCTypeLabel
            // 
            this.TCTypeLabel.AutoSize = true;
            this.TCTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TCTypeLabel.Name = "TCTypeLabel";
            this.TCTypeLabel.Text = "The thermocouple type";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Name = "label14";
            this.label14.Text = "LCD Mode:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LCDModeLabel
            // 
            this.LCDModeLabel.AutoSize = true;
            this.LCDModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LCDModeLabel.Name = "LCDModeLabel";
            this.LCDModeLabel.Text = "The LCD mode";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Name = "label15";
            this.label15.Text = "LED:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LEDLabel
            // 
            this.LEDLabel.AutoSize = true;
            this.LEDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LEDLabel.Name = "LEDLabel";
            this.LEDLabel.Text = "Enabled or Disabled";
            // 
            // TempHumidStatus
            // 
            this.Name = "TempHumidStatus";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label TCTypeLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label LCDModeLabel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label LEDLabel;
    }
}
