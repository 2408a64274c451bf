using System;

namespace be.cyladex.dalitable.exceptions
{
	/// <summary>
	/// Thrown when a ballast is looked up that no dimmer uses.
	/// </summary>
	public class BallastNotAssignedException : Exception
	{
		public BallastNotAssignedException(int ballast)
			: base("Ballast " + ballast + " is not assigned to a dimmer.")
		{
		}
	}
}
