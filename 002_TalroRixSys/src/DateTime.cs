/*
 * Produces the current local time on two output pins, each formatted on its own. RunBlock reads
 * the clock once and stores either the raw System.DateTime or a formatted string into Value1 and
 * Value2. GenerateDataEvents then raises DataReady only when RunBlock left the status at its
 * success text. The format and custom-format properties are edited through SystemEditor, which
 * ShowPropertyPages opens on this block.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalroRix;

namespace TalroRix.Sys
{
	/// <summary>
	/// Date and Time info.
	/// </summary>
	[ToolboxBitmap(typeof(DateTime)),
	Editor(typeof(SystemEditor), typeof(ComponentEditor)),
	Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class DateTime: Component
	{
		private EventHandler m_dataReady;
		/// <summary>
		/// Holds either a boxed System.DateTime (numeric format) or a string (any other format),
		/// so consumers must not assume one type; Value2 follows the same rule.
		/// </summary>
		private object m_Value1;
		private object m_Value2;
		private FORMAT_TYPE m_Format1 = FORMAT_TYPE.StdDateTime;
		private FORMAT_TYPE m_Format2 = FORMAT_TYPE.StdDateTime;
		private string m_strCustomFormat1 = "";
		private string m_strCustomFormat2 = "";

		public DateTime()
		{
			CheckLicense();
			m_strHelpUrl = "Controls\\System\\Date_time_control.htm";
			AddPin("Value1", PinType.Output | PinType.OutOfProcess, PinGroup.Output);
			AddPin("Value2", PinType.Output | PinType.OutOfProcess, PinGroup.Output);
			AddPin("Status", PinType.Output | PinType.OutOfProcess, PinGroup.Status);
		}

		/// <summary>
		/// Synchronized makes add and remove lock on this instance, so concurrent subscribers do
		/// not lose each other's handlers.
		/// </summary>
		public event EventHandler DataReady
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_dataReady += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_dataReady -= value; }
		}

        [Obfuscation(Exclude=false)]
        protected override void RunBlock()
		{
			m_status = "No Errors";

			try
			{
				// A single clock reading feeds both outputs, so Value1 and Value2 always describe
				// the same instant.
				System.DateTime dt = System.DateTime.Now;
				if (m_Format1 == FORMAT_TYPE.Numeric)
				{
					m_Value1 = dt;
				}
				else
				{
					m_Value1 = dt.ToString(GetFormatString(m_Format1, m_strCustomFormat1));
				}
				if (m_Format2 == FORMAT_TYPE.Numeric)
				{
					m_Value2 = dt;
				}
				else
				{
					m_Value2 = dt.ToString(GetFormatString(m_Format2, m_strCustomFormat2));
				}
			}
			catch(Exception Ex)
			{
				// Replacing the status text is what suppresses DataReady in GenerateDataEvents; an
				// output not yet assigned before the exception keeps its previous value.
				m_status = Ex.Message;
				ReportError(Ex);
			}
		}

		protected override void GenerateDataEvents()
		{
			if (m_status == "No Errors")
			{
				RaiseEvent(m_dataReady, PinGroup.Output);
			}
		}

		public FORMAT_TYPE Format1
		{
			get {return m_Format1;}
			set {m_Format1 = value;}
		}

		public FORMAT_TYPE Format2
		{
			get {return m_Format2;}
			set {m_Format2 = value;}
		}

		public string CustomFormat1
		{
			get {return m_strCustomFormat1;}
			set	{m_strCustomFormat1 = value;}
		}

		public string CustomFormat2
		{
			get {return m_strCustomFormat2;}
			set {m_strCustomFormat2 = value;}
		}

		[Browsable(false)]
		public object Value1
		{
			get {return m_Value1;}
		}
        
		[Browsable(false)]
		public object Value2
		{
			get {return m_Value2;}
		}

		protected override bool ShowPropertyPages()
		{
			try
			{

				SystemEditor ed = new SystemEditor();
				// A null context is passed; SystemEditor chooses the DateTime branch by type and
				// returns after the modal dialog closes.
				ed.EditComponent(null,this);
			}
			catch (Exception )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Maps a format choice to a standard .NET date/time format string; for example
		/// LongDateOnly yields "D", the culture's long date with no time, while CustomFormat passes
		/// the user's pattern through unchanged and unlisted values fall back to "g".
		/// </summary>
		private string GetFormatString(FORMAT_TYPE format, string strCustom)
		{
			string result = "";

			switch(format)
			{
				case FORMAT_TYPE.StdDateTime:
					result = "G";
					break;
				case FORMAT_TYPE.LongDateTime:
					result = "F";
					break;
				case FORMAT_TYPE.StdDateOnly:
					result = "d";
					break;
				case FORMAT_TYPE.LongDateOnly:
					result = "D";
					break;
				case FORMAT_TYPE.TimeOnly:
					result = "T";
					break;
				case FORMAT_TYPE.CustomFormat:
					result = strCustom;
					break;
				default:
					result = "g";
					break;
			}

			return result;
		}
	}
}
