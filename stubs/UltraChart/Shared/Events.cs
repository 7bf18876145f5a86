// Stand-in for the event arguments and handlers of the UltraChart engine
// (Infragistics.UltraChart.Shared.Events), written from what the chart and the program use.
using System;
using System.Drawing;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Events
{
	public enum ScrollScaleEventType { Scrolling, Scaling }

	/// <summary>Data behind a chart element (row, column, value, labels).</summary>
	public class ChartDataEventArgs : EventArgs
	{
		private Primitive m_Primitive;
		private int m_DataRow;
		private int m_DataColumn;
		private object m_DataValue;
		private string m_RowLabel;
		private string m_ColumnLabel;
		private int m_LayerID;

		public ChartDataEventArgs(Primitive primitive, int dataColumn, int dataRow, object dataValue, string rowLabel, string columnLabel)
		{
			m_Primitive = primitive;
			m_DataColumn = dataColumn;
			m_DataRow = dataRow;
			m_DataValue = dataValue;
			m_RowLabel = rowLabel;
			m_ColumnLabel = columnLabel;
		}

		public Primitive Primitive { get { return m_Primitive; } }
		public int DataRow { get { return m_DataRow; } }
		public int DataColumn { get { return m_DataColumn; } }
		public object DataValue { get { return m_DataValue; } }
		public string RowLabel { get { return m_RowLabel; } }
		public string ColumnLabel { get { return m_ColumnLabel; } }
		public int LayerID { get { return m_LayerID; } set { m_LayerID = value; } }
	}

	public class ChartDataInvalidEventArgs : EventArgs
	{
		private string m_Text;

		public ChartDataInvalidEventArgs(string text)
		{
			m_Text = text;
		}

		public string Text { get { return m_Text; } set { m_Text = value; } }
		/// <summary>How the message is written (font, colour).</summary>
		public LabelStyle LabelStyle { get { return m_LabelStyle; } set { m_LabelStyle = value; } }
		private LabelStyle m_LabelStyle = new LabelStyle();
	}

	/// <summary>A scroll or scale change of an axis; a handler may cancel it.</summary>
	public class ChartScrollScaleEventArgs : EventArgs
	{
		private double m_OldValue;
		private double m_NewValue;
		private ScrollScaleEventType m_Type;
		private bool m_Cancel = false;

		public ChartScrollScaleEventArgs(double oldValue, double newValue, ScrollScaleEventType type)
		{
			m_OldValue = oldValue;
			m_NewValue = newValue;
			m_Type = type;
		}

		public double OldValue { get { return m_OldValue; } }
		public double NewValue { get { return m_NewValue; } set { m_NewValue = value; } }
		public ScrollScaleEventType EventType { get { return m_Type; } }
		public bool Cancel { get { return m_Cancel; } set { m_Cancel = value; } }
	}

	public class ChartTransform3DEventArgs : EventArgs
	{
		private object m_Transform;

		public ChartTransform3DEventArgs(object transform)
		{
			m_Transform = transform;
		}

		public object Transform { get { return m_Transform; } }
	}

	/// <summary>Values to interpolate over the null cells of a series.</summary>
	public class InterpolateValuesEventArgs : EventArgs
	{
		private Array m_Values;
		private int[] m_NullValueIndices;
		private Type m_Type;

		public InterpolateValuesEventArgs()
		{
		}

		public Array Values { get { return m_Values; } set { m_Values = value; } }
		public int[] NullValueIndices { get { return m_NullValueIndices; } set { m_NullValueIndices = value; } }
		public Type Type { get { return m_Type; } set { m_Type = value; } }
	}

	public class ChartDrawItemEventArgs : EventArgs
	{
		private Primitive m_Primitive;
		private Graphics m_Graphics;

		public ChartDrawItemEventArgs(Graphics graphics, Primitive primitive)
		{
			m_Graphics = graphics;
			m_Primitive = primitive;
		}

		public Primitive Primitive { get { return m_Primitive; } }
		public Graphics Graphics { get { return m_Graphics; } }
	}

	public class ChartBackColorChangedEventArgs : EventArgs
	{
		private Color m_Color;

		public ChartBackColorChangedEventArgs(Color color)
		{
			m_Color = color;
		}

		public Color Color { get { return m_Color; } }
	}

	public class ChartBackgroundImageChangedEventArgs : EventArgs
	{
		private Image m_Image;

		public ChartBackgroundImageChangedEventArgs(Image image)
		{
			m_Image = image;
		}

		public Image Image { get { return m_Image; } }
	}

	public delegate void ChartDataClickedEventHandler(object sender, ChartDataEventArgs e);
	public delegate void ChartDataInvalidEventHandler(object sender, ChartDataInvalidEventArgs e);
	public delegate void InvalidDataEventHandler(object sender, string info);
	public delegate void ChartScrollScaleEventHandler(object sender, ChartScrollScaleEventArgs e);
	public delegate void DrillDownEventHandler(object sender, ChartDataEventArgs e);
	public delegate void DataItemOverEventHandler(object sender, ChartDataEventArgs e);
	public delegate void DataItemOutEventHandler(object sender, ChartDataEventArgs e);
	public delegate void ChartTransform3DEventHandler(object sender, ChartTransform3DEventArgs e);
	public delegate void InterpolateValuesEventHandler(object sender, InterpolateValuesEventArgs e);
	public delegate void ChartTypeChangedEventHandler(object sender, EventArgs e);
	public delegate void ChartDrawItemEventHandler(object sender, ChartDrawItemEventArgs e);
}
