/*
 * Shows a USB-500 series logger's status in a fixed dialog, the way Usb600Status does for the
 * USB-600 series. This form holds what every USB-500 logger has: the caption/value table of device
 * details, a channel table with a row per channel, and the Refresh and Close buttons.
 * TempHumidStatus, VmAStatus and EventStatus derive from it; each adds its own rows to the details
 * table in its InitializeComponent and fills them, the sample interval and its channel rows in its
 * UpdateView override. The Refresh button re-reads the device and repaints through UpdateView.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Channels;

namespace USB500.Status
{
    /// <summary>
    /// Only derived windows can create it, since the constructor is protected. They reach the
    /// shared table through the protected tableLayoutPanel1 and the interval and readings labels,
    /// and must call base.UpdateView before overwriting any of its values.
    /// </summary>
    public class Usb500Status : Form
    {
        /// <summary>
        /// Set once by the constructor and read by UpdateView and the Refresh handler; derived
        /// windows keep their own typed reference to the same object.
        /// </summary>
        private Usb500Device device;
        /// <summary>
        /// Index i holds channel table row i+1: type, high alarm, low alarm and units labels.
        /// </summary>
        private readonly Label[][] channelRows;

        /// <summary>
        /// The derived window calls UpdateView once its own labels exist, so the base constructor
        /// does not.
        /// </summary>
        protected Usb500Status(Usb500Device device)
        {
            // Must come first: the channelRows array below reads label fields that are null until
            // InitializeComponent creates them.
            InitializeComponent();
            this.device = device;
            // Two rows to match channelsTable rows 1 and 2, so ShowChannels can show at most two
            // channels.
            channelRows = new[] {
                new[] { ch1TypeLabel, ch1HighAlarmLabel, ch1LowAlarmLabel, ch1UnitsLabel },
                new[] { ch2TypeLabel, ch2HighAlarmLabel, ch2LowAlarmLabel, ch2UnitsLabel } };
        }

        /// <summary>
        /// Splits an enum name into words for display: "OnButtonPress" gives "On Button Press".
        /// </summary>
        protected static string Words(object value)
        {
            // The zero-width match sits between a lowercase and an uppercase letter, so a run of
            // capitals gets no space: "LCDMode" stays unchanged. value must not be null.
            return Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// Reads only what the device object holds; refreshButton_Click calls device.Refresh
        /// first. The sample interval is left to the derived window, because the USB-505 has none.
        /// </summary>
        protected virtual void UpdateView()
        {
            DeviceLabel.Text = device.ModelName;
            LoggerNameLabel.Text = device.Name;
            // Read once so the status text and the start-date choice below agree.
            LoggingStatus status = device.LoggingStatus;

            // Same wording as Usb600Status.
            switch (status)
            {
                case LoggingStatus.AwaitingThreshold:
                    StatusLabel.Text = "Awaiting Threshold Level";
                    break;
                case LoggingStatus.AwaitingButtonPress:
                    StatusLabel.Text = "Push Button to Start";
                    break;
                case LoggingStatus.Delayed:
                    StatusLabel.Text = "Delayed Start";
                    break;
                case LoggingStatus.Idle:
                    StatusLabel.Text = "Stopped";
                    break;
                case LoggingStatus.Logging:
                    StatusLabel.Text = "Logging";
                    break;
                default:
                    StatusLabel.Text = "Unknown";
                    break;
            }

            StartModeLabel.Text = Words(device.StartMode);
            // In the two waiting states dashes replace StartTime; Delayed, Idle, Logging and any
            // other status show it.
            if (status == LoggingStatus.AwaitingButtonPress || status == LoggingStatus.AwaitingThreshold)
            {
                lblStartDate.Text = "--/--/--";
                lblStartTime.Text = "--:--:--";
            }
            else
            {
                // Both strings follow the current culture's date and time formats.
                lblStartDate.Text = device.StartTime.ToShortDateString();
                lblStartTime.Text = device.StartTime.ToLongTimeString();
            }

            // EventStatus overwrites this and its caption after calling the base, so overrides
            // must call base.UpdateView first.
            ReadingsLabel.Text = device.SampleCount.ToString();
            SerialNumberLabel.Text = device.SerialNumber.ToString();
            FirmwareVersionLabel.Text = device.FirmwareVersion;
            BatteryLabel.Text = Words(device.BatteryStatus);
        }

        /// <summary>
        /// Writes an alarm as Usb600Status does: the level in the channel's format with its units
        /// appended, e.g. "30.0°C (Hold)" when latched, or "Disabled".
        /// </summary>
        protected static string Alarm(bool enabled, double level, bool latch, string format, string units)
        {
            // A disabled alarm shows neither level, latch nor units.
            if (!enabled)
                return "Disabled";
            // Units follow the number with no space; e.g. level 2.5, format "0.00", units "V", no
            // latch gives "2.50V".
            return level.ToString(format) + units + (latch ? " (Hold)" : "");
        }

        /// <summary>
        /// A channel table row for one channel: type, high alarm, low alarm and units.
        /// </summary>
        protected static string[] Row(string type, IChannel chn)
        {
            // The order type, high, low, units matches the header row and the inner arrays of
            // channelRows, because ShowChannels copies by index. chn must not be null.
            return new[] { type, Alarm(chn.HighAlarmEnabled, chn.HighAlarmLevel, chn.HighAlarmLatch, chn.ValueFormat, chn.Units),
                Alarm(chn.LowAlarmEnabled, chn.LowAlarmLevel, chn.LowAlarmLatch, chn.ValueFormat, chn.Units), chn.Units };
        }

        /// <summary>
        /// Fills the channel table with one row per channel; rows past the last channel are
        /// hidden, and with no channels the whole table is.
        /// </summary>
        protected void ShowChannels(params string[][] rows)
        {
            channelsTable.Visible = rows.Length > 0;
            // The loop runs over the two label rows, not over rows, so a third row is ignored.
            // With one row, i = 0 is shown and filled, and i = 1 is hidden but keeps its old text.
            // Each shown row needs at least four strings.
            for (int i = 0; i < channelRows.Length; i++)
            {
                for (int j = 0; j < channelRows[i].Length; j++)
                {
                    channelRows[i][j].Visible = i < rows.Length;
                    if (i < rows.Length)
                        channelRows[i][j].Text = rows[i][j];
                }
            }
        }

        #region GUI callbacks
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Disabled while the device is read; it is re-enabled after both success and a caught
            // driver error.
            refreshButton.Enabled = false;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Refresh runs before UpdateView; if it throws DeviceDriverException, UpdateView
                // is skipped and the labels keep their last values. Only that exception type is
                // caught here.
                device.Refresh();
                UpdateView();
            }
            catch (DeviceDriverException)
            {
                string msg = "The data logger is no longer detected. The data logger must be " +
                    "connected to the PC in order to get the status information. The batteries may need to be replaced.";
                MessageBox.Show(this, msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after success and after the error message alike.
            Cursor.Current = cursor;
            refreshButton.Enabled = true;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // The button has no DialogResult of its own, so closing this way leaves the form's
            // result at its default.
            Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// tableLayoutPanel1 holds caption/value pairs in rows 0 to 10; the derived windows add
        /// theirs from row 11. channelsTable has a header row and two channel rows. Both tables
        /// size themselves to their rows, so hidden rows take no room.
        /// </summary>
        private void InitializeComponent()
        {
            this.refreshButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Device = new System.Windows.Forms.Label();
            this.DeviceLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LoggerNameLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.StartModeLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SampleIntervalLabel = new System.Windows.Forms.Label();
            this.lblReadingsLabel = new System.Windows.Forms.Label();
            this.ReadingsLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.FirmwareVersionLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.BatteryLabel = new System.Windows.Forms.Label();
            this.channelsTable = new System.Windows.Forms.TableLayoutPanel();
            this.label21 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.ch1TypeLabel = new System.Windows.Forms.Label();
            this.ch1HighAlarmLabel = new System.Windows.Forms.Label();
            this.ch1LowAlarmLabel = new System.Windows.Forms.Label();
            this.ch1UnitsLabel = new System.Windows.Forms.Label();
            this.ch2TypeLabel = new System.Windows.Forms.Label();
            this.ch2HighAlarmLabel = new System.Windows.Forms.Label();
            this.ch2LowAlarmLabel = new System.Windows.Forms.Label();
            this.ch2UnitsLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.channelsTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshButton.Location = new System.Drawing.Point(297, 329);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 3;
            this.refreshButton.Text = "&Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(378, 329);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "&Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.Device, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.DeviceLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.LoggerNameLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.StatusLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.StartModeLabel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblStartDate, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblStartTime, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.SampleIntervalLabel, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblReadingsLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.ReadingsLabel, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.SerialNumberLabel, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.FirmwareVersionLabel, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.BatteryLabel, 1, 10);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // Device
            // 
            this.Device.AutoSize = true;
            this.Device.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Device.Name = "Device";
            this.Device.Text = "Device:";
            this.Device.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DeviceLabel
            // 
            this.DeviceLabel.AutoSize = true;
            this.DeviceLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeviceLabel.Name = "DeviceLabel";
            this.DeviceLabel.Text = "USB-501 to USB-505";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Name = "label1";
            this.label1.Text = "Logger Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LoggerNameLabel
            // 
            this.LoggerNameLabel.AutoSize = true;
            this.LoggerNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerNameLabel.Name = "LoggerNameLabel";
            this.LoggerNameLabel.Text = "The name given to the logging session";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.Text = "Status:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Text = "Stopped or Logging";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Name = "label3";
            this.label3.Text = "Start Mode:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StartModeLabel
            // 
            this.StartModeLabel.AutoSize = true;
            this.StartModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartModeLabel.Name = "StartModeLabel";
            this.StartModeLabel.Text = "The Start Mode";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Name = "label4";
            this.label4.Text = "Start Date:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Text = "The Start Date";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Name = "label5";
            this.label5.Text = "Start Time:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Text = "The Start Time";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Name = "label6";
            this.label6.Text = "Sample Interval:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SampleIntervalLabel
            // 
            this.SampleIntervalLabel.AutoSize = true;
            this.SampleIntervalLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SampleIntervalLabel.Name = "SampleIntervalLabel";
            this.SampleIntervalLabel.Text = "The logging interval";
            // 
            // lblReadingsLabel
            // 
            this.lblReadingsLabel.AutoSize = true;
            this.lblReadingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReadingsLabel.Name = "lblReadingsLabel";
            this.lblReadingsLabel.Text = "Readings:";
            this.lblReadingsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ReadingsLabel
            // 
            this.ReadingsLabel.AutoSize = true;
            this.ReadingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReadingsLabel.Name = "ReadingsLabel";
            this.ReadingsLabel.Text = "The number of samples stored";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Name = "label10";
            this.label10.Text = "Serial Number:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.AutoSize = true;
            this.SerialNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Text = "Device Serial Number";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Name = "label11";
            this.label11.Text = "Firmware Version:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FirmwareVersionLabel
            // 
            this.FirmwareVersionLabel.AutoSize = true;
            this.FirmwareVersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FirmwareVersionLabel.Name = "FirmwareVersionLabel";
            this.FirmwareVersionLabel.Text = "Device Firmware version";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Name = "label12";
            this.label12.Text = "Battery:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BatteryLabel
            // 
            this.BatteryLabel.AutoSize = true;
            this.BatteryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BatteryLabel.Name = "BatteryLabel";
            this.BatteryLabel.Text = "Okay, Low or Failed";
            // 
            // channelsTable
            // 
            this.channelsTable.AutoSize = true;
            this.channelsTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.channelsTable.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.channelsTable.ColumnCount = 4;
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.channelsTable.Controls.Add(this.label21, 0, 0);
            this.channelsTable.Controls.Add(this.label8, 1, 0);
            this.channelsTable.Controls.Add(this.label9, 2, 0);
            this.channelsTable.Controls.Add(this.label26, 3, 0);
            this.channelsTable.Controls.Add(this.ch1TypeLabel, 0, 1);
            this.channelsTable.Controls.Add(this.ch1HighAlarmLabel, 1, 1);
            this.channelsTable.Controls.Add(this.ch1LowAlarmLabel, 2, 1);
            this.channelsTable.Controls.Add(this.ch1UnitsLabel, 3, 1);
            this.channelsTable.Controls.Add(this.ch2TypeLabel, 0, 2);
            this.channelsTable.Controls.Add(this.ch2HighAlarmLabel, 1, 2);
            this.channelsTable.Controls.Add(this.ch2LowAlarmLabel, 2, 2);
            this.channelsTable.Controls.Add(this.ch2UnitsLabel, 3, 2);
            this.channelsTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.channelsTable.Name = "channelsTable";
            this.channelsTable.RowCount = 3;
            this.channelsTable.TabIndex = 26;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Name = "label21";
            this.label21.Text = "Channel";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Name = "label8";
            this.label8.Text = "High Alarm";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Name = "label9";
            this.label9.Text = "Low Alarm";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.Name = "label26";
            this.label26.Text = "Units";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1TypeLabel
            // 
            this.ch1TypeLabel.AutoSize = true;
            this.ch1TypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1TypeLabel.Name = "ch1TypeLabel";
            this.ch1TypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1HighAlarmLabel
            // 
            this.ch1HighAlarmLabel.AutoSize = true;
            this.ch1HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1HighAlarmLabel.Name = "ch1HighAlarmLabel";
            this.ch1HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1LowAlarmLabel
            // 
            this.ch1LowAlarmLabel.AutoSize = true;
            this.ch1LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1LowAlarmLabel.Name = "ch1LowAlarmLabel";
            this.ch1LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1UnitsLabel
            // 
            this.ch1UnitsLabel.AutoSize = true;
            this.ch1UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1UnitsLabel.Name = "ch1UnitsLabel";
            this.ch1UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2TypeLabel
            // 
            this.ch2TypeLabel.AutoSize = true;
            this.ch2TypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2TypeLabel.Name = "ch2TypeLabel";
            this.ch2TypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2HighAlarmLabel
            // 
            this.ch2HighAlarmLabel.AutoSize = true;
            this.ch2HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2HighAlarmLabel.Name = "ch2HighAlarmLabel";
            this.ch2HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2LowAlarmLabel
            // 
            this.ch2LowAlarmLabel.AutoSize = true;
            this.ch2LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2LowAlarmLabel.Name = "ch2LowAlarmLabel";
            this.ch2LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2UnitsLabel
            // 
            this.ch2UnitsLabel.AutoSize = true;
            this.ch2UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2UnitsLabel.Name = "ch2UnitsLabel";
            this.ch2UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Usb500Status
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(465, 360);
            this.Controls.Add(this.channelsTable);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Usb500Status";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Series Data Logger Status";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.channelsTable.ResumeLayout(false);
            this.channelsTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Protected so that derived InitializeComponent methods can add rows from 11 on and raise
        /// RowCount.
        /// </summary>
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label Device;
        private System.Windows.Forms.Label DeviceLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LoggerNameLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label StartModeLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblStartTime;
        /// <summary>
        /// These four are protected so derived views can retitle, hide or overwrite the interval
        /// and readings rows.
        /// </summary>
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.Label SampleIntervalLabel;
        protected System.Windows.Forms.Label lblReadingsLabel;
        protected System.Windows.Forms.Label ReadingsLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label FirmwareVersionLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label BatteryLabel;
        /// <summary>
        /// Private: derived windows fill it only through ShowChannels.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel channelsTable;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label ch1TypeLabel;
        private System.Windows.Forms.Label ch1HighAlarmLabel;
        private System.Windows.Forms.Label ch1LowAlarmLabel;
        private System.Windows.Forms.Label ch1UnitsLabel;
        private System.Windows.Forms.Label ch2TypeLabel;
        private System.Windows.Forms.Label ch2HighAlarmLabel;
        private System.Windows.Forms.Label ch2LowAlarmLabel;
        private System.Windows.Forms.Label ch2UnitsLabel;
    }
}
