/*
 * Describes a voltage logger whose measuring channel is chosen at construction from the device
 * type stored in the configuration bytes. The constructor picks OldVmAChannel or NewVmAChannel,
 * keeps it in vmAChannel and exposes it through VmAChannel. Calibration and alarm pages receive
 * that channel, while the log and time pages receive the device. The wizard route is VmALogSetup,
 * then VmACustomCal only when the channel's CustomCalibration is set, then VmAAlarmSetup and
 * TimeSetup.
 */
using System;
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
    /// <summary>
    /// Usb503 voltage logger.
    /// </summary>
    public class Usb503 : Usb500VmADevice
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; every navigation call hands this
        /// same channel object to the pages it builds.
        /// </summary>
        VmAChannel vmAChannel;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Device handle.</param>
        /// <param name="configData">Configuration data.</param>
        public Usb503(IntPtr handle, byte[] configData)
            : base(handle, configData)
        {
            // The type code is read from configData before choosing. Only Usb503_ gets
            // OldVmAChannel; every other code, including unknown ones, gets NewVmAChannel.
            DeviceType dt = (DeviceType)Device.typeItem.Get(configData);
            switch (dt)
            {
                case DeviceType.Usb503_:
                    // Both channel kinds get the same range text and the same bounds, 0 and 30,
                    // matching the label.
                    vmAChannel = new OldVmAChannel(configData, "0.00 - 30.00", 0, 30);
                    break;
                default:
                    vmAChannel = new NewVmAChannel(configData, "0.00 - 30.00", 0, 30);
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
                // CustomCalibration is checked each time the user moves on, so its current value
                // decides whether the calibration step appears. For example, set gives Log, Cal,
                // Alarm, Time, and clear gives Log, Alarm, Time.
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
                // Mirrors the forward check, so Back returns to the calibration step only when
                // Next would have shown it.
                if (vmAChannel.CustomCalibration)
                {
                    return new VmACustomCal(vmAChannel);
                }
                return new VmALogSetup(this);
            }
            if (current is TimeSetup)
            {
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
