using System;
using System.Data;
using System.Data.OleDb;

using de.torrenix.ntmonitor.database;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// SWNTInverter
	///
	/// Ein Wechselrichter (oder Unter-Wechselrichter eines NT10K) eines SWNTInverterSystem.
	/// Liest seine Daten aus tbcInverter / tbsInverterType und laedt seine Unter-Wechselrichter (idParent).
	/// </summary>
	public class SWNTInverter : IDisposable
	{
		#region members
		private SWNTInverterSystem m_Owner = null;

		private int m_idInverter = -1;

		private string m_strName = "";

		private byte m_byteAddress = 0;

		private PROTOCOL m_Protocol = PROTOCOL.V10;

		private int m_idSeries = (int) SERIES.UNKNOWN;

		private string m_strSerNr = "";

		private string m_strFWVersion = "";

		private int m_idParent = -1;

		private byte m_byteSubInverterNr = 0;

		private SWNTInverter[] m_SubInverters = new SWNTInverter[0];

		private DateTime m_dtLastFifteenMin = DateTime.MinValue;
		#endregion

		#region ctor
		/// <summary>
		/// Erzeugt den Wechselrichter idInverter des Systems owner.
		/// </summary>
		public SWNTInverter(SWNTInverterSystem owner, int idInverter)
		{
			m_Owner = owner;
			m_idInverter = idInverter;
			initInverter();
		}
		#endregion

		#region privates
		/// <summary>
		/// Liest Stammdaten, Serie und Protokoll, dann die Unter-Wechselrichter.
		/// </summary>
		private void initInverter()
		{
			SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();

			string strSQL = "SELECT i.*, t.idSeries, t.idProtocol FROM tbcInverter i INNER JOIN tbsInverterType t ON i.idInverterType = t.idInverterType " +
				"WHERE i.idInverter = ?";
			OleDbCommand Cmd = dbAccess.GetSelectCommand(strSQL);
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters[0].Value = m_idInverter;

			DataSet ds = dbAccess.CMDQuery(Cmd);
			// a missing inverter throws here, like the system lookups in SWNTInverterSystem
			DataRow dr = ds.Tables[0].Rows[0];

			m_strName = SWNTDBAccess.NZ(dr["strName"]).Trim();
			m_byteAddress = Convert.ToByte(dr["byteAddress"]);
			m_strSerNr = SWNTDBAccess.NZ(dr["strSerNr"]).Trim();
			m_strFWVersion = SWNTDBAccess.NZ(dr["strFWVersion"]).Trim();
			m_idSeries = Convert.ToInt32(dr["idSeries"]);
			m_Protocol = (PROTOCOL) Convert.ToInt32(dr["idProtocol"]);

			if (dr["idParent"] is DBNull)
			{
				m_idParent = -1;
				m_byteSubInverterNr = 0;
				initSubInverters();
			}
			else
			{
				m_idParent = Convert.ToInt32(dr["idParent"]);
				m_byteSubInverterNr = Convert.ToByte(SWNTDBAccess.NZ(dr["byteSubInverterNr"], 0));
			}

			RefreshLastFifteenMinFetched();
		}

		/// <summary>
		/// Laedt die Unter-Wechselrichter (nur NT10K hat welche), sortiert nach ihrer Nummer.
		/// </summary>
		private void initSubInverters()
		{
			SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();

			string strSQL = "SELECT idInverter FROM tbcInverter WHERE idParent = ? ORDER BY byteSubInverterNr";
			OleDbCommand Cmd = dbAccess.GetSelectCommand(strSQL);
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idParent");
			Cmd.Parameters[0].Value = m_idInverter;

			DataSet ds = dbAccess.CMDQuery(Cmd);
			m_SubInverters = new SWNTInverter[ ds.Tables[0].Rows.Count ];
			for (int i=0; i<ds.Tables[0].Rows.Count; i++)
			{
				m_SubInverters[i] = new SWNTInverter( m_Owner, Convert.ToInt32(ds.Tables[0].Rows[i]["idInverter"]) );
			}
		}
		#endregion

		#region public Functions
		/// <summary>
		/// Liest den Zeitpunkt des neuesten gespeicherten 15-Minuten-Wertes dieses Wechselrichters
		/// (DateTime.MinValue, wenn noch keiner gespeichert ist).
		/// </summary>
		public void RefreshLastFifteenMinFetched()
		{
			SWNTDBAccess dbAccess = SWNTDBAccess.GetInstance();

			string strSQL = "SELECT MAX(dtmDate) FROM tbwFifteenMin WHERE idInverter = ?";
			OleDbCommand Cmd = dbAccess.GetSelectCommand(strSQL);
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters[0].Value = m_idInverter;

			object o = dbAccess.ExecuteScalar(Cmd);
			if (o == null || o is DBNull)
			{
				m_dtLastFifteenMin = DateTime.MinValue;
			}
			else
			{
				// SQLite gibt MAX(date) als Text zurueck
				m_dtLastFifteenMin = Convert.ToDateTime(o);
			}
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Gibt die Unter-Wechselrichter frei.
		/// </summary>
		public void Dispose()
		{
			foreach (SWNTInverter subInv in m_SubInverters)
			{
				subInv.Dispose();
			}
			m_SubInverters = new SWNTInverter[0];
			m_Owner = null;
		}
		#endregion

		#region public Properties
		public int InverterID
		{
			get{ return m_idInverter; }
		}

		public string InverterName
		{
			get{ return m_strName; }
		}

		/// <summary>
		/// Busadresse (Unter-Wechselrichter teilen die Adresse des Hauptgeraets)
		/// </summary>
		public byte Address
		{
			get{ return m_byteAddress; }
		}

		public PROTOCOL Protocol
		{
			get{ return m_Protocol; }
		}

		/// <summary>
		/// idSeries des Typs, vergleichbar mit (int)SERIES.x
		/// </summary>
		public int SeriesID
		{
			get{ return m_idSeries; }
		}

		public string SerNr
		{
			get{ return m_strSerNr; }
		}

		public string FWVersion
		{
			get{ return m_strFWVersion; }
		}

		public SWNTInverterSystem OwnerSystem
		{
			get{ return m_Owner; }
		}

		/// <summary>
		/// SerialConnector des Systems, zu dem der Wechselrichter gehoert
		/// </summary>
		public SWComm SerialConnector
		{
			get{ return m_Owner.SerialConnector; }
		}

		public bool IsSubInverter
		{
			get{ return m_idParent != -1; }
		}

		/// <summary>
		/// idInverter des Hauptgeraets, -1 fuer ein Hauptgeraet
		/// </summary>
		public int ParentID
		{
			get{ return m_idParent; }
		}

		/// <summary>
		/// Nummer 1..3 des Unter-Wechselrichters, 0 fuer ein Hauptgeraet
		/// </summary>
		public byte SubInverterNr
		{
			get{ return m_byteSubInverterNr; }
		}

		public bool HasSubInverters
		{
			get{ return m_SubInverters.Length > 0; }
		}

		public SWNTInverter[] SubInverters
		{
			get{ return m_SubInverters; }
		}

		/// <summary>
		/// Anzahl der Unter-Wechselrichter
		/// </summary>
		public int Count
		{
			get{ return m_SubInverters.Length; }
		}

		public SWNTInverter this[ int Index ]
		{
			get{ return m_SubInverters[ Index ]; }
		}

		/// <summary>
		/// Zeitpunkt des neuesten gespeicherten 15-Minuten-Wertes (siehe RefreshLastFifteenMinFetched)
		/// </summary>
		public DateTime LastFifteenMinFetched
		{
			get{ return m_dtLastFifteenMin; }
		}
		#endregion
	}
}
