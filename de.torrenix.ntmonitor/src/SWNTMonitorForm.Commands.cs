/*
 * Holds the program entry point and the command handlers of the main monitor form. Main sets the
 * culture from the stored settings and shows a splash screen. It then opens the database
 * singleton, stores the serial port list, runs the form, and releases the database and monitor in
 * its finally block. Toolbar and menu clicks go through utbManager_ToolClick, which lets one
 * action run at a time through the m_ActionAllowed wait handle and dispatches by tool key. Dialogs
 * that change the system configuration stop polling and the system-check timer, then re-initialize
 * the monitor singleton, reconnect systems to the worker and refresh the tree. The online-value
 * table dataSetOLV is locked whenever it is filtered or trimmed.
 */
using System;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using System.IO;
using System.Resources;
using System.Configuration;
using Infragistics.Win.UltraWinStatusBar;
using de.torrenix.ntmonitor.database;
using de.torrenix.communication.protocol;



namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorForm : System.Windows.Forms.Form
	{
		#region main

        /// <summary>
        /// Loads the XML monitor settings named by the SWNTMonitor.MonitorSettings app setting and
        /// maps the UI language to a resource culture and a thread culture. For example,
        /// UI_LANG.ENGLISH sets the resources to "en" and both thread cultures to en-US. Any other
        /// language value leaves the resources unchanged and falls back to de-DE. Main calls this
        /// before reading any resource string, so the splash text is already localized.
        /// </summary>
        private static void initCulture()
        {
            AppSettingsReader reader = new AppSettingsReader();
            string strMonitorSettings = (string)reader.GetValue(
                                             "SWNTMonitor.MonitorSettings",
                                             typeof(string));
            SWNTMonitorSettings cfg = SWNTMonitorSettings.LoadFromXML(strMonitorSettings);
            SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
            string culture = "de-DE";
            switch (cfg.UILanguage)
            {
                case UI_LANG.GERMAN:
                    res.SetCulture("de");
                    culture = "de-DE";
                    break;
                case UI_LANG.ENGLISH:
                    res.SetCulture("en");
                    culture = "en-US";
                    break;
                case UI_LANG.SPANISH:
                    res.SetCulture("es");
                    culture = "es-ES";
                    break;
                case UI_LANG.ITALIAN:
                    res.SetCulture("it");
                    culture = "it-IT";
                    break;
                default:
                    break;
            }
            // Only the current thread is changed, which in Main is the thread that later runs the
            // form. Dates and numbers formatted on it follow this culture, including the date
            // filter built in refreshOLVData.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
        }

		/// <summary>
		/// Windows Forms needs a single-threaded apartment here. Order matters: the culture is set
		/// before resources are read, resources before the first localized splash status, and the
		/// thread exception handler is registered before the database opens and Application.Run
		/// starts.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            // All three start as null, so the finally block releases only what was actually
            // obtained before any failure.
            SWNTDBAccess swDBAccess = null;
            SWNTMonitor m_monitor = null;
            SWNTMonitorForm mainwin = null;
            // res stays null if the failure happens before GetInstance is reached. The outer catch
            // then shows the message with an empty title.
            SWNTMonitorRessources res = null;
            try
            {
                SWNTSplash.ShowSplashScreen();
                SWNTSplash.SetStatus("", 5);
                // Processes pending messages so the splash screen can paint before the blocking
                // start-up work begins.
                System.Windows.Forms.Application.DoEvents();
                initCulture();
                res = SWNTMonitorRessources.GetInstance();
                SWNTSplash.SetStatus(res["Splash.Starting"], 10);
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                swDBAccess = SWNTDBAccess.GetInstance();
                mainwin = new SWNTMonitorForm();
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                m_monitor = SWNTMonitor.GetInstance();
                // Once registered, unhandled exceptions on the UI thread during Application.Run go
                // to MainThreadExceptionHandler, which is given the database and monitor
                // instances.
                Application.ThreadException += new ThreadExceptionEventHandler(new MainThreadExceptionHandler(swDBAccess, m_monitor).OnThreadException);
                swDBAccess.Open();
                // A failure while detecting ports is shown but does not stop start-up. If no ports
                // are found, the stored port list is left unchanged and only a console line is
                // written.
                try
                {
                    ArrayList PortNames = SWUtil.GetSerialPorts();
                    if (PortNames.Count > 0)
                    {
                        swDBAccess.UpdateSerPorts(PortNames);
                    }
                    else
                    {
                        System.Console.WriteLine("Es gibt keine seriellen Ports");
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(Form.ActiveForm, ex.Message+"\ntbcSerConf", res["ErrorMessage.Title"]);
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                // Blocks until the main form closes. The finally block below then runs, whether
                // start-up ended normally or through the outer catch.
                Application.Run(mainwin);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Form.ActiveForm, ex.Message, res != null ? res["ErrorMessage.Title"] : String.Empty);
            }
            finally
            {
                // The database is closed before it is disposed. The cursor reset and splash close
                // run even after a start-up failure, so the splash never stays open.
                if (swDBAccess != null)
                {
                    swDBAccess.Close();
                    swDBAccess.Dispose();
                }
                if (m_monitor != null)
                {
                    m_monitor.Dispose();
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                SWNTSplash.CloseForm();
            }
		}
        #endregion
        
        #region Form-Level Events
        /// <summary>
        /// Does nothing inside the designer. At run time it hooks the application idle handler and
        /// sets m_sbNeedUpdate, the same flag utbManager_ToolClick sets after each action. It also
        /// registers a chart user layer whose ScalingRequired event goes to
        /// ColumnChartScalingRequired, attaches the chart scaling and scrolling handlers, and hides
        /// the warning-sign panel in the status bar.
        /// </summary>
        private void SWNTMonitor_Load(Object sender, EventArgs e) 
        {
            if (!DesignMode) 
            {
                System.Windows.Forms.Application.Idle += new EventHandler(this.Application_Idle);
                m_sbNeedUpdate = true;
                ColumnChartInfoLayer layer = new ColumnChartInfoLayer();
                layer.ScalingRequired += new ColumnChartInfoLayer.ScalingRequiredHandler(this.ColumnChartScalingRequired);
                swntChartingMain.AddUserLayer("ScalingRequired",layer);
                swntChartingMain.Scaling += new SWNTCharting.ScalingHandler(swntChartingMain_Scaling);
                swntChartingMain.Scrolling += new SWNTCharting.ScrollingHandler(swntChartingMain_Scrolling);
                usbMain.Panels["StatusBar.WarningSign"].Visible = false;
            }
        }

        /// <summary>
        /// Maps the selected tree node to its inverter system: an inverter or sub-inverter gives
        /// its owning system, and a system node gives itself. For that system the worker jobs are
        /// aborted and waited on for up to 1000 ms. The worker is then stopped and the serial
        /// connection closed, so jobs get time to end before the port goes away. With no selection
        /// or any other node type, everything is stopped through stopAll(true).
        /// </summary>
        private void disconnectSelectedNode()
        {
            NodeInfo selNode = swntTreePanelMain.GetSelectedNode();
            SWNTInverterSystem system = null;
            if (selNode != null)
            {
                if (selNode.IsInverter)
                {
                    system = selNode.Inverter.OwnerSystem;
                }
                else if (selNode.IsInverterSystem)
                {
                    system = selNode.InverterSystem;
                }
                else if (selNode.IsSubInverter)
                {
                    system = selNode.Inverter.OwnerSystem;
                }
            }
            if (system != null)
            {
                system.WorkerThread.AbortAllJobs();
                system.WorkerThread.WaitAllJobsAborted(1000);
                system.WorkerThread.Stop();
                system.SerialConnector.Close();
            }
            else
            {
                stopAll(true);
            }
        }

        /// <summary>
        /// Stops all activity and the system-check timer before the modal server modem dialog
        /// opens. Unlike the options and system dialogs, nothing is reloaded or restarted after it
        /// closes.
        /// </summary>
        private void showServerModemDialog()
        {
            SWNTServerModem ntServerModem = new SWNTServerModem();
            stopAll();
            startTimerSystemCheck(false);
            ntServerModem.ShowDialog(this);
        }

        /// <summary>
        /// After the modal options dialog returns, the monitor singleton is re-initialized so new
        /// settings take effect. Systems are then reconnected to the worker, the tree is redrawn
        /// and the system-check timer is restarted.
        /// </summary>
        private void showOptionsDialog()
        {
            SWNTMonitorOptions ntMonOptions = new SWNTMonitorOptions();
            stopAll(true);
            startTimerSystemCheck(false);
            ntMonOptions.ShowDialog(this);
            SWNTMonitor mon = SWNTMonitor.GetInstance();
            mon.ReInit();
            connectSystemsToWorker();
            swntTreePanelMain.RefreshTree();
            startTimerSystemCheck(true);
        }

        private void showInfoDialog()
        {
            SWNTInfoDialog info = new SWNTInfoDialog();
            info.ShowDialog();
        }

        /// <param name="newSystem"></param>
        private void showSystemDialog(bool newSystem)
        {
            // Opens the system administration dialog, either for a new system or for the system of
            // the selected node. systemID stays -1 when nothing is selected or the node type
            // matches none of the three cases, and -1 is then passed as StartSystem. Any exception
            // from the dialog is caught and ignored, so the reload below always runs.
            SWNTAdminSystem ntSystem = new SWNTAdminSystem();
            startTimerSystemCheck(false);
            stopAll(true);
            NodeInfo selNode= swntTreePanelMain.GetSelectedNode();
            int systemID = -1;
            if (!newSystem)
            {
                if (selNode != null)
                {
                    if (selNode.IsInverter)
                    {
                        systemID = selNode.Inverter.OwnerSystem.SystemID;
                    }
                    else if (selNode.IsInverterSystem)
                    {
                        systemID = selNode.InverterSystem.SystemID;
                    }
                    else if (selNode.IsSubInverter)
                    {
                        systemID = selNode.Inverter.OwnerSystem.SystemID;
                    }
                }
                ntSystem.StartSystem = systemID;
            }
            else
            {
                ntSystem.StartNewSystem = true;
            }
            try
            {
                ntSystem.ShowDialog(this);
            }
            catch (Exception)
            {
            }
            SWNTMonitor mon = SWNTMonitor.GetInstance();
            // Worker connections are dropped before ReInit and rebuilt afterwards from the
            // reloaded configuration, so the worker never holds systems that ReInit has replaced.
            disConnectSystemsToWorker(true);
            mon.ReInit();
            connectSystemsToWorker();
            swntTreePanelMain.RefreshTree();
            startTimerSystemCheck(true);
        }

        /// <summary>
        /// Picks the serial connector of the selected system or inverter. A modem is used only if
        /// it is already online and carrier detect (rlsd) is set; it is never dialed here. A direct
        /// port that is offline is opened, and bOpened records this. Any other node type gets a
        /// ping dialog without a connector.
        /// </summary>
        private void showPingDialog()
        {
            SWNTPingDialog pingDlg = null;
            bool bOpened = false;
            SWComm serCom = null;
            NodeInfo selNode = swntTreePanelMain.GetSelectedNode();
            if (selNode.IsInverterSystem)
            {
                SWNTInverterSystem lis = selNode.InverterSystem;
                serCom = lis.SerialConnector;
                if (serCom is SWModem)
                {
                    if (serCom.Online)
                    {
                        if (serCom.GetModemStatus().rlsd)
                        {
                            pingDlg = new SWNTPingDialog(serCom);
                        }
                    }
                }
                else
                {
                    if (!serCom.Online)
                    {
                        bOpened = serCom.Open();                        
                    }
                    if (serCom.Online)
                    {
                        pingDlg = new SWNTPingDialog(serCom);
                    }
                }
            }
            else if (selNode.IsInverter)
            {
                SWNTInverter inv = selNode.Inverter;
                serCom = inv.SerialConnector;
                if (serCom is SWModem)
                {
                    if (serCom.Online)
                    {
                        if (serCom.GetModemStatus().rlsd)
                        {
                            pingDlg = new SWNTPingDialog(serCom);
                        }
                    }
                }
                else
                {
                    if (!serCom.Online)
                    {
                        bOpened = serCom.Open();                        
                    }
                    if (serCom.Online)
                    {
                        pingDlg = new SWNTPingDialog(serCom);
                    }
                }
            }
            else
            {
                pingDlg = new SWNTPingDialog();
            }

            if (pingDlg != null)
            {
                pingDlg.ShowDialog(this);
            }
            else
            {
                // Shown when the port could not be brought online, or when the modem is offline or
                // has no carrier.
                MessageBox.Show(this,"Comm-Port nicht verfügbar");
            }
            // Only a port that this method opened is cleared and closed. A connection that was
            // already online before the dialog stays open.
            if (bOpened)
            {
                serCom.ClearError();
                serCom.Close();
            }
        }

        /// <summary>
        /// Deletes a system logically rather than removing rows. After a Yes answer (No is the
        /// default button), the system row is renamed to a fresh GUID string, its old name is kept
        /// in strDesc with single quotes doubled, and bHidden is set. Only if that update changed a
        /// row are its locations and inverters renamed and the monitor reloaded. Polling stops
        /// first, and the system-check timer restarts at the end whatever the answer.
        /// </summary>
        private void removeSystem()
        {
            SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
            startTimerSystemCheck(false);
            stopAll(true);
            DialogResult rslt;
            string fmsg;
            NodeInfo selNode = swntTreePanelMain.GetSelectedNode();
            SWNTInverterSystem system=null;
            if (selNode != null)
            {
                if (selNode.IsInverter)
                {
                    system = selNode.Inverter.OwnerSystem;
                }
                else if (selNode.IsInverterSystem)
                {
                    system = selNode.InverterSystem;
                }
                else if (selNode.IsSubInverter)
                {
                    system = selNode.Inverter.OwnerSystem;
                }
            }
            if (system != null)
            {
                fmsg = String.Format(res["UserQuestion.AllowSystemDelete"], 
                                      system.SystemName);
                rslt = MessageBox.Show(this, fmsg, 
                    res["WarningMessage.Title"],
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                if (rslt == DialogResult.Yes)
                {
                    // The GUID string becomes the hidden system's new name, and the inverter
                    // updates below reuse it as a prefix.
                    string newString = String.Format("{0}", Guid.NewGuid().ToString());
                    string sql = String.Format(
                        "UPDATE tbcSystem s SET s.strName = '{0}',s.strDesc = '{1}'  ,s.bHidden = true WHERE idSystem = {2}",
                        newString,(system.SystemName ?? String.Empty).Replace("'", "''"), system.SystemID);
                    int updated = SWNTDBAccess.GetInstance().Execute(sql);
                    if (updated > 0)
                    {
                        // This covers only the system just hidden. Each location linked
                        // to it is hidden, its name is moved to strAdditional, and it takes the
                        // system's GUID name.
                        sql = String.Format("update tbcLocation l, tbcSystem s SET l.bHidden=true, " +
                                            "l.strAdditional=l.strName, l.strName=s.strName " +
                            "where l.idLocation = s.idLocation and s.bHidden and s.idSystem = {0}",
                            system.SystemID);
                        SWNTDBAccess.GetInstance().Execute(sql);
                        // Top-level inverters (no idParent) keep their old name in strInfo and are
                        // renamed to the GUID plus their address. For example, address 3 gives
                        // '<guid>_3'.
                        sql = String.Format("UPDATE tbcInverter i SET i.strInfo=i.strName," +
                            "i.strName = '{0}_'+Cstr(i.byteAddress) WHERE i.idSystem = {1} AND i.idParent is null",
                            newString,system.SystemID);
                        SWNTDBAccess.GetInstance().Execute(sql);
                        // Sub-inverters (idParent set) also get their sub-inverter number. For
                        // example, address 3 with sub-inverter number 2 gives '<guid>_3_2'.
                        sql = String.Format("UPDATE tbcInverter i SET i.strInfo=i.strName," +
                            "i.strName = '{0}_'+Cstr(i.byteAddress) + '_'+ Cstr(i.byteSubInverterNr) " +
                            "WHERE i.idSystem = {1} AND i.idParent is not null",
                            newString,system.SystemID);
                        SWNTDBAccess.GetInstance().Execute(sql);
                        // SystemName comes from the in-memory object, so the message shows the old
                        // name even though the row now carries the GUID.
                        string smsg=String.Format(res["InfoMessage.SystemDeleted"],
                            system.SystemName);
                        SWNTMonitor mon = SWNTMonitor.GetInstance();
                        disConnectSystemsToWorker(true);
                        mon.ReInit();
                        connectSystemsToWorker();
                        swntTreePanelMain.RefreshTree();
                        MessageBox.Show(smsg,res["InfoMessage.Title"],MessageBoxButtons.OK,MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(res["ErrorMessage.SystemDeleteFailed"],
                                        res["ErrorMessage.Title"],
                                        MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                }
            }
            startTimerSystemCheck(true);
        }

		/// <summary>
		/// Turns off online data collection first, then lets queued messages run before and after
		/// stopping all activity. Only after that does it close the form.
		/// </summary>
		private void doExit()
		{
			SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData=false;
			Application.DoEvents();
			stopAll(true);
			Application.DoEvents();
            Close();
		}
#endregion
        
        #region utbManager_ToolClick
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void utbManager_ToolClick(Object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) 
		{
            // Handles every toolbar and menu click. WaitOne blocks until no other action holds
            // m_ActionAllowed, and Reset claims it. The finally block calls Set again, restores
            // the previous cursor and sets m_sbNeedUpdate, even after an error. An SWNTException
            // is reported with its own error code; any other exception is reported as
            // ERROR_INTERNAL. Keys are tested in order, and the first match wins.
            lock (this)
            {
			    Cursor curState = Cursor.Current;
                try
                {
                    m_ActionAllowed.WaitOne();
                    m_ActionAllowed.Reset();
                    Cursor.Current = Cursors.WaitCursor;
			        if (e.Tool.Key == MENU_FILE_EXIT)
			        {
                        doExit();
			        }
			        else if (e.Tool.Key == MENU_FILE_PRINT)
			        {
                        printChart();
			        }
                    else if (e.Tool.Key == MENU_SYSTEM_GET_DATA)
			        {
                        doGetDataForSelectedInverters();
			        }
                    else if (e.Tool.Key == MENU_FILE_SAVE_OLV)
			        {
                        saveOLVtoDB();
			        }
                    else if (e.Tool.Key == MENU_FILE_EXPORT_OLV)
			        {
                        doOLVExport();
			        }
                    else if (e.Tool.Key == MENU_SYSTEM_EDIT)
			        {
                        showSystemDialog(false);
			        }

                    else if (e.Tool.Key == MENU_SYSTEM_NEW)
			        {
                        showSystemDialog(true);
			        }
                    else if (e.Tool.Key == MENU_SYSTEM_DELETE)
			        {
                        removeSystem();
			        }
                    else if (e.Tool.Key == MENU_HELP_INFO)
			        {
                        showInfoDialog();
			        }
                    else if (e.Tool.Key == TOOL_STOP_ALL)
			        {
                        stopAll(false);
			        }
                    else if (e.Tool.Key == TOOL_SYSTEM_DISCONNECT)
			        {
                        disconnectSelectedNode();
			        }

                    else if (e.Tool.Key == TOOL_EXCEL_EXPORT)
			        {
                        this.doExcelExport();
			        }

                    else if (e.Tool.Key == MENU_SYSTEM_SET_TIME)
			        {
                        setTime();
			        }
                    else if (e.Tool.Key == TOOL_INTERVAL)
			        {
                        // Popup container tools act as toggles: an open popup is closed and a
                        // closed one is shown. TOOL_EPOCH and TOOL_DATACHECK below follow the same
                        // pattern.
                        if (e.Tool is Infragistics.Win.UltraWinToolbars.PopupControlContainerToolBase)
                        {
                            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool ctrlContainer = e.Tool as Infragistics.Win.UltraWinToolbars.PopupControlContainerTool;
                            if (ctrlContainer.IsOpen)
                            {
                                ctrlContainer.ClosePopup();
                            }
                            else
                            {
                                ctrlContainer.ShowPopup();
                            }
                        }
			        }
                    else if (e.Tool.Key == TOOL_EPOCH)
			        {
			            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool ctrlContainer = e.Tool as Infragistics.Win.UltraWinToolbars.PopupControlContainerTool;
			            bool curstate = ctrlContainer.IsOpen;
			            if (curstate)
				            ctrlContainer.ClosePopup();
			            else
				            ctrlContainer.ShowPopup();
			       }
                   else if (e.Tool.Key == TOOL_DATACHECK)
			        {
                        Infragistics.Win.UltraWinToolbars.PopupControlContainerTool ctrlContainer = e.Tool as Infragistics.Win.UltraWinToolbars.PopupControlContainerTool;
                        if (ctrlContainer.IsOpen)
                        {
                            ctrlContainer.ClosePopup();
                        }
                        else
                        {
                            ctrlContainer.ShowPopup();
                        }
                    }
                    else if (e.Tool.Key == MENU_WINDOWS_CHART_VIEW)
			        {
                        doChartMax();
			        }

                    else if (e.Tool.Key == MENU_WINDOWS_GRID_VIEW)
			        {
                        doGridMax();
			        }

                    else if (e.Tool.Key == MENU_WINDOWS_DEFAULT_VIEW)
			        {
                        doWindowStandard();
			        }

                    else if (e.Tool.Key == MENU_ADVANCED_COMPACT_DB)
			        {
                        doCompactDB();
			        }

                    else if (e.Tool.Key == MENU_ADVANCED_OPTIONS)
			        {
                        showOptionsDialog();
			        }
                    else if (e.Tool.Key == MENU_ADVANCED_SERVER_MODEM)
			        {
                        showServerModemDialog();
			        }
                    else if (e.Tool.Key == TOOL_CHART_DEFAULTSIZE)
			        {
                        // Clears the b_AutoScrollScale flag before unzooming, so the chart returns
                        // to its default extent.
                        b_AutoScrollScale = false;
                        swntChartingMain.UnZoom();
			        }
                    else if (e.Tool.Key == TOOL_ONLINE_OVERVIEW)
			        {
                        showOnlineOverview();
			        }
                    else if (e.Tool.Key == MENU_HELP_TORRENIX_MON)
			        {
                        showHelp();
			        }

			        else if (e.Tool.Key == MENU_ADVANCED_IMPORT_MODEM)
			        {
                        doModemImport();
			        }
                    else if (e.Tool.Key == "Advanced.showPingDialog")
                        showPingDialog();
                    else if (e.Tool is Infragistics.Win.UltraWinToolbars.StateButtonTool)
			        {
                        optionsetIntervalClicked();
			        }
                }
                catch (SWNTException swe)
                {
                    doActionErrorHandling(swe.Error);
                }
                catch (Exception)
                {
                    doActionErrorHandling(SWNT_ERROR.ERROR_INTERNAL);
                }
                finally
                {
                    m_ActionAllowed.Set();
                    Cursor.Current = curState;
                    m_sbNeedUpdate = true;
                }
            }
		}
        #endregion

        /// <summary>
        /// Outside the designer, stops the system-check timer when the form is closing.
        /// </summary>
        private void SWNTMonitorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!DesignMode) 
            {
                this.startTimerSystemCheck(false);                
            }
        }

        #region refreshOLVData
        /// <summary>
        /// Does its work only when m_tds exists and the tbwOnline row count is a multiple of 10,
        /// including 0. Below the OnlineDataBuffer size, it filters m_tds to rows from the last
        /// OnlineDataLimit seconds and rebinds the chart and grid. At or above that size, it turns
        /// off online collection, stops everything and tells the user the buffer is full. The lock
        /// on dataSetOLV keeps cutDatasetOLV from trimming at the same time.
        /// </summary>
        private void refreshOLVData()
        {
            lock (dataSetOLV)
            {
                if ((m_tds != null) && (dataSetOLV.tbwOnline.Rows.Count % 10 == 0)) 
                {
                    if (dataSetOLV.tbwOnline.Rows.Count < SWNTMonitor.GetInstance().MonitorSettings.OnlineDataBuffer)
                    {
                        double anz_second = SWNTMonitor.GetInstance().MonitorSettings.OnlineDataLimit;
                        // Example: with OnlineDataLimit 300 and a current time of 12:00:00,
                        // startTime is 11:55:00, so only rows dated 11:55:00 or later pass the
                        // filter.
                        System.DateTime startTime = DateTime.Now.AddSeconds(-anz_second);
                        // The column name comes from localizedDataCaption. The date uses the
                        // sortable yyyy-MM-ddTHH:mm:ss pattern, which is the same in every
                        // culture, and is wrapped in # delimiters.
                        string strFilter = localizedDataCaption("tbwOnline", "dtmDate") +
                            " >= #" + startTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.SortableDateTimePattern) + "#";
                        m_tds.FilterX = strFilter;
                        m_tds.RefreshTable();
                        swntChartingMain.DataBind();
                        swntGridMain.DataBind();
                    }
                    else
                    {
                        SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;
                        stopAll(false);
                        SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
                        MessageBox.Show(this, res["OnlineDataBufferFull.Message"],
                            res["InfoMessage.Title"],
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
            }
        }
        #endregion
        #region cutDatasetOLV
        /// <summary>
        /// Trims the oldest rows from m_tds.TransformedTable back to OnlineDataLimit rows, but only
        /// once the excess is more than 10. Example: with a limit of 100, 115 rows give diffcnt 15,
        /// and the front row is removed 15 times. With 108 rows, diffcnt is 8 and nothing is
        /// removed. The work is done under the same lock as refreshOLVData.
        /// </summary>
        private void cutDatasetOLV()
        {
            int dscnt;
            int diffcnt;
            lock (dataSetOLV)
            {
                if (m_tds != null)
                {
                    dscnt = m_tds.TransformedTable.Rows.Count;
                    diffcnt = dscnt -
                        SWNTMonitor.GetInstance().MonitorSettings.OnlineDataLimit;
                    if ((dscnt > SWNTMonitor.GetInstance().MonitorSettings.OnlineDataLimit) 
                                                && (diffcnt > 10))
                    {
                        for (int i = 0; i < diffcnt; i++)
                        {
                            m_tds.TransformedTable.Rows.RemoveAt(0);
                        }
                        // Commits the removals so the table keeps no pending change state for the
                        // dropped rows.
                        m_tds.TransformedTable.AcceptChanges();
                    }
                }
            }
        }
        #endregion
  
        #region doCompactDB 
        /// <summary>
        /// Die Datenbank komprimieren und als .mdb-File speichern
        /// </summary>
        /// <returns></returns>
        private bool doCompactDB()
        {
            // Stops all activity, then asks for a target file through the shared saveFileDialog.
            // The options set here, such as the overwrite prompt and path checks, stay on the
            // dialog for later uses. The FileOk handler saveFileDialog_CompactDBFileOk is attached
            // only for this call. It returns true only if compaction succeeded; an exception is
            // caught and leaves the result false.
            SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
            bool success = false;
            this.stopAll(true);

            saveFileDialog.InitialDirectory = Application.StartupPath;
            saveFileDialog.Filter = "Access 2000 (*.mdb)|*.mdb";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.OverwritePrompt=true;
            saveFileDialog.ValidateNames = true;
            saveFileDialog.Title = res["SaveFileDlg.Title.compactDB"];
            saveFileDialog.FileOk += 
                   new System.ComponentModel.CancelEventHandler(this.saveFileDialog_CompactDBFileOk);
      
            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string msg="";
                    // The user has already confirmed overwriting through OverwritePrompt, so an
                    // existing file is deleted before CompactDB writes to that path.
                    if (File.Exists(saveFileDialog.FileName))
                    {
                        File.Delete(saveFileDialog.FileName);
                    }
                    success = SWNTDBAccess.CompactDB(saveFileDialog.FileName,out msg);
                    if (!success)
                    {
                        MessageBox.Show(this,msg);
                    }
                }
            }
            catch (System.Exception) {
            }

            // Removes the handler attached above. This also runs after an exception, because the
            // catch block ends it, so later export dialogs never trigger the compact handler.
            saveFileDialog.FileOk -=
             new System.ComponentModel.CancelEventHandler(this.saveFileDialog_CompactDBFileOk);
            return success;
        }

        /// <returns></returns>
        private bool doOLVExport()
        {
            // Exports the online values through a temporary hidden UltraGrid bound to the
            // tbwOnline table of dataSetOLV. Each column defined in a fresh DataSetOLV's tbwOnline
            // is hidden in that grid, so only the other columns of the live table stay visible for
            // export. Errors are shown together with their message, and the result is true only
            // after a confirmed export.
            bool success = false;
            Infragistics.Win.UltraWinGrid.UltraGrid ugrd = new Infragistics.Win.UltraWinGrid.UltraGrid();
            Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter exceler=new
                Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
            SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

            try
            {
                DataSetOLV dsO = new DataSetOLV();
                ugrd.DataSource = this.dataSetOLV.Tables["tbwOnline"];
                ugrd.Visible = false;
                // The hidden grid becomes a child control of the form only while the export runs.
                // The finally block removes it and disposes it whatever the outcome.
                this.Controls.Add(ugrd);
                Infragistics.Win.UltraWinGrid.UltraGridColumn grdCol;
                foreach (DataColumn column in dsO.tbwOnline.Columns)
                {
                    // The column is looked up by name in the first band; its Hidden flag then
                    // controls whether it is shown.
                    grdCol = ugrd.DisplayLayout.Bands[0].Columns[column.ColumnName];
                    grdCol.Hidden = true;
                }
                ugrd.DataBind();

                #region dlgResult

                saveFileDialog.InitialDirectory = Application.StartupPath;
                saveFileDialog.Filter = "Excel (*.xls)|*.xls";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    exceler.Export(ugrd, saveFileDialog.FileName);
                    MessageBox.Show(this,res["InfoMessage.excelExported"],
                        res["InfoMessage.Title"],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    success = true;
                }
                #endregion

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this,res["ErrorMessage.excelExportFailed"]+"\n"+
                                       ex.Message,
                                       res["ErrorMessage.Title"],
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
            }
            finally
            {
                if (ugrd != null)
                {
                    if (this.Controls.Contains(ugrd))
                    {
                        this.Controls.Remove(ugrd);
                    }
                    ugrd.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Exports the main grid's contents through swntGridMain.ExcelExport to a chosen .xls file
        /// and reports success or failure. Cancelling the dialog returns false without any message.
        /// Unlike doOLVExport, this method has no catch block, so an exception reaches the handler
        /// in utbManager_ToolClick, which calls it here.
        /// </summary>
        private bool doExcelExport()
        {
            bool success = false;
            SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
            saveFileDialog.InitialDirectory = Application.StartupPath;
            saveFileDialog.Filter = "Excel (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                success = swntGridMain.ExcelExport(saveFileDialog.FileName);
                if (!success)
                {
                    MessageBox.Show(this,res["ErrorMessage.excelExportFailed"],
                        res["ErrorMessage.Title"],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(this, res["InfoMessage.excelExported"],
                        res["InfoMessage.Title"],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            return success;
        }
        #endregion

    }
}
