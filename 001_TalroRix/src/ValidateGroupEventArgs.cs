/*
 * Immutable event data for a ValidateGroup notification: a group number and a validity flag.
 * Wire.validateGroup passes both straight to validate, where group 0 applies to every wire.
 */
using System;

namespace TalroRix
{
	/// <summary>
	/// Summary description for ValidateGroupEventArgs.
	/// </summary>
	public class ValidateGroupEventArgs: EventArgs
	{
		private int m_nGroupNumber;
		private bool m_bValid;
		public ValidateGroupEventArgs(int nGroupNumber, bool bValid)
		{
			m_nGroupNumber = nGroupNumber;
			m_bValid = bValid;
		}

		public int GroupNumber	{get{return m_nGroupNumber;}}
		public bool Valid		{get{return m_bValid;}}
	}
}
