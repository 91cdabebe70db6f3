/*
 * Exposes the two control pin names as read-only static strings, so every user shares one
 * spelling.
 */
namespace TalroRix
{
	public class PinNames
	{
		private const string m_controlIn = "ControlIn";
		private const string m_controlOut = "ControlOut";

		static public string ControlIn
		{
			get { return m_controlIn; }
		}
		static public string ControlOut
		{
			get { return m_controlOut; }
		}

		public PinNames()
		{
		}
	}
}
