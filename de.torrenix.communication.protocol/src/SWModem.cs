using System;
using System.Threading;
using System.Collections;
using JH.CommBase;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Repraesentiert einen einzelnen Modem.
	/// </summary>
	public class SWModemSettings
	{
		private string m_strPhone = "";
		private string m_DialCommand = "ATDT";
		private string m_HangUpCommand = "ATH0";
		private string m_HangUpAnswer = "OK";
		private string m_ATOK = "OK";
		private string m_CRLF = "\r\n";
		private string m_ESCAPE = "+++";
		/// <summary>
		/// Quiet time in ms kept both before and after the escape string, so the modem accepts it
		/// as an escape and not as data.
		/// </summary>
		private int m_ESCAPE_PAUSE = 1000;
		/// <summary>
		/// Also used as the limit for WaitTXFree after dialling, not only for waiting on the
		/// carrier.
		/// </summary>
		private int m_DialTimeout = 60000;
		private int m_HangUpTimeout = 5000;
		private bool m_CheckDSR = false;
		private ArrayList m_alModemInit = new ArrayList();
		private CommBase.Handshake m_Flow = CommBase.Handshake.none;

		/// <summary>
		/// Gibt an ob beim Oeffnen des Ports das DSR-Signal geprueft wird.
		/// </summary>
		public bool CheckDSREnabled
		{
			get{ return m_CheckDSR; }
			set{ m_CheckDSR = value; }
		}
		/// <summary>
		/// Gibt die aktuell gesetzte Timeout fuer Verbindungs Aufbau und Modem Init 
		/// </summary>
		public int DialTimeout
		{
			get{ return m_DialTimeout; }
			set{ m_DialTimeout = value; }
		}
		/// <summary>
		/// Gibt die aktuell gesetzte Timeout fuer Verbindungs Abbau 
		/// </summary>
		public int HangUpTimeout
		{
			get{ return m_HangUpTimeout; }
			set{ m_HangUpTimeout = value; }
		}
		/// <summary>
		/// Gibt die zu waehlende Telefonnummer zurueck.
		/// </summary>
		public string Phone
		{
			get{ return m_strPhone; }
			set{ m_strPhone = value; }
		}
        /// <summary>
        /// Gibt Auskunft ueber das benutze Handshake
        /// </summary>
        public CommBase.Handshake FlowCtrl
        {
            get { return m_Flow; }
            set { m_Flow = value; }
        }
        /// <summary>
        /// Fuegt einen Befehl zur Modem-Initialisierung ein.
        /// </summary>
        /// <param name="theCommand">Initialisierungsbefehl</param>
        public void AddInitCommand( string theCommand )
		{
			m_alModemInit.Add( theCommand );
		}
        /// <summary>
        /// Loescht alle Befehle zur Modem-Initialisierung.
        /// </summary>
        public void ClearInitCommands()
		{
			m_alModemInit.Clear();
		}
        /// <summary>
        /// Gibt alle Modem Initialisierungsbefehle zurueck.
        /// </summary>
        /// <returns></returns>
        public string[] GetInitCommands()
        {
            // The commands come back in the order they were added, and ModemInit sends them in
            // that order.
            return (string[]) m_alModemInit.ToArray( typeof( string ) );
        }
        /// <summary>
        /// Gibt die Standardwerte eines SWModem's zurueck.
        /// </summary>
        /// <returns></returns>
        public static SWModemSettings GetStandard()
		{
			// AT&F comes first so the factory reset cannot undo the settings that follow it.
			SWModemSettings answer = new SWModemSettings();
            answer.DialCommand = "ATDT";
            answer.AddInitCommand("AT&F");
			answer.AddInitCommand("ATL1");
			answer.AddInitCommand("AT&D0");
			answer.AddInitCommand("AT\\K0");
			return answer;
		}
        /// <summary>
        /// Gibt oder setzt den Dial-Command des SWModem's.
        /// </summary>
        public string DialCommand
		{
			get{ return m_DialCommand; }
			set{ m_DialCommand = value; }
		}
        /// <summary>
        /// Gibt oder setzt den Hangup-Command des SWModem's.
        /// </summary>
        public string HangUpCommand
		{
			get{ return m_HangUpCommand; }
			set{ m_HangUpCommand = value; }
		}
        /// <summary>
        /// Gibt oder setzt die Antwort auf den Hangup-Command.
        /// </summary>
        public string HangUpAnswer
		{
			get{ return m_HangUpAnswer; }
			set{ m_HangUpAnswer = value; }
		}
        /// <summary>
        /// Gibt oder setzt das CRLF welches gegen Ende \r\n jeden AT Modem-Befehles mit angegeben werden muss.
        /// </summary>
        public string CRLF
		{
			get{ return m_CRLF; }
			set{ m_CRLF = value; }
		}
        /// <summary>
        /// Gibt oder setzt die Zeit [ms] mit der der Hangup-Command vom Escape-Zeichen getrennt wird.
        /// </summary>
        public int EscapePause
		{
			get{ return m_ESCAPE_PAUSE; }
			set{ m_ESCAPE_PAUSE = value; }
		}
        /// <summary>
        /// Gibt oder setzt das Escape-Zeichen.
        /// </summary>
        public string Escape
		{
			get{ return m_ESCAPE; }
			set{ m_ESCAPE = value; }
		}
        /// <summary>
        /// Gibt oder setzt die OK-Bestaetigung der AT-Commands.
        /// </summary>
        public string ATOK
		{
			get{ return m_ATOK; }
			set{ m_ATOK = value; }
		}
	}
	/// <summary>
	/// Zusammenfassende Beschreibung für SWModem.
	/// </summary>
    public class SWModem : SWComm
    {
        /// <summary>
        /// Defaultzeit fuer das Abarbeiten der Befehle [ms]
        /// </summary>
        private const int DEFAULT_TIMEOUT = 200;
        /// <summary>
        /// Timeout fuer die Initialisierung des Modems [ms]
        /// </summary>
        public const int INIT_COMMAND_TIMEOUT = 5000;

        SWModemSettings m_ModemSettings = null;

        ManualResetEvent TransFlag = new ManualResetEvent ( true );
        /// <summary>
        /// Gibt ModemSettings zurueck.
        /// </summary>
        public SWModemSettings ModemSettings
		{
			get{ return m_ModemSettings; }
			set{ m_ModemSettings = value; }
		}

        /// <summary>
        /// Erzeugt eine SWModem-Instanz.
        /// </summary>
        /// <param name="strPort">Seriellerport an dem der Modem haengt</param>
		public SWModem( string strPort ) : base( strPort )
		{
			// The modem starts with the standard init list. It replaces the base default timeout
			// with 200 ms.
			m_ModemSettings = SWModemSettings.GetStandard();
			m_DefaultTimeout = DEFAULT_TIMEOUT;
		}
		
		/// <summary>
		/// Closes the Comport
		/// </summary>
        public override void Close()
		{
			// The port is closed whether or not HangUp succeeds. Errors are not reported.
			try
			{
				HangUp();
			}
			catch ( Exception )
			{
			}
			try
			{
				base.Close ();
			}
			catch ( Exception )
			{
			}
		}
		
		/// <summary>
		/// Oeffnet den Comport
		/// </summary>
		/// <returns></returns>
        public override bool Open()
		{
			bool answer = false;
			
			answer = base.Open ();
			
			if ( answer ) 
			{
                CommBase.ModemStatus ms = GetModemStatus ();
				// The DSR check applies only when enabled. A missing DSR closes the port again and
				// reports failure.
				if( ModemSettings.CheckDSREnabled && !ms.dsr )
				{
					base.Close ();
					answer = false;
				}
			}
			return answer;
		}
		
		/// <summary>
		/// Versetzt Modem in spezielle Init-Phase ( muss ausgefuehrt warden bevor
		/// Connection Dial aufgebaut werden kann )
		/// </summary>
		/// <returns></returns>
        public bool ModemInit()
		{
			bool answer = false;
			SWModemSettings modem = ModemSettings;
			
			// The port is opened on demand. If the port cannot be opened, or the init list is
			// empty, the result stays false.
			if ( !Online )
				Open ();
			if ( Online )
			{
				
				string [] initCmds = modem.GetInitCommands();
				string returnStr = "";
				SWModemCommand trash = null;

				foreach( string initCmd in initCmds )
				{
					returnStr = "";
					answer = ATCommandWithAnswer( initCmd, 
						modem.ATOK,
						SWModem.INIT_COMMAND_TIMEOUT ,
						out returnStr, out trash); 
					// The first init command without the OK answer stops the sequence and fails
					// the whole init.
					if( !answer )
					{
						break;
					}
				}
			}
			return answer;
		}
		/// <summary>
		/// Waehlt eine Verbindung zur Gegenstelle ueber die einstellen SWModemSettings
		/// auf.
		/// </summary>
		/// <param name="waitConnected"></param>
		/// <returns></returns>
		public bool Dial( bool waitConnected )
		{
			bool answer = false;
		
			if ( Online )
			{
				SWModemSettings modem = ModemSettings;
				SWModemCommand outCommand = null;
				// The dial string is the dial command followed directly by the phone number. No
				// text answer is awaited, because success is judged by the carrier line.
				answer = ATCommandNoAnswer( modem.DialCommand + modem.Phone, 
					out outCommand );

                WaitTXFree ( modem.DialTimeout  );

				if ( answer && waitConnected )
				{
					// With waitConnected, success needs a status change within DialTimeout and the
					// carrier (RLSD) still present afterwards.
					answer = WaitOnStatusChange ( modem.DialTimeout );
					ModemStatus ms2 = GetModemStatus ();
					if ( answer && !ms2.rlsd )
						answer = false; // no connection established
				}
				else
				{
					// Without waiting for the carrier, only the default timeout is slept before
					// returning.
					Thread.Sleep ( DefaultTimeout );
				}
			}
			return answer;
		}
		/// <summary>
		/// Beendet eine bestehende Verbindung. Wichtig hierbei ist dass der Escape-Befehl ( +++ )
		/// so an den Modem gesendet wird wie es der Standard vorgibt.
		/// </summary>
		/// <returns></returns>
		public bool HangUp()
		{
			bool OK = false;
			if( Online) 
			{
				ModemStatus ms = GetModemStatus ();
				// With carrier present, the escape sequence runs in a fixed order: pause, escape
				// string (answer ignored), pause, then the hang-up command. Without carrier a bare
				// AT is sent instead.
				if(ms.rlsd)
				{
					SWModemSettings modem = ModemSettings;
					int hangupTo = modem.HangUpTimeout;
					ClearError();

					SWModemCommand ec = new SWModemCommand( SWCommand.COMMANDS.SPECIAL_CMD, this );
					DateTime dbase = DateTime.Now;
					// Busy wait in 20 ms steps until EscapePause ms have passed since dbase.
					while( ( DateTime.Now - dbase).TotalMilliseconds < modem.EscapePause )
                    {
                        Thread.Sleep(20);
                    }

                    ec.ModemCommand = modem.Escape;
					ec.IgnoreAnswer = true;
					// This result is overwritten by the hang-up command below. Only that command's
					// outcome counts.
					OK = Send( ec, hangupTo );
					dbase = DateTime.Now;
					while( ( DateTime.Now - dbase).TotalMilliseconds < modem.EscapePause )
                    {
                        Thread.Sleep(20);
                    }

                    string returnStr = "";
					SWModemCommand trash = null;

					// The answer expected here is the literal "OK", not the HangUpAnswer setting.
					OK = ATCommandWithAnswer( modem.HangUpCommand , 
						"OK", 
						modem.HangUpTimeout, 
						out returnStr, out  trash ); 
					// If the carrier is still up, wait up to HangUpTimeout for it to drop. The
					// result of that wait becomes the return value.
					if( OK || Connected )
					{
						ms = GetModemStatus ();
						if (ms.rlsd)
						{
							OK = WaitOnStatusChange ( modem.HangUpTimeout );
						}
					}
				}
				else
				{
					SWModemCommand atCommand = null;
					OK = ATCommandNoAnswer( "AT", out atCommand );
				}
			}
			else
			{
				// A port that is not online counts as already hung up.
				OK = true;
			}
			return OK;
		}
		/// <summary>
		/// Liest Daten von ComPort und ueberprueft ob Antwort fuer
		/// atCommandWithAnswer-Anfrage.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnRxByte ( object sender, SWRxByteEventArgs e )
		{
			SWModemCommand theCommand = null;
			
			// Incoming bytes are dropped while the current command is exactly an SWModemCommand
			// with IgnoreAnswer set. Subclasses do not match this type test.
			lock( e )
			{
				if( m_SWCommand != null )
				{
					if( m_SWCommand.GetType().Equals( typeof( SWModemCommand ) ) )
					{
						theCommand = (SWModemCommand) m_SWCommand;
					}
				}
			}
			
			if ( theCommand != null && theCommand.IgnoreAnswer )
				return;
			
			base.OnRxByte ( sender, e );
		}
			
		
		/// <summary>
		/// Schickt ein spezielles Command an das Modem und 
		/// wartet bis das Ende der Transmission da ist.
		/// </summary>
		/// <param name="atCommand"></param>
		/// <param name="expectedAnswer"></param>
		/// <param name="timeout"></param>
		/// <param name="theAnswer"></param>
		/// <param name="theExecuted"></param>
		/// <returns></returns>
		public bool ATCommandWithAnswer( string atCommand, string expectedAnswer, int timeout, out string theAnswer, out SWModemCommand theExecuted )
		{
			theAnswer = "";
			SWModemCommand smc = new SWModemCommand( SWCommand.COMMANDS.SPECIAL_CMD, this );
			// Every AT command gets the configured line end. Setting ExpectedAnswer also resets
			// the reply buffers, so it must be set before sending.
			smc.ModemCommand = atCommand + ModemSettings.CRLF; 
			smc.ExpectedAnswer = expectedAnswer;
			smc.IgnoreAnswer = false;
			smc.IsReplyNeeded = true;
			smc.AnswerAnywhere = true;
			bool answer;
			try
			{
				answer = Send ( smc, timeout );
				if ( answer )
				{
					answer =  WaitOnEndSend ( timeout ) ;
				}
				theAnswer = smc.GetModemReplies ();
				// Pause of half the default timeout (100 ms at the 200 ms default) after each AT
				// command, before the next one may start.
				Thread.Sleep( DefaultTimeout/2 );
			}
			catch ( Exception )
			{
				answer = false;
			}
			theExecuted = smc;
			return answer;
		}
		/// <summary>
		/// Schickt ein spezielles Command an das Modem in der Annahme das keine Antwort
		/// vom Modem kommt. Hierbei wird entgegen der ProtokollSpez. vorgegangen.
		/// </summary>
		/// <param name="atCommand"></param>
		/// <param name="theExecuted"></param>
		/// <returns></returns>
		public bool ATCommandNoAnswer( string atCommand, out SWModemCommand theExecuted )
		{
			SWModemCommand smc = new SWModemCommand( SWCommand.COMMANDS.SPECIAL_CMD, this );
			smc.ModemCommand = atCommand + ModemSettings.CRLF; 
			smc.IgnoreAnswer = true;

			bool answer;
			try
			{
				answer = Send ( smc, DefaultTimeout );
			}
			catch ( Exception )
			{
				answer = false;
			}
			
			theExecuted = smc;
			return answer;
		}
		/// <summary>
		/// Fuegt ein Kommando in die Queue ein und erwartet einen Antwort vom Wechselrichter.
		/// </summary>
		/// <param name="Command"></param>
		/// <param name="iTimeout"></param>
		/// <returns></returns>
		public override bool Send( SWCommand Command, int iTimeout )
		{
			bool OK = false;
			// SPECIAL_CMD bypasses the carrier check, so AT commands also work without a
			// connection. All other commands need carrier, or they fail through SetError and
			// EndSend.
			if( SWCommand.COMMANDS.SPECIAL_CMD == Command.Command || isModemConnected () )
			{
				OK = base.Send ( Command, iTimeout );
			}
			else
			{
				SetError();
				EndSend ( "Modem send failed" );
			}
			return OK;
		}

		private bool isModemConnected()
		{
			bool OK = false;
			if( Online ) 
			{
				OK = GetModemStatus ().rlsd;
			}
			return OK;
		}
		/// <summary>
		/// Prueft ob mit Modem und Gegenseite ein Verbindung besteht ( CD=1 ).
		/// </summary>
		public override  bool Connected
		{
			get
			{
				return isModemConnected ();
			}
		}

    }
}
