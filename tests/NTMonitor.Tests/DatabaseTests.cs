using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using de.torrenix.ntmonitor.database;
using de.torrenix.SWNTDBUpdate;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The database jobs (J2 update, J3 serial ports, J33 compact) through SWNTDBAccess and SWNTImporter,
	/// each on its own copy of the NTMonitor.MDB the build makes. SWNTDBAccess is a singleton.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class DatabaseTests : IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly string m_dir;

		public DatabaseTests()
		{
			m_dir = Path.Combine(Path.GetTempPath(), "ntmdb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_dir);
		}

		public void Dispose()
		{
			SWNTDBAccess.GetInstance().Dispose();
			Directory.Delete(m_dir, true);
		}

		private static string Built(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}

		private string Copy(string name)
		{
			string file = Path.Combine(m_dir, name);
			File.Copy(Built("NTMonitor.MDB"), file);
			return file;
		}

		private static SWNTDBAccess Init(string file)
		{
			SWNTDBAccess.GetInstance().Dispose();
			return SWNTDBAccess.GetInstance().InitInstance(Jet + file);
		}

		private static DataTable Query(string file, string sql)
		{
			try { return Init(file).SQLQuery(sql).Tables[0]; }
			finally { SWNTDBAccess.GetInstance().Dispose(); }
		}

		private static void Exec(string file, params string[] sqls)
		{
			try { foreach (string sql in sqls) Init(file).Execute(sql); }
			finally { SWNTDBAccess.GetInstance().Dispose(); }
		}

		private static double Version(string file)
		{
			try { return SWNTImporter.NTMonitorDBVer(Init(file).Connection); }
			finally { SWNTDBAccess.GetInstance().Dispose(); }
		}

		[Fact]
		public void J2_VersionCheckFindsTemplatesAndImportRemapsIds()
		{
			string cur = Copy("NTMonitor.MDB");
			Assert.Equal(0.3, Version(cur));
			string noVer = Copy("NoVersion.MDB");
			Exec(noVer, "DELETE FROM tbiSysKeyVal");
			Assert.True(double.IsNaN(Version(noVer)));

			// GetNTMonitorDBs: the *.SMU beside the program (here the test host), keyed by version;
			// unversioned ones are left out. The files are put there for the call only.
			string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
			string tag = Guid.NewGuid().ToString("N");
			string smu = Path.Combine(exeDir, "NTMonitor" + tag + ".SMU");
			string old = Path.Combine(exeDir, "Old" + tag + ".SMU");
			string bad = Path.Combine(exeDir, "Bad" + tag + ".SMU");
			SortedList dbs;
			try
			{
				File.Copy(Built("NTMonitor.SMU"), smu);
				File.Copy(noVer, bad);
				File.Copy(Built("NTMonitor.MDB"), old);
				Exec(old, "UPDATE tbiSysKeyVal SET strSysValue = '0.2' WHERE strSysKey = 'VERSION'");
				dbs = SWNTImporter.GetNTMonitorDBs();
				// doDBUpdate: the import works on a copy of the newest template
				File.Copy(dbs.GetByIndex(dbs.Count - 1).ToString(), Path.Combine(m_dir, "NTMonitor.SM~"));
			}
			finally
			{
				File.Delete(smu);
				File.Delete(old);
				File.Delete(bad);
			}
			Assert.Equal(new object[] { 0.2, 0.3 }, new ArrayList(dbs.Keys).ToArray());
			Assert.Equal(old, dbs[0.2]);
			Assert.Equal(smu, dbs[0.3]);

			// the current database holds two plants (one hidden), with ids unlike the template's
			Exec(cur,
				"DELETE FROM tbcSerConf",
				"INSERT INTO tbcSerConf VALUES (7, '/dev/ttyUSB0', 'USB', 19200, 0, 8, 1, 2)",
				"INSERT INTO tbcSerConf VALUES (8, 'COM2', NULL, 9600, 0, 8, 1, 1)",
				"INSERT INTO tbcLocation VALUES (30, 'Dach', '', 'Weg 1', '12345', 'Ort', 81, '', '', 0)",
				"INSERT INTO tbcLocation VALUES (31, 'Alt', '', '', '', '', 81, '', '', 1)",
				"INSERT INTO tbcSystem VALUES (40, 'Dach', 'Anlage', 30, 1, NULL, 8, 0)",
				"INSERT INTO tbcSystem VALUES (41, 'Alt', '', 31, 1, NULL, 7, 1)",
				"INSERT INTO tbcInverter VALUES (50, 40, 11, 'WR10K', '', 3, 'S1', '1.2', NULL, NULL, 0)",
				"INSERT INTO tbcInverter VALUES (51, 40, 11, 'WR10K-2', '', 3, 'S1', '1.2', 50, 2, 0)",
				"INSERT INTO tbcInverter VALUES (52, 40, 4, 'WR6000', '', 5, 'S2', '1.0', NULL, NULL, 0)",
				"INSERT INTO tbcInverter VALUES (53, 41, 4, 'WRalt', '', 1, 'S3', '1.0', NULL, NULL, 0)",
				"INSERT INTO tbwDayVal VALUES (60, 51, '2004-10-01 00:00:00', 12.5)",
				"INSERT INTO tbwDayVal VALUES (61, 53, '2004-10-01 00:00:00', 1.5)",
				"INSERT INTO tbwMonthVal VALUES (62, 52, '2004-10-01 00:00:00', 300)",
				"INSERT INTO tbwFifteenMin VALUES (63, 50, '2004-10-01 12:15:00', 400, 5, 230, 4, 35, 800, 900)",
				"INSERT INTO tbwOnline VALUES (64, 52, '2004-10-01 12:33:20', 400, 5, 230, 4, 2000, 1900, 35, 800, 10, 2000, 0, 0)",
				"INSERT INTO tbwStatusData VALUES (65, 50, 2, '2004-10-01 08:00:00', '2004-10-01 09:00:00')");

			string work = Path.Combine(m_dir, "NTMonitor.SM~");
			SWNTImporter importer = new SWNTImporter(cur, work);
			Assert.True(importer.ClearWork(), importer.LastException);
			Assert.True(importer.ImportWork(), importer.LastException);
			importer.Dispose();

			DataTable t = Query(work,
				"SELECT s.strName AS sys, p.strName AS port, p.intBaudRate, p.idHandshake, l.strCity, i.strName AS inv, " +
				"m.strName AS parent, i.byteSubInverterNr " +
				"FROM (((tbcInverter i INNER JOIN tbcSystem s ON i.idSystem = s.idSystem) " +
				"INNER JOIN tbcSerConf p ON s.idSerConf = p.idSerConf) INNER JOIN tbcLocation l ON s.idLocation = l.idLocation) " +
				"LEFT JOIN tbcInverter m ON i.idParent = m.idInverter ORDER BY i.strName");
			Assert.Equal(3, t.Rows.Count);
			Assert.Equal("Dach|COM2|9600|1|Ort|WR10K||", string.Join("|", t.Rows[0].ItemArray));
			Assert.Equal("Dach|COM2|9600|1|Ort|WR10K-2|WR10K|2", string.Join("|", t.Rows[1].ItemArray));
			Assert.Equal("WR6000", t.Rows[2]["inv"]);
			Assert.Equal(2, Query(work, "SELECT * FROM tbcSerConf").Rows.Count);
			Assert.Equal(1, Query(work, "SELECT * FROM tbcLocation").Rows.Count);
			// the plant's ids are new ones of the template, not the source's
			Assert.NotEqual(40, Query(work, "SELECT idSystem FROM tbcSystem").Rows[0][0]);

			// the measured rows follow their inverters; those of the hidden plant are dropped
			DataTable m = Query(work,
				"SELECT 'D', i.strName FROM tbwDayVal d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
				"SELECT 'M', i.strName FROM tbwMonthVal d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
				"SELECT 'F', i.strName FROM tbwFifteenMin d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
				"SELECT 'O', i.strName FROM tbwOnline d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
				"SELECT 'S', i.strName FROM tbwStatusData d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter");
			ArrayList rows = new ArrayList();
			foreach (DataRow r in m.Rows) rows.Add(r[0] + ":" + r[1]);
			rows.Sort();
			Assert.Equal(new object[] { "D:WR10K-2", "F:WR10K", "M:WR6000", "O:WR6000", "S:WR10K" }, rows.ToArray());
			Assert.Equal(1, Query(work, "SELECT * FROM tbwDayVal").Rows.Count);
			// reference rows of the template stay
			Assert.Equal("0.3", Query(work, "SELECT strSysValue FROM tbiSysKeyVal").Rows[0][0]);
		}

		[Fact]
		public void J3_UpdateSerPortsAddsNewPortsWithDefaultsAndKeepsExisting()
		{
			string file = Copy("NTMonitor.MDB");
			Exec(file, "UPDATE tbcSerConf SET intBaudRate = 19200, idHandshake = 2 WHERE strName = 'COM1'");

			SWNTDBAccess db = Init(file);
			db.Open();
			db.UpdateSerPorts(new ArrayList(new string[] { "COM1", "/dev/ttyUSB0", "COM3" }));
			db.UpdateSerPorts(new ArrayList(new string[] { "COM3" }));
			db.Close();
			ArrayList names = db.GetSerPortNames();
			names.Sort(StringComparer.Ordinal);
			Assert.Equal(new object[] { "/dev/ttyUSB0", "COM1", "COM3" }, names.ToArray());

			DataTable t = Query(file, "SELECT idSerConf, strName, strDesc, intBaudRate, bParity, intBits, intStopBits, idHandshake FROM tbcSerConf ORDER BY idSerConf");
			Assert.Equal("1|COM1||19200|False|8|1|2", string.Join("|", t.Rows[0].ItemArray));
			Assert.Equal("2|/dev/ttyUSB0||9600|False|8|1|1", string.Join("|", t.Rows[1].ItemArray));
			Assert.Equal("3|COM3||9600|False|8|1|1", string.Join("|", t.Rows[2].ItemArray));
			Assert.IsType<DBNull>(t.Rows[2]["strDesc"]);
		}

		[Fact]
		public void J33_CompactDBLeavesCompactedDatabaseAtOriginalPath()
		{
			string file = Copy("NTMonitor.MDB");
			Exec(file, "WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 3000) " +
				"INSERT INTO tbwOnline (idInverter, dtmDate, dblUDC, dblIDC) SELECT 1, '2004-10-01 12:00:00', x, x FROM c");
			Exec(file, "DELETE FROM tbwOnline WHERE idOnline > 1");
			long before = new FileInfo(file).Length;

			string backup = Path.Combine(m_dir, "Backup.mdb");
			string info;
			SWNTDBAccess db = Init(file);
			db.Open();
			Assert.True(SWNTDBAccess.CompactDB(backup, out info), info);
			Assert.Equal("", info);
			Assert.False(db.IsClosed);
			db.Dispose();

			Assert.Equal(before, new FileInfo(backup).Length);
			Assert.True(new FileInfo(file).Length < before);
			Assert.Equal(1, Query(file, "SELECT * FROM tbwOnline").Rows.Count);
			Assert.Equal(Query(backup, "SELECT * FROM tbsStatus").Rows.Count, Query(file, "SELECT * FROM tbsStatus").Rows.Count);
			Assert.Equal(112, Query(file, "SELECT * FROM tbsStatus").Rows.Count);

			// a target that exists already: reported through info and false, the database stays
			Init(file);
			Assert.False(SWNTDBAccess.CompactDB(backup, out info));
			Assert.NotEqual("", info);
			Assert.True(File.Exists(file));
			Assert.Equal(1, Query(file, "SELECT * FROM tbwOnline").Rows.Count);
		}

		[Fact]
		public void JetSqlTheCodeSendsRunsOnTheDatabase()
		{
			string file = Copy("NTMonitor.MDB");
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// opened as Main opens it: @@IDENTITY belongs to the connection
				SWNTDBAccess db = Init(file);
				db.Open();

				// the worker's insert: builder command, values by SourceColumn; @@IDENTITY is Int32
				var cmd = db.GetInsertCommand("SELECT * FROM tbwDayVal WHERE 0=1");
				DateTime[] days = { new DateTime(2004, 9, 30, 23, 0, 0), new DateTime(2004, 10, 1, 12, 33, 20), new DateTime(2004, 10, 2, 0, 0, 0) };
				object id = null;
				foreach (DateTime day in days)
				{
					for (int i = 0; i < cmd.Parameters.Count; i++)
					{
						var p = cmd.Parameters[i];
						if (p.SourceColumn == "idInverter") p.Value = 1;
						else if (p.SourceColumn == "dtmDate") p.Value = day;
						else if (p.SourceColumn == "dblPower") p.Value = 2.5;
					}
					Assert.Equal(1, db.Execute(cmd));
					id = db.ExecuteScalar("SELECT @@IDENTITY");
				}
				Assert.Equal(3, id);

				// #date# literals of DateToDBString (en-US text) under a de-DE thread culture
				string sql = "SELECT d.idDayVal, year(d.dtmDate) AS [Jahr] FROM tbwDayVal d WHERE d.dtmDate between " +
					SWNTDBAccess.DateToDBString(new DateTime(2004, 10, 1)) + " AND " + SWNTDBAccess.DateToDBString(new DateTime(2004, 10, 1, 23, 59, 59));
				DataTable t = db.SQLQuery(sql).Tables[0];
				Assert.Single(t.Rows);
				Assert.Equal(2, t.Rows[0]["idDayVal"]);
				Assert.Equal(2004, t.Rows[0]["Jahr"]);

				// ucase(), the soft delete's UPDATE with alias, Cstr() with +, the two-table UPDATE
				db.Execute("INSERT INTO tbcLocation (strName, idCountry) VALUES ('Süd', 81)");
				db.Execute("INSERT INTO tbcSystem (strName, idLocation, idConnType, idSerConf) VALUES ('Süd', 1, 1, 1)");
				db.Execute("INSERT INTO tbcInverter (idSystem, idInverterType, strName, byteAddress) VALUES (1, 11, 'wr süd', 3)");
				db.Execute("INSERT INTO tbcInverter (idSystem, idInverterType, strName, byteAddress, idParent, byteSubInverterNr) VALUES (1, 11, 'x', 3, 1, 2)");
				Assert.Equal(1, db.ExecuteScalar("SELECT COUNT(*) FROM tbcInverter i WHERE ucase(i.strName) like ucase('WR SÜD%') and i.idSystem <> 0"));
				Assert.Equal(1, db.Execute("UPDATE tbcSystem s SET s.strName = 'G',s.strDesc = 'Süd'  ,s.bHidden = true WHERE idSystem = 1"));
				db.Execute("update tbcLocation l, tbcSystem s SET l.bHidden=true, l.strAdditional=l.strName, l.strName=s.strName where l.idLocation = s.idLocation and s.bHidden");
				db.Execute("UPDATE tbcInverter i SET i.strInfo=i.strName,i.strName = 'G_'+Cstr(i.byteAddress) WHERE i.idSystem = 1 AND i.idParent is null");
				db.Execute("UPDATE tbcInverter i SET i.strInfo=i.strName,i.strName = 'G_'+Cstr(i.byteAddress) + '_'+ Cstr(i.byteSubInverterNr) WHERE i.idSystem = 1 AND i.idParent is not null");
				Assert.Equal("G|Süd|True", string.Join("|", db.SQLQuery("SELECT strName, strDesc, bHidden FROM tbcSystem").Tables[0].Rows[0].ItemArray));
				Assert.Equal("G|Süd|True", string.Join("|", db.SQLQuery("SELECT strName, strAdditional, bHidden FROM tbcLocation").Tables[0].Rows[0].ItemArray));
				Assert.Equal("G_3|wr süd;G_3_2|x", string.Join(";", Array.ConvertAll(db.SQLQuery("SELECT strName, strInfo FROM tbcInverter ORDER BY idInverter").Tables[0].Select(), r => r[0] + "|" + r[1])));

				// DELETE * as ClearWork and "save online values" send it
				Assert.Equal(3, db.Execute("delete * from tbwDayVal"));
				Assert.Equal(0, db.ExecuteScalar("SELECT COUNT(*) FROM tbwDayVal"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
