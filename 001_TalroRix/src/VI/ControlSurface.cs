/*
 * Shading of a StripChart's surface; the chart is drawn flat.
 */
namespace TalroRix.VI
{
    public enum ControlSurface
    {
        None
    }
}
