/*
 * The alarm page of a USB-500 thermocouple logger. The alarm range of its channel follows the
 * thermocouple type, which TCLogSetup has written before this page is built.
 */
using USB500.Devices.Usb500;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the alarms of a thermocouple logger.
    /// </summary>
    public class TCAlarmSetup : AlarmSetup
    {
        public TCAlarmSetup(Usb500TCDevice device)
            : base(device.TCChannel, "temperature")
        {
        }
    }
}
