using System;
using System.Collections;
using System.Text;
using System.Threading;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The communication protocol library (de.torrenix.communication.protocol) against the device stand-in: SWComm, SWModem, SWNTCommand and
	/// the builders of SWNTCommandList, used the way the program's workers and dialogs use them.
	/// </summary>
	public class CommProtocolTests
	{
		// 1: NT10K with three sub-inverters (V12), 2: NT1800 (V11), 3: NT750V (V10)
		static readonly string[] Inverters =
		{
			"--inverter", "1:NT10K:12:NT10K0000000001:1-23",
			"--inverter", "2:NT1800:11:NT18000000002:1-10",
			"--inverter", "3:NT750V:10:NT75000000003:0-99",
		};

		static SWComm open(SimulatorFixture sim)
		{
			SWComm comm = new SWComm(sim.Link);
			Assert.True(comm.Open(), "port " + sim.Link + " did not open");
			return comm;
		}

		/// <summary>Send and wait as the worker does; the reply must be 13 bytes with a matching byte sum.</summary>
		static byte[] sendForReply(SWComm comm, SWNTCommand cmd)
		{
			Assert.True(comm.Send(cmd, comm.DefaultTimeout), "send refused: " + cmd.Command);
			Assert.True(comm.WaitOnEndSend(), "no complete reply to " + cmd.Command + " BN " + cmd.Blocknummer);
			Assert.Equal(SWCommand.STATUS.COMPLETE, cmd.GetStatus());
			Assert.Equal(13, cmd.GetReplyIdx());
			byte[] r = cmd.GetReply();
			int sum = 0;
			for (int i = 0; i < 12; i++) sum += r[i];
			Assert.Equal((byte)sum, r[12]);
			return r;
		}

		static void sendAll(SWComm comm, ArrayList cmds)
		{
			Assert.NotNull(cmds);
			foreach (SWNTCommand cmd in cmds)
			{
				Assert.True(comm.Send(cmd, comm.DefaultTimeout));
				comm.WaitTXFree(comm.DefaultTimeout);
				Assert.True(comm.WaitOnEndSend());
			}
		}

		static int u16(byte[] r, int i) { return (r[i] << 8) | r[i + 1]; }

		static DateTime readClock(SWComm comm, byte address)
		{
			byte[] r = sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_DATETIME, address, 1, comm));
			return new DateTime(2000 + r[0], r[1], r[2], r[3], r[4], r[5]);
		}

		[Fact]
		public void ReadCommandsComeBackCompleteWithValidChecksum()
		{
			using (SimulatorFixture sim = new SimulatorFixture(Inverters))
			{
				SWComm comm = open(sim);
				try
				{
					// online values of a single inverter: the series code sits in byte 11
					byte[] olv = sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 2, 1, comm));
					Assert.Equal((byte)SERIES.NT1800, olv[11]);

					// day values of sub-inverter 2 of the NT10K: 14 blocks of four days, newest first
					DateTime today = readClock(comm, 1).Date;
					ArrayList days = SWNTCommandList.GetForReadDayValues(PROTOCOL.V12, 1, 2, comm);
					for (int n = 0; n < days.Count; n++)
					{
						byte[] r = sendForReply(comm, (SWNTCommand)days[n]);
						Assert.Equal(today.AddDays(-4 * n), new DateTime(2000 + r[0], r[1], r[2]));
					}

					// 15-minute values of sub-inverter 1: 255 records B1, then B2 going on 255 quarters further back
					ArrayList mins = SWNTCommandList.GetForReadTopFifteenMinutesValues(258, PROTOCOL.V12, SERIES.NT10K, 1, 1, comm);
					Assert.Equal(258, mins.Count);
					DateTime first = DateTime.MinValue;
					for (int n = 0; n < mins.Count; n++)
					{
						byte[] r = sendForReply(comm, (SWNTCommand)mins[n]);
						DateTime t = new DateTime(today.Year, r[11], r[0], r[1], r[2], 0);
						if (t > today.AddDays(1)) t = t.AddYears(-1);
						if (n == 0) first = t;
						else Assert.Equal(first.AddMinutes(-15 * n), t);
					}
				}
				finally
				{
					comm.Close();
				}
			}
		}

		[Fact]
		public void SetDateTimeChangesTheInverterClock()
		{
			using (SimulatorFixture sim = new SimulatorFixture(Inverters))
			{
				SWComm comm = open(sim);
				try
				{
					DateTime target = DateTime.Now.AddDays(-40).AddHours(-5);
					// as the main window's setTime: broadcast to address 255, protocol V10
					sendAll(comm, SWNTCommandList.GetForWriteDateTime(PROTOCOL.V10, target, 255, comm));
					foreach (byte address in new byte[] { 1, 2, 3 })
					{
						TimeSpan diff = readClock(comm, address) - target;
						Assert.True(Math.Abs(diff.TotalSeconds) < 70, "inverter " + address + " clock off by " + diff);
					}
				}
				finally
				{
					comm.Close();
				}
			}
		}

		[Fact]
		public void WriteBuildersChangeTheInverterState()
		{
			using (SimulatorFixture sim = new SimulatorFixture(Inverters))
			{
				SWComm comm = open(sim);
				try
				{
					// display language (V12 only)
					sendAll(comm, SWNTCommandList.GetForWriteDisplayLang(PROTOCOL.V12, 1, DISPLAY_LANG.ITALIAN, comm));
					Assert.Equal((byte)DISPLAY_LANG.ITALIAN, sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_DISPLAY_LANG, 1, 1, comm))[0]);

					// parameter (V12 only)
					sendAll(comm, SWNTCommandList.GetForWriteParameter(PROTOCOL.V12, 1, INVERTER_PARAMETER.GRADIENT_IDC_L2, 0x01020304, comm));
					byte[] p = sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_PARAMETER, 1, (byte)INVERTER_PARAMETER.GRADIENT_IDC_L2, comm));
					Assert.Equal(0x01020304, (p[0] << 24) | (p[1] << 16) | (p[2] << 8) | p[3]);

					// serial number
					sendAll(comm, SWNTCommandList.GetForWriteSerNr(PROTOCOL.V11, 2, "NT1800-NEW-4711", comm));
					StringBuilder serial = new StringBuilder();
					foreach (SWNTCommand cmd in SWNTCommandList.GetForReadSerNr(PROTOCOL.V11, 2, comm))
						serial.Append(Encoding.ASCII.GetString(sendForReply(comm, cmd), 0, 12));
					Assert.Equal("NT1800-NEW-4711", serial.ToString().Replace("\r", ""));

					// total energy, read back from the online values (PowerSUM in kWh)
					sendAll(comm, SWNTCommandList.GetForWriteTotalOutput(PROTOCOL.V11, 2, 54321, comm));
					Assert.Equal(54321, u16(sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 2, 1, comm)), 8));

					// address: S1..S3 to the old address; afterwards the inverter answers only at the new one
					sendAll(comm, SWNTCommandList.GetForWriteInverterAdr(PROTOCOL.V11, 9, 2, comm));
					Assert.Equal((byte)SERIES.NT1800, sendForReply(comm, new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 9, 1, comm))[11]);
					SWNTCommand old = new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 2, 1, comm);
					Assert.True(comm.Send(old, comm.DefaultTimeout));
					Assert.False(comm.WaitOnEndSend());
					Assert.Equal(SWCommand.STATUS.TIMEOUT, old.GetStatus());
				}
				finally
				{
					comm.Close();
				}
			}
		}

		[Fact]
		public void UnansweredCommandEndsInTimeoutAfterRepeatCountSends()
		{
			using (SimulatorFixture sim = new SimulatorFixture(Inverters))
			{
				SWComm comm = open(sim);
				int timeouts = 0;
				// as SWNTWorkerThread.OnTimeOut: cancel (repeat) while sends are left
				comm.Timeout += delegate(object sender, SWRxTimeoutEventArgs e)
				{
					timeouts++;
					if (e.Command.SendCount < e.Command.RepeatCount)
						e.Cancel = true;
				};
				try
				{
					SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 42, 1, comm);
					cmd.RepeatCount = 3;
					bool repeat;
					int sends = 0;
					// as SWNTWorkerThread.doJob
					do
					{
						repeat = false;
						Assert.True(++sends <= 3, "more sends than RepeatCount");
						Assert.False(comm.IsError);
						Assert.True(comm.Send(cmd, 100));
						bool done = comm.WaitOnEndSend();
						Assert.False(done);
						if (cmd.GetStatus() == SWCommand.STATUS.TIMEOUT && cmd.SendCount < cmd.RepeatCount)
						{
							cmd.ResetReply();
							cmd.SetStatus(SWCommand.STATUS.UNKNOWN);
							repeat = true;
						}
					}
					while (repeat);
					Assert.Equal(SWCommand.STATUS.TIMEOUT, cmd.GetStatus());
					Assert.Equal(3, cmd.SendCount);
					Assert.Equal(3, timeouts);
					Assert.True(comm.IsError);
					Assert.False(comm.Send(new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 1, 1, comm), 100));
				}
				finally
				{
					comm.Close();
				}
			}
		}

		[Fact]
		public void ModemDialsCarriesAnNTCommandAndHangsUp()
		{
			using (SimulatorFixture sim = new SimulatorFixture(Inverters[2], Inverters[3], "--modem", "--connect-delay", "200", "--guard", "200"))
			{
				SWModem modem = new SWModem(sim.Link);
				modem.ModemSettings.Phone = "0123456";
				modem.ModemSettings.EscapePause = 300;
				modem.ModemSettings.HangUpTimeout = 2000;
				modem.ModemSettings.DialTimeout = 5000;
				bool rlsdSeen = false;
				modem.StatusChanged += delegate(object sender, SWStatusChangeEventArgs e) { if (e.Status.rlsd) rlsdSeen = true; };
				try
				{
					// as SWNTInverterSystem.OpenSystemPort
					Assert.True(modem.Open());
					Assert.False(modem.GetModemStatus().rlsd);
					string answer;
					SWModemCommand atCmd;
					Assert.True(modem.ATCommandWithAnswer("AT", "OK", 2000, out answer, out atCmd));
					Assert.True(modem.ModemInit());
					// no carrier yet: NT commands are refused
					Assert.False(modem.Send(new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 2, 1, modem), modem.DefaultTimeout));
					modem.ClearError();
					Assert.True(modem.Dial(false));
					DateTime until = DateTime.Now.AddSeconds(3);
					while (!modem.Connected && DateTime.Now < until)
						Thread.Sleep(20);
					Assert.True(modem.Connected);
					Assert.True(rlsdSeen);
					Assert.Contains("CONNECT", modem.Trash.ToString());

					byte[] r = sendForReply(modem, new SWNTCommand(SWCommand.COMMANDS.GET_OLV, 2, 1, modem));
					Assert.Equal((byte)SERIES.NT1800, r[11]);

					modem.Close();
					Assert.False(modem.Connected);
					Assert.False(modem.Online);
				}
				finally
				{
					if (modem.Online)
						modem.Dispose();
				}
			}
		}

		[Fact]
		public void CommandListRulesAndErrorPaths()
		{
			// block ranges per protocol and sub-inverter
			Assert.Equal(new byte[] { 1, 14 }, range(SWNTCommandList.GetForReadDayValues(PROTOCOL.V10, 1, 2, null)));
			Assert.Equal(new byte[] { 43, 56 }, range(SWNTCommandList.GetForReadDayValues(PROTOCOL.V12, 1, 3, null)));
			Assert.Equal(new byte[] { 4, 6 }, range(SWNTCommandList.GetForReadMonthValues(PROTOCOL.V12, 1, 1, null)));
			Assert.Equal(new byte[] { 1, 3 }, range(SWNTCommandList.GetForReadMonthValues(PROTOCOL.V11, 1, 3, null)));
			Assert.Equal(5, SWNTCommandList.GetForReadStatusData(PROTOCOL.V10, 1, null).Count);
			Assert.Equal(50, SWNTCommandList.GetForReadStatusData(PROTOCOL.V12, 1, null).Count);
			Assert.Throws<ArgumentException>(() => SWNTCommandList.GetForReadDayValues(PROTOCOL.V12, 1, 4, null));
			Assert.Throws<ArgumentException>(() => SWNTCommandList.GetForReadMonthValues(PROTOCOL.V12, 1, 0, null));
			Assert.Throws<ArgumentException>(() => SWNTCommandList.GetForReadTopFifteenMinutesValues(10, PROTOCOL.V12, SERIES.NT10K, 1, 7, null));

			// 15-minute values: split over B1/B2, sub-inverter commands, series cap, count limits
			ArrayList mins = SWNTCommandList.GetForReadTopFifteenMinutesValues(300, PROTOCOL.V12, SERIES.NT10K, 1, 2, null);
			Assert.Equal(300, mins.Count);
			Assert.Equal(SWCommand.COMMANDS.GET_MINS_10K_L2_B1, ((SWNTCommand)mins[254]).Command);
			Assert.Equal(SWCommand.COMMANDS.GET_MINS_10K_L2_B2, ((SWNTCommand)mins[255]).Command);
			Assert.Equal(1, ((SWNTCommand)mins[255]).Blocknummer);
			Assert.Equal(120, SWNTCommandList.GetForReadAllFifteenMinutesValues(PROTOCOL.V10, SERIES.NT1800, 1, null).Count);
			Assert.Empty(SWNTCommandList.GetForReadTopFifteenMinutesValues(0, PROTOCOL.V10, SERIES.NT850V, 1, null));
			Assert.Empty(SWNTCommandList.GetForReadTopFifteenMinutesValues(511, PROTOCOL.V10, SERIES.NT850V, 1, null));

			// protocol support
			Assert.Empty(SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_PARAMETER, 1, PROTOCOL.V11, 1, 1, null));
			Assert.Single(SWNTCommandList.GetForReadCommandArray(SWCommand.COMMANDS.GET_PARAMETER, 1, PROTOCOL.V12, 1, 1, null));
			Assert.False(SWNTCommand.IsProtocolSupported(SWCommand.COMMANDS.GET_OLV, PROTOCOL.UNKNOWN));
			Assert.Null(SWNTCommandList.GetForReadSerNr(PROTOCOL.V10, 1, null));
			Assert.Null(SWNTCommandList.GetForWriteSerNr(PROTOCOL.V10, 1, "X"));
			Assert.Null(SWNTCommandList.GetForWriteTotalOutput(PROTOCOL.V10, 1, 5));
			Assert.Null(SWNTCommandList.GetForWriteDisplayLang(PROTOCOL.V11, 1, DISPLAY_LANG.GERMAN));
			Assert.Null(SWNTCommandList.GetForWriteParameter(PROTOCOL.V11, 1, INVERTER_PARAMETER.OFFSET_UDC_L1, 1));

			// date/time: year range, hour and minute sent plus one
			Assert.Null(SWNTCommandList.GetForWriteDateTime(PROTOCOL.V10, new DateTime(1999, 12, 31), 1));
			Assert.Null(SWNTCommandList.GetForWriteDateTime(PROTOCOL.V10, new DateTime(2256, 1, 1), 1));
			ArrayList dt = SWNTCommandList.GetForWriteDateTime(PROTOCOL.V10, new DateTime(2024, 2, 29, 13, 5, 0), 1);
			Assert.Equal(new byte[] { 24, 2, 29, 14, 6 }, blocks(dt));

			// address change: same address refused, V10 one frame, later protocols three to the old address
			Assert.Null(SWNTCommandList.GetForWriteInverterAdr(PROTOCOL.V12, 5, 5));
			Assert.Single(SWNTCommandList.GetForWriteInverterAdr(PROTOCOL.V10, 6, 5));
			ArrayList adr = SWNTCommandList.GetForWriteInverterAdr(PROTOCOL.V12, 6, 5);
			Assert.Equal(3, adr.Count);
			foreach (SWNTCommand cmd in adr)
			{
				Assert.Equal(5, cmd.Adresse);
				Assert.False(cmd.IsReplyNeeded);
				byte[] f = cmd.GetCmdBytes();
				Assert.Equal((byte)(f[0] + f[1] + f[2] + f[3]), f[4]);
			}

			// total energy: 24 bit big-endian, twice
			Assert.Equal(new byte[] { 1, 0x11, 0x70, 1, 0x11, 0x70 }, blocks(SWNTCommandList.GetForWriteTotalOutput(PROTOCOL.V11, 1, 70000)));
		}

		static byte[] blocks(ArrayList cmds)
		{
			byte[] b = new byte[cmds.Count];
			for (int i = 0; i < b.Length; i++) b[i] = ((SWNTCommand)cmds[i]).Blocknummer;
			return b;
		}

		static byte[] range(ArrayList cmds)
		{
			byte[] b = blocks(cmds);
			for (int i = 1; i < b.Length; i++) Assert.Equal(b[i - 1] + 1, b[i]);
			return new byte[] { b[0], b[b.Length - 1] };
		}
	}
}
