/*
 * Provides two variants of the voltage/current channel that differ only in where alarm levels are
 * read from. NewVmAChannel keeps each level both as a text value and as a raw count, and reads the
 * text back. OldVmAChannel keeps only the raw count and rescales it on every read. Both swap the
 * high and low storage slots when the scale slope is negative. With a negative slope a larger
 * reading comes from a smaller raw count, so the level the user calls high has to sit in the slot
 * the device treats as low.
 */
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    internal class NewVmAChannel : VmAChannel
    {
        public NewVmAChannel(byte[] configData, string defaultRangeText, double minAlarmNative, double maxAlarmNative)
            : base(configData, defaultRangeText, minAlarmNative, maxAlarmNative)
        {

        }

        public override double HighAlarmLevel
        {
            get
            {
                // Example with a slope of -2: raw 10 gives -20 and raw 20 gives -40, so the
                // ordering is reversed and the high level is taken from the low slot.
                if (ScaleMValue < 0)
                {
                    // The level is read from the text field, so the value entered earlier comes
                    // back unrounded rather than as a rescaled count.
                    return lowAlarmLevelText.ToDouble(this.configData);
                }
                else
                {
                    return highAlarmLevelText.ToDouble(this.configData);
                }
            }
            set
            {
                if (ScaleMValue < 0)
                {
                    // Both the text and the raw count are written so the two stay consistent;
                    // writing only one would leave the other holding an older level.
                    lowAlarmLevelText.Set(value, this.configData);
                    lowAlarmLevelRaw.Set(Unscale(value), this.configData);
                }
                else
                {
                    highAlarmLevelText.Set(value, this.configData);
                    highAlarmLevelRaw.Set(Unscale(value), this.configData);
                }
            }
        }

        public override double LowAlarmLevel
        {
            get
            {
                // This mirrors HighAlarmLevel: with a negative slope the low level lives in the
                // high slot.
                if (ScaleMValue < 0)
                {
                    return highAlarmLevelText.ToDouble(this.configData);
                }
                else
                {
                    return lowAlarmLevelText.ToDouble(this.configData);
                }
            }
            set
            {
                if (ScaleMValue < 0)
                {
                    // The same slot swap as in the getter, so a value set here is read back from
                    // the same slot.
                    highAlarmLevelText.Set(value, this.configData);
                    highAlarmLevelRaw.Set(Unscale(value), this.configData);
                }
                else
                {
                    lowAlarmLevelText.Set(value, this.configData);
                    lowAlarmLevelRaw.Set(Unscale(value), this.configData);
                }
            }        
        }
    }
}
