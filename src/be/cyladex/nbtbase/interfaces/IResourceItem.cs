namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// An item whose text is looked up in the resources under its translation id.
	/// </summary>
	public interface IResourceItem
	{
		string TranslationId { get; }
	}
}
