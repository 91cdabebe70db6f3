/*
 * Visual block that plots a table of timed rows. Value is indexed [column, row]: column 0 is an
 * index and is not plotted, column 1 holds the times as text DateTime parses in the current
 * culture, and every further column is a series of numbers as text, an empty cell being a gap.
 * Series k is drawn with Plots[k] and named in the legend by SeriesLabels[k]. A run (Operate)
 * keeps the last BufferSize rows, scales the Y axis to them when AutoScale is Y and shows the
 * newest DisplaySize + 1 rows; a table it cannot read fails the run, which goes through the
 * block's error path. Painting draws what the last run stored. The horizontal scroll bar moves the
 * shown rows along the time axis, two markers are dragged with the mouse, and the right-click menu
 * shows and hides them; a marker that moves, shows or hides raises its changed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("USB500.Tests")]

namespace TalroRix.VI
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class StripChart : TalroRix.UserControl
    {
        /// <summary>A marker line this many pixels or less from the mouse can be dragged.</summary>
        private const int MarkerGrip = 4;
        /// <summary>Length of major tick marks; minor ones are half as long.</summary>
        private const int TickLength = 6;

        private object m_value;
        private int m_bufferSize;
        private int m_displaySize;
        private int m_stepSize;
        private string m_caption;
        private AutoScale m_autoScale;
        private Border m_border;
        private ControlSurface m_controlSurface;
        private DateLabelFormat m_dateTimeFormat;
        private bool m_dateTimeMode;
        private Color m_plotBackgroundColor;
        private Plot[] m_plots;
        private string[] m_seriesLabels;
        private Legend m_legend;
        private Grid m_majorGrid;
        private Grid m_minorGrid;
        private ScrollableAxis m_xAxis;
        private Axis m_yAxis;
        private bool m_showBackgroundMenu;
        private bool m_showLegendMenu;
        private bool m_showPlotMenu;
        private bool m_showTitleMenu;
        private bool m_showXAxisMenu;
        private bool m_showYAxisMenu;

        /// <summary>Times of the rows kept by the last run, in ticks.</summary>
        internal long[] m_times;
        /// <summary>Values of the rows kept by the last run, [series, row]; NaN is a gap.</summary>
        internal double[,] m_series;
        /// <summary>Range of the Y axis and the step between its labels.</summary>
        internal double m_yMin, m_yMax, m_yStep;
        /// <summary>First kept row shown; the scroll bar's value.</summary>
        private int m_start;
        /// <summary>Where the two markers stand among the shown rows (0 is the first shown row),
        /// and whether each is shown. Scrolling leaves them in place, over other rows.</summary>
        private int[] m_markerOffsets;
        private bool[] m_showMarkers;
        /// <summary>Marker being dragged, or -1.</summary>
        private int m_dragMarker;
        /// <summary>Plot area as last drawn, for the mouse.</summary>
        internal Rectangle m_plotArea;
        private HScrollBar m_scrollBar;
        private ContextMenu m_menu;
        private MenuItem m_marker1MenuItem;
        private MenuItem m_marker2MenuItem;

        public StripChart() : base()
        {
            CheckLicense();
            m_bufferSize = 1000;
            m_displaySize = 100;
            m_stepSize = 1;
            m_caption = "";
            m_autoScale = AutoScale.Y;
            m_plotBackgroundColor = Color.White;
            m_plots = new Plot[0];
            m_seriesLabels = new string[0];
            m_legend = new Legend(true, Font, Color.Black, Color.Empty, LegendPlacement.Right);
            m_majorGrid = new Grid(false, Color.Gray, DashStyle.Solid);
            m_minorGrid = new Grid(false, Color.Gray, DashStyle.Dot);
            m_xAxis = new ScrollableAxis(4, 3, Color.Black, Color.Black, Color.Black, true, Font, 1, "", AxisPlacement.Bottom);
            m_yAxis = new Axis(0, 10, 4, 3, Color.Black, Color.Black, Color.Black, true, Font, 1, "", false, AxisPlacement.Left);
            m_times = new long[0];
            m_series = new double[0, 0];
            m_markerOffsets = new int[2];
            m_showMarkers = new bool[2];
            m_dragMarker = -1;
            ScaleY();

            m_scrollBar = new HScrollBar();
            m_scrollBar.Dock = DockStyle.Bottom;
            m_scrollBar.Enabled = false;
            m_scrollBar.Scroll += new ScrollEventHandler(scrollBar_Scroll);
            Controls.Add(m_scrollBar);

            m_marker1MenuItem = new MenuItem("Marker 1", new EventHandler(markerMenuItem_Click));
            m_marker2MenuItem = new MenuItem("Marker 2", new EventHandler(markerMenuItem_Click));
            m_menu = new ContextMenu(new MenuItem[] { m_marker1MenuItem, m_marker2MenuItem });

            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        #region Properties

        /// <summary>Table to plot, indexed [column, row]; read by the next run.</summary>
        [Browsable(false)]
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>Most rows a run keeps: the last ones of the table.</summary>
        public int BufferSize
        {
            get { return m_bufferSize; }
            set { m_bufferSize = value; }
        }

        /// <summary>One less than the number of rows shown at once.</summary>
        public int DisplaySize
        {
            get { return m_displaySize; }
            set
            {
                m_displaySize = value;
                ShowRows(m_start);
                RaiseShownMarkersChanged();
            }
        }

        /// <summary>Rows the scroll bar's arrows move the shown rows by.</summary>
        public int StepSize
        {
            get { return m_stepSize; }
            set
            {
                m_stepSize = value;
                m_scrollBar.SmallChange = value;
            }
        }

        /// <summary>Title drawn above the plot area.</summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        /// <summary>Read by the next run: Y fits the Y axis to the kept rows.</summary>
        public AutoScale AutoScale
        {
            get { return m_autoScale; }
            set { m_autoScale = value; }
        }

        public Border Border
        {
            get { return m_border; }
            set { m_border = value; }
        }

        public ControlSurface ControlSurface
        {
            get { return m_controlSurface; }
            set { m_controlSurface = value; }
        }

        public DateLabelFormat DateTimeFormat
        {
            get { return m_dateTimeFormat; }
            set { m_dateTimeFormat = value; }
        }

        /// <summary>False: rows are spaced evenly along the X axis, whatever the time between them;
        /// this is the only spacing the chart draws.</summary>
        public bool DateTimeMode
        {
            get { return m_dateTimeMode; }
            set { m_dateTimeMode = value; }
        }

        public Color PlotBackgroundColor
        {
            get { return m_plotBackgroundColor; }
            set { m_plotBackgroundColor = value; }
        }

        /// <summary>Line styles of the series; the array itself is handed out, so its elements can
        /// be changed in place.</summary>
        public Plot[] Plots
        {
            get { return m_plots; }
            set { m_plots = value; }
        }

        /// <summary>Legend names of the series; the array itself is handed out, so its elements can
        /// be changed in place. Empty names are left out of the legend.</summary>
        public string[] SeriesLabels
        {
            get { return m_seriesLabels; }
            set { m_seriesLabels = value; }
        }

        public Legend Legend
        {
            get { return m_legend; }
            set { m_legend = value; }
        }

        public Grid MajorGrid
        {
            get { return m_majorGrid; }
            set { m_majorGrid = value; }
        }

        public Grid MinorGrid
        {
            get { return m_minorGrid; }
            set { m_minorGrid = value; }
        }

        public ScrollableAxis XAxis
        {
            get { return m_xAxis; }
            set { m_xAxis = value; }
        }

        public Axis YAxis
        {
            get { return m_yAxis; }
            set { m_yAxis = value; }
        }

        /// <summary>The right-click menu only has the marker items, which go with the plot area, so
        /// only ShowPlotMenu has an effect.</summary>
        public bool ShowPlotMenu
        {
            get { return m_showPlotMenu; }
            set { m_showPlotMenu = value; }
        }

        public bool ShowBackgroundMenu
        {
            get { return m_showBackgroundMenu; }
            set { m_showBackgroundMenu = value; }
        }

        public bool ShowLegendMenu
        {
            get { return m_showLegendMenu; }
            set { m_showLegendMenu = value; }
        }

        public bool ShowTitleMenu
        {
            get { return m_showTitleMenu; }
            set { m_showTitleMenu = value; }
        }

        public bool ShowXAxisMenu
        {
            get { return m_showXAxisMenu; }
            set { m_showXAxisMenu = value; }
        }

        public bool ShowYAxisMenu
        {
            get { return m_showYAxisMenu; }
            set { m_showYAxisMenu = value; }
        }

        public bool ShowMarker1
        {
            get { return m_showMarkers[0]; }
            set { ShowMarker(0, value); }
        }

        public bool ShowMarker2
        {
            get { return m_showMarkers[1]; }
            set { ShowMarker(1, value); }
        }

        /// <summary>Time in ticks (a long) of the row under marker 1, then the row's series values;
        /// null before a run has kept any rows.</summary>
        [Browsable(false)]
        public object[] Marker1Values
        {
            get { return MarkerValues(0); }
        }

        /// <summary>As Marker1Values, for marker 2.</summary>
        [Browsable(false)]
        public object[] Marker2Values
        {
            get { return MarkerValues(1); }
        }

        /// <summary>A new bitmap of the chart as it is drawn now, without the scroll bar.</summary>
        [Browsable(false)]
        public Image Image
        {
            get
            {
                Bitmap image = new Bitmap(Math.Max(ClientSize.Width, 1), Math.Max(ClientSize.Height - m_scrollBar.Height, 1));
                using (Graphics g = Graphics.FromImage(image))
                    Draw(g);
                return image;
            }
        }

        #endregion

        #region Events

        public event EventHandler Marker1Changed;
        public event EventHandler Marker2Changed;

        private void RaiseMarkerChanged(int marker)
        {
            // Handlers read the marker's values, so nothing is raised before there are rows.
            EventHandler handler = marker == 0 ? Marker1Changed : Marker2Changed;
            if (null != handler && m_times.Length > 0)
                handler(this, new EventArgs());
        }

        /// <summary>For a change of the shown rows, which moves the markers with them.</summary>
        private void RaiseShownMarkersChanged()
        {
            for (int i = 0; i < 2; i++)
                if (m_showMarkers[i])
                    RaiseMarkerChanged(i);
        }

        /// <summary>A run shows new rows under the markers.</summary>
        protected override void GenerateDataEvents()
        {
            RaiseShownMarkersChanged();
        }

        #endregion

        #region RunBlock

        /// <summary>Reads Value into the kept rows. A table that is not an object[,] or has a
        /// cell that does not parse throws here, before anything is stored, so the chart keeps
        /// the last good rows while Trigger reports the error.</summary>
        [Obfuscation(Exclude = false)]
        protected override void RunBlock()
        {
            object[,] table = (object[,])m_value;
            int first = Math.Max(0, table.GetLength(1) - m_bufferSize);
            long[] times = new long[table.GetLength(1) - first];
            double[,] series = new double[table.GetLength(0) - 2, times.Length];
            for (int row = 0; row < times.Length; row++)
            {
                times[row] = Convert.ToDateTime(table[1, first + row]).Ticks;
                for (int k = 0; k < series.GetLength(0); k++)
                {
                    object cell = table[k + 2, first + row];
                    if (null == cell || cell.ToString().Trim().Length == 0)
                        series[k, row] = double.NaN;
                    else
                        series[k, row] = Convert.ToDouble(cell);
                }
            }
            m_times = times;
            m_series = series;
            ScaleY();

            // The newest rows are shown, with the markers a quarter and three quarters along.
            m_markerOffsets[0] = ShownRows / 4;
            m_markerOffsets[1] = ShownRows * 3 / 4;
            ShowRows(times.Length - ShownRows);
        }

        /// <summary>Sets the Y range: with AutoScale.Y and numbers in the kept rows, whole steps of
        /// 1, 2 or 5 times a power of ten around the numbers, about YAxis.MajorDivisions of them;
        /// otherwise the range of YAxis.</summary>
        private void ScaleY()
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            if (m_autoScale == AutoScale.Y)
            {
                foreach (double v in m_series)
                {
                    if (!double.IsNaN(v))
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }
            }
            int divisions = Math.Max(m_yAxis.MajorDivisions, 1);
            if (min > max)
            {
                m_yMin = m_yAxis.Minimum;
                m_yMax = m_yAxis.Maximum;
                m_yStep = (m_yMax - m_yMin) / divisions;
                return;
            }
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            double raw = (max - min) / divisions;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            if (raw <= power)
                m_yStep = power;
            else if (raw <= 2 * power)
                m_yStep = 2 * power;
            else if (raw <= 5 * power)
                m_yStep = 5 * power;
            else
                m_yStep = 10 * power;
            m_yMin = Math.Floor(min / m_yStep) * m_yStep;
            m_yMax = Math.Ceiling(max / m_yStep) * m_yStep;
        }

        #endregion

        #region Shown rows and markers

        /// <summary>Number of rows shown at once.</summary>
        private int ShownRows
        {
            get { return Math.Min(Math.Max(m_displaySize, 1) + 1, m_times.Length); }
        }

        /// <summary>Shows the rows from start on (as far as there are rows to fill the plot area),
        /// sets the scroll bar to match and keeps the markers among the shown rows.</summary>
        private void ShowRows(int start)
        {
            int shown = ShownRows;
            m_start = Math.Max(0, Math.Min(start, m_times.Length - shown));
            m_scrollBar.Maximum = Math.Max(m_times.Length - 1, 0);
            m_scrollBar.LargeChange = Math.Max(shown, 1);
            m_scrollBar.Value = m_start;
            m_scrollBar.Enabled = m_times.Length > shown;
            for (int i = 0; i < 2; i++)
                m_markerOffsets[i] = Math.Max(0, Math.Min(m_markerOffsets[i], shown - 1));
            Invalidate();
        }

        /// <summary>Kept row a marker stands on.</summary>
        private int MarkerRow(int marker)
        {
            return m_start + m_markerOffsets[marker];
        }

        /// <summary>Puts a marker on a row, kept within the shown rows.</summary>
        internal void MoveMarker(int marker, int row)
        {
            int offset = Math.Max(0, Math.Min(row - m_start, ShownRows - 1));
            if (offset != m_markerOffsets[marker])
            {
                m_markerOffsets[marker] = offset;
                Invalidate();
                RaiseMarkerChanged(marker);
            }
        }

        private void ShowMarker(int marker, bool show)
        {
            if (show != m_showMarkers[marker])
            {
                m_showMarkers[marker] = show;
                Invalidate();
                RaiseMarkerChanged(marker);
            }
        }

        private object[] MarkerValues(int marker)
        {
            if (m_times.Length == 0)
                return null;
            int row = MarkerRow(marker);
            object[] values = new object[m_series.GetLength(0) + 1];
            values[0] = m_times[row];
            for (int k = 0; k < m_series.GetLength(0); k++)
                values[k + 1] = m_series[k, row];
            return values;
        }

        /// <summary>Horizontal position of a shown row.</summary>
        private float X(int row)
        {
            int shown = ShownRows;
            if (shown < 2)
                return m_plotArea.Left;
            return m_plotArea.Left + (row - m_start) * m_plotArea.Width / (float)(shown - 1);
        }

        /// <summary>The shown row nearest to a horizontal position.</summary>
        private int RowAt(float x)
        {
            return m_start + (int)Math.Round((x - m_plotArea.Left) * (ShownRows - 1) / m_plotArea.Width);
        }

        private float Y(double value)
        {
            return m_plotArea.Bottom - (float)((value - m_yMin) / (m_yMax - m_yMin) * m_plotArea.Height);
        }

        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ShowRows(e.NewValue);
            RaiseShownMarkersChanged();
        }

        private void markerMenuItem_Click(object sender, EventArgs e)
        {
            int marker = sender == m_marker1MenuItem ? 0 : 1;
            ShowMarker(marker, !m_showMarkers[marker]);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && m_times.Length > 0)
            {
                for (int i = 0; i < 2; i++)
                    if (m_showMarkers[i] && Math.Abs(e.X - X(MarkerRow(i))) <= MarkerGrip)
                        m_dragMarker = i;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragMarker >= 0)
                MoveMarker(m_dragMarker, RowAt(e.X));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragMarker = -1;
            if (e.Button == MouseButtons.Right && m_showPlotMenu)
            {
                m_marker1MenuItem.Checked = m_showMarkers[0];
                m_marker2MenuItem.Checked = m_showMarkers[1];
                m_menu.Show(this, new Point(e.X, e.Y));
            }
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        /// <summary>The time of a kept row as an X axis label.</summary>
        private string TimeLabel(int row)
        {
            DateTime time = new DateTime(m_times[row]);
            return time.ToShortDateString() + "\n" + time.ToLongTimeString();
        }

        /// <summary>Draws the chart over the client area above the scroll bar: caption, plot
        /// area with grids, series and markers, axes and legend.</summary>
        private void Draw(Graphics g)
        {
            int width = ClientSize.Width;
            int height = ClientSize.Height - m_scrollBar.Height;
            int shown = ShownRows;
            g.Clear(BackColor);

            int yDivisions = (int)Math.Round((m_yMax - m_yMin) / m_yStep);
            string[] yLabels = new string[yDivisions + 1];
            float yLabelWidth = 0;
            for (int i = 0; i <= yDivisions; i++)
            {
                yLabels[i] = Math.Round(m_yMin + i * m_yStep, 10).ToString();
                yLabelWidth = Math.Max(yLabelWidth, g.MeasureString(yLabels[i], m_yAxis.Font).Width);
            }
            float xLabelWidth = shown > 0 ? g.MeasureString(TimeLabel(m_start), m_xAxis.Font).Width : 0;
            // The legend lists the series that the table holds and that have a label.
            List<int> legendSeries = new List<int>();
            float legendWidth = 0;
            for (int k = 0; k < Math.Min(Math.Min(m_seriesLabels.Length, m_plots.Length), m_series.GetLength(0)) && m_legend.Visible; k++)
            {
                if (!string.IsNullOrEmpty(m_seriesLabels[k]))
                {
                    legendSeries.Add(k);
                    legendWidth = Math.Max(legendWidth, g.MeasureString(m_seriesLabels[k], m_legend.Font).Width + 36);
                }
            }

            // Margins: the caption and the Y title above, Y labels on the left, two lines of time
            // and the X title below, the legend or half an X label on the right.
            int top = 8 + Math.Max(m_caption.Length > 0 ? Font.Height + 4 : 0, m_yAxis.Title.Length > 0 ? m_yAxis.Font.Height + 4 : 0);
            int left = (int)Math.Max(yLabelWidth + TickLength + 8, xLabelWidth / 2 + 4);
            int right = width - (int)Math.Max(legendWidth + 16, xLabelWidth / 2 + 8);
            int bottom = height - TickLength - 2 * m_xAxis.Font.Height - 8 - (m_xAxis.Title.Length > 0 ? m_xAxis.Font.Height : 0);
            m_plotArea = Rectangle.FromLTRB(left, top, Math.Max(right, left + 1), Math.Max(bottom, top + 1));

            using (Brush brush = new SolidBrush(m_plotBackgroundColor))
                g.FillRectangle(brush, m_plotArea);
            DrawDivisions(g, m_xAxis, Math.Max(m_xAxis.MajorDivisions, 1), true);
            DrawDivisions(g, m_yAxis, yDivisions, false);

            // Series and markers stay inside the plot area and on its edges.
            Region clip = g.Clip;
            g.SetClip(new Rectangle(m_plotArea.Left, m_plotArea.Top, m_plotArea.Width + 1, m_plotArea.Height + 1));
            for (int k = 0; k < Math.Min(m_series.GetLength(0), m_plots.Length); k++)
            {
                if (!m_plots[k].Visible)
                    continue;
                using (Pen pen = m_plots[k].CreatePen())
                {
                    // Each run of rows without a gap is one line, so dash patterns run on.
                    List<PointF> line = new List<PointF>();
                    for (int row = m_start; row <= m_start + shown; row++)
                    {
                        if (row < m_start + shown && !double.IsNaN(m_series[k, row]))
                        {
                            line.Add(new PointF(X(row), Y(m_series[k, row])));
                            continue;
                        }
                        if (line.Count > 1)
                            g.DrawLines(pen, line.ToArray());
                        line.Clear();
                    }
                }
            }
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < 2; i++)
                {
                    if (!m_showMarkers[i] || shown == 0)
                        continue;
                    pen.DashStyle = i == 0 ? DashStyle.Solid : DashStyle.Dash;
                    float x = X(MarkerRow(i));
                    g.DrawLine(pen, x, m_plotArea.Top, x, m_plotArea.Bottom);
                    g.DrawString((i + 1).ToString(), Font, brush, x + 2, m_plotArea.Top);
                }
            }
            g.Clip = clip;

            using (Brush brush = new SolidBrush(ForeColor))
            {
                StringFormat center = new StringFormat();
                center.Alignment = StringAlignment.Center;
                g.DrawString(m_caption, Font, brush, width / 2, 4, center);
                if (m_xAxis.Visible)
                {
                    using (Brush labelBrush = new SolidBrush(m_xAxis.LabelColor))
                    {
                        int divisions = Math.Max(m_xAxis.MajorDivisions, 1);
                        for (int i = 0; i <= divisions && shown > 0; i++)
                        {
                            float x = m_plotArea.Left + i * m_plotArea.Width / (float)divisions;
                            g.DrawString(TimeLabel(RowAt(x)), m_xAxis.Font, labelBrush, x, m_plotArea.Bottom + TickLength + 2, center);
                        }
                        g.DrawString(m_xAxis.Title, m_xAxis.Font, labelBrush, m_plotArea.Left + m_plotArea.Width / 2, bottom + TickLength + 2 * m_xAxis.Font.Height + 6, center);
                    }
                }
                if (m_yAxis.Visible)
                {
                    using (Brush labelBrush = new SolidBrush(m_yAxis.LabelColor))
                    {
                        StringFormat far = new StringFormat();
                        far.Alignment = StringAlignment.Far;
                        far.LineAlignment = StringAlignment.Center;
                        for (int i = 0; i <= yDivisions; i++)
                            g.DrawString(yLabels[i], m_yAxis.Font, labelBrush, left - TickLength - 2, Y(m_yMin + i * m_yStep), far);
                        g.DrawString(m_yAxis.Title, m_yAxis.Font, labelBrush, 4, top - m_yAxis.Font.Height - 2);
                    }
                }
            }
            if (legendSeries.Count > 0)
                DrawLegend(g, m_plotArea.Right + 8, m_plotArea.Top, legendWidth, legendSeries);
        }

        /// <summary>Draws the grids across the plot area and the tick marks and line of an axis,
        /// for the given number of major divisions, each split into the axis' minor divisions.
        /// </summary>
        private void DrawDivisions(Graphics g, Axis axis, int divisions, bool alongX)
        {
            int minor = Math.Max(axis.MinorDivisions, 1);
            using (Pen majorPen = m_majorGrid.CreatePen())
            using (Pen minorPen = m_minorGrid.CreatePen())
            using (Pen tickPen = new Pen(axis.TickColor))
            using (Pen linePen = new Pen(axis.LineColor, axis.LineWidth))
            {
                for (int j = 0; j <= divisions * minor; j++)
                {
                    bool major = j % minor == 0;
                    Grid grid = major ? m_majorGrid : m_minorGrid;
                    int tick = major ? TickLength : TickLength / 2;
                    float f = j / (float)(divisions * minor);
                    if (alongX)
                    {
                        float x = m_plotArea.Left + f * m_plotArea.Width;
                        if (grid.Visible)
                            g.DrawLine(major ? majorPen : minorPen, x, m_plotArea.Top, x, m_plotArea.Bottom);
                        if (axis.Visible)
                            g.DrawLine(tickPen, x, m_plotArea.Bottom, x, m_plotArea.Bottom + tick);
                    }
                    else
                    {
                        float y = m_plotArea.Bottom - f * m_plotArea.Height;
                        if (grid.Visible)
                            g.DrawLine(major ? majorPen : minorPen, m_plotArea.Left, y, m_plotArea.Right, y);
                        if (axis.Visible)
                            g.DrawLine(tickPen, m_plotArea.Left - tick, y, m_plotArea.Left, y);
                    }
                }
                if (axis.Visible && alongX)
                    g.DrawLine(linePen, m_plotArea.Left, m_plotArea.Bottom, m_plotArea.Right, m_plotArea.Bottom);
                else if (axis.Visible)
                    g.DrawLine(linePen, m_plotArea.Left, m_plotArea.Top, m_plotArea.Left, m_plotArea.Bottom);
            }
        }

        /// <summary>Lists the given series by label, each with a sample of its line.</summary>
        private void DrawLegend(Graphics g, float left, float top, float width, List<int> series)
        {
            int lineHeight = m_legend.Font.Height + 4;
            if (!m_legend.BackColor.IsEmpty)
            {
                using (Brush back = new SolidBrush(m_legend.BackColor))
                    g.FillRectangle(back, left, top, width, series.Count * lineHeight + 4);
            }
            using (Brush brush = new SolidBrush(m_legend.ForeColor))
            {
                for (int i = 0; i < series.Count; i++)
                {
                    float y = top + 4 + i * lineHeight;
                    using (Pen pen = m_plots[series[i]].CreatePen())
                        g.DrawLine(pen, left + 4, y + lineHeight / 2 - 2, left + 28, y + lineHeight / 2 - 2);
                    g.DrawString(m_seriesLabels[series[i]], m_legend.Font, brush, left + 32, y);
                }
            }
        }

        #endregion
    }
}
