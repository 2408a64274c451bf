using System.Resources;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// A list item for an object with a translation id: it shows the text that the resource
	/// manager holds for that id, or the given text where it holds none.
	/// </summary>
	public class ResourceCmbObjectT<T> : CmbObject where T : IResourceItem
	{
		private T mDataObject;
		private ResourceManager mResourceManager;

		public ResourceCmbObjectT(int index, string text, T dataObject, ResourceManager resourceManager)
			: base(index, text)
		{
			mDataObject = dataObject;
			mResourceManager = resourceManager;
		}

		public T DataObject
		{
			get
			{
				return mDataObject;
			}
		}

		public override string ToString()
		{
			string translated = null;
			if (mDataObject != null && mResourceManager != null && !string.IsNullOrEmpty(mDataObject.TranslationId))
			{
				translated = mResourceManager.GetString(mDataObject.TranslationId);
			}
			return string.IsNullOrEmpty(translated) ? base.ToString() : translated;
		}
	}
}
