namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// Where the items of a function selector are shown; the slot machine designer also lists
	/// items that are not controlled.
	/// </summary>
	public enum Views
	{
		Normal,
		DesigerSlotMachine
	}
}
