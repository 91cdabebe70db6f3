/*
 * Line style of one StripChart series: pen width, dash style and colour, and whether the series
 * is drawn at all. Series k of the chart's Value is drawn with Plots[k].
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TalroRix.VI
{
    public class Plot
    {
        private int m_width;
        private DashStyle m_style;
        private Color m_color;
        private bool m_visible;

        public Plot(int width, DashStyle style, Color color, bool visible)
        {
            m_width = width;
            m_style = style;
            m_color = color;
            m_visible = visible;
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public DashStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        internal bool Visible { get { return m_visible; } }

        /// <summary>A pen for the series and its legend entry; the caller disposes it.</summary>
        internal Pen CreatePen()
        {
            Pen pen = new Pen(m_color, m_width);
            pen.DashStyle = m_style;
            return pen;
        }
    }
}
