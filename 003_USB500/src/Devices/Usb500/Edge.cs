namespace USB500.Devices.Usb500
{
    /// <summary>
    /// The input transition that triggers a USB-505 event.
    /// </summary>
    public enum Edge
    {
        Rising,
        Falling
    }
}
