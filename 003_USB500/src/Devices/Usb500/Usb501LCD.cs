/*
 * Describes a temperature logger with a display, 16384 samples and ten sampling intervals from 10
 * to 43200 seconds. At its fastest setting, memory fills in about 45.5 hours. LCDMode maps three
 * display modes onto two configuration flags. The wizard runs four steps: LogSetup, LCDSetup, a
 * temperature AlarmSetup and TimeSetup. Each navigation call receives the page being shown and
 * returns a newly built neighbour, or null for a page outside the chain.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-501-LCD temperature logger.
   /// </summary>
   internal class Usb501LCD : Usb500TempDevice, ILCDDevice
   {
      /// <summary>
      /// Maximum data samples.
      /// </summary>
      const int MAX_SAMPLES = 16384;
      /// <summary>
      /// Sample intervals in seconds.
      /// </summary>
      static readonly ushort[] sampleIntervals =
         new ushort[] { 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };
      
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="handle">Device handle.</param>
      /// <param name="configData">Configuration data.</param>
      public Usb501LCD(System.IntPtr handle, byte[] configData)
      : base(handle, configData, new TempChannelTypeC(configData), MAX_SAMPLES,
      sampleIntervals, true, true)
      {
      }

      #region ILcdDevice Interface
      /// <summary>
      /// LCD operation mode.
      /// </summary>
      public LCDMode LCDMode
      {
         get
         {
            // Both flags are read up front from configData, because the mode depends on the pair
            // and not on either flag alone.
            bool on = LCDOnItem.Get(configData);
            bool briefly = LCDBrieflyOnItem.Get(configData);
            // For example, on=true with briefly=true gives BrieflyOn, on=true with briefly=false
            // falls through to AlwaysOn, and on=false gives AlwaysOff even if briefly is set.
            if (on)
            {
               if (briefly)
               {
                  return LCDMode.BrieflyOn;
               }
            }
            if (on)
            {
               return LCDMode.AlwaysOn;
            }
            return LCDMode.AlwaysOff;
         }
         set
         {
            // Each case writes both flags, so reading LCDMode back returns the value just set. The
            // default case handles AlwaysOff and any other enum value by clearing both.
            switch (value)
            {
               case LCDMode.AlwaysOn:
                  LCDOnItem.Set(true, configData);
                  LCDBrieflyOnItem.Set(false, configData);
                  break;
               case LCDMode.BrieflyOn:
                  LCDOnItem.Set(true, configData);
                  LCDBrieflyOnItem.Set(true, configData);
                  break;
               default:
                  LCDOnItem.Set(false, configData);
                  LCDBrieflyOnItem.Set(false, configData);
                  break;
            }
         }
      }
      #endregion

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
         // TimeSetup is the last step; every other page, recognised or not, reports a successor.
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
            return new LCDSetup(this);
         }
         // This model has a single alarm step, for TempChannel, placed after the display page.
         if (current is LCDSetup)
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
         if (current is LCDSetup)
         {
            return new LogSetup(this);
         }
         if (current is AlarmSetup)
         {
            // With only one alarm step, any AlarmSetup steps back to LCDSetup without checking its
            // channel.
            return new LCDSetup(this);
         }
         if (current is TimeSetup)
         {
            // TimeSetup returns to a newly built temperature alarm page rather than to the
            // instance shown before.
            return new AlarmSetup(TempChannel, "temperature");
         }
         return null;
      }
      #endregion
   }
}
