using System;
using System.Data;
using System.Data.OleDb;

namespace de.torrenix.ntmonitor.database
{
	/// <summary>
	/// base class for the data access of a typed DataSet (see SWNTSingleTableData)
	/// </summary>
	public abstract class SWNTBaseData
	{
		protected DataSet m_ds = null;
		protected OleDbDataAdapter m_da = null;
		protected string m_sql = "";
		protected OleDbConnection m_conn = null;

		private bool m_FilterEnabled = false;
		private string m_Filter = "";

		public SWNTBaseData(string Connection)
		{
			m_conn = new OleDbConnection(Connection);
		}

		public SWNTBaseData(OleDbConnection Connection)
		{
			m_conn = Connection;
		}

		/// <summary>
		/// the Filter is used as WHERE clause while enabled
		/// </summary>
		public bool FilterEnabled
		{
			get { return m_FilterEnabled; }
			set { m_FilterEnabled = value; }
		}

		public string Filter
		{
			get { return m_Filter; }
			set { m_Filter = (value == null) ? "" : value; }
		}

		/// <summary>
		/// number of added, changed and deleted rows of the DataSet
		/// </summary>
		public int CountChanges()
		{
			int count = 0;
			DataSet dsChanges = (m_ds == null) ? null : m_ds.GetChanges();
			if (dsChanges != null)
			{
				foreach (DataTable t in dsChanges.Tables)
				{
					count += t.Rows.Count;
				}
			}
			return count;
		}

		public abstract void Init(bool Force);

		public abstract int Update();

		public abstract DataRow[] Select(string theFilter);
	}
}
