/*
 * Models a single-channel temperature logger. One channel object holds the units, step and alarm
 * settings, and the device properties delegate to it. BuildCSV writes the device header, then a
 * title row whose alarm columns depend on which alarms are enabled, then one row per sample
 * converted from the downloaded block. The setup-page methods form a fixed five-page wizard from
 * LogSetup to Usb600SingleTempTimeSetup.
 */
namespace USB500.Devices.Usb600
{
	using System;
	using System.Collections.Generic;
	using USB500.Devices.Usb600.Channels;
	using USB500.Download;
	using USB500.Setup.Pages;
	using USB500.Utils;

	/// <summary>
	/// Represents a USB-600 single temperature device
	/// </summary>
	public class Usb601 : Usb600Device, ITempDevice
	{
		//This device has only one channel
		private readonly Usb600TempChannel[] channels;

		/// <summary>
		///  Create a USB-601 object
		///
		/// This constructor is the factory type for USB-601 objects.  It stores a reference
		/// to the device handle and the received configuration data.
		/// </summary>
		/// <param name="handle">Device handle</param>
		/// <param name="configData"> A byte array containing the current configuration</param>
		public Usb601(IntPtr handle, byte[] configData)
			: base(handle, configData, sampleIntervals)
		{
			// The device's only channel. Channels, TempUnits, TempStep, the CSV routines and the
			// alarm pages all reach it through index 0.
			channels = new Usb600TempChannel[] { new Usb600TempChannel(configData, 1) };
			channels[0].Name = "Temperature";
		}

		private void AddData(SessionInfo session, byte[] data, CSVBuilder csv)
		{
			// The session's start block is scaled by 4096 to give the first sample position for
			// ConvertData; block 2 gives 8192. Both values are cast to int for that call.
			ulong startSample = session.StartBlock * 4096ul;
			ulong sampleCount = session.SampleCount;

			double[,] convertedData = ConvertData(data, (int)startSample, (int)sampleCount);

			//Start and end processing
			List<object> row;

			UInt16 intervalSeconds = this.SamplePeriod.Interval;

			// Alarm levels are settings rather than per-sample values, so they are read once and
			// repeated on every row.
			double highAlarmlevel = channels[0].HighAlarmLevel;
			double lowAlarmlevel = channels[0].LowAlarmLevel;

			for (ulong i = 0; i < sampleCount; i++)
			{
				row = new List<object>();
				row.Add(i + 1);
				// Sample i is stamped StartTime + interval × i, so the first row carries the start
				// time itself. With a 60 s interval, row 3 is StartTime + 120 s.
				DateTime sampleTime = session.StartTime.AddSeconds(intervalSeconds * i);
				row.Add(sampleTime.ToString(timeFormat));
				//Output a sample from the one channel
				row.Add(convertedData[0, i].ToString("F1"));

				// These conditions must match the ones in AddDataHeader so each level lands under
				// its title. With only the low alarm enabled, its level fills the fourth column.
				if (channels[0].HighAlarmEnabled)
				{
					row.Add(highAlarmlevel.ToString("F1"));
				}

				if (channels[0].LowAlarmEnabled)
				{
					row.Add(lowAlarmlevel.ToString("F1"));
				}
				csv.AddRow(row);
			}
		}

		private void AddDeviceInfoHeader(CSVBuilder csv)
		{
			csv.AddRow("USB-500/600 Log File");
			csv.AddRow("Name: " + Name);
			csv.AddRow("Model: " + ModelName);
			csv.AddRow("Serial Number: " + SerialNumber);
		}

		private void AddDataHeader(CSVBuilder csv)
		{
			List<object> titleRow = new List<object>();
			titleRow.Add("Index");
			titleRow.Add("Date/Time");

			if (TempUnits == TempUnits.Celsius)
			{
				titleRow.Add("Temp(C)");
			}
			else
			{
				titleRow.Add("Temp(F)");
			}

			//Add additional headers for high alarms
			if (channels[0].HighAlarmEnabled)
			{
				titleRow.Add("High Alarm");
			}

			//Add additional headers for low alarms
			if (channels[0].LowAlarmEnabled)
			{
				titleRow.Add("Low Alarm");
			}
			csv.AddRow(titleRow);
		}

		protected override string BuildCSV(SessionInfo session, byte[] data)
		{
			//Add the header
			CSVBuilder csv = new CSVBuilder();
			AddDeviceInfoHeader(csv);
			AddDataHeader(csv);
			AddData(session, data, csv);
			return csv.ToString();
		}

		/// <summary>
		/// Gets or sets the temperature units mode
		/// </summary>
		public TempUnits TempUnits
		{
			get
			{
				return channels[0].TempUnits;
			}
			set
			{
				channels[0].TempUnits = value;
			}
		}

		public double TempStep
		{
			get { return channels[0].Step; }
		}

		public override SetupPage FirstSetupPage
		{
			get { return new LogSetup(this); }
		}

		public override bool HasNextSetupPage(SetupPage current)
		{
			return !(current is Usb600SingleTempTimeSetup);
		}

		/// <summary>
		/// Each call builds a new page, and an unrecognised page yields null. The alarm page is
		/// handed channels[0] itself rather than the device.
		/// </summary>
		public override SetupPage NextSetupPage(SetupPage current)
		{
			if (current is LogSetup)
			{
				return new Usb600LCDSetup(this);
			}
			else if (current is Usb600LCDSetup)
			{
				return new AlarmSetup(channels[0], "temperature");
			}
			else if (current is AlarmSetup)
			{
				return new AdvancedAlarmSetup(this);
			}
			else if (current is AdvancedAlarmSetup)
			{
				return new Usb600SingleTempTimeSetup(this, channels[0]);
			}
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
				return new Usb600LCDSetup(this);
			}
			else if (current is AdvancedAlarmSetup)
			{
				return new AlarmSetup(channels[0], "temperature");
			}
			else if (current is Usb600SingleTempTimeSetup)
			{
				return new AdvancedAlarmSetup(this);
			}
			return null;
		}
		#region Usb600Device implementation

		/// <summary>
		/// Returns the field's array itself, not a copy.
		/// </summary>
		public override Usb600Channel[] Channels
		{
			get { return this.channels; }
		}
		#endregion

		//The sample intervals processed by the device
		private static readonly UInt16[] sampleIntervals = new UInt16[] { 10, 15, 20, 30, 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200 };
	}
}
