/*
 * Legend of a StripChart: a box beside the plot area listing each non-empty series label with a
 * sample of its line. An empty back colour leaves the box unfilled.
 */
using System.Drawing;

namespace TalroRix.VI
{
    public class Legend
    {
        private bool m_visible;
        private Font m_font;
        private Color m_foreColor;
        private Color m_backColor;

        /// <remarks>Right is the only placement there is, so placement is not kept.</remarks>
        public Legend(bool visible, Font font, Color foreColor, Color backColor, LegendPlacement placement)
        {
            m_visible = visible;
            m_font = font;
            m_foreColor = foreColor;
            m_backColor = backColor;
        }

        internal bool Visible { get { return m_visible; } }
        internal Font Font { get { return m_font; } }
        internal Color ForeColor { get { return m_foreColor; } }
        internal Color BackColor { get { return m_backColor; } }
    }
}
