namespace USB500.Devices.Usb500
{
    /// <summary>
    /// What a USB-505 logs, stored in bits 4 to 5 of config byte 46. The values are this project's
    /// choice; the sample loggers in stubs/ use the same ones.
    /// </summary>
    public enum EventMode : byte
    {
        Event = 0,
        PeriodCount = 1,
        StateChange = 2,
        Totalize = 3
    }
}
