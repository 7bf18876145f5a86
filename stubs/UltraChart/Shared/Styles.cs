// Stand-in for the style enumerations and the line and label styles of the UltraChart engine
// (Infragistics.UltraChart.Shared.Styles), written from what the chart and the program use.
using System;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.UltraChart.Shared.Styles
{
	/// <summary>Chart types; the numbers are the slots UltraChart keeps their appearances in.</summary>
	public enum ChartType
	{
		ColumnChart = 0, BarChart = 1, AreaChart = 2, LineChart = 3, PieChart = 4, BubbleChart = 5,
		ScatterChart = 6, HeatMapChart = 7, BarChart3D = 8, ColumnChart3D = 9, StackLineChart = 10,
		NoAxisVertLineChart = 11, HeatMapChart3D = 12, Pie3DChart = 13, CandleChart = 14, StackBarChart = 15,
		StackColumnChart = 16, StackAreaChart = 17, ProbabilityChart = 18, RadarChart = 19, DoughnutChart = 20,
		SplineChart = 21, SplineAreaChart = 22, ColumnLineChart = 23, ScatterLineChart = 24,
		Stack3DBarChart = 25, Stack3DColumnChart = 26, GanttChart = 27, PolarChart = 28, ParetoChart = 29,
		StepAreaChart = 30, StepLineChart = 31, SteppedArea = StepAreaChart, StepLine = StepLineChart, StackSplineChart = 32, StackSplineAreaChart = 33
	}

	public enum NullHandling { Zero, DontPlot, InterpolateSimple, InterpolateCustom, Interpolate = InterpolateSimple }
	public enum StackStyle { Normal, Stacked = Normal, Complete, Normalized = Complete, Overlay }
	public enum SymbolIcon { None, Circle, Diamond, Square, Triangle, X, Character, Custom, Random }
	/// <summary>Where a label is drawn (environment key LABEL_RENDER_LOCATION).</summary>
	public enum LabelRenderLocation { Axis, Chart, Legend, Tooltip }

	/// <summary>The symbol icons under the name the step line layer compares them with.</summary>
	public sealed class IconStyle
	{
		public const SymbolIcon None = SymbolIcon.None;
		public const SymbolIcon Character = SymbolIcon.Character;
		public const SymbolIcon Custom = SymbolIcon.Custom;

		private IconStyle()
		{
		}
	}

	/// <summary>The symbol icons under the name the column layer compares them with.</summary>
	public sealed class PointIcon
	{
		public const SymbolIcon None = SymbolIcon.None;
		public const SymbolIcon X = SymbolIcon.X;
		public const SymbolIcon Character = SymbolIcon.Character;
		public const SymbolIcon Custom = SymbolIcon.Custom;

		private PointIcon()
		{
		}
	}
	public enum SymbolIconSize { Auto, Small, Medium, Large }
	public enum LineDrawStyle { Solid, Dash, Dot, DashDot, DashDotDot }
	public enum LineCapStyle { NoAnchor, Flat, Round, Square, Triangle, ArrowAnchor, DiamondAnchor, RoundAnchor, SquareAnchor, Butted }
	public enum ImageFitStyle { Centered, StretchedFit, Tiled }
	public enum LegendEmptyDisplayType { PE, Visible, DisplayEmpty }
	public enum AngleUnit { Degrees, Radians }
	public enum NumericAxisType { Linear, Logarithmic }
	public enum AxisNumber { X_Axis = 0, Y_Axis = 1, Z_Axis = 2, X2_Axis = 3, Y2_Axis = 4, Z2_Axis = 5 }
	public enum AxisRangeType { Automatic, Custom, Dynamic }
	public enum PaintElementType { None, SolidFill, Gradient, Hatch, Image, Texture, CustomBrush }
	public enum GradientStyle { None, Horizontal, Vertical, Raise }
	public enum TitleLocation { Top, Left, Right, Bottom }
	public enum TextOrientation { Horizontal, VerticalLeftFacing, VerticalRightFacing, HorizontalLeftFacing, LeftFacing60, Custom }
	public enum LegendLocation { Top, Bottom, Left, Right }
	public enum AxisTickStyle { Smart, Percentage, DataInterval }
	public enum AxisItemLabelFormat { None, DataValue, ItemLabel, Custom }
	public enum AxisSeriesLabelFormat { None, DataValue, SeriesLabel, Custom }
	public enum TooltipDisplay { Never, None = Never, MouseMove, MouseClick }
	public enum TooltipStyle { DataValue, CustomDisplay }
	public enum TooltipOverflow { None, ClientArea, ChartArea, FlipOnBounds, Hidden }
	public enum ColorModels { LinearRange, CustomLinear, CustomSkinLinear, CustomRandom, PureRandom, Grayscale }
	public enum CacheLevel { ImageLevelCache, SceneGraphLevelCache, LayerLevelCache, AdornmentLayerCache }

	/// <summary>Which parts a primitive takes part in (drawn outline, hit tests, tooltips, ...).</summary>
	[Flags]
	public enum PCaps
	{
		None = 0, Root = 1, Leaf = 2, Outline = 4, HitTest = 8, Tooltip = 16, Skin = 32, Line = 64,
		InteractionPrimitive = 128, PCaps_Super_X = 256, PCaps_Super_XE = 512,
		All = Root | Leaf | Outline | HitTest | Tooltip
	}

	/// <summary>How a line is drawn: dash style and end caps.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LineStyle : ICloneable
	{
		private LineCapStyle m_StartStyle = LineCapStyle.NoAnchor;
		private LineCapStyle m_EndStyle = LineCapStyle.NoAnchor;
		private LineDrawStyle m_DrawStyle = LineDrawStyle.Solid;
		private bool m_MidPointAnchors = false;

		public LineStyle()
		{
		}

		public LineStyle(LineCapStyle startStyle, LineCapStyle endStyle, LineDrawStyle drawStyle)
		{
			m_StartStyle = startStyle;
			m_EndStyle = endStyle;
			m_DrawStyle = drawStyle;
		}

		public LineCapStyle StartStyle { get { return m_StartStyle; } set { m_StartStyle = value; } }
		public LineCapStyle EndStyle { get { return m_EndStyle; } set { m_EndStyle = value; } }
		public LineDrawStyle DrawStyle { get { return m_DrawStyle; } set { m_DrawStyle = value; } }
		public bool MidPointAnchors { get { return m_MidPointAnchors; } set { m_MidPointAnchors = value; } }

		public LineStyle Clone()
		{
			return (LineStyle)this.MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>True when it differs from a new line style.</summary>
		public bool ShouldSerialize()
		{
			return m_StartStyle != LineCapStyle.NoAnchor || m_EndStyle != LineCapStyle.NoAnchor
				|| m_DrawStyle != LineDrawStyle.Solid || m_MidPointAnchors;
		}
	}

	/// <summary>How a text is drawn: font, colour, alignment, orientation.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LabelStyle : ICloneable
	{
		public object component = null;
		private object m_Parent = null;
		private string m_PropertyName = null;
		private Font m_Font = new Font("Microsoft Sans Serif", 7.8f);
		private Color m_FontColor = Color.Black;
		private StringAlignment m_HorizontalAlign = StringAlignment.Center;
		private StringAlignment m_VerticalAlign = StringAlignment.Center;
		private TextOrientation m_Orientation = TextOrientation.Horizontal;
		private int m_RotationAngle = 0;
		private bool m_Flip = false;
		private bool m_WrapText = false;
		private bool m_ClipText = true;
		private bool m_Trimming = false;

		public LabelStyle()
		{
		}

		public Font Font { get { return m_Font; } set { m_Font = value; } }
		public Color FontColor { get { return m_FontColor; } set { m_FontColor = value; } }
		public StringAlignment HorizontalAlign { get { return m_HorizontalAlign; } set { m_HorizontalAlign = value; } }
		public StringAlignment VerticalAlign { get { return m_VerticalAlign; } set { m_VerticalAlign = value; } }
		public TextOrientation Orientation { get { return m_Orientation; } set { m_Orientation = value; } }
		public int RotationAngle { get { return m_RotationAngle; } set { m_RotationAngle = value; } }
		public bool Flip { get { return m_Flip; } set { m_Flip = value; } }
		public bool WrapText { get { return m_WrapText; } set { m_WrapText = value; } }
		public bool ClipText { get { return m_ClipText; } set { m_ClipText = value; } }
		public bool Trimming { get { return m_Trimming; } set { m_Trimming = value; } }

		public void SetParentAppearance(object parent)
		{
			m_Parent = parent;
		}

		public void SetParentProperty(string propertyName)
		{
			m_PropertyName = propertyName;
		}

		public LabelStyle Clone()
		{
			return (LabelStyle)this.MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}
	}
}
