/*
 * The logging page of a voltage or current logger: the name and sample rate of LogSetup, and
 * whether the readings go through a custom calibration. The device adds the calibration page
 * next when it is on.
 */
using System.Windows.Forms;
using USB500.Devices;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the logging settings of a voltage or current logger.
    /// </summary>
    public class VmALogSetup : LogSetup
    {
        private Usb500VmADevice device;

        private System.Windows.Forms.CheckBox customCalCheckBox;

        public VmALogSetup(Usb500VmADevice device)
            : base(device, null)
        {
            InitializeComponent();

            this.device = device;
            customCalCheckBox.Checked = device.VmAChannel.CustomCalibration;
        }

        public override bool Save()
        {
            // The setter re-encodes the alarm levels, so it runs only for a change.
            if (device.VmAChannel.CustomCalibration != customCalCheckBox.Checked)
            {
                device.VmAChannel.CustomCalibration = customCalCheckBox.Checked;
            }
            return base.Save();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.customCalCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // customCalCheckBox
            // 
            this.customCalCheckBox.Location = new System.Drawing.Point(140, 99);
            this.customCalCheckBox.Name = "customCalCheckBox";
            this.customCalCheckBox.Size = new System.Drawing.Size(290, 20);
            this.customCalCheckBox.TabIndex = 9;
            this.customCalCheckBox.Text = "Use a custom calibration and units";
            // 
            // VmALogSetup
            // 
            this.Controls.Add(this.customCalCheckBox);
            this.Name = "VmALogSetup";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
