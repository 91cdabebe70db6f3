/*
 * Defines the base of all loggers: a native handle plus a config byte block, in which every
 * setting is a view onto fixed byte positions read and written through item helpers. Setters
 * change only the in-memory block; nothing reaches the logger until a subclass's UploadConfig
 * writes the block back. Refresh replaces the block with a fresh copy read from the device, which
 * discards unsent edits. Subclasses supply start modes, sample periods, setup page navigation,
 * upload and stop.
 */
using System;
using System.Globalization;
using System.Linq;
using USB500.Download;
using USB500.Setup.Pages;
using USB500.Utils;

namespace USB500.Devices
{
    /// <summary>
    /// The abstract base device that all devices in the system must inherit from.
    /// </summary>
    public abstract class Device : IDevice
    {
        /// <summary>
        /// The handle is passed to every DeviceManager call for this logger, and Close hands it
        /// back to DeviceManager.
        /// </summary>
        protected readonly IntPtr handle;
        /// <summary>
        /// This field is not readonly because Refresh assigns a new array; objects built earlier
        /// with the previous array keep their own reference to that array.
        /// </summary>
        protected Byte[] configData;
        
        /// <summary>
        /// Layout used here: type at 0, name at 2 (16 characters), sample rate at 28, status flags
        /// at 32 bits 8 to 11, firmware version at 48 (4 characters), serial number at 52.
        /// </summary>
        protected static readonly UCharItem typeItem = new UCharItem(0);
        protected static readonly ULongItem serialNumberItem = new ULongItem(52);
        protected static readonly StringItem versionItem = new StringItem(48, 4, false);

        protected static readonly FlagItem batteryLowFlag = new FlagItem(32, 10); //batt low status
        protected static readonly FlagItem batteryFailFlag = new FlagItem(32, 11); //batt failed
        protected static readonly FlagItem loggingStateFlag = new FlagItem(32, 8); //logging bit
        protected static readonly FlagItem unreadFlag = new FlagItem(32, 9); //unread data flag
        protected static readonly UShortItem sampleRateItem = new UShortItem(28); //sample rate
        protected static readonly StringItem nameItem = new StringItem(2, 16, true); //device name

        /// <summary>
        /// The format is built once, when the type initializes, from the culture current at that
        /// moment; with en-US it is "M/d/yyyy h:mm:ss tt".
        /// </summary>
        protected static readonly string timeFormat =
            CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
            CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        
        /// <summary>
        /// These members let a setup wizard step through pages chosen by the concrete model.
        /// </summary>
        public abstract USB500.Setup.Pages.SetupPage FirstSetupPage { get; }
        public abstract USB500.Setup.Pages.SetupPage NextSetupPage(USB500.Setup.Pages.SetupPage current);
        public abstract bool HasNextSetupPage(USB500.Setup.Pages.SetupPage current);
        public abstract USB500.Setup.Pages.SetupPage PrevSetupPage(USB500.Setup.Pages.SetupPage current);
        public abstract bool HasPrevSetupPage(USB500.Setup.Pages.SetupPage current);

        public abstract StartMode StartMode { get;}

        public abstract DateTime StartTime { get; }
        public abstract void SetStartModeImmediate();
        public abstract void SetStartModeOnButtonPress();
        public abstract void SetStartModeTimeDelay(DateTime startTime);

        public abstract SamplePeriod SamplePeriod { get; set; }
        public abstract SamplePeriod[] SamplePeriods { get; }

        public abstract LoggingStatus LoggingStatus { get; }

        public abstract void UploadConfig();
        public abstract void StopLogging();

        /// <summary>
        /// The constructor is internal, so only this assembly can create devices; the array is
        /// stored as given, not copied.
        /// </summary>
        internal Device(IntPtr handle, byte[] configData)
        {
            this.handle = handle;
            this.configData = configData;
        }

        #region Public Methods
        
        /// <summary>
        /// Closes this device and releases all resources used by it.
        /// </summary>
        public void Close()
        {
            DeviceManager.CloseDevice(handle);    
        }

        /// <summary>
        /// Gets the type of this device.
        /// </summary>
        public DeviceType Type
        {
            get
            {
                // The raw type byte is cast directly, so a value with no matching enum member
                // still yields a DeviceType, which ModelName reports as "Unknown".
                return (DeviceType)typeItem.Get(configData);
            }
        }

        /// <summary>
        /// Updates the configuration settings of this device with those in the device itself.
        /// </summary>
        public void Refresh()
        {
            // This reads the live config from the logger and drops any local edits not yet
            // uploaded.
            configData = DeviceManager.GetConfig(handle);
        }

        /// <summary>
        /// Gets the name of this device.
        /// </summary>
        public string Name 
        {
            get
            {
                return nameItem.Get(configData);
            }
            set
            {
                // Only the local buffer changes; the name reaches the logger when UploadConfig
                // writes the block.
                nameItem.Set(value, configData);
            }
        }

        /// <summary>
        /// Gets the current status of the batteries incide this device.
        /// </summary>
        public BatteryStatus BatteryStatus
        {
            get
            {
                // Failed is checked first, so a logger with both battery flags set reports Failed
                // rather than Low.
                if (batteryFailFlag.Get(configData))
                    return BatteryStatus.Failed;

                if(batteryLowFlag.Get(configData))
                    return BatteryStatus.Low;

                return BatteryStatus.Okay;
            }
        }

        /// <summary>
        /// Gets the version of this device's firmware.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return versionItem.Get(configData);
            }
        }

        /// <summary>
        /// Gets the serial number of this device.
        /// </summary>
        public ulong SerialNumber
        {
            get
            {
                return serialNumberItem.Get(configData);
            }
        }

        #endregion

        public override string ToString()
        {
            return ModelName;
        }

        /// <summary>
        /// Gets the name of the device's model.
        /// </summary>
        public string ModelName
        {
            get
            {
                // Several type codes, the ones ending in an underscore, map to the same model name
                // as their plain counterparts.
                switch (Type)
                {
                    case DeviceType.Usb501_:
                    case DeviceType.Usb501:
                        return "USB-501";
                    case DeviceType.Usb502:
                        return "USB-502";
                    case DeviceType.Usb503:
                    case DeviceType.Usb503_:
                        return "USB-503";
                    case DeviceType.Usb504_:
                    case DeviceType.Usb504:
                        return "USB-504";
                    case DeviceType.Usb501LT:
                        return "USB-501-LT";
                    case DeviceType.Usb501TC:
                        return "USB-501-TC";
                    case DeviceType.Usb502LCD:
                        return "USB-502-LCD";
                    case DeviceType.Usb502Plus:
                        return "USB-502-PLUS";
                    case DeviceType.Usb501Pro:
                        return "USB-501-PRO";
                    case DeviceType.Usb501TCLCD:
                        return "USB-501-TC-LCD";
                    case DeviceType.Usb502LCDPlus:
                        return "USB-502-LCD-PLUS";
                    case DeviceType.Usb505:
                        return "USB-505";
                    case DeviceType.Usb501RCG:
                        return "USB-501-RCG";
                    case DeviceType.Usb501LCD_:
                    case DeviceType.Usb501LCD:
                        return "USB-501-LCD";
                    case DeviceType.Usb601:
                        return "USB-601";
                    case DeviceType.Usb602:
                        return "USB-602";
                    case DeviceType.Usb603:
                        return "USB-603";
                    default:
                        return "Unknown";
                    
                }
            }
        }

        /// <summary>
        /// Returns true if the device's unread data flag is set.
        /// </summary>
        public bool HasUnreadData
        {
            get
            {
                // This reflects the config as it was last read or edited locally, not a live query
                // of the logger.
                return Device.unreadFlag.Get(configData);
            }
        }
    }
}
