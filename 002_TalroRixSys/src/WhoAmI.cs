/*
 * Reports the logged-in user's name and the computer's name. RunBlock reads both from Environment,
 * and GenerateDataEvents raises DataReady only when that read succeeded.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using TalroRix.Sys;
using System.Drawing;

namespace TalroRix.Sys
{
	[ToolboxBitmap(typeof(WhoAmI))]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class WhoAmI : Component
	{
		public WhoAmI()
		{
			CheckLicense();
			m_strHelpUrl = @"Controls\System\Who_Am_I_control.htm";
			
			AddPin("UserName", PinType.Output, PinGroup.Output);
			AddPin("ComputerName", PinType.Output, PinGroup.Output);
		}
		
        [Obfuscation(Exclude=false)]
        protected override void RunBlock()
		{
			// Reset each run so a failure from an earlier run does not block DataReady now.
			m_status = "No Errors";

			try				
			{
                m_UserName = Environment.UserName;
                m_ComputerName = Environment.MachineName;
			}
			catch(Exception ex)
			{
				// On failure the outputs keep their previous values and the message becomes the
				// status, which blocks DataReady.
				m_status = ex.Message;
				ReportError(ex);
			}
		}

        [Obfuscation(Exclude=false)]
        protected override void GenerateDataEvents()
		{
			if(m_status == "No Errors")
			{
				RaiseEvent(DataReady, EventPriority.Normal);
			}
		}

        [Description("The logged in user's name")]
        [Category("Outputs")]
        [Browsable(false)]
        public string UserName
        {
            get { return m_UserName; }
        }

        [Description("The computer's name")]
        [Category("Outputs")]
        [Browsable(false)]
        public string ComputerName
        {
            get { return m_ComputerName; }
        }

		public event EventHandler DataReady;

        /// <summary>
        /// Start empty, so the outputs read "" until the first successful run.
        /// </summary>
        private string m_UserName = "";
        private string m_ComputerName = "";
	}
}
