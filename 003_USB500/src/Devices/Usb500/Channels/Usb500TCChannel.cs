/*
 * Adds the thermocouple type, kept in bits 4 to 6 of config byte 46, to a TempChannelTypeC
 * channel, mapping through TCType.Get and Key.
 */
using USB500.Utils;

namespace USB500.Devices.Usb500.Channels {
	public class Usb500TCChannel : TempChannelTypeC, USB500.Devices.Channels.ITCChannel {
		protected static readonly BitFieldItem probeTypeItem = new BitFieldItem(46, 4, 6);

		public Usb500TCChannel(byte[] configData)
			: base(configData) {
		}

		public TCType TCType {
			get { return TCType.Get(probeTypeItem.Get(configData)); }
			set { probeTypeItem.Set((byte)value.Key, configData); }
		}
	}
}
