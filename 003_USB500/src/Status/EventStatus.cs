/*
 * Shows the status of a USB-505 event logger: the details every USB-500 logger has
 * (Usb500Status), then its mode, input, trigger edge and LED. It has no sample interval and no
 * channels; the interval row shows the count period in period-count mode and is hidden otherwise,
 * and the readings row shows readings, count total or memory usage by mode, as DownloadForm does.
 */
using System;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb500;

namespace USB500.Status
{
    /// <summary>
    /// Derived windows such as this one call UpdateView themselves. The base constructor builds the
    /// shared tables first, then this class's InitializeComponent adds rows 11 to 14, and only then
    /// is the view filled.
    /// </summary>
    public class EventStatus : Usb500Status
    {
        /// <summary>
        /// The same logger the base class holds, typed as Usb505 so the event-only properties can
        /// be read; it is null until the constructor assigns it.
        /// </summary>
        private Usb505 device;

        public EventStatus(Usb505 device) : base(device)
        {
            InitializeComponent();
            this.device = device;
            // Must follow the assignment above: base.UpdateView works, but the lines after it
            // would dereference a null device.
            UpdateView();
        }

        protected override void UpdateView()
        {
            base.UpdateView();
            EventMode mode = device.Mode;
            // The caption and value hide together, and the text below is written in every mode
            // even while the row is hidden.
            label6.Visible = SampleIntervalLabel.Visible = mode == EventMode.PeriodCount;
            SampleIntervalLabel.Text = device.CountPeriod.ToString();

            // base.UpdateView has already put SampleCount here; each branch rewrites both the
            // caption and the value, because a label keeps whatever text an earlier refresh gave
            // it.
            if (mode == EventMode.PeriodCount)
            {
                lblReadingsLabel.Text = "Readings:";
                ReadingsLabel.Text = device.SampleCount.ToString();
            }
            else if (mode == EventMode.Totalize)
            {
                lblReadingsLabel.Text = "Count Total:";
                ReadingsLabel.Text = device.CountTotal.ToString();
            }
            else
            {
                lblReadingsLabel.Text = "Memory Usage:";
                // MemoryUsage is scaled by 100 and rounded to one decimal, e.g. 0.4235 gives 42.35
                // and shows as "42.4 %" (separators follow the current culture).
                ReadingsLabel.Text = string.Format("{0} %", (device.MemoryUsage * 100).ToString("N1"));
            }

            // Worded as in the CSV file's input header: a contact input opens and closes rather
            // than rising and falling, and state-change mode logs both directions.
            bool contact = device.InputType == InputType.None_Relay;
            ModeLabel.Text = Words(mode);
            // Shows the enum name unchanged, without Words.
            InputLabel.Text = device.InputType.ToString();
            // State-change mode ignores TriggerEdge and names both directions.
            if (mode == EventMode.StateChange)
                EdgeLabel.Text = contact ? "Contact Opening/Closing" : "Falling/Rising Edge";
            else if (device.TriggerEdge == Edge.Rising)
                EdgeLabel.Text = contact ? "Contact Opening" : "Rising Edge";
            else
                EdgeLabel.Text = contact ? "Contact Closing" : "Falling Edge";
            LEDLabel.Text = device.DisableLED ? "Disabled" : "Enabled";

            // With no arguments ShowChannels hides the channel table and every channel row.
            ShowChannels();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Renames the interval row and adds the mode, input, edge and LED rows to the details
        /// table as rows 11 to 14.
        /// </summary>
        private void InitializeComponent()
        {
            this.label13 = new System.Windows.Forms.Label();
            this.ModeLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.InputLabel = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.EdgeLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.LEDLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.ModeLabel, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.InputLabel, 1, 12);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.EdgeLabel, 1, 13);
            this.tableLayoutPanel1.Controls.Add(this.label16, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.LEDLabel, 1, 14);
            this.tableLayoutPanel1.RowCount = 15;
            // 
            // label6
            // 
            this.label6.Text = "Count Period:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Name = "label13";
            this.label13.Text = "Mode:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ModeLabel
            // 
            this.ModeLabel.AutoSize = true;
            this.ModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Text = "The event mode";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Name = "label14";
            this.label14.Text = "Input:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InputLabel
            // 
            this.InputLabel.AutoSize = true;
            this.InputLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputLabel.Name = "InputLabel";
            this.InputLabel.Text = "The input type";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Name = "label15";
            this.label15.Text = "Trigger:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // EdgeLabel
            // 
            this.EdgeLabel.AutoSize = true;
            this.EdgeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EdgeLabel.Name = "EdgeLabel";
            this.EdgeLabel.Text = "The triggering edge";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Name = "label16";
            this.label16.Text = "LED:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LEDLabel
            // 
            this.LEDLabel.AutoSize = true;
            this.LEDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LEDLabel.Name = "LEDLabel";
            this.LEDLabel.Text = "Enabled or Disabled";
            // 
            // EventStatus
            // 
            this.Name = "EventStatus";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label ModeLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label InputLabel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label EdgeLabel;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label LEDLabel;
    }
}
