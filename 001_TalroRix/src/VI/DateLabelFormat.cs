/*
 * How a StripChart writes the times on its X axis.
 */
namespace TalroRix.VI
{
    public enum DateLabelFormat
    {
        /// <summary>The short date above the long time, in the current culture.</summary>
        DateTime1
    }
}
