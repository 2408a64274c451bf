namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Option bits of a room or icon on a servus screen.
	/// </summary>
	[System.Flags]
	public enum ObjectConfig
	{
		INVISIBLE = 1
	}
}
