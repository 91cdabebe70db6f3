/*
 * Runs an external program as a block: CommandLine names the program started and Parameters is
 * passed as its argument string. Unless Asynchronous is set, the run waits for the program, up to
 * WaitTime seconds or without limit when WaitTime is zero, and publishes its exit code as Value. A
 * failure to start records the exception message as status, which keeps DataReady from being
 * raised.
 */
using System;
using System.ComponentModel;
using TalroRix;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;

namespace TalroRix.Sys
{
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    [ToolboxBitmap(typeof(Execute))]
    [Editor(typeof(SystemEditor),typeof(ComponentEditor))]
    public class Execute : Component
    {
        /// <summary>
        /// When true, RunBlock returns right after starting the program and Value stays 0.
        /// </summary>
        bool m_bAsynchronous;
        int  m_nValue;
        string m_strCommandLine="";
        string m_strParameters="";
        /// <summary>
        /// Seconds to wait for the program; zero means wait until it exits.
        /// </summary>
        int    m_nWaitTime=1;
		public Execute() : base()
		{
            CheckLicense();
			m_strHelpUrl = "Controls\\System\\Execute_control.htm";
            AddPin("CommandLine",       PinType.Input);
            AddPin("Parameters",        PinType.Input);
            AddPin("WaitTime",          PinType.Input);
            AddPin("Asynchronous",      PinType.Input);
            AddPin("Value",             PinType.Output, PinGroup.Outputs);
            AddPin("Status",            PinType.Output, PinGroup.Status);
		}

		#region DataReady Event
		private EventHandler DataReadyEvent;		
		public event EventHandler DataReady
		{
			add
			{
				DataReadyEvent += value;
			}
			remove
			{
				DataReadyEvent -= value;
			}
		}
		#endregion 

		#region RunBlock

        [Obfuscation(Exclude=false)]
        protected override void    RunBlock()
		{
            m_status="No Errors";
            try
            {
                Process pProcess=new Process();
                pProcess.StartInfo.Arguments=m_strParameters;
                pProcess.StartInfo.FileName =m_strCommandLine;
                      

                // Cleared before starting, so an asynchronous run, a wait that times out or a
                // failed start all leave 0 rather than an earlier exit code.
                m_nValue=0;
                pProcess.Start();
                if(!m_bAsynchronous)
                {
                    // Failures while waiting or reading the exit code are swallowed, leaving the
                    // status unchanged so DataReady still fires with Value 0.
                    try
                    {
                        // A WaitTime of 5 waits at most 5000 ms; if the program is still running
                        // afterward, HasExited is false and Value stays 0.
                        if(m_nWaitTime==0)
                            pProcess.WaitForExit();
                        else
                            pProcess.WaitForExit(1000*m_nWaitTime);
                        if(pProcess.HasExited)
                        {
                            m_nValue=pProcess.ExitCode;
                        }
                    }
                    catch(Exception)
                    {
                    }
                }
                pProcess.Dispose();
            }
            catch(Exception e)
            {
                // Start failures, such as a program file that cannot be found, land here.
                m_status=e.Message;
                ReportError(e);
            }
		}
		#endregion

		#region GenerateDataEvents

        protected override void GenerateDataEvents()
		{
			if(m_status=="No Errors")
			{
				RaiseEvent(DataReadyEvent,PINID.Value);
			}
		}
		#endregion 

        #region Properties

        [Description("Command Line to execute")]
        public string CommandLine
        {
            get
            {
                return m_strCommandLine;
            }
            set
            {
                m_strCommandLine=value;
                PropertySet("CommandLine");
            }
        }
        [Description("Command line parameters and/or file name.")]
        public string Parameters
        {
            get
            {
                return m_strParameters;
            }
            set
            {
                m_strParameters=value;
                PropertySet("Parameters");
            }
        }
        [Description("Time to wait for program to execute.")]
        public int WaitTime
        {
            get
            {
                return m_nWaitTime;
            }
            set
            {
                m_nWaitTime=value;
                PropertySet("WaitTime");
            }
        }
        public bool Asynchronous
        {
            get
            {
                return m_bAsynchronous;
            }
            set
            {
                m_bAsynchronous=value;
                PropertySet("Asynchronous");
            }
        }
        [Browsable(false)]
        public int Value
        {
            get
            {
                return m_nValue;
            }
        }
        #endregion 

        #region ShowPropertyPages

        protected override bool ShowPropertyPages()
        {
            try
            {
                SystemEditor pEditor=new SystemEditor();
                pEditor.EditComponent(null, this);
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
