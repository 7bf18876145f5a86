using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Layers;


namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// PolarChartAppearance class definition.
	/// </summary>
	public class PolarChartAppearance : ScatterChartAppearance
	{



		#region Construction Code

		/// <summary>
		/// Constructor.
		/// </summary>
		public PolarChartAppearance():base()
		{
			// Always connnect with lines.
			SetNoUpdate(true);
			this.ConnectWithLines = true;
			SetNoUpdate(false);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PolarChartAppearance(IChartComponent component) : base (component)
		{
			// Always connnect with lines.
			SetNoUpdate(true);
			this.ConnectWithLines = true;
			SetNoUpdate(false);

		}

		#endregion


		#region Label Flipping Stuff

		/// <summary>
		/// These label-flipping setters store the value without calling UpdateAll.
		/// </summary>
		private bool _EnableLabelFlipping = DefaultConstants.DefEnableLabelFlipping;

		/// <summary>
		/// Gets or sets a value that enables the vertical labels to be flipped when
		/// drawn on left hand side of chart
		/// </summary>
		public bool EnableLabelFlipping
		{
			get
			{
				return this._EnableLabelFlipping;
			}
			set
			{
				this._EnableLabelFlipping = value;
			}
		}


		public bool ShouldSerializeEnableLabelFlipping()
		{
			return this._EnableLabelFlipping != DefaultConstants.DefEnableLabelFlipping;
		}

		public void ResetEnableLabelFlipping()
		{
			this.EnableLabelFlipping = DefaultConstants.DefEnableLabelFlipping;
		}

		private int _LabelFlippingStartAngle = DefaultConstants.DefLabelFlippingStartAngle;

		/// <summary>
		/// The labels must be flipped from the angle will be read from right to left instead of
		/// left to right. Must be between 0 and 180 degree.
		/// </summary>
		public int LabelFlippingStartAngle
		{
			get
			{
				return this._LabelFlippingStartAngle;
			}
			set
			{
				this._LabelFlippingStartAngle = value;
			}
		}

		public bool ShouldSerializeLabelFlippingStartAngle()
		{
			return this._LabelFlippingStartAngle != DefaultConstants.DefLabelFlippingStartAngle;
		}

		public void ResetLabelFlippingStartAngle()
		{
			this.LabelFlippingStartAngle = DefaultConstants.DefLabelFlippingStartAngle;
		}

		private int _LabelFlippingEndAngle = DefaultConstants.DefLabelFlippingEndAngle;

		/// <summary>
		/// The angle where the flipping will be finished. Must be betweeb 0 and 360 degree
		/// </summary>
		public int LabelFlippingEndAngle
		{
			get
			{
				return this._LabelFlippingEndAngle;
			}
			set
			{
				this._LabelFlippingEndAngle = value;
			}
		}

		public bool ShouldSerializeLabelFlippingEndAngle()
		{
			return this._LabelFlippingEndAngle != DefaultConstants.DefLabelFlippingEndAngle;
		}

		public void ResetLabelFlippingEndAngle()
		{
			this.LabelFlippingEndAngle = DefaultConstants.DefLabelFlippingEndAngle;
		}
		#endregion

		#region Filled drawing stuff

		private bool _FillArea = DefaultConstants.DefFillArea;
		
		/// <summary>
		/// Gets or sets a value indicating whether the area under the plot lines should be filled.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_376")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[PersistenceMode(PersistenceMode.Attribute)]
		public bool FillArea
		{
			get
			{
				return this._FillArea;
			}
			set
			{
				this._FillArea = value;
				this.UpdateAll(false, true);
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeFillArea()
		{
			return this._FillArea != DefaultConstants.DefFillArea;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetFillArea()
		{
			this.FillArea = DefaultConstants.DefFillArea;
		}
		#endregion

		#region Free standing axis

		private bool _FreeStandingAxis = DefaultConstants.DefFreeStandingAxis;

		/// <summary>
		/// True - freestanding y axis (not all labels and ticks will be shown but there will be a smaller no. of numeric labels). 
		/// False - ticks and labels are shown for the axis.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_375")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[PersistenceMode(PersistenceMode.Attribute)]
		public bool FreeStandingAxis
		{
			get
			{
				return this._FreeStandingAxis;
			}
			set
			{
				this._FreeStandingAxis = value;
				this.UpdateAll(false, true);
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeFreeStandingAxis()
		{
			return this._FreeStandingAxis != DefaultConstants.DefFreeStandingAxis;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetFreeStandingAxis()
		{
			this.FreeStandingAxis = DefaultConstants.DefFreeStandingAxis;
		}
		#endregion

		private AngleUnit _AngleUnit = DefaultConstants.DefAngleUnit;

		/// <summary>
		/// (Unit) - to specify the angular measurement unit
		/// </summary>
		public AngleUnit AngleUnit
		{
			get
			{
				return this._AngleUnit;
			}
			set
			{
				this._AngleUnit = value;
				this.UpdateAll(false, true);
			}
		}

		public bool ShouldSerializeAngleUnit()
		{
			return this._AngleUnit != DefaultConstants.DefAngleUnit;
		}

		public void ResetAngleUnit()
		{
			this.AngleUnit = DefaultConstants.DefAngleUnit;
		}

		#region Other Stuff

		/// <summary>
		/// (ConnectWithLines) If true, connects the plot points with lines if the other appearance options permit it.
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool ConnectWithLines
		{
			set
			{
				base.ConnectWithLines = value;
			}
			get
			{
				return base.ConnectWithLines;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void ResetConnectWithLines()
		{
			// For polar charts the default is true, matching the constructors and the
			// DefaultValue(true) attribute.
			this.ConnectWithLines = true;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected override bool ShouldSerializeConnectWithLines()
		{
			// Because the default is true, only false is persisted.
			return ! this.ConnectWithLines;
		}


		/// <summary>
		/// Checks for any object value has been set for PolarChartAppearance.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public new bool ShouldSerialize()
		{
			// Adds FillArea to the checks inherited from ScatterChartAppearance.
			return base.ShouldSerialize() || 
				this.ShouldSerializeFillArea();

		}


		/// <summary>
		/// Reset all point style properties to its default values.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public new void Reset()
		{
			// Each reset runs in this order, and most go through property setters, so the chart
			// may refresh several times.
			this.ResetCharacter     ();
			this.ResetCharacterFont ();
			this.ResetChartText     ();
			this.ResetColumnX       ();
			this.ResetColumnY       ();
			this.ResetConnectWithLines ();
			this.ResetFillArea      ();
			this.ResetGroupByColumn ();
			this.ResetIcon          ();
			this.ResetIconSize      ();
			this.ResetUseGroupByColumn ();
		}
		#endregion
	}

}
