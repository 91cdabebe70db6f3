/*
 * Builds thermocouple loggers. The thermocouple channel is handed to the temperature base as its
 * temperature channel and also kept here with its concrete type, so the thermocouple type can be
 * read and set. Changes reach the logger only after UploadConfig.
 */
using System;
using USB500.Utils;
using USB500.Download;
using USB500.Devices.Usb500.Channels;
using USB500.Devices.Channels;

namespace USB500.Devices.Usb500
{
    public abstract class Usb500TCDevice : Usb500TempDevice
    {
        private Usb500TCChannel tcChannel;

        public Usb500TCDevice(IntPtr handle, byte[] configData, Usb500TCChannel tcChannel, uint maxSamples, ushort[] sampleIntervals,
            bool supportsPushToStart, bool supportsRollover)
            : base(handle, configData, tcChannel, maxSamples, sampleIntervals, supportsPushToStart, supportsRollover)
        {
            // This is the same instance the base class uses for CSV output, so thermocouple and
            // temperature settings act on one object.
            this.tcChannel = tcChannel;
        }

        public ITCChannel TCChannel
        {
            get
            {
                return tcChannel;
            }
        }

        /// <summary>
        /// Gets or sets the thermocouple type. If you set a new value, you must call
        /// the <see cref="USB500.Devices.Device.UploadConfig">UploadConfig</see> method for the changes to take effect.
        /// </summary>
        public TCType TCType
        {
            get
            {
                return tcChannel.TCType;
            }
            set
            {
                // Only the channel changes here; the new type is written to the logger by
                // UploadConfig.
                tcChannel.TCType = value;
            }
        }
    }
}
