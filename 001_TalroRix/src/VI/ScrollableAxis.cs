/*
 * The X axis of a StripChart. It has no range of its own: it spans the points the chart's scroll
 * bar shows, and its labels are the times of the rows under its major divisions.
 */
using System.Drawing;

namespace TalroRix.VI
{
    public class ScrollableAxis : Axis
    {
        public ScrollableAxis(int majorDivisions, int minorDivisions, Color tickColor,
            Color lineColor, Color labelColor, bool visible, Font font, int lineWidth,
            string title, AxisPlacement placement)
            : base(0, 0, majorDivisions, minorDivisions, tickColor, lineColor, labelColor,
                visible, font, lineWidth, title, false, placement)
        {
        }
    }
}
