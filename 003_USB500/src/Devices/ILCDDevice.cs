namespace USB500.Devices
{
    /// <summary>
    /// A logger with a display.
    /// </summary>
    public interface ILCDDevice
    {
        LCDMode LCDMode { get; set; }
    }
}
