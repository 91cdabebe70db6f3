/*
 * Two-thermocouple logger: two channels sharing one temperature unit, three threshold choices, an
 * optional offset-calibration setup page, and CSV export. Both channels are always decoded from
 * sample memory, but CSV columns and alarm setup pages appear only for enabled channels. Header
 * and data rows gate the same columns under the same flags, so they must change together. The
 * setup walk runs from the log page, through offset calibration when either channel enables it,
 * LCD, an alarm page per enabled channel and advanced alarm, to the multi-channel time page last.
 */
using System.Collections.Generic;
using System;

using USB500.Utils;
using USB500.Setup.Pages;
using USB500.Devices.Usb600.Channels;

namespace USB500.Devices.Usb600
{
	public class Usb603 : Usb600MultiChannelDevice, ITempDevice
	{
        private static readonly ushort[] sampleIntervals = 
            new ushort[] { 2, 5, 10, 15, 20, 30, 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200 };

		/// <summary>
		/// This order sets the decode order, the combo items and the CSV column order.
		/// </summary>
		private Usb600TCChannel[] channels;

		private Usb600MultiChannelTimeSetup.ChannelComboItem[] channelComboItems;

		public Usb603(IntPtr handle, byte[] configData)
			: base(handle, configData, sampleIntervals)
		{
			channels = new Usb600TCChannel[] { new Usb600TCChannel(configData, 1), 
											   new Usb600TCChannel(configData, 2)};

			channelComboItems = new Usb600MultiChannelTimeSetup.ChannelComboItem[]
				{
					new Usb600MultiChannelTimeSetup.ChannelComboItem("Channel 1", channels[0]),
					new Usb600MultiChannelTimeSetup.ChannelComboItem("Channel 2", channels[1]),
					new Usb600MultiChannelTimeSetup.ChannelComboItem("Any Channel", channels),
				};
		}

		public override Usb600MultiChannelTimeSetup.ChannelComboItem[] ThresholdChannelComboItems
		{
			get { return channelComboItems; }
		}

		public override Usb600MultiChannelTimeSetup.ChannelComboItem SelectedThresholdComboItem
		{
			get
			{
				// Both channels set gives any channel; only channel 1 gives channel 1; otherwise
				// channel 2, including when neither has a threshold.
				bool chan1 = channels[0].ThresholdMode != ThresholdMode.None;
				bool chan2 = channels[1].ThresholdMode != ThresholdMode.None;

				if (chan1)
				{
					if (chan2)
					{
						return channelComboItems[2];
					}
					else
					{
						return channelComboItems[0];
					}
				}
				else
				{
					return channelComboItems[1];
				}
			}
		}

		public override void SetSelectedThresholdChannel(Usb600MultiChannelTimeSetup.ChannelComboItem value, 
			                                             ThresholdMode mode, double level)
		{
			// A single-channel item sets that channel and clears the other; any other item, such
			// as "Any Channel", gives both the same mode and level.
			if (value == channelComboItems[0])
			{
				channels[0].ThresholdMode = mode;
				channels[0].ThresholdLevel = level;
				channels[1].ThresholdMode = ThresholdMode.None;
			}
			else if (value == channelComboItems[1])
			{
				channels[1].ThresholdMode = mode;
				channels[1].ThresholdLevel = level;
				channels[0].ThresholdMode = ThresholdMode.None;
			}
			else
			{
				channels[0].ThresholdMode = mode;
				channels[0].ThresholdLevel = level;
				channels[1].ThresholdMode = mode;
				channels[1].ThresholdLevel = level;
			}
		}

		private Usb600MultiChannelTimeSetup.ChannelComboItem SelectedThresholdChannel
		{
			get
			{
				bool chan1 = channels[0].ThresholdMode != ThresholdMode.None;
				bool chan2 = channels[1].ThresholdMode != ThresholdMode.None;

				if (chan1)
				{
					if (chan2)
					{
						return channelComboItems[2];
					}
				}

				if (chan2)
				{
					return channelComboItems[1];
				}
				else
				{
					return channelComboItems[0];
				}
			}
		}

		public TempUnits TempUnits
		{
			// Both channels always receive the same unit, so channel 1's value stands for both.
			get { return channels[0].TempUnits; }
			set
			{
				channels[0].TempUnits = value;
				channels[1].TempUnits = value;
			}
		}

		public double TempStep
		{
			get { return channels[0].Step; }
		}

		public override Usb600Channel[] Channels
		{
			get { return channels; }
		}

		private void AddData(SessionInfo session, byte[] data, Download.CSVBuilder csv)
		{
			// Blocks are 0x1000 bytes; both channels are decoded whatever is enabled, with 4
			// filler bytes after each pair of values.
			ulong offset = (ulong)session.StartBlock * 0x1000;
			ulong numSamples = session.SampleCount;
			double[,] temps = ConvertData(data, (int)offset, (int)numSamples);

			List<object> sample;
			ushort sampleInterval = SamplePeriod.Interval;

			double highAlarm = channels[0].HighAlarmLevel;
			double lowAlarm = channels[0].LowAlarmLevel;
			double high2Alarm = channels[1].HighAlarmLevel;
			double low2Alarm = channels[1].LowAlarmLevel;

			for (ulong i = 0; i < numSamples; i++)
			{
				sample = new List<object>();

				// Sample number
				sample.Add(i + 1);

				// Sample time
				DateTime sampleTime = session.StartTime.AddSeconds(sampleInterval * i);
				sample.Add(sampleTime.ToString(Device.timeFormat));

				// channel 1
				if (channels[0].Enabled)
				{
					sample.Add(temps[0, i].ToString("F1"));
					if (channels[0].HighAlarmEnabled)
					{
						sample.Add(highAlarm.ToString("F1"));
					}

					if (channels[0].LowAlarmEnabled)
					{
						sample.Add(lowAlarm.ToString("F1"));
					}
				}

				// channel 2
				if (channels[1].Enabled)
				{
					sample.Add(temps[1, i].ToString("F1"));
					if (channels[1].HighAlarmEnabled)
					{
						sample.Add(high2Alarm.ToString("F1"));
					}

					if (channels[1].LowAlarmEnabled)
					{
						sample.Add(low2Alarm.ToString("F1"));
					}
				}

				csv.AddRow(sample);
			}
		}

		private void AddDeviceInfoHeader(Download.CSVBuilder csv)
		{
			csv.AddRow("USB-500/600 Log File");
			csv.AddRow("Name: " + this.Name);
			csv.AddRow("Model: " + this.ModelName);
			csv.AddRow("Serial Number: " + this.SerialNumber);
		}

		private void AddDataHeader(Download.CSVBuilder csv)
		{
			var headerRow = new List<object>();

			// Index
			headerRow.Add("Index");

			// Date/Time
			headerRow.Add("Date/Time");

			// Unit text comes from the shared TempUnits, so both channel columns always carry the
			// same unit.
			if (channels[0].Enabled)
			{
				// Temp Unit
				if (TempUnits == TempUnits.Celsius)
				{
					headerRow.Add("Temp Ch1(C)");
				}
				else
				{
					headerRow.Add("Temp Ch1(F)");
				}

				// Temp alarm
				if (channels[0].HighAlarmEnabled)
				{
					headerRow.Add("High Alarm Ch1");
				}
				if (channels[0].LowAlarmEnabled)
				{
					headerRow.Add("Low Alarm Ch1");
				}
			}
			if (channels[1].Enabled)
			{
				// Temp Unit
				if (TempUnits == TempUnits.Celsius)
				{
					headerRow.Add("Temp Ch2(C)");
				}
				else
				{
					headerRow.Add("Temp Ch2(F)");
				}

				// Temp alarm
				if (channels[1].HighAlarmEnabled)
				{
					headerRow.Add("High Alarm Ch2");
				}
				if (channels[1].LowAlarmEnabled)
				{
					headerRow.Add("Low Alarm Ch2");
				}
			}

			csv.AddRow(headerRow);
		}

		protected override string BuildCSV(SessionInfo session, byte[] data)
		{
			Download.CSVBuilder csv = new Download.CSVBuilder();

			AddDeviceInfoHeader(csv);
			AddDataHeader(csv);
			AddData(session, data, csv);

			return csv.ToString();
		}

		#region IDevice

		public override SetupPage FirstSetupPage
		{
			get { return new DTCLogSetup(this); }
		}

		public override bool HasNextSetupPage(SetupPage current)
		{
			return !(current is Usb600MultiChannelTimeSetup);
		}

		public override SetupPage NextSetupPage(SetupPage current)
		{
			if (current is DTCLogSetup)
			{
				// The offset calibration page appears only when at least one channel enables it;
				// PrevSetupPage applies the same test so the walk back mirrors the walk forward.
				if (channels[0].OffsetCalEnabled || channels[1].OffsetCalEnabled)
				{
					return new OffsetCalSetup(this);
				}
				else
				{
					return new Usb600LCDSetup(this);
				}
			}
			else if (current is OffsetCalSetup)
			{
				return new Usb600LCDSetup(this);
			}
			else if (current is Usb600LCDSetup)
			{
				// Alarm pages for disabled channels are skipped; if channel 1 is disabled the walk
				// goes straight to channel 2.
				if (channels[0].Enabled)
				{
					return new AlarmSetup(channels[0], "channel 1 temperature");
				}
				else
				{
					return new AlarmSetup(channels[1], "channel 2 temperature");
				}
			}
			else if (current is AlarmSetup)
			{
				var page = (AlarmSetup)current;
				// After channel 1's page, channel 2's follows only if it is enabled; after channel
				// 2's page comes the advanced alarm page.
				if (page.Channel == channels[0] && channels[1].Enabled)
				{
					return new AlarmSetup(channels[1], "channel 2 temperature");
				}
				else
				{
					return new AdvancedAlarmSetup(this);
				}
			}
			else if (current is AdvancedAlarmSetup)
			{
				return new Usb600MultiChannelTimeSetup(this);
			}

			return null;
		}

		public override bool HasPrevSetupPage(SetupPage current)
		{
			return !(current is DTCLogSetup);
		}

		public override SetupPage PrevSetupPage(SetupPage current)
		{
			if (current is Usb600LCDSetup)
			{
				if (channels[0].OffsetCalEnabled || channels[1].OffsetCalEnabled)
				{
					return new OffsetCalSetup(this);
				}
				else
				{
					return new DTCLogSetup(this);
				}
			}
			else if (current is OffsetCalSetup)
			{
				return new DTCLogSetup(this);
			}
			else if (current is AlarmSetup)
			{
				var page = (AlarmSetup)current;
				// Back from channel 2's alarm page goes to channel 1's only when channel 1 is
				// enabled, otherwise to the LCD page.
				if (page.Channel == channels[1] && channels[0].Enabled)
				{
					return new AlarmSetup(channels[0], "channel 1 temperature");
				}
				else
				{
					return new Usb600LCDSetup(this);
				}
			}
			else if (current is AdvancedAlarmSetup)
			{
				// Returns to the last alarm page shown going forward: channel 2's if enabled, else
				// channel 1's.
				if (channels[1].Enabled)
				{
					return new AlarmSetup(channels[1], "channel 2 temperature");
				}
				else
				{
					return new AlarmSetup(channels[0], "channel 1 temperature");
				}
			}
			else if (current is Usb600MultiChannelTimeSetup)
			{
				return new AdvancedAlarmSetup(this);
			}
			// Null for pages outside this sequence, including the first page.
			return null;
		}


		#endregion
	}
}
