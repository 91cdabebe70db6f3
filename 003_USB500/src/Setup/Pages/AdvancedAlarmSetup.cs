/*
 * The advanced alarm page of a USB-600 logger. For each channel: how many readings in a row must
 * pass a level before its high or low alarm sounds, and whether the alarm lights the LEDs and
 * sounds the buzzer. The page has a row for each of up to two channels and hides the rows the
 * logger has no channel for.
 */
using System.Windows.Forms;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the alarm delays and indicators of a USB-600 logger.
    /// </summary>
    public class AdvancedAlarmSetup : SetupPage
    {
        /// <summary>
        /// Kept so that Save reads the same Channels list that the constructor used to fill the
        /// rows.
        /// </summary>
        private Usb600Device device;
        /// <summary>
        /// Index i of each array is channel i+1's row.
        /// </summary>
        private readonly Label[] nameLabels;
        /// <summary>
        /// These arrays run parallel to nameLabels: index i in each holds one control of channel
        /// i+1's row.
        /// </summary>
        private readonly NumericUpDown[] highDelayUpDowns;
        private readonly NumericUpDown[] lowDelayUpDowns;
        private readonly CheckBox[] disableLEDsCheckBoxes;
        private readonly CheckBox[] disableAudioCheckBoxes;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Label highDelayLabel;
        private System.Windows.Forms.Label lowDelayLabel;
        private System.Windows.Forms.Label disableLEDsLabel;
        private System.Windows.Forms.Label disableAudioLabel;
        private System.Windows.Forms.Label ch1NameLabel;
        private System.Windows.Forms.NumericUpDown ch1HighDelayUpDown;
        private System.Windows.Forms.NumericUpDown ch1LowDelayUpDown;
        private System.Windows.Forms.CheckBox ch1DisableLEDsCheckBox;
        private System.Windows.Forms.CheckBox ch1DisableAudioCheckBox;
        private System.Windows.Forms.Label ch2NameLabel;
        private System.Windows.Forms.NumericUpDown ch2HighDelayUpDown;
        private System.Windows.Forms.NumericUpDown ch2LowDelayUpDown;
        private System.Windows.Forms.CheckBox ch2DisableLEDsCheckBox;
        private System.Windows.Forms.CheckBox ch2DisableAudioCheckBox;

        public AdvancedAlarmSetup(Usb600Device device)
        {
            InitializeComponent();

            this.device = device;
            // Each array holds exactly two rows. Save indexes them by channel number, so the
            // logger must have no more than two channels.
            nameLabels = new[] { ch1NameLabel, ch2NameLabel };
            highDelayUpDowns = new[] { ch1HighDelayUpDown, ch2HighDelayUpDown };
            lowDelayUpDowns = new[] { ch1LowDelayUpDown, ch2LowDelayUpDown };
            disableLEDsCheckBoxes = new[] { ch1DisableLEDsCheckBox, ch2DisableLEDsCheckBox };
            disableAudioCheckBoxes = new[] { ch1DisableAudioCheckBox, ch2DisableAudioCheckBox };

            Usb600Channel[] channels = device.Channels;
            for (int i = 0; i < nameLabels.Length; i++)
            {
                // For example, a logger with one channel gives used as true for i = 0 and false
                // for i = 1, so the whole second row is hidden.
                bool used = i < channels.Length;
                nameLabels[i].Visible = used;
                highDelayUpDowns[i].Visible = used;
                lowDelayUpDowns[i].Visible = used;
                disableLEDsCheckBoxes[i].Visible = used;
                disableAudioCheckBoxes[i].Visible = used;
                if (used)
                {
                    // Numbers the row from 1, giving "1. " followed by the channel's name for the
                    // first row.
                    nameLabels[i].Text = string.Format("{0}. {1}", i + 1, channels[i].Name);
                    // The up-downs run from 0 (the default Minimum) to 255 (the designer's
                    // Maximum). A value outside that range would make the Value setter throw.
                    highDelayUpDowns[i].Value = channels[i].HighAlarmDelayReadings;
                    lowDelayUpDowns[i].Value = channels[i].LowAlarmDelayReadings;
                    disableLEDsCheckBoxes[i].Checked = channels[i].DisableLEDs;
                    disableAudioCheckBoxes[i].Checked = channels[i].DisableAudio;
                }
            }
        }

        /// <summary>
        /// Copies every visible row back into its channel. It always returns true, because each
        /// control can only hold a value the channel accepts.
        /// </summary>
        public override bool Save()
        {
            Usb600Channel[] channels = device.Channels;
            // Loops over the channels rather than the rows, so hidden rows are never read.
            for (int i = 0; i < channels.Length; i++)
            {
                // Value is a decimal with no decimal places and at most 255, so casting it to byte
                // keeps the number exactly.
                channels[i].HighAlarmDelayReadings = (byte)highDelayUpDowns[i].Value;
                channels[i].LowAlarmDelayReadings = (byte)lowDelayUpDowns[i].Value;
                channels[i].DisableLEDs = disableLEDsCheckBoxes[i].Checked;
                channels[i].DisableAudio = disableAudioCheckBoxes[i].Checked;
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
            this.highDelayLabel = new System.Windows.Forms.Label();
            this.lowDelayLabel = new System.Windows.Forms.Label();
            this.disableLEDsLabel = new System.Windows.Forms.Label();
            this.disableAudioLabel = new System.Windows.Forms.Label();
            this.ch1NameLabel = new System.Windows.Forms.Label();
            this.ch1HighDelayUpDown = new System.Windows.Forms.NumericUpDown();
            this.ch1LowDelayUpDown = new System.Windows.Forms.NumericUpDown();
            this.ch1DisableLEDsCheckBox = new System.Windows.Forms.CheckBox();
            this.ch1DisableAudioCheckBox = new System.Windows.Forms.CheckBox();
            this.ch2NameLabel = new System.Windows.Forms.Label();
            this.ch2HighDelayUpDown = new System.Windows.Forms.NumericUpDown();
            this.ch2LowDelayUpDown = new System.Windows.Forms.NumericUpDown();
            this.ch2DisableLEDsCheckBox = new System.Windows.Forms.CheckBox();
            this.ch2DisableAudioCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ch1HighDelayUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch1LowDelayUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2HighDelayUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2LowDelayUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "An alarm can wait for a number of readings in a row beyond its level. Choose also how alarms are shown.";
            // 
            // highDelayLabel
            // 
            this.highDelayLabel.Location = new System.Drawing.Point(120, 40);
            this.highDelayLabel.Name = "highDelayLabel";
            this.highDelayLabel.Size = new System.Drawing.Size(75, 30);
            this.highDelayLabel.TabIndex = 1;
            this.highDelayLabel.Text = "High alarm delay";
            // 
            // lowDelayLabel
            // 
            this.lowDelayLabel.Location = new System.Drawing.Point(200, 40);
            this.lowDelayLabel.Name = "lowDelayLabel";
            this.lowDelayLabel.Size = new System.Drawing.Size(75, 30);
            this.lowDelayLabel.TabIndex = 2;
            this.lowDelayLabel.Text = "Low alarm delay";
            // 
            // disableLEDsLabel
            // 
            this.disableLEDsLabel.Location = new System.Drawing.Point(280, 40);
            this.disableLEDsLabel.Name = "disableLEDsLabel";
            this.disableLEDsLabel.Size = new System.Drawing.Size(75, 30);
            this.disableLEDsLabel.TabIndex = 3;
            this.disableLEDsLabel.Text = "Disable LEDs";
            // 
            // disableAudioLabel
            // 
            this.disableAudioLabel.Location = new System.Drawing.Point(360, 40);
            this.disableAudioLabel.Name = "disableAudioLabel";
            this.disableAudioLabel.Size = new System.Drawing.Size(75, 30);
            this.disableAudioLabel.TabIndex = 4;
            this.disableAudioLabel.Text = "Disable audio";
            // 
            // ch1NameLabel
            // 
            this.ch1NameLabel.Location = new System.Drawing.Point(3, 75);
            this.ch1NameLabel.Name = "ch1NameLabel";
            this.ch1NameLabel.Size = new System.Drawing.Size(110, 20);
            this.ch1NameLabel.TabIndex = 5;
            this.ch1NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ch1HighDelayUpDown
            // 
            this.ch1HighDelayUpDown.Location = new System.Drawing.Point(120, 75);
            this.ch1HighDelayUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.ch1HighDelayUpDown.Name = "ch1HighDelayUpDown";
            this.ch1HighDelayUpDown.Size = new System.Drawing.Size(60, 20);
            this.ch1HighDelayUpDown.TabIndex = 6;
            // 
            // ch1LowDelayUpDown
            // 
            this.ch1LowDelayUpDown.Location = new System.Drawing.Point(200, 75);
            this.ch1LowDelayUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.ch1LowDelayUpDown.Name = "ch1LowDelayUpDown";
            this.ch1LowDelayUpDown.Size = new System.Drawing.Size(60, 20);
            this.ch1LowDelayUpDown.TabIndex = 7;
            // 
            // ch1DisableLEDsCheckBox
            // 
            this.ch1DisableLEDsCheckBox.Location = new System.Drawing.Point(300, 75);
            this.ch1DisableLEDsCheckBox.Name = "ch1DisableLEDsCheckBox";
            this.ch1DisableLEDsCheckBox.Size = new System.Drawing.Size(20, 20);
            this.ch1DisableLEDsCheckBox.TabIndex = 8;
            // 
            // ch1DisableAudioCheckBox
            // 
            this.ch1DisableAudioCheckBox.Location = new System.Drawing.Point(380, 75);
            this.ch1DisableAudioCheckBox.Name = "ch1DisableAudioCheckBox";
            this.ch1DisableAudioCheckBox.Size = new System.Drawing.Size(20, 20);
            this.ch1DisableAudioCheckBox.TabIndex = 9;
            // 
            // ch2NameLabel
            // 
            this.ch2NameLabel.Location = new System.Drawing.Point(3, 102);
            this.ch2NameLabel.Name = "ch2NameLabel";
            this.ch2NameLabel.Size = new System.Drawing.Size(110, 20);
            this.ch2NameLabel.TabIndex = 10;
            this.ch2NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ch2HighDelayUpDown
            // 
            this.ch2HighDelayUpDown.Location = new System.Drawing.Point(120, 102);
            this.ch2HighDelayUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.ch2HighDelayUpDown.Name = "ch2HighDelayUpDown";
            this.ch2HighDelayUpDown.Size = new System.Drawing.Size(60, 20);
            this.ch2HighDelayUpDown.TabIndex = 11;
            // 
            // ch2LowDelayUpDown
            // 
            this.ch2LowDelayUpDown.Location = new System.Drawing.Point(200, 102);
            this.ch2LowDelayUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.ch2LowDelayUpDown.Name = "ch2LowDelayUpDown";
            this.ch2LowDelayUpDown.Size = new System.Drawing.Size(60, 20);
            this.ch2LowDelayUpDown.TabIndex = 12;
            // 
            // ch2DisableLEDsCheckBox
            // 
            this.ch2DisableLEDsCheckBox.Location = new System.Drawing.Point(300, 102);
            this.ch2DisableLEDsCheckBox.Name = "ch2DisableLEDsCheckBox";
            this.ch2DisableLEDsCheckBox.Size = new System.Drawing.Size(20, 20);
            this.ch2DisableLEDsCheckBox.TabIndex = 13;
            // 
            // ch2DisableAudioCheckBox
            // 
            this.ch2DisableAudioCheckBox.Location = new System.Drawing.Point(380, 102);
            this.ch2DisableAudioCheckBox.Name = "ch2DisableAudioCheckBox";
            this.ch2DisableAudioCheckBox.Size = new System.Drawing.Size(20, 20);
            this.ch2DisableAudioCheckBox.TabIndex = 14;
            // 
            // AdvancedAlarmSetup
            // 
            this.Controls.Add(this.ch2DisableAudioCheckBox);
            this.Controls.Add(this.ch2DisableLEDsCheckBox);
            this.Controls.Add(this.ch2LowDelayUpDown);
            this.Controls.Add(this.ch2HighDelayUpDown);
            this.Controls.Add(this.ch2NameLabel);
            this.Controls.Add(this.ch1DisableAudioCheckBox);
            this.Controls.Add(this.ch1DisableLEDsCheckBox);
            this.Controls.Add(this.ch1LowDelayUpDown);
            this.Controls.Add(this.ch1HighDelayUpDown);
            this.Controls.Add(this.ch1NameLabel);
            this.Controls.Add(this.disableAudioLabel);
            this.Controls.Add(this.disableLEDsLabel);
            this.Controls.Add(this.lowDelayLabel);
            this.Controls.Add(this.highDelayLabel);
            this.Controls.Add(this.instructionLabel);
            this.Name = "AdvancedAlarmSetup";
            this.Size = new System.Drawing.Size(440, 250);
            ((System.ComponentModel.ISupportInitialize)(this.ch1HighDelayUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch1LowDelayUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2HighDelayUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2LowDelayUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
