/*
 * Shared base for the USB-600 loggers, working on a config byte image that typed items read and
 * write at fixed offsets. The constructor builds the selectable sample periods and picks the one
 * nearest the stored rate. Setters change only the in-memory image until UploadConfig or
 * StopLogging writes to the device. Reading Sessions fetches the session records and, if any
 * exist, the whole sample memory. BuildCSVString then hands that memory to the subclass's
 * BuildCSV, which decodes it through ConvertData and the subclass's Channels.
 */
using System;

using USB500.Utils;
using USB500.Setup.Pages;
using USB500.Devices.Usb600.Channels;

namespace USB500.Devices.Usb600
{
	public abstract class Usb600Device : Device
	{
		/// <summary>
		/// Raw start-mode values stored in the config; immediate and time-delay share 0 and are
		/// told apart only by the primed flag.
		/// </summary>
		private enum StartModeKey
		{
			OnButtonPress = 1,
			Threshold = 2,
			ImmediateOrTimeDelay = 0
		}

		protected static readonly DateTimeItem startTimeItem = new DateTimeItem(18, true, false);
		protected static readonly BitFieldItem startModeItem = new BitFieldItem(32, 1, 2);
		protected static readonly DateTimeItem currentTimeItem = new DateTimeItem(260, true, false);
		protected static readonly DayOfWeekItem currentDayOfWeek = new DayOfWeekItem(266);
		protected static readonly BitFieldItem lcdAndBacklightItem = new BitFieldItem(47, 5, 6);
		protected static readonly FlagItem enableFullMenuAccessFlag = new FlagItem(32, 15);
		protected static readonly FlagItem primedFlag = new FlagItem(32, 0);
		protected static readonly UCharItem numberOfSessionsItem = new UCharItem(58);
		protected static readonly StringItem sampleRateTextItem = new StringItem(64, 6, true);
		protected static readonly ULongItem maxSamplesItem = new ULongItem(216);
		protected static readonly ULongItem currentSampleCountItem = new ULongItem(232);

		private SamplePeriod[] samplePeriods;
		private SamplePeriod currSamplePeriod;

		/// <summary>
		/// Sample memory cached by the last read of Sessions; BuildCSVString exports from it, so
		/// Sessions must be read first.
		/// </summary>
		private byte[] data;

		public abstract Usb600Channel[] Channels { get; }

		protected abstract string BuildCSV(SessionInfo session, byte[] data);

		public Usb600Device(IntPtr handle, byte[] configData, ushort[] sampleIntervals)
			: base(handle, configData)
		{
			samplePeriods = new SamplePeriod[sampleIntervals.Length];
			for (int i = 0; i < sampleIntervals.Length; i++)
			{
				// Every period gets the same device sample capacity read from the config image.
				samplePeriods[i] = new SamplePeriod(sampleIntervals[i], maxSamplesItem.Get(configData));
			}

			if (samplePeriods.Length > 0)
			{
				// The stored rate is eight times the interval, as the SamplePeriod setter writes
				// it; a stored 480 gives 60.
				int sampleInterval = sampleRateItem.Get(configData) / 8;
				this.currSamplePeriod = samplePeriods[0];
				int currDiff = int.MaxValue;
				foreach (SamplePeriod sp in samplePeriods)
				{
					int diff = Math.Abs(sampleInterval - sp.Interval);
					// Strict less-than keeps the earlier period on a tie: a stored 200 gives 25,
					// equally far from 20 and 30, so 20 is chosen.
					if (diff < currDiff)
					{
						this.currSamplePeriod = sp;
						currDiff = Math.Abs(sampleInterval - currSamplePeriod.Interval);
					}
				}
			}
		}

		public override SamplePeriod[] SamplePeriods
		{
			get { return samplePeriods; }
		}

		public override SamplePeriod SamplePeriod
		{
			get { return currSamplePeriod; }
			set
			{
				currSamplePeriod = value;
				// Writes both the scaled rate and the period's LCD text so the image stays
				// consistent; nothing reaches the device until UploadConfig.
				sampleRateItem.Set((ushort)(value.Interval * 8), configData);
				sampleRateTextItem.Set(value.LCDValue, configData);
			}
		}

		public SessionInfo[] Sessions
		{
			get
			{
				// Reading this has a side effect: it replaces the cached sample memory used by
				// BuildCSVString. With zero sessions the device's sample memory is not read and an
				// empty array is cached instead.
				int count = numberOfSessionsItem.Get(configData);
				byte[] data = DeviceManager.GetSessionData(handle);
				SessionInfo[] sessions = SessionInfo.GetSessions(this.Name, count, data);
				if (sessions.Length > 0)
				{
					this.data = DeviceManager.GetData(handle);
				}
				else
				{
					this.data = new byte[0];
				}
				return sessions;
			}
		}

		/// <summary>
		/// Returns values indexed [channel, sample] and reads every channel in Channels for every
		/// sample; with two channels each sample takes 4 data bytes plus 4 filler bytes.
		/// </summary>
		protected double[,] ConvertData(byte[] data, int byteOffset, int numSamples)
		{
			Usb600Channel[] channels = this.Channels;
			double[,] samples = new double[channels.Length, numSamples];

			int dataPos = byteOffset;
			for (int i = 0; i < numSamples; i++)
			{
				for (int chan = 0; chan < channels.Length; chan++)
				{
					// Each channel value is two bytes, high byte first: bytes 0x01 then 0x2C give
					// 300 ADC counts before the channel scales them.
					ushort adcCount = (ushort)(data[dataPos++] << 8);
					adcCount += data[dataPos++];
					samples[chan, i] = channels[chan].Scale(adcCount);
				}

				// In memory each sample is padded to 8 bytes to align the ADC counts
				// for easier access by the Raptor. We're done with the active data,
				// so skip the filler.
				dataPos += 2 * (4 - channels.Length);
			}

			return samples;
		}

		public string BuildCSVString(SessionInfo session)
		{
			return BuildCSV(session, data);
		}

		#region IDevice

		public override DateTime StartTime
		{
			get { return startTimeItem.Get(configData); }
		}

		public override void StopLogging()
		{
			// Reads a fresh config from the device instead of editing the cached image, so pending
			// edits in configData are not written here.
			byte[] data = DeviceManager.GetConfig(handle);
			loggingStateFlag.Set(false, data);
			primedFlag.Set(false, data);
			DeviceManager.WriteConfig(handle, data);
		}

		public override void UploadConfig()
		{
			// The device is stopped and unprimed before the new image is written.
			StopLogging();

			DateTime now = DateTime.Now;
			currentTimeItem.Set(now, configData);
			currentDayOfWeek.Set(now.DayOfWeek, configData);
			loggingStateFlag.Set(true, configData);
			// For a time-delay start the time stored by SetStartModeTimeDelay is kept; every other
			// mode records the upload moment as the start time.
			if (StartMode != Devices.StartMode.TimeDelay)
			{
				startTimeItem.Set(now, configData);
			}
			DeviceManager.WriteConfig(handle, configData);
		}

		/// <summary>
		/// Immediate is the only mode that clears the primed flag; StartMode and LoggingStatus rely
		/// on that to tell it apart from a time-delay start.
		/// </summary>
		public override void SetStartModeImmediate()
		{
			startModeItem.Set((int)StartModeKey.ImmediateOrTimeDelay, configData);
			primedFlag.Set(false, configData);
		}

		public override void SetStartModeOnButtonPress()
		{
			startModeItem.Set((int)StartModeKey.OnButtonPress, configData);
			primedFlag.Set(true, configData);
		}

		public override void SetStartModeTimeDelay(DateTime startTime)
		{
			startModeItem.Set((int)StartModeKey.ImmediateOrTimeDelay, configData);
			startTimeItem.Set(startTime, configData);
			primedFlag.Set(true, configData);
		}

		public void SetStartModeThreshold()
		{
			startModeItem.Set((int)StartModeKey.Threshold, configData);
			primedFlag.Set(true, configData);
		}

		public override StartMode StartMode
		{
			get
			{
				switch ((StartModeKey)startModeItem.Get(configData))
				{
					case StartModeKey.OnButtonPress:
						return Devices.StartMode.OnButtonPress;
					case StartModeKey.Threshold:
						return Devices.StartMode.Threshold;
					case StartModeKey.ImmediateOrTimeDelay:
					default:
						// Key 0 and any unknown key land here; a primed device means a time-delay
						// start.
						return primedFlag.Get(configData) ? Devices.StartMode.TimeDelay : Devices.StartMode.Immediate;
				}
			}
		}

		public override LoggingStatus LoggingStatus
		{
			get
			{
				// Logging flag off means idle; on but not primed means recording; primed means
				// waiting for the start condition the key names.
				if (!loggingStateFlag.Get(configData))
				{
					return Devices.LoggingStatus.Idle;
				}
				else
				{
					if (!primedFlag.Get(configData))
					{
						return Devices.LoggingStatus.Logging;
					}
					else
					{
						switch ((StartModeKey)startModeItem.Get(configData))
						{
							case StartModeKey.OnButtonPress:
								return Devices.LoggingStatus.AwaitingButtonPress;
							case StartModeKey.Threshold:
								return Devices.LoggingStatus.AwaitingThreshold;
							case StartModeKey.ImmediateOrTimeDelay:
								return Devices.LoggingStatus.Delayed;
							default:
								return Devices.LoggingStatus.Idle;
						}
					}
				}
			}
		}

		public bool EnableFullMenuAccess
		{
			get { return enableFullMenuAccessFlag.Get(configData); }
			set { enableFullMenuAccessFlag.Set(value, configData); }
		}

		public LCDMode LCDMode
		{
			get
			{
				// Only 1 reads as always on; any other stored value reads as briefly on, and the
				// setter writes only 0 or 1.
				switch (lcdAndBacklightItem.Get(configData))
				{
					case 1:
						return Devices.LCDMode.AlwaysOn;
					default:
						return Devices.LCDMode.BrieflyOn;
				}
			}

			set
			{
				switch (value)
				{
					case Devices.LCDMode.AlwaysOn:
						lcdAndBacklightItem.Set(1, configData);
						break;

					case Devices.LCDMode.BrieflyOn:
					default:
						lcdAndBacklightItem.Set(0, configData);
						break;
				}
			}
		}

		public UInt64 CurrentSessionSamples
		{
			get { return currentSampleCountItem.Get(configData); }
		}

		#endregion
	}
}
