using System;

namespace be.cyladex.nbtfile.exceptions
{
	/// <summary>
	/// A file part that ended before its end marker. mObject holds what was read up to there,
	/// or null.
	/// </summary>
	public class IncompleteIniFileException : Exception
	{
		public object mObject;

		public IncompleteIniFileException()
			: base("The file ended before its end marker.")
		{
		}

		public IncompleteIniFileException(object readSoFar)
			: this()
		{
			mObject = readSoFar;
		}
	}
}
