/*
 * Where a StripChart puts its legend.
 */
namespace TalroRix.VI
{
    public enum LegendPlacement
    {
        /// <summary>Beside the plot area, on its right.</summary>
        Right
    }
}
