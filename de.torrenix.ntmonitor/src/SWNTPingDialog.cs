/*
 * Scans a serial port for inverters at bus addresses 1 to 99, lists the ones that answer in a
 * drop-down, shows details of the selected one in the status bar, and lets the user change its
 * address. The port is either owned, created by the default constructor and opened and closed
 * around each operation, or external, passed in by the caller and never opened or closed here.
 * Each operation clears the comm error, calls OpenPort, goes on only if m_comm.Online is true,
 * sends commands and waits for each to finish, then clears the error and calls ClosePort in a
 * finally block. Selecting a row runs updateInverterInfo, which fills in the Protocol cell that
 * the address change depends on.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;

using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinGrid;

using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using de.torrenix.ntmonitor.database;

namespace de.torrenix.ntmonitor
{

	/// <summary>
	/// Summary description for NTPingDialog.
	/// </summary>
	public class SWNTPingDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboPorts;
		/// <summary>
		/// Rows have the columns Address (byte), Series, idSeries (int) and Protocol (int). The
		/// combo shows Series and uses idSeries as its Value.
		/// </summary>
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsAddress;
		private Infragistics.Win.UltraWinGrid.UltraCombo ucbAddress;
		private Infragistics.Win.Misc.UltraButton ubSearch;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbStatus;
		private System.Windows.Forms.Label labPort;
		private System.Windows.Forms.Label labSeries;
		private Infragistics.Win.Misc.UltraButton ubAddressChange;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// communication interface ( full one)
		private SWComm m_comm = null;

		/// <summary>
		/// When true the port belongs to the caller: OpenPort only reads Online, and ClosePort
		/// leaves the port alone.
		/// </summary>
		private bool m_ExternalComm = false;
		
		// current address
		private byte m_currAddress = 0xff;

		/// <summary>
		/// Owns its comm object. The port name comes from the combo text later, in OpenPort.
		/// </summary>
		public SWNTPingDialog()
		{		
			InitializeComponent();
			initComm();
		}

		// declaration with available comm
		public SWNTPingDialog(SWComm comm)
		{
			// With an external comm, FillPorts lists only that comm's port.
			InitializeComponent();
			this.m_comm = comm;
			m_ExternalComm = true;
		}
		
		/// <summary>
		/// The empty port name is replaced with the combo text in OpenPort before Open is called.
		/// </summary>
		private void initComm()
		{
			// using string here instead monitor comm
			// one is needed anyway 
			m_comm = new SWComm("");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// In owned mode, lists the database's port names, keeping only those for which
		/// IsPortAvailable does not return -1.
		/// </summary>
		private void FillPorts()
		{
			if ( !this.m_ExternalComm )
			{
				ArrayList list = SWNTDBAccess.GetInstance().GetSerPortNames();
				foreach ( string s in list )
				{
					if ( SWComm.IsPortAvailable(s) != -1 )
						comboPorts.Items.Add(s);
				}
			}
			else
			{
                if (m_comm != null)
				    comboPorts.Items.Add(m_comm.Port);
            }
		}


		/// <summary>
		/// Callers ignore the return value and test m_comm.Online themselves.
		/// </summary>
		private bool OpenPort()
		{
			bool open = false;
			if ( m_comm != null )
			{
				if ( m_ExternalComm )
					open = m_comm.Online;
				else
				{
					m_comm.Port = this.comboPorts.Text;
					open = m_comm.Open();	
				}
			}
			return open;
		}

		/// <summary>
		/// Only an owned port is closed, so an external port stays open for its caller.
		/// </summary>
		private void ClosePort()
		{
			if ( m_comm != null && !m_ExternalComm )
				m_comm.Close();
		}

		/// <summary>
		/// Any exception here is swallowed, so the controls keep whatever state they had reached.
		/// </summary>
		private void updateUI()
		{
			try
			{
				// A port text of only spaces, such as "  ", counts as empty and disables the
				// search button.
				if ( this.comboPorts.Text.Trim().Length > 0 )
					this.ubSearch.Enabled = true;
				else
					this.ubSearch.Enabled = false;

				this.ucbAddress.DataBind();
				if ( this.ucbAddress.Rows.Count < 1 )
				{
					this.ubAddressChange.Enabled = false;
					this.ucbAddress.Enabled = false;
				}
				else
				{
					this.ucbAddress.Enabled = true;
					this.ubAddressChange.Enabled = true;
					// Setting SelectedRow raises RowSelected, which runs updateInverterInfo and so
					// sends commands to the device.
					this.ucbAddress.SelectedRow = this.ucbAddress.Rows[0];
					Application.DoEvents();
				}
			}
			catch ( Exception )
			{
				;
			}
			
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Address");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Series");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("idSeries");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Protocol");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Address");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Series");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idSeries");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Protocol");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.comboPorts = new System.Windows.Forms.ComboBox();
            this.usbStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.udsAddress = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            this.ucbAddress = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ubSearch = new Infragistics.Win.Misc.UltraButton();
            this.labPort = new System.Windows.Forms.Label();
            this.labSeries = new System.Windows.Forms.Label();
            this.ubAddressChange = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.udsAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucbAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // comboPorts
            // 
            this.comboPorts.Location = new System.Drawing.Point(16, 40);
            this.comboPorts.Name = "comboPorts";
            this.comboPorts.Size = new System.Drawing.Size(336, 21);
            this.comboPorts.TabIndex = 1;
            this.comboPorts.TextChanged += new System.EventHandler(this.comboPorts_TextChanged);
            // 
            // usbStatus
            // 
            this.usbStatus.Location = new System.Drawing.Point(0, 175);
            this.usbStatus.Name = "usbStatus";
            ultraStatusPanel1.Key = "StatusDateTime";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "StatusSeries";
            ultraStatusPanel3.Key = "StatusText";
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel3.Width = 280;
            ultraStatusPanel4.Key = "StatusProgress";
            ultraStatusPanel4.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ProgressBar;
            ultraStatusPanel4.Width = 70;
            this.usbStatus.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4});
            this.usbStatus.Size = new System.Drawing.Size(498, 32);
            this.usbStatus.TabIndex = 3;
            this.usbStatus.Text = "ultraStatusBar1";
            this.usbStatus.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2003;
            // 
            // udsAddress
            // 
            ultraDataColumn1.DataType = typeof(byte);
            ultraDataColumn3.DataType = typeof(int);
            ultraDataColumn4.DataType = typeof(int);
            this.udsAddress.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4});
            // 
            // ucbAddress
            // 
            this.ucbAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ucbAddress.DataMember = "Band 0";
            this.ucbAddress.DataSource = this.udsAddress;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ucbAddress.DisplayLayout.Appearance = appearance1;
            this.ucbAddress.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 123;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 195;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 191;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.Width = 44;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.ucbAddress.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ucbAddress.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ucbAddress.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ucbAddress.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ucbAddress.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ucbAddress.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ucbAddress.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ucbAddress.DisplayLayout.MaxColScrollRegions = 1;
            this.ucbAddress.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucbAddress.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ucbAddress.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ucbAddress.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ucbAddress.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ucbAddress.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ucbAddress.DisplayLayout.Override.CellAppearance = appearance8;
            this.ucbAddress.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ucbAddress.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ucbAddress.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ucbAddress.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ucbAddress.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ucbAddress.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ucbAddress.DisplayLayout.Override.RowAppearance = appearance11;
            this.ucbAddress.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ucbAddress.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ucbAddress.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ucbAddress.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ucbAddress.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ucbAddress.DisplayMember = "Series";
            this.ucbAddress.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.ucbAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucbAddress.Location = new System.Drawing.Point(16, 104);
            this.ucbAddress.Name = "ucbAddress";
            this.ucbAddress.Size = new System.Drawing.Size(336, 21);
            this.ucbAddress.TabIndex = 4;
            this.ucbAddress.ValueMember = "idSeries";
            this.ucbAddress.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.ucbAddress_RowSelected);
            // 
            // ubSearch
            // 
            this.ubSearch.Location = new System.Drawing.Point(376, 40);
            this.ubSearch.Name = "ubSearch";
            this.ubSearch.Size = new System.Drawing.Size(94, 24);
            this.ubSearch.TabIndex = 5;
            this.ubSearch.Text = "Inverter &Suchen";
            this.ubSearch.Click += new System.EventHandler(this.ubSearch_Click);
            // 
            // labPort
            // 
            this.labPort.AutoSize = true;
            this.labPort.Location = new System.Drawing.Point(16, 16);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(55, 16);
            this.labPort.TabIndex = 6;
            this.labPort.Text = "COM-Port";
            this.labPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labSeries
            // 
            this.labSeries.AutoSize = true;
            this.labSeries.Location = new System.Drawing.Point(16, 80);
            this.labSeries.Name = "labSeries";
            this.labSeries.Size = new System.Drawing.Size(142, 16);
            this.labSeries.TabIndex = 7;
            this.labSeries.Text = "Inverter Baureihe / Adresse";
            this.labSeries.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ubAddressChange
            // 
            this.ubAddressChange.Location = new System.Drawing.Point(376, 104);
            this.ubAddressChange.Name = "ubAddressChange";
            this.ubAddressChange.Size = new System.Drawing.Size(94, 24);
            this.ubAddressChange.TabIndex = 8;
            this.ubAddressChange.Text = "&Adresse ändern";
            this.ubAddressChange.Click += new System.EventHandler(this.ubAddressChange_Click);
            // 
            // SWNTPingDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(498, 207);
            this.Controls.Add(this.ubAddressChange);
            this.Controls.Add(this.labSeries);
            this.Controls.Add(this.labPort);
            this.Controls.Add(this.ubSearch);
            this.Controls.Add(this.ucbAddress);
            this.Controls.Add(this.usbStatus);
            this.Controls.Add(this.comboPorts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SWNTPingDialog";
            this.Text = "SWNTPingDialog";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SWNTPingDialog_Closing);
            this.Load += new System.EventHandler(this.SWNTPingDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udsAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucbAddress)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void SWNTPingDialog_Load(object sender, System.EventArgs e)
		{
			FillPorts();

			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();

			// fill text based on monitor
			this.Text = res["InverterSearchDialog.Title"];
			
			// buttons
			//
			this.ubSearch.Text = res["InverterSearchDialog.ubSearch"];

			// labels
			//
			this.labPort.Text = res["InverterSearchDialog.labPort"];
			this.labSeries.Text = res["InverterSearchDialog.labSeries"];
			this.ubAddressChange.Text = res["InverterSearchDialog.ubAddressChange"];

			// Runs after the texts are set, so the search button and address controls start in the
			// right state for the listed ports.
			updateUI();
		}


		private void doSearch()
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			try
			{
				udsAddress.Rows.Clear();
				// Pre-allocates 100 rows. Since at most 99 addresses are probed, the index rows
				// never exceeds 98.
				udsAddress.Rows.SetCount(100);
				ucbAddress.DataBind();
				int rows = 0;

				m_comm.ClearError();		
				OpenPort();
				if ( m_comm.Online )
				{
					usbStatus.Panels["StatusText"].Text = res["InverterSearchDialog.Status.SearchRunning"];
					usbStatus.Panels["StatusProgress"].Style = PanelStyle.ProgressBar;
					usbStatus.Panels["StatusProgress"].ProgressBarInfo.Maximum = 100;
					usbStatus.Panels["StatusProgress"].ProgressBarInfo.Minimum = 0;
					usbStatus.Panels["StatusProgress"].ProgressBarInfo.Value = 0;
					// The progress value follows the address, so probing address 50 shows the bar
					// about halfway.
					for ( byte i = 1;i<100;i++ )
					{
						usbStatus.Panels["StatusText"].Text = res["InverterSearchDialog.Status.SearchRunningAddressInfo"] + " " + i.ToString() + "...";
						SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_OLV,i,0xff,m_comm);
                        
                        // The error is cleared before each probe so that a timeout at one address
                        // does not block the next.
                        m_comm.ClearError();  
						m_comm.Send(cmd,m_comm.DefaultTimeout);
						m_comm.WaitOnEndSend();
						if ( cmd.GetStatus() == SWCommand.STATUS.COMPLETE )
						{
							UltraDataRow row = null;
							row = udsAddress.Rows[rows];
							byte [] reply = cmd.GetReply();
							string str;
							// Byte 11 of the reply is decoded into the series id and its name.
							int seriesID = (int)SWNTHRData.GetInstance().DecodeWR(reply[11],out str);

							// Hits are packed at the front. For example, if only addresses 3 and
							// 17 answer, they fill rows 0 and 1.
							row["Address"] = i;
							row["Series"] = str;
							row["idSeries"] = seriesID;
							rows++;
						}
						usbStatus.Panels["StatusProgress"].ProgressBarInfo.Value = (int) i;
						Application.DoEvents();
					}
					// Drops the unused pre-allocated rows. In the example above the count becomes
					// 2.
					udsAddress.Rows.SetCount(rows);

					usbStatus.Panels["StatusProgress"].ProgressBarInfo.Value = 100;
				}
				else
				{	
					// If the port did not come online, the list stays empty.
					usbStatus.Panels["StatusText"].Text = res["InverterSearchDialog.Status.SearchCompleted"];
				}
			}
			catch ( Exception )
			{
				;
			}
			finally
			{
				// Always runs, even after an exception, so the port is released and the progress
				// panel goes back to plain text.
				m_comm.ClearError();		
				ClosePort();
				usbStatus.Panels["StatusText"].Text = res["InverterSearchDialog.Status.SearchCompleted"];
				usbStatus.Panels["StatusProgress"].Style = PanelStyle.Standard;
				usbStatus.Panels["StatusProgress"].Text = "";
			}
			// Rebinds the list and selects the first hit, which starts an info query for it.
			updateUI();
		}

		private void ubSearch_Click(object sender, System.EventArgs e)
		{
			doSearch();
		}

		private void comboPorts_TextChanged(object sender, System.EventArgs e)
		{
			// Results belong to the previous port, so they are dropped whenever the port text
			// changes.
			udsAddress.Rows.Clear();
			updateUI();
		}

		private void updateInverterInfo()
		{
			string sqlCommand;
			// These defaults of 10 are used if the protocol query fails or its reply cannot be
			// decoded.
			int protocol = 10;
			int series = 10;
			int address = 0;
			
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			
			usbStatus.Panels["StatusText"].Text = "";
			try
			{
				m_comm.ClearError();
				OpenPort();
				if (m_comm.Online)
				{
					// Assumes a row is selected. If SelectedRow is null, the exception is
					// swallowed below and the port is still closed in the finally block.
					series = Convert.ToInt32(ucbAddress.SelectedRow.Cells["idSeries"].Text);
					address = Convert.ToInt32(ucbAddress.SelectedRow.Cells["Address"].Text);

					//////////////////////////////////////////////
					// query protocol type and
					// set status text
					//

					SWNTCommand cmd = null;

					cmd = new SWNTCommand(SWCommand.COMMANDS.GET_FW_PROT_VER, (byte) address, 0xff, m_comm);
					m_comm.Send(cmd,m_comm.DefaultTimeout);
					m_comm.WaitOnEndSend();

					if ( cmd.GetStatus() == SWCommand.STATUS.COMPLETE )
					{
						SWNTHRFWProtVer fw = SWNTHRData.GetInstance().DecodeFWProtVer(cmd);
						if ( fw != null )
						{
							protocol = (int) fw.Protocol;
						}
					}

					// update protocol in table
					ucbAddress.SelectedRow.Cells["Protocol"].Value = protocol;

					// ucbAddress.Value is the idSeries column, because ValueMember is idSeries.
					// Both values are formatted into the text as integers.
					sqlCommand = String.Format("SELECT s.strName, i.strUIName from tbsInverterType i, tbsSeries s " +
						                        "WHERE i.idSeries=s.idSeries AND i.idSeries = {0} AND i.idProtocol = {1}",
												ucbAddress.Value,protocol);

					SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();
					DataSet ds = dbAccess.SQLQuery(sqlCommand);
					if ( ds != null )
					{
						// If no type matches this series and protocol pair, the status text stays
						// blank.
						if ( ds.Tables[0].Rows.Count > 0 )
						{
							usbStatus.Panels["StatusText"].Text = res["InverterSearchDialog.StatusBar.InverterTypeUIName"] + ": " +
														ds.Tables[0].Rows[0]["strUIName"].ToString() + ", " +
														res["InverterSearchDialog.StatusBar.Address"] + ": " + address.ToString();

							usbStatus.Panels["StatusSeries"].Text = ds.Tables[0].Rows[0]["strName"].ToString();
						}
					}

					//////////////////////////////////////////////
					// query inverter date and time
					m_comm.ClearError();
					// A failed date and time query clears the date panel, so a stale time is not
					// left showing.
					cmd = new SWNTCommand(SWCommand.COMMANDS.GET_DATETIME,(byte)address,0xff,m_comm);
                    
                    m_comm.Send(cmd,m_comm.DefaultTimeout);
					m_comm.WaitOnEndSend();
					if ( cmd.GetStatus() == SWCommand.STATUS.COMPLETE )
					{
						SWNTHRTime datetime  = SWNTHRData.GetInstance().DecodeTime(cmd);
						if ( datetime != null )
						{
							usbStatus.Panels["StatusDateTime"].Text = datetime.Date.ToString();
						}
					}
					else
						usbStatus.Panels["StatusDateTime"].Text = "";
				}
			}
			catch ( Exception )
			{

			}
			finally
			{
				m_comm.ClearError();
				ClosePort();
			}
		}


		private void ucbAddress_RowSelected(object sender, Infragistics.Win.UltraWinGrid.RowSelectedEventArgs e)
		{
			// An empty selection only clears the status text and does not talk to the device.
			if (ucbAddress.Text != null && ucbAddress.Text.Length > 0 )
				updateInverterInfo();
			else
				usbStatus.Panels["StatusText"].Text = "";
		}

		private void ubAddressChange_Click(object sender, System.EventArgs e)
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			SWNTMonitor monitor = SWNTMonitor.GetInstance();
			String addrString =   ucbAddress.SelectedRow.Cells["Address"].Text;
			// The input dialog is prefilled with the current address. The port is opened only
			// after the dialog closes.
			SWNTInputDialog InputDlg = new SWNTInputDialog(res["InverterSearchDialog.AddressChangeQuestionTitle"],addrString);
			DialogResult result = InputDlg.ShowDialog(this);

			try
			{
				m_comm.ClearError();
				OpenPort();
				if (m_comm.Online)
				{
					// Nothing is written if the user cancels or keeps the same address text.
					if ( result == DialogResult.OK && InputDlg.InputValue != addrString )
					{
						// Reads the Protocol cell that updateInverterInfo stored when this row was
						// selected.
						PROTOCOL protocol = (PROTOCOL) Convert.ToInt32(ucbAddress.SelectedRow.Cells["Protocol"].Text);
						byte addrCurrent = Convert.ToByte(addrString);
						// Convert.ToByte throws on text that is not a number or is above 255. The
						// outer catch then skips the change and the port is still closed.
						byte addrNew = Convert.ToByte(InputDlg.InputValue);
						ArrayList cmds = SWNTCommandList.GetForWriteInverterAdr(protocol,addrNew,addrCurrent);
						foreach ( SWNTCommand cmd in cmds )
						{
							try
							{
								// Once an error is flagged, each remaining command throws here and
								// is skipped by the inner catch, so the rest of the sequence is
								// not sent.
								if ( m_comm.IsError )
									throw new SWNTException(SWNT_ERROR.ERROR_RX_EXCEPTION,"");
							
								// The timeout is stretched by AddressChangeFactor, and
								// CommandPause spaces out the commands.
								m_comm.Send(cmd,m_comm.DefaultTimeout *monitor.MonitorSettings.AddressChangeFactor);
								m_comm.WaitOnEndSend();
								System.Threading.Thread.Sleep(monitor.MonitorSettings.CommandPause);
							}
							catch ( Exception )
							{
								;
							}
						}

						if ( !m_comm.IsError )
						{
							// vars comm query
							//
							SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_OLV,addrNew,0xff,m_comm);
							System.Threading.Thread.Sleep(monitor.MonitorSettings.CommandPause);

							// The code waits only if the command was accepted for sending.
							bool send = m_comm.Send(cmd,m_comm.DefaultTimeout *monitor.MonitorSettings.AddressChangeFactor);
							if ( send )
							{
								m_comm.WaitOnEndSend();
							}
							if ( cmd.GetStatus() == SWCommand.STATUS.COMPLETE )
							{
								UltraGridRow row = ucbAddress.SelectedRow;
								if ( row != null )
								{
									row.Cells["Address"].Value = addrNew;
									Application.DoEvents();
									updateInverterInfo();
								}
							}
						}
					}
					// updateUI selects the first row again, which may differ from the edited row,
					// and queries that row's info.
					updateUI();
				}
			}
			catch ( Exception )
			{

			}
			finally
			{
				ClosePort();
			}
		}

		private void SWNTPingDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Releases an owned port when the dialog closes. An external port is not affected.
			ClosePort();
		}
	}
}
