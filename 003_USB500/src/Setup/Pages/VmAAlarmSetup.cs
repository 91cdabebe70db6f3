/*
 * The alarm page of a voltage or current logger. The levels are in the channel's units, which
 * follow its custom calibration; such a channel gives no step, so the level moves by the last
 * decimal place its value format shows.
 */
using System;
using USB500.Devices.Usb500.Channels;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the alarms of a voltage or current channel.
    /// </summary>
    public class VmAAlarmSetup : AlarmSetup
    {
        private VmAChannel channel;

        public VmAAlarmSetup(VmAChannel channel)
            : base("input", channel.Units, channel.MinAlarm, channel.MaxAlarm,
                Math.Pow(10, -int.Parse(channel.ValueFormat.Substring(1))), channel.ValueFormat)
        {
            this.channel = channel;
            ShowAlarms(channel.HighAlarmEnabled, channel.HighAlarmLevel, channel.HighAlarmLatch,
                channel.LowAlarmEnabled, channel.LowAlarmLevel, channel.LowAlarmLatch);
        }

        protected override void SaveAlarms(bool highEnabled, double highLevel, bool highLatch, bool lowEnabled, double lowLevel, bool lowLatch)
        {
            channel.HighAlarmEnabled = highEnabled;
            channel.HighAlarmLevel = highLevel;
            channel.HighAlarmLatch = highLatch;
            channel.LowAlarmEnabled = lowEnabled;
            channel.LowAlarmLevel = lowLevel;
            channel.LowAlarmLatch = lowLatch;
        }
    }
}
