// The zoom hint, behind UltraChart's licence check: the main window's user layer ColumnChartInfoLayer
// is added to the chart engine stand-in's core as SWNTCharting.AddUserLayer adds it, and the core is
// drawn as UltraChart draws it, over a DataTable of day values (a date column, one column per inverter).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using de.torrenix.ntmonitor;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Xunit;

namespace NTMonitor.Tests
{
	public class ChartInfoLayerTests
	{
		private static DataTable DayTable(int days)
		{
			DataTable t = new DataTable("tbwDayVal");
			t.Columns.Add("Datum", typeof(DateTime));
			t.Columns.Add("WR 1", typeof(double));
			t.Columns.Add("WR 2", typeof(double));
			for (int i = 0; i < days; i++)
				t.Rows.Add(new DateTime(2007, 1, 1).AddDays(i), 5.0 + i % 20, 3.0 + i % 7);
			return t;
		}

		/// <summary>A column chart of the days with the layer as its user layer; the events it raised.</summary>
		private static ChartCore ColumnChart(int days, out ChartLayerTests.TestChart chart, out List<ColumnChartInfoLayer.ScalingRequiredEventArgs> raised)
		{
			chart = new ChartLayerTests.TestChart();
			chart.Type = ChartType.ColumnChart;
			chart.Data.RowLabelsColumn = 0;
			chart.Data.UseRowLabelsColumn = true;
			chart.Data.DataSource = DayTable(days);
			chart.Data.DataBind();
			ChartCore core = new ChartCore(chart);
			core.SetSize(600, 320);

			List<ColumnChartInfoLayer.ScalingRequiredEventArgs> events = new List<ColumnChartInfoLayer.ScalingRequiredEventArgs>();
			ColumnChartInfoLayer layer = new ColumnChartInfoLayer();
			layer.ScalingRequired += delegate(object sender, ColumnChartInfoLayer.ScalingRequiredEventArgs args) { events.Add(args); };
			core.LayerHash["ScalingRequired"] = layer;
			core.UserLayerIndex = new string[] { "Default", "ScalingRequired" };
			raised = events;
			return core;
		}

		private static Box[] Columns(ChartCore core)
		{
			return core.SceneGraph.Cast<Primitive>().OfType<Box>().Where(b => b.Layer is ColumnLayer).ToArray();
		}

		[Fact]
		public void ColumnChart_ManyDays_AsksForTheScaleThatMakesTheColumnsReadable_FewDaysFit()
		{
			// a year of two inverters in a small chart: far too narrow, a hint below the current scale
			ChartLayerTests.TestChart chart;
			List<ColumnChartInfoLayer.ScalingRequiredEventArgs> raised;
			ChartCore core = ColumnChart(365, out chart, out raised);
			core.DrawChart();
			Assert.True(chart.Valid, chart.InvalidMessage);
			Assert.Equal(365 * 2, Columns(core).Length);
			Assert.True(Columns(core).Average(b => b.rect.Width) < 2);
			var first = raised.Single();
			Assert.True(first.Required);
			Assert.InRange(first.ScaleHint, 0.01, 0.5);

			// the main window applies the hint (ColumnChartScalingRequired: XScale = hint, XScroll = 1):
			// the chart then shows the last days with readable columns and asks no more
			AxisAppearance x = (AxisAppearance)chart.GetChartAppearance(ChartAppearanceTypes.AxisX);
			x.ScrollScale.Scale = first.ScaleHint;
			x.ScrollScale.Scroll = 1.0;
			core.SceneGraph.Clear();
			core.DrawChart();
			Box[] shown = Columns(core);
			Assert.True(shown.Length < 365, "zoomed in: only part of the year in view");
			Assert.InRange(shown.Average(b => b.rect.Width), 4.5, 6.0);
			Assert.Contains(shown, b => b.Row == 364);
			Assert.False(raised[1].Required);

			// two weeks fit: no scaling, the hint is the current (unzoomed) scale
			ChartCore few = ColumnChart(14, out chart, out raised);
			few.DrawChart();
			Assert.True(Columns(few).Min(b => b.rect.Width) >= 5);
			Assert.False(raised.Single().Required);
			Assert.Equal(1.0, raised.Single().ScaleHint);
		}
	}
}
