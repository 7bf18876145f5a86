// Stand-in for the serial base class library JH.CommBase (CommBase.dll, class JH.CommBase.CommBase).
// Written from its callers (SWComm, SWModem, SWNTInverterSystem): only the members they use.
// The port is opened as a device file with a FileStream (Mono's SerialPort cannot open a pseudo-terminal):
// a name COMn (optionally with ':') maps to /dev/ttyS(n-1), anything else is used as a path as is.
// A background thread waits on the device with poll() and hands each received byte to OnRxChar.
// Baud rate, parity and handshake are not applied (a pseudo-terminal has none).
// Modem lines: a pseudo-terminal has none, so they are emulated: cts and dsr are true while the port is
// open, ring is never set, rlsd (carrier detect) goes up when a received line starting with "CONNECT" ends
// and down when a received line "NO CARRIER" ends (or the port closes); each change calls OnStatusChange.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace JH.CommBase
{
	/// <summary>
	/// Basisklasse fuer eine serielle Verbindung.
	/// </summary>
	public abstract class CommBase : IDisposable
	{
		/// <summary>
		/// Flusssteuerung der Schnittstelle
		/// </summary>
		public enum Handshake { none, Hardware, Software, Both }

		/// <summary>
		/// Zustand der Modemleitungen
		/// </summary>
		public struct ModemStatus
		{
			public bool cts;
			public bool dsr;
			public bool rlsd;
			public bool ring;
		}

		/// <summary>
		/// Einstellungen der Schnittstelle
		/// </summary>
		public class CommBaseSettings
		{
			public string port = "COM1:";
			public int baudRate = 9600;
			public Handshake handshake = Handshake.none;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct PollFd
		{
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

		private FileStream m_Stream = null;
		private Thread m_RxThread = null;
		private volatile bool m_Online = false;
		private volatile bool m_Stop = false;
		private bool m_rlsd = false;
		private StringBuilder m_Line = new StringBuilder();
		private object m_TxLock = new object();

		/// <summary>
		/// Liefert die Einstellungen der Schnittstelle (von der abgeleiteten Klasse ueberschrieben).
		/// </summary>
		protected virtual CommBaseSettings CommSettings()
		{
			return new CommBaseSettings();
		}

		/// <summary>
		/// Geraetedatei zum Portnamen: COMn -> /dev/ttyS(n-1), sonst der Name selbst.
		/// </summary>
		protected static string DevicePath(string port)
		{
			string name = (port == null ? "" : port.Trim()).TrimEnd(':');
			int nr;
			if (name.StartsWith("COM", StringComparison.OrdinalIgnoreCase) && int.TryParse(name.Substring(3), out nr) && nr > 0)
			{
				return "/dev/ttyS" + (nr - 1).ToString();
			}
			return name;
		}

		/// <summary>
		/// Oeffnet die Schnittstelle. false wenn sie fehlt oder belegt ist.
		/// </summary>
		public virtual bool Open()
		{
			if (m_Online) return true;
			try
			{
				m_Stream = new FileStream(DevicePath(CommSettings().port), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
			}
			catch (Exception)
			{
				m_Stream = null;
				return false;
			}
			m_Stop = false;
			m_Online = true;
			m_Line.Length = 0;
			m_RxThread = new Thread(new ThreadStart(rxLoop));
			m_RxThread.IsBackground = true;
			m_RxThread.Name = "CommBase RX " + CommSettings().port;
			m_RxThread.Start();
			if (!AfterOpen())
			{
				Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Schliesst die Schnittstelle.
		/// </summary>
		public virtual void Close()
		{
			if (m_Stream == null) return;
			BeforeClose(false);
			m_Stop = true;
			if (m_RxThread != null && m_RxThread != Thread.CurrentThread)
			{
				m_RxThread.Join(1000);
			}
			m_RxThread = null;
			try
			{
				m_Stream.Close();
			}
			catch (Exception)
			{
			}
			m_Stream = null;
			m_Online = false;
			setRlsd(false);
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Schnittstelle offen und ohne Empfangsfehler
		/// </summary>
		public bool Online
		{
			get { return m_Online; }
		}

		/// <summary>
		/// Sendet die Bytes und meldet danach OnTxDone.
		/// </summary>
		protected void Send(byte[] toSend)
		{
			lock (m_TxLock)
			{
				FileStream fs = m_Stream;
				if (fs == null) throw new IOException("port not open");
				fs.Write(toSend, 0, toSend.Length);
				fs.Flush();
			}
			OnTxDone();
		}

		protected void Send(byte toSend)
		{
			Send(new byte[] { toSend });
		}

		protected void Flush()
		{
			FileStream fs = m_Stream;
			if (fs != null) fs.Flush();
		}

		protected ModemStatus GetModemStatus()
		{
			ModemStatus ms = new ModemStatus();
			ms.cts = m_Online;
			ms.dsr = m_Online;
			ms.rlsd = m_Online && m_rlsd;
			return ms;
		}

		protected virtual bool AfterOpen()
		{
			return true;
		}

		protected virtual void BeforeClose(bool error)
		{
		}

		protected virtual void OnRxChar(byte ch)
		{
		}

		protected virtual void OnTxDone()
		{
		}

		protected virtual void OnStatusChange(ModemStatus mask, ModemStatus state)
		{
		}

		protected virtual void OnRxException(Exception e)
		{
		}

		private void setRlsd(bool value)
		{
			if (m_rlsd == value) return;
			m_rlsd = value;
			ModemStatus mask = new ModemStatus();
			mask.rlsd = true;
			OnStatusChange(mask, GetModemStatus());
		}

		/// <summary>
		/// Traegersignal aus den Textzeilen des Modems nachbilden.
		/// </summary>
		private void watchCarrier(byte b)
		{
			if (b == '\n')
			{
				string line = m_Line.ToString().Trim();
				m_Line.Length = 0;
				if (line.StartsWith("CONNECT")) setRlsd(true);
				else if (line == "NO CARRIER") setRlsd(false);
			}
			else if (b != '\r' && m_Line.Length < 40)
			{
				m_Line.Append((char)b);
			}
		}

		private void rxLoop()
		{
			byte[] buf = new byte[256];
			PollFd[] fds = new PollFd[1];
			try
			{
				fds[0].fd = (int)m_Stream.SafeFileHandle.DangerousGetHandle();
				while (!m_Stop)
				{
					fds[0].events = 1;	// POLLIN
					fds[0].revents = 0;
					if (poll(fds, 1, 50) <= 0) continue;
					if ((fds[0].revents & 1) == 0) throw new IOException("device hung up");
					int n = m_Stream.Read(buf, 0, buf.Length);
					for (int i = 0; i < n && !m_Stop; i++)
					{
						OnRxChar(buf[i]);
						watchCarrier(buf[i]);
					}
				}
			}
			catch (Exception e)
			{
				if (!m_Stop)
				{
					m_Online = false;
					OnRxException(e);
				}
			}
		}
	}
}
