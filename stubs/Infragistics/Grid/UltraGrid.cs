// Stand-in for the controls of Infragistics.Win.UltraWinGrid (not available from any registry):
// UltraGrid as a DataGridView, UltraCombo as a ComboBox, both over the layout in Grid.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>The grid: a DataGridView showing the bound view with the layout's settings.</summary>
	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private UltraGridLayout m_Layout;
		private object m_DataSource;
		private string m_DataMember = "";
		private UpdateMode m_UpdateMode = UpdateMode.OnRowChange;
		private int m_Updating;
		private bool m_Applying;
		private bool m_InInitRow;
		private bool m_Initializing;
		private DataView m_BoundView;

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event BeforeCellUpdateEventHandler BeforeCellUpdate;
		public event CellEventHandler AfterCellUpdate;
		public event CancelableRowEventHandler BeforeRowUpdate;
		public event RowEventHandler AfterRowUpdate;
		public event EventHandler AfterSelectChange;

		public UltraGrid()
		{
			m_Layout = new UltraGridLayout(this);
			BindingContext = new BindingContext();
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = false;
			RowHeadersVisible = true;
			BackgroundColor = SystemColors.Window;
			SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			MultiSelect = true;
		}

		public UltraGridLayout DisplayLayout { get { return m_Layout; } }
		public RowsCollection Rows { get { return new RowsCollection(m_Layout); } }
		internal DataGridViewRowCollection BaseRows { get { return base.Rows; } }
		internal DataGridViewSelectedRowCollection SelectedBaseRows { get { return base.SelectedRows; } }
		public Selected Selected { get { return new Selected(this); } }
		public UpdateMode UpdateMode { get { return m_UpdateMode; } set { m_UpdateMode = value; } }
		public bool IsUpdating { get { return m_Updating > 0; } }

		public new object DataSource
		{
			get { return m_DataSource; }
			set { m_DataSource = value; if (!m_Initializing) DataBind(); }
		}

		public new string DataMember
		{
			get { return m_DataMember; }
			set { m_DataMember = value == null ? "" : value; }
		}

		/// <summary>The active (current) row, or null.</summary>
		public UltraGridRow ActiveRow
		{
			get
			{
				DataGridViewRow r = CurrentRow;
				if (r == null || !(r.DataBoundItem is DataRowView))
					return null;
				return new UltraGridRow(m_Layout, (DataRowView)r.DataBoundItem);
			}
			set
			{
				if (value != null)
					value.Activate();
			}
		}

		internal void SetCurrentRow(int index)
		{
			foreach (DataGridViewColumn c in Columns)
				if (c.Visible)
				{
					CurrentCell = base.Rows[index].Cells[c.Index];
					return;
				}
		}

		/// <summary>Binds again to DataSource/DataMember and shows the layout.</summary>
		public void DataBind()
		{
			if (m_BoundView != null)
				m_BoundView.ListChanged -= new ListChangedEventHandler(ViewListChanged);
			if (m_Manager != null)
				m_Manager.ListChanged -= new ListChangedEventHandler(ManagerListChanging);
			m_Layout.Bind(m_DataSource, m_DataMember);
			m_BoundView = m_Layout.View;
			m_Applying = true;
			try
			{
				base.DataSource = null;
				Columns.Clear();
				AutoGenerateColumns = true;
				// hooked before the DataGridView itself hooks the same manager when it binds
				m_Manager = m_BoundView == null ? null : (CurrencyManager)BindingContext[m_BoundView];
				if (m_Manager != null)
					m_Manager.ListChanged += new ListChangedEventHandler(ManagerListChanging);
				base.DataSource = m_BoundView;
			}
			finally
			{
				m_Applying = false;
			}
			if (m_BoundView != null)
				m_BoundView.ListChanged += new ListChangedEventHandler(ViewListChanged);
			if (InitializeLayout != null && m_BoundView != null)
				InitializeLayout(this, new InitializeLayoutEventArgs(m_Layout));
			ApplyLayout();
			RaiseInitializeRows();
		}

		private CurrencyManager m_Manager;

		/// <summary>
		/// Mono's DataGridView builds all its rows anew on a Reset (or move) of the list, but keeps a current
		/// cell that is in edit mode (EditOnEnter) as it was, on a row no longer in the grid, and throws on it
		/// when the current cell moves next: the grid leaves the current cell before (the list places it again).
		/// A row added or deleted before it moves the rows under an open editor: its value would be written into
		/// another row (the program's own values coming back as a user's edit), so the grid leaves it then too.
		/// </summary>
		private void ManagerListChanging(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType > ListChangedType.ItemMoved || CurrentCell == null)
				return;
			if (IsCurrentCellInEditMode && !(IsCurrentCellDirty && EndEdit()))
				CancelEdit();
			CurrentCell = null;
		}

		private void RaiseInitializeRows()
		{
			if (InitializeRow == null || m_InInitRow || m_BoundView == null || m_Layout.Bands.Count == 0)
				return;
			m_InInitRow = true;
			try
			{
				for (int i = 0; i < m_BoundView.Count; i++)
					InitializeRow(this, new InitializeRowEventArgs(new UltraGridRow(m_Layout, m_BoundView[i]), false));
			}
			finally
			{
				m_InInitRow = false;
			}
		}

		private void ViewListChanged(object sender, ListChangedEventArgs e)
		{
			if (InitializeRow == null || m_InInitRow || m_BoundView == null)
				return;
			if ((e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
				&& e.NewIndex >= 0 && e.NewIndex < m_BoundView.Count)
			{
				m_InInitRow = true;
				try
				{
					InitializeRow(this, new InitializeRowEventArgs(new UltraGridRow(m_Layout, m_BoundView[e.NewIndex]), e.ListChangedType == ListChangedType.ItemChanged));
				}
				finally
				{
					m_InInitRow = false;
				}
			}
		}

		private DataGridViewColumn BaseColumn(UltraGridColumn c)
		{
			foreach (DataGridViewColumn dc in Columns)
				if (dc.DataPropertyName == c.Key)
					return dc;
			return null;
		}

		/// <summary>Puts the band and column settings on the DataGridView columns.</summary>
		internal void ApplyLayout()
		{
			if (m_Applying || m_Layout.Bands.Count == 0 || Columns.Count == 0)
				return;
			m_Applying = true;
			try
			{
				UltraGridBand band = m_Layout.Bands[0];
				UltraGridOverride o = m_Layout.Override;
				bool readOnlyAll = o.AllowUpdate == DefaultableBoolean.False || band.Override.AllowUpdate == DefaultableBoolean.False;
				ColumnHeadersVisible = band.ColHeadersVisible;
				RowHeadersVisible = o.RowSelectors != DefaultableBoolean.False && band.Override.RowSelectors != DefaultableBoolean.False;
				AllowUserToAddRows = o.AllowAddNew == AllowAddNew.Yes || band.Override.AllowAddNew == AllowAddNew.Yes;
				AllowUserToDeleteRows = o.AllowDelete != DefaultableBoolean.False && band.Override.AllowDelete != DefaultableBoolean.False
					&& (o.AllowDelete == DefaultableBoolean.True || band.Override.AllowDelete == DefaultableBoolean.True);
				CellClickAction cca = band.Override.CellClickAction != CellClickAction.Default ? band.Override.CellClickAction : o.CellClickAction;
				SelectionMode = cca == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
				EditMode = cca == CellClickAction.RowSelect ? DataGridViewEditMode.EditOnKeystrokeOrF2 : DataGridViewEditMode.EditOnEnter;
				if (cca == CellClickAction.CellSelect)
					EditMode = DataGridViewEditMode.EditOnF2;
				ColumnHeadersHeight = Math.Max(ColumnHeadersHeight, Font.Height * band.ColHeaderLines + 8);
				ColumnHeadersDefaultCellStyle.WrapMode = o.WrapHeaderText == DefaultableBoolean.False ? DataGridViewTriState.False : DataGridViewTriState.NotSet;
				Appearance alt = o.RowAlternateAppearanceOrNull;
				AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle();
				if (alt != null)
				{
					if (!alt.BackColor.IsEmpty) AlternatingRowsDefaultCellStyle.BackColor = alt.BackColor;
					if (!alt.ForeColor.IsEmpty) AlternatingRowsDefaultCellStyle.ForeColor = alt.ForeColor;
				}
				DefaultCellStyle.NullValue = band.Override.NullText.Length > 0 ? band.Override.NullText : o.NullText;
				int display = 0;
				foreach (UltraGridColumn c in band.m_Order)
				{
					DataGridViewColumn dc = BaseColumn(c);
					if (dc == null)
						continue;
					if (c.ValueList != null && (c.Style == ColumnStyle.DropDownList || c.Style == ColumnStyle.DropDown || c.Style == ColumnStyle.DropDownValidate)
						&& !(dc is DataGridViewComboBoxColumn))
					{
						DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
						cb.CellTemplate = new ValueListCell();
						cb.DataPropertyName = dc.DataPropertyName;
						cb.Name = dc.Name;
						cb.ValueMember = "DataValue";
						cb.DisplayMember = "DisplayText";
						foreach (ValueListItem item in c.ValueList.ValueListItems)
							cb.Items.Add(item);
						int idx = dc.Index;
						// Mono's DataGridView keeps a current cell in a removed column (its index -1)
						// and throws on it when the current cell moves next: leave it first, come back after
						Point cur = CurrentCellAddress;
						if (cur.X == idx)
							CurrentCell = null;
						Columns.RemoveAt(idx);
						Columns.Insert(idx, cb);
						dc = cb;
						if (cur.X == idx && cur.Y >= 0 && cur.Y < base.Rows.Count && !c.Hidden)
							CurrentCell = base.Rows[cur.Y].Cells[idx];
					}
					dc.Visible = !c.Hidden;
					dc.HeaderText = c.Header.Caption;
					dc.DefaultCellStyle.Format = c.Format;
					dc.DefaultCellStyle.FormatProvider = c.FormatInfo;
					dc.ReadOnly = readOnlyAll || c.CellActivation != Activation.AllowEdit;
					if (c.CellActivation == Activation.Disabled)
						dc.DefaultCellStyle.ForeColor = SystemColors.GrayText;
					if (c.CellAppearance != null && !c.CellAppearance.BackColor.IsEmpty)
						dc.DefaultCellStyle.BackColor = c.CellAppearance.BackColor;
					dc.SortMode = DataGridViewColumnSortMode.Programmatic;
					dc.HeaderCell.SortGlyphDirection = c.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending
						: c.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
					if (c.Width > 0 && m_Layout.AutoFitStyle == AutoFitStyle.None)
						dc.Width = c.Width;
					dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
					if (display < Columns.Count)
						dc.DisplayIndex = display++;
				}
				AutoSizeColumnsMode = m_Layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				if (m_Layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn)
				{
					List<UltraGridColumn> vis = m_Layout.VisibleColumns();
					DataGridViewColumn last = vis.Count > 0 ? BaseColumn(vis[vis.Count - 1]) : null;
					if (last != null)
						last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}
			}
			finally
			{
				m_Applying = false;
			}
		}

		internal void AutoResizeColumn(UltraGridColumn c, PerformAutoSizeType type)
		{
			DataGridViewColumn dc = BaseColumn(c);
			if (dc != null && dc.Visible && IsHandleCreated)
				AutoResizeColumn(dc.Index, type == PerformAutoSizeType.AllRowsInBand ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.DisplayedCells);
		}

		/// <summary>Header click sorts by the column (SortMulti: with Ctrl, added to the sort).</summary>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			if (m_Layout.Bands.Count == 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Left)
				return;
			HeaderClickAction hca = m_Layout.Override.HeaderClickAction;
			if (hca == HeaderClickAction.Select || hca == HeaderClickAction.ExternalSortMulti || hca == HeaderClickAction.ExternalSortSingle)
				return;
			string key = Columns[e.ColumnIndex].DataPropertyName;
			UltraGridBand band = m_Layout.Bands[0];
			if (!band.Columns.Exists(key))
				return;
			UltraGridColumn col = band.Columns[key];
			SortIndicator next = col.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
			if (!(hca == HeaderClickAction.SortMulti && (ModifierKeys & Keys.Control) != 0))
				foreach (UltraGridColumn c in new List<UltraGridColumn>(ToList(band.SortedColumns)))
					if (c != col)
						c.SortIndicator = SortIndicator.None;
			col.SortIndicator = next;
		}

		private static List<UltraGridColumn> ToList(SortedColumnsCollection sc)
		{
			List<UltraGridColumn> l = new List<UltraGridColumn>();
			foreach (UltraGridColumn c in sc)
				l.Add(c);
			return l;
		}

		private UltraGridCell CellAt(int column, int row)
		{
			if (row < 0 || column < 0 || row >= base.Rows.Count || !(base.Rows[row].DataBoundItem is DataRowView) || m_Layout.Bands.Count == 0)
				return null;
			string key = Columns[column].DataPropertyName;
			if (!m_Layout.Bands[0].Columns.Exists(key))
				return null;
			UltraGridRow r = new UltraGridRow(m_Layout, (DataRowView)base.Rows[row].DataBoundItem);
			return r.Cells[key];
		}

		/// <summary>An edited value raises BeforeCellUpdate; Cancel puts the old value back.</summary>
		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			// Mono does not keep IsCurrentCellDirty and validates on every move: a changed value counts
			if (e.Cancel || BeforeCellUpdate == null || !IsCurrentCellInEditMode)
				return;
			UltraGridCell cell = CellAt(e.ColumnIndex, e.RowIndex);
			if (cell == null)
				return;
			object newValue = e.FormattedValue;
			try
			{
				// Windows hands the text shown in the editor; Mono the value already parsed from it
				DataGridViewCell bc = base.Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (newValue == null || bc.ValueType == null || !bc.ValueType.IsInstanceOfType(newValue))
					newValue = bc.ParseFormattedValue(e.FormattedValue, bc.InheritedStyle, null, null);
			}
			catch (Exception)
			{
				return;
			}
			if (Convert.ToString(newValue) == Convert.ToString(cell.Value))
				return;
			BeforeCellUpdateEventArgs args = new BeforeCellUpdateEventArgs(cell, newValue);
			BeforeCellUpdate(this, args);
			if (args.Cancel)
			{
				// the old value back in the editor, and none written into the row
				CancelEdit();
				e.Cancel = true;
			}
		}

		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			if (AfterCellUpdate == null || m_Applying)
				return;
			UltraGridCell cell = CellAt(e.ColumnIndex, e.RowIndex);
			if (cell != null)
				AfterCellUpdate(this, new CellEventArgs(cell));
		}

		/// <summary>Leaving a changed row raises BeforeRowUpdate (Cancel keeps the row) and AfterRowUpdate.</summary>
		protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
		{
			base.OnRowValidating(e);
			if (!e.Cancel && e.RowIndex >= 0 && e.RowIndex < base.Rows.Count)
				e.Cancel = !CommitRow(base.Rows[e.RowIndex].DataBoundItem as DataRowView);
		}

		private bool CommitRow(DataRowView drv)
		{
			if (drv == null || !(drv.IsEdit || drv.IsNew || drv.Row.RowState == DataRowState.Modified || drv.Row.RowState == DataRowState.Added))
				return true;
			if (!drv.IsEdit && !drv.IsNew && !m_PendingRows.Contains(drv.Row))
				return true;
			UltraGridRow row = new UltraGridRow(m_Layout, drv);
			if (BeforeRowUpdate != null)
			{
				CancelableRowEventArgs args = new CancelableRowEventArgs(row);
				BeforeRowUpdate(this, args);
				if (args.Cancel)
					return false;
			}
			if (drv.IsEdit || drv.IsNew)
				drv.EndEdit();
			m_PendingRows.Remove(drv.Row);
			if (AfterRowUpdate != null)
				AfterRowUpdate(this, new RowEventArgs(row));
			return true;
		}

		private List<DataRow> m_PendingRows = new List<DataRow>();

		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			if (e.RowIndex >= 0 && e.RowIndex < base.Rows.Count)
			{
				DataRowView drv = base.Rows[e.RowIndex].DataBoundItem as DataRowView;
				if (drv != null && !m_PendingRows.Contains(drv.Row))
					m_PendingRows.Add(drv.Row);
			}
		}

		/// <summary>Ends the edit and commits the changed active row (raising the row update events).</summary>
		public void UpdateData()
		{
			if (IsCurrentCellInEditMode)
				EndEdit();
			if (CurrentRow != null)
				CommitRow(CurrentRow.DataBoundItem as DataRowView);
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			if (AfterSelectChange != null && !m_Applying)
				AfterSelectChange(this, EventArgs.Empty);
		}

		/// <summary>The columns exist only now (the DataGridView makes them when it binds).</summary>
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
			ApplyLayout();
		}

		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
			base.OnDataError(false, e);
		}

		public void BeginUpdate()
		{
			m_Updating++;
			SuspendLayout();
		}

		public void EndUpdate()
		{
			if (m_Updating > 0)
			{
				m_Updating--;
				ResumeLayout();
				Invalidate();
			}
		}

		public void BeginInit()
		{
			m_Initializing = true;
		}

		public void EndInit()
		{
			m_Initializing = false;
			if (m_DataSource != null)
				DataBind();
		}
	}

	/// <summary>
	/// A cell of a value-list column: shows the DisplayText of the item whose DataValue it holds and takes
	/// the DataValue of the text chosen (Mono's combo cell converts neither way).
	/// </summary>
	internal class ValueListCell : DataGridViewComboBoxCell
	{
		private ValueListItem Find(object value, bool byText)
		{
			string s = Convert.ToString(value);
			foreach (object o in Items)
			{
				ValueListItem item = o as ValueListItem;
				if (item != null && (byText ? item.DisplayText : Convert.ToString(item.DataValue)) == s)
					return item;
			}
			return null;
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			ValueListItem item = Find(value, false);
			if (item != null)
				return item.DisplayText;
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}

		/// <summary>The editor starts on the cell's item (Mono's looks for the shown text among the items, finds none
		/// and starts empty: ending that edit then fails, and the grid ignores the next click on another row).</summary>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			((ComboBox)DataGridView.EditingControl).SelectedItem = Find(initialFormattedValue, true);
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			ValueListItem item = Find(formattedValue, true);
			if (item == null)
				item = Find(formattedValue, false);
			if (item != null)
				return item.DataValue;
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}
	}

	/// <summary>The combo: a ComboBox listing DisplayMember of the bound rows; Value is ValueMember.</summary>
	public class UltraCombo : ComboBox, ISupportInitialize
	{
		private UltraGridLayout m_Layout;
		private object m_DataSource;
		private string m_DataMember = "";
		private UltraComboStyle m_DropDownStyle = UltraComboStyle.DropDown;
		private bool m_Initializing;
		// set while the list itself moves the selection (binding, rows of the source changing): the
		// Infragistics combo keeps its Value then and raises no ValueChanged
		private bool m_Binding;
		private DataView m_View;
		public bool LimitToList;
		public CharacterCasing CharacterCasing = CharacterCasing.Normal;

		public event RowSelectedEventHandler RowSelected;
		public event EventHandler ValueChanged;

		public UltraCombo()
		{
			m_Layout = new UltraGridLayout(this);
			BindingContext = new BindingContext();
		}

		public UltraGridLayout DisplayLayout { get { return m_Layout; } }
		public RowsCollection Rows { get { return new RowsCollection(m_Layout); } }

		public new object DataSource
		{
			get { return m_DataSource; }
			set { m_DataSource = value; if (!m_Initializing) DataBind(); }
		}

		public string DataMember
		{
			get { return m_DataMember; }
			set { m_DataMember = value == null ? "" : value; }
		}

		public new UltraComboStyle DropDownStyle
		{
			get { return m_DropDownStyle; }
			set
			{
				m_DropDownStyle = value;
				base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}

		/// <summary>Binds again to the source.</summary>
		public void DataBind()
		{
			string display = DisplayMember, value = ValueMember;
			if (m_View != null)
			{
				m_View.ListChanged -= new ListChangedEventHandler(ListChanging);
				m_View.ListChanged -= new ListChangedEventHandler(ListChangedDone);
			}
			m_Layout.Bind(m_DataSource, m_DataMember);
			m_View = m_Layout.View;
			m_Binding = true;
			try
			{
				if (m_View != null)
					m_View.ListChanged += new ListChangedEventHandler(ListChanging);
				base.DataSource = m_View;
				if (m_View != null)
				{
					if (display.Length > 0) DisplayMember = display;
					if (value.Length > 0) ValueMember = value;
					m_View.ListChanged += new ListChangedEventHandler(ListChangedDone);
				}
			}
			finally
			{
				m_Binding = false;
			}
		}

		// hooked before and after the list's own handlers
		private void ListChanging(object sender, ListChangedEventArgs e)
		{
			m_Binding = true;
		}

		private void ListChangedDone(object sender, ListChangedEventArgs e)
		{
			m_Binding = false;
		}

		/// <summary>The ValueMember of the selected row; setting it selects the row with that value.</summary>
		public object Value
		{
			get
			{
				if (SelectedIndex < 0 || m_Layout.View == null)
					return null;
				return SelectedValue;
			}
			set
			{
				if (value == null)
				{
					SelectedIndex = -1;
					return;
				}
				if (m_Layout.View != null && ValueMember.Length > 0)
					for (int i = 0; i < m_Layout.View.Count; i++)
						if (object.Equals(m_Layout.View[i][ValueMember], value) || Convert.ToString(m_Layout.View[i][ValueMember]) == Convert.ToString(value))
						{
							SelectedIndex = i;
							return;
						}
				SelectedIndex = -1;
			}
		}

		public UltraGridRow SelectedRow
		{
			get
			{
				if (SelectedIndex < 0 || m_Layout.View == null || SelectedIndex >= m_Layout.View.Count)
					return null;
				return new UltraGridRow(m_Layout, m_Layout.View[SelectedIndex]);
			}
			set
			{
				SelectedIndex = value == null ? -1 : value.Index;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (RowSelected != null)
				RowSelected(this, new RowSelectedEventArgs(SelectedRow));
			if (ValueChanged != null && !m_Binding)
				ValueChanged(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
			m_Initializing = true;
		}

		public void EndInit()
		{
			m_Initializing = false;
			if (m_DataSource != null)
				DataBind();
		}
	}
}
