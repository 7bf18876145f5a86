// Stand-in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection: plain holders of
// name, type, source column and value; OleDbCommand binds them to '?' by position.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbParameter : DbParameter
	{
		private string m_name = "";
		private OleDbType m_oleDbType = OleDbType.VarWChar;
		private DbType m_dbType = DbType.Object;
		private int m_size = 0;
		private string m_sourceColumn = "";
		private ParameterDirection m_direction = ParameterDirection.Input;
		private bool m_nullable = false;
		private bool m_nullMapping = false;
		private DataRowVersion m_version = DataRowVersion.Current;
		private object m_value = null;

		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
		{
			m_name = name;
			this.OleDbType = dataType;
			m_size = size;
			m_sourceColumn = srcColumn;
		}

		/// <summary>
		/// Precision and scale are dropped here, whereas OleDbParameter keeps them in Precision and
		/// Scale.
		/// </summary>
		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction,
			bool isNullable, byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			m_direction = direction;
			m_nullable = isNullable;
			m_version = srcVersion;
			m_value = value;
		}

		public OleDbType OleDbType
		{
			get { return m_oleDbType; }
			set
			{
				m_oleDbType = value;
				switch (value)
				{
					case OleDbType.Integer: m_dbType = DbType.Int32; break;
					case OleDbType.Double: m_dbType = DbType.Double; break;
					case OleDbType.Date: m_dbType = DbType.DateTime; break;
					case OleDbType.DBDate: m_dbType = DbType.Date; break;
					default: m_dbType = DbType.String; break;
				}
			}
		}

		/// <summary>
		/// Setting DbType leaves OleDbType as it was here, unlike OleDbParameter, which keeps both
		/// in step.
		/// </summary>
		public override DbType DbType { get { return m_dbType; } set { m_dbType = value; } }
		public override ParameterDirection Direction { get { return m_direction; } set { m_direction = value; } }
		public override bool IsNullable { get { return m_nullable; } set { m_nullable = value; } }
		public override string ParameterName { get { return m_name; } set { m_name = value; } }
		public override int Size { get { return m_size; } set { m_size = value; } }
		public override string SourceColumn { get { return m_sourceColumn; } set { m_sourceColumn = value; } }
		public override bool SourceColumnNullMapping { get { return m_nullMapping; } set { m_nullMapping = value; } }
		public override DataRowVersion SourceVersion { get { return m_version; } set { m_version = value; } }
		public override object Value { get { return m_value; } set { m_value = value; } }

		public override void ResetDbType()
		{
			m_dbType = DbType.Object;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private ArrayList m_list = new ArrayList();

		internal OleDbParameterCollection()
		{
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			m_list.Add(value);
			return value;
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
		{
			return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
		}

		public new OleDbParameter this[int index]
		{
			get { return (OleDbParameter)m_list[index]; }
			set { m_list[index] = value; }
		}

		/// <summary>
		/// A null parameter, or one already held by another collection, is added here; the OleDb
		/// collection throws for both.
		/// </summary>
		public override int Add(object value)
		{
			return m_list.Add((OleDbParameter)value);
		}

		public override void AddRange(Array values)
		{
			foreach (object o in values)
			{
				Add(o);
			}
		}

		public override int IndexOf(string parameterName)
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				if (((OleDbParameter)m_list[i]).ParameterName == parameterName)
				{
					return i;
				}
			}
			return -1;
		}

		public override int Count { get { return m_list.Count; } }
		public override object SyncRoot { get { return m_list.SyncRoot; } }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }
		public override void Clear() { m_list.Clear(); }
		public override bool Contains(object value) { return m_list.Contains(value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { m_list.CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
		public override int IndexOf(object value) { return m_list.IndexOf(value); }
		public override void Insert(int index, object value) { m_list.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { m_list.Remove(value); }
		public override void RemoveAt(int index) { m_list.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { m_list.RemoveAt(IndexOf(parameterName)); }
		protected override DbParameter GetParameter(int index) { return (DbParameter)m_list[index]; }
		protected override DbParameter GetParameter(string parameterName) { return (DbParameter)m_list[IndexOf(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { m_list[index] = value; }
		protected override void SetParameter(string parameterName, DbParameter value) { m_list[IndexOf(parameterName)] = value; }
	}
}
