// Stand-in for System.Data.OleDb.OleDbTransaction over a Mono.Data.Sqlite transaction.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Disposing does not roll back here, unlike System.Data.OleDb.
	/// </summary>
	public sealed class OleDbTransaction : DbTransaction
	{
		private OleDbConnection m_conn;
		private SqliteTransaction m_trans;

		internal OleDbTransaction(OleDbConnection conn, SqliteTransaction trans)
		{
			m_conn = conn;
			m_trans = trans;
		}

		internal SqliteTransaction SqliteTransaction
		{
			get { return m_trans; }
		}

		public new OleDbConnection Connection
		{
			get { return m_conn; }
		}

		protected override DbConnection DbConnection
		{
			get { return m_conn; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return m_trans.IsolationLevel; }
		}

		public override void Commit()
		{
			m_trans.Commit();
		}

		public override void Rollback()
		{
			m_trans.Rollback();
		}
	}
}
