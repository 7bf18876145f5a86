/*
 * Copies configuration and measured data from one Jet database file into another over OLE DB, and
 * can also empty the target's tables. Construction builds one connection per file and reads each
 * file's VERSION key. The source version then picks the select statements: version 0.3 skips
 * hidden locations and systems and all data of their inverters, while older or unknown versions
 * copy everything. ImportWork runs thirteen table steps in a fixed order and reopens both
 * connections before each one. Four hashtables carry source-to-target id maps from parent tables
 * into later steps; each is seeded as rows are added and overwritten with @@IDENTITY as each
 * insert commits.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Configuration;
using System.Windows.Forms;

namespace de.torrenix.SWNTDBUpdate
{
	/// <summary>
	/// Owns the source and target connections for its whole life. Dispose only closes them and
	/// drops the references.
	/// </summary>
	public class SWNTImporter : IDisposable
	{
		#region ProgressEventArgs
		/// <summary>
		/// Sent on every progress report. Step counts from 1 and goes up to Steps. Pos is how many
		/// rows of that step are queued so far, out of Count source rows.
		/// </summary>
		public class SWNTDBImporterProgressEventArgs : EventArgs
		{
			public int Step = 0;
			/// <summary>
			/// Always the fixed step total, whatever step is being reported.
			/// </summary>
			public int Steps = IMPORT_STEPS;
			public long Pos = 0;
			public long Count = 0;
			public SWNTDBImporterProgressEventArgs(int step, long pos, long count)
			{
				Step = step;
				Pos = pos;
				Count = count;
			}
		}
		#endregion
		#region Delegate SWNTDBImporterProgressHandler
		public delegate void SWNTDBImporterProgressHandler(object sender, SWNTDBImporterProgressEventArgs e);
		#endregion

		#region enum NTMONDBVER
		/// <summary>
		/// Filled only from an exact match on the stored version text, so a value such as "0.30" or
		/// a failed read gives UNKNOWN.
		/// </summary>
		public enum NTMONDBVER : int
		{
			UNKNOWN,
			V0_01,
			V0_02,
			V0_03
		}
		#endregion

		#region Private Keys
		/// <summary>
		/// Modem type ids at or above this value are the only ones ClearWork deletes and
		/// importUserModemType copies; lower ids are left in the target as they are.
		/// </summary>
		private const int USER_MODEMTYPE = 200;
		/// <summary>
		/// Same threshold for init string ids: ClearWork deletes from it upward, and both
		/// init-string imports select from it upward.
		/// </summary>
		private const int USER_INIT = 10000;
		/// <summary>
		/// Must equal the number of import steps, because ImportWork passes it as the number of the
		/// last step.
		/// </summary>
		private const int IMPORT_STEPS = 13;
		#endregion


		#region Events
		public event SWNTDBImporterProgressHandler DBImporterProgress;
		/// <summary>
		/// Raises DBImporterProgress when it has subscribers; does nothing otherwise.
		/// </summary>
		private void doProgress(int step, long pos, long count)
		{
			if(DBImporterProgress != null)
			{
				try
				{
					// A handler that throws is swallowed by the empty catch, so a failing
					// subscriber cannot abort an import step.
					SWNTDBImporterProgressEventArgs e = new SWNTDBImporterProgressEventArgs(step, pos, count);				
					DBImporterProgress(this,e);
				}
				catch
				{}
			}
		}
		#endregion

		#region Private Variables
		string m_srcMDB = null;
		string m_destMDB = null;
		OleDbConnection m_srcConn = null;
		OleDbConnection m_destConn = null;
		/// <summary>
		/// Chosen by the source version: it selects each step's query.
		/// </summary>
		private NTMONDBVER m_srcVer = NTMONDBVER.UNKNOWN;
		/// <summary>
		/// Read from the target in init in the same way as the source version.
		/// </summary>
		private NTMONDBVER m_destVer = NTMONDBVER.UNKNOWN;

		/// <summary>
		/// Maps a source id to the target id for the same row; later steps use these maps to
		/// rewrite foreign keys. A row's id first maps to itself, then is overwritten once its
		/// insert commits. ImportWork clears all four maps before it starts.
		/// </summary>
		private Hashtable ht_tbcSystem = new Hashtable();
		private Hashtable ht_tbcSerConf = new Hashtable();
		private Hashtable ht_tbcLocation = new Hashtable();
		private Hashtable ht_tbcInverter = new Hashtable();
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Builds the connections and reads both versions at once. A file that cannot be opened
		/// raises nothing here and leaves its version as UNKNOWN.
		/// </summary>
		public SWNTImporter(string srcMDB, string destMDB)
		{
			m_srcMDB = srcMDB;
			m_destMDB = destMDB;
			init();
		}

		/// <summary>
		/// Opens the connection, reads the VERSION row and always closes it again in finally. It
		/// returns "" on any exception. It returns null when no row matches, because ExecuteScalar
		/// then gives null and the cast passes it through.
		/// </summary>
		private static String mdbStrVersion(OleDbConnection conn)
		{
			String r = "";
			try
			{
				conn.Open();
				OleDbCommand verCmd = conn.CreateCommand();
				verCmd.CommandText = "select strSysValue from tbiSysKeyVal where strSysKey = 'VERSION'";
				// A DBNull value fails this cast, which is caught, so r keeps "".
				r = (string) verCmd.ExecuteScalar();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			finally
			{
				if(conn!=null)
					conn.Close();
			}
			return r;
		}

		/// <summary>
		/// Scans the program's own folder for *.SMU files and returns them keyed by parsed version,
		/// in ascending order. Files whose version cannot be read are left out. When two files
		/// report the same version, only the first one enumerated is kept.
		/// </summary>
		public static SortedList GetNTMonitorDBs()
		{
			SortedList dbs = new SortedList();
			// Get the DataDirectory
			FileInfo appPath = new FileInfo(Application.ExecutablePath);

			AppSettingsReader settingsReader = new AppSettingsReader();
			// AppSettingsReader throws when this key is absent, and nothing here catches it, so
			// the exception reaches the caller.
			string connStr = (string) settingsReader.GetValue("SWNTMonitor.DBConnection",typeof(string)); 

			connStr += ";OLE DB Services = -4;";

			foreach(string file in Directory.GetFiles(appPath.DirectoryName,"*.SMU"))
			{
				string fileConnStr;
				// Puts each file path where the configured string names NTMonitor.MDB. The
				// replacement is case-sensitive, so a string that spells that name differently is
				// used unchanged for every file.
				fileConnStr = connStr.Replace("NTMonitor.MDB",file);
				OleDbConnection conn = new OleDbConnection(fileConnStr);

				double ver = NTMonitorDBVer(conn);
				// Equals is used because NaN == NaN is false, while double.NaN.Equals(double.NaN)
				// is true.
				if(!(ver.Equals(double.NaN)) && !dbs.ContainsKey(ver))
					dbs.Add(ver,file);
			}

			return dbs;
		}

		/// <summary>
		/// Returns the full path of the connection's data source, or "" if resolving it throws.
		/// </summary>
		public static string GetDBPath(OleDbConnection conn)
		{
			string r = "";
			try
			{
				r = Path.GetFullPath(conn.DataSource);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Parses the stored version as a number, for example "0.3" gives 0.3. It returns NaN when
		/// the text is empty, null or not numeric: null makes the Length check throw, which is
		/// caught.
		/// </summary>
		public static double NTMonitorDBVer(OleDbConnection conn)
		{
			double r = double.NaN;
			try
			{
				string sVer = mdbStrVersion(conn);
				if(sVer.Length > 0)
				{
					// The invariant decimal separator is ".", so this replacement keeps the text
					// as it is before parsing with invariant rules.
					sVer = sVer.Replace(".",NumberFormatInfo.InvariantInfo.NumberDecimalSeparator);
					r = double.Parse(sVer,NumberFormatInfo.InvariantInfo);
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Compares the raw version text against three exact literals; any other text, null or ""
		/// gives UNKNOWN.
		/// </summary>
		private static NTMONDBVER mdbVersion(OleDbConnection conn)
		{
			NTMONDBVER r = NTMONDBVER.UNKNOWN;
			string sVer = mdbStrVersion(conn);
			if(sVer == "0.1")
				r = NTMONDBVER.V0_01;
			else if(sVer == "0.2")
				r = NTMONDBVER.V0_02;
			else if(sVer == "0.3")
				r = NTMONDBVER.V0_03;
			return r;
		}

		private void init()
		{
			string connStr = "";
			// Both files get the same Jet connection string pattern. Its share mode asks Jet to
			// keep other openers from reading or writing the file while it is open.
			connStr = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};OLE DB Services=-4;Mode=Share Deny Read|Share Deny Write;",m_srcMDB);
			m_srcConn= new OleDbConnection(connStr);

			connStr = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};OLE DB Services=-4;Mode=Share Deny Read|Share Deny Write;",m_destMDB);
			m_destConn = new OleDbConnection(connStr);

			// Each call opens and then closes its connection, so both connections are closed again
			// when the constructor returns.
			m_srcVer = mdbVersion(m_srcConn);
			m_destVer = mdbVersion(m_destConn);

		}

		/// <summary>
		/// Deletes all rows of the work and configuration tables in the target, plus the modem rows
		/// in the user id ranges. It returns false and records the message in LastException if any
		/// statement fails. Earlier deletes are not undone then.
		/// </summary>
		public bool ClearWork()
		{
			bool ret = false;

			m_lastException = "";

			try
			{
				// Opens the source too, even though only the target is written here.
				doOpen();

				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = m_destConn;

				// Measurement tables go first because they refer to inverters.
				cmd.CommandText = "delete * from tbwDayVal";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbwFifteenMin";
				cmd.ExecuteNonQuery();
				
				cmd.CommandText = "delete * from tbwMonthVal";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbwOnline";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbwStatusData";
				cmd.ExecuteNonQuery();

				// Child inverters, which point at a parent through idParent, are removed before
				// the rest of the inverter table.
				cmd.CommandText = "delete * from tbcInverter where idParent is not null";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbcInverter";
				cmd.ExecuteNonQuery();

				// Systems go after inverters, and locations and serial configurations go after
				// systems, so rows are removed before the rows they reference.
				cmd.CommandText = "delete * from tbcSystem";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbcLocation";
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbcSerConf";
				cmd.ExecuteNonQuery();

				// OLE DB parameters are bound by position: the first ? gets USER_INIT and the
				// second gets USER_MODEMTYPE. A link row goes if either of its ids is in a user
				// range.
				cmd.CommandText = "delete * from tbcModemTypeModemInitStrings where idInitString >= ? or idModemType >= ?";
				cmd.Parameters.Add("idInitString", OleDbType.Integer, 0, null).Value = USER_INIT;
				cmd.Parameters.Add("idModemType", OleDbType.Integer, 0, null).Value = USER_MODEMTYPE;
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbcModemInitString where idInitString >= ?";
				// Removing the second parameter leaves only idInitString (USER_INIT) bound to the
				// single ?.
				cmd.Parameters.RemoveAt("idModemType");
				cmd.ExecuteNonQuery();

				cmd.CommandText = "delete * from tbcModemType where idModemType >= ?";
				// Cleared and rebuilt so the only ? now gets USER_MODEMTYPE instead of the init
				// string threshold.
				cmd.Parameters.Clear();
				cmd.Parameters.Add("idModemType", OleDbType.Integer, 0, null).Value = USER_MODEMTYPE;
				cmd.ExecuteNonQuery();


				ret = true;

			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
				m_lastException = ex.Message;
				ret = false;

			}
			finally
			{
				// Runs on success and on failure, so both connections are always closed when
				// ClearWork returns.
				doClose();
			}
			return ret;
		}

		private void doReOpen()
		{
			doClose();
			doOpen();
		}

		/// <summary>
		/// Closes whichever connections exist and then signals that pooled OLE DB objects may be
		/// released.
		/// </summary>
		private void doClose()
		{
			if(m_srcConn != null)
				m_srcConn.Close();
			if(m_destConn != null)
				m_destConn.Close();

			OleDbConnection.ReleaseObjectPool();

		}

		/// <summary>
		/// Opens only connections that are currently Closed, so calling it again on already open
		/// connections does nothing.
		/// </summary>
		private void doOpen()
		{
			if((m_srcConn != null) && (m_srcConn.State == ConnectionState.Closed))
				m_srcConn.Open();
			if((m_destConn != null) && (m_destConn.State == ConnectionState.Closed))
				m_destConn.Open();
		}

		/// <summary>
		/// Runs the thirteen import steps in sequence and stops at the first exception. It records
		/// the message in LastException and returns false. Rows written by earlier steps stay in
		/// the target. This method does not empty the target itself.
		/// </summary>
		public bool ImportWork()
		{
			bool ret = false;
			
			m_lastException = "";

			try
			{
				// The maps are per-run state; leftover entries from an earlier run would make the
				// Add calls in the first steps throw on repeated ids.
				ht_tbcInverter.Clear();
				ht_tbcLocation.Clear();
				ht_tbcSerConf.Clear();
				ht_tbcSystem.Clear();

				// Each step starts on freshly reopened connections.
				doReOpen();
				// Serial configurations and locations must come before systems, because
				// importSystems looks up both maps.
				importSerConf(1);

				doReOpen();
				// The three modem steps copy ids unchanged and record no map.
				importUserModemType(2);

				doReOpen();
				importUserModemInitString(3);

				doReOpen();
				importUserModemTypeModemInitStrings(4);


				doReOpen();
				importLocation(5);

				doReOpen();
				importSystems(6);

				doReOpen();
				// Main inverters must come before sub-inverters: a sub-inverter's idParent is
				// looked up in ht_tbcInverter, which only the earlier step fills for parents.
				importMainInverter(7);

				doReOpen();
				importSubInverter(8);

				doReOpen();
				// Every measurement step rewrites idInverter through ht_tbcInverter, so all of
				// them come after both inverter steps.
				importDayVal(9);

				doReOpen();
				importMonthVal(10);

				doReOpen();
				importFifteenMin(11);

				doReOpen();
				importOnline(12);

				doReOpen();
				importStatusData(IMPORT_STEPS);

				doReOpen();

				ret = true;

			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
				m_lastException = ex.Message;
				ret = false;

			}
			finally
			{
				doClose();
			}
			return ret;
		}

		/// <summary>
		/// Shared pattern of the configuration steps. The source query fills one DataSet. The
		/// target query returns no rows, only the column layout, and the command builder turns it
		/// into an INSERT. Rows are copied field by field and pushed in one Update. A RowChanged
		/// handler records each new identity as its insert commits.
		/// </summary>
		private void importSerConf(int step)
		{
			string sql = "";

			sql = "select * from tbcSerConf";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);
			// The always-false condition returns the column layout with no data, so the target
			// DataSet starts empty and every row added becomes an insert.
			string strCmd = "select * from tbcSerConf where 0=1";
			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);
			// Attached before Update, so the Commit that follows each row's successful insert
			// triggers the @@IDENTITY lookup on the target connection.
			ds_dest.Tables[0].RowChanged += new DataRowChangeEventHandler(tbcSerConfRow_Changed);
			
			doProgress(step,0,ds_src.Tables[0].Rows.Count);
			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idSerConf"] = rSrc["idSerConf"];
				// Hashtable.Add throws on a repeated id, which aborts the whole import.
				ht_tbcSerConf.Add(Convert.ToInt32(rSrc["idSerConf"]),Convert.ToInt32(rSrc["idSerConf"]));
				rDest["strName"] = rSrc["strName"];
				rDest["strDesc"] = rSrc["strDesc"];
				rDest["intBaudRate"] = rSrc["intBaudRate"];
				rDest["bParity"] = rSrc["bParity"];
				rDest["intBits"] = rSrc["intBits"];
				rDest["intStopBits"] = rSrc["intStopBits"];
				rDest["idHandshake"] = rSrc["idHandshake"];
				
				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count,ds_src.Tables[0].Rows.Count);
			}
			// Sends every added row through the generated INSERT. A row counts as committed only
			// after its own insert succeeds.
			da_dest.Update(ds_dest);
			// Delegates compare equal when they wrap the same method on the same object, so this
			// removes the handler added above.
			ds_dest.Tables[0].RowChanged -= new DataRowChangeEventHandler(tbcSerConfRow_Changed);

			// Final report with Pos equal to Count. With 3 source rows the reports are (step,0,3),
			// (step,1,3), (step,2,3), (step,3,3) and then (step,3,3) again here.
			doProgress(step,ds_src.Tables[0].Rows.Count,ds_src.Tables[0].Rows.Count);
		}

		/// <summary>
		/// Copies locations and fills ht_tbcLocation, which importSystems then uses to rewrite each
		/// system's idLocation.
		/// </summary>
		private void importLocation(int step)
		{
			string sql = "";

			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbcLocation";
					break;
				case NTMONDBVER.V0_03:
				default:
					// Only a 0.3 source is known to have bHidden, so only then are hidden
					// locations filtered out.
					sql = "select * from tbcLocation where not bHidden";
					break;
			}

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);
			string strCmd = "select * from tbcLocation where 0=1";
			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);
			ds_dest.Tables[0].RowChanged += new DataRowChangeEventHandler(tbcLocationRow_Changed);
			
			doProgress(step,0,ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idLocation"] = rSrc["idLocation"];
				ht_tbcLocation.Add(Convert.ToInt32(rSrc["idLocation"]),Convert.ToInt32(rSrc["idLocation"]));
				rDest["strAdditional"] = rSrc["strAdditional"];
				rDest["strName"] = rSrc["strName"];
				rDest["strStreetNr"] = rSrc["strStreetNr"];
				rDest["strCode"] = rSrc["strCode"];
				rDest["strCity"] = rSrc["strCity"];
				rDest["idCountry"] = rSrc["idCountry"];
				rDest["strModemLine"] = rSrc["strModemLine"];
				rDest["strVoiceLine"] = rSrc["strVoiceLine"];
				// Every imported location is stored as not hidden, whatever the source version.
				rDest["bHidden"] = false;

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}
			da_dest.Update(ds_dest);
			ds_dest.Tables[0].RowChanged -= new DataRowChangeEventHandler(tbcLocationRow_Changed);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
		}

		/// <summary>
		/// Copies systems, rewrites their location and serial configuration ids through the maps,
		/// and fills ht_tbcSystem for the inverter steps.
		/// </summary>
		private void importSystems(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbcSystem";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select * from tbcSystem where not bHidden";
					break;
			}

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);
			string strCmd = "select * from tbcSystem where 0=1";
			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);
			ds_dest.Tables[0].RowChanged += new DataRowChangeEventHandler(tbcSystemRow_Changed);
			
			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idSystem"] = rSrc["idSystem"];
				ht_tbcSystem.Add(Convert.ToInt32(rSrc["idSystem"]),Convert.ToInt32(rSrc["idSystem"]));
				rDest["idConnType"] = rSrc["idConnType"];
				// Hashtable returns null for a source id that has no entry, for example one whose
				// location was hidden and not imported.
				rDest["idLocation"] = ht_tbcLocation[Convert.ToInt32(rSrc["idLocation"])];
				// Modem type ids are copied unchanged; no map exists for them.
				rDest["idModemType"] = rSrc["idModemType"];
				rDest["idSerConf"] = ht_tbcSerConf[Convert.ToInt32(rSrc["idSerConf"])];
				rDest["strDesc"] = rSrc["strDesc"];
				rDest["strName"] = rSrc["strName"];
				rDest["bHidden"] = false;

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}
			da_dest.Update(ds_dest);
			ds_dest.Tables[0].RowChanged -= new DataRowChangeEventHandler(tbcSystemRow_Changed);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
		}

		/// <summary>
		/// Copies inverters that have a parent, remapping both idSystem and idParent.
		/// </summary>
		private void importSubInverter(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbcInverter where idParent is not null";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select i.* from tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and i.idParent is not null";
					break;
			}
			string strCmd = "select * from tbcInverter where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);
			ds_dest.Tables[0].RowChanged += new DataRowChangeEventHandler(tbcInverterRow_Changed);
			
			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			// Constraint checks on the in-memory table are suspended while rows are added and run
			// again when switched back on, before Update.
			ds_dest.EnforceConstraints = false;

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idInverter"] = rSrc["idInverter"];
				ht_tbcInverter.Add(Convert.ToInt32(rSrc["idInverter"]),Convert.ToInt32(rSrc["idInverter"]));
				rDest["idSystem"] = ht_tbcSystem[Convert.ToInt32(rSrc["idSystem"])];
				rDest["bIsHidden"] = rSrc["bIsHidden"];
				rDest["byteAddress"] = rSrc["byteAddress"];
				rDest["byteSubInverterNr"] = rSrc["byteSubInverterNr"];
				rDest["idInverterType"] = rSrc["idInverterType"];
				// The parent must already be in ht_tbcInverter. The main inverter step puts every
				// parent there with its committed target id.
				rDest["idParent"] = ht_tbcInverter[Convert.ToInt32(rSrc["idParent"])];
				rDest["strFWVersion"] = rSrc["strFWVersion"];
				rDest["strInfo"] = rSrc["strInfo"];
				rDest["strName"] = rSrc["strName"];
				rDest["strSerNr"] = rSrc["strSerNr"];

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}

			ds_dest.EnforceConstraints = true;

			da_dest.Update(ds_dest);
			ds_dest.Tables[0].RowChanged -= new DataRowChangeEventHandler(tbcInverterRow_Changed);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Copies inverters without a parent and fills ht_tbcInverter with their committed target
		/// ids before the sub-inverter step runs.
		/// </summary>
		private void importMainInverter(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbcInverter where idParent is null";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select i.* from tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and i.idParent is null";
					break;
			}
			string strCmd = "select * from tbcInverter where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);
			ds_dest.Tables[0].RowChanged += new DataRowChangeEventHandler(tbcInverterRow_Changed);
			
			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			ds_dest.EnforceConstraints = false;

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idInverter"] = rSrc["idInverter"];
				ht_tbcInverter.Add(Convert.ToInt32(rSrc["idInverter"]),Convert.ToInt32(rSrc["idInverter"]));
				rDest["idSystem"] = ht_tbcSystem[Convert.ToInt32(rSrc["idSystem"])];
				rDest["bIsHidden"] = rSrc["bIsHidden"];
				rDest["byteAddress"] = rSrc["byteAddress"];
				rDest["byteSubInverterNr"] = rSrc["byteSubInverterNr"];
				rDest["idInverterType"] = rSrc["idInverterType"];
				// Always null here, because the query selects only rows whose idParent is null.
				rDest["idParent"] = rSrc["idParent"];
				rDest["strFWVersion"] = rSrc["strFWVersion"];
				rDest["strInfo"] = rSrc["strInfo"];
				rDest["strName"] = rSrc["strName"];
				rDest["strSerNr"] = rSrc["strSerNr"];

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}
			ds_dest.EnforceConstraints = true;
			da_dest.Update(ds_dest);
			ds_dest.Tables[0].RowChanged -= new DataRowChangeEventHandler(tbcInverterRow_Changed);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Measurement step: same copy pattern but with no RowChanged handler, since nothing refers
		/// to these rows. Its own id is copied and only idInverter is remapped.
		/// </summary>
		private void importDayVal(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbwDayVal order by dtmDate";
					break;
				case NTMONDBVER.V0_03:
				default:
					// The joins keep only rows whose inverter belongs to a visible system;
					// ordering by date makes the inserts go in time order.
					sql = "select d.* from tbwDayVal d, tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and d.idInverter=i.idInverter order by d.dtmDate";
					break;
			}
			string strCmd = "select * from tbwDayVal where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idDayVal"] = rSrc["idDayVal"];
				// Returns null for an inverter that has no entry in the map.
				rDest["idInverter"] =  ht_tbcInverter[Convert.ToInt32(rSrc["idInverter"])];
				rDest["dblPower"] = rSrc["dblPower"];
				rDest["dtmDate"] = rSrc["dtmDate"];

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}
			da_dest.Update(ds_dest);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
		}

		private void importMonthVal(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbwMonthVal order by dtmDate";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select d.* from tbwMonthVal d, tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and d.idInverter=i.idInverter order by d.dtmDate";
					break;
			}
			string strCmd = "select * from tbwMonthVal where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idMonthVal"] = rSrc["idMonthVal"];
				rDest["idInverter"] =  ht_tbcInverter[Convert.ToInt32(rSrc["idInverter"])];
				rDest["dblPower"] = rSrc["dblPower"];
				rDest["dtmDate"] = rSrc["dtmDate"];

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}

			da_dest.Update(ds_dest);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
		}

		/// <summary>
		/// Same pattern as importDayVal, with the extra electrical columns copied unchanged.
		/// </summary>
		private void importFifteenMin(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbwFifteenMin order by dtmDate";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select d.* from tbwFifteenMin d, tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and d.idInverter=i.idInverter order by d.dtmDate";
					break;
			}
			string strCmd = "select * from tbwFifteenMin where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idFifteenMin"] = rSrc["idFifteenMin"];
				rDest["idInverter"] =  ht_tbcInverter[Convert.ToInt32(rSrc["idInverter"])];
				rDest["dblPower"] = rSrc["dblPower"];
				rDest["dtmDate"] = rSrc["dtmDate"];
				rDest["dblIAC"] = rSrc["dblIAC"];
				rDest["dblIDC"] = rSrc["dblIDC"];
				rDest["dblSOLAR"] =rSrc["dblSOLAR"];
				rDest["dblTEMP"] = rSrc["dblTEMP"];
				rDest["dblUAC"] = rSrc["dblUAC"];
				rDest["dblUDC"] = rSrc["dblUDC"];

				ds_dest.Tables[0].Rows.Add(rDest);

				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
			}

			da_dest.Update(ds_dest);

			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);
		}

		/// <summary>
		/// Same pattern as importDayVal; idStatus is copied without mapping.
		/// </summary>
		private void importOnline(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbwOnline order by dtmDate";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select d.* from tbwOnline d, tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and d.idInverter=i.idInverter order by d.dtmDate";
					break;
			}
			string strCmd = "select * from tbwOnline where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idOnline"] = rSrc["idOnline"];
				rDest["idInverter"] =  ht_tbcInverter[Convert.ToInt32(rSrc["idInverter"])];
				rDest["dblPowerDay"] = rSrc["dblPowerDay"];
				rDest["dblPowerSUM"] = rSrc["dblPowerSUM"];
				rDest["dtmDate"] = rSrc["dtmDate"];
				rDest["dblIAC"] = rSrc["dblIAC"];
				rDest["dblIDC"] = rSrc["dblIDC"];
				rDest["dblOverflow"] = rSrc["dblOverflow"];
				rDest["dblPAC"] = rSrc["dblPAC"];
				rDest["dblPDC"] = rSrc["dblPDC"];
				rDest["dblSOLAR"] = rSrc["dblSOLAR"];
				rDest["dblTEMP"] = rSrc["dblTEMP"];
				rDest["dblUAC"] = rSrc["dblUAC"];
				rDest["dblUDC"] = rSrc["dblUDC"];
				rDest["idStatus"] = rSrc["idStatus"];

				ds_dest.Tables[0].Rows.Add(rDest);
				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

			}
			da_dest.Update(ds_dest);
			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Same pattern as importDayVal; ordered by start date, since this table has no dtmDate
		/// column.
		/// </summary>
		private void importStatusData(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = "select * from tbwStatusData order by dtmStartDate";
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = "select d.* from tbwStatusData d, tbcInverter i, tbcSystem s where not s.bHidden and i.idSystem=s.idSystem and d.idInverter=i.idInverter order by d.dtmStartDate";
					break;
			}
			string strCmd = "select * from tbwStatusData where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idStatusData"] = rSrc["idStatusData"];
				rDest["idStatus"] = rSrc["idStatus"];
				rDest["idInverter"] =  ht_tbcInverter[Convert.ToInt32(rSrc["idInverter"])];
				rDest["dtmStartDate"] = rSrc["dtmStartDate"];
				rDest["dtmEndDate"] = rSrc["dtmEndDate"];

				ds_dest.Tables[0].Rows.Add(rDest);
				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);


			}
			da_dest.Update(ds_dest);
			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Copies modem types with ids from USER_MODEMTYPE upward, keeping their ids. Both branches
		/// run the same query, so the source version makes no difference here.
		/// </summary>
		private void importUserModemType(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = String.Format("select * from tbcModemType where idModemType >= {0}",USER_MODEMTYPE);
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = String.Format("select * from tbcModemType where idModemType >= {0}",USER_MODEMTYPE);
					break;
			}
			string strCmd = "select * from tbcModemType where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idModemType"] = rSrc["idModemType"];
				rDest["idModemCategory"] =  rSrc["idModemCategory"];
				rDest["intEscapePause"] = rSrc["intEscapePause"];
				rDest["strATDial"] = rSrc["strATDial"];
				rDest["strATHangUp"] = rSrc["strATHangUp"];
				rDest["strDesc"] = rSrc["strDesc"];
				rDest["strEscape"] = rSrc["strEscape"];
				rDest["strModemName"] = rSrc["strModemName"];

				ds_dest.Tables[0].Rows.Add(rDest);
				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

			}
			da_dest.Update(ds_dest);
			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Copies init strings with ids from USER_INIT upward, keeping their ids.
		/// </summary>
		private void importUserModemInitString(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					sql = String.Format("select * from tbcModemInitString where idInitString >= {0}",USER_INIT);
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = String.Format("select * from tbcModemInitString where idInitString >= {0}",USER_INIT);
					break;
			}
			string strCmd = "select * from tbcModemInitString where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idInitString"] = rSrc["idInitString"];
				rDest["bEnabled"] =  rSrc["bEnabled"];
				rDest["strInit"] = rSrc["strInit"];
				rDest["strDesc"] = rSrc["strDesc"];

				ds_dest.Tables[0].Rows.Add(rDest);
				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

			}
			da_dest.Update(ds_dest);
			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		/// <summary>
		/// Copies the links between modem types and init strings, keeping both ids.
		/// </summary>
		private void importUserModemTypeModemInitStrings(int step)
		{
			string sql = "";
			switch(m_srcVer)
			{
				case NTMONDBVER.UNKNOWN:
				case NTMONDBVER.V0_01:
				case NTMONDBVER.V0_02:
					// Filters only on idInitString. A link whose init string id is at least
					// USER_INIT is copied whatever its modem type id.
					sql = String.Format("select * from tbcModemTypeModemInitStrings where idInitString >= {0}",USER_INIT);
					break;
				case NTMONDBVER.V0_03:
				default:
					sql = String.Format("select * from tbcModemTypeModemInitStrings where idInitString >= {0}",USER_INIT);
					break;
			}
			string strCmd = "select * from tbcModemTypeModemInitStrings where 0=1";

			OleDbDataAdapter da_src = new OleDbDataAdapter(sql,m_srcConn);

			OleDbDataAdapter da_dest = new OleDbDataAdapter(strCmd,m_destConn);
			OleDbCommandBuilder bldDest = new OleDbCommandBuilder(da_dest);
			da_dest.InsertCommand = bldDest.GetInsertCommand();

			DataSet ds_src = new DataSet();
			da_src.Fill(ds_src);
			DataSet ds_dest = new DataSet();
			da_dest.Fill(ds_dest);

			doProgress(step,0, ds_src.Tables[0].Rows.Count);

			foreach(DataRow rSrc in ds_src.Tables[0].Rows)
			{
				DataRow rDest = ds_dest.Tables[0].NewRow();

				rDest["idInitString"] = rSrc["idInitString"];
				rDest["idModemType"] =  rSrc["idModemType"];
				rDest["intOrder"] = rSrc["intOrder"];

				ds_dest.Tables[0].Rows.Add(rDest);
				doProgress(step,ds_dest.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

			}
			da_dest.Update(ds_dest);
			doProgress(step,ds_src.Tables[0].Rows.Count, ds_src.Tables[0].Rows.Count);

		}

		#endregion

		#region Implementation of IDisposable
		/// <summary>
		/// Closes and drops both connections. doOpen skips null connections, so any later import or
		/// clear call does no work on either file.
		/// </summary>
		public void Dispose()
		{
			if(m_srcConn != null)
				m_srcConn.Close();
			if(m_destConn != null)
				m_destConn.Close();
			m_srcConn = null;
			m_destConn = null;
		}
		#endregion

		#region OleDbDataAdapter Events
		/// <summary>
		/// On each committed system insert, asks the target connection for the last autonumber and
		/// stores it under the row's idSystem, which still holds the source id copied in the loop.
		/// </summary>
		private void tbcSystemRow_Changed(Object sender, DataRowChangeEventArgs e)
		{
			if(e.Action == DataRowAction.Commit)
			{
				// Must run on the same connection that did the insert, because @@IDENTITY reports
				// the last identity generated on that connection.
				OleDbCommand cmdIdentModemType = new OleDbCommand("SELECT @@IDENTITY",m_destConn);
				ht_tbcSystem[e.Row["idSystem"]] = Convert.ToInt32(cmdIdentModemType.ExecuteScalar());
			}
		}

		private void tbcSerConfRow_Changed(Object sender, DataRowChangeEventArgs e)
		{
			if(e.Action == DataRowAction.Commit)
			{
				OleDbCommand cmdIdentModemType = new OleDbCommand("SELECT @@IDENTITY",m_destConn);
				ht_tbcSerConf[e.Row["idSerConf"]] = Convert.ToInt32(cmdIdentModemType.ExecuteScalar());
			}
		}

		private void tbcLocationRow_Changed(Object sender, DataRowChangeEventArgs e)
		{
			if(e.Action == DataRowAction.Commit)
			{
				OleDbCommand cmdIdentModemType = new OleDbCommand("SELECT @@IDENTITY",m_destConn);
				ht_tbcLocation[e.Row["idLocation"]] = Convert.ToInt32(cmdIdentModemType.ExecuteScalar());
			}
		}
		#endregion
		/// <summary>
		/// Holds the message of the last failure in ClearWork or ImportWork; each of them resets it
		/// to "" when it starts.
		/// </summary>
		private string m_lastException="";
		public string LastException
		{
			get { return m_lastException;}
		}

		/// <summary>
		/// Same identity capture for inverters. It runs during both inverter steps, so parents are
		/// mapped to their target ids before sub-inverters look them up.
		/// </summary>
		private void tbcInverterRow_Changed(Object sender, DataRowChangeEventArgs e)
		{
			if(e.Action == DataRowAction.Commit)
			{
				OleDbCommand cmdIdentModemType = new OleDbCommand("SELECT @@IDENTITY",m_destConn);
				ht_tbcInverter[e.Row["idInverter"]] = Convert.ToInt32(cmdIdentModemType.ExecuteScalar());
			}
		}
	}
}
