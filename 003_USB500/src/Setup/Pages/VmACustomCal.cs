/*
 * The calibration page of a voltage or current logger: two points, each an input in the logger's
 * own unit and the output to show for it, and the name of the output units. The channel refuses
 * points with equal inputs or equal outputs, and the page then stays on screen.
 */
using System;
using System.Windows.Forms;
using USB500.Devices.Usb500.Channels;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the custom calibration of a voltage or current channel.
    /// </summary>
    public class VmACustomCal : SetupPage
    {
        private VmAChannel channel;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Label inputLabel;
        private System.Windows.Forms.Label outputLabel;
        private System.Windows.Forms.NumericUpDown input1UpDown;
        private System.Windows.Forms.NumericUpDown output1UpDown;
        private System.Windows.Forms.NumericUpDown input2UpDown;
        private System.Windows.Forms.NumericUpDown output2UpDown;
        private System.Windows.Forms.Label unitsLabel;
        private System.Windows.Forms.TextBox unitsTextBox;

        public VmACustomCal(VmAChannel channel)
        {
            InitializeComponent();

            this.channel = channel;
            // The designer text holds the placeholders {0} and {1}. They are filled once, with the
            // channel's input unit and range description. A second format would find no
            // placeholders left.
            inputLabel.Text = string.Format(inputLabel.Text, channel.DefaultInputUnit, channel.DefaultRangeDescription);
            // SetValue brings each stored point into the box's designer range. A point that is not
            // a number, such as one never set, shows as the box's minimum.
            SetValue(input1UpDown, channel.CalibrationInput1);
            SetValue(output1UpDown, channel.CalibrationOutput1);
            SetValue(input2UpDown, channel.CalibrationInput2);
            SetValue(output2UpDown, channel.CalibrationOutput2);
            unitsTextBox.Text = channel.Units;
        }

        public override bool Save()
        {
            // The channel checks both points together and throws ArgumentException when it refuses
            // them, for example when the two inputs or the two outputs are equal. Its message,
            // with a period added, becomes the warning, and Save returns false.
            try
            {
                channel.SetCustomCalibration((double)input1UpDown.Value, (double)output1UpDown.Value,
                    (double)input2UpDown.Value, (double)output2UpDown.Value);
            }
            catch (ArgumentException error)
            {
                return Refuse(error.Message + ".");
            }
            // The units are written only after the calibration call has returned without an
            // exception. A refused Save therefore never reaches this line.
            channel.CustomUnits = unitsTextBox.Text;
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
            this.inputLabel = new System.Windows.Forms.Label();
            this.outputLabel = new System.Windows.Forms.Label();
            this.input1UpDown = new System.Windows.Forms.NumericUpDown();
            this.output1UpDown = new System.Windows.Forms.NumericUpDown();
            this.input2UpDown = new System.Windows.Forms.NumericUpDown();
            this.output2UpDown = new System.Windows.Forms.NumericUpDown();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.unitsTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.input1UpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.output1UpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.input2UpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.output2UpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Enter two input values and the reading to show for each. Readings in between follow a straight line.";
            // 
            // inputLabel
            // 
            this.inputLabel.Location = new System.Drawing.Point(20, 45);
            this.inputLabel.Name = "inputLabel";
            this.inputLabel.Size = new System.Drawing.Size(150, 30);
            this.inputLabel.TabIndex = 1;
            this.inputLabel.Text = "Input ({0})\r\nrange {1}";
            // 
            // outputLabel
            // 
            this.outputLabel.Location = new System.Drawing.Point(190, 45);
            this.outputLabel.Name = "outputLabel";
            this.outputLabel.Size = new System.Drawing.Size(150, 30);
            this.outputLabel.TabIndex = 2;
            this.outputLabel.Text = "Reading";
            // 
            // input1UpDown
            // 
            this.input1UpDown.DecimalPlaces = 3;
            this.input1UpDown.Location = new System.Drawing.Point(20, 80);
            this.input1UpDown.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.input1UpDown.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.input1UpDown.Name = "input1UpDown";
            this.input1UpDown.Size = new System.Drawing.Size(100, 20);
            this.input1UpDown.TabIndex = 3;
            // 
            // output1UpDown
            // 
            this.output1UpDown.DecimalPlaces = 3;
            this.output1UpDown.Location = new System.Drawing.Point(190, 80);
            this.output1UpDown.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.output1UpDown.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.output1UpDown.Name = "output1UpDown";
            this.output1UpDown.Size = new System.Drawing.Size(100, 20);
            this.output1UpDown.TabIndex = 4;
            // 
            // input2UpDown
            // 
            this.input2UpDown.DecimalPlaces = 3;
            this.input2UpDown.Location = new System.Drawing.Point(20, 107);
            this.input2UpDown.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.input2UpDown.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.input2UpDown.Name = "input2UpDown";
            this.input2UpDown.Size = new System.Drawing.Size(100, 20);
            this.input2UpDown.TabIndex = 5;
            // 
            // output2UpDown
            // 
            this.output2UpDown.DecimalPlaces = 3;
            this.output2UpDown.Location = new System.Drawing.Point(190, 107);
            this.output2UpDown.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.output2UpDown.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.output2UpDown.Name = "output2UpDown";
            this.output2UpDown.Size = new System.Drawing.Size(100, 20);
            this.output2UpDown.TabIndex = 6;
            // 
            // unitsLabel
            // 
            this.unitsLabel.Location = new System.Drawing.Point(20, 140);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(164, 20);
            this.unitsLabel.TabIndex = 7;
            this.unitsLabel.Text = "Reading units:";
            this.unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // unitsTextBox
            // 
            this.unitsTextBox.Location = new System.Drawing.Point(190, 140);
            this.unitsTextBox.MaxLength = 11;
            this.unitsTextBox.Name = "unitsTextBox";
            this.unitsTextBox.Size = new System.Drawing.Size(100, 20);
            this.unitsTextBox.TabIndex = 8;
            // 
            // VmACustomCal
            // 
            this.Controls.Add(this.unitsTextBox);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.output2UpDown);
            this.Controls.Add(this.input2UpDown);
            this.Controls.Add(this.output1UpDown);
            this.Controls.Add(this.input1UpDown);
            this.Controls.Add(this.outputLabel);
            this.Controls.Add(this.inputLabel);
            this.Controls.Add(this.instructionLabel);
            this.Name = "VmACustomCal";
            this.Size = new System.Drawing.Size(440, 250);
            ((System.ComponentModel.ISupportInitialize)(this.input1UpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.output1UpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.input2UpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.output2UpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
