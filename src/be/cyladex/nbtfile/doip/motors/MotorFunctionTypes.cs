namespace be.cyladex.nbtfile.doip.motors
{
	public enum MotorFunctionTypes
	{
		/// <summary>
		/// Starts at 1 and counts up to START_STOP as 4; the next group jumps to 24 and continues
		/// as 25 and 26.
		/// </summary>
		POWER_AND_DIRECTION = 1,
		UP_DOWN,
		UP_DOWN_STOP,
		START_STOP,
		TDS13524 = 24,
		TDS13525,
		TDS13526,
		/// <summary>
		/// The configurations the diagnostics screen tells apart: the default one (0), one with a
		/// calibration button (5) and an awning that only starts and stops (as START_STOP).
		/// </summary>
		CONFIG_POS_TIME = 0,
		CONFIG_UNIVERSAL_TIME_4_BUTTONS = 5,
		CONFIG_AWNING_RH_TIME = START_STOP
	}
}
