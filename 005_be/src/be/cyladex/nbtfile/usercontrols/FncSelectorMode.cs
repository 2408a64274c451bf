namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// None comes first, so a default value means no press mode is selected.
	/// </summary>
	public enum FncSelectorMode
	{
		None,
		Short,
		Long
	}
}
