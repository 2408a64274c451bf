namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Summary description for MinDimLevelSupport.
	/// </summary>
	public enum MinDimLevelSupport
	{
		/// <summary>
		/// No minimum dim level adjustment is possible
		/// </summary>
		NONE,
		/// <summary>
		/// Voltage supported
		/// </summary>
		VOLTAGE,
		/// <summary>
		/// Percentage
		/// </summary>
		PROCENT,
		/// <summary>
		/// The names the option screens use for the same three values.
		/// </summary>
		None = NONE,
		Voltage = VOLTAGE,
		LightPercent = PROCENT
	}
}
