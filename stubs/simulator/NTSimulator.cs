// Device stand-in for the inverters on the NT bus (and optionally the Hayes modem in front of them).
// Creates a pseudo-terminal (raw, no echo), links its slave at the path given with --link and answers the
// NT protocol with the reply layouts that SWNTHRData decodes (5-byte requests, 13-byte replies,
// byte-sum checksum). Every answer is computed from the simulator's own state: a clock (host time plus an
// offset that SET_DATETIME changes) and a deterministic production model; SET commands change that state.
//
//   mono NTSimulator.exe --link PATH [--inverter ADDR:SERIES:PROT:SERNR:FW]... [--modem]
//        [--dial ok|busy|nocarrier|noanswer] [--connect-delay MS] [--guard MS] [--verbose]
//
// SERIES is NT10K (three sub-inverters), NT1800, NT850V or NT750V; PROT is 10, 11 or 12.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace NTSimulator
{
	/// <summary>
	/// Ein simulierter Wechselrichter mit seinem Zustand und seinem Produktionsmodell.
	/// </summary>
	class Inverter
	{
		public byte Address;
		public int Series;
		public int Protocol;
		public string SerNr;
		public string Firmware;
		public byte Lang = 1;
		public Dictionary<int, int> Params = new Dictionary<int, int>();
		public TimeSpan ClockOffset = TimeSpan.Zero;
		public long TotalBaseKWh;
		public double YearWhAtSet = 0;
		public int AdrStep = 0;
		public byte AdrNew = 0;
		public byte[] Total = new byte[6];
		public int TotalMask = 0;
		public byte[] Param = new byte[4];

		public DateTime Now { get { return DateTime.Now + ClockOffset; } }
		public bool IsTenK { get { return Series == 2; } }

		/// <summary>Einheiten: 0 = Einzelgeraet bzw. Summe eines NT10K, 1..3 = Teilwechselrichter</summary>
		int[] units(int unit) { return (IsTenK && unit == 0) ? new int[] { 1, 2, 3 } : new int[] { unit }; }

		public double Peak(int unit)
		{
			if (IsTenK && unit == 0) return Peak(1) + Peak(2) + Peak(3);
			double p = Series == 2 ? 3300 : Series == 10 ? 1800 : Series == 26 ? 4000 : 5000;
			return p * (1.0 - 0.03 * unit) * (1.0 - 0.01 * (Address % 5));
		}

		static double dayFactor(DateTime d)
		{
			int n = (int)(d.Date - new DateTime(2000, 1, 1)).TotalDays;
			double season = 0.55 + 0.45 * Math.Cos(2 * Math.PI * (d.DayOfYear - 172) / 365.25);
			return season * (0.5 + 0.5 * ((n * 7919 + 13) % 101) / 100.0);
		}

		/// <summary>Leistung [W] zum Zeitpunkt t</summary>
		public double Power(DateTime t, int unit)
		{
			double sum = 0;
			double h = t.TimeOfDay.TotalHours;
			if (h < 6 || h >= 20) return 0;
			foreach (int u in units(unit)) sum += Peak(u) * dayFactor(t) * Math.Sin(Math.PI * (h - 6) / 14);
			return sum;
		}

		/// <summary>Energie [Wh] der Viertelstunde, die um 'end' endet</summary>
		public int QuarterWh(DateTime end, int unit)
		{
			int sum = 0;
			foreach (int u in units(unit)) sum += (int)Math.Round(Power(end.AddMinutes(-7.5), u) * 0.25);
			return sum;
		}

		/// <summary>Energie [Wh] des Tages bis 'now' (inkl. angefangener Viertelstunde)</summary>
		public double DayWh(DateTime day, int unit, DateTime now)
		{
			double sum = 0;
			DateTime d = day.Date;
			for (int k = 1; k <= 96; k++)
			{
				DateTime end = d.AddMinutes(15 * k);
				if (end <= now) sum += QuarterWh(end, unit);
				else
				{
					if (end.AddMinutes(-15) < now) sum += Power(now, unit) * (now - end.AddMinutes(-15)).TotalHours;
					break;
				}
			}
			return sum;
		}

		public double MonthWh(DateTime month, int unit, DateTime now)
		{
			double sum = 0;
			for (DateTime d = new DateTime(month.Year, month.Month, 1); d.Month == month.Month && d <= now; d = d.AddDays(1)) sum += DayWh(d, unit, now);
			return sum;
		}

		public double YearWh(DateTime now)
		{
			double sum = 0;
			for (DateTime d = new DateTime(now.Year, 1, 1); d <= now; d = d.AddDays(1)) sum += DayWh(d, 0, now);
			return sum;
		}

		public long TotalKWh(DateTime now)
		{
			return TotalBaseKWh + (long)((YearWh(now) - YearWhAtSet) / 1000);
		}

		/// <summary>Setzt ein Feld der Uhr (0 Jahr .. 4 Minute)</summary>
		public void SetClock(int field, int v)
		{
			DateTime c = Now;
			int[] f = { c.Year, c.Month, c.Day, c.Hour, c.Minute, c.Second };
			f[field] = v;
			if (field == 4) f[5] = 0;
			if (f[0] < 2000 || f[1] < 1 || f[1] > 12 || f[3] > 23 || f[4] > 59 || f[2] < 1) return;
			f[2] = Math.Min(f[2], DateTime.DaysInMonth(f[0], f[1]));
			ClockOffset = new DateTime(f[0], f[1], f[2], f[3], f[4], f[5]) - DateTime.Now;
		}
	}

	class Simulator
	{
		[DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
		[DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
		[DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
		[DllImport("libc")] static extern IntPtr ptsname(int fd);
		[DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
		[DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
		[DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
		[DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
		[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
		[DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);

		const int O_RDWR = 2, O_NOCTTY = 0x100;
		enum Mode { Command, Dialing, Data }

		List<Inverter> m_Inverters = new List<Inverter>();
		int m_Master;
		bool m_Verbose = false;
		bool m_Modem = false;
		string m_Dial = "ok";
		int m_ConnectDelay = 300, m_Guard = 500;
		Mode m_Mode = Mode.Data;
		bool m_Carrier = false;
		DateTime m_DialAt, m_EscapeAt = DateTime.MaxValue, m_LastRx = DateTime.MinValue;
		int m_Plus = 0;
		StringBuilder m_Line = new StringBuilder();
		List<byte> m_Frame = new List<byte>();

		static int Main(string[] args)
		{
			Simulator sim = new Simulator();
			string link = null;
			for (int i = 0; i < args.Length; i++)
			{
				string v = i + 1 < args.Length ? args[i + 1] : "";
				switch (args[i])
				{
					case "--link": link = v; i++; break;
					case "--inverter": sim.m_Inverters.Add(parseInverter(v)); i++; break;
					case "--modem": sim.m_Modem = true; break;
					case "--dial": sim.m_Dial = v; i++; break;
					case "--connect-delay": sim.m_ConnectDelay = int.Parse(v); i++; break;
					case "--guard": sim.m_Guard = int.Parse(v); i++; break;
					case "--verbose": sim.m_Verbose = true; break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			if (link == null)
			{
				Console.Error.WriteLine("usage: NTSimulator.exe --link PATH [--inverter ADDR:SERIES:PROT:SERNR:FW]... [--modem] [--dial ok|busy|nocarrier|noanswer] [--connect-delay MS] [--guard MS] [--verbose]");
				return 2;
			}
			if (sim.m_Inverters.Count == 0) sim.m_Inverters.Add(parseInverter("1:NT1800:10:NT18001234567:1-10"));
			sim.m_Mode = sim.m_Modem ? Mode.Command : Mode.Data;
			return sim.run(link);
		}

		static Inverter parseInverter(string s)
		{
			string[] p = s.Split(':');
			Inverter inv = new Inverter();
			inv.Address = byte.Parse(p[0]);
			string[] names = { "NT10K", "NT1800", "NT850V", "NT750V" };
			int[] codes = { 2, 10, 26, 50 };
			inv.Series = codes[Array.IndexOf(names, p.Length > 1 ? p[1] : "NT1800")];
			inv.Protocol = p.Length > 2 ? int.Parse(p[2]) : 10;
			inv.SerNr = p.Length > 3 ? p[3] : "SN" + inv.Address.ToString("D6");
			inv.Firmware = p.Length > 4 ? p[4] : "1-00";
			inv.TotalBaseKWh = 20000 + 100 * inv.Address;
			return inv;
		}

		int run(string link)
		{
			m_Master = posix_openpt(O_RDWR | O_NOCTTY);
			if (m_Master < 0 || grantpt(m_Master) != 0 || unlockpt(m_Master) != 0) { Console.Error.WriteLine("no pseudo-terminal"); return 1; }
			string slave = Marshal.PtrToStringAnsi(ptsname(m_Master));
			// the simulator keeps the slave open itself: raw mode, and no EIO on the master while no client is attached
			int s = open(slave, O_RDWR | O_NOCTTY);
			byte[] tio = new byte[256];
			tcgetattr(s, tio);
			cfmakeraw(tio);
			tcsetattr(s, 0, tio);
			if (File.Exists(link) || Directory.Exists(link)) File.Delete(link);
			if (symlink(slave, link) != 0) { Console.Error.WriteLine("cannot link " + link); return 1; }
			Console.WriteLine("READY " + link + " -> " + slave);
			Console.Out.Flush();
			Thread reader = new Thread(readLoop);
			reader.IsBackground = true;
			reader.Start();
			while (reader.IsAlive)
			{
				Thread.Sleep(10);
				lock (this) tick(DateTime.Now);
			}
			return 0;
		}

		void readLoop()
		{
			byte[] buf = new byte[512];
			while (true)
			{
				int n = (int)read(m_Master, buf, (IntPtr)buf.Length);
				if (n < 0) { Thread.Sleep(20); continue; }
				lock (this)
				{
					DateTime now = DateTime.Now;
					for (int i = 0; i < n; i++) receive(buf[i], now);
				}
			}
		}

		void send(byte[] b)
		{
			if (m_Verbose) Console.Error.WriteLine("<- " + BitConverter.ToString(b));
			write(m_Master, b, (IntPtr)b.Length);
		}

		void sendText(string s) { send(Encoding.ASCII.GetBytes(s)); }

		#region Modem
		void receive(byte b, DateTime now)
		{
			switch (m_Mode)
			{
				case Mode.Command:
					// Command lines are never echoed back, unlike a Hayes modem, which echoes what
					// it receives in command mode unless told not to with ATE0.
					if (b == '\r') { string line = m_Line.ToString().Trim().ToUpper(); m_Line.Length = 0; atCommand(line, now); }
					else if (b != '\n' && m_Line.Length < 256) m_Line.Append((char)b);
					break;
				// Bytes received while dialing are dropped and the call goes on. On a Hayes modem,
				// any character received during dialing aborts the call.
				case Mode.Dialing:
					break;
				case Mode.Data:
					if (m_Modem)
					{
						if (b == '+' && (m_Plus > 0 || (now - m_LastRx).TotalMilliseconds >= m_Guard)) m_Plus++;
						else m_Plus = 0;
						m_EscapeAt = m_Plus == 3 ? now.AddMilliseconds(m_Guard) : DateTime.MaxValue;
					}
					ntByte(b, now);
					break;
			}
			m_LastRx = now;
		}

		void atCommand(string line, DateTime now)
		{
			if (m_Verbose) Console.Error.WriteLine("AT> " + line);
			if (line.Length == 0) return;
			// like a Hayes modem: everything before the attention "AT" is dropped
			if (line.IndexOf("AT") > 0) line = line.Substring(line.IndexOf("AT"));
			if (!line.StartsWith("AT")) sendText("\r\nERROR\r\n");
			else if (line.StartsWith("ATD")) { m_Mode = Mode.Dialing; m_DialAt = now.AddMilliseconds(m_ConnectDelay); }
			else if (line.StartsWith("ATH"))
			{
				sendText(m_Carrier ? "\r\nOK\r\n\r\nNO CARRIER\r\n" : "\r\nOK\r\n");
				m_Carrier = false;
			}
			else if (line.StartsWith("ATO"))
			{
				if (m_Carrier) { sendText("\r\nCONNECT 9600\r\n"); m_Mode = Mode.Data; m_Frame.Clear(); }
				else sendText("\r\nNO CARRIER\r\n");
			}
			else sendText("\r\nOK\r\n");
		}

		void tick(DateTime now)
		{
			if (m_Mode == Mode.Dialing && now >= m_DialAt)
			{
				m_Mode = Mode.Command;
				// Any --dial value other than ok, busy or nocarrier (noanswer included) leaves the
				// simulator in command mode without sending a result code. A Hayes modem always
				// reports a result code when a call fails.
				switch (m_Dial)
				{
					case "ok": sendText("\r\nCONNECT 9600\r\n"); m_Carrier = true; m_Mode = Mode.Data; m_Frame.Clear(); m_LastRx = now; break;
					case "busy": sendText("\r\nBUSY\r\n"); break;
					case "nocarrier": sendText("\r\nNO CARRIER\r\n"); break;
				}
			}
			if (m_Mode == Mode.Data && now >= m_EscapeAt)
			{
				sendText("\r\nOK\r\n");
				m_Mode = Mode.Command;
				m_Plus = 0;
				m_EscapeAt = DateTime.MaxValue;
			}
		}
		#endregion

		#region NT-Protokoll
		void ntByte(byte b, DateTime now)
		{
			if ((now - m_LastRx).TotalMilliseconds > 100) m_Frame.Clear();
			m_Frame.Add(b);
			while (m_Frame.Count >= 5)
			{
				int sum = m_Frame[0] + m_Frame[1] + m_Frame[2] + m_Frame[3];
				if ((byte)sum != m_Frame[4]) { m_Frame.RemoveAt(0); continue; }
				byte ad = m_Frame[1], kn = m_Frame[2], bn = m_Frame[3];
				m_Frame.RemoveRange(0, 5);
				if (m_Verbose) Console.Error.WriteLine("-> AD " + ad + " KN " + kn + " BN " + bn);
				foreach (Inverter inv in m_Inverters.ToArray())
				{
					if ((ad == inv.Address || ad == 255) && inv.Protocol >= minProtocol(kn))
					{
						if (kn <= 17 && ad != 255) send(frame(answer(inv, kn, bn)));
						else if (kn > 17) set(inv, kn, bn);
					}
				}
			}
		}

		/// <summary>Mindestprotokoll eines Kommandos (99 = unbekannt)</summary>
		static int minProtocol(int kn)
		{
			if (kn >= 1 && kn <= 9) return 10;
			if (kn >= 10 && kn <= 17) return 12;
			if (kn >= 50 && kn <= 57) return 10;
			if (kn == 58) return 12;
			if (kn >= 100 && kn <= 155) return 11;
			if (kn >= 156 && kn <= 160) return 12;
			return 99;
		}

		static byte[] frame(byte[] d)
		{
			byte[] f = new byte[13];
			int sum = 0;
			for (int i = 0; i < 12; i++) { f[i] = d[i]; sum += d[i]; }
			f[12] = (byte)sum;
			return f;
		}

		static byte b8(double v) { return (byte)Math.Max(0, Math.Min(255, Math.Round(v))); }
		static void u16(byte[] d, int i, double v) { int x = (int)Math.Max(0, Math.Min(65535, Math.Round(v))); d[i] = (byte)(x >> 8); d[i + 1] = (byte)x; }
		static byte[] noRecord() { byte[] d = new byte[12]; for (int i = 0; i < 12; i++) d[i] = 0x0D; return d; }

		/// <summary>UDC, IDC, UAC, IAC, TEMP, SOLAR als Rohbytes bei Leistung p</summary>
		static void raw(byte[] d, int i, double p, double peak)
		{
			double udc = p > 0 ? 300 + 150 * p / peak : 0;
			d[i] = b8(udc / 2);
			d[i + 1] = b8(p > 0 ? p / 0.96 / udc * 10 : 0);
			d[i + 2] = b8(230);
			d[i + 3] = b8(p / 230 * 10);
			d[i + 4] = b8(25 + 20 * p / peak + 40);
			d[i + 5] = b8(1000 * p / peak / 5);
		}

		byte[] answer(Inverter inv, int kn, int bn)
		{
			DateTime now = inv.Now;
			byte[] d = new byte[12];
			int group, n, unit;
			switch (kn)
			{
				case 2:
					unit = (inv.IsTenK && inv.Protocol >= 12 && bn >= 1 && bn <= 3) ? bn : 0;
					if (inv.IsTenK && unit == 0 && bn != 255) return noRecord();
					double p = inv.Power(now, unit);
					long total = inv.TotalKWh(now);
					if (inv.IsTenK && unit == 0)
					{
						u16(d, 0, p / 0.96);
						u16(d, 2, p);
						d[4] = b8(25 + 20 * p / inv.Peak(0) + 40);
						d[5] = b8(1000 * p / inv.Peak(0) / 5);
					}
					else
					{
						raw(d, 0, p, inv.Peak(unit));
						if (unit > 0) total = total / 3;
					}
					u16(d, 6, inv.DayWh(now, unit, now) / 10);
					u16(d, 8, total);
					d[10] = (byte)(p > 0 ? 0 : 1);
					d[11] = (byte)inv.Series;
					return d;
				case 1:
					List<DateTime> events = new List<DateTime>();
					for (DateTime day = now.Date; events.Count < bn; day = day.AddDays(-1))
					{
						int dn = day.DayOfYear;
						DateTime off = day.AddHours(20).AddMinutes(dn % 17), on = day.AddHours(6).AddMinutes(dn % 23);
						if (off <= now) events.Add(off);
						if (on <= now) events.Add(on);
					}
					if (bn < 1) return noRecord();
					DateTime e = events[bn - 1];
					d[0] = (byte)(e.Hour >= 20 ? 1 : 0);
					d[1] = (byte)(e.Year - 2000); d[2] = (byte)e.Month; d[3] = (byte)e.Day; d[4] = (byte)e.Hour; d[5] = (byte)e.Minute;
					return d;
				case 3:
				case 4:
					int per = kn == 3 ? 14 : 3;
					group = (bn - 1) / per; n = (bn - 1) % per + 1;
					if (bn < 1 || group > 3 || (group > 0 && !(inv.IsTenK && inv.Protocol >= 12))) return noRecord();
					if (kn == 3)
					{
						DateTime newest = now.Date.AddDays(-4 * (n - 1));
						d[0] = (byte)(newest.Year - 2000); d[1] = (byte)newest.Month; d[2] = (byte)newest.Day;
						for (int i = 0; i < 4; i++) u16(d, 3 + 2 * i, inv.DayWh(newest.AddDays(-i), group, now) / 10);
					}
					else
					{
						DateTime newest = new DateTime(now.Year, now.Month, 1).AddMonths(-4 * (n - 1));
						d[0] = (byte)(newest.Year - 2000); d[1] = (byte)newest.Month;
						for (int i = 0; i < 4; i++) u16(d, 2 + 2 * i, inv.MonthWh(newest.AddMonths(-i), group, now) / 100);
					}
					return d;
				case 5: case 7: case 10: case 11: case 12: case 13: case 14: case 15:
					unit = kn >= 10 ? (kn - 10) / 2 + 1 : 0;
					bool b2 = kn == 7 || (kn >= 10 && (kn - 10) % 2 == 1);
					if (bn < 1 || (unit > 0 && !inv.IsTenK)) return noRecord();
					DateTime last = now.Date.AddMinutes(15 * Math.Floor(now.TimeOfDay.TotalMinutes / 15));
					DateTime end = last.AddMinutes(-15 * (bn + (b2 ? 255 : 0) - 1));
					d[0] = (byte)end.Day; d[1] = (byte)end.Hour; d[2] = (byte)end.Minute;
					raw(d, 3, inv.Power(end.AddMinutes(-7.5), unit), inv.Peak(unit));
					d[9] = 0; d[10] = 0;
					u16(d, 9, inv.QuarterWh(end, unit));
					d[11] = (byte)end.Month;
					return d;
				case 6:
					d[0] = (byte)(now.Year - 2000); d[1] = (byte)now.Month; d[2] = (byte)now.Day;
					d[3] = (byte)now.Hour; d[4] = (byte)now.Minute; d[5] = (byte)now.Second;
					return d;
				case 8:
					if (bn != 1 && bn != 2) return noRecord();
					byte[] sn = serial(inv);
					Array.Copy(sn, (bn - 1) * 12, d, 0, 12);
					return d;
				case 9:
					Encoding.ASCII.GetBytes(inv.Protocol.ToString("D2"), 0, 2, d, 0);
					byte[] fw = Encoding.ASCII.GetBytes(inv.Firmware);
					Array.Copy(fw, 0, d, 2, Math.Min(10, fw.Length));
					return d;
				case 16:
					int v = inv.Params.ContainsKey(bn) ? inv.Params[bn] : 0;
					d[0] = (byte)(v >> 24); d[1] = (byte)(v >> 16); d[2] = (byte)(v >> 8); d[3] = (byte)v;
					return d;
				case 17:
					d[0] = inv.Lang;
					return d;
			}
			return noRecord();
		}

		static byte[] serial(Inverter inv)
		{
			byte[] sn = new byte[24];
			for (int i = 0; i < 24; i++) sn[i] = i < inv.SerNr.Length ? (byte)inv.SerNr[i] : (byte)0x0D;
			return sn;
		}

		void set(Inverter inv, int kn, byte bn)
		{
			if (kn >= 50 && kn <= 54) inv.SetClock(kn - 50, kn == 50 ? 2000 + bn : kn >= 53 ? bn - 1 : bn);
			else if (kn >= 55 && kn <= 57)
			{
				int step = kn - 54;
				if (inv.Protocol == 10 && step == 1) inv.Address = bn;
				else if (step == 1) { inv.AdrStep = 1; inv.AdrNew = bn; }
				else if (step == inv.AdrStep + 1 && bn == inv.AdrNew)
				{
					inv.AdrStep = step;
					if (step == 3) { inv.Address = bn; inv.AdrStep = 0; }
				}
				else inv.AdrStep = 0;
			}
			else if (kn == 58) { if (bn >= 1 && bn <= 5) inv.Lang = bn; }
			else if (kn >= 100 && kn <= 123)
			{
				byte[] sn = serial(inv);
				sn[kn - 100] = bn;
				inv.SerNr = Encoding.ASCII.GetString(sn).Replace("\r", "");
			}
			else if (kn >= 150 && kn <= 155)
			{
				inv.Total[kn - 150] = bn;
				inv.TotalMask |= 1 << (kn - 150);
				if (kn == 155)
				{
					if (inv.TotalMask == 63 && inv.Total[0] == inv.Total[3] && inv.Total[1] == inv.Total[4] && inv.Total[2] == inv.Total[5])
					{
						inv.TotalBaseKWh = (inv.Total[0] << 16) | (inv.Total[1] << 8) | inv.Total[2];
						inv.YearWhAtSet = inv.YearWh(inv.Now);
					}
					inv.TotalMask = 0;
				}
			}
			else if (kn >= 156 && kn <= 159) inv.Param[kn - 156] = bn;
			else if (kn == 160) inv.Params[bn] = (inv.Param[0] << 24) | (inv.Param[1] << 16) | (inv.Param[2] << 8) | inv.Param[3];
		}
		#endregion
	}
}
