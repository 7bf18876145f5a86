/*
 * Shows a fixed modal dialog while a system's serial port is opened on a background thread, and
 * decides when that attempt is finished. Load starts the worker thread and a one-shot timer that
 * runs on the UI thread. Each tick moves the progress bar forward and checks four things: the
 * carrier-detect flag set by StatusChanged, the connector's Connected flag, the time spent so far,
 * and the result the worker stored in m_Opened. It also scans the connector's Trash text for modem
 * replies. End reports any failure, sets DialogResult, closes the port only on failure and closes
 * the form, and Closing and Dispose then join the worker thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using de.torrenix.communication.protocol;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Zusammenfassung für SWNTConnectSystem.
	/// </summary>
	public class SWNTConnectSystem : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar upbMain;
		private Infragistics.Win.Misc.UltraButton ubStop;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        private System.Timers.Timer timerCheckState;
        /// <summary>
        /// Total wait budget in the same units as the timer interval, because m_Step is used both
        /// as the interval and as the amount added to m_Diff.
        /// </summary>
        private int m_End;
        /// <summary>
        /// Sum of the steps counted so far; the attempt times out once this reaches m_End.
        /// </summary>
        private int m_Diff;
        private int m_Step;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;
		private SWNTInverterSystem m_System=null;
		private Thread m_thread=null;
		/// <summary>
		/// Written by the worker thread in run and read by timer ticks on the UI thread; stays
		/// ERROR_NONE until OpenSystemPort returns, or for good if it throws.
		/// </summary>
		private SWNT_ERROR m_Opened = SWNT_ERROR.ERROR_NONE;
        /// <summary>
        /// Set from the connector's StatusChanged event; a true value ends the wait on the next
        /// tick.
        /// </summary>
        private bool m_rlsd = false;

		public SWNTConnectSystem(SWNTInverterSystem sys)
		{
			m_System=sys;
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            // This handler is removed in End; the removal works because delegates with the same
            // target and method compare equal.
            m_System.SerialConnector.StatusChanged += new StatusChangedHandler(SerialConnector_StatusChanged);
        }

		/// <summary>
		/// Body of the worker thread. If OpenSystemPort throws, the exception is swallowed, so the
		/// outcome is then decided only by Connected, carrier detect or the timeout.
		/// </summary>
		public void run()
		{
      try 
      {
          if(m_System != null)
          {
              SWNT_ERROR e = m_System.OpenSystemPort(false);
              m_Opened = e;
          }
      }
      catch
      {

      }
		}

    /// <summary>
    /// Called from both Closing and Dispose; the second call finds m_thread null and only stops the
    /// timer again.
    /// </summary>
    private void endThread()
    {
	   try
	   {
        
        this.timerCheckState.Stop();
        if (m_thread != null)
        {
            // Blocks the UI thread until OpenSystemPort has returned.
            m_thread.Join();
        }
        m_thread = null;
      }
      catch(Exception )
      {
      }
    }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				endThread();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTConnectSystem));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.upbMain = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.ubStop = new Infragistics.Win.Misc.UltraButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.timerCheckState = new System.Timers.Timer();
            this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.timerCheckState)).BeginInit();
            this.SuspendLayout();
            // 
            // upbMain
            // 
            this.upbMain.Location = new System.Drawing.Point(16, 16);
            this.upbMain.Name = "upbMain";
            this.upbMain.Size = new System.Drawing.Size(448, 23);
            this.upbMain.Step = 2;
            this.upbMain.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Segmented;
            this.upbMain.TabIndex = 0;
            this.upbMain.Text = "[Formatted]";
            this.upbMain.TextVisible = false;
            // 
            // ubStop
            // 
            appearance1.Image = 0;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ubStop.Appearance = appearance1;
            this.ubStop.AutoSize = true;
            this.ubStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubStop.ImageList = this.imageList;
            this.ubStop.Location = new System.Drawing.Point(480, 16);
            this.ubStop.Name = "ubStop";
            this.ubStop.Size = new System.Drawing.Size(26, 26);
            this.ubStop.TabIndex = 1;
            this.ubStop.Click += new System.EventHandler(this.ubStop_Click);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // timerCheckState
            // 
            this.timerCheckState.AutoReset = false;
            this.timerCheckState.SynchronizingObject = this;
            this.timerCheckState.Elapsed += new System.Timers.ElapsedEventHandler(this.timerCheckState_Elapsed);
            // 
            // usbMain
            // 
            this.usbMain.Location = new System.Drawing.Point(0, 56);
            this.usbMain.Name = "usbMain";
            appearance3.FontData.BoldAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            statusPanel1.Appearance = appearance3;
            statusPanel1.Key = "Marquee";
            statusPanel1.MarqueeInfo.Delay = 40;
            statusPanel1.MarqueeInfo.MarqueeScrollAmount = 2;
            statusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            statusPanel1.Text = "Verbinden mit ...";
            this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            statusPanel1});
            this.usbMain.Size = new System.Drawing.Size(528, 23);
            this.usbMain.TabIndex = 2;
            this.usbMain.Text = "ultraStatusBar1";
            // 
            // SWNTConnectSystem
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.ubStop;
            this.ClientSize = new System.Drawing.Size(528, 79);
            this.Controls.Add(this.usbMain);
            this.Controls.Add(this.ubStop);
            this.Controls.Add(this.upbMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SWNTConnectSystem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SWNTConnectSystem";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SWNTConnectSystem_Closing);
            this.Load += new System.EventHandler(this.SWNTConnectSystem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timerCheckState)).EndInit();
            this.ResumeLayout(false);

        }


		#endregion

		/// <summary>
		/// Startup, Anzeige der Werte ...
		/// </summary>
		/// 

		private void SWNTConnectSystem_Load(object sender, System.EventArgs e)
		{
            // close Menu & button disablen
            SWUtil.DisableCloseMenu(this);

            SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();

            this.Text = resources["SystemConnectDlg.Title"];

            if(m_System.ConnectionType == CONNECTION_TYPE.MODEM)
            {
                this.usbMain.Panels["Marquee"].Text = string.Format(resources["SystemConnectDlg.ModemInfo"], m_System.LocationModemLine);
			}
			else
			{
                this.usbMain.Panels["Marquee"].Text = string.Format(resources["SystemConnectDlg.DirectInfo"], m_System.SerialConnector.Port);
			}

            ThreadStart starter = new ThreadStart(this.run);
            m_thread = new Thread(starter);
            m_thread.Name = "ConnectThread für: " + m_System.SystemName;
            m_thread.Start();

            // Worked example: a budget of 30000 gives 30000/20 = 1500, which is capped at 500, so
            // about 60 ticks. A budget of 10 gives 0, which is raised to 1.
            m_End = m_System.ConnectionType == CONNECTION_TYPE.DIRECT ? m_System.SerialConnector.DefaultTimeout : SWNTMonitor.GetInstance().MonitorSettings.DialTimeout;
            
            m_Diff = 0;
            m_Step = m_End/20;
            if(m_Step < 1)
                m_Step = 1;
            else if(m_Step > 500)
                m_Step = 500;

            // The bar's maximum equals the budget, so the bar is full exactly when m_Diff reaches
            // m_End.
            this.upbMain.Maximum = m_End;
            this.upbMain.Value = 0;

            // Only the first tick waits twice the port-opening time; later ticks wait m_Step, yet
            // the first tick still adds only m_Step to m_Diff.
            timerCheckState.Interval = 2 * SWNTMonitor.GetInstance().MonitorSettings.PortOpeningTime;
            timerCheckState.Start();
		}

        private void End(string addInfo)
        {
            this.timerCheckState.Stop();

            SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();

            // Unsubscribes before any message box is shown, so a late status change can no longer
            // touch m_rlsd.
            m_System.SerialConnector.StatusChanged -= new StatusChangedHandler(SerialConnector_StatusChanged);

            bool connected = false;
            // When the open call reported no error, success depends only on Connected, and the
            // failure text depends on whether the connection is direct or by modem.
            if (m_Opened == SWNT_ERROR.ERROR_NONE)
            {
                connected = m_System.SerialConnector.Connected;
                if (!connected)
                {
                    if (m_System.ConnectionType == CONNECTION_TYPE.DIRECT)
                        MessageBox.Show(this, resources["Error.ERROR_PORT_OPEN"] + "\n[" + m_System.SystemName + "]\n" + addInfo,
                            resources["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(this, resources["Error.ERROR_MODEM_CONNECT_FAILED"] + "\n[" + m_System.SystemName + "]\n"  + addInfo,
                            resources["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Error codes not listed here leave txt empty, so the message then shows only the
                // system name and addInfo.
                string txt = "";
                switch (m_Opened)
                {
                    case SWNT_ERROR.ERROR_RX_EXCEPTION:
                        txt = resources["Error.ERROR_RX_EXCEPTION"];
                        break;
                    case SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED:
                        txt = resources["Error.ERROR_COMMAND_EXECUTION_FAILED"];
                        break;
                    case SWNT_ERROR.ERROR_INTERNAL:
                        txt = resources["Error.ERROR_INTERNAL"];
                        break;
                    case SWNT_ERROR.ERROR_JOB_ABORTED:
                        txt = resources["Error.ERROR_JOB_ABORTED"];
                        break;
                    case SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED:
                        txt = resources["Error.ERROR_MODEM_CONNECT_FAILED"];
                        break;
                    case SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED:
                        txt = resources["Error.ERROR_MODEM_NOT_CONNECTED"];
                        break;
                    case SWNT_ERROR.ERROR_PORT_NOT_OPEN:
                        txt = resources["Error.ERROR_PORT_NOT_OPEN"];
                        break;
                    case SWNT_ERROR.ERROR_TIMEOUT:
                        txt = resources["Error.ERROR_TIMEOUT"];
                        break;
                    case SWNT_ERROR.ERROR_WRITE_DB:
                        txt = resources["Error.ERROR_WRITE_DB"];
                        break;
                }
                MessageBox.Show(this, txt  + "\n[" + m_System.SystemName + "]\n" + addInfo,
                    resources["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            m_System.SerialConnector.ClearError();

            // OK is returned only when Connected was true; every other path returns Cancel.
            this.DialogResult = connected ? DialogResult.OK : DialogResult.Cancel;

            // Only a failed attempt is shut down here; a connected port stays open for the caller.
            if(!connected)
            {
                m_System.SerialConnector.WaitOnEndSend(1000);
                m_System.SerialConnector.Close();
            }

            this.Close();
        }

        /// <summary>
        /// Runs on the UI thread because SynchronizingObject is the form. AutoReset is false, so
        /// every path that continues must restart the timer, and returning after End leaves it
        /// stopped.
        /// </summary>
        private void timerCheckState_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.upbMain.Value = Math.Min(this.upbMain.Value + m_Step, this.upbMain.Maximum);
            // Lets the form repaint the bar while the tick is still running.
            System.Windows.Forms.Application.DoEvents();
            
            m_Diff += m_Step;
            
            // Ends on carrier detect, on Connected, on timeout, or on any error stored by the
            // worker; End then sorts out success from failure.
            bool bEnd = m_rlsd || m_System.SerialConnector.Connected || m_Diff >= m_End || m_Opened != SWNT_ERROR.ERROR_NONE;
            
            if(bEnd)
            {
                End("");
                return;
            }

            string str = "";

            lock(m_System.SerialConnector)
            {
                if(m_System.SerialConnector.Trash != null)
                {
                    str = m_System.SerialConnector.Trash.ToString().Trim();
                }
            }
            // Matching is by substring and in this order, so a reply that contains ERROR ends with
            // that reason even if it also contains CONNECT.
            if(str.Length > 0)
            {
                if(str.IndexOf("BUSY", 0) > -1)
                {
                    End("Modem: BUSY");
                    return;
                }
                else if(str.IndexOf("ERROR", 0) > -1)
                {
                    End("Modem: ERROR");
                    return;
                }
                else if(str.IndexOf("DIALTONE", 0) > -1)
                {
                    End("Modem: NO DIALTONE");
                    return;
                }
                else if(str.IndexOf("CARRIER", 0) > -1)
                {
                    End("Modem: NO CARRIER");
                    return;
                }
                else if(str.IndexOf("CONNECT", 0) > -1)
                {
                    SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();
                    // When CONNECT is seen but Connected is still false, this extra message is
                    // shown, and End still decides the result from Connected.
                    if (!m_System.SerialConnector.Connected)
                    {
                        MessageBox.Show(this, resources["Error.ERROR_RLSD_STATUS_FAILED"] + "\n[" + m_System.SystemName + "]",    
                            resources["ErrorMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    End("");
                    
                    return;
                }
                // No known reply yet, so polling goes on at the normal step.
                timerCheckState.Interval = m_Step;
                timerCheckState.Start();
                return;
            }
            timerCheckState.Interval = m_Step;
            timerCheckState.Start();
        }

        /// <summary>
        /// Also the form's CancelButton. It stops polling and closes the port before End, so End
        /// reports the abort text as addInfo.
        /// </summary>
        private void ubStop_Click(object sender, System.EventArgs e)
        {
            SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();

            timerCheckState.Stop();
            
            m_System.SerialConnector.Close();

            End(resources["Error.ERROR_JOB_ABORTED"]);
        }

        private void SerialConnector_StatusChanged(object sender, SWStatusChangeEventArgs e)
        {
            m_rlsd = e.Status.rlsd;
        }

        private void SWNTConnectSystem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            endThread();
        }
	}
}
