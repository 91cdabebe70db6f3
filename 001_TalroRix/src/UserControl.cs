/*
 * Abstract Windows Forms control that a dataflow diagram drives through named pins kept in a
 * hashtable. The wiring layer reports data and validity on input pins through the interface
 * methods; each report marks the pin and calls Pretrigger. Once every input pin is valid, Trigger
 * raises PreRunBlock, runs the derived class's RunBlock, raises PostRunBlock and then
 * UpdateBlockOutputs, which validates outputs and raises StatusReady and ControlOut for downstream
 * controls. A recursion counter and the m_bBusyValidating flag stop re-entrant runs and stop
 * validation echoing back while group events are raised. Errors from a run go to ErrorOccurred
 * subscribers and ErrorManager, and are rethrown only when AllowThrowExceptions is set. Apart from
 * the diagram, the class opens a CHM help topic, adds files to the active IDE project and edits
 * add entries under appSettings in XML configuration files.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using EnvDTE;
using Debugger = System.Diagnostics.Debugger;

namespace TalroRix
{
    [DefaultEvent("PostRunBlock")]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public abstract class UserControl : System.Windows.Forms.UserControl, ITalroRix
    {

        /// <summary>If set to true, will propagate exceptions back to the routine that has run the diagram.</summary>
        private bool m_bAllowThrowExceptions;
        /// <summary>Filename of the CHM file containing documentation for this control.</summary>
        /// <remarks>If not set, a value from the registry will be used.</remarks>
        protected string m_strHelpFile;
        /// <summary>Link within CHM file containing documentation for this control.</summary>
        protected string m_strHelpUrl;
        /// <summary>Stops recursion while validating groups of pins.</summary>
        private bool m_bBusyValidating;
        /// <summary>Error code.</summary>
        protected string m_status;
        /// <summary>List made up of TalroRixPins, keyed with their name.</summary>
        private Hashtable m_pinList;
        /// <summary>True if control was activated by the control in pin.</summary>
        private bool m_bControlInReceived;
        /// <summary>True if control received data on at least one input pin.</summary>
        private bool m_bDataReceived;
        /// <summary>Local copy of the diagram set from the form.</summary>
        private Object m_controlIn;
        /// <summary>True if user wants to cancel execution of the rest of the block.</summary>
        private bool m_bCancelBlock;
        /// <summary>Used to prevent recursion.</summary>
        private long m_recursionCount;
        /// <summary>Namespace of assembly containing this instance.</summary>
        private string m_strNamespace;
        /// <summary>Name of form containing this instance.</summary>
        private string m_strFormName;
        /// <summary>Name of this instance.</summary>
        private string m_strControlName;
        /// <summary>True if diagram initiated has been run on this control.</summary>
        private bool m_diagramInitiated;
        /// <summary>True is control is part of a diagram with pin connections.</summary>
        private bool m_bIsWired;
        /// <summary>True is there is a valid connection to the controlIn pin.</summary>
        private bool m_bControlInConnected;
        /// <summary>User-defined use for this control.</summary>
        private object m_tagData;
        /// <summary>Control In pin definition.</summary>
        private TalroRixPin m_ciPin;
        /// <summary>Control Out pin definition.</summary>
        private TalroRixPin m_coPin;
        /// <summary>Detect application exit.</summary>
        private bool m_ExitInProgress;
        /// <summary>Used for displaying notifications about exceptions to the console program developers.</summary>
        protected ExceptionNotification m_exceptionNotification;
        /// <summary>License held by this instance.</summary>
        private License m_license = null;

        /// <summary>Constructor.</summary>
        protected UserControl() : base()
        {
            // ControlIn starts as true, so reading it before any pin activity gives true. The
            // field is an object, so any value can be assigned; for the diagram only the act of
            // setting it matters, through PropertySet.
            this.m_controlIn = true;
            this.m_strFormName = "";
            this.m_strControlName = "";
            this.m_strHelpFile = null;
            this.m_strHelpUrl = null;
            this.m_bIsWired = false;
            this.m_bControlInConnected = false;
            this.m_bCancelBlock = false;
            this.m_bBusyValidating = false;
            this.m_bControlInReceived = false;
            this.m_bDataReceived = false;
            // Status reports this text; nothing in this class assigns m_status again, so only
            // derived classes can change what Status returns.
            this.m_status = "No Errors.";
            this.m_bAllowThrowExceptions = false;
            this.m_exceptionNotification = new ExceptionNotification();

            // The control is registered with Wire before m_pinList exists, because the pin table
            // is only created on the following lines.
            Wire.AddTalroRixControl(this);

            // The table is keyed by pin name, so a name can be registered only once; AddPin relies
            // on that to reject duplicates.
            m_pinList = new Hashtable();
            //add default pins
            m_ciPin = AddPin(PinNames.ControlIn, PinType.ControlIn, PinGroup.None);
            m_coPin = AddPin(PinNames.ControlOut, PinType.ControlOut, PinGroup.ControlOut);

            // m_ExitInProgress is read by RaiseEventFromThread so that it stops marshalling to,
            // and waiting on, UI threads once the application begins to exit.
            m_ExitInProgress = false;
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
        }


        /// <summary>
        /// Detect application exit.
        /// This allows us to inhibit throws to event handlers while the application is exiting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Once set, the flag is never cleared, so from here on RaiseEventFromThread raises no
            // further events for this instance.
            m_ExitInProgress = true;
        }

        #region Utility Methods

        /// <summary>Checks the license of this control.</summary>
        [Obfuscation(Exclude = false)]
        protected void CheckLicense()
        {
        }

        #endregion


        #region Properties

        /// <summary> Controls the flow of the diagram.</summary>
        [Browsable(false)]
        public object ControlIn
        {
            // Reading ControlIn only returns the last assigned object; the pin's validity lives on
            // the pin object, not in this field.
            get { return m_controlIn; }
            set
            {
                // The value is stored first and PropertySet is called on every assignment, even of
                // the same value, so each set counts as a fresh control-in signal when the control
                // is wired.
                m_controlIn = value;
                PropertySet(PinNames.ControlIn);
            }
        }

        /// <summary>User can set this value to stop execution of the remainder of the block.</summary>
        [Browsable(false)]
        public bool CancelBlock
        {
            // Trigger resets this to false at the start of every run, then reads it after
            // PreRunBlock and again after PostRunBlock; YieldBlock sets it when the diagram should
            // terminate.
            get { return m_bCancelBlock; }
            set { m_bCancelBlock = value; }
        }

        /// <summary>gets status code.</summary>
        [Browsable(false)]
        public string Status { get { return m_status; } }

        /// <summary>Namespace of assembly containing this instance.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string Namespace
        {
            // These public properties share their backing fields with the explicit interface
            // members further down, so a value set through either view is seen by both.
            get { return m_strNamespace; }
            set { m_strNamespace = value; }
        }

        /// <summary>Name of form containing this instance.</summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string FormName
        {
            get { return m_strFormName; }
            set { m_strFormName = value; }
        }

        /// <summary>Name of this instance.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string ControlName
        {
            get { return m_strControlName; }
            set { m_strControlName = value; }
        }

        /// <summary>User-defined purpose for this control.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public object TalroRix_Tag
        {
            // This is separate from the Control.Tag inherited from Windows Forms; the interface's
            // Tag member maps to this same m_tagData field.
            get { return m_tagData; }
            set { m_tagData = value; }
        }

        /// <summary>If true, passes error along to calling function, otherwise, only stores status locally.</summary>
        [Browsable(true)]
        public bool AllowThrowExceptions
        {
            // ReportError reads this flag after notifying subscribers and ErrorManager; when true
            // the caught exception is thrown again out of Trigger.
            get { return m_bAllowThrowExceptions; }
            set { m_bAllowThrowExceptions = value; }
        }
        
        #endregion


        #region Methods:Public

        // Invoke diagram - do not override

        /// <summary>Generate output based on the status of input pins.</summary>
        protected virtual void RunBlock() { }

        /// <summary>Used to define events raised by the TalroRix control that are not raised from within the RunBlock method.</summary>
        protected virtual void GenerateDataEvents() { }

        /// <summary>Invokes any asynchronous actions required.</summary>
        /// <remarks>This method will typically be customized for Action-related code.</remarks>
        protected virtual void InvokePendingActions() { }

        /// <summary>Displays a simple help Form describing how to use the control.</summary>
        protected virtual void QuickHelp() { ShowHelp(); }

        /// <summary>Display property pages.  To be overridden in derived class if needed.</summary>
        /// <returns>True if there is a UI for TalroRix properties.</returns>
        protected virtual bool ShowPropertyPages() { return false; }

        /// <summary>Displays a help Form containing documentation for this control.</summary>
        [Obfuscation(Exclude = false)]
        protected virtual void ShowHelp()
        {
            try
            {
                // Without a help URL nothing is shown, even when a help file path is already set.
                if (null == m_strHelpUrl)
                    return;
                // The file path is looked up only when none was set; once found it stays in
                // m_strHelpFile, so the registry lookup runs once per instance on success.
                if (null == m_strHelpFile)
                {
                    //try to get a default help file path from the registry
                    RegistryKey localMachine = Registry.LocalMachine;
                    RegistryKey helpKey;
                    try
                    {
                        // If the first key is missing, OpenSubKey returns null and the next line
                        // throws, as it also does when there is no Path value; either way control
                        // passes to the fallback key below.
                        helpKey = localMachine.OpenSubKey(@"SOFTWARE\TalroRix Technology\TalroRix for Visual Studio.Net");
                        // The stored Path is joined to the file name by plain concatenation, so
                        // the registry value must already end with a directory separator.
                        m_strHelpFile = helpKey.GetValue("Path").ToString() + "TalroRix.chm";
                    }
                    catch
                    {
                        // If this second lookup also throws, the outer catch ends the method
                        // silently and m_strHelpFile stays null, so the lookup is tried again on
                        // the next call.
                        helpKey = localMachine.OpenSubKey(@"SOFTWARE\TalroRix Technology\TalroRix Component Suite");
                        m_strHelpFile = helpKey.GetValue("Path").ToString() + "Components.chm";
                    }
                }
                // Help.ShowHelp needs a parent control, and a new Form that is never shown serves
                // that purpose.
                Form f = new Form();
                Help.ShowHelp(f, m_strHelpFile, m_strHelpUrl);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>Tell the control to execute.</summary>
        /// <remarks>This can offer an alternative to using pin-based execution.</remarks>
        [Obfuscation(Exclude = false)]
        public void Operate()
        {
            // Operate goes straight to Trigger, bypassing Pretrigger, so the block runs whatever
            // the state of its input pins.
            Diagram.ShowTrialVersionInfoOnce();

            // Trigger still applies the recursion guard, so calling Operate from inside RunBlock
            // or a run event does nothing.
            Trigger();
        }

        /// <summary>Called by derived class to invalidate all output pins.</summary>
        [Obfuscation(Exclude = false)]
        protected void InvalidateAllOutputPins()
        {
            // The group event goes out before the pin flags change, and while it is raised
            // m_bBusyValidating makes this control ignore validity echoed back through
            // setPropertyValid.
            RaiseValidateGroup(PinGroup.All, false);
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                // Only control-out and data-out pins are cleared; input pins and pins of other
                // types keep their state.
                if (pin.Type == PinType.ControlOut || pin.Type == PinType.DataOut)
                    pin.Valid = false;
            }
        }

        /// <summary>Called by derived class to validate all output pins.</summary>
        [Obfuscation(Exclude = false)]
        protected void ValidateAllOutputPins()
        {
            // Same order as InvalidateAllOutputPins: wired controls are told first through
            // PinGroup.All, then the local output flags are set.
            RaiseValidateGroup(PinGroup.All, true);
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.ControlOut || pin.Type == PinType.DataOut)
                    pin.Valid = true;
            }
        }

        /// <summary>Called by derived class to add a pin to the control.</summary>
        [Obfuscation(Exclude = false)]
        protected TalroRixPin AddPin(string name, PinType type, int groupNumber)
        {
            // A new pin is built before the name is checked, and is simply discarded when the name
            // is already taken.
            TalroRixPin newPin = new TalroRixPin(name, type, true, groupNumber);
            try
            {
                // Hashtable.Add throws ArgumentException for a duplicate key, and
                // ArgumentNullException, a subclass of it, for a null name. Either way the
                // existing pin stays and null is returned. For example, a derived class that calls
                // AddPin with PinNames.ControlIn gets null, because the constructor has already
                // added that pin.
                m_pinList.Add(name, newPin);
                return newPin;
            }
            catch (ArgumentException)
            {
                //key may already be in use
            }
            //problem
            return null;
        }

        /// <summary>Receives notification that data is available on a Data In pin</summary>
        [Obfuscation(Exclude = false)]
        private void DataReceivedOnDI(TalroRixPin diPin)
        {
            // A null pin, such as the result of an unknown name, is ignored. Otherwise the pin is
            // valid and m_bDataReceived is set, which is what later lets Pretrigger run the block
            // rather than only validate outputs.
            if (diPin != null)
            {
                diPin.Valid = true;
                m_bDataReceived = true;      // Use this instead of MyBase.ControlIn = True, which generates an infinite loop because the Used pin is pulled down
                Pretrigger();
            }
        }

        /// <summary>Notification that the link to a Data In Pin has been removed.</summary>
        [Obfuscation(Exclude = false)]
        private void InvalidateDI(TalroRixPin diPin)
        {
            if (diPin != null)
            {
                diPin.Valid = false;
                // Outputs are invalidated only when no nested Trigger is running (count 0 or 1)
                // and control-in is not connected; with control-in connected, a lost data link
                // alone leaves the outputs as they are.
                if (m_recursionCount <= 1 && false == m_bControlInConnected)
                {
                    InvalidateAllOutputPins();
                }
            }
        }

        /// <summary>Notification that a link to a Data In Pin is waiting for valid data on the source pin's link.</summary>
        [Obfuscation(Exclude = false)]
        private void ValidateDI(TalroRixPin diPin)
        {
            if (diPin != null)
            {
                // Unlike DataReceivedOnDI this does not set m_bDataReceived, so the following
                // Pretrigger can only validate outputs, unless data arrived earlier and has not
                // yet been consumed by a run.
                diPin.Valid = true;
                Pretrigger();
            }
        }

        /// <summary>Receives notification that data is available on a Stream In pin</summary>
        [Obfuscation(Exclude = false)]
        private void DataReceivedOnSI(TalroRixPin siPin)
        {
            // Stream input does not set m_bDataReceived, so stream data alone never makes
            // Pretrigger run the block; it only helps make all inputs valid.
            if (siPin != null)
            {
                siPin.Valid = true;
                Pretrigger();
            }
        }

        /// <summary>Notification that the link to a Stream In Pin has been removed.</summary>
        [Obfuscation(Exclude = false)]
        private void InvalidateSI(TalroRixPin siPin)
        {
            // Losing a stream link only clears that pin; unlike the data-in and control-in cases,
            // outputs are not invalidated.
            if (siPin != null)
                siPin.Valid = false;
        }

        /// <summary>Notification that a link to a Stream In Pin is waiting for valid data on the source pin's link.</summary>
        [Obfuscation(Exclude = false)]
        private void ValidateSI(TalroRixPin siPin)
        {
            if (siPin != null)
            {
                siPin.Valid = true;
                Pretrigger();
            }
        }

        /// <summary>Receives notification that data is available on a Control In pin</summary>
        [Obfuscation(Exclude = false)]
        private void DataReceivedOnCI(TalroRixPin ciPin)
        {
            // Both flags are set here. m_bControlInReceived is what satisfies Pretrigger's
            // condition when control-in is connected, and Trigger clears both flags after the run.
            if (ciPin != null)
            {
                ciPin.Valid = true;
                m_bDataReceived = true;      // Use this instead of MyBase.ControlIn = True, which generates an infinite loop because the Used pin is pulled down
                m_bControlInReceived = true;  // Used to indicate that ControlIn is active
                Pretrigger();
            }
        }

        /// <summary>Notification that the link to a Control In Pin has been removed.</summary>
        [Obfuscation(Exclude = false)]
        private void InvalidateCI(TalroRixPin ciPin)
        {
            if (ciPin != null)
            {
                ciPin.Valid = false;
                // Same recursion limit as InvalidateDI, but outputs are invalidated whether or not
                // control-in is marked connected.
                if (m_recursionCount <= 1)
                {
                    InvalidateAllOutputPins();
                }
            }
        }

        /// <summary>Notification that a link to a Control In Pin is waiting for valid data on the source pin's link.</summary>
        [Obfuscation(Exclude = false)]
        private void ValidateCI(TalroRixPin ciPin)
        {
            if (ciPin != null)
            {
                // Marks the control-in pin valid without setting m_bControlInReceived, so with
                // control-in connected this alone cannot start a run.
                ciPin.Valid = true;
                Pretrigger();
            }
        }

        /// <summary>Receives notification that data is available on a Data In pin</summary>
        [Obfuscation(Exclude = false)]
        private void DataReceivedOnAI(TalroRixPin aiPin)
        {
            if (aiPin != null)
            {
                // Action pins are not marked valid here; only the pending flag is set, which
                // InvokePendingActions can read through ActionPending before InvokeActionList
                // clears it.
                aiPin.ActionPending = true;
                Pretrigger();
            }
        }

        /// <summary>Notification that the link to a Data In Pin has been removed.</summary>
        [Obfuscation(Exclude = false)]
        private void InvalidateAI(TalroRixPin aiPin)
        {
        }

        /// <summary>Notification that a link to a Data In Pin is waiting for valid data on the source pin's link.</summary>
        [Obfuscation(Exclude = false)]
        private void ValidateAI(TalroRixPin aiPin)
        {
            // Only re-evaluates the pin state; the action pin itself is left unchanged.
            if (aiPin != null)
            { Pretrigger(); }
        }

        /// <summary>Receives notification that data is available on a Data In pin</summary>
        [Obfuscation(Exclude = false)]
        private void DataReceivedOnRI(TalroRixPin riPin)
        {
        }

        /// <summary>Notification that the link to a Data In Pin has been removed.</summary>
        [Obfuscation(Exclude = false)]
        private void InvalidateRI(TalroRixPin riPin)
        {
        }

        /// <summary>Notification that a link to a Data In Pin is waiting for valid data on the source pin's link.</summary>
        [Obfuscation(Exclude = false)]
        private void ValidateRI(TalroRixPin riPin)
        {
        }

        /// <summary>Check input pins for invalid data connections prior to updating our outputs.</summary>
        [Obfuscation(Exclude = false)]
        private bool AllInputPinsAreValid()
        {
            // The loop stops at the first invalid input pin; a table with no input pins counts as
            // all valid. Hashtable order does not matter here, since any single invalid pin
            // decides the result.
            bool inputsAreValid = true;
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.IsInputPin())
                {
                    if (!pin.Valid)
                    {
                        inputsAreValid = false;
                        break;
                    }
                }
            }
            return inputsAreValid;
        }

        /// <summary>Called externally when a pin property has been set in the property browser.</summary>
        /// <remarks>Used to remove ambiguity around publicly exposed input pins.</remarks>
        /// <param name="propName">name of the pin.</param>
        [Obfuscation(Exclude = false)]
        protected void PropertySet(string propName)
        {
            // Once Diagram.ShouldTerminate reports true, setting a pin property has no effect on
            // pins, actions or outputs.
            if (!Diagram.ShouldTerminate())
            {
                // m_bIsWired comes from the wiring layer through SetIsWired and decides whether
                // setting a property feeds the pin-handling path.
                if (m_bIsWired)
                {
                    TalroRixPin p = GetPin(propName);
                    // Unknown names are ignored in the wired case, and output pin types fall
                    // through the switch unchanged.
                    if (p != null)
                    {
                        switch (p.Type)
                        {
                            case PinType.ControlIn:
                                DataReceivedOnCI(p);
                                break;
                            case PinType.DataIn:
                                DataReceivedOnDI(p);
                                break;
                            case PinType.StreamIn:
                                DataReceivedOnSI(p);
                                break;
                            case PinType.ActionIn:
                                DataReceivedOnAI(p);
                                break;
                            case PinType.ResetIn:
                                DataReceivedOnRI(p);
                                break;
                        }
                    }
                }
                else
                {
                    // Without wiring only action-in pins react: the action runs at once, and the
                    // pending flag is true only while InvokeActionList runs.
                    TalroRixPin p = GetPin(propName);
                    if (p.Type == PinType.ActionIn)
                    {
                        // Setting the flag before InvokeActionList lets ActionPending(name) report
                        // true inside InvokePendingActions; InvokeActionList already clears every
                        // action flag, and the next line clears this one again.
                        p.ActionPending = true;
                        InvokeActionList();
                        p.ActionPending = false;
                    }
                }
            }
        }

        /// <summary>Set the valid property of the named output pin.</summary>
        [Obfuscation(Exclude = false)]
        private void setPropertyValid(string propName, bool valid)
        {
            // While this control is raising ValidateGroup, validity reports coming back from wired
            // controls are dropped, so a group event cannot loop back into this method.
            if (!m_bBusyValidating)
            {
                TalroRixPin p = GetPin(propName);
                if (p != null)
                {
                    // Each input type goes to its own validate or invalidate handler; output pin
                    // types fall through the switch unchanged.
                    switch (p.Type)
                    {
                        case PinType.ControlIn:
                            if (valid)
                                ValidateCI(p);
                            else
                                InvalidateCI(p);
                            break;
                        case PinType.DataIn:
                            if (valid)
                                ValidateDI(p);
                            else
                                InvalidateDI(p);
                            break;
                        case PinType.StreamIn:
                            if (valid)
                                ValidateSI(p);
                            else
                                InvalidateSI(p);
                            break;
                        case PinType.ActionIn:
                            if (valid)
                                ValidateAI(p);
                            else
                                InvalidateAI(p);
                            break;
                        case PinType.ResetIn:
                            if (valid)
                                ValidateRI(p);
                            else
                                InvalidateRI(p);
                            break;
                    }
                }
                else
                {
                    // An unknown name only prints a debug message; pin state and outputs stay as
                    // they were.
                    Debug.Print("***Problem: could not find pin named {0} ***", propName);
                }
            }
        }

        /// <summary>Determine whether or not to perform the operation stored in the derived class.</summary>
        [Obfuscation(Exclude = false)]
        private void Pretrigger()
        {
            // Don't know why we need to do this, but doesn't work without it
            if (AllInputPinsAreValid())
            {
                // The block runs only when data has arrived and either control-in is not connected
                // or a control-in signal was received. For example, with control-in wired, data
                // arriving first gives true && !(true && true) = false, so outputs are only
                // validated; when control-in then arrives, the test becomes true && !(true &&
                // false) = true and Trigger runs.
                if (m_bDataReceived && !(m_bControlInConnected && !m_bControlInReceived))
                {
                    Trigger();
                }
                else
                {
                    // Without a run, outputs are still marked valid so downstream controls are not
                    // left waiting on this one.
                    ValidateAllOutputPins();
                }
                // Pending actions are serviced after the run-or-validate step, in both branches,
                // and only when all inputs are valid.
                InvokeActionList();
            }
        }

        /// <summary>Checks for pending .NET actions and invokes them.</summary>
        [Obfuscation(Exclude = false)]
        protected void InvokeActionList()
        {
            // Invoke the derived class's Action method
            this.InvokePendingActions();
            // InvokePendingActions runs even when no action is pending, so an override must check
            // ActionPending itself. Afterwards every action pin is cleared, so each pending action
            // is serviced once.
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.ActionIn)
                    pin.ActionPending = false;  //reset the pending flag
            }
        }

        /// <summary>Used to invoke remote instance of user-defined code.</summary>
        [Obfuscation(Exclude = false)]
        private void Trigger()
        {
            // The counter is raised before the try and lowered in finally, so it returns to its
            // previous value even when RunBlock or an event handler throws.
            m_recursionCount++;

            try
            {
                // Only the outermost call does work. A Trigger reached from inside RunBlock, a run
                // event or YieldBlock sees a count of 2 and returns, and that request is dropped.
                if (m_recursionCount == 1)
                {
                    // Cleared so a cancellation from an earlier run does not carry over;
                    // PreRunBlock handlers may now set it to skip RunBlock.
                    m_bCancelBlock = false;
                    RaisePreRunBlock();
                    if (!m_bCancelBlock)
                    {
                        RunBlock();
                        RaisePostRunBlock();
                        // RunBlock (for example through YieldBlock) or a PostRunBlock handler can
                        // set CancelBlock. Outputs are then marked valid, but StatusReady,
                        // ControlOut and the derived data events are not raised.
                        if (!m_bCancelBlock)
                        {
                            //normal execution
                            UpdateBlockOutputs();
                        }
                        else
                        {
                            //Running the block or post-run block has been cancelled:
                            ValidateAllOutputPins();
                        }
                    }
                    else
                    {
                        //Running the block has been cancelled:
                        ValidateAllOutputPins();
                    }
                    // After a completed or cancelled run, both flags are reset, so the next run
                    // needs fresh data and, when control-in is connected, a fresh control-in
                    // signal.
                    m_bDataReceived = false;
                    m_bControlInReceived = false;
                }
            }
            catch (Exception e)
            {
                // When AllowThrowExceptions is true, ReportError throws again from inside this
                // catch; the finally block still lowers the counter first.
                ReportError(e);
            }
            finally
            {
                m_recursionCount--;
            }
        }

        /// <summary>Called by derived class to considate all block output handling.</summary>
        /// <remarks>This split allows us to add a PostRunBlock event handler.</remarks>
        [Obfuscation(Exclude = false)]
        protected virtual void UpdateBlockOutputs()
        {
            // Order matters: derived data events come first, then status pins and StatusReady,
            // then any still-invalid data-out pins and their groups, and ControlOut last, so
            // controls started by ControlOut see valid data outputs.
            GenerateDataEvents();       //provide a place for subsequent actions (e.g., DotNetActionsServer action)
            RaiseStatusReady();
            ValidateRemainingOutputs();
            RaiseControlOut();
        }

        /// <summary>Get the valid property of a named pin.</summary>
        [Obfuscation(Exclude = false)]
        private bool getPropertyValid(string propName)
        {
            // A missing name gives null from the Hashtable indexer, so unknown pins report false.
            TalroRixPin p = (TalroRixPin)m_pinList[propName];
            if (p != null)
                return p.Valid;
            else
                return false;
        }

        /// <summary>Used to allow movement of the PMM during various calculations tasks.</summary>
        [Obfuscation(Exclude = false)]
        protected void YieldBlock()
        {
            // Pending window messages run here and may re-enter this control; the recursion guard
            // in Trigger keeps a nested run from starting.
            Application.DoEvents();
            // The cancellation takes effect only when Trigger checks CancelBlock after
            // PostRunBlock; RunBlock must read CancelBlock itself to stop early.
            if (Diagram.ShouldTerminate())
                m_bCancelBlock = true;
        }

        /// <summary>Called by derived class within the group's event raised by pins.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaiseEvent(EventHandler outputEvent, int groupNumber)
        {
            // Pins of the group are marked valid before the handlers run, so subscribers reading
            // this control's pins already see them as valid.
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.GroupNumber == groupNumber)
                    pin.Valid = true;
            }
            // With no subscribers the group is still validated; handlers run synchronously on the
            // calling thread.
            if (null != outputEvent)
            {
                EventArgs e = new EventArgs();
                outputEvent(this, e);
            }
        }

        /// <summary>Called by derived class within the group's event raised by pins.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaiseEventFromThread(EventHandler outputEvent, int groupNumber)
        {
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.GroupNumber == groupNumber)
                    pin.Valid = true;
            }
            // Pins are validated even during exit, but once exit has started no handler is
            // invoked.
            if (null != outputEvent && false == m_ExitInProgress)
            {
                // Each subscriber is handled separately, so one whose target is a control on
                // another thread is marshalled while the others are called directly.
                Delegate[] list = outputEvent.GetInvocationList();
                foreach (EventHandler eventPointer in list)
                {
                    ISynchronizeInvoke isync = null;
                    if (eventPointer.Target is ISynchronizeInvoke)
                        isync = eventPointer.Target as ISynchronizeInvoke;
                    if (null != isync && isync.InvokeRequired)
                    {
                        // BeginInvoke queues the handler on the target's thread and does not
                        // block, which lets the loop below watch for application exit.
                        IAsyncResult result = isync.BeginInvoke(eventPointer,
                            new object[] { this, new EventArgs() });
                        if (null != result)
                        {
                            // The wait is done in 100 ms steps instead of one blocking wait, so an
                            // application exit that sets m_ExitInProgress ends the wait, and
                            // EndInvoke is then skipped.
                            while (false == result.IsCompleted && false == m_ExitInProgress)
                            {
                                result.AsyncWaitHandle.WaitOne(100, true);
                            }
                            // EndInvoke rethrows any exception the handler raised on the UI
                            // thread, so handler errors reach the caller here.
                            if (!m_ExitInProgress)
                                isync.EndInvoke(result);
                        }
                    }
                    else
                    {
                        // Subscribers that need no marshalling run directly on the current thread,
                        // in invocation-list order.
                        eventPointer.Invoke(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>Set the valid property for any output pins.</summary>
        [Obfuscation(Exclude = false)]
        protected void ValidateRemainingOutputs()
        {
            // Only data-out pins that are still invalid count. Their distinct group numbers are
            // collected so each group is announced once: invalid pins A and B in group 2 and C in
            // group 3 become valid, then ValidateGroup is raised for 2 and for 3.
            ArrayList groups = new ArrayList(); // of int
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.DataOut && !pin.Valid)
                {
                    pin.Valid = true;
                    if (!groups.Contains(pin.GroupNumber))
                        groups.Add(pin.GroupNumber);
                }
            }
            if (groups.Count > 0)
            {
                foreach (int groupNumber in groups)
                {
                    // Groups whose data-out pins were all already valid are not raised again here.
                    RaiseValidateGroup(groupNumber, true);
                }
            }
        }

        /// <summary>Used to return a pin associated with a given name.</summary>
        [Obfuscation(Exclude = false)]
        private TalroRixPin GetPin(string name)
        {
            // Returns null for a name that is not registered; callers check for that.
            return (TalroRixPin)m_pinList[name];
        }

        /// <summary>Used to check the present state of an Action In pin.</summary>
        [Obfuscation(Exclude = false)]
        protected bool ActionPending(string name)
        {
            // The name must belong to a registered pin; unlike GetPin's callers, this method does
            // no null check.
            TalroRixPin p = (TalroRixPin)m_pinList[name];
            return p.ActionPending;
        }

        /// <summary>Displays exception information in a GUI or an IDE.</summary>
        [Obfuscation(Exclude = false)]
        protected void ReportError(Exception e)
        {
            //always ready pretty message
            RaiseErrorOccurred(e);

            // ErrorOccurred subscribers are notified first, then ErrorManager, and only then is
            // the exception optionally rethrown. From Trigger, a rethrow leaves through whichever
            // input notification or Operate call started the run.
            ErrorManager.ThrowError(this, e);
            if (m_bAllowThrowExceptions)
                throw e;
        }

        /// <summary>Get the project path.</summary>
        /// <returns>Path to directory containing VS project x.vbp for form containing this control, including trailing backward slash.</returns>
        [Obfuscation(Exclude = false)]
        public string GetProjectPath()
        {
            // Returns an empty string outside design mode or on any failure, including a null Site
            // at run time, since every exception is caught.
            string s = "";
            try
            {
                if (this.Site.DesignMode)
                {
                    _DTE objApp = (_DTE)this.Site.GetService(typeof(_DTE));
                    if (null != objApp)
                    {
                        // The path is taken from the project that owns the IDE's active document,
                        // not from anything tied to this control's own form.
                        Project objProject = objApp.ActiveDocument.ProjectItem.ContainingProject;
                        // A trailing backslash is appended so callers can add a file name
                        // directly.
                        s = Path.GetDirectoryName(objProject.FullName) + "\\";
                    }
                }
            }
            catch { }
            return s;
        }

        /// <summary>Determine if there is such a file, and if so, add it to the VS project.</summary>
        /// <param name="fileName">Fully-qualified name of file to add.</param>
        [Obfuscation(Exclude = false)]
        public void AddFileToProject(string fileName)
        {
            // Missing files are skipped without error, and the add is attempted only in design
            // mode when the IDE automation service is available.
            if (File.Exists(fileName))
            {
                try
                {
                    if (this.Site.DesignMode)
                    {
                        _DTE objApp = (_DTE)this.Site.GetService(typeof(_DTE));
                        if (null != objApp)
                        {
                            objApp.ItemOperations.AddExistingItem(fileName);
                        }
                    }
                }
                catch{ }
            }
        }

        /// <summary>
        /// Sets a web.config element to the value specified, inserting the element if it does not exist.
        /// </summary>
        /// <param name="element">The element to write.</param>
        /// <param name="value">The value of the element.</param>
        /// <param name="configFile">The fully-qualified path to the web.config file to which to write.</param>
        [Obfuscation(Exclude = false)]
        public void SetWebConfigValue(string element, string value, string configFile)
        {
            try
            {
                // The file is opened read-only and closed before Save, so the same path can be
                // rewritten at the end.
                FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read);
                fs.Seek(0, SeekOrigin.Begin);
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xDoc.XmlResolver = null;
                // The stream is closed even when the file is not well-formed XML.
                try
                {
                    xDoc.Load(fs);
                }
                finally
                {
                    fs.Close();
                }
                // Only an appSettings element directly under the root element is found; if none
                // exists one is appended to the root.
                XmlNode xnCustomAppSettings = xDoc.DocumentElement.SelectSingleNode("appSettings");
                if (null == xnCustomAppSettings)
                {
                    xnCustomAppSettings = xDoc.CreateElement("appSettings");
                    xDoc.DocumentElement.AppendChild(xnCustomAppSettings);
                }
                bool bFound = false;
                // Keys are compared with case-sensitive string equality, and only the first add
                // element with a matching key is changed.
                XmlNodeList xnl = xnCustomAppSettings.SelectNodes("add");
                if (null != xnl && xnl.Count > 0)
                {
                    foreach (XmlNode xn in xnl)
                    {
                        if (null != xn.Attributes)
                        {
                            XmlAttribute xa = xn.Attributes["key"];
                            if (null != xa)
                            {
                                if (xa.Value == element)
                                {
                                    // The existing value attribute is overwritten in place; if
                                    // that add element has no value attribute, the next line
                                    // throws, the catch ends the method and the file is not saved.
                                    xa = xn.Attributes["value"];
                                    xa.Value = value;
                                    bFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                // A new key is appended after existing entries; key "Timeout" with value "30"
                // becomes an add element with key="Timeout" value="30".
                if (!bFound)
                {
                    XmlNode xnNew = xDoc.CreateElement("add");
                    XmlAttribute xaTemp = xDoc.CreateAttribute("key");
                    xaTemp.Value = element;
                    xnNew.Attributes.Append(xaTemp);
                    xaTemp = xDoc.CreateAttribute("value");
                    xaTemp.Value = value;
                    xnNew.Attributes.Append(xaTemp);
                    xnCustomAppSettings.AppendChild(xnNew);
                }
                // Save comes last, so any earlier failure (missing file, bad XML, no root) leaves
                // the file unchanged, and the catch gives the caller no sign of it.
                xDoc.Save(configFile);
            }
            catch { }
        }

        /// <summary>
        /// Remove a web.config element if the element exists.
        /// </summary>
        /// <param name="element">The element to remove.</param>
        /// <param name="configFile">The fully-qualified path to the web.config file to which to write.</param>
        [Obfuscation(Exclude = false)]
        public void RemoveWebConfigValue(string element, string configFile)
        {
            try
            {
                FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read);
                fs.Seek(0, SeekOrigin.Begin);
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                // The stream is closed even when the file is not well-formed XML.
                try
                {
                    xDoc.Load(fs);
                }
                finally
                {
                    fs.Close();
                }
                XmlNode xnCustomAppSettings = xDoc.DocumentElement.SelectSingleNode("appSettings");
                if (null == xnCustomAppSettings)
                {
                    // With no appSettings section, the method returns before Save, so the file is
                    // not rewritten.
                    return;
                }
                XmlNodeList xnl = xnCustomAppSettings.SelectNodes("add");
                if (null != xnl && xnl.Count > 0)
                {
                    // Only the first add element whose key matches is removed; later entries with
                    // the same key stay.
                    for (int i = 0; i < xnl.Count; i++)
                    {
                        if (null != xnl[i].Attributes)
                        {
                            XmlAttribute xa = xnl[i].Attributes["key"];
                            if (null != xa)
                            {
                                if (xa.Value == element)
                                {
                                    xnCustomAppSettings.RemoveChild(xnl[i]);
                                    break;
                                }
                            }
                        }
                    }
                }
                // The document is saved even when no matching key was found.
                xDoc.Save(configFile);
            }
            catch
            { }
        }


        #endregion


        #region Events

        /// <summary>Type of delegate declaration for event handler.</summary>
        public event EventHandler PreRunBlock;

        /// <summary>Called surrounding the call from the derived class to RunBlock.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaisePreRunBlock()
        {
            // Raised by Trigger before RunBlock; a handler can set CancelBlock to skip RunBlock
            // and all output events for this run.
            if (null != PreRunBlock)
            {
                EventArgs e = new EventArgs();
                // Above prevents exceptions when nothing is subscribing:
                PreRunBlock(this, e);
            }
        }

        /// <summary>Type of delegate declaration for event handler.</summary>
        public event EventHandler PostRunBlock;

        /// <summary>Called surrounding the call from the derived class to RunBlock.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaisePostRunBlock()
        {
            // Raised by Trigger right after RunBlock; a handler that sets CancelBlock stops
            // UpdateBlockOutputs, though outputs are still marked valid.
            if (null != PostRunBlock)
            {
                EventArgs e = new EventArgs();
                // Above prevents exceptions when nothing is subscribing:
                PostRunBlock(this, e);
            }
        }

        /// <summary>Type of delegate declaration for event handler.</summary>
        public event EventHandler ControlOut;

        /// <summary>Must be called by derived class.</summary>
        protected void RaiseControlOut()
        {
            // Control-out group pins are marked valid before ControlOut handlers run, on the
            // calling thread.
            RaiseEvent(ControlOut, PinGroup.ControlOut);
        }

        /// <summary>Type of delegate declaration for event handler.</summary>
        public event EventHandler StatusReady;

        /// <summary>Must be called by derived class.</summary>
        protected void RaiseStatusReady()
        {
            // Status group pins are marked valid before StatusReady handlers run.
            RaiseEvent(StatusReady, PinGroup.Status);
        }

        /// <summary>Define delegate for group-based validation event.</summary>
        public event ValidateGroupEventHandler ValidateGroup;

        /// <summary>Must be called by derived class.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaiseValidateGroup(int nGroupNumber, bool bValid)
        {
            // With no subscribers nothing is raised and m_bBusyValidating is left unchanged.
            if (null != ValidateGroup)
            {
                ValidateGroupEventArgs vea = new ValidateGroupEventArgs(nGroupNumber, bValid);
                if (null != vea)
                {
                    // m_bBusyValidating stays true while the handlers run, so validity calls that
                    // come back into setPropertyValid during this event are ignored; it is
                    // cleared even when a handler throws.
                    m_bBusyValidating = true;
                    try
                    {
                        ValidateGroup(this, vea);
                    }
                    finally
                    {
                        m_bBusyValidating = false;
                    }
                }
            }
        }

        /// <summary>Type of delegate declaration for event handler.</summary>
        public event ErrorOccurredEventHandler ErrorOccurred;

        /// <summary>Called by derived class.</summary>
        [Obfuscation(Exclude = false)]
        protected void RaiseErrorOccurred(Exception e)
        {
            if (null != ErrorOccurred)
            {
                ErrorOccurredEventArgs eoea = new ErrorOccurredEventArgs(e);
                if (null != eoea)
                {
                    // Each subscriber is called in turn; targets that need marshalling get a
                    // synchronous Invoke, so the caller blocks until the UI thread has run the
                    // handler, and handler exceptions come back to this thread.
                    Delegate[] list = ErrorOccurred.GetInvocationList();
                    foreach (ErrorOccurredEventHandler eventPointer in list)
                    {
                        ISynchronizeInvoke isync = null;
                        if (eventPointer.Target is ISynchronizeInvoke)
                            isync = eventPointer.Target as ISynchronizeInvoke;
                        if (null != isync && isync.InvokeRequired)
                        {
                            isync.Invoke(eventPointer, new object[] { this, eoea });
                        }
                        else
                        {
                            eventPointer.Invoke(this, eoea);
                        }
                    }
                }
            }
         }

        #endregion


        #region ITalroRix members

        /// <summary>Namespace of assembly containing this instance.</summary>
        string ITalroRix.Namespace
        {
            // These explicit interface members read and write the same fields as the public
            // properties above.
            get { return m_strNamespace; }
            set { m_strNamespace = value; }
        }

        /// <summary>Name of form containing this instance.</summary>
        string ITalroRix.FormName
        {
            get { return m_strFormName; }
            set { m_strFormName = value; }
        }

        /// <summary>Name of this instance.</summary>
        string ITalroRix.ControlName
        {
            get { return m_strControlName; }
            set { m_strControlName = value; }
        }

        /// <summary>User-defined purpose for this control.</summary>
        object ITalroRix.Tag
        {
            // The interface's Tag maps to m_tagData, not to the Tag property inherited from
            // Control.
            get { return m_tagData; }
            set { m_tagData = value; }
        }

        /// <summary>Gets the value of our m_diagramInitiated attribute.</summary>
        bool ITalroRix.GetDiagramInitiated()
        {
            // The flag is only stored and returned here; nothing in this class reads it.
            return m_diagramInitiated;
        }

        /// <summary>Sets our m_diagramInitiated attribute.</summary>
        void ITalroRix.SetDiagramInitiated(bool value)
        {
            m_diagramInitiated = value;
        }

        /// <summary>Gets the value of our m_bIsWired attribute.</summary>
        bool ITalroRix.GetIsWired()
        {
            return m_bIsWired;
        }

        /// <summary>Sets our m_bIsWired attribute.</summary>
        void ITalroRix.SetIsWired(bool value)
        {
            // This flag decides in PropertySet whether setting a pin property goes through pin
            // handling or only runs action pins directly.
            m_bIsWired = value;
        }

        /// <summary>Gets the value of our m_bControlInConnected attribute.</summary>
        bool ITalroRix.GetControlInConnected()
        {
            return m_bControlInConnected;
        }

        /// <summary>Sets our m_bControlInConnected attribute.</summary>
        void ITalroRix.SetControlInConnected(bool value)
        {
            // Pretrigger and InvalidateDI read this flag; when true, a run also waits for a
            // control-in signal.
            m_bControlInConnected = value;
        }

        /// <summary>Calls getPropertyValid().</summary>
        bool ITalroRix.GetPropertyValid(string propName)
        {
            // Unknown names report false.
            return getPropertyValid(propName);
        }

        /// <summary>Calls setPropertyValid().</summary>
        [Obfuscation(Exclude = false)]
        void ITalroRix.SetPropertyValid(string propName, bool bValid)
        {
            // Calls arriving while this control is raising ValidateGroup are dropped inside
            // setPropertyValid.
            setPropertyValid(propName, bValid);
        }

        /// <summary>Calls ShowHelp().</summary>
        void ITalroRix.ShowHelp()
        {
            ShowHelp();
        }

        /// <summary>Calls QuickHelp().</summary>
        void ITalroRix.QuickHelp()
        {
            QuickHelp();
        }

        /// <summary>Calls ShowPropertyPages()</summary>
        bool ITalroRix.ShowPropertyPages()
        {
            return ShowPropertyPages();
        }

		/// <summary>Returns the TalroRix pin type for a named pin.</summary>
		/// <param name="propName">name of pin to inspect.</param>
		/// <returns>Type of pin per TalroRix.PinType.</returns>
        [Obfuscation(Exclude = false)]
        PinType ITalroRix.GetPinType(string propName)
        {
            // Unknown names report PinType.Other instead of failing.
            TalroRixPin p = GetPin(propName);
            if (null != p)
                return p.Type;
            else
                return PinType.Other;
        }

        #endregion


        #region Work in progress

        /// <summary>Test pin states for logical validity.</summary>
        [Conditional("DEBUG")]
        protected void TestOutputPinStates()
        {
            bool bAnyOutputPinInvalid = false;
            ArrayList aryInvalidPins = new ArrayList();
            // Collects the names of data-out pins that are currently not valid; because of the
            // Conditional attribute, calls to this method are left out unless DEBUG is defined
            // where it is called.
            foreach (TalroRixPin pin in m_pinList.Values)
            {
                if (pin.Type == PinType.DataOut)
                {
                    if (!pin.Valid)
                    {
                        bAnyOutputPinInvalid = true;
                        aryInvalidPins.Add(pin.Name);
                    }
                }
            }
            if (bAnyOutputPinInvalid)
            {
                foreach (String s in aryInvalidPins)
                {
                }
            }
        }

        /// <summary>Test for correct pin naming.</summary>
        [Conditional("DEBUG")]
        protected void VerifyKeyName(string pinName, ref bool bVerify)
        {
            const BindingFlags PropertyFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            const BindingFlags MethodFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            const BindingFlags EventFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

            Type t = this.GetType();
            
            string message = String.Empty;

            // Lookup order is property, then event, then method, over public and non-public
            // instance members; the first match sets bVerify to true.
            PropertyInfo FoundSearcherProp = t.GetProperty(pinName, PropertyFlags);
            if (FoundSearcherProp != null)
            {
                bVerify = true;
            }
            else
            {
                EventInfo FoundEvent = t.GetEvent(pinName, EventFlags);
                if (FoundEvent != null)
                {
                    bVerify = true;
                }
                else
                {
                    MethodInfo FoundMethodInfo = t.GetMethod(pinName, MethodFlags);
                    if (FoundMethodInfo != null)
                    {
                        bVerify = true;
                    }
                    else
                    {
                        // Only when no property, event or method of that name exists is bVerify
                        // set to false.
                        bVerify = false;
                        message = string.Format("*** {0} is not a Property, Event or Method of {1}. ***", pinName, this.ToString());
                    }
                }
            }
        }

        /// <summary>Test for redundant pins.</summary>
        [Conditional("DEBUG")]
        protected void CheckPinRedundancy(string pinName, ref bool bVerify)
        {
            string message = string.Empty;
            // Here bVerify is only ever set to false, for a name already in the pin table, so
            // callers must set it to true beforehand.
            TalroRixPin p = (TalroRixPin)m_pinList[pinName];
            if (p != null)
            {
                bVerify = false;
                message = string.Format("*** {0} is already contained in the {1} pin list. ***", pinName, this.ToString());
            }
        }

        /// <summary>Called by derived-class constructor to vet wiring.</summary>
        /// <param name="ob">reference to internal subscriber.</param>
        [Conditional("DEBUG")]
        protected void AssertPin(object ob)
        {
            // In DEBUG builds a null argument, such as AddPin's null result for a duplicate name,
            // stops in the debugger during startup.
            if (null == ob)
                Debugger.Break();	//break startup code if problem found (runtime only)
        }

        #endregion

    }
}
