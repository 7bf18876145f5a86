using System;
using Xunit;
using de.torrenix.ntmonitor;

namespace NTMonitor.Tests
{
	/// <summary>
	/// SWNTMonitorRessources with its embedded .resx (neutral = German, satellites en/es/it).
	/// The class is a singleton: each test sets the culture back to "de" at the end. Tests that
	/// read localized texts belong to this collection, so no culture switch runs beside them.
	/// </summary>
	[Collection("SWNTMonitorRessources")]
	public class ResourcesTests
	{
		[Fact]
		public void SetCulture_GivesTheLanguagesStartText_AndMissingKeyGivesEmpty()
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			try
			{
				// the cultures and the key as the start sets and reads them (Main/initCulture, SWNTMonitorForm.Commands.cs)
				string[,] expected = {
					{ "de", "Programm wird gestartet ...", "Beenden" },
					{ "en", "Starting ...", "Exit" },
					{ "es", "Iniciando ...", "Salir" },
					{ "it", "Avvio in corso ...", "Esci" } };
				for (int i = 0; i < expected.GetLength(0); i++)
				{
					res.SetCulture(expected[i, 0]);
					Assert.Equal(expected[i, 1], res["Splash.Starting"]);
					Assert.Equal(expected[i, 2], res["File.exit"]);
					Assert.Equal("", res["Splash.NoSuchKey"]);
				}
			}
			finally
			{
				res.SetCulture("de");
			}
		}

		[Fact]
		public void IntervalAndEpochValues_ParseToTheirEnums_InEveryLanguage()
		{
			SWNTMonitorRessources res = SWNTMonitorRessources.GetInstance();
			try
			{
				foreach (string culture in new string[] { "de", "en", "es", "it" })
				{
					res.SetCulture(culture);
					// as SWNTIntervalControl / SWNTEpochControl read them: Convert.ToInt32 of the value
					foreach (SWNTINTERVAL interval in Enum.GetValues(typeof(SWNTINTERVAL)))
					{
						if (interval == SWNTINTERVAL.UNKNOWN)
						{
							continue;
						}
						Assert.Equal(interval, (SWNTINTERVAL)Convert.ToInt32(res["INTERVAL." + interval.ToString()]));
						Assert.NotEqual("", res["INTERVAL.CAPTION." + interval.ToString()]);
					}
					foreach (SWNTEPOCH epoch in Enum.GetValues(typeof(SWNTEPOCH)))
					{
						Assert.Equal(epoch, (SWNTEPOCH)Convert.ToInt32(res["EPOCH." + epoch.ToString()]));
						Assert.NotEqual("", res["EPOCH.CAPTION." + epoch.ToString()]);
					}
				}
			}
			finally
			{
				res.SetCulture("de");
			}
		}
	}
}
