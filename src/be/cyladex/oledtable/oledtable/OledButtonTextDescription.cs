namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// The texts an OLED button preview shows: two small lines, and one large text that is shown
	/// when the button has no icon.
	/// </summary>
	public class OledButtonTextDescription
	{
		public string Text1;
		public string Text2;
		public string LargeText;

		public OledButtonTextDescription(string text1, string text2)
		{
			Text1 = text1;
			Text2 = text2;
			LargeText = "";
		}
	}
}
