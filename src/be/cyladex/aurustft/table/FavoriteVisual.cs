namespace be.cyladex.aurustft.table
{
	/// <summary>
	/// A favourite of a touch screen as its editor shows it: the kind of item (its icon), the
	/// text, and whether the text may be changed.
	/// </summary>
	public class FavoriteVisual
	{
		public int mIcon;
		public string mText;
		public bool mReadOnly;

		public FavoriteVisual(int icon, string text, bool readOnly)
		{
			mIcon = icon;
			mText = text;
			mReadOnly = readOnly;
		}
	}
}
