/*
 * Holds Gantt chart drawing settings: the column appearance, spacing between items and between
 * series, percent-complete fills, dependency link lines and owner labels. The constructor builds
 * the two percentage paint elements while SetNoUpdate is on, giving the empty one an opaque white
 * solid fill and the complete one a yellow solid fill. It also attaches the owners label style to
 * this appearance and the component. Property setters store the value and call UpdateAll(false,
 * true); the PaintElement setters first adopt an incoming element that has no component.
 * ShouldSerializeX and ResetX pairs report and restore defaults, and the combined ShouldSerialize
 * and Reset run a set of them in sequence.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;

using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance 
{
	/// <summary>
	/// Columns has only a getter, so column settings change through the GanttColumnAppearance
	/// object it returns, never by replacing it.
	/// </summary>
	public class GanttChartAppearance : ChartTypeAppearance
	{
		private GanttColumnAppearance _columns;
		private PaintElement _completePercentagesPE;
		private PaintElement _emptyPercentagesPE;
		private bool _showLinks;
		/// <summary>
		/// The default of 1 is repeated in the DefaultValue attribute, ShouldSerializeItemSpacing
		/// and ResetItemSpacing; SeriesSpacing and LinkLineWidth follow the same pattern.
		/// </summary>
		private int _itemSpacing = 1;
		private int _seriesSpacing = 1;
		private bool _showCompletePercentages = false;
		/// <summary>
		/// Default link line: no anchor at its start, an arrow anchor at its end, solid stroke.
		/// ResetLinkLineStyle rebuilds the same three values.
		/// </summary>
		private LineStyle _linkLineStyle = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.ArrowAnchor, LineDrawStyle.Solid);
		private System.Drawing.Color _linkLineColor = System.Drawing.Color.Black;
		private int _linkLineWidth = 1;
		private bool _showOwners = false;
		/// <summary>
		/// Starts from DefaultConstants.D_GanttChartOwnersLabelStyle.Clone() rather than the shared
		/// object itself; the constructor then attaches the clone to this appearance.
		/// </summary>
		private LabelStyle _ownersLabelStyle = DefaultConstants.D_GanttChartOwnersLabelStyle.Clone();

		public GanttChartAppearance(IChartComponent component) : base(component)
		{

			// Created once with the component; because Columns has no setter, this is the only
			// instance the class ever holds.
			this._columns = new GanttColumnAppearance(this.component);
			this._emptyPercentagesPE = new PaintElement(this, "EmptyPercentagesPE");
			// Properties are set directly on the element while its no-update flag is on, and the
			// flag is cleared once its fill is complete.
			this._emptyPercentagesPE.SetNoUpdate(true);
			this._emptyPercentagesPE.ElementType = PaintElementType.SolidFill;
			this._emptyPercentagesPE.Fill = Color.White;
			// Set explicitly to 255; ResetEmptyPercentagesPE sets the same value, while the
			// complete-percentage element never has FillOpacity set.
			this._emptyPercentagesPE.FillOpacity = 255;
			this._emptyPercentagesPE.SetNoUpdate(false);
			this._completePercentagesPE = new PaintElement(this, "CompletePercentagesPE");
			this._completePercentagesPE.SetNoUpdate(true);
			this._completePercentagesPE.ElementType = PaintElementType.SolidFill;
			this._completePercentagesPE.Fill = Color.Yellow;
			this._completePercentagesPE.SetNoUpdate(false);
			// Connects the label style to the component, to this appearance as parent and to the
			// property name "OwnersLabelStyle". ResetOwnersLabelStyle repeats these three steps
			// for each new clone.
			this._ownersLabelStyle.component = this.component;
			this._ownersLabelStyle.SetParentAppearance(this);
			this._ownersLabelStyle.SetParentProperty("OwnersLabelStyle");
		}
		
        /// <summary>
        /// Gets a reference, the GanttColumnAppearance object, to the 
        /// GanttColumnAppearance object that defines the default appearance 
        /// for the columns and leaves that are displayed through the 
        /// ColumnSettings object.
        /// </summary>
		[LocalizedDescription("SR_1039"),
		NotifyParentProperty(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(ExpandableObjectConverter))]
		public GanttColumnAppearance Columns
		{
			get
			{ 
				return this._columns;
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColumns()
		{
			// Delegates to GanttColumnAppearance, so Columns is written when any of its own
			// members differs from its default.
			return this.Columns.ShouldSerialize();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetColumns()
		{
			// Resets the existing column object in place instead of replacing it.
			this.Columns.Reset();
		}

        /// <summary>
        /// Gets or sets the offset in pixels between items.
        /// </summary>
		[LocalizedDescription("SR_1040"),
		DefaultValue(1), 
		NotifyParentProperty(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		PersistenceMode(PersistenceMode.Attribute)]
		public int ItemSpacing
		{
			get
			{ 
				return this._itemSpacing;
			}
			set 
			{ 
				this._itemSpacing = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItemSpacing()
		{
			// Any value other than 1, zero and negative values included, is written.
			return (this.ItemSpacing != 1);
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetItemSpacing()
		{
			this.ItemSpacing = 1;
		}
		
        /// <summary>
        /// Gets or sets the amount of spacing, in pixels, between series.
        /// </summary>
		[LocalizedDescription("SR_1041"),
		DefaultValue(1), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.Attribute)]
		public int SeriesSpacing
		{
			get
			{ 
				return this._seriesSpacing;
			}
			set 
			{ 
				this._seriesSpacing = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSeriesSpacing()
		{
			return (this.SeriesSpacing != 1);
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSeriesSpacing()
		{
			this.SeriesSpacing = 1;
		}
		
        /// <summary>
        /// Gets or sets whether percentages filled out complete are shown or not.
        /// </summary>
		[LocalizedDescription("SR_1042"),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.Attribute)]
		public bool ShowCompletePercentages
		{
			get
			{ 
				return this._showCompletePercentages;
			}
			set 
			{ 
				this._showCompletePercentages = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeShowCompletePercentages()
		{
			// The Show flags default to false and are written only when true.
			return this.ShowCompletePercentages;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowCompletePercentages()
		{
			this.ShowCompletePercentages = false;
		}
		
        /// <summary>
        /// Gets or sets the PaintElement object that is applied to percent complete fills on the bars corresponding to tasks.
        /// </summary>
		[LocalizedDescription("SR_1043"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(PaintElementConverter))]
		public PaintElement CompletePercentagesPE
		{
			get
			{ 
				return this._completePercentagesPE;
			}
			set 
			{ 
				this._completePercentagesPE = value;
				// An incoming element with no component is adopted: it gets this appearance's
				// component, this as parent and its property name. An element that already has a
				// component keeps its existing parent. Assigning null throws
				// NullReferenceException on this check, after the field has already been set.
				if (this._completePercentagesPE.component == null)
				{
					this._completePercentagesPE.component = component;
					this._completePercentagesPE.SetParentAppearance(this);
					this._completePercentagesPE.SetParentProperty("CompletePercentagesPE");
				} 
				// The update request is made whether or not the element was adopted.
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCompletePercentagesPE()
		{
			// Serialization depends only on the paint element's own report of non-default members.
			return this.CompletePercentagesPE.ShouldSerialize();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetCompletePercentagesPE()
		{
			// The new element is stored through the setter first, then its type and fill are set
			// on it, so the result matches the constructor's yellow solid fill.
			this.CompletePercentagesPE = new PaintElement(this, "CompletePercentagesPE");
			this.CompletePercentagesPE.ElementType = PaintElementType.SolidFill;
			this.CompletePercentagesPE.Fill = Color.Yellow;
		}
		
        /// <summary>
        /// Gets or sets the PaintElement object that is applied to unfilled percentages on the bars corresponding to tasks.
        /// </summary>
		[LocalizedDescription("SR_1044"),
		NotifyParentProperty(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(PaintElementConverter))]
		public PaintElement EmptyPercentagesPE
		{
			get
			{ 
				return this._emptyPercentagesPE;
			}
			set 
			{ 
				this._emptyPercentagesPE = value;
				if (this._emptyPercentagesPE.component == null)
				{
					this._emptyPercentagesPE.component = component;
					this._emptyPercentagesPE.SetParentAppearance(this);
					this._emptyPercentagesPE.SetParentProperty("EmptyPercentagesPE");
				} 
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeEmptyPercentagesPE()
		{
			return this.EmptyPercentagesPE.ShouldSerialize();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetEmptyPercentagesPE()
		{
			// Mirrors the constructor's defaults for this element: solid fill, FillOpacity 255 and
			// White, applied after the setter has stored it.
			this.EmptyPercentagesPE = new PaintElement(this, "EmptyPercentagesPE");
			this.EmptyPercentagesPE.ElementType = PaintElementType.SolidFill;
			this.EmptyPercentagesPE.FillOpacity = 255;
			this.EmptyPercentagesPE.Fill = Color.White;
		}
		
        /// <summary>
        /// Gets or sets whether links between dependent tasks show or not.
        /// </summary>
		[LocalizedDescription("SR_1045"),
		DefaultValue(false),
		NotifyParentProperty(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		PersistenceMode(PersistenceMode.Attribute)]
		public bool ShowLinks
		{
			get
			{ 
				return this._showLinks;
			}
			set 
			{ 
				this._showLinks = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeShowLinks()
		{
			return this.ShowLinks;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowLinks()
		{
			this.ShowLinks = false;
		}
		
        /// <summary>
        /// Gets or sets how the links between dependent tasks are indicated.
        /// </summary>
		[LocalizedDescription("SR_1046"),
		PersistenceMode(PersistenceMode.InnerProperty), 
		NotifyParentProperty(true),
		TypeConverter(typeof(ExpandableObjectConverter)), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LineStyle LinkLineStyle
		{
			get
			{ 
				return this._linkLineStyle;
			}
			set 
			{ 
				this._linkLineStyle = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLinkLineStyle()
		{
			// Always true, so LinkLineStyle is written whatever its value.
			return true;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLinkLineStyle()
		{
			// Rebuilds the same default as the field initializer and assigns it through the
			// setter, which calls UpdateAll.
			this.LinkLineStyle = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.ArrowAnchor, LineDrawStyle.Solid);
		}
		
        /// <summary>
        /// Gets or sets the color to use to draw the links.
        /// </summary>
		[LocalizedDescription("SR_1047"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		PersistenceMode(PersistenceMode.Attribute), 
		NotifyParentProperty(true)]
		public System.Drawing.Color LinkLineColor
		{
			get
			{ 
				return this._linkLineColor;
			}
			set 
			{ 
				this._linkLineColor = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLinkLineColor()
		{
			// Color equality in System.Drawing also compares whether a color is a named color. For
			// example, Color.FromArgb(0, 0, 0) has the same ARGB value as Color.Black, but it is
			// not equal to it, so it would still be written.
			return (this.LinkLineColor != System.Drawing.Color.Black);
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLinkLineColor()
		{
			this.LinkLineColor = System.Drawing.Color.Black;
		}
		
        /// <summary>
        /// Gets or sets the thickness in pixels of the links.
        /// </summary>
		[LocalizedDescription("SR_1048"),
		DefaultValue(1), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		PersistenceMode(PersistenceMode.Attribute), 
		NotifyParentProperty(true)]
		public int LinkLineWidth
		{
			get
			{ 
				return this._linkLineWidth;
			}
			set 
			{ 
				this._linkLineWidth = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLinkLineWidth()
		{
			// For example, a width of 2 or 0 is written, and 1 is not.
			return (this.LinkLineWidth != 1);
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetLinkLineWidth()
		{
			this.LinkLineWidth = 1;
		}
		
        /// <summary>
        /// Gets or sets whether owners of tasks show on the chart.
        /// </summary>
		[LocalizedDescription("SR_1049"),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		NotifyParentProperty(true), 
		PersistenceMode(PersistenceMode.Attribute)]
		public bool ShowOwners
		{
			get
			{ 
				return this._showOwners;
			}
			set 
			{ 
				this._showOwners = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeShowOwners()
		{
			return this.ShowOwners;
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetShowOwners()
		{
			this.ShowOwners = false;
		}
		
        /// <summary>
        /// Gets or sets the LabelStyle object that is applied to owner labels.
        /// </summary>
		[LocalizedDescription("SR_1050"),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))]
		public LabelStyle OwnersLabelStyle
		{
			get
			{ 
				return this._ownersLabelStyle;
			}
			set 
			{ 
				this._ownersLabelStyle = value;
				this.UpdateAll(false, true);
			}
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeOwnersLabelStyle()
		{
			return (this.OwnersLabelStyle !=  DefaultConstants.D_GanttChartOwnersLabelStyle.Clone());
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetOwnersLabelStyle()
		{
			// Builds a fresh clone of the shared default and attaches it exactly as the
			// constructor does before assigning it through the setter.
			LabelStyle style = DefaultConstants.D_GanttChartOwnersLabelStyle.Clone();
			style.component = this.component;
			style.SetParentAppearance(this);
			style.SetParentProperty("OwnersLabelStyle");
			this.OwnersLabelStyle = style;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// The || chain returns true as soon as one of the listed checks does, and the later
			// checks are then skipped.
			return this.ShouldSerializeColumns() ||
				this.ShouldSerializeItemSpacing() ||
				this.ShouldSerializeSeriesSpacing() ||
				this.ShouldSerializeShowCompletePercentages() ||
				this.ShouldSerializeCompletePercentagesPE() ||
				this.ShouldSerializeShowLinks() ||
				this.ShouldSerializeLinkLineStyle() ||
				this.ShouldSerializeLinkLineColor() ||
				this.ShouldSerializeLinkLineWidth() ||
				this.ShouldSerializeShowOwners() ||
				this.ShouldSerializeOwnersLabelStyle();
		}
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void Reset()
		{
			// Most of these calls assign through setters that call UpdateAll, so one Reset raises
			// a series of update requests, one per reassigned property.
			this.ResetColumns();
			this.ResetItemSpacing();
			this.ResetSeriesSpacing();
			this.ResetShowCompletePercentages();
			this.ResetCompletePercentagesPE();
			this.ResetShowLinks();
			this.ResetLinkLineStyle();
			this.ResetLinkLineColor();
			this.ResetLinkLineWidth();
			this.ResetShowOwners();
			this.ResetOwnersLabelStyle();
		}
	}
}
