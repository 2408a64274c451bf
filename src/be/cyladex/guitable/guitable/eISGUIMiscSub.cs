namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The action of a Miscellaneous GUI button (function 216): what the button does.
	/// </summary>
	public enum eISGUIMiscSub
	{
		GoTo = 101,
		Url = 110,
		Picture = 111,
		Graph = 112,
		Intercom = 113,
		Video = 218
	}
}
