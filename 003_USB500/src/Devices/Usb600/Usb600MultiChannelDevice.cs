/*
 * Base for loggers with more than one channel, adding the threshold-channel choice that the
 * multi-channel time setup page reads and writes through combo items.
 */
using System;

using USB500.Utils;
using USB500.Setup.Pages;


namespace USB500.Devices.Usb600
{
	public abstract class Usb600MultiChannelDevice : Usb600Device
	{
		public Usb600MultiChannelDevice(IntPtr handle, byte[] configData, ushort[] sampleIntervals)
			: base(handle, configData, sampleIntervals)
		{
		}

		/// <summary>
		/// Sets which channel or channels start logging on a threshold, with its mode and level.
		/// </summary>
		public abstract void SetSelectedThresholdChannel(Usb600MultiChannelTimeSetup.ChannelComboItem value, ThresholdMode mode, double level);

		public abstract Usb600MultiChannelTimeSetup.ChannelComboItem SelectedThresholdComboItem { get; }

		public abstract Usb600MultiChannelTimeSetup.ChannelComboItem[] ThresholdChannelComboItems { get; }
	}
}
