/*
 * Base dialog form that shows one table of a DataSet through a record navigator hosted in a status
 * bar, next to an information panel and a progress-bar panel. Navigator events drive the form's
 * BindingContext entry for the current Data and TableName. The handlers are attached on Load and
 * detached on Closed. Derived forms place their controls on the docked background panel and may
 * override the virtual handlers.
 */
using System;
 using System.Drawing;
 using System.ComponentModel;
 using System.Windows.Forms;
 using System.Data;
 using Microsoft.Win32;
 using MelvaTia;

  namespace de.torrenix.ntmonitor
 {
 public class SWNTDBAdminBase : Form
 { private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;
 private DBNavigator dbNavigator;
 public Panel ugbBackGround;
       public const int PROGRESS_MAX = 100;
 public const int PROGRESS_MIN = 0;
 /// <summary>
 /// Starts with no DataSet and an empty table name, so callers assign Data and TableName before the
 /// navigator is used.
 /// </summary>
 public SWNTDBAdminBase() : this(null, "")
 {
 }
 private DataSet dsMain = null;
private string tableName = "";
 private int progress = 0;
 private System.ComponentModel.Container components = null;
  private SWNTDBAdminBase(DataSet ds, string table)
 {
 dsMain = ds;
 tableName = table;
 //
 // Required for Windows Form Designer support
 //
 InitializeComponent();

 
 // Panels are looked up by the keys given in InitializeComponent, so this must run after it.
 usbMain.Panels["Progress"].ProgressBarInfo.Minimum = PROGRESS_MIN;
 usbMain.Panels["Progress"].ProgressBarInfo.Maximum = PROGRESS_MAX;
 usbMain.Panels["Progress"].Visible = false;
 }
 public void ShowNavigator(bool show)
 {
 usbMain.Panels["Navigator"].Visible = show;
 }
 public int Progress
 {
 get
 {
 return progress;
 }
 set
 {
 progress = value;
 // Out-of-range values are still stored but hide the bar. For example, -1 hides it and 50 shows it
 // half full.
 if ((value >= PROGRESS_MIN) && (value <= PROGRESS_MAX))
 {
 usbMain.Panels["Progress"].ProgressBarInfo.Value = value;
 if (usbMain.Panels["Progress"].Visible == false)
 {
 usbMain.Panels["Progress"].Visible = true;
 }
 }
 else
 {
 usbMain.Panels["Progress"].Visible = false;
 }
 // Pumps pending messages so the status bar repaints while long work runs on the UI thread.
 Application.DoEvents();
 }
 }
 public string Information
 {
 get
 {
 return usbMain.Panels["Information"].Text;
 }
 set
 {
 string s = value;
 // An empty string clears and hides the panel instead of leaving an empty slot.
 if (s.Length > 0)
 {
 usbMain.Panels["Information"].Text = s;
 usbMain.Panels["Information"].Visible = true;
 }
 else
 {
 usbMain.Panels["Information"].Text = "";
 usbMain.Panels["Information"].Visible = false;
 }
 }
 }
 protected override void Dispose(bool disposing)
 {
 if (disposing)
 {
 dsMain = null;
 if (components != null)
 {
 components.Dispose();
 }
 }
 base.Dispose(disposing);
 }
 #region Windows Form Designer generated code
 /// <summary>
 /// Required method for Designer support - do not modify
 /// the contents of this method with the code editor.
 /// </summary>
 private void InitializeComponent()
 {
 Infragistics.Win.UltraWinStatusBar.UltraStatusPanel Navigator = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel Information = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel Progress = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			this.dbNavigator = new MelvaTia.DBNavigator();
			this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.ugbBackGround = new System.Windows.Forms.Panel();
			this.usbMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// dbNavigator
			// 
			this.dbNavigator.AllowNew = true;
			this.dbNavigator.BackColor = System.Drawing.Color.Transparent;
			this.dbNavigator.Count = 0;
			this.dbNavigator.EventsEnabled = true;
			this.dbNavigator.Location = new System.Drawing.Point(4, 3);
			this.dbNavigator.Name = "dbNavigator";
			this.dbNavigator.Pos = 0;
			this.dbNavigator.Size = new System.Drawing.Size(318, 26);
			this.dbNavigator.TabIndex = 1;
			// 
			// usbMain
			// 
			this.usbMain.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.usbMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.dbNavigator});
			this.usbMain.InterPanelSpacing = 4;
			this.usbMain.Location = new System.Drawing.Point(0, 300);
			this.usbMain.Name = "usbMain";
			this.usbMain.Padding = new Infragistics.Win.UltraWinStatusBar.UIElementMargins(2, 2, 2, 2);
			Navigator.Control = this.dbNavigator;
			Navigator.Key = "Navigator";
			Navigator.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
			Navigator.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Control;
			Navigator.Width = 320;
			Information.Key = "Information";
			Information.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			Information.Visible = false;
			Information.Width = 10;
			Progress.Key = "Progress";
			Progress.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			Progress.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ProgressBar;
			Progress.Visible = false;
			this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
																									   Navigator,
																									   Information,
																									   Progress});
			this.usbMain.Size = new System.Drawing.Size(528, 33);
			this.usbMain.TabIndex = 0;
			this.usbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2000;
			// 
			// ugbBackGround
			// 
			this.ugbBackGround.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ugbBackGround.Location = new System.Drawing.Point(0, 0);
			this.ugbBackGround.Name = "ugbBackGround";
			this.ugbBackGround.Size = new System.Drawing.Size(528, 300);
			this.ugbBackGround.TabIndex = 1;
			// 
			// SWNTDBAdminBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 333);
			this.Controls.Add(this.ugbBackGround);
			this.Controls.Add(this.usbMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SWNTDBAdminBase";
			this.ShowInTaskbar = false;
			this.Text = "SWNTDBAdminBase";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.SWNTDBAdminBase_Load);
			this.Closed += new System.EventHandler(this.SWNTDBAdminBase_Closed);
			this.usbMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
 #endregion

 private void SWNTDBAdminBase_Load(object sender, System.EventArgs e)
 {
 dbNavigator.PosChanged += new DBNavigator.PosChangedEventHandler(dbNavigator_PosChanged);
 dbNavigator.Added += new DBNavigator.AddedEventHandler(dbNavigator_Added);
 dbNavigator.PosChanging += new DBNavigator.PosChangingEventHandler(dbNavigator_PosChanging);
 // Adding records through the navigator's NEW button is turned off by default.
 dbNavigator.HideButton(DBNavigator.HIDABLE_BUTTON.NEW,true);
 }
 protected virtual void dbNavigator_PosChanged(object sender, MelvaTia.DBNavigator.PosChangedEventArgs args)
 {
 // Navigator positions are 1-based and binding positions are 0-based, so Pos 1 selects row 0.
 this.BindingContext[dsMain, tableName].Position = args.Pos-1;
 }
 protected virtual void dbNavigator_Added(object sender, DBNavigator.AddedEventArgs args)
 {
 // Commits the pending edit on the current row before a new row is appended.
 this.BindingContext[dsMain, tableName].EndCurrentEdit();
 this.BindingContext[dsMain, tableName].AddNew();
 }
 protected virtual void dbNavigator_PosChanging(object sender, DBNavigator.PosChangingEventArgs args)
 {
 this.BindingContext[dsMain, tableName].EndCurrentEdit();
 }
 private void SWNTDBAdminBase_Closed(object sender, System.EventArgs e)
 {
 // Removal works with fresh delegate instances because delegate equality compares target and
 // method.
 dbNavigator.PosChanged -= new DBNavigator.PosChangedEventHandler(dbNavigator_PosChanged);
 dbNavigator.Added -= new DBNavigator.AddedEventHandler(dbNavigator_Added);
 dbNavigator.PosChanging -= new DBNavigator.PosChangingEventHandler(dbNavigator_PosChanging);
 }
 public System.Data.DataSet Data
 {
 get
 {
 return dsMain;
 }
 set
 {
 dsMain = value;
 }
 }
 public string TableName
 {
 get
 {
 return tableName;
 }
 set
 {
 tableName = value;
 }
 }
 public DBNavigator Navigator
 {
 get
 {
 return dbNavigator;
 }
 }
 }
 }
