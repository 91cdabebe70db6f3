namespace USB500.Devices
{
    /// <summary>
    /// A logger whose status LED can be turned off.
    /// </summary>
    public interface ILEDDevice
    {
        bool DisableLED { get; set; }
    }
}
