/*
 * Describes a thermocouple logger with both a display and an LED switch, 32512 samples and
 * intervals from 1 to 43200 seconds. LCDMode and DisableLED both read and write flags in
 * configData. The wizard runs four steps: TCLogSetup, LCDSetup, TCAlarmSetup and TimeSetup. Every
 * page is built anew on each navigation call.
 */
using System;
using System.Windows.Forms;
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
    internal class Usb501TCLCD : Usb500TCDevice, ILEDDevice, ILCDDevice
    {


        private const int MAX_SAMPLES = 32512;
        static readonly ushort[] sampleIntervals =
           new ushort[] { 1, 2, 5, 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };

        static readonly FlagItem ledDisableItem =
              new FlagItem(47, 0);
        /// <summary>
        /// Three display modes are encoded in two flags: on plus briefly is BrieflyOn, on alone is
        /// AlwaysOn, and off is AlwaysOff whatever briefly holds.
        /// </summary>
        public LCDMode LCDMode
        {
            get
            {
                bool on = LCDOnItem.Get(configData);
                bool briefly = LCDBrieflyOnItem.Get(configData);
                if (on)
                {
                    if (briefly)
                    {
                        return LCDMode.BrieflyOn;
                    }
                }
                if (on)
                {
                    return LCDMode.AlwaysOn;
                }
                return LCDMode.AlwaysOff;
            }
            set
            {
                // Both flags are written in every case, so switching from BrieflyOn to AlwaysOn
                // clears briefly; AlwaysOff and any unlisted value clear both.
                switch (value)
                {
                    case LCDMode.AlwaysOn:
                        LCDOnItem.Set(true, configData);
                        LCDBrieflyOnItem.Set(false, configData);
                        break;
                    case LCDMode.BrieflyOn:
                        LCDOnItem.Set(true, configData);
                        LCDBrieflyOnItem.Set(true, configData);
                        break;
                    default:
                        LCDOnItem.Set(false, configData);
                        LCDBrieflyOnItem.Set(false, configData);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads and writes a single flag in configData; the setter changes only that array.
        /// </summary>
        public bool DisableLED
        {
            get { return ledDisableItem.Get(configData); }
            set { ledDisableItem.Set(value, configData); }
        }

        public Usb501TCLCD(IntPtr handle, byte[] configData)
            : base(handle, configData, new Usb500.Channels.Usb500TCChannel(configData), MAX_SAMPLES,
            sampleIntervals, true, true)
        {
        }

        public override SetupPage FirstSetupPage
        {
            get { return new TCLogSetup(this); }
        }

        public override bool HasNextSetupPage(SetupPage current)
        {
            return !(current is TimeSetup);
        }

        public override SetupPage NextSetupPage(SetupPage current)
        {
            if (current is TCLogSetup)
            {
                // The display page comes second, between logging and the thermocouple alarm page.
                return new LCDSetup(this);
            }
            if (current is LCDSetup)
            {
                return new TCAlarmSetup(this);
            }
            if (current is TCAlarmSetup)
            {
                return new TimeSetup(this);
            }
            return null;
        }
        public override bool HasPrevSetupPage(SetupPage current)
        {
            // Only TCLogSetup has no predecessor.
            return !(current is TCLogSetup);
        }
        public override SetupPage PrevSetupPage(SetupPage current)
        {
            if (current is TimeSetup)
            {
                return new TCAlarmSetup(this);
            }
            if (current is TCAlarmSetup)
            {
                // TCAlarmSetup steps back to the display page rather than straight to logging.
                return new LCDSetup(this);
            }
            if (current is LCDSetup)
            {
                return new TCLogSetup(this);
            }
            return null;
        }


    }
}
