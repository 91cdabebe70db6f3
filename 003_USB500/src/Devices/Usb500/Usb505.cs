/*
 * Turns a USB-505 event logger's configuration bytes and raw two-byte samples into settings
 * properties, setup-page navigation and a CSV log. The properties read and write the shared
 * configData array through static item descriptors. The CSV routines read those same properties,
 * so the stored mode, input type and trigger edge decide both the column titles and how samples
 * are decoded. BuildCSVString writes the device header, then the title row, then the rows from the
 * one data routine that Mode selects. The setup-page methods form a linear wizard whose
 * input-range step is skipped for the contact input.
 */
namespace USB500.Devices.Usb500
{
	using System;
	using System.Collections.Generic;
	using USB500.Download;
	using USB500.Setup.Pages;
	using USB500.Utils;

	/// <summary>
	/// Represents a USB-505 event logger
	/// </summary>
	public class Usb505 : Usb500Device
	{
		// The number of samples that fit in the device's data buffer.
		private const int MAX_SAMPLES = 32512;

		/// <summary>
		///  Create a USB-505 object
		///
		/// This constructor is the factory type for USB-505 objects.  It stores a reference
		/// to the device handle and the received configuration data.
		/// </summary>
		/// <param name="handle">Device handle</param>
		/// <param name="configData"> A byte array containing the current configuration</param>
		public Usb505(IntPtr handle, byte[] configData)
			: base(handle, configData, MAX_SAMPLES, sampleIntervals, false, false)
		{
			//No definitions to do for this device type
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
			titleRow.Add(UnitsHeader());
			titleRow.Add(InputHeader());
			csv.AddRow(titleRow);
		}

		/// <summary>
		/// Builds the input column title from InputType's display text plus a trigger description.
		/// For example, a rising-edge event on the 0V - 5V range gives "Input: 0V - 5V (Rising
		/// Edge)". State-change mode names both directions because every transition is logged,
		/// while the other modes name only the configured edge.
		/// </summary>
		private string InputHeader()
		{
			InputType inputType = InputType;

			string header = "Input: " + inputType;
			if (Mode == EventMode.StateChange)
			{
				// We don't have a user setting for state change, but the triggering events
				// can be deduced from the input type.
				if (inputType == InputType.None_Relay)
				{
					header += " (Contact Opening/Closing)";
				}
				else
				{
					header += " (Falling/Rising Edge)";
				}
			}
			else
			{
				switch (this.TriggerEdge)
				{
					case Edge.Falling:
						if (InputType == InputType.None_Relay)
						{
							header += " (Contact Closing)";
						}
						else
						{
							header += " (Falling Edge)";
						}
						break;
					case Edge.Rising:
						if (InputType == InputType.None_Relay)
						{
							header += " (Contact Opening)";
						}
						else
						{
							header += " (Rising Edge)";
						}
						break;
					// TriggerEdge as written only returns Rising or Falling, so this throw is not
					// reached through that property.
					default:
						throw new InvalidOperationException("Unknown trigger edge");
				}
			}
			return header;
		}

		/// <summary>
		/// Gives the units column title, e.g. "Counts per 00:01:00" for a 60 s CountPeriod. It runs
		/// inside AddDataHeader before AddData, so an unrecognised mode throws here before any data
		/// row is written.
		/// </summary>
		private string UnitsHeader()
		{
			string units = "";

			switch (Mode)
			{
				case EventMode.Event:
					units = "Event";
					break;
				case EventMode.PeriodCount:
					units = "Counts per " + CountPeriod;
					break;
				case EventMode.StateChange:
					units = "State change";
					break;
				case EventMode.Totalize:
					units = "Total ";
					break;
				default:
					throw new InvalidOperationException("Unknown event mode");
			}
			return units;
		}

		/// <summary>
		/// Each sample is two bytes, high byte first. The low 15 bits are elapsed time in tenths of
		/// a second, and the top bit marks whether the event fired. Time keeps accumulating over
		/// samples without the flag, so a long gap can span several samples. Example: bytes 0x7F
		/// 0xFF then 0x80 0x0A give 32767 and then 10 tenths; only the second writes a row, stamped
		/// StartTime plus 3277.7 s.
		/// </summary>
		private void AddEventData(byte[] data, CSVBuilder csv)
		{
			DateTime currentTime = this.StartTime;
			int index = 0;
			long elapsedTime = 0;

			for (int i = 0; i < this.SampleCount; i++)
			{
				//Get the combined timing data
				UInt16 combined;
				combined = data[i * 2 + 1];
				combined += (UInt16)(data[i * 2] << 8);
				elapsedTime += combined & 0x7FFF;

				//Get the trigger condition
				bool trigger = (combined & 0x8000) != 0;

				//If trigger actually occured, record the event info.
				if (trigger)
				{
					List<object> row = new List<object>();
					// Row numbers count events only, so they skip unflagged samples and can differ
					// from i + 1.
					row.Add(++index);

					//Add the elapsed time since stopping/starting to the current time
					currentTime = currentTime.AddSeconds(elapsedTime / 10.0);
					// Reset so the next event is timed from this one rather than from StartTime.
					elapsedTime = 0;
					row.Add(currentTime.ToString(preciseTimeFormat));

					//Indicate the nature of the event that happened
					if (InputType == InputType.None_Relay)
					{
						// The label comes from the configured TriggerEdge, not from the sample, so
						// every row in one log carries the same text.
						if (this.TriggerEdge == Edge.Rising)
						{
							row.Add("Contact Opening");
						}
						else
						{
							row.Add("Contact Closing");
						}
					}
					else
					{
						if (this.TriggerEdge == Edge.Rising)
						{
							row.Add("Rising Edge");
						}
						else
						{
							row.Add("Falling Edge");
						}
					}
					csv.AddRow(row);
				}
			}
		}

		/// <summary>
		/// Uses the same two-byte layout as AddEventData, but here the top bit is the input level.
		/// A row is written only when that level differs from the last one, and its time gap sums
		/// every sample since the previous row. Example: with the current level set and gaps of 5,
		/// 5 and 20 tenths at levels set, set, clear, the first two samples write nothing and the
		/// third writes a Falling Edge row 3.0 s after the previous one.
		/// </summary>
		private void AddStateChangeData(byte[] data, CSVBuilder csv)
		{
			DateTime currentTime = this.StartTime;
			long elapsedTime = 0;
			int index = 0;

			//Initial state should match in software and time elapsed should be 0
			bool currentState = (data[0] & 0x80) != 0;
			for (int i = 0; i < this.SampleCount; i++)
			{
				//Get the combined timing data
				UInt16 combined;
				combined = data[i * 2 + 1];
				combined += (UInt16)(data[i * 2] << 8);
				elapsedTime += combined & 0x7FFF;

				//Get the trigger condition
				bool state = (combined & 0x8000) != 0;

				// A repeated level only adds time, so consecutive identical samples collapse into
				// the next change.
				if (state != currentState)
				{
					//Capture an event
					List<object> row = new List<object>();
					row.Add(++index);
					currentTime = currentTime.AddSeconds(elapsedTime / 10.0);
					elapsedTime = 0;
					row.Add(currentTime.ToString(preciseTimeFormat));

					//The state change will always be the opposite of the last state change
					//We just need to know if the edge transition was from rising or falling
					if (InputType == InputType.None_Relay)
					{
						row.Add(state ? "Contact Opening" : "Contact Closing");
					}
					else
					{
						row.Add(state ? "Rising Edge" : "Falling Edge");
					}
					csv.AddRow(row);

					//Update our current state and continue
					currentState = state;
				}
			}
		}

		/// <summary>
		/// Each two-byte sample, high byte first, is the count for one period, and its timestamp is
		/// the end of that period. With a 60 s CountPeriod, the first row is StartTime + 60 s and
		/// the third is StartTime + 180 s.
		/// </summary>
		private void AddPeriodCountData(byte[] data, CSVBuilder csv)
		{
			DateTime currentTime = this.StartTime;
			double interval = CountPeriod.TotalSeconds;
			int i;
			UInt16 count;

			for (i = 0; i < this.SampleCount; i++)
			{
				List<object> row = new List<object>();

				//Get the combined timing data
				count = data[i * 2 + 1];
				count += (UInt16)(data[i * 2] << 8);

				row.Add(i + 1);
				currentTime = currentTime.AddSeconds(interval);
				row.Add(currentTime.ToString(timeFormat));
				// F1 on the integer count prints one decimal place, so 42 becomes "42.0".
				row.Add(count.ToString("F1"));
				csv.AddRow(row);
			}
		}

		/// <summary>
		/// Ignores data and writes a single row: index 1, the start time, and the total read from
		/// configData through CountTotal.
		/// </summary>
		private void AddTotalizeData(byte[] data, CSVBuilder csv)
		{
			// The USB-505 keeps no samples for totalize mode
			DateTime currentTime = this.StartTime;

			List<object> row = new List<object>();
			row.Add(1);
			row.Add(currentTime.ToString(timeFormat));
			row.Add(CountTotal);
			csv.AddRow(row);
		}

		/// <summary>
		/// Picks the decoding routine from Mode. An unrecognised mode writes no rows here, but
		/// UnitsHeader has already thrown for it earlier in BuildCSVString.
		/// </summary>
		private void AddData(byte[] data, CSVBuilder csv)
		{
			switch (Mode)
			{
				case EventMode.Event:
					AddEventData(data, csv);
					break;
				case EventMode.StateChange:
					AddStateChangeData(data, csv);
					break;
				case EventMode.PeriodCount:
					AddPeriodCountData(data, csv);
					break;
				case EventMode.Totalize:
					AddTotalizeData(data, csv);
					break;
			}
		}

		/// <summary>
		/// Export the Log to a CSV string
		/// </summary>
		/// <returns></returns>
		public override string BuildCSVString(byte[] data)
		{
			//Add the header
			CSVBuilder csv = new CSVBuilder();
			AddDeviceInfoHeader(csv);
			AddDataHeader(csv);
			AddData(data, csv);
			return csv.ToString();
		}

		/// <summary>
		/// Gets or sets whether the device's LED is disabled
		/// </summary>
		public bool DisableLED
		{
			get { return LEDDisableItem.Get(configData); }
			set { LEDDisableItem.Set(value, configData); }
		}

		/// <summary>
		/// Gets or sets the counting period, limited to the largest value the device stores
		/// </summary>
		public TimeSpan CountPeriod
		{
			get
			{
				return TimeSpan.FromSeconds(countPeriodItem.Get(configData));
			}
			set
			{
				// Values beyond UInt32.MaxValue seconds are clamped to it. Smaller values lose
				// their fractional seconds in the ulong cast, so 90.7 s is stored as 90 s and read
				// back as 00:01:30.
				if (value.TotalSeconds > UInt32.MaxValue)
				{
					countPeriodItem.Set(UInt32.MaxValue, configData);
					return;
				}
				countPeriodItem.Set((ulong)value.TotalSeconds, configData);
			}
		}

		/// <summary>
		/// The total count stored by the device
		/// </summary>
		public ulong CountTotal
		{
			get { return countPeriodItem.Get(configData); }
		}

		/// <summary>
		/// Gets or sets the event logging mode
		/// </summary>
		public EventMode Mode
		{
			get { return (EventMode)operationModeItem.Get(configData); }
			set { operationModeItem.Set((byte)value, configData); }
		}

		/// <summary>
		/// Gets or sets the input type
		/// </summary>
		public InputType InputType
		{
			// Get returns null for a stored value that matches no InputType key, and the
			// comparisons and header text in this class then see null.
			get { return InputType.Get(triggerVoltageItem.Get(configData)); }
			set { triggerVoltageItem.Set((byte)value.Key, configData); }
		}

		/// <summary>
		/// Gets or sets the edge that triggers an event
		/// </summary>
		public Edge TriggerEdge
		{
			get
			{
				// A set flag means Rising and a clear flag means Falling; no other value is ever
				// returned.
				if (eventEdgeItem.Get(configData))
				{
					return Edge.Rising;
				}
				return Edge.Falling;
			}
			set
			{
				eventEdgeItem.Set(value == Edge.Rising, configData);
			}
		}

		/// <summary>
		/// The fraction of the device's memory that holds samples
		/// </summary>
		public double MemoryUsage
		{
			// Both counts come from configData, and the division is done in double. So 100 stored
			// of 400 gives 0.25, and a stored maximum of zero gives Infinity or NaN rather than an
			// exception.
			get { return (double)sampleCountItem.Get(configData) / maxSamplesItem.Get(configData); }
		}

		public override SetupPage FirstSetupPage
		{
			get { return new EventSetup(this); }
		}

		public override bool HasNextSetupPage(SetupPage current)
		{
			// TimeSetup ends every path through the wizard, so it alone has no successor.
			return !(current is TimeSetup);
		}

		/// <summary>
		/// The page order is EventSetup, EventDetails, InputRange, TimeSetup. A new page object is
		/// built on every call, and an unrecognised page yields null.
		/// </summary>
		public override SetupPage NextSetupPage(SetupPage current)
		{
			if (current is EventSetup)
			{
				return new EventDetails(this);
			}
			else if (current is EventDetails)
			{
				// InputType is read at the moment of navigation, so choosing the contact input on
				// EventDetails removes InputRange from the path.
				if (InputType != InputType.None_Relay)
				{
					return new InputRange(this);
				}
				return new TimeSetup(this);
			}
			else if (current is InputRange)
			{
				return new TimeSetup(this);
			}
			return null;
		}

		public override bool HasPrevSetupPage(SetupPage current)
		{
			return !(current is EventSetup);
		}

		/// <summary>
		/// Mirrors NextSetupPage, including the InputRange skip. Going back from TimeSetup
		/// therefore returns to the page that led there, as long as InputType has not changed
		/// since.
		/// </summary>
		public override SetupPage PrevSetupPage(SetupPage current)
		{
			if (current is TimeSetup)
			{
				if (InputType != InputType.None_Relay)
				{
					return new InputRange(this);
				}
				return new EventDetails(this);
			}
			else if (current is InputRange)
			{
				return new EventDetails(this);
			}
			else if (current is EventDetails)
			{
				return new EventSetup(this);
			}
			return null;
		}

		/// <summary>
		/// Static descriptors shared by every instance; each one reads or writes its value in
		/// whichever configData array is passed to its Get or Set.
		/// </summary>
		private static readonly BitFieldItem operationModeItem = new BitFieldItem(46, 4, 5);
		private static readonly ULongItem countPeriodItem = new ULongItem(232);
		private static readonly FlagItem eventEdgeItem = new FlagItem(46, 3);
		private static readonly BitFieldItem triggerVoltageItem = new BitFieldItem(46, 0, 2);
		private static readonly FlagItem LEDDisableItem = new FlagItem(47, 0);

		/// <summary>
		/// A format that will print tenths of seconds like:  "2:28:05.8"
		/// </summary>
		protected static readonly string preciseTimeFormat = System.Text.RegularExpressions.Regex.Replace(Device.timeFormat, "(:ss|:s)", "$1.f");

		// Event devices have no fixed sample intervals
		private static readonly UInt16[] sampleIntervals = new UInt16[0];
	}
}
