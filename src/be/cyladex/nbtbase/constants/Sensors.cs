namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// The sensor types an input can be set to; the number is the type the combo boxes of the input
	/// form carry and the sensor stores (GetSensType). The short names NO/TEMP/VOCHT/DARK are the older
	/// names of the first four types, which the HVAC mode list reuses as its mode keys.
	/// </summary>
	public enum Sensors
	{
		NOSENSOR = 0,
		SENS_TEMP = 1,
		SENS_HUMIDITY = 2,
		SENS_LS_DARK = 3,
		SENS_LS_NORMAL = 4,
		SENS_LS_SUN = 5,
		SENS_AIRZONE = 6,
		SENS_ANALOGUE = 7,
		SENS_PULSE = 8,
		SENS_POWER = 9,
		SENS_DAIKIN = 101,
		SENS_WIND = 102,
		SENS_LUMSENS = 103,
		SENS_MODBUSSENS = 104,
		SENS_UNDERFLOOR = 105,
		SENS_IR_COOKIE = 106,
		led = 107,
		buttonspin = 108,
		buttonpeer = 109,
		power = 110,
		NO = NOSENSOR,
		TEMP = SENS_TEMP,
		VOCHT = SENS_HUMIDITY,
		DARK = SENS_LS_DARK
	}
}
