namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// A list item with a key: combo boxes, list boxes and up-down controls show its text and the
	/// code reads back its Index (a function number, an address hash code, a list code, ...).
	/// </summary>
	public class CmbObject
	{
		private int mIndex;
		private string mText;

		public CmbObject(int index, string text)
		{
			mIndex = index;
			mText = text;
		}

		/// <summary>
		/// The key of the item, not its position in the list.
		/// </summary>
		public int Index
		{
			get
			{
				return mIndex;
			}
		}

		public override string ToString()
		{
			return mText;
		}
	}
}
