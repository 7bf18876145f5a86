// Stand-in for System.Data.OleDb.OleDbConnection (Jet OLE DB 4.0) over Mono.Data.Sqlite:
// "Data Source=" of the Jet connection string names the SQLite file; the Jet-only keys
// (OLE DB Services, Mode, Jet OLEDB:...) are read and ignored.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// connection to a database file (SQLite file in place of the Jet .mdb)
	/// </summary>
	public sealed class OleDbConnection : DbConnection
	{
		private string m_connStr = "";
		private string m_dataSource = "";
		private string m_provider = "";
		private SqliteConnection m_conn = null;

		static OleDbConnection()
		{
			// Jet-Funktionen, die SQLite nicht kennt
			SqliteFunction.RegisterFunction(typeof(JetYearFunction));
			SqliteFunction.RegisterFunction(typeof(JetUCaseFunction));
		}

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			this.ConnectionString = connectionString;
		}

		/// <summary>
		/// the connection string as given; Provider and Data Source are parsed from it
		/// </summary>
		public override string ConnectionString
		{
			get { return m_connStr; }
			set
			{
				m_connStr = (value == null) ? "" : value;
				DbConnectionStringBuilder bld = new DbConnectionStringBuilder();
				bld.ConnectionString = m_connStr;
				object o;
				m_dataSource = bld.TryGetValue("Data Source", out o) ? o.ToString() : "";
				m_provider = bld.TryGetValue("Provider", out o) ? o.ToString() : "";
			}
		}

		/// <summary>
		/// the raw "Data Source" value (readable while closed)
		/// </summary>
		public override string DataSource
		{
			get { return m_dataSource; }
		}

		/// <summary>
		/// the raw "Provider" value (readable while closed)
		/// </summary>
		public string Provider
		{
			get { return m_provider; }
		}

		public override string Database
		{
			get { return ""; }
		}

		public override string ServerVersion
		{
			get { return (m_conn == null) ? "" : m_conn.ServerVersion; }
		}

		public override ConnectionState State
		{
			get { return (m_conn == null) ? ConnectionState.Closed : m_conn.State; }
		}

		/// <summary>
		/// the SQLite connection behind this one (null while closed)
		/// </summary>
		internal SqliteConnection SqliteConnection
		{
			get { return m_conn; }
		}

		public override void Open()
		{
			if (m_conn != null)
			{
				throw new InvalidOperationException("The connection is already open.");
			}
			// wie Jet: eine fehlende Datei wird nicht angelegt
			if (m_dataSource.Length == 0 || !File.Exists(m_dataSource))
			{
				throw new OleDbException("Could not find file '" + m_dataSource + "'.", null);
			}
			SqliteConnection conn = new SqliteConnection("Data Source=" + m_dataSource + ";Version=3;Pooling=False");
			try
			{
				conn.Open();
			}
			catch (SqliteException e)
			{
				conn.Dispose();
				throw new OleDbException(e.Message, e);
			}
			m_conn = conn;
		}

		public override void Close()
		{
			if (m_conn != null)
			{
				m_conn.Close();
				m_conn.Dispose();
				m_conn = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}

		public new OleDbCommand CreateCommand()
		{
			return new OleDbCommand("", this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		public new OleDbTransaction BeginTransaction()
		{
			return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			if (m_conn == null)
			{
				throw new InvalidOperationException("BeginTransaction requires an open connection.");
			}
			return new OleDbTransaction(this, m_conn.BeginTransaction());
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Jet held its files through the OLE DB session pool; the stand-in pools nothing.
		/// </summary>
		public static void ReleaseObjectPool()
		{
		}
	}

	/// <summary>
	/// Jet's year(date)
	/// </summary>
	[SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class JetYearFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] is DBNull)
			{
				return DBNull.Value;
			}
			return Convert.ToDateTime(args[0], System.Globalization.CultureInfo.InvariantCulture).Year;
		}
	}

	/// <summary>
	/// Jet's ucase(text), also for umlauts
	/// </summary>
	[SqliteFunction(Name = "UCASE", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class JetUCaseFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] is DBNull)
			{
				return DBNull.Value;
			}
			return args[0].ToString().ToUpperInvariant();
		}
	}
}
