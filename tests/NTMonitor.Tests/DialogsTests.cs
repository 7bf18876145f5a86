using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The dialogs inverter search, options, server modem and modem import, built the
	/// way SWNTMonitorForm's show...Dialog methods and doModemImport build them, over the database and device
	/// stand-ins of CoreFixture, and driven through their controls.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class DialogsTests : IClassFixture<CoreFixture>
	{
		private readonly CoreFixture m_Fx;

		public DialogsTests(CoreFixture fx)
		{
			m_Fx = fx;
		}

		#region driving modal boxes
		/// <summary>
		/// Answers the modal windows a click opens (message boxes, the input dialog) from a timer of the
		/// modal loop: each message box is noted as "caption|text" and closed; an SWNTInputDialog gets Input.
		/// </summary>
		sealed class ModalWatch : IDisposable
		{
			public readonly ArrayList Boxes = new ArrayList();
			public string Input = null;
			private readonly Timer m_Timer = new Timer();

			public ModalWatch()
			{
				m_Timer.Interval = 100;
				m_Timer.Tick += new EventHandler(tick);
				m_Timer.Start();
			}

			void tick(object sender, EventArgs e)
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						Boxes.Add(f.Text + "|" + (text == null ? "" : (string)text.GetValue(f)));
						f.Close();
					}
					else if (f is SWNTInputDialog && Input != null)
					{
						f.Controls.Find("edtValue", true)[0].Text = Input;
						((Button)f.Controls.Find("cmdOK", true)[0]).PerformClick();
					}
				}
			}

			public void Dispose()
			{
				m_Timer.Stop();
				m_Timer.Dispose();
			}
		}

		static T Ctl<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		static SWNTMonitorRessources Res
		{
			get { return SWNTMonitorRessources.GetInstance(); }
		}
		#endregion

		[Fact]
		public void PingFindsTheSimulatorsInverters_ShowsTypeAndClock_AndChangesAnAddress()
		{
			// showPingDialog for a node that is no system: the dialog with its own comm and the database's ports
			using (SWNTPingDialog dlg = new SWNTPingDialog())
			using (ModalWatch watch = new ModalWatch())
			{
				dlg.Show();
				Application.DoEvents();
				ComboBox ports = Ctl<ComboBox>(dlg, "comboPorts");
				Assert.Contains(m_Fx.SimA.Link, ports.Items.Cast<object>());
				ports.Text = m_Fx.SimA.Link;
				Ctl<Button>(dlg, "ubSearch").PerformClick();

				UltraCombo found = Ctl<UltraCombo>(dlg, "ucbAddress");
				Assert.Equal(2, found.Rows.Count);
				Assert.Equal("1", found.Rows[0].Cells["Address"].Text);
				Assert.Equal((int)SERIES.NT1800, Convert.ToInt32(found.Rows[0].Cells["idSeries"].Value));
				Assert.Equal("2", found.Rows[1].Cells["Address"].Text);
				Assert.Equal((int)SERIES.NT10K, Convert.ToInt32(found.Rows[1].Cells["idSeries"].Value));

				// the first row is selected: its firmware/protocol, type and clock are read from the inverter
				UltraStatusBar status = Ctl<UltraStatusBar>(dlg, "usbStatus");
				Assert.Equal(10, Convert.ToInt32(found.Rows[0].Cells["Protocol"].Value));
				Assert.Equal("NT1800", status.Panels["StatusSeries"].Text);
				Assert.EndsWith(Res["InverterSearchDialog.StatusBar.Address"] + ": 1", status.Panels["StatusText"].Text);
				DateTime clock = DateTime.Parse(status.Panels["StatusDateTime"].Text);
				Assert.True(Math.Abs((clock - DateTime.Now).TotalMinutes) < 2, clock.ToString());

				// address change of the selected inverter through the input dialog
				watch.Input = "7";
				Ctl<Button>(dlg, "ubAddressChange").PerformClick();
				Assert.Equal("7", found.SelectedRow.Cells["Address"].Text);
				dlg.Close();
			}
			// the inverter answers at its new address only
			SWComm comm = new SWComm(m_Fx.SimA.Link);
			try
			{
				Assert.True(comm.Open());
				Assert.Equal(SWCommand.STATUS.COMPLETE, olv(comm, 7));
				Assert.NotEqual(SWCommand.STATUS.COMPLETE, olv(comm, 1));
			}
			finally
			{
				comm.Close();
			}
		}

		static SWCommand.STATUS olv(SWComm comm, byte address)
		{
			SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_OLV, address, 1, comm);
			comm.ClearError();
			comm.Send(cmd, comm.DefaultTimeout);
			comm.WaitOnEndSend();
			return cmd.GetStatus();
		}

		[Fact]
		public void OptionsAreWrittenToTheSettingsFile_AndOutOfRangeInputIsRefused()
		{
			SWNTMonitor mon = SWNTMonitor.GetInstance();
			string file = (string)new System.Configuration.AppSettingsReader().GetValue("SWNTMonitor.MonitorSettings", typeof(string));
			try
			{
				// showOptionsDialog: the dialog, then ReInit of the monitor (which saves the settings)
				using (SWNTMonitorOptions dlg = new SWNTMonitorOptions())
				using (ModalWatch watch = new ModalWatch())
				{
					dlg.Show();
					Application.DoEvents();
					Assert.Equal(mon.MonitorSettings.CommTimeout.ToString(), Ctl<UltraNumericEditor>(dlg, "uneCommTimeout").Text);
					Ctl<UltraNumericEditor>(dlg, "uneCommTimeout").Value = 321;
					Ctl<UltraNumericEditor>(dlg, "uneDialTimeout").Value = 45;
					Ctl<UltraNumericEditor>(dlg, "uneRepeatCount").Value = 4;
					Ctl<UltraNumericEditor>(dlg, "uneRepeatPause").Value = 700;
					Ctl<UltraNumericEditor>(dlg, "uneBufferLimit").Value = 55;
					Ctl<UltraNumericEditor>(dlg, "uneOnlineDataLimit").Value = 33;
					Ctl<UltraNumericEditor>(dlg, "uneDisconnectAfterIdle").Value = 12;
					ComboBox lang = Ctl<ComboBox>(dlg, "comboLanguage");
					lang.SelectedIndex = lang.Items.IndexOf(Res["AdminOptions.English"]);
					Application.DoEvents();
					Ctl<Control>(dlg, "ubClose").Focus();
					((IButtonControl)Ctl<Control>(dlg, "ubClose")).PerformClick();
					// the language change announces the restart
					Assert.Contains(Res["InfoMessage.Title"] + "|" + Res["InfoMessage.ChangeRequireRestart"], watch.Boxes.Cast<object>());
				}
				mon.ReInit();
				SWNTMonitorSettings saved = SWNTMonitorSettings.LoadFromXML(file);
				Assert.Equal(321, saved.CommTimeout);
				Assert.Equal(45000, saved.DialTimeout);
				Assert.Equal(4, saved.CommandRepeat);
				Assert.Equal(700, saved.RepeatPause);
				Assert.Equal(55, saved.OnlineDataBuffer);
				Assert.Equal(33, saved.OnlineDataLimit);
				Assert.Equal(12, saved.DisconnectAfterIdle);
				Assert.Equal(UI_LANG.ENGLISH, saved.UILanguage);

				// a value outside the editor's range is refused: message with the range, focus stays, nothing saved
				using (SWNTMonitorOptions dlg = new SWNTMonitorOptions())
				using (ModalWatch watch = new ModalWatch())
				{
					dlg.Show();
					Application.DoEvents();
					UltraNumericEditor comm = Ctl<UltraNumericEditor>(dlg, "uneCommTimeout");
					comm.Focus();
					comm.Text = "5";
					Assert.False(dlg.ValidateChildren());
					Assert.Contains(Res["InfoMessage.Title"] + "|" + String.Format(Res["NumericValidation.Error"], 20, 1000), watch.Boxes.Cast<object>());
				}
				Assert.Equal(321, mon.MonitorSettings.CommTimeout);
			}
			finally
			{
				SWNTMonitorSettings std = SWNTMonitorSettings.GetStandard();
				std.SaveAsXML(file);
				mon.ReInit();
				Res.SetCulture("de");
			}
		}

		[Fact]
		public void ServerModemGetsEachInitStringOfItsType()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			if (Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbcModemType WHERE idModemType = 150")) == 0)
			{
				db.Execute("INSERT INTO tbcModemType (idModemType, idModemCategory, strModemName) VALUES (150, 2, 'Kaputt')");
				db.Execute("INSERT INTO tbcModemInitString (idInitString, strInit, bEnabled) VALUES (50, 'ATZ', 1)");
				db.Execute("INSERT INTO tbcModemInitString (idInitString, strInit, bEnabled) VALUES (51, '  XYZ ', 1)");
				db.Execute("INSERT INTO tbcModemTypeModemInitStrings (idModemType, idInitString, intOrder) VALUES (150, 50, 1)");
				db.Execute("INSERT INTO tbcModemTypeModemInitStrings (idModemType, idInitString, intOrder) VALUES (150, 51, 2)");
			}
			// the server type of the database (4 AT strings) is answered OK for each; the second type stops
			// at its string that the modem refuses
			Assert.Equal(new string[] { Res["InfoMessage.Title"] + "|" + Res["ServerModemDialog.Message.ModemConfigSuccess"] }, configure(100));
			// the dialog's lists were read without closing the connection that Main keeps open
			Assert.False(db.IsClosed);
			string failed = String.Format(Res["ServerModemDialog.Message.ModemConfigFailed"], "XYZ", "ERROR");
			string[] boxes = configure(150);
			Assert.Single(boxes);
			Assert.StartsWith(Res["ErrorMessage.Title"] + "|" + failed.Substring(0, failed.IndexOf("ERROR")), boxes[0]);
			Assert.Contains("ERROR", boxes[0].Substring(boxes[0].IndexOf("XYZ")));
			// with no modem type chosen the run fails, and says so
			Assert.Equal(new string[] { Res["ErrorMessage.Title"] + "|" + Res["Error.ERROR_INTERNAL"] }, configure(-1));
		}

		/// <summary>showServerModemDialog: the dialog, the simulator's port and the modem type chosen, "configure" clicked</summary>
		string[] configure(int idModemType)
		{
			using (SWNTServerModem dlg = new SWNTServerModem())
			using (ModalWatch watch = new ModalWatch())
			{
				dlg.Show();
				Application.DoEvents();
				ComboBox port = Ctl<ComboBox>(dlg, "comboPort");
				port.SelectedIndex = port.FindStringExact(m_Fx.SimM.Link);
				ComboBox type = Ctl<ComboBox>(dlg, "comboModemType");
				if (idModemType < 0)
					type.SelectedIndex = -1;
				else
				{
					type.SelectedValue = idModemType;
					Assert.Equal(idModemType, Convert.ToInt32(type.SelectedValue));
				}
				Ctl<Button>(dlg, "ubConfigure").PerformClick();
				dlg.Close();
				return (string[])watch.Boxes.ToArray(typeof(string));
			}
		}

		[Fact]
		public void ModemFileIsImportedWithTheAssignedIds_AndBadFilesAreRefused()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			string dir = Path.Combine(Path.GetTempPath(), "ntmasc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				// doModemImport: the chosen file goes to SWNTModemFileImport.Import
				string good = write(dir, "good.asc", "1", "  Mein Modem  ", "ATZ", "AT&F E0");
				SWNTModemFileImport import = new SWNTModemFileImport(good);
				Assert.True(import.Import(), import.Error);
				DataTable type = db.SQLQuery("SELECT idModemType, strModemName, idModemCategory FROM tbcModemType WHERE strModemName = 'Mein Modem'").Tables[0];
				Assert.Equal(1, type.Rows.Count);
				Assert.Equal(200, Convert.ToInt32(type.Rows[0]["idModemType"]));
				Assert.Equal(1, Convert.ToInt32(type.Rows[0]["idModemCategory"]));
				DataTable inits = db.SQLQuery("SELECT i.idInitString, i.strInit, ti.intOrder FROM tbcModemInitString i, tbcModemTypeModemInitStrings ti " +
					"WHERE i.idInitString = ti.idInitString AND ti.idModemType = 200 ORDER BY ti.intOrder").Tables[0];
				Assert.Equal(2, inits.Rows.Count);
				Assert.Equal(10000, Convert.ToInt32(inits.Rows[0]["idInitString"]));
				Assert.Equal("ATZ", inits.Rows[0]["strInit"]);
				Assert.Equal(10001, Convert.ToInt32(inits.Rows[1]["idInitString"]));
				Assert.Equal("AT&F E0", inits.Rows[1]["strInit"]);
				Assert.Equal(2, Convert.ToInt32(inits.Rows[1]["intOrder"]));

				// refused before anything is written: a wrong category, a name over 50, an init string over 255
				int types = Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbcModemType"));
				int strings = Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbcModemInitString"));
				string[,] bad = {
					{ "3\nModem\nATZ", "ModemImport.modemCategory" },
					{ "2\n" + new string('n', 51) + "\nATZ", "ModemImport.modemName" },
					{ "2\nModem\nATZ\n" + new string('S', 256), "ModemImport.modemInitString" } };
				for (int i = 0; i < bad.GetLength(0); i++)
				{
					import = new SWNTModemFileImport(write(dir, "bad" + i + ".asc", bad[i, 0].Split('\n')));
					Assert.False(import.Import());
					Assert.StartsWith(Res[bad[i, 1]], import.Error);
				}
				Assert.Equal(types, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbcModemType")));
				Assert.Equal(strings, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM tbcModemInitString")));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		static string write(string dir, string name, params string[] lines)
		{
			string file = Path.Combine(dir, name);
			File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n", Encoding.ASCII);
			return file;
		}
	}
}
