/*
 * Wraps the native logger driver. It opens the first device, reads its configuration image and
 * builds the matching device object from the type code in byte 0. It also moves configuration,
 * data and session images across the driver, with every transfer under one shared lock. Reads copy
 * from unmanaged buffers into managed arrays, and driver failures become DeviceDriverException.
 * SamplePeriod turns an interval in seconds into the label and LCD text shown to the user.
 */
using System;
using System.Runtime.InteropServices;

namespace USB500.Devices {
	/// <summary>
	/// Carries a readable message built from a driver return code; codes outside the named set
	/// still get a message with the number, e.g. 7 gives "Unknown device driver error (Code 7)".
	/// </summary>
	class DeviceDriverException : Exception {

		public enum ErrCodes : int {
			NOERRORS = 0,
			BADBOARD = 1,
			BADBUFFERSIZE = 2,
			BADPOINTER = 3,
			ERROR_GEN_FAILURE = 31
		};

		public DeviceDriverException(ErrCodes errorCode) : this((int)errorCode) {
		}

		public DeviceDriverException(int errCode)
			: base(createMessage(errCode)) {
		}

		public DeviceDriverException(string message) : base(message) {
		}

		public DeviceDriverException(int errCode, string message)
			: base(createMessage(errCode, message)) {
		}

		private static string createMessage(int errCode) {
			ErrCodes code = (ErrCodes)errCode;
			switch (code) {
			case ErrCodes.BADBOARD:
				return "Bad board";
			case ErrCodes.BADBUFFERSIZE:
				return "Bad buffer size";
			case ErrCodes.BADPOINTER:
				return "Bad pointer";
			case ErrCodes.ERROR_GEN_FAILURE:
				return "Could not communicate with the device. Check battery.";
			default:
				return "Unknown device driver error (Code "+errCode+")";
			}
		}

		/// <summary>
		/// Used when the caller supplies its own text; the code is appended, e.g. "Open failed
		/// (Code 3)".
		/// </summary>
		private static string createMessage(int errCode, string message) {
			return message + " (Code " + errCode + ")";
		}
	}

	public class SamplePeriod {
		private readonly string displayValue;
		private readonly string lcdValue;
		private readonly ushort interval;

		public override string ToString() {
			return displayValue;
		}

		public ushort Interval {
			get { return interval; }
		}

		/// <summary>
		/// Only the largest whole unit is shown and remainders are dropped; for 300 s with 32512
		/// samples the label is "5 minutes (112 days)".
		/// </summary>
		public SamplePeriod(ushort seconds, ulong maxSamples) {
			interval = seconds;
			int minutes = seconds / 60;
			int hours = minutes / 60;
			minutes %= 60;
			seconds %= 60;
			if (hours > 1) {
				displayValue = String.Format("{0} hours ({1})",
					hours, duration(interval, maxSamples));
				lcdValue = Utils.Util.FormatDouble(hours, 3) + "hr";
			} else if(hours == 1) {
				displayValue = String.Format("1 hour ({0})",
					duration(interval, maxSamples));
				lcdValue = "1hr";
			} else if (minutes > 1) {
				displayValue = String.Format("{0} minutes ({1})",
					minutes, duration(interval, maxSamples));
				lcdValue = Utils.Util.FormatDouble(minutes, 4) + "m";
			} else if (minutes == 1) {
				displayValue = String.Format("1 minute ({0})",
					duration(interval, maxSamples));
				lcdValue = "1m";
			} else if (seconds > 1) {
				displayValue = String.Format("{0} seconds ({1})",
					seconds, duration(interval, maxSamples));
				lcdValue = Utils.Util.FormatDouble(seconds, 4) + "s";
			} else {
				displayValue = String.Format("1 second ({0})",
					duration(interval, maxSamples));
				lcdValue = "1s";
			}
		}

		public string LCDValue {
			get { return lcdValue; }
		}

		/// <summary>
		/// Estimates how long memory lasts at this interval, counting a month as 730 hours: 300 ×
		/// 32512 = 9753600 s gives 2709 hours, 3 months and 0.25 years, so it falls through to "112
		/// days". Unsigned arithmetic keeps products such as 43200 × 32512 exact.
		/// </summary>
		private static string duration(ulong seconds, ulong maxSamples) {
			ulong totalSeconds = seconds * maxSamples;
			ulong minutes = totalSeconds / 60;
			ulong hours = minutes / 60;
			ulong days = hours / 24;
			ulong months = hours / 730;
			float years = months / 12f;
			if (years > 2) {
				return " >2 years ";
			} else if (years >= 1) {
				return String.Format("{0:F1} years", years);
			} else if (months > 3) {
				return String.Format("{0} months", months);
			} else if (days > 3) {
				return String.Format("{0} days", days);
			} else if(hours > 3) {
				return String.Format("{0} hours", hours);
			} else {
				return String.Format("{0} minutes", minutes);
			}
		}
	}

	static class DeviceManager {
		private static object xfrLock = new object();  // use this object to synchronize calls to the driver

		/// <summary>
		/// Session images have a fixed size, so GetSessionData skips the size query used for
		/// configuration and data.
		/// </summary>
		const int SESSION_LENGTH = 4096;
		private const string DRIVER_DLL = "mccLLDrv.dll";

		//----------
		// DLL Calls
		//----------
		[DllImport(DRIVER_DLL)]
		private static extern IntPtr llOpenDevice();

		[DllImport(DRIVER_DLL)]
		private static extern int llCloseDevice(IntPtr handle);

		[DllImport(DRIVER_DLL)]
		private static extern int llGetConfigSize(IntPtr handle, ref int size);

		[DllImport(DRIVER_DLL)]
		private static extern int llGetConfigImage(IntPtr handle, IntPtr buffer, int bufferSize);

		[DllImport(DRIVER_DLL)]
		private static extern int llSetConfigImage(IntPtr handle, [In] byte[] Buffer, int bufferSize);

		[DllImport(DRIVER_DLL)]
		private static extern int llGetDataSize(IntPtr handle, ref int size);

		[DllImport(DRIVER_DLL)]
		private static extern int llGetDataImage(IntPtr handle, IntPtr Buffer, int bufferSize);

		[DllImport(DRIVER_DLL)]
		private static extern int llGetSessionImage(IntPtr handle, IntPtr buffer, int bufferSize);

		//----------------
		// DLL Calls Done
		//----------------

		private static IntPtr OpenDevice() {
			IntPtr handle = llOpenDevice();

			return handle;
		}

		public static int CloseDevice(IntPtr handle) {
			return llCloseDevice(handle);
		}

		/// <summary>
		/// Byte 1 is cleared in the caller's own array before sending, so the caller sees that
		/// change too.
		/// </summary>
		public static void WriteConfig(IntPtr handle, byte[] config) {
			config[1] = 0;  // zero the lower status byte

			int returnCode;
			lock (xfrLock) {
				returnCode = llSetConfigImage(handle, config, config.Length);
			}

			if (returnCode != 0) {
				throw new DeviceDriverException(returnCode);
			}
		}

		public static byte[] GetData(IntPtr handle) {
			IntPtr bufferDataPtr;
			byte[] data;
			int returnCode, Size;

			// The size query and the fetch share one lock so no other transfer runs between them;
			// copying and freeing happen after it is released.
			lock (xfrLock) {
				Size = 0;
				returnCode = llGetDataSize(handle, ref Size);

				if (returnCode != 0) {
					throw new DeviceDriverException(returnCode);
				}

				data = new byte[Size];
				bufferDataPtr = Marshal.AllocHGlobal(Size);

				returnCode = llGetDataImage(handle, bufferDataPtr, Size);
			}

			// The unmanaged buffer is freed before throwing as well as after the copy.
			if (returnCode != 0) {
				Marshal.FreeHGlobal(bufferDataPtr);
				throw new DeviceDriverException(returnCode);
			}

			Marshal.Copy(bufferDataPtr, data, 0, Size);
			Marshal.FreeHGlobal(bufferDataPtr);
			return data;
		}

		public static byte[] GetSessionData(IntPtr handle) {
			int retCode;

			byte[] sessionData = new byte[SESSION_LENGTH];
			// The buffer is allocated before taking the lock; only the driver call itself is
			// serialised.
			IntPtr Buffer = Marshal.AllocHGlobal(SESSION_LENGTH);

			lock (xfrLock) {
				retCode = llGetSessionImage(handle, Buffer, SESSION_LENGTH);
			}

			if (0 != retCode) {
				Marshal.FreeHGlobal(Buffer);
				throw new DeviceDriverException(retCode);
			}

			Marshal.Copy(Buffer, sessionData, 0, SESSION_LENGTH);
			Marshal.FreeHGlobal(Buffer);

			return sessionData;
		}

		public static byte[] GetConfig(IntPtr handle) {
			byte[] config;
			int returnCode, size;
			IntPtr buffer;

			// Same pattern as GetData: the size query and the fetch run under one lock so no other
			// transfer runs between them.
			lock (xfrLock) {
				size = 0;
				returnCode = llGetConfigSize(handle, ref size);

				if (returnCode != 0) {
					throw new DeviceDriverException(returnCode);
				}

				config = new byte[size];
				buffer = Marshal.AllocHGlobal(size);

				returnCode = llGetConfigImage(handle, buffer, size);
			}

			if (returnCode != 0) {
				Marshal.FreeHGlobal(buffer);
				throw new DeviceDriverException(returnCode);
			}

			Marshal.Copy(buffer, config, 0, size);
			Marshal.FreeHGlobal(buffer);
			return config;
		}

		/// <summary>
		/// Wraps whichever device the driver opens first; the result is null when the type byte is
		/// not recognised.
		/// </summary>
		public static Device GetFirstDevice() {
			IntPtr handle;

			handle = OpenDevice();

			// The handle is closed again when no device comes of it, whether the type is not
			// recognised or the configuration cannot be read.
			Device usb500 = null;
			try {
				usb500 = CreateSpecificDevice(handle);
			} finally {
				if (usb500 == null)
					CloseDevice(handle);
			}

			return usb500;
		}

		/// <summary>
		/// Creates a device USB device specific class based on the type of 
		/// device opened.
		/// </summary>
		/// <param name="handle">device handle for the opened device</param>
		/// <returns>device-specific USB500.Device class</returns>
		private static Device CreateSpecificDevice(IntPtr handle) {
			byte[] config = GetConfig(handle);

			// Byte 0 of the configuration image holds the model code. Paired codes such as Usb501_
			// and Usb501 share one class, the two Usb502 codes differ only by the constructor
			// flag, and an unknown code gives null.
			DeviceType type = (DeviceType)config[0];
			switch (type) {
			case DeviceType.Usb501_:
			case DeviceType.Usb501:
				return new Usb500.Usb501(handle, config);
			case DeviceType.Usb501LCD_:
			case DeviceType.Usb501LCD:
				return new Usb500.Usb501LCD(handle, config);
			case DeviceType.Usb501LT:
				return new Usb500.Usb501LT(handle, config);
			case DeviceType.Usb501RCG:
				return new Usb500.Usb501RCG(handle, config);
			case DeviceType.Usb501TC:
				return new Usb500.Usb501TC(handle, config);
			case DeviceType.Usb501TCLCD:
				return new Usb500.Usb501TCLCD(handle, config);
			case DeviceType.Usb501Pro:
				return new Usb500.Usb501Pro(handle, config);
			case DeviceType.Usb502:
				return new Usb500.Usb502(handle, config, false);
			case DeviceType.Usb502Plus:
				return new Usb500.Usb502(handle, config, true);
			case DeviceType.Usb502LCD:
			case DeviceType.Usb502LCDPlus:
				return new Usb500.Usb502LCD(handle, config);
			case DeviceType.Usb503_:
			case DeviceType.Usb503:
				return new Usb500.Usb503(handle, config);
			case DeviceType.Usb504_:
			case DeviceType.Usb504:
				return new Usb500.Usb504(handle, config);
			case DeviceType.Usb505:
				return new Usb500.Usb505(handle, config);
			case DeviceType.Usb601:
				return new Usb600.Usb601(handle, config);
			case DeviceType.Usb602:
				return new Usb600.Usb602(handle, config);
			case DeviceType.Usb603:
				return new Usb600.Usb603(handle, config);
			default:
				return null;
			}
		}
	}

}
