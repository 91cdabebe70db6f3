using USB500.Utils;

namespace USB500.Devices.Channels
{
    public interface ITCChannel : ITempChannel
    {
        TCType TCType { get; set; }
    }
}
