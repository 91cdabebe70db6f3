/*
 * Handles the temperature models whose raw counts follow a fixed line in Fahrenheit, raw·0.1 −
 * 328, which is then converted to the selected unit. Alarm levels are stored both as text and as
 * raw counts. The alarm range is picked from the device type byte and, for thermocouple models,
 * from the probe type field. Sample data is decoded two bytes per reading.
 */
using System;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    public class TempChannelTypeC : Usb500TempChannel
    {
        /// <summary>
        /// Byte 0 holds the device type, which MaxAlarm and MinAlarm read.
        /// </summary>
        protected static readonly UCharItem typeItem = new UCharItem(0);
        protected static readonly FlagItem tempScaleFlag = new FlagItem(46, 0);
        protected static readonly UShortItem highAlarmLevelRaw = new UShortItem(34);
        protected static readonly StringItem highAlarmLevelText = new StringItem(112, 8, true);
        protected static readonly UShortItem lowAlarmLevelRaw = new UShortItem(56);
        protected static readonly StringItem lowAlarmLevelText = new StringItem(120, 8, true);
        /// <summary>
        /// The probe type is a bit field in byte 46, the same byte whose bit 0 holds the unit flag.
        /// </summary>
        protected static readonly BitFieldItem ProbeTypeItem = new BitFieldItem(46, 4, 6);

        private const double m = 0.1;
        private const double c = -328;

        public TempChannelTypeC(byte[] configData) : base(configData) { }

        public override TempUnits TempUnits
        {
            get
            {
                // A cleared flag means Celsius and a set flag means Fahrenheit.
                bool celsius = tempScaleFlag.Get(configData) == false;
                return celsius ? TempUnits.Celsius : TempUnits.Fahrenheit;
            }
            set
            {
                TempUnits oldTempUnits = TempUnits.Get(tempScaleFlag.Get(configData));
                if (oldTempUnits == value)
                    return;
                tempScaleFlag.Set(value.Key, configData);
                this.HighAlarmLevel = oldTempUnits.convertTo(value, this.HighAlarmLevel);
                this.LowAlarmLevel = oldTempUnits.convertTo(value, this.LowAlarmLevel);
            }
        }

        /// <summary>
        /// Raw counts are tenths of a degree Fahrenheit offset by 328: raw 3960 gives about 68 °F,
        /// which fromFahrenheit turns into about 20 when the unit is Celsius.
        /// </summary>
        private double Scale(ushort value)
        {
            double fahrenheit = m * value + c;
            return TempUnits.fromFahrenheit(fahrenheit);
        }

        /// <summary>
        /// This is the inverse of Scale through Fahrenheit; the result is clamped to 0..65535 and
        /// truncated by the cast, so fractions of a count are dropped.
        /// </summary>
        private ushort Unscale(double value)
        {
            double fahrenheit = TempUnits.toFahrenheit(value);
            double rawValue = (fahrenheit - c) / m;
            return (ushort)Util.Clamp(rawValue, 0, 65535);
        }

        /// <summary>
        /// The getter returns the stored text, and the setter also stores the raw count.
        /// </summary>
        public override double HighAlarmLevel
        {
            get
            {
                return highAlarmLevelText.ToDouble(configData);
            }
            set
            {
                highAlarmLevelText.Set(value, configData);
                highAlarmLevelRaw.Set(Unscale(value), configData);
            }
        }

        public override double LowAlarmLevel
        {
            get
            {
                return lowAlarmLevelText.ToDouble(configData);
            }
            set
            {
                lowAlarmLevelText.Set(value, configData);
                lowAlarmLevelRaw.Set(Unscale(value), configData);
            }
        }

        public override double MaxAlarm
        {
            get
            {
                // The range depends on the model code in byte 0. A code not listed, or a
                // thermocouple probe other than J, K or T, throws InvalidOperationException
                // instead of returning a default range.
                DeviceType deviceType = (DeviceType)typeItem.Get(configData);
                switch (deviceType)
                {
                    case DeviceType.Usb501RCG:
                        return TempUnits.fromCelsius(60);
                    case DeviceType.Usb501LCD:
                    case DeviceType.Usb501LCD_:
                        return TempUnits.fromCelsius(80);
                    case DeviceType.Usb501TC:
                    case DeviceType.Usb501TCLCD:
                        TCType probeType = TCType.Get(ProbeTypeItem.Get(configData));
                        if (probeType == TCType.J)
                            return TempUnits.fromCelsius(1190);
                        if (probeType == TCType.K)
                            return TempUnits.fromCelsius(1350);
                        if (probeType == TCType.T)
                            return TempUnits.fromCelsius(390);
                        throw new InvalidOperationException("Unknown probe type");
                    default:
                        throw new InvalidOperationException("Unknown device type");
                }
            }
        }

        public override double MinAlarm
        {
            get
            {
                // Thermocouple models share −200 °C whatever the probe, and unlisted models throw.
                DeviceType deviceType = (DeviceType)typeItem.Get(configData);
                switch (deviceType)
                {
                    case DeviceType.Usb501RCG:
                        return TempUnits.fromCelsius(-20);
                    case DeviceType.Usb501LCD:
                    case DeviceType.Usb501LCD_:
                        return TempUnits.fromCelsius(-35);
                    case DeviceType.Usb501TC:
                    case DeviceType.Usb501TCLCD:
                        return TempUnits.fromCelsius(-200);
                    default:
                        throw new InvalidOperationException("Unknown device type");
                }
            }
        }

        /// <summary>
        /// Each sample is two bytes, high byte first, so bytes 0x0F 0x78 make raw 3960. A buffer
        /// shorter than byteOffset + 2·numSamples throws IndexOutOfRangeException.
        /// </summary>
        public override double[] ConvertData(byte[] data, ushort byteOffset, ushort numSamples)
        {
            double[] convertedData = new double[numSamples];
            int offset = byteOffset;
            for (int i = 0; i < numSamples; i++)
            {
                ushort pt = (ushort)(data[offset++] << 8);
                pt += data[offset++];
                convertedData[i] = Scale(pt);
            }
            return convertedData;
        }
    }
}
