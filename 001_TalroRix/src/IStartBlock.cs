/*
 * A block that starts a diagram: Wire.TriggerStartBlocks invalidates every start block registered
 * since the last Initialize, then starts each one.
 */
namespace TalroRix
{
	public interface IStartBlock
	{
		void Invalidate();
		void Start();
	}
}
