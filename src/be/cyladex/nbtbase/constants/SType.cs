namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Sensor types of the central unit's own adjustments (battery level, clock, time zone,
	/// longitude), which the function search leaves out; numbered after the sensor types of Sensors.
	/// </summary>
	public enum SType
	{
		tAdjBatLevel = 111,
		tAdjRTC = 112,
		tAdjTimeZone = 113,
		tAdjLongitude = 114
	}
}
