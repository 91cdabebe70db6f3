/*
 * Describes temperature and humidity loggers sharing one 16384-sample layout and ten intervals
 * from 10 to 43200 seconds. The caller's isPlusModel flag is passed straight to the base class as
 * its last argument. The wizard runs LogSetup, a temperature AlarmSetup, a humidity AlarmSetup,
 * then TimeSetup. Both alarm steps share one page type, so navigation tells them apart by the
 * channel each page holds.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-502-E, USB-502-A and USB-502-P temperature and humidity loggers.
   /// </summary>
   internal class Usb502 : Usb500HumidityDevice
   {
      /// <summary>
      /// Maximum data samples.
      /// </summary>
      const int MAX_SAMPLES = 16384;
      /// <summary>
      /// Sample intervals in seconds (USB502A, USB502E).
      /// </summary>
      static readonly ushort[] sampleIntervals =
         new ushort[] { 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="handle">Device handle.</param>
      /// <param name="configData">Configuration data.</param>
      /// <param name="isPlusModel">true if it is a USB-502-P model.</param>
      public Usb502(System.IntPtr handle, byte[] configData, bool isPlusModel)
      : base(handle, configData, new TempChannelTypeA(configData), MAX_SAMPLES,
      sampleIntervals, false, isPlusModel)
      {
      }

      #region SetupPage support

      /// <summary>
      /// Property to get the first setup page.
      /// </summary>
      override public SetupPage FirstSetupPage
      {
         get { return new LogSetup(this); }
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
         if (current is LogSetup)
         {
            return new AlarmSetup(TempChannel, "temperature");
         }
         if (current is AlarmSetup)
         {
            // The type test guarantees the cast succeeds. Comparing the page's Channel with
            // TempChannel shows which alarm step is on screen.
            AlarmSetup a = (AlarmSetup)current;
            // For example, Next from the temperature alarm page gives the humidity alarm page.
            // From the humidity page, or from an alarm page on any other channel, it gives
            // TimeSetup.
            if (a.Channel == TempChannel)
            {
               return new AlarmSetup(HumidChannel, "humidity");
            }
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
         // Only LogSetup has no predecessor.
         return !(current is LogSetup);
      }

      /// <summary>
      /// Returns the setup page prior to the current page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>Previous page.</returns>
      override public SetupPage PrevSetupPage(SetupPage current)
      {
         if (current is AlarmSetup)
         {
            AlarmSetup a = (AlarmSetup)current;
            // Backwards, the humidity alarm page returns to temperature, and any other alarm page
            // returns straight to LogSetup.
            if (a.Channel == HumidChannel)
            {
               return new AlarmSetup(TempChannel, "temperature");
            }
            return new LogSetup(this);
         }
         if (current is TimeSetup)
         {
            // TimeSetup steps back to the humidity alarm page, which is the last alarm step going
            // forward.
            return new AlarmSetup(HumidChannel, "humidity");
         }
         return null;
      }
      #endregion
   }
}
