namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// Where a GUI button's label stands relative to its icon (GuiButton.mTextLoc).
	/// </summary>
	public enum eIconTextLocation
	{
		None = 0,
		Above = 1,
		Right = 2,
		Below = 3,
		Left = 4,
		Center = 5
	}
}
