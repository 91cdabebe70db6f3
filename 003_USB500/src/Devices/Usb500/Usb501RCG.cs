/*
 * Describes a temperature logger with 32512 samples and intervals from 1 to 43200 seconds. It uses
 * a TempChannelTypeC channel and passes false, then true, as the base constructor's two flags. Its
 * setup wizard is a three-page chain: LogSetup, a temperature AlarmSetup and TimeSetup. Navigation
 * calls take the page on show and return a newly built neighbour or null.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-501-RCG temperature logger.
   /// </summary>
   internal class Usb501RCG : Usb500TempDevice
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
      /// Constructor.
      /// </summary>
      /// <param name="handle">Device handle.</param>
      /// <param name="configData">Configuration data.</param>
      public Usb501RCG(System.IntPtr handle, byte[] configData)
      : base(handle, configData, new TempChannelTypeC(configData), MAX_SAMPLES,
      sampleIntervals, false, true)
      {
      }

      #region SetupPage support

      /// <summary>
      /// Property to get the first setup page.
      /// </summary>
      override public SetupPage FirstSetupPage
      {
         // LogSetup is built from the device itself; the alarm page that follows receives only
         // TempChannel.
         get { return new LogSetup(this); }
      }

      /// <summary>
      /// Determines if the current setup page has a following page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>true if the current page has a next page.</returns>
      override public bool HasNextSetupPage(SetupPage current)
      {
         // Only TimeSetup ends the chain. Any other page, even an unrecognised one, reports a
         // successor, though NextSetupPage returns null for it.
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
            return new TimeSetup(this);
         }
         // TimeSetup and unknown page types give null.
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
         // Backwards, the chain runs from TimeSetup to the temperature alarm page to LogSetup;
         // anything else gives null.
         if (current is TimeSetup)
         {
            return new AlarmSetup(TempChannel, "temperature");
         }
         if (current is AlarmSetup)
         {
            return new LogSetup(this);
         }
         return null;
      }
      #endregion
   }
}
