/*
 * The voltage/current channel variant that keeps each alarm level only as a raw count and rescales
 * it on every read; the header of NewVmAChannel.cs describes both variants.
 */
using USB500.Devices.Channels;
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels
{
    internal class OldVmAChannel : VmAChannel
    {
        public OldVmAChannel(byte[] configData, string defaultRangeText, double minAlarmNative, double maxAlarmNative)
            : base(configData, defaultRangeText, minAlarmNative, maxAlarmNative)
        {

        }

        public override double HighAlarmLevel
        {
            get
            {
                if (ScaleMValue < 0)
                {
                    // Only the raw count is stored, so the level is rescaled on every read and
                    // comes back rounded to the count resolution.
                    return Scale(lowAlarmLevelRaw.Get(configData));
                }
                else
                {
                    return Scale(highAlarmLevelRaw.Get(configData));
                }
            }
            set
            {
                if (ScaleMValue < 0)
                {
                    // Unlike NewVmAChannel, no text field is written; the raw count is the only
                    // stored form.
                    lowAlarmLevelRaw.Set(Unscale(value), configData);
                }
                else
                {
                    highAlarmLevelRaw.Set(Unscale(value), configData);
                }
            }
        }

        public override double LowAlarmLevel
        {
            get
            {
                if (ScaleMValue < 0)
                {
                    // This mirrors HighAlarmLevel: with a negative slope the low level is taken
                    // from the high-level raw slot.
                    return Scale(highAlarmLevelRaw.Get(configData));
                }
                else
                {
                    return Scale(lowAlarmLevelRaw.Get(configData));
                }
            }
            set
            {
                if (ScaleMValue < 0)
                {
                    highAlarmLevelRaw.Set(Unscale(value), configData);
                }
                else
                {
                    lowAlarmLevelRaw.Set(Unscale(value), configData);
                }
            }
        }
    }
}
