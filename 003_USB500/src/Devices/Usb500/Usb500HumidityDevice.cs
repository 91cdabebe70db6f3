/*
 * Builds temperature-and-humidity loggers by adding a humidity channel that shares the device's
 * config buffer. A downloaded sample is a pair of bytes, temperature then humidity. The CSV rows
 * add humidity, the humidity alarm columns and a dew point worked out from each pair. The private
 * helpers have the same names as the base class's private ones but are separate methods, so this
 * class's BuildCSVString override is what routes output through them.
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
    public abstract class Usb500HumidityDevice : Usb500TempDevice
    {
        /// <summary>
        /// Built from the same config array as the device, so its alarm edits are uploaded with the
        /// rest of the block.
        /// </summary>
        private readonly Usb500HumidChannel humidChannel;
        /// <summary>
        /// The same object as the base temperature channel, kept with its concrete type so the
        /// one-byte Scale can be called.
        /// </summary>
        private readonly TempChannelTypeA tempChannelA;

        public Usb500HumidityDevice(IntPtr handle, byte[] configData, TempChannelTypeA tempChannel, 
            uint maxSamples, ushort[] sampleIntervals, bool supportsPushToStart, bool supportsRollover)
            : base(handle, configData, tempChannel, maxSamples, sampleIntervals, supportsPushToStart, supportsRollover)
        {
            humidChannel = new Usb500HumidChannel(configData);
            tempChannelA = tempChannel;
        }

        private void AddData(Byte[] data, CSVBuilder csv)
        {
            List<Object> cells;
            ushort sampleInterval = this.SamplePeriod.Interval;

            // The alarm levels are read once and repeated on every row.
            double lhAlarm = TempChannel.HighAlarmLevel;
            double llAlarm = TempChannel.LowAlarmLevel;
            double rhAlarm = HumidChannel.HighAlarmLevel;
            double rlAlarm = HumidChannel.LowAlarmLevel; 
            
            for (int i = 0; i < SampleCount; ++i)
            {
                cells = new List<Object>();

                // Each sample takes two bytes, temperature at 2i and humidity at 2i + 1; sample 3
                // uses bytes 6 and 7, so data needs at least 2 * SampleCount bytes.
                double temp = tempChannelA.Scale(data[i * 2]);
                // Example: a humidity byte of 120 gives 60.0 %rh.
                double rh = humidChannel.Scale(data[i * 2 + 1]);

                cells.Add(i + 1);
                var d = StartTime.AddSeconds(sampleInterval * i);
                cells.Add(d.ToString(timeFormat));
                cells.Add(temp.ToString("F1"));

                if (tempChannelA.HighAlarmEnabled)
                    cells.Add(lhAlarm.ToString("F1"));

                if (tempChannelA.LowAlarmEnabled)
                    cells.Add(llAlarm.ToString("F1"));

                cells.Add(rh.ToString("F1"));

                if (humidChannel.HighAlarmEnabled)
                    cells.Add(rhAlarm.ToString("F1"));

                if (humidChannel.LowAlarmEnabled)
                    cells.Add(rlAlarm.ToString("F1"));

                // The temperature is converted to Celsius for Util.DewPoint and the result is
                // converted back to display units. The unrounded values are used, not the
                // one-decimal strings.
                cells.Add(TempUnits.fromCelsius(Util.DewPoint(TempUnits.toCelsius(temp), rh)).ToString("F1"));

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
            
            // The column order here must match the cell order in AddData: temperature, temperature
            // alarms, humidity, humidity alarms, dew point.
            if (this.TempUnits == TempUnits.Celsius)
                row.Add("Temp(C)");
            else
                row.Add("Temp(F)");

            if (TempChannel.HighAlarmEnabled)
                row.Add("High Alarm");

            if (TempChannel.LowAlarmEnabled)
                row.Add("Low Alarm");

            row.Add("Humidity(%rh)");

            if (humidChannel.HighAlarmEnabled)
                row.Add("High rh Alarm");

            if (humidChannel.LowAlarmEnabled)
                row.Add("Low rh Alarm");

            // The dew point heading uses the same unit as the temperature column, because AddData
            // converts the dew point back with fromCelsius.
            if (this.TempUnits == TempUnits.Celsius)
                row.Add("Dew Point(C)");
            else
                row.Add("Dew Point(F)");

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
            var csv = new CSVBuilder();

            // These calls go to this class's private helpers, which add the humidity and dew point
            // columns.
            AddDeviceInfoHeader(csv);
            AddDataHeader(csv);
            AddData(data, csv);

            return csv.ToString();
        }

        /// <summary>
        /// Gets an object representing the relative humidity channel.
        /// </summary>
        public IHumidChannel HumidChannel
        {
            get
            {
                // The concrete channel is exposed only through IHumidChannel.
                return humidChannel;
            }
        }
    }
}
