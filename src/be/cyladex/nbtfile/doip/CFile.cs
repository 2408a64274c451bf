using System.IO;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Files the program builds before they are packed or sent.
	/// </summary>
	public static class CFile
	{
		/// <summary>
		/// The system temporary folder, ending in a separator so names can be appended.
		/// </summary>
		public static string TempDir
		{
			get
			{
				string dir = Path.GetTempPath();
				if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					dir += Path.DirectorySeparatorChar;
				}
				return dir;
			}
		}
	}
}
