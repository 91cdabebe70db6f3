/*
 * Handles the humidity channel of a USB-500 logger, where each alarm level is one byte counting
 * 0.5 %rh steps with no offset. The enable and latch bits are read from and written to configData
 * on every access. The two levels are cached as doubles and written back as rounded bytes. The
 * temperature unit is read from the shared flag once, when the channel is built, and is then kept
 * only in this object.
 */
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    internal class Usb500HumidChannel : IHumidChannel
    {
        /// <summary>
        /// Read only in the constructor, to seed tempUnits.
        /// </summary>
        protected static readonly FlagItem tempScaleFlag = new FlagItem(46, 0);
        /// <summary>
        /// The four alarm enable and latch bits share position 32 (bits 4 to 7) with the flags that
        /// other classes read from the same buffer.
        /// </summary>
        protected static readonly FlagItem highHumidAlarmEnabledItem = new FlagItem(32, 4);
        protected static readonly FlagItem lowHumidAlarmEnabledItem = new FlagItem(32, 5);
        protected static readonly FlagItem highHumidAlarmLatchItem = new FlagItem(32, 6);
        protected static readonly FlagItem lowHumidAlarmLatchItem = new FlagItem(32, 7);
        protected static readonly UCharItem highHumidAlarmLevelItem = new UCharItem(56);
        protected static readonly UCharItem lowHumidAlarmLevelItem = new UCharItem(57);

        /// <summary>
        /// At 0.5 per count with no offset, one byte can hold 0 to 127.5 %rh.
        /// </summary>
        private const double m = 0.5;
        private const double c = 0;

        /// <summary>
        /// This is the array passed in by the owning device, so every Set below edits the buffer
        /// that the device later uploads.
        /// </summary>
        private byte[] configData;
        private double highAlarmValue;
        private double lowAlarmValue;

        private TempUnits tempUnits;

        public Usb500HumidChannel(byte[] configData)
        {
            this.configData = configData;

            // Stored bytes are turned into %rh once here; after this the getters return the cached
            // doubles.
            highAlarmValue = Scale(highHumidAlarmLevelItem.Get(configData));
            lowAlarmValue = Scale(lowHumidAlarmLevelItem.Get(configData));
            tempUnits = USB500.Utils.TempUnits.Get(tempScaleFlag.Get(configData));
        }

        public double Scale(byte value)
        {
            // Example: a stored byte of 150 gives 150 * 0.5 = 75.0 %rh.
            return value * m + c;
        }

        private byte Unscale(double value)
        {
            // Clamp applies to the double before the byte cast. A value of 62.3 gives 124.6, which
            // is cut to 124 and reads back as 62.0; any value above 127.5 saturates at 255.
            return (byte)((value - c) / m).Clamp(byte.MinValue, byte.MaxValue);
        }

        #region IChannel Members

        /// <summary>
        /// Step equals the slope, the smallest change one raw count can represent.
        /// </summary>
        public double Step
        {
            get { return m; }
        }

        public bool HighAlarmEnabled
        {
            get
            {
                return highHumidAlarmEnabledItem.Get(configData);
            }
            set
            {
                highHumidAlarmEnabledItem.Set(value, configData);
            }
        }

        public bool HighAlarmLatch
        {
            get
            {
                return highHumidAlarmLatchItem.Get(configData);
            }
            set
            {
                highHumidAlarmLatchItem.Set(value, configData);
            }
        }

        public double HighAlarmLevel
        {
            get
            {
                return highAlarmValue;
            }
            set
            {
                // The exact value is cached, while only the rounded byte reaches the config block.
                highAlarmValue = value;
                highHumidAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public bool LowAlarmEnabled
        {
            get
            {
                return lowHumidAlarmEnabledItem.Get(configData);
            }
            set
            {
                lowHumidAlarmEnabledItem.Set(value, configData);
            }
        }

        public bool LowAlarmLatch
        {
            get
            {
                return lowHumidAlarmLatchItem.Get(configData);
            }
            set
            {
                lowHumidAlarmLatchItem.Set(value, configData);
            }
        }

        public double LowAlarmLevel
        {
            get
            {
                return lowAlarmValue;
            }
            set
            {
                lowAlarmValue = value;
                lowHumidAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public double MaxAlarm
        {
            // The selectable range is 0 to 100 %rh, narrower than the 0 to 127.5 the stored byte
            // could hold.
            get { return 100d; }
        }


        public double MinAlarm
        {
            get { return 0; }
        }

        public TempUnits TempUnits
        {
            get
            {
                return tempUnits;
            }
            // Only this field changes; the setter writes nothing to tempScaleFlag and leaves the
            // alarm levels alone.
            set
            {
                tempUnits = value;
            }
        }

        public string Units
        {
            get { return "%rh"; }
        }

        public string ValueFormat
        {
            // "N1" formats to one decimal place with group separators in the current culture.
            get { return "N1"; }
        }

        #endregion
    }
}
