/*
 * Watches a folder through System.IO.FileSystemWatcher and reports each change as a file name, an
 * old name and a change type. Every watcher event overwrites those three fields. DataReady is then
 * raised at once, or, when multiple events are ignored, only after a quiet period on a timer that
 * each new event restarts. RunBlock starts watching unless setting the path failed, and Break
 * stops both the watcher and the timer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using TalroRix.Sys;
using TalroRix;

namespace TalroRix.Sys
{
	[ToolboxBitmap(typeof(FileSystemWatcher))]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class FileSystemWatcher : Component
	{
		public FileSystemWatcher()
		{
			CheckLicense();
			AddPin("Path", PinType.Object, PinGroup.None);
			AddPin("Filter", PinType.Object, PinGroup.None);
			AddPin("Break", PinType.Boolean, PinGroup.None);	
			AddPin("FileName", PinType.Output, PinGroup.Output);
			AddPin("OldFileName", PinType.Output, PinGroup.Output);
			AddPin("ChangeType", PinType.Output, PinGroup.Output);
			
            m_strHelpUrl = @"Controls\System\File_System_Watcher_component.htm";			
			
			InitializeComponent();

			// Initialize Timer
			timer1.Stop();

			m_bIgnoreMultipleEvents = true;
			MinimumInterval = 500;

			m_bShowFullPath = true;
			// Holds the error from a failed Path assignment until RunBlock reports it.
			m_pathExceptionNotification = new ExceptionNotification();
		}

		/// <summary>
		/// Events stay off here; RunBlock turns them on, so nothing is reported before the block
		/// runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
			this.timer1 = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			// fileSystemWatcher1
			this.fileSystemWatcher1.EnableRaisingEvents = false;
			this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.OnFileChanged);
			this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.OnFileChanged);
			this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.OnFileChanged);
			this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.OnFileRenamed);
			// timer1
			this.timer1.Enabled = false;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Tick);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();

		}

		/// <summary>
		/// Gets or sets the path of the directory to watch.
		/// </summary>
        [Editor(typeof(FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Gets or sets the path of the directory to watch.")]
		public string Path
		{
			get
			{
				return fileSystemWatcher1.Path;
			}
			set
			{
				// Clears any earlier error first, so a valid path removes the block on RunBlock.
				m_pathExceptionNotification.Clear();
				try
				{
					// An invalid path is caught and stored instead of thrown, so setting the
					// property never fails. The error appears when the block runs.
					fileSystemWatcher1.Path = value;
				}
				catch (Exception e)
				{
                    m_pathExceptionNotification.Exception = new TalroRixException(e.Message);
				}
				
				PropertySet("Path");
			}
		}

		/// <summary>
		/// Gets or sets the filter string that determines which files are monitored.
		/// </summary>
		[Description("Gets or sets the filter string, used to determine what files are monitored in the directory.")]
		public string Filter
		{
			get
			{
				return fileSystemWatcher1.Filter;
			}
			set
			{
				fileSystemWatcher1.Filter = value;
				PropertySet("Filter");
			}
		}

		/// <summary>
		/// Gets or sets type of changes to watch for.
		/// </summary>
		[Description("Gets or sets the type of changes to watch for.")]
		public NotifyFilters NotifyFilter
		{
			get
			{
				return fileSystemWatcher1.NotifyFilter;
            }
			set
			{
				fileSystemWatcher1.NotifyFilter = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether subdirectories within the specified
		/// path should be monitored.
		/// </summary>
		[Description("Gets or sets a value indicating whether subdirectories within the specified path should be monitored.")]
		public bool IncludeSubdirectories
		{
			get
			{
				return fileSystemWatcher1.IncludeSubdirectories;
			}
			set
			{
				fileSystemWatcher1.IncludeSubdirectories = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the internal buffer.
		/// </summary>
		[Description("Gets or sets the size of the internal buffer.")]
		public int InternalBufferSize
		{
			get
			{
				return fileSystemWatcher1.InternalBufferSize;
			}
			set
			{
				fileSystemWatcher1.InternalBufferSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the file that changed.
		/// </summary>
		[Description("Gets or sets the name of the file that changed.")]
		[Browsable(false)]
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
			}
		}

		/// <summary>
		/// Gets or sets the original name of the file
		/// if a file name change occurred.
		/// </summary>
		[Description("Gets or sets the original name of the file if a file name change occurred.")]
		[Browsable(false)]
		public string OldFileName
		{
			get
			{
				return m_oldFileName;
			}
			set
			{
				m_oldFileName = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of change that occurred on the file.
		/// </summary>
		[Description("Gets or sets the type of change that occurred on the file.")]
		[Browsable(false)]
		public string ChangeType
		{
			get
			{
				return m_changeType;
			}
			set
			{
				m_changeType = value;
			}
		}

		/// <summary>
		/// Gets or sets value that indicates if multiple events for a single file
		/// operation should be ignored.
		/// </summary>
		[Description("Gets or sets value that indicates if multiple events for a single file operation should be ignored.")]
		public bool IgnoreMultipleEvents
		{
			get
			{
				return m_bIgnoreMultipleEvents;
			}
			set
			{
				m_bIgnoreMultipleEvents = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum number of milliseconds that should occur
		/// between events that are processed.
		/// </summary>
		[Description("Gets or sets the minimum number of milliseconds that should occur between events that are processed.")]
		public int MinimumInterval
		{
			get
			{
				return m_minInterval;
			}
			set
			{
				m_minInterval = value;

				// Negative values are clamped to 0; the timer, which refuses 0, then gets 1 ms.
				if (m_minInterval < 0)
					m_minInterval = 0;

				timer1.Interval = Math.Max(m_minInterval, 1);
			}
		}

		/// <summary>
		/// Stops watching for changes in the specified files(s).
		/// </summary>
		[Description("Causes the component to stop watching for changes in the specified files(s).")]
		public object Break
		{
			set
			{
				// Any value written stops watching. Stopping the timer also drops a change that
				// was waiting to be reported.
				timer1.Stop();
				fileSystemWatcher1.EnableRaisingEvents = false;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether or not to include the full
		/// path of the file that changed.
		/// </summary>
		[Description("Gets or sets a value that indicates if the full path will be included in the file name.")]
		public bool ShowFullPath
		{
			get
			{
				return m_bShowFullPath;
			}
			set
			{
				m_bShowFullPath = value;
			}
		}

        [Obfuscation(Exclude = false)]
        protected override void RunBlock()
        {
            // Watching starts only when the last Path assignment succeeded; otherwise the stored
            // error is reported and events stay off.
            if (!m_pathExceptionNotification.Flag)
            {
                fileSystemWatcher1.EnableRaisingEvents = true;
                return;
            }

            ReportError(m_pathExceptionNotification.Exception);
        }

        /// <summary>
        /// Left empty because DataReady is raised from the watcher and timer callbacks instead of
        /// after RunBlock.
        /// </summary>
        protected override void GenerateDataEvents()
        {
        }

		[Obfuscation(Exclude = false)]
		public event System.EventHandler DataReady;

        [Obfuscation(Exclude=false)]
        public void RaiseDataReady()
		{
			RaiseEvent(DataReady, EventPriority.Normal);
		}

		private void OnFileChanged(object sender, FileSystemEventArgs e)
		{
			if (m_bShowFullPath)
				m_fileName = e.FullPath;
			else
				m_fileName = e.Name;
			// Cleared so a rename reported earlier does not leave a stale old name.
			m_oldFileName = String.Empty;
			m_changeType = e.ChangeType.ToString();

			// Stop then Start restarts the countdown. E.g. with a 500 ms interval, three Changed
			// events 100 ms apart give one DataReady 500 ms after the last, carrying that last
			// event's data.
			if (m_bIgnoreMultipleEvents)
			{
				timer1.Stop();
				timer1.Enabled = true;
				timer1.Start();
			}
			else
			{
				RaiseDataReady();
			}
		}

		private void OnFileRenamed(object sender, RenamedEventArgs e)
		{
			if (m_bShowFullPath)
			{
				m_fileName = e.FullPath;
				m_oldFileName = e.OldFullPath;
			}
			else
			{
				m_fileName = e.Name;
				m_oldFileName = e.OldName;

			}
			// The change type is always Renamed here; the old name follows the same full-path
			// setting as the new one.
			m_changeType = e.ChangeType.ToString();

			if (m_bIgnoreMultipleEvents)
			{
				timer1.Stop();
				timer1.Enabled = true;
				timer1.Start();
			}
			else
			{
				RaiseDataReady();
			}
		}

		private void timer1_Tick(object sender, ElapsedEventArgs e)
		{
			// Stopped first so each burst produces a single DataReady even though the timer would
			// otherwise repeat.
			timer1.Stop();
			RaiseDataReady();
		}

		private System.IO.FileSystemWatcher fileSystemWatcher1;
		private System.Timers.Timer timer1;
		private string m_fileName;
		private string m_oldFileName;
		private string m_changeType;
		private bool m_bIgnoreMultipleEvents;
		private int m_minInterval;
		private bool m_bShowFullPath;
		private ExceptionNotification m_pathExceptionNotification;
	}
}
