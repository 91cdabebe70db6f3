namespace USB500.Devices.Channels
{
    /// <summary>
    /// The calibration and alarm settings of a voltage or current channel.
    /// </summary>
    public interface IVmAChannel
    {
        bool CustomCalibration { get; set; }
        double CalibrationInput1 { get; }
        double CalibrationOutput1 { get; }
        double CalibrationInput2 { get; }
        double CalibrationOutput2 { get; }
        string DefaultInputUnit { get; }
        string Units { get; }
        bool HighAlarmEnabled { get; set; }
        bool LowAlarmEnabled { get; set; }
    }
}
