namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Orientation of an interface as it stores it: 0 vertical, 1 horizontal (the two radio
	/// buttons of the input form).
	/// </summary>
	public enum eOrientation : byte
	{
		Vertical = 0,
		Horizontal = 1
	}
}
