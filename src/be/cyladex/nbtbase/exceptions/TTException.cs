using System;

namespace be.cyladex.nbtbase.exceptions
{
	/// <summary>
	/// A table object that cannot be prepared or written, such as an interface whose binary data
	/// cannot be built.
	/// </summary>
	public class TTException : Exception
	{
		public TTException(string message)
			: base(message)
		{
		}
	}
}
