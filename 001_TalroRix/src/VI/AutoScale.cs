/*
 * Which axis a StripChart scales to its data on each run.
 */
namespace TalroRix.VI
{
    public enum AutoScale
    {
        /// <summary>The Y axis keeps the Minimum and Maximum of YAxis.</summary>
        None,
        /// <summary>The Y axis is fitted to the buffered data on each run.</summary>
        Y
    }
}
