/*
 * Tracks progress of batches of worker-thread jobs, imports modem status files, keeps the main
 * chart's scale in step with its data and handles fatal UI-thread exceptions. JobInfo adds up the
 * command counts of queued jobs and turns finished jobs plus partial per-command and per-result
 * ticks into a percentage. The chart handlers form a small state machine around b_AutoScrollScale:
 * the chart rescales itself until the user scales or scrolls, after which a status-bar warning
 * shows instead. MainThreadExceptionHandler holds the database and monitor it was built with, so
 * it can close them before the application exits.
 */
using System;
using System.Collections;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using de.torrenix.ntmonitor.database;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;


using MelvaTia;

namespace de.torrenix.ntmonitor
{
    // class SWNTMonitorForm
    public partial class SWNTMonitorForm : Form
    {
        #region delegates
        private delegate void OnJobDoneDelegate(object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e);
        private delegate void OnSingleCommandSentDelegate(object sender, SWNTWorkerThread.SWNTCommandSentEventArgs e);
        private delegate void OnSingleResultDoneDelegate(object sender, SWNTWorkerThread.SWNTSingleResultDoneEventArgs e);
        private delegate void OnWorkerExceptionDelegate(object sender, SWNTWorkerThread.SWNTExceptionEventArgs e);
        private delegate void updateStatusBarDelegate();
        private delegate void asyncMessageEOTDelegate();
        #endregion

        #region private class JobInfo
        /// <summary>
        /// Counts are kept as plain ints with no locking, so callers must update one instance from
        /// a single thread.
        /// </summary>
        private class JobInfo
        {
            public int SumCommands = 0;
            public int DoneSingleCommand = 0;
            public int DoneJobCommands = 0;
            public int DoneSingleResult = 0;
            ArrayList alJobs = new ArrayList();

            public JobInfo()
            {
            }

            public void Add(SWNTWorkerThread.SWNTJob job)
            {
                this.alJobs.Add(job);
                SumCommands += job.CountCommands;
            }

            public void JobDone(SWNTWorkerThread.SWNTJob job)
            {
                DoneJobCommands += job.CountCommands;
                this.alJobs.Remove(job);
                // Partial ticks belong to the job that just finished and are now covered by its
                // full CountCommands, so they are reset to keep them from being counted twice.
                DoneSingleCommand = 0;
                DoneSingleResult = 0;
            }

            public void SingleResultDone()
            {
                DoneSingleResult++;
            }

            public void SingleCommandDone()
            {
                DoneSingleCommand++;
            }

            /// <summary>
            /// A finished command counts fully, a sent command counts half and a result counts one
            /// fifth, all with integer division. Example: SumCommands 40, DoneJobCommands 10,
            /// DoneSingleCommand 5 (5/2 = 2), DoneSingleResult 12 (12/5 = 2) gives 100*14/40 = 35.
            /// With no commands added, it returns 0.
            /// </summary>
            public int GetCompleted()
            {
                int complete = 0;
                if (SumCommands > 0)
                    complete = 100 * (DoneJobCommands + (DoneSingleCommand / 2) + (DoneSingleResult / 5)) / SumCommands;
                // Partial ticks can push the sum past SumCommands, so the result is capped at 100.
                int retComplete = (complete > 100) ? 100 : complete;
                return retComplete;
            }

            public bool IsAllDone
            {
                get
                {
                    // A fresh instance with SumCommands 0 counts as all done.
                    if (SumCommands - DoneJobCommands <= 0)
                        return true;
                    return false;
                }
            }

            public void RemoveJobs(SWNTInverterSystem System)
            {
                // remove all jobs from alJobs which belong to system
                ArrayList delJobs = new ArrayList();

                foreach (SWNTWorkerThread.SWNTJob job in this.alJobs)
                {
                    if (job != null && job.JobInverter != null && job.JobInverter.OwnerSystem.SystemID == System.SystemID)
                        delJobs.Add(job);
                }
                // Removed jobs go through JobDone, so their commands count as finished and
                // IsAllDone can become true without the jobs running.
                foreach (SWNTWorkerThread.SWNTJob job in delJobs)
                    this.JobDone(job);

            }
        }
        #endregion

        #region important event functions

        #region private void doModemImport()
        /// <summary>
        /// This function is called when the user decides to import a modem status file.  
        /// </summary>
        private void doModemImport()
        {
            SWNTMonitorRessources resManager = SWNTMonitorRessources.GetInstance();

            try
            {
                this.openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath;
                this.openFileDialog.Filter = "Modem Import (*.asc)|*.asc";
                this.openFileDialog.FilterIndex = 1;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                this.openFileDialog.RestoreDirectory = true;

                if (this.openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SWNTModemFileImport modemimport = new SWNTModemFileImport(this.openFileDialog.FileName);

                    // Import reports failure through its return value and the Error text, while
                    // exceptions fall to the catch below.
                    if (modemimport.Import())
                    {
                        // import worked
                        MessageBox.Show(this,
                            resManager["InfoMessage.modemImported"],
                            resManager["InfoMessage.Title"],
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this,
                            modemimport.Error,
                            resManager["ErrorMessage.Title"],
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(this,
                    ex1.Message,
                    resManager["ErrorMessage.Title"],
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ColumnChartScalingRequired
        private void ColumnChartScalingRequired(object sender, ColumnChartInfoLayer.ScalingRequiredEventArgs args)
        {

            // Only while auto mode is on does the chart take the suggested scale, and scroll 1.0
            // moves the view to the end of the data.
            if (this.b_AutoScrollScale && args.Required &&
                                     this.swntChartingMain.XScale != args.ScaleHint)
            {
                this.swntChartingMain.XScale = args.ScaleHint;
                this.swntChartingMain.XScroll = 1.0;
            }


            // Once the user has taken over, a scale larger than the hint leaves the warning sign
            // on until a later event no longer requires scaling. Visibility is checked first so
            // the panel is only set when it changes.
            if (args.Required && this.swntChartingMain.XScale > args.ScaleHint)
            {
                if (!this.usbMain.Panels["StatusBar.WarningSign"].Visible)
                    this.usbMain.Panels["StatusBar.WarningSign"].Visible = true;
            }
            else
            {
                if (this.usbMain.Panels["StatusBar.WarningSign"].Visible)
                    this.usbMain.Panels["StatusBar.WarningSign"].Visible = false;
            }

        }
        #endregion

        #region swntChartingMain_Scaling
        private void swntChartingMain_Scaling(object sender, ChartScrollScaleEventArgs args)
        {
            // Any manual scaling turns auto-scaling off, and nothing in these handlers turns it
            // back on.
            this.b_AutoScrollScale = false;
        }
        #endregion

        #region swntChartingMain_Scrolling
        private void swntChartingMain_Scrolling(object sender, ChartScrollScaleEventArgs args)
        {
            this.b_AutoScrollScale = false;
        }
        #endregion



        #endregion

        #region class MainThreadExceptionHandler

        internal class MainThreadExceptionHandler
        {
            private SWNTDBAccess dba = null;
            private SWNTMonitor mon = null;

            public MainThreadExceptionHandler(SWNTDBAccess theDB, SWNTMonitor theMonitor)
            {
                dba = theDB;
                mon = theMonitor;
            }

            /// <summary>
            /// The database is closed before it is disposed. The empty catch keeps a failure during
            /// cleanup from stopping the exit.
            /// </summary>
            public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                try
                {
                    MessageBox.Show("Fatal error: \n" + e.Exception.Message);
                    if (dba != null)
                    {
                        dba.Close();
                        dba.Dispose();
                    }
                    if (mon != null)
                        mon.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The finally block makes sure the application exits on every path, even when
                    // the message box or cleanup throws.
                    Application.Exit();
                }
            }
        }

        #endregion
    }
}
