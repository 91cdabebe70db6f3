/*
 * A temperature channel for the multi-channel logger: the Celsius/Fahrenheit choice lives in bit 0
 * at offset 0x11 of the channel block, and the units, step, display format and the −30..80 °C
 * alarm range all follow it.
 */
using USB500.Utils;

namespace USB500.Devices.Usb600.Channels
{
    public class Usb600TempChannel : Usb600Channel, USB500.Devices.Channels.ITempChannel
    {
        public Usb600TempChannel(byte[] configData, int channelNum)
            : base(configData, channelNum)
        {
        }

        public virtual TempUnits TempUnits
        {
            get
            {
                bool usesFahrenheit = tempScaleFlag.Get(configData);
                return TempUnits.Get(usesFahrenheit);
            }
            // Converts the high, low and threshold levels from the old unit into the new one
            // before writing the flag. Setting the unit already in use returns early, so the
            // levels are never converted twice.
            set
            {
                TempUnits oldTempUnits = TempUnits.Get(tempScaleFlag.Get(configData));
                if (oldTempUnits == value)
                    return;
                this.HighAlarmLevel = oldTempUnits.convertTo(value, this.HighAlarmLevel);
                this.LowAlarmLevel = oldTempUnits.convertTo(value, this.LowAlarmLevel);
                this.ThresholdLevel = oldTempUnits.convertTo(value, this.ThresholdLevel);
                tempScaleFlag.Set(value.Key, configData);
            }
        }

        public override string Units
        {
            get { return TempUnits.ToString(); }
        }

        public override double Step
        {
            get { return TempUnits == TempUnits.Celsius ? 0.5 : 1; }
        }

        public override double MaxAlarm
        {
            get { return this.TempUnits.fromCelsius(80); }
        }

        public override double MinAlarm
        {
            get { return this.TempUnits.fromCelsius(-30); }
        }

        public override string ValueFormat
        {
            get { return TempUnits == TempUnits.Celsius ? "N1" : "N0"; }
        }
    }
}
