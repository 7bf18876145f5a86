/*
 * Holds the monitor's user settings and stores them as XML: the reporting time range, its sampling
 * interval, the selected inverters and data series, and the communication timeouts. Setting Epoch
 * chooses a matching Interval, and setting Interval rebuilds the selected data series to fit it,
 * so one assignment can cascade through both. EpochStart and EpochEnd call decodeEpoch before
 * returning their dates, and assigning either one switches the epoch to CUSTOM. Loading from XML
 * raises m_bLoading around deserialization so that stored values are taken as they are, without
 * the cascade. A missing or unreadable file falls back to GetStandard.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Threading;
using System.Diagnostics;

namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorSettings
	{
		private SWNTINTERVAL m_interval;
		private SWNTEPOCH m_epoch;
		private DateTime m_dtStart;
		private DateTime m_dtEnd;

		/// <summary>
		/// Holds boxed int inverter ids and accepts duplicates. Being public, it is written and
		/// read directly by XmlSerializer.
		/// </summary>
		public ArrayList m_selectedInv;
		/// <summary>
		/// Holds string keys from SWNTMonitorRessources. updateSelDataForInterval limits it to the
		/// keys valid for the current Interval and casts it to string[], so it must hold only
		/// strings.
		/// </summary>
		public ArrayList m_selectedData;

	
		private bool m_DoOnlineData;	
		private int m_OnlineDataBuffer;
		private int m_onlineDataLimit;
		private bool m_ClearOnlineTable;

		private int m_CommTimeout;
		private int m_ModemTimeout;
		private int m_DialTimeout;
		private int m_HangupTimeout;
		private int m_CommandPause;
		private int m_CommandRepeat; 
		private int m_RepeatPause;
		private	int m_InverterSearchFactor;
		private int m_AddressChangeFactor;
		private int m_disconnectAfterIdle;
		private int m_PortOpeningTime;

		private UI_LANG m_UILanguage;
		
		private ThreadPriority m_WorkerPriority;


		/// <summary>
		/// Assigns the fields directly instead of through Interval and Epoch, so no cascade runs
		/// and both selection lists start empty.
		/// </summary>
		public SWNTMonitorSettings()
		{
			m_selectedInv = new ArrayList();
			m_selectedData = new ArrayList();
			m_interval =  SWNTINTERVAL.DAY;
			m_epoch = SWNTEPOCH.THIS_MONTH;
			m_DoOnlineData=false;
			m_onlineDataLimit = 120;	
			m_OnlineDataBuffer = 100000;
			m_ClearOnlineTable = true;
			m_DialTimeout = 60000;
			m_HangupTimeout = 5000;
			m_CommTimeout = 250;
			m_ModemTimeout = 800;
			m_CommandPause = 5;
			m_CommandRepeat = 3; 
			m_RepeatPause = 100;
			m_disconnectAfterIdle = 120;
			m_InverterSearchFactor = 1;
			m_AddressChangeFactor = 5;
			m_PortOpeningTime = 1000;
			m_UILanguage = UI_LANG.GERMAN;
			m_WorkerPriority = ThreadPriority.Normal;
			decodeEpoch();
		}

		#region private Methods
		/// <summary>
		/// Maps the current epoch to a default interval, giving longer ranges coarser intervals.
		/// The Interval assignment then runs updateSelDataForInterval unless loading is in
		/// progress. Any exception is traced and swallowed.
		/// </summary>
		private void updateIntervalForEpoch()
		{
			try
			{
				switch(  this.Epoch  )
				{
					case SWNTEPOCH.ALL:					this.Interval = SWNTINTERVAL.YEAR;
														break;
			
					case SWNTEPOCH.THIS_YEAR:		
					case SWNTEPOCH.LAST_YEAR:
					case SWNTEPOCH.LAST_365_DAYS:		this.Interval = SWNTINTERVAL.MONTH;
														break;
		
					case SWNTEPOCH.THIS_WEEK:		
					case SWNTEPOCH.LAST_WEEK:	
					case SWNTEPOCH.LAST_7_DAYS:		
					case SWNTEPOCH.THIS_MONTH:		
					case SWNTEPOCH.LAST_MONTH:			this.Interval = SWNTINTERVAL.DAY;
														break;
			
					case SWNTEPOCH.TODAY:			
					case SWNTEPOCH.YESTERDAY:
					case SWNTEPOCH.YESTERYESTERDAY:		this.Interval = SWNTINTERVAL.FIFTEEN_MINS;
														break;
			
					// For a custom range, the span in days decides the interval. For example, 2
					// days gives FIFTEEN_MINS, 10 days gives DAY, 100 days gives MONTH and 400
					// days gives YEAR.
					case SWNTEPOCH.CUSTOM: 
						TimeSpan ts = this.EpochEnd - this.EpochStart;
						if(  ts.TotalDays < 3  )					this.Interval = SWNTINTERVAL.FIFTEEN_MINS;
							else if(  ts.TotalDays < 30  )			this.Interval = SWNTINTERVAL.DAY;
							else if(  ts.TotalDays < 366  )			this.Interval = SWNTINTERVAL.MONTH;
							else									this.Interval = SWNTINTERVAL.YEAR;
						break;
				}

			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine( ex.Message );
			}
		}


		/// <summary>
		/// Rebuilds m_selectedData from the resource entries valid for the current Interval. It
		/// keeps every previous selection that is still valid and otherwise falls back to the last
		/// valid entry. For example, switching to DAY while dblUDC is selected drops dblUDC and
		/// selects the day power entry.
		/// </summary>
		private void updateSelDataForInterval()
		{
			ArrayList data = new ArrayList();
			SWNTMonitorRessources resources = SWNTMonitorRessources.GetInstance();
			try
			{
				switch(  this.Interval )
				{
					case SWNTINTERVAL.DAY:
						data.Add( resources["Data.tbwDayVal.dblPower"] );
						break;
					case SWNTINTERVAL.FIFTEEN_MINS:
						data.Add( resources["Data.tbwFifteenMin.dblUDC"] );
						data.Add( resources["Data.tbwFifteenMin.dblIDC"] );
						data.Add( resources["Data.tbwFifteenMin.dblUAC"] );
						data.Add( resources["Data.tbwFifteenMin.dblIAC"] );
						data.Add( resources["Data.tbwFifteenMin.dblTEMP"] );
						data.Add( resources["Data.tbwFifteenMin.dblSOLAR"] );
						data.Add( resources["Data.tbwFifteenMin.dblPower"] );
						break;
					case SWNTINTERVAL.MONTH:
						data.Add( resources["Data.tbwMonthVal.dblPower"] );
						break;
					// YEAR uses the same month power entry as MONTH.
					case SWNTINTERVAL.YEAR:
						data.Add( resources["Data.tbwMonthVal.dblPower"] );
						break;
					case SWNTINTERVAL.OLV:
						data.Add( resources["Data.tbwOnline.dblUDC"] );
						data.Add( resources["Data.tbwOnline.dblIDC"] );
						data.Add( resources["Data.tbwOnline.dblUAC"] );
						data.Add( resources["Data.tbwOnline.dblIAC"] );
						data.Add( resources["Data.tbwOnline.dblTEMP"] );
						data.Add( resources["Data.tbwOnline.dblSOLAR"] );
						data.Add( resources["Data.tbwOnline.dblPowerDay"] );
						data.Add( resources["Data.tbwOnline.dblPowerSUM"] );
						data.Add( resources["Data.tbwOnline.dblPDC"] );
						data.Add( resources["Data.tbwOnline.dblPAC"] );
						break;
				}

				ArrayList selData = new ArrayList();

				if(  m_selectedData.Count > 0  )
				{
					for( int i=0; i < m_selectedData.Count; i++ )
					{
						// Matching is by string value, so a selection survives only if it equals a
						// candidate exactly. Duplicates in the old selection are carried over.
						if(  data.Contains( m_selectedData[i].ToString() )  )
							selData.Add( m_selectedData[i] );
					}
				}
				
				
				// When nothing was carried over, the last candidate is used. An interval without a
				// case above leaves data empty, and the selection ends up cleared.
				if(  selData.Count == 0  &&  data.Count > 0  )
				{
					selData.Add( data[data.Count-1] );
				}

				// The list is cleared only here, because the loop above still reads the old
				// entries.
				this.ClearSelectedData();
				if(  selData.Count > 0  )
					this.AddRangeSelectedData( (String[]) selData.ToArray(  typeof( string )  ) );
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine( ex.Message );
			}
		}
		#endregion
		
		#region public members
		/// <summary>
		/// The getter runs decodeEpoch before returning. The setter stores the date and sets Epoch
		/// to CUSTOM, which (outside loading) recomputes Interval from the span and, through it,
		/// the selected data. Setting start and then end recomputes twice, and the first pass uses
		/// the previous end date.
		/// </summary>
		public DateTime EpochStart
		{
			get
			{
				decodeEpoch();
				return m_dtStart;
			}
			set
			{
				m_dtStart = value;
				this.Epoch = SWNTEPOCH.CUSTOM;
			}
		}
		
		public DateTime EpochEnd
		{
			get
			{
				decodeEpoch();
				return m_dtEnd;
			}
			set
			{
				m_dtEnd = value;
				this.Epoch = SWNTEPOCH.CUSTOM;
			}
		}
		
		
		/// <summary>
		/// Returns the 0-based position of dt within the current culture's week. With Monday (1) as
		/// the first day, Wednesday (3) gives 2 and Sunday (0) gives 7 - (1 - 0) = 6. With Sunday
		/// as the first day, the result equals DayOfWeek.
		/// </summary>
		private int getWeekDay(DateTime dt)
		{
			int res = 0;
			System.Globalization.Calendar cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
			int firstDayOfWeek = (int) System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			int dayOfWeek = (int) cal.GetDayOfWeek( dt );
			
			if (  dayOfWeek >= firstDayOfWeek )
			{
				res = dayOfWeek - firstDayOfWeek;
			}
			else
			{
				res = 7 - ( firstDayOfWeek - dayOfWeek );
			}
			
			return res;
		}
		
		public void  ClearSelectedInv()
		{
			m_selectedInv.Clear();
		}
		
				
		public void  ClearSelectedData()
		{
			m_selectedData.Clear();
		}
		
		/// <summary>
		/// ArrayList.Remove drops only the first matching entry and does nothing when the id is
		/// absent. Boxed ints compare by value.
		/// </summary>
		public void  RemoveSelectedInv(  int idInverter )
		{
			m_selectedInv.Remove( idInverter );
		}
		
		
		public void  RemoveSelectedData( string Data  )
		{
			m_selectedData.Remove( Data );
		}
		
		/// <summary>
		/// There is no duplicate check, so the same id can end up in the list more than once.
		/// </summary>
		public void  AddRangeSelectedInv(   int[] idInverter )
		{
			m_selectedInv.AddRange( idInverter );
		}
		
		public void  AddSelectedInv( int idInverter )
		{
			m_selectedInv.Add( idInverter );
		}
		
		public void  AddRangeSelectedData(  string[] Data  )
		{
			m_selectedData.AddRange( Data );
		}
		
		public void  AddSelectedData(string Data )
		{
			m_selectedData.Add(Data);
		}
	
		public bool SelectedInvertersContains( int idInverter )
		{
			return m_selectedInv.Contains( idInverter );
		}
		
		/// <summary>
		/// Returns a new array, so changing it leaves the stored selection untouched.
		/// </summary>
		public int[] GetSelectedInverters()
		{
			int[] ids = new int[m_selectedInv.Count];
			m_selectedInv.CopyTo( ids );
			return ids;
		}
		
		public string[] GetSelectedData()
		{
			string[]  Data = new string[m_selectedData.Count];
			m_selectedData.CopyTo( Data );
			return Data;
		}
		
		#endregion

		#region serialization

		/// <summary>
		/// FileInfo.Create overwrites an existing file.
		/// </summary>
		public void SaveAsXML( string FileName )
		{
			FileInfo f = new FileInfo( FileName );
			
			Stream s = null;

			s = f.Create();

			this.SaveAsXML( s );

			s.Close();
		}
		
		public void  SaveAsXML(  System.IO.Stream s  )
		{
			XmlSerializer ser = new XmlSerializer( this.GetType() ); 
			ser.Serialize( s, this );
		}

		/// <summary>
		/// A file that exists but cannot be deserialized is deleted. In that case, and when no file
		/// exists, the defaults from GetStandard are returned, so the result is never null.
		/// </summary>
		public static SWNTMonitorSettings LoadFromXML( string  FileName)
		{

			FileInfo f = new FileInfo( FileName );
			SWNTMonitorSettings data = null;
			

			Stream s=null;

			if( f.Exists )
			{
				s = f.OpenRead();
				data = LoadFromXML(s);
				s.Close();
				if( data == null )
				{
					f.Delete();
				}
 			}
			
			if(  data == null  )
				  data = GetStandard();

			return data;
		}
			
		/// <summary>
		/// Epoch and Interval are assigned through their properties, so the cascade runs. For
		/// THIS_MONTH, the empty selection falls back to the day power entry.
		/// </summary>
		public static SWNTMonitorSettings GetStandard()
		{
			SWNTMonitorSettings data =new SWNTMonitorSettings();
			data.m_selectedData = new ArrayList();
			data.m_selectedInv = new ArrayList();
			data.m_DoOnlineData = false;
			data.Epoch = SWNTEPOCH.THIS_MONTH;
			data.Interval = SWNTINTERVAL.DAY;
			data.decodeEpoch();
			return data;
		}
	
		/// <summary>
		/// Returns null instead of throwing when the stream holds no valid settings. m_bLoading
		/// stays set while XmlSerializer calls the Interval and Epoch setters, so the stored
		/// selections are not recomputed. The finally block clears it even on failure.
		/// </summary>
		public static SWNTMonitorSettings LoadFromXML(  System.IO.Stream s  )
		{
			XmlSerializer ser = new XmlSerializer( typeof(SWNTMonitorSettings) );
			
			try
			{
				m_bLoading = true;
				return (SWNTMonitorSettings) ser.Deserialize( s );
			}
			catch(Exception sex)
			{
				Trace.WriteLine( sex.Message );
				return null;
			}
			finally { m_bLoading = false; }
		}
		#endregion
		
		#region public members property accessor
		/// <summary>
		/// Outside loading, setting this replaces the selected data series with ones valid for the
		/// new interval.
		/// </summary>
		public SWNTINTERVAL Interval
		{
			set
			{
				m_interval = value;
				if (!m_bLoading) updateSelDataForInterval();
			}
			get
			{
				return m_interval;
			}
		}
		
		/// <summary>
		/// Outside loading, setting this picks a matching Interval, which in turn refits the
		/// selected data.
		/// </summary>
		public SWNTEPOCH Epoch
		{
			get
			{
				return m_epoch;
			}
			set
			{
				m_epoch = value;
				if (!m_bLoading) updateIntervalForEpoch();
			}
		}
		
		public bool DoOnlineData
		{
			get
			{
				return m_DoOnlineData;	
			}
			set
			{
				m_DoOnlineData = value;
			}
		}

		public int OnlineDataLimit
		{
			get
			{
				return m_onlineDataLimit;
			}
			set
			{
				m_onlineDataLimit = value;
			}
		}
					

		public int  CommTimeout
		{
			get
			{
				return m_CommTimeout;
			}
			set
			{
				m_CommTimeout = value;
			}
		}

		public int  HangupTimeout
		{
			get
			{
				return m_HangupTimeout;
			}
			set
			{
				m_HangupTimeout = value;
			}
		}

		public int DialTimeout
		{
			get
			{
				return m_DialTimeout;
			}
			set
			{
				m_DialTimeout = value;
			}
		}

		
		public int ModemTimeout
		{
			get
			{
				return m_ModemTimeout;
			}
			set
			{
				m_ModemTimeout = value;
			}
		}
		public int CommandPause
		{
			get
			{
				return m_CommandPause;
			}
			set
			{
				m_CommandPause = value;
			}
		}
		
		
		
		public int CommandRepeat
		{
			get
			{
				return m_CommandRepeat;
			}
			set
			{
				m_CommandRepeat = value;
			}
		}
		

		public int RepeatPause
		{
			get
			{
				return m_RepeatPause;
			}
			set
			{
				m_RepeatPause = value;
			}
		}
		

		
		/// <summary>
		/// Defines the timeout for each packet in search mode
		/// x times CommTimeout 
		/// </summary>
		public int  InverterSearchFactor
		{
			get
			{
				return m_InverterSearchFactor;
			}
			set
			{
				// Values below 1 throw ArgumentException. The default is 1.
				if ( value < 1) throw new System.ArgumentException();
				m_InverterSearchFactor = value;
			}
		}

		/// <summary>
		/// Defines the timeout for each packet in Address change mode
		/// x times CommTimeout 
		/// </summary>
		public int  AddressChangeFactor
		{
			get
			{
				return m_AddressChangeFactor;
			}
			set
			{
				// Values below 1 throw ArgumentException. The default is 5.
				if ( value < 1) throw new System.ArgumentException();
				m_AddressChangeFactor = value;
			}
		}

		

		public int DisconnectAfterIdle
		{
			get
			{
				return m_disconnectAfterIdle;
			}
			set
			{
				// Values under 10 throw ArgumentException. The default is 120.
				if ( value < 10 ) throw new System.ArgumentException();
				m_disconnectAfterIdle = value;
			}
		}
				
		
		public int PortOpeningTime
		{
			get
			{
				return m_PortOpeningTime;
			}
			set
			{
				m_PortOpeningTime = value;
			}
		}
		
		public UI_LANG UILanguage
		{
			get
			{
				return m_UILanguage;
			}
			set
			{
				m_UILanguage = value;
			}
		}
		
		
		public int OnlineDataBuffer
		{
			get
			{
				return m_OnlineDataBuffer;
			}
			set
			{
				m_OnlineDataBuffer = value;
			}
		}
		public bool ClearOnlineDataBeforeWrite
		{
			get
			{
				return m_ClearOnlineTable;
			}
			set
			{
				m_ClearOnlineTable = value;
			}
		}

		public ThreadPriority WorkerPriority
		{
			get{ return m_WorkerPriority; }
			set{ m_WorkerPriority = value; }
		}
		#endregion
		
	}
}
