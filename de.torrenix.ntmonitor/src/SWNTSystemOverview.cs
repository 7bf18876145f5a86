/*
 * A form that polls a chosen set of inverters for live values and shows them in a grid, a column
 * chart and three summary boxes. The constructor resolves the inverters, adds localized copies and
 * sum columns to the tbwOnline table, and binds the grid and chart to it. On load it hooks this
 * form into the worker thread of each inverter system and starts it. From then on, every
 * Application.Idle tick queues read jobs, and OnJobDone writes each result into one row per
 * inverter on the UI thread. The close button only sets a flag; the next idle tick closes the
 * form, and Closing stops the workers and unhooks them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinChart;

using de.torrenix.communication;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;

using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace de.torrenix.ntmonitor
{
	public class SWNTSystemOverview : System.Windows.Forms.Form {

		#region private members

		private DataSetOLV dataSetOLV;
		/// <summary>
		/// Inverters to poll, keyed by inverter id; filled once in initInverterCollection and read
		/// by runNextJobs and getSystemsForInverters.
		/// </summary>
		private SortedList slInverters = new SortedList();
		/// <summary>
		/// Cycles 0, 25, 50, 75, 0 as jobs finish; it only animates the progress panel and does not
		/// measure real progress.
		/// </summary>
		private int dummyProgress = 0;
		private System.Windows.Forms.Panel panelBottom;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugMain;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.Panel panelRight;
		private Infragistics.Win.Misc.UltraGroupBox ugSummary;
		private System.Windows.Forms.TextBox edtPowerSum;
		private Infragistics.Win.Misc.UltraLabel ulPowerSum;
		private System.Windows.Forms.TextBox edtSumOfAll;
		private Infragistics.Win.Misc.UltraLabel ulSumOfAll;
		private System.Windows.Forms.TextBox edtSumOfDay;
		private Infragistics.Win.Misc.UltraLabel ulSumOfDay;
		private Infragistics.Win.Misc.UltraButton ubEnd;
		private Infragistics.Win.UltraWinChart.UltraChart ucGraph;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by the close button and read by Application_Idle, which closes the form on its next
		/// tick.
		/// </summary>
		private bool bStop = false;

		#endregion
		
		#region Constructor, Destructor
		/// <summary>
		/// appendDataSetCols must run before initBindings, because initBindings formats grid
		/// columns by the localized names that appendDataSetCols adds. setTorrenixColorTable must
		/// run after InitializeComponent so it overrides the designer color model.
		/// </summary>
		public SWNTSystemOverview(int[] idInverters) {
			InitializeComponent();

			setTorrenixColorTable();

			initInverterCollection(idInverters);
			appendDataSetCols();
			initBindings();

			ucGraph.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;

			ugMain.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ugMain.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			ugMain.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.False;
			ugMain.DisplayLayout.Override.RowAlternateAppearance.BackColor = Color.LightGray;
			ugMain.DisplayLayout.Override.RowAlternateAppearance.ForeColor = Color.Black;

			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

			ucGraph.EmptyChartText = res["Chart.EmptyDataMessage"];
			usbMain.Panels["Text"].Text = res["StatusBar.Text.DataTransmission"];
		}

		private void updateStatusBar() {
			usbMain.Panels["Progress"].ProgressBarInfo.Value = this.dummyProgress;
		}

		/// <summary>
		/// Each raw column gets an expression twin named by its localized caption, whose expression
		/// is just the raw name. Rows are written by raw name and shown under the caption. Captions
		/// must differ from each other and from the raw names, since a DataColumnCollection rejects
		/// duplicate names.
		/// </summary>
		private void appendDataSetCols() {
			ArrayList cols = new ArrayList();
			foreach (DataColumn col in dataSetOLV.tbwOnline.Columns) {
				cols.Add(col.ColumnName);
			}
			DataColumn dcLocalized;
			// Names are copied into a list first so the loop does not enumerate the collection it
			// is adding to.
			foreach (string col in cols) {
				dcLocalized = new DataColumn(
					localizedDataCaption("tbwOnline", col),
					dataSetOLV.tbwOnline.Columns[col].DataType,
					col);

				dataSetOLV.tbwOnline.Columns.Add(dcLocalized);
			}

			// adding dblPowerDayKWH
			DataColumn dcPowerDayKWH = new DataColumn(
				localizedDataCaption("tbwOnline", "dblPowerDayKWH"),
				dataSetOLV.tbwOnline.Columns["dblPowerDay"].DataType,
				"dblPowerDay"+"/1000"
				);
			// The kWh twin divides by 1000, e.g. 12500 in dblPowerDay shows as 12.5.
			dataSetOLV.tbwOnline.Columns.Add(dcPowerDayKWH);

			// add difference calc cols
			DataColumn dcSumOfDay= new DataColumn(
				"SumOfDay",
				dataSetOLV.tbwOnline.Columns["dblPowerDay"].DataType,
				"Sum(" + "dblPowerDay" + ")"
				);
			// Sum() is an aggregate over all rows, so every row carries the same total. With two
			// rows holding 1200 and 800, each row's SumOfDay is 2000. OnJobDone relies on this
			// when it reads the total from whichever row it just wrote.
			dataSetOLV.tbwOnline.Columns.Add(dcSumOfDay);

			DataColumn dcSumOfAll = new DataColumn(
				"SumOfAll",
				dataSetOLV.tbwOnline.Columns["dblPowerSUM"].DataType,
				"Sum(" + "dblPowerSUM" + ")"
				);
			dataSetOLV.tbwOnline.Columns.Add(dcSumOfAll);

			DataColumn dcSumPAC= new DataColumn(
				"SumPAC",
				dataSetOLV.tbwOnline.Columns["dblPAC"].DataType,
				"Sum(" + "dblPAC" + ")/1000"
				);
			// Two rows with dblPAC 3000 and 2500 give SumPAC 5.5 in every row.
			dataSetOLV.tbwOnline.Columns.Add(dcSumPAC);
		}

		private void includeChartCol(string col, bool include) {
			ucGraph.Data.IncludeColumn(col, include);
		}

		/// <summary>
		/// Initializes Datasource bindings and visual appearance
		/// </summary>
		private void initBindings() {
			// Columns are matched against localized captions, so only the localized twins get
			// formats and positions. Raw columns, sum columns and any unmatched caption fall into
			// the final branch and are hidden. Of all these columns, the chart includes only the
			// name, PAC, day-power and total-power twins.
			ugMain.DataSource = this.dataSetOLV.tbwOnline;
			ucGraph.DataSource = this.dataSetOLV.tbwOnline;
			#region foreach Column in DataSet Init Visuals
			foreach (DataColumn col in dataSetOLV.tbwOnline.Columns) {
				if (col.ColumnName == localizedDataCaption("tbwOnline", "strInverterName")) {
					// mainly for chart
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Header.VisiblePosition = 0;
					includeChartCol(col.ColumnName, true);
					// The name column's ordinal becomes the chart's row labels, replacing the
					// fixed index 4 set in the designer.
					ucGraph.Data.RowLabelsColumn = col.Ordinal;
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblUDC")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "###0";
					column.Header.VisiblePosition = 1;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblUAC")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "###0";
					column.Header.VisiblePosition = 2;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblIDC")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "###0.00";
					column.Header.VisiblePosition = 3;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblIAC")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "###0.00";
					column.Header.VisiblePosition = 4;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblPDC")) {
					// no pdc display for pv
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Hidden = true;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblPAC")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "#######0";
					column.Header.VisiblePosition = 6;
					includeChartCol(col.ColumnName, true);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblTEMP")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Header.VisiblePosition = 7;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblSOLAR")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Header.VisiblePosition = 8;
					includeChartCol(col.ColumnName, false);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblPowerDay")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "#######0";
					column.Header.VisiblePosition = 9;
					includeChartCol(col.ColumnName, true);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "dblPowerSUM")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Format = "########.00";
					column.Header.VisiblePosition = 10;
					includeChartCol(col.ColumnName, true);
				} else if (col.ColumnName == localizedDataCaption("tbwOnline", "strUIStatus")) {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					column.Header.VisiblePosition = 11;
					includeChartCol(col.ColumnName, false);
				} else {
					UltraGridColumn column = ugMain.DisplayLayout.Bands[0].Columns[col.ColumnName];
					// Unmatched columns are pushed to the last position before being hidden, so
					// they do not shift the fixed positions above.
					column.Header.VisiblePosition = ugMain.DisplayLayout.Bands[0].Columns.Count - 1;
					column.Hidden = true;
					includeChartCol(col.ColumnName, false);
				}
			}
			#endregion

			// Binding happens after the layout is configured, so the formats and positions apply
			// to the bound band.
			ugMain.DataBind();
			ucGraph.DataSource = this.dataSetOLV.tbwOnline;
			ucGraph.DataBind();
		}
		
		/// <summary>
		/// Builds the key from table and column, e.g. "Data.tbwOnline.dblPAC", and returns whatever
		/// the resource table holds for it.
		/// </summary>
		private string localizedDataCaption(string dataTableName, string dataColName) {
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			
			string key = "Data." + dataTableName + "." + dataColName;
			string label = res[key];
			
			return label;
		}
		
		/// <summary>
		/// Ids the monitor cannot find are skipped silently. A sub-inverter is also skipped when
		/// its parent is among the inverters selected in the monitor settings. A duplicate id in
		/// the array makes SortedList.Add throw.
		/// </summary>
		private void initInverterCollection(int[] idInverters) {
			SWNTMonitor monitor = SWNTMonitor.GetInstance();
			SWNTInverter inv;

			bool bAdd;
			
			foreach (int id in idInverters) {
				inv = monitor.Find(id);
				if (inv != null) {
					bAdd = true;
					if (inv.IsSubInverter && monitor.MonitorSettings.SelectedInvertersContains(inv.ParentID)) {
						bAdd = false;
					}
					if (bAdd) {
						slInverters.Add(id, inv);
					}
				}
			}
		}

		#endregion

		#region Misc private methods
		private void stopAll() {
			stopAll(false);
		}

		/// <summary>
		/// Only systems with a non-zero Count have their worker stopped; with disconnect set, their
		/// serial connector is closed as well.
		/// </summary>
		private void stopAll(bool disconnect) {
			Hashtable hashTable = this.getSystemsForInverters();

			foreach (SWNTInverterSystem system in hashTable.Values) {
				if (system.Count > 0) {
					system.WorkerThread.Stop();
					if (disconnect) {
						system.SerialConnector.Close();
					}
				}
			}

		}

		/// <summary>
		/// Collects the distinct owner systems of the polled inverters, deduplicated by SystemID.
		/// It is recomputed on each call, so it reflects monitor.Find at that moment.
		/// </summary>
		private Hashtable getSystemsForInverters() {
			SWNTMonitor monitor = SWNTMonitor.GetInstance();
			SWNTInverter inv = null;
			Hashtable hashTable = new Hashtable();
			SWNTInverterSystem invSys;

			foreach (int id in this.slInverters.Keys) {
				inv = monitor.Find(id);
				/* system not already in hashtable? */
				if (inv != null) {
					invSys = inv.OwnerSystem;
					if (!hashTable.Contains(invSys.SystemID)) {
						hashTable.Add(invSys.SystemID, invSys);
					}
				}
			}

			return hashTable;
		}

		/// <summary>
		/// Must be paired with disConnectSystemsFromWorker, which removes the same three handlers.
		/// Removal with a new delegate works because delegates compare equal by target and method.
		/// </summary>
		private void connectSystemsToWorker() {
			Hashtable hashTable = getSystemsForInverters();

			foreach (SWNTInverterSystem system in hashTable.Values) {
				system.WorkerThread.JobDone += new SWNTWorkerThread.JobDoneHandler(this.OnJobDone);
				system.WorkerThread.AbortingAllJobs += new SWNTWorkerThread.AbortingAllJobsHandler(this.OnAbortingAllJobs);
				system.WorkerThread.ExceptionDetected += new SWNTWorkerThread.ExceptionHandler(this.OnExceptionDetected);
				system.WorkerThread.ClearError();
				system.WorkerThread.Start();
			}
		}

		private void disConnectSystemsFromWorker() {
			Hashtable hashTable = getSystemsForInverters();

			// Workers are stopped before their handlers are removed and their RX idle state is
			// reset.
			stopAll(false);

			foreach (SWNTInverterSystem system in hashTable.Values) {
				system.WorkerThread.JobDone -= new SWNTWorkerThread.JobDoneHandler(this.OnJobDone);
				system.WorkerThread.AbortingAllJobs -= new SWNTWorkerThread.AbortingAllJobsHandler(this.OnAbortingAllJobs);
				system.WorkerThread.ExceptionDetected -= new SWNTWorkerThread.ExceptionHandler(this.OnExceptionDetected);
				system.ResetRXIdle();
			}
		}

		/// <summary>
		/// Runs on every idle tick. A system gets new jobs only while fewer than 10 are left in its
		/// queue. One call adds a job for every polled inverter, so a queue holding 9 can grow to 9
		/// plus that count. DoResultsToDB is off, so results feed only this form.
		/// </summary>
		private void runNextJobs() {
			Hashtable systems = this.getSystemsForInverters();
			SWNTMonitor monitor = SWNTMonitor.GetInstance();

			foreach (SWNTInverterSystem system in systems.Values) {
				system.WorkerThread.ClearError();
				if (system.WorkerThread.CountLeft < 10) {
					foreach (SWNTInverter inv in system.Inverters) {
						if (inv.SeriesID == (int)SERIES.NT10K) {
							if (slInverters.ContainsKey(inv.InverterID)) {
								// For an NT10K parent, the address byte 0xff is passed instead of
								// 1, the value used for other series.
								byte bAll = 0xff;
								ArrayList readCommands = SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_OLV, 1, inv.Protocol, inv.Address, bAll, system.SerialConnector);
								SWNTWorkerThread.SWNTJob job = new SWNTWorkerThread.SWNTJob(inv, readCommands, inv.SerialConnector.DefaultTimeout, monitor.MonitorSettings.CommandPause);
								job.DoResultsToDB = false;
								system.WorkerThread.Enqueue(job);
							}
							// Each NT10K is read as up to three sub-inverters at indexes 0 to 2,
							// each addressed by its own SubInverterNr. The parent and its subs are
							// queued independently, depending on which of them are in slInverters.
							for (byte bInvNr = 0; bInvNr < 3; ++bInvNr) {
								SWNTInverter sinv = inv.SubInverters[bInvNr];
								if (slInverters.ContainsKey(sinv.InverterID)) {
									byte bSubInvNr = sinv.SubInverterNr;
									ArrayList readSubCommands = SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_OLV, 1, sinv.Protocol, sinv.Address, bSubInvNr, system.SerialConnector);
									SWNTWorkerThread.SWNTJob job = new SWNTWorkerThread.SWNTJob(sinv, readSubCommands, sinv.SerialConnector.DefaultTimeout, monitor.MonitorSettings.CommandPause);
									job.DoResultsToDB = false;
									system.WorkerThread.Enqueue(job);
								}
							}
						} else {
							if (slInverters.ContainsKey(inv.InverterID)) {
								byte bInverter = (byte)1;
								ArrayList readCommands = SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_OLV, 1, inv.Protocol, inv.Address, bInverter, system.SerialConnector);
								SWNTWorkerThread.SWNTJob job = new SWNTWorkerThread.SWNTJob(inv, readCommands, inv.SerialConnector.DefaultTimeout, monitor.MonitorSettings.CommandPause);
								job.DoResultsToDB = false;
								system.WorkerThread.Enqueue(job);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Any error other than ERROR_NONE also switches off DoOnlineData in the shared monitor
		/// settings. ERROR_NONE and error codes not listed below return an empty string.
		/// </summary>
		private string localizedErrorMessage(SWNT_ERROR err) {
			string strRes = "";
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

			if (err != SWNT_ERROR.ERROR_NONE) {
				SWNTMonitor monitor = SWNTMonitor.GetInstance();
				monitor.MonitorSettings.DoOnlineData = false;

				switch (err) {
					case SWNT_ERROR.ERROR_RX_EXCEPTION :
						strRes = res["Error.ERROR_RX_EXCEPTION"];
						break;
					case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED :
						strRes = res["Error.ERROR_COMMAND_EXECUTION_FAILED"];
						break;
					case SWNT_ERROR.ERROR_JOB_ABORTED :
						strRes = res["Error.ERROR_JOB_ABORTED"];
						break;
					case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED :
						strRes = res["Error.ERROR_MODEM_CONNECT_FAILED"];
						break;
					case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED :
						strRes = res["Error.ERROR_MODEM_NOT_CONNECTED"];
						break;
					case SWNT_ERROR.ERROR_PORT_NOT_OPEN :
						strRes = res["Error.ERROR_PORT_NOT_OPEN"];
						break;
					case SWNT_ERROR.ERROR_INTERNAL :
						strRes = res["Error.ERROR_INTERNAL"];
						break;
					case SWNT_ERROR.ERROR_TIMEOUT :
						strRes = res["Error.ERROR_TIMEOUT"];
						break;
					case SWNT_ERROR.ERROR_WRITE_DB :
						strRes = res["Error.ERROR_WRITE_DB"];
						break;
				}
			}

			return strRes;
		}

		
		/// <summary>
		/// 64-entry palette for the chart; the fill loop relies on vals having the same length.
		/// </summary>
		readonly Color[] m_TorrenixColors = new Color[64];
		private void	setTorrenixColorTable()
		{
			int[] vals = new int[64] {
				16711680,
				16409600,
				16750848,
				16760576,
				16776960,
				12582656,
				9240320,
				65280,
				65471,
				49151,
				33023,
				255,
				8388863,
				12517631,
				16711935,
				16711808,
				16744576,
				16760704,
				16768896,
				12582784,
				8454047,
				8445951,
				8429567,
				10453247,
				14647551,
				16744607,
				11730944,
				11031552,
				11042304,
				11053056,
				8300544,
				43176,
				136,
				5505192,
				9633939,
				9633865,
				8912896,
				6106880,
				6118656,
				3104000,
				3080285,
				6297088,
				22880,
				1710618,
				4210752,
				6710886,
				9211020,
				11711154,
				11699837,
				11704445,
				11186813,
				8237702,
				8235698,
				8228786,
				8814002,
				11697578,
				14277081,
				15577778,
				15585458,
				14937522,
				12381618,
				11726288,
				11713773,
				13677293
			};
			for(int i = 0; i < m_TorrenixColors.Length; i++)
			{
				m_TorrenixColors[i] = Color.FromArgb(vals[i]);
			}

			// CustomLinear replaces the designer's LinearRange model so the chart uses this
			// palette.
			ucGraph.ColorModel.CustomPalette = this.m_TorrenixColors;
			ucGraph.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
			
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
				// Only the designer components container is disposed here.
				if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbwOnline", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idOnline");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idInverter");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dtmDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblUDC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblIDC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblUAC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblIAC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblPDC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblPAC");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblTEMP");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblSOLAR");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblPowerDay");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblPowerSUM");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dblOverflow");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idStatus");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strUIStatus");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strInverterName");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement1 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTSystemOverview));
            this.dataSetOLV = new de.torrenix.ntmonitor.DataSetOLV();
            this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.ugMain = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.ucGraph = new Infragistics.Win.UltraWinChart.UltraChart();
            this.panelRight = new System.Windows.Forms.Panel();
            this.ugSummary = new Infragistics.Win.Misc.UltraGroupBox();
            this.edtPowerSum = new System.Windows.Forms.TextBox();
            this.ulPowerSum = new Infragistics.Win.Misc.UltraLabel();
            this.edtSumOfAll = new System.Windows.Forms.TextBox();
            this.ulSumOfAll = new Infragistics.Win.Misc.UltraLabel();
            this.edtSumOfDay = new System.Windows.Forms.TextBox();
            this.ulSumOfDay = new Infragistics.Win.Misc.UltraLabel();
            this.ubEnd = new Infragistics.Win.Misc.UltraButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetOLV)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugMain)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucGraph)).BeginInit();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugSummary)).BeginInit();
            this.ugSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataSetOLV
            // 
            this.dataSetOLV.DataSetName = "DataSetOLV";
            this.dataSetOLV.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // usbMain
            // 
            this.usbMain.Location = new System.Drawing.Point(0, 550);
            this.usbMain.Name = "usbMain";
            ultraStatusPanel1.Key = "Text";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel2.Key = "Progress";
            ultraStatusPanel2.ProgressBarInfo.ShowLabel = false;
            ultraStatusPanel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.usbMain.Size = new System.Drawing.Size(792, 23);
            this.usbMain.TabIndex = 0;
            this.usbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.XP;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.ugMain);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 406);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(792, 144);
            this.panelBottom.TabIndex = 2;
            // 
            // ugMain
            // 
            appearance.BackColor = System.Drawing.SystemColors.Window;
            appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugMain.DisplayLayout.Appearance = appearance;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn12.Header.VisiblePosition = 11;
            ultraGridColumn13.Header.VisiblePosition = 12;
            ultraGridColumn14.Header.VisiblePosition = 13;
            ultraGridColumn15.Header.VisiblePosition = 14;
            ultraGridColumn16.Header.VisiblePosition = 15;
            ultraGridColumn17.Header.VisiblePosition = 16;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17});
            this.ugMain.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ugMain.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugMain.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.ugMain.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugMain.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.ugMain.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugMain.DisplayLayout.GroupByBox.Hidden = true;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugMain.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.ugMain.DisplayLayout.MaxColScrollRegions = 1;
            this.ugMain.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugMain.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugMain.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.ugMain.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ugMain.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugMain.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ugMain.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugMain.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.ugMain.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugMain.DisplayLayout.Override.CellAppearance = appearance7;
            this.ugMain.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ugMain.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.ugMain.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugMain.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.ugMain.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugMain.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.ugMain.DisplayLayout.Override.RowAppearance = appearance10;
            this.ugMain.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugMain.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.ugMain.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugMain.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugMain.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ugMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugMain.Location = new System.Drawing.Point(0, 0);
            this.ugMain.Name = "ugMain";
            this.ugMain.Size = new System.Drawing.Size(792, 144);
            this.ugMain.TabIndex = 6;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panelLeft);
            this.panelTop.Controls.Add(this.panelRight);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(792, 406);
            this.panelTop.TabIndex = 4;
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.ucGraph);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(512, 406);
            this.panelLeft.TabIndex = 11;
            // 
            // ucGraph
            // 
            this.ucGraph.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.ColumnChart;
            this.ucGraph.Axis.X.Extent = 60;
            this.ucGraph.Axis.X.Labels.Flip = false;
            this.ucGraph.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.X.Labels.OrientationAngle = 30;
            this.ucGraph.Axis.X.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucGraph.Axis.X.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.X.Labels.Visible = false;
            this.ucGraph.Axis.X.ScrollScale.Height = 10;
            this.ucGraph.Axis.X.ScrollScale.Visible = false;
            this.ucGraph.Axis.X.ScrollScale.Width = 15;
            this.ucGraph.Axis.X.TickmarkInterval = 0;
            this.ucGraph.Axis.X2.Extent = 30;
            this.ucGraph.Axis.X2.Labels.Flip = false;
            this.ucGraph.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ucGraph.Axis.X2.Labels.OrientationAngle = 0;
            this.ucGraph.Axis.X2.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.ucGraph.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ucGraph.Axis.X2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.X2.Labels.Visible = false;
            this.ucGraph.Axis.X2.LineColor = System.Drawing.Color.Transparent;
            this.ucGraph.Axis.X2.ScrollScale.Height = 10;
            this.ucGraph.Axis.X2.ScrollScale.Visible = false;
            this.ucGraph.Axis.X2.ScrollScale.Width = 15;
            this.ucGraph.Axis.X2.TickmarkInterval = 0;
            this.ucGraph.Axis.Y.Extent = 60;
            this.ucGraph.Axis.Y.Labels.Flip = false;
            this.ucGraph.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ucGraph.Axis.Y.Labels.OrientationAngle = 0;
            this.ucGraph.Axis.Y.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this.ucGraph.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ucGraph.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ucGraph.Axis.Y.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Y.LineEndCapStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Triangle;
            this.ucGraph.Axis.Y.ScrollScale.Height = 10;
            this.ucGraph.Axis.Y.ScrollScale.Visible = true;
            this.ucGraph.Axis.Y.ScrollScale.Width = 15;
            this.ucGraph.Axis.Y.TickmarkInterval = 50;
            this.ucGraph.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ucGraph.Axis.Y.Visible = false;
            this.ucGraph.Axis.Y2.Labels.Flip = false;
            this.ucGraph.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Y2.Labels.OrientationAngle = 0;
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Y2.ScrollScale.Height = 10;
            this.ucGraph.Axis.Y2.ScrollScale.Visible = false;
            this.ucGraph.Axis.Y2.ScrollScale.Width = 15;
            this.ucGraph.Axis.Y2.TickmarkInterval = 0;
            this.ucGraph.Axis.Z.Labels.Flip = false;
            this.ucGraph.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Z.Labels.OrientationAngle = 0;
            this.ucGraph.Axis.Z.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ucGraph.Axis.Z.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Z.ScrollScale.Height = 10;
            this.ucGraph.Axis.Z.ScrollScale.Visible = false;
            this.ucGraph.Axis.Z.ScrollScale.Width = 15;
            this.ucGraph.Axis.Z.TickmarkInterval = 0;
            this.ucGraph.Axis.Z2.Labels.Flip = false;
            this.ucGraph.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ucGraph.Axis.Z2.Labels.OrientationAngle = 0;
            this.ucGraph.Axis.Z2.Labels.SeriesLabels.Flip = false;
            this.ucGraph.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ucGraph.Axis.Z2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ucGraph.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ucGraph.Axis.Z2.ScrollScale.Height = 10;
            this.ucGraph.Axis.Z2.ScrollScale.Visible = false;
            this.ucGraph.Axis.Z2.ScrollScale.Width = 15;
            this.ucGraph.Axis.Z2.TickmarkInterval = 0;
            this.ucGraph.ColorModel.AlphaLevel = ((byte)(220));
            this.ucGraph.ColorModel.ColorBegin = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(99)))), ((int)(((byte)(2)))));
            this.ucGraph.ColorModel.ColorEnd = System.Drawing.Color.DarkBlue;
            this.ucGraph.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.LinearRange;
            this.ucGraph.ColumnChart.ColumnSpacing = 1;
            this.ucGraph.Data.EmptyStyle.LegendDisplayType = Infragistics.UltraChart.Shared.Styles.LegendEmptyDisplayType.DisplayEmpty;
            this.ucGraph.Data.EmptyStyle.LineStyle.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            this.ucGraph.Data.EmptyStyle.LineStyle.EndStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.NoAnchor;
            this.ucGraph.Data.EmptyStyle.LineStyle.MidPointAnchors = false;
            this.ucGraph.Data.EmptyStyle.LineStyle.StartStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.NoAnchor;
            this.ucGraph.Data.RowLabelsColumn = 4;
            this.ucGraph.Data.SwapRowsAndColumns = true;
            this.ucGraph.Data.UseRowLabelsColumn = true;
            this.ucGraph.Data.ZeroAligned = true;
            this.ucGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGraph.DockPadding.All = 50;
            this.ucGraph.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGraph.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Top;
            this.ucGraph.Legend.Visible = true;
            this.ucGraph.Location = new System.Drawing.Point(0, 0);
            this.ucGraph.Name = "ucGraph";
            this.ucGraph.Size = new System.Drawing.Size(512, 406);
            this.ucGraph.StackChart.StackStyle = Infragistics.UltraChart.Shared.Styles.StackStyle.Stacked;
            this.ucGraph.TabIndex = 8;
            this.ucGraph.TitleBottom.Visible = false;
            this.ucGraph.TitleTop.Text = "";
            this.ucGraph.TitleTop.Visible = false;
            this.ucGraph.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.ucGraph.Tooltips.FormatString = "< SERIES_LABEL> <ITEM_LABEL>: <DATA_VALUE:00.##>";
            this.ucGraph.Tooltips.HighlightFillColor = System.Drawing.Color.Red;
            this.ucGraph.Tooltips.Overflow = Infragistics.UltraChart.Shared.Styles.TooltipOverflow.Hidden;
            paintElement1.Fill = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ucGraph.Tooltips.PE = paintElement1;
            this.ucGraph.Tooltips.UseControl = false;
            this.ucGraph.InvalidDataReceived += new Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventHandler(this.ucGraph_InvalidDataReceived);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.ugSummary);
            this.panelRight.Controls.Add(this.ubEnd);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(512, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(280, 406);
            this.panelRight.TabIndex = 10;
            // 
            // ugSummary
            // 
            this.ugSummary.Controls.Add(this.edtPowerSum);
            this.ugSummary.Controls.Add(this.ulPowerSum);
            this.ugSummary.Controls.Add(this.edtSumOfAll);
            this.ugSummary.Controls.Add(this.ulSumOfAll);
            this.ugSummary.Controls.Add(this.edtSumOfDay);
            this.ugSummary.Controls.Add(this.ulSumOfDay);
            this.ugSummary.Location = new System.Drawing.Point(16, 24);
            this.ugSummary.Name = "ugSummary";
            this.ugSummary.Size = new System.Drawing.Size(256, 248);
            this.ugSummary.SupportThemes = false;
            this.ugSummary.TabIndex = 9;
            this.ugSummary.Text = "System-Daten";
            // 
            // edtPowerSum
            // 
            this.edtPowerSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtPowerSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtPowerSum.Location = new System.Drawing.Point(24, 48);
            this.edtPowerSum.Name = "edtPowerSum";
            this.edtPowerSum.ReadOnly = true;
            this.edtPowerSum.Size = new System.Drawing.Size(208, 26);
            this.edtPowerSum.TabIndex = 5;
            this.edtPowerSum.Text = "";
            // 
            // ulPowerSum
            // 
            this.ulPowerSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ulPowerSum.Location = new System.Drawing.Point(24, 24);
            this.ulPowerSum.Name = "ulPowerSum";
            this.ulPowerSum.Size = new System.Drawing.Size(208, 23);
            this.ulPowerSum.TabIndex = 4;
            this.ulPowerSum.Text = "Momentan Leistung [kW]";
            // 
            // edtSumOfAll
            // 
            this.edtSumOfAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtSumOfAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtSumOfAll.Location = new System.Drawing.Point(24, 184);
            this.edtSumOfAll.Name = "edtSumOfAll";
            this.edtSumOfAll.ReadOnly = true;
            this.edtSumOfAll.Size = new System.Drawing.Size(208, 23);
            this.edtSumOfAll.TabIndex = 3;
            this.edtSumOfAll.Text = "";
            // 
            // ulSumOfAll
            // 
            this.ulSumOfAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ulSumOfAll.Location = new System.Drawing.Point(24, 160);
            this.ulSumOfAll.Name = "ulSumOfAll";
            this.ulSumOfAll.Size = new System.Drawing.Size(208, 23);
            this.ulSumOfAll.TabIndex = 2;
            this.ulSumOfAll.Text = "Energieertrag gesamt [kWh]";
            // 
            // edtSumOfDay
            // 
            this.edtSumOfDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtSumOfDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtSumOfDay.Location = new System.Drawing.Point(24, 128);
            this.edtSumOfDay.Name = "edtSumOfDay";
            this.edtSumOfDay.ReadOnly = true;
            this.edtSumOfDay.Size = new System.Drawing.Size(208, 23);
            this.edtSumOfDay.TabIndex = 1;
            this.edtSumOfDay.Text = "";
            // 
            // ulSumOfDay
            // 
            this.ulSumOfDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ulSumOfDay.Location = new System.Drawing.Point(24, 104);
            this.ulSumOfDay.Name = "ulSumOfDay";
            this.ulSumOfDay.Size = new System.Drawing.Size(208, 23);
            this.ulSumOfDay.TabIndex = 0;
            this.ulSumOfDay.Text = "Energieertrag heute [Wh]";
            // 
            // ubEnd
            // 
            this.ubEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubEnd.Location = new System.Drawing.Point(184, 360);
            this.ubEnd.Name = "ubEnd";
            this.ubEnd.TabIndex = 8;
            this.ubEnd.Text = "Beenden";
            this.ubEnd.Click += new System.EventHandler(this.ubEnd_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 403);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(792, 3);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // SWNTSystemOverview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.usbMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SWNTSystemOverview";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Leistungsdaten Online";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SWNTSystemOverview_Closing);
            this.Load += new System.EventHandler(this.SWNTSystemOverview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetOLV)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugMain)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ucGraph)).EndInit();
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugSummary)).EndInit();
            this.ugSummary.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Event handler
		/// <summary>
		/// Used to re-post OnJobDone onto the grid's thread.
		/// </summary>
		private delegate void OnJobDoneDelegate(object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e);
		/// <summary>
		/// Raised on a worker thread. When called off the UI thread, it re-queues itself with
		/// BeginInvoke and returns without waiting, so all table and control updates happen on the
		/// UI thread.
		/// </summary>
		private void OnJobDone(object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e) {
			if (this.ugMain.InvokeRequired) {
				OnJobDoneDelegate method = new OnJobDoneDelegate(this.OnJobDone);
				object[] args = { sender, e };
				ugMain.BeginInvoke(method, args);
			} else {
				this.dummyProgress += 25;
				this.dummyProgress %= 100;

				SWNTWorkerThread.SWNTJob job = e.Job;
				SWNT_ERROR err = e.Error;
				DataRow[] dataRows = null;
								
				// One row per inverter is expected; only the first match is ever used.
				if (dataSetOLV.tbwOnline.Rows.Count > 0) {
					dataRows = this.dataSetOLV.tbwOnline.Select("idInverter = " + job.JobInverter.InverterID.ToString());
				}

				SWNTHRResultData hrdata = e.Result;
				bool bNew = false;

				// On error, a placeholder row holding the name and the message is created when
				// none exists. Otherwise only the status text is replaced and the last values stay
				// visible. No measured values are written.
				if (err != SWNT_ERROR.ERROR_NONE) {
					if (dataRows == null || dataRows.Length < 1) {
						dataRows = new DataRow[1];
						dataRows[0] = dataSetOLV.tbwOnline.NewRow();
						dataRows[0]["idInverter"] = job.JobInverter.InverterID;
						dataRows[0]["strUIStatus"] = this.localizedErrorMessage(err);
						dataRows[0]["strInverterName"] = job.JobInverter.InverterName;
						bNew = true;
					} else {
						dataRows[0]["strUIStatus"] = this.localizedErrorMessage(err);
					}

					if (bNew) {
						this.dataSetOLV.tbwOnline.Rows.Add(dataRows[0]);
					}
					this.dataSetOLV.AcceptChanges();

					return;
				}

				// Only a result set with exactly one entry is applied; anything else leaves the
				// table untouched.
				if (hrdata != null && hrdata.Count == 1) {
					if (dataRows == null || dataRows.Length < 1) {
						dataRows = new DataRow[1];
						dataRows[0] = dataSetOLV.tbwOnline.NewRow();
						bNew = true;
					}

					SWNTHRBaseResult result = (SWNTHRBaseResult)hrdata[0];
					if (result.ResultType == HR_RESULT_TYPE.ONLINE_VALUES_SUM) {
						SWNTHROLVSUMData olvsum = result as SWNTHROLVSUMData;
						dataRows[0]["idInverter"] = job.JobInverter.InverterID;
						dataRows[0]["dtmDate"] = olvsum.Date;
						dataRows[0]["dblPAC"] = olvsum.PAC;
						dataRows[0]["dblPDC"] = olvsum.PDC;

						// NaN becomes DBNull so the cell shows blank instead of "NaN".
						if (double.IsNaN(olvsum.Temp)) {
							dataRows[0]["dblTEMP"] = DBNull.Value;
						} else {
							dataRows[0]["dblTEMP"] = olvsum.Temp;
						}
						if (double.IsNaN(olvsum.Solar)) {
							dataRows[0]["dblSOLAR"] = DBNull.Value;
						} else {
							dataRows[0]["dblSOLAR"] = olvsum.Solar;
						}
						dataRows[0]["dblPowerDay"] = olvsum.PowerDay;
						// PowerSUM is divided by 1000, e.g. 2500000 is stored as 2500.
						dataRows[0]["dblPowerSUM"] = olvsum.PowerSUM / 1000.0;
						dataRows[0]["dblOverflow"] = olvsum.Overflow;
						dataRows[0]["idStatus"] = olvsum.Status;
						dataRows[0]["strUIStatus"] = olvsum.UIStatus;
						dataRows[0]["strInverterName"] = job.JobInverter.InverterName;
					} else if (result.ResultType == HR_RESULT_TYPE.ONLINE_VALUES) {
						SWNTHROLVData olv = result as SWNTHROLVData;
						dataRows[0]["idInverter"] = job.JobInverter.InverterID;
						dataRows[0]["dtmDate"] = olv.Date;
						dataRows[0]["dblUDC"] = olv.UDC;
						dataRows[0]["dblIDC"] = olv.IDC;
						dataRows[0]["dblUAC"] = olv.UAC;
						dataRows[0]["dblIAC"] = olv.IAC;
						if (double.IsNaN(olv.Temp)) {
							dataRows[0]["dblTEMP"] = DBNull.Value;
						} else {
							dataRows[0]["dblTEMP"] = olv.Temp;
						}
						if (double.IsNaN(olv.Solar)) {
							dataRows[0]["dblSOLAR"] = DBNull.Value;
						} else {
							dataRows[0]["dblSOLAR"] = olv.Solar;
						}
						dataRows[0]["dblPowerDay"] = olv.PowerDay;
						dataRows[0]["dblPowerSUM"] = olv.PowerSUM / 1000.0;
						dataRows[0]["dblOverflow"] = olv.Overflow;
						dataRows[0]["idStatus"] = olv.Status;
						dataRows[0]["strUIStatus"] = olv.UIStatus;
						dataRows[0]["strInverterName"] = job.JobInverter.InverterName;
						dataRows[0]["dblPAC"] = olv.UAC * olv.IAC;
						dataRows[0]["dblPDC"] = olv.UDC * olv.IDC;
					} else {
						// For an unknown result type, an existing row keeps its old values and a
						// new row is discarded; the summary boxes are not updated.
						dataRows[0] = null;
					}

					if (bNew && dataRows[0] != null) {
						this.dataSetOLV.tbwOnline.Rows.Add(dataRows[0]);
					}
					this.dataSetOLV.AcceptChanges();
					
					// SumPAC, SumOfAll and SumOfDay are table-wide aggregates, so any updated row
					// yields the system totals.
					if (dataRows[0] != null) {
						this.edtPowerSum.Text = String.Format("{0:#######0.00}", dataRows[0]["SumPAC"]);
						this.edtSumOfAll.Text = dataRows[0]["SumOfAll"].ToString();
						this.edtSumOfDay.Text = dataRows[0]["SumOfDay"].ToString();
					}
				}
			}
		}

		private void OnAbortingAllJobs(object sender, SWNTWorkerThread.SWNTAbortingAllEventArgs e) {
		}

		private void OnExceptionDetected(object sender, SWNTWorkerThread.SWNTExceptionEventArgs e) {
		}

		/// <summary>
		/// Replaces the designer texts with localized ones. It then starts the workers before
		/// hooking Idle, so the first idle tick can enqueue jobs.
		/// </summary>
		private void SWNTSystemOverview_Load(object sender, System.EventArgs e) {
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

			this.Text = res["SystemOverview.Title"];
			this.ugSummary.Text = res["SystemOverview.GroupLabel"];
			this.ulPowerSum.Text = res["SystemOverview.CurrentPower"];
			this.ulSumOfAll.Text = res["SystemOverview.SumOfAll"];
			this.ulSumOfDay.Text = res["SystemOverview.SumOfDay"];
			this.ubEnd.Text = res["SystemOverview.ButtonClose"];

			this.connectSystemsToWorker();
			Application.Idle += new EventHandler(this.Application_Idle);
		}
		
		/// <summary>
		/// Idle fires whenever the UI message queue empties, so polling and the close request both
		/// run on the UI thread between messages.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e) {
			if (!bStop) {
				this.runNextJobs();
			} else {
				Close();
			}
			this.updateStatusBar();
		}

		/// <summary>
		/// Idle is removed first so no new jobs are queued while the workers are stopped and
		/// unhooked.
		/// </summary>
		private void SWNTSystemOverview_Closing(object sender, CancelEventArgs e) {
			Application.Idle -= new EventHandler(this.Application_Idle);
			this.disConnectSystemsFromWorker();
		}

		/// <summary>
		/// Closing is deferred to Application_Idle through the bStop flag.
		/// </summary>
		private void ubEnd_Click(object sender, System.EventArgs e) {
			bStop = true;
		}
		#endregion

		/// <summary>
		/// Invalid chart data shows the localized empty-chart text, set in the constructor, in
		/// orange.
		/// </summary>
		private void ucGraph_InvalidDataReceived(object sender, Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventArgs e)
		{
			e.Text = this.ucGraph.EmptyChartText;
			e.LabelStyle.FontColor = Color.Orange;
		}

	}
}
