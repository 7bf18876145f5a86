/*
 * Shows a check list of data columns for the monitor's current interval and keeps the global
 * MonitorSettings selection in step with the items checked. Each change replaces the stored
 * selection with CheckedEntries. The bInitializing flag stops that write-back while the
 * constructor fills the lists. The list is rebuilt for the current interval when the control is
 * entered or when RefreshData is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using MelvaTia;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for SWNTDataCheckControl.
	/// </summary>
	///
	public class SWNTDataCheckControl : SWNTMultiCheckControl
	{

        /// <summary>
        /// True only while the constructor runs, so that filling Entries and CheckedEntries there
        /// cannot overwrite the saved selection.
        /// </summary>
        private bool bInitializing = false;

        public SWNTDataCheckControl()
        {
            this.bInitializing = true;
			InitializeComponent();
            this.initControl();

            bInitializing = false;

        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.CheckedEntries = new string[0];
            this.Entries = new string[0];
            this.Name = "SWNTDataCheckControl";
            this.Load += new System.EventHandler(this.SWNTDataCheckControl_Load);
            this.Enter += new System.EventHandler(this.SWNTDataCheckControl_Enter);

        }
		#endregion


        /// <summary>
        /// While initializing, both the write-back and the base notification are suppressed. If
        /// MonitorSettings is null, the change is still passed on but not stored.
        /// </summary>
        protected override void fireValueChanged(string[] ov, string[] nv)
        {
            // not any dialog initializing isuese
            if (!bInitializing)
            {
                if (SWNTMonitor.GetInstance().MonitorSettings != null)
                {
                    SWNTMonitor.GetInstance().MonitorSettings.ClearSelectedData();
                    SWNTMonitor.GetInstance().MonitorSettings.AddRangeSelectedData(this.CheckedEntries);
                }
                base.fireValueChanged(ov, nv);
            }
        }

        /// <summary>
        /// Init Control with Values
        ///
        /// </summary>
        private void initControl()
        {
            // Both lists start from the saved selection, so at first only previously chosen items
            // are shown, all checked. Any exception leaves the lists empty, as set in
            // InitializeComponent.
            if (!DesignMode)
            {
                try
                {
                    this.Entries = SWNTMonitor.GetInstance().MonitorSettings.GetSelectedData();
                    this.CheckedEntries = SWNTMonitor.GetInstance().MonitorSettings.GetSelectedData();

                    SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();
                    this.Title = resources["DATACHECKCONTROL.TITLE"];
                }
                catch (Exception )
                {
                }
            }
        }

        private void SWNTDataCheckControl_Load(object sender, System.EventArgs e)
        {
        }

        public void RefreshData()
        {
            this.updateListForInterval();
        }


        #region private methoden

        private void updateListForInterval()
        {
            if (SWNTMonitor.GetInstance().MonitorSettings != null)
            {
                System.Collections.ArrayList EntriesNames = new ArrayList();
                // The saved selection is read before Entries is replaced, so it is what gets
                // re-applied at the end even if changing Entries raises a value change.
                string[] CheckedEntriesNames = SWNTMonitor.GetInstance().MonitorSettings.GetSelectedData();

                // YEAR uses the same monthly column as MONTH. An interval not listed here leaves
                // the list empty.
                switch (SWNTMonitor.GetInstance().MonitorSettings.Interval)
                {
                    case SWNTINTERVAL.DAY:
                        EntriesNames.Add("Data.tbwDayVal.dblPower");
                        break;
                    case SWNTINTERVAL.FIFTEEN_MINS:
                        EntriesNames.Add("Data.tbwFifteenMin.dblIDC");
                        EntriesNames.Add("Data.tbwFifteenMin.dblUDC");
                        EntriesNames.Add("Data.tbwFifteenMin.dblIAC");
                        EntriesNames.Add("Data.tbwFifteenMin.dblUAC");
                        EntriesNames.Add("Data.tbwFifteenMin.dblTEMP");
                        EntriesNames.Add("Data.tbwFifteenMin.dblSOLAR");
                        EntriesNames.Add("Data.tbwFifteenMin.dblPower");
                        break;
                    case SWNTINTERVAL.MONTH:
                        EntriesNames.Add("Data.tbwMonthVal.dblPower");
                        break;
                    case SWNTINTERVAL.YEAR:
                        EntriesNames.Add("Data.tbwMonthVal.dblPower");
                        break;
                    case SWNTINTERVAL.OLV:
                        EntriesNames.Add("Data.tbwOnline.dblIDC");
                        EntriesNames.Add("Data.tbwOnline.dblUDC");
                        EntriesNames.Add("Data.tbwOnline.dblIAC");
                        EntriesNames.Add("Data.tbwOnline.dblUAC");
                        EntriesNames.Add("Data.tbwOnline.dblTEMP");
                        EntriesNames.Add("Data.tbwOnline.dblSOLAR");
                        EntriesNames.Add("Data.tbwOnline.dblPowerDay");
                        EntriesNames.Add("Data.tbwOnline.dblPowerSUM");
                        EntriesNames.Add("Data.tbwOnline.dblPAC");
                        break;
                }

                string[] nlist = new string[EntriesNames.Count];
				SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();
                for (int i=0; i<EntriesNames.Count; i++)
                {
				    // Entries hold the localized text for each key, and these texts are what get
				    // written back as the selection.
				    nlist[i] = resources[EntriesNames[i].ToString()];
                }
                this.Entries = nlist;
                this.CheckedEntries = CheckedEntriesNames;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds on every entry, so a change of interval made elsewhere shows up the next time
        /// the control gets focus.
        /// </summary>
        private void SWNTDataCheckControl_Enter(object sender, System.EventArgs e)
        {
            this.updateListForInterval();
        }

		public override string ToString()
		{
			string str = String.Format("{0}", Title);
			return str;
		}

    }
}
