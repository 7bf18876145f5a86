/*
 * Loads one table of a typed DataSet through OLE DB and writes changes back. Init instantiates the
 * given DataSet type, fills its first table with SELECT * plus the optional filter, and builds
 * insert, update and delete commands from that query. Update pushes changes, verifies the row
 * count and refills the table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

namespace de.torrenix.ntmonitor.database
{
	public class SWNTSingleTableData: SWNTBaseData
	{
		private Type m_type = null;
		/// <summary>
		/// Index of the table that is queried and updated. It is always the first table.
		/// </summary>
		private int m_MainTable = 0;
		
		public SWNTSingleTableData( Type theType,  string Connection  ):base( Connection )
		{
			m_type = theType;
			if ( !m_type.IsSubclassOf(  typeof( DataSet )  ) )
				throw new System.ArgumentException( "not a sub class of DataSet: " + m_type.ToString() );
		}

		
		public SWNTSingleTableData( Type theType,  OleDbConnection Connection  ):base( Connection )
		{
			m_type = theType;
			if ( !m_type.IsSubclassOf(  typeof( DataSet )  ) )
				throw new System.ArgumentException( "not a sub class of DataSet: " + m_type.ToString() );
		}

		private void requery()
		{
			m_da.Fill( m_ds.Tables[m_MainTable] );
		}
		public override void Init( bool Force )
		{

			try
			{
				// Without Force, an already loaded DataSet is kept as it is.
				if ( !Force &&  m_ds != null  ) return;
		
				if ( m_da != null )
					m_da.Dispose();
				m_da = null;
				if ( m_ds != null )
					m_ds.Dispose();
				m_ds = null;
				m_sql = "";
				
				
				m_ds = (System.Data.DataSet) Activator.CreateInstance( m_type );
				m_sql = "SELECT * FROM " + m_ds.Tables[m_MainTable].TableName;
				string sql = m_sql;
				if ( FilterEnabled )
				{
					if ( Filter.Length > 0)
						sql += " WHERE " + Filter;
				}
				
				m_conn.Open();
				m_da = new System.Data.OleDb.OleDbDataAdapter(sql, m_conn);
				
				// Fills the main table of the DataSet with the adapter and its SELECT.
				requery();
				
				
				// OleDbCommandBuilder derives these commands from the SELECT, so update and delete
				// need a key column in the table.
				System.Data.OleDb.OleDbCommandBuilder bld = new System.Data.OleDb.OleDbCommandBuilder(m_da);
				
				m_da.DeleteCommand = bld.GetDeleteCommand();
				m_da.UpdateCommand = bld.GetUpdateCommand();
				m_da.InsertCommand = bld.GetInsertCommand();
				
			}
			catch(System.Data.OleDb.OleDbException e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
				throw(e);
			}
			finally 
			{
				if ( m_conn != null )
					m_conn.Close();
			}
		}
		
		
		
		/// <summary>
		/// Returns 0 when there are no changes or no adapter. A row count that differs from
		/// CountChanges throws before the changes are accepted.
		/// </summary>
		public override int Update()
		{
			
			int ret = 0;
			m_ds.GetChanges();
			
			if(  m_da != null && m_ds.HasChanges()  )
			{
				int changes=0;
				changes = CountChanges();
				ret = m_da.Update(  m_ds, m_ds.Tables[m_MainTable].TableName  );
				if(  ret != changes )
				{
					throw new Exception(  "not all Data could be updated for " + m_ds.Tables[m_MainTable].TableName  );
				}
				
				m_ds.AcceptChanges();
				requery();
				
			}
			return ret;
		}
		
		
		
		/// <summary>
		/// Filters the rows already in memory and returns null before Init.
		/// </summary>
		public override DataRow[] Select( string theFilter )
		{
			DataRow[] rows = null;

			if ( m_ds != null)
			{
				rows = m_ds.Tables[m_MainTable].Select( theFilter );
			}

			return rows;
		}
				
		
	}
}
