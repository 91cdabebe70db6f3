/*
 * Runs each logger model against its own copy of a sample logger. UseLogger copies the files and
 * sets USB500_LOGGER to the copy, and Open then reads a device through the internal DeviceManager
 * by reflection. Each model test reads the status, saves the data as CSV, and checks the lines. It
 * then changes settings, uploads them, and opens the device again to see them come back. The last
 * tests cover unit conversion, number formatting, BCD and sample-period labels directly. The
 * "Logger" collection keeps tests that share the process-wide variable from running in parallel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;
using USB500.Devices;
using USB500.Devices.Channels;
using USB500.Devices.Usb500;
using USB500.Devices.Usb500.Channels;
using USB500.Devices.Usb600;
using USB500.Utils;

namespace USB500.Tests
{
	/// <summary>
	/// Runs the device classes on copies of the sample loggers in stubs/loggers, served by the
	/// driver stand-in from the folder named by USB500_LOGGER.
	/// </summary>
	[Collection("Logger")]
	public class DeviceTests
	{
		public DeviceTests()
		{
			// xUnit creates a new instance for each test, so every test runs under the invariant
			// culture; this makes numbers like "20.0" and DateTime.Parse behave the same on any
			// machine.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Points the stand-in at a fresh copy of a sample logger and returns the copy's folder.
		/// </summary>
		internal static string UseLogger(string name)
		{
			// The loop walks up from the test binaries to the first folder that holds
			// stubs/loggers.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "stubs", "loggers")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			// A GUID name gives each test its own copy, so uploads never change the samples or
			// another test's files.
			string copy = Path.Combine(Path.GetTempPath(), "usb500-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(copy);
			foreach (string file in Directory.GetFiles(Path.Combine(dir, "stubs", "loggers", name)))
				File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
			// This sets a process-wide variable, which the next Open reads.
			Environment.SetEnvironmentVariable("USB500_LOGGER", copy);
			return copy;
		}

		/// <summary>
		/// DeviceManager.GetFirstDevice, as MainForm calls it; the class is internal.
		/// </summary>
		internal static Device Open()
		{
			// The type is looked up by name because it cannot be referenced from here.
			Type manager = typeof(Device).Assembly.GetType("USB500.Devices.DeviceManager");
			try
			{
				return (Device)manager.GetMethod("GetFirstDevice").Invoke(null, null);
			}
			catch (TargetInvocationException e)
			{
				// The inner exception is rethrown so callers see the driver's own exception type
				// rather than TargetInvocationException.
				throw e.InnerException;
			}
		}

		private static string[] Cells(string line)
		{
			// The line is split on every comma, so the trailing comma of each CSV line leaves an
			// empty last cell.
			return line.Split(',');
		}

		[Fact]
		public void Usb502StatusDownloadAndUpload()
		{
			string dir = UseLogger("usb502");
			var device = (Usb500HumidityDevice)Open();
			Assert.Equal("USB-502", device.ModelName);
			Assert.Equal("Greenhouse", device.Name);
			Assert.Equal(10502001UL, device.SerialNumber);
			Assert.Equal(LoggingStatus.Logging, device.LoggingStatus);
			Assert.Equal(BatteryStatus.Okay, device.BatteryStatus);
			Assert.Equal(5, device.SampleCount);
			Assert.Equal(80.0, device.HumidChannel.HighAlarmLevel);

			string file = Path.Combine(dir, "log.csv");
			device.SaveData(file);
			string[] lines = File.ReadAllLines(file);
			// The file has 10 lines: four lines before the column header at index 4, then one row
			// for each of the 5 samples.
			Assert.Equal(10, lines.Length);
			Assert.Equal("Index,Date/Time,Temp(C),High Alarm,Humidity(%rh),High rh Alarm,Dew Point(C),", lines[4]);
			string[] row = Cells(lines[5]);
			// Times in the CSV are local times, matching the UTC time converted with ToLocalTime.
			Assert.Equal(new DateTime(2026, 3, 14, 8, 0, 0, DateTimeKind.Utc).ToLocalTime(), DateTime.Parse(row[1]));
			// The dew point of 9.3 comes from 20 °C at 50 %rh, the same case Util.DewPoint works
			// through.
			Assert.Equal(new[] { "20.0", "30.0", "50.0", "80.0", "9.3" }, new[] { row[2], row[3], row[4], row[5], row[6] });
			Assert.Equal("22.0", Cells(lines[9])[2]);

			// 30 °C must reach the logger as 86 °F, not re-encoded on the old scale.
			device.TempUnits = TempUnits.Fahrenheit;
			device.UploadConfig();
			// Opening again reads the copy's files back, so this checks that the upload was
			// written and not just held in memory.
			var back = (Usb500HumidityDevice)Open();
			Assert.Equal(TempUnits.Fahrenheit, back.TempUnits);
			Assert.Equal(86.0, back.TempChannel.HighAlarmLevel);
			Assert.Equal(LoggingStatus.Logging, back.LoggingStatus);
		}

		[Fact]
		public void Usb503StatusDownloadAndUpload()
		{
			string dir = UseLogger("usb503");
			var device = (Usb503)Open();
			Assert.Equal("USB-503", device.ModelName);
			Assert.Equal(LoggingStatus.Idle, device.LoggingStatus);
			Assert.True(device.HasUnreadData);
			Assert.Equal(10, device.SamplePeriod.Interval);
			Assert.Equal("psi", device.VmAChannel.Units);
			Assert.Equal(120.0, device.VmAChannel.HighAlarmLevel);

			string file = Path.Combine(dir, "log.csv");
			device.SaveData(file);
			string[] lines = File.ReadAllLines(file);
			// The file has five header lines, then four data rows.
			Assert.Equal(9, lines.Length);
			// The header lines carry the calibration table to the right of the logger details: at
			// 0 V the reading is 0 psi, and at 30 V it is 150 psi.
			Assert.Equal("Name: Tank pressure,,,,,Index,V,psi,", lines[1]);
			Assert.Equal("Model: USB-503,,,,,1,0,0,", lines[2]);
			Assert.Equal("Serial Number: 10503001,,,,,2,30,150,", lines[3]);
			Assert.Equal("Index,Date/Time,psi,High Alarm,Low Alarm,", lines[4]);
			string[] row = Cells(lines[6]);
			Assert.Equal(new[] { "2", "62.5", "120.0", "20.0" }, new[] { row[0], row[2], row[3], row[4] });

			device.VmAChannel.SetCustomCalibration(0, 0, 30, 300);
			device.UploadConfig();
			var back = (Usb503)Open();
			Assert.Equal(300.0, back.VmAChannel.CalibrationOutput2);
			// Under the new calibration, 0 V gives 0 and 30 V gives 300. The 120 psi limit is 120
			// / 150 × 30 = 24 V on the old scale, so it becomes 24 × 10 = 240.
			Assert.Equal(240.0, back.VmAChannel.HighAlarmLevel);
			Assert.Equal(LoggingStatus.Logging, back.LoggingStatus);

			// A falling slope keeps the limits in order: native 24 V and 4 V become 60 and 260.
			back.VmAChannel.SetCustomCalibration(0, 300, 30, 0);
			// On the falling scale, 24 V gives 300 − 24 × 10 = 60 and 4 V gives 300 − 4 × 10 =
			// 260, so the old low limit becomes the new high one.
			Assert.Equal(260.0, back.VmAChannel.HighAlarmLevel);
			Assert.Equal(60.0, back.VmAChannel.LowAlarmLevel);
		}

		[Fact]
		public void Usb505StatusDownloadAndUpload()
		{
			string dir = UseLogger("usb505");
			var device = (Usb505)Open();
			Assert.Equal("USB-505", device.ModelName);
			Assert.Equal(EventMode.StateChange, device.Mode);
			Assert.Equal(InputType.Zero_5V, device.InputType);
			Assert.Equal(4, device.SampleCount);

			// The first sample sets the starting level, so only the two changes after it are rows.
			string file = Path.Combine(dir, "log.csv");
			device.SaveData(file);
			string[] lines = File.ReadAllLines(file);
			// The file holds five header lines and then two rows.
			Assert.Equal(7, lines.Length);
			Assert.Equal("Index,Date/Time,State change,Input: 0V - 5V (Falling/Rising Edge),", lines[4]);
			DateTime start = new DateTime(2026, 3, 14, 6, 0, 0, DateTimeKind.Utc).ToLocalTime();
			// The first row's time is 7 seconds after the logger's start time.
			Assert.Equal(start.AddSeconds(7), DateTime.Parse(Cells(lines[5])[1]));
			Assert.Equal("Falling Edge", Cells(lines[5])[2]);
			Assert.Equal("Rising Edge", Cells(lines[6])[2]);

			// A delayed start stays when the logger is set up again without a new start.
			DateTime delayed = DateTime.Today.AddDays(1).AddHours(9);
			device.SetStartModeTimeDelay(delayed);
			device.UploadConfig();
			// Opening again means the second upload starts from what the logger holds, with no new
			// start set in memory.
			device = (Usb505)Open();
			device.Mode = EventMode.PeriodCount;
			device.CountPeriod = TimeSpan.FromMinutes(1);
			device.UploadConfig();
			var back = (Usb505)Open();
			Assert.Equal(EventMode.PeriodCount, back.Mode);
			Assert.Equal(TimeSpan.FromMinutes(1), back.CountPeriod);
			Assert.Equal(StartMode.TimeDelay, back.StartMode);
			Assert.Equal(delayed, back.StartTime);
		}

		[Fact]
		public void Usb602StatusDownloadAndUpload()
		{
			UseLogger("usb602");
			var device = (Usb602)Open();
			Assert.Equal("USB-602", device.ModelName);
			Assert.Equal(LoggingStatus.Logging, device.LoggingStatus);
			Assert.Equal(6UL, device.CurrentSessionSamples);
			Assert.Equal(60, device.SamplePeriod.Interval);
			Assert.Equal(LCDMode.AlwaysOn, device.LCDMode);
			// The limit is formatted with the channel's own ValueFormat and then followed by its
			// units.
			Assert.Equal("77°F", device.Channels[0].HighAlarmLevel.ToString(device.Channels[0].ValueFormat) + device.Channels[0].Units);

			SessionInfo[] sessions = device.Sessions;
			Assert.Single(sessions);
			Assert.Equal("Cold store_2026-03-14_09-30-00.csv", sessions[0].FileName);
			string[] lines = device.BuildCSVString(sessions[0]).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			// The CSV has five header lines and then one row for each of the 6 samples in the
			// current session.
			Assert.Equal(11, lines.Length);
			Assert.Equal("Index,Date/Time,Temp(F),High Alarm,Humidity (%rh),Dew Point (F),", lines[4]);
			string[] row = Cells(lines[5]);
			// The USB-600 time is compared without converting from UTC, unlike the USB-502 test.
			Assert.Equal(new DateTime(2026, 3, 14, 9, 30, 0), DateTime.Parse(row[1]));
			// 68 °F at 50 %rh has its dew point at 9.3 °C, which is 48.7 °F.
			Assert.Equal(new[] { "68.0", "77.0", "50.0", "48.7" }, new[] { row[2], row[3], row[4], row[5] });

			// Humidity levels are in %rh whatever the temperature unit.
			var humid = (IHumidChannel)device.Channels[1];
			double rh = humid.HighAlarmLevel;
			// The temperature unit is switched to the other one, whichever it was.
			humid.TempUnits = humid.TempUnits == TempUnits.Celsius ? TempUnits.Fahrenheit : TempUnits.Celsius;
			Assert.Equal(rh, humid.HighAlarmLevel);

			device.TempUnits = TempUnits.Celsius;
			device.UploadConfig();
			var back = (Usb602)Open();
			Assert.Equal(TempUnits.Celsius, back.TempUnits);
			// 77 °F uploaded in Celsius reads back as 25 °C.
			Assert.Equal(25.0, back.Channels[0].HighAlarmLevel);
		}

		[Fact]
		public void MissingLoggerIsADriverError()
		{
			// This folder is never created by any test, so no logger can be found there.
			Environment.SetEnvironmentVariable("USB500_LOGGER", Path.Combine(Path.GetTempPath(), "usb500-no-logger"));
			Exception e = Assert.ThrowsAny<Exception>(() => Open());
			// The exception is checked by its type name because the test does not reference that
			// type.
			Assert.Equal("DeviceDriverException", e.GetType().Name);
			Assert.Equal("Bad board", e.Message);

			// A logger gone before an upload is reported, not taken as written.
			UseLogger("usb503");
			Device device = Open();
			Environment.SetEnvironmentVariable("USB500_LOGGER", Path.Combine(Path.GetTempPath(), "usb500-no-logger"));
			// The device was opened while the logger existed; moving the variable away before the
			// upload must raise the driver error.
			Assert.Equal("DeviceDriverException", Assert.ThrowsAny<Exception>(() => device.UploadConfig()).GetType().Name);
		}

		[Fact]
		public void TypeCUnitChangeEncodesAlarmsInTheNewUnit()
		{
			// A blank 256-byte block is created, and the channel reads and writes its settings in
			// it.
			byte[] config = new byte[256];
			var channel = new TempChannelTypeC(config);
			channel.HighAlarmLevel = 30;
			channel.TempUnits = TempUnits.Fahrenheit;
			// 86 °F is raw (86 + 328) / 0.1 = 4140.
			Assert.Equal(4140, config[34] | config[35] << 8);
			// The raw value is read as two bytes, low byte first.
			Assert.Equal(86.0, channel.HighAlarmLevel);
		}

		[Fact]
		public void TempUnitsConvert()
		{
			Assert.Same(TempUnits.Celsius, TempUnits.Get(false));
			Assert.Same(TempUnits.Fahrenheit, TempUnits.Get(true));
			// The 9 is the number of decimal places the comparison checks.
			Assert.Equal(86.0, TempUnits.Celsius.convertTo(TempUnits.Fahrenheit, 30), 9);
			Assert.Equal(-40.0, TempUnits.Fahrenheit.convertTo(TempUnits.Celsius, -40), 9);
			Assert.Equal(100.0, TempUnits.Fahrenheit.toCelsius(212), 9);
			Assert.Equal(20.0, TempUnits.Celsius.fromFahrenheit(68), 9);
			Assert.Equal(68.0, TempUnits.Celsius.toFahrenheit(20), 9);
			// Converting from Fahrenheit to Fahrenheit leaves the value unchanged.
			Assert.Equal(50.0, TempUnits.Fahrenheit.fromFahrenheit(50), 9);
		}

		[Fact]
		public void FormatDoubleFitsTheWidthAndParsesBack()
		{
			Assert.Equal("12", Util.FormatDouble(12, 3));
			Assert.Equal("0.12346", Util.FormatDouble(0.123456789, 7));
			// G3 gives "-328", which is the first format that fits in 4 characters.
			Assert.Equal("-328", Util.FormatDouble(-328.15, 4));
			// G7 down to G3 are still too long in exponent form; G2 gives "1.2E+08", which is 7
			// characters and parses to 1.2e8.
			string big = Util.FormatDouble(123456789, 7);
			Assert.True(big.Length <= 7);
			Assert.InRange(double.Parse(big), 1.2e8, 1.25e8);
		}

		[Fact]
		public void BcdBytes()
		{
			Assert.Equal(59, Util.fromBCD(0x59));
			Assert.Equal(0x59, Util.toBCD(59));
			// A single digit gets a zero tens nibble.
			Assert.Equal(0x07, Util.toBCD(7));
		}

		[Fact]
		public void SamplePeriodLabels()
		{
			var period = new SamplePeriod(300, 32512);
			// The span shown is the interval times the second argument, rounded down: 300 × 32512
			// s is about 112.9 days, shown as 112. Likewise 60 × 250000 s is about 5.8 months and
			// 16384 s is about 4.6 hours.
			Assert.Equal("5 minutes (112 days)", period.ToString());
			Assert.Equal("5m", period.LCDValue);
			Assert.Equal("2 hours ( >2 years )", new SamplePeriod(7200, 32512).ToString());
			Assert.Equal("2hr", new SamplePeriod(7200, 32512).LCDValue);
			Assert.Equal("1 minute (5 months)", new SamplePeriod(60, 250000).ToString());
			Assert.Equal("1 second (4 hours)", new SamplePeriod(1, 16384).ToString());
		}
	}
}
