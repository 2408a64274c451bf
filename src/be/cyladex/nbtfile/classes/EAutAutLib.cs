namespace be.cyladex.nbtfile.classes
{
	/// <summary>
	/// The function libraries a function selector can be opened for. Main is the library of the
	/// central unit's own functions, for which the selector offers every function.
	/// </summary>
	public enum EAutAutLib
	{
		Main = 0
	}
}
