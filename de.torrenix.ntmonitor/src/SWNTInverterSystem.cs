using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using Microsoft.Win32;
using de.torrenix.ntmonitor.database;
using de.torrenix.communication.protocol;
using JH.CommBase;


namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// SWNTInverterSystem 
	///
	/// Inverter system object. Contains all SWNTInverter objects (one per Inverter).
	/// Also contains SWComm- and SWNTWorkerThread object.
	/// </summary>
	public class SWNTInverterSystem : System.IDisposable
	{

		private CONNECTION_TYPE m_connType;

		private int m_idSystem = -1;

		string m_systemName ="";

		string m_LocationName = "";

		string m_LocationStreetNr = "";

		string m_LocationCode = "";

		string m_LocationCity = "";

		string m_LocationVoiceLine = "";

		string m_LocationCountry = "";

		SWComm m_comm = null;

		SWNTWorkerThread m_workerThread = null;

		SWNTInverter[] m_inverters = null;

		System.DateTime m_dtLastRX = DateTime.MinValue;

		public SWNTInverterSystem(int idSystem)
		{
			m_idSystem = idSystem;
			initSystem();
		}


		#region public Functions

		/// <summary>
		/// Opens the System port. 
		/// If system port type is MODEM, the port is dialed and - if waitConnected 
		/// is true - the Connection is waited including DCD-Signal.
		/// </summary>
		public SWNT_ERROR OpenSystemPort(bool waitConnected)
		{
			bool success = false;

			SWNT_ERROR retError = SWNT_ERROR.ERROR_PORT_NOT_OPEN;

			try
			{
				// Clears any error left on the connector before this attempt.
				SerialConnector.ClearError();

				if (ConnectionType == CONNECTION_TYPE.MODEM)
				{
					SWModem modem = SerialConnector as SWModem;

					retError = SWNT_ERROR.ERROR_MODEM_CONNECT_FAILED;

					// only connect, if not already connected !
					if (!modem.Connected)
					{
						// open comm-port
						success = modem.Open( );
					
					if (success)
					{
						// test for line connection
						if (!modem.GetModemStatus().rlsd)
						{
							int TestTimeout = 5000;
							// Probe the modem with a plain AT for at most 5000 ms, but if the dial
							// timeout is 5000 or less, use half the dial timeout instead. For
							// example, a dial timeout of 4000 gives a probe timeout of 2000.
							if (TestTimeout >= SWNTMonitor.GetInstance().MonitorSettings.DialTimeout)
							{
								TestTimeout = SWNTMonitor.GetInstance().MonitorSettings.DialTimeout/2;
							}

							string additionalInfo;
							SWModemCommand modemCmd;
							success = modem.ATCommandWithAnswer( "AT", "OK", TestTimeout, out additionalInfo, out modemCmd );
							
							if (success)
							{
								success &= modem.ModemInit();

								// wait for data to be sent
								modem.WaitTXFree( modem.DefaultTimeout );

								if (success)
								{								
									// Dial only runs after the AT probe and ModemInit() have both
									// succeeded. With waitConnected false, the dial result alone
									// decides success here.
									success &= modem.Dial(waitConnected);
								}
							}
						}

					}
					} // modem was connected
					else
					{
						success = true;
					}

					if (success)
					{
						if (waitConnected)
						{
							// When the caller asked to wait for the connection, a dial that
							// returned without a carrier still counts as a failure.
							success &= modem.Connected;
						}
					}
					if (!success)
					{
						// Any failure closes the modem, so the next call starts again from Open().
						modem.Close();
					}
				}
				else
				{
					if (!SerialConnector.Online)
					{
						success = SerialConnector.Open( );
					}
					// For a plain serial line the result comes from Online, not from the return
					// value of Open().
					success = SerialConnector.Online;
				}
			}
			catch (Exception)
			{
				// On an exception the port is closed if it is online. Any error from closing is
				// only traced, and the method reports ERROR_PORT_NOT_OPEN or
				// ERROR_MODEM_CONNECT_FAILED, depending on how far it got.
				try
				{
					if (SerialConnector.Online)
					{
						SerialConnector.Close();
					}
				}
				catch (Exception exc)
				{
					Trace.WriteLine(exc.Message);
				}
				success = false;
			}

			if (success)
				retError = SWNT_ERROR.ERROR_NONE;
        
			return retError;
		}

		/// <summary>
		/// When AWS System has been changed, refresh must be called,
		/// to let the system reread it's settings from the Settings DB.
		/// Never call Refresh() when System is online.
		/// </summary>
		public void Refresh()
		{
			// Rebuilding the connector while it is online would dispose an open port, so the check
			// throws instead.
			if (SerialConnector != null && SerialConnector.Online)
			{
				// should never be called when online
				throw new SWNTException(SWNT_ERROR.ERROR_INTERNAL, "System online während Refresh()");
			}
			
			initSystem();
		}
		#endregion


		#region privates
		/// <summary>
		/// Initializes system with all hardware settings from DB.
		/// </summary>
		void initSystem()
		{
			// The Reply handler is unhooked before disposal, so the old connector no longer
			// updates the idle time of this system.
			if (m_comm != null)
			{
				m_comm.Reply -= m_comm_Reply;
				m_comm.Dispose();
			}
		
			if (m_workerThread != null)
			{
				m_workerThread.Dispose();
			}
			disposeInverters();


			SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();
			SWNTMonitor mon = SWNTMonitor.GetInstance();

			DataSet dsTemp = null;
		
			string strSQL ="SELECT * "+
				"FROM tbcSystem WHERE idSystem = "+m_idSystem.ToString();
		
			dsTemp = dbAccess.SQLQuery(strSQL);


			// Each lookup expects exactly one matching row. A missing system, serial
			// configuration, location or modem type throws an exception from Rows[0].
			DataRow dr = dsTemp.Tables[0].Rows[0];

			m_systemName = dr["strName"].ToString().Trim();

			strSQL ="SELECT * "+
				"FROM tbcSerConf WHERE idSerConf = "+dr["idSerConf"].ToString();

			DataSet dsComm = dbAccess.SQLQuery(strSQL);
			
			DataRow drComm = dsComm.Tables[0].Rows[0];

			m_connType = (CONNECTION_TYPE) Convert.ToInt32(dr["idConnType"]);

			if (m_connType == CONNECTION_TYPE.MODEM)
			{
				CommBase.Handshake hs = CommBase.Handshake.none;

				int idHandshake = Convert.ToInt32( drComm["idHandshake"] );
				// Handshake ids 1 to 4 map to none, Hardware, Software and Both. Any other id
				// keeps the default of none.
				switch (idHandshake)
				{
					case 1:
					{
						hs = CommBase.Handshake.none;
						break;
					}
					case 2:
					{
						hs = CommBase.Handshake.Hardware;
						break;
					}
					case 3:
					{
						hs = CommBase.Handshake.Software;
						break;
					}
					case 4:
					{
						hs = CommBase.Handshake.Both;
						break;
					}
				}

				SWModem newModem = new SWModem( drComm["strName"].ToString().Trim() );

				m_comm = newModem;

				DataSet dsModemTypes;
				DataRow drModemType;

				newModem.ModemSettings.FlowCtrl = hs;
  
				// read Location settings
				strSQL = "SELECT C.strCountryName as strCountry, L.*  FROM tbcLocation L, tbsCountry C "+
						"WHERE L.idCountry=C.idCountry AND L.idLocation = "+dr["idLocation"].ToString();

				DataSet dsLocation = dbAccess.SQLQuery(strSQL);
				
				DataRow drLocation = dsLocation.Tables[0].Rows[0];
				
				newModem.ModemSettings.Phone = drLocation["strModemLine"].ToString();
				m_LocationStreetNr = drLocation["strStreetNr"].ToString();
				m_LocationName = drLocation["strName"].ToString();
				m_LocationCode = drLocation["strCode"].ToString();
				m_LocationCity = drLocation["strCity"].ToString();
				m_LocationVoiceLine = drLocation["strVoiceLine"].ToString();
				m_LocationCountry = drLocation["strCountry"].ToString();

				// read ModemType settings

				strSQL = "SELECT * FROM tbcModemType WHERE idModemCategory = " + 1.ToString() + 
						"  AND idModemType = "+dr["idModemType"].ToString();
			
				dsModemTypes = dbAccess.SQLQuery( strSQL );
				drModemType = dsModemTypes.Tables[0].Rows[0];

				newModem.ModemSettings.DialCommand = drModemType["strATDial"].ToString().Trim();
				newModem.ModemSettings.HangUpCommand = drModemType["strATHangUp"].ToString().Trim();
				newModem.ModemSettings.Escape = drModemType["strEscape"].ToString().Trim();
				newModem.ModemSettings.EscapePause = Convert.ToInt32(drModemType["intEscapePause"]);

				// read Timeouts
				newModem.ModemSettings.HangUpTimeout = mon.MonitorSettings.HangupTimeout;
				newModem.ModemSettings.DialTimeout = mon.MonitorSettings.DialTimeout;
				// Init commands are cleared before the database list is added, so a rebuild never
				// adds a second copy of the old commands.
				newModem.ModemSettings.ClearInitCommands();

				// read Modem initialisation strings
				strSQL = 
					"SELECT inis.* " +
					"FROM ((tbcModemInitString inis INNER JOIN tbcModemTypeModemInitStrings mtinis ON inis.idInitString = mtinis.idInitString) INNER JOIN tbcModemType mt ON mtinis.idModemType = mt.idModemType) " +
					"WHERE inis.bEnabled AND mt.idModemType = " + dr["idModemType"].ToString() +
					" ORDER BY mtinis.intOrder ASC";

				DataSet dsModemInitStrings = dbAccess.SQLQuery( strSQL );
				DataRowCollection modemInitStrings = dsModemInitStrings.Tables[0].Rows;

				// Init commands are added in ascending intOrder. Only enabled strings are
				// included, and an empty result leaves the modem with no init commands.
				foreach (DataRow modemInitStrRow in modemInitStrings)
				{
					newModem.ModemSettings.AddInitCommand( modemInitStrRow["strInit"].ToString().Trim() );
				}

				m_comm.DefaultTimeout = mon.MonitorSettings.ModemTimeout;

			}
			else
			{
				strSQL ="SELECT C.strCountryName as strCountry, L.*  FROM tbcLocation L, tbsCountry C "+
						"WHERE L.idCountry=C.idCountry AND L.idLocation = "+dr["idLocation"].ToString();

				DataSet dsLocation = dbAccess.SQLQuery(strSQL);
				DataRow drLocation = dsLocation.Tables[0].Rows[0];
				
				m_LocationStreetNr = drLocation["strStreetNr"].ToString();
				m_LocationName = drLocation["strName"].ToString();
				m_LocationCode = drLocation["strCode"].ToString();
				m_LocationCity = drLocation["strCity"].ToString();
				m_LocationVoiceLine = drLocation["strVoiceLine"].ToString();
				m_LocationCountry = drLocation["strCountry"].ToString();

				// default CONNECTION_TYPE = RS232C
				m_comm = new SWComm( drComm["strName"].ToString().Trim() );
				m_comm.DefaultTimeout = mon.MonitorSettings.CommTimeout;
			}

			// Baud rate and port opening time are set on both the modem and the plain serial
			// connector.
			m_comm.CommportBaudRate = Convert.ToInt32(drComm["intBaudRate"]);
			m_comm.PortOpeningTime = mon.MonitorSettings.PortOpeningTime;

			// read all Inverters belonging to this System
			initInverters();

			// The worker thread is created after the connector and inverters exist, and the Reply
			// handler is added last.
			m_workerThread = new SWNTWorkerThread( this );
			m_comm.Reply += new ReplyHandler(m_comm_Reply);
		}

		void initInverters()
		{
			SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();
			DataSet dsTemp = null;

			// read all Inverters belonging to this System
			string strSQL ="SELECT * FROM tbcInverter "+
				"WHERE bisHidden=false AND idParent is NULL AND idSystem = "+m_idSystem.ToString()+" "+
				"ORDER BY byteAddress";
			dsTemp = dbAccess.SQLQuery(strSQL);

			// create SWNTInverter objects
			if (m_inverters != null )
			{
				disposeInverters();
			}

			// An empty result gives an array of length zero, not null.
			m_inverters = new SWNTInverter[ dsTemp.Tables[0].Rows.Count ];
			for (int i=0; i<dsTemp.Tables[0].Rows.Count; i++)
			{
				DataRow dr = dsTemp.Tables[0].Rows[i];
				
				m_inverters[ i ] = new SWNTInverter( this, Convert.ToInt32(dr["idInverter"]) );
			}
		}
		void disposeInverters()
		{
			// dispose inverters
			if (m_inverters != null)
			{
				foreach (SWNTInverter Inverter in m_inverters)
				{
					Inverter.Dispose();
				}
			}
			m_inverters = null;
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes SWNTInverterSystem object.
		/// </summary>
		public void Dispose()
		{
			// The worker thread is stopped before the inverters and connector it uses are
			// disposed. This assumes initSystem() has completed, since m_workerThread is used
			// without a null check.
			m_workerThread.Stop();
			m_workerThread.Dispose();

			disposeInverters();
			// o/w Comm exception
			if (m_comm != null)
			{
				m_comm.Reply -= m_comm_Reply;
				m_comm.Dispose();
			}
		}
		#endregion


		#region public Properties
		/// <summary>
		/// SystemID of this System.
		/// </summary>
		public int SystemID
		{
			get{return m_idSystem;}
		}

		/// <summary>
		/// SWNTInverter[] of all Inverters of this System
		/// </summary>
		public SWNTInverter[] Inverters
		{
			get{ return m_inverters; }
		}

		/// <summary>
		/// SerialConnector object (either SWComm or SWModem) of this System
		/// </summary>
		public SWComm SerialConnector
		{
			get{ return m_comm; }
		}

		/// <summary>
		/// Returns Inverter system name.
		/// </summary>
		public string SystemName
		{
			get{ return m_systemName; }
		}

		/// <summary>
		/// Returns Connection type of this system.
		/// </summary>
		public CONNECTION_TYPE ConnectionType
		{
			get{ return m_connType; }
		}

		/// <summary>
		/// Returns no of Inverters connected to this system
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;
				if (m_inverters != null)
				{
					count = m_inverters.Length;
				}
				return count;
			}
		}

		/// <summary>
		/// Returns inverter at index
		/// </summary>
		public SWNTInverter this[ int Index ]
		{
			// Throws if Index is outside 0 to Count-1, or if the inverter array is null.
			get{ return m_inverters[ Index ]; }
		}

		/// <summary>
		/// Returns  worker thread handling communication over SerialConnector port.
		/// </summary>
		public SWNTWorkerThread WorkerThread
		{
			get{return m_workerThread;}
		}

		/// <summary>
		/// Returns street no of sytem (customers address)
		/// </summary>
		public string LocationStreetNr
		{
			get{ return m_LocationStreetNr;}
		}

		/// <summary>
		/// Returns City of system (customers address)
		/// </summary>
		public string LocationCity
		{
			get{ return m_LocationCity;}
		}

		/// <summary>
		/// Returns country of system (customers address)
		/// </summary>
		public string LocationCountry
		{
			get{ return m_LocationCountry;}
		}

		/// <summary>
		/// Returns postal code of system (customers address)
		/// </summary>
		public string LocationCode
		{
			get{ return m_LocationCode;}
		}

		/// <summary>
		/// Returns name of customer.
		/// </summary>
		public string LocationName
		{
			get{ return m_LocationName;}
		}

		/// <summary>
		/// Returns phone number of location (voice line).
		/// </summary>
		public string LocationVoiceLine
		{
			get{ return m_LocationVoiceLine;}
		}

		/// <summary>
		///  Returns modem phone number of location if system has MODEM connection, else ""
		/// </summary>
		public string LocationModemLine
		{
			get
			{
				string modemLine = "";

				if (ConnectionType == CONNECTION_TYPE.MODEM)
				{
					// The cast is valid because initSystem() always creates an SWModem when the
					// connection type is MODEM.
					modemLine = ((SWModem) SerialConnector).ModemSettings.Phone;
				}
				return modemLine;
			}
		}
		#endregion

		#region SystemMonitor

		/// <summary>
		/// When data comes in from "expensive" comm source, this function is called.
		/// </summary>
		private void m_comm_Reply(object sender, SWReplyEventArgs e)
		{
			// update lastRx timeout
			lock (this)
			{
			// The lock keeps reads and writes of m_dtLastRX consistent between the comm thread and
			// the polling code.
			m_dtLastRX = DateTime.Now;
			}
		}

		/// <summary>
		/// Reset lastRx timeout
		/// </summary>
		public void ResetRXIdle()
		{
			// update lastRx timeout
			lock (this)
			{
			m_dtLastRX = DateTime.Now;
		}
		}


		/// <summary>
		/// lastRx timeout for monitor polling
		/// </summary>
		public TimeSpan RXIdle
		{
			get
			{
				TimeSpan ts;
				lock (this)
				{
				// Before the first reply or reset, m_dtLastRX is DateTime.MinValue, so the idle
				// time is very large.
				ts = DateTime.Now - m_dtLastRX;
				}
				return ts;
			}
		}
		#endregion
	}
}
