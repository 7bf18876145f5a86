using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Startbildschirm des NTMonitors: ein kleines Fenster mit Statustext und Fortschrittsbalken.
	/// Es laeuft in einem eigenen Thread mit eigener Nachrichtenschleife, damit es sich auch dann
	/// neu zeichnet, wenn der Hauptthread mit Datenbank-Update und Systemaufbau beschaeftigt ist.
	/// All access from other threads goes through the static methods, which marshal onto the
	/// splash thread with Invoke.
	/// </summary>
	public class SWNTSplash : System.Windows.Forms.Form
	{
		#region members
		private static SWNTSplash m_Instance = null;
		private static Thread m_Thread = null;
		private static readonly object m_Lock = new object();
		// Status und Fortschritt, die vor dem Erscheinen des Fensters gesetzt wurden
		private static string m_strStatus = "";
		private static int m_intPercent = 0;
		private static bool m_bCloseRequested = false;
		// gesetzt, sobald das Fenster sichtbar und gezeichnet ist
		private static ManualResetEvent m_Shown = new ManualResetEvent(false);

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pbProgress;

		private delegate void SetStatusDelegate(string text, int percent);
		#endregion

		#region constructor
		private SWNTSplash()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(336, 32);
			this.lblTitle.Text = "NTMonitor";
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 56);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(336, 20);
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(12, 84);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(336, 18);
			this.pbProgress.Minimum = 0;
			this.pbProgress.Maximum = 100;
			// 
			// SWNTSplash
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(360, 116);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pbProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Name = "SWNTSplash";
			this.Text = "NTMonitor";
			this.Load += new System.EventHandler(this.SWNTSplash_Load);
			this.Shown += new System.EventHandler(this.SWNTSplash_Shown);
			this.ResumeLayout(false);
		}
		#endregion

		#region static interface
		/// <summary>
		/// Startet den Splash-Thread; ein zweiter Aufruf bei laufendem Splash tut nichts.
		/// The thread is a background thread, so it never keeps the process alive.
		/// </summary>
		public static void ShowSplashScreen()
		{
			lock(m_Lock)
			{
				if(m_Thread != null)
				{
					return;
				}
				m_bCloseRequested = false;
				m_Shown.Reset();
				m_Thread = new Thread(new ThreadStart(SWNTSplash.runSplash));
				m_Thread.IsBackground = true;
				m_Thread.Name = "SWNTSplash";
				m_Thread.SetApartmentState(ApartmentState.STA);
				m_Thread.Start();
			}
			// GDI+ is not safe against two threads drawing text at once: the caller goes on only
			// when the window has been painted, and later paints happen inside Invoke (SetStatus),
			// while the caller waits.
			m_Shown.WaitOne(5000, false);
		}

		/// <summary>
		/// Setzt Statustext und Fortschritt (0..100). Before the window exists the values are
		/// kept and shown when it appears.
		/// </summary>
		public static void SetStatus(string text, int percent)
		{
			SWNTSplash splash = null;
			string strText = (text == null) ? "" : text;
			int intPercent = Math.Max(0, Math.Min(100, percent));
			lock(m_Lock)
			{
				m_strStatus = strText;
				m_intPercent = intPercent;
				splash = m_Instance;
			}
			if(splash != null)
			{
				try
				{
					splash.Invoke(new SetStatusDelegate(splash.applyStatus), new object[] { strText, intPercent });
				}
				catch(Exception)
				{
					// das Fenster wurde inzwischen geschlossen
				}
			}
		}

		/// <summary>
		/// Schliesst den Splash und wartet auf das Ende seines Threads. Safe to call more than
		/// once and before the window has appeared.
		/// </summary>
		public static void CloseForm()
		{
			SWNTSplash splash = null;
			Thread thread = null;
			lock(m_Lock)
			{
				m_bCloseRequested = true;
				splash = m_Instance;
				thread = m_Thread;
			}
			if(splash != null)
			{
				try
				{
					splash.Invoke(new MethodInvoker(splash.Close));
				}
				catch(Exception)
				{
					// das Fenster wurde inzwischen geschlossen
				}
			}
			if(thread != null && thread != Thread.CurrentThread)
			{
				thread.Join(2000);
			}
			lock(m_Lock)
			{
				if(m_Thread == thread)
				{
					m_Thread = null;
				}
			}
		}
		#endregion

		#region splash thread
		private static void runSplash()
		{
			SWNTSplash splash = new SWNTSplash();
			try
			{
				Application.Run(splash);
			}
			finally
			{
				lock(m_Lock)
				{
					m_Instance = null;
				}
				m_Shown.Set();
				splash.Dispose();
			}
		}

		private void SWNTSplash_Load(object sender, EventArgs e)
		{
			bool bClose;
			lock(m_Lock)
			{
				m_Instance = this;
				applyStatus(m_strStatus, m_intPercent);
				bClose = m_bCloseRequested;
			}
			if(bClose)
			{
				this.BeginInvoke(new MethodInvoker(this.Close));
			}
		}

		private void SWNTSplash_Shown(object sender, EventArgs e)
		{
			paintNow();
			m_Shown.Set();
		}

		private void applyStatus(string text, int percent)
		{
			lblStatus.Text = text;
			pbProgress.Value = percent;
			paintNow();
		}

		/// <summary>
		/// Zeichnet Fenster und Controls sofort, nicht erst beim naechsten Leerlauf des Threads.
		/// </summary>
		private void paintNow()
		{
			this.Invalidate(true);
			this.Update();
			foreach(Control c in this.Controls)
			{
				c.Update();
			}
		}
		#endregion
	}
}
