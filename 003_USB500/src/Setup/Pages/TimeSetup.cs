/*
 * The last page of a USB-500 logger's setup: when logging starts. It starts at once when the
 * configuration is uploaded, when the logger's button is pressed (on models that have push to
 * start), or at a chosen time, which must lie in the future. The USB-600 time pages build on it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using USB500.Devices;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the start of logging on a USB-500 logger.
    /// </summary>
    public class TimeSetup : SetupPage
    {
        /// <summary>
        /// The device is held as the base Device type so that the USB-600 pages can pass their own
        /// devices through the protected constructor. Save writes the chosen start mode into it.
        /// </summary>
        private Device device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.RadioButton immediateRadioButton;
        private System.Windows.Forms.RadioButton buttonRadioButton;
        private System.Windows.Forms.RadioButton delayedRadioButton;
        private System.Windows.Forms.DateTimePicker startTimePicker;

        /// <summary>
        /// The public constructor takes push-to-start support from the USB-500 device itself. The
        /// USB-600 subclasses call the protected constructor with true instead.
        /// </summary>
        public TimeSetup(Usb500Device device)
            : this(device, device.SupportsPushToStart)
        {
        }

        protected TimeSetup(Device device, bool supportsPushToStart)
        {
            InitializeComponent();

            this.device = device;
            // The picker's Format is Custom, so this pattern decides what it shows: the current
            // culture's short date followed by its short time.
            startTimePicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            // On a model without push to start, the button option is disabled, so the user cannot
            // choose it.
            buttonRadioButton.Enabled = supportsPushToStart;

            // Any start mode other than button press or time delay shows as immediate. A USB-600
            // subclass then checks its own threshold button afterward.
            switch (device.StartMode)
            {
                case StartMode.OnButtonPress:
                    buttonRadioButton.Checked = true;
                    break;
                case StartMode.TimeDelay:
                    delayedRadioButton.Checked = true;
                    break;
                default:
                    immediateRadioButton.Checked = true;
                    break;
            }
            // A stored start time that is not later than now is replaced by now, so the picker
            // never opens on a time already past.
            startTimePicker.Value = device.StartTime > DateTime.Now ? device.StartTime : DateTime.Now;
        }

        public override bool Save()
        {
            if (buttonRadioButton.Checked)
            {
                device.SetStartModeOnButtonPress();
            }
            else if (delayedRadioButton.Checked)
            {
                // The check runs when Save is called, not when the time is picked, so a time that
                // passed while the page was open is also refused. A time exactly equal to now
                // counts as past.
                if (startTimePicker.Value <= DateTime.Now)
                {
                    return Refuse("The delayed start time must be in the future.");
                }
                device.SetStartModeTimeDelay(startTimePicker.Value);
            }
            else
            {
                device.SetStartModeImmediate();
            }
            // The only refusal on this page is a delayed start that is not in the future.
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.instructionLabel = new System.Windows.Forms.Label();
            this.immediateRadioButton = new System.Windows.Forms.RadioButton();
            this.buttonRadioButton = new System.Windows.Forms.RadioButton();
            this.delayedRadioButton = new System.Windows.Forms.RadioButton();
            this.startTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Choose when the data logger starts logging. Press Finish to set up the data logger.";
            // 
            // immediateRadioButton
            // 
            this.immediateRadioButton.Location = new System.Drawing.Point(20, 45);
            this.immediateRadioButton.Name = "immediateRadioButton";
            this.immediateRadioButton.Size = new System.Drawing.Size(300, 20);
            this.immediateRadioButton.TabIndex = 1;
            this.immediateRadioButton.Text = "Start immediately";
            // 
            // buttonRadioButton
            // 
            this.buttonRadioButton.Location = new System.Drawing.Point(20, 71);
            this.buttonRadioButton.Name = "buttonRadioButton";
            this.buttonRadioButton.Size = new System.Drawing.Size(300, 20);
            this.buttonRadioButton.TabIndex = 2;
            this.buttonRadioButton.Text = "Start when the data logger's button is pressed";
            // 
            // delayedRadioButton
            // 
            this.delayedRadioButton.Location = new System.Drawing.Point(20, 97);
            this.delayedRadioButton.Name = "delayedRadioButton";
            this.delayedRadioButton.Size = new System.Drawing.Size(120, 20);
            this.delayedRadioButton.TabIndex = 3;
            this.delayedRadioButton.Text = "Start at:";
            // 
            // startTimePicker
            // 
            this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startTimePicker.Location = new System.Drawing.Point(146, 96);
            this.startTimePicker.Name = "startTimePicker";
            this.startTimePicker.Size = new System.Drawing.Size(200, 20);
            this.startTimePicker.TabIndex = 4;
            // 
            // TimeSetup
            // 
            this.Controls.Add(this.startTimePicker);
            this.Controls.Add(this.delayedRadioButton);
            this.Controls.Add(this.buttonRadioButton);
            this.Controls.Add(this.immediateRadioButton);
            this.Controls.Add(this.instructionLabel);
            this.Name = "TimeSetup";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
