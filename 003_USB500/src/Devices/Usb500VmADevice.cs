/*
 * Builds the CSV export for devices built on a VmAChannel: device-information rows, a
 * column-header row, then one row per converted sample. All three steps read the same channel, so
 * the optional alarm columns appear in the header and in every data row under the same conditions.
 * With custom calibration, a conversion table is added beside the first four rows.
 */
using System;
using System.Collections.Generic;
using USB500.Download;
using USB500.Devices.Channels;
using USB500.Devices.Usb500.Channels;

namespace USB500.Devices {
	public abstract class Usb500VmADevice : Usb500Device {
		private static readonly ushort[] sampleIntervals = {
			1, 2, 5, 10, 30, 60, 300, 900, 1800, 3600, 7200, 21600, 43200
		};

		private const int MAX_SAMPLES = 32512;

		public Usb500VmADevice(IntPtr handle, byte[] configData)
			: base(handle, configData, MAX_SAMPLES, sampleIntervals, false, false) {
		}

		public abstract VmAChannel VmAChannel { get; }

		/// <summary>
		/// With custom calibration the table starts in the sixth column, after five empty cells, so
		/// it sits to the right of the device details.
		/// </summary>
		private void AddDeviceInfoHeader(CSVBuilder csv) {
			IVmAChannel cal = VmAChannel;
			if (cal.CustomCalibration) {
				csv.AddRow("USB-500/600 Log File", "", "", "", "", "ConversionTable:");
				csv.AddRow("Name: "+Name, "", "", "", "", "Index", cal.DefaultInputUnit, cal.Units);
				csv.AddRow("Model: "+ModelName, "", "", "", "", 1, cal.CalibrationInput1, cal.CalibrationOutput1);
				csv.AddRow("Serial Number: "+SerialNumber, "", "", "", "", 2, cal.CalibrationInput2, cal.CalibrationOutput2);
			} else {
				csv.AddRow("USB-500/600 Log File");
				csv.AddRow("Name: " + Name);
				csv.AddRow("Model: " + ModelName);
				csv.AddRow("Serial Number: " + SerialNumber);
			}
		}

		private void AddDataHeader(CSVBuilder csv) {
			List<object> row = new List<object>();
			IVmAChannel cal = VmAChannel;

			row.Add("Index");
			row.Add("Date/Time");
			row.Add(cal.Units);
			if (cal.HighAlarmEnabled) {
				row.Add("High Alarm");
			}
			if (cal.LowAlarmEnabled) {
				row.Add("Low Alarm");
			}
			csv.AddRow(row);
		}

		private void AddData(byte[] data, CSVBuilder csv) {
			VmAChannel cal = VmAChannel;
			ushort period = SamplePeriod.Interval;
			double high = cal.HighAlarmLevel;
			double low = cal.LowAlarmLevel;
			string format = cal.ValueFormat;
			double[] cData = cal.ConvertData(data, 0, SampleCount);

			for (int idx = 0; idx < cData.Length; idx++) {
				List<object> row = new List<object>();
				row.Add(idx+1);
				// Sample time is StartTime plus interval times index: at 60 s the row with idx 2
				// is 120 s after the start, and even 43200 × 32511 stays within int range.
				DateTime sampleTime = StartTime.AddSeconds(period * idx);
				row.Add(sampleTime.ToString(Device.timeFormat));
				row.Add(cData[idx]);
				if (cal.HighAlarmEnabled) {
					// The alarm levels are constant, so every row repeats the same formatted
					// level.
					row.Add(high.ToString(format));
				}
				if (cal.LowAlarmEnabled) {
					row.Add(low.ToString(format));
				}
				csv.AddRow(row);
			}
		}

		public override string BuildCSVString(byte[] data) {
			CSVBuilder csv = new CSVBuilder();
			AddDeviceInfoHeader(csv);
			AddDataHeader(csv);
			AddData(data, csv);

			return csv.ToString();
		}
	}
}
