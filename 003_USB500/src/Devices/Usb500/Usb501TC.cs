/*
 * Describes a thermocouple logger with 32512 samples and intervals from 1 to 43200 seconds. It
 * adds an LED switch kept as a flag in its configuration bytes. Its wizard runs three pages:
 * TCLogSetup, TCAlarmSetup and TimeSetup. Both thermocouple pages receive the whole device rather
 * than a single channel.
 */
using System;
using System.Windows.Forms;
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
    public class Usb501TC : Usb500TCDevice, ILEDDevice
    {

        private const int MAX_SAMPLES = 32512;
        static readonly ushort[] sampleIntervals =
           new ushort[] { 1, 2, 5, 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };
        static readonly FlagItem ledDisableItem =
              new FlagItem(47, 0);

        /// <summary>
        /// Backed by a single flag in configData; the getter and setter touch no other state.
        /// </summary>
        public bool DisableLED
        {
            get { return ledDisableItem.Get(configData); }
            // The setter changes only the configData array, and nothing in this class sends that
            // array to the logger.
            set { ledDisableItem.Set(value, configData); }
        }
        public Usb501TC(IntPtr handle, byte[] configData)
            : base(handle, configData, new Usb500.Channels.Usb500TCChannel(configData), MAX_SAMPLES,
            sampleIntervals, false, false)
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
            // Only TCLogSetup has no predecessor; PrevSetupPage returns null for it and for any
            // unknown page.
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
                return new TCLogSetup(this);
            }
            return null;
        }


    }
}
