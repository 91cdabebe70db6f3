/*
 * Reads and writes typed settings at fixed byte offsets inside a device configuration image. Each
 * item keeps only its position and layout, never the data, so one static item can serve any image:
 * Get decodes from the array passed in and Set patches that same array in place. Multi-byte
 * numbers are stored least significant byte first, dates one byte per field with the year counted
 * from 2000, strings as UTF-8. An offset past the end of the array raises IndexOutOfRangeException
 * from the indexer.
 */
using System;
using System.Text;

namespace USB500.Devices {
	public abstract class ConfigItem<T> {
		protected int mOffset;

		public ConfigItem(int offset) {
			mOffset = offset;
		}

		public abstract T Get(byte[] configData);
		public abstract void Set(T value, byte[] configData);
	}

	public class BitFieldItem : ConfigItem<byte> {
		private readonly int mStartBit;
		private readonly int mEndBit;
		private readonly byte mMask;

		/// <summary>
		/// Bit positions past 7 are folded into later bytes, e.g. (10, 9, 11) becomes offset 11
		/// with bits 1 to 3; the field must then fit inside that one byte.
		/// </summary>
		public BitFieldItem(int offset, int startBit, int endBit)
			: base(offset) {
			while (startBit > 7) {
				mOffset++;
				startBit -= 8;
				endBit -= 8;
			}
			if (endBit > 7) {
				throw new InvalidOperationException("BitFieldItems cannot pass byte boundaries");
			}
			if (endBit < startBit) {
				throw new InvalidOperationException("endBit cannot be less than startBit");
			}
			mStartBit = startBit;
			mEndBit = endBit;

			mMask = 0;
			for (int bit = startBit; bit <= endBit; bit++) {
				mMask |= (byte)(1 << bit);
			}
		}

		public override byte Get(byte[] configData) {
			byte val = configData[mOffset];
			// Masks, then shifts down; with bits 4 to 6 the mask is 0x70, and a byte of 0xD5 gives
			// 5.
			return (byte)((val & mMask) >> mStartBit);
		}

		public override void Set(byte value, byte[] configData) {
			byte val = configData[mOffset];
			// Shift binds tighter than &, so the value is moved into place and then masked; bits
			// too wide for the field are dropped, e.g. 9 written into bits 4 to 6 stores 1.
			value = (byte)(value << mStartBit & mMask);
			val &= (byte)(~mMask); // clear the field
			val |= value; // set the field
			configData[mOffset] = val;
		}
	}

	/// <summary>
	/// Single-precision value stored least significant byte first; on a big-endian host the bytes
	/// are reversed in both directions so the stored order is the same on any machine.
	/// </summary>
	public class FloatItem : ConfigItem<float> {

		public FloatItem(int offset)
			: base(offset) {
		}

		public override float Get(byte[] configData) {
			byte[] val = new byte[4];
			if (BitConverter.IsLittleEndian) {
				val[0] = configData[mOffset];
				val[1] = configData[mOffset+1];
				val[2] = configData[mOffset+2];
				val[3] = configData[mOffset+3];
			} else {
				val[3] = configData[mOffset];
				val[2] = configData[mOffset+1];
				val[1] = configData[mOffset+2];
				val[0] = configData[mOffset+3];
			}
			return System.BitConverter.ToSingle(val, 0);
		}

		public override void Set(float value, byte[] configData) {
			byte[] bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian) {
				configData[mOffset]   = bytes[0];
				configData[mOffset+1] = bytes[1];
				configData[mOffset+2] = bytes[2];
				configData[mOffset+3] = bytes[3];
			} else {
				configData[mOffset]   = bytes[3];
				configData[mOffset+1] = bytes[2];
				configData[mOffset+2] = bytes[1];
				configData[mOffset+3] = bytes[0];
			}
		}
	}

	public class DateItem : ConfigItem<DateTime> {
		private bool bcd;
		private bool utc;

		public DateItem(int offset, bool bcd, bool utc)
			: base(offset) {
			this.bcd = bcd;
			this.utc = utc;
		}

		/// <summary>
		/// Reads day, month and year in that order. In UTC mode the date is taken as midnight UTC
		/// and shifted to local time, so at UTC-5 it becomes 19:00 on the previous day; a zero or
		/// out-of-range field makes the DateTime constructor throw.
		/// </summary>
		public override DateTime Get(byte[] configData) {
			int day, month, year;
			if (bcd) {
				day   = Utils.Util.fromBCD(configData[mOffset]);
				month = Utils.Util.fromBCD(configData[mOffset+1]);
				year  = Utils.Util.fromBCD(configData[mOffset+2]) + 2000;
			} else {
				day   = configData[mOffset];
				month = configData[mOffset+1];
				year  = configData[mOffset+2] + 2000;
			}
			if (utc) {
				return DateTime.SpecifyKind(new DateTime(year, month, day), DateTimeKind.Utc).ToLocalTime();
			} else {
				return new DateTime(year, month, day);
			}
		}

		/// <summary>
		/// In UTC mode the value is converted first, which can change the stored day; only the date
		/// is written and the time of day is lost. Without BCD the year offset is cast to one byte,
		/// so only 2000 to 2255 round-trip.
		/// </summary>
		public override void Set(DateTime value, byte[] configData) {
			if (utc) {
				value = value.ToUniversalTime();
			}
			if (bcd) {
				configData[mOffset]	  = Utils.Util.toBCD(value.Day);
				configData[mOffset+1] = Utils.Util.toBCD(value.Month);
				configData[mOffset+2] = Utils.Util.toBCD(value.Year - 2000);
			} else {													  
				configData[mOffset]	  = (byte)value.Day;
				configData[mOffset+1] = (byte)value.Month;
				configData[mOffset+2] = (byte)(value.Year - 2000);
			}
		}
	}

	public class DayOfWeekItem : ConfigItem<DayOfWeek> {
		public DayOfWeekItem(int offset)
			: base(offset) {
		}

		/// <summary>
		/// The device numbers days 1 (Sunday) to 7 (Saturday); 7 and any code outside 1 to 6,
		/// including 0, read back as Saturday.
		/// </summary>
		public override DayOfWeek Get(byte[] configData) {
			byte val = configData[mOffset];
			switch (val) {
			case 1:
				return DayOfWeek.Sunday;
			case 2:
				return DayOfWeek.Monday;
			case 3:
				return DayOfWeek.Tuesday;
			case 4:
				return DayOfWeek.Wednesday;
			case 5:
				return DayOfWeek.Thursday;
			case 6:
				return DayOfWeek.Friday;
			default:
				return DayOfWeek.Saturday;
			}
		}

		/// <summary>
		/// Each named DayOfWeek value maps to 1 to 7; a value outside the enum leaves the byte
		/// untouched.
		/// </summary>
		public override void Set(DayOfWeek value, byte[] configData) {
			switch (value) {
			case DayOfWeek.Sunday:
				configData[mOffset] = 1;
				break;
			case DayOfWeek.Monday:
				configData[mOffset] = 2;
				break;
			case DayOfWeek.Tuesday:
				configData[mOffset] = 3;
				break;
			case DayOfWeek.Wednesday:
				configData[mOffset] = 4;
				break;
			case DayOfWeek.Thursday:
				configData[mOffset] = 5;
				break;
			case DayOfWeek.Friday:
				configData[mOffset] = 6;
				break;
			case DayOfWeek.Saturday:
				configData[mOffset] = 7;
				break;
			}
		}

	}

	public class DateTimeItem : ConfigItem<DateTime> {
		private bool bcd;
		private bool utc;
		public DateTimeItem(int offset, bool bcd, bool utc)
			: base(offset) {
			this.bcd = bcd;
			this.utc = utc;
		}

		/// <summary>
		/// Six bytes in the order hour, minute, second, day, month, year since 2000; in UTC mode
		/// the stored time is treated as UTC and returned as local time.
		/// </summary>
		public override DateTime Get(byte[] configData) {
			int hour, minute, second, day, month, year;
			if (bcd) {
				hour   = Utils.Util.fromBCD(configData[mOffset]);
				minute = Utils.Util.fromBCD(configData[mOffset+1]);
				second = Utils.Util.fromBCD(configData[mOffset+2]);
				day    = Utils.Util.fromBCD(configData[mOffset+3]);
				month  = Utils.Util.fromBCD(configData[mOffset+4]);
				year   = Utils.Util.fromBCD(configData[mOffset+5]) + 2000;
			} else {
				hour   = configData[mOffset];
				minute = configData[mOffset+1];
				second = configData[mOffset+2];
				day	   = configData[mOffset+3];
				month  = configData[mOffset+4];
				year   = configData[mOffset+5] + 2000;
			}

			try {
				if (utc) {
					DateTime dt = DateTime.SpecifyKind(new DateTime(year, month, day, hour, minute, second), DateTimeKind.Utc);
					return dt.ToLocalTime();
				} else {
					return new DateTime(year, month, day, hour, minute, second);
				}
			} catch (Exception ) {
				//invalid date/time, return current time
				return DateTime.Now;
			}
		}

		/// <summary>
		/// In UTC mode a local 00:30 at UTC+1 is stored as 23:30 on the previous day.
		/// </summary>
		public override void Set(DateTime value, byte[] configData) {
			DateTime temp;
			if (utc) {
				temp = value.ToUniversalTime();
			} else {
				temp = value;
			}
			if (bcd) {
				configData[mOffset]	  = Utils.Util.toBCD(temp.Hour);
				configData[mOffset+1] = Utils.Util.toBCD(temp.Minute);
				configData[mOffset+2] = Utils.Util.toBCD(temp.Second);
				configData[mOffset+3] = Utils.Util.toBCD(temp.Day);
				configData[mOffset+4] = Utils.Util.toBCD(temp.Month);
				configData[mOffset+5] = Utils.Util.toBCD(temp.Year - 2000);
			} else {													  
				configData[mOffset]   = (byte)temp.Hour;
				configData[mOffset+1] = (byte)temp.Minute;
				configData[mOffset+2] = (byte)temp.Second;
				configData[mOffset+3] = (byte)temp.Day;
				configData[mOffset+4] = (byte)temp.Month;
				configData[mOffset+5] = (byte)(temp.Year - 2000);
			}
		}
	}

	public class UCharItem : ConfigItem<byte> {
		public UCharItem(int offset)
			: base(offset) {
		}

		public override byte Get(byte[] configData) {
			return configData[mOffset];
		}

		public override void Set(byte value, byte[] configData) {
			configData[mOffset] = value;
		}
	}

	public class StringItem : ConfigItem<string> {
		private readonly int mLength;
		private readonly bool mNullTerminated;
		private static readonly byte NULLCHAR = 0;

		public StringItem(int offset, int length, bool nullTerminated)
			: base(offset) {
			mLength = length;
			mNullTerminated = nullTerminated;
		}

		/// <summary>
		/// With a terminator the text stops at the first zero byte; without one all mLength bytes
		/// are decoded, trailing zeros included.
		/// </summary>
		public override string Get(byte[] configData) {
			int actualLength;
			if (mNullTerminated) {
				actualLength = 0;
				while (actualLength < mLength && configData[actualLength + mOffset] != 0) {
					actualLength++;
				}
			} else {
				actualLength = mLength;
			}
			return System.Text.Encoding.UTF8.GetString(configData, mOffset, actualLength);
		}

		/// <summary>
		/// Longer input is cut to mLength bytes and, when terminated, its last byte is replaced by
		/// zero, so "ABCDEFGHIJ" in a terminated 8-byte field keeps "ABCDEFG". Shorter input is
		/// zero-padded to the full length.
		/// </summary>
		public override void Set(string value, byte[] configData) {
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);

			if (bytes.Length > (mLength - (mNullTerminated ? 1: 0))) {
				Array.Copy(bytes, 0, configData, mOffset, mLength);
				if (mNullTerminated) {
					configData[mOffset + mLength - 1] = NULLCHAR;
				}
			} else {
				Array.Copy(bytes, 0, configData, mOffset, bytes.Length);
				for (int i = bytes.Length; i < mLength; i++) {
					configData[mOffset + i] = NULLCHAR;
				}
			}
		}

		/// <summary>
		/// The usable width is mLength, less one when a terminator is needed.
		/// </summary>
		public void Set(double value, byte[] configData) {
			Set(Utils.Util.FormatDouble(value, mLength - (mNullTerminated ? 1 : 0)), configData);
		}

		/// <summary>
		/// Parses with the current culture's number rules and gives 0 when the text is empty or not
		/// a number.
		/// </summary>
		public double ToDouble(byte[] configData) {
			double d; 
			if (double.TryParse(Get(configData), out d)) {
				return d;
			} else {
				return 0;
			}
		}


	}

	/// <summary>
	/// Only four bytes are used: 0x12345678 is stored as 78 56 34 12, and Set discards bits above
	/// 32.
	/// </summary>
	public class ULongItem : ConfigItem<ulong> {
		public ULongItem(int offset)
			: base(offset) {
		}

		public override ulong Get(byte[] configData) {
			ulong val = (ulong)configData[mOffset];
			val += (ulong)configData[mOffset + 1] <<  8;
			val += (ulong)configData[mOffset + 2] << 16;
			val += (ulong)configData[mOffset + 3] << 24;
			return val;
		}

		public override void Set(ulong value, byte[] configData) {
			configData[mOffset]   = (byte)(value);
			configData[mOffset+1] = (byte)((value >>  8) & 0xff);
			configData[mOffset+2] = (byte)((value >> 16) & 0xff);
			configData[mOffset+3] = (byte)((value >> 24) & 0xff);
		}
	}

	/// <summary>
	/// Two bytes, least significant first: 0x1234 is stored as 34 12.
	/// </summary>
	public class UShortItem : ConfigItem<ushort> {
		public UShortItem(int offset)
			: base(offset) {
		}

		public override ushort Get(byte[] configData) {
			ushort val = (ushort)configData[mOffset];
			val += (ushort)(configData[mOffset + 1] << 8);
			return val;
		}

		public override void Set(ushort value, byte[] configData) {
			configData[mOffset]   = (byte)(value);
			configData[mOffset+1] = (byte)((value >>  8) & 0xff);
		}
	}

	public class FlagItem : ConfigItem<bool> {
		private readonly int mBit;

		/// <summary>
		/// Bit numbers past 7 move to later bytes as in BitFieldItem: bit 10 becomes bit 2 of
		/// offset + 1.
		/// </summary>
		public FlagItem(int offset, int bit)
			: base(offset) {
			while (bit > 7) {
				mOffset++;
				bit -= 8;
			}
			mBit = bit;
		}

		public override bool Get(byte[] configData) {
			byte val = configData[mOffset];
			return ((val & (1 << mBit)) != 0);
		}

		public override void Set(bool value, byte[] configData) {
			if (value) {
				configData[mOffset] |= (byte)(1 << mBit);
			} else {
				configData[mOffset] &= (byte)(~(1 << mBit));
			}
		}
	}
}
