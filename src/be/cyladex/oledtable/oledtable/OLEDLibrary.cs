using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// The icons and arrows OLED buttons can show. The library folder "OLED Icons" beside the
	/// program holds name_ON.png and name_OFF.png per icon, icons for a kind of device in a
	/// subfolder named by that kind's number, and the arrows as name.png in "Arrows".
	/// </summary>
	public class OLEDLibrary
	{
		public const string ON_SUFFIX = "_ON.png";
		public const string OFF_SUFFIX = "_OFF.png";
		private const string LIBRARY_FOLDER = "OLED Icons";
		private const string ARROW_FOLDER = "Arrows";

		public static SortedList<string, OLEDIcon> mOledIcons = new SortedList<string, OLEDIcon>();
		private static SortedList<string, Image> mArrows = new SortedList<string, Image>();
		private static string mLibraryPath = LIBRARY_FOLDER;

		/// <summary>
		/// Loads the library of the program folder given as state; run on its own thread at start.
		/// </summary>
		public void OLEDInit(object startupPath)
		{
			mLibraryPath = Path.Combine(startupPath.ToString(), LIBRARY_FOLDER);
			SortedList<string, OLEDIcon> icons = readOLEDIcons(mLibraryPath, true);
			lock (mOledIcons)
			{
				foreach (KeyValuePair<string, OLEDIcon> icon in icons)
				{
					mOledIcons[icon.Key] = icon.Value;
				}
			}
			string arrowFolder = Path.Combine(mLibraryPath, ARROW_FOLDER);
			if (Directory.Exists(arrowFolder))
			{
				lock (mArrows)
				{
					foreach (string file in Directory.GetFiles(arrowFolder, "*.png"))
					{
						Image image = LoadImage(file);
						if (image != null)
						{
							mArrows[Path.GetFileNameWithoutExtension(file)] = image;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads every icon under the folder into memory, so the folder may be removed afterwards.
		/// An icon is its name_ON.png with the name_OFF.png beside it when there is one; icons in a
		/// folder named by a number are of that kind, all others of kind 0.
		/// </summary>
		public SortedList<string, OLEDIcon> readOLEDIcons(string folder, bool cyladex)
		{
			SortedList<string, OLEDIcon> icons = new SortedList<string, OLEDIcon>();
			if (!Directory.Exists(folder))
			{
				return icons;
			}
			foreach (string file in Directory.GetFiles(folder, "*" + ON_SUFFIX, SearchOption.AllDirectories))
			{
				string name = Path.GetFileName(file);
				name = name.Substring(0, name.Length - ON_SUFFIX.Length);
				if (icons.ContainsKey(name))
				{
					continue;
				}
				Image on = LoadImage(file);
				if (on == null)
				{
					continue;
				}
				Image off = LoadImage(Path.Combine(Path.GetDirectoryName(file), name + OFF_SUFFIX));
				int kind;
				if (!int.TryParse(new DirectoryInfo(Path.GetDirectoryName(file)).Name, out kind))
				{
					kind = 0;
				}
				icons.Add(name, new OLEDIcon(name, on, off, cyladex, kind));
			}
			return icons;
		}

		/// <summary>
		/// The arrow with this name, turned a quarter for buttons on a vertical display.
		/// </summary>
		public static OLEDArrow getArrow(string name, bool rotated)
		{
			Image image;
			lock (mArrows)
			{
				if (!mArrows.TryGetValue(name, out image))
				{
					throw new ArgumentException("No OLED arrow " + name);
				}
			}
			Bitmap bitmap = new Bitmap(image);
			if (rotated)
			{
				bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
			}
			return new OLEDArrow(name, bitmap);
		}

		/// <summary>
		/// The name of the first library icon for this kind of device, or null.
		/// </summary>
		public static string GetIconName(int icon)
		{
			lock (mOledIcons)
			{
				foreach (OLEDIcon oledIcon in mOledIcons.Values)
				{
					if (oledIcon.mIcon == icon)
					{
						return oledIcon.mName;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The name of the first arrow, the one coupled buttons get by default, or null.
		/// </summary>
		public static string GetDefaultArrowName()
		{
			lock (mArrows)
			{
				return mArrows.Count > 0 ? mArrows.Keys[0] : null;
			}
		}

		internal static string GetFolder(int icon)
		{
			return icon == 0 ? mLibraryPath : Path.Combine(mLibraryPath, icon.ToString());
		}

		/// <summary>
		/// A copy in memory, so the file is not kept open; null when it cannot be read.
		/// </summary>
		private static Image LoadImage(string file)
		{
			if (!File.Exists(file))
			{
				return null;
			}
			try
			{
				using (Image image = Image.FromFile(file))
				{
					return new Bitmap(image);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
