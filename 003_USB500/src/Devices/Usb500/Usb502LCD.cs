/*
 * Describes a temperature and humidity logger with a display, holding 16384 samples at intervals
 * from 1 to 43200 seconds. LCDMode packs three display modes into two configuration flags, "on"
 * and "briefly on". The wizard runs five steps: LogSetup, LCDSetup, a temperature AlarmSetup, a
 * humidity AlarmSetup, then TimeSetup. Both alarm steps are the same page type, so navigation
 * tells them apart by the channel each page was built with.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;

namespace USB500.Devices.Usb500
{
   /// <summary>
   /// USB-502-LCD temperature and humidity logger.
   /// </summary>
   public class Usb502LCD : Usb500HumidityDevice, ILCDDevice
   {
      /// <summary>
      /// Maximum data samples.
      /// </summary>
      const int MAX_SAMPLES = 16384;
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
      public Usb502LCD(System.IntPtr handle, byte[] configData)
      : base(handle, configData, new TempChannelTypeA(configData), MAX_SAMPLES,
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
            bool on = LCDOnItem.Get(configData);
            bool briefly = LCDBrieflyOnItem.Get(configData);
            // The flags decode as follows: on with briefly gives BrieflyOn, on alone gives
            // AlwaysOn, and off gives AlwaysOff whatever briefly holds. For example, a stored pair
            // of off and briefly reads back as AlwaysOff.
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
            // Every branch writes both flags, so a stale briefly flag never survives a mode
            // change. The default branch catches AlwaysOff and any other value and clears both
            // flags.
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
            // The display settings come second, between logging and the two alarm steps.
            return new LCDSetup(this);
         }
         if (current is LCDSetup)
         {
            return new AlarmSetup(TempChannel, "temperature");
         }
         if (current is AlarmSetup)
         {
            // The type test above guarantees this cast succeeds. The page's Channel is then
            // compared with TempChannel to learn which of the two alarm steps is showing.
            AlarmSetup a = (AlarmSetup)current;
            // The temperature alarm step leads to the humidity step; any other alarm page, the
            // humidity one included, leads to TimeSetup.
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
         // Only LogSetup lacks a predecessor.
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
            AlarmSetup a = (AlarmSetup)current;
            // Going backwards, the humidity alarm step returns to temperature, and any other alarm
            // page returns to LCDSetup.
            if (a.Channel == HumidChannel)
            {
               return new AlarmSetup(TempChannel, "temperature");
            }
            return new LCDSetup(this);
         }
         if (current is TimeSetup)
         {
            // TimeSetup always steps back to the humidity alarm page, which is the last alarm step
            // going forward.
            return new AlarmSetup(HumidChannel, "humidity");
         }
         return null;
      }
      #endregion
   }
}
