/*
 * Supplies fixed group numbers as read-only static properties, so pins and their users can compare
 * groups by name instead of literals.
 */
namespace TalroRix
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]	
	public class PinGroup
	{
		private const int m_none = -1;
		/// <summary>
		/// Zero is also the group that a default-constructed TalroRixPin gets.
		/// </summary>
		private const int m_all  = 0;
		/// <summary>
		/// The group the blocks put their output pins in; PINID.Value and EventPriority.Normal
		/// raise it.
		/// </summary>
		private const int m_output = 1;
		private const int m_status = 998;
		private const int m_ctrlOut = 999;

		static public int None
		{
			get { return m_none; }
		}
		static public int All
		{
			get { return m_all; }
		}
		static public int Output
		{
			get { return m_output; }
		}
		static public int Outputs
		{
			get { return m_output; }
		}
		static public int Status
		{
			get { return m_status; }
		}
		static public int ControlOut
		{
			get { return m_ctrlOut; }
		}

		public PinGroup()
		{
		}
	}
}
