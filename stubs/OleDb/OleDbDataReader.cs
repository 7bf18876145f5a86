// Stand-in for System.Data.OleDb.OleDbDataReader over a Mono.Data.Sqlite reader: values, field types
// and the schema table come back as Jet gives them (Int32 where SQLite has Int64).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private SqliteCommand m_cmd;
		private SqliteDataReader m_rd;

		internal OleDbDataReader(SqliteCommand cmd, SqliteDataReader rd)
		{
			m_cmd = cmd;
			m_rd = rd;
		}

		/// <summary>
		/// Jet's Long is Int32: SQLite's Int64 values are given back as Int32 where they fit
		/// </summary>
		internal static object JetValue(object o)
		{
			if (o is long)
			{
				long l = (long)o;
				if (l >= Int32.MinValue && l <= Int32.MaxValue)
				{
					return (int)l;
				}
			}
			return o;
		}

		private static Type jetType(Type t)
		{
			return (t == typeof(long)) ? typeof(int) : t;
		}

		public override Type GetFieldType(int i)
		{
			return jetType(m_rd.GetFieldType(i));
		}

		public override object GetValue(int i)
		{
			return JetValue(m_rd.GetValue(i));
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, m_rd.FieldCount);
			for (int i = 0; i < n; i++)
			{
				values[i] = GetValue(i);
			}
			return n;
		}

		public override DataTable GetSchemaTable()
		{
			DataTable dt = m_rd.GetSchemaTable();
			if (dt != null && dt.Columns.Contains("DataType"))
			{
				foreach (DataRow r in dt.Rows)
				{
					if (r["DataType"] is Type)
					{
						r["DataType"] = jetType((Type)r["DataType"]);
					}
				}
			}
			return dt;
		}

		public override int GetInt32(int i)
		{
			// Converts whatever the column holds, unlike OleDbDataReader, which throws
			// InvalidCastException when the value is not an Int32.
			return Convert.ToInt32(m_rd.GetValue(i));
		}

		public override object this[int i]
		{
			get { return GetValue(i); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return m_rd.FieldCount; } }
		public override bool HasRows { get { return m_rd.HasRows; } }
		public override bool IsClosed { get { return m_rd.IsClosed; } }
		public override int RecordsAffected { get { return m_rd.RecordsAffected; } }
		public override bool GetBoolean(int i) { return m_rd.GetBoolean(i); }
		public override byte GetByte(int i) { return m_rd.GetByte(i); }
		public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length) { return m_rd.GetBytes(i, fieldOffset, buffer, bufferOffset, length); }
		public override char GetChar(int i) { return m_rd.GetChar(i); }
		public override long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length) { return m_rd.GetChars(i, fieldOffset, buffer, bufferOffset, length); }
		/// <summary>
		/// Gives SQLite's declared type name, unlike OleDbDataReader, which gives OLE DB names such
		/// as DBTYPE_I4.
		/// </summary>
		public override string GetDataTypeName(int i) { return m_rd.GetDataTypeName(i); }
		public override DateTime GetDateTime(int i) { return m_rd.GetDateTime(i); }
		public override decimal GetDecimal(int i) { return m_rd.GetDecimal(i); }
		public override double GetDouble(int i) { return m_rd.GetDouble(i); }
		public override float GetFloat(int i) { return m_rd.GetFloat(i); }
		public override Guid GetGuid(int i) { return m_rd.GetGuid(i); }
		public override short GetInt16(int i) { return m_rd.GetInt16(i); }
		public override long GetInt64(int i) { return m_rd.GetInt64(i); }
		public override string GetName(int i) { return m_rd.GetName(i); }
		public override int GetOrdinal(string name) { return m_rd.GetOrdinal(name); }
		public override string GetString(int i) { return m_rd.GetString(i); }
		public override bool IsDBNull(int i) { return m_rd.IsDBNull(i); }
		public override bool NextResult() { return m_rd.NextResult(); }
		public override bool Read() { return m_rd.Read(); }

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this);
		}

		public override void Close()
		{
			m_rd.Close();
			m_cmd.Dispose();
		}
	}
}
