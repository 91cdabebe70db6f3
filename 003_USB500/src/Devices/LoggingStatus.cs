namespace USB500.Devices
{
    public enum LoggingStatus
    {
        Idle,
        Logging,
        Delayed,
        AwaitingButtonPress,
        AwaitingThreshold
    }
}
