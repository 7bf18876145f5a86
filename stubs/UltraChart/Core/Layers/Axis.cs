// Stand-in for the axes of the UltraChart engine (Infragistics.UltraChart.Core.Layers: IAdvanceAxis,
// Axis, NumericAxis): map data values to pixels for the layers and draw the axis line, ticks and labels.
using System;
using System.Collections;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Position;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Data;

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>Range and window of an axis that a layer may set.</summary>
	public interface IScrollScaleWindow
	{
		object Minimum { get; set; }
		object Maximum { get; set; }
		object WindowMinimum { get; set; }
		object WindowMaximum { get; set; }
	}

	/// <summary>Maps values of the shown window to pixels.</summary>
	public interface IMapWindow
	{
		double Map(object value);
		object MapInverse(double pixel);
		bool ItemVisible(object value);
	}

	/// <summary>What a layer maps its values with.</summary>
	public interface IAdvanceAxis : IScrollScaleWindow, IMapWindow
	{
		double MapMinimum { get; set; }
		double MapMaximum { get; set; }
		double MapRange { get; }
		object WindowRange { get; }
		object TotalRange { get; }
		object Zero { get; }
		AxisRangeType RangeType { get; set; }
		object RangeMin { get; set; }
		object RangeMax { get; set; }
		string Path { get; set; }
	}

	[Flags]
	public enum AxisStyle
	{
		None = 0, OrientationHorizontal = 1, OrientationVertical = 2, MajorGridLineVisible = 4, MinorGridLineVisible = 8,
		MajorTickVisible = 16, MinorTickVisible = 32, MajorLabelVisible = 64, LineVisible = 128
	}

	public enum LinearAxisType { NumericData, GroupBy }

	/// <summary>Base of the axes: a ruler plus the drawing settings of line, grid and labels.</summary>
	public abstract class Axis : Layer, IAdvanceAxis
	{
		/// <summary>The appearance of each axis number.</summary>
		public static ChartAppearanceTypes[] mapping = new ChartAppearanceTypes[] {
			ChartAppearanceTypes.AxisX, ChartAppearanceTypes.AxisY, ChartAppearanceTypes.AxisZ,
			ChartAppearanceTypes.AxisX2, ChartAppearanceTypes.AxisY2, ChartAppearanceTypes.AxisZ2 };

		protected AxisNumber axisNumber;
		protected AxisStyle drawingStyle = AxisStyle.LineVisible | AxisStyle.MajorTickVisible | AxisStyle.MajorLabelVisible | AxisStyle.MajorGridLineVisible;
		public Point startPoint;
		public Point endPoint;
		public Point axisLineStart;
		public Point axisLineEnd;
		protected int span_1;
		protected int span_2;
		protected LineStyle minorGridLineStyle = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Dot);
		protected LineStyle majorGridLineStyle = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Dot);
		protected Color minorGridLineColor = Color.LightGray;
		protected Color majorGridLineColor = Color.Gainsboro;
		protected int minorGridLineThickness = 1;
		protected int majorGridLineThickness = 1;
		public int LabelDx = 0;
		public int LabelDy = 0;
		public LabelStyle MajorLabelStyle = new LabelStyle();
		public string MajorLabelFormat = "<DATA_VALUE:00.##>";
		public bool ShowScrollbar = false;
		private AxisRangeType m_RangeType = AxisRangeType.Automatic;
		private object m_RangeMin = 0.0;
		private object m_RangeMax = 0.0;
		private double[] m_ItemPositions = null;
		private string[] m_ItemLabels = null;
		protected IChartData data = null;

		public Axis(IChartComponent component, ChartCore core, AxisNumber axisNumber) : base(component, core)
		{
			this.axisNumber = axisNumber;
			if (axisNumber == AxisNumber.X_Axis || axisNumber == AxisNumber.X2_Axis)
				addStyle(AxisStyle.OrientationHorizontal);
			else
				addStyle(AxisStyle.OrientationVertical);
		}

		public AxisNumber AxisNumber { get { return axisNumber; } }
		public object Zero { get { return 0.0; } }
		public AxisRangeType RangeType { get { return m_RangeType; } set { m_RangeType = value; } }
		public object RangeMin { get { return m_RangeMin; } set { m_RangeMin = value; } }
		public object RangeMax { get { return m_RangeMax; } set { m_RangeMax = value; } }

		public abstract double IntervalPercentageWindow { get; set; }
		public abstract double IntervalPercentageTotal { get; set; }
		public abstract void IntervalCountWindow(int n);
		public abstract void IntervalCountTotal(int n);
		public abstract void IntervalFit(double totalWidth, double itemWidth);
		public abstract object WindowInterval { get; set; }
		public abstract object Minimum { get; set; }
		public abstract object Maximum { get; set; }
		public abstract double MapMinimum { get; set; }
		public abstract double MapRange { get; }
		public abstract double MapMaximum { get; set; }
		public abstract object WindowMinimum { get; set; }
		public abstract object WindowMaximum { get; set; }
		public abstract object WindowRange { get; }
		public abstract object TotalRange { get; }
		public abstract double Map(object d_i);
		public abstract object MapInverse(double m_i);
		public abstract bool ItemVisible(object d_i);
		public abstract NumericAxisType RulerType { get; set; }

		public void SetData(IChartData data)
		{
			this.data = data;
		}

		public void addStyle(AxisStyle style)
		{
			drawingStyle |= style;
		}

		public void setStyle(AxisStyle style)
		{
			drawingStyle = style;
		}

		public void removeStyle(AxisStyle style)
		{
			drawingStyle &= ~style;
		}

		/// <summary>Labels at given values instead of numbered ticks (the items of the data).</summary>
		public void SetItemLabels(double[] positions, string[] labels)
		{
			m_ItemPositions = positions;
			m_ItemLabels = labels;
		}

		public override ChartAppearance GetAppearance()
		{
			return component != null ? component.GetChartAppearance(mapping[(int)axisNumber]) : null;
		}

		/// <summary>The axis beside the chart area: the line, plus a label at each item or tick.</summary>
		public override void SetBounds(Rectangle bounds)
		{
			base.SetBounds(bounds);
			if ((drawingStyle & AxisStyle.OrientationHorizontal) > 0)
			{
				startPoint = axisLineStart = new Point(bounds.Left, bounds.Bottom);
				endPoint = axisLineEnd = new Point(bounds.Right, bounds.Bottom);
				span_1 = bounds.Top;
				span_2 = bounds.Bottom;
				MapMinimum = bounds.Left;
				MapMaximum = bounds.Right;
			}
			else
			{
				startPoint = axisLineStart = new Point(bounds.Left, bounds.Bottom);
				endPoint = axisLineEnd = new Point(bounds.Left, bounds.Top);
				span_1 = bounds.Left;
				span_2 = bounds.Right;
				MapMinimum = bounds.Bottom;
				MapMaximum = bounds.Top;
			}
		}

		public override void FillSceneGraph(SceneGraph scene)
		{
			bool horizontal = (drawingStyle & AxisStyle.OrientationHorizontal) > 0;
			Line axisLine = new Line(axisLineStart, axisLineEnd);
			axisLine.PE.Stroke = Color.Black;
			axisLine.Path = Path;
			scene.Add(axisLine);

			ArrayList values = new ArrayList();
			ArrayList labels = new ArrayList();
			if (m_ItemPositions != null)
			{
				for (int i = 0; i < m_ItemPositions.Length; i++)
				{
					values.Add(m_ItemPositions[i]);
					labels.Add(m_ItemLabels[i]);
				}
			}
			else
			{
				double lo = Convert.ToDouble(WindowMinimum);
				double hi = Convert.ToDouble(WindowMaximum);
				double step = NiceStep(hi - lo);
				for (double v = Math.Ceiling(lo / step) * step; v <= hi + step * 1e-6; v += step)
				{
					chartCore.Environment[DefaultConstants.ENV_DATA_VALUE] = v;
					values.Add(v);
					labels.Add(LabelFormatter.replaceKeywords(chartCore.Environment, MajorLabelFormat));
				}
			}

			for (int i = 0; i < values.Count; i++)
			{
				int m = (int)Math.Round(Map(values[i]));
				Point tick1 = horizontal ? new Point(m, axisLineStart.Y) : new Point(axisLineStart.X - 4, m);
				Point tick2 = horizontal ? new Point(m, axisLineStart.Y + 4) : new Point(axisLineStart.X, m);
				if ((drawingStyle & AxisStyle.MajorGridLineVisible) > 0 && !horizontal)
				{
					Line grid = new Line(new Point(span_1, m), new Point(span_2, m));
					grid.lineStyle = majorGridLineStyle;
					grid.PE.Stroke = majorGridLineColor;
					grid.Path = Path + ".GridLines";
					scene.Add(grid);
				}
				if ((drawingStyle & AxisStyle.MajorTickVisible) > 0)
				{
					Line tick = new Line(tick1, tick2);
					tick.PE.Stroke = Color.Black;
					scene.Add(tick);
				}
				if ((drawingStyle & AxisStyle.MajorLabelVisible) > 0)
				{
					LabelStyle style = MajorLabelStyle.Clone();
					Point at;
					if (horizontal)
					{
						style.VerticalAlign = StringAlignment.Near;
						at = new Point(m + LabelDx, tick2.Y + 2 + LabelDy);
					}
					else
					{
						style.HorizontalAlign = StringAlignment.Far;
						at = new Point(tick1.X - 2 + LabelDx, m + LabelDy);
					}
					Text text = new Text(at, (string)labels[i], style);
					text.Path = Path;
					scene.Add(text);
				}
			}
		}

		/// <summary>A step of 1, 2 or 5 times a power of ten giving about five ticks.</summary>
		private static double NiceStep(double range)
		{
			if (range <= 0)
				return 1;
			double raw = range / 5;
			double pow = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double f = raw / pow;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * pow;
		}

		/// <summary>The point at a radius and angle (radians) around a centre.</summary>
		public static Point angularToCartesian(Point center, double radius, double angle)
		{
			return new Point((int)Math.Round(center.X + radius * Math.Cos(angle)), (int)Math.Round(center.Y + radius * Math.Sin(angle)));
		}

		/// <summary>The pixel of (x, y) in the plane from planeUL to planeBR, y growing upwards.</summary>
		public static Point dataToPointLinearPlane(double xMin, double xMax, double yMin, double yMax, Point planeUL, Point planeBR, double x, double y)
		{
			double xr = xMax - xMin == 0 ? 1 : xMax - xMin;
			double yr = yMax - yMin == 0 ? 1 : yMax - yMin;
			int px = (int)Math.Round(planeUL.X + (x - xMin) / xr * (planeBR.X - planeUL.X));
			int py = (int)Math.Round(planeBR.Y - (y - yMin) / yr * (planeBR.Y - planeUL.Y));
			return new Point(px, py);
		}
	}

	/// <summary>An axis of numbers (or of item positions) over a linear ruler.</summary>
	public class NumericAxis : Axis
	{
		private NumericRuler ruler = new NumericRuler();
		private LinearAxisType m_Type;

		public NumericAxis(IChartComponent component, ChartCore core, AxisNumber axisNumber, LinearAxisType type)
			: base(component, core, axisNumber)
		{
			m_Type = type;
		}

		public override double IntervalPercentageWindow { get { return 0; } set { } }
		public override double IntervalPercentageTotal { get { return 0; } set { } }
		public override void IntervalCountWindow(int n) { }
		public override void IntervalCountTotal(int n) { }
		public override void IntervalFit(double totalWidth, double itemWidth) { }
		public override object WindowInterval { get { return 0; } set { } }
		public override object Minimum { get { return ruler.Minimum; } set { ruler.Minimum = value; } }
		public override object Maximum { get { return ruler.Maximum; } set { ruler.Maximum = value; } }
		public override double MapMinimum { get { return ruler.MapMinimum; } set { ruler.MapMinimum = value; } }
		public override double MapRange { get { return ruler.MapRange; } }
		public override double MapMaximum { get { return ruler.MapMaximum; } set { ruler.MapMaximum = value; } }
		public override object WindowMinimum { get { return ruler.WindowMinimum; } set { ruler.WindowMinimum = value; } }
		public override object WindowMaximum { get { return ruler.WindowMaximum; } set { ruler.WindowMaximum = value; } }
		public override object WindowRange { get { return ruler.WindowRange; } }
		public override object TotalRange { get { return ruler.TotalRange; } }
		public override double Map(object d_i) { return ruler.Map(d_i); }
		public override object MapInverse(double m_i) { return ruler.MapInverse(m_i); }
		public override bool ItemVisible(object d_i) { return ruler.ItemVisible(d_i); }
		public override NumericAxisType RulerType { get { return ruler.RulerType; } set { ruler.RulerType = value; } }
	}
}
