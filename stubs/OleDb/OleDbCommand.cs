// Stand-in for System.Data.OleDb.OleDbCommand: runs the Jet SQL (rewritten by JetSql where SQLite
// differs) on the Mono.Data.Sqlite connection behind its OleDbConnection; '?' parameters are bound
// by position, values come back with Jet's types (Int32 in place of Int64).
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand
	{
		private string m_text = "";
		private OleDbConnection m_conn = null;
		private OleDbTransaction m_trans = null;
		private OleDbParameterCollection m_params = new OleDbParameterCollection();
		private int m_timeout = 30;
		private CommandType m_type = CommandType.Text;
		private UpdateRowSource m_rowSource = UpdateRowSource.Both;
		private bool m_visible = true;

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			m_text = cmdText;
			m_conn = connection;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
			: this(cmdText, connection)
		{
			m_trans = transaction;
		}

		public override string CommandText
		{
			get { return m_text; }
			set { m_text = (value == null) ? "" : value; }
		}

		public new OleDbConnection Connection
		{
			get { return m_conn; }
			set { m_conn = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return m_conn; }
			set { m_conn = (OleDbConnection)value; }
		}

		public new OleDbTransaction Transaction
		{
			get { return m_trans; }
			set { m_trans = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return m_trans; }
			set { m_trans = (OleDbTransaction)value; }
		}

		public new OleDbParameterCollection Parameters
		{
			get { return m_params; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return m_params; }
		}

		public override int CommandTimeout
		{
			get { return m_timeout; }
			set { m_timeout = value; }
		}

		/// <summary>
		/// Stored but not applied: the text always runs as SQL, unlike OleDbCommand.
		/// </summary>
		public override CommandType CommandType
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return m_rowSource; }
			set { m_rowSource = value; }
		}

		public override bool DesignTimeVisible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		/// <summary>
		/// Does nothing, unlike OleDbCommand, which tries to stop a running command.
		/// </summary>
		public override void Cancel()
		{
		}

		/// <summary>
		/// Does nothing, unlike OleDbCommand, which throws when the connection is not open.
		/// </summary>
		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		/// <summary>
		/// builds the SQLite command: rewritten SQL, parameters in order
		/// </summary>
		private SqliteCommand sqliteCommand()
		{
			if (m_conn == null || m_conn.SqliteConnection == null)
			{
				throw new InvalidOperationException("The command requires an open and available Connection.");
			}
			SqliteCommand cmd = new SqliteCommand(JetSql.ToSqlite(m_text), m_conn.SqliteConnection);
			cmd.CommandTimeout = m_timeout;
			if (m_trans != null)
			{
				cmd.Transaction = m_trans.SqliteTransaction;
			}
			foreach (OleDbParameter p in m_params)
			{
				SqliteParameter sp = new SqliteParameter();
				sp.Value = (p.Value == null) ? DBNull.Value : p.Value;
				cmd.Parameters.Add(sp);
			}
			return cmd;
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = sqliteCommand())
				{
					return cmd.ExecuteNonQuery();
				}
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				using (SqliteCommand cmd = sqliteCommand())
				{
					return OleDbDataReader.JetValue(cmd.ExecuteScalar());
				}
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public new OleDbDataReader ExecuteReader()
		{
			return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			SqliteCommand cmd = sqliteCommand();
			try
			{
				return new OleDbDataReader(cmd, cmd.ExecuteReader(behavior));
			}
			catch (SqliteException e)
			{
				cmd.Dispose();
				throw new OleDbException(e.Message, e);
			}
		}
	}
}
