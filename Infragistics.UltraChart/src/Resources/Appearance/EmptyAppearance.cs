/*
 * Holds the settings a chart uses to draw empty data points. These are a point marker (PointStyle
 * with PointPE), a connecting line (LineStyle with PE), a switch for each of the three, the label
 * text and the legend options. Each property setter stores the value and then calls
 * UpdateAll(false, true), so every assignment asks the chart to refresh. Paired ShouldSerializeX
 * and ResetX methods tell designers whether a property differs from its default and restore it,
 * and the combined ShouldSerialize and Reset run them together. GetPointSet turns the current
 * point settings into a drawable PointSet for a given array of points.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    /// <summary>
    /// A structure that defines the appearance of entities that are considered 
    /// to be empty.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class EmptyAppearance : ChartAppearance
	{
		/// <summary>
		/// Builds a new PaintElement owned by parent under the property name "PE".
		/// ShouldSerializePE compares the current PE against a fresh result of this method, so a
		/// freshly constructed element's state is what counts as the default.
		/// </summary>
		public static PaintElement GetDefaultPE(EmptyAppearance parent)
		{
			PaintElement pe = new PaintElement(parent, "PE");
			return pe;
		}
		/// <summary>
		/// Same as GetDefaultPE, but tagged "PointPE"; ShouldSerializePointPE and ResetPointPE both
		/// use it as the baseline.
		/// </summary>
		public static PaintElement GetDefaultPointPE(EmptyAppearance parent)
		{
			PaintElement pe = new PaintElement(parent, "PointPE");
			return pe;
		}

		/// <summary>
		/// Stays null until the constructor creates it, because it needs the component passed to
		/// the constructor.
		/// </summary>
		private PointStyle _pointStyle = null;
		private PaintElement _pointPE;
		private PaintElement _pE;
		/// <summary>
		/// Built with LineStyle's own defaults here; the constructor then changes its DrawStyle to
		/// Dash.
		/// </summary>
		private LineStyle _lineStyle = new LineStyle();
		private bool _enableLineStyle = false;
		private bool _enablePE = false;
		private bool _enablePoint = false;
		/// <summary>
		/// The literal "Empty" also appears in ShouldSerializeText and ResetText, so changing the
		/// default means editing all three.
		/// </summary>
		private string _text = "Empty";
		private bool _showInLegend = false;
		/// <summary>
		/// PE is also the value ShouldSerializeLegendDisplayType treats as default and
		/// ResetLegendDisplayType restores.
		/// </summary>
		private LegendEmptyDisplayType _LegendDisplayType = LegendEmptyDisplayType.PE;

		public EmptyAppearance(IChartComponent component) : base(component)
		{
			// The PointPE and PE setters below each call UpdateAll, so they run while this object
			// is flagged no-update, and the flag is cleared on the last line.
			this.SetNoUpdate(true);
			// Empty segments start out dashed; this is set on the LineStyle object created by the
			// field initializer.
			this.LineStyle.DrawStyle = LineDrawStyle.Dash;
			this.PointPE = EmptyAppearance.GetDefaultPointPE(this);
			this.PE = EmptyAppearance.GetDefaultPE(this);
			// PointStyle is created last and given this appearance as parent, the name
			// "PointStyle" and the component.
			this._pointStyle = new PointStyle(this, "PointStyle", component);
			this.SetNoUpdate(false);
		}

        /// <summary>
        /// The style that is applied to points in the chart that are empty.
        /// </summary>
		[LocalizedDescription("SR_1054"),
		PersistenceMode(PersistenceMode.InnerProperty),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))]
		public PointStyle PointStyle
		{
			get
			{ 
				return this._pointStyle;
			}
			set
			{ 
				this._pointStyle = value;
				// Replaces the whole object before requesting an update. Edits made to members of
				// the existing PointStyle do not pass through this setter.
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePointStyle()
		{
			// Delegates to PointStyle's own comparison, so this property is written only when that
			// object reports a non-default member.
			return this.PointStyle.ShouldSerialize();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPointStyle()
		{
			// Resets the existing PointStyle object in place rather than assigning a new one, so
			// it never goes through this class's setter.
			this.PointStyle.Reset();
		}

        /// <summary>
        /// The paint element that is applied to the members of the PointStyle 
        /// property and used to draw the data point.
        /// </summary>
		[LocalizedDescription("SR_1055"),
		PersistenceMode(PersistenceMode.InnerProperty),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public PaintElement PointPE
		{
			get
			{ 
				return this._pointPE;
			}
			set
			{
				_pointPE = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializePointPE()
		{
			// Builds a fresh default with GetDefaultPointPE and serializes only when Match reports
			// a difference.
			return !(this.PointPE.Match(EmptyAppearance.GetDefaultPointPE(this)));
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetPointPE()
		{
			// Assigns through the setter, so the reset also triggers UpdateAll.
			this.PointPE = EmptyAppearance.GetDefaultPointPE(this);
		}

        /// <summary>
        /// Determines the display properties of the line that is drawn used to
        /// draw an empty point.
        /// </summary>
		[LocalizedDescription("SR_1056"),
		PersistenceMode(PersistenceMode.InnerProperty),
		NotifyParentProperty(true),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LineStyle LineStyle
		{
			get 
			{ 
				return this._lineStyle;
			}
			set
			{ 
				this._lineStyle = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLineStyle()
		{
			// Left to LineStyle to decide which of its members differ from their defaults.
			return this.LineStyle.ShouldSerialize();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLineStyle()
		{
			// Assigns a new LineStyle through the setter; the dashed draw style from the
			// constructor is not applied on this path.
			this.LineStyle = new LineStyle();
		}

        /// <summary>
        /// The paint element that is applied to the members of LineStyle 
        /// property and used to draw the line connected for an empty point.
        /// </summary>
		[LocalizedDescription("SR_1057"),
		PersistenceMode(PersistenceMode.InnerProperty),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public PaintElement PE
		{
			get
			{ 
				return this._pE;
			}
			set
			{ 
				this._pE = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializePE()
		{
			// Same pattern as ShouldSerializePointPE, using GetDefaultPE as the baseline.
			return !(this.PE.Match(EmptyAppearance.GetDefaultPE(this)));
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetPE()
		{
			this.PE = EmptyAppearance.GetDefaultPE(this);
		}

        /// <summary>
        /// Determines whether the appearance information within the line style is
        /// used.
        /// </summary>
		[LocalizedDescription("SR_1058"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool EnableLineStyle
		{
			get 
			{ 
				return this._enableLineStyle;
			}
			set 
			{ 
				this._enableLineStyle = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeEnableLineStyle()
		{
			// All three Enable flags default to false, so each is written only when true.
			return this.EnableLineStyle;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetEnableLineStyle()
		{
			this.EnableLineStyle = false;
		}

        /// <summary>
        /// Determines whether the appearance information within the PE is
        /// used.
        /// </summary>
		[LocalizedDescription("SR_1059"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool EnablePE
		{
			get 
			{ 
				return this._enablePE;
			}
			set 
			{ 
				this._enablePE = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeEnablePE()
		{
			return this.EnablePE;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetEnablePE()
		{
			this.EnablePE = false;
		}

        /// <summary>
        /// Determines whether the appearance information within the PointStyle 
        /// property is used.
        /// </summary>
		[LocalizedDescription("SR_1060"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool EnablePoint
		{
			get 
			{ 
				return this._enablePoint;
			}
			set 
			{ 
				this._enablePoint = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeEnablePoint()
		{
			return this.EnablePoint;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetEnablePoint()
		{
			this.EnablePoint = false;
		}

        /// <summary>
        /// The text that is used to display on an empty data point.
        /// </summary>
		[LocalizedDescription("SR_1081"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Text
		{
			get 
			{ 
				return this._text;
			}
			set 
			{ 
				this._text = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeText()
		{
			// Uses string inequality, so any value other than "Empty", including null, is written.
			return this.Text != "Empty";
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetText()
		{
			this.Text = "Empty";
		}

        /// <summary>
        /// Determines whether the empty point is indicated in the legend.
        /// </summary>
		[LocalizedDescription("SR_1062"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ShowInLegend
		{
			get 
			{ 
				return this._showInLegend;
			}
			set 
			{ 
				this._showInLegend = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeShowInLegend()
		{
			return this.ShowInLegend;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowInLegend()
		{
			this.ShowInLegend = false;
		}

        /// <summary>
        /// Determines how the legend entry for an empty point is displayed.
        /// </summary>
		[PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public LegendEmptyDisplayType LegendDisplayType
		{
			get 
			{ 
				return this._LegendDisplayType;
			}
			set 
			{ 
				this._LegendDisplayType = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLegendDisplayType()
		{
			// Any display type other than PE is written.
			return this.LegendDisplayType != LegendEmptyDisplayType.PE;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected void ResetLegendDisplayType()
		{
			this.LegendDisplayType = LegendEmptyDisplayType.PE;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// The || chain stops at the first check that returns true; the result is true if any
			// listed property differs from its default.
			return this.ShouldSerializeEnableLineStyle() ||
				this.ShouldSerializeEnablePE()||
                this.ShouldSerializeEnablePoint()||
				this.ShouldSerializeLineStyle()||
				this.ShouldSerializePE()||
				this.ShouldSerializePointPE()||
				this.ShouldSerializePointStyle()||
				this.ShouldSerializeShowInLegend()||
				this.ShouldSerializeText()||
				this.ShouldSerializeLegendDisplayType();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void Reset()
		{
			// Nine of the ten calls assign through a setter that calls UpdateAll, so a full reset
			// raises at least nine update requests.
			this.ResetEnableLineStyle();
			this.ResetEnablePE();
			this.ResetEnablePoint();
			this.ResetLineStyle();
			this.ResetPE();
			this.ResetPointPE();
			this.ResetPointStyle();
			this.ResetShowInLegend();
			this.ResetText();
			this.ResetLegendDisplayType();
		}

		/// <summary>
		/// Wraps the given points in a PointSet drawn with the current PointStyle and PointPE.
		/// </summary>
		internal Core.Primitives.PointSet GetPointSet(Core.Primitives.DataPoint[] points)
		{
			Core.Primitives.PointSet pointSet;

			// The Character icon draws each point as PointStyle.Character in CharacterFont. Any
			// other Icon value draws that icon at IconSize.
			if (PointStyle.Icon == PointIcon.Character)
			{
				pointSet = new Core.Primitives.PointSet(points, PointStyle.CharacterFont, PointStyle.Character);
			}
			else
			{
				pointSet = new Core.Primitives.PointSet(points, PointStyle.Icon, PointStyle.IconSize);
			}

			// The point set receives PointPE.Clone(), not the PointPE instance this appearance
			// holds.
			pointSet.PE = this.PointPE.Clone();
			return pointSet;
		}
	}
}
