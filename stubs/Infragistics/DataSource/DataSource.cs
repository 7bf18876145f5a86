// Stand-in for Infragistics.Win.UltraWinDataSource (not available from any registry): a data source
// of one band with columns and rows, held in an internal DataTable that grids and combos bind to.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
	/// <summary>A column of the data source.</summary>
	public class UltraDataColumn : Infragistics.Shared.KeyedSubObjectBase
	{
		private Type m_DataType = typeof(string);
		internal UltraDataBand m_Band;

		public UltraDataColumn(string key)
		{
			Key = key;
		}

		public Type DataType
		{
			get { return m_DataType; }
			set
			{
				m_DataType = value;
				if (m_Band != null && m_Band.Owner.Table.Columns.Contains(Key))
					m_Band.Owner.Table.Columns[Key].DataType = value;
			}
		}
	}

	/// <summary>Columns of the band; each becomes a column of the internal table.</summary>
	public class UltraDataColumnsCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase<UltraDataColumn>
	{
		private UltraDataBand m_Band;

		internal UltraDataColumnsCollection(UltraDataBand band)
		{
			m_Band = band;
		}

		public UltraDataColumn Add(string key)
		{
			return AddItem(new UltraDataColumn(key));
		}

		public void AddRange(object[] columns)
		{
			foreach (object c in columns)
				AddItem((UltraDataColumn)c);
		}

		protected override void OnAdded(UltraDataColumn item)
		{
			item.m_Band = m_Band;
			DataTable t = m_Band.Owner.Table;
			if (!t.Columns.Contains(item.Key))
				t.Columns.Add(item.Key, item.DataType);
		}

		protected override void OnRemoved(UltraDataColumn item)
		{
			DataTable t = m_Band.Owner.Table;
			if (t.Columns.Contains(item.Key))
				t.Columns.Remove(item.Key);
		}
	}

	/// <summary>The (only) band of the data source.</summary>
	public class UltraDataBand : Infragistics.Shared.KeyedSubObjectBase
	{
		private UltraDataSource m_Owner;
		private UltraDataColumnsCollection m_Columns;

		internal UltraDataBand(UltraDataSource owner)
		{
			m_Owner = owner;
			Key = "Band 0";
			m_Columns = new UltraDataColumnsCollection(this);
		}

		internal UltraDataSource Owner { get { return m_Owner; } }

		public UltraDataColumnsCollection Columns { get { return m_Columns; } }
	}

	/// <summary>A row; its cells are reached by column key or index.</summary>
	public class UltraDataRow
	{
		private object[] m_InitValues;
		internal DataRow m_Row;

		/// <summary>Values as pairs: column key, value, column key, value ...</summary>
		public UltraDataRow(object[] keyValuePairs)
		{
			m_InitValues = keyValuePairs;
		}

		internal UltraDataRow(DataRow row)
		{
			m_Row = row;
		}

		internal void Attach(DataRow row)
		{
			m_Row = row;
			if (m_InitValues != null)
				for (int i = 0; i + 1 < m_InitValues.Length; i += 2)
				{
					string key = Convert.ToString(m_InitValues[i]);
					if (row.Table.Columns.Contains(key))
						this[key] = m_InitValues[i + 1];
				}
			m_InitValues = null;
		}

		public object this[string key]
		{
			get { return m_Row[key]; }
			set { m_Row[key] = value == null ? DBNull.Value : value; }
		}

		public object this[int index]
		{
			get { return m_Row[index]; }
			set { m_Row[index] = value == null ? DBNull.Value : value; }
		}

		public int Index
		{
			get { return m_Row.Table.Rows.IndexOf(m_Row); }
		}
	}

	/// <summary>Rows of the data source, kept in step with the internal table.</summary>
	public class UltraDataRowsCollection : IEnumerable
	{
		private UltraDataSource m_Owner;
		private ArrayList m_Rows = new ArrayList();

		internal UltraDataRowsCollection(UltraDataSource owner)
		{
			m_Owner = owner;
		}

		public int Count { get { return m_Rows.Count; } }

		public UltraDataRow this[int index] { get { return (UltraDataRow)m_Rows[index]; } }

		public UltraDataRow Add()
		{
			UltraDataRow r = new UltraDataRow((object[])null);
			Add(r);
			return r;
		}

		private void Add(UltraDataRow r)
		{
			DataRow dr = m_Owner.Table.NewRow();
			m_Owner.Table.Rows.Add(dr);
			r.Attach(dr);
			m_Rows.Add(r);
		}

		public void AddRange(object[] rows)
		{
			foreach (object r in rows)
				Add((UltraDataRow)r);
		}

		public void Clear()
		{
			m_Rows.Clear();
			m_Owner.Table.Rows.Clear();
		}

		/// <summary>Adds empty rows or removes rows at the end until there are count rows.</summary>
		public void SetCount(int count)
		{
			while (m_Rows.Count > count)
			{
				UltraDataRow r = (UltraDataRow)m_Rows[m_Rows.Count - 1];
				m_Rows.RemoveAt(m_Rows.Count - 1);
				m_Owner.Table.Rows.Remove(r.m_Row);
			}
			while (m_Rows.Count < count)
				Add();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Rows.GetEnumerator();
		}
	}

	/// <summary>The data source component; binds as the DataView of its internal table.</summary>
	public class UltraDataSource : Component, IListSource, ISupportInitialize
	{
		private DataTable m_Table = new DataTable("Band 0");
		private UltraDataBand m_Band;
		private UltraDataRowsCollection m_Rows;

		public UltraDataSource()
		{
			m_Band = new UltraDataBand(this);
			m_Rows = new UltraDataRowsCollection(this);
		}

		public UltraDataSource(IContainer container) : this()
		{
			container.Add(this);
		}

		internal DataTable Table { get { return m_Table; } }

		/// <summary>The table the rows are held in (for the grid stand-ins of this assembly).</summary>
		internal static DataTable TableOf(UltraDataSource source)
		{
			return source.m_Table;
		}

		public UltraDataBand Band { get { return m_Band; } }

		public UltraDataRowsCollection Rows { get { return m_Rows; } }

		public bool ContainsListCollection { get { return false; } }

		public IList GetList()
		{
			return m_Table.DefaultView;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
