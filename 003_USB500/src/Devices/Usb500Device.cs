/*
 * Holds the behaviour shared by USB-500 series loggers. The constructor decodes the start mode and
 * picks the closest allowed sample period from the config block. Start-mode setters change only
 * in-memory state, and UploadConfig turns that state into config fields and writes the whole
 * block. StopLogging works on a fresh copy read from the logger and then polls until the logging
 * bit clears. StartTime and LoggingStatus are derived from the offset, sample count and rollover
 * fields, and SaveData combines a stop, a data download and BuildCSVString.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using USB500.Utils;

namespace USB500.Devices
{
    /// <summary>
    /// Abstract base class for all devices in the USB-500 series.
    /// </summary>
    public abstract class Usb500Device : Device
    {
        /// <summary>
        /// The start time is at 18, the start offset in seconds at 24, and the sample count at 30;
        /// push-to-start and rollover are bits 7 and 4 of byte 47, the rollover count is at 58, and
        /// the memory size in samples is at 60.
        /// </summary>
        protected static readonly DateTimeItem startTimeItem = new DateTimeItem(18, false, true);
        protected static readonly ULongItem startTimeOffsetItem = new ULongItem(24);
        protected static readonly UShortItem sampleCountItem = new UShortItem(30);
        protected static readonly FlagItem pushToStartFlag = new FlagItem(47, 7);
        protected static readonly FlagItem rolloverFlag = new FlagItem(47, 4);
        protected static readonly UCharItem rolloverCountItem = new UCharItem(58);
        protected static readonly UShortItem maxSamplesItem = new UShortItem(60);

        /// <summary>
        /// These capabilities are fixed per model by the subclass constructor and never change
        /// afterwards.
        /// </summary>
        private readonly bool supportsPushToStart;
        private readonly bool supportsRollover;

        /// <summary>
        /// The start mode is held only in memory and reaches the config block only inside
        /// UploadConfig.
        /// </summary>
        private StartMode mStartMode;
        /// <summary>
        /// Set by SetStartModeTimeDelay, or from the stored start time when TimeDelay was decoded
        /// in the constructor, so an upload keeps the delayed start.
        /// </summary>
        private DateTime delayedStartTime;

        private SamplePeriod[] samplePeriods;
        private SamplePeriod currSamplePeriod;

        /// <summary>
        /// Builds a string representation of the data from
        /// this device similar to what will be downloaded from
        /// the device later. This method will not download anything from
        /// the device. It uses the data you provide it.
        /// </summary>
        /// <param name="data">The data to build the string with.</param>
        /// <returns>A string representation of the data from
        /// this device similar to what will be downloaded from
        /// the device later.</returns>
        public abstract string BuildCSVString(byte[] data);

        public Usb500Device(IntPtr handle, byte[] configData, uint maxSamples, ushort[] sampleIntervals, 
            bool supportsPushToStart, bool supportsRollover) : base(handle, configData)
        {
            this.supportsPushToStart = supportsPushToStart;
            this.supportsRollover = supportsRollover;

            // The push flag counts only on models that support it. Button press wins over a
            // non-zero offset, which wins over immediate start.
            bool pushToStart = supportsPushToStart && pushToStartFlag.Get(configData);
            ulong startTimeOffset = startTimeOffsetItem.Get(configData);

            if (pushToStart)
            {
                mStartMode = StartMode.OnButtonPress;
            }
            else if (startTimeOffset > 0)
            {
                mStartMode = StartMode.TimeDelay;
                delayedStartTime = startTimeItem.Get(configData);
            }
            else
            {
                mStartMode = StartMode.Immediate;
            }

            //load sample rates
            samplePeriods = new SamplePeriod[sampleIntervals.Length];
            for (int i = 0; i < sampleIntervals.Length; ++i)
            {
                // Every allowed interval is paired with the same memory size, maxSamples.
                samplePeriods[i] = new SamplePeriod(sampleIntervals[i], maxSamples);
            }

            //Set Current Sample Interval to closest option
            if (samplePeriods.Length > 0)
            {
                // The nearest allowed interval is chosen. With options {1, 10, 60} and a stored 45
                // the distances are 44, 35 and 15, so 60 is picked. Ties keep the earlier entry
                // because the comparison is strict. With no options, currSamplePeriod stays null.
                int currInterval = sampleRateItem.Get(configData);

                SamplePeriod period = samplePeriods[0];
                int currDistance = Int32.MaxValue;
                foreach (var p in samplePeriods)
                {
                    int distance = Math.Abs(currInterval - p.Interval);
                    if (distance < currDistance)
                    {
                        period = p;
                        currDistance = Math.Abs(currInterval - period.Interval);
                    }
                }

                currSamplePeriod = period;
            }
        }

        public override SamplePeriod[] SamplePeriods
        {
            get { return samplePeriods; }
        }

        public override SamplePeriod SamplePeriod
        {
            get
            {
                return currSamplePeriod;
            }
            set
            {
                // The stored interval follows the value given, whether or not it is one of
                // SamplePeriods; a null value throws when Interval is read.
                currSamplePeriod = value;
                sampleRateItem.Set(value.Interval, configData);
            }
        }

        /// <summary>
        /// Saves the data on this device to a CSV file.
        /// </summary>
        /// <param name="fileName">The full path of the file to save the data to.</param>
        public void SaveData(string fileName)
        {
            // The logger is always stopped before download. BuildCSVString still reads the sample
            // count, start time and sample period from the in-memory config, not from the copy
            // that StopLogging read.
            StopLogging();

            byte[] data = DeviceManager.GetData(handle);

            //build csv string
            String str = BuildCSVString(data);
            
            //write file
            File.WriteAllText(fileName, str, System.Text.Encoding.Default);
        }

        /// <summary>
        /// Returns true if the device has a rollover mode and can use it.
        /// 
        /// You must call <see cref="USB500.Devices.Device.UploadConfig">UploadConfig</see> after setting <see cref="RolloverEnabled">RolloverEnabled</see>
        /// to have the device save your settings.
        /// </summary>
        public bool SupportsRollover
        {
            get
            {
                return supportsRollover;
            }
        }

        /// <summary>
        /// Returns true if the device supports push to start.
        /// </summary>
        public bool SupportsPushToStart
        {
            get
            {
                return supportsPushToStart;
            }
        }

        /// <summary>
        /// Gets the number of samples currently on this device.
        /// 
        /// If this device is using rollover mode and has rolled over, the value this method
        /// returns will be equal to the total memory.
        /// </summary>
        public ushort SampleCount
        {
            get
            {
                // Once the logger has rolled over, every memory slot holds a sample, so the memory
                // size is reported instead of the stored count.
                if (RolloverEnabled && rolloverCountItem.Get(configData) > 0)
                {
                    return maxSamplesItem.Get(configData);
                }
                else
                {
                    return sampleCountItem.Get(configData);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the device will be using rollover mode.
        /// 
        /// In order to reset a rolled over device with a dead clock battery 
        /// (device cannot be stopped), you can set this property to false 
        /// and then call <see cref="USB500.Devices.Device.UploadConfig">UploadConfig</see>. You can then set this property to
        /// true if you wish then call <see cref="USB500.Devices.Device.UploadConfig">UploadConfig</see> again.
        /// 
        /// This property will always return false and will do nothing when set if this device
        /// does not support rollover (See <see cref="SupportsRollover">SupportsRollover</see>).
        /// </summary>
        public bool RolloverEnabled
        {
            get
            {
                if (!supportsRollover)
                {
                    return false;
                }

                return rolloverFlag.Get(configData);
            }
            set
            {
                if (supportsRollover)
                {
                    rolloverFlag.Set(value, configData);
                }
            }
        }

        #region IDevice Members
        
        /// <summary>
        /// Gets the current mode the device will use with starting the device.
        /// 
        /// If SupportsPushToStart returns false, this device is not able to use StartMode.OnButtonPress.
        /// </summary>
        public override StartMode StartMode
        {
            get { return mStartMode; }
        }

        public override DateTime StartTime
        {
            get
            {
                DateTime startTime = startTimeItem.Get(configData);

                DateTime endTime;
                if (StartMode == StartMode.OnButtonPress)
                {
                    // In button mode the stored offset in seconds is added to the stored start
                    // time.
                    endTime = startTime.AddSeconds(startTimeOffsetItem.Get(configData));
                }
                else
                {
                    endTime = startTime;
                }

                // The rollover count is a double so that the arithmetic below is done in floating
                // point.
                double rolloverCount = rolloverCountItem.Get(configData);
                if (RolloverEnabled && rolloverCount > 0)
                {
                    double sampleRate = sampleRateItem.Get(configData);
                    double maxSamples = maxSamplesItem.Get(configData);
                    double sampleCount = sampleCountItem.Get(configData);

                    // Example: an interval of 10, memory of 100, count of 5 and rollover count of
                    // 2 give 10 * 5 + 1 * (10 * 99) = 1040 seconds.
                    double seconds = sampleRate * sampleCount + (rolloverCount - 1) * (sampleRate * (maxSamples - 1));

                    endTime = endTime.AddSeconds(seconds);
                }

                return endTime;
            }
        }
        
        public override void StopLogging()
        {
            // A fresh config is read rather than using configData, so unsent local edits are not
            // written by a stop.
            byte[] config = DeviceManager.GetConfig(handle);

            loggingStateFlag.Set(false, config);

            // The start offset is kept only when the model supports push-to-start and the flag is
            // set; otherwise it is cleared to zero.
            if(!supportsPushToStart || !pushToStartFlag.Get(config))
                startTimeOffsetItem.Set(0, config);

            DeviceManager.WriteConfig(handle, config);
            //wait for device to stop
            if (Type == DeviceType.Usb501Pro)
            {
                // The 501-PRO gets an extra 100 ms before polling begins.
                Thread.Sleep(100);   
            }

            // The bit is polled at most 49 times, 100 ms apart, which is about 4.9 s, before the
            // stop is treated as failed.
            int count = 50;
            bool stillLogging = true;

            do
            {
                byte[] latestConfig = DeviceManager.GetConfig(handle);
                stillLogging = loggingStateFlag.Get(latestConfig);
                if (stillLogging)
                {
                    Thread.Sleep(100);
                    --count;
                }
            } while (stillLogging && count > 1);

            if (stillLogging)
            {
                // If the logging bit never clears, the stop is reported as a BADBOARD driver
                // error.
                throw new DeviceDriverException(DeviceDriverException.ErrCodes.BADBOARD);
            }
        }

        public override void UploadConfig()
        {
            //stop logging
            if (LoggingStatus != LoggingStatus.Idle)
            {
                StopLogging();
            }
            
            switch (StartMode)
            {
                case StartMode.OnButtonPress:
                    // Every branch sets the logging bit, so an upload always arms the logger.
                    // Button and immediate starts stamp the current time as the start time.
                    pushToStartFlag.Set(true, configData);
                    startTimeOffsetItem.Set(0, configData);
                    loggingStateFlag.Set(true, configData);
                    startTimeItem.Set(DateTime.Now, configData);
                    break;
                case StartMode.TimeDelay:
                    // Example: a start five minutes from now gives 300 seconds. A time in the past
                    // clamps to 0, which LoggingStatus then reports as Logging, and the cast to
                    // ulong drops fractional seconds.
                    double offset = delayedStartTime.Subtract(DateTime.Now).TotalSeconds;
                    if (offset < 0)
                        offset = 0;

                    pushToStartFlag.Set(false, configData);
                    startTimeOffsetItem.Set((ulong)offset, configData);
                    loggingStateFlag.Set(true, configData);
                    startTimeItem.Set(delayedStartTime, configData);
                    break;
                case StartMode.Immediate:
                default:
                    pushToStartFlag.Set(false, configData);
                    startTimeOffsetItem.Set(0, configData);
                    loggingStateFlag.Set(true, configData);
                    startTimeItem.Set(DateTime.Now, configData);
                    break;
            }

            // The whole local block is written, so name, alarm, unit and sample-rate edits go to
            // the logger along with the start fields.
            DeviceManager.WriteConfig(handle, configData);
        }

        public override void SetStartModeImmediate()
        {
            mStartMode = StartMode.Immediate;
        }
        
        public override void SetStartModeOnButtonPress()
        {
            mStartMode = StartMode.OnButtonPress;
        }

        public override void SetStartModeTimeDelay(DateTime startTime)
        {
            mStartMode = StartMode.TimeDelay;
            // Unlike the other two setters, this one also writes the start time and clears the
            // rollover count in the buffer right away.
            startTimeItem.Set(startTime, configData);
            rolloverCountItem.Set(0, configData);

            delayedStartTime = startTime;
        }

        #endregion

        public override LoggingStatus LoggingStatus
        {
            get
            {
                ulong startTimeOffset = startTimeOffsetItem.Get(configData);
                ushort sampleCount = sampleCountItem.Get(configData);

                // A cleared logging bit means Idle, whatever the other fields hold.
                if (!Device.loggingStateFlag.Get(configData))
                    return LoggingStatus.Idle;

                if (StartMode == StartMode.OnButtonPress)
                {
                    // In button mode, zero offset and zero samples mean the button has not been
                    // pressed yet; any samples or offset mean logging has begun.
                    if(startTimeOffset == 0 && sampleCount == 0)
                        return LoggingStatus.AwaitingButtonPress;

                    return LoggingStatus.Logging;
                }
                else
                {
                    // Outside button mode, a zero offset means logging and a non-zero offset means
                    // a delayed start; the offset is not counted down here.
                    if (startTimeOffset == 0)
                        return LoggingStatus.Logging;

                    return LoggingStatus.Delayed;
                }
            }
        }
    }
}
