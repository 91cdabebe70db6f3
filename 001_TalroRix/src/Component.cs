/*
 * Provides the abstract base for wired processing blocks. Each block keeps a table of named pins,
 * and upstream blocks drive it either by writing a property (PropertySet) or by marking a pin
 * valid or invalid (SetPropertyValid). Pretrigger runs the block once every input pin is valid and
 * data has arrived, and also waits for a ControlIn value when that pin is connected. Trigger then
 * raises PreRunBlock, calls the derived RunBlock, raises PostRunBlock and pushes outputs
 * downstream, ending with ControlOut. A recursion counter keeps re-entrant triggers from running
 * the block twice, and a busy flag mutes validity changes made while ValidateGroup listeners run.
 * Errors go to ErrorOccurred and may be rethrown, and design-time helpers edit the host project
 * and a web.config appSettings section.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace TalroRix
{
	/// <summary>
	/// Signature for ValidateGroup, which is raised when a group of output pins turns valid or
	/// invalid.
	/// </summary>
	public delegate void ValidateGroupEventHandler(object sender, ValidateGroupEventArgs e);
	/// <summary>
	/// Signature for ErrorOccurred; RaiseErrorOccurred reaches listeners on another thread through
	/// ISynchronizeInvoke.Invoke.
	/// </summary>
	public delegate void ErrorOccurredEventHandler(object sender, ErrorOccurredEventArgs e);

	/// <summary>
	/// This is the C# base class for all TalroRix components. It provides some basic
	/// functionality, all of which may be overridden in the derived classes.
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	[DefaultEvent("PostRunBlock")]
	public abstract class Component : System.ComponentModel.Component, ITalroRix
	{
		/// <summary>
		/// Imported from the native analysis library; GetAnalysisErrorString wraps it so that a
		/// failed native call yields an empty string.
		/// </summary>
		[DllImport("mccanlys.dll", EntryPoint = "AALFunc240")]
		public static extern string GetAnalysisErrorStringFunc(int errorNum);

		protected const string m_anlysErrNotify = "The following analysis error has occurred. " +
												"Please check the component's property values.";
		private const string AnalysisCDriverFileName = "mccanlys.dll";
    
		private License m_license = null;
		/// <summary>
		/// When true, ReportError rethrows after notifying listeners; it is set through
		/// AllowThrowExceptions.
		/// </summary>
		private bool m_bAllowThrowExceptions;
		/// <summary>
		/// Path to the compiled help file; when null, ShowHelp fills it from the registry on first
		/// use and keeps it.
		/// </summary>
		protected string m_strHelpFile;
		/// <summary>
		/// Topic passed to Help.ShowHelp; ShowHelp does nothing while this is null.
		/// </summary>
		protected string m_strHelpUrl;
		/// <summary>
		/// True only while ValidateGroup listeners run, so setPropertyValid ignores validity
		/// changes that those listeners feed back into this block.
		/// </summary>
		private bool m_bBusyValidating;
    
		/// <summary>
		/// Read through Status; starts as "No Errors." and only derived classes can change it.
		/// </summary>
		protected string m_status;

		/// <summary>
		/// Pins keyed by name; Hashtable order is unspecified, so loops over Values visit pins in
		/// no fixed order.
		/// </summary>
		private Hashtable			m_pinList;
		/// <summary>
		/// Set when ControlIn receives a value. With ControlIn connected, Pretrigger needs it
		/// alongside m_bDataReceived before running, and Trigger clears both.
		/// </summary>
		private bool				m_bControlInReceived;
		/// <summary>
		/// Set when a DataIn or ControlIn value arrives; without it Pretrigger only revalidates
		/// outputs instead of running the block.
		/// </summary>
		private bool				m_bDataReceived;
		/// <summary>
		/// Last value written to ControlIn; starts as true, so reading it before any upstream write
		/// yields true.
		/// </summary>
		private object				m_controlIn;
		/// <summary>
		/// Checked after PreRunBlock and after RunBlock; handlers or YieldBlock set it to skip the
		/// run or the output events.
		/// </summary>
		private bool				m_bCancelBlock;
		/// <summary>
		/// Depth of nested Trigger calls. Only the outermost call (value 1) runs the block, and the
		/// Invalidate handlers use it to leave outputs alone during nesting.
		/// </summary>
		private long				m_recursionCount;

		// used by ITalroRix
		private string				m_strNamespace;
		private string				m_strFormName;
		private string				m_strControlName;
		/// <summary>
		/// Only stored and returned through ITalroRix; nothing in this class reads it otherwise.
		/// </summary>
		private bool				m_diagramInitiated;
		/// <summary>
		/// When false, PropertySet ignores every pin except ActionIn ones, which it runs at once.
		/// </summary>
		private bool				m_bIsWired;
		/// <summary>
		/// When true, Pretrigger also waits for a ControlIn value, and InvalidateDI leaves outputs
		/// alone.
		/// </summary>
		private bool				m_bControlInConnected;
		private object				m_tagData;

		// pins that are always in every TalroRix component
		private TalroRixPin			m_ciPin, m_coPin;

		// indicates whether the component is shutting down
		private bool m_ExitInProgress;


		// the exception notification class instance
		protected ExceptionNotification m_exceptionNotification;

		/// <summary>
		/// Every block starts with a ControlIn pin in no group and a ControlOut pin in the
		/// ControlOut group; like all pins from AddPin, both start valid.
		/// </summary>
		protected Component()
		{
			m_controlIn = true;
			m_strFormName = "";
			m_strControlName = "";
			m_strHelpFile = null;
			m_strHelpUrl = null;

			m_bIsWired = false;
			m_bControlInConnected = false;
			m_bCancelBlock = false;
			m_bBusyValidating = false;
			m_bControlInReceived = false;
			m_bDataReceived = false;
			m_status = "No Errors.";
			m_bAllowThrowExceptions = false;

			m_exceptionNotification = new ExceptionNotification();

			Wire.AddTalroRixControl(this);

			m_pinList = new Hashtable();

			m_ciPin = AddPin(PinNames.ControlIn, PinType.ControlIn, PinGroup.None);
			m_coPin = AddPin(PinNames.ControlOut, PinType.ControlOut, PinGroup.ControlOut);

            m_ExitInProgress = false;

            // The exit flag lets RaiseEventFromThread stop waiting for marshalled handlers once
            // the application is closing.
            Application.ApplicationExit +=new EventHandler(Application_ApplicationExit);
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            m_ExitInProgress = true;
        }

		[Obfuscation(Exclude=false)]
		protected void CheckLicense()
		{
		}
		
		/// <summary>
		/// Writing ControlIn goes through PropertySet, so a wired block treats the write as a
		/// control signal and may run; reading returns the stored value only.
		/// </summary>
		[Browsable(false)]
		public object ControlIn
		{
			get { return m_controlIn; }
			set
			{
				m_controlIn = value;
				PropertySet(PinNames.ControlIn);
			}
		}

		/// <summary>
		/// PreRunBlock or PostRunBlock handlers, or RunBlock through YieldBlock, set this to true;
		/// Trigger resets it to false before each run.
		/// </summary>
		[Browsable(false)]
		public bool CancelBlock
		{
			get { return m_bCancelBlock; }
			set { m_bCancelBlock = value; }
		}

		[Browsable(false)]
		public string Status
		{
			get { return m_status; }
		}

		#region ITalroRix interface
		// ITalroRix interface
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string Namespace
		{
			get { return m_strNamespace; }
			set { m_strNamespace = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string FormName
		{
			get { return m_strFormName; }
			set { m_strFormName = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string ControlName
		{
			get { return m_strControlName; }
			set { m_strControlName = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public object TalroRix_Tag
		{
			get { return m_tagData; }
			set { m_tagData = value; }
		}

		/// <summary>
		/// Browsable so it can be set in the designer; ReportError reads it to decide whether to
		/// rethrow.
		/// </summary>
		[Browsable(true)]
		public bool AllowThrowExceptions
		{
			get { return m_bAllowThrowExceptions; }
			set { m_bAllowThrowExceptions = value; }
		}
		#endregion

		// The nature of the behaviour encapsulated by these methods depend
		// upon how the derived class is defined. The base class simply
		// suspects that the derived class will modify one or more of its
		// public properties. The behaviour will trigger the base class
		// method Trigger when it believes that a method in
		// this hierarchy is about to be called. It is the obligation
		// of the derived class to examine the supplied parameters of
		// this method and, if conditions are met, perform its work.

		protected virtual void RunBlock() 
		{ } 

		// fires the output events for each downstream control
		protected virtual void GenerateDataEvents()
		{ }

		// stands for: takes care of the pending actions
		protected virtual void InvokePendingActions()
		{ }

		// show quick help
		protected virtual void QuickHelp() 
		{ 
			// The default quick help simply shows the full help page.
			ShowHelp();
		} 

		// show the individual component's property pages
		protected virtual bool ShowPropertyPages() 
		{ 
			// Returning false reports that no property pages were shown;
			// ITalroRix.ShowPropertyPages passes this result through.
			return false; 
		} 

		// show the component help file
		[Obfuscation(Exclude=false)]
		protected virtual void ShowHelp()
		{
			// Any failure, including a missing registry key, ends the method silently and no help
			// appears.
			try
			{
				if (null != m_strHelpUrl)
				{
					// The file path is looked up once and cached. If the first key is absent,
					// OpenSubKey returns null, the GetValue call throws, and the catch tries the
					// second key with a different file name.
					if (null == m_strHelpFile)
					{
						RegistryKey itemKey = Registry.LocalMachine;
						RegistryKey itemSubKey;
						try
						{
							itemSubKey = itemKey.OpenSubKey("SoftWARE\\TalroRix Technology\\TalroRix for Visual Studio.Net");
							// The registry Path value is joined to the file name by plain
							// concatenation, so it has to end with a separator.
							m_strHelpFile = itemSubKey.GetValue("Path").ToString() + "TalroRix.chm";
						}
						catch
						{
							itemSubKey = itemKey.OpenSubKey("SoftWARE\\TalroRix Technology\\TalroRix Component Suite");
							m_strHelpFile = itemSubKey.GetValue("Path").ToString() + "Components.chm";
						}
					}

					// A new Form that is never shown serves as the owner window for the help
					// viewer.
					Form parentForm = new Form();
					Help.ShowHelp(parentForm, m_strHelpFile, m_strHelpUrl);
				}
			}
			catch(Exception e)
			{
			}
        }

        ///<summary>
        /// This is called externally to indcate that all input pins can be considered "valid".
        /// After all calculations have been performed, output pins and the controlOut can be
        /// valid. Any output pins not set to valid during the execution of RunBlock() will be
        /// set valid thereafter.
        ///</summary>
        public void Operate()
        {
            Diagram.ShowTrialVersionInfoOnce();
            // Trigger is called directly, bypassing Pretrigger's input-validity and data-received
            // checks, so the block runs whatever its pins' state is; a call made while the block
            // is already running is ignored by the recursion guard.
            Trigger();
        }

        // Sets all output pins to 'invalid'
        [Obfuscation(Exclude=false)]
        protected void InvalidateAllOutputPins()
        {
            // Zero all output valid pins
            RaiseValidateGroup(PinGroup.All, false);
            // The group event is raised first with PinGroup.All; then each ParameterOut and
            // ControlOut pin is cleared, and input pins are untouched.
            foreach(TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.ParameterOut || pin.Type == PinType.ControlOut)
                    pin.Valid = false;
            }
        }

        // Sets all output pins to 'valid'
        [Obfuscation(Exclude=false)]
        protected void ValidateAllOutputPins()
        {
            // Set all output valid pins
            RaiseValidateGroup(PinGroup.All, true);
            // Mirrors InvalidateAllOutputPins: ValidateGroup is raised with PinGroup.All, then
            // every ParameterOut and ControlOut pin is marked valid.
            foreach(TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.ParameterOut || pin.Type == PinType.ControlOut)
                    pin.Valid = true;
            }
        }

		/// <summary>
		/// Adds a pin to a component
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected TalroRixPin AddPin(string name, PinType type, int groupNumber)
		{
			// default pin to 'valid'
			TalroRixPin newPin = new TalroRixPin(name, type, true, groupNumber);
			// A duplicate name makes Hashtable.Add throw ArgumentException, and a null name throws
			// ArgumentNullException, which derives from it. Both cases return null and leave the
			// table unchanged, so the ControlIn and ControlOut names added by the constructor
			// cannot be added again.
			try
			{
				m_pinList.Add(name, newPin);
			}
			catch(ArgumentException)
			{
				return null;
			}
			return newPin;
		}

		/// <summary>
		/// Adds an input pin, which belongs to no group.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected TalroRixPin AddPin(string name, PinType type)
		{
			return AddPin(name, type, PinGroup.None);
		}

		[Obfuscation(Exclude=false)]
		private void DataReceivedOnDI(TalroRixPin diPin)
		{
			// A DataIn value makes the pin valid and records that data arrived, which Pretrigger
			// needs before it will run the block.
			if(null != diPin)
			{
				diPin.Valid = true;
				m_bDataReceived = true;
                Pretrigger();
			}
		}

		[Obfuscation(Exclude=false)]
		private void InvalidateDI(TalroRixPin diPin)
		{
			if(null != diPin)
			{
                diPin.Valid = false;
                // Zero out output pins unless in recursion
                if(m_recursionCount <= 1 && m_bControlInConnected == false)
                {
                    InvalidateAllOutputPins();
                }
			}
		}

		[Obfuscation(Exclude=false)]
		private void ValidateDI(TalroRixPin diPin)
		{
			if(null != diPin)
			{
				diPin.Valid = true;
                Pretrigger();
			}
		}

		// Slider Input Event Handlers

		[Obfuscation(Exclude=false)]
		private void DataReceivedOnSI(TalroRixPin siPin)
		{
			// Slider inputs mark the pin valid and retry the trigger but do not set
			// m_bDataReceived, so a slider change alone never runs the block; Pretrigger only
			// revalidates outputs.
			if(null != siPin)
			{
				siPin.Valid = true;
                Pretrigger();
			}
		}

		[Obfuscation(Exclude=false)]
		private void InvalidateSI(TalroRixPin siPin)
		{
			// Slider invalidation leaves outputs as they are, unlike DataIn and ControlIn
			// invalidation.
			if(null != siPin)
			{
				siPin.Valid = false;
			}
		}

		[Obfuscation(Exclude=false)]
		private void ValidateSI(TalroRixPin siPin)
		{
			if(null != siPin)
			{
				siPin.Valid = true;
                Pretrigger();
			}
		}

		// Control Input Events Handlers

		[Obfuscation(Exclude=false)]
		private void DataReceivedOnCI(TalroRixPin ciPin)
		{
			// ControlIn sets both flags, so a block with ControlIn connected runs only after a
			// control value arrives, even if data arrived earlier.
			if(null != ciPin)
			{
				ciPin.Valid = true;
				m_bDataReceived = true;
				m_bControlInReceived = true;
				Pretrigger();
			}
		}

		[Obfuscation(Exclude=false)]
		private void InvalidateCI(TalroRixPin ciPin)
		{
			if(null != ciPin)
			{
				ciPin.Valid = false;
                // Zero out output pins unless in recursion
                if(m_recursionCount <= 1)
                {
                    InvalidateAllOutputPins();
                }
			}
		}

		[Obfuscation(Exclude=false)]
		private void ValidateCI(TalroRixPin ciPin)
		{
			if(null != ciPin)
			{
				ciPin.Valid = true;
				Pretrigger();
			}
		}

		// action input
		[Obfuscation(Exclude=false)]
		private void DataReceivedOnAI(TalroRixPin aiPin)
		{
			// Action inputs only queue work: ActionPending stays set until InvokeActionList, which
			// Pretrigger calls once all inputs are valid.
			if(null != aiPin)
			{
				aiPin.ActionPending = true;
				Pretrigger();
			}
		}

		/// <summary>
		/// Invalidating an action pin has no effect.
		/// </summary>
		[Obfuscation(Exclude=false)]
		private void InvalidateAI(TalroRixPin aiPin)
		{
			// do nothing
		}

		[Obfuscation(Exclude=false)]
		private void ValidateAI(TalroRixPin aiPin)
		{
			//this probably isn't valid usage of action pins, but...
			if(null != aiPin)
			{
				// Validating an action pin retries the trigger without queuing an action.
				Pretrigger();
			}
		}

		// reset input
		[Obfuscation(Exclude=false)]
		private void DataReceivedOnRI(TalroRixPin riPin)
		{
		}

		/// <summary>
		/// Reset pins are accepted by the dispatch switches but take no action here.
		/// </summary>
		[Obfuscation(Exclude=false)]
		private void InvalidateRI(TalroRixPin riPin)
		{
		}

		[Obfuscation(Exclude=false)]
		private void ValidateRI(TalroRixPin riPin)
		{
		}

		/// <summary>
		/// Returns true when every pin that IsInputPin reports as an input is valid, including when
		/// there are no input pins; the loop stops at the first invalid one.
		/// </summary>
		[Obfuscation(Exclude=false)]
		private bool AllInputPinsAreValid()
		{
			bool result = true;

			// examine all pins marked as being inputs and return false
			// if one of them is invalid
			foreach (TalroRixPin pin in m_pinList.Values)
			{
				if(pin.IsInputPin())
				{
					if (!pin.Valid)
					{
						result = false;
						break;
					}
				}
			}

			return result;
		}

		[Obfuscation(Exclude=false)]
		protected void PropertySet(string propName)
		{
			// Nothing happens when Diagram.ShouldTerminate reports true.
			if(!Diagram.ShouldTerminate())
			{
				// Wired blocks dispatch by pin type; names with no pin, and output pins, fall
				// through the switch and are ignored.
				if(m_bIsWired)
				{
					// get the event handler associated with this key value
					TalroRixPin pin = GetPin(propName);
					if(null != pin)
					{
						switch(pin.Type)
						{
							case PinType.ControlIn:
								DataReceivedOnCI(pin);
								break;
							case PinType.DataIn:
								DataReceivedOnDI(pin);
								break;
							case PinType.SliderIn:
								DataReceivedOnSI(pin);
								break;
							case PinType.ActionIn:
								DataReceivedOnAI(pin);
								break;
							case PinType.ResetIn:
								DataReceivedOnRI(pin);
								break;
						}
					}            
				}
				else
				{
					// An unwired block has no upstream wiring to wait on, so only an ActionIn
					// write does anything: it runs the pending actions immediately and clears the
					// flag.
					TalroRixPin actionPin = GetPin(propName);
					if(null != actionPin && actionPin.Type == PinType.ActionIn)
					{
						actionPin.ActionPending = true;
						InvokeActionList();
						actionPin.ActionPending = false;
					}
				}
			}
		}

		[Obfuscation(Exclude=false)]
		private void setPropertyValid(string propName, bool valid)
		{
			// Skipped while ValidateGroup listeners run, so a listener that echoes validity back
			// to this block cannot start another round of validation or a trigger.
			if (!m_bBusyValidating)
			{
				// get the event handler associated with this key value
				TalroRixPin pin = GetPin(propName);
				if(null != pin)
				{
					// Example: SetPropertyValid with a DataIn pin's name and false reaches
					// InvalidateDI; with no nesting and ControlIn unconnected, all outputs go
					// invalid.
					switch(pin.Type)
					{
						case PinType.ControlIn:
							if (valid)
								ValidateCI(pin);
							else
								InvalidateCI(pin);
							break;
						case PinType.DataIn:
							if (valid)
								ValidateDI(pin);
							else
								InvalidateDI(pin);
							break;
						case PinType.SliderIn:
							if (valid)
								ValidateSI(pin);
							else
								InvalidateSI(pin);
							break;
						case PinType.ActionIn:
							if (valid)
								ValidateAI(pin);
							else
								InvalidateAI(pin);
							break;
						case PinType.ResetIn:
							if (valid)
								ValidateRI(pin);
							else
								InvalidateRI(pin);
							break;
					}
				}
			}
		}

        #region Managed Code Trigger
        
        // This method is executed whenever an event handler is executed by the
		// .Net framework. This method checks to see that all required pins have
		// valid data. If valid, the method trigger is invoked.
		[Obfuscation(Exclude=false)]
		private void Pretrigger()
		{
			// Example: with ControlIn connected, a DataIn value sets m_bDataReceived but not
			// m_bControlInReceived, so outputs are only revalidated. The later ControlIn value
			// satisfies both flags and runs the block.
			if(AllInputPinsAreValid())
			{
				// the code below requires additional explanation. if DataReceived is true,
				// this indicates that a 'Data Event' has been synthesized and processed by
				// the windows event handler system. this method will be called when the
				// particular event handler is invoked. if ControlIn is connected, DataReceived
				// and ControlInReceived must both be true.
				if (m_bDataReceived && (!m_bControlInConnected || m_bControlInReceived))
				{
                    // Its okay to fire control and output events
					Trigger();
				}
				else
				{
					// Inputs are ready but no new data has arrived, so the previous outputs are
					// marked valid again without running the block.
					ValidateAllOutputPins();
				}
				// Pending actions run after every pass that finds all inputs valid, whether or not
				// the block itself ran.
				InvokeActionList();
			}
		}

		[Obfuscation(Exclude=false)]
		protected void InvokeActionList()
		{
			// The derived class handles pending actions first; then every ActionIn flag is
			// cleared, so each queued action is offered once.
			InvokePendingActions();
			foreach(TalroRixPin pin in m_pinList.Values)
				if(pin.Type == PinType.ActionIn)
					pin.ActionPending = false;
		}

		[Obfuscation(Exclude=false)]
		private void Trigger()
		{
			// The counter is incremented before the depth check and decremented in finally, so it
			// stays correct even when ReportError rethrows. Example: RunBlock raises an event
			// whose handler writes back into this block; that nested Trigger sees 2 and returns
			// without running.
			m_recursionCount++;
			try
			{
				try
				{
					if(m_recursionCount == 1)
					{
						// Cleared before PreRunBlock, so a handler's cancel applies to this run
						// only.
						m_bCancelBlock = false;
						RaisePreRunBlock();
						if (!m_bCancelBlock)
						{  // only run main body and raise post-run event when PreRunBlock is not cancelled
							RunBlock();
							RaisePostRunBlock();
							// A cancel set during RunBlock or PostRunBlock skips the downstream
							// events, but outputs are still marked valid without firing their data
							// events.
							if(m_bCancelBlock == false)
							{
								UpdateBlockOutputs();
							}
							else
							{
								ValidateAllOutputPins();
							}
						}
						else
						{ 
							ValidateAllOutputPins();
						}
						// The received flags are cleared only after a run at depth 1, so the next
						// run needs fresh data.
						m_bDataReceived = false;
						m_bControlInReceived = false;
					}
				}
				catch (Exception e)
				{
					// An exception skips the flag reset above and goes to ReportError, which may
					// throw again.
					ReportError(e);
				}
			}
			finally
			{
				m_recursionCount--;
			}
		}

		/// <summary>
		/// ControlOut is raised last, after the data events, the status event and the remaining
		/// ParameterOut pins, so its listeners see every output valid.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected virtual void UpdateBlockOutputs()
		{
			// fire off data out events
			GenerateDataEvents();

			// fire off status out event
			RaiseStatusReady();

			// validate what's left
			ValidateRemainingOutputs();

			// the last event in the group is the ControlOut event.
			RaiseControlOut();	
		}

		[Obfuscation(Exclude=false)]
		private bool getPropertyValid(string propName)
		{
			// Unknown names report false.
			TalroRixPin pin = (TalroRixPin)m_pinList[propName];
			if (null != pin)
				return pin.Valid;
			else
				return false;
		}

		[Obfuscation(Exclude=false)]
		protected void YieldBlock()
		{
			// Pumps pending window messages so a long RunBlock stays responsive, then requests
			// cancellation if the diagram is terminating; RunBlock can check CancelBlock
			// afterwards to stop early.
			Application.DoEvents();
			if(Diagram.ShouldTerminate())
				m_bCancelBlock = true;
		}

		/// <summary>
		/// Raise a target event with validation set at the block level
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected void RaiseEvent(EventHandler outputEvent, int groupNumber)
		{
			//Mark the subset of output pins valid
			foreach (TalroRixPin pin in m_pinList.Values)
				if (pin.GroupNumber == groupNumber)
					pin.Valid = true;

			// if any of the controls downstream in this control have registered to
			// respond to this event, their event handlers (held in the control's
			// event system) will be activated.
			if(null != outputEvent)
			{
				// call the appropriate event in the event system - a System.EventArgs is passed as
				// any ducks dependent downstream on this event may check to see if this component
				// has set properties valid. 
				EventArgs fake = new EventArgs();
				// Pins of the group are marked valid before listeners run, so a listener that
				// reads this block's validity sees them as valid. Listeners run synchronously on
				// the calling thread.
				outputEvent(this, fake);
			}
		}

		/// <summary>
		/// Raise event from a different thread. The trick here is to cast the event delegates
		/// to the ISynchronizeInvoke interface and invoke the delegate instead of calling it
		/// directly. Then if we have multiple listeners we don't have to worry about making
		/// every component that can listen a delegate.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected void RaiseEventFromThread(EventHandler outputEvent, int groupNumber)
		{
			//Mark the subset of output pins valid
			foreach (TalroRixPin pin in m_pinList.Values)
				if (pin.GroupNumber == groupNumber)
					pin.Valid = true;

			// if any of the controls downstream in this control have registered to
			// respond to this event, their event handlers (held in the control's
			// event system) will be activated.
			if(null != outputEvent && !m_ExitInProgress)
			{
				// for each of our listeners
				Delegate[] list = outputEvent.GetInvocationList();
				// Each listener is handled on its own: targets that need marshalling get
				// BeginInvoke, and all others are called directly on this thread.
				foreach(EventHandler item in list)
				{
					// is the target a control?
					ISynchronizeInvoke sync = null;
					if (item.Target is ISynchronizeInvoke)
						sync = item.Target as ISynchronizeInvoke;

					// if it is then invoke it
					if (sync != null && sync.InvokeRequired)
					{
						// prepare the arguments and invoke the item
						object[] args = new object[] {this, new EventArgs()};
						// The code then waits in 100 ms slices rather than blocking outright, so
						// the wait also ends once the application starts exiting.
						IAsyncResult invokeResult = sync.BeginInvoke(item, args);

						// wait for the invoke to complete
						if (invokeResult != null)
						{
                            while(!invokeResult.IsCompleted && !m_ExitInProgress)
                            {
                                invokeResult.AsyncWaitHandle.WaitOne(100, true);
                            }
                            // EndInvoke, which for a Control rethrows any exception the listener
                            // raised, is skipped once exit has begun.
                            if (m_ExitInProgress == false)
								sync.EndInvoke(invokeResult);
						}
					}
					else // call the delegate directly
						item.Invoke(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Example: pins A and B in group 2 are invalid and pin C in group 3 is valid; A and B
		/// become valid and a single ValidateGroup event is raised for group 2, with true.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected void ValidateRemainingOutputs()
		{
			// generate a list of groups needing validation
			ArrayList groupList = new ArrayList();
			foreach(TalroRixPin pin in m_pinList.Values)
			{
				if (pin.Type == PinType.ParameterOut && !pin.Valid)
				{
					pin.Valid = true;

					// Boxed group numbers compare by value in ArrayList.Contains, so each group is
					// listed once.
					if (!groupList.Contains(pin.GroupNumber))
						groupList.Add(pin.GroupNumber);
				}
			}

			// validate all groups in the list
			if (groupList.Count > 0)
			{
				foreach (int group in groupList)
					RaiseValidateGroup(group, true);
			}
		}

		#endregion

		[Obfuscation(Exclude=false)]
		private TalroRixPin GetPin(string name)
		{	
			// Returns null for an unknown name, and every caller checks for that.
			return (TalroRixPin)m_pinList[name];
		}

		[Obfuscation(Exclude=false)]
		protected bool ActionPending(string name)
		{
			// The name must be a registered pin; an unknown name throws NullReferenceException.
			return ((TalroRixPin)m_pinList[name]).ActionPending;
		}

		/// If there is an error while in the RunBlock method, error handling
		/// code should call this method.
		[Obfuscation(Exclude=false)]
		protected void ReportError(Exception e)
		{
			// Listeners are notified before ErrorManager.ThrowError, and the rethrow comes last.
			// Example: ControlName "Scale1" and message "Bad input" give an exception message of
			// "Scale1: Bad input", with the original exception as InnerException.
			RaiseErrorOccurred(e);
			ErrorManager.ThrowError(this, e);
			// throw new exception if user requests it
			if(m_bAllowThrowExceptions)
			{
				string sMessage = string.Format("{0}: {1}", m_strControlName, e.Message);
				Exception ex = new Exception(sMessage, e);
				throw ex;
			}
		}

        #region Utility functions exposed by TalroRix.
        ///<summary>
        /// Returns the full path name of the VS.Net project folder, or an empty string if none.
        ///</summary>
		[Obfuscation(Exclude=false)]
        public string GetProjectPath()
		{
			// The path stays empty when not in design mode, when no EnvDTE service is found, or on
			// any exception, such as Site being null at run time or no active document.
			string path = ""; // assume error
			try
			{
				if (Site.DesignMode)
				{
					EnvDTE._DTE dte = (EnvDTE._DTE)Site.GetService(typeof(EnvDTE._DTE));
					if (null != dte)
					{
						EnvDTE.Project curproject = dte.ActiveDocument.ProjectItem.ContainingProject;
						// Example: project file C:\Work\App\App.csproj gives C:\Work\App\, with
						// the trailing separator added here.
						path = System.IO.Path.GetDirectoryName(curproject.FullName) + "\\";
					}
				}
			}
			catch
			{}
			return path;
		}

        ///<summary>
        ///Add the specified file to the VS.Net Project.
        ///</summary>
		[Obfuscation(Exclude=false)]
		public void AddFileToProject(string fileName)
		{
			// Missing files are ignored, and the add happens only at design time with an EnvDTE
			// service; any failure is swallowed.
			if (File.Exists(fileName))
			{
				try
				{
					if (Site.DesignMode)
					{
						EnvDTE._DTE dte = (EnvDTE._DTE)Site.GetService(typeof(EnvDTE._DTE));
						if (null != dte)
						{
							dte.ItemOperations.AddExistingItem(fileName);
						}
					}
				}
				catch
				{}
			}
		}

        ///<summary>
        ///Adds a specified element/value to the web.config file.
        ///</summary>
		[Obfuscation(Exclude=false)]
		public void SetWebConfigValue(string element, string value, string configFile)
		{
			// Reads the file and closes it before editing, then writes the whole document back to
			// the same path; every error, from a missing file to a failed save, is swallowed
			// silently.
			try
			{
				// Create an XmlDocument object.
				FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read);
				fs.Seek(0, SeekOrigin.Begin);
                System.Xml.XmlDocument webConfig = new System.Xml.XmlDocument();
				// A null XmlResolver stops Load from fetching external DTDs or entities.
				webConfig.XmlResolver = null;
				// The stream is closed even when the file is not well-formed XML.
				try
				{
					webConfig.Load(fs);
				}
				finally
				{
					fs.Close();
				}
									
				// get the appSettings element
				System.Xml.XmlNode appSettingsNode = webConfig.DocumentElement.SelectSingleNode("appSettings");
				if (null == appSettingsNode)
				{ // not found, add a new one
					appSettingsNode = webConfig.CreateElement("appSettings");
					webConfig.DocumentElement.AppendChild(appSettingsNode);
				}
				
				// set/add the key/value
				bool setValue = false;
				XmlNodeList childNodes = appSettingsNode.SelectNodes("add");
				if (null != childNodes && childNodes.Count > 0)
				{
					foreach (XmlNode node in childNodes)
					{
						if (null != node.Attributes)
						{
							XmlAttribute attribute = node.Attributes["key"];
							if (null != attribute)
							{
								// Keys compare case-sensitively, and only the first match is
								// updated. Example: an add entry with key Rate and value 5 becomes
								// value 10 when called with Rate and 10; with no such entry, a new
								// add entry is appended.
								if (attribute.Value == element)
								{
									attribute = node.Attributes["value"];
									attribute.Value = value;
									setValue = true;
									break;
								}
							}
						}
					}
				}
				if (!setValue)
				{
					System.Xml.XmlNode newEntryNode = webConfig.CreateElement("add");
					XmlAttribute attribute = webConfig.CreateAttribute("key");
					attribute.Value = element;
					newEntryNode.Attributes.Append(attribute);
					attribute = webConfig.CreateAttribute("value");
					attribute.Value = value;
					newEntryNode.Attributes.Append(attribute);
					appSettingsNode.AppendChild(newEntryNode);
				}
				webConfig.Save(configFile);
			}
			catch
			{}
		}

        ///<summary>
        ///Removes a specified element/value from the web.config file.
        ///</summary>
		[Obfuscation(Exclude=false)]
		public void RemoveWebConfigValue(string element, string configFile)
		{
			// Removes only the first add entry whose key equals element, compared
			// case-sensitively; errors are swallowed like in SetWebConfigValue.
			try
			{
				// Create an XmlDocument object.
				FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read);
				fs.Seek(0, SeekOrigin.Begin);
                System.Xml.XmlDocument webConfig = new System.Xml.XmlDocument();
				webConfig.XmlResolver = null;
				// The stream is closed even when the file is not well-formed XML.
				try
				{
					webConfig.Load(fs);
				}
				finally
				{
					fs.Close();
				}
									
				// get the appSettings element
				System.Xml.XmlNode appSettingsNode = webConfig.DocumentElement.SelectSingleNode("appSettings");
				if (null == appSettingsNode)
				{ // not found
					// No appSettings element means there is nothing to remove, and the file is not
					// rewritten.
					return;
				}
				
				XmlNodeList childNodes = appSettingsNode.SelectNodes("add");
				if (null != childNodes && childNodes.Count > 0)
				{
					for (int i=0; i < childNodes.Count; ++i)
					{
						if (null != childNodes[i].Attributes)
						{
							XmlAttribute attribute = childNodes[i].Attributes["key"];
							if (null != attribute)
							{
								if (attribute.Value == element)
								{
									// Only the first matching entry is removed; later entries with
									// the same key stay.
									appSettingsNode.RemoveChild(childNodes[i]);
									break;
								}
							}
						}
					}
				}
				// Saved even when no key matched.
				webConfig.Save(configFile);
			}
			catch
			{}
		}
        #endregion

        // Check for common errors and return value as a double array
		protected double [] ConvertToDouble1D(object obj)
		{
			// Returns null for null, non-array or multi-dimensional input, or when any element
			// fails conversion or equals double.MaxValue, double.MinValue or NaN. A double[] is
			// copied without those checks.
			double[] dN = null;
			if (null != obj)
			{
				if (typeof (double[]) == obj.GetType())
				{
					int count = ((double[]) obj).Length;
					dN = new double[count];
					Array.Copy((double[]) obj, 0, dN, 0, count);
				}
				else if (obj.GetType().IsArray)
				{
					Array objArray = obj as Array;
					if (1 == objArray.Rank)
					{
						int count = objArray.Length;
						dN = new double[count];
						for (int i = 0; i < count; ++i)
						{
							try
							{
                                // Example: int[] {1, 2, 3} gives {1.0, 2.0, 3.0}, while object[]
                                // {1, "x"} gives null because ChangeType throws on "x"; a null
                                // element also throws and gives null.
                                dN[i] = (double) System.Convert.ChangeType(objArray.GetValue(i), TypeCode.Double);
								if (dN[i] == double.MaxValue || dN[i] == double.MinValue || double.IsNaN(dN[i]))
								{
									dN = null;
									break;
								}
							}
							catch
							{
								dN = null;
								break;
							}
						}
					}
				}
			}
			return dN;
		}

		/// <summary>
		/// Retrieves the analysis error string based on the error number
		/// </summary>
		public string GetAnalysisErrorString(int error)
		{
			// Returns an empty string if the native call fails, for example when the library or
			// entry point cannot be loaded.
			string errorMessage = "";
			try
			{
				errorMessage = GetAnalysisErrorStringFunc(error);
			}
			catch 
			{}
			return errorMessage;
		}

        ///<summary>
        /// Event fired before every RunBlock operation.
        ///</summary>
		public event EventHandler PreRunBlock;
		/// <summary>
		/// Handlers run synchronously before RunBlock and can set CancelBlock to skip the run;
		/// outputs are then only marked valid.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected void RaisePreRunBlock()
		{
			if (null != PreRunBlock)
			{
				EventArgs fake = new EventArgs();
				PreRunBlock(this, fake);
			}
		}
	
        ///<summary>
        /// Event fired after each RunBlock operation.
        ///</summary>
		public event EventHandler PostRunBlock;
		/// <summary>
		/// Runs after RunBlock; setting CancelBlock here suppresses the downstream events.
		/// </summary>
		[Obfuscation(Exclude=false)]
		protected void RaisePostRunBlock()
		{
			if (null != PostRunBlock)
			{
				EventArgs fake = new EventArgs();
				PostRunBlock(this, fake);
			}
		}

        // This event fires after all data events have been fired.
		public event EventHandler ControlOut;
		/// <summary>
		/// RaiseEvent marks the pins in the ControlOut group, including the constructor's
		/// ControlOut pin, valid before listeners run.
		/// </summary>
		protected void RaiseControlOut()
		{
			RaiseEvent(ControlOut, PinGroup.ControlOut);
		}

        // Event fires near end of execution. Used for status.
		public event EventHandler StatusReady;
		[Obfuscation(Exclude=false)]
		protected void RaiseStatusReady()
		{
			// Marks the Status group valid and notifies listeners.
			RaiseEvent(StatusReady, PinGroup.Status);
		}

        // Event fires when group of parameter output pins become valid/invalid
		public event ValidateGroupEventHandler ValidateGroup;
		[Obfuscation(Exclude=false)]
		protected void RaiseValidateGroup(int nGroupNumber, bool bValid)
		{
			// With no listeners, the busy flag is never set.
			if (null != ValidateGroup) // don't raise events if nobody is listening
			{
				// prepare the arguments
				ValidateGroupEventArgs e = new ValidateGroupEventArgs(nGroupNumber, bValid);
				if (null != e)
				{
					// The flag brackets the handler call, so setPropertyValid ignores validity
					// changes that listeners echo back; it is cleared even when a listener throws.
					m_bBusyValidating = true; 
					try
					{
						ValidateGroup(this, e);
					}
					finally
					{
						m_bBusyValidating = false; 
					}
				}
			}
		}
	
        // event notification for exceptions.
		public event ErrorOccurredEventHandler ErrorOccurred;
		[Obfuscation(Exclude=false)]
		protected void RaiseErrorOccurred(Exception e)
		{
			// Unlike RaiseEventFromThread, this marshals with a blocking Invoke and does not watch
			// for application exit.
			if (null != ErrorOccurred) // don't raise events if nobody is listening
			{
				// prepare the arguments
				ErrorOccurredEventArgs args = new ErrorOccurredEventArgs(e);
				if (null != args)
				{
					// we need to call event handlers instead of delegate directly
					// in case one of the listeners is an event control
					Delegate[] items = ErrorOccurred.GetInvocationList();
					// Each listener is examined separately, so a control that needs marshalling
					// gets the call on its own thread while the others run here.
					foreach (ErrorOccurredEventHandler item in items)
					{
						ISynchronizeInvoke synch = null;
						if (item.Target is ISynchronizeInvoke)
							synch = item.Target as ISynchronizeInvoke;

						if (null != synch && synch.InvokeRequired)
							synch.Invoke(item, new object[]{this, args});
						else
							item(this, args);
					}
				}
			}
		}

        #region ITalroRix Members
        /// <summary>
        /// The explicit ITalroRix members read and write the same fields as the public properties
        /// above, so both views stay in step; Tag shares TalroRix_Tag's field.
        /// </summary>
        string ITalroRix.Namespace
        {
            get { return m_strNamespace; }
            set { m_strNamespace = value; }
        }

        string ITalroRix.FormName
        {
            get { return m_strFormName; }
            set { m_strFormName = value; }
        }

        string ITalroRix.ControlName
        {
            get { return m_strControlName; }
            set { m_strControlName = value; }
        }

        object ITalroRix.Tag
        {
            get { return m_tagData; }
            set { m_tagData = value; }
        }

        bool ITalroRix.GetDiagramInitiated()
        {
            return m_diagramInitiated;
        }

        void ITalroRix.SetDiagramInitiated(bool value)
        {
            m_diagramInitiated = value;
        }

        bool ITalroRix.GetIsWired()
        {
            return m_bIsWired;
        }

        /// <summary>
        /// Set from outside; it decides whether PropertySet dispatches a write by pin type or
        /// treats it as an action only.
        /// </summary>
        void ITalroRix.SetIsWired(bool value)
        {
            m_bIsWired = value;
        }

        bool ITalroRix.GetControlInConnected()
        {
            return m_bControlInConnected;
        }

        /// <summary>
        /// Set from outside; when true, Pretrigger waits for a ControlIn value.
        /// </summary>
        void ITalroRix.SetControlInConnected(bool value)
        {
            m_bControlInConnected = value;
        }

        bool ITalroRix.GetPropertyValid(string propName)
        {
            return getPropertyValid(propName);
        }

        /// <summary>
        /// Entry point for upstream blocks to change this block's input validity; see
        /// setPropertyValid.
        /// </summary>
        [Obfuscation(Exclude=false)]
        void ITalroRix.SetPropertyValid(string propName, bool bValid)
        {
            setPropertyValid(propName, bValid);
        }

        void ITalroRix.ShowHelp()
        {
            ShowHelp();
        }

        void ITalroRix.QuickHelp()
        {
            QuickHelp();
        }

        bool ITalroRix.ShowPropertyPages()
        {
            return ShowPropertyPages();
        }

        /// <summary>
        /// Unknown names give PinType.Invalid rather than null.
        /// </summary>
        [Obfuscation(Exclude=false)]
        PinType ITalroRix.GetPinType(string propName)
        {
            TalroRixPin pin = GetPin(propName);
            if (null != pin)
                return pin.Type;
            else
                return PinType.Invalid;
        }
        #endregion

		#region Debug calls
		/// <summary>
		/// Calls are dropped unless DEBUG is defined where they are made. The method writes one
		/// debug line for each ParameterOut pin that is not valid; anyInvalid turns true when at
		/// least one such pin is found.
		/// </summary>
		[Conditional("DEBUG")]
		protected void TestOutputPinStates()
		{
			// validate parameter outputs
			bool anyInvalid = false;
			ArrayList invalidPins = new ArrayList();
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.ParameterOut)
                {
                    if (!pin.Valid)
                    {
                        anyInvalid = true;
                        invalidPins.Add(pin.Name);
                    }
                }
            }
            if (anyInvalid)
            {
                foreach (string name in invalidPins)
                {
                    System.Diagnostics.Debug.WriteLine(name + " output not valid.");
                }
            }
		}

		/// <summary>
		/// Sets bVerify to true when pinName is a public or non-public instance property, event or
		/// method of the runtime type, checked in that order, and to false otherwise.
		/// </summary>
		[Conditional("DEBUG")]
		protected void VerifyKeyName(string pinName, ref bool bVerify)
		{
			// validate that there is a "event" with this name
			Type t = GetType();
			string message = string.Empty;
			PropertyInfo pi = t.GetProperty(pinName, BindingFlags.Instance | BindingFlags.Public);
			PropertyInfo pi2 = t.GetProperty(pinName, BindingFlags.Instance | BindingFlags.NonPublic);
			if (null == pi && null == pi2)
			{
				EventInfo ei = t.GetEvent(pinName, BindingFlags.Instance | BindingFlags.Public);
				EventInfo ei2 = t.GetEvent(pinName, BindingFlags.Instance | BindingFlags.NonPublic);
				if (null == ei && null == ei2)
				{
					MethodInfo mi = t.GetMethod( pinName, BindingFlags.Instance | BindingFlags.Public);
					MethodInfo mi2 = t.GetMethod( pinName, BindingFlags.Instance | BindingFlags.NonPublic);
					if ( null == mi && null == mi2)
					{
						bVerify = false;
						message = ( string.Format( "*** {0} is not a Property, Event or Method of {1}. ***"
							, pinName
							, this.ToString()));
					}
					else
            {
						bVerify = true;
				}
			}
				else
			{
					bVerify = true;
			}
			}
			else
			{
				bVerify = true;
			}
		}

		/// <summary>
		/// Sets bVerify to false when pinName is already in the pin table and leaves it unchanged
		/// otherwise.
		/// </summary>
		[Conditional("DEBUG")]
		protected void CheckPinRedundancy(string pinName, ref bool bVerify)
		{
			string message = string.Empty;
			TalroRixPin pin = (TalroRixPin) m_pinList[pinName];
			if (null != pin)
			{
				bVerify = false;
				message = ( string.Format( "*** {0} is already contained in the {1} pin list. ***"
					, pinName
					, this.ToString()));
			}
		}

		/// <summary>
		/// Calls Debugger.Break when the object is null; like the other DEBUG helpers, its calls
		/// vanish without that symbol.
		/// </summary>
		[Conditional("DEBUG")]
		protected void AssertPin(object ob)
		{
			if(ob == null)
				Debugger.Break();
		}

		#endregion
	}
}
