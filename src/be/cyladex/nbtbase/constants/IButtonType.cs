namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Icon rows of a servus screen that the function search looks in.
	/// </summary>
	public enum IButtonType
	{
		tDrumS = 0,
		tAudioL = 1
	}
}
