/*
 * Builds the monitor window and binds its grid and chart to the data chosen in the shared monitor
 * settings. The constructor runs preInit, the designer setup and afterInit, then attaches the tree
 * handlers. After that it sets the localized menu captions and binds the data model. initDataModel
 * picks one of three paths from the interval and the online-data switch. Two of them show
 * dataSetOLV through the transposing view m_tds. The third queries the database into m_dsStandard
 * and pivots the result for the chart. localizedDataCaption builds every column name, so a name
 * made in one method matches the name looked up in another.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Security.Principal;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.Misc;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Shared.Styles;

using de.torrenix.ntmonitor.database;




namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorForm : Form
    {

        /// <summary>
        /// Database access used for the online-table schema query in removeOLVUserColumns and for
        /// the interval queries in initDataModel.
        /// </summary>
        private SWNTDBAccess m_DBAccess = null;
        private JobInfo jobInfo = null;
        /// <summary>
        /// Result of the last interval query, for day, month, year, status and fifteen-minute data.
        /// It is cleared before each reload and is bound directly to the grid.
        /// </summary>
        private DataSet m_dsStandard = null;
        /// <summary>
        /// Transposing view over dataSetOLV.tbwOnline. Null means it must be rebuilt. Methods that
        /// replace it dispose the old instance first.
        /// </summary>
        private TransformDataset m_tds = null;
        /// <summary>
        /// Created signaled, so a wait on it returns at once until something calls Reset.
        /// </summary>
        private ManualResetEvent m_ActionAllowed = new ManualResetEvent(true);
        private bool m_sbNeedUpdate = false;
        private bool m_runDoGetDataNextIdle = false;
        private Queue m_getData = new Queue();
        /// <summary>
        /// Also created signaled, so waits pass until it is reset.
        /// </summary>
        private ManualResetEvent m_OLVStarted = new ManualResetEvent(true);
        private bool b_AutoScrollScale = true;
        /// <summary>
        /// Creates an instance of the SWNTMonitor filling all UI-control fields
        /// with the corresponding values set in SWNTMonitorSettings.
        /// </summary>
		public SWNTMonitorForm()
		{
			if (!this.DesignMode)
			{
				// If preInit reports failure, construction stops with a localized exception before
				// any control exists.
				if (!preInit())
				{
					SWNTMonitorRessources ressources = SWNTMonitorRessources.GetInstance();
					throw new Exception(ressources["ErrorMessage.ImportWorkDataFailed"]);
				}
			}

			// The selected data is copied before InitializeComponent and written back right after
			// it. This undoes any change the designer setup makes to the settings' selection list.
			string[] localSelectedData = SWNTMonitor.GetInstance().MonitorSettings.GetSelectedData();
            SWNTMonitorRessources r = SWNTMonitorRessources.GetInstance();
            // Updates the splash screen with the UI-init message at progress value 100 before the
            // controls are built.
            SWNTSplash.SetStatus(r["Splash.InitUI"], 100);
        
            InitializeComponent();
            
            SWNTMonitor.GetInstance().MonitorSettings.ClearSelectedData();
            SWNTMonitor.GetInstance().MonitorSettings.AddRangeSelectedData(localSelectedData);
			if (!this.DesignMode)
			{
				// afterInit runs only at runtime, after the controls exist, matching the preInit
				// guard above.
				afterInit();
			}
            // The tree handlers are attached after InitializeComponent and afterInit, so checks or
            // selections made during setup do not reach them.
            swntTreePanelMain.OnNodeChecked += new SWNTNodeCheckedHandler(swntTreePanelMain_OnNodeChecked);
            swntTreePanelMain.OnNodeAfterSelect += new SWNTNodeAfterSelectHandler(swntTreePanelMain_OnNodeAfterSelect);
 
			// Captions come first and the data model second, because the bound columns are named
			// from the same resource lookups. The splash closes only after both finish.
			initMenuesAndToolbars();
            initDataModel();
            SWNTSplash.CloseForm();
        }
        /// <summary>
        /// initializes titles for the menues and toolbars
        /// </summary>
        private void initMenuesAndToolbars()
        {
            // Each toolbar tool is looked up by its key and given the resource text stored under
            // that same key. The interval state tools are the exception and use the
            // INTERVAL.CAPTION keys.
            SWNTMonitorRessources r = SWNTMonitorRessources.GetInstance();
            ((ToolsCollectionBase)this.utbManager.Tools)[MENU_FILE].SharedProps.Caption = r[MENU_FILE];
            ((ToolsCollectionBase)this.utbManager.Tools)[MENU_FILE_EXIT].SharedProps.Caption = r[MENU_FILE_EXIT];
            ((ToolsCollectionBase)this.utbManager.Tools)[MENU_FILE_EXPORT_OLV].SharedProps.Caption = r[MENU_FILE_EXPORT_OLV];
            ((ToolsCollectionBase)this.utbManager.Tools)[MENU_FILE_PRINT].SharedProps.Caption = r[MENU_FILE_PRINT];
            ((ToolsCollectionBase)this.utbManager.Tools)[MENU_FILE_SAVE_OLV].SharedProps.Caption = r[MENU_FILE_SAVE_OLV];

			((ToolsCollectionBase)this.utbManager.Tools)[MENU_HELP].SharedProps.Caption = r[MENU_HELP];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_HELP_INFO].SharedProps.Caption = r[MENU_HELP_INFO];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_HELP_TORRENIX_MON].SharedProps.Caption = r[MENU_HELP_TORRENIX_MON];

			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM].SharedProps.Caption = r[MENU_SYSTEM];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM_EDIT].SharedProps.Caption = r[MENU_SYSTEM_EDIT];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM_GET_DATA].SharedProps.Caption = r[MENU_SYSTEM_GET_DATA];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM_NEW].SharedProps.Caption = r[MENU_SYSTEM_NEW];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM_DELETE].SharedProps.Caption = r[MENU_SYSTEM_DELETE];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_SYSTEM_SET_TIME].SharedProps.Caption = r[MENU_SYSTEM_SET_TIME];

			((ToolsCollectionBase)this.utbManager.Tools)[MENU_WINDOWS].SharedProps.Caption = r[MENU_WINDOWS];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_WINDOWS_CHART_VIEW].SharedProps.Caption = r[MENU_WINDOWS_CHART_VIEW];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_WINDOWS_DEFAULT_VIEW].SharedProps.Caption = r[MENU_WINDOWS_DEFAULT_VIEW];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_WINDOWS_GRID_VIEW].SharedProps.Caption = r[MENU_WINDOWS_GRID_VIEW];

			((ToolsCollectionBase)this.utbManager.Tools)[MENU_ADVANCED].SharedProps.Caption = r[MENU_ADVANCED];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_ADVANCED_COMPACT_DB].SharedProps.Caption = r[MENU_ADVANCED_COMPACT_DB];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_ADVANCED_IMPORT_MODEM].SharedProps.Caption = r[MENU_ADVANCED_IMPORT_MODEM];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_ADVANCED_OPTIONS].SharedProps.Caption = r[MENU_ADVANCED_OPTIONS];
			((ToolsCollectionBase)this.utbManager.Tools)[MENU_ADVANCED_SERVER_MODEM].SharedProps.Caption = r[MENU_ADVANCED_SERVER_MODEM];



			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_CHART_DEFAULTSIZE].SharedProps.Caption = r[TOOL_CHART_DEFAULTSIZE];

			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_DATACHECK].SharedProps.Caption = r[TOOL_DATACHECK];
            ((ToolsCollectionBase)this.utbManager.Tools)[TOOL_EPOCH].SharedProps.Caption = r[TOOL_EPOCH];
            ((ToolsCollectionBase)this.utbManager.Tools)[TOOL_EXCEL_EXPORT].SharedProps.Caption = r[TOOL_EXCEL_EXPORT];
            ((ToolsCollectionBase)this.utbManager.Tools)[TOOL_INTERVAL].SharedProps.Caption = r[TOOL_INTERVAL];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_ONLINE_OVERVIEW].SharedProps.Caption = r[TOOL_ONLINE_OVERVIEW];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_DAYDATA].SharedProps.Caption = r["INTERVAL.CAPTION.DAY"];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_MINUTEDATA].SharedProps.Caption = r["INTERVAL.CAPTION.FIFTEEN_MINS"];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_MONTHDATA].SharedProps.Caption = r["INTERVAL.CAPTION.MONTH"];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_ONLINEDATA].SharedProps.Caption = r["INTERVAL.CAPTION.OLV"];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_STATUSDATA].SharedProps.Caption = r["INTERVAL.CAPTION.STATUS_DATA"];
			((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STATE_YEARDATA].SharedProps.Caption = r["INTERVAL.CAPTION.YEAR"]; 

            ((ToolsCollectionBase)this.utbManager.Tools)[TOOL_STOP_ALL].SharedProps.Caption = r[TOOL_STOP_ALL];
            ((ToolsCollectionBase)this.utbManager.Tools)[TOOL_SYSTEM_DISCONNECT].SharedProps.Caption = r[TOOL_SYSTEM_DISCONNECT];
            
            // Titles for the interval, epoch and data-check panels come from their own resource
            // keys.
            swntIntervalControl.Title = r["INTERVALCONTROL.TITLE"];
            swntEpochControl.Title = r["EPOCHCONTROL.TITLE"];
			swntDataCheckControl.Title = r["DATACHECKCONTROL.TITLE"];


			// Dock panes are found by the fixed keys Navigation, Charting and Grid. These must
			// match the keys the panes were created with.
			ultraDockManagerMain.PaneFromKey("Navigation").Text = r["Treewindow.Title"];
			ultraDockManagerMain.PaneFromKey("Charting").Text = r["Graphwindow.Title"];
			ultraDockManagerMain.PaneFromKey("Grid").Text = r["Tablewindow.Title"];

			// Sets the localized tooltip shown when the pointer is over the status bar warning
			// sign.
			toolTipMain.SetToolTip(ulWarningSign, r["StatusBar.WarningSign.ToolTip"]);
 
			// Runs after the captions are set: it builds the interval option set, then refreshes
			// the data-selection popups.
			createOptionSetInterval();
            updateDataSelectionPopups();
        }

        /// <summary>
        /// Initializes a Datatable to show the online viewing data from DataSetOLV.tbwOnline
        /// 
        /// </summary>
        private void initTransformedOLV()
        {
            // The date and inverter-name captions must match the names of the caption columns that
            // initDatasetOLV adds, because both come from the same resource keys.
            string dateColName = "";
            string statusColName = "";

            // Any earlier view is disposed before the new one is built.
            if (m_tds != null)
            {
                m_tds.Dispose();
            }

            m_tds = null;

            dateColName = localizedDataCaption("tbwOnline", "dtmDate");
            statusColName = localizedDataCaption("tbwOnline", "strInverterName");

            // The selection array is copied into a new list, so adding the status column does not
            // change the settings. The list names the columns kept through the transposition: the
            // selected data plus the UI status.
            ArrayList stayingStates = new ArrayList(SWNTMonitor.GetInstance().MonitorSettings.GetSelectedData());
            stayingStates.Add(localizedDataCaption("tbwOnline", "strUIStatus"));
            // set the transformation for transposition of the results
            m_tds = new TransformDataset(dataSetOLV,
                                        dataSetOLV.tbwOnline.TableName,
                                        dateColName,
                                        statusColName,
                                        stayingStates);
        }

        /// <summary>
        /// Removes columns in dataSetOLV that are not standard and cannot get same values by TransformDataset
        /// </summary>
        private void removeOLVUserColumns()
        {
            // Does nothing when dataSetOLV is null. Otherwise it makes two passes, and only the
            // columns that survive both stay in tbwOnline.
            if (dataSetOLV != null)
            {
                DataSet ds = new DataSet();
                DataSetOLV olvOriginal = new DataSetOLV();
                // The WHERE 0=1 filter returns no rows. Filling from it yields only the database
                // table's column layout.
                OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM tbwOnline WHERE 0=1", m_DBAccess.Connection);
                // The connection is opened only if it was closed, and closed again afterwards, so
                // a caller's open connection is left as it was.
                bool neededToClose = m_DBAccess.IsClosed;
                
                if (neededToClose)
                {
                    m_DBAccess.Open();
                }
                da.Fill(ds);
                if (neededToClose)
                {
                    m_DBAccess.Close();
                }
                // First pass: the schema of a fresh typed DataSetOLV. Any column whose name is
                // missing there is dropped, including the caption columns from initDatasetOLV
                // unless a caption happens to equal a schema name.
                DataColumnCollection dcCol = olvOriginal.tbwOnline.Columns;
                ArrayList toRemove = new ArrayList();

                foreach (DataColumn dc in dataSetOLV.tbwOnline.Columns)
                {
                    // Names are collected first and removed in a later loop, because removing
                    // columns while enumerating the same collection would break the enumeration.
                    if (!dcCol.Contains(dc.ColumnName))
                    {
                        toRemove.Add(dc.ColumnName);
                    }
                }

                foreach (string colname in toRemove)
                {
                    dataSetOLV.tbwOnline.Columns.Remove(colname);
                }

                toRemove.Clear();

                // Second pass: the columns returned by the database query. A column the typed
                // schema has but the database table lacks is dropped here.
                dcCol = ds.Tables[0].Columns;

                foreach (DataColumn dc in dataSetOLV.tbwOnline.Columns)
                {
                    if (!dcCol.Contains(dc.ColumnName))
                    {
                        toRemove.Add(dc.ColumnName);
                    }
                }

                foreach (string colname in toRemove)
                {
                    dataSetOLV.tbwOnline.Columns.Remove(colname);
                }
            }

        }

        /// <summary>
        /// Initializes a DataSetOLV to show online viewing data
        /// 
        /// </summary>
        private void initDatasetOLV()
        {
            // Both views are unbound before the old view and dataset are disposed, so neither
            // control keeps a disposed source.
            swntChartingMain.DataSource = null;
            swntGridMain.DataSource = null;
            if (m_tds != null)
            {
                m_tds.Dispose();
            }
            m_tds = null;
            if (dataSetOLV != null)
            {
                dataSetOLV.Dispose();
            }

            // Each column added below is an expression column. It is named by the localized
            // caption and computes its value from the raw column of the typed table.
            dataSetOLV = new DataSetOLV();

            DataColumn newColumn = new DataColumn(localizedDataCaption("tbwOnline","dtmDate"),typeof(DateTime),"dtmDate");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","strInverterName"),typeof(string),"strInverterName");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblPowerDay"),typeof(double),"dblPowerDay");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            // The displayed sum is the stored value divided by 1000. For example, a stored 12345
            // shows as 12.345.
            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblPowerSUM"),typeof(double),"dblPowerSUM/1000");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblUDC"),typeof(double),"dblUDC");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblIDC"),typeof(double),"dblIDC");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblUAC"),typeof(double),"dblUAC");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblIAC"),typeof(double),"dblIAC");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblTEMP"),typeof(double),"dblTEMP");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblSOLAR"),typeof(double),"dblSOLAR");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            newColumn = new DataColumn(localizedDataCaption("tbwOnline","dblPAC"),typeof(double),"dblPAC");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            // The UI status column is the one text value carried through the transposition. The
            // chart later excludes it by caption.
            newColumn = new DataColumn(localizedDataCaption("tbwOnline","strUIStatus"),typeof(string),"strUIStatus");
            dataSetOLV.tbwOnline.Columns.Add(newColumn);

            // The transposing view is rebuilt over the new dataset, so m_tds never points at the
            // disposed one.
            initTransformedOLV();
        }

        /// <summary>
        /// When datasource has been set with a transformed table of online viewing data
        /// this changes some column headers in the grid control to have a numeric format.
        /// </summary>
        private void updateOLVGridColumnFormat()
        {
            // Needs a non-null m_tds. After transposition each source column becomes several
            // columns whose names contain the caption, one per inverter. All matches are collected
            // here.
            string[] idccols = m_tds.GetMatchingColNames(localizedDataCaption("tbwOnline","dblIDC"));
            string[] iaccols = m_tds.GetMatchingColNames(localizedDataCaption("tbwOnline","dblIAC"));

            foreach (string col in idccols)
            {
                // The pattern gives at least one integer digit and exactly two decimals. For
                // example, 3.14159 shows as 3.14 and 0.5 as 0.50, with the current UI culture's
                // decimal separator.
                swntGridMain.SetColumnFormat(col, CultureInfo.CurrentUICulture.NumberFormat, "#######0.00");
            }
            foreach (string col in iaccols)
            {
                swntGridMain.SetColumnFormat(col, CultureInfo.CurrentUICulture.NumberFormat, "#######0.00");
            }
        }
        /// <summary>
        /// Binds the transformed DataSetOLV to grid 
        /// </summary>
        private void bindOLVToGrid()
        {
            DataTable sourceDT = null;
            // Builds the OLV dataset and its view on demand when no view exists yet.
            if (m_tds == null) initDatasetOLV();
            if (m_tds != null) sourceDT = m_tds.TransformedTable;

            //bind dataset to grid
            if (swntGridMain.DataSource == null || !swntGridMain.DataSource.Equals(sourceDT))
            {
                swntGridMain.DataSource = sourceDT;
                swntGridMain.DataBind();

                // With this pattern a time stamp reads like 05 Mar 14:30:00. The month name
                // follows the current UI culture.
                string dtFormat = "dd MMM HH:mm:ss";
                swntGridMain.SetColumnFormat(localizedDataCaption("tbwOnline","dtmDate"),CultureInfo.CurrentUICulture.DateTimeFormat,dtFormat);

                updateOLVGridColumnFormat();
            }
        }

        /// <summary>
        /// Prints chart that is preset from dataset in chart panel
        /// </summary>
        private void printChart()
        {
            // Each print starts from fresh printer settings. The chart is printed with the chosen
            // printer's default page settings only when the dialog returns OK; cancelling prints
            // nothing.
            PrinterSettings ps = new PrinterSettings();
            PageSettings pset = null;
            printDialog.PrinterSettings = ps;
            if (printDialog.ShowDialog(this) == DialogResult.OK)
            {
                ps = printDialog.PrinterSettings;
                pset = ps.DefaultPageSettings;
                swntChartingMain.PrintChart(ps, pset);
            }
        }
        /// <summary>
        /// Initializes datamodel based on settings of SWNTMonitorSettings
        /// </summary>
        private void initDataModel()
        {

            // First branch: online data is on and the interval is OLV. Second branch: the interval
            // is OLV with online data off. Third branch: every other interval, loaded from the
            // database.
            SWNTMonitorSettings settings = SWNTMonitor.GetInstance().MonitorSettings;

            if (settings.DoOnlineData && settings.Interval==SWNTINTERVAL.OLV)
            {
                // Builds the dataset and view if needed, so m_tds is set before TransformedTable
                // is read below.
                if (m_tds == null)
                {
                    initDatasetOLV();
                }

                // Binding and the grid's look are applied only when the grid is not already
                // showing the transposed table. Repeated calls then keep the current layout.
                if (!m_tds.TransformedTable.Equals(swntGridMain.DataSource))
                {
                    bindOLVToGrid();
                
                    //set alternate rows color of grid
                    swntGridMain.SetAlternateRows(true, Color.Black, Color.LightGray);
                    swntGridMain.SetHeaderLines(2);
                    swntGridMain.AutoSizeAllColumns(true);
                    swntGridMain.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                }
                // While fewer than five rows exist, column widths are refit and the status columns
                // are moved to the end on every call. Begin/end update groups these changes into
                // one redraw.
                if (swntGridMain.Count < 5)
                {
                    swntGridMain.GridBeginUpdate();
                    swntGridMain.AutoSizeAllColumns(true);
                    swntGridMain.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                    // The pattern matches any column name that contains the status caption, which
                    // catches every per-inverter status column made by the transposition.
                    swntGridMain.MoveMatchingColsToEnd(".*" + localizedDataCaption("tbwOnline", "strUIStatus") + ".*");
                    updateOLVGridColumnFormat();
                    swntGridMain.GridEndUpdate();
                }

                if (!m_tds.TransformedTable.Equals(swntChartingMain.DataSource))
                {
                    // Chart type and X column are assigned only when they differ, then the chart
                    // is bound to the transposed table with the time stamp in column 0.
                    if (swntChartingMain.ChartType != ChartType.LineChart)
                    {
                        swntChartingMain.ChartType = ChartType.LineChart;
                    }
                    swntChartingMain.XAxisItemLabel = "<DT_LABEL:HH:mm:ss>";
                    if (swntChartingMain.XColumn != 0)
                    {
                        swntChartingMain.XColumn = 0;
                    }
                    updateChartTitle();
                    swntChartingMain.DataSource = m_tds.TransformedTable;
                    // The text status column is excluded from the plotted series.
                    swntChartingMain.IncludeColumn(localizedDataCaption("tbwOnline", "strUIStatus"), false);
                    swntChartingMain.DataBind();
                }
            }
            else if (settings.Interval==SWNTINTERVAL.OLV)
            {
                DataSet sourceDT = null;

                // Same lazy build as above. The chart here reads the first table of the
                // transformed dataset rather than TransformedTable.
                if (m_tds == null) initDatasetOLV();

                if (m_tds != null) sourceDT = m_tds.TransformedDataSet;

                //bind dataset to grid
                if (swntGridMain.DataSource == null || !dataSetOLV.Equals(swntGridMain.DataSource))
                {
                    bindOLVToGrid();
                
                    //set alternate rows color of grid
                    swntGridMain.SetAlternateRows(true, Color.Black, Color.LightGray);
                    swntGridMain.AutoSizeAllColumns(true);
                    swntGridMain.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                }
                // The chart is rebound when it has no source or its source is not that first
                // table. Its X axis uses column 0, the time stamp.
                if (swntChartingMain.DataSource == null || !sourceDT.Tables[0].Equals(swntChartingMain.DataSource))
                {

                    swntChartingMain.ChartType = ChartType.LineChart;
                    swntChartingMain.XAxisItemLabel = "<DT_LABEL:HH:mm:ss>";
                    swntChartingMain.XColumn = 0;
                    updateChartTitle();
                    swntChartingMain.DataSource = sourceDT.Tables[0]; // the transformed table with datetime-column at index == 0!

                    swntChartingMain.IncludeColumn(localizedDataCaption("tbwOnline", "strUIStatus"), false);
                    swntChartingMain.DataBind();
                }
            }
            else
            {
                string sql = "";
                string dateColName = "";
                // Fallback date format. Each interval case below replaces it with its own pattern.
                string dtFormat = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern;
                string invColName = "";

                // The earlier query result is emptied and the grid unbound before the new query.
                if (m_dsStandard != null)
                {
                    m_dsStandard.Clear();
                }
                swntGridMain.DataSource = null;
                swntGridMain.DataBind();

                // An empty SQL string means nothing to load. Both views are then cleared by the
                // else branch below.
                sql = getCurrentDataSQL();

                if (sql.Length > 0)
                {
                    m_dsStandard = m_DBAccess.SQLQuery(sql, true);

                    ArrayList yCols = new ArrayList();
                    swntChartingMain.XColumn = 0;
                    // Each interval sets the date column, its display pattern and the chart type
                    // and labels. Year data uses the month table's captions and shows the date
                    // column as a four-digit number, so 2011 reads 2011 and 987 reads 0987.
                    switch (SWNTMonitor.GetInstance().MonitorSettings.Interval)
                    {
                        case SWNTINTERVAL.DAY:
                            swntChartingMain.ChartType = ChartType.ColumnChart;
                            swntChartingMain.XAxisSeriesLabel = "<DT_SERIES_LABEL:dd MMM>";
                            dateColName = localizedDataCaption("tbwDayVal","dtmDate");
                            dtFormat = "dd MMM";
                            invColName = localizedDataCaption("tbcInverter", "strName");
                            yCols.Add(localizedDataCaption("tbwDayVal","dblPower"));
                            break;
                        case SWNTINTERVAL.MONTH:
                            swntChartingMain.ChartType = ChartType.ColumnChart;
                            swntChartingMain.XAxisSeriesLabel = "<DT_SERIES_LABEL:MMM yy>";
                            dateColName = localizedDataCaption("tbwMonthVal", "dtmDate");
                            dtFormat = "MMM yy";
                            invColName = localizedDataCaption("tbcInverter", "strName");
                            yCols.Add(localizedDataCaption("tbwMonthVal","dblPower"));
                            break;
                        case SWNTINTERVAL.YEAR:
                            swntChartingMain.ChartType = ChartType.ColumnChart;
                            swntChartingMain.XAxisSeriesLabel = "<DECIMAL_SERIES_LABEL:0000>";
                            dateColName = localizedDataCaption("tbwMonthVal", "dtmDate");
                            dtFormat = "0000";
                            invColName = localizedDataCaption("tbcInverter", "strName");
                            yCols.Add(localizedDataCaption("tbwMonthVal","dblPower"));
                            break;
                        // Status data sets no chart type or labels, because it is shown only in
                        // the grid.
                        case SWNTINTERVAL.STATUS_DATA:
                            dateColName = localizedDataCaption("tbwStatusData", "dtmStartDate");
                            dtFormat = "dd MMM yy HH:mm:ss";
                            invColName = localizedDataCaption("tbcInverter", "strName");
                            break;
                        case SWNTINTERVAL.FIFTEEN_MINS:
                            swntChartingMain.ChartType = ChartType.LineChart;
                            swntChartingMain.XAxisItemLabel = "<DT_LABEL:dd MMM\nHH:mm:ss>";
                            dateColName = localizedDataCaption("tbwFifteenMin", "dtmDate");
                            dtFormat = "dd MMM HH:mm:ss";
                            invColName = localizedDataCaption("tbcInverter", "strName");
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblPower"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblUDC"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblIDC"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblUAC"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblIAC"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblTEMP"));
                            yCols.Add(localizedDataCaption("tbwFifteenMin","dblSOLAR"));
                            break;
                    }
                    ArrayList selectedInv = null;
                    // For all intervals but status data, a pivot keyed on the date and
                    // inverter-name columns is built from the query result, restricted to the
                    // selected inverters. It becomes the chart source.
                    if (SWNTMonitor.GetInstance().MonitorSettings.Interval != SWNTINTERVAL.STATUS_DATA)
                    {
                        selectedInv = new ArrayList(settings.GetSelectedData());
                        TransformDataset tdTmp = new TransformDataset(m_dsStandard, m_dsStandard.Tables[0].TableName,
                                                                        dateColName,
                                                                        invColName,
                                                                        selectedInv);
                        // The X column is taken as the date column's position in the untransformed
                        // query table.
                        swntChartingMain.XColumn = m_dsStandard.Tables[0].Columns[dateColName].Ordinal;
                        swntChartingMain.DataSource = tdTmp.TransformedTable;
                    }
                    else
                    {
                        swntChartingMain.DataSource = null;

                        // Status data has no chart. doGridMax is called instead.
                        doGridMax();
                    }
                    swntGridMain.DataSource = m_dsStandard;
                    swntGridMain.DataBind();
                    // we want this data to be sorted descendingly
                    swntGridMain.SetSorted(dateColName, SortIndicator.Descending, true);

                    if (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.YEAR)
                    {
                        // For year data the date column holds a number, so number formatting with
                        // the four-digit pattern is used. Power keeps one decimal, so 1234.56
                        // reads 1234.6.
                        swntGridMain.SetColumnFormat(dateColName,CultureInfo.CurrentUICulture.NumberFormat,dtFormat);
                        swntGridMain.SetColumnFormat(localizedDataCaption("tbwMonthVal","dblPower"),CultureInfo.CurrentUICulture.NumberFormat,"#######0.0");
                    }
                    else
                    {
                        //set column headers
                        swntGridMain.SetColumnFormat(dateColName,CultureInfo.CurrentUICulture.DateTimeFormat,dtFormat);
                        // change header format for columns with decimal values suitable to the display interval
                        if (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.FIFTEEN_MINS)
                        {
                            // Fifteen-minute currents get two decimals, matching the online grid
                            // format.
                            swntGridMain.SetColumnFormat(localizedDataCaption("tbwFifteenMin","dblIDC"),CultureInfo.CurrentUICulture.NumberFormat,"#######0.00");
                            swntGridMain.SetColumnFormat(localizedDataCaption("tbwFifteenMin","dblIAC"),CultureInfo.CurrentUICulture.NumberFormat,"#######0.00");
                        }
                        else if (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.MONTH)
                        {
                            swntGridMain.SetColumnFormat(localizedDataCaption("tbwMonthVal","dblPower"),CultureInfo.CurrentUICulture.NumberFormat,"#######0.0");
                        }
                    }

                    //set alternate rows color of grid
                    swntGridMain.SetAlternateRows(true, Color.Black, Color.LightGray);
                    swntGridMain.AutoSizeAllColumns(true);
                    swntGridMain.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                }
                else
                {
                    swntChartingMain.DataSource = null;
                    swntGridMain.DataSource = null;
                }

                // Legend, title and a final DataBind are applied in both cases, loaded or empty,
                // so the views always reflect the latest source.
                swntChartingMain.LegendVisible = true;
                updateChartTitle();

                swntChartingMain.DataBind();
                swntGridMain.DataBind();
            }

        }


        /// <summary>
        ///  Centralizes the call to get the names of the columns containing data specified by widget and what.
        ///  Calls are needed to update the captions of grid- and chart-components. Additionally these column
        ///  names are presented to the user as as options for ycolumns etc. in a language dependent manner.
        ///  At the moment this method cannot be called within initializtion routines of this type as it 
        ///  depends on availability SWNTMonitorRessources.GetInstance which is only configurated by SWNTMonitor instances.
        ///  
        /// </summary>
        /// <param name="dataTableName">The name of the datatable of interest.</param>
        /// <param name="dataColName">The name of the data column of interest.</param>
        /// <returns>A dependent column name.</returns>
        private string localizedDataCaption(string dataTableName, string dataColName)
        {
            // The resource key is Data.<table>.<column>, for example Data.tbwOnline.dtmDate. The
            // returned text is used as the actual column name. Every method that creates or looks
            // up a column must therefore pass the same table and column pair.
            SWNTMonitorRessources r = SWNTMonitorRessources.GetInstance();
            string key = "Data." + dataTableName + "." + dataColName;
            string result = r[key];
            
            return result;

        }


    }
}
