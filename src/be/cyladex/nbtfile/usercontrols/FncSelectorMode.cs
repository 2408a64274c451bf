namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// None comes first, so a default value means no press mode is selected. The forms set the
	/// selectors that are not tied to a press as normal, the same value as None.
	/// </summary>
	public enum FncSelectorMode
	{
		None,
		Short,
		Long,
		normal = None
	}
}
