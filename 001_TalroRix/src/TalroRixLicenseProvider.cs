/*
 * Supplies a license provider whose GetLicense hands back a TalroRixLicense unconditionally, plus
 * a protected check that decides licensed status. Check_DisplayLicense finds the install folder in
 * the local-machine registry, runs the SWCLPH.exe helper there and maps its exit code onto two
 * static flags shared by every instance in the process. A per-user registry Status value then
 * decides whether an unlicensed state produces a message box instead of a false result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

namespace TalroRix
{
	[Obfuscation(Exclude=true,ApplyToMembers=true )]
	public class TalroRixLicenseProvider : LicenseProvider
	{
		protected static bool m_HasNagged = false;

		/// <summary>
		/// Static, so once either flag is true the helper is not run again in this process; while
		/// both are false, every call runs it again.
		/// </summary>
		private static bool TalroRixIsLicensed = false;
		private static bool SWComp1IsLicensed = false;

        public TalroRixLicenseProvider()
		{
        }

		// return a TalroRixLicense object, whether unlicensed or licensed
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{ 
			// Ignores every argument and performs no check; the status decision is made in
			// Check_DisplayLicense.
			return new TalroRixLicense();
		}

		[Obfuscation(Exclude=false)]
		private string GetPathFromRegistry()
		{
			string path = "";
			Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
			Microsoft.Win32.RegistryKey rk;

			try
			{
				// A missing key makes OpenSubKey return null and the GetValue call throw, which
				// moves on to the suite key; if both fail, the result stays the empty string.
				rk = localMachine.OpenSubKey(@"SoftWARE\TalroRix Technology\TalroRix for Visual Studio.Net");
				path = rk.GetValue("Path").ToString();
			}
			catch (Exception )
			{
				try
				{
					rk = localMachine.OpenSubKey(@"SoftWARE\TalroRix Technology\TalroRix Component Suite");
					path = rk.GetValue("Path").ToString();
				}
				catch (Exception)
				{
				}
			}
			return (path);
		}

		[Obfuscation(Exclude=false)]
		private bool IsTalroRixRunning()
		{
			try
			{
				Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
				// Any Status value other than "0" counts as running; a missing key, a missing
				// value or a read error counts as not running.
				Microsoft.Win32.RegistryKey rk = currentUser.OpenSubKey(@"SoftWARE\TalroRix Technology\TalroRix for Visual Studio.Net");

				if (rk == null)
					return false;

				object o = rk.GetValue("Status");
				if (o == null)
					return false;

				if (o.ToString() == "0")
					return false;

				return true;
			}
			catch
			{
				return false;
			}
		}

		[Obfuscation(Exclude=false)]
		private void nag()
		{
			MessageBox.Show("The licensing for this TalroRix control has expired.\n\nTo purchase and register TalroRix for this machine,\nselect the 'How To Register' button on the TalroRix\nFunction tab and follow the instructions provided.\n\nNote: This warning will appear once for each\nTalroRix control in this application.","TalroRix License Information");		
		}

		//
		//	Check_DisplayLicense()
		//		
		[Obfuscation(Exclude=false)]
		protected bool Check_DisplayLicense()
		{
			try
			{
				//
				//	Check to see if anything has determined the licensed status in this instance of this application
				//
				if (false == TalroRixIsLicensed && false == SWComp1IsLicensed)
				{
					Process p=new Process();
					// The registry path is joined directly to the file name with no separator
					// added, and an empty path leaves only the bare file name; a failed start
					// lands in the outer catch.
					p.StartInfo.FileName=GetPathFromRegistry() + "SWCLPH.exe";
					p.StartInfo.UseShellExecute=false;
					p.Start();
					// Blocks until the helper ends, because ExitCode can only be read after it has
					// exited.
					p.WaitForExit();	
				
					//	33 indicates that TalroRix is licensed properly
					//	66 indicates that the TalroRix Component Suite is licensed, but TalroRix isn't
					//	99 sets both as licensed

					switch (p.ExitCode)
					{
						// Exit code 66 sets only the suite flag; any unlisted code resets both
						// flags to false.
						case 33:
							TalroRixIsLicensed = true;
							break;
						case 66:
							SWComp1IsLicensed = true;
							break;
						case 99:
							TalroRixIsLicensed = true;
							SWComp1IsLicensed = true;
							break;
						default:
							TalroRixIsLicensed = false;
							SWComp1IsLicensed = false;
							break;
					}
				}

				// When Status reports running, the result is true even if unlicensed; the message
				// box is the only effect.
				if (IsTalroRixRunning())
				{
					if (!TalroRixIsLicensed) nag();
					return true;
				}

				if (TalroRixIsLicensed == true)
				{
					return true;
				}

				//	if the component suite is licensed then good enough, all components entitled for are licensed
				if (SWComp1IsLicensed == true)
				{
					return true;
				}

			}

			catch (Exception ex)
			{
				// Any failure, including the helper not starting, is shown in a message box and
				// then falls through to return false.
				MessageBox.Show("Outer Catch LicProivider , " + ex.Message + ", " + (ex.InnerException != null ? ex.InnerException.Message : String.Empty));
			}
			return false;
		}
	}
}
