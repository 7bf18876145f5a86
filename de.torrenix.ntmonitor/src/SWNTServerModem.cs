/*
 * A dialog for setting up a modem on a serial port. `init` fills two combo boxes from database
 * tables: the serial port configurations, and the modem types whose idModemCategory is 2. When
 * Configure is clicked, `configure` opens an `SWModem` on the chosen port. It reads the init
 * strings for the chosen modem type, sorted by intOrder, and sends them one at a time as AT
 * commands. It stops at the first command that is not acknowledged, then disposes the modem and
 * resets the status bar. On Load, the designer texts are replaced with resource strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;

using de.torrenix.communication.protocol;
using de.torrenix.communication;
using de.torrenix.ntmonitor.database;

namespace de.torrenix.ntmonitor
{
	public class SWNTServerModem : System.Windows.Forms.Form
	{
		private Infragistics.Win.Misc.UltraButton ubConfigure;
		private System.Windows.Forms.ComboBox comboModemType;
		private System.Windows.Forms.ComboBox comboPort;
		private DataSetModemType dataSetModemType;
		private DataSetSerConf dataSetSerConf;
		private System.Windows.Forms.Label labModemType;
		private System.Windows.Forms.Label labPort;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Infragistics.Win.Misc.UltraButton ubClose;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.Misc.UltraLabel ulDescription;

		/// <summary>
		/// Set only while `configure` runs; its finally block disposes it and sets it back to null.
		/// `Dispose` also releases it if the form is disposed while it is set.
		/// </summary>
		private SWModem modem = null;

		public SWNTServerModem()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			init();
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			usbMain.Panels["Text"].Text = res["ServerModemDialog.StatusBarReady"];
		}

		private void init()
		{
			SWNTDBAccess db = SWNTDBAccess.GetInstance();
			OleDbDataAdapter config = new OleDbDataAdapter("SELECT * FROM tbcSerConf",db.Connection);
			OleDbDataAdapter modem = new OleDbDataAdapter("SELECT * FROM tbcModemType where idModemCategory = " + 2.ToString(),db.Connection);
				
				
			// Remembers whether the shared connection was already open, so the finally block
			// closes it only if this method opened it.
			bool isOpen = !db.IsClosed;
			try
			{
				// Clearing first keeps a repeated call from adding the same rows twice to the
				// bound tables.
				dataSetModemType.Clear();
				dataSetSerConf.Clear();
				db.Open();
				config.Fill(dataSetSerConf,"tbcSerConf");
				modem.Fill(dataSetModemType,"tbcModemType");
						
			}
			catch(System.Exception)
			{
			}
			finally
			{
				// Any exception from the fills is swallowed above, so the combos may be left
				// empty.
				if(!isOpen)
					db.Close();
			}

		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The modem is disposed before the designer components, and only on explicit disposal.
			if( disposing )
			{
				if(this.modem != null)
					this.modem.Dispose();
				this.modem = null;
				if(components != null)
				{
					components.Dispose();
				}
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
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel usb_Text = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel usb_Progress = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTServerModem));
			Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
			this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.ubConfigure = new Infragistics.Win.Misc.UltraButton();
			this.comboModemType = new System.Windows.Forms.ComboBox();
			this.dataSetModemType = new DataSetModemType();
			this.comboPort = new System.Windows.Forms.ComboBox();
			this.dataSetSerConf = new DataSetSerConf();
			this.labModemType = new System.Windows.Forms.Label();
			this.labPort = new System.Windows.Forms.Label();
			this.ubClose = new Infragistics.Win.Misc.UltraButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ulDescription = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.dataSetModemType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetSerConf)).BeginInit();
			this.SuspendLayout();
			// 
			// usbMain
			// 
			this.usbMain.Location = new System.Drawing.Point(0, 288);
			this.usbMain.Name = "usbMain";
			usb_Text.Key = "Text";
			usb_Text.Width = 200;
			usb_Progress.Key = "Progress";
			usb_Progress.ProgressBarInfo.ShowLabel = false;
			usb_Progress.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			usb_Progress.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
			this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
																									   usb_Text,
																									   usb_Progress});
			this.usbMain.Size = new System.Drawing.Size(274, 23);
			this.usbMain.SizeGripVisible = Infragistics.Win.DefaultableBoolean.True;
			this.usbMain.TabIndex = 0;
			this.usbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2000;
			// 
			// ubConfigure
			// 
			Appearance2.Image = 0;
			this.ubConfigure.Appearance = Appearance2;
			this.ubConfigure.Location = new System.Drawing.Point(104, 184);
			this.ubConfigure.Name = "ubConfigure";
			this.ubConfigure.Size = new System.Drawing.Size(152, 26);
			this.ubConfigure.TabIndex = 2;
			this.ubConfigure.Text = "Fernmodem konfigurieren";
			this.ubConfigure.Click += new System.EventHandler(this.ubConfigure_Click);
			// 
			// comboModemType
			// 
			this.comboModemType.DataSource = this.dataSetModemType.tbcModemType;
			this.comboModemType.DisplayMember = "strModemName";
			this.comboModemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboModemType.Location = new System.Drawing.Point(16, 152);
			this.comboModemType.Name = "comboModemType";
			this.comboModemType.Size = new System.Drawing.Size(240, 21);
			this.comboModemType.TabIndex = 13;
			this.comboModemType.ValueMember = "idModemType";
			// 
			// dataSetModemType
			// 
			this.dataSetModemType.DataSetName = "DataSetModemType";
			this.dataSetModemType.Locale = new System.Globalization.CultureInfo("de-DE");
			// 
			// comboPort
			// 
			this.comboPort.DataSource = this.dataSetSerConf.tbcSerConf;
			this.comboPort.DisplayMember = "strName";
			this.comboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPort.Location = new System.Drawing.Point(88, 88);
			this.comboPort.Name = "comboPort";
			this.comboPort.Size = new System.Drawing.Size(168, 21);
			this.comboPort.TabIndex = 12;
			this.comboPort.ValueMember = "idSerConf";
			// 
			// dataSetSerConf
			// 
			this.dataSetSerConf.DataSetName = "DataSetSerConf";
			this.dataSetSerConf.Locale = new System.Globalization.CultureInfo("de-DE");
			// 
			// labModemType
			// 
			this.labModemType.AutoSize = true;
			this.labModemType.BackColor = System.Drawing.Color.Transparent;
			this.labModemType.Location = new System.Drawing.Point(16, 128);
			this.labModemType.Name = "labModemType";
			this.labModemType.Size = new System.Drawing.Size(57, 16);
			this.labModemType.TabIndex = 71;
			this.labModemType.Text = "Modemtyp";
			this.labModemType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labPort
			// 
			this.labPort.AutoSize = true;
			this.labPort.BackColor = System.Drawing.Color.Transparent;
			this.labPort.Location = new System.Drawing.Point(16, 88);
			this.labPort.Name = "labPort";
			this.labPort.Size = new System.Drawing.Size(25, 16);
			this.labPort.TabIndex = 70;
			this.labPort.Text = "Port";
			this.labPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ubClose
			// 
			Appearance1.Image = 1;
			this.ubClose.Appearance = Appearance1;
			this.ubClose.Location = new System.Drawing.Point(104, 216);
			this.ubClose.Name = "ubClose";
			this.ubClose.Size = new System.Drawing.Size(152, 26);
			this.ubClose.TabIndex = 72;
			this.ubClose.Text = "Schließen";
			this.ubClose.Click += new System.EventHandler(this.ubClose_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 176);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(64, 64);
			this.pictureBox1.TabIndex = 73;
			this.pictureBox1.TabStop = false;
			// 
			// ulDescription
			// 
			Appearance3.TextVAlign = Infragistics.Win.VAlign.Top;
			this.ulDescription.Appearance = Appearance3;
			this.ulDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ulDescription.Location = new System.Drawing.Point(16, 16);
			this.ulDescription.Name = "ulDescription";
			this.ulDescription.Size = new System.Drawing.Size(240, 56);
			this.ulDescription.TabIndex = 74;
			this.ulDescription.Text = "Schließen Sie das Modem an den ausgewählten COM-Port an um es zu konfigurieren.";
			// 
			// SWNTServerModem
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(274, 311);
			this.Controls.Add(this.ulDescription);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ubClose);
			this.Controls.Add(this.labModemType);
			this.Controls.Add(this.labPort);
			this.Controls.Add(this.comboModemType);
			this.Controls.Add(this.comboPort);
			this.Controls.Add(this.ubConfigure);
			this.Controls.Add(this.usbMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SWNTServerModem";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fernmodem einrichten";
			this.Load += new System.EventHandler(this.SWNTServerModem_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataSetModemType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetSerConf)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns true only if the port opened and every init string got the expected answer. If
		/// the modem type has no init strings, the result of `Open` stands, so an empty list counts
		/// as success.
		/// </summary>
		private bool configure()
		{
			bool ret = false;
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			try
			{
				// init modem
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				usbMain.Panels["Text"].Text = res["ServerModemDialog.StatusBarConfigRunning"];
				usbMain.Panels["Progress"].ProgressBarInfo.Value = 0;
				

				// The port is opened by the combo's displayed strName text, not by its idSerConf
				// value.
				this.modem = new SWModem(this.comboPort.Text);
					
				ret = this.modem.Open();
				if(ret)
				{
					// configure modem
					// read all available inits for the modem
					string commandStr = "SELECT i.strInit "
						+ "from tbcModemInitString i, tbcModemTypeModemInitStrings ti "
						+ " WHERE i.idInitString = ti.idInitString AND ti.idModemType = " + int.Parse(comboModemType.SelectedValue.ToString())
						+ " ORDER BY ti.intOrder ASC";

					// The query uses the selected idModemType parsed as an int. If nothing is
					// selected, the parse throws, and the catch block shows the internal-error
					// message.
					SWNTDBAccess db = SWNTDBAccess.GetInstance();
					DataSet initSet = db.SQLQuery(commandStr);

					int commandTimeOut = 5000;
					usbMain.Panels["Progress"].ProgressBarInfo.Value = 0;
					// The value is raised before each command is sent. For three rows the bar
					// shows 1, 2, then 3 while each command is in flight.
					usbMain.Panels["Progress"].ProgressBarInfo.Maximum = initSet.Tables[0].Rows.Count;
					foreach(DataRow row in initSet.Tables[0].Rows)
					{
						string answer = "";
						modem.ClearError();
						usbMain.Panels["Progress"].ProgressBarInfo.Value += 1;
						// Lets the status bar repaint, because the loop blocks the UI thread while
						// it waits for answers.
						Application.DoEvents();

						SWModemCommand command;
						// Each command must bring back the modem's configured OK reply within
						// `commandTimeOut` of 5000; the answer text is returned even on failure.
						ret = modem.ATCommandWithAnswer(row["strInit"].ToString().Trim(), modem.ModemSettings.ATOK , commandTimeOut, out answer, out command);
						if(!ret)
						{
							// An empty answer gets the no-answer message. Any other answer is
							// shown together with the command that failed.
							if (answer.Trim().Length < 1) 
							{
								MessageBox.Show(this, res["ServerModemDialog.Message.ModemConfigNoAnswer"], res["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
							}
							MessageBox.Show(this, String.Format(res["ServerModemDialog.Message.ModemConfigFailed"], row["strInit"].ToString().Trim(), answer), res["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);

							break;
						}


					} // configuration

				}
				else
				{
					// If the port could not be opened, no database query is made and the method
					// returns false.
					MessageBox.Show(this, this.localizedErrorMessage(SWNT_ERROR.ERROR_PORT_NOT_OPEN),res["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);

				}

			}
			catch(System.Exception)
			{
				// Any exception ends the run with false and an error message; the finally block
				// still releases the port.
				ret = false;
				MessageBox.Show(this, res["Error.ERROR_INTERNAL"], res["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Close Serial port
				if(this.modem != null)
				{
					// A failure while disposing is ignored, so the status bar and cursor are still
					// reset below.
					try
					{
						modem.Dispose();
					}
					catch(System.Exception)
					{
					}
					this.modem = null;
				}
				usbMain.Panels["Progress"].ProgressBarInfo.Value = 0;
				usbMain.Panels["Text"].Text = res["ServerModemDialog.StatusBarReady"];
				System.Windows.Forms.Cursor.Current = Cursors.Default;

			}

			return ret;
		}


		/// <summary>
		/// Maps an error code to the resource string "Error." plus its name. `ERROR_NONE` and
		/// unlisted codes give an empty string. As a side effect, any code other than `ERROR_NONE`
		/// turns off `DoOnlineData` in the monitor settings.
		/// </summary>
		private string localizedErrorMessage(SWNT_ERROR err)
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			string message = "";
			if(err != SWNT_ERROR.ERROR_NONE)
			{
				SWNTMonitor.GetInstance().MonitorSettings.DoOnlineData = false;
				switch(err)
				{
					case SWNT_ERROR.ERROR_RX_EXCEPTION:
						message = res["Error.ERROR_RX_EXCEPTION"];
						break;
					case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED:
						message = res["Error.ERROR_COMMAND_EXECUTION_FAILED"];
						break;
					case SWNT_ERROR.ERROR_JOB_ABORTED:
						message = res["Error.ERROR_JOB_ABORTED"];
						break;
					case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED:
						message = res["Error.ERROR_MODEM_CONNECT_FAILED"];
						break;
					case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED:
						message = res["Error.ERROR_MODEM_NOT_CONNECTED"];
						break;
					case SWNT_ERROR.ERROR_PORT_NOT_OPEN:
						message = res["Error.ERROR_PORT_NOT_OPEN"];
						break;
					case SWNT_ERROR.ERROR_TIMEOUT:
						message = res["Error.ERROR_TIMEOUT"];
						break;
					case SWNT_ERROR.ERROR_WRITE_DB:
						message = res["Error.ERROR_WRITE_DB"];
						break;
					case SWNT_ERROR.ERROR_INTERNAL:
						message = res["Error.ERROR_INTERNAL"];
						break;
					default:
						break;
				}
			}

			return message;

		}
		
		private void ubConfigure_Click(object sender, System.EventArgs e)
		{
			// The success box appears only when `configure` returned true; failures have already
			// shown their own message.
			if (configure()) 
			{
				SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
				MessageBox.Show(this, res["ServerModemDialog.Message.ModemConfigSuccess"], res["InfoMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Information);
				
			}
		}

		private void SWNTServerModem_Load(object sender, System.EventArgs e)
		{
			SWUtil.DisableCloseMenu(this);
			// Replaces the fixed German designer captions with localized resource strings each
			// time the form loads.
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();	
			// set caption
			this.Text = res["ServerModem.Title"];
			this.ulDescription.Text = res["ServerModem.Description"];
			this.labPort.Text = res["ServerModem.Port"];
			this.labModemType.Text = res["ServerModem.Modem"];
			this.ubConfigure.Text = res["ServerModem.ButtonConfigure"];
			this.ubClose.Text = res["ServerModem.ButtonClose"];
		}
		private void ubClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
