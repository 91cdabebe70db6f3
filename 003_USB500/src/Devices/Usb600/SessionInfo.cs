/*
 * Session records from the logger, one fixed 16-byte entry per session, each read on demand from
 * the shared session byte array through typed items placed at offsets within its entry. Exposes
 * start time, first and last block, sample count, and a CSV file name built from the device name
 * and start time.
 */
using System;
using System.Linq;
using System.IO;

using USB500.Utils;
using System.Text;


namespace USB500.Devices.Usb600
{
	public class SessionInfo
	{
		public static SessionInfo[] GetSessions(string deviceName, int sessionCount, byte[] sessionData)
		{
			// A record is built for every index below sessionCount; a count of zero gives an empty
			// array.
			var sessions = new SessionInfo[sessionCount];

			for (int i = 0; i < sessionCount; i++)
			{
				sessions[i] = new SessionInfo(deviceName, i, sessionData);
			}

			return sessions;
		}

		private readonly DateTimeItem startTimeItem;
		private readonly UShortItem startBlockItem;
		private readonly ULongItem sampleCountItem;
		private readonly UShortItem endBlockItem;

		private byte[] sessionData;

		private string deviceName;

		private SessionInfo(string deviceName, int sessionNum, byte[] sessionData)
		{
			this.deviceName = deviceName;

			// sessionData is a list of 16byte items.
			// Start of the sessionNum entry is 16 * sessionNum.
			// Entries are: start date/time, start block, end block, reserved, # of samples
			this.sessionData = sessionData;

			// Session 2 starts at byte 32, so its start block is at 38, sample count at 40 and end
			// block at 44.
			int offset = 16 * sessionNum;

			startTimeItem = new DateTimeItem(offset, true, false);
			startBlockItem = new UShortItem(offset + 6);
			sampleCountItem = new ULongItem(offset + 8);
			endBlockItem = new UShortItem(offset + 12);
		}

		public override string ToString()
		{
			return FileName;
		}

		public string FileName
		{
			get
			{
				var localStartTime = StartTime;
				var fileName = new StringBuilder();
				fileName.Append(deviceName);
				fileName.Append('_');
				fileName.Append(localStartTime.ToString("yyyy'-'MM'-'dd'_'HH'-'mm'-'ss"));
				fileName.Append(".csv");

				// Characters not allowed in file names, such as a slash in the device name, become
				// '-'.
				char[] invalidChars = Path.GetInvalidFileNameChars();
				for (int i = 0; i < fileName.Length; i++)
				{
					if (invalidChars.Contains(fileName[i]))
					{
						fileName[i] = '-';
					}
				}
				return fileName.ToString();
			}
		}

		public DateTime StartTime
		{
			get { return startTimeItem.Get(sessionData); }
		}

		// this is the first block to hold sample data
		public ushort StartBlock
		{
			get { return startBlockItem.Get(sessionData); }
		}

		public UInt64 SampleCount
		{
			get { return sampleCountItem.Get(sessionData); }
		}

		public ushort EndBlock
		{
			get { return endBlockItem.Get(sessionData); }
		}
	}
}
