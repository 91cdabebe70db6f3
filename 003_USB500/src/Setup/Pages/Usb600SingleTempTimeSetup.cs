/*
 * The last page of a USB-601's setup: when logging starts. Besides the starts TimeSetup offers, a
 * USB-600 logger can start when a reading crosses a threshold level. The threshold belongs to a
 * channel; Usb600MultiChannelTimeSetup builds on this page and lets the user choose that channel.
 */
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;
using USB500.Utils;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the start of logging on a USB-600 logger.
    /// </summary>
    public class Usb600SingleTempTimeSetup : TimeSetup
    {
        private Usb600Device device;
        /// <summary>
        /// The channel whose threshold the page shows.
        /// </summary>
        private Usb600Channel channel;

        private System.Windows.Forms.RadioButton thresholdRadioButton;
        private System.Windows.Forms.ComboBox modeComboBox;
        private System.Windows.Forms.NumericUpDown levelUpDown;
        private System.Windows.Forms.Label unitsLabel;

        public Usb600SingleTempTimeSetup(Usb601 device, Usb600TempChannel channel)
            : this((Usb600Device)device, channel)
        {
        }

        protected Usb600SingleTempTimeSetup(Usb600Device device, Usb600Channel channel)
            : base(device, true)
        {
            InitializeComponent();

            this.device = device;
            thresholdRadioButton.Checked = device.StartMode == StartMode.Threshold;
            modeComboBox.Items.AddRange(new object[] { ThresholdMode.Above, ThresholdMode.Below });
            ShowThreshold(channel);
        }

        /// <summary>
        /// Shows the range, units and stored threshold of a channel.
        /// </summary>
        protected void ShowThreshold(Usb600Channel channel)
        {
            this.channel = channel;
            SetRange(levelUpDown, channel.MinAlarm, channel.MaxAlarm, channel.Step, channel.ValueFormat);
            SetValue(levelUpDown, channel.ThresholdLevel);
            unitsLabel.Text = channel.Units;
            if (channel.ThresholdMode != ThresholdMode.None)
            {
                modeComboBox.SelectedItem = channel.ThresholdMode;
            }
            else if (modeComboBox.SelectedIndex < 0)
            {
                modeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gives the channel the threshold that starts logging.
        /// </summary>
        protected virtual void SaveThreshold(ThresholdMode mode, double level)
        {
            channel.ThresholdMode = mode;
            channel.ThresholdLevel = level;
        }

        public override bool Save()
        {
            if (!thresholdRadioButton.Checked)
            {
                return base.Save();
            }
            device.SetStartModeThreshold();
            SaveThreshold((ThresholdMode)modeComboBox.SelectedItem, (double)levelUpDown.Value);
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.thresholdRadioButton = new System.Windows.Forms.RadioButton();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.levelUpDown = new System.Windows.Forms.NumericUpDown();
            this.unitsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.levelUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // thresholdRadioButton
            // 
            this.thresholdRadioButton.Location = new System.Drawing.Point(20, 123);
            this.thresholdRadioButton.Name = "thresholdRadioButton";
            this.thresholdRadioButton.Size = new System.Drawing.Size(300, 20);
            this.thresholdRadioButton.TabIndex = 5;
            this.thresholdRadioButton.Text = "Start when a reading passes a threshold:";
            // 
            // modeComboBox
            // 
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.Location = new System.Drawing.Point(146, 148);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(100, 21);
            this.modeComboBox.TabIndex = 6;
            // 
            // levelUpDown
            // 
            this.levelUpDown.Location = new System.Drawing.Point(252, 149);
            this.levelUpDown.Name = "levelUpDown";
            this.levelUpDown.Size = new System.Drawing.Size(80, 20);
            this.levelUpDown.TabIndex = 7;
            // 
            // unitsLabel
            // 
            this.unitsLabel.Location = new System.Drawing.Point(338, 149);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(60, 20);
            this.unitsLabel.TabIndex = 8;
            this.unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Usb600SingleTempTimeSetup
            // 
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.levelUpDown);
            this.Controls.Add(this.modeComboBox);
            this.Controls.Add(this.thresholdRadioButton);
            this.Name = "Usb600SingleTempTimeSetup";
            ((System.ComponentModel.ISupportInitialize)(this.levelUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
