#region Using

using System;
using System.Collections;
using System.Drawing;

using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

#endregion

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// User layer of the column chart. It draws nothing itself: after the chart layer has filled
	/// the scene graph it looks at the columns (Box primitives of the column layer) and tells
	/// whether they are too narrow to be read at the current X scale, and which X scale would
	/// make them readable (ScalingRequired).
	/// Benutzer-Layer: prueft, ob die Balken bei der aktuellen Skalierung noch lesbar sind.
	/// </summary>
	public class ColumnChartInfoLayer : ILayer
	{
		#region Constants
		/// <summary>
		/// Narrowest column (pixels) that can still be read and pointed at.
		/// </summary>
		private const int MIN_COLUMN_WIDTH = 5;
		#endregion

		#region Event
		public delegate void ScalingRequiredHandler(object sender, ScalingRequiredEventArgs args);

		/// <summary>
		/// Raised each time the chart is drawn: Required tells whether the columns are too
		/// narrow, ScaleHint the X scale at which they are MIN_COLUMN_WIDTH wide.
		/// </summary>
		public event ScalingRequiredHandler ScalingRequired = null;

		public class ScalingRequiredEventArgs : EventArgs
		{
			private bool m_Required = false;
			private double m_ScaleHint = 1.0;

			public ScalingRequiredEventArgs(bool Required, double ScaleHint)
			{
				m_Required = Required;
				m_ScaleHint = ScaleHint;
			}

			/// <summary>
			/// true ... the columns are too narrow at the current scale
			/// </summary>
			public bool Required
			{
				get
				{
					return m_Required;
				}
			}

			/// <summary>
			/// X scale (1 = unzoomed) that makes the columns readable; the current scale
			/// when no scaling is required
			/// </summary>
			public double ScaleHint
			{
				get
				{
					return m_ScaleHint;
				}
			}
		}
		#endregion

		#region ILayer
		private ChartCore m_Core = null;
		private IChartComponent m_Component = null;
		private Rectangle m_OuterBound = Rectangle.Empty;
		private Hashtable m_Grid = null;
		private bool m_Visible = true;

		public ColumnChartInfoLayer()
		{
		}

		public ChartCore ChartCore
		{
			get
			{
				return m_Core;
			}
			set
			{
				m_Core = value;
			}
		}

		public IChartComponent ChartComponent
		{
			get
			{
				return m_Component;
			}
			set
			{
				m_Component = value;
			}
		}

		public Rectangle OuterBound
		{
			get
			{
				return m_OuterBound;
			}
			set
			{
				m_OuterBound = value;
			}
		}

		public Hashtable Grid
		{
			get
			{
				return m_Grid;
			}
			set
			{
				m_Grid = value;
			}
		}

		public bool Visible
		{
			get
			{
				return m_Visible;
			}
			set
			{
				m_Visible = value;
			}
		}

		/// <summary>
		/// Called after the chart layer: measures the drawn columns.
		/// </summary>
		public void FillSceneGraph(SceneGraph scene)
		{
			double m_Scale = 1.0;
			if (m_Component != null)
			{
				AxisAppearance m_Axis = m_Component.GetChartAppearance(ChartAppearanceTypes.AxisX) as AxisAppearance;
				if (m_Axis != null)
				{
					m_Scale = m_Axis.ScrollScale.Scale;
				}
			}

			// mean width of the columns in view (single widths differ by a pixel from rounding)
			int m_Count = 0;
			double m_Width = 0.0;
			foreach (Primitive p in scene)
			{
				Box b = p as Box;
				if (b != null && b.Layer is ColumnLayer && b.Row >= 0)
				{
					m_Count++;
					m_Width += b.rect.Width;
				}
			}

			bool m_Required = false;
			double m_Hint = m_Scale;
			if (m_Count > 0)
			{
				m_Width = m_Width / m_Count;
				// half a pixel is rounding: a chart scaled by the hint is not asked again
				if (m_Width < MIN_COLUMN_WIDTH - 0.5)
				{
					m_Required = true;
					// the width grows as the scale shrinks (scale = shown part of the axis)
					m_Hint = m_Scale * Math.Max(m_Width, 0.1) / MIN_COLUMN_WIDTH;
				}
			}

			if (ScalingRequired != null)
			{
				ScalingRequired(this, new ScalingRequiredEventArgs(m_Required, m_Hint));
			}
		}
		#endregion
	}
}
