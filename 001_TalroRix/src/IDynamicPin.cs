/*
 * A block whose pins change with its properties; the designer asks it to show its page and to
 * tell listeners that its pins changed.
 */
namespace TalroRix
{
	public interface IDynamicPin
	{
		bool ShowDynamicPropertyPage();
		void RaiseChangedEvent();
	}
}
