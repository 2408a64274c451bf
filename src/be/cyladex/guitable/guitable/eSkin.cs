namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The skins of a GUI (DoipGuiTable.mSkin); each reserves its own bars around the content.
	/// </summary>
	public enum eSkin
	{
		SW1 = 0,
		SW2 = 1,
		SW5 = 2
	}
}
