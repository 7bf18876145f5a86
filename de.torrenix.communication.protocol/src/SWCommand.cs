using System;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Stellt alle Kommandos dar und speichert ihr Verhalten ( Replies ).
	/// </summary>
	public abstract class SWCommand : System.IComparable
	{
		#region Membervariablen
		/// <summary>
		/// GUID fuer zukuenftige Eindeutigkeit des Kommandos
		/// </summary>
		public readonly Guid GUID = Guid.NewGuid();
		/// <summary>
		/// Gibt an ob eine Antwort vom System erwartet wird
		/// </summary>
		protected bool m_ReplyNeeded;
		/// <summary>
		/// Die Kommandonummer
		/// </summary>
		protected COMMANDS m_Cmd;
		/// <summary>
		/// Start and end stay at DateTime.MinValue until SetStatus moves the command past UNKNOWN.
		/// MinValue is the "not yet stamped" marker that SetStatus tests for.
		/// </summary>
		private DateTime m_CommandStarted = DateTime.MinValue;
		private DateTime m_CommandEnded = DateTime.MinValue;
		/// <summary>
		/// Zeitpunkt der ersten Antwort vom System
		/// </summary>
		protected DateTime m_FirstReply = DateTime.MinValue;
		/// <summary>
		/// Array der Daten fuer das Kommando, muss von den abgeleiteten Klassen besetzt werden
		/// </summary>
		protected byte[] m_Command = null;
		private STATUS m_Status = STATUS.UNKNOWN;
		/// <summary>
		/// Dieses Kommando ist ggf. mit weiteren Informationen verknuepft.
		/// </summary>
		public object UserData = null;
		private SWComm m_Owner = null;
		private int m_SendCount = 0;
		private int m_RepeatCount = 0;
		#endregion


		/// <summary>
		/// The constructor only stores the command number and the owner. Derived classes must fill
		/// m_Command and decide IsReplyNeeded.
		/// </summary>
		public SWCommand( COMMANDS cmd, SWComm Owner )
		{
			m_Cmd = cmd;
			m_Owner = Owner;
		}


		/// <summary>
		/// Runs a Reset of the reply values
		/// </summary>
		public virtual void ResetReply()
		{
			// Clearing the timestamps back to MinValue lets the next SetStatus stamp them again.
			// Without this a repeated command would keep its first start and end times.
			m_FirstReply = DateTime.MinValue;
			m_CommandStarted = DateTime.MinValue;
			m_CommandEnded = DateTime.MinValue;
		}


		/// <summary>
		/// Ermittelt den aktuellen Status des Kommandos
		/// </summary>
		/// <returns></returns>
		public virtual STATUS GetStatus()
		{
			return m_Status;
		}


		/// <summary>
		/// Setzt den Status des Kommandos
		/// </summary>
		/// <param name="theStatus"></param>
		public virtual void SetStatus( STATUS theStatus )
		{
			m_Status = theStatus;
			// UNCOMPLETE stamps only the start time. UNKNOWN stamps nothing. Every other status
			// (COMPLETE, TIMEOUT, ERROR) stamps start and end. Each time is set once only, so
			// later status changes never move it.
			switch( m_Status )
			{
				case STATUS.UNCOMPLETE:
					if( m_CommandStarted.Equals( DateTime.MinValue ) ) 
					{
						m_CommandStarted = DateTime.Now;
					}
					break;
				case STATUS.UNKNOWN:
					break;
				default:
					if( m_CommandStarted.Equals( DateTime.MinValue ) ) 
					{
						m_CommandStarted = DateTime.Now;
					}
					if( m_CommandEnded.Equals( DateTime.MinValue ) )
					{
						m_CommandEnded = DateTime.Now;
					}
					break;
			}
		}


		/// <summary>
		/// Gibt/setzt an ob eine Antwort vom System benoetigt wird.
		/// </summary>
		public virtual bool IsReplyNeeded
		{
			get{ return m_ReplyNeeded; }
			set{ m_ReplyNeeded = value; }
		}


		#region Statusabfrage Methoden
		/// <summary>
		/// Liefert das ausgefuehrte Kommando.
		/// </summary>
		public SWCommand.COMMANDS Command
		{
			get{ return m_Cmd; }
		}

		/// <summary>
		/// Gibt den Startzeitpunkt des Kommandos zurueck.
		/// </summary>
		public DateTime CommandStarted
		{
			get{ return m_CommandStarted; }
		}
		/// <summary>
		/// Gibt den Endzeitpunkt des Kommandos zurueck.
		/// </summary>
		public DateTime CommandEnded
		{
			get{ return m_CommandEnded; }
		}
		/// <summary>
		/// Gibt den Zeitpunkt der ersten Antwort vom System zurueck.
		/// </summary>
		public DateTime FirstReply
		{
			get{ return m_FirstReply; }
		}
		/// <summary>
		/// Gibt die SWCommunication zurueck mit dem das Kommando ausgefuehrt wird
		/// </summary>
		public SWComm Owner
		{
			get{ return m_Owner; }
		}
		#endregion

		/// <summary>
		/// byte[] Ausgabe des Kommandos an das System.
		/// </summary>
		/// <returns></returns>
		public abstract byte[] GetCmdBytes();
		/// <summary>
		/// Byte[] Ausgabe der Antwort vom System
		/// </summary>
		/// <returns></returns>
		public abstract byte[] GetReply();
		/// <summary>
		/// Gibt den aktuellen Index des Kommandos zurueck .
		/// </summary>
		/// <returns></returns>
		public abstract int GetReplyIdx();
		/// <summary>
		/// Fuegt eine Antwort in die Replies ( Varianten der Antwort ) ein.
		/// </summary>
		/// <param name="Reply"></param>
		public abstract void AddReply( byte Reply);

		#region IComparable Member
		/// <summary>
		/// Vergleich basierend auf der GUID
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			int rval = 0;
			// Objects that are not an SWCommand compare as equal (0). The comparison is the other
			// GUID against this GUID, so the sort order runs opposite to the plain GUID order.
			if( obj is SWCommand )
			{
				SWCommand tester = (SWCommand) obj;
				rval = tester.GUID.CompareTo( GUID );
			}
			return rval;
		}
		#endregion
		
		/// <summary>
		/// Gibt an welche Anzahl von der Kommando schon gesendet wurde
		/// </summary>
		public int SendCount
		{
			get{ return m_SendCount; }
			set{ m_SendCount = value; }
		}
		/// <summary>
		/// Gibt an wie oft das Kommando ( per Befehl) gesendet werden soll
		/// </summary>
		public int RepeatCount
		{
			get{ return m_RepeatCount; }
			set{ m_RepeatCount = value; }
		}
		/// <summary>
		/// Zeitspanne fuer die Ausfuehrung des Befehls
		/// </summary>
		public TimeSpan CommandDuration
		{
			get
			{
				// If only the start is stamped, MinValue minus the start gives a large negative
				// span. If neither is stamped, the result is zero.
				return this.CommandEnded - this.CommandStarted;
			}
		}

		/// <summary>
		/// COMMANDS defines alle verfuegbaren Befehle
		/// </summary>
		public enum COMMANDS
		{
			/// <summary>Abfrage der letzten 10 Fehler im Wechselrichter</summary>
			GET_ERR				= 1, 
			/// <summary>Abfrage der Tages-Summen des letzten Tages der letzten 10 Tage</summary>
			GET_OLV				= 2,
			/// <summary>Abfrage des letzten Momentanwert des Wechselrichters</summary>
			GET_DAY_VAL			= 3,
			/// <summary>Abfrage der Tages-Summen des letzten Tages der letzten 10 Monate</summary>
			GET_MONTH_SUM		= 4,
			/// <summary>Abfrage des 1.Teils (Bytes 1-12) der Minutenwerte des letzten Tages</summary>
			GET_MINS_B1			= 5,
			/// <summary>Abfrage der Systemzeit des Wechselrichters</summary>
			GET_DATETIME		= 6,
			/// <summary>Abfrage des 2.Teils (Bytes 13-24) der Minutenwerte des letzten Tages</summary>
			GET_MINS_B2			= 7,
			/// <summary>Abfrage der Seriennummer (die letzten 15 Ziffern)</summary>
			GET_SERNR			= 8,
			/// <summary>Abfrage der Firmware-Version (für XCOM Protkoll Version 3.1)</summary>
			GET_FW_PROT_VER		= 9,
			/// <summary>Abfrage des 1.Teils (Bytes 1-12) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L1_B1	= 10,
			/// <summary>Abfrage des 1.Teils (Bytes 13-24) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L1_B2	= 11,
			/// <summary>Abfrage des 2.Teils (Bytes 1-12) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L2_B1	= 12,
			/// <summary>Abfrage des 2.Teils (Bytes 13-24) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L2_B2	= 13,
			/// <summary>Abfrage des 3.Teils (Bytes 1-12) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L3_B1	= 14,
			/// <summary>Abfrage des 3.Teils (Bytes 13-24) der Minutenwerte des letzten Tages für Spezial10kW(Master = Gerät mit kleinster Seriennummer)</summary>
			GET_MINS_10K_L3_B2	= 15,
			/// <summary>Abfrage des Geräteparameter (z.B. NETZUEBERWACHUNG ist auf EIN/AUS zu setzen)</summary>
			GET_PARAMETER		= 16,
			/// <summary>Abfrage der aktuellen Sprache im Gräts</summary>
			GET_DISPLAY_LANG	= 17,
			
			/// <summary>Setzt das Jahr der Systemzeit</summary>
			SET_DATETIME_YEAR = 50,
			/// <summary>Setzt den Monat der Systemzeit</summary>
			SET_DATETIME_MONTH,
			/// <summary>Setzt den Tag der Systemzeit</summary>
			SET_DATETIME_DAY,
			/// <summary>Setzt die Stunde der Systemzeit</summary>
			SET_DATETIME_HOUR,
			/// <summary>Setzt die Minuten der Systemzeit</summary>
			SET_DATETIME_MIN,
			/// <summary>Setzt die interne Geräteadresse des aktuell angewählten Wechselrichters</summary>
			SET_INVERTER_ADR_S1,
			/// <summary>Setzt die interne Geräteadresse des aktuell angewählten Wechselrichters</summary>
			SET_INVERTER_ADR_S2,
			/// <summary>Setzt die interne Geräteadresse des aktuell angewählten Wechselrichters</summary>
			SET_INVERTER_ADR_S3,
			/// <summary>Setzt die Sprache im Gerät</summary>
			SET_DISPLAY_LANG_S1TO3 = 58,

			/// <summary>Setzt die 1. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_1 = 100,
			/// <summary>Setzt die 2. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_2,		
			/// <summary>Setzt die 3. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_3,		
			/// <summary>Setzt die 4. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_4,		
			/// <summary>Setzt die 5. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_5,		
			/// <summary>Setzt die 6. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_6,		
			/// <summary>Setzt die 7. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_7,		
			/// <summary>Setzt die 8. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_8,		
			/// <summary>Setzt die 9. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_9,		
			/// <summary>Setzt die 10. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_10,
			/// <summary>Setzt die 11. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_11,
			/// <summary>Setzt die 12. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_12,
			/// <summary>Setzt die 13. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_13,
			/// <summary>Setzt die 14. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_14,
			/// <summary>Setzt die 15. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_15,
			/// <summary>Setzt die 16. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_16,
			/// <summary>Setzt die 17. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_17,
			/// <summary>Setzt die 18. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_18,
			/// <summary>Setzt die 19. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_19,
			/// <summary>Setzt die 20. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_20,
			/// <summary>Setzt die 21. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_21,
			/// <summary>Setzt die 22. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_22,
			/// <summary>Setzt die 23. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_23,
			/// <summary>Setzt die 24. Stelle der Seriennummer im aktuell angewählten Wechselrichters</summary>
			SET_SERNR_POS_24,

			/// <summary>Setzt die HL-Byte1(MSB) der Energie</summary>
			SET_TOTAL_OUTPUT_MSB_S1 = 150,
			/// <summary>Setzt die HL-Byte2 der Energie</summary>
			SET_TOTAL_OUTPUT_MID_S1,
			/// <summary>Setzt die HL-Byte3(LSB) der Energie</summary>
			SET_TOTAL_OUTPUT_LSB_S1,
			/// <summary>Setzt die LH-Byte1(MSB) der Energie</summary>
			SET_TOTAL_OUTPUT_MSB_S2,
			/// <summary>Setzt die LH-Byte2 der Energie</summary>
			SET_TOTAL_OUTPUT_MID_S2,
			/// <summary>Setzt die LH-Byte3(LSB) der Energie</summary>
			SET_TOTAL_OUTPUT_LSB_S2,
			/// <summary>Setzt den Geräteparameter z.B. NETZUEBERWACHUNG</summary>
			SET_PARAMETER_MSB = 156,	
			/// <summary>Setzt den 2. Geräteparameter z.B. NETZUEBERWACHUNG</summary>
			SET_PARAMETER_BYTE2,		
			/// <summary>Setzt den 3. Geräteparameter z.B. NETZUEBERWACHUNG</summary>
			SET_PARAMETER_BYTE3,		
			/// <summary>Setzt den LSB Geräteparameter z.B. NETZUEBERWACHUNG</summary>
			SET_PARAMETER_LSB,		
			/// <summary>Setzt das Geräteparameter z.B. NETZUEBERWACHUNG (muss immer vom der LSB gefolgt werden)</summary>
			SET_PARAMETER_KEY,		

			/// <summary>Spezielles Kommando, wird in der SWModem benutzt.</summary>
			SPECIAL_CMD	= 999
		};

		/// <summary>
		/// STATUS definiert den aktuellen Status eines Kommandos
		/// </summary>
		public enum STATUS
		{
			/// <summary>Noch nicht eindeutig identifiziert</summary>
			UNKNOWN		= 0,
			/// <summary>Erste Antwort hat System gesendet. Wird noch benoetigt.</summary>
			UNCOMPLETE	= 1,
			/// <summary>Kommando ist abgeschlossen</summary>
			COMPLETE	= 2,
			/// <summary>Notwendige Ruckgabe der Antwort fehlt.</summary>
			TIMEOUT		= 3,
			/// <summary>Fehler bei Kommando ausgetreten</summary>
			ERROR		= 99
		};
	}
}
