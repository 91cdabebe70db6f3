/*
 * Temperature-and-humidity logger: two channels, their threshold combo entries, the setup-page
 * sequence and CSV export. BuildCSV writes device info rows, a column header, then one row per
 * sample. The header and the data rows add the same optional alarm columns under the same enabled
 * flags, so changing one requires changing the other. NextSetupPage and PrevSetupPage walk a fixed
 * order: log, LCD, temperature alarm, humidity alarm, advanced alarm, then the multi-channel time
 * page, which is last.
 */
using System.Collections.Generic;
using System;

using USB500.Utils;
using USB500.Setup.Pages;
using USB500.Devices.Usb600.Channels;

namespace USB500.Devices.Usb600
{
	public class Usb602 : Usb600MultiChannelDevice, ITempDevice
	{
		private static readonly ushort[] sampleIntervals = 
            new ushort[] { 10, 15, 20, 30, 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200 };

		private Usb600TempChannel tempChannel;
		private Usb600HumidChannel humidChannel;
		private Usb600Channel[] channels;

		private Usb600MultiChannelTimeSetup.ChannelComboItem[] channelComboItems;

		public Usb602(IntPtr handle, byte[] configData)
			: base(handle, configData, sampleIntervals)
		{
			// Indices 1 and 2 select each channel's settings in the shared config image; the order
			// of the channels array sets the order ConvertData decodes.
			tempChannel = new Usb600TempChannel(configData, 1);
			tempChannel.Name = "Temperature";
			humidChannel = new Usb600HumidChannel(configData, 2);
			humidChannel.Name = "Humidity";

			channels = new Usb600Channel[] { tempChannel, humidChannel };

			channelComboItems = new Usb600MultiChannelTimeSetup.ChannelComboItem[]
				{
					new Usb600MultiChannelTimeSetup.ChannelComboItem("Temperature", tempChannel),
					new Usb600MultiChannelTimeSetup.ChannelComboItem("Humidity", humidChannel),
				};
		}

		public override Usb600MultiChannelTimeSetup.ChannelComboItem[] ThresholdChannelComboItems
		{
			get { return channelComboItems; }
		}

		public override void SetSelectedThresholdChannel(Usb600MultiChannelTimeSetup.ChannelComboItem value, 
                                                         ThresholdMode mode, double level)
		{
			// Only one channel may hold a threshold: any item other than the temperature one
			// selects humidity, and the other channel's threshold mode is cleared.
			if (value == channelComboItems[0])
			{
				channels[0].ThresholdMode = mode;
				channels[0].ThresholdLevel = level;
				channels[1].ThresholdMode = ThresholdMode.None;
			}
			else
			{
				channels[0].ThresholdMode = ThresholdMode.None;
				channels[1].ThresholdMode = mode;
				channels[1].ThresholdLevel = level;
			}
		}

		public override Usb600MultiChannelTimeSetup.ChannelComboItem SelectedThresholdComboItem
		{
			get
			{
				// Falls to humidity whenever temperature has no threshold, including when neither
				// channel has one.
				if (channels[0].ThresholdMode != ThresholdMode.None)
				{
					return channelComboItems[0];
				}
				else
				{
					return channelComboItems[1];
				}
			}
		}

		public TempUnits TempUnits
		{
			get { return tempChannel.TempUnits; }
			set { tempChannel.TempUnits = value; }
		}

		public double TempStep
		{
			get { return tempChannel.Step; }
		}

		public override Usb600Channel[] Channels
		{
			get { return channels; }
		}

		private void AddData(SessionInfo session, byte[] data, Download.CSVBuilder csv)
		{
			// Sample memory is addressed in 0x1000-byte blocks: a start block of 3 gives byte
			// offset 12288.
			ulong offset = (ulong)session.StartBlock * 0x1000;
			ulong numSamples = session.SampleCount;
			double[,] samples = ConvertData(data, (int)offset, (int)numSamples);

			List<object> sample;
			// Sample times use the device's current sample period, not a value stored with the
			// session.
			ushort sampleInterval = SamplePeriod.Interval;

			// Alarm levels are read once, and the same values repeat on every row.
			double tempHighAlarm = tempChannel.HighAlarmLevel;
			double tempLowAlarm = tempChannel.LowAlarmLevel;
			double humidHighAlarm = humidChannel.HighAlarmLevel;
			double humidLowAlarm = humidChannel.LowAlarmLevel;

			// Row i is stamped start time plus interval times i seconds: with a 60-second interval
			// the third row is 120 seconds after the start; the index column starts at 1.
			for (ulong i = 0; i < numSamples; i++)
			{
				sample = new List<object>();

				// Sample number
				sample.Add(i + 1);

				// Sample time
				DateTime sampleTime = session.StartTime.AddSeconds(sampleInterval * i);
				sample.Add(sampleTime.ToString(Device.timeFormat));

				// Temperature
				sample.Add(samples[0, i].ToString("F1"));
				if (tempChannel.HighAlarmEnabled)
				{
					sample.Add(tempHighAlarm.ToString("F1"));
				}

				if (tempChannel.LowAlarmEnabled)
				{
					sample.Add(tempLowAlarm.ToString("F1"));
				}

				// Humidity
				sample.Add(samples[1, i].ToString("F1"));
				if (humidChannel.HighAlarmEnabled)
				{
					sample.Add(humidHighAlarm.ToString("F1"));
				}

				if (humidChannel.LowAlarmEnabled)
				{
					sample.Add(humidLowAlarm.ToString("F1"));
				}
				// Dew point is computed from Celsius, so the temperature is converted from the
				// display units first and the result back; humidity is passed as recorded.
				sample.Add(TempUnits.fromCelsius(Util.DewPoint(TempUnits.toCelsius(samples[0, i]),
                                         samples[1, i])).ToString("F1"));
				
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
			// Column order and conditions here must match AddData row for row.
			var headerRow = new List<object>();

			// Index
			headerRow.Add("Index");

			// Date/Time
			headerRow.Add("Date/Time");

			// Temp Unit
			if (TempUnits == TempUnits.Celsius)
			{
				headerRow.Add("Temp(C)");
			}
			else
			{
				headerRow.Add("Temp(F)");
			}

			// Temp alarm
			if (tempChannel.HighAlarmEnabled)
			{
				headerRow.Add("High Alarm");
			}
			if (tempChannel.LowAlarmEnabled)
			{
				headerRow.Add("Low Alarm");
			}

			// Humidity
			headerRow.Add("Humidity (%rh)");

			// Humid alarm
			if (humidChannel.HighAlarmEnabled)
			{
				headerRow.Add("High rh Alarm");
			}
			if (humidChannel.LowAlarmEnabled)
			{
				headerRow.Add("Low rh Alarm");
			}

			if (TempUnits == TempUnits.Celsius)
			{
				headerRow.Add("Dew Point (C)");
			}
			else
			{
				headerRow.Add("Dew Point (F)");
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
			get { return new LogSetup(this); }
		}

		public override bool HasNextSetupPage(SetupPage current)
		{
			// The multi-channel time page ends the sequence; every other page has a next page.
			return !(current is Usb600MultiChannelTimeSetup);
		}

		public override SetupPage NextSetupPage(SetupPage current)
		{
			if (current is LogSetup)
			{
				return new Usb600LCDSetup(this);
			}
			else if (current is Usb600LCDSetup)
			{
				return new AlarmSetup(tempChannel, "temperature");
			}
			else if (current is AlarmSetup)
			{
				var page = (AlarmSetup)current;
				// The alarm page is identified by the channel it edits: temperature leads on to
				// humidity, humidity to the advanced page.
				if (page.Channel == tempChannel)
				{
					return new AlarmSetup(humidChannel, "humidity");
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

			// Null for any page type outside this device's sequence.
			return null;
		}

		public override bool HasPrevSetupPage(SetupPage current)
		{
			return !(current is LogSetup);
		}

		public override SetupPage PrevSetupPage(SetupPage current)
		{
			if (current is Usb600LCDSetup)
			{
				return new LogSetup(this);
			}
			else if (current is AlarmSetup)
			{
				var page = (AlarmSetup)current;
				// Mirrors NextSetupPage: back from humidity goes to temperature, back from
				// temperature goes to the LCD page.
				if (page.Channel == humidChannel)
				{
					return new AlarmSetup(tempChannel, "temperature");
				}
				else
				{
					return new Usb600LCDSetup(this);
				}
			}
			else if (current is AdvancedAlarmSetup)
			{
				return new AlarmSetup(humidChannel, "humidity");
			}
			else if (current is Usb600MultiChannelTimeSetup)
			{
				return new AdvancedAlarmSetup(this);
			}
			return null;
		}


		#endregion
	}
}
