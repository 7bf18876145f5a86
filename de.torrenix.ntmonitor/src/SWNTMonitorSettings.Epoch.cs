using System;
using System.Data.SqlTypes;
using de.torrenix.communication.protocol;

namespace de.torrenix.ntmonitor
{
	public partial class SWNTMonitorSettings
	{
		/// <summary>
		/// true while LoadFromXML deserializes: the setters of Epoch and Interval then restore the stored
		/// values without deriving the interval and the selected data from them
		/// </summary>
		private static bool m_bLoading = false;

		#region private Methods
		/// <summary>
		/// Setzt m_dtStart/m_dtEnd fuer den gewaehlten Zeitraum (Tagesanfang bis Tagesende, die Woche
		/// beginnt am ersten Wochentag der Kultur). CUSTOM behaelt die gespeicherten Daten.
		/// </summary>
		private void decodeEpoch()
		{
			DateTime today = SWUtil.DayStart(DateTime.Now);
			DateTime weekStart = today.AddDays(-getWeekDay(today));
			DateTime monthStart = new DateTime(today.Year, today.Month, 1);
			DateTime yearStart = new DateTime(today.Year, 1, 1);

			switch (m_epoch)
			{
				case SWNTEPOCH.TODAY:
					m_dtStart = today;
					m_dtEnd = SWUtil.DayEnd(today);
					break;
				case SWNTEPOCH.YESTERDAY:
					m_dtStart = today.AddDays(-1);
					m_dtEnd = SWUtil.DayEnd(m_dtStart);
					break;
				case SWNTEPOCH.YESTERYESTERDAY:
					m_dtStart = today.AddDays(-2);
					m_dtEnd = SWUtil.DayEnd(m_dtStart);
					break;
				case SWNTEPOCH.THIS_WEEK:
					m_dtStart = weekStart;
					m_dtEnd = SWUtil.DayEnd(weekStart.AddDays(6));
					break;
				case SWNTEPOCH.LAST_WEEK:
					m_dtStart = weekStart.AddDays(-7);
					m_dtEnd = SWUtil.DayEnd(weekStart.AddDays(-1));
					break;
				case SWNTEPOCH.LAST_7_DAYS:
					m_dtStart = today.AddDays(-6);
					m_dtEnd = SWUtil.DayEnd(today);
					break;
				case SWNTEPOCH.THIS_MONTH:
					m_dtStart = monthStart;
					m_dtEnd = SWUtil.DayEnd(monthStart.AddMonths(1).AddDays(-1));
					break;
				case SWNTEPOCH.LAST_MONTH:
					m_dtStart = monthStart.AddMonths(-1);
					m_dtEnd = SWUtil.DayEnd(monthStart.AddDays(-1));
					break;
				case SWNTEPOCH.THIS_YEAR:
					m_dtStart = yearStart;
					m_dtEnd = SWUtil.DayEnd(yearStart.AddYears(1).AddDays(-1));
					break;
				case SWNTEPOCH.LAST_YEAR:
					m_dtStart = yearStart.AddYears(-1);
					m_dtEnd = SWUtil.DayEnd(yearStart.AddDays(-1));
					break;
				case SWNTEPOCH.LAST_365_DAYS:
					m_dtStart = today.AddDays(-364);
					m_dtEnd = SWUtil.DayEnd(today);
					break;
				case SWNTEPOCH.ALL:
					// kleinstes Datum, das auch die Datumsfelder des Zeitraum-Steuerelements kennen
					m_dtStart = SqlDateTime.MinValue.Value;
					m_dtEnd = SWUtil.DayEnd(today);
					break;
				case SWNTEPOCH.CUSTOM:
				default:
					break;
			}
		}
		#endregion
	}
}
