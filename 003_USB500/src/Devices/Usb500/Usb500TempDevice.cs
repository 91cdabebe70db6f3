/*
 * Builds temperature-only loggers on top of the USB-500 base: it wraps one temperature channel and
 * turns downloaded bytes into CSV text. BuildCSVString writes the device info lines, then a column
 * header, then one row per sample. Whether the alarm columns appear depends on the channel's alarm
 * enable flags. The header and the rows test the same flags, so the columns line up. Units and
 * step are passed straight through to the channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using USB500.Utils;
using USB500.Devices.Usb500.Channels;
using USB500.Download;
using USB500.Devices.Channels;

namespace USB500.Devices.Usb500
{
    public abstract class Usb500TempDevice : Usb500Device, ITempDevice
    {
        protected static readonly FlagItem LCDOnItem = new FlagItem(47, 5); //lcd always on
        protected static readonly FlagItem LCDBrieflyOnItem = new FlagItem(47, 6); //lcd periodically on

        public ITempChannel TempChannel
        {
            get
            {
                return tempChannel;
            }
        }

        private readonly Usb500TempChannel tempChannel;

        public Usb500TempDevice(IntPtr handle, byte[] configData, Usb500TempChannel tempChannel, uint maxSamples, ushort[] sampleIntervals,
            bool supportsPushToStart, bool supportsRollover)
            : base(handle, configData, maxSamples, sampleIntervals, supportsPushToStart, supportsRollover)
        {
            this.tempChannel = tempChannel;
        }

        private void AddData(Byte[] data, CSVBuilder csv)
        {
            // SampleCount samples are converted starting at byte 0 of the download. After a
            // rollover this is the full memory size.
            var temps = tempChannel.ConvertData(data, 0, SampleCount);

            List<Object> cells;
            ushort sampleInterval = SamplePeriod.Interval;

            // The alarm levels are fixed for the log, so the same value is repeated in every row.
            double lhAlarm = tempChannel.HighAlarmLevel;
            double llAlarm = tempChannel.LowAlarmLevel; 

            for (int i = 0; i < SampleCount; ++i)
            {
                cells = new List<Object>();

                cells.Add(i + 1);

                // Sample i is stamped StartTime plus i intervals; with a 60-second interval, row i
                // = 3 is 180 s after the start. StartTime is recalculated on every row.
                var d = StartTime.AddSeconds(sampleInterval * i);
                cells.Add(d.ToString(timeFormat));

                // Temperatures use one decimal in the current culture's format.
                cells.Add(temps[i].ToString("F1"));

                // Alarm columns are added only when enabled, under the same conditions
                // AddDataHeader uses, so cells stay under their headings.
                if (tempChannel.HighAlarmEnabled)
                    cells.Add(lhAlarm.ToString("F1"));

                if (tempChannel.LowAlarmEnabled)
                    cells.Add(llAlarm.ToString("F1"));

                csv.AddRow(cells);
            }
        }

        private void AddDeviceInfoHeader(CSVBuilder csv)
        {
            csv.AddRow("USB-500/600 Log File");
            csv.AddRow("Name: " + this.Name);
            csv.AddRow("Model: " + ModelName);
            csv.AddRow("Serial Number: " + this.SerialNumber);
        }

        private void AddDataHeader(CSVBuilder csv)
        {
            var row = new List<Object>();

            row.Add("Index");
            row.Add("Date/Time");

            // The heading follows the channel's current units, the same units the converted values
            // are in.
            if (this.TempUnits == TempUnits.Celsius)
                row.Add("Temp(C)");
            else
                row.Add("Temp(F)");

            if (tempChannel.HighAlarmEnabled)
                row.Add("High Alarm");

            if (tempChannel.LowAlarmEnabled)
                row.Add("Low Alarm");

            csv.AddRow(row);
        }


        /// <summary>
        /// Builds a string representation of the data from
        /// this device similar to what will be downloaded from
        /// the device later. This method will not download anything from
        /// the device. It uses the data you provide it.
        /// </summary>
        /// <param name="data">The data to build the string with.</param>
        /// <returns>A string representation of the data from
        /// this device similar to what will be downloaded from
        /// the device later.</returns>
        public override string BuildCSVString(byte[] data)
        {
            // Rows are added in a fixed order: device info first, then the column header, then the
            // data.
            var csv = new CSVBuilder();

            AddDeviceInfoHeader(csv);
            AddDataHeader(csv);
            AddData(data, csv);

            return csv.ToString();
        }

        /// <summary>
        /// Gets the temperature units used - either Celsius or Fahrenheit.
        /// </summary>
        public TempUnits TempUnits
        {
            get
            {
                return tempChannel.TempUnits;
            }
            set
            {
                // Setting the units goes to the channel, which on the 501-PRO also converts its
                // alarm levels.
                tempChannel.TempUnits = value;
            }
        }

        public double TempStep
        {
            get
            {
                // The step is the channel's resolution, the value of one raw count.
                return tempChannel.Step;
            }
        }
    }
}
