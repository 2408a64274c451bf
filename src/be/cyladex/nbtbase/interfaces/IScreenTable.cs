using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// A touch screen table that can tell whether the item with an address is visible on the page
	/// of a room.
	/// </summary>
	public interface IScreenTable
	{
		bool GetItemVisibleOnRoom(TTAdres adres, int room);
	}
}
