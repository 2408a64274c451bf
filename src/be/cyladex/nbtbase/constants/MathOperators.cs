namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// The operators between the function sets of a calculation, kept as their numbers.
	/// </summary>
	public enum MathOperators
	{
	}
}
