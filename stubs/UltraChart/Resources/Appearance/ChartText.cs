// Stand-in for the chart text and spline appearances of the UltraChart engine
// (Infragistics.UltraChart.Resources.Appearance): texts written at chosen data cells.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>A text shown at the data cells of a row and column (-1: every row or column).</summary>
	public class ChartTextAppearance : ChartAppearance
	{
		private int m_Row = -1;
		private int m_Column = -1;
		private bool m_Visible = false;
		private string m_ItemFormatString = "<DATA_VALUE:00.##>";
		private Font m_ChartTextFont = DefaultConstants.D_TextFont;
		private Color m_FontColor = Color.Black;
		private StringAlignment m_HorizontalAlign = StringAlignment.Center;
		private StringAlignment m_VerticalAlign = StringAlignment.Far;

		public ChartTextAppearance()
		{
		}

		public int Row { get { return m_Row; } set { m_Row = value; } }
		public int Column { get { return m_Column; } set { m_Column = value; } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
		public string ItemFormatString { get { return m_ItemFormatString; } set { m_ItemFormatString = value; } }
		public Font ChartTextFont { get { return m_ChartTextFont; } set { m_ChartTextFont = value; } }
		public Color FontColor { get { return m_FontColor; } set { m_FontColor = value; } }
		public StringAlignment HorizontalAlign { get { return m_HorizontalAlign; } set { m_HorizontalAlign = value; } }
		public StringAlignment VerticalAlign { get { return m_VerticalAlign; } set { m_VerticalAlign = value; } }

		/// <summary>True when this text belongs at the given cell.</summary>
		public bool Match(int row, int column)
		{
			return (m_Row == -1 || m_Row == row) && (m_Column == -1 || m_Column == column);
		}
	}

	/// <summary>The chart texts of one appearance.</summary>
	public class ChartTextCollection : CollectionBase
	{
		public ChartAppearance cApp = null;

		public ChartTextCollection()
		{
		}

		public ChartTextAppearance this[int index]
		{
			get { return (ChartTextAppearance)List[index]; }
		}

		public int Add(ChartTextAppearance text)
		{
			return List.Add(text);
		}
	}

	/// <summary>The line of a scatter chart.</summary>
	public class SplineAppearance : AppearanceHelper
	{
		private float m_SplineTension = DefaultConstants.D_SplineChartSplineTension;
		private int m_Thickness = 1;
		private LineDrawStyle m_DrawStyle = LineDrawStyle.Solid;

		public SplineAppearance()
		{
		}

		public SplineAppearance(ChartAppearance parent, string propertyName, int margins) : base(parent, propertyName, null)
		{
		}

		public float SplineTension { get { return m_SplineTension; } set { m_SplineTension = value; } }
		public int Thickness { get { return m_Thickness; } set { m_Thickness = value; } }
		public LineDrawStyle DrawStyle { get { return m_DrawStyle; } set { m_DrawStyle = value; } }
	}
}
