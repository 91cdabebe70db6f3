/*
 * Tests TalroRix blocks joined by Wire objects: a wire copies a source property into a sink
 * property when the source raises its trigger event, once Diagram.Initialize has run. Property
 * validity is checked through ITalroRix, and failures are checked through three routes: the
 * block's ErrorOccurred event, registered error catchers, and an exception thrown to the caller.
 * The class registers itself as a catcher to record which block failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using TalroRix;
using TalroRix.Sys;

namespace USB500.Tests
{
	/// <summary>
	/// Blocks joined by wires, and the ways a block reports its errors.
	/// </summary>
	[Collection("TalroRix")]
	public class WiringTests : ITalroRixErrorCatcher
	{
		/// <summary>
		/// Senders passed to ProcessException while this instance is registered with ErrorManager.
		/// </summary>
		List<object> m_caught = new List<object>();

		/// <summary>
		/// Error codes are ignored; only exceptions are checked.
		/// </summary>
		void ITalroRixErrorCatcher.ProcessErrorCode(string strControl, int nStatusCode, string strMessage) {}

		void ITalroRixErrorCatcher.ProcessException(object objSender, Exception exception)
		{
			m_caught.Add(objSender);
		}

		[Fact]
		public void WireCarriesAValueIntoTheNextBlockWhoseOutputsTurnValid()
		{
			WhoAmI who = new WhoAmI();
			who.ControlName = "wiringWho";
			WriteFile write = new WriteFile();
			write.ControlName = "wiringWrite";
			write.FileName = Path.GetTempFileName();
			// ReplaceEveryWrite is set so the file holds only the last value written, which lets
			// the test expect exactly one line.
			write.ReplaceExisting = REPLACE_OPTIONS.ReplaceEveryWrite;
			bool validBeforeRun = true;
			// The handler records validity just before the block runs; the test expects LineCount
			// to be invalid then and valid afterwards.
			write.PreRunBlock += delegate { validBeforeRun = ((ITalroRix)write).GetPropertyValid("LineCount"); };

			Wire wire = new Wire();
			wire.Source = "wiringWho";
			wire.TriggerEvent = "DataReady";
			wire.SourceProperty = "UserName";
			wire.Sink = "wiringWrite";
			wire.SinkProperty = "Value";
			wire.Beep = true;
			// Initialize runs after both blocks and the wire are created, and only then is who
			// operated.
			Diagram.Initialize(null);
			who.Operate();

			Assert.Equal(new string[] {Environment.UserName}, File.ReadAllLines(write.FileName));
			Assert.False(validBeforeRun);
			Assert.True(((ITalroRix)write).GetPropertyValid("LineCount"));
		}

		[Fact]
		public void InitializeTakesInLoneBlocksAndAnIndexPicksAmongNamesakes()
		{
			WhoAmI first = new WhoAmI();
			first.ControlName = "twin";
			first.TalroRix_Tag = "first";
			WhoAmI second = new WhoAmI();
			second.ControlName = "twin";
			second.TalroRix_Tag = "second";
			WriteFile write = new WriteFile();
			write.ControlName = "twinWrite";
			write.FileName = Path.GetTempFileName();
			write.ReplaceExisting = REPLACE_OPTIONS.ReplaceEveryWrite;
			Diagram.Initialize(null);
			// Initialize with no wire yet still leaves Wire reporting itself initialized.
			Assert.True(Wire.IsInitialized());

			Wire wire = new Wire();
			// The index (1) picks between the two blocks named twin; the expected file content is
			// the tag of the one created second.
			wire.Source = "twin(1)";
			wire.TriggerEvent = "DataReady";
			wire.SourceProperty = "TalroRix_Tag";
			wire.Sink = "twinWrite";
			wire.SinkProperty = "Value";
			Diagram.Initialize(null);
			first.Operate();
			second.Operate();

			Assert.Equal(new string[] {"second"}, File.ReadAllLines(write.FileName));
		}

		[Fact]
		public void AThrowingValidateGroupListenerLeavesLaterValidityWorking()
		{
			WriteFile write = new WriteFile();
			bool thrown = false;
			write.ValidateGroup += delegate
			{
				// Only the first call throws, so the second SetPropertyValid shows the listener's
				// failure left nothing stuck.
				if (!thrown)
				{
					thrown = true;
					throw new InvalidOperationException();
				}
			};
			Assert.Throws<InvalidOperationException>(delegate { ((ITalroRix)write).SetPropertyValid("Value", false); });
			// The thrown call left LineCount valid.
			Assert.True(((ITalroRix)write).GetPropertyValid("LineCount"));

			((ITalroRix)write).SetPropertyValid("Value", false);
			Assert.False(((ITalroRix)write).GetPropertyValid("LineCount"));
		}

		[Fact]
		public void ErrorsReachListenersCatchersAndOptionallyTheCaller()
		{
			ReadFile read = new ReadFile();
			read.ControlName = "missing";
			read.FileName = "/nonexistent/file.csv";
			Exception reported = null;
			bool ready = false;
			read.ErrorOccurred += delegate(object s, ErrorOccurredEventArgs e) { reported = e.Exception; };
			read.DataReady += delegate { ready = true; };
			// Registered only for this try; the finally block removes it so failures in other
			// tests are not recorded here.
			ErrorManager.AddErrorCatcher(this);
			try
			{
				read.Operate();
				Assert.IsAssignableFrom<IOException>(reported);
				Assert.False(ready);
				Assert.Contains((object)read, m_caught);

				// With throwing allowed, the caller gets an exception whose message starts with
				// the block's ControlName and whose base exception is the IO error.
				read.AllowThrowExceptions = true;
				Exception thrown = Assert.ThrowsAny<Exception>(delegate { read.Operate(); });
				Assert.StartsWith("missing: ", thrown.Message);
				Assert.IsAssignableFrom<IOException>(thrown.GetBaseException());
			}
			finally
			{
				ErrorManager.RemoveErrorCatcher(this);
			}

			MemoryStream stream = new MemoryStream();
			// Round-trips through BinaryFormatter to check that MinimumLength and PropertyName
			// survive serialization.
			new BinaryFormatter().Serialize(stream, new MinimumArrayLengthException("block", "Value", 1, 3));
			stream.Position = 0;
			MinimumArrayLengthException back = (MinimumArrayLengthException)new BinaryFormatter().Deserialize(stream);
			Assert.Equal(3, back.MinimumLength);
			Assert.Equal("Value", back.PropertyName);
		}
	}
}
