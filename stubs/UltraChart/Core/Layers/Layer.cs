// Stand-in for the layer base classes of the UltraChart engine (Infragistics.UltraChart.Core.Layers:
// ILayer, Layer, ChartLayer): what a layer of Infragistics.UltraChart, or a user layer added through UltraChart.Layer,
// is given (chart, core, bounds, data, axes, colours) and the helpers the layers call.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Core.Layers;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>A layer: fills the scene graph with its primitives.</summary>
	public interface ILayer
	{
		ChartCore ChartCore { get; set; }
		IChartComponent ChartComponent { get; set; }
		Rectangle OuterBound { get; set; }
		Hashtable Grid { get; set; }
		bool Visible { get; set; }
		void FillSceneGraph(SceneGraph scene);
	}

	/// <summary>Base of every layer: chart, core and bounds.</summary>
	public class Layer : ILayer
	{
		protected IChartComponent component;
		protected ChartCore chartCore;
		protected Rectangle outerBounds = Rectangle.Empty;
		protected Rectangle innerBounds = Rectangle.Empty;
		private Hashtable m_Grid = new Hashtable();
		private string m_Path = "";
		private string m_LayerID = ChartLayerIDConstants.CHART_LAYER;
		private bool m_Visible = true;

		public Layer(IChartComponent component, ChartCore core)
		{
			this.component = component;
			this.chartCore = core;
		}

		public ChartCore ChartCore { get { return chartCore; } set { chartCore = value; } }
		public ChartCore Core { get { return chartCore; } }
		public IChartComponent ChartComponent { get { return component; } set { component = value; } }
		public Hashtable Grid { get { return m_Grid; } set { m_Grid = value; } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
		public virtual string Path { get { return m_Path; } set { m_Path = value; } }
		public virtual string LayerID { get { return m_LayerID; } set { m_LayerID = value; } }

		public Rectangle OuterBound
		{
			get { return outerBounds; }
			set { SetBounds(value); }
		}

		public Rectangle GetOuterBounds()
		{
			return outerBounds;
		}

		public Rectangle GetInnerBounds()
		{
			return innerBounds;
		}

		public virtual void SetBounds(Rectangle bounds)
		{
			outerBounds = bounds;
			innerBounds = bounds;
		}

		public void SetBounds(int x, int y, int width, int height)
		{
			SetBounds(new Rectangle(x, y, width, height));
		}

		/// <summary>The chart area a chart layer draws into.</summary>
		public virtual void SetInnerBounds(Rectangle bounds)
		{
			innerBounds = bounds;
		}

		public virtual ChartAppearance GetAppearance()
		{
			return null;
		}

		public virtual void FillSceneGraph(SceneGraph scene)
		{
		}
	}

	/// <summary>Base of the chart-type layers: data, axes, null handling, colours.</summary>
	public class ChartLayer : Layer
	{
		protected IChartData data;
		protected bool dataIsValid = true;
		private bool m_Stacked = false;
		private bool m_EmptyValues = false;
		private NullHandling m_NullHandling = NullHandling.Zero;

		public ChartLayer(IChartComponent component, ChartCore core) : base(component, core)
		{
		}

		public IChartData ChartData { get { return data; } set { data = value; } }
		public bool Stacked { get { return m_Stacked; } set { m_Stacked = value; } }
		public bool EmptyValues { get { return m_EmptyValues; } set { m_EmptyValues = value; } }
		public NullHandling NullHandling { get { return m_NullHandling; } set { m_NullHandling = value; } }
		public bool DataIsValid { get { return dataIsValid; } }

		/// <summary>The colours of the rows (or columns) of the data.</summary>
		public ColorModel ChartColorModel
		{
			get { return chartCore != null ? chartCore.ColorModel : new ColorModel(); }
		}

		/// <summary>Checks the data before the layer draws: it must have a numeric value.</summary>
		protected virtual void ValidateDataForChart()
		{
			dataIsValid = data != null && data.GetRowCount() > 0 && data.GetColumnCount() > 0;
		}

		/// <summary>Validates the data; the core calls it before FillSceneGraph.</summary>
		public bool ValidateData()
		{
			ValidateDataForChart();
			return dataIsValid;
		}

		public virtual string GetDataInvalidMessage()
		{
			return SR.GetString("SR_1012");
		}

		/// <summary>Lets the layer include the columns it needs beyond the numeric ones.</summary>
		public virtual void SetupDataFilter()
		{
		}

		/// <summary>Replaces the empty points of a series by interpolated ones.</summary>
		protected virtual PrimitiveCollection InterpolatePrimitives(PrimitiveCollection primitives, Type type)
		{
			InterpolateValuesEventArgs args = InterpolateValues(primitives, type, 1);
			if (NullHandling == NullHandling.InterpolateCustom && component != null)
				component.OnInterpolateValues(args);
			else
				args.Values = InterpolateSimple(args);

			PrimitiveCollection result = new PrimitiveCollection();
			IAdvanceAxis x = this.Grid["X"] as IAdvanceAxis;
			IAdvanceAxis y = this.Grid["Y"] as IAdvanceAxis;
			for (int i = 0; i < primitives.Count; i++)
			{
				Primitive p = primitives[i];
				if (p == null)
					continue;
				object v = args.Values.GetValue(i);
				if (p.Empty && v != null)
				{
					DataPoint dp = p as DataPoint;
					if (dp != null && x != null && y != null)
						dp.point = new Point((int)x.Map(p.Column), (int)y.Map(v));
					p.Value = v;
				}
				result.Add(p);
			}
			return result;
		}

		/// <summary>As above, for primitives carrying arrayWidth values each.</summary>
		protected PrimitiveCollection InterpolatePrimitives(PrimitiveCollection primitives, Type type, int arrayWidth)
		{
			if (arrayWidth <= 1)
				return InterpolatePrimitives(primitives, type);
			InterpolateValuesEventArgs args = InterpolateValues(primitives, type, arrayWidth);
			if (NullHandling == NullHandling.InterpolateCustom && component != null)
				component.OnInterpolateValues(args);
			return primitives;
		}

		/// <summary>
		/// The points of the rows stacked on each other: point j of row i lies at the sum of the
		/// values of rows 0..i in column j.
		/// </summary>
		internal static DataPoint[][] GetCachedStackedDataPoints(ChartLayer layer, IAdvanceAxis yAxis, IAdvanceAxis xAxis, object unused)
		{
			IChartData data = layer.data;
			int rows = data.GetRowCount();
			int cols = data.GetColumnCount();
			DataPoint[][] result = new DataPoint[rows][];
			double[] sum = new double[cols];
			for (int i = 0; i < rows; i++)
			{
				result[i] = new DataPoint[cols];
				for (int j = 0; j < cols; j++)
				{
					object o = data.GetObjectValue(i, j);
					sum[j] += data.GetValue(i, j);
					DataPoint dp = new DataPoint((int)xAxis.Map(j), (int)yAxis.Map(sum[j]));
					dp.Row = i;
					dp.Column = j;
					dp.Value = o == null ? null : (object)sum[j];
					dp.Empty = o == null;
					dp.Layer = layer;
					dp.Chart = layer.chartCore != null ? layer.chartCore.ChartType : ChartType.AreaChart;
					Color c = layer.ChartColorModel.getFillColor(i, j, sum[j]);
					dp.PE.Fill = c;
					dp.PE.Stroke = layer.ChartColorModel.getOutlineColor(i, j, sum[j]);
					result[i][j] = dp;
				}
			}
			return result;
		}

		/// <summary>Keeps the points (no smoothing); marks where each lay.</summary>
		internal static void GetSplinedPoints(DataPoint[] points, float splineTension)
		{
			foreach (DataPoint dp in points)
				if (dp != null)
					dp.TransposedPoint = dp.point;
		}

		/// <summary>The values of the primitives, with the indices of the empty ones.</summary>
		protected internal virtual InterpolateValuesEventArgs InterpolateValues(PrimitiveCollection primitives, Type type, int arrayWidth)
		{
			InterpolateValuesEventArgs args = new InterpolateValuesEventArgs();
			args.Type = type;
			args.Values = new object[primitives.Count];
			ArrayList nulls = new ArrayList();
			for (int i = 0; i < primitives.Count; i++)
			{
				if (primitives[i] == null || primitives[i].Value == null)
					nulls.Add(i);
				else
					args.Values.SetValue(primitives[i].Value, i);
			}
			args.NullValueIndices = (int[])nulls.ToArray(typeof(int));
			return args;
		}

		/// <summary>Linear interpolation between the nearest values on both sides of each gap.</summary>
		protected Array InterpolateSimple(InterpolateValuesEventArgs args)
		{
			Array values = args.Values;
			int n = values.Length;
			object[] result = new object[n];
			for (int i = 0; i < n; i++)
				result[i] = values.GetValue(i);
			foreach (int idx in args.NullValueIndices)
			{
				int lo = idx - 1;
				while (lo >= 0 && result[lo] == null) lo--;
				int hi = idx + 1;
				while (hi < n && values.GetValue(hi) == null) hi++;
				double v;
				if (lo >= 0 && hi < n)
				{
					double a = Convert.ToDouble(result[lo]);
					double b = Convert.ToDouble(values.GetValue(hi));
					v = a + (b - a) * (idx - lo) / (double)(hi - lo);
				}
				else if (lo >= 0)
					v = Convert.ToDouble(result[lo]);
				else if (hi < n)
					v = Convert.ToDouble(values.GetValue(hi));
				else
					v = 0;
				result[idx] = v;
			}
			return result;
		}

		/// <summary>Writes a chart text at a data point.</summary>
		internal virtual void putText(DataPoint dataPoint, SceneGraph scene, ChartTextAppearance chartTextAppearance)
		{
			chartCore.Environment[DefaultConstants.ENV_DATA_VALUE] = dataPoint.Value;
			string text = LabelFormatter.replaceKeywords(chartCore.Environment, chartTextAppearance.ItemFormatString);
			LabelStyle style = new LabelStyle();
			style.Font = chartTextAppearance.ChartTextFont;
			style.FontColor = chartTextAppearance.FontColor;
			style.HorizontalAlign = chartTextAppearance.HorizontalAlign;
			style.VerticalAlign = chartTextAppearance.VerticalAlign;
			scene.Add(new Text(dataPoint.point, text, style));
		}
	}
}
