/*
 * Grid lines of a StripChart: the major grid is drawn at the axes' labelled divisions, the minor
 * grid at their minor divisions, and either only when Visible.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TalroRix.VI
{
    public class Grid
    {
        private bool m_visible;
        private Color m_color;
        private DashStyle m_style;

        public Grid(bool visible, Color color, DashStyle style)
        {
            m_visible = visible;
            m_color = color;
            m_style = style;
        }

        internal bool Visible { get { return m_visible; } }

        /// <summary>A pen for the grid lines; the caller disposes it.</summary>
        internal Pen CreatePen()
        {
            Pen pen = new Pen(m_color);
            pen.DashStyle = m_style;
            return pen;
        }
    }
}
