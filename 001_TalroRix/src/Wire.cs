/*
 * Carries a value from one diagram block's property to another's. Each new wire, and each block
 * registered through AddTalroRixControl, waits in a static pending list until Initialize runs.
 * Initialize links wires that share a source and non-zero group into a fork ring, subscribes each
 * wire to its source's trigger and ValidateGroup events, marks endpoints as wired, collects start
 * blocks and moves pending items into the old lists. When the trigger fires, Run reads the source,
 * converts the value to the sink property's type, raises RunBlock, writes the sink on the UI
 * thread if needed, and raises ControlOut. Validity changes travel around the fork ring through
 * validate.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;
using EnvDTE;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Web;

namespace TalroRix
{
	/// <summary>
	/// Overview description for Wire.
	/// </summary>
	[Obfuscation(Exclude=false,ApplyToMembers=true)]
	[ToolboxBitmap(typeof(TalroRix.Wire))]
	public class Wire : System.ComponentModel.Component, ITalroRix
	{
		//Static lists required to implement pseudo loop trap ("TheLoop")
		static private ArrayList s_newWires = null, s_oldWires = new ArrayList();
		/// <summary>
		/// The new lists hold wires and blocks registered since the last Initialize and are null
		/// when nothing is pending, which is what IsInitialized tests. The old lists collect
		/// everything already initialized and are never null. LocateControl searches new before
		/// old.
		/// </summary>
		static private ArrayList s_newBlocks = null, s_oldBlocks = new ArrayList();

		//Maintain an array of start blocks in order that they appear in the diagram
		static private ArrayList m_apStartBlocks = null;

		static private bool m_bStarted = false;	//Flag to identify whether start blocks have been triggered yet

		//Alias for loop-trap wire
		private Wire m_wireFork;

		//Validity flag so that a runWire on a chain of wires only fires the invalid block once.
		private bool m_bValidPath;

		//Recursion level in case subsequent levels cancel and reset invalid state
		private int m_nRecursionLevel;

		//Flag to indicate application shutdown, stops processing on this background thread
		private bool m_ExitInProgress;

		/// <summary>
		/// When true, ReportException rethrows after notifying ErrorManager, and Run writes the
		/// sink without its own catch, so a bad assignment reaches the outer handler instead of
		/// being wrapped in WireException.
		/// </summary>
		private bool m_bAllowThrowExceptions;


		/// <summary>
		/// This is the default constructor for the Wire class.
		/// It's use is discouraged as setting Enable to false here will force all false states onto any instantiations
		/// that use this constructor (eg Xml derserializartion). Setting Enable to false here will
		/// also be overridden by Wire's XML backing stored DefaultProperties section, so this 
		/// constructor should really only ever be used to create template instances which are not actually used.
		/// </summary>
		public Wire()
		{
			// Every wire starts as a fork ring of one; Initialize may splice it into a larger
			// ring.
			m_wireFork          = this;
			m_bValidPath        = true;
			m_nRecursionLevel   = 0;
			m_bEnable           = true;
			m_bAllowThrowExceptions = false;
			m_strNamespace      = "";
			m_strFormName       = "";
			m_strControlName    = "";

			// Registering makes the wire pending, so nothing is subscribed or resolved until the
			// next Initialize.
			AddTalroRixWire( this );	//Using TalroRixWire rather than literal "Wire" because of name conflict 
			// No sink is resolved yet at this point, so this only clears m_typeSink.
			updateSinkType();

			m_ExitInProgress = false;
			// Lets a cross-thread sink write in Run stop waiting once the application starts to
			// exit.
			Application.ApplicationExit+=new EventHandler(Application_ApplicationExit);
		}

		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			m_ExitInProgress = true;
		}

		/// <summary>
		/// Finds the .NET type of the sink property through TypeDescriptor, falling back to the
		/// runtime type of its current value. It leaves null when the sink or property is unknown
		/// or the lookup throws, and Run then skips type conversion.
		/// </summary>
		private void updateSinkType()
		{
			m_typeSink = null;
			try
			{
				if( null != m_sink && null != m_strSinkProperty )
				{
					PropertyDescriptor pd = TypeDescriptor.GetProperties(m_sink)[m_strSinkProperty];
					if( null != pd )
					{
						m_typeSink = pd.PropertyType;
						if( null == m_typeSink )
							m_typeSink = pd.GetValue(m_sink).GetType();
					}
				}
			}
			catch(Exception)
			{
			}
		}

		[Browsable(true)]
		public bool AllowThrowExceptions
		{
			get
			{
				return m_bAllowThrowExceptions;
			}
			set
			{
				m_bAllowThrowExceptions = value;
			}
		}

		/// <summary>
		/// Always hands the error to ErrorManager first, ignoring anything that call throws, and
		/// rethrows the original only when AllowThrowExceptions is set.
		/// </summary>
		private void ReportException(object sender, Exception e)
		{
			try
			{
				ErrorManager.ThrowError(sender, e);
			}
			catch {}
			
			if(m_bAllowThrowExceptions)
				throw e;
		}
		#region wire properties

		/// <summary>
		/// Control names are compared case-insensitively, while form name and namespace must match
		/// exactly. An empty namespace matches any block. An index picks among blocks of the same
		/// name, in search order: each match counts iIndex down until it is used up.
		/// </summary>
		private static bool isMatch(object obj, string strNamespace, string strFormName, string strControlName, ref int iIndex)
		{
			ITalroRix sw = (ITalroRix) obj;

			if(null != sw
				&& string.Equals(strControlName.ToLower(), sw.ControlName.ToLower()) && string.Equals(strFormName, sw.FormName)
				&& (strNamespace.Length == 0 || string.Equals(strNamespace, sw.Namespace)) )
			{
				if(iIndex <= 0)
					return true;
				iIndex--;
			}
			return false;
		}

		/// <summary>
		/// Splits a dotted name from the right into control, form and namespace. With one part, the
		/// form comes from this wire's FormName and the namespace stays empty, so any namespace
		/// matches. With two parts, this wire's Namespace is used. For example, "Form1.Meter(3)"
		/// gives form Form1, control Meter and index 3, the fourth block of that name. Returns the
		/// first match, or the indexed one, across new blocks, new wires, old blocks and old wires,
		/// or null.
		/// </summary>
		private object LocateControl(string strName)
		{
			if(null != strName && !strName.Equals(string.Empty))
			{
				string strNamespace = "";
				string strFormName = "";
				string strControlName = "";
				int iIndex	= -1;

				string[] astrNames = strName.Split(new char[] {'.'});
				if(0 < astrNames.Length)
				{
					strControlName = astrNames[astrNames.Length - 1];
					if(1 < astrNames.Length)
					{
						strFormName = astrNames[astrNames.Length - 2];
						if(2 < astrNames.Length)
						{
							strNamespace = astrNames[astrNames.Length - 3];
						}
						else
						{
							strNamespace = m_strNamespace;
						}
					}
					else
					{
						strFormName = m_strFormName;
					}

					//Extract any array index specification from the last name component
					astrNames = strControlName.Split(new char[] {'('});
					if(1 < astrNames.Length)
					{
						strControlName = astrNames[0];
						string strArray = astrNames[1];
						int ix = 0;
						// Skips any non-digits after '(' and reads the next run of digits: "Meter(
						// 12 )" gives 12, and "Meter()" gives 0.
						for( ; ix < strArray.Length && ('0' > strArray[ix] || '9' < strArray[ix]); ix++) {}
						iIndex = 0;
						for( ; ix < strArray.Length && '0' <= strArray[ix] && '9' >= strArray[ix]; ix++)
							iIndex = iIndex * 10 + (strArray[ix] - '0');
					}
					// Trimming comes after the index split, so "Meter (3)" still matches a control
					// named Meter.
					strNamespace = strNamespace.Trim();
					strFormName = strFormName.Trim();
					strControlName = strControlName.Trim();
					//See if we have any new blocks to check
					if(null != s_newBlocks)
					{
						foreach(object obj in s_newBlocks)
						{
							if(isMatch(obj, strNamespace, strFormName, strControlName, ref iIndex))
								return obj;
						}
					}
					if(null != s_newWires)
					{
						foreach(object obj in s_newWires)
						{
							if(isMatch(obj, strNamespace, strFormName, strControlName, ref iIndex))
								return obj;
						}
					}
					
					//See if we have any old blocks to check
					if(null != s_oldBlocks)
					{
						foreach(object obj in s_oldBlocks)
						{
							if(isMatch(obj, strNamespace, strFormName, strControlName, ref iIndex))
								return obj;
						}
					}

					if(null != s_oldWires)
					{
						foreach(object obj in s_oldWires)
						{
							if(isMatch(obj, strNamespace, strFormName, strControlName, ref iIndex))
								return obj;
						}
					}
				}
			}

			return null;
		}
		private string m_strTriggerEvent;
		public string TriggerEvent
		{
			get{return m_strTriggerEvent;}
			set{m_strTriggerEvent = value;}
		}

		/// <summary>
		/// Zero means ungrouped: hasSameSourceAs never pairs a group-0 wire, and a validate request
		/// for group 0 applies to every wire.
		/// </summary>
		private int m_nSourceGroup   = 0;
		public int SourceGroup
		{
			get{return m_nSourceGroup;}
			set{m_nSourceGroup = value;}
		}

		private string m_strSourceProperty;
		public string SourceProperty
		{
			get{return m_strSourceProperty;}
			set{m_strSourceProperty = value;}
		}

		private string m_strSinkProperty;
		public string SinkProperty
		{
			get{return m_strSinkProperty;}
			set
			{
				m_strSinkProperty = value;
				// The sink property changed, so its cached type must be looked up again.
				updateSinkType();
			}
		}

		private string m_strSource;
		public string Source
		{
			get{return m_strSource;}
			set
			{
				m_strSource = value;
				// Clearing the cached object makes SourceControl resolve the new name on next
				// access.
				m_source = null;
			}
		}

		private string m_strSink;
		public string Sink
		{
			get{return m_strSink;}
			set
			{
				m_strSink = value;
				// SinkControl will re-resolve the name and refresh m_typeSink on next access.
				m_sink =  null;
			}
		}
		
		private object m_source;
		private object SourceControl
		{
			get
			{
				// A failed lookup is not cached, so each access retries until the named block has
				// been registered.
				if(null == m_source)
					m_source = LocateControl(m_strSource);
				return m_source;
			}
		}

		private object m_sink;
		private Type m_typeSink;
		private object SinkControl
		{
			get
			{
				if(null == m_sink)
				{
					m_sink = LocateControl(m_strSink);
					// The sink type depends on the resolved object, so it is refreshed right after
					// the lookup.
					updateSinkType();
				}
				return m_sink;
			}
		}

		/// <summary>
		/// Holds the last value read and converted by Run. RunBlock handlers may replace it before
		/// it is written to the sink.
		/// </summary>
		private object m_value = null;
		public object Value
		{
			get {return m_value;}
			set {m_value = value;}
		}
		
		/// <summary>
		/// Run resets this to false just before RunBlock. A handler that sets it true skips the
		/// sink write and ControlOut.
		/// </summary>
		private bool m_bCancelBlock = false;
		public bool CancelBlock
		{
			get {return m_bCancelBlock;}
			set {m_bCancelBlock = value;}
		}

		private bool m_bEnable = true;
		public bool Enable
		{
			get {return m_bEnable;}
			set {m_bEnable = value;}
		}

		/// <summary>
		/// Lets a disabled wire run once; Run clears it as soon as it decides to proceed.
		/// </summary>
		private bool m_bOneShotEnable = false;
		public bool OneShotEnable
		{
			get {return m_bOneShotEnable;}
			set {m_bOneShotEnable = value;}
		}

		private bool m_bBeep = false;
		public bool Beep
		{
			get {return m_bBeep;}
			set {m_bBeep = value;}
		}

		#endregion wire properties
		#region wire events

		/// <summary>
		/// Run passes -1, which plays the simple default beep.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int MessageBeep(int nSound);

		public event EventHandler RunBlock = null;
		public void RaiseRunBlock()
		{
			EventArgs e = new EventArgs ();
			if(null != RunBlock)
				RunBlock(this, e);	
		}
		public event EventHandler ControlOut = null;
		public void RaiseControlOut()
		{
			EventArgs e = new EventArgs ();
			if(null != ControlOut)
				ControlOut(this, e);	
		}

		#endregion wire events

		#region constructor and asscociated helpers

		/// <summary>
		/// True only when both wires resolve to the same non-null source object and share a
		/// non-zero group. Resolving may call LocateControl on either wire.
		/// </summary>
		private bool hasSameSourceAs(Wire wire)
		{
			if((null != SourceControl && SourceControl == wire.SourceControl && 0 != wire.m_nSourceGroup && m_nSourceGroup == wire.m_nSourceGroup))
				return true;
			return false;
		}
		
		#endregion constructor and asscociated helpers

		#region methods

		/// <summary>
		/// Does nothing unless wires or blocks are pending. It should run after all of them are
		/// constructed and before TriggerStartBlocks. Any exception silently ends the remaining
		/// steps.
		/// </summary>
		public static void Initialize()
		{
			try
			{
				Diagram.ShowTrialVersionInfoOnce();
				if(!IsInitialized())
				{
					//Set loop-trap alias fields
					if(null != s_newWires)
					{
						// Every pending wire is reset to a ring of one before rings are rebuilt.
						foreach(Wire wire in s_newWires)
							wire.m_wireFork = wire;
						foreach(Wire wireOuter in s_newWires)
						{
							if(wireOuter.m_wireFork == wireOuter)
							{
								foreach(Wire wireInner in s_newWires)
								{
									if(wireOuter != wireInner && wireOuter.hasSameSourceAs(wireInner))
									{
										// Swapping fork pointers merges two rings. A→A and B→B
										// become A→B and B→A. When C then pairs with B, C→C and
										// B→A become C→A and B→C, giving the ring A→B→C→A.
										Wire swap = wireOuter.m_wireFork;
										wireOuter.m_wireFork = wireInner.m_wireFork;
										wireInner.m_wireFork = swap;
										break;
									}
								}
							}
							if(wireOuter.m_wireFork == wireOuter)
							{
								// A wire that found no pending partner may join a ring of wires
								// initialized earlier.
								foreach(Wire wireInner in s_oldWires)
								{
									if(wireOuter != wireInner && wireOuter.hasSameSourceAs(wireInner))
									{
										Wire swap = wireOuter.m_wireFork;
										wireOuter.m_wireFork = wireInner.m_wireFork;
										wireInner.m_wireFork = swap;
										break;
									}
								}
							}
						}
						
					}
					//Get the event sinks ready
					if(null != s_newWires)
					{
						foreach(Wire wire in s_newWires)
						{
							if(null != wire)
								wire.sinkTriggerEvent();
						}
					}
					try
					{
						// The catch stops a null block list, or a failure inside ErrorManager,
						// from ending the rest of initialization.
						foreach(object obj in s_newBlocks)
						{
							// Allow access to the error catching interface
							ErrorManager.AddErrorCatcher(obj);
						}
					}
					catch {}

					//Do some general stuff that can't be safely handled during visual inheritance construction
					// With only blocks pending there are no new wires to walk.
					if(null != s_newWires)
					{
						foreach(Wire wire in s_newWires)
						{
							// Resolving endpoints here also caches them and the sink type for the
							// first Run.
							if(null != wire.SourceControl)
							{
								ITalroRix SWSource = (ITalroRix) wire.SourceControl;
								if(null != SWSource)
									SWSource.SetIsWired(true);
							}
							if(null != wire.SinkControl)
							{
								ITalroRix SWSink = (ITalroRix) wire.SinkControl;
								if(null != SWSink)
								{
									SWSink.SetIsWired(true);

									//When processing xml input wires at design time, IWire interface isn't present
									//everywhere it should be to determine input control state, so do it here.
									if(PinType.SignalIn == SWSink.GetPinType(wire.m_strSinkProperty))
										SWSink.SetControlInConnected(true);
								}
							}
						}
					}

					//Create Start-execution list sorted according to graphic diagram layout
					m_apStartBlocks = new ArrayList();
					// Rebuilt on every Initialize from only the blocks pending this time, in
					// registration order.
					if(null != s_newBlocks)
					{
						foreach(object obj in s_newBlocks)
						{
							if(obj is IStartBlock)
								m_apStartBlocks.Add(obj);
						}
					}

					//Merge the latest items into the original set
				
					if(null != s_newWires)
					{
						// After both merges the new lists are null, so IsInitialized returns true
						// until another wire or block registers.
						s_oldWires.AddRange(s_newWires);
						s_newWires = null;
					}

					if(null != s_newBlocks)
					{
						s_oldBlocks.AddRange(s_newBlocks);
						s_newBlocks = null;
					}
				}
			}
			catch
			{
			}
		}

		public static bool IsInitialized()
		{
			return (null == s_newBlocks && null == s_newWires);
		}

		/// <summary>
		/// Sets Started even when there are no start blocks. Every start block is invalidated
		/// before any of them is started.
		/// </summary>
		public static void TriggerStartBlocks()
		{
			m_bStarted = true;
			if(null != m_apStartBlocks)
			{
				if(0 < m_apStartBlocks.Count)
				{
					foreach(IStartBlock block in m_apStartBlocks)
						block.Invalidate();
					foreach(IStartBlock block in m_apStartBlocks)
						block.Start();
				}
			}
		}

		public static bool Started()
		{
			return m_bStarted;
		}

		/// <summary>
		/// Subscribes runWire to the source event named by TriggerEvent, and validateGroup to a
		/// ValidateGroup event if the source has one. A missing event is skipped silently;
		/// reflection errors go to ReportException. Each call adds another subscription.
		/// </summary>
		private void sinkTriggerEvent()
		{
			try
			{
				// Get the event sinks ready for explict call-back operation
				if(null != SourceControl)
				{
					// m_source is non-null here because the SourceControl check just resolved it.
					System.Type t = m_source.GetType();

					EventInfo ei = t.GetEvent(m_strTriggerEvent);
					if(null != ei)
						ei.AddEventHandler(m_source, new System.EventHandler(runWire));

					//Bolt-on event sink to allow TalroRix components to indicate invalid source control value for data conversion
					EventInfo e2 = t.GetEvent("ValidateGroup");
					if(null != e2)
						e2.AddEventHandler(m_source, new ValidateGroupEventHandler(validateGroup));
				}
			}
			catch(Exception e)
			{
				ReportException(this, e);
			}
		}

		protected void runWire(object evtSource, System.EventArgs evtArgs)
		{
			Run();	
		}

		//Delegate type required to deal with setting value directly or via UI Thread
		private delegate void DelegateSetValue (object obj, object value, object[] index);

		/// <summary>
		/// m_nRecursionLevel counts nested entries on this wire, and only the outermost call does
		/// any work. A sink write that re-raises this wire's trigger is therefore ignored. The ring
		/// is marked invalid before data is produced, and m_bValidPath becomes true again only
		/// after ControlOut, so a cancelled run leaves it invalid.
		/// </summary>
		protected void Run()
		{
			m_nRecursionLevel++;
			try
			{
				if(1 == m_nRecursionLevel)	//Prevents recursion dead-lock
				{
					if(m_bEnable == true || m_bOneShotEnable == true)
					{	
						m_bOneShotEnable = false;
						
						//Validate all outputs and their children cos we're about to start generating data
						validate(PinGroup.All, false);
				
						//Make a noise if we've been asked to...
						if(m_bBeep)
						{
							MessageBeep(-1); 
						}

						//Actually do some work!!
						if(null != SourceControl)
						{
							// An empty SourceProperty sends 0, so the wire acts as a pure trigger.
							if(m_strSourceProperty == "")
								m_value = 0;
							else
							{
								try
								{
									try
									{
										// Tries TypeDescriptor first, then plain reflection for
										// properties it does not expose. If both fail, m_value
										// keeps its previous value.
										PropertyDescriptor pd = TypeDescriptor.GetProperties(m_source)[m_strSourceProperty];
										m_value = pd.GetValue(m_source);
									}
									catch(Exception)
									{
										// May need to get a non-browsable property
										object[] index = null;
										System.Type t = m_source.GetType();
										PropertyInfo pi = t.GetProperty(m_strSourceProperty);
										m_value = pi.GetValue(m_source,index);
									}
								}
								catch(Exception e)
								{
									string strProp = m_strFormName + "." + m_strControlName + " could not read property " + m_strSource + "." + m_strSourceProperty;
									WireException we = new WireException(strProp, e);
									ReportException(m_source, we);
								}
							}
						}

						//Ensure enums are what the data sink expects, otherwise they're probably text, so convert back to a number.
						try
						{
							if(null != m_typeSink)
							{
								// Enum.IsDefined accepts a member name or its underlying value.
								// Either is turned into the enum member; any other value passes
								// through unchanged.
								if(m_typeSink.IsEnum)
								{
									if(System.Enum.IsDefined(m_typeSink, m_value))
									{
										m_value = System.Enum.Parse(m_typeSink, m_value.ToString(), true);
									}
								}
								else
								{
									//Try to convert to the data type the data sink is expecting
									if(!m_typeSink.Equals(m_value.GetType()))
									{
										// For example, the string "42" going to an Int32 sink
										// becomes 42. A null value or a failed conversion leaves
										// m_value as it was, and the write still goes ahead.
										m_value = Convert.ChangeType(m_value, m_typeSink);
									}
								}
							}
						}
						catch
						{
							//whatever we had as a value is cack and can't even be converted, but drop the sink anyway, perhaps
							//user will add a conversion wire.
						}

						m_bCancelBlock = false;
						RaiseRunBlock();
						// During exit the write and ControlOut are skipped, so no UI marshalling
						// is attempted on a closing form.
						if(!m_bCancelBlock && !m_ExitInProgress)
						{
							if(null != SinkControl)
							{
								// Both branches perform the same write. This one lets exceptions
								// reach the outer catch; the other wraps them in WireException
								// with the sink and property names.
								if(m_bAllowThrowExceptions)
								{
									//Use reflection to set the value so we can specify an Exception handler for 
									//possible invalid data type assignments.
									object[] index = null;
									ISynchronizeInvoke SyncSink = null;
									PropertyInfo pi = m_sink.GetType().GetProperty(m_strSinkProperty);
									if(m_sink is System.ComponentModel.ISynchronizeInvoke)
										SyncSink = m_sink as System.ComponentModel.ISynchronizeInvoke;
									if(SyncSink != null && SyncSink.InvokeRequired)
									{
										//This is critical for not NOT blocking a UI thread! SetValue has to be
										//done on the UI thread, so if another thread got here, marshall the event
										//to the UI thread then, just for safety, periodically check to see if the UI
										//thread has been marked as Complete or that the application has been requested
										//to close, then if it hasn't force this thread to stop.
										//Otherwise, the UI freezes and application window close also fails to exit process.
										IAsyncResult result = SyncSink.BeginInvoke(new DelegateSetValue(pi.SetValue), new object[]{m_sink, m_value, index});
										if(null != result)
										{
											// Waits in 100 ms steps so that application exit can
											// end the wait. EndInvoke is skipped after exit, so
											// any error from the queued write is not observed
											// here.
											while(!result.IsCompleted && !m_ExitInProgress)
											{
												result.AsyncWaitHandle.WaitOne(100, true);
											}
											if(!m_ExitInProgress)
												SyncSink.EndInvoke(result);
										}
									}
									else
										pi.SetValue(m_sink, m_value, index);
								}
								else
								{
									try
									{
										//Use reflection to set the value so we can specify an Exception handler for 
										//possible invalid data type assignments.
										object[] index = null;
										ISynchronizeInvoke SyncSink = null;
										PropertyInfo pi = m_sink.GetType().GetProperty(m_strSinkProperty);
										if(m_sink is System.ComponentModel.ISynchronizeInvoke)
											SyncSink = m_sink as System.ComponentModel.ISynchronizeInvoke;
										if(SyncSink != null && SyncSink.InvokeRequired)
										{
											//This is critical for not NOT blocking a UI thread! SetValue has to be
											//done on the UI thread, so if another thread got here, marshall the event
											//to the UI thread then, just for safety, periodically check to see if the UI
											//thread has been marked as Complete or that the application has been requested
											//to close, then if it hasn't force this thread to stop.
											//Otherwise, the UI freezes and application window close also fails to exit process.
											IAsyncResult result = SyncSink.BeginInvoke(new DelegateSetValue(pi.SetValue), new object[]{m_sink, m_value, index});
											if(null != result)
											{
												while(!result.IsCompleted && !m_ExitInProgress)
												{
													result.AsyncWaitHandle.WaitOne(100, true);
												}
												if(!m_ExitInProgress)
													SyncSink.EndInvoke(result);
											}
										}
										else
											pi.SetValue(m_sink, m_value, index);
									}
									catch(Exception e)
									{
										// The message and the separate names let error catchers
										// identify the sink control and property.
										WireException we = new WireException("Invalid data type for "
											+ m_strSink, m_strSink, m_strSinkProperty, e);
										ReportException(m_sink, we); 
									}
								}
							}

							// ControlOut fires even when no sink resolved, so downstream control
							// flow still continues.
							RaiseControlOut();
							m_bValidPath = true;
						}
					}
				}
			}
			catch(WireException)
			{
				// Already handed to ErrorManager where it was raised, so it is only passed on.
				if(m_bAllowThrowExceptions)
					throw;
			}
			catch(Exception e)
			{
				ReportException(this, e);
			}
			finally
			{
				// Always undone, even after an exception, so later triggers are not locked out.
				m_nRecursionLevel--;
			}
		}

		/// <summary>
		/// Forwards a block's ValidateGroup notification, with its group number and flag, to
		/// validate.
		/// </summary>
		protected void validateGroup(object evtSource, ValidateGroupEventArgs evtArgs)
		{
			validate(evtArgs.GroupNumber, evtArgs.Valid);
		}

		/// <summary>
		/// Acts only for group 0 or this wire's own group, and only when the flag changes. Setting
		/// m_bValidPath before walking the ring is what ends the mutual recursion: when another
		/// ring member walks back to this wire, the flags already agree and it returns. The sink
		/// block is then told the property's new validity.
		/// </summary>
		private void validate(int nGroupNumber, bool bValid)
		{
			if((0 == nGroupNumber) || (nGroupNumber == m_nSourceGroup))
			{
				//Only step in to any further processing if the valid state has changed for this piece of wire
				if(m_bValidPath != bValid)
				{
					//Save for next time and its potentially reenterant
					m_bValidPath = bValid;

					//Validate the wire loop...
					Wire wire = m_wireFork;
					while(!wire.Equals(this))	//Not out original wire
					{
						//Incestuous recursion of facing validate functions...
						wire.validate(PinGroup.All, bValid);	
						wire = wire.m_wireFork;
					}

					//...then the sink block
					if(null != SinkControl)
					{
						ITalroRix swInt = (ITalroRix) m_sink;
						if(null != swInt)
							swInt.SetPropertyValid(m_strSinkProperty, bValid);
					}
				}
			}
		}

		private void ShowHelp()
		{
			try
			{
				// Reads the install path from a LocalMachine registry key and opens the compiled
				// help file at the wire topic. Any failure, such as a missing key, is ignored.
				string _chmFile = "Controls\\Data Acquisition\\Wire_control.html";
				if(null != _chmFile)
				{
					Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
					Microsoft.Win32.RegistryKey key = localMachine.OpenSubKey("SoftWARE\\TalroRix Technology\\TalroRix for Visual Studio.Net");
					string strPath = key.GetValue("Path").ToString();
					key.Close();
					Form form = new System.Windows.Forms.Form();
					Help.ShowHelp(form, strPath + "TalroRix.chm", _chmFile);
				}
			}
			catch(Exception){}//no error catching in this version
		}

		protected virtual void QuickHelp()
		{
			ShowHelp();
		}

		/// <summary>
		/// A wire has no property pages, so it reports that none were shown.
		/// </summary>
		protected virtual bool ShowPropertyPages()
		{
			return false;
		}

		#endregion methods

		#region ITalroRix Members

		/// <summary>
		/// These fields back both the public properties and the explicit interface members, so
		/// either view always sees the same value. LocateControl compares against them.
		/// </summary>
		private string m_strNamespace;
		private string m_strFormName;
		private string m_strControlName;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string Namespace
		{
			get
			{
				return m_strNamespace;
			}
			set
			{
				m_strNamespace = value;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string FormName
		{
			get
			{
				return m_strFormName;
			}
			set
			{
				m_strFormName = value;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ControlName
		{
			get
			{
				return m_strControlName;
			}
			set
			{
				m_strControlName = value;
			}
		}
		string TalroRix.ITalroRix.Namespace
		{
			get
			{
				return m_strNamespace;
			}
			set
			{
				m_strNamespace = value;
			}
		}
		
		string TalroRix.ITalroRix.FormName
		{
			get
			{
				return m_strFormName;
			}
			set
			{
				m_strFormName = value;
			}
		}
		
		string TalroRix.ITalroRix.ControlName
		{
			get
			{
				return m_strControlName;
			}
			set
			{
				m_strControlName = value;
			}
		}

		private object m_tagData;
		object TalroRix.ITalroRix.Tag
		{
			get{return m_tagData;}
			set{m_tagData = value;}
		}

		private bool m_bDiagramInitiated = false;
		bool TalroRix.ITalroRix.GetDiagramInitiated()
		{
			return m_bDiagramInitiated;
		}
		void TalroRix.ITalroRix.SetDiagramInitiated(bool value)
		{
			m_bDiagramInitiated = value;
		}

		private bool m_bIsWired = false;
		bool TalroRix.ITalroRix.GetIsWired()
		{
			return m_bIsWired;
		}
		void TalroRix.ITalroRix.SetIsWired(bool value)
		{
			m_bIsWired = value;
		}

		private bool m_bControlInConnected = false;
		bool TalroRix.ITalroRix.GetControlInConnected()
		{
			return m_bControlInConnected;
		}
		void TalroRix.ITalroRix.SetControlInConnected(bool value)
		{
			m_bControlInConnected = value;
		}

		/// <summary>
		/// A wire keeps no validity per property: every property reads as valid, and setting
		/// validity does nothing.
		/// </summary>
		bool TalroRix.ITalroRix.GetPropertyValid(string propName)
		{
			return true;
		}
		void TalroRix.ITalroRix.SetPropertyValid(string propName, bool bValid)
		{
		}

		void TalroRix.ITalroRix.ShowHelp()
		{
			ShowHelp();
		}

		void TalroRix.ITalroRix.QuickHelp()
		{
			QuickHelp();
		}

		bool TalroRix.ITalroRix.ShowPropertyPages()
		{
			return ShowPropertyPages();
		}

		/// <summary>
		/// A wire has no pins, so Initialize never marks a wire sink as control-in connected.
		/// </summary>
		PinType TalroRix.ITalroRix.GetPinType(string propName)
		{
			return PinType.NotApplicable;
		}

		#endregion

		/// <summary>
		/// Creating the pending list on demand is what makes IsInitialized false again.
		/// </summary>
		static private void AddTalroRixWire(object newWire)
		{
			if(null == s_newWires)
				s_newWires = new ArrayList();
			s_newWires.Add(newWire);
		}

		/// <summary>
		/// Only the initialized list is searched, so an item still pending stays registered.
		/// </summary>
		static private void RemoveTalroRixWire(object oldWire)
		{
			s_oldWires.Remove(oldWire);
		}

		/// <summary>
		/// Blocks call this as they are constructed; they stay pending until the next Initialize.
		/// </summary>
		static public void AddTalroRixControl(object newControl)
		{
			if(null == s_newBlocks)
				s_newBlocks = new ArrayList();
			s_newBlocks.Add(newControl);
		}

		static public void RemoveTalroRixControl(object oldControl)
		{
			s_oldBlocks.Remove(oldControl);
		}
	}
}
