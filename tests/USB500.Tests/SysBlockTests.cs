/*
 * Checks each TalroRix.Sys block by setting its properties, running Operate and then reading its
 * outputs or the events it raised. Most tests need only the block itself, but the
 * FileSystemWatcher and MessageBox tests wait on a timer or a wait handle. Being in the same xUnit
 * collection as ReadFileTests keeps these tests from running at the same time as those.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TalroRix;
using TalroRix.Sys;

namespace USB500.Tests
{
	/// <summary>
	/// One test for each TalroRix.Sys block's job (ReadFile's is in ReadFileTests), run through
	/// Operate as a caller runs a block.
	/// </summary>
	[Collection("TalroRix")]
	public class SysBlockTests
	{
		[Fact]
		public void BeeperSoundsForItsDuration()
		{
			Beeper beeper = new Beeper();
			beeper.Duration = 300;
			Exception error = null;
			// A failure raised through ErrorOccurred would not stop the test, so the handler
			// captures it and the test checks it afterwards.
			beeper.ErrorOccurred += delegate(object s, ErrorOccurredEventArgs e) { error = e.Exception; };
			Stopwatch watch = Stopwatch.StartNew();
			beeper.Operate();
			Assert.Null(error);
			// The bound is 290 rather than 300 to leave about 10 ms for timer resolution.
			Assert.True(watch.ElapsedMilliseconds >= 290, "beeped for " + watch.ElapsedMilliseconds + " ms");
		}

		[Fact]
		public void CurrentPathGivesTheWorkingFolder()
		{
			CurrentPath path = new CurrentPath();
			bool ready = false;
			path.DataReady += delegate { ready = true; };
			path.Operate();
			Assert.True(ready);
			// Currentpath is the working folder with a backslash added to the end.
			Assert.Equal(Directory.GetCurrentDirectory() + @"\", path.Currentpath);
		}

		[Fact]
		public void DateTimeGivesNumericAndTextOutputs()
		{
			TalroRix.Sys.DateTime clock = new TalroRix.Sys.DateTime();
			clock.Format1 = FORMAT_TYPE.Numeric;
			clock.Format2 = FORMAT_TYPE.CustomFormat;
			clock.CustomFormat2 = "yyyy";
			clock.Operate();
			Assert.IsType<System.DateTime>(clock.Value1);
			// Numeric gives a System.DateTime value, and a custom format gives text; "yyyy" gives
			// just the year.
			Assert.Equal(System.DateTime.Now.Year.ToString(), clock.Value2);
		}

		[Fact]
		public void ExecuteGivesTheExitCode()
		{
			Execute execute = new Execute();
			// The shell exits with code 3, which comes back as Value while Status still reads "No
			// Errors", so a nonzero exit code is not reported as a block error.
			execute.CommandLine = "/bin/sh";
			execute.Parameters = "-c \"exit 3\"";
			execute.Operate();
			Assert.Equal("No Errors", execute.Status);
			Assert.Equal(3, execute.Value);
		}

		[Fact]
		public void FileSystemWatcherReportsAChangeAfterItsQuietPeriod()
		{
			// A fresh random folder means no other file activity can raise the event first.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			TalroRix.Sys.FileSystemWatcher watcher = new TalroRix.Sys.FileSystemWatcher();
			ManualResetEvent ready = new ManualResetEvent(false);
			watcher.DataReady += delegate { ready.Set(); };
			watcher.Path = folder;
			watcher.Operate();
			Stopwatch watch = Stopwatch.StartNew();
			File.WriteAllText(Path.Combine(folder, "new.txt"), "x");
			Assert.True(ready.WaitOne(10000));
			// The report comes at least 450 ms after the write, so the block waits for the folder
			// to go quiet before it reports a change.
			Assert.True(watch.ElapsedMilliseconds >= 450, "reported after " + watch.ElapsedMilliseconds + " ms");
			watcher.Break = true;
			// FileName holds the full path of the file that changed, not only its name.
			Assert.Equal(Path.Combine(folder, "new.txt"), watcher.FileName);
		}

		[Fact]
		public void MessageBoxTurnsThePressedButtonIntoItsEvent()
		{
			TalroRix.Sys.MessageBox box = new TalroRix.Sys.MessageBox();
			box.Caption = "SysBlockTests";
			box.Buttons = MessageBoxButtons.YesNo;
			bool no = false;
			box.NoClicked += delegate { no = true; };
			// The box is modal: a timer on this thread, ticking in its message loop, presses No.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// The box is found by its caption among the open forms; the "&" is removed because
				// it marks a button's access key in its text.
				foreach (Form form in Application.OpenForms)
					if (form.Text == "SysBlockTests")
						foreach (Control control in form.Controls)
							if (control is Button && control.Text.Replace("&", "") == "No")
							{
								// The timer stops before the click so a later tick cannot press a
								// button on a box that is closing.
								timer.Stop();
								((Button)control).PerformClick();
								return;
							}
			};
			timer.Start();
			box.Operate();
			// Value holds the DialogResult of the pressed button, and the matching NoClicked event
			// has fired.
			Assert.Equal(DialogResult.No, box.Value);
			Assert.True(no);
		}

		[Fact]
		public void WriteFileWritesHeaderAndValues()
		{
			string file = Path.GetTempFileName();
			WriteFile write = new WriteFile();
			write.FileName = file;
			write.ReplaceExisting = REPLACE_OPTIONS.ReplaceEveryWrite;
			write.Header = "a,b";
			write.Precision = 2;
			write.Value = new double[] {1.5, 2};
			write.Operate();
			// The header line goes first, then the values on one line, each formatted to Precision
			// decimals and followed by a comma.
			Assert.Equal(new string[] {"a,b", "1.50,2.00,"}, File.ReadAllLines(file));
		}

		[Fact]
		public void WriteFileWritesTextArraysRowMajorOnEveryRun()
		{
			string file = Path.GetTempFileName();
			WriteFile write = new WriteFile();
			write.FileName = file;
			write.FileIndexing = 1;
			// Element [i,k] goes to line k, so the first index runs across a line: {{a,b},{c,d}}
			// is written as "a,c," and "b,d,".
			write.Value = new string[,] {{"a", "b"}, {"c", "d"}};
			write.Operate();
			// With ReplaceExisting left at its default, the second run appends, so the array's two
			// lines appear twice.
			write.Operate();
			write.Value = new string[] {"x", "y"};
			// A one-dimensional array is written as a single line.
			write.Operate();
			Assert.Equal(new string[] {"a,c,", "b,d,", "a,c,", "b,d,", "x,y,"}, File.ReadAllLines(file));
		}

		[Fact]
		public void WhoAmIGivesUserAndComputer()
		{
			WhoAmI who = new WhoAmI();
			bool ready = false;
			who.DataReady += delegate { ready = true; };
			who.Operate();
			Assert.True(ready);
			Assert.Equal(Environment.UserName, who.UserName);
			Assert.Equal(Environment.MachineName, who.ComputerName);
		}
	}
}
