/*
 * The offset calibration page of the USB-603: for each channel with offset calibration on, the
 * offset, in the logger's temperature units, added to its readings. Rows of channels without it
 * are hidden.
 */
using System.Windows.Forms;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the offset calibration of a dual thermocouple logger.
    /// </summary>
    public class OffsetCalSetup : SetupPage
    {
        /// <summary>
        /// Channels are read at indexes 0 and 1. The device must have at least two channels, each a
        /// Usb600TCChannel, or the indexing or the casts throw.
        /// </summary>
        private Usb603 device;
        /// <summary>
        /// Index i of each array is channel i+1's row.
        /// </summary>
        private readonly Label[] channelLabels;
        /// <summary>
        /// Parallel to channelLabels, with index i holding channel i+1's row. Both arrays have two
        /// entries, and their length bounds the loops in the constructor and Save.
        /// </summary>
        private readonly NumericUpDown[] offsetUpDowns;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Label ch1Label;
        private System.Windows.Forms.NumericUpDown ch1OffsetUpDown;
        private System.Windows.Forms.Label ch2Label;
        private System.Windows.Forms.NumericUpDown ch2OffsetUpDown;

        public OffsetCalSetup(Usb603 device)
        {
            InitializeComponent();

            this.device = device;
            channelLabels = new[] { ch1Label, ch2Label };
            offsetUpDowns = new[] { ch1OffsetUpDown, ch2OffsetUpDown };

            for (int i = 0; i < channelLabels.Length; i++)
            {
                Usb600TCChannel channel = (Usb600TCChannel)device.Channels[i];
                // A channel with offset calibration off has its row hidden, though its value is
                // still loaded below.
                channelLabels[i].Visible = channel.OffsetCalEnabled;
                offsetUpDowns[i].Visible = channel.OffsetCalEnabled;
                // The designer text is a format string: {0} becomes the channel's name and {1} the
                // logger's temperature units. Formatting replaces the placeholders, so it can be
                // applied only once per label.
                channelLabels[i].Text = string.Format(channelLabels[i].Text, channel.Name, device.TempUnits);
                SetValue(offsetUpDowns[i], channel.OffsetCalValue);
            }
        }

        public override bool Save()
        {
            for (int i = 0; i < offsetUpDowns.Length; i++)
            {
                Usb600TCChannel channel = (Usb600TCChannel)device.Channels[i];
                // Offsets of hidden rows are left on the channel as they were.
                if (channel.OffsetCalEnabled)
                {
                    // The up-down holds a decimal, which is converted to double for the channel.
                    channel.OffsetCalValue = (double)offsetUpDowns[i].Value;
                }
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
            this.ch1Label = new System.Windows.Forms.Label();
            this.ch1OffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.ch2Label = new System.Windows.Forms.Label();
            this.ch2OffsetUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.ch1OffsetUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2OffsetUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Enter the offset the data logger adds to each reading of the channel.";
            // 
            // ch1Label
            // 
            this.ch1Label.Location = new System.Drawing.Point(3, 45);
            this.ch1Label.Name = "ch1Label";
            this.ch1Label.Size = new System.Drawing.Size(200, 20);
            this.ch1Label.TabIndex = 1;
            this.ch1Label.Text = "Channel 1 {0} offset ({1}):";
            this.ch1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ch1OffsetUpDown
            // 
            this.ch1OffsetUpDown.DecimalPlaces = 1;
            this.ch1OffsetUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ch1OffsetUpDown.Location = new System.Drawing.Point(210, 45);
            this.ch1OffsetUpDown.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.ch1OffsetUpDown.Name = "ch1OffsetUpDown";
            this.ch1OffsetUpDown.Size = new System.Drawing.Size(80, 20);
            this.ch1OffsetUpDown.TabIndex = 2;
            // 
            // ch2Label
            // 
            this.ch2Label.Location = new System.Drawing.Point(3, 72);
            this.ch2Label.Name = "ch2Label";
            this.ch2Label.Size = new System.Drawing.Size(200, 20);
            this.ch2Label.TabIndex = 3;
            this.ch2Label.Text = "Channel 2 {0} offset ({1}):";
            this.ch2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ch2OffsetUpDown
            // 
            this.ch2OffsetUpDown.DecimalPlaces = 1;
            this.ch2OffsetUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ch2OffsetUpDown.Location = new System.Drawing.Point(210, 72);
            this.ch2OffsetUpDown.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.ch2OffsetUpDown.Name = "ch2OffsetUpDown";
            this.ch2OffsetUpDown.Size = new System.Drawing.Size(80, 20);
            this.ch2OffsetUpDown.TabIndex = 4;
            // 
            // OffsetCalSetup
            // 
            this.Controls.Add(this.ch2OffsetUpDown);
            this.Controls.Add(this.ch2Label);
            this.Controls.Add(this.ch1OffsetUpDown);
            this.Controls.Add(this.ch1Label);
            this.Controls.Add(this.instructionLabel);
            this.Name = "OffsetCalSetup";
            this.Size = new System.Drawing.Size(440, 250);
            ((System.ComponentModel.ISupportInitialize)(this.ch2OffsetUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch1OffsetUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
