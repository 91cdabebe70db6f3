using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using USB500.Devices;
using USB500.Devices.Usb500;
using USB500.Devices.Usb600;
using USB500.Setup;
using USB500.Setup.Pages;
using USB500.Utils;

namespace USB500.Tests
{
	/// <summary>
	/// Drives the setup wizard through a sample logger's pages and reads back the configuration
	/// image the driver stand-in stored.
	/// </summary>
	[Collection("Logger")]
	public class WizardTests
	{
		private WizardForm wizard;
		/// <summary>
		/// How many messages the last Press closed.
		/// </summary>
		private int Messages;

		/// <summary>
		/// Opens a fresh copy of a sample logger.
		/// </summary>
		private static Device Open(string sample)
		{
			DeviceTests.UseLogger(sample);
			return DeviceTests.Open();
		}

		/// <summary>
		/// Closes the device and opens the logger again, so its properties come from the image the
		/// stand-in stored.
		/// </summary>
		private static Device Reopen(Device device)
		{
			device.Close();
			return DeviceTests.Open();
		}

		private SetupPage Start(Device device)
		{
			wizard = new WizardForm(device);
			wizard.Show();
			return Page;
		}

		private SetupPage Page
		{
			get { return (SetupPage)Get<Panel>("pagePanel").Controls[0]; }
		}

		private T Get<T>(string name) where T : Control
		{
			return (T)wizard.Controls.Find(name, true).Single();
		}

		private SetupPage Next()
		{
			return Press("nextButton");
		}

		/// <summary>
		/// Clicks a wizard button and closes any message the page shows; returns the page on
		/// screen afterwards, or null once the wizard has closed.
		/// </summary>
		private SetupPage Press(string button)
		{
			int messages = 0;
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) => {
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != wizard).ToArray()) {
					messages++;
					f.Close();
				}
			};
			timer.Start();
			Get<Button>(button).PerformClick();
			timer.Stop();
			Messages = messages;
			return wizard.IsDisposed ? null : Page;
		}

		[Fact]
		public void Usb502PagesReachTheLogger()
		{
			Device device = Open("usb502");
			Assert.IsType<LogSetup>(Start(device));
			Get<TextBox>("nameTextBox").Text = "Freezer 2";
			Get<RadioButton>("celsiusRadioButton").Checked = true;
			var temp = Assert.IsType<AlarmSetup>(Next());
			Get<CheckBox>("highCheckBox").Checked = true;
			Get<NumericUpDown>("highUpDown").Value = 25.5m;
			Get<CheckBox>("lowCheckBox").Checked = false;
			var humid = Assert.IsType<AlarmSetup>(Next());
			Assert.NotSame(temp.Channel, humid.Channel);
			Get<CheckBox>("lowCheckBox").Checked = true;
			Get<NumericUpDown>("lowUpDown").Value = 20;
			Get<CheckBox>("highCheckBox").Checked = false;
			Assert.IsType<TimeSetup>(Next());
			Get<RadioButton>("immediateRadioButton").Checked = true;
			Assert.Null(Next());

			var logger = (Usb500HumidityDevice)Reopen(device);
			Assert.Equal("Freezer 2", logger.Name);
			Assert.Equal(TempUnits.Celsius, logger.TempUnits);
			Assert.True(logger.TempChannel.HighAlarmEnabled);
			Assert.Equal(25.5, logger.TempChannel.HighAlarmLevel);
			Assert.False(logger.TempChannel.LowAlarmEnabled);
			Assert.True(logger.HumidChannel.LowAlarmEnabled);
			Assert.Equal(20, logger.HumidChannel.LowAlarmLevel);
			Assert.Equal(LoggingStatus.Logging, logger.LoggingStatus);
			logger.Close();
		}

		[Fact]
		public void CancelWritesNothing()
		{
			Device device = Open("usb502");
			string name = device.Name;
			Start(device);
			Get<TextBox>("nameTextBox").Text = "Changed";
			Next();
			Press("cancelButton");

			Device logger = Reopen(device);
			Assert.Equal(name, logger.Name);
			logger.Close();
		}

		/// <summary>
		/// CustomCalibration decides whether the calibration page follows the log page, and a
		/// calibration the channel refuses keeps the user on it. A logger never calibrated has no
		/// points to rescale its alarm levels through when the flag is turned on.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Usb503CalibrationPageFollowsTheFlag(bool calibrated)
		{
			string dir = DeviceTests.UseLogger("usb503");
			if (!calibrated)
				File.AppendAllText(Path.Combine(dir, "config.hex"), "002e: 00\n004c: 00\n0054: 00\n005c: 00\n0064: 00\n0070: 31 36 2e 35 00\n0078: 36 2e 32 35 00\n");
			Device device = DeviceTests.Open();
			Start(device);
			Get<CheckBox>("customCalCheckBox").Checked = false;
			Assert.IsType<VmAAlarmSetup>(Next());
			Assert.IsType<VmALogSetup>(Press("backButton"));
			Get<CheckBox>("customCalCheckBox").Checked = true;
			Assert.IsType<VmACustomCal>(Next());
			Get<NumericUpDown>("input1UpDown").Value = 1;
			Get<NumericUpDown>("input2UpDown").Value = 1;
			Assert.IsType<VmACustomCal>(Next());
			Assert.Equal(1, Messages);
			Get<NumericUpDown>("input2UpDown").Value = 5;
			Get<NumericUpDown>("output1UpDown").Value = 0;
			Get<NumericUpDown>("output2UpDown").Value = 400;
			Get<TextBox>("unitsTextBox").Text = "kPa";
			Assert.IsType<VmAAlarmSetup>(Next());
			Get<CheckBox>("highCheckBox").Checked = true;
			Get<NumericUpDown>("highUpDown").Value = 2500;
			Get<NumericUpDown>("lowUpDown").Value = 100;
			Assert.IsType<TimeSetup>(Next());
			Assert.Null(Next());

			var logger = (Usb500VmADevice)Reopen(device);
			Assert.True(logger.VmAChannel.CustomCalibration);
			Assert.Equal(5, logger.VmAChannel.CalibrationInput2);
			Assert.Equal(400, logger.VmAChannel.CalibrationOutput2);
			Assert.Equal("kPa", logger.VmAChannel.Units);
			Assert.True(logger.VmAChannel.HighAlarmEnabled);
			Assert.Equal(2500, logger.VmAChannel.HighAlarmLevel, 1);
			Assert.Equal(100, logger.VmAChannel.LowAlarmLevel, 1);
			logger.Close();
		}

		[Fact]
		public void Usb505ContactInputSkipsTheRangePage()
		{
			Device device = Open("usb505");
			Start(device);
			Get<RadioButton>("periodCountRadioButton").Checked = true;
			Assert.IsType<EventDetails>(Next());
			Get<RadioButton>("voltageRadioButton").Checked = true;
			Assert.IsType<InputRange>(Next());
			Assert.IsType<EventDetails>(Press("backButton"));
			Get<RadioButton>("contactRadioButton").Checked = true;
			Get<RadioButton>("fallingRadioButton").Checked = true;
			Get<NumericUpDown>("countPeriodUpDown").Value = 120;
			Assert.IsType<TimeSetup>(Next());
			Assert.Null(Next());

			var logger = (Usb505)Reopen(device);
			Assert.Equal(EventMode.PeriodCount, logger.Mode);
			Assert.Same(InputType.None_Relay, logger.InputType);
			Assert.Equal(Edge.Falling, logger.TriggerEdge);
			Assert.Equal(TimeSpan.FromSeconds(120), logger.CountPeriod);
			logger.Close();
		}

		/// <summary>
		/// A disabled channel's alarm page is left out, and a threshold start is saved on the
		/// channel chosen from the device's own items.
		/// </summary>
		[Fact]
		public void Usb603SkipsDisabledChannelAndStartsOnThreshold()
		{
			Device device = Open("usb603");
			Start(device);
			Get<CheckBox>("ch1EnabledCheckBox").Checked = false;
			Get<CheckBox>("ch2EnabledCheckBox").Checked = true;
			Get<CheckBox>("ch1OffsetCheckBox").Checked = false;
			Get<CheckBox>("ch2OffsetCheckBox").Checked = false;
			Get<RadioButton>("celsiusRadioButton").Checked = true;
			Assert.IsType<Usb600LCDSetup>(Next());
			var alarm = Assert.IsType<AlarmSetup>(Next());
			Assert.Same(((Usb603)device).Channels[1], alarm.Channel);
			Assert.IsType<AdvancedAlarmSetup>(Next());
			Get<NumericUpDown>("ch2HighDelayUpDown").Value = 3;
			Assert.IsType<Usb600MultiChannelTimeSetup>(Next());
			Get<RadioButton>("thresholdRadioButton").Checked = true;
			var channels = Get<ComboBox>("channelComboBox");
			channels.SelectedIndex = 1;
			Get<ComboBox>("modeComboBox").SelectedItem = ThresholdMode.Below;
			Get<NumericUpDown>("levelUpDown").Value = 5;
			Assert.Null(Next());

			var logger = (Usb603)Reopen(device);
			Assert.False(logger.Channels[0].Enabled);
			Assert.Equal(3, logger.Channels[1].HighAlarmDelayReadings);
			Assert.Equal(StartMode.Threshold, logger.StartMode);
			Assert.Same(ThresholdMode.None, logger.Channels[0].ThresholdMode);
			Assert.Same(ThresholdMode.Below, logger.Channels[1].ThresholdMode);
			Assert.Equal(5, logger.Channels[1].ThresholdLevel);
			logger.Close();
		}
	}
}
