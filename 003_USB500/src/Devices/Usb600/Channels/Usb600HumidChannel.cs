/*
 * Handles a humidity channel of a USB-600 logger, built on the shared Usb600Channel base. It fixes
 * the units to %rh, the step to 0.5 and the alarm range to 0 to 100. The temperature unit is not
 * cached; it is read from and written to the shared scale flag in configData on every access.
 */
using System;
using USB500.Devices.Channels;
using USB500.Devices.Usb500;
using USB500.Utils;

namespace USB500.Devices.Usb600.Channels
{
    internal class Usb600HumidChannel : Usb600Channel, IHumidChannel
    {
        public Usb600HumidChannel(byte[] configData, int channelNum)
            : base(configData, channelNum)
        {
        }

        public override String Units
        {
            get { return "%rh"; }
        }

        public TempUnits TempUnits
        {
            get
            {
                // The unit is read from the flag on every call, so it follows any change made
                // through the same buffer.
                return TempUnits.Get(tempScaleFlag.Get(configData));
            }
            set
            {
                var currTempUnits = TempUnits.Get(tempScaleFlag.Get(configData));

                // Setting the unit it already has returns at once and leaves the buffer untouched.
                if (currTempUnits == value)
                    return;

                // The alarm levels are in %rh, so the unit change leaves them as they are.
                tempScaleFlag.Set(value.Key, configData);
            }
        }

        public override double Step
        {
            // One step is 0.5 %rh.
            get { return 0.5; }
        }

        public override double MaxAlarm
        {
            // Alarm levels can be chosen from 0 to 100 %rh.
            get { return 100d; }
        }

        public override double MinAlarm
        {
            get { return 0; }
        }

        public override string ValueFormat
        {
            get { return "N1"; }
        }
    }
}
