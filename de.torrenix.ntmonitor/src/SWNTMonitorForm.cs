/*
 * Connects every inverter system's worker thread to the main form and tracks job progress in a
 * shared JobInfo guarded by lock(this). Worker events arrive off the UI thread, so each handler
 * re-posts itself through BeginInvoke on the tree panel before it touches controls. Startup runs
 * preInit first: it checks the database version, imports the newest work database if needed, opens
 * database access and subscribes the worker events. stopAll and disconnectIdleSystems stop workers
 * and close serial ports, and stopAll also clears DoOnlineData.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Configuration;
using System.Security.Policy;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using Infragistics.Win;
using Infragistics.UltraChart;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using System.Xml.Serialization;

using de.torrenix.communication.protocol;
using de.torrenix.ntmonitor.database;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Hauptformular der NTMonitor Applikation
	/// </summary>
	public partial class SWNTMonitorForm : System.Windows.Forms.Form
	{
		#region members
		/// <summary>
		/// Menü- und Toolbarkomponenten
		/// </summary>
		private const string MENU_FILE = "File";
		private const string MENU_FILE_EXIT = "File.exit";
		private const string MENU_FILE_SAVE_OLV = "File.saveOLV";
		private const string MENU_FILE_PRINT = "File.print";
		private const string MENU_FILE_EXPORT_OLV = "File.exportOLV";
		
		private const string MENU_SYSTEM = "System";
		private const string MENU_SYSTEM_NEW = "System.new";
		private const string MENU_SYSTEM_GET_DATA = "System.getData";
		private const string MENU_SYSTEM_SET_TIME = "System.setTime";
		private const string MENU_SYSTEM_EDIT = "System.edit";
		private const string MENU_SYSTEM_DELETE = "System.delete";

		private const string MENU_ADVANCED = "Advanced";
		private const string MENU_ADVANCED_OPTIONS = "Advanced.options";
		private const string MENU_ADVANCED_COMPACT_DB = "Advanced.compactDB";
		private const string MENU_ADVANCED_SERVER_MODEM = "Advanced.configServerModem";
		private const string MENU_ADVANCED_IMPORT_MODEM = "Advanced.importModem";

		private const string MENU_WINDOWS = "Window";
		private const string MENU_WINDOWS_DEFAULT_VIEW = "Window.defaultView";
		private const string MENU_WINDOWS_CHART_VIEW = "Window.chartView";
		private const string MENU_WINDOWS_GRID_VIEW = "Window.gridView";
		
		private const string MENU_HELP = "Help";
		private const string MENU_HELP_TORRENIX_MON = "Help.torrenixMon";
		private const string MENU_HELP_INFO = "Help.info";
			
		private const string TOOL_SYSTEM_DISCONNECT  = "Tool.systemDisconnect";
		private const string TOOL_STOP_ALL = "Tool.stopAll";
		private const string TOOL_INTERVAL = "Tool.interval";
		private const string TOOL_EPOCH = "Tool.epoch";
		private const string TOOL_DATACHECK = "Tool.dataCheck";
		private const string TOOL_EXCEL_EXPORT = "Tool.excelExport";
		
		/// <summary>
		/// Keys of the six state buttons that createOptionSetInterval adds to the
		/// "optionsetInterval" option set; the one that matches MonitorSettings.Interval starts
		/// checked.
		/// </summary>
		private const string TOOL_STATE_YEARDATA = "Tool.stateYearData";
		private const string TOOL_STATE_MONTHDATA = "Tool.stateMonthData";
		private const string TOOL_STATE_DAYDATA = "Tool.stateDayData";
		private const string TOOL_STATE_MINUTEDATA = "Tool.stateMinuteData";
		private const string TOOL_STATE_ONLINEDATA = "Tool.stateOnlineData";
		private const string TOOL_STATE_STATUSDATA = "Tool.stateStatusData";

		private const string TOOL_CHART_DEFAULTSIZE = "Tool.chartDefaultSize";
		private const string TOOL_ONLINE_OVERVIEW = "Tool.onlineOverView";
		
		private const string CONTEXT_MENU_TREE = "Context.tree";

		/// <summary>
		/// updateNeeded asks for an import when the stored version is below this value; 0.2
		/// triggers one, 0.3 does not.
		/// </summary>
		private const double NEEDED_DBVER = 0.3;

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTMonitorForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTMonitorForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTMonitorForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTMonitorForm_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;

		private System.Windows.Forms.ImageList imageListStandard;

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager utbManager;
		
		private DataSetOLV dataSetOLV;

		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
		private SWNTTreePanel swntTreePanelMain;
		private SWNTCharting swntChartingMain;
		private SWNTGrid swntGridMain;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
		private System.Windows.Forms.Panel panelInvisibleContainer;
		private Infragistics.Win.Misc.UltraLabel ulConnectionState;
		private SWNTDataCheckControl swntDataCheckControl;
		private SWNTEpochControl swntEpochControl;
		private SWNTIntervalControl swntIntervalControl;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Timers.Timer timerSystemCheck;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManagerMain;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SWNTMonitorFormUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SWNTMonitorFormUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SWNTMonitorFormUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SWNTMonitorFormUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.AutoHideControl _SWNTMonitorFormAutoHideControl;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea4;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow4;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow5;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private Infragistics.Win.Misc.UltraLabel ulWarningSign;
		private System.Windows.Forms.ToolTip toolTipMain;

		#endregion
#region initialization methods of the job info / stop all
		/// <summary>
		/// Creates JobInfo only when none exists, inside lock(this), so worker callbacks and the UI
		/// share one instance; a second call keeps the progress that is already counted.
		/// </summary>
		private void initJobInfo()
		{
			lock(this)
			{
				if(this.jobInfo==null)
				{
					this.jobInfo = new JobInfo();
				}
			}
		}
		/// <summary>
		/// Counts one finished command in the current JobInfo; in online mode the data model is
		/// also rebuilt after every command, not only at job end.
		/// </summary>
		private void doneSingleCommand()
		{
			if(this.jobInfo!=null)
			{	
				lock(this)
				{
					this.jobInfo.SingleCommandDone();
				}
			}
			if(SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData)
			{
				this.initDataModel();
			}
		}

		/// <summary>
		/// Runs on the UI thread, posted by doneJobInfo, and shows the modal end-of-transfer
		/// message.
		/// </summary>
		private void asyncMessageEOT()
		{
			SWNTMonitorRessources ressources = SWNTMonitorRessources.GetInstance();
			m_sbNeedUpdate = true;

			System.Windows.Forms.MessageBox.Show(
				this,
				ressources["InfoMessage.EndTransfer"],
				ressources["InfoMessage.Title"],
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
		}

		/// <summary>
		/// Records a finished job under the lock. When it was the last one, the JobInfo is dropped
		/// and, outside online mode, the end message is posted with BeginInvoke, so the call
		/// returns at once and the modal box appears only after the lock is released. Otherwise the
		/// status bar is refreshed.
		/// </summary>
		private void doneJobInfo(SWNTWorkerThread.SWNTJob job)
		{
			lock(this)
			{
				if(this.jobInfo!=null)
				{
					this.jobInfo.JobDone(job);
					if(this.jobInfo.IsAllDone)
					{
						this.endJobInfo();
						if(!SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData)
						{
							asyncMessageEOTDelegate myDelegate = new asyncMessageEOTDelegate(this.asyncMessageEOT);
							this.swntTreePanelMain.BeginInvoke(myDelegate);
						}
					}
					else
					{
						m_sbNeedUpdate = true;
						this.updateStatusBar();
					}
				}
			}
		}
		private void endJobInfo()
		{
			lock(this)
			{
				this.jobInfo = null;
			}
		}

		#endregion

#region delegate methods of jobs and commands sent to the inverter system

		/// <summary>
		/// Subscribes the form's handlers to each system's worker events; calling this twice
		/// without disConnectSystemsToWorker in between would subscribe each handler twice and
		/// deliver every event twice.
		/// </summary>
		private void connectSystemsToWorker()
		{
			SWNTMonitor stmon = SWNTMonitor.GetInstance();

			foreach(object key in stmon.Systems)
			{
				string systemName = key.ToString().Trim();
				SWNTInverterSystem iSys = stmon[systemName];
				iSys.WorkerThread.JobDone +=new SWNTWorkerThread.JobDoneHandler(this.OnJobDone);
				iSys.WorkerThread.CommandSent += new SWNTWorkerThread.CommandSentHandler(this.OnSingleCommandSent);
				iSys.WorkerThread.SingleResultDone += new SWNTWorkerThread.SingleResultDoneHandler(this.OnSingleResultDone);
				iSys.WorkerThread.ExceptionDetected +=new SWNTWorkerThread.ExceptionHandler(this.OnWorkerException);
				iSys.WorkerThread.AbortingAllJobs+=new SWNTWorkerThread.AbortingAllJobsHandler(this.WorkerThread_AbortingAllJobs);
			}
		}
		/// <summary>
		/// Stops all systems first and then removes the same handlers; -= with a new delegate works
		/// because delegates compare equal when target and method match.
		/// </summary>
		private void disConnectSystemsToWorker(bool closePort)
		{
			SWNTMonitor stmon = SWNTMonitor.GetInstance();
			this.stopAll(closePort);

			foreach(object key in stmon.Systems)
			{
				string systemName = key.ToString().Trim();
				SWNTInverterSystem iSys = stmon[systemName];
				iSys.WorkerThread.JobDone -= new SWNTWorkerThread.JobDoneHandler(this.OnJobDone);
				iSys.WorkerThread.CommandSent -= new SWNTWorkerThread.CommandSentHandler(this.OnSingleCommandSent);
				iSys.WorkerThread.SingleResultDone -= new SWNTWorkerThread.SingleResultDoneHandler(this.OnSingleResultDone);
				iSys.WorkerThread.ExceptionDetected -= new SWNTWorkerThread.ExceptionHandler(this.OnWorkerException);
				iSys.WorkerThread.AbortingAllJobs-=new SWNTWorkerThread.AbortingAllJobsHandler(this.WorkerThread_AbortingAllJobs);
			}
		}
		#endregion

		#region de-/initialize database access instance

		/// <summary>
		/// Reads the connection string under the key "SWNTMonitor.DBConnection"; AppSettingsReader
		/// throws if the key is absent, and that exception is not caught here.
		/// </summary>
		private void initDB()
		{
			this.m_DBAccess = SWNTDBAccess.GetInstance();

			//Get Access-Connect-String from App.config-File
			AppSettingsReader reader = new AppSettingsReader();
			string connStr = (string)reader.GetValue("SWNTMonitor.DBConnection", typeof(string));

			//initialize database-connection
			this.m_DBAccess.InitInstance(connStr);
		}

		#endregion initialization of database access instance

		#region initialization stuff

		/// <summary>
		/// Returns true when the stored database version is unknown or lower than NEEDED_DBVER, and
		/// passes the version read out through dVersion.
		/// </summary>
		private bool updateNeeded(out double dVersion)
		{
			bool bRC = false;
			dVersion = System.Double.NaN;
		
			// get db-Version
			AppSettingsReader reader = new AppSettingsReader();
			string connStr = (string)reader.GetValue("SWNTMonitor.DBConnection", typeof(string));

			// Appends provider options and a share-deny mode that asks for exclusive access, so
			// the Open below throws if the file is missing or another process holds it; that
			// exception propagates to preInit.
			connStr += ";OLE DB Services = -4;Mode=Share Deny Read|Share Deny Write;";
			OleDbConnection oledbConn = new OleDbConnection(connStr);
			oledbConn.Open();
			oledbConn.Close();

			// The connection is already closed when it is handed to the version reader.
			dVersion = SWNTDBUpdate.SWNTImporter.NTMonitorDBVer(oledbConn);

			//return true if db-Version < 0.3 or db-Version unknown
			if(dVersion.Equals(System.Double.NaN) || dVersion < NEEDED_DBVER)
			{
				bRC = true;
			}

			return bRC;
		}
		/// <summary>
		/// Imports the current database into the newest work database and swaps the files. The work
		/// file is copied to a ".SM~" temp, cleared, filled by ImportWork, and then renamed into
		/// the current file's place after the current file is moved to a timestamped backup.
		/// Message starts as the missing-work-database text, which is what returns when no work
		/// files exist or the newest is older than the current version.
		/// </summary>
		private bool doDBUpdate(double dCurVersion, out string Message)
		{
			bool bRC = false;
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			Message = res["ErrorMessage.ImportWorkDataDBMissing"];

			SortedList lstFiles = SWNTDBUpdate.SWNTImporter.GetNTMonitorDBs();

			if(lstFiles.Count > 0)
			{
				// The entry under the last key of the sorted list is taken as the newest work
				// database.
				double dLastVersion = Convert.ToDouble(lstFiles.GetKey(lstFiles.Count-1));

				// Example: current 0.2 and newest 0.3 proceed; current 0.3 and newest 0.3 also
				// proceed; current 0.4 and newest 0.3 return false with the default message.
				if(Double.IsNaN(dCurVersion) || dLastVersion >= dCurVersion)
				{
					string sDBWork = lstFiles[lstFiles.GetKey(lstFiles.Count-1)].ToString();
					string sDBWorkTemp = sDBWork.Replace(".SMU", ".SM~");
					
					//get filename of current DB
					AppSettingsReader reader = new AppSettingsReader();
					string connStr = (string)reader.GetValue("SWNTMonitor.DBConnection", typeof(string));
					connStr += ";OLE DB Services=-4;Mode=Share Deny Read|Share Deny Write;";
					string sDBCurrent = "";

					try
					{
						OleDbConnection oleDBc = new OleDbConnection(connStr);
						// Constructing the connection parses the string; DataSource gives the
						// database file, made absolute here, and a bad string throws and is
						// caught.
						sDBCurrent = System.IO.Path.GetFullPath(oleDBc.DataSource);
						bRC = true;
					}
					catch(Exception ex)
					{
						Message = ex.Message;
						bRC = false;
					}

					//copy work-file
					try
					{
						// Overwrite is true, so a temp file left from an earlier run is replaced.
						// If both this copy and the path step fail, the later message wins.
						System.IO.File.Copy(sDBWork, sDBWorkTemp, true);
					}
					catch(Exception ex)
					{
						Message = ex.Message;
						bRC = false;
					}

					//import work file
					SWNTDBUpdate.SWNTImporter importer = null;
					// The import runs only when both the path lookup and the copy succeeded.
					if(bRC)
					{
						bRC = false;

						importer = new SWNTDBUpdate.SWNTImporter(sDBCurrent, sDBWorkTemp);
						// ImportWork is attempted only after ClearWork succeeds; otherwise bRC
						// stays false and the importer's LastException becomes the message.
						if(importer.ClearWork())
						{
							OleDbConnection.ReleaseObjectPool(); //needed for table-locking
							bRC = importer.ImportWork();
							OleDbConnection.ReleaseObjectPool(); //needed for table-locking
						}
						if(!bRC)
						{
							Message = importer.LastException;
						}

						// The importer is disposed on both outcomes before any file is renamed.
						importer.Dispose();
						importer = null;

						//rename db-files
						if(bRC)
						{
							// Suffix of a dot plus a 14-digit stamp from year to second, so
							// "X.mdb" is kept as "X.mdb.<stamp>".
							string sBackupSuffix = String.Format(".{0:yyyyMMddHHmmss}", DateTime.Now);
							try
							{
								// Opening both files for writing and closing them at once throws
								// if either is still locked, so the moves below are not attempted
								// in that case.
								FileStream fsDBCurrent = System.IO.File.OpenWrite(sDBCurrent);
								FileStream fsDBWorkTemp = System.IO.File.OpenWrite(sDBWorkTemp);
								
								fsDBCurrent.Close();
								fsDBWorkTemp.Close();

								// The current file is moved to its backup name first; if the
								// second move then throws, the error is returned and the old data
								// stays under the backup name.
								System.IO.File.Move(sDBCurrent, sDBCurrent + sBackupSuffix);
								System.IO.File.Move(sDBWorkTemp, sDBCurrent);
							}
							catch(Exception ex)
							{
								Message = ex.Message;
								bRC = false;
							}
						}
					}
				}
			}

			return bRC;
		}
		/// <summary>
		/// Startup steps, with splash progress at 40, 50 and 70. "-force_update" as the first
		/// argument forces the import even when the version is current. On failure it shows the
		/// error, skips database setup and worker wiring, and returns false.
		/// </summary>
		private bool preInit()
		{
			bool bRC = true;
			string sMessage = "";

			//Update of db needed?
			bool bForceUpdate = false;

			string[] args = Environment.GetCommandLineArgs();
			if(args.Length > 1 && args[1] == "-force_update")
			{
				bForceUpdate = true;
			}

			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			SWNTSplash.SetStatus(res["Splash.RunningImport"], 40);

			double dDBVer = System.Double.NaN;
			// updateNeeded is evaluated first even when forced, so its version is still read and
			// passed on, and its exceptions still occur.
			if(this.updateNeeded(out dDBVer) || bForceUpdate )
			{
				bRC = this.doDBUpdate(dDBVer, out sMessage);

				if(!bRC)
				{
					System.Windows.Forms.MessageBox.Show(
						System.Windows.Forms.Form.ActiveForm,
						sMessage,
						res["ErrorMessage.Title"],
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}

			if(bRC)
			{
				SWNTSplash.SetStatus(res["Splash.InitDB"], 50);
				this.initDB();
			
				SWNTSplash.SetStatus(res["Splash.CreateSystems"], 70);
				SWNTMonitor stmon = SWNTMonitor.GetInstance();
				// Online polling is switched off before the workers are wired, so no online cycle
				// starts at launch.
				stmon.MonitorSettings.DoOnlineData = false;
				this.connectSystemsToWorker();
			}
			
			return bRC;
		}
		/// <summary>
		/// Closes connected systems whose receive idle time exceeds DisconnectAfterIdle seconds;
		/// with a setting of 300, 301 seconds idle closes the port and exactly 300 keeps it.
		/// </summary>
		private void disconnectIdleSystems()
		{
			SWNTMonitor stmon = SWNTMonitor.GetInstance();
			SWNTInverterSystem iSys = null;
			TimeSpan tsIdle;
			foreach(object key in stmon.Systems)
			{
				iSys = stmon[key.ToString().Trim()];
				tsIdle = iSys.RXIdle;
				if(iSys.SerialConnector.Connected && tsIdle.TotalSeconds > stmon.MonitorSettings.DisconnectAfterIdle)
				{
					iSys.WorkerThread.Stop();
					iSys.SerialConnector.Close();
				}
			}
		}
		private void stopAll()
		{
			this.stopAll(true);
		}
		/// <summary>
		/// Clears DoOnlineData unconditionally, then stops the worker of each system with Count
		/// above zero and closes its port when disconnect is true. jobInfo is cleared only if at
		/// least one such system exists.
		/// </summary>
		private void stopAll(bool disconnect)
		{
			SWNTMonitor stmon = SWNTMonitor.GetInstance();
			SWNTInverterSystem iSys = null;

			stmon.MonitorSettings.DoOnlineData = false; 
			
			foreach(object key in stmon.Systems)
			{
				string systemName = key.ToString().Trim();
				iSys = stmon[systemName];
				if(iSys.Count > 0)
				{
					iSys.WorkerThread.Stop();

					if(disconnect)
					{
						iSys.SerialConnector.Close();
					}
					
					lock(this)
					{
						this.jobInfo = null;
					}
				}
			}
		}
		/// <summary>
		/// After marshalling to the UI thread it drops the job info, stops everything with ports
		/// closed and runs the error handling; any exception raised along the way is swallowed.
		/// </summary>
		private void OnWorkerException(object sender, SWNTWorkerThread.SWNTExceptionEventArgs e)
		{
			if (swntTreePanelMain.InvokeRequired)
			{
				OnWorkerExceptionDelegate myDelegate = new OnWorkerExceptionDelegate(this.OnWorkerException);
				object[] args = new object[] { sender, e };
				this.swntTreePanelMain.BeginInvoke(myDelegate, args);
				return;
			}
			
			this.endJobInfo();
			try
			{
				this.stopAll(true);
				this.doActionErrorHandling(e.Error);
				this.m_sbNeedUpdate = true;
			}
			catch(Exception exc)
			{
				exc.ToString();
			}
		}
		#endregion

#region statistics
		/// <summary>
		/// Walks the job's commands in order up to the first one that is not COMPLETE. It takes the
		/// start and end times from the first command even when that command is incomplete, and the
		/// end time from the last completed command, and gathers min, max and sum of durations.
		/// </summary>
		private void doJobStatistics(SWNTWorkerThread.SWNTJob job)
		{
			TimeSpan tsMin	 = TimeSpan.MaxValue;
			TimeSpan tsMax   = TimeSpan.MinValue; 
			TimeSpan tsAvg   = TimeSpan.MaxValue; 
			TimeSpan tsSum   = TimeSpan.Zero;
			DateTime started = DateTime.MinValue;
			DateTime ended   = DateTime.MinValue;
			int iCount = 0;
			TimeSpan tsCommand;
			foreach(SWCommand command in job.JobCommands)
			{
				if(started==DateTime.MinValue)
				{
					started = command.CommandStarted;
					ended = command.CommandEnded;
				}
				if(command.GetStatus()!=SWCommand.STATUS.COMPLETE)
					break; //break if not SWComm_FINISHED_OK -> job not done!
				//else we go on and update statistics ..

				tsCommand = (command.CommandEnded-command.CommandStarted);
				tsMin = (tsMin>tsCommand ? tsCommand : tsMin);
				tsMax = (tsMax<tsCommand ? tsCommand : tsMax);
				tsSum += tsCommand;
				iCount++;
				ended = command.CommandEnded;
			}
			if(iCount > 0)
			{
				// Average in milliseconds rounded to an int, then scaled to ticks (10000 per ms).
				// Example: 100, 200 and 301 ms give 601 / 3 = 200.33, which becomes 200 ms or
				// 2,000,000 ticks. With no completed command tsAvg stays at MaxValue.
				tsAvg = new TimeSpan(System.Convert.ToInt32(tsSum.TotalMilliseconds/iCount)*10000L);
			}
		}
#endregion

#region event handling of worker thread events
		private void OnJobDone(object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e)
		{
			if (this.swntTreePanelMain.InvokeRequired)
			{
				// Posts fresh event args built from Job, Result and Error instead of the original
				// object.
				SWNTWorkerThread.SWNTJobDoneEventArgs newE = new SWNTWorkerThread.SWNTJobDoneEventArgs(e.Job, e.Result, e.Error);
				OnJobDoneDelegate myDelegate = new OnJobDoneDelegate(this.OnJobDone);
				object[] args = new object[] { sender, newE };
				this.swntTreePanelMain.BeginInvoke(myDelegate, args);
				return;
			}

			// Order on the UI thread: statistics, progress accounting (which may post the end
			// message), error handling, clearing the inverter's serial error and rebuilding the
			// data model.
			doJobStatistics(e.Job);
			this.doneJobInfo(e.Job);
			this.doJobErrorHandling(e.Error, e.Job, e.AbortCounter);

			SWNTInverter inverter = e.Job.JobInverter;
			// JobInverter may be null; the serial error is cleared only when an inverter is set.
			if(inverter != null)
			{
				inverter.SerialConnector.ClearError();
			}

			this.initDataModel();
			this.m_sbNeedUpdate = true;
		}

		/// <summary>
		/// Marshals to the UI thread, then counts the command and sets m_sbNeedUpdate.
		/// </summary>
		private void OnSingleCommandSent(object sender, SWNTWorkerThread.SWNTCommandSentEventArgs e)
		{
			if (this.swntTreePanelMain.InvokeRequired)
			{
				OnSingleCommandSentDelegate myDelegate = new OnSingleCommandSentDelegate(this.OnSingleCommandSent);
				object[] args = new object[] { sender, e };
				this.swntTreePanelMain.BeginInvoke(myDelegate, args);
				return;
			}
			
			this.doneSingleCommand();
			this.m_sbNeedUpdate = true;
		}

#endregion
		/// <summary>
		/// Adds the six state tools to the option set, then checks the one for the stored Interval;
		/// any interval without a case leaves none checked.
		/// </summary>
		private void createOptionSetInterval()
		{
			OptionSetsCollection optionSets = utbManager.OptionSets;
			ToolsCollection optionSetTools = optionSets["optionsetInterval"].Tools;

			optionSetTools.AddToolRange(new string[] {TOOL_STATE_DAYDATA,
															TOOL_STATE_MINUTEDATA,
															TOOL_STATE_MONTHDATA,
															TOOL_STATE_ONLINEDATA,
															TOOL_STATE_STATUSDATA,
															TOOL_STATE_YEARDATA});

			switch(SWNTMonitor.GetInstance().MonitorSettings.Interval)
			{
				case SWNTINTERVAL.FIFTEEN_MINS:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_MINUTEDATA]).Checked = true;
					break;
				case SWNTINTERVAL.DAY:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_DAYDATA]).Checked = true;
					break;
				case SWNTINTERVAL.MONTH:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_MONTHDATA]).Checked = true;
					break;
				case SWNTINTERVAL.YEAR:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_YEARDATA]).Checked = true;
					break;
				case SWNTINTERVAL.OLV:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_ONLINEDATA]).Checked = true;
					break;
				case SWNTINTERVAL.STATUS_DATA:
					((StateButtonTool)utbManager.Tools[TOOL_STATE_STATUSDATA]).Checked = true;
					break;
			}
		}
		/// <summary>
		/// Sets the title to the product name, detaches the grid and chart from their data sources,
		/// then refreshes the data check view and the OLV dataset.
		/// </summary>
		private void afterInit()
		{
			this.Text = Application.ProductName;	
			
			this.swntGridMain.DataSource = null;
			this.swntChartingMain.DataSource = null;

			this.swntDataCheckControl.RefreshData();
			this.initDatasetOLV();
		}
	}
}
