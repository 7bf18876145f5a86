// Stand-in for the layout part of the UltraChart engine (Infragistics.UltraChart.Core.Layout): where the
// chart area lies inside the chart, leaving room for the titles and the axis labels.
using System;
using System.Drawing;

namespace Infragistics.UltraChart.Core.Layout
{
	public class ChartLayout
	{
		public const int AxisExtentY = 55;
		public const int AxisExtentX = 45;
		public const int Margin = 10;

		/// <summary>The chart area inside the given bounds (already without the titles).</summary>
		public static Rectangle GetChartArea(Rectangle bounds)
		{
			int w = Math.Max(1, bounds.Width - AxisExtentY - Margin);
			int h = Math.Max(1, bounds.Height - AxisExtentX - Margin);
			return new Rectangle(bounds.X + AxisExtentY, bounds.Y + Margin, w, h);
		}
	}
}
