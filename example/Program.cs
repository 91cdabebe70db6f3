/*
 * Example of the libraries as a caller uses them: three TalroRix.Sys blocks joined by wires.
 * WhoAmI's UserName is written by WriteFile to a file, whose name a second wire hands to ReadFile;
 * ReadFile's Value, the line read back, is printed. Run: mono example/bin/Debug/Example.exe
 */
using System;
using System.IO;
using TalroRix;
using TalroRix.Sys;

namespace Example
{
	class Program
	{
		static void Main(string[] args)
		{
			WhoAmI whoAmI = new WhoAmI();
			whoAmI.ControlName = "whoAmI";
			WriteFile writeFile = new WriteFile();
			writeFile.ControlName = "writeFile";
			writeFile.FileName = Path.Combine(Path.GetTempPath(), "example.csv");
			writeFile.ReplaceExisting = REPLACE_OPTIONS.ReplaceEveryWrite;
			ReadFile readFile = new ReadFile();
			readFile.ControlName = "readFile";
			readFile.DataReady += new EventHandler(readFile_DataReady);

			Wire userName = new Wire();
			userName.Source = "whoAmI";
			userName.TriggerEvent = "DataReady";
			userName.SourceProperty = "UserName";
			userName.Sink = "writeFile";
			userName.SinkProperty = "Value";

			Wire fileName = new Wire();
			fileName.Source = "writeFile";
			fileName.TriggerEvent = "DataReady";
			fileName.SourceProperty = "FileName";
			fileName.Sink = "readFile";
			fileName.SinkProperty = "FileName";

			Diagram.Initialize(null);
			whoAmI.Operate();
		}

		static void readFile_DataReady(object sender, EventArgs e)
		{
			ReadFile readFile = (ReadFile)sender;
			Console.WriteLine("{0} holds: {1}", readFile.FileName, readFile.Value);
		}
	}
}
