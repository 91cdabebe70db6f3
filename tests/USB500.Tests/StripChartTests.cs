using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xunit;
using TalroRix.VI;

namespace USB500.Tests
{
	public class StripChartTests
	{
		[Fact]
		public void PlotsTheLastRowsOfATableAndReportsMarkerValues()
		{
			// Laid out as DisplayForm hands it over: [column, row], index, time, then two series
			// as text in the current culture; an empty cell is a gap.
			DateTime t0 = new DateTime(2026, 12, 17, 10, 0, 0);
			object[,] table = new object[4, 4];
			double[,] series = { { 9, 99 }, { 20.5, 40 }, { double.NaN, 41 }, { 22, 45 } };
			for (int row = 0; row < 4; row++)
			{
				table[0, row] = (row + 1).ToString();
				table[1, row] = t0.AddMinutes(row).ToString();
				table[2, row] = double.IsNaN(series[row, 0]) ? "" : series[row, 0].ToString();
				table[3, row] = series[row, 1].ToString();
			}
			StripChart chart = new StripChart();
			chart.AllowThrowExceptions = true;
			chart.Size = new Size(400, 300);
			chart.Plots = new Plot[] { new Plot(2, DashStyle.Solid, Color.Red, true), new Plot(1, DashStyle.Dot, Color.Blue, true), new Plot(1, DashStyle.Dot, Color.Green, true) };
			chart.SeriesLabels = new string[] { "Temp", "Humidity", "" };
			chart.BufferSize = 3;
			chart.Value = table;
			chart.Operate();

			// The first row falls out of the buffer, and the Y scale holds what is left.
			Assert.Equal(new long[] { t0.AddMinutes(1).Ticks, t0.AddMinutes(2).Ticks, t0.AddMinutes(3).Ticks }, chart.m_times);
			Assert.True(chart.m_yMin <= 20.5 && chart.m_yMax >= 45 && chart.m_yMax < 99);
			Assert.Equal(400, chart.Image.Width);
			// A label of a series the table does not hold stays out of the legend, which would
			// narrow the plot area.
			Rectangle area = chart.m_plotArea;
			chart.SeriesLabels[2] = "Input: 0V - 12V (Falling Edge)";
			chart.Image.Dispose();
			Assert.Equal(area, chart.m_plotArea);

			int changes = 0;
			chart.ShowMarker1 = true;
			chart.Marker1Changed += delegate { changes++; };
			chart.MoveMarker(0, 1);
			Assert.Equal(1, changes);
			Assert.Equal(new object[] { t0.AddMinutes(2).Ticks, double.NaN, 41.0 }, chart.Marker1Values);

			// A time that does not parse fails the run and the chart keeps its rows.
			table[1, 2] = "not a time";
			Assert.Throws<FormatException>(() => chart.Operate());
			Assert.Equal(3, chart.m_times.Length);
		}
	}
}
