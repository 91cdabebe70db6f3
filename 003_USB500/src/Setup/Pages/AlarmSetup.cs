/*
 * Sets the high and low alarms of one channel: whether each is on, its level within the channel's
 * alarm range, and whether it latches. The devices compare Channel with their own channels to find
 * which alarm page is on screen. VmAAlarmSetup reuses the page for channels that give no step.
 */
using System.Windows.Forms;
using USB500.Devices.Channels;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the alarms of one channel.
    /// </summary>
    public class AlarmSetup : SetupPage
    {
        /// <summary>
        /// Set only by the public constructor. A page built through the protected constructor
        /// leaves it null, so Channel returns null for such a page.
        /// </summary>
        private IChannel channel;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.CheckBox highCheckBox;
        private System.Windows.Forms.NumericUpDown highUpDown;
        private System.Windows.Forms.Label highUnitsLabel;
        private System.Windows.Forms.CheckBox highLatchCheckBox;
        private System.Windows.Forms.CheckBox lowCheckBox;
        private System.Windows.Forms.NumericUpDown lowUpDown;
        private System.Windows.Forms.Label lowUnitsLabel;
        private System.Windows.Forms.CheckBox lowLatchCheckBox;
        private System.Windows.Forms.Label rangeLabel;

        /// <summary>
        /// The chained constructor runs first, so both up-downs already have the channel's range,
        /// step and format when ShowAlarms puts the channel's current levels into them.
        /// </summary>
        public AlarmSetup(IChannel channel, string measured)
            : this(measured, channel.Units, channel.MinAlarm, channel.MaxAlarm, channel.Step, channel.ValueFormat)
        {
            this.channel = channel;
            ShowAlarms(channel.HighAlarmEnabled, channel.HighAlarmLevel, channel.HighAlarmLatch,
                channel.LowAlarmEnabled, channel.LowAlarmLevel, channel.LowAlarmLatch);
        }

        /// <summary>
        /// Takes the range, step and format as plain values, so a subclass can build the page
        /// without asking a channel for them. InitializeComponent must run first because the
        /// labels' designer text holds the format placeholders filled in below.
        /// </summary>
        protected AlarmSetup(string measured, string units, double min, double max, double step, string valueFormat)
        {
            InitializeComponent();

            // The designer text holds a {0} placeholder that becomes the measured quantity's name.
            instructionLabel.Text = string.Format(instructionLabel.Text, measured);
            // Both up-downs get the same limits, step and format, so the high and low levels share
            // one range.
            SetRange(highUpDown, min, max, step, valueFormat);
            SetRange(lowUpDown, min, max, step, valueFormat);
            highUnitsLabel.Text = units;
            lowUnitsLabel.Text = units;
            // With min -40, max 125, format "0.0" and units "°C", the label reads "Alarm levels
            // range from -40.0 to 125.0 °C."
            rangeLabel.Text = string.Format(rangeLabel.Text, min.ToString(valueFormat), max.ToString(valueFormat), units);
        }

        /// <summary>
        /// The channel the page was built for.
        /// </summary>
        public IChannel Channel
        {
            get { return channel; }
        }

        /// <summary>
        /// Fills the controls from the given values, which lets a subclass show alarm settings that
        /// it keeps somewhere other than a channel.
        /// </summary>
        protected void ShowAlarms(bool highEnabled, double highLevel, bool highLatch, bool lowEnabled, double lowLevel, bool lowLatch)
        {
            highCheckBox.Checked = highEnabled;
            SetValue(highUpDown, highLevel);
            highLatchCheckBox.Checked = highLatch;
            lowCheckBox.Checked = lowEnabled;
            SetValue(lowUpDown, lowLevel);
            lowLatchCheckBox.Checked = lowLatch;
        }

        /// <summary>
        /// The base version writes all six values straight back to the channel.
        /// </summary>
        protected virtual void SaveAlarms(bool highEnabled, double highLevel, bool highLatch, bool lowEnabled, double lowLevel, bool lowLatch)
        {
            channel.HighAlarmEnabled = highEnabled;
            channel.HighAlarmLevel = highLevel;
            channel.HighAlarmLatch = highLatch;
            channel.LowAlarmEnabled = lowEnabled;
            channel.LowAlarmLevel = lowLevel;
            channel.LowAlarmLatch = lowLatch;
        }

        /// <summary>
        /// Reads every control, turns the decimal levels into doubles and passes them to
        /// SaveAlarms. It never refuses.
        /// </summary>
        public override bool Save()
        {
            SaveAlarms(highCheckBox.Checked, (double)highUpDown.Value, highLatchCheckBox.Checked,
                lowCheckBox.Checked, (double)lowUpDown.Value, lowLatchCheckBox.Checked);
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
            this.highCheckBox = new System.Windows.Forms.CheckBox();
            this.highUpDown = new System.Windows.Forms.NumericUpDown();
            this.highUnitsLabel = new System.Windows.Forms.Label();
            this.highLatchCheckBox = new System.Windows.Forms.CheckBox();
            this.lowCheckBox = new System.Windows.Forms.CheckBox();
            this.lowUpDown = new System.Windows.Forms.NumericUpDown();
            this.lowUnitsLabel = new System.Windows.Forms.Label();
            this.lowLatchCheckBox = new System.Windows.Forms.CheckBox();
            this.rangeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.highUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Set the alarms for the {0} readings. A latched alarm stays on after the reading returns within the level.";
            // 
            // highCheckBox
            // 
            this.highCheckBox.Location = new System.Drawing.Point(20, 45);
            this.highCheckBox.Name = "highCheckBox";
            this.highCheckBox.Size = new System.Drawing.Size(130, 20);
            this.highCheckBox.TabIndex = 1;
            this.highCheckBox.Text = "High alarm above";
            // 
            // highUpDown
            // 
            this.highUpDown.Location = new System.Drawing.Point(156, 45);
            this.highUpDown.Name = "highUpDown";
            this.highUpDown.Size = new System.Drawing.Size(80, 20);
            this.highUpDown.TabIndex = 2;
            // 
            // highUnitsLabel
            // 
            this.highUnitsLabel.Location = new System.Drawing.Point(242, 45);
            this.highUnitsLabel.Name = "highUnitsLabel";
            this.highUnitsLabel.Size = new System.Drawing.Size(60, 20);
            this.highUnitsLabel.TabIndex = 3;
            this.highUnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // highLatchCheckBox
            // 
            this.highLatchCheckBox.Location = new System.Drawing.Point(308, 45);
            this.highLatchCheckBox.Name = "highLatchCheckBox";
            this.highLatchCheckBox.Size = new System.Drawing.Size(100, 20);
            this.highLatchCheckBox.TabIndex = 4;
            this.highLatchCheckBox.Text = "Latch";
            // 
            // lowCheckBox
            // 
            this.lowCheckBox.Location = new System.Drawing.Point(20, 75);
            this.lowCheckBox.Name = "lowCheckBox";
            this.lowCheckBox.Size = new System.Drawing.Size(130, 20);
            this.lowCheckBox.TabIndex = 5;
            this.lowCheckBox.Text = "Low alarm below";
            // 
            // lowUpDown
            // 
            this.lowUpDown.Location = new System.Drawing.Point(156, 75);
            this.lowUpDown.Name = "lowUpDown";
            this.lowUpDown.Size = new System.Drawing.Size(80, 20);
            this.lowUpDown.TabIndex = 6;
            // 
            // lowUnitsLabel
            // 
            this.lowUnitsLabel.Location = new System.Drawing.Point(242, 75);
            this.lowUnitsLabel.Name = "lowUnitsLabel";
            this.lowUnitsLabel.Size = new System.Drawing.Size(60, 20);
            this.lowUnitsLabel.TabIndex = 7;
            this.lowUnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lowLatchCheckBox
            // 
            this.lowLatchCheckBox.Location = new System.Drawing.Point(308, 75);
            this.lowLatchCheckBox.Name = "lowLatchCheckBox";
            this.lowLatchCheckBox.Size = new System.Drawing.Size(100, 20);
            this.lowLatchCheckBox.TabIndex = 8;
            this.lowLatchCheckBox.Text = "Latch";
            // 
            // rangeLabel
            // 
            this.rangeLabel.Location = new System.Drawing.Point(20, 110);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Size = new System.Drawing.Size(400, 20);
            this.rangeLabel.TabIndex = 9;
            this.rangeLabel.Text = "Alarm levels range from {0} to {1} {2}.";
            // 
            // AlarmSetup
            // 
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.lowLatchCheckBox);
            this.Controls.Add(this.lowUnitsLabel);
            this.Controls.Add(this.lowUpDown);
            this.Controls.Add(this.lowCheckBox);
            this.Controls.Add(this.highLatchCheckBox);
            this.Controls.Add(this.highUnitsLabel);
            this.Controls.Add(this.highUpDown);
            this.Controls.Add(this.highCheckBox);
            this.Controls.Add(this.instructionLabel);
            this.Name = "AlarmSetup";
            this.Size = new System.Drawing.Size(440, 250);
            ((System.ComponentModel.ISupportInitialize)(this.highUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
