using USB500.Utils;

namespace USB500.Devices.Channels
{
    public interface ITempChannel : IChannel
    {
        TempUnits TempUnits { get; set; }
    }
}
