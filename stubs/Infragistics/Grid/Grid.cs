// Stand-in for Infragistics.Win.UltraWinGrid (not available from any registry). UltraGrid is a
// DataGridView and UltraCombo a ComboBox; both bind their DataSource (DataSet + DataMember,
// DataTable, DataView, UltraDataSource) through a DataView and keep a layout of bands and columns
// (hidden, caption, format, position, sort, editing) that they put on the Windows Forms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }
	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }
	public enum SortIndicator { None, Ascending, Descending, Disabled }
	public enum ViewStyle { SingleBand, MultiBand }
	public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ScrollStyle { Deferred, Immediate }
	public enum LoadStyle { PreloadRows, LoadOnDemand }
	public enum AllowAddNew { Default, No, Yes, KeepRowsAtBottom, TemplateOnBottom, TemplateOnTop, TemplateOnTopWithTabRepeat, FixedAddRowOnTop, FixedAddRowOnBottom }
	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }
	public enum UltraComboStyle { DropDown, DropDownList }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum ColumnStyle { Default, Edit, EditButton, CheckBox, DropDown, DropDownList, DropDownValidate, Button, DropDownCalendar, Date, Time }

	#region Layout settings
	/// <summary>Settings that apply to all bands (layout) or one band.</summary>
	public class UltraGridOverride
	{
		internal UltraGridLayout m_Layout;
		private Appearance m_RowAlternateAppearance;
		private CellClickAction m_CellClickAction = CellClickAction.Default;
		private HeaderClickAction m_HeaderClickAction = HeaderClickAction.Default;
		private AllowAddNew m_AllowAddNew = AllowAddNew.Default;
		private DefaultableBoolean m_AllowDelete = DefaultableBoolean.Default;
		private DefaultableBoolean m_AllowUpdate = DefaultableBoolean.Default;
		private DefaultableBoolean m_RowSelectors = DefaultableBoolean.Default;
		private string m_NullText = "";

		public Appearance ActiveCellAppearance;
		public Appearance ActiveRowAppearance;
		public Appearance CardAreaAppearance;
		public Appearance CellAppearance;
		public Appearance GroupByRowAppearance;
		public Appearance HeaderAppearance;
		public Appearance RowAppearance;
		public Appearance TemplateAddRowAppearance;
		public Appearance SelectedRowAppearance;
		public UIElementBorderStyle BorderStyleCell = UIElementBorderStyle.Default;
		public UIElementBorderStyle BorderStyleRow = UIElementBorderStyle.Default;
		public int CellPadding = -1;
		public HeaderStyle HeaderStyle = HeaderStyle.Default;
		public DefaultableBoolean WrapHeaderText = DefaultableBoolean.Default;
		public SelectType SelectTypeRow = SelectType.Default;
		public SelectType SelectTypeCell = SelectType.Default;
		public SelectType SelectTypeCol = SelectType.Default;

		private void Changed()
		{
			if (m_Layout != null)
				m_Layout.OnChanged();
		}

		/// <summary>Colours of every second row; created on first use, null switches it off.</summary>
		public Appearance RowAlternateAppearance
		{
			get
			{
				if (m_RowAlternateAppearance == null)
				{
					m_RowAlternateAppearance = new Appearance();
					m_RowAlternateAppearance.Changed += new EventHandler(AppearanceChanged);
				}
				return m_RowAlternateAppearance;
			}
			set
			{
				m_RowAlternateAppearance = value;
				if (value != null)
					value.Changed += new EventHandler(AppearanceChanged);
				Changed();
			}
		}

		internal Appearance RowAlternateAppearanceOrNull { get { return m_RowAlternateAppearance; } }

		private void AppearanceChanged(object sender, EventArgs e)
		{
			Changed();
		}

		public CellClickAction CellClickAction { get { return m_CellClickAction; } set { m_CellClickAction = value; Changed(); } }
		public HeaderClickAction HeaderClickAction { get { return m_HeaderClickAction; } set { m_HeaderClickAction = value; Changed(); } }
		public AllowAddNew AllowAddNew { get { return m_AllowAddNew; } set { m_AllowAddNew = value; Changed(); } }
		public DefaultableBoolean AllowDelete { get { return m_AllowDelete; } set { m_AllowDelete = value; Changed(); } }
		public DefaultableBoolean AllowUpdate { get { return m_AllowUpdate; } set { m_AllowUpdate = value; Changed(); } }
		public DefaultableBoolean RowSelectors { get { return m_RowSelectors; } set { m_RowSelectors = value; Changed(); } }
		public string NullText { get { return m_NullText; } set { m_NullText = value == null ? "" : value; Changed(); } }
	}

	/// <summary>The group-by box above the grid (not shown by the stand-in).</summary>
	public class GroupByBox
	{
		public Appearance Appearance;
		public Appearance BandLabelAppearance;
		public Appearance PromptAppearance;
		public UIElementBorderStyle BorderStyle = UIElementBorderStyle.Default;
		public bool Hidden;
	}

	/// <summary>A scrolling region of rows; a grid of the stand-in has exactly one.</summary>
	public class RowScrollRegion
	{
	}

	public class RowScrollRegionsCollection
	{
		private RowScrollRegion m_Region = new RowScrollRegion();

		public int Count { get { return 1; } }
		public RowScrollRegion this[int index] { get { if (index != 0) throw new ArgumentOutOfRangeException("index"); return m_Region; } }
	}

	/// <summary>The value lists of a layout, reached by key.</summary>
	public class ValueListsCollection : KeyedSubObjectsCollectionBase<ValueList>
	{
		public ValueList Add(string key)
		{
			return AddItem(new ValueList(key));
		}
	}

	/// <summary>Column header: caption and position among the visible columns.</summary>
	public class ColumnHeader
	{
		private UltraGridColumn m_Column;
		private string m_Caption;
		internal int m_VisiblePosition = -1;

		internal ColumnHeader(UltraGridColumn column)
		{
			m_Column = column;
		}

		public string Caption
		{
			get { return m_Caption == null ? m_Column.Key : m_Caption; }
			set { m_Caption = value; m_Column.Changed(); }
		}

		/// <summary>Moving a column to a position shifts the ones behind it, as in a list.</summary>
		public int VisiblePosition
		{
			get
			{
				if (m_Column.Band != null && m_Column.Band.Columns.Contains(m_Column))
					return m_Column.Band.m_Order.IndexOf(m_Column);
				return m_VisiblePosition;
			}
			set
			{
				m_VisiblePosition = value;
				if (m_Column.Band != null && m_Column.Band.m_Order.Contains(m_Column))
				{
					List<UltraGridColumn> order = m_Column.Band.m_Order;
					order.Remove(m_Column);
					order.Insert(Math.Max(0, Math.Min(value, order.Count)), m_Column);
					m_Column.Changed();
				}
			}
		}
	}
	#endregion

	#region Columns and bands
	/// <summary>A column of a band.</summary>
	public class UltraGridColumn : KeyedSubObjectBase
	{
		internal UltraGridBand m_Band;
		private ColumnHeader m_Header;
		private bool m_Hidden;
		private int m_Width;
		private string m_Format;
		private IFormatProvider m_FormatInfo;
		private SortIndicator m_SortIndicator = SortIndicator.None;
		private ColumnAutoSizeMode m_AutoSizeMode = ColumnAutoSizeMode.Default;
		private ValueList m_ValueList;
		private ColumnStyle m_Style = ColumnStyle.Default;
		private Activation m_CellActivation = Activation.AllowEdit;
		private Appearance m_CellAppearance;
		internal Type m_DataType = typeof(object);
		public bool LockedWidth;

		public DefaultableBoolean CellMultiLine = DefaultableBoolean.Default;

		public UltraGridColumn(string key)
		{
			Key = key;
			m_Header = new ColumnHeader(this);
		}

		/// <summary>
		/// index and sortedIndex are ignored here. When the grid binds, the sort priority of these
		/// columns follows their shown order, not sortedIndex as in Infragistics.
		/// </summary>
		public UltraGridColumn(string key, int index, ValueList valueList, int sortedIndex, SortIndicator sortIndicator, bool hidden) : this(key)
		{
			m_ValueList = valueList;
			m_SortIndicator = sortIndicator;
			m_Hidden = hidden;
		}

		internal void Changed()
		{
			if (m_Band != null && m_Band.m_Layout != null)
				m_Band.m_Layout.OnChanged();
		}

		public UltraGridBand Band { get { return m_Band; } }
		public ColumnHeader Header { get { return m_Header; } }
		public Type DataType { get { return m_DataType; } }
		public int Index { get { return m_Band == null ? -1 : m_Band.Columns.IndexOf(this); } }
		public bool Hidden { get { return m_Hidden; } set { m_Hidden = value; Changed(); } }
		public int Width { get { return m_Width; } set { m_Width = value; Changed(); } }
		public string Format { get { return m_Format; } set { m_Format = value; Changed(); } }
		public IFormatProvider FormatInfo { get { return m_FormatInfo; } set { m_FormatInfo = value; Changed(); } }
		public ColumnAutoSizeMode AutoSizeMode { get { return m_AutoSizeMode; } set { m_AutoSizeMode = value; } }
		public ValueList ValueList { get { return m_ValueList; } set { m_ValueList = value; Changed(); } }
		public ColumnStyle Style { get { return m_Style; } set { m_Style = value; Changed(); } }
		public Activation CellActivation { get { return m_CellActivation; } set { m_CellActivation = value; Changed(); } }
		public Appearance CellAppearance { get { return m_CellAppearance; } set { m_CellAppearance = value; Changed(); } }

		/// <summary>Sorts the band by this column (added to the band's sorted columns).</summary>
		public SortIndicator SortIndicator
		{
			get { return m_SortIndicator; }
			set
			{
				m_SortIndicator = value;
				if (m_Band != null)
				{
					if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
					{
						if (!m_Band.SortedColumns.Contains(this))
							m_Band.SortedColumns.AddInternal(this);
					}
					else
						m_Band.SortedColumns.RemoveInternal(this);
					m_Band.ApplySort();
				}
			}
		}

		/// <summary>Sets the width from the content of the shown rows.</summary>
		public void PerformAutoResize(PerformAutoSizeType type)
		{
			UltraGrid grid = m_Band == null || m_Band.m_Layout == null ? null : m_Band.m_Layout.m_Grid as UltraGrid;
			if (grid != null)
				grid.AutoResizeColumn(this, type);
		}

		/// <summary>The value as text, in the column's format.</summary>
		internal string FormatValue(object value)
		{
			if (value == null || value == DBNull.Value)
				return m_Band != null ? m_Band.Override.NullText : "";
			if (m_ValueList != null)
				foreach (ValueListItem item in m_ValueList.ValueListItems)
					if (object.Equals(item.DataValue, value) || Convert.ToString(item.DataValue) == Convert.ToString(value))
						return item.DisplayText;
			IFormattable f = value as IFormattable;
			if (f != null && m_Format != null && m_Format.Length > 0)
				return f.ToString(m_Format, m_FormatInfo);
			if (f != null && m_FormatInfo != null)
				return f.ToString(null, m_FormatInfo);
			return value.ToString();
		}
	}

	/// <summary>Columns of a band.</summary>
	public class ColumnsCollection : KeyedSubObjectsCollectionBase<UltraGridColumn>
	{
		private UltraGridBand m_Band;

		internal ColumnsCollection(UltraGridBand band)
		{
			m_Band = band;
		}

		public UltraGridColumn Add(string key)
		{
			return AddItem(new UltraGridColumn(key));
		}

		public void AddRange(object[] columns)
		{
			foreach (object c in columns)
				AddItem((UltraGridColumn)c);
		}

		protected override void OnAdded(UltraGridColumn item)
		{
			item.m_Band = m_Band;
			m_Band.m_Order.Add(item);
		}

		protected override void OnRemoved(UltraGridColumn item)
		{
			m_Band.m_Order.Remove(item);
		}
	}

	/// <summary>The sort columns of a band, first one first.</summary>
	public class SortedColumnsCollection : IEnumerable
	{
		private UltraGridBand m_Band;
		private List<UltraGridColumn> m_List = new List<UltraGridColumn>();

		internal SortedColumnsCollection(UltraGridBand band)
		{
			m_Band = band;
		}

		public int Count { get { return m_List.Count; } }
		public UltraGridColumn this[int index] { get { return m_List[index]; } }

		public bool Contains(UltraGridColumn column)
		{
			return m_List.Contains(column);
		}

		internal void AddInternal(UltraGridColumn column)
		{
			m_List.Add(column);
		}

		internal void RemoveInternal(UltraGridColumn column)
		{
			m_List.Remove(column);
		}

		public void Add(UltraGridColumn column, bool descending)
		{
			column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
		}

		/// <summary>Clears the sort: no column keeps its sort indicator.</summary>
		public void Clear()
		{
			List<UltraGridColumn> old = new List<UltraGridColumn>(m_List);
			m_List.Clear();
			foreach (UltraGridColumn c in old)
				c.SortIndicator = SortIndicator.None;
			m_Band.ApplySort();
		}

		/// <summary>Sorts the rows again by the sort columns.</summary>
		public void RefreshSort(bool regroup)
		{
			m_Band.ApplySort();
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	/// <summary>A band: the columns of one table.</summary>
	public class UltraGridBand : KeyedSubObjectBase
	{
		internal UltraGridLayout m_Layout;
		internal List<UltraGridColumn> m_Order = new List<UltraGridColumn>();
		private ColumnsCollection m_Columns;
		private SortedColumnsCollection m_SortedColumns;
		private UltraGridOverride m_Override = new UltraGridOverride();
		private bool m_ColHeadersVisible = true;
		private int m_ColHeaderLines = 1;
		public bool GroupHeadersVisible = true;
		public bool Hidden;

		/// <summary>
		/// parentIndex is ignored, and only band 0 is ever bound, shown or exported in this stub.
		/// Infragistics also builds child bands from the relations of a DataSet.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			Key = key;
			m_Columns = new ColumnsCollection(this);
			m_SortedColumns = new SortedColumnsCollection(this);
		}

		public ColumnsCollection Columns { get { return m_Columns; } }
		public SortedColumnsCollection SortedColumns { get { return m_SortedColumns; } }
		public UltraGridOverride Override { get { return m_Override; } }
		public int Index { get { return m_Layout == null ? 0 : m_Layout.Bands.IndexOf(this); } }

		public bool ColHeadersVisible
		{
			get { return m_ColHeadersVisible; }
			set { m_ColHeadersVisible = value; if (m_Layout != null) m_Layout.OnChanged(); }
		}

		public int ColHeaderLines
		{
			get { return m_ColHeaderLines; }
			set { m_ColHeaderLines = Math.Max(1, value); if (m_Layout != null) m_Layout.OnChanged(); }
		}

		/// <summary>Puts the sort columns on the bound view.</summary>
		internal void ApplySort()
		{
			if (m_Layout == null || m_Layout.View == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (UltraGridColumn c in m_SortedColumns)
			{
				if (!m_Layout.View.Table.Columns.Contains(c.Key))
					continue;
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append("[").Append(c.Key).Append("]").Append(c.SortIndicator == SortIndicator.Descending ? " DESC" : " ASC");
			}
			string sort = sb.ToString();
			if (m_Layout.View.Sort != sort)
				m_Layout.View.Sort = sort;
			m_Layout.OnChanged();
		}
	}

	/// <summary>Bands of a layout.</summary>
	public class BandsCollection : KeyedSubObjectsCollectionBase<UltraGridBand>
	{
		internal UltraGridLayout m_Layout;

		protected override void OnAdded(UltraGridBand item)
		{
			item.m_Layout = m_Layout;
		}
	}

	/// <summary>Bands given at design time, taken over when the grid binds.</summary>
	public class BandsSerializer
	{
		internal List<UltraGridBand> m_Bands = new List<UltraGridBand>();

		public void Add(UltraGridBand band)
		{
			m_Bands.Add(band);
		}
	}
	#endregion

	#region Layout
	/// <summary>DisplayLayout: the bands and settings of a grid or combo, and the view it is bound to.</summary>
	public class UltraGridLayout
	{
		internal Control m_Grid;
		private BandsCollection m_Bands = new BandsCollection();
		private BandsSerializer m_BandsSerializer = new BandsSerializer();
		private UltraGridOverride m_Override = new UltraGridOverride();
		private GroupByBox m_GroupByBox = new GroupByBox();
		private ValueListsCollection m_ValueLists = new ValueListsCollection();
		private AutoFitStyle m_AutoFitStyle = AutoFitStyle.None;
		private DataView m_View;
		private int m_Suspend;
		private RowScrollRegionsCollection m_RowScrollRegions = new RowScrollRegionsCollection();

		public Appearance Appearance;
		public UIElementBorderStyle BorderStyle = UIElementBorderStyle.Default;
		public DefaultableBoolean CaptionVisible = DefaultableBoolean.Default;
		public int MaxColScrollRegions;
		public int MaxRowScrollRegions;
		public ScrollBounds ScrollBounds = ScrollBounds.ScrollToLastItem;
		public ScrollStyle ScrollStyle = ScrollStyle.Deferred;
		public ViewStyle ViewStyle = ViewStyle.MultiBand;
		public ViewStyleBand ViewStyleBand = ViewStyleBand.Vertical;
		public LoadStyle LoadStyle = LoadStyle.PreloadRows;

		internal UltraGridLayout(Control grid)
		{
			m_Grid = grid;
			m_Bands.m_Layout = this;
			m_Override.m_Layout = this;
		}

		public BandsCollection Bands { get { return m_Bands; } }
		public BandsSerializer BandsSerializer { get { return m_BandsSerializer; } }
		public UltraGridOverride Override { get { return m_Override; } }
		public GroupByBox GroupByBox { get { return m_GroupByBox; } }
		public ValueListsCollection ValueLists { get { return m_ValueLists; } }
		public RowScrollRegionsCollection RowScrollRegions { get { return m_RowScrollRegions; } }
		internal DataView View { get { return m_View; } }

		public AutoFitStyle AutoFitStyle
		{
			get { return m_AutoFitStyle; }
			set { m_AutoFitStyle = value; OnChanged(); }
		}

		/// <summary>The active row of the grid.</summary>
		public UltraGridRow ActiveRow
		{
			get
			{
				UltraGrid g = m_Grid as UltraGrid;
				return g == null ? null : g.ActiveRow;
			}
		}

		internal void OnChanged()
		{
			if (m_Suspend > 0)
				return;
			UltraGrid g = m_Grid as UltraGrid;
			if (g != null)
				g.ApplyLayout();
		}

		/// <summary>The DataView that a data source and member stand for.</summary>
		internal static DataView Resolve(object source, string member)
		{
			// Only a DataView, DataSet, DataTable or UltraDataSource gives rows here. An
			// IListSource counts only when its list is a DataView, and a plain IList binds
			// nothing, whereas Infragistics binds any IList.
			DataTable t = null;
			if (source is DataView)
				return (DataView)source;
			if (source is DataSet)
			{
				DataSet ds = (DataSet)source;
				if (member != null && member.Length > 0 && ds.Tables.Contains(member))
					t = ds.Tables[member];
				else if (ds.Tables.Count > 0)
					t = ds.Tables[0];
			}
			else if (source is DataTable)
				t = (DataTable)source;
			else if (source is Infragistics.Win.UltraWinDataSource.UltraDataSource)
				t = Infragistics.Win.UltraWinDataSource.UltraDataSource.TableOf((Infragistics.Win.UltraWinDataSource.UltraDataSource)source);
			else if (source is IListSource)
				return ((IListSource)source).GetList() as DataView;
			return t == null ? null : new DataView(t);
		}

		/// <summary>Binds to the source: band 0 gets a column for each table column, keeping the
		/// settings of design-time columns of the same key.</summary>
		internal void Bind(object source, string member)
		{
			m_Suspend++;
			try
			{
				m_View = Resolve(source, member);
				UltraGridBand band = m_Bands.Count > 0 ? m_Bands[0] : (m_BandsSerializer.m_Bands.Count > 0 ? m_BandsSerializer.m_Bands[0] : null);
				if (m_View == null)
				{
					m_Bands.Clear();
					return;
				}
				if (band == null)
					band = new UltraGridBand(m_View.Table.TableName, -1);
				List<UltraGridColumn> old = new List<UltraGridColumn>();
				foreach (UltraGridColumn c in band.Columns)
					old.Add(c);
				// Design-time columns whose key is not a column of the table are dropped here,
				// whereas Infragistics keeps them as unbound columns.
				band.Columns.Clear();
				List<UltraGridColumn> cols = new List<UltraGridColumn>();
				foreach (DataColumn dc in m_View.Table.Columns)
				{
					UltraGridColumn col = null;
					foreach (UltraGridColumn c in old)
						if (c.Key == dc.ColumnName)
							col = c;
					if (col == null)
						col = new UltraGridColumn(dc.ColumnName);
					col.m_DataType = dc.DataType;
					cols.Add(col);
				}
				// Design-time positions first, the rest in table order.
				List<UltraGridColumn> ordered = new List<UltraGridColumn>(cols);
				ordered.Sort(delegate(UltraGridColumn a, UltraGridColumn b)
				{
					int pa = a.Header.m_VisiblePosition < 0 ? int.MaxValue : a.Header.m_VisiblePosition;
					int pb = b.Header.m_VisiblePosition < 0 ? int.MaxValue : b.Header.m_VisiblePosition;
					return pa != pb ? pa.CompareTo(pb) : cols.IndexOf(a).CompareTo(cols.IndexOf(b));
				});
				foreach (UltraGridColumn c in cols)
					band.Columns.AddItem(c);
				band.m_Order.Clear();
				band.m_Order.AddRange(ordered);
				if (m_Bands.Count == 0)
					m_Bands.AddItem(band);
				band.m_Layout = this;
				foreach (UltraGridColumn c in ordered)
					if ((c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending) && !band.SortedColumns.Contains(c))
						band.SortedColumns.AddInternal(c);
				foreach (UltraGridColumn c in new List<UltraGridColumn>(band.SortedColumns.Count > 0 ? ToList(band.SortedColumns) : new List<UltraGridColumn>()))
					if (!band.Columns.Contains(c))
						band.SortedColumns.RemoveInternal(c);
			}
			finally
			{
				m_Suspend--;
			}
			if (m_Bands.Count > 0)
				m_Bands[0].ApplySort();
		}

		private static List<UltraGridColumn> ToList(SortedColumnsCollection sc)
		{
			List<UltraGridColumn> l = new List<UltraGridColumn>();
			foreach (UltraGridColumn c in sc)
				l.Add(c);
			return l;
		}

		/// <summary>Visible columns of band 0 in their shown order.</summary>
		internal List<UltraGridColumn> VisibleColumns()
		{
			List<UltraGridColumn> l = new List<UltraGridColumn>();
			if (m_Bands.Count > 0)
				foreach (UltraGridColumn c in m_Bands[0].m_Order)
					if (!c.Hidden)
						l.Add(c);
			return l;
		}
	}
	#endregion

	#region Rows and cells
	/// <summary>A cell of a row.</summary>
	public class UltraGridCell
	{
		private UltraGridRow m_Row;
		private UltraGridColumn m_Column;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			m_Row = row;
			m_Column = column;
		}

		public UltraGridRow Row { get { return m_Row; } }
		public UltraGridColumn Column { get { return m_Column; } }

		public object Value
		{
			get { return m_Row.DataRowView[m_Column.Key]; }
			set { m_Row.DataRowView.Row[m_Column.Key] = value == null ? DBNull.Value : value; }
		}

		/// <summary>The value before the row's pending change (the current value if there is none).</summary>
		public object OriginalValue
		{
			get
			{
				DataRow r = m_Row.DataRowView.Row;
				if (r.HasVersion(DataRowVersion.Original))
					return r[m_Column.Key, DataRowVersion.Original];
				return r[m_Column.Key];
			}
		}

		public string Text
		{
			get { return m_Column.FormatValue(Value); }
		}
	}

	/// <summary>Cells of a row, by column key or index.</summary>
	public class CellsCollection
	{
		private UltraGridRow m_Row;

		internal CellsCollection(UltraGridRow row)
		{
			m_Row = row;
		}

		public UltraGridCell this[string key] { get { return new UltraGridCell(m_Row, m_Row.Band.Columns[key]); } }
		public UltraGridCell this[int index] { get { return new UltraGridCell(m_Row, m_Row.Band.Columns[index]); } }
		public UltraGridCell this[UltraGridColumn column] { get { return new UltraGridCell(m_Row, column); } }
		public int Count { get { return m_Row.Band.Columns.Count; } }
	}

	/// <summary>A row: one record of the bound view.</summary>
	public class UltraGridRow
	{
		private UltraGridLayout m_Layout;
		private DataRowView m_Drv;

		internal UltraGridRow(UltraGridLayout layout, DataRowView drv)
		{
			m_Layout = layout;
			m_Drv = drv;
		}

		internal DataRowView DataRowView { get { return m_Drv; } }
		public UltraGridBand Band { get { return m_Layout.Bands[0]; } }
		public CellsCollection Cells { get { return new CellsCollection(this); } }
		/// <summary>The bound object: the DataRowView.</summary>
		public object ListObject { get { return m_Drv; } }

		public int Index
		{
			get
			{
				DataView v = m_Layout.View;
				for (int i = 0; v != null && i < v.Count; i++)
					if (v[i].Row == m_Drv.Row)
						return i;
				return -1;
			}
		}

		public bool Selected
		{
			get
			{
				UltraGrid g = m_Layout.m_Grid as UltraGrid;
				int i = Index;
				return g != null && i >= 0 && i < g.BaseRows.Count && g.BaseRows[i].Selected;
			}
			set
			{
				UltraGrid g = m_Layout.m_Grid as UltraGrid;
				int i = Index;
				if (g != null && i >= 0 && i < g.BaseRows.Count)
					g.BaseRows[i].Selected = value;
			}
		}

		/// <summary>Makes this row the active (current) row.</summary>
		public void Activate()
		{
			UltraGrid g = m_Layout.m_Grid as UltraGrid;
			int i = Index;
			if (g != null && i >= 0 && i < g.BaseRows.Count)
				g.SetCurrentRow(i);
		}

		/// <summary>
		/// Each access creates a new row object here, so rows compare equal by their DataRow.
		/// Infragistics hands out the same UltraGridRow for a record.
		/// </summary>
		public override bool Equals(object obj)
		{
			UltraGridRow r = obj as UltraGridRow;
			return r != null && r.m_Drv.Row == m_Drv.Row;
		}

		public override int GetHashCode()
		{
			return m_Drv.Row.GetHashCode();
		}
	}

	/// <summary>The rows of the bound view, in shown (sorted) order.</summary>
	public class RowsCollection : IEnumerable
	{
		private UltraGridLayout m_Layout;

		internal RowsCollection(UltraGridLayout layout)
		{
			m_Layout = layout;
		}

		public int Count { get { return m_Layout.View == null || m_Layout.Bands.Count == 0 ? 0 : m_Layout.View.Count; } }

		public UltraGridRow this[int index]
		{
			get { return new UltraGridRow(m_Layout, m_Layout.View[index]); }
		}

		public IEnumerator GetEnumerator()
		{
			List<UltraGridRow> l = new List<UltraGridRow>();
			for (int i = 0; i < Count; i++)
				l.Add(this[i]);
			return l.GetEnumerator();
		}
	}

	/// <summary>Selected rows.</summary>
	public class SelectedRowsCollection : IEnumerable
	{
		private List<UltraGridRow> m_List;

		internal SelectedRowsCollection(List<UltraGridRow> list)
		{
			m_List = list;
		}

		public int Count { get { return m_List.Count; } }
		public UltraGridRow this[int index] { get { return m_List[index]; } }

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	/// <summary>What is selected in the grid.</summary>
	public class Selected
	{
		private UltraGrid m_Grid;

		internal Selected(UltraGrid grid)
		{
			m_Grid = grid;
		}

		public SelectedRowsCollection Rows
		{
			get
			{
				List<UltraGridRow> l = new List<UltraGridRow>();
				foreach (DataGridViewRow r in m_Grid.SelectedBaseRows)
					if (r.DataBoundItem is DataRowView)
						l.Add(new UltraGridRow(m_Grid.DisplayLayout, (DataRowView)r.DataBoundItem));
				l.Sort(delegate(UltraGridRow a, UltraGridRow b) { return a.Index.CompareTo(b.Index); });
				return new SelectedRowsCollection(l);
			}
		}
	}
	#endregion

	#region Event arguments
	public class InitializeLayoutEventArgs : EventArgs
	{
		private UltraGridLayout m_Layout;
		internal InitializeLayoutEventArgs(UltraGridLayout layout) { m_Layout = layout; }
		public UltraGridLayout Layout { get { return m_Layout; } }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		private UltraGridRow m_Row;
		private bool m_ReInitialize;
		internal InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { m_Row = row; m_ReInitialize = reInitialize; }
		public UltraGridRow Row { get { return m_Row; } }
		public bool ReInitialize { get { return m_ReInitialize; } }
	}

	public class RowEventArgs : EventArgs
	{
		private UltraGridRow m_Row;
		internal RowEventArgs(UltraGridRow row) { m_Row = row; }
		public UltraGridRow Row { get { return m_Row; } }
	}

	public class CancelableRowEventArgs : CancelEventArgs
	{
		private UltraGridRow m_Row;
		internal CancelableRowEventArgs(UltraGridRow row) { m_Row = row; }
		public UltraGridRow Row { get { return m_Row; } }
	}

	public class RowSelectedEventArgs : EventArgs
	{
		private UltraGridRow m_Row;
		internal RowSelectedEventArgs(UltraGridRow row) { m_Row = row; }
		public UltraGridRow Row { get { return m_Row; } }
	}

	public class CellEventArgs : EventArgs
	{
		private UltraGridCell m_Cell;
		internal CellEventArgs(UltraGridCell cell) { m_Cell = cell; }
		public UltraGridCell Cell { get { return m_Cell; } }
	}

	public class BeforeCellUpdateEventArgs : CancelEventArgs
	{
		private UltraGridCell m_Cell;
		private object m_NewValue;
		internal BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { m_Cell = cell; m_NewValue = newValue; }
		public UltraGridCell Cell { get { return m_Cell; } }
		public object NewValue { get { return m_NewValue; } }
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);
	public delegate void RowSelectedEventHandler(object sender, RowSelectedEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
	#endregion
}
