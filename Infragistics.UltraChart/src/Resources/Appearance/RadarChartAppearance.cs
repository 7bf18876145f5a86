/*
 * Holds the drawing options for radar chart series: line thickness, dash style, end caps,
 * mid-point anchors, spline tension, color fill and how null values are handled. Most setters
 * store the value and then call UpdateAll(false, true) from ChartTypeAppearance, SplineTension
 * checks its range first, and NullHandling only stores. Each option has a ShouldSerialize method
 * that compares it with a DefaultConstants value and a Reset method. Some Reset methods write the
 * field directly and so skip UpdateAll, while others go through the setter. The public
 * ShouldSerialize combines the per-option checks.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// RadarChartAppearance class definition.
	/// </summary>
	public class RadarChartAppearance : ChartTypeAppearance
	{
		#region Private Members

		/// <summary>
		/// Each of these fields starts from the DefaultConstants value that its ShouldSerialize
		/// method compares against, so a new instance reports none of them as changed.
		/// </summary>
		private int lineThickness = DefaultConstants.D_RadarDataLineThickness;
		private LineDrawStyle drawStyle = DefaultConstants.D_RadarDataLineStyle;
		private bool colorFill = DefaultConstants.D_RadarColorFill;
		private LineCapStyle endStyle = DefaultConstants.D_RadarDataLineEndStyle;
		private bool midPointAnchors = DefaultConstants.D_RadarMidPoints;
		/// <summary>
		/// Starts at 0, the lower end of the range that the SplineTension setter accepts.
		/// </summary>
		private float splineTension = 0;
		private NullHandling _nullHandling = DefaultConstants.D_NullHandler;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public RadarChartAppearance()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public RadarChartAppearance(IChartComponent component) : base (component)
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// (LineEndCapStyle) Gets or sets LineCap <see cref="Infragistics.UltraChart.Shared.Styles.LineCapStyle">LineCapStyle</see> from radar chart data.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[Editor(typeof(Infragistics.UltraChart.Resources.Editor.LineCapStyleEditor), 
		 typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("SR_7")]
		public LineCapStyle LineEndCapStyle
		{
			set
			{
				endStyle = value;
				UpdateAll(false, true);
			}
			get
			{
				return endStyle;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLineEndCapStyle()
		{
			return endStyle != DefaultConstants.D_RadarDataLineEndStyle;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLineEndCapStyle()
		{
			// Writes the field directly instead of going through LineEndCapStyle, so no UpdateAll
			// follows the reset; ResetLineThickness, ResetSplineTension and ResetColorFill do the
			// same, while ResetMidPointAnchors and ResetLineDrawStyle use their setters.
			endStyle  = DefaultConstants.D_RadarDataLineEndStyle;
		}

		/// <summary>
		/// (MidPointAnchors) Gets or sets whether midpoint anchors show on the chart.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_4")]
		public bool MidPointAnchors
		{
			set
			{
				midPointAnchors = value;
				UpdateAll(false, true);
			}
			get
			{
				return midPointAnchors;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMidPointAnchors()
		{
			return midPointAnchors != DefaultConstants.D_RadarMidPoints;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetMidPointAnchors()
		{
			// Goes through the setter, so UpdateAll runs after the reset.
			MidPointAnchors  = DefaultConstants.D_RadarMidPoints;
		}

		/// <summary>
		/// (LineStyle) Gets or sets LineDraw <see cref="Infragistics.UltraChart.Shared.Styles.LineDrawStyle">LineDrawStyle</see> from radar chart data.
		/// </summary>
		[LocalizedDescription("SR_8")]
		[Editor(typeof(Infragistics.UltraChart.Resources.Editor.LineStyleEditor), 
		 typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentPropertyAttribute(true)]
		public LineDrawStyle LineDrawStyle
		{
			set
			{
				drawStyle = value;
				UpdateAll(false, true);
			}
			get
			{
				return drawStyle;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLineDrawStyle()
		{
			return drawStyle != DefaultConstants.D_RadarDataLineStyle;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLineDrawStyle()
		{
			LineDrawStyle = DefaultConstants.D_RadarDataLineStyle;
		}

		/// <summary>
		/// (LineThickness) Gets or sets a number that determines the thickness of the lines drawn on the chart.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[Editor(typeof(Infragistics.UltraChart.Resources.Editor.LineThicknessEditor), 
		 typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("SR_103")]
		public int LineThickness
		{
			set
			{
				lineThickness = value;
				// Any int is stored as given, because nothing here checks the range.
				UpdateAll(false, true);
			}
			get
			{
				return lineThickness;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLineThickness()
		{
			return lineThickness != DefaultConstants.D_RadarDataLineThickness;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLineThickness()
		{
			lineThickness  = DefaultConstants.D_RadarDataLineThickness;
		}

		/// <summary>
		/// (SplineTension) Gets or sets value indicating determanation of spline curve.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_213")]
		public float SplineTension
		{
			set
			{
				// The check runs before the store, so the assignment and UpdateAll run only if
				// ValidatePropertyDouble returns; for example, 0.25 lies inside 0.0 to 0.5 and is
				// stored.
				ValidatePropertyDouble("SplineTension", value, 0.0, 0.5);
				splineTension = value;
				UpdateAll(false, true);
			}
			get
			{
				return splineTension;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplineTension()
		{
			return splineTension != DefaultConstants.D_SplineChartSplineTension;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSplineTension()
		{
			splineTension = DefaultConstants.D_SplineChartSplineTension;
		}

		/// <summary>
		/// (ColorFill) Determines if the series shall be color filled.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_1051")]
		public bool ColorFill
		{
			set
			{
				colorFill = value;
				UpdateAll(false, true);
			}
			get
			{
				return colorFill;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColorFill()
		{
			return colorFill != DefaultConstants.D_RadarColorFill;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetColorFill()
		{
			colorFill = DefaultConstants.D_RadarColorFill;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Checks for any object value has been set for RadarChartAppearance.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// Stops at the first option that differs from its default; when every listed option is
			// at its default it returns false.
			return ShouldSerializeColorFill () ||
				ShouldSerializeLineDrawStyle () ||
				ShouldSerializeLineEndCapStyle () ||
				ShouldSerializeLineThickness () ||
				ShouldSerializeMidPointAnchors () ||
				ShouldSerializeNullHandling ();
		}
		#endregion

		#region NullHandling
		/// <summary>
		/// (NullHandler) Gets or sets how <see cref="Infragistics.UltraChart.Data.NullValue">Null</see>
		/// values are handled.
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		[NotifyParentPropertyAttribute(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public NullHandling NullHandling
		{
			set
			{
				// Unlike the other setters in this class, this one stores the value without
				// calling UpdateAll.
				_nullHandling = value;
			}
			get
			{
				return _nullHandling;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNullHandling()
		{
			// Reads through the property getter rather than the field, which returns the same
			// value.
			return NullHandling != DefaultConstants.D_NullHandler;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetNullHandling()
		{
			NullHandling = DefaultConstants.D_NullHandler;
		}
		#endregion

	}
}
