using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using de.torrenix.ntmonitor;
using de.torrenix.ntmonitor.database;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// A copy of the built database with three systems on the device stand-in, and the monitor over it:
	/// "Sim A" (direct: NT1800 at 1, NT10K with three sub-inverters at 2), "Sim T" (direct: NT850V at 3) and
	/// "Sim M" (modem, standard Hayes type of the database, NT1800 at 1).
	/// </summary>
	public sealed class CoreFixture : IDisposable
	{
		public const int Inv1800 = 41, Inv10K = 42, Inv850 = 46, InvModem = 47;
		public static readonly int[] Subs = { 43, 44, 45 };
		public readonly SimulatorFixture SimA, SimT, SimM;
		public readonly string DbFile;
		private readonly bool m_SettingsExisted;
		private readonly string m_SettingsFile;

		public CoreFixture()
		{
			SimA = new SimulatorFixture("--inverter", "1:NT1800:10:NT18000000001:1-10", "--inverter", "2:NT10K:12:NT10K000000002:1-23");
			SimT = new SimulatorFixture("--inverter", "3:NT850V:10:NT85000000003:1-05");
			SimM = new SimulatorFixture("--modem", "--inverter", "1:NT1800:10:NT18000000004:1-10");
			m_SettingsFile = (string)new System.Configuration.AppSettingsReader().GetValue("SWNTMonitor.MonitorSettings", typeof(string));
			m_SettingsExisted = File.Exists(m_SettingsFile);

			DbFile = Path.Combine(Path.GetTempPath(), "ntmcore-" + Guid.NewGuid().ToString("N") + ".MDB");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTMonitor.MDB"), DbFile);
			SWNTDBAccess.GetInstance().Dispose();
			SWNTDBAccess db = SWNTDBAccess.GetInstance().InitInstance("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DbFile);
			string[] sql =
			{
				"INSERT INTO tbcSerConf (idSerConf, strName, intBaudRate, bParity, intBits, intStopBits, idHandshake) VALUES (11, '" + SimA.Link + "', 9600, 0, 8, 1, 1)",
				"INSERT INTO tbcSerConf (idSerConf, strName, intBaudRate, bParity, intBits, intStopBits, idHandshake) VALUES (12, '" + SimT.Link + "', 9600, 0, 8, 1, 1)",
				"INSERT INTO tbcSerConf (idSerConf, strName, intBaudRate, bParity, intBits, intStopBits, idHandshake) VALUES (13, '" + SimM.Link + "', 9600, 0, 8, 1, 2)",
				"INSERT INTO tbcLocation (idLocation, strName, strStreetNr, strCode, strCity, idCountry, strModemLine, strVoiceLine) VALUES (21, 'Dach', 'Weg 1', '12345', 'Ort', 81, '0123456', '')",
				"INSERT INTO tbcSystem (idSystem, strName, idLocation, idConnType, idModemType, idSerConf) VALUES (31, 'Sim A', 21, 1, NULL, 11)",
				"INSERT INTO tbcSystem (idSystem, strName, idLocation, idConnType, idModemType, idSerConf) VALUES (32, 'Sim T', 21, 1, NULL, 12)",
				"INSERT INTO tbcSystem (idSystem, strName, idLocation, idConnType, idModemType, idSerConf) VALUES (33, 'Sim M', 21, 2, 1, 13)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress) VALUES (41, 31, 2, 'WR1800', 1)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress) VALUES (42, 31, 11, 'WR10K', 2)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress, idParent, byteSubInverterNr) VALUES (43, 31, 11, 'WR10K_1', 2, 42, 1)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress, idParent, byteSubInverterNr) VALUES (44, 31, 11, 'WR10K_2', 2, 42, 2)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress, idParent, byteSubInverterNr) VALUES (45, 31, 11, 'WR10K_3', 2, 42, 3)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress) VALUES (46, 32, 7, 'WR850', 3)",
				"INSERT INTO tbcInverter (idInverter, idSystem, idInverterType, strName, byteAddress) VALUES (47, 33, 2, 'WRModem', 1)",
			};
			foreach (string s in sql)
				db.Execute(s);

			// a generous reply timeout (option "CommTimeout") for a busy test machine
			SWNTMonitor mon = SWNTMonitor.GetInstance();
			mon.MonitorSettings.CommTimeout = 1000;
			mon.ReInit();
			// as Main does: the shared connection stays open while the workers write through it
			db.Open();
		}

		public SWNTMonitor Monitor { get { return SWNTMonitor.GetInstance(); } }

		public void Dispose()
		{
			try { SWNTMonitor.GetInstance().Dispose(); }
			finally
			{
				SWNTDBAccess.GetInstance().Dispose();
				SimA.Dispose();
				SimT.Dispose();
				SimM.Dispose();
				File.Delete(DbFile);
				if (!m_SettingsExisted)
					File.Delete(m_SettingsFile);
			}
		}
	}

	/// <summary>
	/// The worker jobs of the main window (fetch, online values, set time, connect and
	/// disconnect, stop, idle disconnect), built the way its handlers in SWNTMonitorForm.Commands/.Jobs/.cs
	/// build them, over the monitor of CoreFixture and the device stand-in.
	/// </summary>
	[Collection("SWNTDBAccess")]
	public class CoreJobTests : IClassFixture<CoreFixture>
	{
		private readonly CoreFixture m_Fx;

		public CoreJobTests(CoreFixture fx)
		{
			m_Fx = fx;
			SWNTMonitorSettings set = fx.Monitor.MonitorSettings;
			set.ClearSelectedInv();
			set.DoOnlineData = false;
		}

		#region the handlers' ways (SWNTMonitorForm.Jobs.cs / .cs)
		/// <summary>openSystemPort: reset the idle time, connect (SWNTConnectSystem: OpenSystemPort, then wait for Connected)</summary>
		static bool openSystemPort(SWNTInverterSystem sys)
		{
			sys.ResetRXIdle();
			if (sys.SerialConnector.Connected)
			{
				sys.SerialConnector.ClearError();
				return true;
			}
			if (sys.OpenSystemPort(false) != SWNT_ERROR.ERROR_NONE)
				return false;
			DateTime end = DateTime.Now.AddMilliseconds(SWNTMonitor.GetInstance().MonitorSettings.DialTimeout);
			while (!sys.SerialConnector.Connected && DateTime.Now < end)
				Thread.Sleep(50);
			return sys.SerialConnector.Connected;
		}

		static void startWorker(SWNTInverterSystem sys)
		{
			if (sys.WorkerThread.CountLeft == 0)
			{
				sys.WorkerThread.ClearError();
				sys.WorkerThread.Start();
			}
		}

		/// <summary>getStatusData, getDayVals, getMonthVals, getFifteenMinVals (in this order) for the selected inverters</summary>
		static int queueFetch(SWNTMonitor mon)
		{
			int jobs = 0;
			for (int kind = 0; kind < 4; kind++)
			{
				foreach (int id in mon.MonitorSettings.GetSelectedInverters())
				{
					SWNTInverter inv = mon.Find(id);
					if (inv == null || inv.IsSubInverter)
						continue;
					SWNTInverterSystem sys = inv.OwnerSystem;
					if (!sys.SerialConnector.Connected)
						throw new SWNTException(SWNT_ERROR.ERROR_PORT_NOT_OPEN, "queueFetch");
					startWorker(sys);
					SWComm comm = sys.SerialConnector;
					if (kind == 0)
					{
						sys.WorkerThread.Enqueue(new SWNTWorkerThread.SWNTJob(inv, SWNTCommandList.GetForReadStatusData(inv.Protocol, inv.Address, comm), comm.DefaultTimeout, 0));
						jobs++;
						continue;
					}
					// one job for the inverter and, for an NT10K, one for each of its three sub-inverters
					ArrayList invs = new ArrayList();
					invs.Add(inv);
					if (inv.SeriesID == (int)SERIES.NT10K)
						invs.AddRange(inv.SubInverters);
					foreach (SWNTInverter i in invs)
					{
						byte nr = i.IsSubInverter ? i.SubInverterNr : (byte)255;
						ArrayList cmds;
						int wait = 0;
						if (kind == 1)
							cmds = SWNTCommandList.GetForReadDayValues(i.Protocol, i.Address, nr, comm);
						else if (kind == 2)
							cmds = SWNTCommandList.GetForReadMonthValues(i.Protocol, i.Address, nr, comm);
						else
						{
							i.RefreshLastFifteenMinFetched();
							cmds = SWNTCommandList.GetForReadAllFifteenMinutesValues(i.Protocol, (SERIES)i.SeriesID, i.Address, nr, comm);
							wait = inv.SeriesID == (int)SERIES.NT10K ? 0 : mon.MonitorSettings.CommandPause;
						}
						sys.WorkerThread.Enqueue(new SWNTWorkerThread.SWNTJob(i, cmds, comm.DefaultTimeout, wait));
						jobs++;
					}
				}
			}
			return jobs;
		}

		/// <summary>addOLVJob: for each system, three slots of GET_OLV jobs (BN 255 for an NT10K parent, the number of a sub-inverter, else 1)</summary>
		static int queueOLV(SWNTMonitor mon, DataSetOLV ds, params SWNTInverterSystem[] systems)
		{
			int jobs = 0;
			ArrayList used = new ArrayList(mon.MonitorSettings.GetSelectedInverters());
			foreach (SWNTInverterSystem sys in systems)
			{
				startWorker(sys);
				for (int rep = 0; rep < 3; rep++)
				{
					foreach (SWNTInverter inv in sys.Inverters)
					{
						ArrayList invs = new ArrayList();
						invs.Add(inv);
						if (inv.SeriesID == (int)SERIES.NT10K)
							invs.AddRange(inv.SubInverters);
						foreach (SWNTInverter i in invs)
						{
							if (!used.Contains(i.InverterID))
								continue;
							byte bn = i.IsSubInverter ? i.SubInverterNr : (inv.SeriesID == (int)SERIES.NT10K ? (byte)255 : (byte)1);
							ArrayList cmds = SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_OLV, 1, i.Protocol, i.Address, bn, sys.SerialConnector);
							sys.WorkerThread.Enqueue(new SWNTWorkerThread.SWNTOLVJob(ds, i, cmds, sys.SerialConnector.DefaultTimeout, mon.MonitorSettings.CommandPause));
							jobs++;
						}
					}
				}
			}
			return jobs;
		}

		/// <summary>setTime: the broadcast SET_DATETIME commands sent straight through the connector</summary>
		static void setTime(SWNTInverterSystem sys, DateTime time)
		{
			foreach (SWNTCommand cmd in SWNTCommandList.GetForWriteDateTime(PROTOCOL.V10, time, 255))
			{
				sys.SerialConnector.Send(cmd, sys.SerialConnector.DefaultTimeout);
				sys.SerialConnector.WaitTXFree(sys.SerialConnector.DefaultTimeout);
				sys.SerialConnector.WaitOnEndSend();
			}
		}

		/// <summary>checkSelectedInverterTime: GET_DATETIME BN 1, decoded with DecodeTime</summary>
		static DateTime inverterTime(SWNTInverter inv)
		{
			SWComm comm = inv.SerialConnector;
			SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_DATETIME, inv.Address, 1, comm);
			Assert.True(comm.Send(cmd, comm.DefaultTimeout * SWNTMonitor.GetInstance().MonitorSettings.InverterSearchFactor));
			comm.WaitOnEndSend();
			Assert.Equal(SWCommand.STATUS.COMPLETE, cmd.GetStatus());
			SWNTHRTime t = SWNTHRData.GetInstance().DecodeTime(cmd);
			Assert.NotNull(t);
			return t.Date;
		}

		/// <summary>stopAll(disconnect) of the main window</summary>
		static void stopAll(SWNTMonitor mon, bool disconnect)
		{
			mon.MonitorSettings.DoOnlineData = false;
			foreach (object key in mon.Systems)
			{
				SWNTInverterSystem sys = mon[key.ToString().Trim()];
				if (sys.Count > 0)
				{
					sys.WorkerThread.Stop();
					if (disconnect)
						sys.SerialConnector.Close();
				}
			}
		}

		/// <summary>disconnectIdleSystems of the main window</summary>
		static void disconnectIdleSystems(SWNTMonitor mon)
		{
			foreach (object key in mon.Systems)
			{
				SWNTInverterSystem sys = mon[key.ToString().Trim()];
				if (sys.SerialConnector.Connected && sys.RXIdle.TotalSeconds > mon.MonitorSettings.DisconnectAfterIdle)
				{
					sys.WorkerThread.Stop();
					sys.SerialConnector.Close();
				}
			}
		}
		#endregion

		#region helpers
		/// <summary>Counts JobDone and the 15-minute commands sent of one worker while queue runs.</summary>
		sealed class JobWatch : IDisposable
		{
			readonly SWNTWorkerThread m_Worker;
			readonly ManualResetEvent m_Done = new ManualResetEvent(false);
			public int Expected = int.MaxValue, Done, MinuteCommands, Commands;
			public readonly ArrayList Errors = new ArrayList();

			public JobWatch(SWNTInverterSystem sys)
			{
				m_Worker = sys.WorkerThread;
				m_Worker.JobDone += onJobDone;
				m_Worker.CommandSent += onCommandSent;
			}

			void onJobDone(object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e)
			{
				lock (this)
				{
					Done++;
					if (e.Error != SWNT_ERROR.ERROR_NONE)
						Errors.Add(e.Error);
					if (Done >= Expected)
						m_Done.Set();
				}
			}

			void onCommandSent(object sender, SWNTWorkerThread.SWNTCommandSentEventArgs e)
			{
				lock (this)
				{
					Commands++;
					int kn = (int)e.Command.Command;
					if (kn == 5 || kn == 7 || (kn >= 10 && kn <= 15))
						MinuteCommands++;
				}
			}

			public void Wait(int jobs, int seconds)
			{
				lock (this)
				{
					Expected = jobs;
					if (Done >= Expected)
						m_Done.Set();
				}
				bool done = m_Done.WaitOne(seconds * 1000);
				Assert.True(done, "jobs done: " + Done + " of " + jobs + ", errors: " + string.Join(", ", (object[])Errors.ToArray()));
				Assert.Empty(Errors);
			}

			public void Dispose()
			{
				m_Worker.JobDone -= onJobDone;
				m_Worker.CommandSent -= onCommandSent;
			}
		}

		static DataTable query(string sql)
		{
			return SWNTDBAccess.GetInstance().SQLQuery(sql).Tables[0];
		}

		static int count(string sql)
		{
			return Convert.ToInt32(SWNTDBAccess.GetInstance().ExecuteScalar(sql));
		}

		/// <summary>The stand-in's production model (its Inverter class), the oracle for the stored values.</summary>
		sealed class Model
		{
			readonly object m_Inv;

			public Model(byte address, int series, int protocol)
			{
				Assembly sim = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTSimulator.exe"));
				Type t = sim.GetType("NTSimulator.Inverter", true);
				m_Inv = Activator.CreateInstance(t, true);
				t.GetField("Address").SetValue(m_Inv, address);
				t.GetField("Series").SetValue(m_Inv, series);
				t.GetField("Protocol").SetValue(m_Inv, protocol);
			}

			object call(string name, params object[] args)
			{
				return m_Inv.GetType().GetMethod(name).Invoke(m_Inv, args);
			}

			public int QuarterWh(DateTime end, int unit) { return (int)call("QuarterWh", end, unit); }
			public double Power(DateTime t, int unit) { return (double)call("Power", t, unit); }
			public double Peak(int unit) { return (double)call("Peak", unit); }
			public double DayWh(DateTime day, int unit, DateTime now) { return (double)call("DayWh", day, unit, now); }
			public double MonthWh(DateTime month, int unit, DateTime now) { return (double)call("MonthWh", month, unit, now); }
		}
		#endregion

		/// <summary>
		/// Status, day, month and 15-minute values of an NT1800 and an NT10K with its sub-inverters land in
		/// the database with the stand-in's values (energies in Wh, status texts); the first fetch, with the
		/// inverters' clock early on the 1st of a month, stores every 15-minute record across the month's start;
		/// a second fetch adds no duplicates and stops the 15-minute reads at the last record already stored.
		/// </summary>
		[Fact]
		public void FetchStoresTheInvertersValuesOnceAndStopsAtTheLastQuarter()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sys = mon["Sim A"];
			mon.MonitorSettings.AddRangeSelectedInv(new int[] { CoreFixture.Inv1800, CoreFixture.Inv10K });
			Assert.True(openSystemPort(sys));
			DateTime clock = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddHours(4).AddMinutes(3);
			TimeSpan offset = clock - DateTime.Now;
			setTime(sys, clock);
			try
			{
				fetchAndCheck(mon, sys, offset);
			}
			finally
			{
				setTime(sys, DateTime.Now);
			}
		}

		void fetchAndCheck(SWNTMonitor mon, SWNTInverterSystem sys, TimeSpan offset)
		{
			// the inverters' clock
			DateTime started = DateTime.Now + offset;
			using (JobWatch w = new JobWatch(sys))
			{
				w.Wait(queueFetch(mon), 240);
			}
			DateTime now = DateTime.Now + offset;

			Model m1800 = new Model(1, 10, 10), m10K = new Model(2, 2, 12);
			object[][] units =
			{
				new object[] { CoreFixture.Inv1800, m1800, 0, 120 },
				new object[] { CoreFixture.Inv10K, m10K, 0, 510 },
				new object[] { CoreFixture.Subs[0], m10K, 1, 510 },
				new object[] { CoreFixture.Subs[1], m10K, 2, 510 },
				new object[] { CoreFixture.Subs[2], m10K, 3, 510 },
			};
			DateTime lastQuarter = started.Date.AddMinutes(15 * Math.Floor(started.TimeOfDay.TotalMinutes / 15));
			foreach (object[] u in units)
			{
				int id = (int)u[0], unit = (int)u[2], records = (int)u[3];
				Model m = (Model)u[1];

				// 15 minutes: every record the inverter holds, those before 0:00 on the 1st too
				DataTable q = query("SELECT * FROM tbwFifteenMin WHERE idInverter = " + id);
				Assert.InRange(q.Rows.Count, records - 1, records);
				Assert.Equal(lastQuarter.AddMinutes(-15 * (records - 1)), Convert.ToDateTime(query("SELECT MIN(dtmDate) FROM tbwFifteenMin WHERE idInverter = " + id).Rows[0][0]));
				foreach (DataRow r in q.Rows)
				{
					DateTime end = Convert.ToDateTime(r["dtmDate"]);
					double p = m.Power(end.AddMinutes(-7.5), unit);
					Assert.Equal(m.QuarterWh(end, unit), Convert.ToDouble(r["dblPower"]), 6);
					Assert.Equal(Math.Round(25 + 20 * p / m.Peak(unit) + 40) - 40, Convert.ToDouble(r["dblTEMP"]), 6);
					Assert.Equal(230d, Convert.ToDouble(r["dblUAC"]), 6);
				}

				// 56 days and 12 months, newest first; the past ones are fixed
				DataTable d = query("SELECT * FROM tbwDayVal WHERE idInverter = " + id);
				Assert.Equal(56, d.Rows.Count);
				foreach (DataRow r in d.Rows)
				{
					DateTime day = Convert.ToDateTime(r["dtmDate"]);
					Assert.InRange(day, started.Date.AddDays(-55), now.Date);
					if (day < started.Date)
						Assert.Equal(Math.Round(m.DayWh(day, unit, now) / 10) * 10, Convert.ToDouble(r["dblPower"]), 6);
				}
				DataTable mo = query("SELECT * FROM tbwMonthVal WHERE idInverter = " + id);
				Assert.Equal(12, mo.Rows.Count);
				DateTime thisMonth = new DateTime(started.Year, started.Month, 1);
				foreach (DataRow r in mo.Rows)
				{
					DateTime month = Convert.ToDateTime(r["dtmDate"]);
					Assert.Equal(1, month.Day);
					Assert.InRange(month, thisMonth.AddMonths(-11), thisMonth);
					if (month < thisMonth)
						Assert.Equal(Math.Round(m.MonthWh(month, unit, now) / 100) * 100, Convert.ToDouble(r["dblPower"]), 6);
				}
			}

			// status list of the main inverters only: newest first, each record ends where the newer one starts;
			// feeding from the morning, waiting for irradiation from the evening
			Assert.Equal(0, count("SELECT COUNT(*) FROM tbwStatusData WHERE idInverter IN (43, 44, 45)"));
			foreach (int[] st in new int[][] { new int[] { CoreFixture.Inv1800, 5 }, new int[] { CoreFixture.Inv10K, 50 } })
			{
				DataTable s = query("SELECT d.*, t.strStatus FROM tbwStatusData d, tbcInverter i, tbsInverterType y, tbsStatus t WHERE d.idInverter = " + st[0] +
					" AND i.idInverter = d.idInverter AND y.idInverterType = i.idInverterType AND t.idSeries = y.idSeries AND t.idStatus = d.idStatus AND t.idUILanguage = 1 ORDER BY d.dtmStartDate DESC");
				Assert.Equal(st[1], s.Rows.Count);
				foreach (DataRow r in s.Rows)
					Assert.Equal(Convert.ToDateTime(r["dtmStartDate"]).Hour >= 20 ? "Warten auf Einstrahlung" : "Einspeisung", r["strStatus"]);
				Assert.Equal(Convert.ToDateTime(s.Rows[0]["dtmStartDate"]), Convert.ToDateTime(s.Rows[0]["dtmEndDate"]));
				for (int i = 1; i < s.Rows.Count; i++)
				{
					Assert.Equal(Convert.ToDateTime(s.Rows[i - 1]["dtmStartDate"]), Convert.ToDateTime(s.Rows[i]["dtmEndDate"]));
					Assert.NotEqual(Convert.ToInt32(s.Rows[i - 1]["idStatus"]), Convert.ToInt32(s.Rows[i]["idStatus"]));
				}
			}

			// second fetch
			int[] before = { count("SELECT COUNT(*) FROM tbwDayVal"), count("SELECT COUNT(*) FROM tbwMonthVal"), count("SELECT COUNT(*) FROM tbwStatusData"), count("SELECT COUNT(*) FROM tbwFifteenMin") };
			int minuteCommands;
			using (JobWatch w = new JobWatch(sys))
			{
				w.Wait(queueFetch(mon), 120);
				minuteCommands = w.MinuteCommands;
			}
			// each of the five 15-minute jobs reads the newest record, perhaps one more if a quarter has passed
			Assert.InRange(minuteCommands, 5, 10);
			Assert.Equal(before[0], count("SELECT COUNT(*) FROM tbwDayVal"));
			Assert.Equal(before[1], count("SELECT COUNT(*) FROM tbwMonthVal"));
			Assert.Equal(before[2], count("SELECT COUNT(*) FROM tbwStatusData"));
			Assert.InRange(count("SELECT COUNT(*) FROM tbwFifteenMin"), before[3], before[3] + 5);
			Assert.Equal(0, count("SELECT COUNT(*) FROM (SELECT idInverter FROM tbwFifteenMin GROUP BY idInverter, dtmDate HAVING COUNT(*) > 1)"));
			Assert.Equal(0, count("SELECT COUNT(*) FROM (SELECT idInverter FROM tbwDayVal GROUP BY idInverter, dtmDate HAVING COUNT(*) > 1)"));
		}

		/// <summary>
		/// The online jobs of two systems fill the one DataSetOLV.tbwOnline at once: values of single and
		/// sub-inverters, the NT10K's sum row, energies in Wh, the status text of the state the inverter is in.
		/// </summary>
		[Fact]
		public void OnlineJobsOfTwoSystemsFillTheOnlineTableWithTheSumRowOfTheNT10K()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sysA = mon["Sim A"], sysT = mon["Sim T"];
			mon.MonitorSettings.AddRangeSelectedInv(new int[] { CoreFixture.Inv1800, CoreFixture.Inv10K, CoreFixture.Subs[0], CoreFixture.Subs[1], CoreFixture.Subs[2], CoreFixture.Inv850 });
			Assert.True(openSystemPort(sysA));
			Assert.True(openSystemPort(sysT));
			DataSetOLV ds = new DataSetOLV();
			using (JobWatch wA = new JobWatch(sysA))
			using (JobWatch wT = new JobWatch(sysT))
			{
				int jobs = queueOLV(mon, ds, sysA, sysT);
				wA.Wait(jobs - 3, 60);
				wT.Wait(3, 60);
			}

			Assert.Equal(18, ds.tbwOnline.Rows.Count);
			Model m1800 = new Model(1, 10, 10), m10K = new Model(2, 2, 12), m850 = new Model(3, 26, 10);
			double total10K = Convert.ToDouble(ds.tbwOnline.Select("idInverter = " + CoreFixture.Inv10K)[0]["dblPowerSUM"]);
			Assert.True(total10K >= 20200 * 1000d);
			foreach (DataRow r in ds.tbwOnline.Rows)
			{
				int id = Convert.ToInt32(r["idInverter"]);
				SWNTInverter inv = mon.Find(id);
				DateTime at = Convert.ToDateTime(r["dtmDate"]);
				Model m = id == CoreFixture.Inv1800 ? m1800 : id == CoreFixture.Inv850 ? m850 : m10K;
				int unit = inv.IsSubInverter ? inv.SubInverterNr : 0;
				Assert.Equal(inv.InverterName, r["strInverterName"]);
				Assert.InRange(at, DateTime.Now.AddMinutes(-2), DateTime.Now);
				Assert.InRange(Convert.ToDouble(r["dblTEMP"]), 25d, 45d);
				// a clock set by another test lags the PC by up to a minute
				Assert.InRange(Convert.ToDouble(r["dblPowerDay"]), m.DayWh(at, unit, at.AddSeconds(-70)) - 20, m.DayWh(at, unit, at.AddSeconds(2)) + 20);
				// the settings' language is German: feeding while the inverter produces, else waiting for irradiation
				if ((m.Power(at.AddSeconds(-70), unit) > 0) == (m.Power(at, unit) > 0))
					Assert.Equal(m.Power(at, unit) > 0 ? "Einspeisung" : "Warten auf Einstrahlung", r["strUIStatus"]);
				if (id == CoreFixture.Inv10K)
				{
					// the sum row: AC power and DC power (AC / 0.96) in W, no single values
					double pac = Convert.ToDouble(r["dblPAC"]), pdc = Convert.ToDouble(r["dblPDC"]);
					Assert.InRange(pdc, pac / 0.96 - 1, pac / 0.96 + 1);
					Assert.InRange(pac, m.Power(at, 0) * 0.9 - 5, m.Power(at, 0) * 1.1 + 5);
					Assert.Equal(DBNull.Value, r["dblUDC"]);
				}
				else
				{
					Assert.Equal(230d, Convert.ToDouble(r["dblUAC"]), 6);
					Assert.Equal(Convert.ToDouble(r["dblUAC"]) * Convert.ToDouble(r["dblIAC"]), Convert.ToDouble(r["dblPAC"]), 6);
					Assert.InRange(Convert.ToDouble(r["dblPAC"]), m.Power(at, unit) * 0.9 - 25, m.Power(at, unit) * 1.1 + 25);
					if (inv.IsSubInverter)
						Assert.InRange(Convert.ToDouble(r["dblPowerSUM"]), Math.Floor(total10K / 1000 / 3) * 1000 - 1000, Math.Floor(total10K / 1000 / 3) * 1000 + 1000);
					else
						Assert.True(Convert.ToDouble(r["dblPowerSUM"]) >= (20000 + 100 * inv.Address) * 1000d);
				}
			}
			Assert.Equal(3, ds.tbwOnline.Select("idInverter = " + CoreFixture.Subs[1]).Length);
			Assert.Equal(3, ds.tbwOnline.Select("idInverter = " + CoreFixture.Inv850).Length);
		}

		/// <summary>The broadcast set-time commands put the inverter clock to the PC time.</summary>
		[Fact]
		public void SetTimeBringsTheInverterClockToThePcTime()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sys = mon["Sim T"];
			SWNTInverter inv = mon.Find(CoreFixture.Inv850);
			Assert.True(openSystemPort(sys));

			setTime(sys, DateTime.Now.AddDays(-3).AddHours(-5));
			Assert.True(Math.Abs((DateTime.Now - inverterTime(inv)).TotalMinutes) > 5);

			setTime(sys, DateTime.Now);
			Assert.InRange((DateTime.Now - inverterTime(inv)).TotalSeconds, -5d, 65d);
		}

		/// <summary>Connect and disconnect a direct system and a modem system (dial, hang up).</summary>
		[Fact]
		public void ConnectAndDisconnectDirectAndThroughTheModem()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			foreach (string name in new string[] { "Sim T", "Sim M" })
			{
				SWNTInverterSystem sys = mon[name];
				if (sys.SerialConnector.Connected)
					sys.SerialConnector.Close();
				Assert.False(sys.SerialConnector.Connected);

				Assert.True(openSystemPort(sys), name + " did not connect");
				Assert.Equal(name == "Sim M", sys.SerialConnector is SWModem);
				if (name == "Sim M")
					Assert.Equal("0123456", sys.LocationModemLine);

				// the connection carries the inverter protocol
				SWNTInverter inv = sys.Inverters[0];
				Assert.InRange((DateTime.Now - inverterTime(inv)).TotalMinutes, -5d, 5d);

				// disconnectSelectedNode
				sys.WorkerThread.AbortAllJobs();
				sys.WorkerThread.WaitAllJobsAborted(1000);
				sys.WorkerThread.Stop();
				sys.SerialConnector.Close();
				Assert.False(sys.SerialConnector.Connected, name + " still connected");
			}
			// after the hang-up the modem dials again
			Assert.True(openSystemPort(mon["Sim M"]));
			mon["Sim M"].SerialConnector.Close();
			Assert.False(mon["Sim M"].SerialConnector.Connected);
		}

		/// <summary>Stop all ends the running job and drops the queued ones; the port stays open.</summary>
		[Fact]
		public void StopAllEndsTheJobsAndKeepsThePortOpen()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sys = mon["Sim T"];
			SWNTInverter inv = mon.Find(CoreFixture.Inv850);
			// the workers other tests left running are stopped first (each takes up to a second), so
			// that stopping all reaches this system while its first job runs
			foreach (object key in mon.Systems)
				if (mon[key.ToString().Trim()] != sys)
					mon[key.ToString().Trim()].WorkerThread.Stop();
			Assert.True(openSystemPort(sys));
			startWorker(sys);
			using (JobWatch w = new JobWatch(sys))
			{
				SWComm comm = sys.SerialConnector;
				for (int i = 0; i < 3; i++)
					sys.WorkerThread.Enqueue(new SWNTWorkerThread.SWNTJob(inv, SWNTCommandList.GetForReadAllFifteenMinutesValues(inv.Protocol, (SERIES)inv.SeriesID, inv.Address, comm), comm.DefaultTimeout, 0));
				DateTime end = DateTime.Now.AddSeconds(20);
				while (w.Commands < 20 && DateTime.Now < end)
					Thread.Sleep(20);
				Assert.True(w.Commands >= 20);

				stopAll(mon, false);
				int sent = w.Commands;
				Thread.Sleep(1000);
				Assert.Equal(sent, w.Commands);
				Assert.True(sent < 510);
				Assert.Equal(0, sys.WorkerThread.CountLeft);
				Assert.Equal(0, w.Done);
			}
			Assert.True(sys.SerialConnector.Connected);
			Assert.Equal(0, count("SELECT COUNT(*) FROM tbwFifteenMin WHERE idInverter = " + CoreFixture.Inv850));
		}

		/// <summary>Abort all also stops a job that is still running when its one-second wait ends.</summary>
		[Fact]
		public void AbortAllStopsAJobThatOutlastsTheWait()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sys = mon["Sim T"];
			SWNTInverter inv = mon.Find(CoreFixture.Inv850);
			Assert.True(openSystemPort(sys));
			startWorker(sys);
			using (JobWatch w = new JobWatch(sys))
			{
				SWComm comm = sys.SerialConnector;
				SWNTCommand[] commands = new SWNTCommand[3];
				for (int i = 0; i < commands.Length; i++)
					commands[i] = new SWNTCommand(SWCommand.COMMANDS.GET_DATETIME, inv.Address, 1, comm);
				// three seconds between the commands outlast the wait
				sys.WorkerThread.Enqueue(new SWNTWorkerThread.SWNTJob(inv, commands, comm.DefaultTimeout, 3000));
				DateTime end = DateTime.Now.AddSeconds(10);
				while (w.Commands < 1 && DateTime.Now < end)
					Thread.Sleep(20);
				sys.WorkerThread.AbortAllJobs();
				Thread.Sleep(4000);
				Assert.Equal(1, w.Commands);
			}
			sys.WorkerThread.ClearError();
		}

		/// <summary>RXIdle grows while nothing comes in, a reply resets it, and an idle system is disconnected.</summary>
		[Fact]
		public void IdleSystemIsDisconnected()
		{
			SWNTMonitor mon = m_Fx.Monitor;
			SWNTInverterSystem sys = mon["Sim T"];
			Assert.True(openSystemPort(sys));
			Thread.Sleep(1500);
			Assert.True(sys.RXIdle.TotalMilliseconds >= 1400);
			inverterTime(mon.Find(CoreFixture.Inv850));
			Assert.True(sys.RXIdle.TotalMilliseconds < 1000);

			mon.MonitorSettings.DisconnectAfterIdle = 10;
			try
			{
				disconnectIdleSystems(mon);
				Assert.True(sys.SerialConnector.Connected);
				Thread.Sleep(10500);
				disconnectIdleSystems(mon);
				Assert.False(sys.SerialConnector.Connected);
			}
			finally
			{
				mon.MonitorSettings.DisconnectAfterIdle = 120;
			}
		}
	}
}
