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

		public AdminSystemTests()
		{
			m_Dir = Path.Combine(Path.GetTempPath(), "ntmadm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_Dir);
			string db = Path.Combine(m_Dir, "NTMonitor.MDB");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTMonitor.MDB"), db);
			SWNTDBAccess.GetInstance().Dispose();
			SWNTDBAccess.GetInstance().InitInstance(Jet + db);
			SWNTMonitorSettings s = SWNTMonitor.GetInstance().MonitorSettings;
			m_BoxTimer.Interval = 50;
			m_BoxTimer.Tick += new EventHandler(answerBoxes);
			m_BoxTimer.Start();
		}

		public void Dispose()
		{
			m_BoxTimer.Stop();
			m_BoxTimer.Dispose();
			foreach (IDisposable sim in m_Sims)
				sim.Dispose();
			SWNTDBAccess.GetInstance().Dispose();
			Directory.Delete(m_Dir, true);
		}

		#region helpers
		/// <summary>Answers every open message box with Yes (OK boxes close the same way) and keeps its text.</summary>
		private void answerBoxes(object sender, EventArgs e)
		{
			foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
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
			Application.DoEvents();
			return dlg;
		}

		private static void Tab(SWNTAdminSystem dlg, string key)
		{
			Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = Ctl<Infragistics.Win.UltraWinTabControl.UltraTabControl>(dlg, "utcSysInv");
			tabs.ActiveTab = tabs.Tabs[key];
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
			grid.CurrentCell = grid.Rows[GridRow(grid, inverter)].Cells[key];
			Assert.True(grid.BeginEdit(true));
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

			Ctl<TextBox>(dlg, "edtSysName").Text = "Anlage Ost";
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
	}
}
