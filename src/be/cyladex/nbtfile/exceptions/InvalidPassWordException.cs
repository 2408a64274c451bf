/*
 * An exception for a password that is not valid, with a fixed message or one the caller gives.
 */
using System;

namespace be.cyladex.nbtfile.exceptions
{
	public class InvalidPassWordException : Exception
	{
		public InvalidPassWordException()
			: base("The password is not valid.")
		{
		}

		public InvalidPassWordException(string message)
			: base(message)
		{
		}
	}
}
