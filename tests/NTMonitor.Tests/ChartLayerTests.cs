// Chart layers of Infragistics.UltraChart, run behind UltraChart's licence check: the layers and the core of the chart
// engine stand-in are built directly, as UltraChart builds them, over a DataTable of day values as the
// main window binds it (a label column and double columns).
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Render;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;
using Xunit;

namespace NTMonitor.Tests
{
	public class ChartLayerTests
	{
		/// <summary>The chart side a layer talks to, holding the appearances as UltraChart does.</summary>
		internal class TestChart : IChartComponent
		{
			public ChartType Type = ChartType.ColumnChart;
			public Hashtable Appearances = new Hashtable();
			public bool Valid = true;
			public string InvalidMessage = "";

			public TestChart()
			{
				ChartGridAppearance grid = new ChartGridAppearance(this);
				Appearances[ChartAppearanceTypes.Axis] = grid;
				Appearances[ChartAppearanceTypes.AxisX] = grid.X;
				Appearances[ChartAppearanceTypes.AxisY] = grid.Y;
				Appearances[ChartAppearanceTypes.AxisX2] = grid.X2;
				Appearances[ChartAppearanceTypes.AxisY2] = grid.Y2;
				Appearances[ChartAppearanceTypes.Column] = new ColumnChartAppearance(this);
				Appearances[ChartAppearanceTypes.Line] = new LineChartAppearance(this);
				Appearances[ChartAppearanceTypes.Area] = new AreaChartAppearance(this);
				Appearances[ChartAppearanceTypes.Bar] = new BarChartAppearance(this);
				Appearances[ChartAppearanceTypes.Radar] = new RadarChartAppearance(this);
				Appearances[ChartAppearanceTypes.Pareto] = new ParetoChartAppearance(this);
				Appearances[ChartAppearanceTypes.Stack] = new StackAppearance(this);
				Appearances[ChartAppearanceTypes.Border] = new BorderAppearance(this);
				Appearances[ChartAppearanceTypes.TitleTop] = new TitleAppearance(this, TitleLocation.Top, TextOrientation.Horizontal);
				Appearances[ChartAppearanceTypes.TitleLeft] = new TitleAppearance(this, TitleLocation.Left, TextOrientation.VerticalLeftFacing);
				Appearances[ChartAppearanceTypes.TitleRight] = new TitleAppearance(this, TitleLocation.Right, TextOrientation.VerticalRightFacing);
				Appearances[ChartAppearanceTypes.TitleBottom] = new TitleAppearance(this, TitleLocation.Bottom, TextOrientation.Horizontal);
				DataAppearance data = new DataAppearance(this);
				Appearances[ChartAppearanceTypes.Data] = data;
				Appearances[ChartAppearanceTypes.Empty] = data.EmptyStyle;
			}

			public DataAppearance Data { get { return (DataAppearance)Appearances[ChartAppearanceTypes.Data]; } }

			public ChartType ChartType { get { return Type; } }
			public ChartAppearance GetChartAppearance(ChartAppearanceTypes t) { return Appearances[t] as ChartAppearance; }
			public void Invalidate(CacheLevel cacheLevel) { }
			public void InvalidateLayers() { }
			public void ResizeAll() { }
			public void ResetDemoData() { }
			public object GetProperty(string propName) { return null; }
			public object SetProperty(string propName, object newValue) { return newValue; }
			public ChartDataEventArgs GetChartInfoFromPoint(Point point) { return null; }
			public void OnAppearanceChanged() { }
			public bool IsDesignMode() { return false; }
			public object GetComponentInfo() { return null; }
			public void Subscribe(string evtName, EventHandler handler) { }
			public bool DataBindMe { get { return false; } set { } }
			public void DataValidity(bool validity, string invalidMessage) { Valid = validity; InvalidMessage = invalidMessage; }
			public void DataValidity(bool validity, ChartDataInvalidEventArgs invalidArgs) { Valid = validity; }
			public void OnInterpolateValues(InterpolateValuesEventArgs e) { }
			public Hashtable LabelHash { get { return null; } set { } }
			public void OnUpdated() { }
		}

		/// <summary>Reaches the pareto layer's line drawing, which the layer itself gives its subclasses.</summary>
		private class ParetoProbe : ParetoLayer
		{
			public ParetoProbe(IChartComponent component, ChartCore core) : base(component, core)
			{
			}

			public void Render(SceneGraph scene, PrimitiveCollection points)
			{
				ParetoChartAppearance app = (ParetoChartAppearance)GetAppearance();
				RenderPointsToScene(app, scene, points, (EmptyAppearance)ChartComponent.GetChartAppearance(ChartAppearanceTypes.Empty));
			}
		}

		private static readonly string[] Days = { "01.06.2007", "02.06.2007", "03.06.2007", "04.06.2007" };
		private static readonly double[] Yield = { 12.5, 25.0, 5.0, 40.0 };
		private static readonly double[] Yield2 = { 10.0, 20.0, 30.0, 20.0 };

		/// <summary>Day values as the main window shows them: label column, one double column per inverter.</summary>
		private static DataTable DayTable()
		{
			DataTable t = new DataTable("tbwDayVal");
			t.Columns.Add("Tag", typeof(string));
			t.Columns.Add("WR 1", typeof(double));
			t.Columns.Add("WR 2", typeof(double));
			for (int i = 0; i < Days.Length; i++)
				t.Rows.Add(Days[i], Yield[i], Yield2[i]);
			return t;
		}

		private static ChartCore Draw(TestChart chart, ChartType type, DataTable table, bool swap)
		{
			chart.Type = type;
			chart.Data.SwapRowsAndColumns = swap;
			chart.Data.RowLabelsColumn = 0;
			chart.Data.UseRowLabelsColumn = true;
			chart.Data.ZeroAligned = true;
			chart.Data.DataSource = table;
			chart.Data.DataBind();
			ChartCore core = new ChartCore(chart);
			core.SetSize(640, 400);
			core.DrawChart();
			Assert.True(chart.Valid, chart.InvalidMessage);
			return core;
		}

		private static string[] AxisLabels(ChartCore core, string axis)
		{
			return core.SceneGraph.Cast<Primitive>().OfType<Text>()
				.Where(t => t.Path == "Border.Title.Grid." + axis).Select(t => t.GetTextString()).ToArray();
		}

		[Fact]
		public void DayValues_ColumnAndLineLayer_FillSceneInProportion_AndRender()
		{
			// Column chart: one box per value, heights in proportion, one axis label per day.
			TestChart chart = new TestChart();
			ChartCore core = Draw(chart, ChartType.ColumnChart, DayTable(), false);
			Box[] boxes = core.SceneGraph.Cast<Primitive>().OfType<Box>().Where(b => b.Layer is ColumnLayer).ToArray();
			Assert.Equal(Days.Length * 2, boxes.Length);
			double perUnit = boxes.First(b => b.Row == 3 && b.Column == 0).rect.Height / 40.0;
			Assert.True(perUnit > 1);
			foreach (Box b in boxes)
			{
				double v = (b.Column == 0 ? Yield : Yield2)[b.Row];
				Assert.Equal(v, (double)b.Value);
				Assert.InRange(b.rect.Height, v * perUnit - 1.5, v * perUnit + 1.5);
			}
			// the columns of a day stand side by side, the days one after another
			Assert.True(boxes.First(b => b.Row == 0 && b.Column == 1).rect.Left >= boxes.First(b => b.Row == 0 && b.Column == 0).rect.Right);
			Assert.True(boxes.First(b => b.Row == 1 && b.Column == 0).rect.Left > boxes.First(b => b.Row == 0 && b.Column == 1).rect.Right);
			Assert.Equal(Days, AxisLabels(core, "X"));

			ChartRender render = new ChartRender(chart);
			render.RenderChart(core.SceneGraph, 640, 400);
			render.chartImage.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ntmonitor_chart_column.png"));
			Box tallest = boxes.First(b => b.Row == 3 && b.Column == 0);
			Color inside = render.chartImage.GetPixel(tallest.rect.X + tallest.rect.Width / 2, tallest.rect.Y + tallest.rect.Height / 2);
			Assert.Equal(tallest.PE.Fill.ToArgb(), inside.ToArgb());

			// Line chart as the main window binds it (rows and columns swapped): one line per
			// inverter, one point per day, heights above the base line in proportion.
			TestChart lineChart = new TestChart();
			ChartCore lineCore = Draw(lineChart, ChartType.LineChart, DayTable(), true);
			Polyline[] lines = lineCore.SceneGraph.Cast<Primitive>().OfType<Polyline>().Where(l => l.Layer is LineLayer).ToArray();
			Assert.Equal(2, lines.Length);
			int baseLine = lineCore.Bounds.Height - 45;
			double perUnitLine = (baseLine - lines[0].points[3].point.Y) / 40.0;
			for (int i = 0; i < Days.Length; i++)
			{
				Assert.InRange(baseLine - lines[0].points[i].point.Y, Yield[i] * perUnitLine - 1.5, Yield[i] * perUnitLine + 1.5);
				Assert.InRange(baseLine - lines[1].points[i].point.Y, Yield2[i] * perUnitLine - 1.5, Yield2[i] * perUnitLine + 1.5);
				Assert.True(i == 0 || lines[0].points[i].point.X > lines[0].points[i - 1].point.X);
			}
			Assert.Equal(Days, AxisLabels(lineCore, "X"));
			ChartRender lineRender = new ChartRender(lineChart);
			lineRender.RenderChart(lineCore.SceneGraph, 640, 400);
			lineRender.chartImage.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ntmonitor_chart_line.png"));
		}

		[Fact]
		public void OtherLayers_ProduceTheirPrimitives_ForTheDayValues()
		{
			// area, bar, radar: the layer of each chart type puts its shapes in the scene
			foreach (ChartType type in new ChartType[] { ChartType.AreaChart, ChartType.BarChart, ChartType.RadarChart })
			{
				TestChart chart = new TestChart();
				ChartCore core = Draw(chart, type, DayTable(), type == ChartType.AreaChart || type == ChartType.RadarChart);
				ChartLayer layer = core.GetChartLayer();
				Primitive[] own = core.SceneGraph.Cast<Primitive>().Where(p => p.Layer == layer || p.Path == layer.Path).ToArray();
				Assert.True(own.Length > 0, type + " drew nothing");
				if (type == ChartType.AreaChart)
					Assert.Equal(2, own.OfType<Polygon>().Count());
				if (type == ChartType.BarChart)
					Assert.Equal(Days.Length * 2, own.OfType<Box>().Count());
			}

			// pareto: Infragistics.UltraChart holds its line part (no FillSceneGraph); the cumulated points become one line
			TestChart pareto = new TestChart();
			ParetoProbe probe = new ParetoProbe(pareto, Draw(pareto, ChartType.ParetoChart, DayTable(), false));
			SceneGraph paretoScene = new SceneGraph();
			PrimitiveCollection points = new PrimitiveCollection();
			for (int i = 0; i < Days.Length; i++)
				points.Add(new DataPoint(100 + 50 * i, 300 - 5 * i));
			probe.Render(paretoScene, points);
			Polyline paretoLine = paretoScene.Cast<Primitive>().OfType<Polyline>().Single();
			Assert.Same(probe, paretoLine.Layer);
			Assert.Equal(Days.Length, paretoLine.points.Length);

			// step line: a date column and values; one step per day
			DataTable dates = new DataTable();
			dates.Columns.Add("Tag", typeof(DateTime));
			dates.Columns.Add("WR 1", typeof(double));
			for (int i = 0; i < Days.Length; i++)
				dates.Rows.Add(new DateTime(2007, 6, i + 1), Yield[i]);
			TestChart step = new TestChart();
			ChartCore stepCore = Draw(step, ChartType.StepLineChart, dates, false);
			Assert.Contains(stepCore.SceneGraph.Cast<Primitive>(), p => p.Layer is StepLineLayer);

			// title and border layers
			TestChart titled = new TestChart();
			((TitleAppearance)titled.GetChartAppearance(ChartAppearanceTypes.TitleTop)).Text = "Tageswerte";
			ChartCore titledCore = Draw(titled, ChartType.ColumnChart, DayTable(), false);
			Assert.Contains(titledCore.SceneGraph.Cast<Primitive>().OfType<Text>(), t => t.GetTextString() == "Tageswerte");
			Box border = titledCore.SceneGraph.Cast<Primitive>().OfType<Box>().First(b => b.Path == "Border");
			Assert.Equal(new Rectangle(0, 0, 639, 399), border.rect);

			// cross hair: two lines through the mouse position
			CrossHairLayer hair = new CrossHairLayer(titled, null);
			hair.ChartType = ChartType.ColumnChart;
			hair.SetBounds(0, 0, 640, 400);
			hair.hairx = 100;
			hair.hairy = 50;
			SceneGraph hairScene = new SceneGraph();
			hair.FillSceneGraph(hairScene);
			Line[] hairLines = hairScene.Cast<Primitive>().OfType<Line>().ToArray();
			Assert.Equal(2, hairLines.Length);
			Assert.Equal(50, hairLines[0].p1.Y);
			Assert.Equal(100, hairLines[1].p1.X);

			// time axis: a date item gets its label at its place on the axis
			TimeAxis time = new TimeAxis(titled, titledCore, AxisNumber.X_Axis);
			time.SetBounds(new Rectangle(50, 10, 500, 300));
			time.Minimum = new DateTime(2007, 6, 1);
			time.Maximum = new DateTime(2007, 6, 5);
			SceneGraph timeScene = new SceneGraph();
			time.ChalkIt(timeScene, new DateTime(2007, 6, 3), "<ITEM_LABEL:dd.MM.>", (AxisAppearance)titled.GetChartAppearance(ChartAppearanceTypes.AxisX));
			Text label = timeScene.Cast<Primitive>().OfType<Text>().Single();
			Assert.Equal("03.06.", label.GetTextString());
			Assert.Equal(300, label.bounds.X);
		}

		[Fact]
		public void UltraChart_LicenceCheck_RefusesTheChart()
		{
			Assert.Throws<LicenseException>(() => new Infragistics.Win.UltraWinChart.UltraChart());
		}
	}
}
