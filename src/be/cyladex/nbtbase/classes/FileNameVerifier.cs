using System.IO;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Checks a name that is to be used as a file name, on this machine or on Windows.
	/// </summary>
	public static class FileNameVerifier
	{
		private static readonly char[] WINDOWS_INVALID = { '<', '>', ':', '"', '/', '\\', '|', '?', '*' };

		/// <summary>
		/// True when the name holds none of the characters a file name can't hold. An empty name
		/// passes.
		/// </summary>
		public static bool VerifyFileName(string name)
		{
			if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(WINDOWS_INVALID) >= 0)
			{
				return false;
			}
			foreach (char c in name)
			{
				if (c < ' ')
				{
					return false;
				}
			}
			return true;
		}
	}
}
