using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Excel;
using Infragistics.Shared;

using de.torrenix.ntmonitor.database;




using MelvaTia;


namespace de.torrenix.ntmonitor {
    public partial class SWNTMonitorForm : Form {
        private System.ComponentModel.IContainer components = null;


        private string getCurrentDataSQL() {
            string sqlData = "";
            string wherekomponente = "";
            string vondatum = "";
            string bisdatum = "";

            SWNTMonitorSettings settings = SWNTMonitor.GetInstance().MonitorSettings;
            int[] selectedInverters = settings.GetSelectedInverters();
            vondatum = SWNTDBAccess.DateToDBString(settings.EpochStart);
            bisdatum = SWNTDBAccess.DateToDBString(settings.EpochEnd);

            //build WHERE-String for sql
            for (int i = 0; i < selectedInverters.Length; i++) {
                if (i == 0) {
                    wherekomponente = "d.idInverter in (" + selectedInverters[i].ToString();
                } else {
                    wherekomponente = wherekomponente + ", " + selectedInverters[i].ToString();
                }
                if (i == selectedInverters.Length - 1) {
                    wherekomponente = wherekomponente + ")";
                }
            }
            if (wherekomponente.Length > 0) {
                wherekomponente = wherekomponente + " AND d.dtmDate between " +
                vondatum + " AND " + bisdatum;
            } else {
                wherekomponente = "d.dtmDate between " + vondatum + " AND " + bisdatum;
            }
            
            if (selectedInverters.Length > 0) {

                switch(settings.Interval){
                    case SWNTINTERVAL.STATUS_DATA: {
                        wherekomponente = wherekomponente.Replace("d.dtmDate", "d.dtmStartDate");
                        sqlData = "SELECT i.strName as [" +
localizedDataCaption("tbcInverter", "strName") + "], i.byteAddress as [" +
localizedDataCaption("tbcInverter", "byteAddress") + "], d.dtmStartDate as [" +
localizedDataCaption("tbwStatusData", "dtmStartDate") + "], s.strStatus as [" + localizedDataCaption("tbsStatus", "strStatus") +"] FROM tbsInverterType t, tbwStatusData d, tbcInverter i, tbsStatus s where i.idInverter = d.idInverter AND d.idStatus = s.idStatus AND i.idInverterType = t.idInverterType AND t.idSeries = s.idSeries AND s.idUILanguage = " + 
((int)(settings.UILanguage)).ToString() + " AND " + wherekomponente + " ORDER BY i.idSystem ASC, i.byteAddress ASC, d.dtmStartDate ASC";
                        break;
                    }
                    case SWNTINTERVAL.DAY: {
                        sqlData = "SELECT d.dtmDate as [" +
localizedDataCaption("tbwDayVal", "dtmDate")  +"], i.strName as [" + localizedDataCaption("tbcInverter", "strName") +"], i.byteAddress as [" + 
localizedDataCaption("tbcInverter", "byteAddress") +"], d.dblPower as [" + 
localizedDataCaption("tbwDayVal", "dblPower") +"] FROM tbwDayVal d, tbcInverter i WHERE d.idInverter = i.idInverter AND " +
 wherekomponente + " ORDER BY d.dtmDate ASC, i.idSystem ASC, i.byteAddress ASC";
                        break;
                    }
                    case SWNTINTERVAL.MONTH: {
                        sqlData = "SELECT d.dtmDate as [" +
localizedDataCaption("tbwMonthVal", "dtmDate") + "], i.strName as [" + localizedDataCaption("tbcInverter", "strName") +"], i.byteAddress as [" + 
localizedDataCaption("tbcInverter", "byteAddress") + "], d.dblPower/1000 as [" + 
localizedDataCaption("tbwMonthVal", "dblPower") + "] FROM tbwMonthVal d, tbcInverter i WHERE d.idInverter = i.idInverter AND " +
 wherekomponente + " ORDER BY d.dtmDate ASC, i.idSystem ASC, i.byteAddress ASC";
                        break;
                    }
                    case SWNTINTERVAL.YEAR: {
                        sqlData = "SELECT year(d.dtmDate) as [" +
localizedDataCaption("tbwMonthVal", "dtmDate") + "], i.strName as [" + localizedDataCaption("tbcInverter", "strName") +"], i.byteAddress as [" + 
localizedDataCaption("tbcInverter", "byteAddress") + "], SUM(d.dblPower/1000) as [" + 
localizedDataCaption("tbwMonthVal", "dblPower") + "] FROM tbwMonthVal d, tbcInverter i WHERE d.idInverter = i.idInverter AND " +
 wherekomponente + " GROUP BY year(d.dtmDate), i.strName, i.idSystem, i.byteAddress ORDER BY year(d.dtmDate) ASC, i.idSystem ASC, i.byteAddress ASC";
                        break;
                    }
                    case SWNTINTERVAL.FIFTEEN_MINS: {
                        sqlData = "SELECT d.dtmDate as [" +
localizedDataCaption("tbwFifteenMin", "dtmDate") + "], i.strName as [" + localizedDataCaption("tbcInverter", "strName") +"], i.byteAddress as [" +
localizedDataCaption("tbcInverter", "byteAddress") + "], d.dblUDC as [" + 
localizedDataCaption("tbwFifteenMin", "dblUDC") + "], d.dblUAC as [" + 
localizedDataCaption("tbwFifteenMin", "dblUAC") + "], d.dblIDC as [" + 
localizedDataCaption("tbwFifteenMin", "dblIDC") + "], d.dblIAC as [" + 
localizedDataCaption("tbwFifteenMin", "dblIAC") + "], d.dblTEMP as [" +
localizedDataCaption("tbwFifteenMin", "dblTEMP") + "], d.dblSOLAR as [" +
localizedDataCaption("tbwFifteenMin", "dblSOLAR") + "], (d.dblPower*4) as [" + 
localizedDataCaption("tbwFifteenMin", "dblPower") + "] FROM tbwFifteenMin d, tbcInverter i WHERE d.idInverter = i.idInverter AND " +
 wherekomponente + " ORDER BY d.dtmDate ASC, i.idSystem ASC, i.byteAddress ASC";
                        break;
                    }
                }
            }
            return sqlData;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
