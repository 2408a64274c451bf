using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// One item a function selector offers: a load of a function on a central unit, with the room
	/// and icon of the device when it has them. The text is what the list shows.
	/// </summary>
	public class SortItem
	{
		public int Fnc;
		public int Load;
		public int Room;
		public int Icon;
		public int Centrale;
		public string Text;

		/// <summary>
		/// The device the item stands for, when it was made from one.
		/// </summary>
		public TTDevice Device;

		public SortItem(int fnc, int load, int centrale)
			: this(fnc, load, 0, 0, centrale)
		{
		}

		public SortItem(int fnc, int load, int room, int icon, int centrale)
		{
			Fnc = fnc;
			Load = load;
			Room = room;
			Icon = icon;
			Centrale = centrale;
		}

		public override string ToString()
		{
			return Text ?? Load.ToString();
		}
	}
}
