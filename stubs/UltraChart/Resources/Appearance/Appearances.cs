// Stand-in for the appearance classes of the UltraChart engine (Infragistics.UltraChart.Resources.Appearance)
// that the chart and the program name: property holders with only the members they use; a change tells the chart.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Events;

namespace Infragistics.UltraChart.Resources.Appearance
{
	public class ColumnChartAppearance : ChartTypeAppearance
	{
		private ChartTextCollection m_ChartText = new ChartTextCollection();
		private NullHandling m_NullHandling = NullHandling.Zero;
		private int m_ColumnSpacing = 0;
		private int m_SeriesSpacing = 1;

		public ColumnChartAppearance()
		{
		}

		public ColumnChartAppearance(IChartComponent component) : base(component)
		{
		}

		public ChartTextCollection ChartText
		{
			get { return m_ChartText; }
			set { m_ChartText = value; UpdateAll(false, true); }
		}

		public NullHandling NullHandling
		{
			get { return m_NullHandling; }
			set { m_NullHandling = value; UpdateAll(false, true); }
		}

		public int ColumnSpacing
		{
			get { return m_ColumnSpacing; }
			set { m_ColumnSpacing = value; UpdateAll(false, true); }
		}

		public int SeriesSpacing
		{
			get { return m_SeriesSpacing; }
			set { m_SeriesSpacing = value; UpdateAll(false, true); }
		}
	}

	public class BarChartAppearance : ChartTypeAppearance
	{
		private ChartTextCollection m_ChartText = new ChartTextCollection();
		private NullHandling m_NullHandling = NullHandling.Zero;
		private int m_BarSpacing = 0;
		private int m_SeriesSpacing = 1;

		public BarChartAppearance()
		{
		}

		public BarChartAppearance(IChartComponent component) : base(component)
		{
		}

		public ChartTextCollection ChartText
		{
			get { return m_ChartText; }
			set { m_ChartText = value; UpdateAll(false, true); }
		}

		public NullHandling NullHandling
		{
			get { return m_NullHandling; }
			set { m_NullHandling = value; UpdateAll(false, true); }
		}

		public int BarSpacing
		{
			get { return m_BarSpacing; }
			set { m_BarSpacing = value; UpdateAll(false, true); }
		}

		public int SeriesSpacing
		{
			get { return m_SeriesSpacing; }
			set { m_SeriesSpacing = value; UpdateAll(false, true); }
		}
	}

	public class LineChartAppearance : ChartTypeAppearance
	{
		private ChartTextCollection m_ChartText = new ChartTextCollection();
		private NullHandling m_NullHandling = NullHandling.Zero;
		private int m_Thickness = 2;
		private LineDrawStyle m_DrawStyle = LineDrawStyle.Solid;
		private LineCapStyle m_StartStyle = LineCapStyle.NoAnchor;
		private LineCapStyle m_EndStyle = LineCapStyle.NoAnchor;
		private bool m_MidPointAnchors = false;
		private bool m_HighLightLines = false;

		public LineChartAppearance()
		{
		}

		public LineChartAppearance(IChartComponent component) : base(component)
		{
		}

		public ChartTextCollection ChartText
		{
			get { return m_ChartText; }
			set { m_ChartText = value; UpdateAll(false, true); }
		}

		public NullHandling NullHandling
		{
			get { return m_NullHandling; }
			set { m_NullHandling = value; UpdateAll(false, true); }
		}

		public int Thickness
		{
			get { return m_Thickness; }
			set { m_Thickness = value; UpdateAll(false, true); }
		}

		public LineDrawStyle DrawStyle
		{
			get { return m_DrawStyle; }
			set { m_DrawStyle = value; UpdateAll(false, true); }
		}

		public LineCapStyle StartStyle
		{
			get { return m_StartStyle; }
			set { m_StartStyle = value; UpdateAll(false, true); }
		}

		public LineCapStyle EndStyle
		{
			get { return m_EndStyle; }
			set { m_EndStyle = value; UpdateAll(false, true); }
		}

		public bool MidPointAnchors
		{
			get { return m_MidPointAnchors; }
			set { m_MidPointAnchors = value; UpdateAll(false, true); }
		}

		public bool HighLightLines
		{
			get { return m_HighLightLines; }
			set { m_HighLightLines = value; UpdateAll(false, true); }
		}
	}

	public class AreaChartAppearance : ChartTypeAppearance
	{
		private ChartTextCollection m_ChartText = new ChartTextCollection();
		private NullHandling m_NullHandling = NullHandling.Zero;
		private int m_LineThickness = 1;
		private LineDrawStyle m_LineDrawStyle = LineDrawStyle.Solid;
		private LineCapStyle m_LineStartCapStyle = LineCapStyle.NoAnchor;
		private LineCapStyle m_LineEndCapStyle = LineCapStyle.NoAnchor;
		private bool m_MidPointAnchors = false;

		public AreaChartAppearance()
		{
		}

		public AreaChartAppearance(IChartComponent component) : base(component)
		{
		}

		public ChartTextCollection ChartText
		{
			get { return m_ChartText; }
			set { m_ChartText = value; UpdateAll(false, true); }
		}

		public NullHandling NullHandling
		{
			get { return m_NullHandling; }
			set { m_NullHandling = value; UpdateAll(false, true); }
		}

		public int LineThickness
		{
			get { return m_LineThickness; }
			set { m_LineThickness = value; UpdateAll(false, true); }
		}

		public LineDrawStyle LineDrawStyle
		{
			get { return m_LineDrawStyle; }
			set { m_LineDrawStyle = value; UpdateAll(false, true); }
		}

		public LineCapStyle LineStartCapStyle
		{
			get { return m_LineStartCapStyle; }
			set { m_LineStartCapStyle = value; UpdateAll(false, true); }
		}

		public LineCapStyle LineEndCapStyle
		{
			get { return m_LineEndCapStyle; }
			set { m_LineEndCapStyle = value; UpdateAll(false, true); }
		}

		public bool MidPointAnchors
		{
			get { return m_MidPointAnchors; }
			set { m_MidPointAnchors = value; UpdateAll(false, true); }
		}
	}

	public class SplineAreaChartAppearance : AreaChartAppearance
	{
		private float m_SplineTension = DefaultConstants.D_SplineChartSplineTension;

		public SplineAreaChartAppearance()
		{
		}

		public SplineAreaChartAppearance(IChartComponent component) : base(component)
		{
		}

		public float SplineTension
		{
			get { return m_SplineTension; }
			set { m_SplineTension = value; UpdateAll(false, true); }
		}
	}

	public class SplineChartAppearance : LineChartAppearance
	{
		private float m_SplineTension = DefaultConstants.D_SplineChartSplineTension;

		public SplineChartAppearance()
		{
		}

		public SplineChartAppearance(IChartComponent component) : base(component)
		{
		}

		public float SplineTension
		{
			get { return m_SplineTension; }
			set { m_SplineTension = value; UpdateAll(false, true); }
		}
	}

	public class ParetoChartAppearance : ChartTypeAppearance
	{
		private NullHandling m_NullHandling = NullHandling.Zero;
		private PaintElement m_LinePE = new PaintElement(Color.Black);
		private LineStyle m_LineStyle = new LineStyle();

		public ParetoChartAppearance()
		{
		}

		public ParetoChartAppearance(IChartComponent component) : base(component)
		{
		}

		public NullHandling NullHandling
		{
			get { return m_NullHandling; }
			set { m_NullHandling = value; UpdateAll(false, true); }
		}

		public PaintElement LinePE
		{
			get { return m_LinePE; }
			set { m_LinePE = value; UpdateAll(false, true); }
		}

		public LineStyle LineStyle
		{
			get { return m_LineStyle; }
			set { m_LineStyle = value; UpdateAll(false, true); }
		}
	}

	public class ColumnLineChartAppearance : ChartTypeAppearance
	{
		public ColumnLineChartAppearance()
		{
		}

		public ColumnLineChartAppearance(IChartComponent component) : base(component)
		{
			m_Column = new ColumnChartAppearance(component);
			m_Line = new LineChartAppearance(component);
		}

		private ColumnChartAppearance m_Column = new ColumnChartAppearance();
		private LineChartAppearance m_Line = new LineChartAppearance();

		public ColumnChartAppearance Column { get { return m_Column; } }
		public LineChartAppearance Line { get { return m_Line; } }
	}

	public class ScatterLineAppearance : ChartTypeAppearance
	{
		public ScatterLineAppearance()
		{
		}

		public ScatterLineAppearance(IChartComponent component) : base(component)
		{
			m_Line = new LineChartAppearance(component);
		}

		private LineChartAppearance m_Line = new LineChartAppearance();

		public LineChartAppearance Line { get { return m_Line; } }
	}

	public class BarChart3DAppearance : ChartTypeAppearance
	{
		public BarChart3DAppearance()
		{
		}

		public BarChart3DAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class ColumnChart3DAppearance : ChartTypeAppearance
	{
		public ColumnChart3DAppearance()
		{
		}

		public ColumnChart3DAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class BubbleChartAppearance : ChartTypeAppearance
	{
		public BubbleChartAppearance()
		{
		}

		public BubbleChartAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class CandleChartAppearance : ChartTypeAppearance
	{
		public CandleChartAppearance()
		{
		}

		public CandleChartAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class DoughnutChartAppearance : ChartTypeAppearance
	{
		public DoughnutChartAppearance()
		{
		}

		public DoughnutChartAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class HeatMapChartAppearance : ChartTypeAppearance
	{
		public HeatMapChartAppearance()
		{
		}

		public HeatMapChartAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class PieChartAppearance : ChartTypeAppearance
	{
		public PieChartAppearance()
		{
		}

		public PieChartAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class GanttColumnAppearance : ChartAppearance
	{
		public GanttColumnAppearance()
		{
		}

		public GanttColumnAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class AnnotationsAppearance : ChartAppearance
	{
		public AnnotationsAppearance()
		{
		}

		public AnnotationsAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class EffectsAppearance : ChartAppearance
	{
		public EffectsAppearance()
		{
		}

		public EffectsAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class OverrideAppearance : ChartAppearance
	{
		public OverrideAppearance()
		{
		}

		public OverrideAppearance(IChartComponent component) : base(component)
		{
		}
	}

	public class BorderAppearance : ChartAppearance
	{
		private Color m_Color = Color.Navy;
		private int m_CornerRadius = 0;
		private LineDrawStyle m_DrawStyle = LineDrawStyle.Solid;
		private bool m_Raised = false;
		private int m_Thickness = 1;

		public BorderAppearance()
		{
		}

		public BorderAppearance(IChartComponent component) : base(component)
		{
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; UpdateAll(false, true); }
		}

		public int CornerRadius
		{
			get { return m_CornerRadius; }
			set { m_CornerRadius = value; UpdateAll(false, true); }
		}

		public LineDrawStyle DrawStyle
		{
			get { return m_DrawStyle; }
			set { m_DrawStyle = value; UpdateAll(false, true); }
		}

		public bool Raised
		{
			get { return m_Raised; }
			set { m_Raised = value; UpdateAll(false, true); }
		}

		public int Thickness
		{
			get { return m_Thickness; }
			set { m_Thickness = value; UpdateAll(false, true); }
		}
	}

	public class StackAppearance : ChartAppearance
	{
		private StackStyle m_StackStyle = StackStyle.Normal;

		public StackAppearance()
		{
		}

		public StackAppearance(IChartComponent component) : base(component)
		{
		}

		public StackStyle StackStyle
		{
			get { return m_StackStyle; }
			set { m_StackStyle = value; UpdateAll(false, true); }
		}
	}

	public class View3DAppearance : ChartAppearance
	{
		private float m_Scale = 100f;
		private float m_XRotation = 0f;
		private float m_YRotation = 0f;

		public View3DAppearance()
		{
		}

		public View3DAppearance(IChartComponent component) : base(component)
		{
		}

		public float Scale
		{
			get { return m_Scale; }
			set { m_Scale = value; UpdateAll(false, true); }
		}

		public float XRotation
		{
			get { return m_XRotation; }
			set { m_XRotation = value; UpdateAll(false, true); }
		}

		public float YRotation
		{
			get { return m_YRotation; }
			set { m_YRotation = value; UpdateAll(false, true); }
		}
	}

	public class LegendAppearance : ChartAppearance
	{
		private bool m_Visible = false;
		private LegendLocation m_Location = LegendLocation.Right;

		public LegendAppearance()
		{
		}

		public LegendAppearance(IChartComponent component) : base(component)
		{
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; UpdateAll(false, true); }
		}

		public LegendLocation Location
		{
			get { return m_Location; }
			set { m_Location = value; UpdateAll(false, true); }
		}
	}

	public class ColorAppearance : ChartAppearance
	{
		private ChartAppearance m_Skin = null;
		private byte m_AlphaLevel = 255;
		private Color m_ColorBegin = Color.SteelBlue;
		private Color m_ColorEnd = Color.DarkOrange;
		private Color[] m_CustomPalette = null;
		private ColorModels m_ModelStyle = ColorModels.CustomLinear;

		public byte AlphaLevel { get { return m_AlphaLevel; } set { m_AlphaLevel = value; UpdateAll(false, true); } }
		public Color ColorBegin { get { return m_ColorBegin; } set { m_ColorBegin = value; UpdateAll(false, true); } }
		public Color ColorEnd { get { return m_ColorEnd; } set { m_ColorEnd = value; UpdateAll(false, true); } }
		public Color[] CustomPalette { get { return m_CustomPalette; } set { m_CustomPalette = value; UpdateAll(false, true); } }
		public ColorModels ModelStyle { get { return m_ModelStyle; } set { m_ModelStyle = value; UpdateAll(false, true); } }

		public ColorAppearance()
		{
		}

		public ColorAppearance(IChartComponent component) : base(component)
		{
		}

		public ChartAppearance Skin
		{
			get { return m_Skin; }
			set { m_Skin = value; UpdateAll(false, true); }
		}
	}

	public class DrillDownAppearance : ChartAppearance
	{
		private bool m_Enabled = false;

		public DrillDownAppearance()
		{
		}

		public DrillDownAppearance(IChartComponent component) : base(component)
		{
		}

		/// <summary>Raised when a data element is clicked while drilling is enabled.</summary>
		public event DrillDownEventHandler DrilledDown;

		public void DrillDownHandler(string path, ChartDataEventArgs e)
		{
			if (DrilledDown != null && e != null)
				DrilledDown(this, e);
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; UpdateAll(false, true); }
		}
	}

	public class TitleAppearance : ChartAppearance
	{
		private string m_Text = "";
		private bool m_Visible = true;
		private Font m_Font = DefaultConstants.D_TextFont;
		private Color m_FontColor = Color.Black;
		private StringAlignment m_HorizontalAlign = StringAlignment.Near;
		private int m_Extent = 26;

		public TitleAppearance()
		{
		}

		public TitleAppearance(IChartComponent component) : base(component)
		{
		}

		private TitleLocation m_Location = TitleLocation.Top;
		private TextOrientation m_Orientation = TextOrientation.Horizontal;

		public TitleAppearance(IChartComponent component, TitleLocation location, TextOrientation orientation) : base(component)
		{
			m_Location = location;
			m_Orientation = orientation;
		}

		public TitleLocation Location { get { return m_Location; } }
		public TextOrientation Orientation { get { return m_Orientation; } set { m_Orientation = value; } }

		public void SetTitleLocation(TitleLocation location)
		{
			m_Location = location;
		}

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; UpdateAll(false, true); }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; UpdateAll(false, true); }
		}

		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; UpdateAll(false, true); }
		}

		public Color FontColor
		{
			get { return m_FontColor; }
			set { m_FontColor = value; UpdateAll(false, true); }
		}

		public StringAlignment HorizontalAlign
		{
			get { return m_HorizontalAlign; }
			set { m_HorizontalAlign = value; UpdateAll(false, true); }
		}

		public int Extent
		{
			get { return m_Extent; }
			set { m_Extent = value; UpdateAll(false, true); }
		}
	}

	public class WinTooltipAppearance : ChartAppearance
	{
		private TooltipDisplay m_Display = TooltipDisplay.MouseMove;
		private TooltipStyle m_Format = TooltipStyle.DataValue;
		private string m_FormatString = "<DATA_VALUE:00.##>";
		private bool m_HighlightDataPoint = true;
		private Color m_HighlightFillColor = Color.DimGray;
		private Color m_HighlightOutlineColor = Color.Black;
		private TooltipOverflow m_Overflow = TooltipOverflow.None;
		private object m_TooltipControl = null;
		private bool m_UseControl = true;

		public WinTooltipAppearance()
		{
		}

		public WinTooltipAppearance(IChartComponent component) : base(component)
		{
		}

		public TooltipDisplay Display
		{
			get { return m_Display; }
			set { m_Display = value; UpdateAll(false, true); }
		}

		public TooltipStyle Format
		{
			get { return m_Format; }
			set { m_Format = value; UpdateAll(false, true); }
		}

		public string FormatString
		{
			get { return m_FormatString; }
			set { m_FormatString = value; UpdateAll(false, true); }
		}

		public bool HighlightDataPoint
		{
			get { return m_HighlightDataPoint; }
			set { m_HighlightDataPoint = value; UpdateAll(false, true); }
		}

		public Color HighlightFillColor
		{
			get { return m_HighlightFillColor; }
			set { m_HighlightFillColor = value; UpdateAll(false, true); }
		}

		public Color HighlightOutlineColor
		{
			get { return m_HighlightOutlineColor; }
			set { m_HighlightOutlineColor = value; UpdateAll(false, true); }
		}

		public TooltipOverflow Overflow
		{
			get { return m_Overflow; }
			set { m_Overflow = value; UpdateAll(false, true); }
		}

		public object TooltipControl
		{
			get { return m_TooltipControl; }
			set { m_TooltipControl = value; UpdateAll(false, true); }
		}

		public bool UseControl
		{
			get { return m_UseControl; }
			set { m_UseControl = value; UpdateAll(false, true); }
		}

		private Font m_Font = new Font("Microsoft Sans Serif", 7.8f);
		private PaintElement m_PE = new PaintElement();

		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; UpdateAll(false, true); }
		}

		/// <summary>Fill and outline of the tooltip box.</summary>
		public PaintElement PE
		{
			get { return m_PE; }
			set { m_PE = value; UpdateAll(false, true); }
		}
	}

}
