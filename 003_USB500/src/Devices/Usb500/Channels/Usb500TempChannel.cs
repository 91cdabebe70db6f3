/*
 * The common base for single-channel temperature loggers. It owns the shared configuration buffer
 * and the alarm enable and latch bits, which sit at bits 0 to 3 of byte 32 for every model. Each
 * model decides how levels and units are encoded and how logged bytes become readings.
 */
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    public abstract class Usb500TempChannel : ITempChannel
    {
        /// <summary>
        /// The buffer is shared by reference with the caller, and all setters write into it
        /// directly.
        /// </summary>
        protected byte[] configData;

        protected static readonly FlagItem highAlarmEnabledItem = new FlagItem(32, 0);
        protected static readonly FlagItem lowAlarmEnabledItem = new FlagItem(32, 1);
        protected static readonly FlagItem highAlarmLatchItem = new FlagItem(32, 2);
        protected static readonly FlagItem lowAlarmLatchItem = new FlagItem(32, 3);

        public Usb500TempChannel(byte[] configData)
        {
            this.configData = configData;
        }

        public bool HighAlarmEnabled
        {
            get
            {
                return highAlarmEnabledItem.Get(configData);
            }
            set
            {
                highAlarmEnabledItem.Set(value, configData);
            }
        }

        public bool HighAlarmLatch
        {
            get
            {
                return highAlarmLatchItem.Get(configData);
            }
            set
            {
                highAlarmLatchItem.Set(value, configData);
            }
        }

        public bool LowAlarmEnabled
        {
            get
            {
                return lowAlarmEnabledItem.Get(configData);
            }
            set
            {
                lowAlarmEnabledItem.Set(value, configData);
            }
        }

        public bool LowAlarmLatch
        {
            get
            {
                return lowAlarmLatchItem.Get(configData);
            }
            set
            {
                lowAlarmLatchItem.Set(value, configData);
            }
        }

        public abstract TempUnits TempUnits { get; set; }

        public abstract double HighAlarmLevel { get; set; }

        public abstract double LowAlarmLevel { get; set; }

        public abstract double MaxAlarm { get; } 

        public abstract double MinAlarm { get; }

        /// <summary>
        /// Step, Units and ValueFormat follow TempUnits, so a subclass only needs to report its
        /// unit: Celsius steps by 0.5 with one decimal, and Fahrenheit steps by 1 with none.
        /// </summary>
        public double Step
        {
            get { return TempUnits == TempUnits.Celsius ? 0.5 : 1; }
        }

        public string Units
        {
            get { return TempUnits.ToString(); }
        }

        public string ValueFormat
        {
            get { return TempUnits == TempUnits.Celsius ? "N1" : "N0"; }
        }
        
        /// <summary>
        /// Converts numSamples logged samples starting at byteOffset; how many bytes each sample
        /// uses depends on the model.
        /// </summary>
        public abstract double[] ConvertData(byte[] data, ushort byteOffset, ushort numSamples);
    }
}
