using System;
using System.Collections;
using System.Configuration;
using System.Data;

using de.torrenix.ntmonitor.database;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// SWNTMonitor class.
	/// <para/>
	/// Description: Singleton class representing the SW AWS Monitor.
	/// 
	/// </summary>
	public sealed class SWNTMonitor : IDisposable
	{
		SWNTDBAccess m_DBAccess = null;

		/// <summary>
		/// SWNTInverterSystem object for each System. Only created inside
		/// SWNTMonitor object.
		/// </summary>
		Hashtable m_InverterSystems = new Hashtable();

		SWNTMonitorSettings m_Settings = null;

		string m_SettingsXMLFile="";
		#region ExceptionHandler
		public delegate void ExceptionHandler(object sender, SWNTWorkerThread.SWNTExceptionEventArgs e);

		public event ExceptionHandler ExceptionDetected = null;

		#endregion

		#region lockdown

		/// <summary>
		/// static singleton instance, only created on demand inside GetInstance()
		/// </summary>
		static SWNTMonitor m_Instance = null; 

		/// <summary>
		///  Prevent from creating SWNTMonitor-Instance with new( ).
		/// </summary>
		private SWNTMonitor()
		{
		}
		#endregion

		#region global Settings
		/// <summary>
		/// Returns the global monitor settings.
		/// </summary>
		public SWNTMonitorSettings MonitorSettings
		{
			get{return m_Settings;}
		}
		#endregion

		void OnWorkerException(object sender, SWNTWorkerThread.SWNTExceptionEventArgs e)
		{
			// Events are raised under the monitor lock, so a handler runs serialised with
			// ReInit().
			lock (this)
			{
				if (ExceptionDetected != null)
				{
					ExceptionDetected(sender, e);
				}
			}
		}

		private void initSettings()
		{
			AppSettingsReader configReader = new AppSettingsReader();
			m_SettingsXMLFile = (string) configReader.GetValue("SWNTMonitor.MonitorSettings", typeof(System.String));
			m_Settings = SWNTMonitorSettings.LoadFromXML( m_SettingsXMLFile );

			// Apply Language settings
			SWNTMonitorRessources rm = SWNTMonitorRessources.GetInstance();
			switch (m_Settings.UILanguage)
			{
				case(UI_LANG.GERMAN):
				{
					rm.SetCulture("de");
					break;
				}
				case(UI_LANG.ENGLISH):
				{
					rm.SetCulture("en");
					break;
				}
				case(UI_LANG.ITALIAN):
				{
					rm.SetCulture("it");
					break;
				}
				case(UI_LANG.SPANISH):
				{
					rm.SetCulture("es");
					break;
				}
			}

		}

		/// <summary>
		/// Dispose an InverterSystem by name of System (mainly used by GUI).
		/// Updates index.
		/// </summary>
		private void disposeInverterSystem( string SystemName )
		{
			SWNTInverterSystem sys = (SWNTInverterSystem) m_InverterSystems[ SystemName ];
			// The handler is removed before disposal, so a disposed system raises no more
			// exceptions to the monitor.
			sys.WorkerThread.ExceptionDetected -= this.OnWorkerException;
			sys.Dispose();
			m_InverterSystems.Remove( SystemName );
		}

		private void disposeInverterSystems( )
		{
			while (m_InverterSystems.Count > 0)
			{
				string systemName;
				// A new enumerator is taken on every pass because removing an entry invalidates
				// the old one.
				IEnumerator enumerator = m_InverterSystems.Keys.GetEnumerator();
				enumerator.MoveNext();
				systemName = (string) enumerator.Current;
				disposeInverterSystem(systemName);
			}
		}

		private void addSystem( SWNTInverterSystem invSys )
		{
			string name = invSys.SystemName;
			// Systems are keyed by name, so a second system with the same name is ignored. It
			// stays undisposed and has no exception handler attached.
			if (!m_InverterSystems.Contains(name))
			{
				m_InverterSystems.Add(name, invSys);
				invSys.WorkerThread.ExceptionDetected += OnWorkerException;
			}
		}

		private void fillSystems()
		{
			string Query = "SELECT idSystem FROM tbcSystem where NOT bHidden";

			DataSet ds = m_DBAccess.SQLQuery( Query );

			SWNTInverterSystem invSys = null;
			foreach ( DataRow row  in ds.Tables[0].Rows)
			{
				invSys = new SWNTInverterSystem( Convert.ToInt32(row["idSystem"] ) );

				addSystem( invSys );
			}

			// remove all selected inverters with invalid ids
			int[] SelectedInvIDs = MonitorSettings.GetSelectedInverters();
			// Selected inverter ids that no longer match a loaded inverter or sub-inverter are
			// dropped from the settings.
			foreach (int InverterID in SelectedInvIDs)
			{
				if (Find(InverterID)==null)
					MonitorSettings.RemoveSelectedInv(InverterID);
			}
		}

		private void init()
		{
			// DB Connection must be checked
			m_DBAccess = SWNTDBAccess.GetInstance();
			// Settings and systems both need the database, so init stops here if it is not ready.
			if (!m_DBAccess.Initialized)
			{
				throw new System.Exception( "SWNTDBAccess was not initialized" );
			}

			initSettings();

			fillSystems( );
		}

		/// <summary>
		/// Reinitializes Monitor (must be called, after any global changes to 
		/// communication settings, Systems, InverterSystems, Inverters etc. 
		/// have to let the monitor do some internal bookkeeping).
		/// 
		/// This is quite time consuming and communication should be ALREADY ALREADY ALREADY down !!.
		/// (autopolling etc.)
		/// </summary>
		public void ReInit()
		{
			lock (this)
			{
				try
				{
					if (m_Settings != null)
					{
						// Settings are saved before systems are torn down, and each step swallows
						// its own errors. A failed init() can therefore leave the monitor with no
						// systems and no notice.
						m_Settings.SaveAsXML(m_SettingsXMLFile);
					}
				}
				catch(Exception ){}

				try
				{
					disposeInverterSystems();
				}
				catch(Exception ){}

				try
				{
					init();
				}
				catch(Exception ){}
			}
		}


		/// <summary>
		/// Returns the one and only instance of SWNTMonitor object.
		/// <para></para>
		/// SWNTMonitor (Singleton) is created on the first call.
		/// </summary>
		public static SWNTMonitor GetInstance()
		{
			// Lazy creation here has no lock, so concurrent first calls could build two instances.
			// init() also runs systems whose constructors call GetInstance() again; this works
			// only because m_Instance is assigned before init().
			if (m_Instance == null)
			{
				m_Instance = new SWNTMonitor();
				try
				{
					m_Instance.init();
				}
				catch
				{
					m_Instance = null;
					throw;
				}
			}
			return m_Instance;
		}
		#region IDisposable Members
		/// <summary>
		/// Closes application and disposes Monitor object.
		/// </summary>
		public void Dispose()
		{
			// dispose monitor settings
			try
			{
				if (m_Settings != null)
				{
					m_Settings.SaveAsXML(m_SettingsXMLFile);
				}
			}
			catch (Exception){}

			disposeInverterSystems();
		
			// Clearing the instance makes the next GetInstance() build and initialise a new
			// monitor.
			m_Instance = null;
		}
		#endregion

		#region Inverter Index

		/// <summary>
		/// Returns the SW InverterSystem collection.
		/// </summary>
		public ICollection Systems
		{
			get
			{
				return m_InverterSystems.Keys;
			}
		}

		/// <summary>
		/// Tests whether Monitor contains specified Inverter System.
		/// </summary>
		/// <param name="System">SWNTInverter System</param>
		/// <returns>True if contains</returns>
		public bool Contains( string System ) 
		{
			return m_InverterSystems.ContainsKey(System);
		}

		/// <summary>
		/// Returns the SWNTInverterSystem defined by the specified System.
		/// </summary>
		public SWNTInverterSystem this[ string System ] 
		{
			get 
			{
				return (SWNTInverterSystem) m_InverterSystems[ System ];
			}
		}

		#endregion

		#region Regular members
		/// <summary>
		/// Finds and returns Inverter with specified idInverter.
		/// </summary>
		public SWNTInverter Find( int idInverter )
		{
			SWNTInverter foundInv = null;
			// Searches top-level inverters first, then their sub-inverters, and stops at the first
			// match. Returns null if no inverter has the id.
			foreach (string System in this.Systems)
			{
				SWNTInverterSystem invSys = this[ System ];
				foreach (SWNTInverter Inverter in invSys.Inverters)
				{
					if (Inverter.InverterID == idInverter)
					{
						foundInv = Inverter;
						break;
					}
					else if (Inverter.HasSubInverters)
					{
						foreach (SWNTInverter subInv in Inverter.SubInverters)
						{
							if (subInv.InverterID == idInverter)
							{
								foundInv = subInv;
								break;
							}
						}
						if (foundInv != null)
							break;
					}
				}

				if (foundInv != null)
					break;
			}

			return foundInv;
		}

		#endregion 
	}
}
