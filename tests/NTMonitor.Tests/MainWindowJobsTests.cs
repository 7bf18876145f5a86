using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using NPOI.HSSF.UserModel;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The main window cannot be built (UltraChart's licence check), so the parts its tool handlers
	/// call are run here from behind the check, with the arguments SWNTMonitorForm passes: the data
	/// transformation of the grid (J8) and of the online values (J14), the Excel export (J16) and
	/// saving (J15) of the online values, removing a system (J28) and compacting the database (J33).
	/// Each test works on its own copy of the NTMonitor.MDB the build makes.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class MainWindowJobsTests : IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly string m_dir;
		private readonly SWNTDBAccess m_db;

		public MainWindowJobsTests()
		{
			m_dir = Path.Combine(Path.GetTempPath(), "ntmwin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_dir);
			string file = Path.Combine(m_dir, "NTMonitor.MDB");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTMonitor.MDB"), file);
			SWNTDBAccess.GetInstance().Dispose();
			m_db = SWNTDBAccess.GetInstance().InitInstance(Jet + file);
			// one system with two inverters, as the admin dialog stores it
			foreach (string sql in new string[] {
				"INSERT INTO tbcLocation VALUES (30, 'Dach', '', 'Weg 1', '12345', 'Ort', 81, '', '', 0)",
				"INSERT INTO tbcSystem VALUES (40, 'Dach', 'Anlage', 30, 1, NULL, 1, 0)",
				"INSERT INTO tbcInverter VALUES (50, 40, 4, 'WR-Ost', '', 3, 'S1', '1.0', NULL, NULL, 0)",
				"INSERT INTO tbcInverter VALUES (51, 40, 4, 'WR-West', '', 5, 'S2', '1.0', NULL, NULL, 0)" })
			{
				m_db.Execute(sql);
			}
		}

		public void Dispose()
		{
			SWNTDBAccess.GetInstance().Dispose();
			Directory.Delete(m_dir, true);
		}

		private static string Caption(string table, string col)
		{
			return SWNTMonitorRessources.GetInstance()["Data." + table + "." + col];
		}

		/// <summary>An online values set as initDatasetOLV builds it and the OLV job fills it.</summary>
		private static DataSetOLV OnlineValues()
		{
			DataSetOLV ds = new DataSetOLV();
			DataTable t = ds.tbwOnline;
			t.Columns.Add(new DataColumn(Caption("tbwOnline", "dtmDate"), typeof(DateTime), "dtmDate"));
			t.Columns.Add(new DataColumn(Caption("tbwOnline", "strInverterName"), typeof(string), "strInverterName"));
			t.Columns.Add(new DataColumn(Caption("tbwOnline", "dblPAC"), typeof(double), "dblPAC"));
			t.Columns.Add(new DataColumn(Caption("tbwOnline", "strUIStatus"), typeof(string), "strUIStatus"));
			DateTime t0 = new DateTime(2004, 10, 1, 12, 0, 0);
			for (int i = 0; i < 2; i++)
			{
				t.Rows.Add(new object[] { null, 50, t0.AddSeconds(10 * i), 400, 5, 230, 4, 2000, 1000 + i, 35, 800, 10, 2000, 0, 1, "Einspeisen", "WR-Ost" });
				t.Rows.Add(new object[] { null, 51, t0.AddSeconds(10 * i), 410, 5, 230, 4, 2100, 2000 + i, 36, 800, 11, 2100, 0, 1, "Einspeisen", "WR-West" });
			}
			return ds;
		}

		[Fact]
		public void J8_GridDataTransformedIntoOneSeriesPerInverter()
		{
			m_db.Execute("INSERT INTO tbwDayVal VALUES (60, 50, '2004-10-01 00:00:00', 12.5)");
			m_db.Execute("INSERT INTO tbwDayVal VALUES (61, 51, '2004-10-01 00:00:00', 20)");
			m_db.Execute("INSERT INTO tbwDayVal VALUES (62, 50, '2004-10-02 00:00:00', 7)");
			string date = Caption("tbwDayVal", "dtmDate"), name = Caption("tbcInverter", "strName"), power = Caption("tbwDayVal", "dblPower");
			// the DAY query of getCurrentDataSQL, then initDataModel's transformation
			string sql = "SELECT d.dtmDate as [" + date + "], i.strName as [" + name + "], i.byteAddress as [" +
				Caption("tbcInverter", "byteAddress") + "], d.dblPower as [" + power + "] FROM tbwDayVal d, tbcInverter i " +
				"WHERE d.idInverter = i.idInverter AND d.idInverter in (50, 51) AND d.dtmDate between " +
				SWNTDBAccess.DateToDBString(new DateTime(2004, 10, 1)) + " AND " + SWNTDBAccess.DateToDBString(new DateTime(2004, 10, 31)) +
				" ORDER BY d.dtmDate ASC, i.idSystem ASC, i.byteAddress ASC";
			DataSet ds = m_db.SQLQuery(sql, true);
			TransformDataset td = new TransformDataset(ds, ds.Tables[0].TableName, date, name, new ArrayList(new string[] { power }));

			DataTable t = td.TransformedTable;
			Assert.Equal(2, t.Rows.Count);
			Assert.Equal(new DateTime(2004, 10, 1), t.Rows[0][date]);
			Assert.Equal(12.5, Convert.ToDouble(t.Rows[0]["WR-Ost\n" + power]));
			Assert.Equal(20.0, Convert.ToDouble(t.Rows[0]["WR-West\n" + power]));
			Assert.Equal(7.0, Convert.ToDouble(t.Rows[1]["WR-Ost\n" + power]));
			Assert.Equal(DBNull.Value, t.Rows[1]["WR-West\n" + power]);
		}

		[Fact]
		public void J14_OnlineValuesTransformedPerInverterAndFilteredByTime()
		{
			DataSetOLV ds = OnlineValues();
			string date = Caption("tbwOnline", "dtmDate"), pac = Caption("tbwOnline", "dblPAC"), status = Caption("tbwOnline", "strUIStatus");
			// initTransformedOLV: selected data plus the status caption, one series per inverter name
			TransformDataset td = new TransformDataset(ds, ds.tbwOnline.TableName, date,
				Caption("tbwOnline", "strInverterName"), new ArrayList(new string[] { pac, status }));

			Assert.Equal(2, td.TransformedTable.Rows.Count);
			Assert.Equal(1001.0, Convert.ToDouble(td.TransformedTable.Rows[1]["WR-Ost\n" + pac]));
			Assert.Equal(2001.0, Convert.ToDouble(td.TransformedTable.Rows[1]["WR-West\n" + pac]));
			Assert.Equal("Einspeisen", td.TransformedTable.Rows[0]["WR-West\n" + status]);
			Assert.Equal(new string[] { "WR-Ost\n" + pac, "WR-West\n" + pac }, td.GetMatchingColNames(pac));

			// refreshOLVData keeps only the last seconds (the filter it builds)
			td.FilterX = date + " >= #" + new DateTime(2004, 10, 1, 12, 0, 5).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.SortableDateTimePattern) + "#";
			td.RefreshTable();
			Assert.Equal(1, td.TransformedTable.Rows.Count);
			Assert.Equal(new DateTime(2004, 10, 1, 12, 0, 10), td.TransformedTable.Rows[0][date]);
		}

		[Fact]
		public void J15_OnlineValuesSavedToTbwOnline()
		{
			m_db.Execute("INSERT INTO tbwOnline (idInverter, dtmDate, dblPAC) VALUES (50, '2003-01-01 10:00:00', 1)");
			DataSetOLV ds = OnlineValues();
			// saveOLVtoDB: adapter and command builder over tbwOnline, the table cleared, the user
			// columns removed (removeOLVUserColumns), the added rows written
			Type oledb = typeof(SWNTDBAccess).Assembly.GetType("System.Data.OleDb.OleDbDataAdapter");
			DbDataAdapter da = (DbDataAdapter)Activator.CreateInstance(oledb, new object[] { "SELECT * from tbwOnline WHERE 0=1", m_db.Connection });
			DbCommandBuilder cb = (DbCommandBuilder)Activator.CreateInstance(oledb.Assembly.GetType("System.Data.OleDb.OleDbCommandBuilder"), new object[] { da });
			m_db.Open();
			m_db.Execute("DELETE * FROM tbwOnline");
			da.InsertCommand = cb.GetInsertCommand();
			da.UpdateCommand = cb.GetUpdateCommand();
			da.DeleteCommand = cb.GetDeleteCommand();
			foreach (string col in new string[] { "dtmDate", "strInverterName", "dblPAC", "strUIStatus" })
				ds.tbwOnline.Columns.Remove(Caption("tbwOnline", col));
			ds.tbwOnline.Columns.Remove("strUIStatus");
			ds.tbwOnline.Columns.Remove("strInverterName");
			da.Update(ds, "tbwOnline");
			m_db.Close();

			DataTable t = m_db.SQLQuery("SELECT idInverter, dtmDate, dblPAC FROM tbwOnline ORDER BY dtmDate, idInverter").Tables[0];
			Assert.Equal(4, t.Rows.Count);
			Assert.Equal(50, Convert.ToInt32(t.Rows[0]["idInverter"]));
			Assert.Equal(new DateTime(2004, 10, 1, 12, 0, 0), Convert.ToDateTime(t.Rows[0]["dtmDate"]));
			Assert.Equal(2001.0, Convert.ToDouble(t.Rows[3]["dblPAC"]));
		}

		[Fact]
		public void J16_OnlineValuesExportedToExcelWithUserColumnsOnly()
		{
			DataSetOLV ds = OnlineValues();
			string file = Path.Combine(m_dir, "olv.xls");
			using (Form form = new Form())
			{
				// doOLVExport: a hidden grid over tbwOnline, every DataSetOLV column hidden
				UltraGrid ugrd = new UltraGrid();
				ugrd.DataSource = ds.Tables["tbwOnline"];
				ugrd.Visible = false;
				form.Controls.Add(ugrd);
				form.Show();
				foreach (DataColumn column in new DataSetOLV().tbwOnline.Columns)
					ugrd.DisplayLayout.Bands[0].Columns[column.ColumnName].Hidden = true;
				ugrd.DataBind();
				Assert.Equal(4, ugrd.Rows.Count);
				new UltraGridExcelExporter().Export(ugrd, file);
			}

			using (FileStream fs = File.OpenRead(file))
			{
				NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
				Assert.Equal(4, sheet.GetRow(0).LastCellNum);
				Assert.Equal(Caption("tbwOnline", "dblPAC"), sheet.GetRow(0).GetCell(2).StringCellValue);
				Assert.Equal("WR-West", sheet.GetRow(2).GetCell(1).StringCellValue);
				Assert.Equal(2000.0, sheet.GetRow(2).GetCell(2).NumericCellValue);
				Assert.Equal(5, sheet.LastRowNum + 1);
			}
		}

		[Fact]
		public void J28_SystemRemovedAsTheMainWindowDoesIt()
		{
			m_db.Execute("INSERT INTO tbcInverter VALUES (52, 40, 11, 'WR10K-2', '', 7, 'S3', '1.2', 50, 2, 0)");
			string newString = Guid.NewGuid().ToString();
			// removeSystem's statements for system 40 "Dach"
			int updated = m_db.Execute(String.Format(
				"UPDATE tbcSystem s SET s.strName = '{0}',s.strDesc = '{1}'  ,s.bHidden = true WHERE idSystem = {2}",
				newString, "Dach", 40));
			m_db.Execute("update tbcLocation l, tbcSystem s SET l.bHidden=true, " +
				"l.strAdditional=l.strName, l.strName=s.strName " +
				"where l.idLocation = s.idLocation and s.bHidden");
			m_db.Execute(String.Format("UPDATE tbcInverter i SET i.strInfo=i.strName," +
				"i.strName = '{0}_'+Cstr(i.byteAddress) WHERE i.idSystem = {1} AND i.idParent is null", newString, 40));
			m_db.Execute(String.Format("UPDATE tbcInverter i SET i.strInfo=i.strName," +
				"i.strName = '{0}_'+Cstr(i.byteAddress) + '_'+ Cstr(i.byteSubInverterNr) " +
				"WHERE i.idSystem = {1} AND i.idParent is not null", newString, 40));

			Assert.Equal(1, updated);
			DataRow sys = m_db.SQLQuery("SELECT strName, strDesc, bHidden FROM tbcSystem WHERE idSystem = 40").Tables[0].Rows[0];
			Assert.Equal(newString, sys["strName"]);
			Assert.Equal("Dach", sys["strDesc"]);
			Assert.True(Convert.ToBoolean(sys["bHidden"]));
			DataRow loc = m_db.SQLQuery("SELECT strName, strAdditional, bHidden FROM tbcLocation WHERE idLocation = 30").Tables[0].Rows[0];
			Assert.Equal(newString, loc["strName"]);
			Assert.Equal("Dach", loc["strAdditional"]);
			Assert.True(Convert.ToBoolean(loc["bHidden"]));
			DataTable inv = m_db.SQLQuery("SELECT strName, strInfo FROM tbcInverter WHERE idSystem = 40 ORDER BY idInverter").Tables[0];
			Assert.Equal(newString + "_3", inv.Rows[0]["strName"]);
			Assert.Equal("WR-Ost", inv.Rows[0]["strInfo"]);
			Assert.Equal(newString + "_7_2", inv.Rows[2]["strName"]);
			// the monitor (ReInit after the delete) builds only systems that are not hidden
			Assert.Equal(0, Convert.ToInt32(m_db.ExecuteScalar("SELECT count(*) FROM tbcSystem WHERE NOT bHidden")));
		}

		[Fact]
		public void J33_CompactRefusesTheCurrentFileAndKeepsTheOriginalUnderTheChosenName()
		{
			m_db.Execute("INSERT INTO tbwDayVal VALUES (60, 50, '2004-10-01 00:00:00', 12.5)");
			string current = m_db.DatabaseName;
			// saveFileDialog_CompactDBFileOk: the dialog's full path against DatabaseName, ignoring case
			string same = Path.Combine(m_dir, "ntmonitor.mdb");
			Assert.Equal(0, same.ToLower().CompareTo(SWNTDBAccess.GetInstance().DatabaseName.ToLower()));
			string target = Path.Combine(m_dir, "Sicherung.mdb");
			Assert.NotEqual(0, target.ToLower().CompareTo(SWNTDBAccess.GetInstance().DatabaseName.ToLower()));

			string msg;
			Assert.True(SWNTDBAccess.CompactDB(target, out msg), msg);

			Assert.Equal(current, SWNTDBAccess.GetInstance().DatabaseName);
			Assert.True(File.Exists(target));
			Assert.Equal(12.5, Convert.ToDouble(m_db.ExecuteScalar("SELECT dblPower FROM tbwDayVal WHERE idInverter = 50")));
		}
	}
}
