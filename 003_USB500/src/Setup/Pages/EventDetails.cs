/*
 * The second page of a USB-505 setup: whether the input is a contact or a voltage, which edge
 * counts as an event, the counting period (in period-count mode only), and whether the status LED
 * stays dark. A voltage input leads on to InputRange, which picks the voltage range; until then a
 * voltage input takes the lowest range.
 */
using System;
using System.Windows.Forms;
using USB500.Devices.Usb500;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the input and trigger of a USB-505.
    /// </summary>
    public class EventDetails : SetupPage
    {
        /// <summary>
        /// Read by the constructor and written by Save.
        /// </summary>
        private Usb505 device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.GroupBox inputGroupBox;
        private System.Windows.Forms.RadioButton contactRadioButton;
        private System.Windows.Forms.RadioButton voltageRadioButton;
        private System.Windows.Forms.GroupBox edgeGroupBox;
        private System.Windows.Forms.RadioButton risingRadioButton;
        private System.Windows.Forms.RadioButton fallingRadioButton;
        private System.Windows.Forms.Label countPeriodLabel;
        private System.Windows.Forms.NumericUpDown countPeriodUpDown;
        private System.Windows.Forms.CheckBox disableLEDCheckBox;

        public EventDetails(Usb505 device)
        {
            InitializeComponent();

            this.device = device;
            // Only None_Relay counts as a contact input. Any other value, including null, shows as
            // voltage.
            contactRadioButton.Checked = device.InputType == InputType.None_Relay;
            voltageRadioButton.Checked = device.InputType != InputType.None_Relay;
            risingRadioButton.Checked = device.TriggerEdge == Edge.Rising;
            fallingRadioButton.Checked = device.TriggerEdge == Edge.Falling;
            // The counting period only matters in period-count mode, so its label and up-down are
            // hidden otherwise.
            countPeriodLabel.Visible = device.Mode == EventMode.PeriodCount;
            countPeriodUpDown.Visible = device.Mode == EventMode.PeriodCount;
            // The period is shown in whole seconds, so a TimeSpan of 90 s shows 90.
            SetValue(countPeriodUpDown, device.CountPeriod.TotalSeconds);
            disableLEDCheckBox.Checked = device.DisableLED;
        }

        public override bool Save()
        {
            if (contactRadioButton.Checked)
            {
                device.InputType = InputType.None_Relay;
            }
            else if (device.InputType == InputType.None_Relay || device.InputType == null)
            {
                device.InputType = InputType.Zero_3V;
            }
            // Any state other than rising, including neither button checked, saves as Falling.
            device.TriggerEdge = risingRadioButton.Checked ? Edge.Rising : Edge.Falling;
            // Outside period-count mode the hidden up-down is ignored, and the device's period is
            // left as it was. For example, 120 becomes a two-minute period.
            if (device.Mode == EventMode.PeriodCount)
            {
                device.CountPeriod = TimeSpan.FromSeconds((double)countPeriodUpDown.Value);
            }
            device.DisableLED = disableLEDCheckBox.Checked;
            // This page never refuses.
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
            this.inputGroupBox = new System.Windows.Forms.GroupBox();
            this.contactRadioButton = new System.Windows.Forms.RadioButton();
            this.voltageRadioButton = new System.Windows.Forms.RadioButton();
            this.edgeGroupBox = new System.Windows.Forms.GroupBox();
            this.risingRadioButton = new System.Windows.Forms.RadioButton();
            this.fallingRadioButton = new System.Windows.Forms.RadioButton();
            this.countPeriodLabel = new System.Windows.Forms.Label();
            this.countPeriodUpDown = new System.Windows.Forms.NumericUpDown();
            this.disableLEDCheckBox = new System.Windows.Forms.CheckBox();
            this.inputGroupBox.SuspendLayout();
            this.edgeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.countPeriodUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Choose what is connected to the data logger's input and what counts as an event.";
            // 
            // inputGroupBox
            // 
            this.inputGroupBox.Controls.Add(this.contactRadioButton);
            this.inputGroupBox.Controls.Add(this.voltageRadioButton);
            this.inputGroupBox.Location = new System.Drawing.Point(3, 40);
            this.inputGroupBox.Name = "inputGroupBox";
            this.inputGroupBox.Size = new System.Drawing.Size(212, 75);
            this.inputGroupBox.TabIndex = 1;
            this.inputGroupBox.TabStop = false;
            this.inputGroupBox.Text = "Input";
            // 
            // contactRadioButton
            // 
            this.contactRadioButton.Location = new System.Drawing.Point(10, 20);
            this.contactRadioButton.Name = "contactRadioButton";
            this.contactRadioButton.Size = new System.Drawing.Size(190, 20);
            this.contactRadioButton.TabIndex = 0;
            this.contactRadioButton.Text = "Open/close contact";
            // 
            // voltageRadioButton
            // 
            this.voltageRadioButton.Location = new System.Drawing.Point(10, 46);
            this.voltageRadioButton.Name = "voltageRadioButton";
            this.voltageRadioButton.Size = new System.Drawing.Size(190, 20);
            this.voltageRadioButton.TabIndex = 1;
            this.voltageRadioButton.Text = "Voltage";
            // 
            // edgeGroupBox
            // 
            this.edgeGroupBox.Controls.Add(this.risingRadioButton);
            this.edgeGroupBox.Controls.Add(this.fallingRadioButton);
            this.edgeGroupBox.Location = new System.Drawing.Point(225, 40);
            this.edgeGroupBox.Name = "edgeGroupBox";
            this.edgeGroupBox.Size = new System.Drawing.Size(212, 75);
            this.edgeGroupBox.TabIndex = 2;
            this.edgeGroupBox.TabStop = false;
            this.edgeGroupBox.Text = "Event";
            // 
            // risingRadioButton
            // 
            this.risingRadioButton.Location = new System.Drawing.Point(10, 20);
            this.risingRadioButton.Name = "risingRadioButton";
            this.risingRadioButton.Size = new System.Drawing.Size(195, 20);
            this.risingRadioButton.TabIndex = 0;
            this.risingRadioButton.Text = "Rising edge / contact opening";
            // 
            // fallingRadioButton
            // 
            this.fallingRadioButton.Location = new System.Drawing.Point(10, 46);
            this.fallingRadioButton.Name = "fallingRadioButton";
            this.fallingRadioButton.Size = new System.Drawing.Size(195, 20);
            this.fallingRadioButton.TabIndex = 1;
            this.fallingRadioButton.Text = "Falling edge / contact closing";
            // 
            // countPeriodLabel
            // 
            this.countPeriodLabel.Location = new System.Drawing.Point(3, 130);
            this.countPeriodLabel.Name = "countPeriodLabel";
            this.countPeriodLabel.Size = new System.Drawing.Size(180, 20);
            this.countPeriodLabel.TabIndex = 3;
            this.countPeriodLabel.Text = "Counting period (seconds):";
            this.countPeriodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // countPeriodUpDown
            // 
            this.countPeriodUpDown.Location = new System.Drawing.Point(190, 130);
            this.countPeriodUpDown.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.countPeriodUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.countPeriodUpDown.Name = "countPeriodUpDown";
            this.countPeriodUpDown.Size = new System.Drawing.Size(100, 20);
            this.countPeriodUpDown.TabIndex = 4;
            this.countPeriodUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // disableLEDCheckBox
            // 
            this.disableLEDCheckBox.Location = new System.Drawing.Point(20, 165);
            this.disableLEDCheckBox.Name = "disableLEDCheckBox";
            this.disableLEDCheckBox.Size = new System.Drawing.Size(290, 20);
            this.disableLEDCheckBox.TabIndex = 5;
            this.disableLEDCheckBox.Text = "Disable the status LED";
            // 
            // EventDetails
            // 
            this.Controls.Add(this.disableLEDCheckBox);
            this.Controls.Add(this.countPeriodUpDown);
            this.Controls.Add(this.countPeriodLabel);
            this.Controls.Add(this.edgeGroupBox);
            this.Controls.Add(this.inputGroupBox);
            this.Controls.Add(this.instructionLabel);
            this.Name = "EventDetails";
            this.Size = new System.Drawing.Size(440, 250);
            this.inputGroupBox.ResumeLayout(false);
            this.edgeGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.countPeriodUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
