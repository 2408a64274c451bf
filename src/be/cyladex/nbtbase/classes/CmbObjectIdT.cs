namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// A list item that carries an id of its own and the object it stands for.
	/// </summary>
	public class CmbObjectIdT<TId, T> : CmbObject
	{
		private TId mId;
		private T mDataObject;

		public CmbObjectIdT(int index, string text, TId id, T dataObject)
			: base(index, text)
		{
			mId = id;
			mDataObject = dataObject;
		}

		public TId Id
		{
			get
			{
				return mId;
			}
		}

		public T DataObject
		{
			get
			{
				return mDataObject;
			}
		}
	}
}
