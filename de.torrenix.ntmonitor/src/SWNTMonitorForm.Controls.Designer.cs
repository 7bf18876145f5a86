using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinStatusBar;

namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorForm : System.Windows.Forms.Form
	{
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTMonitorForm));
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.OptionSet optionsetInterval = new Infragistics.Win.UltraWinToolbars.OptionSet("optionsetInterval");
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbStandard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbStandard");
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_EXIT2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_EXIT);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_PRINT2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_PRINT);
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbStandardMenu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbStandardMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_FILE2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_FILE);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_SYSTEM2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_SYSTEM);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_ADVANCED2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_ADVANCED);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_WINDOWS2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_WINDOWS);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_HELP2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_HELP);
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbDataSelection = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbDataSelection");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool TOOL_EPOCH2 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool(TOOL_EPOCH);
            Infragistics.Win.UltraWinToolbars.ControlContainerTool TOOL_INTERVAL2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool(TOOL_INTERVAL);
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_MINUTEDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_MINUTEDATA, "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_DAYDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_DAYDATA, "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_MONTHDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_MONTHDATA, "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_YEARDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_YEARDATA, "");
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_ONLINE_OVERVIEW2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_ONLINE_OVERVIEW);
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_ONLINEDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_ONLINEDATA, "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_STATUSDATA2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_STATUSDATA, "");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool TOOL_DATACHECK2 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool(TOOL_DATACHECK);
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbQuickAccess = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbQuickAccess");
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_GET_DATA5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_GET_DATA);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_STOP_ALL2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_STOP_ALL);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_SYSTEM_DISCONNECT2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_SYSTEM_DISCONNECT);
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbWindow = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbWindow");
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_DEFAULT_VIEW4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_DEFAULT_VIEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_CHART_VIEW2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_CHART_VIEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_GRID_VIEW2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_GRID_VIEW);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_FILE3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_FILE);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_SAVE_OLV3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_SAVE_OLV);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_EXPORT_OLV2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_EXPORT_OLV);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_EXCEL_EXPORT2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_EXCEL_EXPORT);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_PRINT3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_PRINT);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_EXIT3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_EXIT);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_ADVANCED3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_ADVANCED);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_OPTIONS2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_OPTIONS);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_SERVER_MODEM2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_SERVER_MODEM);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_IMPORT_MODEM2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_IMPORT_MODEM);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_COMPACT_DB2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_COMPACT_DB);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_ONLINE_OVERVIEW3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_ONLINE_OVERVIEW);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_WINDOWS3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_WINDOWS);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_DEFAULT_VIEW2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_DEFAULT_VIEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_CHART_VIEW3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_CHART_VIEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_GRID_VIEW3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_GRID_VIEW);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_HELP3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_HELP);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_HELP_TORRENIX_MON2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_HELP_TORRENIX_MON);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_HELP_INFO2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_HELP_INFO);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_EXIT4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_EXIT);
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_SAVE_OLV2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_SAVE_OLV);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool TOOL_DATACHECK3 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool(TOOL_DATACHECK);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_PING_SEARCH = new Infragistics.Win.UltraWinToolbars.ButtonTool("Advanced.showPingDialog");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_PRINT4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_PRINT);
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_EDIT2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_EDIT);
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_NEW2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_NEW);
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_GET_DATA2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_GET_DATA);
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_SET_TIME2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_SET_TIME);
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_SYSTEM3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(MENU_SYSTEM);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_DELETE2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_DELETE);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_NEW3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_NEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_EDIT3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_EDIT);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_GET_DATA3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_GET_DATA);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_SET_TIME3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_SET_TIME);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_OPTIONS3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_OPTIONS);
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_COMPACT_DB3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_COMPACT_DB);
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_DEFAULT_VIEW3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_DEFAULT_VIEW);
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_CHART_VIEW4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_CHART_VIEW);
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_WINDOWS_GRID_VIEW4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_WINDOWS_GRID_VIEW);
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_HELP_TORRENIX_MON3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_HELP_TORRENIX_MON);
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_HELP_INFO3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_HELP_INFO);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool CONTEXT_MENU_TREE2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(CONTEXT_MENU_TREE);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_DELETE4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_DELETE);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_NEW4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_NEW);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_EDIT4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_EDIT);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_GET_DATA4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_GET_DATA);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_SYSTEM_DISCONNECT3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_SYSTEM_DISCONNECT);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_SYSTEM_DISCONNECT4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_SYSTEM_DISCONNECT);
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_STOP_ALL3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_STOP_ALL);
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_TABLE2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Context.grid");
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_EXCEL_EXPORT3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_EXCEL_EXPORT);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_EXCEL_EXPORT4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_EXCEL_EXPORT);
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_EXPORT_OLV3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_EXPORT_OLV);
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ControlContainerTool TOOL_INTERVAL3 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool(TOOL_INTERVAL);
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool TOOL_EPOCH3 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool(TOOL_EPOCH);
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_MONTHDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_MONTHDATA, "");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_YEARDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_YEARDATA, "");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_STATUSDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_STATUSDATA, "");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_ONLINEDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_ONLINEDATA, "");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_MINUTEDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_MINUTEDATA, "");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool TOOL_STATE_DAYDATA3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool(TOOL_STATE_DAYDATA, "");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool MENU_CHART2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Context.chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_CHART_DEFAULTSIZE2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_CHART_DEFAULTSIZE);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_FILE_PRINT5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_FILE_PRINT);
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_CHART_DEFAULTSIZE3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_CHART_DEFAULTSIZE);
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_SERVER_MODEM3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_SERVER_MODEM);
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool TOOL_ONLINE_OVERVIEW4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_ONLINE_OVERVIEW);
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_ADVANCED_IMPORT_MODEM3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_ADVANCED_IMPORT_MODEM);
            Infragistics.Win.UltraWinToolbars.ButtonTool MENU_SYSTEM_DELETE3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(MENU_SYSTEM_DELETE);
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelMessage = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelT1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelT2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelT3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelT4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelInfo = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelWarningSign = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelConnectionState = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelProgress = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPaneLeft = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("0c437854-2f82-42af-a533-111a89418c0a"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPaneNavigation = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("33348087-fc7d-4c6e-b928-d6670182725e"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("0c437854-2f82-42af-a533-111a89418c0a"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPaneBottom = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("c7c772cb-0228-4dd8-a350-a160d259e47d"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPaneCharting = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("ffa88664-dc8f-4b5f-8c7f-78ed10fcf49d"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("c7c772cb-0228-4dd8-a350-a160d259e47d"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPaneGrid = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("719f711e-0783-435a-84ee-dbca83e601b8"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("c7c772cb-0228-4dd8-a350-a160d259e47d"), -1);
            this.swntIntervalControl = new SWNTIntervalControl();
            this.swntDataCheckControl = new SWNTDataCheckControl();
            this.swntEpochControl = new SWNTEpochControl();
            this.ulWarningSign = new Infragistics.Win.Misc.UltraLabel();
            this.imageListStandard = new System.Windows.Forms.ImageList(this.components);
            this.ulConnectionState = new Infragistics.Win.Misc.UltraLabel();
            this.swntTreePanelMain = new SWNTTreePanel();
            this.swntChartingMain = new SWNTCharting();
            this.swntGridMain = new SWNTGrid();
            this.utbManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.panelInvisibleContainer = new System.Windows.Forms.Panel();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.timerSystemCheck = new System.Timers.Timer();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ultraDockManagerMain = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._SWNTMonitorFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SWNTMonitorFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SWNTMonitorFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SWNTMonitorFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SWNTMonitorFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea4 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow5 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.utbManager)).BeginInit();
            this.usbMain.SuspendLayout();
            this.panelInvisibleContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerSystemCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManagerMain)).BeginInit();
            this.windowDockingArea3.SuspendLayout();
            this.dockableWindow4.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            this.windowDockingArea4.SuspendLayout();
            this.dockableWindow5.SuspendLayout();
            this.SuspendLayout();
            // 
            // swntIntervalControl
            // 
            this.swntIntervalControl.Location = new System.Drawing.Point(160, 48);
            this.swntIntervalControl.Name = "swntIntervalControl";
            this.swntIntervalControl.Size = new System.Drawing.Size(192, 21);
            this.swntIntervalControl.TabIndex = 9;
            this.swntIntervalControl.Title = "Intervall";
            this.swntIntervalControl.ValueChanged += new SWNTIntervalControl.ValueChangedEventHandler(this.swntIntervalControl_ValueChanged);
            // 
            // swntDataCheckControl
            // 
            this.swntDataCheckControl.CheckedEntries = new string[0];
            this.swntDataCheckControl.Entries = new string[] {
        "UDC",
        "IDC",
        "UAC",
        "IAC",
        "PAC",
        "Einstrahlung",
        "Temperatur"};
            this.swntDataCheckControl.Location = new System.Drawing.Point(16, 24);
            this.swntDataCheckControl.Name = "swntDataCheckControl";
            this.swntDataCheckControl.Size = new System.Drawing.Size(144, 184);
            this.swntDataCheckControl.TabIndex = 11;
            this.swntDataCheckControl.Title = "MultiCheck";
            this.swntDataCheckControl.ValueChanged += new SWNTMultiCheckControl.ValueChangedEventHandler(this.swntDataCheckControl_ValueChanged);
            // 
            // swntEpochControl
            // 
            this.swntEpochControl.BackColor = System.Drawing.SystemColors.Window;
            this.swntEpochControl.Location = new System.Drawing.Point(168, 120);
            this.swntEpochControl.Name = "swntEpochControl";
            this.swntEpochControl.Size = new System.Drawing.Size(144, 120);
            this.swntEpochControl.TabIndex = 10;
            this.swntEpochControl.Title = "Zeitraum";
            this.swntEpochControl.ValueChanged += new SWNTEpochControl.ValueChangedEventHandler(this.swntEpochControl_ValueChanged);
            // 
            // ulWarningSign
            // 
            appearance8.Image = 22;
            this.ulWarningSign.Appearance = appearance8;
            this.ulWarningSign.AutoSize = true;
            this.ulWarningSign.ImageList = this.imageListStandard;
            this.ulWarningSign.Location = new System.Drawing.Point(585, 4);
            this.ulWarningSign.Name = "ulWarningSign";
            this.ulWarningSign.Size = new System.Drawing.Size(16, 16);
            this.ulWarningSign.TabIndex = 12;
            this.toolTipMain.SetToolTip(this.ulWarningSign, "\"Achtung! Im Diagramm sind nicht alle Balken sichtbar\"");
            // 
            // imageListStandard
            // 
            this.imageListStandard.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListStandard.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStandard.ImageStream")));
            this.imageListStandard.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ulConnectionState
            // 
            appearance10.Image = 13;
            this.ulConnectionState.Appearance = appearance10;
            this.ulConnectionState.AutoSize = true;
            this.ulConnectionState.ImageList = this.imageListStandard;
            this.ulConnectionState.Location = new System.Drawing.Point(605, 4);
            this.ulConnectionState.Name = "ulConnectionState";
            this.ulConnectionState.Size = new System.Drawing.Size(16, 16);
            this.ulConnectionState.TabIndex = 9;
            // 
            // swntTreePanelMain
            // 
            this.swntTreePanelMain.CheckingAllowed = true;
            this.utbManager.SetContextMenuUltra(this.swntTreePanelMain, CONTEXT_MENU_TREE);
            this.swntTreePanelMain.Location = new System.Drawing.Point(0, 18);
            this.swntTreePanelMain.Name = "swntTreePanelMain";
            this.swntTreePanelMain.Size = new System.Drawing.Size(185, 430);
            this.swntTreePanelMain.TabIndex = 40;
            // 
            // swntChartingMain
            // 
            this.swntChartingMain.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
            this.utbManager.SetContextMenuUltra(this.swntChartingMain, "Context.chart");
            this.swntChartingMain.DataSource = null;
            this.swntChartingMain.LegendVisible = true;
            this.swntChartingMain.Location = new System.Drawing.Point(0, 18);
            this.swntChartingMain.Name = "swntChartingMain";
            this.swntChartingMain.Size = new System.Drawing.Size(602, 324);
            this.swntChartingMain.TabIndex = 11;
            this.swntChartingMain.TitleTopText = "Infragistics UltraChart <TODAY_DATE:MM/dd/yy>";
            this.swntChartingMain.XAxisItemLabel = "<ITEM_LABEL>";
            this.swntChartingMain.XAxisSeriesLabel = " ";
            this.swntChartingMain.XColumn = 1;
            this.swntChartingMain.XScale = 1D;
            this.swntChartingMain.XScroll = 0D;
            // 
            // swntGridMain
            // 
            this.swntGridMain.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.None;
            this.utbManager.SetContextMenuUltra(this.swntGridMain, "Context.grid");
            this.swntGridMain.DataSource = null;
            this.swntGridMain.Location = new System.Drawing.Point(0, 18);
            this.swntGridMain.Name = "swntGridMain";
            this.swntGridMain.Size = new System.Drawing.Size(602, 83);
            this.swntGridMain.TabIndex = 60;
            // 
            // utbManager
            // 
            this.utbManager.AlwaysShowFullMenus = true;
            this.utbManager.DesignerFlags = 1;
            this.utbManager.DockWithinContainer = this;
            this.utbManager.ImageListSmall = this.imageListStandard;
            optionsetInterval.AllowAllUp = false;
            this.utbManager.OptionSets.Add(optionsetInterval);
            this.utbManager.ShowFullMenusDelay = 500;
            this.utbManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
            utbStandard.DockedColumn = 0;
            utbStandard.DockedRow = 1;
            utbStandard.Text = "utbStandard";
            MENU_FILE_PRINT2.InstanceProps.IsFirstInGroup = true;
            utbStandard.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_FILE_EXIT2,
            MENU_FILE_PRINT2});
            utbStandardMenu.DockedColumn = 0;
            utbStandardMenu.DockedRow = 0;
            utbStandardMenu.IsMainMenuBar = true;
            utbStandardMenu.Text = "utbStandardMenu";
            utbStandardMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_FILE2,
            MENU_SYSTEM2,
            MENU_ADVANCED2,
            MENU_WINDOWS2,
            MENU_HELP2});
            utbDataSelection.DockedColumn = 0;
            utbDataSelection.DockedRow = 2;
            utbDataSelection.FloatingSize = new System.Drawing.Size(199, 42);
            utbDataSelection.Text = "utbDataSelection";
            TOOL_EPOCH2.InstanceProps.RecentlyUsed = false;
            TOOL_INTERVAL2.Control = this.swntIntervalControl;
            TOOL_INTERVAL2.InstanceProps.IsFirstInGroup = true;
            TOOL_STATE_MINUTEDATA2.InstanceProps.IsFirstInGroup = true;
            TOOL_DATACHECK2.InstanceProps.IsFirstInGroup = true;
            TOOL_DATACHECK2.InstanceProps.RecentlyUsed = false;
            utbDataSelection.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TOOL_EPOCH2,
            TOOL_INTERVAL2,
            TOOL_STATE_MINUTEDATA2,
            TOOL_STATE_DAYDATA2,
            TOOL_STATE_MONTHDATA2,
            TOOL_STATE_YEARDATA2,
            TOOL_ONLINE_OVERVIEW2,
            TOOL_STATE_ONLINEDATA2,
            TOOL_STATE_STATUSDATA2,
            TOOL_DATACHECK2});
            utbQuickAccess.DockedColumn = 2;
            utbQuickAccess.DockedRow = 1;
            utbQuickAccess.Text = "utbQuickAccess";
            MENU_SYSTEM_GET_DATA5.InstanceProps.IsFirstInGroup = true;
            utbQuickAccess.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_SYSTEM_GET_DATA5,
            TOOL_STOP_ALL2,
            TOOL_SYSTEM_DISCONNECT2});
            utbWindow.DockedColumn = 1;
            utbWindow.DockedRow = 1;
            utbWindow.Text = "utbWindow";
            utbWindow.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_WINDOWS_DEFAULT_VIEW4,
            MENU_WINDOWS_CHART_VIEW2,
            MENU_WINDOWS_GRID_VIEW2});
            this.utbManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbStandard,
            utbStandardMenu,
            utbDataSelection,
            utbQuickAccess,
            utbWindow});
            this.utbManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.utbManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.utbManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.utbManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.utbManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            MENU_FILE3.SharedProps.Caption = "Datei";
            MENU_FILE3.SharedProps.Category = "Menues";
            MENU_FILE_PRINT3.InstanceProps.IsFirstInGroup = true;
            MENU_FILE_EXIT3.InstanceProps.IsFirstInGroup = true;
            MENU_FILE3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_FILE_SAVE_OLV3,
            MENU_FILE_EXPORT_OLV2,
            TOOL_EXCEL_EXPORT2,
            MENU_FILE_PRINT3,
            MENU_FILE_EXIT3});
            MENU_ADVANCED3.SharedProps.Caption = "Extras";
            MENU_ADVANCED3.SharedProps.Category = "Menues";
            MENU_ADVANCED_COMPACT_DB2.InstanceProps.IsFirstInGroup = true;
            TOOL_ONLINE_OVERVIEW3.InstanceProps.IsFirstInGroup = true;
            MENU_ADVANCED3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_ADVANCED_OPTIONS2,
            MENU_ADVANCED_SERVER_MODEM2,
            MENU_ADVANCED_IMPORT_MODEM2,
            MENU_ADVANCED_COMPACT_DB2,
            TOOL_ONLINE_OVERVIEW3,
            new Infragistics.Win.UltraWinToolbars.ButtonTool("Advanced.showPingDialog")});
            MENU_WINDOWS3.SharedProps.Caption = "Fenster";
            MENU_WINDOWS3.SharedProps.Category = "Menues";
            MENU_WINDOWS3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_WINDOWS_DEFAULT_VIEW2,
            MENU_WINDOWS_CHART_VIEW3,
            MENU_WINDOWS_GRID_VIEW3});
            MENU_HELP3.SharedProps.Caption = "Hilfe";
            MENU_HELP3.SharedProps.Category = "Menues";
            MENU_HELP_INFO2.InstanceProps.IsFirstInGroup = true;
            MENU_HELP3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_HELP_TORRENIX_MON2,
            MENU_HELP_INFO2});
            appearance.Image = 0;
            MENU_FILE_EXIT4.SharedProps.AppearancesSmall.Appearance = appearance;
            MENU_FILE_EXIT4.SharedProps.Caption = "Beenden";
            MENU_FILE_EXIT4.SharedProps.Category = "ProgramActions";
            appearance3.Image = 11;
            MENU_FILE_SAVE_OLV2.SharedProps.AppearancesSmall.Appearance = appearance3;
            MENU_FILE_SAVE_OLV2.SharedProps.Caption = "Online Daten speichern";
            MENU_FILE_SAVE_OLV2.SharedProps.Category = "ProgramActions";
            MENU_FILE_SAVE_OLV2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            TOOL_DATACHECK3.Control = this.swntDataCheckControl;
            TOOL_DATACHECK3.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.DoubleChevron;
            TOOL_DATACHECK3.SharedProps.Caption = "Messwerte";
            TOOL_DATACHECK3.SharedProps.Category = "WorkData";
            TOOL_DATACHECK3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance5.Image = 14;
            MENU_ADVANCED_PING_SEARCH.SharedProps.AppearancesSmall.Appearance = appearance5;
            MENU_ADVANCED_PING_SEARCH.SharedProps.Caption = "Inverter suchen";
            MENU_ADVANCED_PING_SEARCH.SharedProps.Category = "ProgramActions";
            MENU_ADVANCED_PING_SEARCH.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance7.Image = 15;
            MENU_FILE_PRINT4.SharedProps.AppearancesSmall.Appearance = appearance7;
            MENU_FILE_PRINT4.SharedProps.Caption = "Drucken";
            MENU_FILE_PRINT4.SharedProps.Category = "ProgramActions";
            appearance12.Image = 34;
            MENU_SYSTEM_EDIT2.SharedProps.AppearancesSmall.Appearance = appearance12;
            MENU_SYSTEM_EDIT2.SharedProps.Caption = "Systeme ...";
            MENU_SYSTEM_EDIT2.SharedProps.Category = "ProgramActions";
            appearance14.Image = 33;
            MENU_SYSTEM_NEW2.SharedProps.AppearancesSmall.Appearance = appearance14;
            MENU_SYSTEM_NEW2.SharedProps.Caption = "Neues System";
            MENU_SYSTEM_NEW2.SharedProps.Category = "ProgramActions";
            appearance16.Image = 20;
            MENU_SYSTEM_GET_DATA2.SharedProps.AppearancesSmall.Appearance = appearance16;
            MENU_SYSTEM_GET_DATA2.SharedProps.Caption = "Daten abrufen";
            MENU_SYSTEM_GET_DATA2.SharedProps.Category = "ProgramActions";
            appearance18.Image = 29;
            MENU_SYSTEM_SET_TIME2.SharedProps.AppearancesSmall.Appearance = appearance18;
            MENU_SYSTEM_SET_TIME2.SharedProps.Caption = "Uhrzeit abgleichen";
            MENU_SYSTEM_SET_TIME2.SharedProps.Category = "ProgramActions";
            MENU_SYSTEM3.SharedProps.Caption = MENU_SYSTEM;
            MENU_SYSTEM3.SharedProps.Category = "Menues";
            MENU_SYSTEM3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_SYSTEM_DELETE2,
            MENU_SYSTEM_NEW3,
            MENU_SYSTEM_EDIT3,
            MENU_SYSTEM_GET_DATA3,
            MENU_SYSTEM_SET_TIME3});
            appearance20.Image = 18;
            MENU_ADVANCED_OPTIONS3.SharedProps.AppearancesSmall.Appearance = appearance20;
            MENU_ADVANCED_OPTIONS3.SharedProps.Caption = "Optionen";
            MENU_ADVANCED_OPTIONS3.SharedProps.Category = "ProgramActions";
            appearance22.Image = 28;
            MENU_ADVANCED_COMPACT_DB3.SharedProps.AppearancesSmall.Appearance = appearance22;
            MENU_ADVANCED_COMPACT_DB3.SharedProps.Caption = "DB - komprimieren";
            MENU_ADVANCED_COMPACT_DB3.SharedProps.Category = "ProgramActions";
            appearance24.Image = 24;
            MENU_WINDOWS_DEFAULT_VIEW3.SharedProps.AppearancesSmall.Appearance = appearance24;
            MENU_WINDOWS_DEFAULT_VIEW3.SharedProps.Caption = "Standardansicht";
            MENU_WINDOWS_DEFAULT_VIEW3.SharedProps.Category = "ProgramActions";
            appearance26.Image = 23;
            MENU_WINDOWS_CHART_VIEW4.SharedProps.AppearancesSmall.Appearance = appearance26;
            MENU_WINDOWS_CHART_VIEW4.SharedProps.Caption = "Diagrammansicht";
            MENU_WINDOWS_CHART_VIEW4.SharedProps.Category = "ProgramActions";
            appearance28.Image = 25;
            MENU_WINDOWS_GRID_VIEW4.SharedProps.AppearancesSmall.Appearance = appearance28;
            MENU_WINDOWS_GRID_VIEW4.SharedProps.Caption = "Tabellenansicht";
            MENU_WINDOWS_GRID_VIEW4.SharedProps.Category = "ProgramActions";
            appearance30.Image = 32;
            MENU_HELP_TORRENIX_MON3.SharedProps.AppearancesSmall.Appearance = appearance30;
            MENU_HELP_TORRENIX_MON3.SharedProps.Caption = "Torrenix Monitor Hilfe";
            MENU_HELP_TORRENIX_MON3.SharedProps.Category = "ProgramActions";
            MENU_HELP_INFO3.SharedProps.Caption = "Info";
            MENU_HELP_INFO3.SharedProps.Category = "ProgramActions";
            CONTEXT_MENU_TREE2.SharedProps.Caption = "Navigation";
            CONTEXT_MENU_TREE2.SharedProps.Category = "Menues";
            MENU_SYSTEM_GET_DATA4.InstanceProps.IsFirstInGroup = true;
            CONTEXT_MENU_TREE2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_SYSTEM_DELETE4,
            MENU_SYSTEM_NEW4,
            MENU_SYSTEM_EDIT4,
            MENU_SYSTEM_GET_DATA4,
            TOOL_SYSTEM_DISCONNECT3});
            appearance32.Image = 13;
            TOOL_SYSTEM_DISCONNECT4.SharedProps.AppearancesSmall.Appearance = appearance32;
            TOOL_SYSTEM_DISCONNECT4.SharedProps.Caption = "Trennen";
            TOOL_SYSTEM_DISCONNECT4.SharedProps.Category = "ProgramActions";
            appearance34.Image = 17;
            TOOL_STOP_ALL3.SharedProps.AppearancesSmall.Appearance = appearance34;
            TOOL_STOP_ALL3.SharedProps.Caption = "Stop";
            TOOL_STOP_ALL3.SharedProps.Category = "ProgramActions";
            TOOL_STOP_ALL3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            MENU_TABLE2.SharedProps.Caption = "Tabelle";
            MENU_TABLE2.SharedProps.Category = "Menues";
            MENU_TABLE2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TOOL_EXCEL_EXPORT3});
            appearance36.Image = 19;
            TOOL_EXCEL_EXPORT4.SharedProps.AppearancesSmall.Appearance = appearance36;
            TOOL_EXCEL_EXPORT4.SharedProps.Caption = "Excel export";
            TOOL_EXCEL_EXPORT4.SharedProps.Category = "Menues";
            TOOL_EXCEL_EXPORT4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance38.Image = 19;
            MENU_FILE_EXPORT_OLV3.SharedProps.AppearancesSmall.Appearance = appearance38;
            MENU_FILE_EXPORT_OLV3.SharedProps.Caption = "Online Daten exportieren";
            MENU_FILE_EXPORT_OLV3.SharedProps.Category = "ProgramActions";
            TOOL_INTERVAL3.Control = this.swntIntervalControl;
            TOOL_INTERVAL3.SharedProps.Caption = "Intervall";
            TOOL_INTERVAL3.SharedProps.Category = "WorkData";
            TOOL_INTERVAL3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            TOOL_INTERVAL3.SharedProps.Width = 244;
            TOOL_EPOCH3.Control = this.swntEpochControl;
            TOOL_EPOCH3.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.DoubleChevron;
            TOOL_EPOCH3.SharedProps.AllowMultipleInstances = false;
            TOOL_EPOCH3.SharedProps.Caption = "Zeitraum";
            TOOL_EPOCH3.SharedProps.Category = "WorkData";
            TOOL_EPOCH3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance40.Image = 7;
            TOOL_STATE_MONTHDATA3.SharedProps.AppearancesSmall.Appearance = appearance40;
            TOOL_STATE_MONTHDATA3.SharedProps.Caption = "Monatswerte";
            TOOL_STATE_MONTHDATA3.SharedProps.Category = "WorkData";
            appearance42.Image = 21;
            TOOL_STATE_YEARDATA3.SharedProps.AppearancesSmall.Appearance = appearance42;
            TOOL_STATE_YEARDATA3.SharedProps.Caption = "Jahreswerte";
            TOOL_STATE_YEARDATA3.SharedProps.Category = "WorkData";
            appearance44.Image = 22;
            TOOL_STATE_STATUSDATA3.SharedProps.AppearancesSmall.Appearance = appearance44;
            TOOL_STATE_STATUSDATA3.SharedProps.Caption = "Fehlerdaten";
            TOOL_STATE_STATUSDATA3.SharedProps.Category = "WorkData";
            appearance46.Image = 10;
            TOOL_STATE_ONLINEDATA3.SharedProps.AppearancesSmall.Appearance = appearance46;
            TOOL_STATE_ONLINEDATA3.SharedProps.Caption = "Onlinedaten";
            TOOL_STATE_ONLINEDATA3.SharedProps.Category = "WorkData";
            appearance48.Image = 8;
            TOOL_STATE_MINUTEDATA3.SharedProps.AppearancesSmall.Appearance = appearance48;
            TOOL_STATE_MINUTEDATA3.SharedProps.Caption = "Fünfzehn Minutenwerte";
            TOOL_STATE_MINUTEDATA3.SharedProps.Category = "WorkData";
            appearance50.Image = 9;
            TOOL_STATE_DAYDATA3.SharedProps.AppearancesSmall.Appearance = appearance50;
            TOOL_STATE_DAYDATA3.SharedProps.Caption = "Tageswerte";
            TOOL_STATE_DAYDATA3.SharedProps.Category = "WorkData";
            MENU_CHART2.SharedProps.Caption = "Diagramm";
            MENU_CHART2.SharedProps.Category = "Menues";
            MENU_FILE_PRINT5.InstanceProps.IsFirstInGroup = true;
            MENU_CHART2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TOOL_CHART_DEFAULTSIZE2,
            MENU_FILE_PRINT5});
            appearance52.Image = 26;
            TOOL_CHART_DEFAULTSIZE3.SharedProps.AppearancesSmall.Appearance = appearance52;
            TOOL_CHART_DEFAULTSIZE3.SharedProps.Caption = "Reset";
            TOOL_CHART_DEFAULTSIZE3.SharedProps.Category = "Menues";
            appearance54.Image = 30;
            MENU_ADVANCED_SERVER_MODEM3.SharedProps.AppearancesSmall.Appearance = appearance54;
            MENU_ADVANCED_SERVER_MODEM3.SharedProps.Caption = "Fernmodem einrichten";
            MENU_ADVANCED_SERVER_MODEM3.SharedProps.Category = "Menues";
            appearance56.Image = 31;
            TOOL_ONLINE_OVERVIEW4.SharedProps.AppearancesSmall.Appearance = appearance56;
            TOOL_ONLINE_OVERVIEW4.SharedProps.Caption = "Online Übersicht";
            TOOL_ONLINE_OVERVIEW4.SharedProps.Category = "ProgramActions";
            MENU_ADVANCED_IMPORT_MODEM3.SharedProps.Caption = "Modem importieren";
            MENU_ADVANCED_IMPORT_MODEM3.SharedProps.Category = "Menues";
            appearance58.Image = 35;
            MENU_SYSTEM_DELETE3.SharedProps.AppearancesSmall.Appearance = appearance58;
            MENU_SYSTEM_DELETE3.SharedProps.Caption = "System löschen";
            MENU_SYSTEM_DELETE3.SharedProps.Category = "ProgramActions";
            this.utbManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MENU_FILE3,
            MENU_ADVANCED3,
            MENU_WINDOWS3,
            MENU_HELP3,
            MENU_FILE_EXIT4,
            MENU_FILE_SAVE_OLV2,
            TOOL_DATACHECK3,
            MENU_ADVANCED_PING_SEARCH,
            MENU_FILE_PRINT4,
            MENU_SYSTEM_EDIT2,
            MENU_SYSTEM_NEW2,
            MENU_SYSTEM_GET_DATA2,
            MENU_SYSTEM_SET_TIME2,
            MENU_SYSTEM3,
            MENU_ADVANCED_OPTIONS3,
            MENU_ADVANCED_COMPACT_DB3,
            MENU_WINDOWS_DEFAULT_VIEW3,
            MENU_WINDOWS_CHART_VIEW4,
            MENU_WINDOWS_GRID_VIEW4,
            MENU_HELP_TORRENIX_MON3,
            MENU_HELP_INFO3,
            CONTEXT_MENU_TREE2,
            TOOL_SYSTEM_DISCONNECT4,
            TOOL_STOP_ALL3,
            MENU_TABLE2,
            TOOL_EXCEL_EXPORT4,
            MENU_FILE_EXPORT_OLV3,
            TOOL_INTERVAL3,
            TOOL_EPOCH3,
            TOOL_STATE_MONTHDATA3,
            TOOL_STATE_YEARDATA3,
            TOOL_STATE_STATUSDATA3,
            TOOL_STATE_ONLINEDATA3,
            TOOL_STATE_MINUTEDATA3,
            TOOL_STATE_DAYDATA3,
            MENU_CHART2,
            TOOL_CHART_DEFAULTSIZE3,
            MENU_ADVANCED_SERVER_MODEM3,
            TOOL_ONLINE_OVERVIEW4,
            MENU_ADVANCED_IMPORT_MODEM3,
            MENU_SYSTEM_DELETE3});
            this.utbManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbManager_ToolClick);
            this.utbManager.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.utbManager_ToolValueChanged_1);
            // 
            // usbMain
            // 
            appearance66.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance66.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.usbMain.Appearance = appearance66;
            this.usbMain.Controls.Add(this.ulWarningSign);
            this.usbMain.Controls.Add(this.ulConnectionState);
            this.usbMain.Location = new System.Drawing.Point(0, 550);
            this.usbMain.Name = "usbMain";
            ultraStatusPanelMessage.Key = "StatusBar.T1";
            ultraStatusPanelMessage.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelT1.Key = "StatusBar.T2";
            ultraStatusPanelT1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelT2.Key = "StatusBar.T3";
            ultraStatusPanelT2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelT3.Key = "StatusBar.T4";
            ultraStatusPanelT3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelT4.Key = "StatusBar.T5";
            ultraStatusPanelT4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanelInfo.Key = "StatusBar.Info";
            ultraStatusPanelInfo.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanelInfo.Width = 500;
            ultraStatusPanelWarningSign.Control = this.ulWarningSign;
            ultraStatusPanelWarningSign.Key = "StatusBar.WarningSign";
            ultraStatusPanelWarningSign.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelWarningSign.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ControlContainer;
            ultraStatusPanelWarningSign.Width = 18;
            ultraStatusPanelConnectionState.Control = this.ulConnectionState;
            ultraStatusPanelConnectionState.Key = "StatusBar.Connection";
            ultraStatusPanelConnectionState.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanelConnectionState.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ControlContainer;
            ultraStatusPanelConnectionState.Width = 18;
            ultraStatusPanelProgress.Key = "StatusBar.Progress";
            ultraStatusPanelProgress.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            ultraStatusPanelProgress.Width = 150;
            this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanelMessage,
            ultraStatusPanelT1,
            ultraStatusPanelT2,
            ultraStatusPanelT3,
            ultraStatusPanelT4,
            ultraStatusPanelInfo,
            ultraStatusPanelWarningSign,
            ultraStatusPanelConnectionState,
            ultraStatusPanelProgress});
            this.usbMain.Size = new System.Drawing.Size(792, 23);
            this.usbMain.TabIndex = 1;
            this.usbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2003;
            // 
            // _SWNTMonitorForm_Toolbars_Dock_Area_Left
            // 
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 102);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.Name = "_SWNTMonitorForm_Toolbars_Dock_Area_Left";
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 448);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbManager;
            // 
            // _SWNTMonitorForm_Toolbars_Dock_Area_Right
            // 
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(792, 102);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.Name = "_SWNTMonitorForm_Toolbars_Dock_Area_Right";
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 448);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbManager;
            // 
            // _SWNTMonitorForm_Toolbars_Dock_Area_Top
            // 
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.Name = "_SWNTMonitorForm_Toolbars_Dock_Area_Top";
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(792, 102);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbManager;
            // 
            // _SWNTMonitorForm_Toolbars_Dock_Area_Bottom
            // 
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 550);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.Name = "_SWNTMonitorForm_Toolbars_Dock_Area_Bottom";
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(792, 0);
            this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbManager;
            // 
            // panelInvisibleContainer
            // 
            this.panelInvisibleContainer.Controls.Add(this.swntDataCheckControl);
            this.panelInvisibleContainer.Controls.Add(this.swntEpochControl);
            this.panelInvisibleContainer.Controls.Add(this.swntIntervalControl);
            this.panelInvisibleContainer.Location = new System.Drawing.Point(224, 112);
            this.panelInvisibleContainer.Name = "panelInvisibleContainer";
            this.panelInvisibleContainer.Size = new System.Drawing.Size(368, 264);
            this.panelInvisibleContainer.TabIndex = 95;
            this.panelInvisibleContainer.Visible = false;
            // 
            // printDialog
            // 
            this.printDialog.AllowPrintToFile = false;
            // 
            // timerSystemCheck
            // 
            this.timerSystemCheck.Interval = 1000;
            this.timerSystemCheck.SynchronizingObject = this;
            this.timerSystemCheck.Elapsed += new System.Timers.ElapsedEventHandler(this.timerSystemCheck_Elapsed);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.RestoreDirectory = true;
            // 
            // ultraDockManagerMain
            // 
            this.ultraDockManagerMain.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManagerMain.DefaultPaneSettings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManagerMain.DefaultPaneSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManagerMain.DefaultPaneSettings.DoubleClickAction = Infragistics.Win.UltraWinDock.PaneDoubleClickAction.MaximizeOnly;
            dockAreaPaneLeft.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockAreaPaneLeft.DefaultPaneSettings.AllowMaximize = Infragistics.Win.DefaultableBoolean.False;
            dockAreaPaneLeft.DefaultPaneSettings.AllowMinimize = Infragistics.Win.DefaultableBoolean.False;
            dockAreaPaneLeft.DefaultPaneSettings.ShowCaption = Infragistics.Win.DefaultableBoolean.True;
            dockAreaPaneLeft.DockedBefore = new System.Guid("c7c772cb-0228-4dd8-a350-a160d259e47d");
            dockAreaPaneLeft.Key = "LeftPane";
            dockableControlPaneNavigation.Control = this.swntTreePanelMain;
            dockableControlPaneNavigation.Key = "Navigation";
            dockableControlPaneNavigation.OriginalControlBounds = new System.Drawing.Rectangle(20, 18, 199, 327);
            dockableControlPaneNavigation.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneNavigation.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneNavigation.Size = new System.Drawing.Size(100, 100);
            dockableControlPaneNavigation.Text = "Navigation";
            dockAreaPaneLeft.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPaneNavigation});
            dockAreaPaneLeft.Settings.AllowMaximize = Infragistics.Win.DefaultableBoolean.False;
            dockAreaPaneLeft.Size = new System.Drawing.Size(185, 448);
            dockAreaPaneBottom.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            dockAreaPaneBottom.Key = "BottomPane";
            dockableControlPaneCharting.Control = this.swntChartingMain;
            dockableControlPaneCharting.FlyoutSize = new System.Drawing.Size(-1, 95);
            dockableControlPaneCharting.Key = "Charting";
            dockableControlPaneCharting.OriginalControlBounds = new System.Drawing.Rectangle(344, 88, 328, 200);
            dockableControlPaneCharting.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneCharting.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneCharting.Settings.AllowPin = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneCharting.Size = new System.Drawing.Size(100, 154);
            dockableControlPaneCharting.Text = "Diagramm";
            dockableControlPaneGrid.Control = this.swntGridMain;
            dockableControlPaneGrid.FlyoutSize = new System.Drawing.Size(-1, 75);
            dockableControlPaneGrid.Key = "Grid";
            dockableControlPaneGrid.OriginalControlBounds = new System.Drawing.Rectangle(256, 184, 328, 240);
            dockableControlPaneGrid.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneGrid.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneGrid.Settings.AllowPin = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPaneGrid.Size = new System.Drawing.Size(100, 46);
            dockableControlPaneGrid.Text = "Tabelle";
            dockAreaPaneBottom.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPaneCharting,
            dockableControlPaneGrid});
            dockAreaPaneBottom.Settings.AllowMaximize = Infragistics.Win.DefaultableBoolean.True;
            dockAreaPaneBottom.Settings.AllowMinimize = Infragistics.Win.DefaultableBoolean.True;
            dockAreaPaneBottom.Settings.AllowPin = Infragistics.Win.DefaultableBoolean.False;
            dockAreaPaneBottom.Size = new System.Drawing.Size(602, 448);
            dockAreaPaneBottom.UnfilledSize = new System.Drawing.Size(100, 246);
            this.ultraDockManagerMain.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPaneLeft,
            dockAreaPaneBottom});
            this.ultraDockManagerMain.HostControl = this;
            this.ultraDockManagerMain.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.ResizeAsPossible;
            this.ultraDockManagerMain.ShowCloseButton = false;
            this.ultraDockManagerMain.ShowDisabledButtons = false;
            this.ultraDockManagerMain.ShowMaximizeButton = true;
            this.ultraDockManagerMain.ShowMinimizeButton = true;
            // 
            // _SWNTMonitorFormUnpinnedTabAreaLeft
            // 
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 102);
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Name = "_SWNTMonitorFormUnpinnedTabAreaLeft";
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Owner = this.ultraDockManagerMain;
            this._SWNTMonitorFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 448);
            this._SWNTMonitorFormUnpinnedTabAreaLeft.TabIndex = 100;
            // 
            // _SWNTMonitorFormUnpinnedTabAreaRight
            // 
            this._SWNTMonitorFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._SWNTMonitorFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SWNTMonitorFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(792, 102);
            this._SWNTMonitorFormUnpinnedTabAreaRight.Name = "_SWNTMonitorFormUnpinnedTabAreaRight";
            this._SWNTMonitorFormUnpinnedTabAreaRight.Owner = this.ultraDockManagerMain;
            this._SWNTMonitorFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 448);
            this._SWNTMonitorFormUnpinnedTabAreaRight.TabIndex = 101;
            // 
            // _SWNTMonitorFormUnpinnedTabAreaTop
            // 
            this._SWNTMonitorFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._SWNTMonitorFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SWNTMonitorFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 102);
            this._SWNTMonitorFormUnpinnedTabAreaTop.Name = "_SWNTMonitorFormUnpinnedTabAreaTop";
            this._SWNTMonitorFormUnpinnedTabAreaTop.Owner = this.ultraDockManagerMain;
            this._SWNTMonitorFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(792, 0);
            this._SWNTMonitorFormUnpinnedTabAreaTop.TabIndex = 102;
            // 
            // _SWNTMonitorFormUnpinnedTabAreaBottom
            // 
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 550);
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Name = "_SWNTMonitorFormUnpinnedTabAreaBottom";
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Owner = this.ultraDockManagerMain;
            this._SWNTMonitorFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(792, 0);
            this._SWNTMonitorFormUnpinnedTabAreaBottom.TabIndex = 103;
            // 
            // _SWNTMonitorFormAutoHideControl
            // 
            this._SWNTMonitorFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SWNTMonitorFormAutoHideControl.Location = new System.Drawing.Point(0, 321);
            this._SWNTMonitorFormAutoHideControl.Name = "_SWNTMonitorFormAutoHideControl";
            this._SWNTMonitorFormAutoHideControl.Owner = this.ultraDockManagerMain;
            this._SWNTMonitorFormAutoHideControl.Size = new System.Drawing.Size(752, 80);
            this._SWNTMonitorFormAutoHideControl.TabIndex = 104;
            // 
            // windowDockingArea3
            // 
            this.windowDockingArea3.Controls.Add(this.dockableWindow4);
            this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea3.Location = new System.Drawing.Point(0, 102);
            this.windowDockingArea3.Name = "windowDockingArea3";
            this.windowDockingArea3.Owner = this.ultraDockManagerMain;
            this.windowDockingArea3.Size = new System.Drawing.Size(190, 448);
            this.windowDockingArea3.TabIndex = 105;
            // 
            // dockableWindow4
            // 
            this.dockableWindow4.Controls.Add(this.swntTreePanelMain);
            this.dockableWindow4.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow4.Name = "dockableWindow4";
            this.dockableWindow4.Owner = this.ultraDockManagerMain;
            this.dockableWindow4.Size = new System.Drawing.Size(185, 448);
            this.dockableWindow4.TabIndex = 0;
            // 
            // dockableWindow3
            // 
            this.dockableWindow3.Controls.Add(this.swntChartingMain);
            this.dockableWindow3.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow3.Name = "dockableWindow3";
            this.dockableWindow3.Owner = this.ultraDockManagerMain;
            this.dockableWindow3.Size = new System.Drawing.Size(602, 342);
            this.dockableWindow3.TabIndex = 0;
            // 
            // windowDockingArea4
            // 
            this.windowDockingArea4.Controls.Add(this.dockableWindow5);
            this.windowDockingArea4.Controls.Add(this.dockableWindow3);
            this.windowDockingArea4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowDockingArea4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea4.Location = new System.Drawing.Point(190, 102);
            this.windowDockingArea4.Name = "windowDockingArea4";
            this.windowDockingArea4.Owner = this.ultraDockManagerMain;
            this.windowDockingArea4.Size = new System.Drawing.Size(602, 448);
            this.windowDockingArea4.TabIndex = 106;
            // 
            // dockableWindow5
            // 
            this.dockableWindow5.Controls.Add(this.swntGridMain);
            this.dockableWindow5.Location = new System.Drawing.Point(0, 347);
            this.dockableWindow5.Name = "dockableWindow5";
            this.dockableWindow5.Owner = this.ultraDockManagerMain;
            this.dockableWindow5.Size = new System.Drawing.Size(602, 101);
            this.dockableWindow5.TabIndex = 0;
            // 
            // SWNTMonitorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this._SWNTMonitorFormAutoHideControl);
            this.Controls.Add(this.panelInvisibleContainer);
            this.Controls.Add(this.windowDockingArea4);
            this.Controls.Add(this.windowDockingArea3);
            this.Controls.Add(this._SWNTMonitorFormUnpinnedTabAreaTop);
            this.Controls.Add(this._SWNTMonitorFormUnpinnedTabAreaBottom);
            this.Controls.Add(this._SWNTMonitorFormUnpinnedTabAreaLeft);
            this.Controls.Add(this._SWNTMonitorFormUnpinnedTabAreaRight);
            this.Controls.Add(this._SWNTMonitorForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._SWNTMonitorForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._SWNTMonitorForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._SWNTMonitorForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.usbMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SWNTMonitorForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SWNTMonitorForm_Closing);
            this.Load += new System.EventHandler(this.SWNTMonitor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.utbManager)).EndInit();
            this.usbMain.ResumeLayout(false);
            this.panelInvisibleContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timerSystemCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManagerMain)).EndInit();
            this.windowDockingArea3.ResumeLayout(false);
            this.dockableWindow4.ResumeLayout(false);
            this.dockableWindow3.ResumeLayout(false);
            this.windowDockingArea4.ResumeLayout(false);
            this.dockableWindow5.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
