/*
 * Edits the properties of the ReadFile, WriteFile, Execute and DateTime blocks through modal
 * property dialogs. EditComponent picks a branch by the component's runtime type, copies the
 * block's settings into the matching dialog, and shows it. It copies the edited values back only
 * when the dialog closes with OK, so Cancel leaves the block untouched, then disposes the dialog.
 * It returns false only for components it does not handle.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using TalroRix;
using TalroRix.Sys;

namespace TalroRix.Sys
{
	/// <summary>
	/// Component editor for the System blocks
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class SystemEditor : ComponentEditor
	{
		public SystemEditor()
		{

		}

		/// <summary>
		/// The context argument is never read, so callers such as DateTime.ShowPropertyPages may
		/// pass null.
		/// </summary>
		public override bool EditComponent(ITypeDescriptorContext context, object comp)
		{
			if (comp is ReadFile)
			{
				ReadFilePpg ppg = new ReadFilePpg();
				ReadFile comprf = comp as ReadFile;
				ppg.FileName = comprf.FileName;
				ppg.Delimiter = comprf.Delimiter;
				ppg.LineCount = comprf.LineCount;
				ppg.LinesToRead = comprf.LinesToRead;
				ppg.Transpose = comprf.Transpose;
				
                // ShowDialog blocks until the user closes the form; the dialog's OK and Cancel
                // buttons set DialogResult, which is tested next.
                ppg.ShowDialog();
                
                if ( ppg.DialogResult == DialogResult.OK )
				{
					comprf.FileName = ppg.FileName;
					comprf.Delimiter = ppg.Delimiter;
					comprf.LineCount = ppg.LineCount;
					comprf.LinesToRead = ppg.LinesToRead;
					comprf.Transpose = ppg.Transpose;
				}
				ppg.Dispose();
			}
			else if (comp is WriteFile)
			{
				WriteFilePpg ppg = new WriteFilePpg();
				WriteFile compwf = comp as WriteFile;
				ppg.FileName = compwf.FileName;
				ppg.Delimiter = compwf.Delimiter;
				// If Header is null, ToString throws; the exception is swallowed so the dialog
				// opens with its own default header text.
				try
				{
					ppg.Header = compwf.Header.ToString();
				}
				catch (Exception)
				{
					
				}

				ppg.MaxLinesPerFile = compwf.MaxLinesPerFile;
				ppg.Precision = compwf.Precision;
				ppg.ReplaceExisting = compwf.ReplaceExisting;
				ppg.WarnOnOverwrite = compwf.WarnOnOverwrite;
				ppg.FileIndexing = compwf.FileIndexing;
				
                ppg.ShowDialog();
                
                if ( ppg.DialogResult == DialogResult.OK )
				{
					compwf.FileName = ppg.FileName;
					compwf.Delimiter = ppg.Delimiter;
					compwf.Header = ppg.Header;
					compwf.MaxLinesPerFile = ppg.MaxLinesPerFile;
					compwf.Precision = ppg.Precision;
					compwf.ReplaceExisting = ppg.ReplaceExisting;
					compwf.WarnOnOverwrite = ppg.WarnOnOverwrite;
					compwf.FileIndexing = ppg.FileIndexing;
				}
				ppg.Dispose();
			}
			else if (comp is Execute)
			{
				ExecutePpg ppg = new ExecutePpg();
				Execute compexe = comp as Execute;
				ppg.Asynchronous = compexe.Asynchronous;
				ppg.CommandLine = compexe.CommandLine;
				ppg.Parameters = compexe.Parameters;
				ppg.WaitTime = compexe.WaitTime;
			
				ppg.ShowDialog();
            
				if ( ppg.DialogResult == DialogResult.OK )
				{
					compexe.Asynchronous = ppg.Asynchronous;
					compexe.CommandLine = ppg.CommandLine;
					compexe.Parameters = ppg.Parameters;
					compexe.WaitTime = ppg.WaitTime;
				}
				ppg.Dispose();
			}
			else if (comp is DateTime)
			{
				// DateTime here resolves to TalroRix.Sys.DateTime, because types in the enclosing
				// namespace take precedence over the using System directive.
				DateTimePpg ppg = new DateTimePpg();
				DateTime dtcmp = comp as DateTime;
				ppg.CustomFormat1 = dtcmp.CustomFormat1;
				ppg.CustomFormat2 = dtcmp.CustomFormat2;
				ppg.Format1 = dtcmp.Format1;
				ppg.Format2 = dtcmp.Format2;
			
				ppg.ShowDialog();
            
				if ( ppg.DialogResult == DialogResult.OK )
				{
					dtcmp.CustomFormat1 = ppg.CustomFormat1;
					dtcmp.CustomFormat2 = ppg.CustomFormat2;
					dtcmp.Format1 = ppg.Format1;
					dtcmp.Format2 = ppg.Format2;
				}
				ppg.Dispose();
			}
			else
				return false;

			// True means the component type was handled, not that the user accepted any changes.
			return true;
		}
	}
}
