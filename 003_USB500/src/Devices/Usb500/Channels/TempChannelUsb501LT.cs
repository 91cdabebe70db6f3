/*
 * Handles the model whose raw 16-bit count passes first through a stored linear scale and then
 * through a fixed linear relation to Celsius. Alarm levels exist only as raw counts, so each read
 * converts them and switching units needs no rewrite of stored levels.
 */
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    public class TempChannelUsb501LT : Usb500TempChannel
    {
        protected static readonly FlagItem tempScaleFlag = new FlagItem(46, 0);
        protected static readonly UShortItem highAlarmLevelItem = new UShortItem(34);
        protected static readonly UShortItem lowAlarmLevelItem = new UShortItem(56);
        protected static readonly FloatItem scaleMValueItem = new FloatItem(36);
        protected static readonly FloatItem scaleCValueItem = new FloatItem(40);

        /// <summary>
        /// The scale constants are read once in the constructor, so later changes to those buffer
        /// bytes are not seen.
        /// </summary>
        private readonly float m;
        private readonly float c;

        public TempChannelUsb501LT(byte[] configData)
            : base(configData)
        {
            m = scaleMValueItem.Get(configData);
            c = scaleCValueItem.Get(configData);
        }

        private double Scale(ushort value)
        {
            double scaled = (double)m * value + c;
            // In this second fixed line a scaled value of 1.8639 is 0 °C and each degree lowers it
            // by 0.01177, so 1.7462 gives about 10 °C.
            double celsius = (scaled - 1.8639) / -0.01177;
            return TempUnits.fromCelsius(celsius);
        }

        private ushort Unscale(double value)
        {
            double celsius = TempUnits.toCelsius(value);
            double scaled = celsius * -0.01177 + 1.8639;
            // The result is clamped to 0..65535 and truncated by the cast.
            double rawValue = (scaled - c) / m;
            return (ushort)Util.Clamp(rawValue, 0, 65535);
        }

        public override TempUnits TempUnits
        {
            get
            {
                bool celsius = tempScaleFlag.Get(configData) == false;
                return celsius ? TempUnits.Celsius : TempUnits.Fahrenheit;
            }
            set
            {
                // Only the flag changes; because the levels are stored raw, their reported values
                // follow the new unit on the next read.
                tempScaleFlag.Set(value == TempUnits.Fahrenheit, configData);
            }
        }

        public override double HighAlarmLevel
        {
            get
            {
                return Scale(highAlarmLevelItem.Get(configData));
            }
            set
            {
                highAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public override double LowAlarmLevel
        {
            get
            {
                return Scale(lowAlarmLevelItem.Get(configData));
            }
            set
            {
                lowAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public override double MaxAlarm
        {
            get { return TempUnits.fromCelsius(49.5); }
        }

        public override double MinAlarm
        {
            get { return TempUnits.fromCelsius(-10); }
        }

        public override double[] ConvertData(byte[] data, ushort byteOffset, ushort numSamples)
        {
            double[] convertedData = new double[numSamples];
            int offset = byteOffset;
            for (int i = 0; i < numSamples; i++)
            {
                // Each sample is two bytes, high byte first.
                ushort pt = (ushort)(data[offset++] << 8);
                pt += data[offset++];
                convertedData[i] = Scale(pt);
            }
            return convertedData;
        }
    }
}
