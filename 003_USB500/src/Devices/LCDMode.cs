namespace USB500.Devices
{
    public enum LCDMode
    {
        AlwaysOn,
        BrieflyOn,
        AlwaysOff
    }
}
