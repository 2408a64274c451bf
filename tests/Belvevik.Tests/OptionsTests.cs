/*
 * Checks that values written by ClsGlb.WriteSettings come back through its private static
 * ReadSettings. The existing settings file and the four ClsGlb values are put back afterwards.
 */
using System.IO;
using System.Reflection;
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Belvevik.Tests
{
	/// <summary>
	/// Shares a collection with other tests that change ClsGlb settings, so they never run at the
	/// same time.
	/// </summary>
	[Collection("ClsGlb settings")]
	public class OptionsTests
	{
		// What Options hands to ClsGlb is written to the settings file beside the program and
		// read from it at the next start.
		[Fact]
		public void SettingsAreKeptInTheSettingsFile()
		{
			// null means no settings file existed, so the finally deletes the file instead of
			// rewriting it.
			string kept = File.Exists(ClsGlb.SettingsPath) ? File.ReadAllText(ClsGlb.SettingsPath) : null;
			string language = ClsGlb.Language, timezone = ClsGlb.timezone, cloudUrl = ClsGlb.CloudUrl;
			int sortorder = ClsGlb.sortorder;
			// ReadSettings is non-public, so it is reached by reflection and invoked with no
			// instance.
			MethodInfo readSettings = typeof(ClsGlb).GetMethod("ReadSettings", BindingFlags.NonPublic | BindingFlags.Static);
			try
			{
				ClsGlb.Language = "Nederlands";
				ClsGlb.sortorder = 2;
				ClsGlb.timezone = "Europe/Brussels";
				ClsGlb.CloudUrl = "http://127.0.0.1:8085/";
				ClsGlb.WriteSettings();

				// These values differ from the written ones, so the asserts can only pass if
				// ReadSettings restored them from the file.
				ClsGlb.Language = "English";
				ClsGlb.sortorder = 0;
				ClsGlb.timezone = "";
				ClsGlb.CloudUrl = "";
				readSettings.Invoke(null, null);

				Assert.Equal("Nederlands", ClsGlb.Language);
				Assert.Equal(2, ClsGlb.sortorder);
				Assert.Equal("Europe/Brussels", ClsGlb.timezone);
				Assert.Equal("http://127.0.0.1:8085/", ClsGlb.CloudUrl);
			}
			finally
			{
				if (kept == null)
				{
					File.Delete(ClsGlb.SettingsPath);
				}
				else
				{
					File.WriteAllText(ClsGlb.SettingsPath, kept);
				}
				ClsGlb.Language = language;
				ClsGlb.timezone = timezone;
				ClsGlb.CloudUrl = cloudUrl;
				ClsGlb.sortorder = sortorder;
			}
		}
	}
}
