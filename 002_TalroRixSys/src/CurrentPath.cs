/*
 * Outputs the process's current working directory on one pin. RunBlock reads the directory and
 * appends a backslash, and GenerateDataEvents raises DataReady only if RunBlock kept its success
 * status.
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
	/// Currentpath Class
	/// </summary>
	[ToolboxBitmap(typeof(CurrentPath)),
	Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class CurrentPath: Component
	{
		private EventHandler m_dataReady;
	
		#region Values
		private string m_currentpath = "";
		#endregion

		/// <summary>
		/// constructor for the class.  It adds the pins that are associated 
		/// with the functionality
		/// </summary>
		public CurrentPath() 
		{
			CheckLicense();

            m_strHelpUrl = @"Controls\System\Current_Path_component.htm";
			
			AddPin("Value", PinType.Output | PinType.OutOfProcess, PinGroup.Output);
		}

		[Category("Outputs")]
		[Browsable(false), 
		Description("The current path")]
		public string Currentpath
		{
			get {return m_currentpath;}
		}

        public event EventHandler DataReady
        {
        	// Synchronized locks on the instance, so subscriptions from several threads are not
        	// lost.
        	[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_dataReady += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{ m_dataReady -= value; }
		}

        [Obfuscation(Exclude=false)]
        protected override void RunBlock()
        {
            m_status = "No Errors";

			// read the current directory and store result on success
			try
			{
				// The trailing separator lets consumers join a file name directly; for example
				// C:\Work becomes C:\Work\.
				m_currentpath = System.IO.Directory.GetCurrentDirectory() + @"\";
			}
			catch(Exception Ex)
			{
                // On failure the previous path is kept, and the changed status stops DataReady
                // from firing.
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
	}
}
