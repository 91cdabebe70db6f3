/*
 * Opens MainForm's View Status on a copy of each sample logger and compares the visible label
 * texts against lists of texts expected and not expected. ViewStatus lets ClosingDialogs catch the
 * modal window the click opens, collects its labels and closes it, so the click returns. The
 * event-mode test uploads new settings first and then opens the window again, which shows that the
 * window reads the logger itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using USB500.Devices.Usb500;

namespace USB500.Tests
{
	/// <summary>
	/// Opens the status windows through MainForm's View Status, on copies of the sample loggers.
	/// </summary>
	[Collection("Logger")]
	public class StatusTests
	{
		public StatusTests()
		{
			// This culture makes texts like "1.20" and "0.0 %" come out the same on any machine.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Runs MainForm's View Status and returns the texts of the labels the window it opens shows.
		/// </summary>
		private static List<string> ViewStatus()
		{
			var texts = new List<string>();
			using (var main = new MainForm())
			{
				// The callback runs on a timer tick while the window is open, since the click does
				// not return until the window is closed.
				WindowsTests.ClosingDialogs(() => WindowsTests.Click(main, "ViewStatusMenuItem"), window =>
				{
					// A stack walks the whole control tree, so labels nested inside panels and
					// groups are found too.
					var controls = new Stack<Control>(new Control[] { window });
					while (controls.Count > 0)
					{
						Control c = controls.Pop();
						// Only visible labels count, so a row the window hides counts as not
						// shown.
						if (c is Label && c.Visible)
							texts.Add(c.Text);
						foreach (Control child in c.Controls)
							controls.Push(child);
					}
					// Closing the window ends its modal loop and lets the click return.
					window.Close();
				});
			}
			return texts;
		}

		[Theory]
		[InlineData("usb502", new[] { "USB-502", "Greenhouse", "Logging", "Immediate", "1 minute (11 days)", "5", "10502001", "1.20", "Okay",
			"Temperature", "30.0°C", "Humidity", "80.0%rh", "Disabled" }, new[] { "Thermocouple Type:", "LCD Mode:", "LED:" })]
		[InlineData("usb602", new[] { "USB-602", "Cold store", "Logging", "1 minute (5 months)", "6", "10602001", "3.05",
			"Temperature", "77°F", "Humidity", "%rh" }, new[] { "3" })]
		[InlineData("usb503", new[] { "USB-503", "Tank pressure", "Stopped", "10 seconds (90 hours)", "4", "10503001",
			"0 V = 0 psi, 30 V = 150 psi", "Input", "120.0psi", "20.0psi", "psi" }, new[] { "Humidity" })]
		[InlineData("usb505", new[] { "USB-505", "Door", "Logging", "10505001", "1.07", "Memory Usage:", "0.0 %", "State Change",
			"0V - 5V", "Falling/Rising Edge", "Enabled" }, new[] { "Count Period:", "Channel" })]
		public void StatusWindowShowsTheLoggersImage(string logger, string[] shown, string[] hidden)
		{
			DeviceTests.UseLogger(logger);
			List<string> texts = ViewStatus();
			foreach (string text in shown)
				Assert.Contains(text, texts);
			foreach (string text in hidden)
				Assert.DoesNotContain(text, texts);
		}

		[Fact]
		public void StatusOfAnUnsupportedLoggerSaysSo()
		{
			// After a line is appended to the copy's configuration, exactly one window opens, and
			// it shows only "No Status Information".
			File.AppendAllText(Path.Combine(DeviceTests.UseLogger("usb503"), "config.hex"), "0000: 63\n");
			using (var main = new MainForm())
				Assert.Equal("No Status Information", WindowsTests.ClosingDialogs(() => WindowsTests.Click(main, "ViewStatusMenuItem")).Single().Text);
		}

		[Fact]
		public void EventStatusReadingsFollowTheMode()
		{
			DeviceTests.UseLogger("usb505");
			var device = (Usb505)DeviceTests.Open();
			device.Mode = EventMode.PeriodCount;
			device.CountPeriod = TimeSpan.FromMinutes(1);
			// The upload goes to the copy, so the status window that opens next reads the new mode
			// from it.
			device.UploadConfig();
			List<string> texts = ViewStatus();
			Assert.Contains("Count Period:", texts);
			Assert.Contains("00:01:00", texts);
			Assert.Contains("Readings:", texts);
			Assert.Contains("4", texts);

			device.Mode = EventMode.Totalize;
			device.UploadConfig();
			texts = ViewStatus();
			Assert.Contains("Count Total:", texts);
			// In Totalize mode the Count Period row is gone, and a count total takes its place.
			Assert.Contains("60", texts);
			Assert.DoesNotContain("Count Period:", texts);
		}
	}
}
