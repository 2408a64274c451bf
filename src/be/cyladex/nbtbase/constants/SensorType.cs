namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Signal types of an analogue input (the keys of the signal type combo box) and the sensor
	/// types of the two pulse inputs (pulse 8, power 9).
	/// </summary>
	public static class SensorType
	{
		public const int TYPE_TTI0V5V_0to5 = 0;
		public const int TYPE_TTI0V10V_0to10 = 1;
		public const int TYPE_TTI0mA20mA_0to20 = 2;
		public const int TYPE_TTI4mA20mA_4to20 = 3;
		public const int TYPE_PULSESENSOR_1 = (int)Sensors.SENS_PULSE;
		public const int TYPE_PULSESENSOR_2 = (int)Sensors.SENS_POWER;
	}
}
