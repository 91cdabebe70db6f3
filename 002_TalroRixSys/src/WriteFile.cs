/*
 * Writes whatever value it is given to a delimited text file, one or more lines per run. RunBlock
 * opens the file through OpenFile, writes an optional header, then picks a writer by value type:
 * DataSet, DataTable, numeric or other array, numeric or other single value. OpenFile,
 * ReplaceWildcard and the FileName setter share the current file name, the line count and the
 * replace flag, which together decide whether a run appends, overwrites or rolls over to a new
 * file. The status text set in RunBlock decides whether GenerateDataEvents raises DataReady.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using TalroRix.Sys;
using TalroRix;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalroRix.Sys
{
	/// <summary>
	/// Append always adds to the file; ReplaceOnStart overwrites on the first open after the mode
	/// or file name is set, or after a rollover; ReplaceEveryWrite overwrites on every run.
	/// </summary>
	[Obfuscation(Exclude=true)]
	public enum REPLACE_OPTIONS
	{
		Append = 0,
		ReplaceOnStart = 1,
		ReplaceEveryWrite = 2
	};

	[Obfuscation(Exclude=true)]
	internal enum FILE_INDEXING
	{
		colMajor = 0,
		rowMajor = 1
	};

	[Obfuscation(Exclude=true)]
	public enum FORMAT_TYPE
	{
		Numeric = 0,
		StdDateTime = 1,
		LongDateTime = 2,
		StdDateOnly = 3,
		LongDateOnly = 4,
		TimeOnly = 5,
		CustomFormat = 6
	};

	[Obfuscation(Exclude=true)]
	public enum MBIcon
	{
		Error = 16,
		Exclamation = 48,
		Information = 64,
		None = 0,
		Question = 32
	};
	
	[ToolboxBitmap(typeof(WriteFile))]
	[Editor(typeof(SystemEditor), typeof(System.ComponentModel.ComponentEditor ))]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class WriteFile : Component
	{
		public WriteFile()
		{
			CheckLicense();
			m_strHelpUrl = @"Controls\System\Write_file_control.htm";
			AddPin("Value", PinType.Object, PinGroup.None);
			AddPin("FileName", PinType.String, PinGroup.None);
			AddPin("ReplaceExisting", PinType.String, PinGroup.None);
			AddPin("LineCount", PinType.Output, PinGroup.Output);
			AddPin("Status", PinType.Output, PinGroup.Status);
		}

		[Obfuscation(Exclude=false)]
		protected override void RunBlock()
		{
			// Reset on every run so that DataReady fires only when this run finished without an
			// exception.
			m_status = "No Errors";

			StreamWriter sw = null;
		
			//Make sure we have a value to write
			try
			{
				// Thrown rather than returned so the catch below records the message in the status
				// and reports it.
				if(m_Value == null)
				{
					throw new ArgumentException("Value cannot be null.", "Value");
				}
				
				sw = OpenFile();

				// OpenFile returns null when the user declines the overwrite prompt; nothing is
				// written and the status stays "No Errors".
				if(sw != null)
				{
					//Add the header if it exists
					if(m_strHeader !="" && m_bFirstWrite)
					{
						WriteString(m_strHeader, sw);
						m_nLineCount = 0;
					}

					//The value to write is not null so write it
					bool bIsNumeric = IsNumeric(m_Value);

					if(m_Value is DataSet)
					{
						DataSet ds = (DataSet)m_Value;
						foreach(DataTable dt in ds.Tables)
							WriteDataTable(dt, sw);
					}
					else if(m_Value is DataTable)
						WriteDataTable((DataTable)m_Value, sw);
					else if(m_Value.GetType().IsArray)
					{
						if(bIsNumeric)
							WriteNumericArray((System.Array)m_Value, sw);
						else
						{
							// Only non-numeric two-dimensional arrays are transposed, into a copy,
							// so Value keeps its layout for the next run.
							System.Array values = (System.Array)m_Value;
							if(m_FileIndexing == (int)FILE_INDEXING.rowMajor && values.Rank == 2)
								values = SwapRowsAndCols(values, values.GetLength(0), values.GetLength(1));
							
							WriteStringArray(values, sw);
						}
					}
					else
					{
						if(bIsNumeric)
							WriteNumeric(m_Value, sw);
						else
						{
							WriteString(m_Value.ToString(), sw);
						}
					}

					// Closing flushes the buffered text to disk.
					sw.Close();
				}						
			}
			catch(Exception e)
			{
				m_status = e.Message;
				ReportError(e);

				// Closes the handle on failure too, so the file is not left locked for the next
				// run.
				if(sw != null)
					sw.Close();
			}
		}

		protected override void GenerateDataEvents()
		{
			if(m_status=="No Errors")
			{
				RaiseEvent(DataReady, EventPriority.Normal);
			}
		}

		public string FileName
		{
			get
			{
				return m_strFileName;
			}
			set
			{
				// Only a new name resets state. The file counter goes back to 0, so an "&" in the
				// name starts again at 1.
				if(value != m_strFileName)
				{
					m_strFileName = value;
					
					if(m_ReplaceExisting == REPLACE_OPTIONS.ReplaceOnStart)
						m_bReplace = true;

					m_nFileNumber = 0;
					m_strCurrentFile = ReplaceWildcard(m_strFileName);
				}
				PropertySet("FileName");
			}
		}

		[Browsable(false)]
		public int LineCount
		{
            get { return m_nLineCount; }
		}
		
		public object Value
        {
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				PropertySet("Value");
			}
        }

		public REPLACE_OPTIONS ReplaceExisting
		{
			get
			{
				return m_ReplaceExisting;
			}
			set
			{
				m_ReplaceExisting = value;

				// Any mode other than Append arms an overwrite for the next OpenFile.
				if(m_ReplaceExisting == REPLACE_OPTIONS.Append)
					m_bReplace = false;
				else
					m_bReplace = true;

				PropertySet("ReplaceExisting");
			}
		}

		[Editor(typeof(DelimiterEditor), typeof(System.Drawing.Design.UITypeEditor ))]
        public string Delimiter
        {
			get
			{
				return m_strDelimiter;
			}
			set
			{
				m_strDelimiter = value;
			}
        }

		public bool WarnOnOverwrite
		{
	
			get
			{
				return m_bWarnOnOverwrite;
			}
			set
			{
				m_bWarnOnOverwrite = value;
			}
		}

		public object Header
		{
			get
			{
				return m_Header;
			}
			set
			{
				// The header is flattened to text once, using the delimiter set at that moment.
				m_Header = value;
				m_strHeader = BuildString(m_Header);
			}
		}

		public int Precision
		{
			get
			{
				return m_nPrecision;
			}
			set
			{
				m_nPrecision = value;
			}
		}

		public int MaxLinesPerFile
		{
			get
			{
				return m_nMaxLinesPerFile;
			}
			set
			{
				m_nMaxLinesPerFile = value;
			}
		}

		public int FileIndexing
		{
			get
			{
				return m_FileIndexing;
			}
			set
			{
				m_FileIndexing = value;
			}
		}

		protected override bool ShowPropertyPages()
		{
			try
			{
				SystemEditor ed = new SystemEditor();
				ed.EditComponent(null, this);
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Flattens an array into one line with the delimiter after every element, e.g. {1,2} with
		/// "," gives "1,2,". An element whose ToString throws (such as null) is skipped. Any other
		/// object gives its ToString, and null gives "".
		/// </summary>
		private string BuildString(object obj)
		{
			string strOut = "";

			if(obj != null)
			{
				if(obj.GetType().IsArray)
				{
					for(int i = 0; i < ((System.Array)obj).Length; i++)
					{
						try
						{
							if(m_strDelimiter != "")
								strOut += ((System.Array)obj).GetValue(i).ToString() + m_strDelimiter;
							else
								strOut += ((System.Array)obj).GetValue(i).ToString();
						}
						catch(Exception)
						{
						}
					}
				}
				else
				{
					try
					{
						strOut = obj.ToString();
					}
					catch(Exception)
					{
					}
				}	
			}

			return strOut;

		}
		private bool IsNumeric(object obj)
		{
			bool bNumeric = false;

			string strType;

			if(obj.GetType().IsArray)
			{
				strType = obj.GetType().GetElementType().Name;
			}
			else
				strType = obj.GetType().Name;

			// Matches the runtime type name, so decimal and every other type fall through to the
			// ToString writers.
			if(strType == "Byte"||strType == "SByte"||strType == "Int16"||strType == "UInt16"||strType == "Int32"||strType == "UInt32"||strType == "Int64"||strType == "UInt64"||strType == "Single"||strType == "Double" )
				bNumeric = true;

			return bNumeric;
		}


		[Obfuscation(Exclude=false)]
        void WriteString(string str, StreamWriter sw)
        {
			sw.WriteLine(str);
			m_nLineCount++;
        }

		[Obfuscation(Exclude=false)]
		void WriteNumeric(object obj, StreamWriter sw)
		{
			// With precision 3 the format is "{0:f3}", so 2.5 is written as "2.500".
			string format = "{0:f" + m_nPrecision.ToString() + "}";

			try
			{
				sw.WriteLine(format, obj);
				m_nLineCount++;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		[Obfuscation(Exclude=false)]
		private void WriteStringArray(System.Array a, StreamWriter sw)
		{
			string strOut = "";

			try
			{
				//2-dimensional array
				if(a.Rank == 2)
				{
					for(int i = 0; i < a.GetLength(0); i++)
					{
						strOut = "";
						for(int j = 0; j < a.GetLength(1); j++)
						{
							if(m_strDelimiter != "")
								strOut += a.GetValue(i,j).ToString() + m_strDelimiter;
							else
								strOut += a.GetValue(i,j).ToString();
						}
						// Every line, including the last, ends with a trailing delimiter;
						// m_nLineCount feeds the rollover check in OpenFile.
						sw.WriteLine(strOut);
						m_nLineCount++;
					}
				}
					//single vector
				else
				{
					for(int i = 0; i < a.GetLength(0); i++)
					{
						if(m_strDelimiter != "")
							strOut += a.GetValue(i).ToString() + m_strDelimiter;
						else
							strOut += a.GetValue(i).ToString();
					}
					sw.WriteLine(strOut);
					m_nLineCount++;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		[Obfuscation(Exclude=false)]
		private void WriteNumericArray(System.Array a, StreamWriter sw)
		{
			// Same layout as WriteStringArray, but each element is written in fixed-point form
			// with m_nPrecision decimals.
			string format = "{0:f" + m_nPrecision.ToString() + "}";
			string strOut = "";

			try
			{
				//2-dimensional array
				if(a.Rank == 2)
				{
					for(int i = 0; i < a.GetLength(0); i++)
					{
						strOut = "";
						for(int j = 0; j < a.GetLength(1); j++)
						{
							if(m_strDelimiter != "")
								strOut += string.Format(format, a.GetValue(i,j)) + m_strDelimiter;
							else
								strOut += string.Format(format, a.GetValue(i,j));
						}
						sw.WriteLine(strOut);
						m_nLineCount++;
					}
				}
					//single vector
				else
				{
					for(int i = 0; i < a.GetLength(0); i++)
					{
						if(m_strDelimiter != "")
							strOut += string.Format(format, a.GetValue(i)) + m_strDelimiter;
						else
							strOut += string.Format(format, a.GetValue(i));
					}
					sw.WriteLine(strOut);
					m_nLineCount++;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		[Obfuscation(Exclude=false)]
		private void WriteDataTable(System.Data.DataTable dt, StreamWriter sw)
		{
			string strOut = "";

			try
			{
				//write the headers first
				for(int i = 0; i < dt.Columns.Count; i++)
				{
					if(m_strDelimiter != "")
						strOut += dt.Columns[i].ColumnName + m_strDelimiter;
					else
						strOut += dt.Columns[i].ColumnName;
				}
				sw.WriteLine(strOut);
				m_nLineCount++;

				//now write the fields
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					strOut = "";

					for(int j = 0; j < dt.Columns.Count; j++)
					{
						if(m_strDelimiter != "")
							strOut += dt.Rows[i][j].ToString() + m_strDelimiter;
						else
							strOut += dt.Rows[i][j].ToString();
					}

					sw.WriteLine(strOut);
					m_nLineCount++;	
				}

				// This blank separator line is not counted in m_nLineCount.
				sw.WriteLine();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		[Obfuscation(Exclude=false)]
		private StreamWriter OpenFile()
		{
			StreamWriter sw = null;

			// Rollover is active only when MaxLinesPerFile is non-zero. E.g. with a limit of 100
			// and the name "log&.csv", the first file is log1.csv. Once 100 lines are counted, the
			// name becomes log2.csv and ReplaceWildcard resets the count. Non-append modes
			// overwrite that file.
			if(m_nMaxLinesPerFile != 0 && m_nLineCount >= m_nMaxLinesPerFile)
			{
				if(m_ReplaceExisting != REPLACE_OPTIONS.Append)
					m_bReplace = true;

				m_strCurrentFile = ReplaceWildcard(m_strFileName);
			}

			try
			{
				// Overwriting restarts the count and lets the header be written again. When
				// appending, the header goes only into a file that does not exist yet.
				if(m_bReplace)
				{
					m_nLineCount = 0;
					m_bFirstWrite = true;
				}
				else if(File.Exists(m_strCurrentFile))
					m_bFirstWrite = false;
				else
					m_bFirstWrite = true;
				
				// The prompt appears only when an existing file is about to be overwritten;
				// answering No skips this run.
				if(m_bWarnOnOverwrite && m_bReplace && File.Exists(m_strCurrentFile) 
					&& System.Windows.Forms.MessageBox.Show(m_strCurrentFile + " will be overwritten. Continue?", "Write File", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
					== DialogResult.No)
					return null;
				else
				{
					// The second argument is the append flag, so the writer truncates when
					// m_bReplace is set.
					sw = new StreamWriter(m_strCurrentFile, !m_bReplace);
					// Clearing the flag after the open means ReplaceOnStart overwrites just once
					// per name or rollover, while ReplaceEveryWrite keeps it set.
					if(m_ReplaceExisting != REPLACE_OPTIONS.ReplaceEveryWrite)
						m_bReplace = false;
				}
			}
			catch(Exception e)
			{
				throw e;
			}

			return sw;
		}

		/// <summary>
		/// Replaces "@" with today's date in MMddyy form and "&amp;" with the next file number.
		/// E.g. "data_&amp;.txt" first becomes "data_1.txt". When either substitution changes the
		/// name, the line count restarts for the new file.
		/// </summary>
		private string ReplaceWildcard(string FileName)
        {
			string strReplaced = FileName;

			if(FileName.IndexOf("@") != -1)
			{
				strReplaced = FileName.Replace("@", System.DateTime.Now.ToString("MMddyy"));
			}
			
			if(FileName.IndexOf("&") != -1)
			{
				m_nFileNumber++;
				strReplaced = strReplaced.Replace("&", m_nFileNumber.ToString());
			}

			if(strReplaced != FileName)
				m_nLineCount = 0;

			return strReplaced;
        }

		private System.Array SwapRowsAndCols(System.Array strArray, int rows, int cols)
		{
			// Builds an object[cols,rows] transpose, so a 2×3 array becomes 3×2 with element (i,j)
			// moved to (j,i).
			System.Array strArray2 = new object[cols,rows];

			for(int i = 0; i < rows; i++)
				for(int j = 0; j < cols; j++)
					strArray2.SetValue(strArray.GetValue(i, j), j, i);

			return strArray2;
		}

		public event EventHandler DataReady;
		/// <summary>
		/// Lines written to the current file; compared with m_nMaxLinesPerFile in OpenFile.
		/// </summary>
		private int m_nLineCount = 0;
		private object m_Value = null;
		private string m_strFileName = "";
		/// <summary>
		/// The resolved name actually opened, after the wildcards in m_strFileName are replaced.
		/// </summary>
		private string m_strCurrentFile = "";
		private REPLACE_OPTIONS m_ReplaceExisting = REPLACE_OPTIONS.Append;
		/// <summary>
		/// When true, the next OpenFile truncates the file instead of appending.
		/// </summary>
		private bool m_bReplace = false;
		private bool m_bWarnOnOverwrite = false;
        private bool m_bFirstWrite = true;
        private string m_strDelimiter = ",";
		private object m_Header = null;
		private string m_strHeader = "";
		private int m_nPrecision = 3;
		/// <summary>
		/// Zero turns file rollover off.
		/// </summary>
		private int m_nMaxLinesPerFile = 0;
		/// <summary>
		/// Compared against the FILE_INDEXING values; rowMajor (1) transposes non-numeric arrays.
		/// </summary>
		private int m_FileIndexing = 0;
		/// <summary>
		/// Counter substituted for "&amp;" and advanced on each name change and rollover.
		/// </summary>
		int m_nFileNumber = 0;
	};
}
