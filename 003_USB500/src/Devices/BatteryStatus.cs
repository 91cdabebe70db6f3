namespace USB500.Devices
{
    public enum BatteryStatus
    {
        Okay,
        Low,
        Failed
    }
}
