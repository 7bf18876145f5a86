using System;
using System.Collections;
using System.Data;
using System.IO;
using de.torrenix.ntmonitor.database;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The database jobs serial ports and compacting (compact onto an existing file) through SWNTDBAccess, each on
	/// its own copy of the NTMonitor.MDB the build makes (the update and compacting run through the main
	/// window in MainWindowJobsTests, with these helpers). SWNTDBAccess is a singleton.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class DatabaseTests : IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly string m_dir;

		public DatabaseTests()
		{
			// Each test gets a fresh directory of its own, so the database copies never collide;
			// Dispose deletes the whole directory.
			m_dir = Path.Combine(Path.GetTempPath(), "ntmdb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_dir);
		}

		public void Dispose()
		{
			// The singleton is disposed before the directory is deleted, so none of its
			// connections is left on a file inside it.
			SWNTDBAccess.GetInstance().Dispose();
			Directory.Delete(m_dir, true);
		}

		internal static string Built(string name)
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
			// The singleton is disposed first, so InitInstance sets it to the given file and not
			// to one a previous call left it on.
			SWNTDBAccess.GetInstance().Dispose();
			return SWNTDBAccess.GetInstance().InitInstance(Jet + file);
		}

		internal static DataTable Query(string file, string sql)
		{
			// The finally block disposes even when the query throws, so the next Init never finds
			// a connection still open.
			try { return Init(file).SQLQuery(sql).Tables[0]; }
			finally { SWNTDBAccess.GetInstance().Dispose(); }
		}

		internal static void Exec(string file, params string[] sqls)
		{
			// Every statement gets a fresh Init on the same file. The statements run in the order
			// given.
			try { foreach (string sql in sqls) Init(file).Execute(sql); }
			finally { SWNTDBAccess.GetInstance().Dispose(); }
		}

		[Fact]
		public void UpdateSerPortsAddsNewPortsWithDefaultsAndKeepsExisting()
		{
			string file = Copy("NTMonitor.MDB");
			Exec(file, "UPDATE tbcSerConf SET intBaudRate = 19200, idHandshake = 2 WHERE strName = 'COM1'");

			SWNTDBAccess db = Init(file);
			db.Open();
			db.UpdateSerPorts(new ArrayList(new string[] { "COM1", "/dev/ttyUSB0", "COM3" }));
			// A second call listing only COM3 must remove neither COM1 nor /dev/ttyUSB0; all three
			// names stay.
			db.UpdateSerPorts(new ArrayList(new string[] { "COM3" }));
			db.Close();
			ArrayList names = db.GetSerPortNames();
			// In an ordinal sort "/dev/ttyUSB0" comes before "COM1", because '/' sorts below 'C'.
			names.Sort(StringComparer.Ordinal);
			Assert.Equal(new object[] { "/dev/ttyUSB0", "COM1", "COM3" }, names.ToArray());

			DataTable t = Query(file, "SELECT idSerConf, strName, strDesc, intBaudRate, bParity, intBits, intStopBits, idHandshake FROM tbcSerConf ORDER BY idSerConf");
			// COM1 keeps the baud rate and handshake set above; the update does not reset an
			// existing port.
			Assert.Equal("1|COM1||19200|False|8|1|2", string.Join("|", t.Rows[0].ItemArray));
			// A new port gets 9600 baud, no parity, 8 bits, 1 stop bit and handshake 1. strDesc is
			// DBNull, which joins as an empty field.
			Assert.Equal("2|/dev/ttyUSB0||9600|False|8|1|1", string.Join("|", t.Rows[1].ItemArray));
			Assert.Equal("3|COM3||9600|False|8|1|1", string.Join("|", t.Rows[2].ItemArray));
			Assert.IsType<DBNull>(t.Rows[2]["strDesc"]);
		}

		[Fact]
		public void CompactDBOntoAnExistingFileReportsAndKeepsTheDatabase()
		{
			// (compacting itself: MainWindowJobsTests, through the main window's doCompactDB)
			string file = Copy("NTMonitor.MDB");
			// The backup is a copy, so the compact target already exists when CompactDB runs.
			string backup = Copy("Backup.mdb");
			string info;
			Init(file).Open();
			Assert.False(SWNTDBAccess.CompactDB(backup, out info));
			Assert.NotEqual("", info);
			Assert.True(File.Exists(file));
			// 112 is the row count of tbsStatus in the built database. The count shows the working
			// database came through unchanged.
			Assert.Equal(112, Query(file, "SELECT * FROM tbsStatus").Rows.Count);
		}
	}
}
