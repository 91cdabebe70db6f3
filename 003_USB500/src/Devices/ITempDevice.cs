using USB500.Utils;

namespace USB500.Devices
{
    /// <summary>
    /// A logger that measures temperature in a unit the user picks.
    /// </summary>
    public interface ITempDevice
    {
        TempUnits TempUnits { get; set; }
        double TempStep { get; }
    }
}
