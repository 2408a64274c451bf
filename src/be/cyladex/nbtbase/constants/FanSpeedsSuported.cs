namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Fan speed counts as the sensor prints them for a fan coil.
	/// </summary>
	public enum FanSpeedsSuported
	{
		One = 1,
		Two = 2,
		Three = 3
	}
}
