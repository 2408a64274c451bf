namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The number of fan speeds of a climate sensor, as a fan coil reports it in
	/// SupportedFanSpeeds.
	/// </summary>
	public enum FanSpeedsSuported
	{
		One = 1,
		Two = 2,
		Three = 3
	}
}
