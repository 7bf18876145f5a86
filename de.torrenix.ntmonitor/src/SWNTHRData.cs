using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;

using de.torrenix.ntmonitor.database;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// SWNTHRData: decodes the NT replies (12 data bytes D0..D11 of SWNTCommand.GetReply()) into the
	/// human readable SWNTHR* result classes. The inverter stand-in (stubs/simulator, see the README) answers
	/// with the same layouts: raw measurement bytes scaled per series with
	/// SWNTHRScaling (tbsSeries columns, value = raw*Gradient+Offset), u16 big-endian, energies of
	/// OLV/day in 10 Wh units, OLV total in kWh, month in 0.1 kWh (all here in Wh), 15-minute energy in Wh, status
	/// list newest first (DateEnd = start of the next newer record), a block of twelve 0x0D = no record.
	/// </summary>
	public sealed class SWNTHRData
	{
		#region members
		private const byte NO_DATA = 0x0D;

		private static SWNTHRData m_Instance = null;

		private UI_LANG m_UILanguage = UI_LANG.GERMAN;

		/// <summary>
		/// tbsSeries (scaling columns and names)
		/// </summary>
		private DataSet m_dsSeries = null;

		/// <summary>
		/// SWNTHRScaling per idSeries
		/// </summary>
		private Hashtable m_Scalings = new Hashtable();

		/// <summary>
		/// tbsStatus texts of the current UI language
		/// </summary>
		private DataSet m_dsStatus = null;
		#endregion

		#region lockdown
		private SWNTHRData()
		{
		}

		/// <summary>
		/// returns the singleton
		/// </summary>
		public static SWNTHRData GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new SWNTHRData();
			}
			return m_Instance;
		}
		#endregion

		#region properties
		/// <summary>
		/// Sprache der Statustexte (tbsStatus.idUILanguage)
		/// </summary>
		public UI_LANG UILanguage
		{
			set
			{
				lock (this)
				{
					m_UILanguage = value;
					m_dsStatus = null;
				}
			}
		}
		#endregion

		#region privates
		private static bool isNoRecord(byte[] reply)
		{
			for (int i=0; i<12; i++)
			{
				if (reply[i] != NO_DATA)
					return false;
			}
			return true;
		}

		private static int u16(byte[] reply, int pos)
		{
			return (reply[pos] << 8) + reply[pos+1];
		}

		private static bool isComplete(SWNTCommand cmd)
		{
			return cmd != null && cmd.GetStatus() == SWCommand.STATUS.COMPLETE;
		}

		private SWNTHRScaling getScaling(int idSeries)
		{
			lock (this)
			{
				SWNTHRScaling scaling = m_Scalings[idSeries] as SWNTHRScaling;
				if (scaling == null)
				{
					if (m_dsSeries == null)
					{
						m_dsSeries = SWNTDBAccess.GetInstance().SQLQuery("SELECT * FROM tbsSeries");
					}
					scaling = new SWNTHRScaling(m_dsSeries, idSeries);
					m_Scalings[idSeries] = scaling;
				}
				return scaling;
			}
		}

		private string getUIStatus(int idStatus, int idSeries)
		{
			lock (this)
			{
				if (m_dsStatus == null)
				{
					SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();
					OleDbCommand Cmd = dbAccess.GetSelectCommand("SELECT idStatus, idSeries, strStatus FROM tbsStatus WHERE idUILanguage = ?");
					Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idUILanguage");
					Cmd.Parameters[0].Value = (int) m_UILanguage;
					m_dsStatus = dbAccess.CMDQuery(Cmd);
				}
				DataRow[] rows = m_dsStatus.Tables[0].Select(String.Format("idStatus = {0} AND idSeries = {1}", idStatus, idSeries));
				if (rows.Length > 0)
				{
					return SWNTDBAccess.NZ(rows[0]["strStatus"]);
				}
				return "";
			}
		}

		/// <summary>
		/// 15-minute records carry no year: the current one, or the year before when the date lies in the future.
		/// </summary>
		private static DateTime minuteDate(int month, int day, int hour, int minute)
		{
			DateTime now = DateTime.Now;
			DateTime dt = new DateTime(now.Year, month, day, hour, minute, 0);
			if (dt > now)
			{
				dt = new DateTime(now.Year - 1, month, day, hour, minute, 0);
			}
			return dt;
		}

		/// <summary>
		/// decodes one complete reply into res; statusNewer is the start of the next newer status record
		/// </summary>
		private void decodeReply(SWNTCommand cmd, SWNTInverter inv, SWNTHRResultData res, ref DateTime statusNewer)
		{
			byte[] r = cmd.GetReply();
			if (isNoRecord(r))
			{
				return;
			}
			int idSeries = inv != null ? inv.SeriesID : (int) SERIES.UNKNOWN;

			switch (cmd.Command)
			{
				case SWCommand.COMMANDS.GET_OLV:
				{
					SWNTHRScaling sc = getScaling(idSeries);
					if (cmd.Blocknummer == 255 && idSeries == (int) SERIES.NT10K)
					{
						SWNTHROLVSUMData sum = new SWNTHROLVSUMData(cmd);
						sum.PDC = u16(r, 0);
						sum.PAC = u16(r, 2);
						sum.Temp = r[4] * sc.dblTEMPGradient + sc.dblTEMPOffset;
						sum.Solar = r[5] * sc.dblSOLARGradient + sc.dblSOLAROffset;
						sum.PowerDay = u16(r, 6) * 10d;
						sum.PowerSUM = u16(r, 8) * 1000d;
						sum.Status = r[10];
						sum.UIStatus = getUIStatus(r[10], idSeries);
						sum.WRCode = r[11];
						sum.Overflow = 0;
						sum.Date = DateTime.Now;
						res.ArrayResult.Add(sum);
					}
					else
					{
						SWNTHROLVData olv = new SWNTHROLVData(cmd);
						olv.UDC = r[0] * sc.dblUDCGradient + sc.dblUDCOffset;
						olv.IDC = r[1] * sc.dblIDCGradient + sc.dblIDCOffset;
						olv.UAC = r[2] * sc.dblUACGradient + sc.dblUACOffset;
						olv.IAC = r[3] * sc.dblIACGradient + sc.dblIACOffset;
						olv.Temp = r[4] * sc.dblTEMPGradient + sc.dblTEMPOffset;
						olv.Solar = r[5] * sc.dblSOLARGradient + sc.dblSOLAROffset;
						olv.PowerDay = u16(r, 6) * 10d;
						olv.PowerSUM = u16(r, 8) * 1000d;
						olv.Status = r[10];
						olv.UIStatus = getUIStatus(r[10], idSeries);
						olv.WRCode = r[11];
						olv.Overflow = 0;
						olv.Date = DateTime.Now;
						res.ArrayResult.Add(olv);
					}
					break;
				}

				case SWCommand.COMMANDS.GET_ERR:
				{
					SWNTHRStatusData st = new SWNTHRStatusData(cmd);
					st.Status = r[0];
					st.UIStatus = getUIStatus(r[0], idSeries);
					st.DateStart = new DateTime(2000 + r[1], r[2], r[3], r[4], r[5], 0);
					// the newest record ends where it starts
					st.DateEnd = (statusNewer == DateTime.MinValue) ? st.DateStart : statusNewer;
					statusNewer = st.DateStart;
					res.ArrayResult.Add(st);
					break;
				}

				case SWCommand.COMMANDS.GET_DAY_VAL:
				{
					DateTime newest = new DateTime(2000 + r[0], r[1], r[2]);
					for (int k=0; k<4; k++)
					{
						SWNTHRDayVal dv = new SWNTHRDayVal(cmd);
						dv.Date = newest.AddDays(-k);
						dv.Power = u16(r, 3 + 2*k) * 10d;
						res.ArrayResult.Add(dv);
					}
					break;
				}

				case SWCommand.COMMANDS.GET_MONTH_SUM:
				{
					DateTime newest = new DateTime(2000 + r[0], r[1], 1);
					for (int k=0; k<4; k++)
					{
						SWNTHRMonthVal mv = new SWNTHRMonthVal(cmd);
						mv.Date = newest.AddMonths(-k);
						mv.Power = u16(r, 2 + 2*k) * 100d;
						res.ArrayResult.Add(mv);
					}
					break;
				}

				case SWCommand.COMMANDS.GET_MINS_B1:
				case SWCommand.COMMANDS.GET_MINS_B2:
				case SWCommand.COMMANDS.GET_MINS_10K_L1_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L1_B2:
				case SWCommand.COMMANDS.GET_MINS_10K_L2_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L2_B2:
				case SWCommand.COMMANDS.GET_MINS_10K_L3_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L3_B2:
				{
					SWNTHRScaling sc = getScaling(idSeries);
					SWNTHRMinuteVal mv = new SWNTHRMinuteVal(cmd);
					mv.Date = minuteDate(r[11], r[0], r[1], r[2]);
					mv.UDC = r[3] * sc.dblUDCGradient + sc.dblUDCOffset;
					mv.IDC = r[4] * sc.dblIDCGradient + sc.dblIDCOffset;
					mv.UAC = r[5] * sc.dblUACGradient + sc.dblUACOffset;
					mv.IAC = r[6] * sc.dblIACGradient + sc.dblIACOffset;
					mv.Temp = r[7] * sc.dblTEMPGradient + sc.dblTEMPOffset;
					mv.Solar = r[8] * sc.dblSOLARGradient + sc.dblSOLAROffset;
					mv.Power = u16(r, 9);
					res.ArrayResult.Add(mv);
					break;
				}

				case SWCommand.COMMANDS.GET_DATETIME:
				{
					SWNTHRTime t = DecodeTime(cmd);
					if (t != null)
						res.ArrayResult.Add(t);
					break;
				}

				case SWCommand.COMMANDS.GET_FW_PROT_VER:
				{
					res.ArrayResult.Add(DecodeFWProtVer(cmd));
					break;
				}

				case SWCommand.COMMANDS.GET_DISPLAY_LANG:
				{
					SWNTHRDisplayLang dl = new SWNTHRDisplayLang(cmd);
					dl.Lang = (DISPLAY_LANG) r[0];
					res.ArrayResult.Add(dl);
					break;
				}
			}
		}
		#endregion

		#region public Functions
		/// <summary>
		/// Decodes the reply of one command (online values: SWNTHROLVData, or SWNTHROLVSUMData for the
		/// NT10K parent's BN 255). An incomplete command gives an empty result.
		/// </summary>
		public SWNTHRResultData DecodeNTResult(SWNTCommand command, SWNTInverter inverter)
		{
			SWNTHRResultData res = new SWNTHRResultData();
			if (isComplete(command))
			{
				DateTime statusNewer = DateTime.MinValue;
				decodeReply(command, inverter, res, ref statusNewer);
			}
			return res;
		}

		/// <summary>
		/// Decodes the replies of a command list; commands that are not COMPLETE (never sent after an
		/// early stop, or failed but tolerated) are skipped.
		/// </summary>
		public SWNTHRResultData DecodeNTCommandListResult(ArrayList commands, SWNTInverter inverter)
		{
			SWNTHRResultData res = new SWNTHRResultData();
			DateTime statusNewer = DateTime.MinValue;
			foreach (object o in commands)
			{
				SWNTCommand cmd = o as SWNTCommand;
				if (isComplete(cmd))
				{
					try
					{
						decodeReply(cmd, inverter, res, ref statusNewer);
					}
					catch (ArgumentOutOfRangeException)
					{
						// a record with an impossible date is skipped
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Clock of the inverter; null if the reply cannot be decoded.
		/// </summary>
		public SWNTHRTime DecodeTime(SWNTCommand command)
		{
			if (!isComplete(command))
				return null;
			byte[] r = command.GetReply();
			try
			{
				SWNTHRTime t = new SWNTHRTime(command);
				t.Date = new DateTime(2000 + r[0], r[1], r[2], r[3], r[4], r[5]);
				return t;
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}
		}

		/// <summary>
		/// Protocol (two ASCII digits, "10" = V10) and firmware text of the inverter.
		/// </summary>
		public SWNTHRFWProtVer DecodeFWProtVer(SWNTCommand command)
		{
			SWNTHRFWProtVer fw = new SWNTHRFWProtVer(command);
			byte[] r = command.GetReply();
			string prot = Encoding.ASCII.GetString(r, 0, 2);
			int iProt = 0;
			try
			{
				iProt = Convert.ToInt32(prot);
			}
			catch (FormatException)
			{
			}
			if (Enum.IsDefined(typeof(PROTOCOL), iProt))
			{
				fw.Protocol = (PROTOCOL) iProt;
			}
			fw.FWVersion = Encoding.ASCII.GetString(r, 2, 10).Replace("\0", "").Replace("\r", "").Trim();
			return fw;
		}

		/// <summary>
		/// Serial number from the two GET_SERNR replies (12 characters each, padded with 0x0D).
		/// </summary>
		public bool DecodeSerNr(ArrayList commands, out string serNr)
		{
			StringBuilder sb = new StringBuilder();
			bool bOK = commands != null && commands.Count > 0;
			if (bOK)
			{
				foreach (object o in commands)
				{
					SWNTCommand cmd = o as SWNTCommand;
					if (!isComplete(cmd) || cmd.Command != SWCommand.COMMANDS.GET_SERNR)
					{
						bOK = false;
						break;
					}
					sb.Append(Encoding.ASCII.GetString(cmd.GetReply(), 0, 12));
				}
			}
			serNr = bOK ? sb.ToString().Replace("\r", "").Replace("\0", "").Trim() : "";
			return bOK;
		}

		/// <summary>
		/// Series of the inverter from byte 11 of the online values (WR code); name from tbsSeries.
		/// </summary>
		public SERIES DecodeWR(byte wrCode, out string name)
		{
			SERIES series = SERIES.UNKNOWN;
			name = "";
			if (Enum.IsDefined(typeof(SERIES), (int) wrCode))
			{
				series = (SERIES) wrCode;
				name = series.ToString();
				lock (this)
				{
					if (m_dsSeries == null)
					{
						m_dsSeries = SWNTDBAccess.GetInstance().SQLQuery("SELECT * FROM tbsSeries");
					}
					DataRow[] rows = m_dsSeries.Tables[0].Select(String.Format("idSeries = {0}", (int) wrCode));
					if (rows.Length > 0)
					{
						name = SWNTDBAccess.NZ(rows[0]["strName"]).Trim();
					}
				}
			}
			return series;
		}
		#endregion
	}
}
