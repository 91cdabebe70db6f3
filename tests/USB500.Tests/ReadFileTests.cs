/*
 * Tests how ReadFile shapes its Value. Read writes the text to a temporary file, sets the line
 * options, runs Operate and returns Value, so each case below depends only on the text and those
 * options.
 */
using System.IO;
using Xunit;
using TalroRix.Sys;

namespace USB500.Tests
{
	/// <summary>
	/// The shapes ReadFile's Value takes, which DisplayForm tells its file layouts apart by.
	/// </summary>
	[Collection("TalroRix")]
	public class ReadFileTests
	{
		static object Read(string text, int lineCount, int linesToRead, bool transpose)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			ReadFile read = new ReadFile();
			read.FileName = file;
			read.LineCount = lineCount;
			read.LinesToRead = linesToRead;
			read.Transpose = transpose;
			read.Operate();
			return read.Value;
		}

		[Fact]
		public void ValueFollowsTheShapeOfWhatWasRead()
		{
			Assert.Equal("USB-500 Log File", Read("USB-500 Log File\n1,2\n", 0, 1, false));
			// A LineCount of 1 starts at the second line, and numeric cells come back as doubles;
			// with 0 the header's cells come back as text.
			Assert.Equal(new double[] {1, 2.5}, Read("Time,Temp\n1,2.5\n", 1, 1, false));
			Assert.Equal(new string[] {"Time", "Temp"}, Read("Time,Temp\n1,2.5\n", 0, 1, false));
			Assert.IsType<string[]>(Read("Time,Temp\n1,2.5\n", 0, 1, false));
			// LinesToRead 0 reads to the end, giving a two-dimensional array of text; Transpose
			// swaps its indexes, and skipping past the last line gives an empty string.
			Assert.Equal(new string[,] {{"a", "1"}, {"b", "2"}}, Read("x\na,1\nb,2\n", 1, 0, false));
			Assert.Equal(new string[,] {{"a", "b"}, {"1", "2"}}, Read("x\na,1\nb,2\n", 1, 0, true));
			Assert.Equal("", Read("x\n", 5, 0, false));
		}
	}
}
