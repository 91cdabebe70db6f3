/*
 * Names the four ways a logger can be set to start recording.
 */
namespace USB500.Devices
{
    public enum StartMode
    {
        Immediate,
        OnButtonPress,
        TimeDelay,
        Threshold
    }
}
