/*
 * Group numbers that blocks pass to RaiseEvent by priority; a normal event reports the outputs.
 */
namespace TalroRix
{
	public class EventPriority
	{
		static public int Normal
		{
			get { return PinGroup.Output; }
		}

		public EventPriority()
		{
		}
	}
}
