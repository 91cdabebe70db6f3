/*
 * Maps a voltage or current channel onto fixed offsets of a shared configuration byte array, and
 * converts between raw 16-bit counts and displayed readings. A reading comes from the device line
 * m·raw + c, multiplied by a scaling factor, then passed through an optional two-point user
 * calibration line. Unscale runs the same steps in reverse. Alarm limits are kept in calibrated
 * units, so every change to the calibration first strips the old calibration from the limits and
 * then applies the new one. Subclasses decide how the high and low levels are stored.
 */
using System;
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    public abstract class VmAChannel : IVmAChannel
    {
        /// <summary>
        /// The item descriptors are static and hold only offsets and bit positions, so all
        /// instances share them and each one reads or writes the configData buffer it was given.
        /// </summary>
        protected static readonly UCharItem typeItem = new UCharItem(0);
        protected static readonly StringItem displayUnitsItem = new StringItem(64, 12, true);
        protected static readonly StringItem defaultInputUnitItem = new StringItem(142, 12, true);
        protected static readonly FlagItem customCalibrationItem = new FlagItem(46, 0);

        protected static readonly StringItem calibrationInput1Text = new StringItem(76, 8, true);
        protected static readonly StringItem calibrationOutput1Text = new StringItem(84, 8, true);
        protected static readonly StringItem calibrationInput2Text = new StringItem(92, 8, true);
        protected static readonly StringItem calibrationOutput2Text = new StringItem(100, 8, true);
        protected static readonly FlagItem negativeGradientFlag = new FlagItem(47, 1);

        protected static readonly StringItem highAlarmLevelText = new StringItem(112, 8, true);
        protected static readonly StringItem lowAlarmLevelText = new StringItem(120, 8, true);
        protected static readonly UShortItem highAlarmLevelRaw = new UShortItem(34);
        protected static readonly UShortItem lowAlarmLevelRaw = new UShortItem(56);
        protected static readonly FlagItem highAlarmEnabledItem = new FlagItem(32, 0);
        protected static readonly FlagItem lowAlarmEnabledItem = new FlagItem(32, 1);
        protected static readonly FlagItem highAlarmLatchItem = new FlagItem(32, 2);
        protected static readonly FlagItem lowAlarmLatchItem = new FlagItem(32, 3);

        protected static readonly FloatItem scaleMValueItem = new FloatItem(36);
        protected static readonly FloatItem scaleCValueItem = new FloatItem(40);
        protected static readonly FloatItem scalingFactor = new FloatItem(108);

        /// <summary>
        /// These are the alarm range bounds in uncalibrated units; MinAlarm and MaxAlarm pass them
        /// through the user calibration.
        /// </summary>
        private double minNative;
        private double maxNative;

        /// <summary>
        /// The field holds the caller's array by reference, so every setter writes straight into
        /// that buffer.
        /// </summary>
        protected byte[] configData;
        private string defaultRangeText;

        public VmAChannel(byte[] configData, string defaultRangeText, double minAlarmNative, double maxAlarmNative)
        {
            this.configData = configData;
            this.defaultRangeText = defaultRangeText;
            this.minNative = minAlarmNative;
            this.maxNative = maxAlarmNative;
        }

        /// <summary>
        /// Turning calibration on or off changes the mapping of every stored limit, so the setter
        /// keeps the limits pointing at the same native values.
        /// </summary>
        public bool CustomCalibration
        {
            get
            {
                return customCalibrationItem.Get(configData);
            }
            set
            {
                // The current calibration is stripped while the flag still has its old value,
                // because UserCalMValue and UserCalCValue read that flag; stripping after the Set
                // would remove the new calibration instead.
                double lowLimit = LowAlarmLevel;
                double highLimit = HighAlarmLevel;
                lowLimit = RemoveUserCal(lowLimit);
                highLimit = RemoveUserCal(highLimit);
                customCalibrationItem.Set(value, configData);
                // With calibration off the slope is always 1, so the negative flag is cleared;
                // otherwise the flag records the sign of the calibration slope.
                if (!value) 
                    negativeGradientFlag.Set(false, configData);
                else
                    negativeGradientFlag.Set(UserCalMValue < 0, configData);
                lowLimit = ApplyUserCal(lowLimit);
                highLimit = ApplyUserCal(highLimit);
                // A negative slope reverses the order of the limits. For example, points (0,100)
                // and (10,0) give m = -10 and c = 100, so native limits 2 and 8 become 80 and 20
                // and are swapped to low 20, high 80.
                bool flipLimits = highLimit < lowLimit;
                LowAlarmLevel = flipLimits ? highLimit : lowLimit;
                HighAlarmLevel = flipLimits ? lowLimit : highLimit;
            }
        }

        protected float ScalingFactor
        {
            get { return scalingFactor.Get(configData); }
        }

        protected float ScaleMValue
        {
            get { return scaleMValueItem.Get(configData); }
        }

        protected float ScaleCValue
        {
            get { return scaleCValueItem.Get(configData); }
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

        /// <summary>
        /// Equal inputs would make UserCalMValue divide by zero, and equal outputs give a slope of
        /// zero, which RemoveUserCal then divides by.
        /// </summary>
        public void SetCustomCalibration(double in1, double out1, double in2, double out2)
        {
            if (in1 == in2)
                throw new ArgumentException("The calibration input values cannot be the same");
            if (out1 == out2)
                throw new ArgumentException("The calibration output values cannot be the same");
            // The limits are converted back to native units with the old points before the new
            // points are written, and are then converted again with the new points, and swapped
            // as in CustomCalibration when the new slope reverses their order.
            double lowLimit = RemoveUserCal(LowAlarmLevel);
            double highLimit = RemoveUserCal(HighAlarmLevel);
            calibrationInput1Text.Set(in1, configData);
            calibrationInput2Text.Set(in2, configData);
            calibrationOutput1Text.Set(out1, configData);
            calibrationOutput2Text.Set(out2, configData);
            negativeGradientFlag.Set(UserCalMValue < 0, configData);
            highLimit = ApplyUserCal(highLimit);
            lowLimit = ApplyUserCal(lowLimit);
            bool flipLimits = highLimit < lowLimit;
            HighAlarmLevel = flipLimits ? lowLimit : highLimit;
            LowAlarmLevel = flipLimits ? highLimit : lowLimit;
        }

        /// <summary>
        /// Calibration points are stored as text and parsed on every read.
        /// </summary>
        public double CalibrationInput1
        {
            get
            {
                return calibrationInput1Text.ToDouble(configData);
            }
        }

        public double CalibrationInput2
        {
            get
            {
                return calibrationInput2Text.ToDouble(configData);
            }
        }

        public double CalibrationOutput1
        {
            get
            {
                return calibrationOutput1Text.ToDouble(configData);
            }
        }

        public double CalibrationOutput2
        {
            get
            {
                return calibrationOutput2Text.ToDouble(configData);
            }
        }

        public string CustomUnits
        {
            set
            {
                displayUnitsItem.Set(value, configData);
            }
        }

        public string DefaultRangeDescription
        {
            get
            {
                return defaultRangeText;
            }
        }

        public string DefaultInputUnit
        {
            get
            {
                return defaultInputUnitItem.Get(configData);
            }
        }

        /// <summary>
        /// The user's display units are shown only while custom calibration is on; otherwise the
        /// device's default input unit is shown.
        /// </summary>
        public string Units
        {
            get
            {
                return CustomCalibration ? displayUnitsItem.Get(configData) : defaultInputUnitItem.Get(configData);
            }
        }

        /// <summary>
        /// This is the inverse of Scale, undoing each step in reverse order. The result is clamped
        /// to 0..65472 before the cast, so out-of-range readings saturate instead of wrapping.
        /// </summary>
        protected ushort Unscale(double value)
        {
            double unscaledValue = RemoveUserCal(value);
            unscaledValue /= ScalingFactor;
            unscaledValue -= ScaleCValue;
            unscaledValue /= ScaleMValue;
            return (ushort)Util.Clamp(unscaledValue, 0, 65472);
        }

        /// <summary>
        /// This is the slope of the line through (CalibrationInput1, CalibrationOutput1) and
        /// (CalibrationInput2, CalibrationOutput2). It is 1 when calibration is off, which makes
        /// ApplyUserCal and RemoveUserCal identities.
        /// </summary>
        private double UserCalMValue
        {
            get
            {
                if (!CustomCalibration)
                    return 1;
                double x1 = CalibrationInput1;
                double x2 = CalibrationInput2;
                double y1 = CalibrationOutput1;
                double y2 = CalibrationOutput2;
                double mValue = (y1 - y2) / (x1 - x2);
                return mValue;
            }
        }

        /// <summary>
        /// This is the intercept of the same line. For points (1,5) and (3,9) it gives (1·9 −
        /// 3·5)/(1 − 3) = 3, which agrees with the slope 2 because 2·1 + 3 = 5.
        /// </summary>
        private double UserCalCValue
        {
            get
            {
                if (!CustomCalibration)
                    return 0;

                double x1 = CalibrationInput1;
                double x2 = CalibrationInput2;
                double y1 = CalibrationOutput1;
                double y2 = CalibrationOutput2;

                double cValue = (x1 * y2 - x2 * y1) / (x1 - x2);
                return cValue;
            }
        }

        /// <summary>
        /// The device line is applied first, then the scaling factor, then the user calibration.
        /// For example, with m = 0.25, c = -1, a factor of 4 and no calibration, raw 100 reads (25
        /// − 1)·4 = 96.
        /// </summary>
        protected double Scale(ushort value)
        {
            float mValue = ScaleMValue;
            float cValue = ScaleCValue;
            double scaledValue = ((double)mValue * value) + cValue;
            scaledValue *= ScalingFactor;
            return ApplyUserCal(scaledValue);
        }

        private double ApplyUserCal(double value)
        {
            return UserCalMValue * value + UserCalCValue;
        }

        /// <summary>
        /// This divides by the slope, so a zero slope would give infinity or NaN;
        /// SetCustomCalibration rejects equal outputs, which would produce that slope.
        /// </summary>
        private double RemoveUserCal(double value)
        {
            return (value - UserCalCValue) / UserCalMValue;
        }

        /// <summary>
        /// A negative slope maps the native maximum to the lowest calibrated value, so the bounds
        /// swap to keep MinAlarm below MaxAlarm.
        /// </summary>
        public double MinAlarm
        {
            get
            {
                return UserCalMValue > 0 ?
                    ApplyUserCal(minNative) :
                    ApplyUserCal(maxNative);
            }
        }

        public double MaxAlarm
        {
            get
            {
                return UserCalMValue > 0 ?
                    ApplyUserCal(maxNative) :
                    ApplyUserCal(minNative);
            }
        }

        public abstract double HighAlarmLevel { get; set; }

        public abstract double LowAlarmLevel { get; set; }

        /// <summary>
        /// Each sample is two bytes, high byte first, so 2·numSamples bytes are read from
        /// byteOffset; bytes 0x01 0x2C give raw 300. A buffer that is too short throws
        /// IndexOutOfRangeException, and zero samples return an empty array.
        /// </summary>
        public double[] ConvertData(byte[] data, int byteOffset, int numSamples)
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

        /// <summary>
        /// Wider alarm ranges get fewer decimals. For example, MaxAlarm 50 and MinAlarm 0 pass
        /// neither the 1000 nor the 100 test but exceed 10, giving "N2".
        /// </summary>
        public string ValueFormat
        {
            get
            {
                double max = MaxAlarm;
                double min = MinAlarm;
                if (max > 1000 || min < -1000)
                    return "N0";
                if (max > 100 || min < -100)
                    return "N1";
                if (max > 10 || min < -10)
                    return "N2";
                if (max > 1 || min < -1)
                    return "N3";
                return "N4";
            }
        }

    }
}
