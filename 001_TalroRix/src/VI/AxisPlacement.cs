/*
 * The side of the plot area an axis is drawn on: the X axis at the bottom, the Y axis on the left.
 */
namespace TalroRix.VI
{
    public enum AxisPlacement
    {
        Bottom,
        Left
    }
}
