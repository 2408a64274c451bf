using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// The program-wide settings of this installation of the tool (language, list sort order, time
	/// zone, IR port, temperature scale, debug output, cloud address), read once from the settings file beside the
	/// program and written back by WriteSettings.
	/// </summary>
	public class ClsGlb
	{
		private const string SETTINGS_FILE = "BelvevikSettings.ini";

		/// <summary>
		/// Set only on the maker's own machines, where it shows the production menus and the stack
		/// traces of errors; it is not read from the settings.
		/// </summary>
		public static bool AT_CYLADEX = false;

		public static bool debug = false;
		public static string Language = "English";
		public static int sortorder = 0;
		public static string timezone = "";
		public static int mIrSoftPort = 1;

		/// <summary>
		/// Address of the cloud service that CloudRestClient signs in to and keeps installations
		/// in.
		/// </summary>
		public static string CloudUrl = "https://cloud-portal.example/";

		/// <summary>
		/// Low byte of the screen option of a temperature sensor: the scale the screens show
		/// temperatures in.
		/// </summary>
		private static ushort mTempScale = 1;

		static ClsGlb()
		{
			ReadSettings();
		}

		/// <summary>
		/// The main window makes one at its start. A settings file that is there but can't be
		/// opened (no rights) is thrown to it, and it asks the user to check the security settings;
		/// the defaults stay in use.
		/// </summary>
		public ClsGlb()
		{
			if (File.Exists(SettingsPath))
			{
				File.OpenRead(SettingsPath).Dispose();
			}
		}

		public static string SettingsPath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SETTINGS_FILE); }
		}

		public static ushort GetTempScale()
		{
			return mTempScale;
		}

		/// <summary>
		/// Reads the "key=value" lines of the settings file; a missing file or an unreadable value
		/// leaves the default.
		/// </summary>
		private static void ReadSettings()
		{
			try
			{
				if (!File.Exists(SettingsPath))
				{
					return;
				}
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(SettingsPath))
				{
					int pos = line.IndexOf('=');
					if (pos > 0)
					{
						values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
					}
				}
				string value;
				int number;
				ushort scale;
				bool flag;
				if (values.TryGetValue("Language", out value)) Language = value;
				if (values.TryGetValue("Timezone", out value)) timezone = value;
				if (values.TryGetValue("SortOrder", out value) && int.TryParse(value, out number)) sortorder = number;
				if (values.TryGetValue("IrSoftPort", out value) && int.TryParse(value, out number)) mIrSoftPort = number;
				if (values.TryGetValue("TempScale", out value) && ushort.TryParse(value, out scale)) mTempScale = scale;
				if (values.TryGetValue("Debug", out value) && bool.TryParse(value, out flag)) debug = flag;
				if (values.TryGetValue("CloudUrl", out value) && value.Length > 0) CloudUrl = value;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes the settings; a failure to write is thrown to the caller, which reports it.
		/// </summary>
		public static void WriteSettings()
		{
			List<string> lines = new List<string>();
			lines.Add("Language=" + Language);
			lines.Add("Timezone=" + timezone);
			lines.Add("SortOrder=" + sortorder);
			lines.Add("IrSoftPort=" + mIrSoftPort);
			lines.Add("TempScale=" + mTempScale);
			lines.Add("Debug=" + debug);
			lines.Add("CloudUrl=" + CloudUrl);
			File.WriteAllLines(SettingsPath, lines.ToArray());
			SetFilePermission(SettingsPath);
		}

		/// <summary>
		/// Gives every user full control of a file the tool wrote, so another user of the machine
		/// can overwrite it. Where the file system has no such rights (as under Mono) nothing
		/// changes.
		/// </summary>
		public static void SetFilePermission(string fileName)
		{
			try
			{
				FileSecurity security = File.GetAccessControl(fileName);
				SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
				File.SetAccessControl(fileName, security);
			}
			catch (Exception)
			{
			}
		}
	}
}
