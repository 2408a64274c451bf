/*
 * An exception with a fixed message for a value outside a setting's allowed range.
 */
using System;

namespace be.cyladex.nbtfile.exceptions
{
	public class InvalidValueException : Exception
	{
		public InvalidValueException()
			: base("A value outside what the setting allows.")
		{
		}
	}
}
