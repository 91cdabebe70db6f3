/*
 * Shows the status of a USB-503 or USB-504 voltage or current logger: the details every USB-500
 * logger has (Usb500Status), its sample interval, the input channel with its alarms and units,
 * and the custom calibration's two points when it is on.
 */
using System;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb500.Channels;

namespace USB500.Status
{
    public class VmAStatus : Usb500Status
    {
        private Usb500VmADevice device;

        public VmAStatus(Usb500VmADevice device) : base(device)
        {
            InitializeComponent();
            this.device = device;
            UpdateView();
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            SampleIntervalLabel.Text = device.SamplePeriod.ToString();

            // For example "0 V = 0 %, 5 V = 100 %": each calibration point maps an input in the
            // device's own unit to a reading in the user's units.
            VmAChannel chn = device.VmAChannel;
            if (chn.CustomCalibration)
                CalibrationLabel.Text = String.Format("{0} {1} = {2} {3}, {4} {1} = {5} {3}", chn.CalibrationInput1,
                    chn.DefaultInputUnit, chn.CalibrationOutput1, chn.Units, chn.CalibrationInput2, chn.CalibrationOutput2);
            else
                CalibrationLabel.Text = "Disabled";

            ShowChannels(new[] { "Input", Alarm(chn.HighAlarmEnabled, chn.HighAlarmLevel, chn.HighAlarmLatch, chn.ValueFormat, chn.Units),
                Alarm(chn.LowAlarmEnabled, chn.LowAlarmLevel, chn.LowAlarmLatch, chn.ValueFormat, chn.Units), chn.Units });
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Adds the custom calibration row to the details table as row 11.
        /// </summary>
        private void InitializeComponent()
        {
            this.label13 = new System.Windows.Forms.Label();
            this.CalibrationLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.CalibrationLabel, 1, 11);
            this.tableLayoutPanel1.RowCount = 12;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Name = "label13";
            this.label13.Text = "Custom Calibration:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CalibrationLabel
            // 
            this.CalibrationLabel.AutoSize = true;
            this.CalibrationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalibrationLabel.Name = "CalibrationLabel";
            this.CalibrationLabel.Text = "The calibration points";
            // 
            // VmAStatus
            // 
            this.Name = "VmAStatus";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label CalibrationLabel;
    }
}
