using System;
using System.Collections;
using System.Text;
using de.torrenix.communication.protocol.nt;

namespace de.torrenix.communication.protocol.nt
{
	/// <summary>
	/// A static class with protocol commands
	/// </summary>
	public sealed class SWNTCommandList
	{
		/// <summary>
		/// Private constructor so the class is never instantiated; every member is static.
		/// </summary>
		private SWNTCommandList()
		{
		
		}

		/// <summary>
		/// Builds theCount identical commands for the same block number. Returns an empty list, not
		/// null, when the command is not supported for theProtocol or theCount is zero or negative.
		/// </summary>
		public static ArrayList GetForReadCommandArray(SWCommand.COMMANDS theCmd, int theCount, PROTOCOL theProtocol, byte theAddress, byte theBlocknumber, SWComm theOwner)
		{
			ArrayList arCmds = new ArrayList();

			if (SWNTCommand.IsProtocolSupported(theCmd,theProtocol))
			{
				SWNTCommand cmd =null;
				for(int ix = 0; ix < theCount; ++ix)
				{
					 // A new command object is made per iteration, so each list entry carries its
					 // own reply state.
					 cmd = new SWNTCommand(theCmd, theAddress, theBlocknumber, theOwner);
					 arCmds.Add(cmd);
				}
			}
			
			return arCmds;
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen aller Statusdaten der Wetchselrichter
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		public static ArrayList GetForReadStatusData(PROTOCOL theProtocol, byte theAddress, SWComm theOwner)
		{
			ArrayList cmds = new ArrayList();
			
			// Status blocks are numbered from 1, so V10 and V11 ask for blocks 1 to 5 (five
			// commands).
			byte maxStatus = (byte) 5; //Mehr Stati gibts beim V11 und V10 nicht 
			if (theProtocol == PROTOCOL.V12)
			{
				// V12 asks for blocks 1 to 50 (fifty commands).
				maxStatus = (byte) 50; //Mehr Stati gibts beim V12
			}

			// The loop stays inside byte range because maxStatus is at most 50.
			for(byte cur = (byte)1; cur <= maxStatus; cur++)
			{
				SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_ERR, theAddress, cur, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
			}
			return cmds;
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der Tageswerte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		public static ArrayList GetForReadDayValues(PROTOCOL theProtocol, byte theAddress, SWComm theOwner)
		{
			// 255 means no sub-inverter is chosen, which keeps the base block range 1 to 14.
			return GetForReadDayValues(theProtocol, theAddress, (byte)255, theOwner);
		}


		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der Tageswerte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theSubInverter">Wennes sich um im MP Wechselrichter handelt, die Nummer des Wechselrichters 1-3</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		public static ArrayList GetForReadDayValues(PROTOCOL theProtocol, byte theAddress, byte theSubInverter, SWComm theOwner)
		{
			
			ArrayList cmds = new ArrayList();
			// These defaults also apply to any protocol value not named in the switch below.
			byte startVal =(byte)1;
			byte endVal = (byte)14;
			switch (theProtocol)
			{
				case PROTOCOL.V12:
					switch(theSubInverter)
					{
						// Each sub-inverter reads its own run of 14 blocks: 1 gives 15 to 28, 2
						// gives 29 to 42, 3 gives 43 to 56.
						case 255:
							break;
						case 1:
							startVal =(byte)15;
							endVal = (byte)28;
							break;
						case 2:
							startVal =(byte)29;
							endVal = (byte)42;
							break;
						case 3:
							startVal =(byte)43;
							endVal = (byte)56;
							break;
						// Only 255 and 1 to 3 are accepted. Any other value throws before any
						// command is built.
						default:
							throw new System.ArgumentException("bad subinverter number","theSubInverter");
					}
					break;
					
				case PROTOCOL.V11:
					// V11 shares the V10 block range. The sub-inverter number is ignored for V10
					// and V11.
					goto case PROTOCOL.V10;
				case PROTOCOL.V10:
					startVal =(byte)1;
					endVal = (byte)14;
					break;
					
			}

			for(byte cur = startVal; cur <= endVal; cur++)
			{
				SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_DAY_VAL, theAddress, cur, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
			}
			return cmds;
		}
		
		

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der Monatswerte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		public static ArrayList GetForReadMonthValues(PROTOCOL theProtocol, byte theAddress, SWComm theOwner)
		{
			// 255 keeps the base block range 1 to 3.
			return GetForReadMonthValues(theProtocol,theAddress,(byte)255, theOwner);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der Monatswerte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theSubInverter">Wennes sich um im MP Wechselrichter handelt, die Nummer des Wechselrichters 1-3</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		public static ArrayList GetForReadMonthValues(PROTOCOL theProtocol, byte theAddress, byte theSubInverter,SWComm theOwner)
		{
			ArrayList cmds = new ArrayList();
			byte startVal =(byte)1;
			byte endVal = (byte)3;
			switch (theProtocol)
			{
				case PROTOCOL.V12:
					switch(theSubInverter)
					{
						// Each sub-inverter reads its own run of 3 blocks: 1 gives 4 to 6, 2 gives
						// 7 to 9, 3 gives 10 to 12.
						case 255:
							break;
						case 1:
							startVal =(byte)4;
							endVal = (byte)6;
							break;
						case 2:
							startVal =(byte)7;
							endVal = (byte)9;
							break;
						case 3:
							startVal =(byte)10;
							endVal = (byte)12;
							break;
						default:
							throw new System.ArgumentException("bad subinverter number","theSubInverter");
					}
					break;
					
				case PROTOCOL.V11:
					goto case PROTOCOL.V10;
				case PROTOCOL.V10:
					startVal =(byte)1;
					endVal = (byte)3;
					break;
					
			}

			for(byte cur = startVal; cur <= endVal; cur++)
			{
				SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_MONTH_SUM, theAddress, cur, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
			}
			return cmds;
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen aller 15-Minuten-Werte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForReadAllFifteenMinutesValues(PROTOCOL theProtocol, SERIES series, byte theAddress,  SWComm theOwner)
		{
			return GetForReadAllFifteenMinutesValues(theProtocol, series, theAddress, (byte)255, theOwner);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen aller 15-Minuten-Werte
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theSubInverter">Wennes sich um im MP Wechselrichter handelt, die Nummer des Wechselrichters 1-3</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aurgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForReadAllFifteenMinutesValues(PROTOCOL theProtocol, SERIES series, byte theAddress, byte theSubInverter,  SWComm theOwner)
		{
			// 510 is the largest count this builder accepts, so this reads every quarter-hour
			// value.
			return GetForReadTopFifteenMinutesValues(510, theProtocol, series, theAddress, theSubInverter, theOwner);
		}
		
		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der ersten x  15-Minuten-Werte
		/// Ein 15-Minuten-Wert ist ein Byte gross
		/// </summary>
		/// <param name="theTop">Anzahl der letzten Strings, die beim Inverter abgefragt werden soll. max 510</param>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForReadTopFifteenMinutesValues(int theTop, PROTOCOL theProtocol, SERIES series, byte theAddress, SWComm theOwner)
		{
			return GetForReadTopFifteenMinutesValues(theTop, theProtocol, series, theAddress, (byte)255, theOwner);
		}


		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen der ersten x  15-Minuten-Werte
		/// Ein 15-Minuten-Wert ist ein Byte gross
		/// </summary>
		/// <param name="theTop">Anzahl der letzten Strings, die beim Inverter abgefragt werden soll. max 510</param>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theSubInverter">Wennes sich um im MP Wechselrichter handelt, die Nummer des Wechselrichters 1-3</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aurgerufen wird</param>
		/// <returns>Kommandoliste</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForReadTopFifteenMinutesValues(int theTop, PROTOCOL theProtocol, SERIES series, byte theAddress, byte theSubInverter,  SWComm theOwner)
		{
			ArrayList cmds = new ArrayList();
        
			// The request is split across two block ranges of at most 255 each. For example,
			// theTop = 300 gives 255 header blocks and 45 blanket blocks.
			int header = theTop > 255 ? 255: theTop;
			int blanket= theTop - header;

			switch (series)
			{
				// NT1800 and NT750V are capped at 120 header blocks and get no blanket blocks,
				// whatever theTop is.
				case SERIES.NT1800:
				case SERIES.NT750V:
					header = header > 120 ? 120 : header;
					blanket = 0;
					break;
				default:
					break;
			}

			// The range check runs after the split, but nothing is built for out-of-range values.
			// A count below 1 or above 510 returns an empty list, not null.
			if (theTop < 1 || theTop > 510)
			{
				return cmds;
			}


			SWCommand.COMMANDS cmdHeader =SWCommand.COMMANDS.GET_MINS_B1;
			SWCommand.COMMANDS cmdBlanket =SWCommand.COMMANDS.GET_MINS_B2;
		
			switch (theProtocol)
			{
				case PROTOCOL.V12:
					switch(theSubInverter)
					{
						// 255 keeps the GET_MINS_B1 and GET_MINS_B2 commands. Sub-inverters 1 to 3
						// use their own pair of commands.
						case 255:
							break;
						case 1:
							cmdHeader =SWCommand.COMMANDS.GET_MINS_10K_L1_B1;
							cmdBlanket =SWCommand.COMMANDS.GET_MINS_10K_L1_B2;
							break;
						case 2:
							cmdHeader =SWCommand.COMMANDS.GET_MINS_10K_L2_B1;
							cmdBlanket =SWCommand.COMMANDS.GET_MINS_10K_L2_B2;
							break;
						case 3:
							cmdHeader =SWCommand.COMMANDS.GET_MINS_10K_L3_B1;
							cmdBlanket =SWCommand.COMMANDS.GET_MINS_10K_L3_B2;
							break;
						// This throws only for V12. For other protocols a bad sub-inverter value
						// is ignored.
						default:
							throw new System.ArgumentException("bad subinverter number","theSubInverter");
					}
					break;
					
				case PROTOCOL.V11:
					goto case PROTOCOL.V10;
				case PROTOCOL.V10:
					cmdHeader =SWCommand.COMMANDS.GET_MINS_B1;
					cmdBlanket =SWCommand.COMMANDS.GET_MINS_B2;
					break;
					
			}

			//Erst den Header lesen
			for(int cur = 1; cur <= header; cur++)
			{
				SWNTCommand cmd = new SWNTCommand(cmdHeader, theAddress, (byte)cur, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
			}

			// Blanket blocks are numbered from 1 again and are read only after all header blocks.
			if (blanket > 0)
			{
				for(int cur = 1; cur <= blanket; cur++)
				{
					// cur is at most 255 here, so the cast to byte does not wrap.
					SWNTCommand cmd = new SWNTCommand(cmdBlanket, theAddress, (byte)cur, theOwner);
					cmd.IsReplyNeeded = true;
					cmds.Add(cmd);
				}
			}
			return cmds;
		}
		

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum lesen einer Seriennummer
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null bei nicht unterstuetztem Protokoll</returns>
		public static ArrayList GetForReadSerNr(PROTOCOL theProtocol, byte theAddress, SWComm theOwner)
		{

			ArrayList cmds = null;

			// V10 gets null, not an empty list, so callers must check for null. The serial number
			// is read as two blocks, 1 and 2.
			if (theProtocol != PROTOCOL.V10 )
			{
				cmds = new ArrayList();
				SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.GET_SERNR, theAddress, 1, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
				cmd = new SWNTCommand(SWCommand.COMMANDS.GET_SERNR, theAddress, 2, theOwner );
				cmd.IsReplyNeeded = true;
				cmds.Add(cmd);
			}

			return cmds;
		}


		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben der Zeit und des Datums
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theDateTime">Zu schreibende Zeit</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		public static ArrayList GetForWriteDateTime(PROTOCOL theProtocol, DateTime theDateTime, byte theAddress, SWComm theOwner)
		{
			ArrayList cmds = null;

			int myYear;

			DateTime dt = theDateTime;

			// The year is sent as an offset from 2000 in one byte, so only 2000 to 2255 fit. For
			// example, 2024 is sent as 24. Any other year returns null.
			if (dt.Year>1999 && dt.Year < 2256 )
			{
				myYear = dt.Year - 2000;
				cmds = new ArrayList();
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DATETIME_YEAR, theAddress, (byte) myYear, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DATETIME_MONTH, theAddress, (byte) dt.Month, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DATETIME_DAY, theAddress, (byte) dt.Day, theOwner ));
				// Hour and minute are sent plus one. For example, 13:05 is sent as hour 14 and
				// minute 6.
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DATETIME_HOUR, theAddress, (byte) (dt.Hour+1), theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DATETIME_MIN, theAddress, (byte) (dt.Minute+1), theOwner ));

				// The whole sequence is sent without waiting for replies.
				foreach (SWNTCommand cmd in cmds)
				{
					cmd.IsReplyNeeded = false;
				}
			}

			return cmds;
		}

		public static ArrayList GetForWriteDateTime(PROTOCOL theProtocol, DateTime theDateTime, byte theAddress)
		{
			return GetForWriteDateTime(theProtocol, theDateTime, theAddress, null);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben der Inverter Adresse
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theNewAddress">Neue Adresse des Wechselrichters</param>
		/// <param name="theOldAddress">Alte Adresse des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		public static ArrayList GetForWriteInverterAdr(PROTOCOL theProtocol, byte theNewAddress, byte theOldAddress, SWComm theOwner)
		{
			ArrayList cmds = null;

			// An unchanged address returns null, not an empty list.
			if (theNewAddress != theOldAddress)
			{
				cmds = new ArrayList();
				// V10 sends one step. Other protocols send the three steps S1, S2 and S3 in that
				// order, all addressed to the old address.
				if (theProtocol  == PROTOCOL.V10)
				{
					SWNTCommand cmd = new SWNTCommand(SWCommand.COMMANDS.SET_INVERTER_ADR_S1, theOldAddress, theNewAddress, theOwner );
					cmd.IsReplyNeeded = false;
					cmds.Add(cmd);   
				}
				else
				{
					cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_INVERTER_ADR_S1, theOldAddress, theNewAddress, theOwner )); 
					cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_INVERTER_ADR_S2, theOldAddress, theNewAddress, theOwner )); 
					cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_INVERTER_ADR_S3, theOldAddress, theNewAddress, theOwner )); 

					foreach (SWNTCommand cmd in cmds)
					{
						cmd.IsReplyNeeded = false;
					}
				}
			}

			return cmds;
		}


		public static ArrayList GetForWriteInverterAdr(PROTOCOL theProtocol, byte theNewAddress, byte theOldAddress)
		{
			return GetForWriteInverterAdr(theProtocol, theNewAddress, theOldAddress, null);
		}


		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben der Displaysprache nur V12
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (nur V12,sonst wird null zurueck gegeben)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theLang">Die auzuwählende Sprache</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForWriteDisplayLang(PROTOCOL theProtocol, byte theAddress, DISPLAY_LANG theLang, SWComm theOwner)
		{
			ArrayList cmds = null;

			// Any protocol other than V12 returns null.
			if (theProtocol == PROTOCOL.V12)
			{
				cmds = new ArrayList();
				//Drei Daten auf die Adressen 1..3 senden
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DISPLAY_LANG_S1TO3, theAddress, (byte) theLang, theOwner )); 
				// The same command is added three times on purpose. This matches the existing note
				// about sending the data to addresses 1 to 3.
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DISPLAY_LANG_S1TO3, theAddress, (byte) theLang, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_DISPLAY_LANG_S1TO3, theAddress, (byte) theLang, theOwner )); 

				foreach (SWNTCommand cmd in cmds)
				{
					cmd.IsReplyNeeded = false;
				}
			}

			return cmds;
		}


		[CLSCompliantAttribute(false)]
		public static ArrayList GetForWriteDisplayLang(PROTOCOL theProtocol, byte theAddress, DISPLAY_LANG theLang)
		{
			return GetForWriteDisplayLang(theProtocol, theAddress, theLang, null);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben des Startwertes der Inverter-Reichweite
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theKWH">Neue Startwert der Inverter-Reichweite</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		public static ArrayList GetForWriteTotalOutput(PROTOCOL theProtocol, byte theAddress, int theKWH, SWComm theOwner)
		{
			ArrayList cmds = null;

			// V10 returns null. The value is written twice, as the S1 triple and then the S2
			// triple.
			if (theProtocol  != PROTOCOL.V10)
			{
				cmds = new ArrayList();
				byte MSB =0;
				byte Mid =0;
				byte LSB =0; 

				// Only the low 24 bits are sent, and higher bits are dropped. For example, 70000
				// (0x011170) gives MSB 0x01, Mid 0x11 and LSB 0x70.
				MSB = (byte) ((theKWH & 0xFF0000)>>16);
				Mid = (byte) ((theKWH & 0xFF00)>>8);
				LSB = (byte) (theKWH & 0xFF);
            
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MSB_S1, theAddress, MSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MID_S1, theAddress, Mid, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_LSB_S1, theAddress, LSB, theOwner ));

				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MSB_S2, theAddress, MSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MID_S2, theAddress, Mid, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_TOTAL_OUTPUT_LSB_S2, theAddress, LSB, theOwner ));

				foreach (SWNTCommand cmd in cmds)
				{
					cmd.IsReplyNeeded = false;
				}
			}
			return cmds;
		}

		public static ArrayList GetForWriteTotalOutput(PROTOCOL theProtocol, byte theAddress, int theKWH)
		{
			return GetForWriteTotalOutput(theProtocol, theAddress, theKWH, null);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben der Seriennummer
		/// MitErweiterung u.U. ein  k. a. Problem
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theSerNr">Neue Seriennummer des Wechselrichters</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		public static ArrayList GetForWriteSerNr(PROTOCOL theProtocol, byte theAddress, string theSerNr, SWComm theOwner)
		{
			ArrayList cmds = null;

			if (theProtocol  != PROTOCOL.V10)
			{
				cmds = new ArrayList();
				// The serial number fills 24 fixed positions, one command per character.
				byte[] myData = new byte[24];
				ASCIIEncoding enc = new ASCIIEncoding();

				//Seriennummer fuellen
				enc.GetBytes(theSerNr, 0, theSerNr.Length, myData, 0);    
				// Unused positions are padded with carriage return. For example, a 10-character
				// number gets 14 padding bytes.
				for (int ix = theSerNr.Length; ix < myData.Length; ix++)
				{
					myData[ix] = 0x0D;//r
				}

				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_1, theAddress, (byte) 0, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_2, theAddress, (byte) 0, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_3, theAddress, (byte) 0, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_4, theAddress, (byte) 0, theOwner ));
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_5, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_6, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_7, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_8, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_9, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_10, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_11, theAddress, (byte) 0,theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_12, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_13, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_14, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_15, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_16, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_17, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_18, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_19, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_20, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_21, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_22, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new  SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_23, theAddress, (byte) 0, theOwner )); 
				cmds.Add(new   SWNTCommand(SWCommand.COMMANDS.SET_SERNR_POS_24, theAddress, (byte) 0, theOwner )); 
				
				// The byte for each position is stored in Blocknummer. This relies on the 24
				// commands above being in position order.
				for (int ix = 0; ix < cmds.Count; ix++)
				{
					SWNTCommand cmd = (SWNTCommand)cmds[ix];
					cmd.IsReplyNeeded = false;
					cmd.Blocknummer = myData[ix];
				}
			}
			return cmds;
		}
		
		public static ArrayList GetForWriteSerNr(PROTOCOL theProtocol, byte theAddress, string theSerNr)
		{
			return GetForWriteSerNr(theProtocol, theAddress, theSerNr, null);
		}

		/// <summary>
		/// Erzeugt eine Kommandoliste mit Kommandos zum schreiben eines Inverter Parameters
		/// </summary>
		/// <param name="theProtocol">Aktuelles Protkoll (V10 oder V12)</param>
		/// <param name="theAddress">Adresse des Wechselrichters</param>
		/// <param name="theParameter">Der einzustellende Parater</param>
		/// <param name="theValue">Der einzustellende Wert</param>
		/// <param name="theOwner">Objekt, dessen OnEvent im SWCommand aufgerufen wird</param>
		/// <returns>Kommandoliste oder null im Fehler</returns>
		[CLSCompliantAttribute(false)]
		public static ArrayList GetForWriteParameter(PROTOCOL theProtocol, byte theAddress, INVERTER_PARAMETER theParameter, int theValue, SWComm theOwner)
		{
			ArrayList cmds = null;

			// Only protocols other than V10 and V11 are accepted. V10 and V11 return null.
			if (theProtocol != PROTOCOL.V10 && theProtocol != PROTOCOL.V11)
			{
				cmds = new ArrayList();
				byte MSB =0;
				byte Byte2 =0;
				byte Byte3 =0; 
				byte LSB =0; 

				// The value is split big-endian into four bytes. For example, 0x01020304 gives 01,
				// 02, 03, 04.
				MSB = (byte) ((theValue & 0xFF000000)>>24);
				Byte2 = (byte) ((theValue & 0xFF0000)>>16);
				Byte3 = (byte) ((theValue & 0xFF00)>>8);
				LSB = (byte) (theValue & 0xFF);
			
				// The group is the four value bytes followed by the parameter key, and it is sent
				// three times in the same order.
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_MSB, theAddress, MSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE2, theAddress, Byte2, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE3, theAddress, Byte3, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_LSB, theAddress, LSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_KEY, theAddress, (byte) theParameter, theOwner ));
		  
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_MSB, theAddress, MSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE2, theAddress, Byte2, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE3, theAddress, Byte3, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_LSB, theAddress, LSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_KEY, theAddress, (byte) theParameter, theOwner ));
				
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_MSB, theAddress, MSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE2, theAddress, Byte2, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_BYTE3, theAddress, Byte3, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_LSB, theAddress, LSB, theOwner ));
				cmds.Add(new SWNTCommand(SWCommand.COMMANDS.SET_PARAMETER_KEY, theAddress, (byte) theParameter, theOwner ));

				foreach (SWNTCommand cmd in cmds)
				{
					cmd.IsReplyNeeded = false;
				}
			}
			return cmds;
		}

		[CLSCompliantAttribute(false)]
		public static ArrayList GetForWriteParameter(PROTOCOL theProtocol, byte theAddress, INVERTER_PARAMETER theParameter, int theValue)
		{
			return GetForWriteParameter(theProtocol, theAddress, theParameter, theValue, null);
		}
	}
}
