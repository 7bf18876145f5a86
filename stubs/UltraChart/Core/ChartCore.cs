// Stand-in for the core of the UltraChart engine (Infragistics.UltraChart.Core.ChartCore): holds the
// layers, the axes, the data and the scene graph of one chart and lets each layer fill the scene in turn.
// The chart itself (columns, lines, ...) is computed by the layers of Infragistics.UltraChart; the core only lays out,
// sets the axis ranges from the data and names the axis items.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Layout;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;

namespace Infragistics.UltraChart.Core
{
	public class ChartCore : IDisposable
	{
		private IChartComponent m_Component;
		private Hashtable m_Environment = new Hashtable();
		private Hashtable m_LayerHash = new Hashtable();
		private Hashtable m_LabelHash = null;
		private Hashtable m_Grid = new Hashtable();
		private SceneGraph m_SceneGraph = new SceneGraph();
		private ColorModel m_ColorModel = new ColorModel();
		private Rectangle m_Bounds = new Rectangle(0, 0, 400, 300);
		private bool m_Dirty = true;
		private Bitmap m_SkinImage = null;
		private string m_DataBindNotCalledMessage = SR.GetString("Win_SR_31");
		private IChartData m_Data = null;
		private ChartLayer m_ChartLayer = null;
		private ChartType m_ChartLayerType;
		private ChartType m_ChartType;
		private TitleLayer m_TitleLayer = null;
		private BorderLayer m_BorderLayer = null;
		private AdornmentLayer m_AdornmentLayer = null;
		private DrillLayer m_DrillLayer = null;
		private string[] m_UserLayerIndex = null;

		public ChartCore(IChartComponent component)
		{
			m_Component = component;
			m_ChartType = component.ChartType;
			m_Grid["X"] = new NumericAxis(component, this, AxisNumber.X_Axis, LinearAxisType.GroupBy);
			m_Grid["Y"] = new NumericAxis(component, this, AxisNumber.Y_Axis, LinearAxisType.NumericData);
			m_Grid["X2"] = new NumericAxis(component, this, AxisNumber.X2_Axis, LinearAxisType.GroupBy);
			m_Grid["Y2"] = new NumericAxis(component, this, AxisNumber.Y2_Axis, LinearAxisType.NumericData);
		}

		public IChartComponent ChartComponent { get { return m_Component; } }
		public ChartType ChartType { get { return m_ChartType; } set { m_ChartType = value; m_Dirty = true; } }
		public Hashtable Environment { get { return m_Environment; } }
		/// <summary>The user layers by name (UltraChart.Layer).</summary>
		public Hashtable LayerHash { get { return m_LayerHash; } set { m_LayerHash = value != null ? value : new Hashtable(); m_Dirty = true; } }
		/// <summary>The order the user layers are drawn in; null: any order.</summary>
		public string[] UserLayerIndex { get { return m_UserLayerIndex; } set { m_UserLayerIndex = value; } }
		public Hashtable LabelHash { get { return m_LabelHash; } set { m_LabelHash = value; } }
		public Hashtable Grid { get { return m_Grid; } }
		public SceneGraph SceneGraph { get { return m_SceneGraph; } }
		public ColorModel ColorModel { get { return m_ColorModel; } }
		public bool Dirty { get { return m_Dirty; } set { m_Dirty = value; } }
		public bool Is3D { get { return false; } }
		public Bitmap SkinImage { get { return m_SkinImage; } set { m_SkinImage = value; } }
		public string DataBindNotCalledMessage { get { return m_DataBindNotCalledMessage; } set { m_DataBindNotCalledMessage = value; } }
		public Rectangle Bounds { get { return m_Bounds; } }

		/// <summary>The data the layers draw; taken from the data appearance when not set.</summary>
		public IChartData Data
		{
			get
			{
				if (m_Data != null)
					return m_Data;
				DataAppearance da = m_Component.GetChartAppearance(ChartAppearanceTypes.Data) as DataAppearance;
				return da != null ? da.ChartData : null;
			}
			set { m_Data = value; m_Dirty = true; }
		}

		public void SetSize(int width, int height)
		{
			m_Bounds = new Rectangle(0, 0, width, height);
			m_Dirty = true;
		}

		public void Invalidate()
		{
			m_Dirty = true;
		}

		public void ResizeAllLayers()
		{
			m_Dirty = true;
		}

		public void ResetDemoData()
		{
			m_Data = null;
			m_Dirty = true;
		}

		/// <summary>The layer of the current chart type (a layer of Infragistics.UltraChart; none for other types).</summary>
		public ChartLayer GetChartLayer()
		{
			ChartType type = ChartType;
			if (m_ChartLayer != null && m_ChartLayerType == type)
				return m_ChartLayer;
			ChartLayer layer;
			switch (type)
			{
				case ChartType.ColumnChart:
				case ChartType.StackColumnChart:
					layer = new ColumnLayer(m_Component, this);
					break;
				case ChartType.LineChart:
				case ChartType.StackLineChart:
				case ChartType.NoAxisVertLineChart:
					layer = new LineLayer(m_Component, this);
					break;
				case ChartType.AreaChart:
				case ChartType.StackAreaChart:
					layer = new AreaLayer(m_Component, this);
					break;
				case ChartType.BarChart:
				case ChartType.StackBarChart:
					layer = new BarLayer(m_Component, this);
					break;
				case ChartType.StepLineChart:
					layer = new StepLineLayer(m_Component, this);
					break;
				case ChartType.RadarChart:
					layer = new RadarLayer(m_Component, this);
					break;
				case ChartType.ParetoChart:
					layer = new ParetoLayer(m_Component, this);
					break;
				case ChartType.PolarChart:
					layer = new PolarLayer(m_Component, this);
					break;
				default:
					layer = new ChartLayer(m_Component, this);
					break;
			}
			layer.Stacked = type == ChartType.StackColumnChart || type == ChartType.StackLineChart
				|| type == ChartType.StackAreaChart || type == ChartType.StackBarChart;
			layer.Path = "Border.Title.Grid.Chart";
			m_ChartLayer = layer;
			m_ChartLayerType = type;
			return layer;
		}

		public TitleLayer GetTitleLayer()
		{
			if (m_TitleLayer == null)
			{
				m_TitleLayer = new TitleLayer(m_Component, this);
				m_TitleLayer.Path = "Border.Title";
			}
			return m_TitleLayer;
		}

		public BorderLayer GetBorderLayer()
		{
			if (m_BorderLayer == null)
			{
				m_BorderLayer = new BorderLayer(m_Component, this);
				m_BorderLayer.Path = "Border";
			}
			return m_BorderLayer;
		}

		public AdornmentLayer GetAdornmentLayer()
		{
			if (m_AdornmentLayer == null)
				m_AdornmentLayer = new AdornmentLayer(m_Component, this);
			return m_AdornmentLayer;
		}

		public DrillLayer GetDrillLayer()
		{
			if (m_DrillLayer == null)
				m_DrillLayer = new DrillLayer(m_Component, this);
			return m_DrillLayer;
		}

		/// <summary>
		/// Builds the scene graph: border, titles, then the chart layer over the axes set from the data,
		/// the axes, and last the user layers.
		/// </summary>
		public void DrawChart()
		{
			SceneGraph scene = m_SceneGraph;
			BorderLayer border = GetBorderLayer();
			border.SetBounds(m_Bounds);
			border.FillSceneGraph(scene);
			TitleLayer title = GetTitleLayer();
			title.SetBounds(m_Bounds);
			title.FillSceneGraph(scene);
			Rectangle area = ChartLayout.GetChartArea(title.GetInnerBounds());

			IChartData data = Data;
			ChartLayer layer = GetChartLayer();
			layer.ChartData = data;
			layer.Grid = m_Grid;
			layer.SetBounds(area);
			if (data != null)
				layer.SetupDataFilter();
			if (data == null || !layer.ValidateData())
			{
				m_Component.DataValidity(false, data == null ? m_DataBindNotCalledMessage : layer.GetDataInvalidMessage());
				m_Dirty = false;
				return;
			}
			m_Component.DataValidity(true, "");

			SetupAxes(data, area);
			// a step line chart runs over dates: its horizontal axis is a date axis whose range the layer sets
			if (layer is StepLineLayer)
			{
				TimeAxis time = new TimeAxis(m_Component, this, AxisNumber.X_Axis);
				time.SetBounds(area);
				time.Path = "Border.Title.Grid.X";
				m_Grid["X"] = time;
			}
			Axis x = (Axis)m_Grid["X"];
			Axis y = (Axis)m_Grid["Y"];
			m_ColorModel.ByColumn = layer is ColumnLayer || layer is BarLayer;
			ColorAppearance colors = m_Component.GetChartAppearance(ChartAppearanceTypes.Color) as ColorAppearance;
			if (colors != null && colors.CustomPalette != null && colors.CustomPalette.Length > 0)
				m_ColorModel.Palette = colors.CustomPalette;

			int layerStart = scene.Count;
			layer.FillSceneGraph(scene);
			// the grid lines go under the chart, the axis lines, ticks and labels over it
			SceneGraph axes = new SceneGraph();
			if (x is NumericAxis)
			{
				NameItems(data, layer, (NumericAxis)x);
				x.FillSceneGraph(axes);
			}
			y.FillSceneGraph(axes);
			foreach (Primitive p in axes)
			{
				if (p.Path != null && p.Path.EndsWith(".GridLines"))
					scene.Insert(layerStart++, p);
				else
					scene.Add(p);
			}

			FillUserLayers(scene, area);
			m_Dirty = false;
		}

		/// <summary>Ranges of the axes: items 0..columns-1 across, the data range (with zero) upwards.</summary>
		private void SetupAxes(IChartData data, Rectangle area)
		{
			DataAppearance da = m_Component.GetChartAppearance(ChartAppearanceTypes.Data) as DataAppearance;
			bool zeroAligned = da == null || da.ZeroAligned;
			double min = data.GetDataMin();
			double max = data.GetDataMax();
			if (zeroAligned || min > 0)
				min = Math.Min(0, min);
			if (max < 0)
				max = 0;
			if (max == min)
				max = min + 1;
			foreach (string key in new string[] { "X", "Y", "X2", "Y2" })
			{
				if (!(m_Grid[key] is NumericAxis))
					m_Grid[key] = new NumericAxis(m_Component, this, key == "X" ? AxisNumber.X_Axis : AxisNumber.X2_Axis, LinearAxisType.GroupBy);
				NumericAxis axis = (NumericAxis)m_Grid[key];
				axis.SetData(data);
				axis.SetBounds(area);
				axis.Path = "Border.Title.Grid." + key;
				axis.WindowMinimum = null;
				axis.WindowMaximum = null;
				AxisAppearance aa = m_Component.GetChartAppearance(key == "X" ? ChartAppearanceTypes.AxisX : key == "Y" ? ChartAppearanceTypes.AxisY
					: key == "X2" ? ChartAppearanceTypes.AxisX2 : ChartAppearanceTypes.AxisY2) as AxisAppearance;
				if (aa != null)
					axis.SetScrollScale(aa.ScrollScale.Scroll, aa.ScrollScale.Scale);
				if (key.StartsWith("X"))
				{
					axis.Minimum = 0;
					axis.Maximum = Math.Max(1, data.GetColumnCount() - 1);
				}
				else
				{
					axis.Minimum = min;
					axis.Maximum = max;
				}
			}
		}

		/// <summary>
		/// The labels of the horizontal axis: for columns one per row, under the middle of the row's
		/// group of columns; otherwise one per data column.
		/// </summary>
		private void NameItems(IChartData data, ChartLayer layer, NumericAxis x)
		{
			int rows = data.GetRowCount();
			int cols = data.GetColumnCount();
			if (layer is ColumnLayer && !layer.Stacked)
			{
				ColumnChartAppearance ca = layer.GetAppearance() as ColumnChartAppearance;
				int seriesSpacing = ca != null ? ca.SeriesSpacing : 1;
				int colSpacing = ca != null ? ca.ColumnSpacing : 0;
				int group = cols + (cols - 1) * colSpacing;
				double[] pos = new double[rows];
				string[] labels = new string[rows];
				for (int i = 0; i < rows; i++)
				{
					pos[i] = i * (group + seriesSpacing) + group / 2.0;
					labels[i] = data.GetRowLabel(i);
				}
				x.SetItemLabels(pos, labels);
			}
			else
			{
				double[] pos = new double[cols];
				string[] labels = new string[cols];
				for (int j = 0; j < cols; j++)
				{
					pos[j] = j;
					labels[j] = data.GetColumnLabel(j);
				}
				x.SetItemLabels(pos, labels);
			}
		}

		private void FillUserLayers(SceneGraph scene, Rectangle area)
		{
			ICollection keys = m_UserLayerIndex != null ? (ICollection)m_UserLayerIndex : m_LayerHash.Keys;
			foreach (object key in keys)
			{
				ILayer user = m_LayerHash[key] as ILayer;
				if (user == null || !user.Visible)
					continue;
				user.ChartCore = this;
				user.ChartComponent = m_Component;
				user.Grid = m_Grid;
				user.OuterBound = area;
				user.FillSceneGraph(scene);
			}
		}

		/// <summary>The topmost data primitive at a point, or null.</summary>
		public Primitive GetChartPrimitiveFromPoint(Point point)
		{
			for (int i = m_SceneGraph.Count - 1; i >= 0; i--)
			{
				Primitive p = m_SceneGraph[i];
				if (p.Row < 0)
					continue;
				Box b = p as Box;
				if (b != null && b.rect.Contains(point))
					return p;
				DataPoint d = p as DataPoint;
				if (d != null && Math.Abs(d.point.X - point.X) <= 3 && Math.Abs(d.point.Y - point.Y) <= 3)
					return p;
			}
			return null;
		}

		public ChartDataEventArgs GetChartInfoFromPrimitive(Primitive p)
		{
			IChartData data = Data;
			if (p == null || data == null || p.Row < 0)
				return null;
			string rowLabel = p.Row < data.GetRowCount() ? data.GetRowLabel(p.Row) : "";
			string colLabel = p.Column >= 0 && p.Column < data.GetColumnCount() ? data.GetColumnLabel(p.Column) : "";
			return new ChartDataEventArgs(p, p.Column, p.Row, p.Value, rowLabel, colLabel);
		}

		/// <summary>Row and column of the data as the chart shows them (swapped when the data is).</summary>
		public Point InternalRowAndColumn(Point rowAndColumn)
		{
			return rowAndColumn;
		}

		public void Dispose()
		{
			m_SceneGraph.Clear();
			m_LayerHash.Clear();
		}
	}
}
