/*
 * The alarm settings every channel shares, in the channel's own units.
 */
namespace USB500.Devices.Channels
{
    public interface IChannel
    {
        bool HighAlarmEnabled { get; set; }
        bool HighAlarmLatch { get; set; }
        double HighAlarmLevel { get; set; }
        bool LowAlarmEnabled { get; set; }
        bool LowAlarmLatch { get; set; }
        double LowAlarmLevel { get; set; }
        double MaxAlarm { get; }
        double MinAlarm { get; }
        double Step { get; }
        string Units { get; }
        string ValueFormat { get; }
    }
}
