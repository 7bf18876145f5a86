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
	/// J19 and J23-J28 behind the main window: the admin dialog built as SWNTMonitorForm.showSystemDialog
	/// builds it, the connect dialog as openSystemPort builds it, driven through their controls on a copy of
	/// the built database; the bus and the modem are the device stand-in. Message boxes are answered (Yes/OK)
	/// by a timer of the UI thread, and their texts are kept.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class AdminSystemTests : IDisposable
	{
		private const string Jet = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private readonly string m_Dir;
		private readonly List<string> m_Boxes = new List<string>();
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
			m_BoxTimer.Interval = 50;
			m_BoxTimer.Tick += new EventHandler(answerBoxes);
			m_BoxTimer.Start();
		}

		public void Dispose()
		{
			m_BoxTimer.Stop();
			m_BoxTimer.Dispose();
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
		/// <summary>Answers every open message box with Yes (OK boxes close the same way) and keeps its text.</summary>
		private void answerBoxes(object sender, EventArgs e)
		{
			List<Form> open = new List<Form>();
			foreach (Form f in Application.OpenForms)
				open.Add(f);
			foreach (Form f in open)
			{
				if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
					continue;
				FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				m_Boxes.Add(fi == null ? f.Text : (string)fi.GetValue(f));
				f.DialogResult = DialogResult.Yes;
			}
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

		/// <summary>A port row for the simulator's link, a system with its location on it, and its inverters.</summary>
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

		private string Simulator(params string[] options)
		{
			SimulatorFixture sim = new SimulatorFixture(options);
			m_Sims.Add(sim);
			return sim.Link;
		}

		/// <summary>As showSystemDialog builds the dialog (Show instead of ShowDialog).</summary>
		private static SWNTAdminSystem AdminDialog(int systemID)
		{
			SWNTAdminSystem dlg = new SWNTAdminSystem();
			if (systemID < 0)
				dlg.StartNewSystem = true;
			else
				dlg.StartSystem = systemID;
			dlg.Show();
			// Mono validates every child when a form closes (Windows only the active one): the navigator's
			// position box would then set Pos again and save once more after the dialog's own save
			Ctl<Control>(dlg.Navigator, "utPos").CausesValidation = false;
			Application.DoEvents();
			return dlg;
		}

		private static void Tab(SWNTAdminSystem dlg, string key)
		{
			Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = Ctl<Infragistics.Win.UltraWinTabControl.UltraTabControl>(dlg, "utcSysInv");
			tabs.ActiveTab = tabs.Tabs[key];
			Application.DoEvents();
			// Mono's ComboBox drops its selection when its table raises Reset (AcceptChanges in saveDataset);
			// Windows keeps it. Put the system's values back into the fields as updateDetails does.
			typeof(SWNTAdminSystem).GetMethod("updateDetails", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, null);
		}

		/// <summary>
		/// "Speichern". Mono's ComboBox drops its selection when its table raises Reset (the AcceptChanges of
		/// every save), Windows keeps it: the country box shows blank then, and the user picks the country
		/// (all test locations are in 81) again before saving.
		/// </summary>
		private static void Save(SWNTAdminSystem dlg)
		{
			ComboBox country = Ctl<ComboBox>(dlg, "comboCountry");
			if (country.SelectedIndex < 0)
				country.SelectedValue = 81;
			Ctl<Button>(dlg, "cmdSave").PerformClick();
			Application.DoEvents();
		}

		/// <summary>Types into a field and leaves it (a bound field writes its value into the row then).</summary>
		private static void Type(object form, string field, string text)
		{
			TextBox tb = Ctl<TextBox>(form, field);
			tb.Text = text;
			foreach (Binding b in tb.DataBindings)
				b.WriteValue();
		}

		/// <summary>Raises a button's Click; cmdAdd and cmdDel are hidden in the designer (Visible = false), so PerformClick would not.</summary>
		private static void Click(object form, string button)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ctl<Button>(form, button), new object[] { EventArgs.Empty });
			Application.DoEvents();
		}

		/// <summary>The grid's context menu (utAdmin "ContextMenue"): opens it and clicks the tool of the key.</summary>
		private static void ContextTool(Control grid, string key)
		{
			ContextMenuStrip cms = grid.ContextMenuStrip;
			cms.Show(grid, new System.Drawing.Point(20, 30));
			Application.DoEvents();
			foreach (ToolStripItem it in cms.Items)
				if (it.Tag is Infragistics.Win.UltraWinToolbars.ToolBase && ((Infragistics.Win.UltraWinToolbars.ToolBase)it.Tag).Key == key)
					it.PerformClick();
			cms.Close();
			Application.DoEvents();
		}

		private static int GridRow(DataGridView grid, string name)
		{
			for (int i = 0; i < grid.Rows.Count; i++)
				if (Convert.ToString(grid.Rows[i].Cells["strName"].Value) == name)
					return i;
			throw new ArgumentException(name);
		}

		/// <summary>Edits a cell as the user does: select it, type (or pick) the value, leave the cell and the row.</summary>
		private static void EditCell(Infragistics.Win.UltraWinGrid.UltraGrid grid, string inverter, string key, string text)
		{
			grid.CurrentCell = ((DataGridView)grid).Rows[GridRow(grid, inverter)].Cells[key];
			if (!grid.IsCurrentCellInEditMode)
				grid.BeginEdit(true);
			Assert.True(grid.IsCurrentCellInEditMode);
			ComboBox cb = grid.EditingControl as ComboBox;
			if (cb != null)
				cb.SelectedIndex = cb.FindStringExact(text);
			else
				grid.EditingControl.Text = text;
			grid.NotifyCurrentCellDirty(true);
			grid.EndEdit();
			grid.UpdateData();
			Application.DoEvents();
		}
		#endregion

		[Fact]
		public void J23_NewSystemIsStoredWithLocationConnectionAndModem()
		{
			SWNTAdminSystem dlg = AdminDialog(-1);
			Assert.Contains(Res("AdminSystemDialog.NewSystemAdded"), m_Boxes);
			int idNew = Scalar("SELECT max(idSystem) FROM tbcSystem");
			Assert.Equal(Res("AdminSystemDialog.NewSystemPrefix").Trim() + " 00001", Query("SELECT strName FROM tbcSystem WHERE idSystem = " + idNew).Rows[0][0]);

			Type(dlg, "edtSysName", "Anlage Ost");
			Ctl<TextBox>(dlg, "edtStreetNr").Text = "Feldweg 3";
			Ctl<TextBox>(dlg, "edtCode").Text = "6020";
			Ctl<TextBox>(dlg, "edtCity").Text = "Innsbruck";
			Ctl<ComboBox>(dlg, "comboCountry").SelectedValue = 14;
			Ctl<RadioButton>(dlg, "radioModem").PerformClick();
			Ctl<TextBox>(dlg, "edtModemLine").Text = "0512 12345";
			Ctl<ComboBox>(dlg, "comboModemType").SelectedValue = 2;
			Ctl<Button>(dlg, "cmdSave").PerformClick();
			Application.DoEvents();
			Assert.Equal(DialogResult.OK, dlg.DialogResult);

			DataTable t = Query("SELECT s.strName, s.idConnType, s.idModemType, s.idSerConf, l.strStreetNr, l.strCode, l.strCity, l.idCountry, l.strModemLine " +
				"FROM tbcSystem s, tbcLocation l WHERE s.idLocation = l.idLocation AND s.idSystem = " + idNew);
			Assert.Equal(1, t.Rows.Count);
			DataRow r = t.Rows[0];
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
		public void J24_J25_EditSystemAndItsInverters()
		{
			int id = AddSystem("Anlage Nord", "/tmp/ntm-none", false, "1:7:WR Nord 01", "2:7:WR Nord 02", "3:2:WR Nord 03");
			SWNTAdminSystem dlg = AdminDialog(id);
			Assert.Equal("Anlage Nord", Ctl<TextBox>(dlg, "edtSysName").Text);
			Type(dlg, "edtSysName", "Anlage Nordhang");
			Type(dlg, "edtCity", "Bozen");
			Type(dlg, "edtDesc", "Scheune");

			// entering the inverter tab stores the system
			Tab(dlg, "Inverter");
			Assert.Equal("Anlage Nordhang", Query("SELECT strName FROM tbcSystem WHERE idSystem = " + id).Rows[0][0]);
			Infragistics.Win.UltraWinGrid.UltraGrid grid = Ctl<Infragistics.Win.UltraWinGrid.UltraGrid>(dlg, "ugInverter");
			Assert.Equal(3, grid.Rows.Count);

			// rename, change the type within the series; a name in use and a type of another series are refused
			EditCell(grid, "WR Nord 01", "strName", "WR Dach 01");
			EditCell(grid, "WR Dach 01", "idInverterType", "NT5000 850V");
			EditCell(grid, "WR Nord 03", "strName", "WR Nord 02");
			Assert.Contains(Res("AdminSystemDialog.CannotChangeInverterName"), m_Boxes);
			EditCell(grid, "WR Nord 03", "idInverterType", "NT10K");
			Assert.Contains(Res("AdminSystemDialog.CannotChangeInverterType"), m_Boxes);

			// delete through the grid's context menu (the question is answered Yes)
			grid.CurrentCell = ((DataGridView)grid).Rows[GridRow(grid, "WR Nord 02")].Cells["strName"];
			ContextTool(grid, "Delete");
			Assert.Contains(Res("InfoMessage.DataDeleted"), m_Boxes);

			Save(dlg);

			DataTable sys = Query("SELECT s.strName, s.strDesc, l.strCity FROM tbcSystem s, tbcLocation l WHERE s.idLocation = l.idLocation AND s.idSystem = " + id);
			Assert.Equal("Anlage Nordhang", sys.Rows[0]["strName"]);
			Assert.Equal("Scheune", sys.Rows[0]["strDesc"]);
			Assert.Equal("Bozen", sys.Rows[0]["strCity"]);
			DataTable inv = Query("SELECT strName, idInverterType FROM tbcInverter WHERE idSystem = " + id + " ORDER BY strName");
			Assert.Equal(2, inv.Rows.Count);
			Assert.Equal("WR Dach 01", inv.Rows[0]["strName"]);
			Assert.Equal(8, Convert.ToInt32(inv.Rows[0]["idInverterType"]));
			Assert.Equal("WR Nord 03", inv.Rows[1]["strName"]);
			Assert.Equal(2, Convert.ToInt32(inv.Rows[1]["idInverterType"]));
		}

		[Fact]
		public void J26_SearchAddsTheInvertersOnTheBus()
		{
			string link = Simulator("--inverter", "1:NT850V:12:NT85026000011:2-10", "--inverter", "2:NT750V:12:NT75040000012:1-30",
				"--inverter", "3:NT10K:12:NT10K26000013:1-23");
			// address 2 is known already (another type, no serial number): it is updated, the others are added
			int id = AddSystem("Anlage Bus", link, false, "2:4:Alt 02");
			SWNTAdminSystem dlg = AdminDialog(id);
			Tab(dlg, "Inverter");
			Type(dlg, "edtPrefix", "PV ");

			// the user cancels once the scan has passed the last address in use
			Timer cancel = new Timer();
			cancel.Interval = 50;
			cancel.Tick += delegate
			{
				if (dlg.Progress > 3 && Ctl<Button>(dlg, "cmdCancelSearch").Enabled)
				{
					cancel.Stop();
					Ctl<Button>(dlg, "cmdCancelSearch").PerformClick();
				}
			};
			cancel.Start();
			Ctl<Button>(dlg, "cmdSearch").PerformClick();
			cancel.Dispose();
			Assert.Contains(string.Format(Res("AdminSystemDialog.Message.InverterAddedChanged"), 2, 1), m_Boxes);
			Save(dlg);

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
		public void J27_AddressChangeReachesTheInverter()
		{
			string link = Simulator("--inverter", "1:NT750V:11:NT75060000021:1-30");
			int id = AddSystem("Anlage Adresse", link, false, "1:12:WR Adr 01", "4:12:WR Adr 04");
			SWNTAdminSystem dlg = AdminDialog(id);
			Tab(dlg, "Inverter");
			Infragistics.Win.UltraWinGrid.UltraGrid grid = Ctl<Infragistics.Win.UltraWinGrid.UltraGrid>(dlg, "ugInverter");
			// the address of another inverter of the system is refused
			EditCell(grid, "WR Adr 01", "byteAddress", "4");
			Assert.Contains(Res("AdminSystemDialog.DuplicateAdressChange"), m_Boxes);
			grid.CancelEdit();
			EditCell(grid, "WR Adr 01", "byteAddress", "7");
			Assert.Contains(Res("AdminSystemDialog.AddressChanged"), m_Boxes);
			Save(dlg);
			Assert.Equal(7, Scalar("SELECT byteAddress FROM tbcInverter WHERE strName = 'WR Adr 01'"));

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
		public void J28_DeleteSystemRemovesItsLocationAndInverters()
		{
			int keep = AddSystem("Anlage Bleibt", "/tmp/ntm-none", false, "1:2:WR Bleibt");
			int id = AddSystem("Anlage Weg", "/tmp/ntm-none2", false, "1:2:WR Weg 1", "2:2:WR Weg 2");
			int idLocation = Scalar("SELECT idLocation FROM tbcSystem WHERE idSystem = " + id);
			SWNTAdminSystem dlg = AdminDialog(id);
			Click(dlg, "cmdDel");
			Assert.Equal(2, m_Boxes.FindAll(delegate(string b) { return b == Res("InfoMessage.DataDeleted"); }).Count);
			Save(dlg);

			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcSystem WHERE idSystem = " + id));
			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcLocation WHERE idLocation = " + idLocation));
			Assert.Equal(0, Scalar("SELECT count(*) FROM tbcInverter WHERE idSystem = " + id));
			Assert.Equal(1, Scalar("SELECT count(*) FROM tbcInverter WHERE idSystem = " + keep));
			Assert.Equal(1, Scalar("SELECT count(*) FROM tbcSystem WHERE idSystem = " + keep));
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
		public void J19_ConnectThroughTheModemShowsTheOutcome()
		{
			SWNTMonitor.GetInstance().MonitorSettings.DialTimeout = 4000;
			bool connected;
			string marquee;
			Assert.Equal(DialogResult.OK, Connect("ok", out connected, out marquee));
			Assert.True(connected);
			Assert.Equal(string.Format(Res("SystemConnectDlg.ModemInfo"), "0711 4711"), marquee);
			Assert.Empty(m_Boxes);

			string failed = Res("Error.ERROR_MODEM_CONNECT_FAILED") + "\n[Modem {0}]\n{1}";
			Assert.Equal(DialogResult.Cancel, Connect("busy", out connected, out marquee));
			Assert.False(connected);
			Assert.Equal(string.Format(failed, "busy", "Modem: BUSY"), m_Boxes[0]);
			Assert.Equal(DialogResult.Cancel, Connect("nocarrier", out connected, out marquee));
			Assert.Equal(string.Format(failed, "nocarrier", "Modem: NO CARRIER"), m_Boxes[1]);
			Assert.Equal(DialogResult.Cancel, Connect("noanswer", out connected, out marquee));
			Assert.Equal(string.Format(failed, "noanswer", ""), m_Boxes[2]);
		}
	}
}
