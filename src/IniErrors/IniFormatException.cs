using System;

namespace IniErrors
{
	/// <summary>
	/// A settings file that cannot be opened or does not start as a settings file.
	/// </summary>
	public class IniFormatException : Exception
	{
		public IniFormatException()
			: base("The file is not a valid settings file.")
		{
		}
	}
}
