/*
 * Holds the settings for scatter-style charts: the symbol drawn at each point (icon, size,
 * character and font), the data columns that feed X, Y and grouping, null handling, whether points
 * are joined by lines and how those lines look, and a collection of chart text items. Every setter
 * stores its value and then calls UpdateAll(false, true); the three column setters first run
 * ValidatePropertyInt against 0 to DefaultConstants.D_ColumnIndexMax. Both constructors link the
 * ChartText collection back to this object through its cApp field and create the SplineAppearance
 * behind LineAppearance. PolarChartAppearance derives from this class and overrides the virtual
 * ConnectWithLines members.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.UltraChart.Shared.Styles;


namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// ScatterChartAppearance class definition.
	/// </summary>
	public class ScatterChartAppearance : ChartTypeAppearance
	{
		#region Private members
		
		/// <summary>
		/// The symbol, grouping and null-handling fields start at the DefaultConstants values that
		/// their ShouldSerialize methods compare against, so a newly built instance reports none of
		/// them as changed.
		/// </summary>
		private SymbolIcon icon  = DefaultConstants.D_ScatterChartSymbolIcon;
		private SymbolIconSize iconSize = DefaultConstants.D_ScatterChartSymbolIconSize;
		private char character = DefaultConstants.D_ScatterChartSymbol;
		private Font characterFont = DefaultConstants.D_ScatterChartSymbolFont;
		private bool groupByColumn = DefaultConstants.D_ScatterChartUseGroupByColumn;
		private int groupByColumnNumber = DefaultConstants.D_ScatterChartGroupByColumn;
		private NullHandling nullHandling = DefaultConstants.D_NullHandler;

		/// <summary>
		/// (ColumnX) Column defining X axis plotting points. Only needed for certain chart types.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public int columnXVar = DefaultConstants.D_ScatterChartColumnX;

		/// <summary>
		/// (ColumnY) Column defining Y axis plotting points. Only needed for certain chart types.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public int columnYVar = DefaultConstants.D_ScatterChartColumnY;

		/// <summary>
		/// Created together with the object; the constructors set its cApp back-reference, and
		/// ResetChartText replaces it with a new collection that gets the same link.
		/// </summary>
		private ChartTextCollection chartTextAppearance = new ChartTextCollection();
		/// <summary>
		/// Starts false, which is also the value for which ShouldSerializeConnectWithLines reports
		/// nothing to save.
		/// </summary>
		private bool connectWithLines = false;
		/// <summary>
		/// Each constructor fills this in, so it is null only between field initialization and the
		/// constructor body.
		/// </summary>
		private SplineAppearance splineAppearance = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public ScatterChartAppearance ()
		{
			chartTextAppearance.cApp = this;
			// Without a component, the spline appearance is made with its parameterless
			// constructor, so no parent appearance or property name is given to it here, unlike in
			// the other constructor.
			splineAppearance = new Infragistics.UltraChart.Resources.Appearance.SplineAppearance();

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ScatterChartAppearance(IChartComponent component) : base (component)
		{
			chartTextAppearance.cApp = this;
			// Passes this object and the name "LineAppearance" so the spline appearance has its
			// owner and the property it sits under; the LineAppearance setter sets the same pair
			// again on any replacement.
			splineAppearance = new SplineAppearance(this, "LineAppearance", DefaultConstants.D_LegendMargins);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// (NullHandler) Gets or sets how <see cref="Infragistics.UltraChart.Data.NullValue">Null</see> values are handled.
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		[NotifyParentPropertyAttribute(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("SR_212")]
		public NullHandling NullHandling
		{
			set
			{
				nullHandling = value;
				UpdateAll(false, true);
			}
			get
			{
				return nullHandling;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNullHandling()
		{
			return nullHandling != DefaultConstants.D_NullHandler;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetNullHandling()
		{
			// Writes the field directly, so no UpdateAll follows, unlike ResetIcon and the other
			// resets that go through their setters.
			nullHandling = DefaultConstants.D_NullHandler;
		}

		/// <summary>
		/// (ConnectWithLines) If true, connects the plot points with lines if the other appearance options permit it.
		/// </summary>
		[LocalizedDescription("SR_2011")]
		[NotifyParentPropertyAttribute(true)]
		public virtual bool ConnectWithLines
		{
			set
			{
				connectWithLines = value;
				UpdateAll(false, true);
			}
			get
			{
				return connectWithLines;
			}
		}

		/// <summary>
		/// Returns true exactly when lines are on, since false is the initial value;
		/// PolarChartAppearance overrides this to report the opposite because its constructors turn
		/// lines on.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeConnectWithLines()
		{
			return connectWithLines;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void ResetConnectWithLines()
		{
			// Writes the field directly, so no UpdateAll follows the reset.
			connectWithLines = DefaultConstants.D_ScatterChartConnectWithLines;
		}

		/// <summary>
		/// (SymbolType) Gets or sets the default icon.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_127")]
		public SymbolIcon Icon
		{
			set
			{
				icon = value;
				UpdateAll(false, true);
			}
			get
			{
				return icon;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIcon()
		{
			return icon != DefaultConstants.D_ScatterChartSymbolIcon;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetIcon()
		{
			Icon = DefaultConstants.D_ScatterChartSymbolIcon;
		}

		/// <summary>
		/// (SymbolIconSize) Gets or sets the <see cref="Infragistics.UltraChart.Shared.Styles.SymbolIconSize">Icon size</see>
		/// used when drawing the <see cref="Infragistics.UltraChart.Resources.Appearance.ScatterChartAppearance.Icon">Icon</see>.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_128")]
		public SymbolIconSize IconSize
		{
			set
			{
				iconSize = value;
				UpdateAll(false, true);
			}
			get
			{
				return iconSize;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIconSize()
		{
			return iconSize != DefaultConstants.D_ScatterChartSymbolIconSize;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetIconSize()
		{
			IconSize = DefaultConstants.D_ScatterChartSymbolIconSize;
		}

		/// <summary>
		/// (SymbolCharacter) Gets or sets the <see cref="System.Char">character</see>used when the 
		/// <see cref="Infragistics.UltraChart.Shared.Styles.SymbolIcon">Icon</see> 
		/// <see cref="Infragistics.UltraChart.Resources.Appearance.PointStyle.Character"/> is set.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_129")]
		public char Character
		{
			set
			{
				character = value;
				UpdateAll(false, true);
			}
			get
			{
				return character;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCharacter()
		{
			return character != DefaultConstants.D_ScatterChartSymbol;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetCharacter()
		{
			Character = DefaultConstants.D_ScatterChartSymbol;
		}

		/// <summary>
		/// (SymbolCharacterFont) Gets or sets the Font used in the <see cref="Infragistics.UltraChart.Resources.Appearance.ScatterChartAppearance.Character">Character</see>.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_130")]
		public Font CharacterFont
		{
			set
			{
				characterFont = value;
				UpdateAll(false, true);
			}
			get
			{
				return characterFont;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCharacterFont()
		{
			// Compares by value through Font.Equals, so a separately created font with the same
			// settings counts as default; the setter accepts null, and a null characterFont makes
			// this call throw a NullReferenceException.
			return !characterFont.Equals(DefaultConstants.D_ScatterChartSymbolFont);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetCharacterFont()
		{
			CharacterFont = DefaultConstants.D_ScatterChartSymbolFont;
		}

		/// <summary>
		/// (UseGroupByColumn) if true use GroupByColumn value.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_131")]
		public bool UseGroupByColumn
		{
			set
			{
				groupByColumn = value;
				UpdateAll(false, true);
			}
			get
			{
				return groupByColumn;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeUseGroupByColumn()
		{
			return groupByColumn != DefaultConstants.D_ScatterChartUseGroupByColumn;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetUseGroupByColumn()
		{
			UseGroupByColumn = DefaultConstants.D_ScatterChartUseGroupByColumn;
		}

		/// <summary>
		/// (GroupByColumn) the column number for the group by property.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_132")]
		public int GroupByColumn
		{
			set
			{
				// The value must lie between 0 and D_ColumnIndexMax; the check runs before the
				// field is written, so the assignment and UpdateAll happen only if
				// ValidatePropertyInt returns.
				ValidatePropertyInt("GroupByColumn", value, 0, DefaultConstants.D_ColumnIndexMax);
				groupByColumnNumber = value;
				UpdateAll(false, true);
			}
			get
			{
				return groupByColumnNumber;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeGroupByColumn()
		{
			return groupByColumnNumber != DefaultConstants.D_ScatterChartGroupByColumn;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetGroupByColumn()
		{
			GroupByColumn = DefaultConstants.D_ScatterChartGroupByColumn;
		}

		/// <summary>
		/// (ColumnX) Column defining X axis plotting points. Only needed for certain chart types.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_40")]
		public int ColumnX
		{
			set
			{
				ValidatePropertyInt("ColumnX", value, 0, DefaultConstants.D_ColumnIndexMax);
				// Stores into the public columnXVar field, which other code can also write
				// directly, bypassing both the range check and UpdateAll.
				columnXVar = value;
				UpdateAll(false, true);
			}
			get
			{
				return columnXVar;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColumnX()
		{
			// Reads through the getter, which returns columnXVar, so a value written straight to
			// the field is seen here too.
			return ColumnX != DefaultConstants.D_ScatterChartColumnX;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetColumnX()
		{
			ColumnX = DefaultConstants.D_ScatterChartColumnX;
		}

		/// <summary>
		/// (ColumnY) Column defining Y axis plotting points. Only needed for certain chart types.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_41")]
		public int ColumnY
		{
			set
			{
				ValidatePropertyInt("ColumnY", value, 0, DefaultConstants.D_ColumnIndexMax);
				// Follows the same pattern as ColumnX, backed by the public columnYVar field.
				columnYVar = value;
				UpdateAll(false, true);
			}
			get
			{
				return columnYVar;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColumnY()
		{
			return ColumnY != DefaultConstants.D_ScatterChartColumnY;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetColumnY()
		{
			ColumnY = DefaultConstants.D_ScatterChartColumnY;
		}

		/// <summary>
		/// (LineAppearance) Gets or sets the appearance of the lines connecting the plot points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentPropertyAttribute(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("SR_2012")]
		public SplineAppearance LineAppearance
		{
			set
			{
				splineAppearance = value;
				// The value must not be null, since SetParentAppearance is called on it at once;
				// these two calls rebind the assigned object to this appearance under the name
				// "LineAppearance", the same pair that the component constructor passes.
				splineAppearance.SetParentAppearance(this);
				splineAppearance.SetParentProperty("LineAppearance");
				UpdateAll(false, true);
			}
			get
			{
				return splineAppearance;
			}
		}

		/// <summary>
		/// Gets ChartText of the ScatterChartAppearance
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentPropertyAttribute(true)]
		[LocalizedDescription("SR_283")]
		public ChartTextCollection ChartText
		{
			// Read-only: callers edit the returned collection in place, and ResetChartText is the
			// only way to swap it.
			get
			{
				return chartTextAppearance;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeChartText()
		{
			// Any item in the collection, even one at its own defaults, makes ChartText count as
			// changed, while an empty collection does not.
			if (chartTextAppearance.Count > 0)
				return true;
			
			return false;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetChartText()
		{
			// A new collection replaces the old one, so a reference to the old collection held
			// elsewhere no longer reaches ChartText; the cApp link is set on the new collection
			// before UpdateAll runs.
			chartTextAppearance = new ChartTextCollection();
			chartTextAppearance.cApp = this;

			UpdateAll(false, true);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Checks for any object value has been set for ScatterChartAppearance.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// Stops at the first property that differs from its default, so the line appearance's
			// own check, placed last, runs only when every other property is at its default.
			// Because ShouldSerializeConnectWithLines is virtual, an override such as
			// PolarChartAppearance's is the one called here.
			return ShouldSerializeCharacter () ||
				ShouldSerializeCharacterFont () ||
				ShouldSerializeChartText () ||
				ShouldSerializeColumnX () ||
				ShouldSerializeColumnY () ||
				ShouldSerializeConnectWithLines () ||
				ShouldSerializeGroupByColumn () ||
				ShouldSerializeIcon () ||
				ShouldSerializeIconSize () ||
				ShouldSerializeNullHandling () ||
				ShouldSerializeUseGroupByColumn () ||
				splineAppearance.ShouldSerialize();
		}
		#endregion
	}
}
