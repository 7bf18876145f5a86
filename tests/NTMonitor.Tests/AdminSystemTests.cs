using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The system jobs behind the main window: the admin dialog built as SWNTMonitorForm.showSystemDialog
	/// builds it, the connect dialog as openSystemPort builds it, on a copy of the built database; the bus and
	/// the modem are the device stand-in. The admin dialog is driven only as a user drives it (tab and row
	/// clicks, typing, buttons, the grid's context menu). A timer of the UI thread looks at every message box:
	/// it answers the boxes a test expects and fails the test on any other (an error box).
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class AdminSystemTests : IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly string m_Dir;
		private readonly List<string> m_Boxes = new List<string>();
		private readonly List<string> m_Unexpected = new List<string>();
		private readonly Dictionary<string, DialogResult> m_Answers = new Dictionary<string, DialogResult>();
		private readonly Timer m_BoxTimer = new Timer();
		private readonly List<IDisposable> m_Sims = new List<IDisposable>();
		private readonly string m_SettingsFile;
		private readonly bool m_SettingsExisted;

		public AdminSystemTests()
		{
			m_Dir = Path.Combine(Path.GetTempPath(), "ntmadm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_Dir);
			string db = Path.Combine(m_Dir, "NTMonitor.MDB");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTMonitor.MDB"), db);
			SWNTDBAccess.GetInstance().Dispose();
			SWNTDBAccess.GetInstance().InitInstance(Jet + db);
			m_SettingsFile = (string)new System.Configuration.AppSettingsReader().GetValue("SWNTMonitor.MonitorSettings", typeof(string));
			m_SettingsExisted = File.Exists(m_SettingsFile);
			SWNTMonitor.GetInstance();
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(fatal);
			m_BoxTimer.Interval = 50;
			m_BoxTimer.Tick += new EventHandler(answerBoxes);
			m_BoxTimer.Start();
		}

		public void Dispose()
		{
			m_BoxTimer.Stop();
			m_BoxTimer.Dispose();
			Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(fatal);
			try { SWNTMonitor.GetInstance().Dispose(); }
			finally
			{
				foreach (IDisposable sim in m_Sims)
					sim.Dispose();
				SWNTDBAccess.GetInstance().Dispose();
				Directory.Delete(m_Dir, true);
				if (!m_SettingsExisted)
					File.Delete(m_SettingsFile);
			}
		}

		#region helpers
		/// <summary>As the program's last-chance handler (SWNTMonitorForm.JobInfo.cs) reports an exception of the UI thread.</summary>
		private void fatal(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			m_Unexpected.Add("Fatal error: \n" + e.Exception.Message);
		}

		private static List<Form> OpenForms()
		{
			List<Form> open = new List<Form>();
			foreach (Form f in Application.OpenForms)
				open.Add(f);
			return open;
		}

		/// <summary>Gives an open message box its expected answer; any other box is closed (Cancel) and counts as a failure.</summary>
		private void answerBoxes(object sender, EventArgs e)
		{
			foreach (Form f in OpenForms())
			{
				if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
					continue;
				string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				m_Boxes.Add(text);
				DialogResult answer;
				if (!m_Answers.TryGetValue(text, out answer))
				{
					m_Unexpected.Add(text);
					answer = DialogResult.Cancel;
				}
				f.DialogResult = answer;
			}
		}

		/// <summary>The boxes the next steps may show, with the answer the user gives.</summary>
		private void Expect(DialogResult answer, params string[] keys)
		{
			foreach (string key in keys)
				m_Answers[Res(key)] = answer;
		}

		/// <summary>Lets the dialog work off the user's action; fails on any unexpected box.</summary>
		private void Pump()
		{
			Application.DoEvents();
			Assert.Empty(m_Unexpected);
		}

		private static T Ctl<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (fi != null)
					return (T)fi.GetValue(form);
			}
			throw new ArgumentException(name);
		}

		private static string Res(string key)
		{
			return SWNTMonitorRessources.GetInstance()[key];
		}

		private static DataTable Query(string sql)
		{
			return SWNTDBAccess.GetInstance().SQLQuery(sql).Tables[0];
		}

		private static int Scalar(string sql)
		{
			return Convert.ToInt32(SWNTDBAccess.GetInstance().ExecuteScalar(sql));
		}

		/// <summary>A port row for the simulator's link, a system with its location (country 81) on it, and its inverters.</summary>
		private static int AddSystem(string name, string link, bool modem, params string[] inverters)
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			db.Execute("INSERT INTO tbcSerConf (strName) VALUES ('" + link + "')");
			int idSerConf = Scalar("SELECT max(idSerConf) FROM tbcSerConf");
			db.Execute("INSERT INTO tbcLocation (strName, idCountry, strModemLine, bHidden) VALUES ('" + name + "', 81, '0711 4711', 0)");
			int idLocation = Scalar("SELECT max(idLocation) FROM tbcLocation");
			db.Execute(string.Format("INSERT INTO tbcSystem (strName, strDesc, idLocation, idConnType, idModemType, idSerConf, bHidden) VALUES ('{0}', '', {1}, {2}, {3}, {4}, 0)",
				name, idLocation, modem ? 2 : 1, modem ? "1" : "NULL", idSerConf));
			int idSystem = Scalar("SELECT max(idSystem) FROM tbcSystem");
			// inverters as "address:type:name"
			foreach (string inv in inverters)
			{
				string[] p = inv.Split(':');
				db.Execute(string.Format("INSERT INTO tbcInverter (idSystem, idInverterType, strName, byteAddress, bIsHidden) VALUES ({0}, {1}, '{2}', {3}, 0)",
					idSystem, p[1], p[2], p[0]));
			}
			return idSystem;
		}

		/// <summary>The system's name, country, port, modem type and location fields as stored.</summary>
		private static DataRow Stored(int idSystem)
		{
			DataTable t = Query("SELECT s.strName, s.strDesc, s.idConnType, s.idModemType, s.idSerConf, l.strStreetNr, l.strCode, l.strCity, l.idCountry, l.strModemLine " +
				"FROM tbcSystem s, tbcLocation l WHERE s.idLocation = l.idLocation AND s.idSystem = " + idSystem);
			Assert.Equal(1, t.Rows.Count);
			return t.Rows[0];
		}

		private string Simulator(params string[] options)
		{
			SimulatorFixture sim = new SimulatorFixture(options);
			m_Sims.Add(sim);
			return sim.Link;
		}

		/// <summary>
		/// As showSystemDialog builds and opens the dialog (ShowDialog); the user's steps run once it shows. A failed
		/// step hides the dialog (which ends ShowDialog) and fails the test.
		/// </summary>
		private DialogResult AdminDialog(int systemID, Action<SWNTAdminSystem> user)
		{
			SWNTAdminSystem dlg = new SWNTAdminSystem();
			if (systemID < 0)
				dlg.StartNewSystem = true;
			else
				dlg.StartSystem = systemID;
			System.Runtime.ExceptionServices.ExceptionDispatchInfo failed = null;
			dlg.Shown += delegate
			{
				try
				{
					Pump();
					user(dlg);
				}
				catch (Exception e)
				{
					failed = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);
				}
				dlg.Hide();
			};
			DialogResult res = dlg.ShowDialog();
			dlg.Dispose();
			if (failed != null)
				failed.Throw();
			return res;
		}

		/// <summary>A left click at a point of a control, as the control gets it from the mouse.</summary>
		private void MouseClick(Control c, System.Drawing.Point p)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
			foreach (string m in new string[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
				typeof(Control).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
			Pump();
		}

		private static System.Drawing.Point Centre(System.Drawing.Rectangle r)
		{
			return new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>Clicks the tab's header.</summary>
		private void Tab(SWNTAdminSystem dlg, string key)
		{
			Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = Ctl<Infragistics.Win.UltraWinTabControl.UltraTabControl>(dlg, "utcSysInv");
			MouseClick(tabs, Centre(tabs.GetTabRect(tabs.TabPages.IndexOf(tabs.Tabs[key].TabPage))));
		}

		private void Click(object form, string button)
		{
			Control c = Ctl<Control>(form, button);
			if (c is RadioButton)
				((RadioButton)c).PerformClick();
			else
				((Button)c).PerformClick();
			Pump();
		}

		/// <summary>Types into a field and leaves it (a bound field writes its value into the row then).</summary>
		private static void Type(object form, string field, string text)
		{
			TextBox tb = Ctl<TextBox>(form, field);
			tb.Text = text;
			foreach (Binding b in tb.DataBindings)
				b.WriteValue();
		}

		private static int GridRow(DataGridView grid, string name)
		{
			for (int i = 0; i < grid.Rows.Count; i++)
				if (Convert.ToString(grid.Rows[i].Cells["strName"].Value) == name)
					return i;
			throw new ArgumentException(name);
		}

		/// <summary>Clicks the cell of the column in the inverter's row.</summary>
		private void ClickCell(DataGridView grid, string inverter, string key)
		{
			MouseClick(grid, Centre(grid.GetCellDisplayRectangle(grid.Columns[key].Index, GridRow(grid, inverter), false)));
		}

		/// <summary>Clicks the cell (it opens for editing), types or picks the value, then clicks a cell of another row.</summary>
		private void EditCell(DataGridView grid, string inverter, string key, string text, string leaveTo)
		{
			ClickCell(grid, inverter, key);
			Assert.True(grid.IsCurrentCellInEditMode);
			ComboBox cb = grid.EditingControl as ComboBox;
			if (cb != null)
				cb.SelectedIndex = cb.FindStringExact(text);
			else
				grid.EditingControl.Text = text;
			ClickCell(grid, leaveTo, "strInfo");
		}

		/// <summary>Clicks the inverter's row, opens the grid's context menu (utAdmin "ContextMenue") there and clicks "Delete".</summary>
		private void ContextDelete(DataGridView grid, string inverter)
		{
			ClickCell(grid, inverter, "strInfo");
			ContextMenuStrip cms = grid.ContextMenuStrip;
			cms.Show(grid, Centre(grid.GetCellDisplayRectangle(grid.Columns["strInfo"].Index, GridRow(grid, inverter), false)));
			Pump();
			foreach (ToolStripItem it in cms.Items)
				if (((Infragistics.Win.UltraWinToolbars.ToolBase)it.Tag).Key == "Delete")
					it.PerformClick();
			cms.Close();
			Pump();
		}

		/// <summary>On the "Inverter" tab: types the prefix, starts the search and cancels once the scan has passed the last address in use.</summary>
		private void Search(SWNTAdminSystem dlg, string prefix, int lastAddress)
		{
			Tab(dlg, "Inverter");
			Type(dlg, "edtPrefix", prefix);
			Timer cancel = new Timer();
			cancel.Interval = 50;
			cancel.Tick += delegate
			{
				if (dlg.Progress > lastAddress && Ctl<Button>(dlg, "cmdCancelSearch").Enabled)
				{
					cancel.Stop();
					Ctl<Button>(dlg, "cmdCancelSearch").PerformClick();
				}
			};
			cancel.Start();
			Click(dlg, "cmdSearch");
			cancel.Dispose();
		}

		private static DataGridView Grid(SWNTAdminSystem dlg)
		{
			return Ctl<DataGridView>(dlg, "ugInverter");
		}
		#endregion

		[Fact]
		public void NewSystemIsStoredWithLocationConnectionAndModem()
		{
			Expect(DialogResult.OK, "AdminSystemDialog.NewSystemAdded");
			// the newest system with the prefix was renamed by its user
			AddSystem(Res("AdminSystemDialog.NewSystemPrefix") + "Halle", "COM9", false);
			int idNew = -1;
			Assert.Equal(DialogResult.OK, AdminDialog(-1, delegate(SWNTAdminSystem dlg)
			{
				Assert.Contains(Res("AdminSystemDialog.NewSystemAdded"), m_Boxes);
				idNew = Scalar("SELECT max(idSystem) FROM tbcSystem");
				Assert.Equal(Res("AdminSystemDialog.NewSystemPrefix").Trim() + " 00001", Stored(idNew)["strName"]);
				Type(dlg, "edtSysName", "Anlage Ost");
				Type(dlg, "edtStreetNr", "Feldweg 3");
				Type(dlg, "edtCode", "6020");
				Type(dlg, "edtCity", "Innsbruck");
				Ctl<ComboBox>(dlg, "comboCountry").SelectedValue = 14;
				Click(dlg, "radioModem");
				Type(dlg, "edtModemLine", "0512 12345");
				Ctl<ComboBox>(dlg, "comboModemType").SelectedValue = 2;
				// the inverter tab stores the system; back on the system tab the user closes
				Tab(dlg, "Inverter");
				Tab(dlg, "System");
				Click(dlg, "cmdSave");
			}));

			DataRow r = Stored(idNew);
			Assert.Equal("Anlage Ost", r["strName"]);
			Assert.Equal((int)CONNECTION_TYPE.MODEM, Convert.ToInt32(r["idConnType"]));
			Assert.Equal(2, Convert.ToInt32(r["idModemType"]));
			Assert.Equal(Scalar("SELECT min(idSerConf) FROM tbcSerConf"), Convert.ToInt32(r["idSerConf"]));
			Assert.Equal("Feldweg 3", r["strStreetNr"]);
			Assert.Equal("6020", r["strCode"]);
			Assert.Equal("Innsbruck", r["strCity"]);
			Assert.Equal(14, Convert.ToInt32(r["idCountry"]));
			Assert.Equal("0512 12345", r["strModemLine"]);
		}

		[Fact]
		public void EditSystemAndItsInverters()
		{
			int id = AddSystem("Anlage Nord", "/tmp/ntm-none", false, "1:7:WR Nord 01", "2:7:WR Nord 02", "3:2:WR Nord 03", "4:2:WR Nord 04");
			int other = AddSystem("Anlage Süd", "/tmp/ntm-none2", true);
			Expect(DialogResult.OK, "AdminSystemDialog.CannotChangeInverterName", "AdminSystemDialog.CannotChangeInverterType", "InfoMessage.DataDeleted");
			Expect(DialogResult.Yes, "UserQuestion.AllowDelete");
			Assert.Equal(DialogResult.OK, AdminDialog(id, delegate(SWNTAdminSystem dlg)
			{
				Assert.Equal("Anlage Nord", Ctl<TextBox>(dlg, "edtSysName").Text);
				Type(dlg, "edtSysName", "Anlage Nordhang");
				Type(dlg, "edtCity", "Bozen");
				Type(dlg, "edtDesc", "Scheune");
				// the navigator stores the system it leaves and shows the next one, and back
				Click(dlg.Navigator, "ubNext");
				Assert.Equal("Anlage Süd", Ctl<TextBox>(dlg, "edtSysName").Text);
				Click(dlg.Navigator, "ubPrev");
				Assert.Equal("Bozen", Ctl<TextBox>(dlg, "edtCity").Text);

				// entering the inverter tab stores the system; the grid's edits are stored on Close
				Tab(dlg, "Inverter");
				DataGridView grid = Grid(dlg);
				Assert.Equal(4, grid.Rows.Count);
				EditCell(grid, "WR Nord 01", "strName", "WR Dach 01", "WR Nord 04");
				EditCell(grid, "WR Dach 01", "idInverterType", "NT5000 850V", "WR Nord 04");
				// a name in use and a type of another series are refused
				EditCell(grid, "WR Nord 04", "strName", "WR Nord 02", "WR Nord 03");
				EditCell(grid, "WR Nord 04", "idInverterType", "NT10K", "WR Nord 03");
				Assert.Contains(Res("AdminSystemDialog.CannotChangeInverterName"), m_Boxes);
				Assert.Contains(Res("AdminSystemDialog.CannotChangeInverterType"), m_Boxes);
				// the row the user clicked is deleted through the context menu, also after the list was reset
				ContextDelete(grid, "WR Nord 02");
				ContextDelete(grid, "WR Nord 03");
				Click(dlg, "cmdSave");
			}));

			DataRow sys = Stored(id);
			Assert.Equal("Anlage Nordhang", sys["strName"]);
			Assert.Equal("Scheune", sys["strDesc"]);
			Assert.Equal("Bozen", sys["strCity"]);
			Assert.Equal(81, Convert.ToInt32(sys["idCountry"]));
			Assert.Equal(Scalar("SELECT idSerConf FROM tbcSerConf WHERE strName = '/tmp/ntm-none'"), Convert.ToInt32(sys["idSerConf"]));
			Assert.Equal(1, Convert.ToInt32(Stored(other)["idModemType"]));
			DataTable inv = Query("SELECT strName, idInverterType FROM tbcInverter WHERE idSystem = " + id + " ORDER BY strName");
			Assert.Equal(2, inv.Rows.Count);
			Assert.Equal("WR Dach 01", inv.Rows[0]["strName"]);
			Assert.Equal(8, Convert.ToInt32(inv.Rows[0]["idInverterType"]));
			Assert.Equal("WR Nord 04", inv.Rows[1]["strName"]);
			Assert.Equal(2, Convert.ToInt32(inv.Rows[1]["idInverterType"]));
		}

		[Fact]
		public void SearchAddsTheInvertersOnTheBus()
		{
			string link = Simulator("--inverter", "1:NT850V:12:NT85026000011:2-10", "--inverter", "2:NT750V:12:NT75040000012:1-30",
				"--inverter", "3:NT10K:12:NT10K26000013:1-23");
			// address 2 is known already (another type, no serial number): it is updated, the others are added
			int id = AddSystem("Anlage Bus", link, false, "2:4:Alt 02");
			string found = string.Format(Res("AdminSystemDialog.Message.InverterAddedChanged"), 2, 1);
			m_Answers[found] = DialogResult.OK;
			Assert.Equal(DialogResult.OK, AdminDialog(id, delegate(SWNTAdminSystem dlg)
			{
				Search(dlg, "PV ", 3);
				Assert.Contains(found, m_Boxes);
				Click(dlg, "cmdSave");
			}));

			Assert.Equal(81, Convert.ToInt32(Stored(id)["idCountry"]));
			DataTable inv = Query("SELECT idInverter, byteAddress, strName, idInverterType, strSerNr, strFWVersion FROM tbcInverter WHERE idSystem = " + id + " AND idParent is null ORDER BY byteAddress");
			Assert.Equal(3, inv.Rows.Count);
			object[][] expected =
			{
				new object[] { 1, "PV 01", 10, "NT85026000011", "2-10" },
				new object[] { 2, "PV 02", 14, "NT75040000012", "1-30" },
				new object[] { 3, "PV 03", 11, "NT10K26000013", "1-23" },
			};
			for (int i = 0; i < 3; i++)
			{
				DataRow r = inv.Rows[i];
				Assert.Equal(expected[i][0], Convert.ToInt32(r["byteAddress"]));
				Assert.Equal(expected[i][1], r["strName"]);
				Assert.Equal(expected[i][2], Convert.ToInt32(r["idInverterType"]));
				Assert.Equal(expected[i][3], r["strSerNr"]);
				Assert.Equal(expected[i][4], r["strFWVersion"]);
			}
			// the 10 kW inverter gets its three sub-inverters
			Assert.Equal(3, Scalar("SELECT count(*) FROM tbcInverter WHERE idParent = " + inv.Rows[2]["idInverter"]));
		}

		[Fact]
		public void SearchFillsASystemWithNoInverters()
		{
			string link = Simulator("--inverter", "2:NT1800:10:NT18000004711:1-11", "--inverter", "5:NT10K:12:NT10K00004712:2-05",
				"--inverter", "9:NT850V:12:NT85050004713:3-02");
			int id = AddSystem("Anlage Leer", link, false);
			string found = string.Format(Res("AdminSystemDialog.Message.InverterAddedChanged"), 3, 0);
			m_Answers[found] = DialogResult.OK;
			Assert.Equal(DialogResult.OK, AdminDialog(id, delegate(SWNTAdminSystem dlg)
			{
				// the first found inverter arrives in an empty grid, whose current cell opens its editor on it
				Search(dlg, "KB-", 9);
				Assert.Equal(new string[] { found }, m_Boxes.ToArray());
				DataGridView grid = Grid(dlg);
				Assert.Equal(3, grid.Rows.Count);
				foreach (string name in new string[] { "KB-02", "KB-05", "KB-09" })
					GridRow(grid, name);
				Click(dlg, "cmdSave");
			}));
			// each with its scanned type (no editor's value written into another row), the 10 kW inverter with its three sub-inverters
			DataTable inv = Query("SELECT strName, idInverterType FROM tbcInverter WHERE idSystem = " + id + " AND idParent is null ORDER BY byteAddress");
			Assert.Equal(new object[] { "KB-02", 2, "KB-05", 11, "KB-09", 8 }, new object[] { inv.Rows[0][0], Convert.ToInt32(inv.Rows[0][1]),
				inv.Rows[1][0], Convert.ToInt32(inv.Rows[1][1]), inv.Rows[2][0], Convert.ToInt32(inv.Rows[2][1]) });
			Assert.Equal(3, Scalar("SELECT count(*) FROM tbcInverter i, tbcInverter p WHERE i.idParent = p.idInverter AND p.strName = 'KB-05'"));
		}

		[Fact]
		public void AddressChangeReachesTheInverter()
		{
			string link = Simulator("--inverter", "1:NT750V:11:NT75060000021:1-30");
			int id = AddSystem("Anlage Adresse", link, false, "1:12:WR Adr 01", "4:12:WR Adr 04");
			Expect(DialogResult.OK, "AdminSystemDialog.DuplicateAdressChange", "AdminSystemDialog.AddressChanged");
			Expect(DialogResult.Yes, "AdminSystemDialog.QuestionAddressChange");
			Assert.Equal(DialogResult.OK, AdminDialog(id, delegate(SWNTAdminSystem dlg)
			{
				Tab(dlg, "Inverter");
				DataGridView grid = Grid(dlg);
				// the address of another inverter of the system is refused
				EditCell(grid, "WR Adr 01", "byteAddress", "4", "WR Adr 04");
				Assert.Contains(Res("AdminSystemDialog.DuplicateAdressChange"), m_Boxes);
				EditCell(grid, "WR Adr 01", "byteAddress", "7", "WR Adr 04");
				Assert.Contains(Res("AdminSystemDialog.AddressChanged"), m_Boxes);
				Click(dlg, "cmdSave");
			}));
			Assert.Equal(7, Scalar("SELECT byteAddress FROM tbcInverter WHERE strName = 'WR Adr 01'"));
			Assert.Equal(81, Convert.ToInt32(Stored(id)["idCountry"]));

			// the inverter answers at 7, no longer at 1
			SWComm comm = new SWComm(link);
			Assert.True(comm.Open());
			try
			{
				SWNTCommand at7 = new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 7, 1, comm);
				Assert.True(comm.Send(at7, comm.DefaultTimeout));
				comm.WaitOnEndSend();
				Assert.Equal(SWCommand.STATUS.COMPLETE, at7.GetStatus());
				comm.ClearError();
				SWNTCommand at1 = new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 1, 1, comm);
				comm.Send(at1, comm.DefaultTimeout);
				comm.WaitOnEndSend();
				Assert.NotEqual(SWCommand.STATUS.COMPLETE, at1.GetStatus());
			}
			finally
			{
				comm.Close();
			}
		}

		[Fact]
		public void DeleteSystemRemovesItsLocationAndInverters()
		{
			int keep = AddSystem("Anlage Bleibt", "/tmp/ntm-none", false, "1:2:WR Bleibt");
			int id = AddSystem("Anlage Weg", "/tmp/ntm-none2", false, "1:2:WR Weg 1", "2:2:WR Weg 2");
			int idLocation = Scalar("SELECT idLocation FROM tbcSystem WHERE idSystem = " + id);
			Expect(DialogResult.Yes, "UserQuestion.AllowDelete");
			Expect(DialogResult.OK, "InfoMessage.DataDeleted");
			Assert.Equal(DialogResult.OK, AdminDialog(id, delegate(SWNTAdminSystem dlg)
			{
				// "Löschen" is hidden in the designer: shown here as the user would need it
				Ctl<Button>(dlg, "cmdDel").Visible = true;
				Click(dlg, "cmdDel");
				Assert.Equal(2, m_Boxes.FindAll(delegate(string b) { return b == Res("InfoMessage.DataDeleted"); }).Count);
				Assert.Equal("Anlage Bleibt", Ctl<TextBox>(dlg, "edtSysName").Text);
				Click(dlg, "cmdSave");
			}));

			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcSystem WHERE idSystem = " + id));
			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcLocation WHERE idLocation = " + idLocation));
			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcInverter WHERE idSystem = " + id));
			Assert.Equal(1, Scalar("SELECT count(*) FROM tbcInverter WHERE idSystem = " + keep));
			Assert.Equal(81, Convert.ToInt32(Stored(keep)["idCountry"]));
		}

		/// <summary>As openSystemPort builds the connect dialog, for a modem system on each kind of line.</summary>
		private DialogResult Connect(string dial, out bool connected, out string marquee)
		{
			string link = Simulator("--modem", "--dial", dial, "--inverter", "1:NT1800:10:NT18000000031:1-10");
			int id = AddSystem("Modem " + dial, link, true, "1:2:WR Modem " + dial);
			SWNTInverterSystem sys = new SWNTInverterSystem(id);
			try
			{
				sys.ResetRXIdle();
				Assert.False(sys.SerialConnector.Connected);
				SWNTConnectSystem dlg = new SWNTConnectSystem(sys);
				DialogResult res = dlg.ShowDialog();
				connected = sys.SerialConnector.Connected;
				marquee = Ctl<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>(dlg, "usbMain").Panels["Marquee"].Text;
				return res;
			}
			finally
			{
				if (sys.SerialConnector.Online)
					sys.SerialConnector.Close();
				sys.Dispose();
			}
		}

		[Fact]
		public void ConnectThroughTheModemShowsTheOutcome()
		{
			SWNTMonitor.GetInstance().MonitorSettings.DialTimeout = 4000;
			bool connected;
			string marquee;
			Assert.Equal(DialogResult.OK, Connect("ok", out connected, out marquee));
			Assert.True(connected);
			Assert.Equal(string.Format(Res("SystemConnectDlg.ModemInfo"), "0711 4711"), marquee);
			Assert.Empty(m_Boxes);

			string failed = Res("Error.ERROR_MODEM_CONNECT_FAILED") + "\n[Modem {0}]\n{1}";
			string[] boxes = { string.Format(failed, "busy", "Modem: BUSY"), string.Format(failed, "nocarrier", "Modem: NO CARRIER"), string.Format(failed, "noanswer", "") };
			foreach (string box in boxes)
				m_Answers[box] = DialogResult.OK;
			Assert.Equal(DialogResult.Cancel, Connect("busy", out connected, out marquee));
			Assert.False(connected);
			Assert.Equal(DialogResult.Cancel, Connect("nocarrier", out connected, out marquee));
			Assert.Equal(DialogResult.Cancel, Connect("noanswer", out connected, out marquee));
			Assert.Equal(boxes, m_Boxes);
		}
	}
}
