/*
 * Group numbers that blocks pass to RaiseEvent by the name of the pin they report.
 */
namespace TalroRix
{
	public class PINID
	{
		static public int Value
		{
			get { return PinGroup.Output; }
		}

		public PINID()
		{
		}
	}
}
