/*
 * Gathers the selected inverters into their owning systems, makes sure each system's serial port
 * is open and each main inverter's clock is close to the PC clock, and then queues read jobs on
 * each system's worker thread. For stored intervals it queues status, day, month and
 * fifteen-minute reads; for the online interval it queues repeated online-value polls that fill
 * dataSetOLV, which saveOLVtoDB later writes to table tbwOnline and empties.
 * doGetDataForSelectedInverters runs these steps in order: port-conflict check, parent-selection
 * check, port opening, clock check, then queueing. Every queued job is also added to the shared
 * jobInfo collection, which is created on first use. Error codes become localized messages, and
 * showing an error clears the DoOnlineData flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using de.torrenix.communication.protocol.nt;
using de.torrenix.communication.protocol;


namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorForm : Form
	{    
        /// <summary>
        /// Writes the rows collected in dataSetOLV into tbwOnline through an OleDb adapter, then
        /// empties the dataset and detaches the views, so the same rows are not written twice.
        /// </summary>
        private void saveOLVtoDB() 
        {
            // The 0=1 condition returns no rows; the select serves only as the schema from which
            // the command builder creates the insert, update and delete commands.
            string strSelect = "SELECT * from tbwOnline WHERE 0=1";
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(strSelect, this.m_DBAccess.Connection);
            System.Data.OleDb.OleDbCommandBuilder cb = new System.Data.OleDb.OleDbCommandBuilder(da);

            // The connection's earlier state is kept so the finally block closes it only if this
            // method opened it, and a connection already open for another caller stays open.
            bool bWasClosed = m_DBAccess.IsClosed;

            if (bWasClosed)
            {
                this.m_DBAccess.Open();
            }

            // set to true to clear OLV data in table tbwOnline for online mode only for safety reason
            if (SWNTMonitor.GetInstance().MonitorSettings.ClearOnlineDataBeforeWrite)
            { 
                // Runs before the try block, so every row in the table is removed before the
                // dataset's rows are inserted, and only when the ClearOnlineDataBeforeWrite
                // setting is on.
                string strSQLClear = "DELETE * FROM tbwOnline";
                this.m_DBAccess.Execute(strSQLClear);
            }
         
            try 
            {
                // The commands are taken from the builder before Update, since the adapter was
                // created with only a select command and would have nothing to run for added,
                // changed or deleted rows.
                da.InsertCommand = cb.GetInsertCommand();
                da.UpdateCommand = cb.GetUpdateCommand();
                da.DeleteCommand = cb.GetDeleteCommand();

                // Runs before Update, so the adapter writes the dataset as it stands after
                // removeOLVUserColumns has changed it.
                this.removeOLVUserColumns();
                // Update sends each row by its RowState: added rows go through the insert command,
                // changed rows through update, deleted rows through delete.
                da.Update(this.dataSetOLV, "tbwOnline");
                // clear local dataset because
                // every data is stored in database
                this.dataSetOLV.Clear();
                // Clear has already removed the rows; AcceptChanges then commits the dataset so
                // nothing is left pending for a later Update.
                this.dataSetOLV.AcceptChanges();
                // In the online interval the chart and grid are bound to this dataset, so they are
                // unbound now that it has been emptied.
                if (SWNTMonitor.GetInstance().MonitorSettings.Interval == SWNTINTERVAL.OLV)
                {
                    // remove datasource
                    this.swntChartingMain.DataSource = null;
                    this.swntGridMain.DataSource = null;
                }
                // m_tds is disposed and set to null on every successful write, so code that uses
                // it next must handle null.
                if (m_tds != null)
                    m_tds.Dispose();
                m_tds = null;
            }
            catch(Exception )
            {
                // Any exception from building the commands, removing the columns or writing is
                // reported as ERROR_WRITE_DB, which also stops online fetching through
                // doActionErrorHandling.
                this.doActionErrorHandling(SWNT_ERROR.ERROR_WRITE_DB);
            }
            finally
            {
                // Restores the closed state on success and on error alike.
                if (bWasClosed)
                {
                    this.m_DBAccess.Close();
                }
            }
        }       
        // creats and returns a hashtable with systems for the selected inverterids
        // hashtable contains items of objects SWNTInverterSystem
        private Hashtable getSystemsForInverters( int[] invID )
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTInverter inv= null;
            Hashtable htSys = new Hashtable();
            SWNTInverterSystem invSys;

            // IDs that Find cannot resolve are skipped. Systems are keyed by SystemID, so several
            // inverters on one system give one entry: IDs 1 and 2 on system A and ID 3 on system B
            // give two entries. Callers enumerate the result in Hashtable order, not in the order
            // of invID.
            foreach( int i in invID )
            {
                inv = monitr.Find( i );
                if (inv!= null)
                {
                    invSys = inv.OwnerSystem;
                    if (! htSys.Contains(invSys.SystemID))
                    {
                        htSys.Add( invSys.SystemID, invSys);
                    }
                }
            }
            return htSys;
        }
        /// <summary>
        /// Returns true as soon as one system in the monitor's Systems collection has a connected
        /// serial connector; an empty collection gives false.
        /// </summary>
        private bool isAnyConnected()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            bool bConn = false;
            System.Collections.ICollection coll = monitr.Systems;
            // The collection is enumerated as strings, and each string is used as the key for the
            // monitor's indexer.
            foreach( string id in coll)
            {
                if ( monitr[id].SerialConnector.Connected )
                {
                    bConn = true;
                    break;
                }
            }
            return bConn;
        }
        // the inverteriteration gets the inverter of a selected inverter first
        // and after that, it gets the system of them and errors are reported
        // because it cannot execute two commands at the same time
        private bool isSelectedSysConflict(bool bShowMessage)
        {
            bool bConflict = false;
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            string tmpStr = "";
            ArrayList alPort = new ArrayList();
            int[] invID;
            int foundIdx = -1;
            invID = monitr.MonitorSettings.GetSelectedInverters();
            Hashtable hstSys = null;
            hstSys = this.getSystemsForInverters(invID); 
            // Each distinct system of the selection is checked once; when a later system reports a
            // port string already collected, two systems share one port. Example: system A on COM1
            // and system B on COM1 give a conflict when B is reached, and the loop stops there.
            foreach( SWNTInverterSystem invSys in hstSys.Values )
            {
                tmpStr = invSys.SerialConnector.Port;
                foundIdx = alPort.IndexOf(tmpStr);
                if (foundIdx > -1)
                {
                    bConflict = true;
                    break;
                }
                alPort.Add(tmpStr);
            }

            if (bConflict)
            {
                if (bShowMessage)
                {
                    SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();
                    // The message names the port stored first in alPort, which belongs to the
                    // first system reached in Hashtable order.
                    MessageBox.Show (this, rsrc["ErrorMessage.DuplicatePortConflict"] + "\n" + alPort[0].ToString() ,
                         rsrc["ErrorMessage.Title"],
                         MessageBoxButtons.OK, 
                         MessageBoxIcon.Error );
                }
            }
            return bConflict;
        }
       
        // add an online job per slot to the queue of the systems that are
        // used and are connected. Queueing a job will launch the worker thread
        // to the threads workingthreads to create an own cyle for asking
        // for online data of a system
        // starts the online fetching loop for all sytems an inverters     
        private void addOLVJob()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            ArrayList used = new ArrayList(invID);
            Hashtable htSys = null;
            htSys = this.getSystemsForInverters(invID);         
            // Each selected inverter gets iSlot online jobs per system, queued round-robin over
            // the system's inverters. Example: selected inverters X and Y on one system give the
            // queue X, Y, X, Y, X, Y.
            byte iSlot = 3;
            // create cyclic job and put it into the queue for the systems in system table
            SWNTWorkerThread.SWNTOLVJob job = null;

            ArrayList onlineReadCommands;
            foreach( SWNTInverterSystem invSys in htSys.Values )
            {
                bool bConnected = false;
                bConnected = invSys.SerialConnector.Connected;
                // Only systems that are connected and have no jobs left get online jobs; a system
                // still busy with other jobs gets none in this call.
                if (bConnected && invSys.WorkerThread.CountLeft == 0)
                {
                    // The worker's error state is cleared and the worker started before the first
                    // job is enqueued.
                    invSys.WorkerThread.ClearError();
                    invSys.WorkerThread.Start();
                    // Send one poll per slot for online data fetching for all selected inverters connected to sys
                    // and all its subinverters
                    for ( int rep = 0; rep < (int)iSlot; rep++)
                    {
                        foreach( SWNTInverter inv in invSys.Inverters)
                        {
                            // For a 10K parent the parent and its three subinverters are handled
                            // separately, each one polled only if its own ID is in the selection.
                            if (inv.SeriesID == (int)SERIES.NT10K) // if 10 kvt inverter (parent) then check selection
                            {
                                if ( used.Contains(inv.InverterID))
                                {
                                    // The parent is addressed with subinverter number 255, while
                                    // each child below uses its own SubInverterNr.
                                    byte subInvNr = 255;
                                    onlineReadCommands = SWNTCommandList.GetForReadCommandArray( SWCommand.COMMANDS.GET_OLV, 1, inv.Protocol, inv.Address,
                                        subInvNr,  invSys.SerialConnector);
                                    job = new SWNTWorkerThread.SWNTOLVJob(dataSetOLV, inv, onlineReadCommands,
                                        invSys.SerialConnector.DefaultTimeout, monitr.MonitorSettings.CommandPause);
                                    // jobInfo is created on first use, so these jobs join any
                                    // entries already in it.
                                    if ( this.jobInfo == null)
                                        this.initJobInfo();
                                    this.jobInfo.Add( job );
                                    invSys.WorkerThread.Enqueue(job);
                                }
                                // the case : parent is not selected but + is, so loop through parent and then children
                                for (byte i = 0; i < 3 ; i++)
                                {
                                    SWNTInverter subInv = inv.SubInverters[i];
                                    if (used.Contains( subInv.InverterID ))
                                    {
                                        byte subInvNr = subInv.SubInverterNr;
                                        onlineReadCommands = SWNTCommandList.GetForReadCommandArray( SWCommand.COMMANDS.GET_OLV, 1, subInv.Protocol, subInv.Address,
                                            subInvNr,  invSys.SerialConnector);
                                        job = new SWNTWorkerThread.SWNTOLVJob(dataSetOLV, subInv, onlineReadCommands,
                                            invSys.SerialConnector.DefaultTimeout, monitr.MonitorSettings.CommandPause);
                                        if ( this.jobInfo == null)
                                            this.initJobInfo();
                                        this.jobInfo.Add( job );
                                        invSys.WorkerThread.Enqueue(job);
                                    }
                                }
                            }
                            else 
                            {
                                if (used.Contains( inv.InverterID ))
                                {
                                    // A plain inverter is addressed with subinverter number 1.
                                    byte subInvNr = 1;
                                    job = null;
                                    onlineReadCommands = SWNTCommandList.GetForReadCommandArray( SWCommand.COMMANDS.GET_OLV, 1, inv.Protocol, inv.Address,
                                        subInvNr,  invSys.SerialConnector);
                                    job = new SWNTWorkerThread.SWNTOLVJob(dataSetOLV, inv, onlineReadCommands,
                                        invSys.SerialConnector.DefaultTimeout, monitr.MonitorSettings.CommandPause);
                                    if ( this.jobInfo == null)
                                        this.initJobInfo();
                                    this.jobInfo.Add( job );
                                    invSys.WorkerThread.Enqueue(job);
                                }
                            }
                        }
                    }
                }
            }
        }
        private void startOLV( bool start)
        {
            try
            {
                // The event is reset while the start or stop is in progress and set again in the
                // finally block, so code waiting on it is released whether this method succeeds or
                // throws.
                m_OLVStarted.Reset();

                SWNTMonitor monitr = SWNTMonitor.GetInstance();
                if( start)
                {
                    // A second start while DoOnlineData is already true is refused with an
                    // exception instead of queueing a second set of jobs.
                    if (!monitr.MonitorSettings.DoOnlineData)
                    {
                        this.initDatasetOLV();    
                        this.addOLVJob();
                        // The flag is set only when jobInfo exists and reports jobs not yet done;
                        // if no system was connected and idle, nothing is queued for online data
                        // and the flag can stay false.
                        if (this.jobInfo != null && this.jobInfo.IsAllDone == false)
                            monitr.MonitorSettings.DoOnlineData = true;
                    }
                    else
                        throw new SWNTException(SWNT_ERROR.ERROR_INTERNAL, "Online Daten werden bereits geholt");
                }
                else
                    monitr.MonitorSettings.DoOnlineData = false;
            }
            catch(Exception ex)
            {
                // Any exception, including the refusal above, goes to the caller after the event
                // has been set.
                throw ex;
            }
            finally
            {
                m_OLVStarted.Set();
            }
        }
        // fetch 15 minute data
        private void getFifteenMinVals()
        {
            // Each selected main inverter is handled here; a selected subinverter is skipped in
            // this loop because its parent's branch queues jobs for all three subinverters.
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTInverter inv= null;
            SWNTInverterSystem invSys = null;
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            foreach( int i in invID )
            {
                inv = monitr.Find(i);
                if (inv != null && ! inv.IsSubInverter)
                {
                    invSys = inv.OwnerSystem;
                    bool bConnected = invSys.SerialConnector.Connected;
                    if (!bConnected)
                        throw new SWNTException ( SWNT_ERROR.ERROR_PORT_NOT_OPEN, "getFifteenMinVals"); 
                    // The worker is restarted only when its queue is empty; when it is still busy
                    // the new jobs are appended to the running queue.
                    if ( invSys.WorkerThread.CountLeft == 0)
                    {
                        invSys.WorkerThread.ClearError();
                        invSys.WorkerThread.Start();
                    }
                    // create one job for the inverter and its three subinverters
                    SWNTWorkerThread.SWNTJob job = null;
                    // 255 addresses the inverter as a whole; the 10K branch changes it to each
                    // child's SubInverterNr.
                    byte subInvNr = 255;
                    if (jobInfo == null) 
                        this.initJobInfo();
                    // special treatment for 10 kWh
                    if ( inv.SeriesID == (int)SERIES.NT10K)
                    {
                        // Refreshed just before its command list is built, for the parent here and
                        // for each child below.
                        inv.RefreshLastFifteenMinFetched( );
                        ArrayList cmdList = SWNTCommandList.GetForReadAllFifteenMinutesValues(
                            inv.Protocol, (SERIES)inv.SeriesID,  inv.Address, subInvNr, invSys.SerialConnector);
                        // The 10K parent and its children pass 0 as the last constructor argument,
                        // while the single-inverter branch passes the configured CommandPause.
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                        
                        // All three subinverters are queued whether or not each is selected, so
                        // selecting the parent fetches fifteen-minute data for the whole 10K unit.
                        for (int iSub= 0; iSub < 3; iSub++)
                        {
                            SWNTInverter subInv = inv.SubInverters[iSub];
                            subInv.RefreshLastFifteenMinFetched( );
                            subInvNr = subInv.SubInverterNr;
                            cmdList = SWNTCommandList.GetForReadAllFifteenMinutesValues(
                                subInv.Protocol, (SERIES)subInv.SeriesID,  subInv.Address, subInvNr, invSys.SerialConnector);
                            job = new SWNTWorkerThread.SWNTJob( subInv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                            this.jobInfo.Add( job );
                            invSys.WorkerThread.Enqueue(job);
                        }                        
                    }
                    else
                    {
                        inv.RefreshLastFifteenMinFetched( );
                        ArrayList cmdList = SWNTCommandList.GetForReadAllFifteenMinutesValues(
                            inv.Protocol, (SERIES)inv.SeriesID,  inv.Address, subInvNr, invSys.SerialConnector);
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, monitr.MonitorSettings.CommandPause);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                    }
                }
            }
        }
        // fetch day data
        private void getDayVals()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTInverter inv= null;
            SWNTInverterSystem invSys = null;
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            // Follows the same steps as the fifteen-minute fetch, with day-value commands and no
            // refresh call; every job here passes 0 as the last constructor argument.
            foreach( int i in invID )
            {
                inv = monitr.Find(i);
                if (inv != null && ! inv.IsSubInverter)
                {
                    invSys = inv.OwnerSystem;
                    bool bConnected = invSys.SerialConnector.Connected;
                    if (!bConnected)
                        throw new SWNTException ( SWNT_ERROR.ERROR_PORT_NOT_OPEN, "getDayVals"); 
                    if ( invSys.WorkerThread.CountLeft == 0)
                    {
                        invSys.WorkerThread.ClearError();
                        invSys.WorkerThread.Start();
                    }
                    // create one job for the inverter and its three subinverters
                    SWNTWorkerThread.SWNTJob job = null;
                    byte subInvNr = 255;
                    if (jobInfo == null) 
                        this.initJobInfo();
                    // special treatment for 10 kWh
                    if ( inv.SeriesID == (int)SERIES.NT10K)
                    {
                        ArrayList cmdList = SWNTCommandList.GetForReadDayValues(
                            inv.Protocol, inv.Address, subInvNr, invSys.SerialConnector );
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                        // As in the fifteen-minute fetch, all three children of a 10K parent are
                        // queued regardless of their own selection.
                        for (int iSub= 0; iSub < 3; iSub++)
                        {
                            SWNTInverter subInv = inv.SubInverters[iSub];
                            subInvNr = subInv.SubInverterNr;
                            cmdList = SWNTCommandList.GetForReadDayValues(
                                subInv.Protocol, subInv.Address, subInvNr, invSys.SerialConnector );
                            job = new SWNTWorkerThread.SWNTJob( subInv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                            this.jobInfo.Add( job );
                            invSys.WorkerThread.Enqueue(job);
                        }                        
                    }
                    else
                    {
                        ArrayList cmdList = SWNTCommandList.GetForReadDayValues(
                            inv.Protocol, inv.Address, subInvNr, invSys.SerialConnector);
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                    }
                }
            }
        }
        // fetch month data
        private void getMonthVals()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTInverter inv= null;
            SWNTInverterSystem invSys = null;
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            // Same structure as the day fetch, with month-value commands; a disconnected system
            // throws before anything is queued for that inverter.
            foreach( int i in invID )
            {
                inv = monitr.Find(i);
                if (inv != null && ! inv.IsSubInverter)
                {
                    invSys = inv.OwnerSystem;
                    bool bConnected = invSys.SerialConnector.Connected;
                    if (!bConnected)
                        throw new SWNTException ( SWNT_ERROR.ERROR_PORT_NOT_OPEN, "getMonthVals"); 
                    if ( invSys.WorkerThread.CountLeft == 0)
                    {
                        invSys.WorkerThread.ClearError();
                        invSys.WorkerThread.Start();
                    }
                    // create one job for the inverter and its three subinverters
                    SWNTWorkerThread.SWNTJob job = null;
                    byte subInvNr = 255;
                    if (jobInfo == null) 
                        this.initJobInfo();
                    // special treatment for 10 kWh
                    if ( inv.SeriesID == (int)SERIES.NT10K)
                    {
                        ArrayList cmdList = SWNTCommandList.GetForReadMonthValues(
                            inv.Protocol, inv.Address, subInvNr, invSys.SerialConnector );
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                        // Each child gets its own month job after the parent's job on the same
                        // worker queue.
                        for (int iSub= 0; iSub < 3; iSub++)
                        {
                            SWNTInverter subInv = inv.SubInverters[iSub];
                            subInvNr = subInv.SubInverterNr;
                            cmdList = SWNTCommandList.GetForReadMonthValues(
                                subInv.Protocol, subInv.Address, subInvNr, invSys.SerialConnector );
                            job = new SWNTWorkerThread.SWNTJob( subInv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                            this.jobInfo.Add( job );
                            invSys.WorkerThread.Enqueue(job);
                        }                        
                    }
                    else
                    {
                        ArrayList cmdList = SWNTCommandList.GetForReadMonthValues(
                            inv.Protocol, inv.Address, subInvNr, invSys.SerialConnector);
                        job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                        this.jobInfo.Add( job );
                        invSys.WorkerThread.Enqueue(job);
                    }
                }
            }
        }
        // fetch status data
        private void getStatusData()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTInverter inv= null;
            SWNTInverterSystem invSys = null;
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            // One status job per selected main inverter; unlike the other fetches, no jobs are
            // queued for 10K subinverters.
            foreach( int i in invID )
            {
                inv = monitr.Find(i);
                if (inv != null && ! inv.IsSubInverter)
                {
                    invSys = inv.OwnerSystem;
                    bool bConnected = invSys.SerialConnector.Connected;
                    if (!bConnected)
                        throw new SWNTException ( SWNT_ERROR.ERROR_PORT_NOT_OPEN, "getMonthVals"); 
                    if ( invSys.WorkerThread.CountLeft == 0)
                    {
                        invSys.WorkerThread.ClearError();
                        invSys.WorkerThread.Start();
                    }
                    // create one job for the inverter
                    SWNTWorkerThread.SWNTJob job = null;
                    if (jobInfo == null) 
                        this.initJobInfo();
                
                    // Status commands take no subinverter number, only protocol, address and
                    // connector.
                    ArrayList cmdList = SWNTCommandList.GetForReadStatusData(
                        inv.Protocol, inv.Address, invSys.SerialConnector );
                    job = new SWNTWorkerThread.SWNTJob( inv, cmdList ,invSys.SerialConnector.DefaultTimeout, 0);
                    this.jobInfo.Add( job );
                    invSys.WorkerThread.Enqueue(job);
                }
            }
        }
        // tries to open the port for a given system
        // returns false if no success
        private bool openSystemPort(SWNTInverterSystem invSystem)
        {
            bool bRet = false;

            // The system-check timer is off while the port is checked or opened and is switched on
            // again before returning.
            this.startTimerSystemCheck(false);

            // The receive-idle state is reset whether or not the port is already open.
            invSystem.ResetRXIdle();
            if (!invSystem.SerialConnector.Connected)
            {
                // so erstellt sich das Dialogfenster von selbst und zeigt auch Fehler an und muss nicht mehr im Monitor in der collection geupdatet werden
                SWNTConnectSystem connectSys = new SWNTConnectSystem(invSystem);
                // The dialog connects the system itself; only an OK result counts as success, so
                // cancelling returns false.
                DialogResult res = connectSys.ShowDialog();
                if (res == DialogResult.OK)
                {
                    bRet = true; 
                }
            }
            else 
            {
                // An open port is reused after its error state is cleared, and counts as success.
                invSystem.SerialConnector.ClearError();
                bRet = true;
            }
            this.startTimerSystemCheck(true);
            return bRet;
        }
        // try to sets the Time for for all systems from the selected inverters
        private void setTime()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();
            string tmpStr = "";
            bool bRet = false;
            tmpStr = rsrc["Error.ERROR_PORT_NOT_OPEN"];
            System.Collections.Hashtable hstSys = null;
            // The conflict check shows its own message, so a conflict ends the method without
            // another message.
            if (!this.isSelectedSysConflict(true))
            {
                int[] invID = monitr.MonitorSettings.GetSelectedInverters();
                hstSys = this.getSystemsForInverters(invID);
                foreach( SWNTInverterSystem invSys in hstSys.Values )
                {
                    // Opening stops at the first system that fails, and the time command is then
                    // not sent.
                    bRet = this.openSystemPort( invSys);
                    if (!bRet)
                        break;
                }
                // send date time command to clock
                if( bRet && hstSys.Count > 0)
                {
                    tmpStr = "";
                    SWNTInverterSystem invSys = null; 
                    // The keys are the SystemID values used by getSystemsForInverters.
                    foreach( int key in hstSys.Keys)
                    {
                        invSys = (SWNTInverterSystem) hstSys[key];
                        if (tmpStr == "")
                            tmpStr += invSys.SystemName;
                        else 
                            tmpStr += ", " + invSys.SystemName;
                        // The command list is built again for each system with the current time,
                        // so each system receives the time of its own turn.
                        ArrayList cmdArr = SWNTCommandList.GetForWriteDateTime( PROTOCOL.V10, System.DateTime.Now, 255);
                        foreach (SWNTCommand cmd in cmdArr)
                        {
                            // Each command waits until the transmitter is free and the send has
                            // ended before the next is sent, so commands on one port do not
                            // overlap.
                            bRet = invSys.SerialConnector.Send( cmd, invSys.SerialConnector.DefaultTimeout);
                            // Status of send command is SENDING
                            // sometimes killed msg the modem CONNECT
                            invSys.SerialConnector.WaitTXFree(invSys.SerialConnector.DefaultTimeout);
                            invSys.SerialConnector.WaitOnEndSend();
                        }
                    }
                    // The info message lists every system name collected above, joined with
                    // commas.
                    MessageBox.Show (this, rsrc["InfoMessage.TimeSet"] + "\n" + tmpStr,
                        rsrc["InfoMessage.Title"],
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information );
                }
            }
            return;   
        }
        /// <summary>
        /// Maps a command status to an error code: TIMEOUT gives ERROR_TIMEOUT, ERROR and UNKNOWN
        /// give ERROR_INTERNAL, and COMPLETE or any status not listed gives ERROR_NONE.
        /// </summary>
        private SWNT_ERROR commandStatusError(SWCommand.STATUS status)
        {
            SWNT_ERROR err = SWNT_ERROR.ERROR_NONE;
            switch (status )
            {
                case SWCommand.STATUS.TIMEOUT:
                    err = SWNT_ERROR.ERROR_TIMEOUT;
                    break;
                case SWCommand.STATUS.ERROR:
                    err = SWNT_ERROR.ERROR_INTERNAL;
                    break;
                case SWCommand.STATUS.UNKNOWN:
                    err = SWNT_ERROR.ERROR_INTERNAL;
                    break;
                case SWCommand.STATUS.COMPLETE:
                    break;
            }
            return err;
        }
                        
        // checks the date and time of the inverter related to the systems time 
        // must be called before any data transfer
        // done only once before any get data operation
        private bool checkSelectedInverterTime()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            int[] invID = null;
            bool bRet = true;
            SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();

            invID = monitr.MonitorSettings.GetSelectedInverters();
            // The status bar shows the clock-check text while the inverters are queried.
            this.usbMain.Panels["StatusBar.Info"].Text = rsrc["StatusBar.Text.DataTimeCheck"];
            ArrayList used = new ArrayList(invID);
            Hashtable htSys = null;
            htSys = this.getSystemsForInverters(invID);
            foreach( SWNTInverterSystem invSys in htSys.Values )
            {
                foreach( SWNTInverter inv in invSys.Inverters )
                {
                    // Only selected main inverters are queried; selected subinverters are covered
                    // by their parent's clock.
                    if ( used.Contains(inv.InverterID) && ! inv.IsSubInverter )
                    {
                        byte subInvNr = 1; 
                        SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_DATETIME, inv.Address, subInvNr, invSys.SerialConnector);
                        // The send timeout is the connector default times InverterSearchFactor,
                        // giving the clock query more time than a normal command.
                        bRet = invSys.SerialConnector.Send(cmd, invSys.SerialConnector.DefaultTimeout * monitr.MonitorSettings.InverterSearchFactor);
                        if (bRet)
                        {
                            // The status is read only after the send has ended, so COMPLETE means
                            // a reply was received.
                            invSys.SerialConnector.WaitOnEndSend();
                            if (cmd.GetStatus() == SWCommand.STATUS.COMPLETE)
                            {
                                SWNTHRTime invTime = SWNTHRData.GetInstance().DecodeTime(cmd);
                                // A reply that cannot be decoded skips this inverter with bRet
                                // still true, so it counts as passing.
                                if (invTime == null) continue;
                                TimeSpan diff = System.DateTime.Now - invTime.Date;
                                // only ok if diff is les than 5 min
                                if (Math.Abs(diff.TotalMinutes) > 5)
                                {
                                    bRet = false;
                                    string tmpStr = String.Format(rsrc["WarningMessage.DateTimeOutOfRange"],
                                        inv.InverterName, invSys.SystemName, invTime.Date);
                                    DialogResult resp = MessageBox.Show (this, tmpStr,
                                        rsrc["WarningMessage.Title"],
                                        MessageBoxButtons.YesNo, 
                                        MessageBoxIcon.Warning );
                                    // break loop
                                    if ( resp == DialogResult.No) break;
                                    // make believing that everything is ok for cancel to go on
                                    bRet = true;
                                }
                            }
                            else 
                            {
                                // The status is turned into an error code; localizedErrorMessage
                                // also clears DoOnlineData as a side effect.
                                SWNT_ERROR rv = this.commandStatusError(cmd.GetStatus());
                                string tmpStr = localizedErrorMessage(rv);
                                MessageBox.Show (this, tmpStr + "\n[" + invSys.SystemName + "]",
                                    rsrc["ErrorMessage.Title"],
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Error );
                                bRet = false;
                                break;
                            }
                        }
                        else
                        {
                            // A failed Send is reported as ERROR_COMMAND_EXECUTION_FAILED and
                            // stops the check at this system.
                            SWNT_ERROR err = SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED;
                            string tmpStr = localizedErrorMessage(err);
                            MessageBox.Show (this, tmpStr + "\n[" + invSys.SystemName + "]",
                                rsrc["ErrorMessage.Title"],
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error );
                            bRet = false;
                            break;
                        }
                    }
                }
                if (!bRet)
                    break;
            }
            // Set on every return from this method, whether the check passed or not.
            this.m_sbNeedUpdate = true;
            return bRet;
        }
         // shows the online overview window
        private void showOnlineOverview() 
        {
            bool bRet = true;
            // The system-check timer stays off for the whole method, including while the overview
            // dialog is open.
            this.startTimerSystemCheck(false);
            if (!this.isSelectedSysConflict(true))
            {
                int[] invID = SWNTMonitor.GetInstance().MonitorSettings.GetSelectedInverters();
                Hashtable htSys = null;
                htSys = this.getSystemsForInverters(invID);
                foreach( SWNTInverterSystem invSys in htSys.Values )
                {
                    bRet = this.openSystemPort( invSys);
                    if (!bRet)
                        break;
                }
                if (bRet)
                {
                    // The systems are disconnected from the worker while the modal overview runs
                    // and connected again after it closes.
                    this.disConnectSystemsToWorker(false);
                    SWNTSystemOverview frm = new SWNTSystemOverview( invID );
                    frm.ShowDialog();     
                    this.connectSystemsToWorker();
                }
            }
            this.startTimerSystemCheck(true);
            return;
        }
        // used to check that each main inverter of a selected subinverters
        // is also selected.
        private bool check10KSelection()
        {
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            int[] invID = monitr.MonitorSettings.GetSelectedInverters();
            bool bRet = true;
            foreach (int i in invID)
            {
                // A selected subinverter passes only if its ParentID is also in the selection; the
                // first one that fails stops the loop and gives false.
                SWNTInverter inv = monitr.Find(i);
                if (inv.IsSubInverter)
                {
                    bRet = monitr.MonitorSettings.SelectedInvertersContains(inv.ParentID);
                    if (!bRet)
                        break;
                }
            }
            return bRet;
        }
        private void doGetDataForSelectedInverters() 
        {
            // The pending run-on-idle request is consumed at entry, whatever the outcome of this
            // call.
            this.m_runDoGetDataNextIdle = false;
            SWNTMonitor monitr = SWNTMonitor.GetInstance();
            SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();
            int[] invID;
            bool bRet = true;
     
            if (this.isSelectedSysConflict(true)) return;
            // The parent-selection rule is checked only for stored intervals; online polling
            // handles selected children without their parent.
            if( monitr.MonitorSettings.Interval != SWNTINTERVAL.OLV)
            {
                if (!this.check10KSelection())
                {
                    MessageBox.Show (this, rsrc["ErrorMessage.10KMainSelectionMissing"], rsrc["Error.MessageBoxTitle"],
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error );
                    bRet = false;
                }
                else bRet = true;
            }
            if (bRet)
            {
                // The chart is unzoomed before new data is fetched.
                this.swntChartingMain.UnZoom();
                invID = monitr.MonitorSettings.GetSelectedInverters();
                Hashtable htSys = null;
                htSys = this.getSystemsForInverters(invID);
                foreach( SWNTInverterSystem invSys in htSys.Values )
                {
                    bRet = this.openSystemPort( invSys);
                    if (!bRet)
                        break;
                }
                // The clock check runs only after every system's port opened.
                if (bRet)
                    bRet = this.checkSelectedInverterTime();
                if (bRet)
                {
                    if( monitr.MonitorSettings.Interval != SWNTINTERVAL.OLV)
                    {
                        // Status, day, month and fifteen-minute jobs are queued in this order; if
                        // one of these throws for a disconnected port, the later ones are not
                        // called.
                        this.getStatusData();
                        this.getDayVals();
                        this.getMonthVals();
                        this.getFifteenMinVals();
                    }
                    else
                    { 
                        // For the online interval the chart is maximized and online polling
                        // started; startOLV throws if polling is already running.
                        this.doChartMax();  
                        this.startOLV(true);
                    }
                }
            }
            return;
        }
        // old method from errorIdFromReturnValue / now errorMsg , because resource
        // customernames are needed instead of default name
        private string localizedErrorMessage(SWNT_ERROR err )
        {
            SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();
            string tmpStr = "";
            // Any code other than ERROR_NONE clears DoOnlineData before its text is looked up, so
            // getting an error message also stops online fetching. ERROR_NONE and codes not listed
            // in the switch give an empty string.
            if (err != SWNT_ERROR.ERROR_NONE)
            {
                SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;
                switch (err)
                {
                    case SWNT_ERROR.ERROR_RX_EXCEPTION:
                        tmpStr = rsrc["Error.ERROR_RX_EXCEPTION"];
                        break;
                    case SWNT_ERROR.ERROR_INTERNAL:
                        tmpStr = rsrc["Error.ERROR_INTERNAL"];
                        break;
                    case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED:
                        tmpStr = rsrc["Error.ERROR_COMMAND_EXECUTION_FAILED"];
                        break;
                    case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED:
                        tmpStr = rsrc["Error.ERROR_MODEM_CONNECT_FAILED"];
                        break;   
                    case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED:
                        tmpStr = rsrc["Error.ERROR_MODEM_NOT_CONNECTED"];
                        break;
                    case SWNT_ERROR.ERROR_PORT_NOT_OPEN:
                        tmpStr = rsrc["Error.ERROR_PORT_NOT_OPEN"];
                        break;
                    case SWNT_ERROR.ERROR_TIMEOUT:
                        tmpStr = rsrc["Error.ERROR_TIMEOUT"];
                        break;
                    case SWNT_ERROR.ERROR_WRITE_DB:
                        tmpStr = rsrc["Error.ERROR_WRITE_DB"];
                        break;
                    case SWNT_ERROR.ERROR_JOB_ABORTED:
                        tmpStr = rsrc["Error.ERROR_JOB_ABORTED"];
                        break;
                }
            }
            return tmpStr;
        }
        private void doActionErrorHandling( SWNT_ERROR err)
        {
            SWNTMonitorRessources rsrc = SWNTMonitorRessources.GetInstance();
            // ERROR_NONE does nothing; any other code stops online fetching and shows its
            // localized text in an error box.
            if (err != SWNT_ERROR.ERROR_NONE)
            {
                SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;
                string tmpStr = localizedErrorMessage(err);
                MessageBox.Show (this, tmpStr, rsrc["Error.MessageBoxTitle"],
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error );
            }
        }
    }
}
