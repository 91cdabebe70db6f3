/*
 * Handles the model that stores each alarm level and each logged sample as a single byte, scaled
 * by a stored slope and intercept that depend on the unit. Alarm levels are cached as doubles at
 * construction and on every set, so reads return the exact value last set while the buffer holds
 * only the truncated byte. Changing the unit rewrites the stored scale constants.
 */
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    public class TempChannelTypeA : Usb500TempChannel
    {
        protected static readonly UCharItem highAlarmLevelItem = new UCharItem(34);
        protected static readonly UCharItem lowAlarmLevelItem = new UCharItem(35);
        protected static readonly FlagItem tempScaleFlag = new FlagItem(46, 0);
        protected static readonly FloatItem scaleMValueItem = new FloatItem(36);
        protected static readonly FloatItem scaleCValueItem = new FloatItem(40);

        /// <summary>
        /// These cache the levels in the current unit; the getters read them, not the buffer bytes.
        /// </summary>
        private double highAlarmValue;
        private double lowAlarmValue;

        public TempChannelTypeA(byte[] configData) : base(configData)
        {
            // The cached levels are computed once, from the bytes and the scale stored at
            // construction time.
            highAlarmValue = Scale(highAlarmLevelItem.Get(configData));
            lowAlarmValue = Scale(lowAlarmLevelItem.Get(configData));
        }

        public override TempUnits TempUnits
        {
            get
            {
                return TempUnits.Get(tempScaleFlag.Get(configData));
            }
            set
            {
                TempUnits oldTempUnits = TempUnits.Get(tempScaleFlag.Get(configData));
                if (oldTempUnits == value)
                    return;
                tempScaleFlag.Set(value.Key, configData);

                // Fahrenheit counts are whole degrees from −40 and Celsius counts are half degrees
                // from −40, so raw 100 reads 60 °F or 10 °C.
                if (value == TempUnits.Fahrenheit)
                {
                    ScaleMValue = 1;
                    ScaleCValue = -40;
                }
                else
                {
                    ScaleMValue = 0.5F;
                    ScaleCValue = -40;
                }
                // The levels are re-encoded on the new scale.
                this.HighAlarmLevel = oldTempUnits.convertTo(value, this.HighAlarmLevel);
                this.LowAlarmLevel = oldTempUnits.convertTo(value, this.LowAlarmLevel);
            }
        }

        public double Scale(byte value)
        {
            return (double)value * ScaleMValue + ScaleCValue;
        }

        /// <summary>
        /// The result is clamped to 0..255 and truncated by the cast: 10.7 °C on the Celsius scale
        /// gives 50.7 / 0.5 = 101.4, stored as 101.
        /// </summary>
        public byte Unscale(double value)
        {
            double scaled = (value - ScaleCValue) / ScaleMValue;
            return (byte)Util.Clamp(scaled, 0, 255);
        }

        protected float ScaleMValue
        {
            get { return scaleMValueItem.Get(configData); }
            set { scaleMValueItem.Set(value, configData); }
        }

        protected float ScaleCValue
        {
            get { return scaleCValueItem.Get(configData); }
            set { scaleCValueItem.Set(value, configData); }
        }

        public override double HighAlarmLevel
        {
            get
            {
                return highAlarmValue;
            }
            set
            {
                highAlarmValue = value;
                highAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public override double LowAlarmLevel
        {
            get
            {
                return lowAlarmValue;
            }
            set
            {
                lowAlarmValue = value;
                lowAlarmLevelItem.Set(Unscale(value), configData);
            }
        }

        public override double MaxAlarm
        {
            get { return TempUnits.fromCelsius(80); }
        }

        public override double MinAlarm
        {
            get { return TempUnits.fromCelsius(-35); }
        }

        /// <summary>
        /// Each sample is one byte, so numSamples bytes are read from byteOffset.
        /// </summary>
        public override double[] ConvertData(byte[] data, ushort byteOffset, ushort numSamples)
        {
            double[] convertedData = new double[numSamples];
            int offset = byteOffset;
            for (int i = 0; i < numSamples; i++)
                convertedData[i] = Scale(data[offset++]);
            return convertedData;
        }
    }
}
