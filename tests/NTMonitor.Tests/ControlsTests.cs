using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using Infragistics.Win.UltraWinGrid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The jobs of the main window's controls and small dialogs (tree, interval, epoch, values, grid and Excel export, about box, input dialog), tried from
	/// behind the main window: each control is built on a plain Form as SWNTMonitorForm's InitializeComponent
	/// builds it, over the monitor and database of CoreFixture (systems "Sim A", "Sim T" direct, "Sim M" modem).
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class ControlsTests : IClassFixture<CoreFixture>, IDisposable
	{
		private static readonly DateTime Day1 = new DateTime(2005, 6, 1);
		private const int Days = 3;
		private static readonly int[] DayInverters = { CoreFixture.Inv1800, CoreFixture.Inv10K, CoreFixture.Inv850 };
		private readonly string m_dir;
		private readonly Form m_form;
		private readonly Button m_other;

		public ControlsTests(CoreFixture fx)
		{
			m_dir = Path.Combine(Path.GetTempPath(), "ntmctl-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_dir);
			SWNTMonitorRessources.GetInstance().SetCulture("de");
			Settings.ClearSelectedInv();
			Settings.Epoch = SWNTEPOCH.THIS_MONTH;

			m_form = new Form();
			m_form.ClientSize = new System.Drawing.Size(640, 480);
			m_other = new Button();
			m_other.Location = new System.Drawing.Point(560, 440);
			m_form.Controls.Add(m_other);
		}

		public void Dispose()
		{
			m_form.Dispose();
			Directory.Delete(m_dir, true);
		}

		private static SWNTMonitorSettings Settings
		{
			get { return SWNTMonitor.GetInstance().MonitorSettings; }
		}

		private static string Res(string key)
		{
			return SWNTMonitorRessources.GetInstance()[key];
		}

		/// <summary>Shows the form and moves the focus into the control and out again (Enter, Leave).</summary>
		private void EnterAndLeave(Control inner)
		{
			m_form.ActiveControl = inner;
			Application.DoEvents();
			m_form.ActiveControl = m_other;
			Application.DoEvents();
		}

		private void Show(Control c)
		{
			m_form.Controls.Add(c);
			m_form.Show();
			Application.DoEvents();
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		[Fact]
		public void TreeShowsSystemsAndInverters_CheckingSelectsInverters_SelectingReportsNode()
		{
			// as SWNTMonitorForm.Controls.Designer.cs builds it; the handler does what swntTreePanelMain_OnNodeChecked does
			SWNTTreePanel tree = new SWNTTreePanel();
			tree.CheckingAllowed = true;
			tree.Location = new System.Drawing.Point(0, 18);
			tree.Name = "swntTreePanelMain";
			tree.Size = new System.Drawing.Size(185, 430);
			tree.TabIndex = 40;
			int checkedEvents = 0;
			NodeInfo selected = null;
			tree.OnNodeChecked += delegate(object sender, SWNTNodeCheckedEventArgs e)
			{
				checkedEvents++;
				Settings.ClearSelectedInv();
				foreach (NodeInfo node in e.CheckedNodes)
					if (node.IsInverter)
						Settings.AddSelectedInv(node.Inverter.InverterID);
			};
			tree.OnNodeAfterSelect += delegate(object sender, SWNTNodeAfterSelectEventArgs e) { selected = e.Info; };
			Show(tree);

			TreeView view = (TreeView)tree.Controls[0];
			TreeNode root = view.Nodes[0];
			Assert.Equal(Res("TreeView.RootNode.Caption"), root.Text);
			Assert.Equal(3, root.Nodes.Count);
			TreeNode simA = Node(root, "Sim A"), simT = Node(root, "Sim T"), simM = Node(root, "Sim M");
			Assert.Equal(new string[] { "WR1800", "WR10K" }, new string[] { simA.Nodes[0].Text, simA.Nodes[1].Text });
			Assert.Equal(new string[] { "WR10K_1", "WR10K_2", "WR10K_3" }, new string[] { simA.Nodes[1].Nodes[0].Text, simA.Nodes[1].Nodes[1].Text, simA.Nodes[1].Nodes[2].Text });
			Assert.Equal("WR850", simT.Nodes[0].Text);
			Assert.Equal("WRModem", simM.Nodes[0].Text);
			// the modem system shows the "SystemWorld" icon, the direct ones "SystemDirect"
			Assert.Equal(new int[] { 3, 4 }, new int[] { simM.ImageIndex, simA.ImageIndex });
			Assert.Same(root.Tag, selected);

			// checking "Sim A" checks its two inverters (not the sub-inverters), one OnNodeChecked for the cascade
			simA.Checked = true;
			Assert.Equal(1, checkedEvents);
			Assert.True(simA.Nodes[0].Checked && simA.Nodes[1].Checked);
			Assert.False(simA.Nodes[1].Nodes[0].Checked || root.Checked);
			Assert.Equal(new int[] { CoreFixture.Inv1800, CoreFixture.Inv10K }, Sorted(Settings.GetSelectedInverters()));
			// then the two other inverters alone: their systems and the root follow
			simM.Nodes[0].Checked = true;
			Assert.True(simM.Checked);
			Assert.False(root.Checked);
			simT.Nodes[0].Checked = true;
			Assert.True(simT.Checked && root.Checked);
			Assert.Equal(3, checkedEvents);
			Assert.Equal(new int[] { CoreFixture.Inv1800, CoreFixture.Inv10K, CoreFixture.Inv850, CoreFixture.InvModem }, Sorted(Settings.GetSelectedInverters()));

			view.SelectedNode = simT.Nodes[0];
			Assert.Equal(CoreFixture.Inv850, selected.Inverter.InverterID);
			Assert.Same(selected, tree.GetSelectedNode());
		}

		private static TreeNode Node(TreeNode parent, string text)
		{
			foreach (TreeNode n in parent.Nodes)
				if (n.Text == text)
					return n;
			throw new Xunit.Sdk.XunitException("no node " + text);
		}

		private static int[] Sorted(int[] ids)
		{
			Array.Sort(ids);
			return ids;
		}

		[Fact]
		public void ChoosingAnIntervalSetsTheSettingsAndRaisesValueChanged()
		{
			Settings.Interval = SWNTINTERVAL.DAY;
			SWNTIntervalControl interval = new SWNTIntervalControl();
			interval.Location = new System.Drawing.Point(160, 48);
			interval.Name = "swntIntervalControl";
			interval.Size = new System.Drawing.Size(192, 21);
			interval.TabIndex = 9;
			interval.Title = "Intervall";
			ArrayList changes = new ArrayList();
			interval.ValueChanged += delegate(object sender, SWNTIntervalControl.ValueChangedEventArgs args) { changes.Add(args); };
			Show(interval);

			UltraCombo combo = Find<UltraCombo>(interval, "ucbInterval");
			Assert.Equal(6, combo.Items.Count);
			Assert.Equal(Res("INTERVAL.CAPTION.DAY"), combo.Text);
			combo.SelectedIndex = 2;
			Assert.Equal(SWNTINTERVAL.MONTH, Settings.Interval);
			SWNTIntervalControl.ValueChangedEventArgs a = (SWNTIntervalControl.ValueChangedEventArgs)Assert.Single(changes);
			Assert.Equal(SWNTINTERVAL.DAY, a.OldValue);
			Assert.Equal(SWNTINTERVAL.MONTH, a.NewValue);
			Assert.Equal("Intervall: " + Res("INTERVAL.CAPTION.MONTH"), interval.ToString());
		}

		[Fact]
		public void ChoosingAnEpochOrCustomDatesSetsTheSettingsAndRaisesValueChangedOnLeave()
		{
			SWNTEpochControl epoch = new SWNTEpochControl();
			epoch.BackColor = System.Drawing.SystemColors.Window;
			epoch.Location = new System.Drawing.Point(168, 120);
			epoch.Name = "swntEpochControl";
			epoch.Size = new System.Drawing.Size(144, 120);
			epoch.TabIndex = 10;
			epoch.Title = "Zeitraum";
			ArrayList changes = new ArrayList();
			epoch.ValueChanged += delegate(object sender, SWNTEpochControl.ValueChangedEventArgs args) { changes.Add(args); };
			Show(epoch);
			// building the control wrote nothing back into the settings
			Assert.Equal(SWNTEPOCH.THIS_MONTH, Settings.Epoch);

			UltraCombo combo = Find<UltraCombo>(epoch, "ucbEpoch");
			Infragistics.Win.UltraWinEditors.UltraDateTimeEditor start = Find<Infragistics.Win.UltraWinEditors.UltraDateTimeEditor>(epoch, "udtEditorStart");
			Infragistics.Win.UltraWinEditors.UltraDateTimeEditor end = Find<Infragistics.Win.UltraWinEditors.UltraDateTimeEditor>(epoch, "udtEditorEnd");
			combo.Value = (int)SWNTEPOCH.THIS_YEAR;
			EnterAndLeave(combo);
			int year = DateTime.Today.Year;
			Assert.Equal(SWNTEPOCH.THIS_YEAR, Settings.Epoch);
			Assert.Equal(new DateTime(year, 1, 1), Settings.EpochStart.Date);
			Assert.Equal(new DateTime(year, 12, 31), Settings.EpochEnd.Date);
			SWNTEpochControl.ValueChangedEventArgs a = (SWNTEpochControl.ValueChangedEventArgs)Assert.Single(changes);
			Assert.Equal(SWNTEPOCH.THIS_MONTH, a.OldValue.Epoch);
			Assert.Equal(SWNTEPOCH.THIS_YEAR, a.NewValue.Epoch);
			Assert.Equal(new DateTime(year, 1, 1), Convert.ToDateTime(start.Value).Date);

			// own dates typed into the two editors
			start.Value = Day1;
			end.Value = Day1.AddDays(Days - 1);
			EnterAndLeave(start);
			Assert.Equal(SWNTEPOCH.CUSTOM, Settings.Epoch);
			Assert.Equal(Day1, Settings.EpochStart);
			Assert.Equal(Day1.AddDays(Days - 1), Settings.EpochEnd);
			Assert.Equal(2, changes.Count);
			a = (SWNTEpochControl.ValueChangedEventArgs)changes[1];
			Assert.Equal(SWNTEPOCH.CUSTOM, a.NewValue.Epoch);
			Assert.Equal(Day1, a.NewValue.EpochStart);
			Assert.Equal((int)SWNTEPOCH.CUSTOM, Convert.ToInt32(combo.Value));
		}

		[Fact]
		public void TickingValuesChangesTheSelectedDataForTheIntervalAndRaisesValueChanged()
		{
			Settings.Interval = SWNTINTERVAL.FIFTEEN_MINS;
			// as the main window: the selection is saved around InitializeComponent, then afterInit refreshes the list
			string[] saved = Settings.GetSelectedData();
			SWNTDataCheckControl check = new SWNTDataCheckControl();
			check.CheckedEntries = new string[0];
			check.Entries = new string[] { "UDC", "IDC", "UAC", "IAC", "PAC", "Einstrahlung", "Temperatur" };
			check.Location = new System.Drawing.Point(16, 24);
			check.Name = "swntDataCheckControl";
			check.Size = new System.Drawing.Size(144, 184);
			check.TabIndex = 11;
			check.Title = "MultiCheck";
			ArrayList changes = new ArrayList();
			check.ValueChanged += delegate(object sender, SWNTMultiCheckControl.ValueChangedEventArgs args) { changes.Add(args); };
			Settings.ClearSelectedData();
			Settings.AddRangeSelectedData(saved);
			check.RefreshData();
			Show(check);
			changes.Clear();

			string power = Res("Data.tbwFifteenMin.dblPower"), udc = Res("Data.tbwFifteenMin.dblUDC");
			Assert.Equal(7, check.Entries.Length);
			Assert.Equal(Res("Data.tbwFifteenMin.dblIDC"), check.Entries[0]);
			Assert.Equal(new string[] { power }, check.CheckedEntries);

			// Space on the row of UDC ticks it; the change is reported when the focus leaves the control
			UltraGrid grid = Find<UltraGrid>(check, "ugMultiCheck");
			m_form.ActiveControl = grid;
			grid.ActiveRow = grid.Rows[1];
			typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(grid, new object[] { new KeyEventArgs(Keys.Space) });
			Assert.Empty(changes);
			EnterAndLeave(grid);
			Assert.Equal(new string[] { udc, power }, Settings.GetSelectedData());
			SWNTMultiCheckControl.ValueChangedEventArgs a = (SWNTMultiCheckControl.ValueChangedEventArgs)Assert.Single(changes);
			Assert.Equal(new string[] { power }, a.OldValue);
			Assert.Equal(new string[] { udc, power }, a.NewValue);
			Assert.Equal(udc + "," + power, check.GetCSVCheckedEntries());

			// a click in the middle of the last row (power) unticks it
			int last = grid.Rows.Count - 1;
			System.Drawing.Rectangle row = grid.GetRowDisplayRectangle(last, true);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, row.X + row.Width / 2, row.Y + row.Height / 2, 0);
			Cursor.Position = grid.PointToScreen(new System.Drawing.Point(click.X, click.Y));
			m_form.ActiveControl = grid;
			foreach (string handler in new string[] { "OnMouseDown", "OnClick", "OnMouseUp" })
				typeof(DataGridView).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { click });
			EnterAndLeave(grid);
			Assert.Equal(power, grid.Rows[last].Cells["Caption"].Value);
			Assert.Equal(new string[] { udc }, Settings.GetSelectedData());

			// a saved name that matches no row is neither checked nor reported, and leaving raises nothing more
			changes.Clear();
			check.CheckedEntries = new string[] { power, "Kein Wert" };
			a = (SWNTMultiCheckControl.ValueChangedEventArgs)Assert.Single(changes);
			Assert.Equal(new string[] { power }, a.NewValue);
			EnterAndLeave(grid);
			Assert.Single(changes);
		}

		/// <summary>The day values as SWNTMonitorForm.initDataModel loads them (SQL of getCurrentDataSQL, DAY).</summary>
		private DataSet LoadDayValues(out string dateCol)
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			db.Execute("DELETE FROM tbwDayVal");
			for (int d = 0; d < Days; d++)
				foreach (int inv in DayInverters)
					db.Execute("INSERT INTO tbwDayVal (idInverter, dtmDate, dblPower) VALUES (" + inv + ", "
						+ SWNTDBAccess.DateToDBString(Day1.AddDays(d)) + ", " + (inv * 100 + d + 0.5).ToString(CultureInfo.InvariantCulture) + ")");
			Settings.AddRangeSelectedInv(DayInverters);
			Settings.EpochStart = Day1;
			Settings.EpochEnd = Day1.AddDays(Days - 1).AddHours(23);
			Settings.Interval = SWNTINTERVAL.DAY;
			dateCol = Res("Data.tbwDayVal.dtmDate");
			string wherekomponente = "d.idInverter in (41, 42, 46) AND d.dtmDate between "
				+ SWNTDBAccess.DateToDBString(Settings.EpochStart) + " AND " + SWNTDBAccess.DateToDBString(Settings.EpochEnd);
			string sql = "SELECT d.dtmDate as [" + dateCol + "], i.strName as [" + Res("Data.tbcInverter.strName") + "], i.byteAddress as ["
				+ Res("Data.tbcInverter.byteAddress") + "], d.dblPower as [" + Res("Data.tbwDayVal.dblPower") + "] FROM tbwDayVal d, tbcInverter i WHERE d.idInverter = i.idInverter AND "
				+ wherekomponente + " ORDER BY d.dtmDate ASC, i.idSystem ASC, i.byteAddress ASC";
			return SWNTDBAccess.GetInstance().SQLQuery(sql, true);
		}

		[Fact]
		public void GridShowsTheDayValuesFormattedAndExportsThemToExcel()
		{
			string dateCol;
			DataSet ds = LoadDayValues(out dateCol);
			string invCol = Res("Data.tbcInverter.strName"), powerCol = Res("Data.tbwDayVal.dblPower");
			// the chart's table: one row per day, one column per inverter
			TransformDataset tds = new TransformDataset(ds, ds.Tables[0].TableName, dateCol, invCol, new ArrayList(Settings.GetSelectedData()));
			Assert.Equal(Days, tds.TransformedTable.Rows.Count);
			Assert.Equal(new string[] { "WR1800\n" + powerCol, "WR10K\n" + powerCol, "WR850\n" + powerCol }, tds.GetMatchingColNames(powerCol));
			Assert.Equal(4201.5, (double)tds.TransformedTable.Rows[1]["WR10K\n" + powerCol]);

			SWNTGrid grid = new SWNTGrid();
			grid.AutoFitStyle = AutoFitStyle.None;
			grid.DataSource = null;
			grid.Location = new System.Drawing.Point(0, 18);
			grid.Name = "swntGridMain";
			grid.Size = new System.Drawing.Size(602, 300);
			grid.TabIndex = 60;
			Show(grid);
			grid.DataSource = ds;
			grid.DataBind();
			grid.SetSorted(dateCol, SortIndicator.Descending, true);
			grid.SetColumnFormat(dateCol, CultureInfo.CurrentUICulture.DateTimeFormat, "dd MMM");
			grid.SetAlternateRows(true, System.Drawing.Color.Black, System.Drawing.Color.LightGray);
			grid.AutoSizeAllColumns(true);
			grid.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			Application.DoEvents();

			Assert.Equal(3 * Days, grid.Count);
			DataGridView view = (DataGridView)grid.Controls[0];
			DateTime last = Day1.AddDays(Days - 1);
			Assert.Equal(last.ToString("dd MMM", CultureInfo.CurrentUICulture), view.Rows[0].Cells[dateCol].FormattedValue);
			Assert.Equal(last.ToString("dd MMM", CultureInfo.CurrentUICulture), view.Rows[2].Cells[dateCol].FormattedValue);
			Assert.Equal(Day1.ToString("dd MMM", CultureInfo.CurrentUICulture), view.Rows[3 * Days - 1].Cells[dateCol].FormattedValue);

			string xls = Path.Combine(m_dir, "Export.xls");
			Assert.True(grid.ExcelExport(xls));
			using (FileStream fs = File.OpenRead(xls))
			{
				ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
				Assert.Equal(3 * Days, sheet.LastRowNum);
				IRow header = sheet.GetRow(0);
				Assert.Equal(new string[] { dateCol, invCol, Res("Data.tbcInverter.byteAddress"), powerCol },
					new string[] { header.GetCell(0).StringCellValue, header.GetCell(1).StringCellValue, header.GetCell(2).StringCellValue, header.GetCell(3).StringCellValue });
				for (int r = 0; r < 3 * Days; r++)
				{
					IRow row = sheet.GetRow(r + 1);
					DataRowView shown = (DataRowView)view.Rows[r].DataBoundItem;
					Assert.Equal((DateTime)shown[dateCol], row.GetCell(0).DateCellValue);
					Assert.Equal((string)shown[invCol], row.GetCell(1).StringCellValue);
					Assert.Equal(Convert.ToDouble(shown[powerCol]), row.GetCell(3).NumericCellValue);
				}
			}
			Assert.False(grid.ExcelExport(Path.Combine(m_dir, "no-such-dir", "x.xls")));
		}

		/// <summary>
		/// Opens the about box the way the program does, next to the NTMonitor assembly: a small launcher in the test
		/// output folder (the program's StartupPath) opens it in a second application domain, which has no entry
		/// assembly, so that Application.ProductName and ProductVersion read the NTMonitor assembly.
		/// </summary>
		private static string[] AboutBoxTexts()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string launcher = Path.Combine(dir, "AboutBoxLauncher.exe");
			System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(
				new string[] { "System.dll", "System.Windows.Forms.dll", typeof(SWNTInfoDialog).Assembly.Location }, launcher);
			cp.GenerateExecutable = true;
			System.CodeDom.Compiler.CompilerResults cr = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(cp,
				"using System; using System.Windows.Forms; using de.torrenix.ntmonitor;\n"
				+ "static class About { static string T(Form f, string n) { return f.Controls.Find(n, true)[0].Text; }\n"
				+ " static void Show() { SWNTInfoDialog d = new SWNTInfoDialog(); d.Show(); Application.DoEvents();\n"
				+ "  AppDomain.CurrentDomain.SetData(\"t\", T(d, \"ulProduct\") + \"|\" + T(d, \"ulVersion\") + \"|\" + d.Text + \"|\" + T(d, \"rtbLicence\")); d.Close(); }\n"
				+ " static void Main() { AppDomain a = AppDomain.CreateDomain(\"about\", null, AppDomain.CurrentDomain.SetupInformation);\n"
				+ "  a.DoCallBack(Show); Console.Write(a.GetData(\"t\")); } }");
			Assert.Empty(cr.Errors);
			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("mono", "\"" + launcher + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.WorkingDirectory = dir;
			using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
			{
				System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
				// a message box of the dialog's Load would wait for a click: the launcher is ended then
				if (!p.WaitForExit(60000))
					p.Kill();
				return output.Result.Split('|');
			}
		}

		[Fact]
		public void AboutBoxShowsProductVersionAndLicenceText()
		{
			string[] texts = AboutBoxTexts();
			Assert.Equal(4, texts.Length);
			Assert.Equal("NTMonitor", texts[0]);
			Assert.Equal(string.Format(Res("InfoDialog.Version"), "1.0.0"), texts[1]);
			Assert.Equal(Res("InfoDialog.Title"), texts[2]);
			Assert.Contains("Lizenztext des Programms", texts[3]);
		}

		[Fact]
		public void InputDialogGivesTheTypedTextOnOkAndNothingOnCancel()
		{
			foreach (bool ok in new bool[] { true, false })
			{
				using (SWNTInputDialog dlg = new SWNTInputDialog("Adresse", "5"))
				{
					dlg.Shown += delegate
					{
						Find<TextBox>(dlg, "edtValue").Text = "7";
						Find<Button>(dlg, ok ? "cmdOK" : "cmdCancel").PerformClick();
					};
					DialogResult result = dlg.ShowDialog();
					Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, result);
					if (ok)
						Assert.Equal("7", dlg.InputValue);
				}
			}
		}
	}
}
