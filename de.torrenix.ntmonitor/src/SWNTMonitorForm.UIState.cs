/*
 * Handles the main form's UI state: job error reporting, the status bar, toolbar enabling, dock
 * pane layouts, the idle loop and the handlers for selection, interval, epoch and data-check
 * changes. Worker-thread callbacks and timer events do not draw anything themselves; they set
 * m_sbNeedUpdate, and the status bar is redrawn on the UI thread when updateStatusBar next runs,
 * which Application_Idle does on every idle pass. jobInfo tracks progress for the running jobs and
 * is read and changed under lock(this) by the status bar, the result callback and the abort
 * handler. Most selection changes end in the same steps: reset the chart zoom, set
 * b_AutoScrollScale and rebuild the data model with initDataModel.
 */
#region Using directives

using System;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using de.torrenix.ntmonitor.database;
#endregion

namespace de.torrenix.ntmonitor {
  public partial class SWNTMonitorForm : System.Windows.Forms.Form {

    /// <summary>
    /// Reports a failed job in a message box. Nothing happens if the job had no commands or the
    /// error is ERROR_NONE. When an inverter is known, every job queued on its system's worker
    /// thread is aborted first. Online logging is then switched off, which stops Application_Idle
    /// from adding more online jobs.
    /// </summary>
    private void doJobErrorHandling(SWNT_ERROR err, SWNTWorkerThread.SWNTJob job, int abortCounter)
    {

      // Shared resource table; it supplies both the message texts and the dialog title.
      SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

      // An error value with no case in the switch below leaves this empty, and the box is still
      // shown with only the inverter line or no text at all.
      string mess = "";

      if (job.CountCommands > 0 && err != SWNT_ERROR.ERROR_NONE) {

        SWNTInverter inv = job.JobInverter;
        SWNTInverterSystem system = null;

        // Cleared only for repeated aborts, so the user gets one dialog rather than one per
        // aborted job.
        bool showMessage = true;

        if (inv != null)
        {
          system = inv.OwnerSystem;
          system.WorkerThread.AbortAllJobs();
        }

        // Stop Online Logging
        SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;

        switch (err) {

          case SWNT_ERROR.ERROR_RX_EXCEPTION:
            mess = res["Error.ERROR_RX_EXCEPTION"];
            break;

          case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED:
            mess = res["Error.ERROR_MODEM_CONNECT_FAILED"];
            break;

          case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED:
            mess = res["Error.ERROR_COMMAND_EXECUTION_FAILED"];
            break;

          case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED:
            mess = res["Error.ERROR_MODEM_NOT_CONNECTED"];
            break;

          case SWNT_ERROR.ERROR_PORT_NOT_OPEN:
            mess = res["Error.ERROR_PORT_NOT_OPEN"];
            break;

          case SWNT_ERROR.ERROR_INTERNAL:
            mess = res["Error.ERROR_INTERNAL"];
            break;

          case SWNT_ERROR.ERROR_JOB_ABORTED:
            mess = res["Error.ERROR_JOB_ABORTED"];
            // An abortCounter of 1 still shows the message; from 2 on it is suppressed. For
            // example, counters 1, 2, 3 produce exactly one dialog.
            if (abortCounter > 1)
              showMessage = false;
            break;

          case SWNT_ERROR.ERROR_TIMEOUT:
            mess = res["Error.ERROR_TIMEOUT"];
            break;

          case SWNT_ERROR.ERROR_WRITE_DB:
            mess = res["Error.ERROR_WRITE_DB"];
            break;
        }

        if (showMessage) {

          // The inverter and system names are appended on a new line after the message.
          if (inv != null)
            MessageBox.Show(this, String.Format(mess + "\n{0} : {1}", inv.InverterName, inv.OwnerSystem.SystemName), res["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
          else
            MessageBox.Show(this, mess, res["ErrorMessage.Title"],MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }


    /// <summary>
    /// Redraws the status bar from the current state. Calls from other threads are re-posted to the
    /// UI thread with BeginInvoke on the tree panel. The real work runs only while m_sbNeedUpdate
    /// is set, so many requests between idle passes cost one redraw.
    /// </summary>
    private void updateStatusBar() {

      if (swntTreePanelMain.InvokeRequired) {
        updateStatusBarDelegate update = new updateStatusBarDelegate(updateStatusBar);
        swntTreePanelMain.BeginInvoke(update);
      }
      else {

        if (m_sbNeedUpdate) {

          // The flag is cleared before drawing, so a request that arrives during the redraw causes
          // another pass later.
          m_sbNeedUpdate = false;

          int percent = 0;
          SWNTMonitorRessources rs = SWNTMonitorRessources.GetInstance();

          // A non-null jobInfo means a transfer is running. The bar then shows a progress panel
          // and an info text instead of the T1–T5 detail panels.
          if (jobInfo != null) {

            // The lock is shared with OnSingleResultDone, which advances jobInfo from result
            // callbacks.
            lock (this) {
              percent = jobInfo.GetCompleted();
            }


            // Any exception in this block is caught and discarded, and the panels keep whatever
            // state they had reached.
            try {

              NodeInfo node = swntTreePanelMain.GetSelectedNode();

              bool con = false;
              if (node.IsInverter)
              {
                con = node.Inverter.SerialConnector.Connected;
                // The connection icon uses one image index for a connected port and the other for
                // a disconnected one.
                ulConnectionState.Appearance.Image = con ? 12 : 13;
              }
              else if (node.IsInverterSystem)
              {
                con = node.InverterSystem.SerialConnector.Connected;
                ulConnectionState.Appearance.Image = con ? 12 : 13;
              } else 
                ulConnectionState.Appearance.Image = null;

              usbMain.Panels["StatusBar.T1"].Visible = false;
              usbMain.Panels["StatusBar.T2"].Visible = false;
              usbMain.Panels["StatusBar.T3"].Visible = false;
              usbMain.Panels["StatusBar.T4"].Visible = false;
              usbMain.Panels["StatusBar.T5"].Visible = false;

              UltraStatusPanel panelInfo = usbMain.Panels["StatusBar.Info"];
              panelInfo.Visible = true;
              panelInfo.Text = rs["StatusBar.Text.DataTransmission"];

              if (SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData) {

                // Online logging has no known end, so the bar value moves in steps of 20 and wraps
                // at 100 rather than showing jobInfo. For example, 40 becomes 60, and 80 becomes
                // (80+20)%100 = 0.
                percent = ((usbMain.Panels["StatusBar.Progress"].ProgressBarInfo.Value) + 20) % 100;
                usbMain.Panels["StatusBar.Progress"].Style = PanelStyle.MarqueeProgressBar;
                usbMain.Panels["StatusBar.Progress"].ProgressBarInfo.Value = percent;

              }
              else {

                // For a normal transfer, the value is the completion figure read from jobInfo
                // under the lock above.
                usbMain.Panels["StatusBar.Progress"].ProgressBarInfo.Value = percent;
                usbMain.Panels["StatusBar.Progress"].Style = PanelStyle.MarqueeProgressBar;
              
              }
              usbMain.Panels["StatusBar.Progress"].Visible = true;

            }
            catch (Exception) {}
          }
          else {

            usbMain.Panels["StatusBar.Progress"].Style = PanelStyle.Indeterminate;
            usbMain.Panels["StatusBar.Progress"].Visible = true;
            usbMain.Panels["StatusBar.Info"].Visible = false;

            usbMain.Panels["StatusBar.T1"].Visible = true;
            usbMain.Panels["StatusBar.T2"].Visible = true;
            usbMain.Panels["StatusBar.T3"].Visible = true;
            usbMain.Panels["StatusBar.T4"].Visible = true;
            usbMain.Panels["StatusBar.T5"].Visible = true;

            NodeInfo node = swntTreePanelMain.GetSelectedNode();
            if (node!=null) {

              if (node.IsInverter) {

                usbMain.Panels["StatusBar.T1"].ToolTipText = rs["StatusBar.Text.T1.Inverter"];
                usbMain.Panels["StatusBar.T2"].ToolTipText = rs["StatusBar.Text.T2.Inverter"];
                usbMain.Panels["StatusBar.T3"].ToolTipText = rs["StatusBar.Text.T3.Inverter"];
                usbMain.Panels["StatusBar.T4"].ToolTipText = rs["StatusBar.Text.T4.Inverter"];
                usbMain.Panels["StatusBar.T5"].ToolTipText = rs["StatusBar.Text.T5.Inverter"];

                usbMain.Panels["StatusBar.T1"].Text = node.Inverter.InverterName;
                usbMain.Panels["StatusBar.T2"].Text = node.Inverter.SerNr;
                usbMain.Panels["StatusBar.T3"].Text = node.Inverter.Address.ToString();
                usbMain.Panels["StatusBar.T4"].Text = node.Inverter.FWVersion;
                // The protocol value is shown divided by ten with two decimals and an invariant
                // decimal point. For example, 23 is shown as "2.30".
                usbMain.Panels["StatusBar.T5"].Text = ((int)node.Inverter.Protocol / 10d).ToString("0.00", CultureInfo.InvariantCulture.NumberFormat);
                ulConnectionState.Appearance.Image = node.Inverter.SerialConnector.Connected ? 12 : 13;

              }

              else if (node.IsInverterSystem) {

                // For a system node, the panels show name, city, modem line, connection kind
                // (modem or direct) and serial port.
                string mod     = node.InverterSystem.LocationModemLine;
                string city    = node.InverterSystem.LocationCity;
                string connset = "";

                if (node.InverterSystem.ConnectionType == CONNECTION_TYPE.MODEM) {
                  connset = rs["ConnectionType.Modem"];
                }
                else {
                  connset = rs["ConnectionType.Direct"];
                }

                ulConnectionState.Appearance.Image = node.InverterSystem.SerialConnector.Connected ? 12 : 13;

                usbMain.Panels["StatusBar.T1"].ToolTipText = rs["StatusBar.Text.T1.InverterSystem"];
                usbMain.Panels["StatusBar.T2"].ToolTipText = rs["StatusBar.Text.T2.InverterSystem"];
                usbMain.Panels["StatusBar.T3"].ToolTipText = rs["StatusBar.Text.T3.InverterSystem"];
                usbMain.Panels["StatusBar.T4"].ToolTipText = rs["StatusBar.Text.T4.InverterSystem"];
                usbMain.Panels["StatusBar.T5"].ToolTipText = rs["StatusBar.Text.T5.InverterSystem"];

                usbMain.Panels["StatusBar.T1"].Text = node.InverterSystem.SystemName;
                usbMain.Panels["StatusBar.T2"].Text = city;
                usbMain.Panels["StatusBar.T3"].Text = mod;
                usbMain.Panels["StatusBar.T4"].Text = connset;
                usbMain.Panels["StatusBar.T5"].Text = node.InverterSystem.SerialConnector.Port;

              }

              else {
                ulConnectionState.Appearance.Image = null;
                usbMain.Panels["StatusBar.T1"].Visible = false;
                usbMain.Panels["StatusBar.T2"].Visible = false;
                usbMain.Panels["StatusBar.T3"].Visible = false;
                usbMain.Panels["StatusBar.T4"].Visible = false;
                usbMain.Panels["StatusBar.T5"].Visible = false;

                usbMain.Panels["StatusBar.Info"].Text = node.Caption;
                usbMain.Panels["StatusBar.Info"].Visible = true;
              }
            }
            else {
              ulConnectionState.Appearance.Image = null;
              usbMain.Panels["StatusBar.T1"].Visible = false;
              usbMain.Panels["StatusBar.T2"].Visible = false;
              usbMain.Panels["StatusBar.T3"].Visible = false;
              usbMain.Panels["StatusBar.T4"].Visible = false;
              usbMain.Panels["StatusBar.T5"].Visible = false;

              usbMain.Panels["StatusBar.Info"].Text   = "";
              usbMain.Panels["StatusBar.Info"].Visible = true;
            }
          }//else
        }//if
      }//if
    }


    /// <summary>
    /// Enables or disables every toolbar tool in the named category. For control-container tools,
    /// the hosted control is switched too, so it matches the tool's state.
    /// </summary>
    private void enableCategory(string category, bool enable) {

      ToolBase[] tools = utbManager.Tools.ToolbarsManager.GetCategoryTools(category);

      if (tools.Length > 0) {

        foreach (ToolBase t in tools) {

          t.SharedProps.Enabled = enable;

          if (t is ControlContainerTool) {
            ((ControlContainerTool)t).Control.Enabled = enable;
          }
        }
      }
    }


    /// <summary>
    /// Counts the selected inverters that are not sub-inverters. For example, selected IDs of two
    /// main inverters and one sub-inverter give 2. Each ID is looked up through the monitor's Find.
    /// </summary>
    private int getSelectedMainInvertersCount() {
      SWNTMonitor mon = SWNTMonitor.GetInstance();
      int[] invs = mon.MonitorSettings.GetSelectedInverters();
      int cnt = 0;
      foreach (int myID in invs)
      {

        SWNTInverter inv = mon.Find(myID);
        if (!inv.IsSubInverter) cnt++;
      }
      return cnt;
    }

		/// <summary>
		/// Sets which menu and toolbar tools can be used. While the UI is forced busy, online
		/// logging runs, or jobInfo still has open jobs, the data, system and export tools are
		/// disabled and tree checking is locked. This keeps the selection from changing under a
		/// running transfer. Otherwise each tool is enabled by the current selection and state.
		/// </summary>
		private void updateMenueToolState(bool forceDisable) {

			if (forceDisable || SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData || ((jobInfo!=null) && (!jobInfo.IsAllDone))) {

				utbManager.Tools[MENU_FILE_SAVE_OLV].SharedProps.Enabled  = false;
				utbManager.Tools[MENU_FILE_EXPORT_OLV].SharedProps.Enabled = false;
				utbManager.Tools[MENU_FILE_PRINT].SharedProps.Enabled = false;
				utbManager.Tools[MENU_SYSTEM_NEW].SharedProps.Enabled = false;
				utbManager.Tools[MENU_SYSTEM_DELETE].SharedProps.Enabled = false;
				utbManager.Tools[MENU_SYSTEM_GET_DATA].SharedProps.Enabled = false;
				utbManager.Tools[MENU_SYSTEM_SET_TIME].SharedProps.Enabled = false;
				utbManager.Tools[MENU_SYSTEM_EDIT].SharedProps.Enabled = false;
				utbManager.Tools[MENU_ADVANCED_OPTIONS].SharedProps.Enabled = false;
				utbManager.Tools[MENU_ADVANCED_COMPACT_DB].SharedProps.Enabled = false;
				utbManager.Tools[TOOL_SYSTEM_DISCONNECT].SharedProps.Enabled = false;
        utbManager.Tools[TOOL_EXCEL_EXPORT].SharedProps.Enabled = false;
        utbManager.Tools[TOOL_ONLINE_OVERVIEW].SharedProps.Enabled = false;

				swntTreePanelMain.CheckingAllowed = false;

			}
			else {

        // When no node is selected, deleting a system is not offered.
        NodeInfo node = swntTreePanelMain.GetSelectedNode();
        if (node != null && node.IsInverterSystem) {
          utbManager.Tools[MENU_SYSTEM_DELETE].SharedProps.Enabled = true;
        }
        else {
          utbManager.Tools[MENU_SYSTEM_DELETE].SharedProps.Enabled = false;
        }

				utbManager.Tools[MENU_SYSTEM_NEW].SharedProps.Enabled = true;
				// Fetching data needs at least one selected inverter of any kind, but setting the
				// time needs a main inverter; sub-inverters do not count.
				utbManager.Tools[MENU_SYSTEM_GET_DATA].SharedProps.Enabled = (SWNTMonitor.GetInstance().MonitorSettings.GetSelectedInverters().Length > 0);
				utbManager.Tools[MENU_SYSTEM_SET_TIME].SharedProps.Enabled = (getSelectedMainInvertersCount() > 0);
				utbManager.Tools[MENU_SYSTEM_EDIT].SharedProps.Enabled = true;
				utbManager.Tools[MENU_ADVANCED_OPTIONS].SharedProps.Enabled = true;
				utbManager.Tools[MENU_ADVANCED_COMPACT_DB].SharedProps.Enabled = true;
        utbManager.Tools[TOOL_ONLINE_OVERVIEW].SharedProps.Enabled = (SWNTMonitor.GetInstance().MonitorSettings.GetSelectedInverters().Length>0);
				utbManager.Tools[TOOL_SYSTEM_DISCONNECT].SharedProps.Enabled = isAnyConnected();

        enableCategory("WorkData", 
          (SWNTMonitor.GetInstance().MonitorSettings.GetSelectedInverters().Length > 0));

				// Saving and exporting online values is offered only for the OLV interval and only
				// while online logging is stopped.
				utbManager.Tools[MENU_FILE_EXPORT_OLV].SharedProps.Enabled   =  
          (!SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData)  && (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.OLV);

				utbManager.Tools[MENU_FILE_SAVE_OLV].SharedProps.Enabled   = 
          (!SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData )  && ( SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.OLV);
				utbManager.Tools[TOOL_EXCEL_EXPORT].SharedProps.Enabled    = (swntGridMain.Count > 0);
        
        // Printing needs grid rows and the Charting pane active. With no active pane, printing is
        // disabled.
        if (ultraDockManagerMain.ActivePane != null)  {
          utbManager.Tools[MENU_FILE_PRINT].SharedProps.Enabled = 
            (swntGridMain.Count > 0) && (ultraDockManagerMain.ActivePane.Key == "Charting");
        }
        else {
          utbManager.Tools[MENU_FILE_PRINT].SharedProps.Enabled = false;
        }

				swntTreePanelMain.CheckingAllowed = true;
			}

		}


		/// <summary>
		/// The Navigation pane is pinned before the target pane is maximized and activated. The
		/// same order is used for the grid.
		/// </summary>
		private void doChartMax() {
			ultraDockManagerMain.PaneFromKey("Navigation").Pin();
			ultraDockManagerMain.PaneFromKey("Charting").Maximized = true;
			ultraDockManagerMain.PaneFromKey("Charting").Activate();
		}

		private void doGridMax() {
			ultraDockManagerMain.PaneFromKey("Navigation").Pin();
			ultraDockManagerMain.PaneFromKey("Grid").Maximized = true;
			ultraDockManagerMain.PaneFromKey("Grid").Activate();
		}

		/// <summary>
		/// Both content panes are docked again before they are un-maximized, and Navigation is
		/// pinned at the end.
		/// </summary>
		private void doWindowStandard() {
			ultraDockManagerMain.PaneFromKey("Charting").Dock(true);
			ultraDockManagerMain.PaneFromKey("Grid").Dock(true);
			ultraDockManagerMain.PaneFromKey("Charting").Maximized = false;
			ultraDockManagerMain.PaneFromKey("Grid").Maximized = false;
			ultraDockManagerMain.PaneFromKey("Navigation").Pin();
		}



		/// <summary>
		/// Runs on each idle pass of the UI thread and drives periodic work. During online logging
		/// it first waits on m_OLVStarted, then queues an online job and refreshes the shown
		/// values. Otherwise it runs a data fetch that intervalChanged deferred. Every pass ends by
		/// refreshing tool states and the status bar.
		/// </summary>
		private void Application_Idle(object sender, System.EventArgs e) {
      
      try {
        if (SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData) {
          m_OLVStarted.WaitOne();
          addOLVJob();
          refreshOLVData();
        } else if (m_runDoGetDataNextIdle) {
          doGetDataForSelectedInverters();
          // The flag is cleared only after the fetch returns, so a fetch that throws leaves it set
          // and is tried again on the next idle pass.
          m_runDoGetDataNextIdle = false;
        }
        updateMenueToolState(false);
        updateStatusBar();
      }catch (SWNTException e1) {
        doActionErrorHandling(e1.Error);
      }
      catch (Exception e2) {
        MessageBox.Show(this,e2.Message);
      }
    }



    /// <summary>
    /// Raised by the worker thread for each finished result and re-posted to the UI thread with
    /// sender and args. On the UI thread it records the result in jobInfo and asks for a status bar
    /// redraw. Both are done under the same lock that updateStatusBar uses.
    /// </summary>
    private void OnSingleResultDone(Object sender, SWNTWorkerThread.SWNTSingleResultDoneEventArgs e) {
      if (swntTreePanelMain.InvokeRequired) {
        OnSingleResultDoneDelegate del = new OnSingleResultDoneDelegate(OnSingleResultDone);
        object[] args = new object[2];
        args[0] = sender;
        args[1] = e;
        swntTreePanelMain.BeginInvoke(del,args);
      }
      else {
        if (jobInfo != null) 
        {
          lock (this)
          {
            jobInfo.SingleResultDone();
            m_sbNeedUpdate = true;
          }
        }
      }
    }



    /// <summary>
    /// Rebuilds the selected-inverter list in the settings from all checked nodes, not just the one
    /// that changed. Only inverter nodes are added; checked system or other nodes add nothing. The
    /// chart zoom is then reset and the data model rebuilt for the new selection.
    /// </summary>
    private void swntTreePanelMain_OnNodeChecked(object sender, SWNTNodeCheckedEventArgs e) {

			NodeInfoCollection nodes = e.CheckedNodes;
      SWNTMonitorSettings settings = SWNTMonitor.GetInstance().MonitorSettings;

      settings.ClearSelectedInv();

      foreach (NodeInfo node in nodes) {
        if (node.IsInverter) {
          settings.AddSelectedInv(node.Inverter.InverterID);
        }
      } 

			b_AutoScrollScale = true;
			swntChartingMain.UnZoom();
      initDataModel();

      m_sbNeedUpdate = true;

    }


    private void utbManager_ToolValueChanged(object sender, ToolEventArgs e) {
      e.Tool.ToString();
    }

    private void utbManager_ToolValueChanged_1(object sender, ToolEventArgs e) {

    }
    
    /// <summary>
    /// The chart title joins the interval and epoch texts, for example "Day, &lt;epoch&gt;". It is
    /// cleared when the interval control does not exist.
    /// </summary>
    private void updateChartTitle() {

			if (swntIntervalControl!=null) {
        string caption = string.Format("{0}, {1}", swntIntervalControl.ToString(), swntEpochControl.ToString());
				swntChartingMain.TitleTopText = caption;
			}
			else {
				swntChartingMain.TitleTopText = "";
			}
			
		} 

		
		/// <summary>
		/// Copies the current values of the epoch, interval and data-check controls into the
		/// captions of their toolbar tools. The toolEpoch variable is reused for the data-check
		/// popup, which also gets the checked entries as its tooltip.
		/// </summary>
		private void updateDataSelectionPopups() {

			PopupControlContainerTool toolEpoch = utbManager.Tools[TOOL_EPOCH] as PopupControlContainerTool;

			if (toolEpoch!=null) {
				toolEpoch.SharedProps.Caption = swntEpochControl.ToString();
			}

      ControlContainerTool toolInterval = utbManager.Tools[TOOL_INTERVAL] as ControlContainerTool;

      if (toolInterval!=null) {
        toolInterval.SharedProps.Caption = swntIntervalControl.Title;
      }

			toolEpoch = utbManager.Tools[TOOL_DATACHECK] as PopupControlContainerTool;

			if (toolEpoch!=null) {
				toolEpoch.SharedProps.Caption = swntDataCheckControl.ToString();
        toolEpoch.SharedProps.ToolTipText = swntDataCheckControl.GetCSVCheckedEntries();
      }

		}


		/// <summary>
		/// A new epoch refreshes the popup captions, re-checks the interval button for the current
		/// interval, updates the title, then resets the zoom and rebuilds the data model.
		/// </summary>
		private void swntEpochControl_ValueChanged(object sender, SWNTEpochControl.ValueChangedEventArgs args) {
			updateDataSelectionPopups();
			updateOptionSet(SWNTMonitor.GetInstance().MonitorSettings.Interval);
			updateChartTitle();

			swntChartingMain.UnZoom();
			b_AutoScrollScale = true;

			initDataModel();


		}


		/// <summary>
		/// Maps the state button selected in the interval option set to an interval setting. A key
		/// that matches no case leaves the interval unchanged, but intervalChanged still runs.
		/// </summary>
		private void optionsetIntervalClicked() {

			SWNTMonitorSettings settings = SWNTMonitor.GetInstance().MonitorSettings;

			StateButtonTool tool = utbManager.OptionSets["optionsetInterval"].SelectedTool as StateButtonTool;

			if (tool.Key == TOOL_STATE_DAYDATA) {
				settings.Interval = SWNTINTERVAL.DAY;
			}
			else if (tool.Key == TOOL_STATE_MONTHDATA) {
				settings.Interval = SWNTINTERVAL.MONTH;
			}
			else if (tool.Key == TOOL_STATE_YEARDATA) {
				settings.Interval = SWNTINTERVAL.YEAR;
			}
			else if (tool.Key == TOOL_STATE_MINUTEDATA) {
				settings.Interval = SWNTINTERVAL.FIFTEEN_MINS;
			} 
			else if (tool.Key == TOOL_STATE_ONLINEDATA) {
				settings.Interval = SWNTINTERVAL.OLV;
			} 
			else if (tool.Key == TOOL_STATE_STATUSDATA) {
				settings.Interval = SWNTINTERVAL.STATUS_DATA;
			} 

			intervalChanged();
		}

		/// <summary>
		/// Applies a new interval under the form lock. OLV defers the data fetch to the next idle
		/// pass through m_runDoGetDataNextIdle. Any other interval resets the zoom and rebuilds the
		/// data model at once. Exceptions are caught and discarded.
		/// </summary>
		private void intervalChanged() 
		{ 
      try {
        lock (this)
        {
          updateDataSelectionPopups();
          updateChartTitle();

          if (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.OLV) {
            m_runDoGetDataNextIdle = true;
          }
          else {
            swntChartingMain.UnZoom();
            b_AutoScrollScale = true;
            initDataModel();
          }
        }
      }catch(Exception) {
      }
		}

		/// <summary>
		/// Checks the toolbar state button that matches the interval, so the toolbar follows
		/// changes made elsewhere. Intervals with no button return without changing anything.
		/// </summary>
		private void updateOptionSet(SWNTINTERVAL interval) {

			switch (interval) {

				case SWNTINTERVAL.DAY:

					StateButtonTool tool = utbManager.Tools[TOOL_STATE_DAYDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				case SWNTINTERVAL.FIFTEEN_MINS:

					tool = utbManager.Tools[TOOL_STATE_MINUTEDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				case SWNTINTERVAL.MONTH:

					tool = utbManager.Tools[TOOL_STATE_MONTHDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				case SWNTINTERVAL.OLV:

					tool = utbManager.Tools[TOOL_STATE_ONLINEDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				case SWNTINTERVAL.STATUS_DATA:

					tool = utbManager.Tools[TOOL_STATE_STATUSDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				case SWNTINTERVAL.YEAR:

					tool = utbManager.Tools[TOOL_STATE_YEARDATA] as StateButtonTool;
					tool.Checked = true;
					break;

				default:
					return;
			}
		} 


		/// <summary>
		/// A change in the interval control is mirrored to the toolbar first, then takes the same
		/// path as a toolbar click.
		/// </summary>
		private void swntIntervalControl_ValueChanged(object sender, SWNTIntervalControl.ValueChangedEventArgs args) {
			updateOptionSet(args.NewValue);
			intervalChanged();
		}


		private void swntDataCheckControl_ValueChanged(object sender, SWNTMultiCheckControl.ValueChangedEventArgs args) {
			updateDataSelectionPopups();
			updateChartTitle();

      // During online logging, m_tds is set to null before the model is rebuilt with the new data
      // selection.
      if (SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData) {
        m_tds = null;
      }
			swntChartingMain.UnZoom();
			b_AutoScrollScale = true;
			initDataModel();

		}


		private void swntTreePanelMain_OnNodeAfterSelect(object sender, SWNTNodeAfterSelectEventArgs e) {
			m_sbNeedUpdate = true;
		}

		/// <summary>
		/// Closes connections that have been idle too long, then asks for a redraw so the
		/// connection icon can change.
		/// </summary>
		private void timerSystemCheck_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
			disconnectIdleSystems();
			m_sbNeedUpdate = true;
		}


		/// <summary>
		/// Refuses a compacted database file name equal to the open database's name, ignoring case.
		/// Setting Cancel keeps the save dialog open so the user can choose another name.
		/// </summary>
		private void saveFileDialog_CompactDBFileOk(object sender, System.ComponentModel.CancelEventArgs e) 
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

      if (saveFileDialog.FileName.ToLower().CompareTo(SWNTDBAccess.GetInstance().DatabaseName.ToLower()) == 0) {

        MessageBox.Show(this, res["InfoMessage.SameDBNameNotAllowed"], res["InfoMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        e.Cancel = true;
      }
		}


		private void startTimerSystemCheck(bool start) {

			if (start) {

				// DisconnectAfterIdle is in seconds and the timer takes milliseconds, so 300
				// becomes 300000. The timer accepts only a positive interval.
				timerSystemCheck.Interval = (SWNTMonitor.GetInstance().MonitorSettings.DisconnectAfterIdle) * 1000; 
				timerSystemCheck.AutoReset = true;
				timerSystemCheck.Start();

			}
			else {

				// Clearing AutoReset as well as stopping keeps an elapsed event that is already
				// pending from re-arming the timer.
				timerSystemCheck.AutoReset = false;
				timerSystemCheck.Stop();
		
			}
		}

		/// <summary>
		/// Called when all jobs of one system are aborted. That system's jobs are removed from
		/// jobInfo under the form lock, and when nothing is left the job tracking is closed with
		/// endJobInfo. The data model is rebuilt and a redraw requested whether or not jobInfo
		/// existed.
		/// </summary>
		private void WorkerThread_AbortingAllJobs(Object sender, SWNTWorkerThread.SWNTAbortingAllEventArgs e) {

			SWNTInverterSystem syst = e.System;

      if (jobInfo!=null) 
      {
        lock (this) {
					jobInfo.RemoveJobs(syst);
          if (jobInfo.IsAllDone) {
            endJobInfo();
          }
				}
      }

		 initDataModel();
		 m_sbNeedUpdate = true;

	}


    /// <summary>
    /// Opens the help file's contents. The name is the running assembly's name plus a language
    /// suffix with a .chm extension. For example, "App.exe" with German gives "App_DE.chm". A
    /// language with no case adds no suffix and gives "App.chm".
    /// </summary>
    private void showHelp() {

      HelpNavigator navigator = HelpNavigator.TableOfContents;

      string lang = "";
      switch (SWNTMonitor.GetInstance().MonitorSettings.UILanguage) {
        case UI_LANG.GERMAN: lang = "_DE"; break;
        case UI_LANG.ENGLISH: lang = "_EN"; break;
        case UI_LANG.ITALIAN: lang = "_IT"; break;
        case UI_LANG.SPANISH: lang = "_ES"; break;
      }

      string exe = AppDomain.CurrentDomain.FriendlyName;

      exe = Path.GetFileNameWithoutExtension(exe);
      exe += lang;

      string file = Path.ChangeExtension(exe, "chm");
      Help.ShowHelp(this, file,navigator);


    }

    

  } // SWNTMonitorForm
}
