/*
 * Holds process-wide start and stop state for desktop forms and web pages. Initialize or
 * InitializeWeb hooks the form's Closed and Activated events, or the page's Load event, then calls
 * ShowTrialVersionInfoOnce and Wire.Initialize; a later activation or load triggers Wire's start
 * blocks. A static terminate flag is set by form closing, Exit or the application context, and is
 * read through ShouldTerminate().
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Web;
using System.Web.UI;

namespace TalroRix
{
	//
	//	Diagram
	//
	[Obfuscation(Exclude=false, ApplyToMembers=true )]
	public class Diagram
	{
		//
		//	ShouldTerminate()
		//
		public static bool ShouldTerminate()
		{
			return s_bShouldTerminate;
		}

		//
		//	ShouldTerminate(bool bShouldTerminate)
		//
		public static void ShouldTerminate(bool bShouldTerminate)
		{
			s_bShouldTerminate = bShouldTerminate;
		}
		//
		//	Exit()
		//
		public static void Exit()
		{
			// The flag is set before Application.Exit, so it stays true even if that call throws;
			// any such exception is swallowed.
			s_bShouldTerminate = true;
			try
			{
				Application.Exit();
			}
			catch
			{
			}
		}

		//
		//	OnMainFormClosed(object evtSource, EventArgs evtArgs)
		//
		public static void OnMainFormClosed(object evtSource, EventArgs evtArgs)
		{
			s_bShouldTerminate = true;
		}
		//
		//	OnMainFormActivated(object evtSource, EventArgs evtArgs)
		//
		public static void OnMainFormActivated(object evtSource, EventArgs evtArgs)
		{
			// On a page, only the first request and not a postback calls Wire.TriggerStartBlocks;
			// a form's Activated event fires every time it gains focus, so Wire.Started() gates
			// that case.
			if (evtSource is System.Web.UI.Page)
			{
				if (!((Page)evtSource).IsPostBack)
					Wire.TriggerStartBlocks();
			}
			else
			{
				if (!Wire.Started())
					Wire.TriggerStartBlocks();
			}
		}

		//
		//	Initialize(Form mainForm)
		//
		public static void Initialize(Form mainForm)
		{
			//
			//	Attach the Closed and Activated events of the passed mainForm
			//	
			if (null != mainForm)
			{
				// With a null form no events are hooked, so nothing here triggers the start
				// blocks, although Wire.Initialize still runs.
				mainForm.Closed += new EventHandler(OnMainFormClosed);
				mainForm.Activated += new EventHandler(OnMainFormActivated);
			}

			ShowTrialVersionInfoOnce();
			Wire.Initialize();
		}

		//
		//	InitializeWeb(Page mainForm)
		//
		public static void InitializeWeb(System.Web.UI.Page mainForm)
		{
			//
			//	Attach the Load event of the passed page
			//	
			if (null != mainForm)
			{
				mainForm.Load += new EventHandler(OnMainFormActivated);
			}

			ShowTrialVersionInfoOnce();
			Wire.Initialize();
		}

		//
		//	ShowTrialVersionInfo()
		//
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static void ShowTrialVersionInfo()
		{
			// Returns at once; the attributes hide it from the designer and the code editor.
			return;
		}

		//
		//	ShowTrialVersionInfoOnce()
		//
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static void ShowTrialVersionInfoOnce()
		{
			return;
		}

		/// <summary>
		/// Static, so shared by every form and page in the AppDomain; only ShouldTerminate(false)
		/// sets it back to false.
		/// </summary>
		private static bool s_bShouldTerminate = false;

		private static bool s_bNagged = false;
	}
}
