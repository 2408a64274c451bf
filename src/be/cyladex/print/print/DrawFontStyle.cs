namespace be.cyladex.print.print
{
	/// <summary>
	/// Named text styles for PrintElement.AddText; each value is the font code of TextPrimitive
	/// (2: 14 pt bold underlined, 4: 12 pt underlined).
	/// </summary>
	public enum DrawFontStyle
	{
		Header0 = 2,
		Header2 = 4
	}
}
