/*
 * Handles the temperature channel of a logger whose alarm levels and samples are stored as 16-bit
 * raw counts, mapped to degrees by the line value = count * m + c. The slope and offset are read
 * from the config block. The constructor reads m and c before it converts the stored alarm counts,
 * because Scale depends on both. The alarm setters keep an exact cached double and also write a
 * rounded raw count into the shared configData buffer. Changing units converts both alarm levels
 * before the unit flag is flipped. ConvertData applies the same scale to downloaded sample bytes.
 */
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    internal class TempChannelUsb501Pro : Usb500TempChannel
    {
        /// <summary>
        /// Raw alarm counts sit at positions 34 and 56 of configData, the float slope and offset at
        /// 36 and 40, and the unit flag at position 46 bit 0.
        /// </summary>
        protected static readonly UShortItem highAlarmLevelItem = new UShortItem(34);
        protected static readonly UShortItem lowAlarmLevelItem = new UShortItem(56);
        protected static readonly FloatItem scaleMValueItem = new FloatItem(36);
        protected static readonly FloatItem scaleCValueItem = new FloatItem(40);
        protected static readonly FlagItem tempScaleFlag = new FlagItem(46, 0);

        /// <summary>
        /// These cached levels return exactly what was last set; the count written to the config
        /// block is rounded by Unscale, so a reload from the device can give a slightly different
        /// value.
        /// </summary>
        private double highAlarmValue;
        private double lowAlarmValue;

        private readonly float m;
        private readonly float c;

        public TempChannelUsb501Pro(byte[] configData)
            : base(configData)
        {
            // These two reads must come first, because Scale below uses m and c and both would
            // still be zero at this point.
            m = scaleMValueItem.Get(configData);
            c = scaleCValueItem.Get(configData);

            highAlarmValue = Scale(highAlarmLevelItem.Get(configData));
            lowAlarmValue = Scale(lowAlarmLevelItem.Get(configData));
        }

        public override double HighAlarmLevel
        {
            get { return highAlarmValue; }
            set
            {
                highAlarmValue = value;
                // The channel keeps both the cached double and the stored count, so the getter
                // never reads the config block back.
                highAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public override double LowAlarmLevel
        {
            get { return lowAlarmValue; }
            set
            {
                lowAlarmValue = value;
                lowAlarmLevelItem.Set(Unscale(value), configData);
            }
        }


        public override TempUnits TempUnits
        {
            get
            {
                return tempScaleFlag.Get(configData) ? 
                    TempUnits.Fahrenheit :
                    TempUnits.Celsius;
            }
            set
            {
                // The current units come from the flag in the buffer, not from a cached field, so
                // a unit change made elsewhere on the same buffer is seen here.
                var currTempUnits = tempScaleFlag.Get(configData) ?
                    TempUnits.Fahrenheit :
                    TempUnits.Celsius;
                if (currTempUnits == value)
                    return;

                // Each level is converted from the old units to the new ones and stored again
                // through its setter, which also rewrites its raw count; for example, a 30 °C high
                // alarm becomes 86 when switching to Fahrenheit.
                HighAlarmLevel = currTempUnits.convertTo(value, HighAlarmLevel);
                LowAlarmLevel = currTempUnits.convertTo(value, LowAlarmLevel);

                // The flag is written last. Setting it to its current value is skipped by the
                // early return above, so the levels are never converted twice.
                tempScaleFlag.Set(value == TempUnits.Fahrenheit, configData);
            }
        }

        private double Scale(ushort value)
        {
            // Example with m = 0.5 and c = -40: a raw count of 100 gives 100 * 0.5 - 40 = 10.0.
            double scaled = (double)value * m + c;

            return scaled;
        }

        private ushort Unscale(double value)
        {
            // This is the inverse of Scale: with m = 0.5 and c = -40, a value of 10 gives (10 +
            // 40) / 0.5 = 100.
            double unscaled = (value - c) / m;

            // The result is clamped to 0..65535 before the cast, so out-of-range levels saturate
            // instead of wrapping; the cast then drops any fractional part.
            return (ushort)unscaled.Clamp(ushort.MinValue, ushort.MaxValue);
        }


        public override double MinAlarm
        {
            // The limits are fixed at -40 and 125 Celsius and pass through fromCelsius, so they
            // are reported in the channel's current units.
            get { return TempUnits.fromCelsius(-40); }
        }

        public override double MaxAlarm
        {
            get { return TempUnits.fromCelsius(125); }
        }

        public override double[] ConvertData(byte[] data, ushort byteOffset, ushort numSamples)
        {
            // Each sample is two bytes, high byte first, starting at byteOffset, so data must hold
            // byteOffset + 2 * numSamples bytes.
            var values = new double[numSamples];

            int index = byteOffset;
            for (int i = 0; i < numSamples; ++i)
            {
                // Example: the bytes 0x01 and 0x2C give 0x0100 + 0x2C = 300, which is then scaled.
                ushort val = (ushort)(data[index++] << 8);
                val += data[index++];
                values[i] = Scale(val);
            }

            return values;
        }        
    }
}
