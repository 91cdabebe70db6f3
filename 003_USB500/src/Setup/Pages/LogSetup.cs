/*
 * The logging page of a temperature logger: its name, its sample rate, and the temperature units.
 * A USB-500 logger that supports rollover can also be told to overwrite its oldest readings when
 * its memory is full. The log pages of the thermocouple and voltage/current loggers build on it;
 * the latter has no temperature units and hides them.
 */
using System.Windows.Forms;
using USB500.Devices;
using USB500.Utils;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the name, sample rate and units of a logger.
    /// </summary>
    public class LogSetup : SetupPage
    {
        /// <summary>
        /// When the page is built through the public constructor, this is the same object as
        /// tempDevice. Name, sample period and rollover are written through this reference.
        /// </summary>
        private Device device;
        /// <summary>
        /// Null on a logger without temperature units.
        /// </summary>
        private ITempDevice tempDevice;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.ComboBox periodComboBox;
        private System.Windows.Forms.Label unitsLabel;
        private System.Windows.Forms.RadioButton celsiusRadioButton;
        private System.Windows.Forms.RadioButton fahrenheitRadioButton;
        private System.Windows.Forms.CheckBox rolloverCheckBox;

        /// <summary>
        /// The temperature device is cast to Device, so the argument must be both. An object that
        /// is not a Device makes the cast throw InvalidCastException.
        /// </summary>
        public LogSetup(ITempDevice device)
            : this((Device)device, device)
        {
        }

        /// <summary>
        /// For subclasses. Passing a null tempDevice hides the units row, and Save then leaves the
        /// units untouched.
        /// </summary>
        protected LogSetup(Device device, ITempDevice tempDevice)
        {
            InitializeComponent();

            this.device = device;
            this.tempDevice = tempDevice;
            nameTextBox.Text = device.Name;
            // The combo box uses DropDownList style, so the user can only pick one of these
            // periods. Save's cast to SamplePeriod never sees typed text.
            periodComboBox.Items.AddRange(device.SamplePeriods);
            periodComboBox.SelectedItem = device.SamplePeriod;

            // The whole units row (label and both buttons) is shown only when a temperature device
            // was given.
            unitsLabel.Visible = tempDevice != null;
            celsiusRadioButton.Visible = tempDevice != null;
            fahrenheitRadioButton.Visible = tempDevice != null;
            if (tempDevice != null)
            {
                celsiusRadioButton.Checked = tempDevice.TempUnits == TempUnits.Celsius;
                fahrenheitRadioButton.Checked = tempDevice.TempUnits == TempUnits.Fahrenheit;
            }

            // The as operator yields null for any device that is not a Usb500Device, which hides
            // and unchecks the rollover box.
            Usb500Device usb500 = device as Usb500Device;
            // On models without rollover support the box is hidden. It still reflects
            // RolloverEnabled, and Save still writes it back.
            rolloverCheckBox.Visible = usb500 != null && usb500.SupportsRollover;
            rolloverCheckBox.Checked = usb500 != null && usb500.RolloverEnabled;
        }

        /// <summary>
        /// Name and sample period are written first. Units and rollover are written only where the
        /// device has them.
        /// </summary>
        public override bool Save()
        {
            device.Name = nameTextBox.Text;
            device.SamplePeriod = (SamplePeriod)periodComboBox.SelectedItem;
            if (tempDevice != null)
            {
                // If neither button is checked, as after units other than these two, Fahrenheit is
                // saved.
                tempDevice.TempUnits = celsiusRadioButton.Checked ? TempUnits.Celsius : TempUnits.Fahrenheit;
            }
            // RolloverEnabled ignores the value on a model without rollover.
            Usb500Device usb500 = device as Usb500Device;
            if (usb500 != null)
            {
                usb500.RolloverEnabled = rolloverCheckBox.Checked;
            }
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
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.periodLabel = new System.Windows.Forms.Label();
            this.periodComboBox = new System.Windows.Forms.ComboBox();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.celsiusRadioButton = new System.Windows.Forms.RadioButton();
            this.fahrenheitRadioButton = new System.Windows.Forms.RadioButton();
            this.rolloverCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Name the log and choose how often the data logger takes a reading. The time in brackets is how long the memory lasts.";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(3, 45);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(130, 20);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Log name:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(140, 45);
            this.nameTextBox.MaxLength = 15;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(150, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // periodLabel
            // 
            this.periodLabel.Location = new System.Drawing.Point(3, 72);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Size = new System.Drawing.Size(130, 20);
            this.periodLabel.TabIndex = 3;
            this.periodLabel.Text = "Sample rate:";
            this.periodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // periodComboBox
            // 
            this.periodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodComboBox.Location = new System.Drawing.Point(140, 72);
            this.periodComboBox.Name = "periodComboBox";
            this.periodComboBox.Size = new System.Drawing.Size(250, 21);
            this.periodComboBox.TabIndex = 4;
            // 
            // unitsLabel
            // 
            this.unitsLabel.Location = new System.Drawing.Point(3, 99);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(130, 20);
            this.unitsLabel.TabIndex = 5;
            this.unitsLabel.Text = "Temperature units:";
            this.unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // celsiusRadioButton
            // 
            this.celsiusRadioButton.Location = new System.Drawing.Point(140, 99);
            this.celsiusRadioButton.Name = "celsiusRadioButton";
            this.celsiusRadioButton.Size = new System.Drawing.Size(90, 20);
            this.celsiusRadioButton.TabIndex = 6;
            this.celsiusRadioButton.Text = "Celsius";
            // 
            // fahrenheitRadioButton
            // 
            this.fahrenheitRadioButton.Location = new System.Drawing.Point(236, 99);
            this.fahrenheitRadioButton.Name = "fahrenheitRadioButton";
            this.fahrenheitRadioButton.Size = new System.Drawing.Size(90, 20);
            this.fahrenheitRadioButton.TabIndex = 7;
            this.fahrenheitRadioButton.Text = "Fahrenheit";
            // 
            // rolloverCheckBox
            // 
            this.rolloverCheckBox.Location = new System.Drawing.Point(140, 126);
            this.rolloverCheckBox.Name = "rolloverCheckBox";
            this.rolloverCheckBox.Size = new System.Drawing.Size(290, 20);
            this.rolloverCheckBox.TabIndex = 8;
            this.rolloverCheckBox.Text = "When memory is full, overwrite the oldest readings";
            // 
            // LogSetup
            // 
            this.Controls.Add(this.rolloverCheckBox);
            this.Controls.Add(this.fahrenheitRadioButton);
            this.Controls.Add(this.celsiusRadioButton);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.periodComboBox);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.instructionLabel);
            this.Name = "LogSetup";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
