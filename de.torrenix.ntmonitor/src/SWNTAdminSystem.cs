/*
 * Edits monitored systems and their inverters in one typed dataset, objDatasetSystemConf, where
 * each tbcSystem row points at a tbcLocation row and inverters are split into top-level
 * tbcInverter rows and tbcInverterSub rows that carry an idParent. The binding manager's current
 * tbcSystem row is the system being edited: updateDetails copies it into the unbound controls and
 * updateSystem copies them back. saveDataset writes locations, systems, sub-inverters, then
 * inverters, while RowUpdated handlers replace in-memory keys with database identities and fix the
 * child rows that point at them. SWNTSearchInverter polls serial addresses 1 to 99 and raises
 * InverterFound for each device that answers, and updateInverters merges each one into the dataset
 * by address.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinToolbars;
using System.Threading;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using de.torrenix.ntmonitor.database;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Zusammenfassung für SWNTAdminSystem.
	/// </summary>
	public class SWNTAdminSystem : SWNTDBAdminBase
	{
		/// <summary>
		/// Each IT_ constant is an idInverterType value that Search writes straight into a found
		/// inverter's row. That is the same column whose grid drop-down initValueLists builds from
		/// tbsInverterType.
		/// </summary>
		private const int IT_NT4000_850V    =  9;
		private const int IT_NT5000_850V    =  8;
		private const int IT_NT6000_850V    =  7;
		private const int IT_NT2600_850V    = 10;
		private const int IT_NT1800         =  2;
		private const int IT_NT10K          = 11;
		private const int IT_NT6000_750V_10 =  4;
		private const int IT_NT6000_750V_11 = 12;

		private const int IT_NT4000_750V_11 = 14;
		private const int IT_NT2600_750V_11 = 15;

		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		/// <summary>
		/// Every method reads and writes this one dataset. The constructor hands it to the base
		/// class as Data, and the combos and the inverter grid use its tables as data sources.
		/// Reloading it with fillDataset, which clears it first, changes what all of them show.
		/// </summary>
		private DatasetSystemConf objDatasetSystemConf;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// gotoStart reads this: true makes the form create a new system instead of positioning on
		/// an existing one.
		/// </summary>
		private bool m_StartNewSystem = false;
		/// <summary>
		/// gotoStart moves to the system with this idSystem; -1 means none is requested, and then
		/// the first system is shown.
		/// </summary>
		private int m_StartSystemID = -1;

		/// <summary>
		/// cmdSearch_Click resets these counters at the start of each search and updateInverters
		/// raises them. After the search they decide whether sync10K and the grid refresh run, and
		/// they are shown in the result message.
		/// </summary>
		private int m_InvertersChanged = 0;
		private int m_InvertersAdded = 0;

		private System.Windows.Forms.ComboBox comboCountry;
		private System.Windows.Forms.Label labSysName;
		private System.Windows.Forms.TextBox edtSysName;
		private System.Windows.Forms.TextBox edtStreetNr;
		private System.Windows.Forms.TextBox edtCode;
		private System.Windows.Forms.TextBox edtCity;
		private System.Windows.Forms.TextBox edtDesc;
		private System.Windows.Forms.TextBox edtModemLine;
		private System.Windows.Forms.TextBox edtVoiceLine;

		private System.Windows.Forms.Label labDesc;
		private System.Windows.Forms.Label labCountry;
		private System.Windows.Forms.Label labModemNr;
		private System.Windows.Forms.Label labVoice;
		private System.Windows.Forms.Label labStreetNr;
		private System.Windows.Forms.Label labCode;
		private System.Windows.Forms.Label labCity;
		private System.Windows.Forms.ComboBox comboPort;
		private System.Windows.Forms.ComboBox comboModemType;
		private System.Windows.Forms.Label labPort;
		private System.Windows.Forms.Label labModemType;
		private System.Windows.Forms.RadioButton radioDirect;
		private System.Windows.Forms.RadioButton radioModem;
		private System.Windows.Forms.Button cmdAdd;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl utcSysInv;
		private System.Windows.Forms.Button cmdDel;
		private System.Windows.Forms.Button cmdSave;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugInverter;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlSystem;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlInverter;
		private System.Windows.Forms.Button cmdSearch;
		/// <summary>
		/// This is set only while cmdSearch_Click runs a search and is cleared in that method's
		/// finally block. updateInverters reads its InvSystem, and cmdCancelSearch_Click calls
		/// CancelSearch on it; cmdCancelSearch is enabled only during that window.
		/// </summary>
		private SWNTAdminSystem.SWNTSearchInverter m_searchInverter = null;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager utAdmin;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTDBAdminBase_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTDBAdminBase_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTDBAdminBase_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SWNTDBAdminBase_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraGroupBox grpConnType;
		/// <summary>
		/// The text entered here is the prefix of generated inverter names, which are the prefix
		/// followed by the address as two digits. For example, prefix "WR " and address 7 give "WR
		/// 07". checkInverterPrefix refuses a prefix that another system already uses.
		/// </summary>
		private System.Windows.Forms.TextBox edtPrefix;
		private System.Windows.Forms.Label labPrefix;
		private System.Windows.Forms.Button cmdCancelSearch;

		/// <summary>
		/// Builds the designer controls, then makes tbcSystem of the dataset the table the base
		/// class navigates. initColumns must run after InitializeComponent because it looks up the
		/// designer-created grid columns by key.
		/// </summary>
		public SWNTAdminSystem()
		{
			InitializeComponent();

			// self-management
			this.Data = this.objDatasetSystemConf;
			this.TableName = "tbcSystem";

			// initialize columns
			this.initColumns();
		}

		/// <summary>
		/// Erzeugt eine dynamische Lookuptabelle für Angeschlossene Inverter
		/// </summary>
		private void initColumns()
		{
			// Only captions and sizing are changed here. The band and its columns come from
			// InitializeComponent, so every key used below has to exist in that band.
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			UltraGridColumn ugc = null;

			// prepare inverter grid columns
			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["idInverterType"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterType"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["strName"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterName"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["strInfo"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterInfo"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["byteAddress"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterAddress"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["strSerNr"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterSerNr"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["strFWVersion"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterFWVersion"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

			ugc = this.ugInverter.DisplayLayout.Bands[0].Columns["bIsHidden"];
			ugc.Header.Caption = Res["AdminSystemDialog.CaptionInverterIsHidden"];
			ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
		}

		/// <summary>
		/// Erzeugt die Valuelists
		/// </summary>
		private void initValueLists()
		{
			ValueList list;
			// Rebuilds the grid's type drop-down from tbsInverterType so the idInverterType cell
			// shows strUIName instead of the number. The list named "idInverterType" is added in
			// SWNTAdminSystem_Load before that method calls fillDataset, which is where this runs.
			ValueListsCollection vls = this.ugInverter.DisplayLayout.ValueLists;

			list = vls["idInverterType"];
			// Clearing first keeps a reload from adding every type a second time.
			list.ValueListItems.Clear();
			foreach (DatasetSystemConf.tbsInverterTypeRow row in this.objDatasetSystemConf.tbsInverterType)
			{
				list.ValueListItems.Add(row.idInverterType, row.strUIName);
			}
		}

		/// <summary>
		/// Erzwingt den Refresh der Daten
		/// </summary>
		private void refreshData()
		{
			// Reloads the whole dataset while staying on the current system. Its idSystem is
			// stored in StartSystem so gotoStart can find the row again after the clear and
			// refill. Any exception is swallowed, so a failure leaves the form as far as the
			// reload got.
			try
			{
				// With no systems in the binding there is no row to return to, and nothing is
				// reloaded.
				if (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0)
				{
					DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
					DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

					// StartNewSystem is cleared so gotoStart searches for the stored id rather
					// than adding a system.
					this.StartNewSystem = false;
					this.StartSystem = drSys.idSystem;

					// Navigator events are switched off so the repositioning done by gotoStart
					// does not run the PosChanging and PosChanged handlers. Those handlers would
					// copy the controls into rows and save.
					Navigator.EventsEnabled = false;
					// The grid is unbound before fillDataset clears the tables it shows.
					this.ugInverter.DataSource = null;
					this.ugInverter.DataBind();

					this.fillDataset();
					this.gotoStart();

					this.updateInverterGrid();

					Navigator.EventsEnabled = false;
				}
			}
			catch (Exception )
			{
			}
		}

		/// <summary>
		/// Füllt das globale Dataset
		/// </summary>
		private void fillDataset()
		{
			// Loads every table of the dataset from the database. The connection is opened here
			// only if it was closed, and closed again only in that case, so a caller that already
			// holds it open keeps it open.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			// The first time the shared access object is used, the connection string is read from
			// the application settings key SWNTMonitor.DBConnection. The same block opens every
			// method that touches the database.
			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// build command both adapters
			System.Data.OleDb.OleDbDataAdapter daL = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcLocation where not bHidden", swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daCo = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbsCountry", swDB.Connection);
			// Hidden systems and hidden locations are left out. The inverter queries below join on
			// tbcSystem, so inverters of hidden systems are left out too.
			System.Data.OleDb.OleDbDataAdapter daS = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcSystem where not bHidden", swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daCT = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbsConnType", swDB.Connection);
			// Only modem types of the CLIENT category are loaded, and these are the entries
			// comboModemType offers.
			System.Data.OleDb.OleDbDataAdapter daMT = new System.Data.OleDb.OleDbDataAdapter(
				"SELECT * FROM tbcModemType where idModemCategory = " + ((int)MODEM_CATEGORY.CLIENT).ToString(),
				swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daSC = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcSerConf", swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daIT = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbsInverterType", swDB.Connection);
			// Rows with no idParent go to tbcInverter and rows with one go to tbcInverterSub, so
			// one database table feeds two dataset tables.
			System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter(
				"SELECT i.* FROM tbcInverter i, tbcSystem s where i.idSystem = s.idSystem and not s.bHidden AND i.idParent is null",
				swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daSub = new System.Data.OleDb.OleDbDataAdapter(
				"SELECT i.* FROM tbcInverter i, tbcSystem s where i.idSystem = s.idSystem and not s.bHidden AND i.idParent is not null",
				swDB.Connection);

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				// Clear empties all tables. Constraints are off during the fills so the tables can
				// be loaded in any order without a child row being refused because its parent is
				// not loaded yet.
				objDatasetSystemConf.Clear();
				objDatasetSystemConf.EnforceConstraints = false;

				daS.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName);
				daL.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName);
				daSub.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverterSub.TableName);
				daI.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
				daIT.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbsInverterType.TableName);
				daCT.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbsConnType.TableName);
				daMT.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcModemType.TableName);
				daSC.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSerConf.TableName);
				daCo.Fill(this.objDatasetSystemConf, this.objDatasetSystemConf.tbsCountry.TableName);

				// Turning constraints back on checks all loaded rows at once. If a row breaks a
				// constraint this throws, the empty catch absorbs it, and the value lists and
				// AcceptChanges below are skipped.
				objDatasetSystemConf.EnforceConstraints = true;

				this.initValueLists();

				// Marks every loaded row as unchanged, so hasChanged reports only edits made after
				// this point.
				objDatasetSystemConf.AcceptChanges();
			}
			catch (Exception)
			{
			}
			finally
			{
				// lastOpen now means the connection was opened here, so only a connection this
				// method opened gets closed.
				if( lastOpen ) swDB.Close();
			}
		}

		/// <summary>
		/// Synchronisiert die 10K-Subinverter mit den Namen des Master-Inverters
		/// falls Subinverter noch nicht angelegt wurden, werden diese auch neu angelegt.
		/// </summary>
		private void sync10K()
		{
			// Keeps the three sub-inverter rows of every NT10K-series master in step with the
			// master. The first step collects the idInverterType values whose series is NT10K.
			DatasetSystemConf.tbsInverterTypeRow[] rows = (DatasetSystemConf.tbsInverterTypeRow[])objDatasetSystemConf.tbsInverterType.Select("idSeries = " + ((int)SERIES.NT10K).ToString());

			ArrayList al = new ArrayList();

			foreach (DatasetSystemConf.tbsInverterTypeRow ird in rows)
			{
				al.Add(ird.idInverterType);
			}

			ArrayList rowsM = new ArrayList();
			// CurrentRows leaves out deleted rows, whose field values cannot be read through the
			// typed accessors.
			foreach (DataRow dr in this.objDatasetSystemConf.tbcInverter.Select("", "", DataViewRowState.CurrentRows))
			{
				DatasetSystemConf.tbcInverterRow ir = (DatasetSystemConf.tbcInverterRow)dr;
				// Only masters are taken, that is rows of an NT10K type that have no parent.
				if( (al.Contains(ir.idInverterType)) && (ir["idParent"] == System.DBNull.Value) ) 
				{
					rowsM.Add(ir);
				}
			}

			foreach (DatasetSystemConf.tbcInverterRow ird in rowsM)
			{
				DatasetSystemConf.tbcInverterSubRow[] rowsS = (DatasetSystemConf.tbcInverterSubRow[])objDatasetSystemConf.tbcInverterSub.Select("idParent = " + ird.idInverter.ToString());

				// A master without sub rows gets three new ones numbered 1 to 3, all with the
				// master's address and type and named after the master. For example, master "WR
				// 05" gets "WR 05(1)", "WR 05(2)" and "WR 05(3)".
				if( rowsS.Length == 0 )
				{
					// subinverter noch nicht eingetragen, also einzeln anlegen
					for(byte i=1; i<=3; i++)
					{
						DatasetSystemConf.tbcInverterSubRow ds = objDatasetSystemConf.tbcInverterSub.NewtbcInverterSubRow();
						ds.idSystem = ird.idSystem;
						ds.idParent = ird.idInverter;
						ds.byteAddress = ird.byteAddress;
						ds.byteSubInverterNr = i;
						ds.idInverterType = ird.idInverterType;
						ds.strName = string.Format("{0}({1})", ird.strName, i);
						objDatasetSystemConf.tbcInverterSub.AddtbcInverterSubRow(ds);
					}
				}
				else 
				{
					// Existing sub rows keep their number but take the master's current address
					// and name. Renaming or readdressing a master therefore renames and
					// readdresses its subs on the next save.
					foreach (DatasetSystemConf.tbcInverterSubRow ds in rowsS)
					{
						ds.byteAddress = ird.byteAddress;
						ds.strName = string.Format("{0}({1})", ird.strName, ds.byteSubInverterNr);
					}
				}
			}
		}
		

		/// <summary>
		/// Speichert die Updates + Inserts im globalen Dataset in die DB
		/// </summary>
		private void saveDataset()
		{
			// Writes all pending system, location and inverter changes to the database. The
			// controls are first committed into the rows through EndCurrentEdit, updateSystem and
			// sync10K. Each table then goes through its own adapter, whose commands come from an
			// OleDbCommandBuilder.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// build command both adapters
			System.Data.OleDb.OleDbDataAdapter daL = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcLocation where 0=1", swDB.Connection); 
			// The "where 0=1" queries return no rows; these adapters only need the table schema
			// for their command builders.
			System.Data.OleDb.OleDbDataAdapter daS = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcSystem where 0=1", swDB.Connection); 
			System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is null", swDB.Connection);
			System.Data.OleDb.OleDbDataAdapter daISub = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is not null", swDB.Connection);

			// build command both adapters
			System.Data.OleDb.OleDbCommandBuilder cbL = new System.Data.OleDb.OleDbCommandBuilder(daL);
			System.Data.OleDb.OleDbCommandBuilder cbS = new System.Data.OleDb.OleDbCommandBuilder(daS);
			System.Data.OleDb.OleDbCommandBuilder cbI = new System.Data.OleDb.OleDbCommandBuilder(daI);
			System.Data.OleDb.OleDbCommandBuilder cbISub = new System.Data.OleDb.OleDbCommandBuilder(daISub);

			// fill
			try
			{
				// force end update
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].EndCurrentEdit();
				// Ends pending edits of bound controls such as edtSysName and edtDesc so their
				// values are in the rows before changes are collected.
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName].EndCurrentEdit();

				// update Systeminformations
				this.updateSystem();

				// synchronize name of 10k-subinverters with inverter name
				this.sync10K();

				// Constraints stay off while the RowUpdated handlers rewrite keys, because for a
				// moment child rows point at values that no parent row holds.
				objDatasetSystemConf.EnforceConstraints = false;

				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				daS.DeleteCommand = cbS.GetDeleteCommand();
				daS.UpdateCommand = cbS.GetUpdateCommand();
				daS.InsertCommand = cbS.GetInsertCommand();

				daL.DeleteCommand = cbL.GetDeleteCommand();
				daL.UpdateCommand = cbL.GetUpdateCommand();
				daL.InsertCommand = cbL.GetInsertCommand();

				// These handlers run after each row is written. On inserts they fetch the new
				// identity and rewrite the matching foreign keys in the other tables.
				daS.RowUpdating += new System.Data.OleDb.OleDbRowUpdatingEventHandler(daS_RowUpdating);
				daS.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daS_RowUpdated);
				daL.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daL_RowUpdated);

				daISub.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_SubRowUpdated);
				daI.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);

				daISub.DeleteCommand = cbISub.GetDeleteCommand();
				daISub.InsertCommand = cbISub.GetInsertCommand();
				daISub.UpdateCommand = cbISub.GetUpdateCommand();

				daI.InsertCommand = cbI.GetInsertCommand();
				daI.DeleteCommand = cbI.GetDeleteCommand();
				daI.UpdateCommand = cbI.GetUpdateCommand();

				// Locations are written before systems, so daL_RowUpdated has already given each
				// new system row its stored location's identity when tbcSystem is updated.
				daL.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName);
				objDatasetSystemConf.tbcLocation.AcceptChanges();

				// Systems are written before inverters, so daS_RowUpdated has already moved the
				// inverters of a new system to its stored idSystem.
				daS.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName);
				objDatasetSystemConf.tbcSystem.AcceptChanges();

				daISub.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverterSub.TableName);
				objDatasetSystemConf.tbcInverterSub.AcceptChanges();

				daI.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
				objDatasetSystemConf.tbcInverter.AcceptChanges();

				daS.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daS_RowUpdated);
				daL.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daL_RowUpdated);
				daISub.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_SubRowUpdated);
				daI.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);

				objDatasetSystemConf.EnforceConstraints = true;

				// Accepting the whole dataset also clears changes in tables that have no adapter
				// here, so hasChanged is false after a successful save.
				objDatasetSystemConf.AcceptChanges();
				// Refreshes the controls from the rows, which now carry database ids.
				this.updateDetails();
			}
			catch (Exception exc)
			{
				// On failure the error is shown and no rows are rejected. Rows not yet written
				// keep their pending state, so hasChanged still reports them.
				System.Windows.Forms.MessageBox.Show(this, Res["ErrorMessage.DataUpdateFailed"] + "\n" + exc.Message, 
					Res["ErrorMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				if( lastOpen ) swDB.Close();
			}
		}

		/// <summary>
		/// Sets the modem and default port by using the last created system with modem
		/// </summary>
		private void setDefaultModemPort()
		{
			// Copies the modem type and serial configuration of the newest system that uses a
			// modem, the one with the highest idSystem, into the current system. For example, if
			// systems 4 and 9 use modems, the values of system 9 are copied.
			string q = "SELECT idModemType, idSerConf from tbcSystem where idConnType = " + 
				((int)CONNECTION_TYPE.MODEM).ToString() + " order by idSystem DESC";

			DataSet ds = de.torrenix.ntmonitor.database.SWNTDBAccess.GetInstance().SQLQuery(q);

			if( ds.Tables[0].Rows.Count > 0 )
			{
				if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
				{
					DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
					DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

					drSys.idSerConf = Convert.ToInt32(ds.Tables[0].Rows[0]["idSerConf"]);
					drSys.idModemType = Convert.ToInt32(ds.Tables[0].Rows[0]["idModemType"]);
				}
			} 
			else
			{
				// When no system uses a modem yet, the lowest idModemType and idSerConf found in
				// their own tables are used instead.
				if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
				{
					q = "SELECT min(idModemType) from tbcModemType";
					int idModemType = (int)de.torrenix.ntmonitor.database.SWNTDBAccess.GetInstance().ExecuteScalar(q);

					q = "SELECT min(idSerConf) from tbcSerConf";
					int idSerConf = (int)de.torrenix.ntmonitor.database.SWNTDBAccess.GetInstance().ExecuteScalar(q);


					DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
					DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

					drSys["idSerConf"] = idSerConf;
					drSys["idModemType"] = idModemType;
				}
			}
		}

		/// <summary>
		/// Aktualisiert die Details
		/// </summary>
		private void updateDetails()
		{
			// Copies the current system row and its location into the controls that are not
			// data-bound; strName and strDesc are bound and refresh themselves. With no systems,
			// only the Information text changes before updateEnabled disables the tabs.
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			// update information
			this.Information = Res["AdminSystemDialog.Information.NoSystems"];

			if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
			{
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

				// update information
				this.Information = string.Format(Res["AdminSystemDialog.Information.SystemName"], drSys["strName"].ToString());

				// do location
				if( !(drSys["idLocation"] is System.DBNull) )
				{
					// The location is looked up in the loaded tbcLocation rows by the system's
					// idLocation.
					DatasetSystemConf.tbcLocationRow lr =
						objDatasetSystemConf.tbcLocation.FindByidLocation(drSys.idLocation);

					if( (lr != null)  )
					{
						this.edtStreetNr.Text = SWNTDBAccess.NZ(lr["strStreetNr"]);
						this.edtModemLine.Text = SWNTDBAccess.NZ(lr["strModemLine"]);
						this.edtVoiceLine.Text = SWNTDBAccess.NZ(lr["strVoiceLine"]);
						this.edtCode.Text = SWNTDBAccess.NZ(lr["strCode"]);
						this.edtCity.Text = SWNTDBAccess.NZ(lr["strCity"]);
						this.comboCountry.SelectedValue = lr.idCountry;
					} 
					else 
					{
						// A system whose location is not among the loaded rows gets empty address
						// fields and country id 81, the same id that setSystemNewDefaults gives
						// new locations.
						this.edtStreetNr.Text = "";
						this.edtModemLine.Text = "";
						this.edtVoiceLine.Text = "";
						this.edtCode.Text = "";
						this.edtCity.Text = "";
						this.comboCountry.SelectedValue = 81;
					}

				} 
				else 
				{
					this.edtStreetNr.Text = "";
					this.edtModemLine.Text = "";
					this.edtVoiceLine.Text = "";
					this.edtCode.Text = "";
					this.edtCity.Text = "";
					this.comboCountry.SelectedValue = 81;
				}

				// do ConnType
				if( !(drSys["idConnType"] is System.DBNull) )
				{
					// Only the DIRECT connection id checks radioDirect. Any other id found in
					// tbsConnType checks radioModem, and a missing or unknown id falls back to
					// direct.
					DatasetSystemConf.tbsConnTypeRow ctr = this.objDatasetSystemConf.tbsConnType.FindByidConnType(drSys.idConnType);

					if( ctr != null )
					{
						if( ctr.idConnType == (int)CONNECTION_TYPE.DIRECT ) 
						{
							this.radioDirect.Checked = true;
							this.radioModem.Checked = false;
						} 
						else 
						{
							this.radioDirect.Checked = false;
							this.radioModem.Checked = true;
						}
					} 
					else 
					{
						this.radioDirect.Checked = true;
						this.radioModem.Checked = false;
					}

				} 
				else 
				{
					this.radioDirect.Checked = true;
					this.radioModem.Checked = false;
				}

				// do MT
				if( this.radioModem.Checked  && (drSys["idModemType"] is System.DBNull) == false)
				{
					// The modem type combo and the modem line are editable only for a modem system
					// that already stores a modem type; otherwise they are disabled.
					this.comboModemType.SelectedValue = drSys.idModemType;
					this.comboModemType.Enabled = true;
					this.edtModemLine.Enabled = true;
				} 
				else 
				{
					this.comboModemType.SelectedValue = System.DBNull.Value;
					this.comboModemType.Enabled = false;
					this.edtModemLine.Enabled = false;
				}

				// do Port
				if( (drSys["idSerConf"] is System.DBNull) == false)
				{
					// The port combo follows idSerConf whatever the connection type is.
					this.comboPort.SelectedValue = drSys.idSerConf;
				} 
				else 
				{
					this.comboPort.SelectedValue = System.DBNull.Value;
				}
			}

			// Runs on every path, so the tab control's enabled state always follows the row count.
			this.updateEnabled();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container's components before the base form is disposed.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbcInverter", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idInverter");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idSystem");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strInfo");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("byteAddress", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strSerNr");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("strFWVersion");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idParent");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("byteSubInverterNr");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ugc11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("bIsHidden");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenue");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTAdminSystem));
			this.ultraTabPageControlSystem = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grpConnType = new Infragistics.Win.Misc.UltraGroupBox();
			this.radioModem = new System.Windows.Forms.RadioButton();
			this.radioDirect = new System.Windows.Forms.RadioButton();
			this.labModemType = new System.Windows.Forms.Label();
			this.labPort = new System.Windows.Forms.Label();
			this.comboModemType = new System.Windows.Forms.ComboBox();
			this.objDatasetSystemConf = new de.torrenix.ntmonitor.DatasetSystemConf();
			this.comboPort = new System.Windows.Forms.ComboBox();
			this.labStreetNr = new System.Windows.Forms.Label();
			this.labCode = new System.Windows.Forms.Label();
			this.labCity = new System.Windows.Forms.Label();
			this.comboCountry = new System.Windows.Forms.ComboBox();
			this.labSysName = new System.Windows.Forms.Label();
			this.labDesc = new System.Windows.Forms.Label();
			this.edtSysName = new System.Windows.Forms.TextBox();
			this.edtStreetNr = new System.Windows.Forms.TextBox();
			this.edtDesc = new System.Windows.Forms.TextBox();
			this.edtCode = new System.Windows.Forms.TextBox();
			this.labCountry = new System.Windows.Forms.Label();
			this.labModemNr = new System.Windows.Forms.Label();
			this.labVoice = new System.Windows.Forms.Label();
			this.edtCity = new System.Windows.Forms.TextBox();
			this.edtModemLine = new System.Windows.Forms.TextBox();
			this.edtVoiceLine = new System.Windows.Forms.TextBox();
			this.ultraTabPageControlInverter = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cmdCancelSearch = new System.Windows.Forms.Button();
			this.labPrefix = new System.Windows.Forms.Label();
			this.edtPrefix = new System.Windows.Forms.TextBox();
			this.cmdSearch = new System.Windows.Forms.Button();
			this.ugInverter = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.utcSysInv = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdDel = new System.Windows.Forms.Button();
			this.utAdmin = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ugbBackGround.SuspendLayout();
			this.ultraTabPageControlSystem.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpConnType)).BeginInit();
			this.grpConnType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objDatasetSystemConf)).BeginInit();
			this.ultraTabPageControlInverter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugInverter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utcSysInv)).BeginInit();
			this.utcSysInv.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.utAdmin)).BeginInit();
			this.SuspendLayout();
			// 
			// ugbBackGround
			// 
			this.ugbBackGround.Controls.Add(this.cmdSave);
			this.ugbBackGround.Controls.Add(this.cmdAdd);
			this.ugbBackGround.Controls.Add(this.cmdDel);
			this.ugbBackGround.Controls.Add(this.utcSysInv);
			this.ugbBackGround.Name = "ugbBackGround";
			this.ugbBackGround.Size = new System.Drawing.Size(528, 438);
			// 
			// ultraTabPageControlSystem
			// 
			this.ultraTabPageControlSystem.Controls.Add(this.grpConnType);
			this.ultraTabPageControlSystem.Controls.Add(this.labModemType);
			this.ultraTabPageControlSystem.Controls.Add(this.labPort);
			this.ultraTabPageControlSystem.Controls.Add(this.comboModemType);
			this.ultraTabPageControlSystem.Controls.Add(this.comboPort);
			this.ultraTabPageControlSystem.Controls.Add(this.labStreetNr);
			this.ultraTabPageControlSystem.Controls.Add(this.labCode);
			this.ultraTabPageControlSystem.Controls.Add(this.labCity);
			this.ultraTabPageControlSystem.Controls.Add(this.comboCountry);
			this.ultraTabPageControlSystem.Controls.Add(this.labSysName);
			this.ultraTabPageControlSystem.Controls.Add(this.labDesc);
			this.ultraTabPageControlSystem.Controls.Add(this.edtSysName);
			this.ultraTabPageControlSystem.Controls.Add(this.edtStreetNr);
			this.ultraTabPageControlSystem.Controls.Add(this.edtDesc);
			this.ultraTabPageControlSystem.Controls.Add(this.edtCode);
			this.ultraTabPageControlSystem.Controls.Add(this.labCountry);
			this.ultraTabPageControlSystem.Controls.Add(this.labModemNr);
			this.ultraTabPageControlSystem.Controls.Add(this.labVoice);
			this.ultraTabPageControlSystem.Controls.Add(this.edtCity);
			this.ultraTabPageControlSystem.Controls.Add(this.edtModemLine);
			this.ultraTabPageControlSystem.Controls.Add(this.edtVoiceLine);
			this.ultraTabPageControlSystem.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControlSystem.Name = "ultraTabPageControlSystem";
			this.ultraTabPageControlSystem.Size = new System.Drawing.Size(484, 350);
			// 
			// grpConnType
			// 
			this.grpConnType.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
			this.grpConnType.Controls.Add(this.radioModem);
			this.grpConnType.Controls.Add(this.radioDirect);
			this.grpConnType.Location = new System.Drawing.Point(16, 216);
			this.grpConnType.Name = "grpConnType";
			this.grpConnType.Size = new System.Drawing.Size(200, 120);
			this.grpConnType.SupportThemes = false;
			this.grpConnType.TabIndex = 70;
			this.grpConnType.Text = "Verbindungstyp";
			// 
			// radioModem
			// 
			this.radioModem.Location = new System.Drawing.Point(16, 56);
			this.radioModem.Name = "radioModem";
			this.radioModem.Size = new System.Drawing.Size(160, 24);
			this.radioModem.TabIndex = 1;
			this.radioModem.Text = "Modem";
			this.radioModem.Click += new System.EventHandler(this.radioModem_Click);
			// 
			// radioDirect
			// 
			this.radioDirect.Location = new System.Drawing.Point(16, 32);
			this.radioDirect.Name = "radioDirect";
			this.radioDirect.Size = new System.Drawing.Size(160, 24);
			this.radioDirect.TabIndex = 0;
			this.radioDirect.Text = "Direkt";
			this.radioDirect.Click += new System.EventHandler(this.radioDirect_Click);
			// 
			// labModemType
			// 
			this.labModemType.AutoSize = true;
			this.labModemType.BackColor = System.Drawing.Color.Transparent;
			this.labModemType.Location = new System.Drawing.Point(232, 256);
			this.labModemType.Name = "labModemType";
			this.labModemType.Size = new System.Drawing.Size(42, 16);
			this.labModemType.TabIndex = 69;
			this.labModemType.Text = "Modem";
			this.labModemType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labPort
			// 
			this.labPort.AutoSize = true;
			this.labPort.BackColor = System.Drawing.Color.Transparent;
			this.labPort.Location = new System.Drawing.Point(232, 216);
			this.labPort.Name = "labPort";
			this.labPort.Size = new System.Drawing.Size(25, 16);
			this.labPort.TabIndex = 68;
			this.labPort.Text = "Port";
			this.labPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboModemType
			// 
			this.comboModemType.DataSource = this.objDatasetSystemConf.tbcModemType;
			this.comboModemType.DisplayMember = "strModemName";
			this.comboModemType.DropDownWidth = 248;
			this.comboModemType.Location = new System.Drawing.Point(232, 272);
			this.comboModemType.Name = "comboModemType";
			this.comboModemType.Size = new System.Drawing.Size(216, 21);
			this.comboModemType.TabIndex = 9;
			this.comboModemType.ValueMember = "idModemType";
			// 
			// objDatasetSystemConf
			// 
			this.objDatasetSystemConf.DataSetName = "DatasetSystemConf";
			this.objDatasetSystemConf.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// comboPort
			// 
			this.comboPort.DataSource = this.objDatasetSystemConf.tbcSerConf;
			this.comboPort.DisplayMember = "strName";
			this.comboPort.Location = new System.Drawing.Point(232, 232);
			this.comboPort.Name = "comboPort";
			this.comboPort.Size = new System.Drawing.Size(216, 21);
			this.comboPort.TabIndex = 8;
			this.comboPort.ValueMember = "idSerConf";
			// 
			// labStreetNr
			// 
			this.labStreetNr.AutoSize = true;
			this.labStreetNr.BackColor = System.Drawing.Color.Transparent;
			this.labStreetNr.Location = new System.Drawing.Point(32, 64);
			this.labStreetNr.Name = "labStreetNr";
			this.labStreetNr.Size = new System.Drawing.Size(38, 16);
			this.labStreetNr.TabIndex = 62;
			this.labStreetNr.Text = "Straße";
			this.labStreetNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labCode
			// 
			this.labCode.AutoSize = true;
			this.labCode.BackColor = System.Drawing.Color.Transparent;
			this.labCode.Location = new System.Drawing.Point(32, 112);
			this.labCode.Name = "labCode";
			this.labCode.Size = new System.Drawing.Size(25, 16);
			this.labCode.TabIndex = 63;
			this.labCode.Text = "PLZ";
			this.labCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labCity
			// 
			this.labCity.AutoSize = true;
			this.labCity.BackColor = System.Drawing.Color.Transparent;
			this.labCity.Location = new System.Drawing.Point(128, 112);
			this.labCity.Name = "labCity";
			this.labCity.Size = new System.Drawing.Size(20, 16);
			this.labCity.TabIndex = 64;
			this.labCity.Text = "Ort";
			this.labCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboCountry
			// 
			this.comboCountry.DataSource = this.objDatasetSystemConf.tbsCountry;
			this.comboCountry.DisplayMember = "strCountryName";
			this.comboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCountry.Location = new System.Drawing.Point(304, 32);
			this.comboCountry.Name = "comboCountry";
			this.comboCountry.Size = new System.Drawing.Size(144, 21);
			this.comboCountry.TabIndex = 1;
			this.comboCountry.ValueMember = "idCountry";
			// 
			// labSysName
			// 
			this.labSysName.AutoSize = true;
			this.labSysName.BackColor = System.Drawing.Color.Transparent;
			this.labSysName.Location = new System.Drawing.Point(32, 16);
			this.labSysName.Name = "labSysName";
			this.labSysName.Size = new System.Drawing.Size(42, 16);
			this.labSysName.TabIndex = 7;
			this.labSysName.Text = "System";
			this.labSysName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labDesc
			// 
			this.labDesc.AutoSize = true;
			this.labDesc.BackColor = System.Drawing.Color.Transparent;
			this.labDesc.Location = new System.Drawing.Point(32, 160);
			this.labDesc.Name = "labDesc";
			this.labDesc.Size = new System.Drawing.Size(74, 16);
			this.labDesc.TabIndex = 5;
			this.labDesc.Text = "Beschreibung";
			this.labDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edtSysName
			// 
			this.edtSysName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.objDatasetSystemConf, "tbcSystem.strName"));
			this.edtSysName.Location = new System.Drawing.Point(32, 32);
			this.edtSysName.Name = "edtSysName";
			this.edtSysName.Size = new System.Drawing.Size(208, 20);
			this.edtSysName.TabIndex = 0;
			this.edtSysName.Text = "";
			// 
			// edtStreetNr
			// 
			this.edtStreetNr.Location = new System.Drawing.Point(32, 80);
			this.edtStreetNr.Name = "edtStreetNr";
			this.edtStreetNr.Size = new System.Drawing.Size(208, 20);
			this.edtStreetNr.TabIndex = 2;
			this.edtStreetNr.Text = "";
			// 
			// edtDesc
			// 
			this.edtDesc.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.objDatasetSystemConf, "tbcSystem.strDesc"));
			this.edtDesc.Location = new System.Drawing.Point(128, 160);
			this.edtDesc.Multiline = true;
			this.edtDesc.Name = "edtDesc";
			this.edtDesc.Size = new System.Drawing.Size(320, 41);
			this.edtDesc.TabIndex = 6;
			this.edtDesc.Text = "";
			// 
			// edtCode
			// 
			this.edtCode.Location = new System.Drawing.Point(32, 128);
			this.edtCode.Name = "edtCode";
			this.edtCode.Size = new System.Drawing.Size(64, 20);
			this.edtCode.TabIndex = 4;
			this.edtCode.Text = "";
			// 
			// labCountry
			// 
			this.labCountry.AutoSize = true;
			this.labCountry.BackColor = System.Drawing.Color.Transparent;
			this.labCountry.Location = new System.Drawing.Point(304, 16);
			this.labCountry.Name = "labCountry";
			this.labCountry.Size = new System.Drawing.Size(29, 16);
			this.labCountry.TabIndex = 55;
			this.labCountry.Text = "Land";
			this.labCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labModemNr
			// 
			this.labModemNr.AutoSize = true;
			this.labModemNr.BackColor = System.Drawing.Color.Transparent;
			this.labModemNr.Location = new System.Drawing.Point(232, 296);
			this.labModemNr.Name = "labModemNr";
			this.labModemNr.Size = new System.Drawing.Size(110, 16);
			this.labModemNr.TabIndex = 56;
			this.labModemNr.Text = "Modemanschluss Nr.";
			this.labModemNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labVoice
			// 
			this.labVoice.AutoSize = true;
			this.labVoice.BackColor = System.Drawing.Color.Transparent;
			this.labVoice.Location = new System.Drawing.Point(304, 64);
			this.labVoice.Name = "labVoice";
			this.labVoice.Size = new System.Drawing.Size(84, 16);
			this.labVoice.TabIndex = 57;
			this.labVoice.Text = "Telefonnummer";
			this.labVoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edtCity
			// 
			this.edtCity.Location = new System.Drawing.Point(128, 128);
			this.edtCity.Name = "edtCity";
			this.edtCity.Size = new System.Drawing.Size(112, 20);
			this.edtCity.TabIndex = 5;
			this.edtCity.Text = "";
			// 
			// edtModemLine
			// 
			this.edtModemLine.Location = new System.Drawing.Point(232, 312);
			this.edtModemLine.Name = "edtModemLine";
			this.edtModemLine.Size = new System.Drawing.Size(216, 20);
			this.edtModemLine.TabIndex = 10;
			this.edtModemLine.Text = "";
			// 
			// edtVoiceLine
			// 
			this.edtVoiceLine.Location = new System.Drawing.Point(304, 80);
			this.edtVoiceLine.Name = "edtVoiceLine";
			this.edtVoiceLine.Size = new System.Drawing.Size(144, 20);
			this.edtVoiceLine.TabIndex = 3;
			this.edtVoiceLine.Text = "";
			// 
			// ultraTabPageControlInverter
			// 
			this.ultraTabPageControlInverter.Controls.Add(this.cmdCancelSearch);
			this.ultraTabPageControlInverter.Controls.Add(this.labPrefix);
			this.ultraTabPageControlInverter.Controls.Add(this.edtPrefix);
			this.ultraTabPageControlInverter.Controls.Add(this.cmdSearch);
			this.ultraTabPageControlInverter.Controls.Add(this.ugInverter);
			this.ultraTabPageControlInverter.Location = new System.Drawing.Point(2, 24);
			this.ultraTabPageControlInverter.Name = "ultraTabPageControlInverter";
			this.ultraTabPageControlInverter.Size = new System.Drawing.Size(484, 350);
			// 
			// cmdCancelSearch
			// 
			this.cmdCancelSearch.Enabled = false;
			this.cmdCancelSearch.Location = new System.Drawing.Point(344, 312);
			this.cmdCancelSearch.Name = "cmdCancelSearch";
			this.cmdCancelSearch.Size = new System.Drawing.Size(112, 23);
			this.cmdCancelSearch.TabIndex = 9;
			this.cmdCancelSearch.Text = "Suche abbrechen";
			this.cmdCancelSearch.Click += new System.EventHandler(this.cmdCancelSearch_Click);
			// 
			// labPrefix
			// 
			this.labPrefix.AutoSize = true;
			this.labPrefix.BackColor = System.Drawing.Color.Transparent;
			this.labPrefix.Location = new System.Drawing.Point(16, 264);
			this.labPrefix.Name = "labPrefix";
			this.labPrefix.Size = new System.Drawing.Size(168, 16);
			this.labPrefix.TabIndex = 8;
			this.labPrefix.Text = "Die Inverternamen beginnen mit:";
			this.labPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edtPrefix
			// 
			this.edtPrefix.Location = new System.Drawing.Point(16, 280);
			this.edtPrefix.MaxLength = 3;
			this.edtPrefix.Name = "edtPrefix";
			this.edtPrefix.Size = new System.Drawing.Size(160, 20);
			this.edtPrefix.TabIndex = 2;
			this.edtPrefix.Text = "WR ";
			// 
			// cmdSearch
			// 
			this.cmdSearch.Location = new System.Drawing.Point(344, 280);
			this.cmdSearch.Name = "cmdSearch";
			this.cmdSearch.Size = new System.Drawing.Size(112, 23);
			this.cmdSearch.TabIndex = 1;
			this.cmdSearch.Text = "Inverter Suchen";
			this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
			// 
			// ugInverter
			// 
			this.utAdmin.SetContextMenuUltra(this.ugInverter, "ContextMenue");
			this.ugInverter.DataSource = this.objDatasetSystemConf.tbcInverter;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ugInverter.DisplayLayout.Appearance = appearance9;
			ugc1.Header.VisiblePosition = 0;
			ugc1.Hidden = true;
			ugc2.Header.VisiblePosition = 1;
			ugc2.Hidden = true;
			ugc3.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc3.Header.VisiblePosition = 4;
			ugc3.Width = 65;
			ugc4.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc4.Header.VisiblePosition = 3;
			ugc4.Width = 69;
			ugc5.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc5.Header.VisiblePosition = 5;
			ugc5.Width = 69;
			ugc6.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc6.Header.VisiblePosition = 2;
			ugc6.Width = 61;
			ugc7.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			ugc7.Header.VisiblePosition = 6;
			ugc7.Width = 69;
			ugc8.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			ugc8.Header.VisiblePosition = 7;
			ugc8.Width = 69;
			ugc9.Header.VisiblePosition = 8;
			ugc9.Hidden = true;
			ugc10.Header.VisiblePosition = 9;
			ugc10.Hidden = true;
			ugc11.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			ugc11.Header.VisiblePosition = 10;
			ugc11.Width = 52;
			ultraGridBand1.Columns.AddRange(new object[] {
																	 ugc1,
																	 ugc2,
																	 ugc3,
																	 ugc4,
																	 ugc5,
																	 ugc6,
																	 ugc7,
																	 ugc8,
																	 ugc9,
																	 ugc10,
																	 ugc11});
			this.ugInverter.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ugInverter.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugInverter.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.BorderColor = System.Drawing.SystemColors.Window;
			this.ugInverter.DisplayLayout.GroupByBox.Appearance = appearance1;
			appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugInverter.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
			this.ugInverter.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugInverter.DisplayLayout.GroupByBox.Hidden = true;
			appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance3.BackColor2 = System.Drawing.SystemColors.Control;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugInverter.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
			this.ugInverter.DisplayLayout.MaxColScrollRegions = 1;
			this.ugInverter.DisplayLayout.MaxRowScrollRegions = 1;
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ugInverter.DisplayLayout.Override.ActiveCellAppearance = appearance4;
			appearance5.BackColor = System.Drawing.SystemColors.Highlight;
			appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ugInverter.DisplayLayout.Override.ActiveRowAppearance = appearance5;
			this.ugInverter.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ugInverter.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance6.BackColor = System.Drawing.SystemColors.Window;
			this.ugInverter.DisplayLayout.Override.CardAreaAppearance = appearance6;
			appearance7.BorderColor = System.Drawing.Color.Silver;
			appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ugInverter.DisplayLayout.Override.CellAppearance = appearance7;
			this.ugInverter.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.ugInverter.DisplayLayout.Override.CellPadding = 0;
			appearance8.BackColor = System.Drawing.SystemColors.Control;
			appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance8.BorderColor = System.Drawing.SystemColors.Window;
			this.ugInverter.DisplayLayout.Override.GroupByRowAppearance = appearance8;
			appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
			this.ugInverter.DisplayLayout.Override.HeaderAppearance = appearance10;
			this.ugInverter.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugInverter.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this.ugInverter.DisplayLayout.Override.RowAppearance = appearance11;
			this.ugInverter.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ugInverter.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.ugInverter.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ugInverter.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ugInverter.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ugInverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ugInverter.Location = new System.Drawing.Point(8, 32);
			this.ugInverter.Name = "ugInverter";
			this.ugInverter.Size = new System.Drawing.Size(456, 208);
			this.ugInverter.TabIndex = 0;
			this.ugInverter.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
			this.ugInverter.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.ugInverter_AfterRowUpdate);
			this.ugInverter.BeforeRowUpdate += new Infragistics.Win.UltraWinGrid.CancelableRowEventHandler(this.ugInverter_BeforeRowUpdate);
			this.ugInverter.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.ugInverter_BeforeCellUpdate);
			// 
			// utcSysInv
			// 
			this.utcSysInv.Controls.Add(this.ultraTabSharedControlsPage1);
			this.utcSysInv.Controls.Add(this.ultraTabPageControlSystem);
			this.utcSysInv.Controls.Add(this.ultraTabPageControlInverter);
			this.utcSysInv.Location = new System.Drawing.Point(16, 16);
			this.utcSysInv.Name = "utcSysInv";
			this.utcSysInv.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.utcSysInv.Size = new System.Drawing.Size(488, 376);
			this.utcSysInv.TabIndex = 0;
			ultraTab1.Key = "System";
			ultraTab1.TabPage = this.ultraTabPageControlSystem;
			ultraTab1.Text = "System";
			ultraTab2.Key = "Inverter";
			ultraTab2.TabPage = this.ultraTabPageControlInverter;
			ultraTab2.Text = "Inverter";
			this.utcSysInv.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																								ultraTab1,
																								ultraTab2});
			this.utcSysInv.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.utcSysInv_ActiveTabChanged);
			this.utcSysInv.ActiveTabChanging += new Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventHandler(this.utcSysInv_ActiveTabChanging);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(484, 350);
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(408, 408);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(78, 23);
			this.cmdSave.TabIndex = 51;
			this.cmdSave.Text = "&Schließen";
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdAdd
			// 
			this.cmdAdd.Location = new System.Drawing.Point(40, 408);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(78, 23);
			this.cmdAdd.TabIndex = 48;
			this.cmdAdd.Text = "Hin&zufügen";
			this.cmdAdd.Visible = false;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// cmdDel
			// 
			this.cmdDel.Location = new System.Drawing.Point(136, 408);
			this.cmdDel.Name = "cmdDel";
			this.cmdDel.Size = new System.Drawing.Size(78, 23);
			this.cmdDel.TabIndex = 49;
			this.cmdDel.Text = "&Löschen";
			this.cmdDel.Visible = false;
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			// 
			// utAdmin
			// 
			this.utAdmin.AlwaysShowFullMenus = true;
			this.utAdmin.DesignerFlags = 1;
			this.utAdmin.DockWithinContainer = this;
			this.utAdmin.ShowFullMenusDelay = 500;
			popupMenuTool1.SharedProps.Caption = "ContextMenue";
			popupMenuTool1.SharedProps.Category = "Inverter";
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								buttonTool1});
			buttonTool2.SharedProps.Caption = "Löschen";
			buttonTool2.SharedProps.Category = "Inverter";
			buttonTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			this.utAdmin.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  popupMenuTool1,
																							  buttonTool2});
			this.utAdmin.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utAdmin_ToolClick);
			// 
			// _SWNTDBAdminBase_Toolbars_Dock_Area_Left
			// 
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.Name = "_SWNTDBAdminBase_Toolbars_Dock_Area_Left";
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 438);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.utAdmin;
			// 
			// _SWNTDBAdminBase_Toolbars_Dock_Area_Right
			// 
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(528, 0);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.Name = "_SWNTDBAdminBase_Toolbars_Dock_Area_Right";
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 438);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.utAdmin;
			// 
			// _SWNTDBAdminBase_Toolbars_Dock_Area_Top
			// 
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.Name = "_SWNTDBAdminBase_Toolbars_Dock_Area_Top";
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(528, 0);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.utAdmin;
			// 
			// _SWNTDBAdminBase_Toolbars_Dock_Area_Bottom
			// 
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 438);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.Name = "_SWNTDBAdminBase_Toolbars_Dock_Area_Bottom";
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(528, 0);
			this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utAdmin;
			// 
			// SWNTAdminSystem
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 471);
			this.Controls.Add(this._SWNTDBAdminBase_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._SWNTDBAdminBase_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._SWNTDBAdminBase_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SWNTAdminSystem";
			this.Text = "Systeme einrichten";
			this.TopMost = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SWNTAdminSystem_Closing);
			this.Load += new System.EventHandler(this.SWNTAdminSystem_Load);
			this.Controls.SetChildIndex(this._SWNTDBAdminBase_Toolbars_Dock_Area_Bottom, 0);
			this.Controls.SetChildIndex(this._SWNTDBAdminBase_Toolbars_Dock_Area_Top, 0);
			this.Controls.SetChildIndex(this._SWNTDBAdminBase_Toolbars_Dock_Area_Right, 0);
			this.Controls.SetChildIndex(this._SWNTDBAdminBase_Toolbars_Dock_Area_Left, 0);
			this.Controls.SetChildIndex(this.ugbBackGround, 0);
			this.ugbBackGround.ResumeLayout(false);
			this.ultraTabPageControlSystem.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpConnType)).EndInit();
			this.grpConnType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objDatasetSystemConf)).EndInit();
			this.ultraTabPageControlInverter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugInverter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utcSysInv)).EndInit();
			this.utcSysInv.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utAdmin)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Localizes the captions and registers the grid value list that initValueLists fills. It
		/// then loads the data and positions on the start system with navigator events off, so the
		/// initial positioning does not start the navigator's copy-and-save logic.
		/// </summary>
		private void SWNTAdminSystem_Load(object sender, System.EventArgs e)
		{
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			// set captions to ressources
			this.Text = Res["AdminSystemDialog.Title"];

			this.labSysName.Text = Res["AdminSystemDialog.CaptionSystemName"];
			this.labCity.Text = Res["AdminSystemDialog.CaptionCity"];
			this.labCode.Text = Res["AdminSystemDialog.CaptionPLZ"];
			this.labCountry.Text = Res["AdminSystemDialog.CaptionCountry"];
			this.labStreetNr.Text = Res["AdminSystemDialog.CaptionStreet"];
			this.labDesc.Text = Res["AdminSystemDialog.CaptionDesc"];
			this.labModemNr.Text = Res["AdminSystemDialog.CaptionModemLine"];
			this.labModemType.Text = Res["AdminSystemDialog.ModemType"];
			this.labPort.Text = Res["AdminSystemDialog.Port"];
			this.labVoice.Text = Res["AdminSystemDialog.CaptionVoiceLine"];

			this.cmdSave.Text = Res["AdminSystemDialog.ButtonClose"];
			this.cmdSearch.Text = Res["AdminSystemDialog.ButtonSearch"];
			this.cmdCancelSearch.Text = Res["AdminSystemDialog.ButtonCancelSearch"];

			this.radioDirect.Text = Res["AdminSystemDialog.ConnectionDirect"];
			this.radioModem.Text = Res["AdminSystemDialog.ConnectionModem"];

			this.labPrefix.Text = Res["AdminSystemDialog.CaptionNewInverterPrefix"];
			this.edtPrefix.Text = Res["AdminSystemDialog.NewInverterPrefix"];

			this.grpConnType.Text = Res["AdminSystemDialog.CaptionConnType"];

			this.utcSysInv.Tabs["System"].Text = Res["AdminSystemDialog.TabSystem"];
			this.utcSysInv.Tabs["Inverter"].Text = Res["AdminSystemDialog.TabInverter"];

			// initialize Dropdownlist for inverter the grid
			this.ugInverter.DisplayLayout.ValueLists.Add("idInverterType");

			Navigator.EventsEnabled = false;

			// The value list added just above must exist before this call, because fillDataset
			// fills it through initValueLists.
			this.fillDataset();
			this.gotoStart();

			Navigator.EventsEnabled = true;
		}

		/// <summary>
		/// set the cursor to the startposition
		/// </summary>
		private void gotoStart()
		{
			// Chooses the first system shown: a new one when StartNewSystem is set, the row with
			// StartSystem's id when one is given, and otherwise the first row.
			int rc = this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count;

			if( this.StartNewSystem )
			{
				this.addNewSystem();
			} 
			else if( this.StartSystem != -1 )
			{
				if( rc > 0 )
				{
					// Walks positions from 0 and stops at the matching id. For example, with three
					// systems and the target at position 1, positions 0 and 1 are visited. If no
					// row matches, the last row stays current.
					for(int i=0; i<rc; i++)
					{
						this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position = i;
						DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
						DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

						if( drSys.idSystem == this.StartSystem )
						{
							break;
						}
					}
				}
			} 
			else
			{
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position = 0;
			}

			// Brings the controls and the navigator in line with whichever row ended up current.
			this.updateDetails();
			this.updateNavigator();	
		}

		/// <summary>
		/// Enabled/disables the datafields and buttons 
		/// </summary>
		/// <returns></returns>
		private bool updateEnabled()
		{
			// Disables the whole tab control when there are no systems, so nothing can be edited
			// without a current row. The returned value is that same enabled state.
			bool state = false;

			if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
			{
				state = true;
			}

			this.utcSysInv.Enabled = state;
			return state;
		}


		/// <summary>
		/// has the dataset been changed?
		/// </summary>
		/// <returns></returns>
		private bool hasChanged()
		{
			// Scans every table, lookup tables included, and stops at the first one with pending
			// changes. GetChanges returns null for a table without any, which the null check
			// covers.
			bool rc = false;

			foreach (DataTable dt in objDatasetSystemConf.Tables)
			{
				DataTable dtChange = dt.GetChanges();

				if( (dtChange != null) && (dtChange.Rows.Count > 0) )
				{
					rc = true;
					break;
				}
			}

			return rc;
		}

		#region Events
		/// <summary>
		/// Change Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void dbNavigator_PosChanging(object sender, MelvaTia.DBNavigator.PosChangingEventArgs args)
		{
			// A move to a position above 0 first copies the controls into the current row. The
			// move is cancelled when validateUI rejects the modem number. Exceptions are only
			// written to the console.
			base.dbNavigator_PosChanging (sender, args);

			try
			{
				if( args.NewPos > 0 )
				{
					// update systeminformation
					this.updateSystem();

					// validate our UI
					args.Cancel = !this.validateUI();
				}
			} 
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Change Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void dbNavigator_PosChanged(object sender, MelvaTia.DBNavigator.PosChangedEventArgs args)
		{
			// After a move the controls show the new row. Edits copied in dbNavigator_PosChanging
			// for the previous row are then saved if anything is pending.
			base.dbNavigator_PosChanged (sender, args);

			// update details
			this.updateDetails();

			if( this.hasChanged() )
			{
				this.saveDataset();
			}
		}

		/// <summary>
		/// Aktualisiert die aktuelle Systeminformantion
		/// </summary>
		///  <returns> System ID</returns>
		private int updateSystem()
		{
			// Copies the unbound controls into the current system row and its location row, and
			// returns the system id, or -1 when there are no systems. Only rows in memory change;
			// saveDataset writes them.
			int idSys = -1;

			if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
			{
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

				idSys = drSys.idSystem;
				
				// save connection type
				drSys.idConnType = radioDirect.Checked ? (int)CONNECTION_TYPE.DIRECT : (int)CONNECTION_TYPE.MODEM;

				// save modemtype & modemline & port
				drSys["idModemType"] = SWNTDBAccess.NZ(this.comboModemType.SelectedValue, System.DBNull.Value);
				drSys["idSerConf"] = SWNTDBAccess.NZ(this.comboPort.SelectedValue, System.DBNull.Value);
				drSys.strName = this.edtSysName.Text.Trim();
				drSys.strDesc = this.edtDesc.Text.Trim();


				// The location row mirrors the system: its strName is the system name and its
				// strAdditional is the system description.
				DatasetSystemConf.tbcLocationRow dlr =
					objDatasetSystemConf.tbcLocation.FindByidLocation(drSys.idLocation);

				if( dlr != null )
				{
					dlr["idCountry"] = this.comboCountry.SelectedValue;
					dlr.strName = this.edtSysName.Text.Trim();
					dlr.strCity = this.edtCity.Text.Trim();
					dlr.strCode = this.edtCode.Text.Trim();
					dlr.strStreetNr = this.edtStreetNr.Text.Trim();
					dlr.strModemLine = this.edtModemLine.Text.Trim();
					dlr.strVoiceLine = this.edtVoiceLine.Text.Trim();
					dlr.strAdditional = this.edtDesc.Text.Trim();
				}
			}

			return idSys;
		}

		/// <summary>
		///	Setzt die Verbindungsart
		/// </summary>
		/// <param name="ct">Verbindungsart</param>
		private void setConnType(CONNECTION_TYPE ct)
		{
			// Writes only idConnType of the current row; the radio handlers call it after
			// updateSystem.
			if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
			{
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

				// save connection type
				drSys.idConnType = (int)ct;
			}
		}

		/// <summary>
		///	Rbtn Object
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioModem_Click(object sender, System.EventArgs e)
		{
			// The two radio buttons are kept opposite by hand. updateSystem runs before
			// setDefaultModemPort because it copies the combos into the row and would otherwise
			// overwrite the defaults set there.
			this.radioDirect.Checked = !this.radioModem.Checked;

			this.updateSystem();

			if( this.radioModem.Checked )
			{
				this.setConnType(CONNECTION_TYPE.MODEM);
				this.setDefaultModemPort();
			} else 
			{
				this.setConnType(CONNECTION_TYPE.DIRECT);
			}

			// Re-reads the row so the combos show the new values and the modem fields are enabled
			// or disabled to match.
			this.updateDetails();
		}

		/// <summary>
		///	Rbtn object
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioDirect_Click(object sender, System.EventArgs e)
		{
			// Does the same steps as radioModem_Click without the default lookup. The following
			// updateDetails disables the modem type and modem line.
			this.radioModem.Checked = !this.radioDirect.Checked;

			this.updateSystem();

			if( this.radioDirect.Checked )
			{
				this.setConnType(CONNECTION_TYPE.DIRECT);
			} else 
			{
				this.setConnType(CONNECTION_TYPE.MODEM);
			}

			this.updateDetails();
		}

		/// <summary>
		///	Findet einen passenden Neuen Systemnamen "Neues System 00001"
		/// </summary>
		/// <param name="baseName">Basisname</param>
		private string getNewSystemName(string baseName)
		{
			// Takes the most recently created system whose name starts with the base name, and
			// continues its numeric suffix. E.g. base "Neues System " with last name "Neues System
			// 00007" gives "Neues System 00008". With no match, or a suffix that is not a number,
			// the result is the base name plus "00001".
			string q = "select strName from tbcSystem where strName like '" + baseName + "%' ORDER by idSystem desc";
			// ExecuteScalar yields the first column of the first row, which with the descending
			// sort is the newest system whose name matches.
			object o = de.torrenix.ntmonitor.database.SWNTDBAccess.GetInstance().ExecuteScalar(q);
			string rc = baseName;

			int num = 1;

			if( o != null )
			{
				string s = o.ToString();

				if( s.Length > baseName.Length )
				{
					string vs = s.Substring(baseName.Length).Trim();

					int last;
					if( vs.Length > 0 && int.TryParse(vs, out last) )
					{
						num = last + 1;
					}
				}
			}

			// The counter is padded to five digits, so 8 becomes "00008"; values above 99999
			// simply get more digits.
			rc = string.Format("{0}{1:00000}", baseName, num);

			return rc.Trim();
		}


		/// <summary>
		///	Setzt die Defaults der neuen Systemdaten
		/// </summary>
		/// <param name="sr">Systemrecord</param>
		private void setSystemNewDefaults(DatasetSystemConf.tbcSystemRow sr)
		{
			// The location row is created first, because the system only stores its idLocation.
			// Until it is saved, that key is the one the dataset assigned; daL_RowUpdated later
			// replaces it with the database identity.
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			string s = Res["AdminSystemDialog.NewSystemPrefix"];

			DatasetSystemConf.tbcLocationRow ld = objDatasetSystemConf.tbcLocation.AddtbcLocationRow(this.getNewSystemName(s), "", "", "", "", 81, "", "", false);

			sr.idLocation = ld.idLocation;
			sr.idConnType = (int)CONNECTION_TYPE.DIRECT;

			// first in table is Default!
			if( objDatasetSystemConf.tbcSerConf.Rows.Count > 0 )
			{
				// The first tbcSerConf row becomes the default port; if none are loaded, idSerConf
				// is left unset.
				sr.idSerConf = Convert.ToInt32(objDatasetSystemConf.tbcSerConf.Rows[0]["idSerConf"]);
			}

			// The system and its location share the generated name.
			sr.strName = ld.strName;
			sr.bHidden = false;
		}

		/// <summary>
		///	Setzt die Defaults der Inverter
		/// </summary>
		/// <param name="ir">Inverter</param>
		private void setInverterNewDefaults(DatasetSystemConf.tbcInverterRow ir)
		{
			// The first tbsInverterType row is the default type. An empty type table makes Rows[0]
			// throw, which addNewInverter reports as a failed add.
			ir["idInverterType"] = this.objDatasetSystemConf.tbsInverterType.Rows[0]["idInverterType"];
			// The name is built from the address the caller stored; for example, prefix "WR " and
			// address 12 give "WR 12".
			ir["strName"] = string.Format("{0}{1:00}", this.edtPrefix.Text, ir.byteAddress);
			ir.bIsHidden = false;
			ir.byteAddress = 1;
		}

		/// <summary>
		///	Aktualisiert Datanavigator
		/// </summary>
		private void updateNavigator()
		{
			// Mirrors the binding manager into the base navigator, whose Pos counts from 1. When
			// rows were removed, the position is moved into the smaller range before the count
			// shrinks; otherwise the count grows before the position moves. For example, if the
			// last of five systems is deleted and the binding position is 3, Pos becomes 4 and
			// then Count becomes 4.
			int pmax = this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count;

			// update our navigator too
			if( (pmax < Navigator.Count) )
			{
				if( Navigator.Pos != (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position + 1) )
				{
					Navigator.Pos = (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position + 1);
				}

				if( Navigator.Count != this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count )
				{
					Navigator.Count = this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count;
				}
			}
			else
			{
				if( Navigator.Count != this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count )
				{
					Navigator.Count = this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count;
				}

				if( Navigator.Pos != (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position + 1) )
				{
					Navigator.Pos = (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Position + 1);
				}
			}
		}
		#endregion

		/// <summary>
		/// Fügt einem Inverter Sub-Inverter hinzu
		/// </summary>
		/// <param name="idInverter">ID des Inverters</param>
		private void addSubInverter(int idInverter)
		{
			// Creates the three sub-inverter rows of a master that has none and inserts them at
			// once through a sub-inverter adapter. daI_SubRowUpdated copies each new identity into
			// its row. The names are just "1", "2" and "3"; for NT10K masters, sync10K rewrites
			// them on the next save.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				DatasetSystemConf.tbcInverterRow drM = objDatasetSystemConf.tbcInverter.FindByidInverter(idInverter);
				DatasetSystemConf.tbcInverterSubRow[] rows = (DatasetSystemConf.tbcInverterSubRow[])objDatasetSystemConf.tbcInverterSub.Select("idParent = " + idInverter.ToString());

				if( rows.Length == 0 )
				{
					// subinverter noch nicht eingetragen, also einzeln anlegen, defaults ed
					for(byte i=1; i<=3; i++)
					{
						DatasetSystemConf.tbcInverterSubRow dr = objDatasetSystemConf.tbcInverterSub.NewtbcInverterSubRow();
						dr.idSystem = drM.idSystem;
						dr.idParent = drM.idInverter;
						dr.byteAddress = drM.byteAddress;
						dr.byteSubInverterNr = i;
						dr.idInverterType = drM.idInverterType;
						dr.strName = i.ToString();
						objDatasetSystemConf.tbcInverterSub.AddtbcInverterSubRow(dr);
					}

					System.Data.OleDb.OleDbDataAdapter daISub = new System.Data.OleDb.OleDbDataAdapter(
						"SELECT * FROM tbcInverter where idParent is not null",
						swDB.Connection);
					System.Data.OleDb.OleDbCommandBuilder cbISub = new System.Data.OleDb.OleDbCommandBuilder(daISub);

					daISub.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_SubRowUpdated);
					daISub.InsertCommand = cbISub.GetInsertCommand();

					// now update the sub-inverter table
					daISub.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverterSub.TableName);
					objDatasetSystemConf.tbcInverterSub.AcceptChanges();
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
			finally
			{
				if( lastOpen ) swDB.Close();
			}
		}
		/// <summary>
		/// Löscht den ausgewählten Inverter
		/// </summary>
		/// <param name="idInverter">ID zu löschender Inverter</param>
		private void deleteInverter(int idInverter)
		{
			// Asks for confirmation, then deletes the inverter's sub rows and the inverter itself.
			// Each group is written at once through its own adapter, which has only a delete
			// command. On any error, the pending changes of the whole dataset are rejected, not
			// only this deletion.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				DialogResult dr = MessageBox.Show(this, Res["UserQuestion.AllowDelete"], 
					Res["WarningMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.YesNo, 
					System.Windows.Forms.MessageBoxIcon.Question);

				if( dr == DialogResult.Yes )
				{
					objDatasetSystemConf.EnforceConstraints = false;

					DatasetSystemConf.tbcInverterRow ir = objDatasetSystemConf.tbcInverter.FindByidInverter(idInverter);

					if( ir != null )
					{
						// first try to delete possible sub inverters
						DatasetSystemConf.tbcInverterSubRow[] rows = (DatasetSystemConf.tbcInverterSubRow[])objDatasetSystemConf.tbcInverterSub.Select("idParent = " + idInverter.ToString());

						// The sub rows are removed from the database before their master.
						if( (rows != null) && (rows.Length > 0) )
						{
							for(int i=0; i<rows.Length; i++)
							{
								rows[i].Delete();
							}

							// update sub-inverter
							System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is not null", swDB.Connection);
							System.Data.OleDb.OleDbCommandBuilder cbI = new System.Data.OleDb.OleDbCommandBuilder(daI);
							daI.DeleteCommand = cbI.GetDeleteCommand();
							daI.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverterSub.TableName);
							objDatasetSystemConf.tbcInverterSub.AcceptChanges();
						}

						// now delete real inverter
						ir.Delete();

						// update inverter
						System.Data.OleDb.OleDbDataAdapter dan = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is null", swDB.Connection);
						System.Data.OleDb.OleDbCommandBuilder cbn = new System.Data.OleDb.OleDbCommandBuilder(dan);
						dan.DeleteCommand = cbn.GetDeleteCommand();
						dan.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
						objDatasetSystemConf.tbcInverter.AcceptChanges();
					}

					MessageBox.Show(this, Res["InfoMessage.DataDeleted"], 
						Res["InfoMessage.Title"],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Information);
				}
				// deleted.
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, Res["ErrorMessage.DataDeleteFailed"] + "\n" + exc.Message, 
					Res["ErrorMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
				// RejectChanges also undoes unsaved edits in every other table.
				objDatasetSystemConf.RejectChanges();
			}
			finally
			{
				if( lastOpen ) swDB.Close();
				// Constraints are turned on again in every case, also when the user answered No.
				objDatasetSystemConf.EnforceConstraints = true;
			}
		}

		/// <summary>
		/// Fügt einen neuen Inverter hinzu
		/// </summary>
		/// <param name="address">Inverteradresse</param>
		/// <returns>ID des erstellen Inverters</returns>
		private int addNewInverter(byte address)
		{
			// Inserts one top-level inverter for the current system and returns its database id,
			// or -1 if anything fails. daI_RowUpdated writes the identity into the row during
			// Update, which is why dr.idInverter holds the database value afterwards.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;
			int newInverterID = -1;

			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				this.objDatasetSystemConf.EnforceConstraints = false;

				// Commits pending edits of the system row before its idSystem is read.
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].EndCurrentEdit();
				
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;
				
				int idSys = drSys.idSystem;

				// save connection type
				DatasetSystemConf.tbcInverterRow dr = (DatasetSystemConf.tbcInverterRow)objDatasetSystemConf.tbcInverter.NewRow();

				dr.idSystem = idSys;
				dr.byteAddress = address;
				// Defaults are applied after idSystem and byteAddress are set, since the generated
				// name uses the address.
				this.setInverterNewDefaults(dr);
				objDatasetSystemConf.tbcInverter.AddtbcInverterRow(dr);

				System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is null", swDB.Connection);
				System.Data.OleDb.OleDbCommandBuilder cbI = new System.Data.OleDb.OleDbCommandBuilder(daI);

				daI.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
				daI.InsertCommand = cbI.GetInsertCommand();

				daI.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
				daI.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
				objDatasetSystemConf.tbcInverter.AcceptChanges();

				newInverterID = dr.idInverter;
			}
			catch (Exception )
			{
				MessageBox.Show(this, Res["ErrorMessage.DataAddFailed"], 
					Res["ErrorMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				if( lastOpen ) swDB.Close();
				this.objDatasetSystemConf.EnforceConstraints = true;
			}

			return newInverterID;
		}
		/// <summary>
		/// Löscht das aktuelle System
		/// </summary>
		private void deleteSystem()
		{
			// Deletes the current system with all its top-level inverters and its location rows,
			// then writes systems and locations. Each inverter goes through deleteInverter, which
			// asks its own question and writes its own deletion.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].EndCurrentEdit();

				DatasetSystemConf.tbcSystemRow dr = (this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current as DataRowView).Row as DatasetSystemConf.tbcSystemRow;

				if( dr != null )
				{
					DatasetSystemConf.tbcInverterRow[] rows = (DatasetSystemConf.tbcInverterRow[])objDatasetSystemConf.tbcInverter.Select("idSystem = " + dr.idSystem.ToString());

					if( (rows != null) && (rows.Length > 0) )
					{
						foreach (DatasetSystemConf.tbcInverterRow ird in rows)
						{
							this.deleteInverter(ird.idInverter);
						}
					}

					// The location id is read before Delete, because a deleted row's values can no
					// longer be read.
					int lidLocation = dr.idLocation;

					dr.Delete();

					DatasetSystemConf.tbcLocationRow[] rowsL = (DatasetSystemConf.tbcLocationRow[])objDatasetSystemConf.tbcLocation.Select("idLocation = " + lidLocation.ToString());

					if( (rowsL != null) && (rowsL.Length > 0) )
					{
						foreach (DatasetSystemConf.tbcLocationRow dlr in rowsL)
						{
							dlr.Delete();
						}
					}

					System.Data.OleDb.OleDbDataAdapter daS = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcSystem", swDB.Connection); 
					System.Data.OleDb.OleDbDataAdapter daL = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcLocation", swDB.Connection);

					System.Data.OleDb.OleDbCommandBuilder cbS = new System.Data.OleDb.OleDbCommandBuilder(daS);
					daS.InsertCommand = cbS.GetInsertCommand();
					daS.UpdateCommand = cbS.GetUpdateCommand();
					daS.DeleteCommand = cbS.GetDeleteCommand();

					System.Data.OleDb.OleDbCommandBuilder cbL = new System.Data.OleDb.OleDbCommandBuilder(daL);
					daL.InsertCommand = cbL.GetInsertCommand();
					daL.UpdateCommand = cbL.GetUpdateCommand();
					daL.DeleteCommand = cbL.GetDeleteCommand();

					// Systems are written before locations, the reverse of the order saveDataset
					// uses.
					daS.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName);
					daL.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName);

					objDatasetSystemConf.tbcSystem.AcceptChanges();
					objDatasetSystemConf.tbcLocation.AcceptChanges();
				}

			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
			finally
			{
				if( lastOpen ) swDB.Close();
			}
		}

		/// <summary>
		/// Erstellt neues System
		/// </summary>
		private void addNewSystem()
		{
			// Appends a new system through the binding manager so the new row becomes current,
			// then fills in its defaults. Location and system are written at once, in that order,
			// so daL_RowUpdated can give the system its stored location's identity and
			// daS_RowUpdated can give the system its own.
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			bool lastOpen = true;

			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			if( !swDB.Initialized )
			{
				System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
				string conn = (string)ar.GetValue("SWNTMonitor.DBConnection", typeof(string));
				swDB.InitInstance(conn);
			}

			// fill
			try
			{
				lastOpen = swDB.IsClosed;
				if( lastOpen ) swDB.Open();

				// Pending edits of the previous row are committed before AddNew moves to the new
				// one.
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].EndCurrentEdit();
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].AddNew();

				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;

				// set gravest defaults
				this.setSystemNewDefaults((DatasetSystemConf.tbcSystemRow)drv.Row);

				// update data in Gridview
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].EndCurrentEdit();
				// The row added through the binding manager becomes part of tbcSystem only once
				// its edit is ended, which must happen before Update collects the new rows.
				this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName].EndCurrentEdit();

				System.Data.OleDb.OleDbDataAdapter daS = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcSystem", swDB.Connection); 
				System.Data.OleDb.OleDbCommandBuilder cbS = new System.Data.OleDb.OleDbCommandBuilder(daS);

				System.Data.OleDb.OleDbDataAdapter daL = new System.Data.OleDb.OleDbDataAdapter("SELECT * from tbcLocation", swDB.Connection); 
				System.Data.OleDb.OleDbCommandBuilder cbL = new System.Data.OleDb.OleDbCommandBuilder(daL);

				daL.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daL_RowUpdated);
				daS.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daS_RowUpdated);

				daL.InsertCommand = cbL.GetInsertCommand();
				daL.UpdateCommand = cbL.GetUpdateCommand();
				daL.DeleteCommand = cbL.GetDeleteCommand();
				
				daS.InsertCommand = cbS.GetInsertCommand();
				daS.UpdateCommand = cbS.GetUpdateCommand();
				daS.DeleteCommand = cbL.GetDeleteCommand();

				daL.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcLocation.TableName); 
				daS.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName);

				daL.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daL_RowUpdated);
				daS.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daS_RowUpdated);

				// Accepting both tables after the writes marks the new rows as saved.
				objDatasetSystemConf.tbcLocation.AcceptChanges();
				objDatasetSystemConf.tbcSystem.AcceptChanges();

				// System hinzugefügt
				System.Windows.Forms.MessageBox.Show(this, Res["AdminSystemDialog.NewSystemAdded"], Res["InfoMessage.Title"]);
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(this, 
					Res["AdminSystemDialog.NewSystemFailed"] + "\n" + exc.Message, 
					Res["ErrorMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				if( lastOpen ) swDB.Close();
			}
		}

		/// <summary>
		/// Hinzufügen Dialog bestätigen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Both buttons are hidden in the designer. The action follows the active tab: a new
			// system on the system tab, otherwise addNewInverter with address 0.
			try
			{
				if( this.utcSysInv.ActiveTab.Key == "System" )
				{
					//nur in systemdialog
					this.addNewSystem();
					this.updateDetails();
					this.updateNavigator();
				}
				else
				{
					// nur im inverterfrontend
					this.addNewInverter(0);
					this.updateDetails();
					this.updateNavigator();
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// delete button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( this.utcSysInv.ActiveTab.Key == "System" )
				{
					this.deleteSystem();
					this.updateDetails();
					this.updateNavigator();
				}
				else
				{
					// Only the active grid row is deleted; with no active row nothing happens.
					UltraGridRow ur = this.ugInverter.DisplayLayout.ActiveRow;

					if( ur != null )
					{
						DatasetSystemConf.tbcInverterRow ir = (ur.ListObject as DataRowView).Row as DatasetSystemConf.tbcInverterRow;

						if( ir != null )
						{
							this.deleteInverter(ir.idInverter);
						}
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Close Dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			// The controls are copied into the row and saved before closing. After a successful
			// save nothing is pending, so SWNTAdminSystem_Closing does not ask about discarding.
			this.updateSystem();

			if( this.hasChanged() )
			{
				this.saveDataset();
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Nach Row Update können die temporären Locations neu verknüpft werden
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void daL_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			// darf nur beim insert und nicht test, da
			if( e.StatementType == System.Data.StatementType.Insert )
			{
				// The value read here is taken as the key the database gave the row just inserted.
				string q = "SELECT @@IDENTITY";
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(q);

				DatasetSystemConf.tbcLocationRow dlrA = (DatasetSystemConf.tbcLocationRow)e.Row;

				// Constraints are off while keys and foreign keys disagree, and the previous
				// setting is restored afterwards.
				bool oldEnforce = this.objDatasetSystemConf.EnforceConstraints;
				this.objDatasetSystemConf.EnforceConstraints = false;

				// System rows are patched first, while the location row still holds its old key to
				// compare with. For example, a location held as 3 and stored as 120 moves every
				// system with idLocation 3 to 120 before the location itself becomes 120.
				foreach (DatasetSystemConf.tbcSystemRow dsr in this.objDatasetSystemConf.tbcSystem.Rows)
				{
					if( dsr.idLocation == dlrA.idLocation )
					{
						dsr.idLocation = (int)o;
					}
				}

				dlrA.idLocation = (int)o;

				this.objDatasetSystemConf.EnforceConstraints = oldEnforce;
			}
		}

		/// <summary>
		/// update the inverter grid when change active window
		/// </summary>
		private void updateInverterGrid()
		{
			// refill inv grid
			if( this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Count > 0 )
			{
				// Binds the grid to a view of the current system's top-level inverters only; sub
				// rows and the inverters of other systems are not shown. The type column gets its
				// value list and drop-down style after every bind.
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

				DataView dv = new DataView(
					objDatasetSystemConf.tbcInverter,
					"idParent is null AND idSystem = " + drSys.idSystem.ToString(),
					"idSystem",
					DataViewRowState.CurrentRows);

				this.ugInverter.DataSource = dv;
				this.ugInverter.DataBind();
				this.ugInverter.DisplayLayout.Bands[0].Columns["idInverterType"].ValueList = 
					this.ugInverter.DisplayLayout.ValueLists["idInverterType"];

				this.ugInverter.DisplayLayout.Bands[0].Columns["idInverterType"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			} else 
			{
				this.ugInverter.DataSource = null;
				this.ugInverter.DataBind();
			}

			// Every column is resized to its visible content and kept single-line, also when the
			// grid is unbound.
			foreach (UltraGridColumn ugc in this.ugInverter.DisplayLayout.Bands[0].Columns)
			{
				ugc.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
				ugc.PerformAutoResize(PerformAutoSizeType.VisibleRows);
				ugc.CellMultiLine = DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// System/Inverter Tabs changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void utcSysInv_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
		{
			// Switching to the inverter tab hides and disables the navigator so the system cannot
			// change while its inverters are edited. Pending system edits are copied and saved
			// before the grid is rebuilt for the current system.
			if( e.Tab.Key == "Inverter" )
			{
				this.Navigator.Enabled = false;
				this.ShowNavigator(false);

				this.updateSystem();

				if( this.hasChanged() )
				{
					this.saveDataset();
				}

				this.updateInverterGrid();
			}
			else
			{
				// Back on the system tab, navigation is allowed again.
				this.Navigator.Enabled = true;
				this.ShowNavigator(true);
			}
		}

		/// <summary>
		/// Einfügen erfolgt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void daS_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			// darf nur beim insert und nicht test, da
			if( e.StatementType == System.Data.StatementType.Insert )
			{
				string q = "SELECT @@IDENTITY";
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(q);

				DatasetSystemConf.tbcSystemRow dsrA = (DatasetSystemConf.tbcSystemRow)e.Row;

				bool oldEnforce = this.objDatasetSystemConf.EnforceConstraints;
				this.objDatasetSystemConf.EnforceConstraints = false;

				// Inverter rows of the new system are moved from its in-memory id to the stored
				// one before the system row itself changes, the same order daL_RowUpdated uses.
				foreach (DatasetSystemConf.tbcInverterRow dir in this.objDatasetSystemConf.tbcInverter.Rows)
				{
					if( dir.idSystem == dsrA.idSystem )
					{
						dir.idSystem = (int)o;
					}
				}

				dsrA.idSystem = (int)o;

				this.objDatasetSystemConf.EnforceConstraints = oldEnforce;
			}
		}

		/// <summary>
		/// Einfügen erfolgt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void daI_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			// darf nur beim insert und nicht test, da
			if( e.StatementType == System.Data.StatementType.Insert )
			{
				// Sub rows that point at the master's old id get the new id before the master
				// changes. Unlike the two handlers above, this one leaves EnforceConstraints as
				// the caller set it.
				string q = "SELECT @@IDENTITY";
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(q);

				System.Data.DataRow dir = e.Row;

				foreach (DatasetSystemConf.tbcInverterSubRow dis in this.objDatasetSystemConf.tbcInverterSub.Rows)
				{
					if( dis.idParent == Convert.ToInt32(dir["idInverter"]))
					{
						dis.idParent = (int)o;
					}
				}

				// neue IDNummer übernehmen
				dir["idInverter"] = o;
			}
		}

		/// <summary>
		/// Einfügen erfolgt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void daI_SubRowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			// darf nur beim insert und nicht test, da
			if( e.StatementType == System.Data.StatementType.Insert )
			{
				// Sub rows have no children, so only the row's own key is replaced, and a failure
				// to set it is ignored.
				string q = "SELECT @@IDENTITY";
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(q);

				try
				{
					System.Data.DataRow dir = e.Row;

					// neue IDNummer übernehmen
					dir["idInverter"] = o;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Verbindungsparameter prüfen evtl. Modemverbindung aufbauen
		/// </summary>
		/// <param name="invSystem"></param>
		private bool openSystemPort( SWNTInverterSystem invSystem)
		{
			// Shows the connect dialog for the system modally; only OK counts as a ready port.
			bool rc = false;

			SWNTConnectSystem dlgCon = new SWNTConnectSystem(invSystem);
			DialogResult dlgrcCon = dlgCon.ShowDialog();

			if( dlgrcCon == DialogResult.OK )
			{
				rc = true;
			}

			return rc;
		}

		/// <summary>
		///	Inverter updaten
		/// </summary>
		/// <param name="ir"></param>
		private void updateInverters(DatasetSystemConf.tbcInverterRow ir)
		{
			// Merges one inverter reported by the search into the dataset. An inverter already
			// stored under the same address in the searched system is updated in place; otherwise
			// addNewInverter inserts one and the found values are copied into it. Each path writes
			// the row at once and raises its counter. Exceptions go back to search_InverterFound.
			try
			{
				SWNTInverterSystem invSys = this.m_searchInverter.InvSystem;
				SWNTDBAccess swDB = SWNTDBAccess.GetInstance();

				// hole mir den Index des Inverters des zu suchenden Systems, evtl die ID übernehmen
				DatasetSystemConf.tbcInverterRow[] rows = 
					(DatasetSystemConf.tbcInverterRow[])objDatasetSystemConf.tbcInverter.Select("byteAddress = " + ir.byteAddress.ToString() + " AND idSystem = " + invSys.SystemID.ToString());

				if( (rows != null) && (rows.Length > 0) )
				{
					objDatasetSystemConf.EnforceConstraints = false;

					rows[0].idInverterType = ir.idInverterType;
					rows[0]["strFWVersion"] = ir["strFWVersion"];
					rows[0]["strSerNr"] = ir["strSerNr"];
					// The name is rebuilt from the prefix and the address, replacing any earlier
					// name; for example, "WR " and 3 give "WR 03".
					rows[0]["strName"] = string.Format("{0}{1:00}", this.edtPrefix.Text, ir["byteAddress"]);

					System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is null", swDB.Connection);
					System.Data.OleDb.OleDbCommandBuilder cbI = new System.Data.OleDb.OleDbCommandBuilder(daI);

					daI.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
					daI.UpdateCommand = cbI.GetUpdateCommand();

					daI.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
					daI.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
					objDatasetSystemConf.tbcInverter.AcceptChanges();

					objDatasetSystemConf.EnforceConstraints = true;

					this.m_InvertersChanged++;
				}
				else
				{
					// Inverter existiert noch nicht
					DatasetSystemConf.tbcInverterRow dr = null;

					int idNew = this.addNewInverter(ir.byteAddress);

					// addNewInverter returns -1 on failure, and then nothing is changed or
					// counted.
					if( idNew > -1 )
					{
						dr = objDatasetSystemConf.tbcInverter.FindByidInverter(idNew);

						if( dr != null )
						{
							objDatasetSystemConf.EnforceConstraints = false;

							dr.idInverterType = ir.idInverterType;
							dr["strFWVersion"] = ir["strFWVersion"];
							dr["strSerNr"] = ir["strSerNr"];
							dr.idSystem = invSys.SystemID;
							dr.byteAddress = ir.byteAddress;

							System.Data.OleDb.OleDbDataAdapter daI = new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM tbcInverter where idParent is null", swDB.Connection);
							System.Data.OleDb.OleDbCommandBuilder cbI = new System.Data.OleDb.OleDbCommandBuilder(daI);

							daI.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
							daI.InsertCommand = cbI.GetInsertCommand();
							daI.Update(this.objDatasetSystemConf, this.objDatasetSystemConf.tbcInverter.TableName);
							daI.RowUpdated -= new System.Data.OleDb.OleDbRowUpdatedEventHandler(daI_RowUpdated);
							objDatasetSystemConf.tbcInverter.AcceptChanges();

							objDatasetSystemConf.EnforceConstraints = true;
							m_InvertersAdded++;
						}
					}
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Prüft ob der Inverterprefix nicht schon vorhanden ist
		/// </summary>
		///  <returns>Präfix ist noch frei</returns>
		private bool checkInverterPrefix()
		{
			// Returns true when no inverter outside the current system has a name starting with
			// the prefix, compared in upper case. For example, prefix "WR " and a name "wr 01" in
			// another system give a count of 1 and false. Quotes in the prefix are doubled so it
			// stays a single SQL string literal.
			bool rc = false;

			DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
			DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

			int idSys = drSys.idSystem;
			string prefix = this.edtPrefix.Text;

			// The current system is excluded, so searching again with the prefix already used
			// there is allowed.
			string q = string.Format("SELECT COUNT(*) FROM tbcInverter i WHERE ucase(i.strName) like ucase('{0}%') and i.idSystem <> {1}", prefix.Replace("'", "''"), idSys);
			SWNTDBAccess swDB = SWNTDBAccess.GetInstance();
			object o = swDB.ExecuteScalar(q);

			if( Convert.ToInt32(SWNTDBAccess.NZ(o, 0)) == 0 )
			{
				rc = true;
			}
			
			return rc;
		}

		/// <summary>
		/// Sucht die Inverter und lädt die in die Verwaltung
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdSearch_Click(object sender, System.EventArgs e)
		{
			// Runs the inverter search for the current system. It checks the prefix, opens the
			// port through the connect dialog, and searches while updateInverters handles each
			// find. It then releases the searcher and the port and reports the counts.
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			this.updateSystem();

			if( this.checkInverterPrefix() )
			{ 
				DataRowView drv = (DataRowView)this.BindingContext[this.objDatasetSystemConf, this.objDatasetSystemConf.tbcSystem.TableName].Current;
				DatasetSystemConf.tbcSystemRow drSys = (DatasetSystemConf.tbcSystemRow)drv.Row;

				SWNTInverterSystem invSystem = null;
				System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;

				try
				{
					this.Information = Res["AdminSystemDialog.Information.InverterSearch"];

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				
					invSystem = new SWNTInverterSystem(drSys.idSystem);

					bool bPortReady = true;

					// Nachfragen ob Modemverbindung aufbauen soll evtl Kartenanzahl?
					bPortReady = this.openSystemPort(invSystem);
					if( bPortReady )
					{
						// register event
						this.m_searchInverter = new SWNTSearchInverter(
							invSystem,
							this);
						// Each inverter found raises this event during Search on the same thread,
						// which calls search_InverterFound.
						this.m_searchInverter.InverterFound += new SWNTSearchInverter.InverterFoundEventHandler(search_InverterFound);

						// rset counters
						this.m_InvertersAdded = 0;
						this.m_InvertersChanged = 0;

						// disable Buttons
						this.cmdSearch.Enabled = false;
						// For the duration of the search, the search and close buttons are
						// disabled and cancel is enabled. Search calls Application.DoEvents after
						// each address, which lets a click on cancel be processed.
						this.cmdCancelSearch.Enabled = true;
						this.cmdSave.Enabled = false;

						// Suche vorbereiten
						bPortReady = this.m_searchInverter.Search();
						this.m_searchInverter.InverterFound -= new SWNTSearchInverter.InverterFoundEventHandler(this.search_InverterFound);
					}
				}
				catch (Exception exc)
				{
					throw exc;
				}
				finally
				{
					// Runs after success or error alike: the searcher is disposed, the serial
					// connector is closed if still online, the system is disposed, and the buttons
					// and cursor are restored.
					if( this.m_searchInverter != null )
					{
						this.m_searchInverter.Dispose();
						this.m_searchInverter = null;
					}

					if( invSystem != null )
					{
						if( invSystem.SerialConnector.Online )
						{
							invSystem.SerialConnector.Close();
						}
						invSystem.Dispose();
					}

					this.cmdSearch.Enabled = true;
					this.cmdCancelSearch.Enabled = false;
					this.cmdSave.Enabled = true;

					System.Windows.Forms.Cursor.Current = c;
				}

				this.Progress = -1;

				// update Information
				this.Information = edtSysName.Text;

				// sync10K and the grid refresh run only when at least one inverter was added or
				// changed.
				if( (this.m_InvertersAdded > 0) ||  (this.m_InvertersChanged > 0) )
				{
					// 10k anpassen
					this.sync10K();

					// update Ivnerter Grid
					this.updateInverterGrid();
				}

				MessageBox.Show(this, string.Format(Res["AdminSystemDialog.Message.InverterAddedChanged"], this.m_InvertersAdded, this.m_InvertersChanged), 
					Res["InfoMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Information);
			}
			else 
			{
				// dialog that Inverterprefix already exists
				MessageBox.Show(this, string.Format(Res["ErrorMessage.DuplicateInverterPrefix"], this.m_InvertersAdded, this.m_InvertersChanged), 
					Res["ErrorMessage.Title"],					
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Lokalisiert einen SWNT_ERROR in String
		/// </summary>
		/// <param name="err">SWNT_ERROR</param>
		/// <returns>Lokalisierte Fehlermeldung</returns>
		private string localizedErrorMessage(SWNT_ERROR err)
		{
			// Returns the resource text for an error, or "" for ERROR_NONE and for errors without
			// a case. Any error other than ERROR_NONE also switches off DoOnlineData in the
			// monitor settings, even when no text is found.
			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			string errMessage = "";

			if( err != SWNT_ERROR.ERROR_NONE )
			{
				// disable online Data 
				SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;

				switch (err)
				{
					case SWNT_ERROR.ERROR_RX_EXCEPTION:
						errMessage = Res["Error.ERROR_RX_EXCEPTION"];
						break;
          
					case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED:
						errMessage = Res["Error.ERROR_COMMAND_EXECUTION_FAILED"];
						break;
          
					case SWNT_ERROR.ERROR_JOB_ABORTED:
						errMessage = Res["Error.ERROR_JOB_ABORTED"];
						break;
          
					case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED:
						errMessage = Res["Error.ERROR_MODEM_CONNECT_FAILED"];
						break;
          
					case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED:
						errMessage = Res["Error.ERROR_MODEM_NOT_CONNECTED"];
						break;
          
					case SWNT_ERROR.ERROR_PORT_NOT_OPEN:
						errMessage = Res["Error.ERROR_PORT_NOT_OPEN"];
						break;
          
					case SWNT_ERROR.ERROR_TIMEOUT:
						errMessage = Res["Error.ERROR_TIMEOUT"];
						break;
          
					case SWNT_ERROR.ERROR_INTERNAL:
						errMessage = Res["Error.ERROR_INTERNAL"];
						break;
          
					case SWNT_ERROR.ERROR_WRITE_DB:
						errMessage = Res["Error.ERROR_WRITE_DB"];
						break;
				}
			}

			return errMessage;
		}

		/// <summary>
		/// Beim schließen überprüfen ob Daten gespeichert werden sollen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SWNTAdminSystem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// UpdateData pushes a pending grid edit into the data source first, so it counts in
			// hasChanged. If anything is unsaved, the user must confirm discarding it, and any
			// answer but Yes keeps the form open. Nothing is saved here.
			this.ugInverter.UpdateData();

			if( this.hasChanged() )
			{
				SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

				string s1 = Res["UserQuestion.AllowAbortingChanges"];
				string s2 = Res["UserQuestion.AllowAbortingChangesTitle"];

				DialogResult dlgRes = MessageBox.Show(this,
					s1, s2,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if( dlgRes != DialogResult.Yes )
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Process address change wich is a little bit more complicated
		/// then normal write adr. commands without factory reset.
		/// Its needed to first write the address and then go online again
		/// because of the changed address.This is a very big bug in NT-Firmware.
		/// </summary>
		/// <param name="prot"></param>
		/// <param name="newAdr"></param>
		/// <param name="oldAdr"></param>
		/// <returns></returns>
		private bool doAddressChange(PROTOCOL prot, int idSystem, byte newAdr, byte oldAdr)
		{
			// Changes an inverter's bus address on the device. After the connect dialog, each
			// command from GetForWriteInverterAdr is sent in turn, and the inverter is then
			// queried at its new address with GET_OLV. A refused dialog, a failed send, an
			// exception or an incomplete query makes the result false. The outcome is also shown
			// to the user.
			bool rc = false;

			SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

			SWNTInverterSystem invSys = null;
			try
			{
				SWNTMonitor Mon = SWNTMonitor.GetInstance();

				// create new Inverter-System
				invSys = new SWNTInverterSystem(idSystem);

				// get the serial port
				SWComm comm = invSys.SerialConnector;

				rc = this.openSystemPort(invSys);

				if( rc )
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					// create job
					ArrayList al = SWNTCommandList.GetForWriteInverterAdr(prot, newAdr, oldAdr);

					// go change the address
					foreach (SWNTCommand sr in al)
					{
						// Each send waits up to DefaultTimeout times AddressChangeFactor, so 2000
						// and 5 give 10000, and CommandPause separates the commands. A failed send
						// or any exception stops the loop with false.
						try
						{
							// serialport ready?
							if( comm.IsError ) throw new SWNTException(SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED, "");

							// send command
							if( comm.Send(sr, comm.DefaultTimeout * Mon.MonitorSettings.AddressChangeFactor) )
							{
								// wait for answer
								comm.WaitOnEndSend();
								rc = true;
							} 
							else 
							{
								rc = false;
								break;
							}

							// wait a little bit
							Thread.Sleep(Mon.MonitorSettings.CommandPause);
						}
						catch(Exception )
						{
							rc = false;
							break;
						}
					}

					// query the inverter at its new address
					if( (rc) && (!comm.IsError) )
					{
						// Uses block number 1 for GET_OLV, as doOLV does.
						byte i = 1;
						SWNTCommand slr = new SWNTCommand(
							SWNTCommand.COMMANDS.GET_OLV,
							newAdr,
							i,
							comm);

						// wait a little bit
						Thread.Sleep(Mon.MonitorSettings.CommandPause);

						// send command
						bool bSend = comm.Send(slr, comm.DefaultTimeout * Mon.MonitorSettings.AddressChangeFactor);

						if( bSend )
						{
							// wait for answer
							comm.WaitOnEndSend();
						}

						if( slr.GetStatus() != SWNTCommand.STATUS.COMPLETE )
						{
							rc = false;
						}
					}
				}
			}
			catch (Exception )
			{
				rc = false;
			}
			finally
			{
				try
				{
					// The inverter system is disposed whatever happened, and errors from Dispose
					// are ignored so the cursor is still reset.
					if( invSys != null )
					{
			  			invSys.Dispose();
					}
				}
				catch(Exception )
				{
				}

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			if( rc )
			{
				MessageBox.Show(this, Res["AdminSystemDialog.AddressChanged"], 
					Res["InfoMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Information);
			} 
			else 
			{
				MessageBox.Show(this, Res["AdminSystemDialog.CannotChangeAddress"], 
					Res["ErrorMessage.Title"],
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Error);
			}

			return rc;
		}

		/// <summary>
		/// Before row update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ugInverter_BeforeRowUpdate(object sender, Infragistics.Win.UltraWinGrid.CancelableRowEventArgs e)
		{
		}

		/// <summary>
		/// Before cell update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ugInverter_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
		{
			// Checks grid cell edits before they are accepted; setting e.Cancel keeps the old
			// value. Address changes are also written to the device, names must be unused, and
			// type changes must stay within the old type's series.
			if( e.Cell.Column.Key == "byteAddress" )
			{
				// if address changed, we need to change inverteraddress in monitoring dataset
				// thus it wont disappear
				object ir = e.Cell.Row.ListObject;
				DatasetSystemConf.tbcInverterRow r = (ir as DataRowView).Row as DatasetSystemConf.tbcInverterRow;
				SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();

				byte newAdr = Convert.ToByte(e.NewValue);
				byte oldAdr = Convert.ToByte(e.Cell.Value);

				// The type's protocol chooses the address-change commands; a type without one is
				// treated as V10.
				string q = "Select idProtocol from tbsInverterType where idInverterType = " + r.idInverterType.ToString();
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(q);
				PROTOCOL prot = PROTOCOL.V10;
				if( o != null && o != System.DBNull.Value )
				{
					prot = (PROTOCOL)Convert.ToInt32(o);
				}

				if( newAdr != oldAdr )
				{
					// The search uses newAdr, the address asked for. A match from
					// another inverter counts as a duplicate, and more than one match is rejected
					// as well.
					string w = "idSystem = " + r.idSystem.ToString() + " AND byteAddress = " + newAdr.ToString();
					DatasetSystemConf.tbcInverterRow[] rows =
						(DatasetSystemConf.tbcInverterRow[])objDatasetSystemConf.tbcInverter.Select(w, "", DataViewRowState.CurrentRows);

					// existiert die Adresse bereits, darf nicht übernommen werden!!!
					if( (rows.Length > 1) || ((rows.Length == 1) && (rows[0].idInverter != r.idInverter)) )
					{
						// Adressen müssen eindeutig sein, also nicht übernehmen
						MessageBox.Show(this, Res["AdminSystemDialog.DuplicateAdressChange"], 
							Res["ErrorMessage.Title"],
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Error);

						e.Cancel = true;
						return;
					}

					DialogResult dlgRes = MessageBox.Show(this, Res["AdminSystemDialog.QuestionAddressChange"],
						Res["WarningMessage.Title"],
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if( dlgRes == DialogResult.No )
					{
						e.Cancel = true;
						return;
					}

					// The device is changed before the grid accepts the new value, so a refused
					// confirmation or a failed write leaves the old address in the grid.
					if( !this.doAddressChange(prot, r.idSystem, newAdr, oldAdr) )
					{
						e.Cancel = true;
						return;
					}
				}
			}
			else if( e.Cell.Column.Key == "strName" )
			{
				// Inverternamen prüfen, Eindeutigkeit muss gegeben sein!!!
				string whe = string.Format("SELECT COUNT(*) FROM tbcInverter i WHERE ucase(i.strName) like ucase('{0}')", e.NewValue.ToString().Replace("'", "''"));
				// The name is compared with every inverter in the database, in any system and
				// ignoring case; for example, "wr 01" is refused if "WR 01" exists.
				object o = SWNTDBAccess.GetInstance().ExecuteScalar(whe);
				if( Convert.ToInt32(SWNTDBAccess.NZ(o, 0)) != 0 )
				{
					e.Cancel = true;
					SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();
					string warn = Res["AdminSystemDialog.CannotChangeInverterName"];

					// would be very wrong
					MessageBox.Show(this, warn, Res["WarningMessage.Title"], 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning);
				}
			}
			else if( e.Cell.Column.Key == "idInverterType" )
			{
				// Inverter Seriesname überprüfen, ist er kompatibel mit dem alten?
				// Wird dieser Check nicht durchgeführt entstehen im frontend massive Probleme, da
				// nicht mehr die richtigen Archievwerte vorhanden sind!
				int oldIntTypeID = Convert.ToInt32(e.Cell.OriginalValue);
				// The series of both types is read from tbsInverterType. The change is refused
				// only if both series are known and differ; if either lookup finds nothing and
				// yields -1, the change is allowed.
				int newIntTypeID = Convert.ToInt32(e.NewValue);

				if( newIntTypeID != oldIntTypeID )
				{
					string q = "SELECT idSeries from tbsInverterType where idInverterType = " + oldIntTypeID.ToString();

					object oldSeriesId = SWNTDBAccess.GetInstance().ExecuteScalar(q);
					oldSeriesId = SWNTDBAccess.NZ(oldSeriesId, -1);

					if( Convert.ToInt32(oldSeriesId) != -1 )
					{
						int nOldSeriesId = Convert.ToInt32(oldSeriesId);

						q = "SELECT idSeries from tbsInverterType where idInverterType = " + newIntTypeID.ToString();

						object newSeriesId = SWNTDBAccess.GetInstance().ExecuteScalar(q);
						newSeriesId = SWNTDBAccess.NZ(newSeriesId, -1);

						if( Convert.ToInt32(newSeriesId) != -1 )
						{
							int nNewSeriesId = Convert.ToInt32(newSeriesId);

							if( nNewSeriesId != nOldSeriesId )
							{
								e.Cancel = true;
								SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();
								string warn = Res["AdminSystemDialog.CannotChangeInverterType"];

								// would be very wrong
								MessageBox.Show(this, warn, Res["WarningMessage.Title"], 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ClickEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void utAdmin_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				// The context menu's Delete removes the inverter of the active grid row. With no
				// active row, the exception is swallowed and nothing happens.
				if( e.Tool.Key == "Delete" )
				{
					int idInverter = Convert.ToInt32(this.ugInverter.ActiveRow.Cells["idInverter"].Value);
					this.deleteInverter(idInverter);
				}
			}
			catch (Exception )
			{
			}
		}

		#region Properties
		/// <summary>
		/// Starts the Dialog with a new system
		/// </summary>
		public bool StartNewSystem
		{
			// Must be set before the form loads to affect the positioning done by gotoStart in
			// SWNTAdminSystem_Load; refreshData also sets it.
			get
			{
				return this.m_StartNewSystem;
			}

			set
			{
				this.m_StartNewSystem = value;
			}
		}
		/// <summary>
		/// Beginnt die Anzeige des Datasets mit der angegebenen ID
		/// </summary>
		public int StartSystem
		{
			// Like StartNewSystem, this must be set before loading. With -1, the first system is
			// shown.
			get
			{
				return this.m_StartSystemID;
			}

			set
			{
				this.m_StartSystemID = value;
			}
		}
		#endregion

		#region eventhandling
		/// <summary>
		/// Prüft ob die Modemnummer ok ist
		/// </summary>
		/// <param name="modemNumber"></param>
		/// <returns></returns>
		private bool checkModemNumber(string modemNumber)
		{
			// Regular Expression nur Zahlen, , und Leerzeichen zulässig
			string regExpPattern = "^[0-9, ]+$";

			// Accepts only digits, commas and spaces, at least one of them. For example, "0711
			// 123,4" passes and "+49 711" fails on the plus sign; null or "" fails.
			bool rcMatch = false;
				
			if( modemNumber != null && modemNumber.Length > 0 )
			{
				System.Text.RegularExpressions.Regex r;
				System.Text.RegularExpressions.Match m;
				r = new System.Text.RegularExpressions.Regex(regExpPattern);
				m = r.Match(modemNumber);

				rcMatch = m.Success;
			}

			return rcMatch;
		}

		/// <summary>
		/// Validiert das System Modem vorhanden?
		/// </summary>
		/// <returns></returns>
		private bool validateUI()
		{
			// Direct connections always pass. Modem connections need a modem number that
			// checkModemNumber accepts, and a warning is shown otherwise. The result cancels
			// navigator moves and tab changes.
			bool rc = true;

			// Wenn Modem wird die Rufnummer überprüft
			if( radioModem.Checked )
			{
				if( !this.checkModemNumber(this.edtModemLine.Text.Trim()) )
				{
					rc = false;
				}
			}

			if( rc == false )
			{
				SWNTMonitorRessources Res = SWNTMonitorRessources.GetInstance();
				MessageBox.Show(this, Res["AdminSystemDialog.Message.ModemNumberMissing"], 
					Res["WarningMessage.Title"], 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return rc;
		}

		/// <summary>
		/// Tab wexel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void utcSysInv_ActiveTabChanging(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventArgs e)
		{
			e.Cancel = !this.validateUI();
		}
		#endregion

		/// <summary>
		/// Event callback for inverter found
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void search_InverterFound(object sender, SWNTSearchInverter.InverterFoundEventArgs args)
		{
			// Exceptions from updateInverters are caught here because they would otherwise reach
			// Search's catch, which ends the scan. Swallowing them lets the scan go on with the
			// next address.
			if( args.InverterRow != null )
			{
				try
				{
					this.updateInverters(args.InverterRow);
				}
				catch (Exception )
				{
				}
			}
		}

		/// <summary>
		/// stopps the search
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdCancelSearch_Click(object sender, System.EventArgs e)
		{
			// Sets the flag that Search checks before each address, so the address in progress is
			// still finished.
			m_searchInverter.CancelSearch();
		}

		private void daS_RowUpdating(object sender, System.Data.OleDb.OleDbRowUpdatingEventArgs e)
		{
		}

		private void dumpSQL(System.Data.OleDb.OleDbCommand cmd)
		{
			// Rebuilds the command text with each ? replaced in order by its parameter's value;
			// for example, "a=? and b=?" with 1 and 2 becomes "a=1 and b=2".
			string strCmd = cmd.CommandText;

			foreach (System.Data.OleDb.OleDbParameter p in cmd.Parameters)
			{
				int pos = strCmd.IndexOf("?", 0) + 1;
				string t = strCmd.Substring(0, pos);

				t = t.Replace("?", SWNTDBAccess.NZ(p.Value, "NULL").ToString());
				strCmd = t + strCmd.Substring(pos);
			}
		}

		/// <summary>
		/// Einfügen etc von Inverter errdöedlt, Dataset speichern
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ugInverter_AfterRowUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
			// Every row the grid commits is saved at once if anything is pending.
			if( this.hasChanged() )
			{
				this.saveDataset();
			}
		}

		/// <summary>
		/// Scans the serial bus of one inverter system for devices. Each address from 1 to 99 is
		/// asked for its series, then its firmware, protocol and serial number. A tbcInverterRow is
		/// built in this class's own table m_dtI and handed to InverterFound synchronously.
		/// Progress goes to Owner, and CancelSearch stops the loop.
		/// </summary>
		private class SWNTSearchInverter : IDisposable
		{
			#region Event for Informing about found inverter
			public class InverterFoundEventArgs : System.EventArgs
			{
				/// <summary>
				/// This row belongs to the searcher's m_dtI, not to the form's dataset; handlers
				/// copy values out of it.
				/// </summary>
				public DatasetSystemConf.tbcInverterRow InverterRow = null;

				public InverterFoundEventArgs(DatasetSystemConf.tbcInverterRow ir)
				{
					InverterRow = ir;
				}
			}

			public delegate void InverterFoundEventHandler(object sender, InverterFoundEventArgs args);
			public event InverterFoundEventHandler InverterFound;
			#endregion

			/// <summary>
			/// This is the serial connector the commands are sent through; Dispose sets it to null.
			/// </summary>
			private SWComm m_comm = null;
			/// <summary>
			/// Found inverters are collected here; Search accepts the table's changes when it ends.
			/// </summary>
			private DatasetSystemConf.tbcInverterDataTable m_dtI = new DatasetSystemConf.tbcInverterDataTable();
			/// <summary>
			/// init fills this from tbsInverterType.
			/// </summary>
			private DatasetSystemConf.tbsInverterTypeDataTable m_dtIT = new DatasetSystemConf.tbsInverterTypeDataTable();
			private int m_idSystem = -1;
			/// <summary>
			/// Search sets Owner.Progress to the address being polled.
			/// </summary>
			private SWNTDBAdminBase Owner = null;
			/// <summary>
			/// Only the constructor taking an SWNTInverterSystem sets this; updateInverters reads
			/// SystemID from it.
			/// </summary>
			public SWNTInverterSystem InvSystem = null;
			/// <summary>
			/// Set by CancelSearch and checked by the scan loop before each address.
			/// </summary>
			private bool m_cancelSearch = false;

			/// <summary>
			/// Compare Constructor
			/// </summary>
			/// <param name="comm"></param>
			/// <param name="idSystem"></param>
			public SWNTSearchInverter(SWComm comm, int idSystem, SWNTDBAdminBase owner)
			{
				// sets serial connector to inverter system
				m_comm = comm;

				// system Id to search
				m_idSystem = idSystem;

				// owner Form
				this.Owner = owner;

				// get Iverter & Inverter Table
				init();
			}

			/// <summary>
			/// Create Class
			/// </summary>
			/// <param name="invSystem"></param>
			public SWNTSearchInverter(SWNTInverterSystem invSystem, SWNTDBAdminBase owner)
			{
				// Serielkonnektor
				m_comm = invSystem.SerialConnector;

				// system Id
				m_idSystem = invSystem.SystemID;

				// invSystem
				this.InvSystem = invSystem;

				// owner Form
				this.Owner = owner;

				// get Iverter & Inverter Table
				init();
			}

			/// <summary>
			/// Intern init
			/// </summary>
			private void init()
			{
				// build command
				System.Data.OleDb.OleDbDataAdapter daIT = new System.Data.OleDb.OleDbDataAdapter(
					"SELECT * from tbsInverterType",
					SWNTDBAccess.GetInstance().Connection);

				// Records whether the connection was closed beforehand. It is opened regardless
				// and closed afterwards only in that case.
				bool lastOpen = SWNTDBAccess.GetInstance().IsClosed;

				// fill
				try
				{
					m_dtI.Clear();
					m_dtI.AcceptChanges();

					m_dtIT.Clear();
					m_dtI.AcceptChanges();

					SWNTDBAccess.GetInstance().Open();

					daIT.Fill(m_dtIT);
				}
				catch (Exception exc)
				{
					throw exc;
				}
				finally
				{
					// if database was closed, close!
					if( lastOpen ) SWNTDBAccess.GetInstance().Close();
				}
			}

			/// <summary>
			/// Returns the Inverter Table as Generated by the Compareprocessor
			/// </summary>
			/// <returns></returns>
			public DatasetSystemConf.tbcInverterDataTable GetInverterTable()
			{
				// Accepts pending rows so the table returned carries no pending changes.
				m_dtI.AcceptChanges();

				return m_dtI;
			}

			/// <summary>
			///	Gets the Series of attached Inverter
			/// </summary>
			/// <param name="address">InverterAdr</param>
			private SERIES doOLV(byte address)
			{
				// Asks an address for its series with GET_OLV. Up to CommandRepeat attempts are
				// made, each preceded by CommandPause, with RepeatPause after a failure. The
				// do-while makes at least one attempt: with CommandRepeat 0, the check 1 < 0 fails
				// after the first. Returns UNKNOWN when no attempt completes.
				SWNTMonitor Mon = SWNTMonitor.GetInstance();
				bool ok = false;
				int repeat = 0;
				SERIES rc = SERIES.UNKNOWN;

				do
				{
					byte blockNumber = 1;
					SWNTCommand sr = new SWNTCommand(
						SWNTCommand.COMMANDS.GET_OLV,
						address,
						blockNumber,
						m_comm);

					// wait a little bit
					if( Mon.MonitorSettings.CommandPause > 0 )
					{
						System.Threading.Thread.Sleep(Mon.MonitorSettings.CommandPause);
					}

					m_comm.ClearError();
					ok = m_comm.Send(sr, m_comm.DefaultTimeout * Mon.MonitorSettings.InverterSearchFactor);
					m_comm.WaitOnEndSend();

					if( ok && (sr.GetStatus() == SWNTCommand.STATUS.COMPLETE) )
					{
						Byte[] rd = sr.GetReply();
						string seriesName;

						// DecodeWR turns the byte at index 11 of the reply into the series.
						rc = SWNTHRData.GetInstance().DecodeWR(rd[11], out seriesName);

						// success
						break;
					} 
					else 
					{
						System.Threading.Thread.Sleep(Mon.MonitorSettings.RepeatPause);
					}
				}
				while((++repeat) < Mon.MonitorSettings.CommandRepeat);

				return rc;
			}

			/// <summary>
			/// Gets Firmwareversion, Protocol 
			/// </summary>
			/// <param name="address">Inverteradr</param>
			/// <param name="strFW">Firmwarestring</param>
			/// <param name="prot">PROTOCOL</param>
			/// <returns>Erfolgsmeldung</returns>
			private bool doFWPROT(byte address, out string strFW, out PROTOCOL prot)
			{
				// These defaults, "" and V10, are returned with false when no attempt completes.
				strFW = "";
				prot = PROTOCOL.V10;
				bool bOK = false;
				bool ok = false;
				int repeat = 0;

				SWNTMonitor Mon = SWNTMonitor.GetInstance();

				do
				{
					SWNTCommand sr = new SWNTCommand(
						SWNTCommand.COMMANDS.GET_FW_PROT_VER,
						address,
						(byte)1,
						m_comm);

					m_comm.ClearError();

					if( Mon.MonitorSettings.CommandPause > 0 )
					{
						System.Threading.Thread.Sleep(Mon.MonitorSettings.CommandPause);
					}

					ok = m_comm.Send(sr, m_comm.DefaultTimeout * Mon.MonitorSettings.InverterSearchFactor);
					m_comm.WaitOnEndSend();

					if( ok && (sr.GetStatus() == SWNTCommand.STATUS.COMPLETE) )
					{
						SWNTHRFWProtVer fv = SWNTHRData.GetInstance().DecodeFWProtVer(sr);
						
						strFW = fv.FWVersion;
						prot = fv.Protocol;

						bOK = true;

						// success
						break;
					} 
					else 
					{
						System.Threading.Thread.Sleep(Mon.MonitorSettings.RepeatPause);
					}
				}
				while((++repeat) < Mon.MonitorSettings.CommandRepeat);

				return bOK;
			}

			/// <summary>
			/// Gets SerNr for Inverteradr and Protocol
			/// </summary>
			/// <param name="address">InverterAdr</param>
			/// <param name="strSerNr">SerialNumber</param>
			/// <returns>Erfolgsmeldung</returns>
			private bool doSerNr(byte address, out string strSerNr)
			{
				// Sends the serial-number commands built for protocol V12 one after another and
				// decodes their combined replies. The retry counter is shared but reset after each
				// completed command, so each command gets up to CommandRepeat tries; with 3, three
				// failures in a row abort the whole read. An empty command list gives false.
				strSerNr = "";
				bool bOK = false;
				bool ok = false;
				int repeat = 0;

				SWNTMonitor Mon = SWNTMonitor.GetInstance();

				System.Collections.ArrayList al = SWNTCommandList.GetForReadSerNr(PROTOCOL.V12, address, m_comm);

				bool bLoopOK = false;

				for(int i=0; i<al.Count; i++)
				{
					bLoopOK = false;
					bool bAbort = false;

					while(true)
					{
						SWNTCommand sr = al[i] as SWNTCommand;
              
						m_comm.ClearError();
						if( Mon.MonitorSettings.CommandPause > 0 )
						{
							System.Threading.Thread.Sleep(Mon.MonitorSettings.CommandPause);
						}

						ok = m_comm.Send(sr, m_comm.DefaultTimeout * Mon.MonitorSettings.InverterSearchFactor);
						m_comm.WaitOnEndSend();

						if( ok && (sr.GetStatus() == SWNTCommand.STATUS.COMPLETE) )
						{
							// success
							break;
						} 
						else 
						{
							bLoopOK = false;
							if( (++repeat) >= Mon.MonitorSettings.CommandRepeat )
							{
								bAbort = true;
								break;
							}
							// A failed command's reply and status are reset before it is sent
							// again.
							sr.ResetReply();
							sr.SetStatus(SWNTCommand.STATUS.UNKNOWN);
							System.Threading.Thread.Sleep(Mon.MonitorSettings.RepeatPause);
						}
					}

					if( bAbort ) break;

					repeat = 0;
					bLoopOK = true;
				}

				// bLoopOK is true only when the last command completed, which after the loop means
				// every command did.
				if( bLoopOK )
				{
					// decode is independent of address (only 10k)
					string s = "";
					bOK = SWNTHRData.GetInstance().DecodeSerNr(al, out s);
					if( bOK )
					{
						strSerNr = s;
					}
				}

				return bOK;
			}

			/// <summary>
			/// Startet die Inverter Suche
			/// </summary>
			public bool Search()
			{
				// Scans the bus and returns true if at least one inverter was found and no
				// exception ended the scan. It works only when the connector is already online;
				// otherwise nothing is done.
				bool rc = false;

				// Scanne alle Inverter und übertrage in DS!!!
				try
				{
					if( m_comm.Online )
					{
						// Polls addresses 1 to 99, checking the cancel flag before each one.
						for (byte i=1; (i<100) && (!this.m_cancelSearch); i++)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.AppStarting;

							// update progress
							Owner.Progress = i;

							// send command to determine if inverter is attached 1st
							SERIES ser = this.doOLV(i);

							// no OLV? no Inverter
							if( ser != SERIES.UNKNOWN )
							{
								int nSer = (int)ser;

								string s = "";
								string snr = "";
								bool haveSnr = false;

								// Inverter gefunden
								PROTOCOL prot = PROTOCOL.V10;
								DatasetSystemConf.tbcInverterRow tir = m_dtI.NewRow() as DatasetSystemConf.tbcInverterRow;

								// set defaults
								tir.idSystem = m_idSystem;
								tir.byteAddress = i;
								// Defaults are set first, so an inverter whose firmware query
								// fails is still reported with type IT_NT6000_750V_10 and empty
								// strings.
								tir.idInverterType = IT_NT6000_750V_10;	// NT6000 750V10
								tir.strFWVersion = "";
								tir.strSerNr = "";
								tir.strName = "";
								tir.strInfo = "";
						
								if( this.doFWPROT(i, out s, out prot) )
								{
									// 10K, NT6000-750V 11+, which have FWVersion
									switch (prot)
									{
										// Only protocols V11 and V12 are asked for a serial
										// number; other protocols keep an empty firmware and
										// serial number.
										case PROTOCOL.V12:
										case PROTOCOL.V11:

											// set FW & PROT
											tir.strFWVersion = s;

											haveSnr = this.doSerNr(i, out snr);

											if( haveSnr )
											{
												tir.strSerNr = snr;
											}

											break;

										default:

											// Read deprecated, do OLV
											tir.strFWVersion = "";
											haveSnr = false;

											break;
									}
								} 

								// The series picks the type; a series without a case keeps the
								// default type.
								switch (nSer)
								{
									case (int)SERIES.NT1800:
									
										tir.idInverterType = IT_NT1800;	// NT1800
										break;

									case (int)SERIES.NT850V:

										tir.idInverterType = IT_NT6000_850V;

										// NT-Series-Names
										if( (prot == PROTOCOL.V12) && haveSnr )
										{
											// The characters at positions 5 and 6 of the serial
											// number refine the type; for example, "40" gives
											// IT_NT4000_850V. Any other pair keeps IT_NT6000_850V,
											// and only V12 devices with a serial number are
											// refined.
											if( snr.Substring(5, 2) == "26" ) 
											{
												tir.idInverterType = IT_NT2600_850V;

											} 
											else if( snr.Substring(5, 2) == "40" )
											{
												tir.idInverterType = IT_NT4000_850V;
											}
											else if( snr.Substring(5, 2) == "50" )
											{
												tir.idInverterType = IT_NT5000_850V;
											}
											else if( snr.Substring(5, 2) == "60" )
											{
												tir.idInverterType = IT_NT6000_850V;
											}
										}
								
										break;

									// For the 750V series, V12 devices become IT_NT6000_750V_11
									// and are refined by the same pairs "26", "40" and "60".
									// Devices with any other protocol stay IT_NT6000_750V_10.
									case (int)SERIES.NT750V:

										// must check for SerNr, nt6k9 or nt6k11
										tir.idInverterType = IT_NT6000_750V_10;	// default ist 6000 10

										if( prot == PROTOCOL.V12 )
										{
											tir.idInverterType = IT_NT6000_750V_11;

											if( haveSnr )
											{
												if( snr.Substring(5, 2) == "26" ) 
												{
													tir.idInverterType = IT_NT2600_750V_11;
												}
												else if( snr.Substring(5, 2) == "40" )
												{
													tir.idInverterType = IT_NT4000_750V_11;
												}
												else if( snr.Substring(5, 2) == "60" )
												{
													tir.idInverterType = IT_NT6000_750V_11;	
												}
											}
										}
										break;

									case (int) SERIES.NT10K:

										tir.idInverterType = IT_NT10K;
										break;
								}

								// The row is added before the event fires, so handlers receive a
								// row attached to m_dtI.
								m_dtI.AddtbcInverterRow(tir);
								rc = true;

								// inform about found inverter
								fireInverterFound(tir);
							}

							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							// DoEvents processes pending UI messages between addresses, including
							// a click on the cancel button.
							System.Windows.Forms.Application.DoEvents();
						}
					}
				}
				catch(Exception )
				{
					// Any exception ends the scan and makes the result false, even if inverters
					// were found before it.
					rc = false;
				}

				m_dtI.AcceptChanges();
			  			
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				return rc;
			}

			public void Dispose()
			{
				// Releases the two tables and drops the references; the serial connector itself is
				// closed by cmdSearch_Click, not here.
				m_dtI.Dispose();
				m_dtIT.Dispose();

				m_comm = null;
				m_dtIT = null;
				m_dtI = null;
				m_idSystem = -1;
			}

			public void CancelSearch()
			{
				m_cancelSearch = true;
			}

			/// <summary>
			/// fire event inverter found
			/// </summary>
			/// <param name="ir"></param>
			private void fireInverterFound(DatasetSystemConf.tbcInverterRow ir)
			{
				// Handlers run synchronously inside Search, on the same thread, before the next
				// address is polled.
				if( InverterFound != null )
				{
					// create Event
					InverterFoundEventArgs args = new InverterFoundEventArgs(ir);
					this.InverterFound(this, args);
				}
			}
		}
	}
}
