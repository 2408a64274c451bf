using System;
using System.IO;
using System.Linq;
using be.cyladex.guitable.exceptions;

namespace be.cyladex.guitable.guilibrary
{
	/// <summary>
	/// The library of GUI icons the user added, in the user's application data: one folder per
	/// kind of item (Lights, Devices, Moods, Motors, Sensors, Audio, Urls). An icon is its name
	/// followed by -on and -off, or for a motor by -opening, -opened, -closed and -closing.
	/// </summary>
	public static class GuiImageLibrary
	{
		private static readonly string[] mStates = { "-on", "-off" };
		private static readonly string[] mMotorStates = { "-opening", "-opened", "-closed", "-closing" };

		public static string GetLibraryPathForIcon(string iconFolder)
		{
			string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BELVEVIK", "GUI Icons");
			return string.IsNullOrEmpty(iconFolder) ? root : Path.Combine(root, iconFolder);
		}

		/// <summary>
		/// True when the library holds the icon with the same pictures, false when it does not
		/// hold it; ImageExistInLibraryException when it holds another icon under that name.
		/// fileName is the file of the first state, such as "Lamp-on.gif".
		/// </summary>
		public static bool CheckImageInLibrary(string dir, string fileName, bool motor, string iconFolder)
		{
			string library = GetLibraryPathForIcon(iconFolder);
			bool any = false;
			bool same = true;
			foreach (string file in GetStateFiles(fileName, motor))
			{
				string inLibrary = Path.Combine(library, file);
				if (!File.Exists(inLibrary))
				{
					same = false;
					continue;
				}
				any = true;
				string source = Path.Combine(dir, file);
				if (!File.Exists(source) || !File.ReadAllBytes(source).SequenceEqual(File.ReadAllBytes(inLibrary)))
				{
					same = false;
				}
			}
			if (!any)
			{
				return false;
			}
			if (!same)
			{
				throw new ImageExistInLibraryException(fileName);
			}
			return true;
		}

		/// <summary>
		/// Copies the state files of the icon into the library folder of its kind.
		/// </summary>
		public static void AddImageToLibrary(string dir, string fileName, bool motor, string iconFolder, bool overwrite)
		{
			string library = GetLibraryPathForIcon(iconFolder);
			Directory.CreateDirectory(library);
			foreach (string file in GetStateFiles(fileName, motor))
			{
				string source = Path.Combine(dir, file);
				if (File.Exists(source))
				{
					File.Copy(source, Path.Combine(library, file), overwrite);
				}
			}
		}

		private static string[] GetStateFiles(string fileName, bool motor)
		{
			int dash = fileName.LastIndexOf('-');
			string name = dash > 0 ? fileName.Substring(0, dash) : Path.GetFileNameWithoutExtension(fileName);
			string ext = Path.GetExtension(fileName);
			return (motor ? mMotorStates : mStates).Select(state => name + state + ext).ToArray();
		}
	}
}
