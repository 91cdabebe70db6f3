/*
 * An axis of a StripChart: its range (used when the chart does not scale the axis to its data),
 * the number of labelled major divisions and of minor divisions in each, the colours of tick
 * marks, axis line and labels, the label font, the line width and a title drawn when not empty.
 * Scales are linear; the X axis is drawn at the bottom and the Y axis on the left, the sides
 * AxisPlacement names, so neither logarithmic nor placement is kept.
 */
using System.Drawing;

namespace TalroRix.VI
{
    public class Axis
    {
        private double m_minimum;
        private double m_maximum;
        private int m_majorDivisions;
        private int m_minorDivisions;
        private Color m_tickColor;
        private Color m_lineColor;
        private Color m_labelColor;
        private bool m_visible;
        private Font m_font;
        private int m_lineWidth;
        private string m_title;

        public Axis(double minimum, double maximum, int majorDivisions, int minorDivisions,
            Color tickColor, Color lineColor, Color labelColor, bool visible, Font font,
            int lineWidth, string title, bool logarithmic, AxisPlacement placement)
        {
            m_minimum = minimum;
            m_maximum = maximum;
            m_majorDivisions = majorDivisions;
            m_minorDivisions = minorDivisions;
            m_tickColor = tickColor;
            m_lineColor = lineColor;
            m_labelColor = labelColor;
            m_visible = visible;
            m_font = font;
            m_lineWidth = lineWidth;
            m_title = title;
        }

        internal double Minimum { get { return m_minimum; } }
        internal double Maximum { get { return m_maximum; } }
        internal int MajorDivisions { get { return m_majorDivisions; } }
        internal int MinorDivisions { get { return m_minorDivisions; } }
        internal Color TickColor { get { return m_tickColor; } }
        internal Color LineColor { get { return m_lineColor; } }
        internal Color LabelColor { get { return m_labelColor; } }
        internal bool Visible { get { return m_visible; } }
        internal Font Font { get { return m_font; } }
        internal int LineWidth { get { return m_lineWidth; } }
        internal string Title { get { return m_title; } }
    }
}
