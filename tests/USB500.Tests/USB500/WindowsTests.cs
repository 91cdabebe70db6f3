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
	/// The download, View Data and About windows, on copies of the sample loggers.
	/// </summary>
	[Collection("Logger")]
	public class WindowsTests
	{
		public WindowsTests()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Runs action while a timer hands each modal window it opens (charts, message boxes) to
		/// answer, which closes it unless given, and returns those windows.
		/// </summary>
		internal static List<Form> ClosingDialogs(Action action, Action<Form> answer = null)
		{
			var shown = new List<Form>();
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !shown.Contains(f)).ToList())
					{
						shown.Add(form);
						(answer ?? (f => f.Close()))(form);
					}
				};
				timer.Start();
				action();
			}
			return shown;
		}

		/// <summary>
		/// Clicks one of the items of MainForm's Options menu, as the user does.
		/// </summary>
		internal static void Click(MainForm main, string item)
		{
			((ToolStripMenuItem)((MenuStrip)main.Controls["mainMenu1"]).Items["menuOptions"]).DropDownItems[item].PerformClick();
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

		/// <summary>
		/// Download Data on a USB-500 logger: OK, then Save As with the name it suggests, which
		/// lands in the CSV folder the dialog opens in, though the folder did not exist yet.
		/// </summary>
		[Fact]
		public void Usb500DownloadSavesIntoTheCsvFolderAndChartsIt()
		{
			string folder = Path.Combine(DeviceTests.UseLogger("usb502"), "Northwind Labs", "CSV");
			object settings = typeof(MainForm).Assembly.GetType("USB500.Properties.Settings").GetProperty("Default").GetValue(null);
			settings.GetType().GetProperty("DefaultCSVPath").SetValue(settings, folder);
			List<Form> shown;
			using (var main = new MainForm())
			{
				shown = ClosingDialogs(() => Click(main, "DownloadDataMenuItem"), form =>
				{
					if (form is DisplayForm)
						form.Close();
					else
						form.BeginInvoke((Action)form.Controls.Cast<Control>().OfType<Button>().First(b => b.Text.Replace("&", "") == (form is DownloadForm ? "OK" : "Save")).PerformClick);
				});
			}

			Assert.IsType<DownloadForm>(shown[0]);
			Assert.Equal(10, File.ReadAllLines(Path.Combine(folder, "Greenhouse.csv")).Length);
			Assert.True(((DisplayForm)shown.Last()).FileOpened);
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
