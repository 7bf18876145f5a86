using System;
using System.Data;
using de.torrenix.communication.protocol.nt;

namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// This class holds the scaling data
	/// </summary>
	public class SWNTHRScaling
	{
		/// <summary>
		/// NaN marks a value that has not been loaded; the constructor overwrites all of them.
		/// </summary>
		public double dblUDCGradient = double.NaN;
		public double dblIDCGradient = double.NaN;
		public double dblUACGradient = double.NaN;
		public double dblIACGradient = double.NaN;
		public double dblUDCOffset   = double.NaN;
		public double dblIDCOffset   = double.NaN;
		public double dblUACOffset   = double.NaN;
		public double dblIACOffset   = double.NaN;
		public double dblTEMPGradient = double.NaN;
		public double dblTEMPOffset   = double.NaN;
		public double dblSOLARGradient = double.NaN;
		public double dblSOLAROffset   = double.NaN;

		/// <summary>
		/// Constructs the class with a given DataSet that has been fitted in the database collector
		/// </summary>
		public SWNTHRScaling(DataSet dsScaling, int Series)
		{
			// Selects the scaling row for one series, for example "idSeries = 3".
			string str=string.Format("idSeries = {0}",Series);

			DataRow[] aRow=dsScaling.Tables[0].Select(str);

			// Throws IndexOutOfRangeException when no row matches the series, and a conversion
			// error when a column is DBNull.
			dblUDCGradient	= Convert.ToDouble(aRow[0]["dblUDCGradient"]);
			dblIDCGradient	= Convert.ToDouble(aRow[0]["dblIDCGradient"]);
			dblUACGradient	= Convert.ToDouble(aRow[0]["dblUACGradient"]);
			dblIACGradient	= Convert.ToDouble(aRow[0]["dblIACGradient"]);
			dblUDCOffset	= Convert.ToDouble(aRow[0]["dblUDCOffset"]);
			dblIDCOffset	= Convert.ToDouble(aRow[0]["dblIDCOffset"]);
			dblUACOffset	= Convert.ToDouble(aRow[0]["dblUACOffset"]);
			dblIACOffset	= Convert.ToDouble(aRow[0]["dblIACOffset"]);
			dblTEMPGradient	= Convert.ToDouble(aRow[0]["dblTEMPGradient"]);
			dblTEMPOffset	= Convert.ToDouble(aRow[0]["dblTEMPOffset"]);
			dblSOLARGradient= Convert.ToDouble(aRow[0]["dblSOLARGradient"]);
			dblSOLAROffset	= Convert.ToDouble(aRow[0]["dblSOLAROffset"]);
		}
	}

	/// <summary>
	/// Describes the base result class for all NT results
	/// </summary>
	public abstract class SWNTHRBaseResult
	{
		/// <summary>
		/// Each subclass constructor sets its own result type; UNKNOWN remains only for results
		/// that never set one.
		/// </summary>
		private HR_RESULT_TYPE m_ResultType = HR_RESULT_TYPE.UNKNOWN;
		protected SWNTCommand m_Command = null;

		public SWNTHRBaseResult(SWNTCommand command)
		{
			m_Command = command;
		}

		public SWNTCommand Command
		{
			get
			{
				return m_Command;
			}
		}

		public HR_RESULT_TYPE ResultType
		{
			get
			{
				return m_ResultType;
			}

			set
			{
				m_ResultType = value;
			}
		}
	}

	/// <summary>
	/// Handles status data
	/// </summary>
	public class SWNTHRStatusData : SWNTHRBaseResult
	{
		public DateTime DateStart = DateTime.MinValue;
		public DateTime DateEnd = DateTime.MinValue;
		/// <summary>
		/// -1 and NaN act as "not received" markers in these result fields.
		/// </summary>
		public int Status = -1;
		public string UIStatus = "";
		public SWNTHRStatusData(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.STATUS_DATA;
		}
	}

	/// <summary>
	/// Handles the online values with Z byte
	/// </summary>
	public class SWNTHROLVData : SWNTHRBaseResult
	{
		//8x float
		public double UDC = double.NaN;
		public double IDC = double.NaN;
		public double UAC = double.NaN;
		public double IAC = double.NaN;
		public double Temp = double.NaN;
		public double Solar = double.NaN;
		public double PowerDay = double.NaN;
		public double PowerSUM = double.NaN;
		//other
		public int Status = -1;
		public string UIStatus = "";
		public int WRCode = -1;
		public double Overflow = double.NaN;
		public DateTime Date = DateTime.MinValue;
		
		public SWNTHROLVData(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.ONLINE_VALUES;
		}
	}

	/// <summary>
	/// Handles the online values sum with X byte
	/// </summary>
	public class SWNTHROLVSUMData : SWNTHRBaseResult
	{
		public double PDC = double.NaN; // power of dc side (UDC * IDC)
		/// <summary>
		/// PAC is the DC power split by the share of this inverter's AC current, for example 1000 W
		/// * 4 A / 8 A gives 500 W.
		/// </summary>
		public double PAC = double.NaN; // power of ac side (PDC * IAC / ISumme)
		public double Temp = double.NaN;
		public double Solar = double.NaN;
		public double PowerDay = double.NaN;
		public double PowerSUM = double.NaN;
		//other
		public int Status = -1;
		public string UIStatus = "";
		public int WRCode = -1;
		public double Overflow = double.NaN;
		public DateTime Date = DateTime.MinValue;
		
		public SWNTHROLVSUMData(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.ONLINE_VALUES_SUM; 
		}
	}

	/// <summary>
	/// collection of result data
	/// </summary>
	public class SWNTHRResultData : System.Collections.IEnumerable
	{
		internal System.Collections.ArrayList ArrayResult = new System.Collections.ArrayList();

		public class SWNTHRResultDataEnumerator : System.Collections.IEnumerator
		{
			private SWNTHRResultData data = null;

			private int  m_Current = -1;

			public SWNTHRResultDataEnumerator(SWNTHRResultData theCollection)
			{
				data = theCollection;
			}

			public void Reset()
			{
				// The position starts before the first element, so MoveNext must be called before
				// Current is read.
				m_Current = -1;
			}

			public object Current
			{ 
				get
				{
					// This throws ArgumentOutOfRangeException if read before MoveNext or after the
					// end.
					return data[m_Current];
				}
			}

			public bool MoveNext()
			{
				m_Current++;
				// The count is read on every call, so items added during enumeration are also
				// visited.
				return (m_Current < data.Count);
			}
		}

		/// <summary>
		/// the count
		/// </summary>
		public int Count
		{
			get
			{
				return ArrayResult.Count;
			}
		}

		/// <summary>
		/// indexer
		/// </summary>
		public object this[int Index]
		{
			get
			{
				return ArrayResult[Index];
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new SWNTHRResultDataEnumerator(this);
		}
	}

	/// <summary>
	/// Handles the day values
	/// </summary>
	public class SWNTHRDayVal : SWNTHRBaseResult
	{
		
		public DateTime Date = DateTime.MinValue;
		public double Power = double.NaN;
		
		public SWNTHRDayVal(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.DAY_VALUES;
		}
	}

	/// <summary>
	/// Handles the sum of month
	/// </summary>
	public class SWNTHRSumOfMonths : SWNTHRBaseResult
	{
		
		public DateTime Date = DateTime.MinValue;
		public double Power = double.NaN;
		public SWNTHRSumOfMonths(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.MONTH_SUM;
		}
	}

	/// <summary>
	/// Handles the month values
	/// </summary>
	public class SWNTHRMonthVal : SWNTHRBaseResult
	{
		
		public DateTime Date = DateTime.MinValue;
		public double Power = double.NaN;
		public SWNTHRMonthVal(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.MONTH_VALUES;
		}
	}

	/// <summary>
	/// Handles the minute values
	/// </summary>
	public class SWNTHRMinuteVal : SWNTHRBaseResult
	{
		
		public DateTime Date = DateTime.MinValue;
		public double UDC = double.NaN;
		public double IDC = double.NaN;
		public double UAC = double.NaN;
		public double IAC = double.NaN;
		public double Temp = double.NaN;
		public double Solar = double.NaN;
		public double Power = double.NaN;
		public SWNTHRMinuteVal(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.MINS_VALUES;
		}
	}

	/// <summary>
	/// Handles the serial number
	/// </summary>
	public class SWNTHRSerNr : SWNTHRBaseResult
	{
		
		public string SerNr = "";
		public SWNTHRSerNr(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.SER_NR;
		}
	}

	/// <summary>
	/// Handles the date/time of the inverter
	/// </summary>
	public class SWNTHRTime : SWNTHRBaseResult
	{
		
		public DateTime Date = DateTime.MinValue;
		public SWNTHRTime(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.INVERTER_DATE_TIME;
		}
	}

	/// <summary>
	/// Handles the protocoll and firmware version
	/// </summary>
	public class SWNTHRFWProtVer : SWNTHRBaseResult
	{
		public PROTOCOL Protocol = PROTOCOL.UNKNOWN;
		public string FWVersion = "";
		
		public SWNTHRFWProtVer(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.FW_PROT_VER;
		}
	}

	/// <summary>
	/// Handles the Display-Lang-Parameters
	/// </summary>
	public class SWNTHRDisplayLang : SWNTHRBaseResult
	{
		public DISPLAY_LANG Lang = DISPLAY_LANG.ENGLISH;
		
		public SWNTHRDisplayLang(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.DISPLAY_LANG;
		}
	}

	/// <summary>
	/// Handles the Parmeter-Offset-Parameters
	/// </summary>
	public class SWNTHRParameterOffset : SWNTHRBaseResult
	{
		public double UDCOffset = double.NaN;
		public double IDCOffset = double.NaN;
		public double UACOffset = double.NaN;
		public double InverterOffset = double.NaN;

		public SWNTHRParameterOffset(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.INVERTER_PARAMETER_OFFSET;
		}
	}

	/// <summary>
	/// Handles the Parameter-Gradient-Parameters
	/// </summary>
	public class SWNTHRParameterGradient : SWNTHRBaseResult
	{
		public double UDCGradient = double.NaN;
		public double IDCGradient = double.NaN;

		public SWNTHRParameterGradient(SWNTCommand command) : base (command) 
		{
			ResultType = HR_RESULT_TYPE.INVERTER_PARAMETER_GRADIENT;
		}
	}
}
