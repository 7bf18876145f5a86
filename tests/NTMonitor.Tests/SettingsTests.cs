using System;
using System.Globalization;
using System.IO;
using de.torrenix.ntmonitor;
using Xunit;

namespace NTMonitor.Tests
{
	/// <summary>
	/// The monitor settings (SWNTMonitorSettings.cs, .Epoch.cs): kept in an XML file, and the epoch
	/// turned into start and end dates.
	/// </summary>
	public class SettingsTests
	{
		[Fact]
		public void ChangedSettingsSurviveSaveAndLoadAndBrokenFileGivesDefaults()
		{
			// A fresh name each run, so a file left over from an earlier run is never read.
			string file = Path.Combine(Path.GetTempPath(), "ntmon-settings-" + Guid.NewGuid().ToString("N") + ".xml");
			try
			{
				SWNTMonitorSettings s = SWNTMonitorSettings.GetStandard();
				s.Epoch = SWNTEPOCH.LAST_YEAR;                  // gives MONTH ...
				s.Interval = SWNTINTERVAL.FIFTEEN_MINS;         // ... changed by the user afterwards
				s.AddSelectedData(SWNTMonitorRessources.GetInstance()["Data.tbwFifteenMin.dblUDC"]);
				s.AddSelectedInv(7);
				s.AddSelectedInv(9);
				s.UILanguage = UI_LANG.ITALIAN;
				s.CommTimeout = 400;
				s.SaveAsXML(file);

				SWNTMonitorSettings t = SWNTMonitorSettings.LoadFromXML(file);
				Assert.Equal(SWNTEPOCH.LAST_YEAR, t.Epoch);
				Assert.Equal(SWNTINTERVAL.FIFTEEN_MINS, t.Interval);
				Assert.Equal(s.GetSelectedData(), t.GetSelectedData());
				Assert.Equal(2, t.GetSelectedData().Length);
				Assert.Equal(new int[] { 7, 9 }, t.GetSelectedInverters());
				Assert.Equal(UI_LANG.ITALIAN, t.UILanguage);
				Assert.Equal(400, t.CommTimeout);

				// a custom range keeps its dates
				s.EpochStart = new DateTime(2024, 3, 1);
				// Setting both dates switches Epoch to CUSTOM, which the reload below must keep.
				s.EpochEnd = new DateTime(2024, 3, 2, 12, 0, 0);
				s.SaveAsXML(file);
				t = SWNTMonitorSettings.LoadFromXML(file);
				Assert.Equal(SWNTEPOCH.CUSTOM, t.Epoch);
				Assert.Equal(new DateTime(2024, 3, 1), t.EpochStart);
				Assert.Equal(new DateTime(2024, 3, 2, 12, 0, 0), t.EpochEnd);

				// a broken file gives the defaults and is removed
				File.WriteAllText(file, "<SWNTMonitorSettings><Interval>nonsense");
				t = SWNTMonitorSettings.LoadFromXML(file);
				Assert.Equal(SWNTEPOCH.THIS_MONTH, t.Epoch);
				Assert.Equal(SWNTINTERVAL.DAY, t.Interval);
				Assert.Empty(t.GetSelectedInverters());
				Assert.Equal(250, t.CommTimeout);
				Assert.False(File.Exists(file));
			}
			finally
			{
				// File.Delete does nothing when the file is already gone, as it is after the
				// broken-file case.
				File.Delete(file);
			}
		}

		[Fact]
		public void EachEpochGivesItsDates()
		{
			DateTime today = DateTime.Today;
			// Ends are inclusive: the last tick of the day, not midnight of the next one.
			DateTime endToday = today.AddDays(1).AddTicks(-1);
			// Days back to the culture's first day of the week; the +7 keeps the remainder from
			// going negative. Example: Sunday (0) with Monday first (1) gives (0 - 1 + 7) % 7 = 6.
			int shift = ((int)today.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
			DateTime week = today.AddDays(-shift);
			DateTime month = new DateTime(today.Year, today.Month, 1);
			DateTime year = new DateTime(today.Year, 1, 1);

			// Each row holds an epoch, its expected start and its expected end. The rolling ranges
			// count today as a day, so 7 days start 6 back and 365 days start 364 back.
			object[][] expected = new object[][]
			{
				new object[] { SWNTEPOCH.TODAY, today, endToday },
				new object[] { SWNTEPOCH.YESTERDAY, today.AddDays(-1), today.AddTicks(-1) },
				new object[] { SWNTEPOCH.YESTERYESTERDAY, today.AddDays(-2), today.AddDays(-1).AddTicks(-1) },
				new object[] { SWNTEPOCH.THIS_WEEK, week, week.AddDays(7).AddTicks(-1) },
				new object[] { SWNTEPOCH.LAST_WEEK, week.AddDays(-7), week.AddTicks(-1) },
				new object[] { SWNTEPOCH.LAST_7_DAYS, today.AddDays(-6), endToday },
				new object[] { SWNTEPOCH.THIS_MONTH, month, month.AddMonths(1).AddTicks(-1) },
				new object[] { SWNTEPOCH.LAST_MONTH, month.AddMonths(-1), month.AddTicks(-1) },
				new object[] { SWNTEPOCH.THIS_YEAR, year, year.AddYears(1).AddTicks(-1) },
				new object[] { SWNTEPOCH.LAST_YEAR, year.AddYears(-1), year.AddTicks(-1) },
				new object[] { SWNTEPOCH.LAST_365_DAYS, today.AddDays(-364), endToday },
			};

			SWNTMonitorSettings s = SWNTMonitorSettings.GetStandard();
			foreach (object[] e in expected)
			{
				s.Epoch = (SWNTEPOCH)e[0];
				// Assert.True with a message names the failing epoch and the actual date.
				Assert.True((DateTime)e[1] == s.EpochStart, e[0] + " start " + s.EpochStart.ToString("s"));
				Assert.True((DateTime)e[2] == s.EpochEnd, e[0] + " end " + s.EpochEnd.ToString("s"));
			}

			s.Epoch = SWNTEPOCH.ALL;
			Assert.True(s.EpochStart < new DateTime(1900, 1, 1));
			Assert.Equal(endToday, s.EpochEnd);
			Assert.Equal(SWNTINTERVAL.YEAR, s.Interval);

			// a custom range stays as set, also when read again
			s.EpochStart = new DateTime(2023, 5, 4);
			s.EpochEnd = new DateTime(2023, 5, 20);
			Assert.Equal(SWNTEPOCH.CUSTOM, s.Epoch);
			Assert.Equal(new DateTime(2023, 5, 4), s.EpochStart);
			Assert.Equal(new DateTime(2023, 5, 20), s.EpochEnd);
			Assert.Equal(SWNTINTERVAL.DAY, s.Interval);
		}
	}
}
