namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Fan speeds of an HVAC unit, numbered as the speed mode combo box of the input form keys them
	/// (1 no speed control, 3 low/medium/high). NONE and THREE are the names the serial HVAC type uses
	/// for the same two settings.
	/// </summary>
	public enum SensorSpeeds
	{
		SPEED_NOCONTROL = 1,
		SPEED_LOWMEDHIGH = 3,
		NONE = SPEED_NOCONTROL,
		THREE = SPEED_LOWMEDHIGH
	}
}
