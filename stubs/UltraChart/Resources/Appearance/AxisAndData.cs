// Stand-in for the axis, grid and data appearances of the UltraChart engine
// (Infragistics.UltraChart.Resources.Appearance): property holders as the chart and the program set them; the data
// appearance turns the bound DataTable into the chart data the layers read.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Data;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>Common settings of the item and series labels of an axis.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AxisLabelAppearanceBase
	{
		private bool m_Visible = true;
		private TextOrientation m_Orientation = TextOrientation.Horizontal;
		private bool m_Flip = false;
		private int m_OrientationAngle = 0;
		private StringAlignment m_HorizontalAlign = StringAlignment.Center;
		private StringAlignment m_VerticalAlign = StringAlignment.Center;
		private Font m_Font = DefaultConstants.D_TextFont;
		private Color m_FontColor = Color.Black;

		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
		public TextOrientation Orientation { get { return m_Orientation; } set { m_Orientation = value; } }
		public bool Flip { get { return m_Flip; } set { m_Flip = value; } }
		public int OrientationAngle { get { return m_OrientationAngle; } set { m_OrientationAngle = value; } }
		public StringAlignment HorizontalAlign { get { return m_HorizontalAlign; } set { m_HorizontalAlign = value; } }
		public StringAlignment VerticalAlign { get { return m_VerticalAlign; } set { m_VerticalAlign = value; } }
		public Font Font { get { return m_Font; } set { m_Font = value; } }
		public Color FontColor { get { return m_FontColor; } set { m_FontColor = value; } }
	}

	public class AxisSeriesLabelAppearance : AxisLabelAppearanceBase
	{
		private AxisSeriesLabelFormat m_Format = AxisSeriesLabelFormat.SeriesLabel;
		private string m_FormatString = "<SERIES_LABEL>";

		public AxisSeriesLabelFormat Format { get { return m_Format; } set { m_Format = value; } }
		public string FormatString { get { return m_FormatString; } set { m_FormatString = value; } }
	}

	public class AxisLabelAppearance : AxisLabelAppearanceBase
	{
		private AxisItemLabelFormat m_ItemFormat = AxisItemLabelFormat.ItemLabel;
		private string m_ItemFormatString = "<ITEM_LABEL>";
		private AxisSeriesLabelAppearance m_SeriesLabels = new AxisSeriesLabelAppearance();

		public AxisItemLabelFormat ItemFormat { get { return m_ItemFormat; } set { m_ItemFormat = value; } }
		public string ItemFormatString { get { return m_ItemFormatString; } set { m_ItemFormatString = value; } }
		public AxisSeriesLabelAppearance SeriesLabels { get { return m_SeriesLabels; } }
	}

	/// <summary>Scroll position (0..1) and scale (shown part, 0..1) of an axis.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ScrollScaleAppearance
	{
		private double m_Scroll = 0;
		private double m_Scale = 1;
		private int m_Height = 10;
		private int m_Width = 15;
		private bool m_Visible = false;

		public double Scroll { get { return m_Scroll; } set { m_Scroll = value; } }
		public double Scale { get { return m_Scale; } set { m_Scale = value; } }
		public int Height { get { return m_Height; } set { m_Height = value; } }
		public int Width { get { return m_Width; } set { m_Width = value; } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GridLinesAppearance
	{
		private bool m_Visible = true;
		private byte m_AlphaLevel = 255;
		private Color m_Color = Color.Gainsboro;
		private LineDrawStyle m_DrawStyle = LineDrawStyle.Dot;
		private int m_Thickness = 1;

		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
		public byte AlphaLevel { get { return m_AlphaLevel; } set { m_AlphaLevel = value; } }
		public Color Color { get { return m_Color; } set { m_Color = value; } }
		public LineDrawStyle DrawStyle { get { return m_DrawStyle; } set { m_DrawStyle = value; } }
		public int Thickness { get { return m_Thickness; } set { m_Thickness = value; } }
	}

	/// <summary>The settings of one axis.</summary>
	public class AxisAppearance : ChartAppearance
	{
		private AxisLabelAppearance m_Labels = new AxisLabelAppearance();
		private ScrollScaleAppearance m_ScrollScale = new ScrollScaleAppearance();
		private GridLinesAppearance m_MajorGridLines = new GridLinesAppearance();
		private bool m_Visible = true;
		private int m_Extent = 40;
		private Color m_LineColor = Color.Black;
		private LineCapStyle m_LineEndCapStyle = LineCapStyle.NoAnchor;
		private AxisRangeType m_RangeType = AxisRangeType.Automatic;
		private double m_RangeMin = 0;
		private double m_RangeMax = 0;
		private AxisTickStyle m_TickmarkStyle = AxisTickStyle.Percentage;
		private double m_TickmarkInterval = 0;
		private NumericAxisType m_NumericAxisType = NumericAxisType.Linear;

		public AxisAppearance()
		{
		}

		public AxisAppearance(IChartComponent component) : base(component)
		{
		}

		public AxisLabelAppearance Labels { get { return m_Labels; } }
		public ScrollScaleAppearance ScrollScale { get { return m_ScrollScale; } }
		public GridLinesAppearance MajorGridLines { get { return m_MajorGridLines; } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; UpdateAll(false, true); } }
		public int Extent { get { return m_Extent; } set { m_Extent = value; UpdateAll(false, true); } }
		public Color LineColor { get { return m_LineColor; } set { m_LineColor = value; UpdateAll(false, true); } }
		public LineCapStyle LineEndCapStyle { get { return m_LineEndCapStyle; } set { m_LineEndCapStyle = value; UpdateAll(false, true); } }
		public AxisRangeType RangeType { get { return m_RangeType; } set { m_RangeType = value; UpdateAll(false, true); } }
		public double RangeMin { get { return m_RangeMin; } set { m_RangeMin = value; UpdateAll(false, true); } }
		public double RangeMax { get { return m_RangeMax; } set { m_RangeMax = value; UpdateAll(false, true); } }
		public AxisTickStyle TickmarkStyle { get { return m_TickmarkStyle; } set { m_TickmarkStyle = value; UpdateAll(false, true); } }
		public double TickmarkInterval { get { return m_TickmarkInterval; } set { m_TickmarkInterval = value; UpdateAll(false, true); } }
		public NumericAxisType NumericAxisType { get { return m_NumericAxisType; } set { m_NumericAxisType = value; UpdateAll(false, true); } }

		/// <summary>Lets the axis choose its ticks itself (the stand-in axis always does).</summary>
		public void SmartAxisTickmarks(object axis)
		{
		}
	}

	/// <summary>The six axes of the chart.</summary>
	public class ChartGridAppearance : ChartAppearance
	{
		private AxisAppearance[] m_Axes = new AxisAppearance[6];

		public ChartGridAppearance()
			: this(null)
		{
		}

		public ChartGridAppearance(IChartComponent component) : base(component)
		{
			for (int i = 0; i < m_Axes.Length; i++)
				m_Axes[i] = new AxisAppearance(component);
		}

		public override void SetComponent(IChartComponent component)
		{
			base.SetComponent(component);
			foreach (AxisAppearance a in m_Axes)
				a.SetComponent(component);
		}

		public AxisAppearance X { get { return m_Axes[0]; } }
		public AxisAppearance Y { get { return m_Axes[1]; } }
		public AxisAppearance Z { get { return m_Axes[2]; } }
		public AxisAppearance X2 { get { return m_Axes[3]; } }
		public AxisAppearance Y2 { get { return m_Axes[4]; } }
		public AxisAppearance Z2 { get { return m_Axes[5]; } }
	}

	/// <summary>The data source of the chart and how its table is read.</summary>
	public class DataAppearance : ChartAppearance
	{
		private object m_DataSource = null;
		private string m_DataMember = "";
		private bool m_SwapRowsAndColumns = false;
		private int m_RowLabelsColumn = -1;
		private bool m_UseRowLabelsColumn = false;
		private bool m_ZeroAligned = false;
		private bool m_UseMinMax = false;
		private double m_MinValue = double.MinValue;
		private double m_MaxValue = double.MaxValue;
		private EmptyAppearance m_EmptyStyle;
		private IChartData m_ChartData = null;
		private bool m_DataBindCalled = false;
		private bool m_Dirty = false;
		private System.Collections.Hashtable m_Included = new System.Collections.Hashtable();

		public DataAppearance()
			: this(null)
		{
		}

		public DataAppearance(IChartComponent component) : base(component)
		{
			m_EmptyStyle = new EmptyAppearance(component);
		}

		public object DataSource { get { return m_DataSource; } set { m_DataSource = value; m_Dirty = true; m_DataBindCalled = false; } }
		public string DataMember { get { return m_DataMember; } set { m_DataMember = value; m_Dirty = true; } }
		public bool SwapRowsAndColumns { get { return m_SwapRowsAndColumns; } set { m_SwapRowsAndColumns = value; m_Dirty = true; } }
		public int RowLabelsColumn { get { return m_RowLabelsColumn; } set { m_RowLabelsColumn = value; m_Dirty = true; } }
		public bool UseRowLabelsColumn { get { return m_UseRowLabelsColumn; } set { m_UseRowLabelsColumn = value; m_Dirty = true; } }
		public bool ZeroAligned { get { return m_ZeroAligned; } set { m_ZeroAligned = value; m_Dirty = true; } }
		public bool UseMinMax { get { return m_UseMinMax; } set { m_UseMinMax = value; } }
		public double MinValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public double MaxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
		public EmptyAppearance EmptyStyle { get { return m_EmptyStyle; } set { m_EmptyStyle = value; } }

		/// <summary>Includes a column of the source in the chart, or leaves it out.</summary>
		public void IncludeColumn(int column, bool include)
		{
			m_Included[column] = include;
			m_Dirty = true;
		}

		public void IncludeColumn(string column, bool include)
		{
			DataTable t = Table;
			if (t != null && t.Columns.Contains(column))
				IncludeColumn(t.Columns.IndexOf(column), include);
		}

		private DataTable Table
		{
			get
			{
				DataTable t = m_DataSource as DataTable;
				DataSet ds = m_DataSource as DataSet;
				if (t == null && ds != null && ds.Tables.Count > 0)
					t = m_DataMember != null && ds.Tables.Contains(m_DataMember) ? ds.Tables[m_DataMember] : ds.Tables[0];
				DataView v = m_DataSource as DataView;
				if (t == null && v != null)
					t = v.ToTable();
				return t;
			}
		}

		/// <summary>Reads the source into the chart data.</summary>
		public void DataBind()
		{
			DataTable t = Table;
			m_ChartData = null;
			if (t != null)
			{
				int labels = m_UseRowLabelsColumn || m_RowLabelsColumn >= 0 ? Math.Max(0, m_RowLabelsColumn) : -1;
				DataTableChartData data = new DataTableChartData(t, labels, m_SwapRowsAndColumns);
				foreach (int c in m_Included.Keys)
					data.IncludeColumn(c, (bool)m_Included[c]);
				data.SetZeroAlignment(m_ZeroAligned);
				m_ChartData = data;
			}
			m_DataBindCalled = true;
			m_Dirty = false;
			if (component != null)
				component.Invalidate(CacheLevel.LayerLevelCache);
		}

		/// <summary>The data the layers read (bound on first use).</summary>
		public IChartData ChartData
		{
			get
			{
				if (m_ChartData == null || m_Dirty)
					DataBind();
				return m_ChartData;
			}
		}

		public bool GetDataBindCalled() { return m_DataBindCalled; }
		public bool IsDirty() { return m_Dirty; }
		public void SetDirty(bool dirty) { m_Dirty = dirty; }
	}
}
