using System;
using System.IO;
using System.Threading;
using JH.CommBase;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Serielle Verbindung zu den Wechselrichtern: sendet immer genau ein SWCommand,
	/// sammelt dessen Antwort, meldet Antwort, Timeout und Ende.
	/// Bytes ohne wartendes Kommando landen im Trash.
	/// </summary>
	public class SWComm : CommBase
	{
		#region Membervariablen
		/// <summary>
		/// Defaultzeit fuer die Antwort eines Kommandos [ms]
		/// </summary>
		protected int m_DefaultTimeout = 250;
		/// <summary>
		/// Das aktuell gesendete Kommando (null wenn keines unterwegs ist)
		/// </summary>
		protected SWCommand m_SWCommand = null;
		private string m_Port = "";
		private int m_BaudRate = 9600;
		private int m_PortOpeningTime = 0;
		private bool m_Error = false;
		private bool m_LastEndOK = false;
		private string m_LastReason = "";
		private SWNTTrashCommand m_Trash = null;
		private SWTimerThread m_Timer = new SWTimerThread();
		private ManualResetEvent m_EndSendFlag = new ManualResetEvent(true);
		private ManualResetEvent m_TXFreeFlag = new ManualResetEvent(true);
		private ManualResetEvent m_StatusFlag = new ManualResetEvent(false);
		#endregion

		#region Events
		public event ReplyHandler Reply;
		public event RxTimeoutHandler Timeout;
		public event SendCompleteHandler SendComplete;
		public event StatusChangedHandler StatusChanged;
		public event CommExceptionHandler CommException;
		#endregion

		/// <summary>
		/// Erzeugt die Verbindung, oeffnet den Port aber noch nicht.
		/// </summary>
		/// <param name="strPort">COMn oder Pfad der Geraetedatei</param>
		public SWComm(string strPort)
		{
			m_Port = strPort;
			m_Trash = new SWNTTrashCommand(this);
			m_Timer.Timer += new TimerHandler(OnReplyTimer);
		}

		/// <summary>
		/// Prueft ob der Port vorhanden ist: -1 fehlt, 0 belegt, 1 verfuegbar
		/// </summary>
		public static int IsPortAvailable(string strPort)
		{
			string path = DevicePath(strPort);
			if (!File.Exists(path))
				return -1;
			try
			{
				FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
				fs.Close();
			}
			catch (Exception)
			{
				return 0;
			}
			return 1;
		}

		#region Eigenschaften
		public string Port
		{
			get{ return m_Port; }
			set{ m_Port = value; }
		}

		public int CommportBaudRate
		{
			get{ return m_BaudRate; }
			set{ m_BaudRate = value; }
		}

		/// <summary>
		/// Wartezeit [ms] nach dem Oeffnen des Ports
		/// </summary>
		public int PortOpeningTime
		{
			get{ return m_PortOpeningTime; }
			set{ m_PortOpeningTime = value; }
		}

		public int DefaultTimeout
		{
			get{ return m_DefaultTimeout; }
			set{ m_DefaultTimeout = value; }
		}

		/// <summary>
		/// Empfangene Bytes, die zu keinem Kommando gehoeren (z.B. Modemmeldungen)
		/// </summary>
		public SWNTTrashCommand Trash
		{
			get{ return m_Trash; }
		}

		public bool IsError
		{
			get{ return m_Error; }
		}

		public virtual bool Connected
		{
			get{ return Online; }
		}
		#endregion

		protected override CommBaseSettings CommSettings()
		{
			CommBaseSettings cs = new CommBaseSettings();
			cs.port = m_Port;
			cs.baudRate = m_BaudRate;
			return cs;
		}

		public override bool Open()
		{
			lock(this)
			{
				m_SWCommand = null;
				m_Trash = new SWNTTrashCommand(this);
			}
			m_EndSendFlag.Set();
			bool answer = base.Open();
			if (answer && m_PortOpeningTime > 0)
			{
				Thread.Sleep(m_PortOpeningTime);
			}
			return answer && Online;
		}

		public override void Close()
		{
			base.Close();
			if (m_SWCommand != null)
			{
				EndSend("port closed");
			}
		}

		public new ModemStatus GetModemStatus()
		{
			return base.GetModemStatus();
		}

		#region Fehler
		public void ClearError()
		{
			m_Error = false;
		}

		protected void SetError()
		{
			m_Error = true;
		}
		#endregion

		#region Senden
		/// <summary>
		/// Kein Kommando unterwegs
		/// </summary>
		public bool IsReadyForSend()
		{
			return m_SWCommand == null;
		}

		/// <summary>
		/// Sendet das Kommando. Braucht es eine Antwort, laeuft der Timeout iTimeout [ms],
		/// sonst ist es mit dem Senden beendet.
		/// </summary>
		/// <returns>false wenn der Port zu, belegt oder im Fehler ist</returns>
		public virtual bool Send(SWCommand Command, int iTimeout)
		{
			lock(this)
			{
				if (!Online || m_Error || m_SWCommand != null)
				{
					return false;
				}
				m_SWCommand = Command;
				m_Trash = new SWNTTrashCommand(this);
				Command.SendCount++;
				m_EndSendFlag.Reset();
				m_StatusFlag.Reset();
				m_TXFreeFlag.Reset();
			}
			if (Command.IsReplyNeeded)
			{
				m_Timer.StartTimer(iTimeout);
			}
			try
			{
				base.Send(Command.GetCmdBytes());
			}
			catch (Exception e)
			{
				m_TXFreeFlag.Set();
				SetError();
				EndSend(e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Beendet das aktuelle Kommando und gibt WaitOnEndSend frei.
		/// </summary>
		protected void EndSend(string strReason)
		{
			SWCommand cmd;
			lock(this)
			{
				cmd = m_SWCommand;
				m_SWCommand = null;
				m_LastReason = strReason;
				m_LastEndOK = cmd != null && cmd.GetStatus() == SWCommand.STATUS.COMPLETE;
			}
			m_Timer.StopTimer();
			if (cmd != null && SendComplete != null)
			{
				SendComplete(this, new SWSendCompleteEventArgs(cmd));
			}
			m_EndSendFlag.Set();
		}

		/// <summary>
		/// Wartet bis das aktuelle Kommando beendet ist.
		/// </summary>
		/// <returns>true wenn es vollstaendig (COMPLETE) beendet wurde</returns>
		public bool WaitOnEndSend()
		{
			m_EndSendFlag.WaitOne();
			return m_LastEndOK;
		}

		public bool WaitOnEndSend(int iTimeout)
		{
			return m_EndSendFlag.WaitOne(iTimeout, false) && m_LastEndOK;
		}

		/// <summary>
		/// Wartet bis die Sendedaten draussen sind.
		/// </summary>
		public bool WaitTXFree(int iTimeout)
		{
			return m_TXFreeFlag.WaitOne(iTimeout, false);
		}

		/// <summary>
		/// Wartet auf eine Aenderung der Modemleitungen seit dem letzten Senden.
		/// </summary>
		public bool WaitOnStatusChange(int iTimeout)
		{
			bool answer = m_StatusFlag.WaitOne(iTimeout, false);
			m_StatusFlag.Reset();
			return answer;
		}
		#endregion

		#region Empfangen
		/// <summary>
		/// Jedes empfangene Byte geht an das aktuelle Kommando, sonst in den Trash.
		/// </summary>
		protected virtual void OnRxByte(object sender, SWRxByteEventArgs e)
		{
			SWCommand cmd = null;
			bool complete = false;
			lock(this)
			{
				if (m_SWCommand != null && m_SWCommand.IsReplyNeeded && m_SWCommand.GetStatus() != SWCommand.STATUS.TIMEOUT)
				{
					cmd = m_SWCommand;
					cmd.AddReply(e.Value);
					complete = cmd.GetStatus() == SWCommand.STATUS.COMPLETE;
				}
				else
				{
					m_Trash.AddReply(e.Value);
				}
			}
			if (complete)
			{
				if (Reply != null)
				{
					Reply(this, new SWReplyEventArgs(cmd));
				}
				EndSend("");
			}
		}

		/// <summary>
		/// Timeout der Antwort: Status TIMEOUT, Event Timeout; ohne Cancel wird der Fehler gesetzt.
		/// </summary>
		private void OnReplyTimer(object sender, SWTimerEventArgs e)
		{
			SWCommand cmd;
			lock(this)
			{
				cmd = m_SWCommand;
				if (cmd == null || !cmd.IsReplyNeeded || cmd.GetStatus() == SWCommand.STATUS.COMPLETE)
				{
					return;
				}
				cmd.SetStatus(SWCommand.STATUS.TIMEOUT);
			}
			SWRxTimeoutEventArgs args = new SWRxTimeoutEventArgs(cmd);
			if (Timeout != null)
			{
				Timeout(this, args);
			}
			if (!args.Cancel)
			{
				SetError();
			}
			EndSend("timeout");
		}

		protected override void OnRxChar(byte ch)
		{
			OnRxByte(this, new SWRxByteEventArgs(ch));
		}

		protected override void OnTxDone()
		{
			m_TXFreeFlag.Set();
			SWCommand cmd = m_SWCommand;
			if (cmd != null && !cmd.IsReplyNeeded)
			{
				if (cmd.GetStatus() != SWCommand.STATUS.COMPLETE)
				{
					cmd.SetStatus(SWCommand.STATUS.COMPLETE);
				}
				EndSend("");
			}
		}

		protected override void OnStatusChange(ModemStatus mask, ModemStatus state)
		{
			m_StatusFlag.Set();
			if (StatusChanged != null)
			{
				StatusChanged(this, new SWStatusChangeEventArgs(state));
			}
		}

		protected override void OnRxException(Exception e)
		{
			SetError();
			if (m_SWCommand != null)
			{
				EndSend(e.Message);
			}
			if (CommException != null)
			{
				CommException(this, new SWCommExceptionEventArgs(new SWCommException("receive failed", e), this));
			}
		}
		#endregion
	}
}
