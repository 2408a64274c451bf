namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Sensor types that carry a signal range (minimum and maximum): the analogue input and the
	/// wind input, numbered as in Sensors.
	/// </summary>
	public static class SensorTypes
	{
		public const int SENS_VOLTAGE = (int)Sensors.SENS_ANALOGUE;
		public const int SENS_OUTDRAUTE = (int)Sensors.SENS_WIND;
	}
}
