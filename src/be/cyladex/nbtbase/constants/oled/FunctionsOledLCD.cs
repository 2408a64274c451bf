namespace be.cyladex.nbtbase.constants.oled
{
	/// <summary>
	/// Function numbers of an OLED button; OLED (0) is a button without a function of its own, so
	/// it has no device to ask whether coupled buttons are allowed.
	/// </summary>
	public enum FunctionsOledLCD
	{
		OLED = 0
	}
}
