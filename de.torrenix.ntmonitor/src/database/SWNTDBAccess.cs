using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using JRO;

namespace de.torrenix.ntmonitor.database
{
	/// <summary>
	/// object for DB-Access
	/// </summary>
	public sealed class SWNTDBAccess : IDisposable
	{
		#region NZ helper functions

		/// <summary>
		/// replaces the NULL string by empty string
		/// </summary>
		/// <param name="o">the object</param>
		/// <returns>the string value of the object</returns>
		public static string NZ(object o)
		{
			// The two-argument NZ never returns null here because the default is an empty string,
			// so ToString is always safe.
			return NZ(o, "").ToString();
		}

		/// <summary>
		/// replaces the default value the object value is NULL
		/// </summary>
		/// <param name="o">the object </param>
		/// <param name="defValue">a default value</param>
		/// <returns>object or defaultvalue</returns>
		public static object NZ(object o, object defValue)
		{
			object returnVal = null;

			// DBNull is tested alongside null because ADO.NET returns DBNull.Value for database
			// NULLs, not a null reference.
			if (o is DBNull || o == null)
			{
				returnVal = defValue;
			}
			else
			{
				returnVal = o;
			}

			return returnVal;
		}
		#endregion

		#region instance

		/// <summary>
		/// OleDbConnection
		/// </summary>
		private OleDbConnection m_conn = null;

		/// <summary>
		/// singleton SWNTDBAccess
		/// </summary>
		private static SWNTDBAccess m_Instance = null;

		/// <summary>
		/// flag to handle internal Open/close
		/// </summary>
		private bool  m_ExternalOpen = false;

		/// <summary>
		/// creates SWNTDBAccess - singleton
		/// </summary>
		SWNTDBAccess()
		{
		}

		/// <summary>
		/// returns the complete filename of the database;
		/// if there is no connection available an empty string is returned;
		/// </summary>
		public string DatabaseName
		{
			get
			{
				if (this.Initialized)
				{
					return Path.GetFullPath(this.Connection.DataSource);
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// method to compact the Database -> creates new compacted database file
		/// </summary>
		/// <param name="newFileName">the new database filename</param>
		/// <param name="info">extra info text if an exception occured</param>
		/// <returns>success</returns>
		public static bool CompactDB(String newFileName, out string info)
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			JRO.JetEngine jro = new JRO.JetEngine();
			bool success = false;
			info = "";

			try
			{
				if (db.Initialized)
				{
					// bOpen is true when the connection was closed on entry; in that case it is
					// opened here so DataSource can be read, and it is left closed after
					// compacting.
					bool bOpen = db.IsClosed;
					if (bOpen)
					{
						db.Open();
					}
					String srcName = db.Connection.DataSource;
					String srcFile = Path.GetFullPath(srcName);
					if (srcFile.Length == 0)
					{
						srcFile = Path.Combine(Application.StartupPath, srcName);
					}

					// The file must be released before it is moved, so the connection is closed
					// first.
					db.Close();

					String newDest = "Provider=" + db.Connection.Provider  + ";Data Source=" + newFileName;
					String srcDest = "Provider=" + db.Connection.Provider + ";Data Source=" + srcFile + ";Jet OLEDB:Engine Type=5";

					// The source file is moved to newFileName, and then JRO compacts that moved
					// file back to the original path: newDest is the compaction source and srcDest
					// is the target.
					File.Move(srcFile, newFileName); //move the db
					// Engine Type=5 on the target connection string sets the file format that JRO
					// writes for the compacted database.
					try
					{
						jro.CompactDatabase(newDest, srcDest);
					}
					catch
					{
						// The original database is moved back to its path so the application
						// keeps working with it.
						if (File.Exists(srcFile))
						{
							File.Delete(srcFile);
						}
						File.Move(newFileName, srcFile);
						if (!bOpen)
						{
							db.Open();
						}
						throw;
					}
					// When bOpen was false the connection was open before the call, so it is
					// reopened to restore that state.
					if (!bOpen)
					{
						db.Open();
					}

					success = true;
				}
				else
				{
					info = "Interner Fehler, Datenbank nicht initialisiert";
				}
			}
			catch(Exception e)
			{
				// Every failure, including a failed move or compaction, is reported through info
				// and a false return rather than an exception.
				info = e.Message;
				Trace.WriteLine(info);
			}

			return success;
		}

		#endregion

		#region  unique member

		/// <summary>
		/// returns if the connection is closed
		/// </summary>
		public bool IsClosed
		{
			get
			{
				bool isClosed = false;
				if (m_conn != null && m_conn.State == System.Data.ConnectionState.Closed)
				{
					isClosed = true;
				}

				return isClosed;
			}
		}

		/// <summary>
		/// opens the Connection
		/// </summary>
		public void Open()
		{
			if (m_conn != null)
			{
				internalOpen();
				// Setting this flag after opening makes internalClose a no-op, so the connection
				// stays open across queries until Close is called.
				m_ExternalOpen = true;
			}
		}

		/// <summary>
		/// closes the Connection
		/// </summary>
		public void Close()
		{
			if (m_conn != null)
			{
				// The flag is cleared before internalClose so that the close is actually
				// performed.
				m_ExternalOpen = false;
				internalClose();
			}
		}

		private void internalOpen()
		{
			if (m_conn.State != System.Data.ConnectionState.Open)
			{
				// internalClose does nothing while an external open is active, so this only closes
				// a connection in a state such as Broken.
				internalClose(); //explicit ensure close of the last opened connection
				
				//enter a monitor
				lock(this) 
				{
					m_conn.Open();
				}
			}
		}

		private void internalClose()
		{
			// Query methods call internalClose in finally; this guard keeps them from closing a
			// connection that a caller opened with Open.
			if (!m_ExternalOpen)
			{
				//enter a monitor
				lock(this) 
				{
					m_conn.Close();
				}
			}
		}

		/// <summary>
		/// method inits the instance
		/// </summary>
		/// <param name="Connection">the connectstring</param>
		/// <returns>the intialized instance</returns>
		public SWNTDBAccess InitInstance(string Connection)
		{
			
			// Only one connection per singleton; calling this again throws until Dispose clears
			// m_conn.
			if (m_conn != null)
			{
				throw new Exception("Instance has already a connection");
			}

			m_conn = new OleDbConnection(Connection);
			
			// This returns the singleton, which is not necessarily this object if the instance has
			// been disposed and recreated.
			return SWNTDBAccess.GetInstance();
		}

		/// <summary>
		/// method returns the singleton instance
		/// </summary>
		/// <returns>SWNTDBAccess object</returns>
		public static SWNTDBAccess GetInstance()
		{
			// This check is not locked, so two threads calling it concurrently for the first time
			// could each create an instance.
			if (m_Instance == null) 
			{
				m_Instance = new SWNTDBAccess();
			}
			return m_Instance;
		}

	
		#endregion

		#region DateTime format helper

		/// <summary>
		/// converts a DateTime object to DB-Datestring in the format #MM/dd/yyyy hh:mm:ss# e.g. #10/01/2004 12:33:20#
		/// </summary>
		/// <param name="date">a DateTime object e.g. DateTime.Now</param>
		/// <returns>the DB-DateString</returns>
		public static string DateToDBString(DateTime date)
		{
			// A fixed culture keeps month-before-day order for Jet date literals regardless of the
			// user's locale, for example 1 October 2004 becomes #10/1/2004 12:33:20 PM#.
			IFormatProvider myformatPrivider = CultureInfo.CreateSpecificCulture("en").DateTimeFormat;
			
			return String.Format("#{0}#",(date.ToString(myformatPrivider)));
		}
		#endregion

		#region Doubleformat helper

		/// <summary>
		/// converts a double value to DB-String in the format ###.##### e.g. 100.33311
		/// </summary>
		/// <param name="dVal">a doublevalue e.g. -1234.222333</param>
		/// <returns>the DB-String</returns>
		public static string DoubleToDBString(double dVal)
		{
			// A fixed culture always gives a dot as decimal separator in SQL text, for example
			// 1234.5 and never 1234,5.
			IFormatProvider myformatPrivider = CultureInfo.CreateSpecificCulture("en").NumberFormat;
			
			return dVal.ToString(myformatPrivider);
		}
		#endregion

		#region read/write settings from db

		/// <summary>
		/// executes a sql query with a DataSet as a return
		/// </summary>
		/// <param name="stringSelect">sql-string</param>
		/// <returns>the filled DataSet</returns>
		public DataSet SQLQuery(string stringSelect)
		{
			return this.SQLQuery(stringSelect, false);
		}

		/// <summary>
		/// executes a sql query with a DataSet as a return and a own Connection
		/// </summary>
		/// <param name="stringSelect">sql-string</param>
		/// <param name="bWithOwnConnection">use a own connection </param>
		/// <returns>the filled DataSet</returns>
		public DataSet SQLQuery(string stringSelect, bool bWithOwnConnection)
		{
			OleDbDataAdapter DataAdapter;
			DataSet ds;
			OleDbConnection oleConn = null;

			try
			{
				if (bWithOwnConnection)
				{ 
					// A separate connection avoids touching the shared connection state and is
					// always closed in finally.
					oleConn = new OleDbConnection(m_conn.ConnectionString);
					oleConn.Open(); 
				}
				else
				{
					oleConn = m_conn;
					internalOpen();
				}
	
				DataAdapter = new OleDbDataAdapter(stringSelect, oleConn); 
				ds = new DataSet();
				//enter a monitor
				lock(this) 
				{
					DataAdapter.Fill(ds);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{

				// When the own connection failed to be created, this falls through to
				// internalClose on the shared connection.
				if (bWithOwnConnection && oleConn != null)
				{ 
					oleConn.Close(); 
				}
				else
				{
					internalClose();
				}
			}

			return ds;
		}

		/// <summary>
		/// method returns a DBCommand Object for SELECT sqlStmts and could be used in combination with CMDQuery
		/// </summary>
		/// <param name="sqlSelect">the select statement</param>
		/// <returns>the OLEDBCommandObject</returns>
		public OleDbCommand GetSelectCommand(string sqlSelect)
		{
			OleDbCommand returnCmd = null;
		
			try 
			{
				internalOpen();

				// The command is bound to the shared connection, which is closed again in finally
				// unless opened externally; CMDQuery reopens it before use.
				returnCmd = new OleDbCommand(sqlSelect, this.Connection);

			}
			catch (Exception ex) 
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return returnCmd;
		}

		/// <summary>
		/// method returns a DBCommand Object for INSERT sqlStmts and could be used in combination with Execute
		/// </summary>
		/// <param name="sqlSelect">the insert statement</param>
		/// <returns>the OLEDBCommandObject</returns>
		public OleDbCommand GetInsertCommand(string sqlSelect)
		{
			OleDbCommand returnCmd = null;
		
			try 
			{
				
				// OleDbCommandBuilder needs an open connection to read the schema of the select,
				// which is why internalOpen comes before GetInsertCommand.
				OleDbDataAdapter daInsert = new OleDbDataAdapter(sqlSelect, this.Connection); 
				OleDbCommandBuilder bld = new OleDbCommandBuilder(daInsert);
				
				internalOpen();

				returnCmd = bld.GetInsertCommand();

			}
			catch (Exception ex) 
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return returnCmd;
		}

		/// <summary>
		/// method returns a DBCommand Object for UPDATE sqlStmts and could be used in combination with Execute
		/// </summary>
		/// <param name="sqlSelect">the update statement</param>
		/// <returns>the OLEDBCommandObject</returns>
		public OleDbCommand GetUpdateCommand(string sqlSelect)
		{
			OleDbCommand returnCmd = null;
		
			try
			{
				internalOpen();

				OleDbDataAdapter daUpdate = new OleDbDataAdapter(sqlSelect, this.Connection); 
				OleDbCommandBuilder bld = new OleDbCommandBuilder(daUpdate);
				
				returnCmd = bld.GetUpdateCommand();
			}
			catch (Exception ex) 
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return returnCmd;
		}

		/// <summary>
		/// executes a OLEDBCommandObject with a DataSet as a return
		/// </summary>
		/// <param name="oleCmd">a initialized oledbComannd object e.g. GetSelectCommand()</param>
		/// <returns>the filled DataSet</returns>
		public DataSet CMDQuery(OleDbCommand oleCmd)
		{
			
			DataSet ds = null;
			try
			{
				
				internalOpen();

				ds=new DataSet();
				
				OleDbDataAdapter DataAdapter; 
				DataAdapter = new OleDbDataAdapter(oleCmd); 

				//enter a monitor
				lock(this) 
				{
					DataAdapter.Fill(ds);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return ds;
		}

		/// <summary>
		/// executes a OLEDBCommandObject without a return SQL-Stmt e.g. INSERT,UPDATE,DELETE
		/// </summary>
		/// <param name="oleCmd">a initialized oledbComannd object e.g. GetSelectCommand()</param>
		/// <returns>the number of affacted rows</returns>
		public int Execute(OleDbCommand oleCmd)
		{
			int result = 0;
			try
			{
				
				internalOpen();

				//enter a monitor
				lock(this) 
				{
					result = oleCmd.ExecuteNonQuery();
				}

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return result;
		}
		
		/// <summary>
		/// executes a OLEDBCommandObject with a single object as a return
		/// </summary>
		/// <param name="oleCmd">a initialized oledbComannd object e.g. GetSelectCommand()</param>
		/// <returns>a single object</returns>
		public object ExecuteScalar(OleDbCommand oleCmd)
		{
			// The initial 0 is replaced by the result of ExecuteScalar, which is null when the
			// query returns no rows.
			object result = 0;
			
			try
			{
				internalOpen();

				//enter a monitor
				lock(this) 
				{
					result = oleCmd.ExecuteScalar();
				}	
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return result;
		}

		/// <summary>
		/// executes a sql statement (without a dataset as return value!)
		/// </summary>
		/// <param name="stringSQL">sql-string</param>
		public int Execute(string stringSQL)
		{
			OleDbCommand oCommand;
			int result = 0;

			try
			{
				oCommand = new OleDbCommand(stringSQL, m_conn);

				internalOpen();

				//enter a monitor
				lock(this) 
				{
					result = oCommand.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return result;
		}

		/// <summary>
		/// executes a sql statement with a return value
		/// e.g. MAX(TIME), for other execute types see Execute
		/// </summary>
		/// <param name="stringSelect">select-string</param>
		/// <returns>a single object</returns>
		public object ExecuteScalar(string stringSelect)
		{
			OleDbCommand oCommand;
			object o = null;

			try
			{
				oCommand = new OleDbCommand(stringSelect, m_conn);

				internalOpen();

				//enter a monitor
				lock(this) 
				{
					o = oCommand.ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return o;
		}

		#endregion

		#region handling for monitor specific settings

		/// <summary>
		/// reads all names of the serial ports from Database
		/// </summary>
		/// <returns>alPorts-ArrayList</returns>
		public ArrayList GetSerPortNames()
		{
			ArrayList alPorts = new ArrayList();
	
			try 
			{
				string stringSelect="";
			    
				internalOpen();

				DataSet dsSerialPorts = new DataSet();
				
				stringSelect = stringSelect = "SELECT distinct strName FROM tbcSerConf";
				OleDbDataAdapter DataAdapter = new OleDbDataAdapter (stringSelect, this.Connection); 
							
				//enter a monitor
				lock(this) 
				{
					DataAdapter.Fill(dsSerialPorts);
				}

				if (dsSerialPorts != null && dsSerialPorts.Tables.Count > 0)
				{
					DataTable dt = dsSerialPorts.Tables[0];
					foreach(DataRow r in dt.Rows)
					{
						alPorts.Add(r["strName"].ToString());
					}
				}
			}
			catch (Exception ex) 
			{
				throw ex;
			}
			finally
			{
				internalClose();
			}

			return alPorts;
		}

		/// <summary>
		/// writes all serial ports out with all default values to database
		/// </summary>
		public void UpdateSerPorts(ArrayList alPorts)
		{			
			try 
			{
				string stringSelect="";
				
				internalOpen();

				DataSet dsSerialPorts =new DataSet();
				
				stringSelect = stringSelect = "SELECT distinct * FROM tbcSerConf";
				OleDbDataAdapter DataAdapter = new OleDbDataAdapter (stringSelect,  this.Connection); 
				
				OleDbCommandBuilder oleBld = new OleDbCommandBuilder(DataAdapter);
				DataAdapter.InsertCommand = oleBld.GetInsertCommand();
				DataAdapter.UpdateCommand = oleBld.GetUpdateCommand();
				DataAdapter.DeleteCommand = oleBld.GetDeleteCommand();
				//enter a monitor
				lock(this) 
				{
					DataAdapter.Fill(dsSerialPorts);
				}	
				
				// Constraints are disabled so that assigning the primary key and adding rows
				// cannot fail on existing data.
				dsSerialPorts.EnforceConstraints = false;
				if (dsSerialPorts != null && dsSerialPorts.Tables.Count > 0)
				{
					DataTable dt = dsSerialPorts.Tables[0];
					DataColumn[]m_DataArray = new DataColumn[1];
					m_DataArray[0] = dt.Columns["idSerConf"];
					// AutoIncrement gives new rows a temporary key in the table; the database
					// assigns the stored value on insert.
					m_DataArray[0].AutoIncrement = true;
					m_DataArray[0].Unique = true;
					dt.PrimaryKey = m_DataArray;

					foreach(string port in alPorts)
					{
						// Single quotes are doubled so that a port name containing a quote does
						// not break the Select filter expression.
						string filterPort = (port == null) ? "" : port.Replace("'", "''");
						DataRow[] dRows = dt.Select("strName = '" + filterPort + "'");
						// Only ports not yet present are added; existing rows keep their stored
						// settings, and a name repeated in alPorts is added once per occurrence.
						if (dRows == null || dRows.Length == 0)
						{
							DataRow dr = dt.NewRow();
							dr["strName"] = port;
							dr["strDesc"] = DBNull.Value;
							// New ports get defaults of 9600 baud, no parity, 8 data bits and 1
							// stop bit.
							dr["intBaudRate"] = 9600;
							dr["bParity"] = false;
							dr["intBits"] = 8;
							dr["intStopBits"] = 1;
							dr["idHandshake"] = 1;
							dt.Rows.Add(dr);
						}
					}
					//enter a monitor
					lock(this) 
					{
						DataAdapter.Update(dsSerialPorts);
					}
					dt.AcceptChanges();
				}
			}
			catch (Exception ex) 
			{
				throw ex;
			}
			finally
			{
				internalClose();
			}	
		}

		#endregion

		#region IDisposable Member

		public void Dispose()
		{
			if (m_conn != null)
			{
				m_conn.Dispose();
			}

			m_conn = null;

			// Clearing the static field lets GetInstance create a fresh instance, which then needs
			// InitInstance again.
			m_Instance = null;
		}

		#endregion

		/// <summary>
		/// returns OleDbConnection;
		/// could be null
		/// </summary>
		public OleDbConnection Connection
		{
			get
			{
				return m_conn;
			}
		}

		/// <summary>
		/// returns if there is a OleDbConnection existing for the instance
		/// the method "InitInstance(...)" must be invoked before this flag is true
		/// </summary>
		public bool Initialized
		{
			get
			{
				// True once InitInstance has assigned a connection and until Dispose clears it.
				return (this.Connection == null) ? false : true;
			}
		}
	}
}
