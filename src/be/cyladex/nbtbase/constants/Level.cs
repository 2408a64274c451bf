namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Output levels with a meaning of their own: 255 leaves the output as it is.
	/// </summary>
	public enum Level
	{
		tNoChange = 255
	}
}
