/*
 * Sets up the basic temperature logger with a 16384-sample memory, intervals from 10 to 43200
 * seconds and a three-page setup sequence. Navigation runs LogSetup, AlarmSetup for the
 * temperature channel, then TimeSetup, and each step builds a new page object.
 */
using USB500.Devices.Usb500.Channels;
using USB500.Setup.Pages;
using System;

namespace USB500.Devices.Usb500 {
	class Usb501 : Usb500TempDevice {
		private static readonly ushort[] sampleIntervals = {
			10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200 };

		private const int MAX_SAMPLES = 16384;

		public Usb501(IntPtr handle, byte[] configData)
			: base(handle, configData, new TempChannelTypeA(configData), MAX_SAMPLES, sampleIntervals, false, false) {
		}

		public override SetupPage FirstSetupPage {
			get {
				return new LogSetup(this);
			}
		}

		public override bool HasNextSetupPage(SetupPage current) {
			return !(current is TimeSetup);
		}

		public override SetupPage NextSetupPage(SetupPage current) {
			if (current is LogSetup) {
				return new AlarmSetup(TempChannel, "temperature");
			} else if (current is AlarmSetup) {
				return new TimeSetup(this);
			} else {
				return null;
			}
		}

		/// <summary>
		/// LogSetup is the first page; any other page reports a previous one.
		/// </summary>
		public override bool HasPrevSetupPage(SetupPage current) {
			return !(current is LogSetup);
		}

		public override SetupPage PrevSetupPage(SetupPage current) {
			if (current is TimeSetup) {
				return new AlarmSetup(TempChannel, "temperature");
			} else if (current is AlarmSetup) {
				return new LogSetup(this);
			} else {
				return null;
			}
		}
	}
}
