/*
 * An exception with a fixed message saying that the user does not exist.
 */
using System;

namespace be.cyladex.nbtfile.exceptions
{
	public class UserDoesNotExistsException : Exception
	{
		public UserDoesNotExistsException()
			: base("The user does not exist.")
		{
		}
	}
}
