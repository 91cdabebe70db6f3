/*
 * Shows a logger's status in a fixed dialog, reading every value from the Usb600Device given to
 * the constructor. The constructor builds the designer controls, then gathers the per-channel
 * labels into five parallel arrays, where index i is channel i+1's row. UpdateView copies the
 * device's properties into the labels and calls SetChannelsTableSize to hide the unused channel
 * rows. The Refresh button re-reads the device and then repaints through the same UpdateView path.
 * The close button just closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;

namespace USB500.Status
{
    public class Usb600Status : Form
    {
        /// <summary>
        /// Shared by the constructor, UpdateView and the refresh handler; every label value comes
        /// from this one object.
        /// </summary>
        private Usb600Device device;
        /// <summary>
        /// Each array has exactly four slots, matching the designer's four channel rows, so
        /// UpdateView and SetChannelsTableSize assume the device reports at most four channels.
        /// </summary>
        private readonly Label[] chLabels;
        private readonly Label[] nameTypeLabels;
        private readonly Label[] highAlarmLabels;
        private readonly Label[] lowAlarmLabels;
        private readonly Label[] unitsLabels;

        public Usb600Status(Usb600Device device)
        {
            // Must run before the arrays are built, because the chN label fields are null until
            // InitializeComponent creates them.
            InitializeComponent();
            this.device = device;
            chLabels = new[] { ch1Label, ch2Label, ch3Label, ch4Label };
            nameTypeLabels = new[] { ch1NameLabel, ch2NameLabel, ch3NameLabel, ch4NameLabel };
            highAlarmLabels = new[] { ch1HighAlarmLabel, ch2HighAlarmLabel, ch3HighAlarmLabel, ch4HighAlarmLabel };
            lowAlarmLabels = new[] { ch1LowAlarmLabel, ch2LowAlarmLabel, ch3LowAlarmLabel, ch4LowAlarmLabel };
            unitsLabels = new[] { ch1UnitsLabel, ch2UnitsLabel, ch3UnitsLabel, ch4UnitsLabel };

            // Fills the labels at construction, so the dialog never shows the designer's
            // placeholder texts.
            UpdateView();
        }

        /// <summary>
        /// Reads only what the device object already holds and does no device I/O itself;
        /// refreshButton_Click calls device.Refresh first to get new values.
        /// </summary>
        private void UpdateView()
        {
            Usb600Channel[] chns = device.Channels;

            DeviceLabel.Text = device.ModelName;
            LoggerNameLabel.Text = device.Name;
            LoggingStatus status = device.LoggingStatus;

            // Any status not listed here, including values added to the enum later, falls through
            // to "Unknown".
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

            // In these two waiting states the start date and time show placeholders. Delayed,
            // Idle, Logging and unknown statuses all show device.StartTime.
            if (status == LoggingStatus.AwaitingButtonPress || status == LoggingStatus.AwaitingThreshold)
            {
                lblStartDate.Text = "--/--/--";
                lblStartTime.Text = "--:--:--";
            }
            else
            {
                lblStartDate.Text = device.StartTime.ToShortDateString();
                lblStartTime.Text = device.StartTime.ToLongTimeString();
            }

            // The label named ReadingsLabel shows the number of stored sessions, as its caption
            // "Number of Sessions:" says.
            ReadingsLabel.Text = device.Sessions.Length.ToString();
            currentSamplesLabel.Text = device.CurrentSessionSamples.ToString();
            SampleIntervalLabel.Text = device.SamplePeriod.ToString();
            SerialNumberLabel.Text = device.SerialNumber.ToString();
            FirmwareVersionLabel.Text = device.FirmwareVersion;

            // Both Usb601 and Usb602 get a "Type" header with fixed type words in the rows. Any
            // other device gets a "Name" header with each channel's own name.
            if (device is Usb601)
            {
                nameTypeLabel.Text = "Type";
            }
            else if (device is Usb602)
            {
                nameTypeLabel.Text = "Type";
            }
            else
            {
                nameTypeLabel.Text = "Name";
            }

            // Runs before the loop so the table has one header row plus one row per channel.
            SetChannelsTableSize(chns.Length);
            for (int i = 0; i < chns.Length; i++)
            {
                Usb600Channel chn = chns[i];

                if (device is Usb601)
                {
                    nameTypeLabels[i].Text = "Temperature";
                }
                else if (device is Usb602)
                {

                    // On a Usb602, channel index 0 is labelled temperature and every later index
                    // is labelled humidity.
                    if (i == 0)
                    {
                        nameTypeLabels[i].Text = "Temperature"; //temp
                    }
                    else
                    {
                        nameTypeLabels[i].Text = "Humidity"; // rh
                    }
                }
                else
                {
                    nameTypeLabels[i].Text = chn.Name;
                }

                // The level is formatted with the channel's own format string, and the units are
                // appended with no space. For example, a ValueFormat of "0.0", Units of "°C", a
                // level of 30 and a latch set gives "30.0°C (Hold)".
                if (chn.HighAlarmEnabled)
                {
                    highAlarmLabels[i].Text = chn.HighAlarmLevel.ToString(chn.ValueFormat) + chn.Units;

                    if (chn.HighAlarmLatch)
                    {
                        highAlarmLabels[i].Text += " (Hold)";
                    }
                }
                else
                {
                    highAlarmLabels[i].Text = "Disabled";
                }

                if (chn.LowAlarmEnabled)
                {
                    lowAlarmLabels[i].Text = chn.LowAlarmLevel.ToString(chn.ValueFormat) + chn.Units;

                    if (chn.LowAlarmLatch)
                    {
                        lowAlarmLabels[i].Text += " (Hold)";
                    }
                }
                else
                {
                    lowAlarmLabels[i].Text = "Disabled";
                }

                unitsLabels[i].Text = chn.Units;
            }
        }

        /// <summary>
        /// Replaces the designer's five 20% rows with auto-sized rows. For example, with 2 channels
        /// the table gets RowCount 3 and three AutoSize styles (header plus two), and the labels at
        /// indexes 2 and 3 are hidden. Labels are only hidden here and never made visible.
        /// </summary>
        private void SetChannelsTableSize(int numChans)
        {
            // Set the row count
            channelsTable.RowCount = numChans + 1;
            // Add the header row
            channelsTable.RowStyles.Clear();
            channelsTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // Add the channel rows
            for (int i = 0; i < numChans; i++)
                channelsTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // Hide the unused labels
            for (int i = numChans; i < 4; i++)
            {
                chLabels[i].Visible = false;
                nameTypeLabels[i].Visible = false;
                highAlarmLabels[i].Visible = false;
                lowAlarmLabels[i].Visible = false;
                unitsLabels[i].Visible = false;
            }
        }

        #region GUI callbacks
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // The button is disabled and a wait cursor shown while the synchronous device call
            // runs. Both are restored after the catch, so this happens on success and after a
            // DeviceDriverException.
            refreshButton.Enabled = false;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // If Refresh throws, UpdateView is skipped and the labels keep their previous
                // values.
                device.Refresh();
                UpdateView();
            }
            catch (DeviceDriverException)
            {
                // Only DeviceDriverException is handled here; any other exception leaves this
                // method before the cursor and button are restored.
                string msg = "The data logger is no longer detected. The data logger must be " +
                    "connected to the PC in order to get the status information. The batteries may need to be replaced.";
                MessageBox.Show(this, msg, "No Data Logger Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Cursor.Current = cursor;
            refreshButton.Enabled = true;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called from Dispose() rather than a finalizer, and
            // only if it was set; base.Dispose then releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds two tables. tableLayoutPanel1 holds caption/value pairs in rows 0 to 9.
        /// channelsTable has five columns (channel, name or type, high alarm, low alarm, units),
        /// with a header in row 0 and channels 1 to 4 in rows 1 to 4. At runtime
        /// SetChannelsTableSize replaces channelsTable's row styles.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Usb600Status));
            this.refreshButton = new System.Windows.Forms.Button();
            this.DeviceLabel = new System.Windows.Forms.Label();
            this.Device = new System.Windows.Forms.Label();
            this.FirmwareVersionLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.currentSamplesLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LoggerNameLabel = new System.Windows.Forms.Label();
            this.SampleIntervalLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ReadingsLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.channelsTable = new System.Windows.Forms.TableLayoutPanel();
            this.ch2Label = new System.Windows.Forms.Label();
            this.ch1Label = new System.Windows.Forms.Label();
            this.ch1NameLabel = new System.Windows.Forms.Label();
            this.ch2NameLabel = new System.Windows.Forms.Label();
            this.ch3Label = new System.Windows.Forms.Label();
            this.ch3NameLabel = new System.Windows.Forms.Label();
            this.ch4Label = new System.Windows.Forms.Label();
            this.ch4NameLabel = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.ch1HighAlarmLabel = new System.Windows.Forms.Label();
            this.ch2HighAlarmLabel = new System.Windows.Forms.Label();
            this.ch3HighAlarmLabel = new System.Windows.Forms.Label();
            this.ch4HighAlarmLabel = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.ch1LowAlarmLabel = new System.Windows.Forms.Label();
            this.ch2LowAlarmLabel = new System.Windows.Forms.Label();
            this.ch3LowAlarmLabel = new System.Windows.Forms.Label();
            this.ch4LowAlarmLabel = new System.Windows.Forms.Label();
            this.nameTypeLabel = new System.Windows.Forms.Label();
            this.ch2UnitsLabel = new System.Windows.Forms.Label();
            this.ch1UnitsLabel = new System.Windows.Forms.Label();
            this.ch3UnitsLabel = new System.Windows.Forms.Label();
            this.ch4UnitsLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.channelsTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshButton.Location = new System.Drawing.Point(297, 364);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 3;
            this.refreshButton.Text = "&Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // DeviceLabel
            // 
            this.DeviceLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeviceLabel.Location = new System.Drawing.Point(232, 0);
            this.DeviceLabel.Name = "DeviceLabel";
            this.DeviceLabel.Size = new System.Drawing.Size(224, 22);
            this.DeviceLabel.TabIndex = 23;
            this.DeviceLabel.Text = "USB-601 or USB-602";
            // 
            // Device
            // 
            this.Device.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Device.Location = new System.Drawing.Point(3, 0);
            this.Device.Name = "Device";
            this.Device.Size = new System.Drawing.Size(223, 22);
            this.Device.TabIndex = 22;
            this.Device.Text = "Device:";
            this.Device.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FirmwareVersionLabel
            // 
            this.FirmwareVersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FirmwareVersionLabel.Location = new System.Drawing.Point(232, 198);
            this.FirmwareVersionLabel.Name = "FirmwareVersionLabel";
            this.FirmwareVersionLabel.Size = new System.Drawing.Size(224, 27);
            this.FirmwareVersionLabel.TabIndex = 21;
            this.FirmwareVersionLabel.Text = "Device Firmware version";
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(465, 244);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.Device, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.FirmwareVersionLabel, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.currentSamplesLabel, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.SerialNumberLabel, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.DeviceLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.LoggerNameLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.SampleIntervalLabel, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.StatusLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblStartDate, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.ReadingsLabel, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblStartTime, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.692307F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(459, 225);
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // currentSamplesLabel
            // 
            this.currentSamplesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.currentSamplesLabel.Location = new System.Drawing.Point(232, 132);
            this.currentSamplesLabel.Name = "currentSamplesLabel";
            this.currentSamplesLabel.Size = new System.Drawing.Size(224, 22);
            this.currentSamplesLabel.TabIndex = 25;
            this.currentSamplesLabel.Text = "The number of samples this session";
            // 
            // label11
            // 
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(3, 198);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(223, 27);
            this.label11.TabIndex = 10;
            this.label11.Text = "Firmware Version:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialNumberLabel.Location = new System.Drawing.Point(232, 176);
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new System.Drawing.Size(224, 22);
            this.SerialNumberLabel.TabIndex = 20;
            this.SerialNumberLabel.Text = "Device Serial Number";
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(3, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(223, 22);
            this.label10.TabIndex = 9;
            this.label10.Text = "Serial Number:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label12
            // 
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(3, 132);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(223, 22);
            this.label12.TabIndex = 24;
            this.label12.Text = "Samples in Current Session:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Logger Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LoggerNameLabel
            // 
            this.LoggerNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerNameLabel.Location = new System.Drawing.Point(232, 22);
            this.LoggerNameLabel.Name = "LoggerNameLabel";
            this.LoggerNameLabel.Size = new System.Drawing.Size(224, 22);
            this.LoggerNameLabel.TabIndex = 11;
            this.LoggerNameLabel.Text = "The name given to the logging session";
            // 
            // SampleIntervalLabel
            // 
            this.SampleIntervalLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SampleIntervalLabel.Location = new System.Drawing.Point(232, 154);
            this.SampleIntervalLabel.Name = "SampleIntervalLabel";
            this.SampleIntervalLabel.Size = new System.Drawing.Size(224, 22);
            this.SampleIntervalLabel.TabIndex = 16;
            this.SampleIntervalLabel.Text = "The logging interval";
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(223, 22);
            this.label2.TabIndex = 1;
            this.label2.Text = "Status:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusLabel.Location = new System.Drawing.Point(232, 44);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(224, 22);
            this.StatusLabel.TabIndex = 12;
            this.StatusLabel.Text = "Stopped or Logging";
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(223, 22);
            this.label3.TabIndex = 2;
            this.label3.Text = "Start Date:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblStartDate
            // 
            this.lblStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartDate.Location = new System.Drawing.Point(232, 66);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(224, 22);
            this.lblStartDate.TabIndex = 13;
            this.lblStartDate.Text = "The Start Date";
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(223, 22);
            this.label4.TabIndex = 3;
            this.label4.Text = "Start Time:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ReadingsLabel
            // 
            this.ReadingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReadingsLabel.Location = new System.Drawing.Point(232, 110);
            this.ReadingsLabel.Name = "ReadingsLabel";
            this.ReadingsLabel.Size = new System.Drawing.Size(224, 22);
            this.ReadingsLabel.TabIndex = 15;
            this.ReadingsLabel.Text = "The number of sessions stored";
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(3, 154);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(223, 22);
            this.label6.TabIndex = 5;
            this.label6.Text = "Sample Interval:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblStartTime
            // 
            this.lblStartTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartTime.Location = new System.Drawing.Point(232, 88);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(224, 22);
            this.lblStartTime.TabIndex = 14;
            this.lblStartTime.Text = "The Start Time";
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(223, 22);
            this.label5.TabIndex = 4;
            this.label5.Text = "Number of Sessions:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(251, 2);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 20);
            this.label9.TabIndex = 8;
            this.label9.Text = "Low Alarm";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(137, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(106, 20);
            this.label8.TabIndex = 7;
            this.label8.Text = "High Alarm";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(378, 364);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "&Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // channelsTable
            // 
            this.channelsTable.AutoSize = true;
            this.channelsTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.channelsTable.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.channelsTable.ColumnCount = 5;
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.channelsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.channelsTable.Controls.Add(this.ch2Label, 0, 2);
            this.channelsTable.Controls.Add(this.label8, 2, 0);
            this.channelsTable.Controls.Add(this.ch1Label, 0, 1);
            this.channelsTable.Controls.Add(this.ch1NameLabel, 1, 1);
            this.channelsTable.Controls.Add(this.ch2NameLabel, 1, 2);
            this.channelsTable.Controls.Add(this.ch3Label, 0, 3);
            this.channelsTable.Controls.Add(this.ch3NameLabel, 1, 3);
            this.channelsTable.Controls.Add(this.ch4Label, 0, 4);
            this.channelsTable.Controls.Add(this.ch4NameLabel, 1, 4);
            this.channelsTable.Controls.Add(this.label9, 3, 0);
            this.channelsTable.Controls.Add(this.label21, 0, 0);
            this.channelsTable.Controls.Add(this.ch1HighAlarmLabel, 2, 1);
            this.channelsTable.Controls.Add(this.ch2HighAlarmLabel, 2, 2);
            this.channelsTable.Controls.Add(this.ch3HighAlarmLabel, 2, 3);
            this.channelsTable.Controls.Add(this.ch4HighAlarmLabel, 2, 4);
            this.channelsTable.Controls.Add(this.label26, 4, 0);
            this.channelsTable.Controls.Add(this.ch1LowAlarmLabel, 3, 1);
            this.channelsTable.Controls.Add(this.ch2LowAlarmLabel, 3, 2);
            this.channelsTable.Controls.Add(this.ch3LowAlarmLabel, 3, 3);
            this.channelsTable.Controls.Add(this.ch4LowAlarmLabel, 3, 4);
            this.channelsTable.Controls.Add(this.nameTypeLabel, 1, 0);
            this.channelsTable.Controls.Add(this.ch2UnitsLabel, 4, 2);
            this.channelsTable.Controls.Add(this.ch1UnitsLabel, 4, 1);
            this.channelsTable.Controls.Add(this.ch3UnitsLabel, 4, 3);
            this.channelsTable.Controls.Add(this.ch4UnitsLabel, 4, 4);
            this.channelsTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.channelsTable.Location = new System.Drawing.Point(0, 244);
            this.channelsTable.Name = "channelsTable";
            this.channelsTable.RowCount = 5;
            this.channelsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.channelsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.channelsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.channelsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.channelsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.channelsTable.Size = new System.Drawing.Size(465, 112);
            this.channelsTable.TabIndex = 26;
            // 
            // ch2Label
            // 
            this.ch2Label.AutoSize = true;
            this.ch2Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2Label.Location = new System.Drawing.Point(5, 46);
            this.ch2Label.Name = "ch2Label";
            this.ch2Label.Size = new System.Drawing.Size(46, 20);
            this.ch2Label.TabIndex = 0;
            this.ch2Label.Text = "2";
            this.ch2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1Label
            // 
            this.ch1Label.AutoSize = true;
            this.ch1Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1Label.Location = new System.Drawing.Point(5, 24);
            this.ch1Label.Name = "ch1Label";
            this.ch1Label.Size = new System.Drawing.Size(46, 20);
            this.ch1Label.TabIndex = 0;
            this.ch1Label.Text = "1";
            this.ch1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1NameLabel
            // 
            this.ch1NameLabel.AutoSize = true;
            this.ch1NameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1NameLabel.Location = new System.Drawing.Point(59, 24);
            this.ch1NameLabel.Name = "ch1NameLabel";
            this.ch1NameLabel.Size = new System.Drawing.Size(70, 20);
            this.ch1NameLabel.TabIndex = 1;
            this.ch1NameLabel.Text = "label14";
            this.ch1NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2NameLabel
            // 
            this.ch2NameLabel.AutoSize = true;
            this.ch2NameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2NameLabel.Location = new System.Drawing.Point(59, 46);
            this.ch2NameLabel.Name = "ch2NameLabel";
            this.ch2NameLabel.Size = new System.Drawing.Size(70, 20);
            this.ch2NameLabel.TabIndex = 2;
            this.ch2NameLabel.Text = "label16";
            this.ch2NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch3Label
            // 
            this.ch3Label.AutoSize = true;
            this.ch3Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch3Label.Location = new System.Drawing.Point(5, 68);
            this.ch3Label.Name = "ch3Label";
            this.ch3Label.Size = new System.Drawing.Size(46, 20);
            this.ch3Label.TabIndex = 3;
            this.ch3Label.Text = "3";
            this.ch3Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch3NameLabel
            // 
            this.ch3NameLabel.AutoSize = true;
            this.ch3NameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch3NameLabel.Location = new System.Drawing.Point(59, 68);
            this.ch3NameLabel.Name = "ch3NameLabel";
            this.ch3NameLabel.Size = new System.Drawing.Size(70, 20);
            this.ch3NameLabel.TabIndex = 4;
            this.ch3NameLabel.Text = "label18";
            this.ch3NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch4Label
            // 
            this.ch4Label.AutoSize = true;
            this.ch4Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch4Label.Location = new System.Drawing.Point(5, 90);
            this.ch4Label.Name = "ch4Label";
            this.ch4Label.Size = new System.Drawing.Size(46, 20);
            this.ch4Label.TabIndex = 5;
            this.ch4Label.Text = "4";
            this.ch4Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch4NameLabel
            // 
            this.ch4NameLabel.AutoSize = true;
            this.ch4NameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch4NameLabel.Location = new System.Drawing.Point(59, 90);
            this.ch4NameLabel.Name = "ch4NameLabel";
            this.ch4NameLabel.Size = new System.Drawing.Size(70, 20);
            this.ch4NameLabel.TabIndex = 6;
            this.ch4NameLabel.Text = "label20";
            this.ch4NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Location = new System.Drawing.Point(5, 2);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(46, 20);
            this.label21.TabIndex = 8;
            this.label21.Text = "Channel";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1HighAlarmLabel
            // 
            this.ch1HighAlarmLabel.AutoSize = true;
            this.ch1HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1HighAlarmLabel.Location = new System.Drawing.Point(137, 24);
            this.ch1HighAlarmLabel.Name = "ch1HighAlarmLabel";
            this.ch1HighAlarmLabel.Size = new System.Drawing.Size(106, 20);
            this.ch1HighAlarmLabel.TabIndex = 9;
            this.ch1HighAlarmLabel.Text = "label22";
            this.ch1HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2HighAlarmLabel
            // 
            this.ch2HighAlarmLabel.AutoSize = true;
            this.ch2HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2HighAlarmLabel.Location = new System.Drawing.Point(137, 46);
            this.ch2HighAlarmLabel.Name = "ch2HighAlarmLabel";
            this.ch2HighAlarmLabel.Size = new System.Drawing.Size(106, 20);
            this.ch2HighAlarmLabel.TabIndex = 10;
            this.ch2HighAlarmLabel.Text = "label23";
            this.ch2HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch3HighAlarmLabel
            // 
            this.ch3HighAlarmLabel.AutoSize = true;
            this.ch3HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch3HighAlarmLabel.Location = new System.Drawing.Point(137, 68);
            this.ch3HighAlarmLabel.Name = "ch3HighAlarmLabel";
            this.ch3HighAlarmLabel.Size = new System.Drawing.Size(106, 20);
            this.ch3HighAlarmLabel.TabIndex = 11;
            this.ch3HighAlarmLabel.Text = "label24";
            this.ch3HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch4HighAlarmLabel
            // 
            this.ch4HighAlarmLabel.AutoSize = true;
            this.ch4HighAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch4HighAlarmLabel.Location = new System.Drawing.Point(137, 90);
            this.ch4HighAlarmLabel.Name = "ch4HighAlarmLabel";
            this.ch4HighAlarmLabel.Size = new System.Drawing.Size(106, 20);
            this.ch4HighAlarmLabel.TabIndex = 12;
            this.ch4HighAlarmLabel.Text = "label25";
            this.ch4HighAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.Location = new System.Drawing.Point(349, 2);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(111, 20);
            this.label26.TabIndex = 13;
            this.label26.Text = "Units";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1LowAlarmLabel
            // 
            this.ch1LowAlarmLabel.AutoSize = true;
            this.ch1LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1LowAlarmLabel.Location = new System.Drawing.Point(251, 24);
            this.ch1LowAlarmLabel.Name = "ch1LowAlarmLabel";
            this.ch1LowAlarmLabel.Size = new System.Drawing.Size(90, 20);
            this.ch1LowAlarmLabel.TabIndex = 14;
            this.ch1LowAlarmLabel.Text = "label27";
            this.ch1LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2LowAlarmLabel
            // 
            this.ch2LowAlarmLabel.AutoSize = true;
            this.ch2LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2LowAlarmLabel.Location = new System.Drawing.Point(251, 46);
            this.ch2LowAlarmLabel.Name = "ch2LowAlarmLabel";
            this.ch2LowAlarmLabel.Size = new System.Drawing.Size(90, 20);
            this.ch2LowAlarmLabel.TabIndex = 15;
            this.ch2LowAlarmLabel.Text = "label28";
            this.ch2LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch3LowAlarmLabel
            // 
            this.ch3LowAlarmLabel.AutoSize = true;
            this.ch3LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch3LowAlarmLabel.Location = new System.Drawing.Point(251, 68);
            this.ch3LowAlarmLabel.Name = "ch3LowAlarmLabel";
            this.ch3LowAlarmLabel.Size = new System.Drawing.Size(90, 20);
            this.ch3LowAlarmLabel.TabIndex = 16;
            this.ch3LowAlarmLabel.Text = "label29";
            this.ch3LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch4LowAlarmLabel
            // 
            this.ch4LowAlarmLabel.AutoSize = true;
            this.ch4LowAlarmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch4LowAlarmLabel.Location = new System.Drawing.Point(251, 90);
            this.ch4LowAlarmLabel.Name = "ch4LowAlarmLabel";
            this.ch4LowAlarmLabel.Size = new System.Drawing.Size(90, 20);
            this.ch4LowAlarmLabel.TabIndex = 17;
            this.ch4LowAlarmLabel.Text = "label30";
            this.ch4LowAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nameTypeLabel
            // 
            this.nameTypeLabel.AutoSize = true;
            this.nameTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameTypeLabel.Location = new System.Drawing.Point(59, 2);
            this.nameTypeLabel.Name = "nameTypeLabel";
            this.nameTypeLabel.Size = new System.Drawing.Size(70, 20);
            this.nameTypeLabel.TabIndex = 18;
            this.nameTypeLabel.Text = "Name / Type";
            this.nameTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch2UnitsLabel
            // 
            this.ch2UnitsLabel.AutoSize = true;
            this.ch2UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch2UnitsLabel.Location = new System.Drawing.Point(349, 46);
            this.ch2UnitsLabel.Name = "ch2UnitsLabel";
            this.ch2UnitsLabel.Size = new System.Drawing.Size(111, 20);
            this.ch2UnitsLabel.TabIndex = 19;
            this.ch2UnitsLabel.Text = "label32";
            this.ch2UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch1UnitsLabel
            // 
            this.ch1UnitsLabel.AutoSize = true;
            this.ch1UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch1UnitsLabel.Location = new System.Drawing.Point(349, 24);
            this.ch1UnitsLabel.Name = "ch1UnitsLabel";
            this.ch1UnitsLabel.Size = new System.Drawing.Size(111, 20);
            this.ch1UnitsLabel.TabIndex = 20;
            this.ch1UnitsLabel.Text = "label33";
            this.ch1UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch3UnitsLabel
            // 
            this.ch3UnitsLabel.AutoSize = true;
            this.ch3UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch3UnitsLabel.Location = new System.Drawing.Point(349, 68);
            this.ch3UnitsLabel.Name = "ch3UnitsLabel";
            this.ch3UnitsLabel.Size = new System.Drawing.Size(111, 20);
            this.ch3UnitsLabel.TabIndex = 21;
            this.ch3UnitsLabel.Text = "label34";
            this.ch3UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ch4UnitsLabel
            // 
            this.ch4UnitsLabel.AutoSize = true;
            this.ch4UnitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ch4UnitsLabel.Location = new System.Drawing.Point(349, 90);
            this.ch4UnitsLabel.Name = "ch4UnitsLabel";
            this.ch4UnitsLabel.Size = new System.Drawing.Size(111, 20);
            this.ch4UnitsLabel.TabIndex = 22;
            this.ch4UnitsLabel.Text = "label35";
            this.ch4UnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Usb600Status
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(465, 395);
            this.Controls.Add(this.channelsTable);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Usb600Status";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Series Data Logger Status";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.channelsTable.ResumeLayout(false);
            this.channelsTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Label DeviceLabel;
        private System.Windows.Forms.Label Device;
        private System.Windows.Forms.Label FirmwareVersionLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.Label SampleIntervalLabel;
        private System.Windows.Forms.Label ReadingsLabel;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label LoggerNameLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label currentSamplesLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel channelsTable;
        private System.Windows.Forms.Label ch2Label;
        private System.Windows.Forms.Label ch1Label;
        private System.Windows.Forms.Label ch1NameLabel;
        private System.Windows.Forms.Label ch2NameLabel;
        private System.Windows.Forms.Label ch3Label;
        private System.Windows.Forms.Label ch3NameLabel;
        private System.Windows.Forms.Label ch4Label;
        private System.Windows.Forms.Label ch4NameLabel;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label ch1HighAlarmLabel;
        private System.Windows.Forms.Label ch2HighAlarmLabel;
        private System.Windows.Forms.Label ch3HighAlarmLabel;
        private System.Windows.Forms.Label ch4HighAlarmLabel;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label ch1LowAlarmLabel;
        private System.Windows.Forms.Label ch2LowAlarmLabel;
        private System.Windows.Forms.Label ch3LowAlarmLabel;
        private System.Windows.Forms.Label ch4LowAlarmLabel;
        private System.Windows.Forms.Label nameTypeLabel;
        private System.Windows.Forms.Label ch2UnitsLabel;
        private System.Windows.Forms.Label ch1UnitsLabel;
        private System.Windows.Forms.Label ch3UnitsLabel;
        private System.Windows.Forms.Label ch4UnitsLabel;
    }
}
