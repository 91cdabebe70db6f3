/*
 * Describes one channel of a multi-channel logger whose configuration buffer gives each channel
 * its own 256-byte block. It exposes that block's name, enable flag, alarm settings, delays,
 * threshold and indicator switches. Every item is built with the channel's block offset added, so
 * one class serves any channel number. Levels are stored twice, as text for display and as a raw
 * 16-bit count produced by Unscale, and the getters read only the text. Subclasses provide the
 * units, alarm range, step and display format, and may replace the linear scale constants.
 */
using USB500.Devices.Channels;

namespace USB500.Devices.Usb600.Channels
{
    public abstract class Usb600Channel : IChannel
    {
        protected readonly StringItem nameItem;
        protected readonly FlagItem enabledFlag;
        protected readonly FlagItem tempScaleFlag;
        private readonly FlagItem highAlarmEnabledFlag;
        private readonly FlagItem highAlarmLatchFlag;
        private readonly StringItem highAlarmLevelText;
        private readonly UShortItem highAlarmLevelRaw;
        private readonly FlagItem ledsEnabledFlag;
        private readonly FlagItem audioEnabledFlag;
        private readonly FlagItem lowAlarmEnabledFlag;
        private readonly FlagItem lowAlarmLatchFlag;
        private readonly StringItem lowAlarmLevelText;
        private readonly UShortItem lowAlarmLevelRaw;
        private readonly FloatItem scaleMValueItem;
        private readonly FloatItem scaleCValueItem;
        private readonly BitFieldItem thresholdModeItem;
        private readonly StringItem thresholdLevelText;
        private readonly UShortItem thresholdLevelRaw;
        private readonly UCharItem highAlarmDelayItem;
        private readonly UCharItem lowAlarmDelayItem;
        protected byte[] configData;
        /// <summary>
        /// This byte offset is added to every item position; derived classes use it to place their
        /// own items in the same block.
        /// </summary>
        protected readonly int chOffset;

        public Usb600Channel(byte[] configData, int channelNum)
        {
            this.configData = configData;
            // Channel 1 starts at 512 and channel 3 at 1024, in 256-byte steps.
            chOffset = (channelNum - 1) * 256 + 512;
            tempScaleFlag = new FlagItem(0x11 + chOffset, 0);
            // The alarm, latch, LED and audio switches share the base 0x12 at bit positions 0 to
            // 5. enabledFlag is written as 18, which is the same 0x12 base, at position 8.
            highAlarmEnabledFlag = new FlagItem(0x12 + chOffset, 0);
            lowAlarmEnabledFlag = new FlagItem(0x12 + chOffset, 1);
            highAlarmLatchFlag = new FlagItem(0x12 + chOffset, 2);
            lowAlarmLatchFlag = new FlagItem(0x12 + chOffset, 3);
            ledsEnabledFlag = new FlagItem(0x12 + chOffset, 4);
            audioEnabledFlag = new FlagItem(0x12 + chOffset, 5);
            highAlarmLevelText = new StringItem(0x28 + chOffset, 8, true);
            highAlarmLevelRaw = new UShortItem(0x22 + chOffset);
            lowAlarmLevelText = new StringItem(0x30 + chOffset, 8, true);
            lowAlarmLevelRaw = new UShortItem(0x24 + chOffset);
            scaleMValueItem = new FloatItem(0x14 + chOffset);
            scaleCValueItem = new FloatItem(0x18 + chOffset);
            thresholdModeItem = new BitFieldItem(0x12 + chOffset, 9, 10);
            thresholdLevelText = new StringItem(0xc4 + chOffset, 8, true);
            thresholdLevelRaw = new UShortItem(0xc2 + chOffset);
            highAlarmDelayItem = new UCharItem(0x26 + chOffset);
            lowAlarmDelayItem = new UCharItem(0x27 + chOffset);
            enabledFlag = new FlagItem(18 + chOffset, 8);
            // The name occupies the first 16 bytes of the block.
            nameItem = new StringItem(chOffset, 16, true);
        }

        public string Name
        {
            get
            {
                return nameItem.Get(configData);
            }
            set
            {
                nameItem.Set(value, configData);
            }
        }

        public bool Enabled
        {
            get
            {
                return enabledFlag.Get(configData);
            }
            set
            {
                enabledFlag.Set(value, configData);
            }
        }

        /// <summary>
        /// Scale is a linear mapping from the raw count; with ScaleMValue 0.5 and ScaleCValue −40,
        /// raw 120 gives 20.
        /// </summary>
        public double Scale(ushort value)
        {
            return (double)value * this.ScaleMValue + this.ScaleCValue;
        }

        /// <summary>
        /// This is the inverse of Scale, clamped to 0..65535 so values outside the range saturate,
        /// and truncated by the cast. With the same constants, 20 returns (20 + 40)/0.5 = 120.
        /// </summary>
        public ushort Unscale(double value)
        {
            double num = (value - this.ScaleCValue) / this.ScaleMValue;
            return (ushort)Utils.Util.Clamp(num, 0, 65535);
        }

        /// <summary>
        /// These are virtual so a channel type with fixed constants can ignore the stored floats;
        /// Scale, Unscale and every level setter go through them.
        /// </summary>
        protected virtual float ScaleMValue
        {
            get { return scaleMValueItem.Get(configData); }
        }

        protected virtual float ScaleCValue
        {
            get { return scaleCValueItem.Get(configData); }
        }

        public abstract double MaxAlarm
        {
            get;
        }

        public abstract double MinAlarm
        {
            get;
        }

        /// <summary>
        /// The getter returns the stored text. The raw count is what Unscale made of the value at
        /// set time, and it is not recomputed if the scale changes later.
        /// </summary>
        public double HighAlarmLevel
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

        public double LowAlarmLevel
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

        public bool HighAlarmEnabled
        {
            get
            {
                return highAlarmEnabledFlag.Get(configData);
            }
            set
            {
                highAlarmEnabledFlag.Set(value, configData);
            }
        }

        public bool HighAlarmLatch
        {
            get
            {
                return highAlarmLatchFlag.Get(configData);
            }
            set
            {
                highAlarmLatchFlag.Set(value, configData);
            }
        }

        public bool LowAlarmEnabled
        {
            get
            {
                return lowAlarmEnabledFlag.Get(configData);
            }
            set
            {
                lowAlarmEnabledFlag.Set(value, configData);
            }
        }

        public bool LowAlarmLatch
        {
            get
            {
                return lowAlarmLatchFlag.Get(configData);
            }
            set
            {
                lowAlarmLatchFlag.Set(value, configData);
            }
        }

        /// <summary>
        /// Delay counts are single bytes, so they range from 0 to 255 readings.
        /// </summary>
        public byte HighAlarmDelayReadings
        {
            get
            {
                return highAlarmDelayItem.Get(configData);
            }
            set
            {
                highAlarmDelayItem.Set(value, configData);
            }
        }

        public byte LowAlarmDelayReadings
        {
            get
            {
                return lowAlarmDelayItem.Get(configData);
            }
            set
            {
                lowAlarmDelayItem.Set(value, configData);
            }
        }

        /// <summary>
        /// The mode is stored as its Key in a bit field, and reading maps the index back through
        /// ThresholdMode.Get.
        /// </summary>
        public Utils.ThresholdMode ThresholdMode
        {
            get
            {
                ushort modeIndex = thresholdModeItem.Get(configData);
                return Utils.ThresholdMode.Get(modeIndex);
            }
            set
            {
                thresholdModeItem.Set(value.Key, configData);
            }
        }

        /// <summary>
        /// This uses the same text-plus-raw pairing as the alarm levels, through the channel's
        /// Unscale.
        /// </summary>
        public double ThresholdLevel
        {
            get
            {
                return thresholdLevelText.ToDouble(configData);
            }
            set
            {
                thresholdLevelText.Set(value, configData);
                thresholdLevelRaw.Set(Unscale(value), configData);
            }
        }

        /// <summary>
        /// The buffer stores enable bits, so these properties invert them; setting DisableLEDs to
        /// true clears the LED bit.
        /// </summary>
        public bool DisableLEDs
        {
            get {
                return !ledsEnabledFlag.Get(configData);
            }
            set  {
                ledsEnabledFlag.Set(!value, configData);
            }
        }

        public bool DisableAudio
        {
            get {
                return !audioEnabledFlag.Get(configData);
            }
            set {
                audioEnabledFlag.Set(!value, configData);
            }
        }

        public abstract string Units
        {
            get;
        }

        public abstract double Step
        {
            get;
        }

        public abstract string ValueFormat
        {
            get;
        }
    }
}
