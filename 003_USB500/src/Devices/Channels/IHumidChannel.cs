using USB500.Utils;

namespace USB500.Devices.Channels
{
    public interface IHumidChannel : IChannel
    {
        TempUnits TempUnits { get; set; }
    }
}
