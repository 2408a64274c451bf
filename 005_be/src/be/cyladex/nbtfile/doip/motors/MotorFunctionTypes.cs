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
		TDS13526
	}
}
