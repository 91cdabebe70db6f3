/*
 * Describes a current logger whose channel range is bounded at 4 and 20. The constructor reads the
 * device type from configData and builds an OldVmAChannel or NewVmAChannel, kept in vmAChannel and
 * returned by the VmAChannel override. Calibration and alarm pages get that channel, while the log
 * and time pages get the device. The wizard runs VmALogSetup, an optional VmACustomCal,
 * VmAAlarmSetup and TimeSetup.
 */
using System;
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
    /// <summary>
    /// Usb504 current logger.
    /// </summary>
    public class Usb504 : Usb500VmADevice
    {
        /// <summary>
        /// Assigned once in the constructor; all pages built by the navigation methods share this
        /// one channel object.
        /// </summary>
        VmAChannel vmAChannel;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Device handle.</param>
        /// <param name="configData">Configuration data.</param>
        public Usb504(IntPtr handle, byte[] configData)
            : base(handle, configData)
        {
            // Only the Usb504_ type code selects OldVmAChannel; any other code read from
            // configData, known or not, falls to NewVmAChannel.
            DeviceType dt = (DeviceType)Device.typeItem.Get(configData);
            switch (dt)
            {
                case DeviceType.Usb504_:
                    // Old and new channels receive identical range text and bounds, 4 and 20, so
                    // only the channel class differs between the branches.
                    vmAChannel = new OldVmAChannel(configData, "4.0 - 20.0", 4, 20);
                    break;
                default:
                    vmAChannel = new NewVmAChannel(configData, "4.0 - 20.0", 4, 20);
                    break;
            }
        }

        #region SetupPage support
        /// <summary>
        /// Property to get the first setup page.
        /// </summary>
        override public SetupPage FirstSetupPage
        {
            get { return new VmALogSetup(this); }
        }
        /// <summary>
        /// Determines if the current setup page has a following page.
        /// </summary>
        /// <param name="current">Current page.</param>
        /// <returns>true if the current page has a next page.</returns>
        override public bool HasNextSetupPage(SetupPage current)
        {
            return !(current is TimeSetup);
        }
        /// <summary>
        /// Returns the setup page following the current page.
        /// </summary>
        /// <param name="current">Current page.</param>
        /// <returns>Next page.</returns>
        override public SetupPage NextSetupPage(SetupPage current)
        {
            if (current is VmALogSetup)
            {
                // Checked at navigation time, not in the constructor, so the calibration step
                // follows the flag's current value. With the flag set, Next from logging gives
                // VmACustomCal; without it, VmAAlarmSetup.
                if (vmAChannel.CustomCalibration)
                {
                    return new VmACustomCal(vmAChannel);
                }
                return new VmAAlarmSetup(vmAChannel);
            }
            if (current is VmACustomCal)
            {
                return new VmAAlarmSetup(vmAChannel);
            }
            if (current is VmAAlarmSetup)
            {
                return new TimeSetup(this);
            }
            return null;
        }

        /// <summary>
        /// Determines if the current setup page has a previous page.
        /// </summary>
        /// <param name="current">Current page.</param>
        /// <returns>true if the current page has a previous page.</returns>
        override public bool HasPrevSetupPage(SetupPage current)
        {
            // Only VmALogSetup has no predecessor.
            return !(current is VmALogSetup);
        }

        /// <summary>
        /// Returns the setup page prior to the current page.
        /// </summary>
        /// <param name="current">Current page.</param>
        /// <returns>Previous page.</returns>
        override public SetupPage PrevSetupPage(SetupPage current)
        {
            if (current is VmACustomCal)
            {
                return new VmALogSetup(this);
            }
            if (current is VmAAlarmSetup)
            {
                // Uses the same flag as NextSetupPage, so Back from alarms retraces the forward
                // route and passes through calibration only when it was shown.
                if (vmAChannel.CustomCalibration)
                {
                    return new VmACustomCal(vmAChannel);
                }
                return new VmALogSetup(this);
            }
            if (current is TimeSetup)
            {
                // TimeSetup always steps back to the alarm page, whichever route led forward to
                // it.
                return new VmAAlarmSetup(vmAChannel);
            }
            return null;
        }
        #endregion
        #region Data Properties
        public override VmAChannel VmAChannel
        {
            get { return vmAChannel; }
        }
        #endregion
    }
}
