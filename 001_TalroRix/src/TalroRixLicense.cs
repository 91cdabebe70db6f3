/*
 * License object whose key is a fixed notice string and whose Dispose has nothing to release.
 */
using System.ComponentModel;


namespace TalroRix
{
	/// <summary>
	/// Summary description for TalroRixLicense.
	/// </summary>
	public class TalroRixLicense: License
	{
		public TalroRixLicense()
		{
		}

		public override string LicenseKey
		{
			get {return "Copyright (c) 1999-2002 TalroRix Technology, Inc.";}
		}
		
		public override  void Dispose()
		{
		}
	}
}
