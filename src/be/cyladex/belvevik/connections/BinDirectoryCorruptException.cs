/*
 * Exception type with only a parameterless constructor, carrying no message, inner exception or
 * data.
 */
using System;

namespace be.cyladex.belvevik.connections
{
	internal class BinDirectoryCorruptException : Exception
	{
		#region Public Methods

		public BinDirectoryCorruptException()
		{
			
		}

		#endregion
	}
}
