using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using USB500.Devices.Usb500;
using USB500.Devices.Usb600;
using USB500.Download;

namespace USB500.Tests
{
	/// <summary>
	/// The 600 download, View Data and About windows, on copies of the sample loggers.
	/// </summary>
	[Collection("Logger")]
	public class WindowsTests
	{
		public WindowsTests()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Runs action while a timer closes every modal window it opens (charts, message boxes),
		/// and returns those windows.
		/// </summary>
		private static List<Form> ClosingDialogs(Action action)
		{
			var shown = new List<Form>();
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						shown.Add(form);
						form.Close();
					}
				};
				timer.Start();
				action();
			}
			return shown;
		}

		[Fact]
		public void Usb600DownloadWritesTheSessionsCsvIntoANewFolderAndChartsIt()
		{
			string folder = Path.Combine(DeviceTests.UseLogger("usb602"), "csv");
			var device = (Usb600Device)DeviceTests.Open();
			List<Form> shown;
			using (var form = new Usb600DownloadForm(device))
			{
				form.Show();
				form.Controls.Find("folderTextBox", true)[0].Text = folder;
				shown = ClosingDialogs(((Button)form.Controls.Find("okButton", true)[0]).PerformClick);
			}

			SessionInfo session = device.Sessions[0];
			Assert.Equal(device.BuildCSVString(session), File.ReadAllText(Path.Combine(folder, session.FileName)));
			Assert.True(((DisplayForm)shown.Single()).FileOpened);
		}

		[Fact]
		public void DisplayFormOpensA505PeriodCountFile()
		{
			string file = Path.Combine(DeviceTests.UseLogger("usb505"), "counts.csv");
			var device = (Usb505)DeviceTests.Open();
			device.Mode = EventMode.PeriodCount;
			device.CountPeriod = TimeSpan.FromMinutes(1);
			device.SaveData(file);

			using (var display = new DisplayForm())
			{
				Assert.Empty(ClosingDialogs(() => display.DisplayFileName = file));
				Assert.True(display.FileOpened);
			}
		}

		[Fact]
		public void AboutShowsProductVersionAndCopyright()
		{
			using (var about = new HelpAboutForm())
			{
				about.Show();
				string[] texts = about.Controls.Cast<Control>().Select(c => c.Text).ToArray();
				Assert.Contains("USB-500/600 Series Data Logger Software", texts);
				Assert.Contains("Version " + typeof(HelpAboutForm).Assembly.GetName().Version, texts);
				Assert.Contains("Copyright © Northwind Labs", texts);
			}
		}
	}
}
