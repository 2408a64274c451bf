/*
 * An exception with a fixed message saying that the user cancelled creating an interface.
 */
using System;

namespace be.cyladex.nbtfile.exceptions
{
	public class CancelInterfaceCreationException : Exception
	{
		public CancelInterfaceCreationException()
			: base("The user cancelled the creation of the interface.")
		{
		}
	}
}
