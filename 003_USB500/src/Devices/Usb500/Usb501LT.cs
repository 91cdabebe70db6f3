/*
 * Describes a temperature logger with a 4096-sample memory and only four sampling intervals, 900
 * to 7200 seconds. At one sample per interval, memory fills in about 42.7 days at the shortest
 * interval and 341.3 days at the longest. Its setup wizard is a fixed three-page chain: LogSetup,
 * then a temperature AlarmSetup, then TimeSetup. The wizard walks it by passing the page it is
 * showing to HasNextSetupPage/NextSetupPage or HasPrevSetupPage/PrevSetupPage. Every navigation
 * call builds a new page object, so no page instance is reused when the user moves back and forth.
 */
using System;
using System.Windows.Forms;
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-501-LT temperature logger.
   /// </summary>
   internal class Usb501LT : Usb500TempDevice
   {
      /// <summary>
      /// Maximum data samples.
      /// </summary>
      const int MAX_SAMPLES = 4096;
      /// <summary>
      /// Sample intervals in seconds.
      /// </summary>
      static readonly UInt16[] sampleIntervals =
         new UInt16[] { 900, 1800, 3600, 7200 };

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="handle">Device handle.</param>
      /// <param name="configData">Configuration data.</param>
      public Usb501LT(IntPtr handle, byte[] configData)
      : base(handle, configData, new TempChannelUsb501LT(configData), MAX_SAMPLES,
      sampleIntervals, false, false)
      {
      }

      #region SetupPage support

      /// <summary>
      /// Property to get the first setup page.
      /// </summary>
      override public SetupPage FirstSetupPage
      {
         // LogSetup is built from the device itself, while the alarm page that follows receives
         // only TempChannel and a label.
         get { return new LogSetup(this); }
      }

      /// <summary>
      /// Determines if the current setup page has a following page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>true if the current page has a next page.</returns>
      override public bool HasNextSetupPage(SetupPage current)
      {
         // TimeSetup is the only dead end, so any other page reports a successor, even one that
         // NextSetupPage does not recognise.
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
         // TimeSetup and any page type outside the chain give null.
         return null;
      }

      /// <summary>
      /// Determines if the current setup page has a previous page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>true if the current page has a previous page.</returns>
      override public bool HasPrevSetupPage(SetupPage current)
      {
         // Mirrors HasNextSetupPage: only LogSetup, the first page, has nothing before it.
         return !(current is LogSetup);
      }

      /// <summary>
      /// Returns the setup page prior to the current page.
      /// </summary>
      /// <param name="current">Current page.</param>
      /// <returns>Previous page.</returns>
      override public SetupPage PrevSetupPage(SetupPage current)
      {
         // Walks the chain backwards, from TimeSetup to the temperature alarm page and from that
         // page to LogSetup; anything else gives null.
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
