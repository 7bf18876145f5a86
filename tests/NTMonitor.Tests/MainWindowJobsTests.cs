using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using NPOI.HSSF.UserModel;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The main window's own methods behind the licence check: the form object is made without its
	/// constructor (the chart it builds is refused), only the Form base constructor runs where a method
	/// shows a message box or a file dialog, and only the fields a method reads are set, with the
	/// program's objects over the database and monitor of CoreFixture ("Sim A": WR1800 41, WR10K 42 with
	/// 43-45; "Sim T": WR850 46; "Sim M": WRModem 47). Message boxes and the file dialog are answered
	/// from a timer of the modal loop, as a user answers them.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class MainWindowJobsTests : IClassFixture<CoreFixture>, IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly CoreFixture m_Fx;
		private readonly string m_dir;

		public MainWindowJobsTests(CoreFixture fx)
		{
			m_Fx = fx;
			m_dir = Path.Combine(Path.GetTempPath(), "ntmwin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_dir);
			Settings.ClearSelectedInv();
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		#region the form behind the licence check
		private static SWNTMonitorSettings Settings
		{
			get { return SWNTMonitor.GetInstance().MonitorSettings; }
		}

		private static string Res(string key)
		{
			return SWNTMonitorRessources.GetInstance()[key];
		}

		private static string Caption(string table, string col)
		{
			return Res("Data." + table + "." + col);
		}

		/// <summary>The main window without its constructor, with the Form base (owner of message boxes) if asked, and the given fields.</summary>
		private static SWNTMonitorForm MainForm(bool owner, params object[] fields)
		{
			SWNTMonitorForm f = (SWNTMonitorForm)FormatterServices.GetUninitializedObject(typeof(SWNTMonitorForm));
			GC.SuppressFinalize(f);
			if (owner)
				typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			for (int i = 0; i < fields.Length; i += 2)
				Field((string)fields[i]).SetValue(f, fields[i + 1]);
			return f;
		}

		private static FieldInfo Field(string name)
		{
			return typeof(SWNTMonitorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
		}

		private static object Call(SWNTMonitorForm f, string method, params object[] args)
		{
			foreach (MethodInfo m in typeof(SWNTMonitorForm).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == args.Length)
					return m.Invoke(f, args);
			throw new MissingMethodException(method);
		}

		/// <summary>
		/// Answers from a timer on the test's thread: each message box is noted as "caption|text" and answered
		/// with its accept button (Yes, OK) or, if Yes is false, its cancel button (No); the file dialog ("Save As",
		/// or the title the method gives it) gets the next file name typed and Save, or Cancel when no name is
		/// left. One window per tick.
		/// </summary>
		private sealed class Answers : IDisposable
		{
			public readonly ArrayList Boxes = new ArrayList();
			private readonly Queue m_Files;
			private readonly bool m_Yes;
			private bool m_Clicking;
			private readonly Timer m_Timer = new Timer();

			public Answers(bool yes, params string[] files)
			{
				m_Yes = yes;
				m_Files = new Queue(files);
				m_Timer.Interval = 100;
				m_Timer.Tick += new EventHandler(tick);
				m_Timer.Start();
			}

			private void tick(object sender, EventArgs e)
			{
				if (m_Clicking)
					return;
				ArrayList forms = new ArrayList(Application.OpenForms);
				foreach (Form f in forms)
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						Boxes.Add(f.Text + "|" + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
						click(f, m_Yes || f.CancelButton == null ? f.AcceptButton : f.CancelButton);
						return;
					}
				}
				foreach (Form f in forms)
				{
					if (f.GetType().Name == "DialogForm")
					{
						if (m_Files.Count == 0)
						{
							click(f, f.CancelButton);
							return;
						}
						foreach (Control c in f.Controls)
							if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
								c.Text = (string)m_Files.Dequeue();
						click(f, f.AcceptButton);
						return;
					}
				}
			}

			/// <summary>The click comes after the tick (the timer does not tick while its handler runs a modal loop).</summary>
			private void click(Form f, IButtonControl button)
			{
				m_Clicking = true;
				f.BeginInvoke(new MethodInvoker(delegate
				{
					m_Clicking = false;
					button.PerformClick();
				}));
			}

			public void Dispose()
			{
				m_Timer.Stop();
				m_Timer.Dispose();
			}
		}

		/// <summary>Online values as the OLV job leaves them in dataSetOLV, with some of initDatasetOLV's caption columns.</summary>
		private static DataSetOLV OnlineValues()
		{
			DataSetOLV ds = new DataSetOLV();
			DataTable t = ds.tbwOnline;
			foreach (string col in new string[] { "dtmDate", "strInverterName", "dblPAC", "strUIStatus" })
				t.Columns.Add(new DataColumn(Caption("tbwOnline", col), t.Columns[col].DataType, col));
			DateTime t0 = new DateTime(2004, 10, 1, 12, 0, 0);
			for (int i = 0; i < 2; i++)
			{
				t.Rows.Add(new object[] { null, 46, t0.AddSeconds(10 * i), 400, 5, 230, 4, 2000, 1000 + i, 35, 800, 10, 2000, 0, 0, "Einspeisen", "WR850" });
				t.Rows.Add(new object[] { null, 47, t0.AddSeconds(10 * i), 410, 5, 230, 4, 2100, 2000 + i, 36, 800, 11, 2100, 0, 0, "Einspeisen", "WRModem" });
			}
			return ds;
		}
		#endregion

		[Fact]
		public void DayValuesOfTheSelectedInvertersAndEpochTransformedIntoOneSeriesPerInverter()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			DateTime day = new DateTime(2005, 6, 1);
			foreach (object[] v in new object[][] { new object[] { 46, 0, 1250 }, new object[] { 47, 0, 2000 }, new object[] { 46, 1, 700 },
				new object[] { 41, 0, 999 }, new object[] { 46, 4, 888 } })
				db.Execute("INSERT INTO tbwDayVal (idInverter, dtmDate, dblPower) VALUES (" + v[0] + ", " + SWNTDBAccess.DateToDBString(day.AddDays((int)v[1])) + ", " + v[2] + ")");
			Settings.AddRangeSelectedInv(new int[] { 46, 47 });
			Settings.EpochStart = day;
			Settings.EpochEnd = day.AddDays(1).AddHours(23);
			Settings.Interval = SWNTINTERVAL.DAY;

			// initDataModel: the form's query, SQLQuery, then one series per inverter name for the selected data
			string sql = (string)Call(MainForm(false), "getCurrentDataSQL");
			DataSet ds = db.SQLQuery(sql, true);
			string date = Caption("tbwDayVal", "dtmDate"), power = Caption("tbwDayVal", "dblPower");
			TransformDataset td = new TransformDataset(ds, ds.Tables[0].TableName, date, Caption("tbcInverter", "strName"), new ArrayList(Settings.GetSelectedData()));

			Assert.Equal(new string[] { "WR850", "WRModem", "WR850" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[Caption("tbcInverter", "strName")]));
			DataTable t = td.TransformedTable;
			Assert.Equal(2, t.Rows.Count);
			Assert.Equal(day, t.Rows[0][date]);
			Assert.Equal(1250.0, Convert.ToDouble(t.Rows[0]["WR850\n" + power]));
			Assert.Equal(2000.0, Convert.ToDouble(t.Rows[0]["WRModem\n" + power]));
			Assert.Equal(700.0, Convert.ToDouble(t.Rows[1]["WR850\n" + power]));
			Assert.Equal(DBNull.Value, t.Rows[1]["WRModem\n" + power]);
		}

		[Fact]
		public void OnlineValuesTransformedPerInverterWithTheirStatusAndFilteredByTime()
		{
			Settings.ClearSelectedData();
			Settings.Interval = SWNTINTERVAL.OLV;
			SWNTMonitorForm f = MainForm(false, "dataSetOLV", OnlineValues());
			Call(f, "initTransformedOLV");
			TransformDataset td = (TransformDataset)Field("m_tds").GetValue(f);

			string date = Caption("tbwOnline", "dtmDate"), pac = Caption("tbwOnline", "dblPAC"), status = Caption("tbwOnline", "strUIStatus");
			Assert.Equal(2, td.TransformedTable.Rows.Count);
			Assert.Equal(2001.0, Convert.ToDouble(td.TransformedTable.Rows[1]["WRModem\n" + pac]));
			Assert.Equal("Einspeisen", td.TransformedTable.Rows[0]["WRModem\n" + status]);

			// the filter refreshOLVData sets for the last seconds (it then rebinds the chart, which cannot be built)
			td.FilterX = date + " >= #" + new DateTime(2004, 10, 1, 12, 0, 5).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.SortableDateTimePattern) + "#";
			td.RefreshTable();
			Assert.Equal(new DateTime(2004, 10, 1, 12, 0, 10), Assert.Single(td.TransformedTable.Select())[date]);
		}

		[Fact]
		public void OnlineValuesSavedToTbwOnlineAndTheSetCleared()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			db.Execute("INSERT INTO tbwOnline (idInverter, dtmDate, dblPAC) VALUES (41, '2003-01-01 10:00:00', 1)");
			Settings.Interval = SWNTINTERVAL.DAY;
			DataSetOLV ds = OnlineValues();
			SWNTMonitorForm f = MainForm(false, "m_DBAccess", db, "dataSetOLV", ds);

			Call(f, "saveOLVtoDB");

			// the table is cleared first (ClearOnlineDataBeforeWrite), then the rows are added
			DataTable t = db.SQLQuery("SELECT idInverter, dtmDate, dblPAC FROM tbwOnline ORDER BY dtmDate, idInverter").Tables[0];
			Assert.Equal(4, t.Rows.Count);
			Assert.Equal(46, Convert.ToInt32(t.Rows[0]["idInverter"]));
			Assert.Equal(new DateTime(2004, 10, 1, 12, 0, 0), Convert.ToDateTime(t.Rows[0]["dtmDate"]));
			Assert.Equal(2001.0, Convert.ToDouble(t.Rows[3]["dblPAC"]));
			Assert.Empty(ds.tbwOnline.Rows);
			Assert.False(ds.tbwOnline.Columns.Contains(Caption("tbwOnline", "dblPAC")));
		}

		[Fact]
		public void OnlineValuesExportedToTheChosenExcelFileWithTheCaptionColumnsOnly()
		{
			string file = Path.Combine(m_dir, "olv.xls");
			SWNTMonitorForm f = MainForm(true, "dataSetOLV", OnlineValues(), "saveFileDialog", new SaveFileDialog());
			bool done;
			using (Answers answers = new Answers(true, file))
			{
				done = (bool)Call(f, "doOLVExport");
				Assert.Equal(new object[] { Res("InfoMessage.Title") + "|" + Res("InfoMessage.excelExported") }, answers.Boxes.ToArray());
			}
			f.Dispose();

			Assert.True(done);
			using (FileStream fs = File.OpenRead(file))
			{
				NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
				Assert.Equal(4, sheet.GetRow(0).LastCellNum);
				Assert.Equal(Caption("tbwOnline", "dblPAC"), sheet.GetRow(0).GetCell(2).StringCellValue);
				Assert.Equal("WRModem", sheet.GetRow(2).GetCell(1).StringCellValue);
				Assert.Equal(2000.0, sheet.GetRow(2).GetCell(2).NumericCellValue);
				Assert.Equal(5, sheet.LastRowNum + 1);
			}
		}

		[Fact]
		public void SelectedSystemRemovedOnYesAndKeptOnNo()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			SWNTMonitor mon = m_Fx.Monitor;
			// "Sim A" gets a location of its own, as the admin dialog stores a system
			db.Execute("INSERT INTO tbcLocation (idLocation, strName, idCountry) VALUES (22, 'Halle', 81)");
			db.Execute("UPDATE tbcSystem SET idLocation = 22 WHERE idSystem = 31");
			// a second plant, removed after "Sim A"
			db.Execute("INSERT INTO tbcLocation (idLocation, strName, idCountry) VALUES (23, 'Keller', 81)");
			db.Execute("INSERT INTO tbcSystem (idSystem, strName, idLocation, idConnType, idModemType, idSerConf) VALUES (34, 'Sim X', 23, 1, NULL, 12)");
			mon.ReInit();
			using (Form host = new Form())
			{
				SWNTTreePanel tree = new SWNTTreePanel();
				host.Controls.Add(tree);
				host.Show();
				Application.DoEvents();
				TreeView view = (TreeView)tree.Controls[0];
				foreach (TreeNode n in view.Nodes[0].Nodes)
					if (n.Text == "Sim A")
						view.SelectedNode = n;
				SWNTMonitorForm f = MainForm(true, "swntTreePanelMain", tree, "timerSystemCheck", new System.Timers.Timer());
				string question = Res("WarningMessage.Title") + "|" + String.Format(Res("UserQuestion.AllowSystemDelete"), "Sim A");

				using (Answers answers = new Answers(false))
				{
					Call(f, "removeSystem");
					Assert.Equal(new object[] { question }, answers.Boxes.ToArray());
				}
				Assert.Equal("Sim A|False", string.Join("|", db.SQLQuery("SELECT strName, bHidden FROM tbcSystem WHERE idSystem = 31").Tables[0].Rows[0].ItemArray));
				Assert.NotNull(mon["Sim A"]);

				using (Answers answers = new Answers(true))
				{
					Call(f, "removeSystem");
					Assert.Equal(new object[] { question, Res("InfoMessage.Title") + "|" + String.Format(Res("InfoMessage.SystemDeleted"), "Sim A") }, answers.Boxes.ToArray());
				}
				foreach (TreeNode n in view.Nodes[0].Nodes)
					if (n.Text == "Sim X")
						view.SelectedNode = n;
				using (Answers answers = new Answers(true))
					Call(f, "removeSystem");
				((System.Timers.Timer)Field("timerSystemCheck").GetValue(f)).Dispose();
				f.Dispose();

				// hidden under a new name, its old name kept as description, location and inverters renamed
				DataRow sys = db.SQLQuery("SELECT strName, strDesc, bHidden FROM tbcSystem WHERE idSystem = 31").Tables[0].Rows[0];
				string guid = (string)sys["strName"];
				Assert.True(Guid.TryParse(guid, out _), guid);
				Assert.Equal("Sim A|True", sys["strDesc"] + "|" + sys["bHidden"]);
				// removing "Sim X" afterwards left the location of "Sim A" as it was
				Assert.Equal(guid + "|Halle|True", string.Join("|", db.SQLQuery("SELECT strName, strAdditional, bHidden FROM tbcLocation WHERE idLocation = 22").Tables[0].Rows[0].ItemArray));
				Assert.Equal("Keller|True", string.Join("|", db.SQLQuery("SELECT strAdditional, bHidden FROM tbcLocation WHERE idLocation = 23").Tables[0].Rows[0].ItemArray));
				DataTable inv = db.SQLQuery("SELECT strName, strInfo FROM tbcInverter WHERE idSystem = 31 ORDER BY idInverter").Tables[0];
				Assert.Equal(new string[] { guid + "_1|WR1800", guid + "_2|WR10K", guid + "_2_1|WR10K_1", guid + "_2_2|WR10K_2", guid + "_2_3|WR10K_3" },
					Array.ConvertAll(inv.Select(), r => r[0] + "|" + r[1]));
				// the monitor and the tree are built again without it
				Assert.Equal(new string[] { "Sim M", "Sim T" }, Sorted(mon.Systems));
				Assert.Equal(new string[] { "Sim M", "Sim T" }, Sorted(view.Nodes[0].Nodes));
			}
		}

		private static string[] Sorted(ICollection items)
		{
			ArrayList l = new ArrayList();
			foreach (object o in items)
				l.Add(o is TreeNode ? ((TreeNode)o).Text : o.ToString().Trim());
			l.Sort(StringComparer.Ordinal);
			return (string[])l.ToArray(typeof(string));
		}

		[Fact]
		public void CompactingRefusesTheDatabasesOwnNameAndKeepsTheOriginalUnderAnother()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			db.Execute("WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 3000) " +
				"INSERT INTO tbwFifteenMin (idInverter, dtmDate, dblUDC) SELECT 41, '2004-10-01 12:00:00', x FROM c");
			db.Execute("DELETE FROM tbwFifteenMin WHERE dblUDC > 1");
			long before = new FileInfo(m_Fx.DbFile).Length;
			string target = Path.Combine(m_dir, "Sicherung.mdb");
			SWNTMonitorForm f = MainForm(true, "saveFileDialog", new SaveFileDialog());

			// the own name: the overwrite question answered Yes, then refused; the dialog stays until Cancel
			using (Answers answers = new Answers(true, m_Fx.DbFile))
			{
				Assert.False((bool)Call(f, "doCompactDB"));
				Assert.Contains(Res("InfoMessage.Title") + "|" + Res("InfoMessage.SameDBNameNotAllowed"), answers.Boxes.Cast<object>());
			}
			Assert.Equal(before, new FileInfo(m_Fx.DbFile).Length);
			using (Answers answers = new Answers(true, target))
			{
				Assert.True((bool)Call(f, "doCompactDB"));
				Assert.Empty(answers.Boxes);
			}
			f.Dispose();

			Assert.Equal(before, new FileInfo(target).Length);
			Assert.True(new FileInfo(m_Fx.DbFile).Length < before);
			Assert.False(db.IsClosed);
			Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbwFifteenMin WHERE idInverter = 41")));
		}

		[Fact]
		public void DatabaseWithoutVersionOrBelow03IsUpdatedFromTheNewestTemplate_AForcedUpdateDropsHiddenPlants()
		{
			// updateNeeded and doDBUpdate read App.config's database ("NTMonitor.MDB" in the working directory;
			// here copies in directories of their own) and the *.SMU templates beside the program (the test
			// host: the build's template and an older one, put there for the call only)
			string exeDir = Path.GetDirectoryName(Application.ExecutablePath), tag = Guid.NewGuid().ToString("N");
			string smu = Path.Combine(exeDir, "NTMonitor" + tag + ".SMU"), old = Path.Combine(exeDir, "Old" + tag + ".SMU");
			string cwd = Environment.CurrentDirectory;
			SWNTMonitorForm f = MainForm(false);
			try
			{
				File.Copy(DatabaseTests.Built("NTMonitor.SMU"), smu);
				File.Copy(DatabaseTests.Built("NTMonitor.SMU"), old);
				DatabaseTests.Exec(old, "UPDATE tbiSysKeyVal SET strSysValue = '0.2'");
				foreach (string version in new string[] { null, "0.2", "0.3" })
				{
					string dir = Path.Combine(m_dir, "v" + version), cur = Path.Combine(dir, "NTMonitor.MDB");
					Directory.CreateDirectory(dir);
					File.Copy(DatabaseTests.Built("NTMonitor.MDB"), cur);
					// two plants (one hidden) with ids unlike the template's
					DatabaseTests.Exec(cur,
						version == null ? "DELETE FROM tbiSysKeyVal" : "UPDATE tbiSysKeyVal SET strSysValue = '" + version + "'",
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

					// preInit: update if needed (or forced, as with -force_update)
					Directory.SetCurrentDirectory(dir);
					object[] args = { 0.0 };
					Assert.Equal(version != "0.3", (bool)Call(f, "updateNeeded", args));
					Assert.Equal(version == null ? double.NaN : double.Parse(version, System.Globalization.CultureInfo.InvariantCulture), (double)args[0]);
					args = new object[] { args[0], null };
					Assert.True((bool)Call(f, "doDBUpdate", args), (string)args[1]);
					args = new object[] { 0.0 };
					Assert.False((bool)Call(f, "updateNeeded", args));
					Directory.SetCurrentDirectory(cwd);
					Assert.Equal(0.3, (double)args[0]);
					// the old database is kept under its name and a time stamp
					string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
					Assert.Equal(2, files.Length);
					Assert.Matches(@"^NTMonitor\.MDB\.\d{14}$", files[1]);

					// the plants with new ids of the template, sub-inverters under their new parents, their
					// measured rows; a 0.3 database drops its hidden plant
					bool hiddenDropped = version == "0.3";
					DataTable t = DatabaseTests.Query(cur,
						"SELECT s.strName AS sys, p.strName AS port, p.intBaudRate, p.idHandshake, l.strCity, i.strName AS inv, " +
						"m.strName AS parent, i.byteSubInverterNr " +
						"FROM (((tbcInverter i INNER JOIN tbcSystem s ON i.idSystem = s.idSystem) " +
						"INNER JOIN tbcSerConf p ON s.idSerConf = p.idSerConf) INNER JOIN tbcLocation l ON s.idLocation = l.idLocation) " +
						"LEFT JOIN tbcInverter m ON i.idParent = m.idInverter ORDER BY i.strName");
					ArrayList expected = new ArrayList(new string[] { "Dach|COM2|9600|1|Ort|WR10K||", "Dach|COM2|9600|1|Ort|WR10K-2|WR10K|2", "Dach|COM2|9600|1|Ort|WR6000||" });
					if (!hiddenDropped)
						expected.Add("Alt|/dev/ttyUSB0|19200|2||WRalt||");
					Assert.Equal(expected.ToArray(), Array.ConvertAll(t.Select(), r => (object)string.Join("|", r.ItemArray)));
					Assert.DoesNotContain(40, Array.ConvertAll(DatabaseTests.Query(cur, "SELECT idSystem FROM tbcSystem").Select(), r => Convert.ToInt32(r[0])));
					DataTable m = DatabaseTests.Query(cur,
						"SELECT 'D', i.strName FROM tbwDayVal d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
						"SELECT 'M', i.strName FROM tbwMonthVal d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
						"SELECT 'F', i.strName FROM tbwFifteenMin d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
						"SELECT 'O', i.strName FROM tbwOnline d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter UNION ALL " +
						"SELECT 'S', i.strName FROM tbwStatusData d INNER JOIN tbcInverter i ON d.idInverter = i.idInverter ORDER BY 1, 2");
					expected = new ArrayList(new string[] { "D:WR10K-2", "F:WR10K", "M:WR6000", "O:WR6000", "S:WR10K" });
					if (!hiddenDropped)
						expected.Insert(1, "D:WRalt");
					Assert.Equal(expected.ToArray(), Array.ConvertAll(m.Select(), r => (object)(r[0] + ":" + r[1])));
				}
			}
			finally
			{
				Directory.SetCurrentDirectory(cwd);
				File.Delete(smu);
				File.Delete(old);
				File.Delete(Path.ChangeExtension(smu, ".SM~"));
				// the fixture's database again, opened as Main keeps it
				SWNTDBAccess.GetInstance().Dispose();
				SWNTDBAccess.GetInstance().InitInstance(Jet + m_Fx.DbFile).Open();
			}
		}
	}
}
