/*
 * Describes a temperature logger with a 32512-sample memory and thirteen sampling intervals from 1
 * to 43200 seconds. At one sample per interval, memory fills in about 9 hours at 1 second and in
 * 16256 days at 43200 seconds. Its setup wizard runs through four pages: ProAgreement, LogSetup, a
 * temperature AlarmSetup and TimeSetup. Each navigation method takes the page currently shown and
 * returns a freshly built neighbour or null. The Has... checks mark ProAgreement and TimeSetup as
 * the two ends.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-501-Pro temperature logger.
   /// </summary>
   public class Usb501Pro : Usb500TempDevice
   {
      /// <summary>
      /// Maximum data samples.
      /// </summary>
      const int MAX_SAMPLES = 32512;
      /// <summary>
      /// Sample intervals in seconds.
      /// </summary>
      static readonly ushort[] sampleIntervals =
         new ushort[] { 1, 2, 5, 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };

      /// <summary>
      /// These are static and readonly, so one descriptor of each kind serves every instance and
      /// cannot be replaced once the type is initialised. Being protected, they are also reachable
      /// from derived classes.
      /// </summary>
      protected static readonly UShortItem highAlarmLevelItem = new UShortItem(34);
      protected static readonly UShortItem lowAlarmLevelItem = new UShortItem(56);

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="handle">Device handle.</param>
      /// <param name="configData">Configuration data.</param>
      public Usb501Pro(System.IntPtr handle, byte[] configData)
      : base(handle, configData, new TempChannelUsb501Pro(configData), MAX_SAMPLES,
      sampleIntervals, false, false)
      {
      }

      #region SetupPage support

      /// <summary>
      /// Property to get the first setup page.
      /// </summary>
      override public SetupPage FirstSetupPage
      {
         // ProAgreement is constructed without the device, so nothing from this logger reaches it
         // through its constructor.
         get { return new ProAgreement(); }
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
         // The chain starts at ProAgreement, so here the logging page comes second rather than
         // first.
         if (current is ProAgreement)
         {
            return new LogSetup(this);
         }
         if (current is LogSetup)
         {
            return new AlarmSetup(TempChannel, "temperature");
         }
         if (current is AlarmSetup)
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
         // Only ProAgreement has no predecessor, which lets LogSetup step back to it.
         return !(current is ProAgreement);
      }

      /// <summary>
      /// Returns the setup page prior to the current page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>Previous page.</returns>
      override public SetupPage PrevSetupPage(SetupPage current)
      {
         if (current is TimeSetup)
         {
            return new AlarmSetup(TempChannel, "temperature");
         }
         if (current is AlarmSetup)
         {
            return new LogSetup(this);
         }
         if (current is LogSetup)
         {
            // The last backward step; TimeSetup reaches here only after passing through the alarm
            // and log pages.
            return new ProAgreement();
         }
         return null;
      }
      #endregion
   }
}
