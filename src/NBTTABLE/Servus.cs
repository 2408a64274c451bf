using System.Collections.Generic;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
	/// <summary>
	/// The screen of a Servus panel (the SERVUS, SVC and SE inputs): which rooms it shows, and per
	/// icon and room the functions behind that icon. The table keeps one per panel, under the
	/// panel's interface key; the file is servus&lt;key&gt;.txt.
	/// </summary>
	public class Servus : TTObject
	{
		public const int MAX_ROOMS = 64;
		public const int MAX_ICONS = 128;
		public const int MAX_ITEMS = 8;

		/// <summary>
		/// A fixed-size list of functions: slot i holds fnc[i], load[i], mCen[i] and options[i];
		/// count is the number of slots in use.
		/// </summary>
		public class ServusList
		{
			public int count;
			public int[] fnc;
			public int[] load;
			public int[] mCen;
			public int[] options;

			public ServusList(int size)
			{
				fnc = new int[size];
				load = new int[size];
				mCen = new int[size];
				options = new int[size];
			}

			public ServusList Clone()
			{
				ServusList copy = new ServusList(fnc.Length);
				copy.count = count;
				fnc.CopyTo(copy.fnc, 0);
				load.CopyTo(copy.load, 0);
				mCen.CopyTo(copy.mCen, 0);
				options.CopyTo(copy.options, 0);
				return copy;
			}

			/// <summary>
			/// Drops slot index and moves the later slots up one place.
			/// </summary>
			internal void RemoveAt(int index)
			{
				for (int i = index; i < count - 1; i++)
				{
					fnc[i] = fnc[i + 1];
					load[i] = load[i + 1];
					mCen[i] = mCen[i + 1];
					options[i] = options[i + 1];
				}
				count--;
				fnc[count] = 0;
				load[count] = 0;
				mCen[count] = 0;
				options[count] = 0;
			}
		}

		/// <summary>
		/// The rooms on the panel, one slot per room, with function ICON and the room key as load.
		/// </summary>
		public ServusList rooms;

		/// <summary>
		/// icons[icon, room - 1] lists the functions shown behind that icon in that room.
		/// </summary>
		public ServusList[,] icons;

		public SortedList<int, int> mSettings;

		/// <summary>
		/// The firmware version the panel last reported; 0 until it has been seen on the bus.
		/// </summary>
		public int version;

		/// <summary>
		/// The interface kind of the panel, set by CheckServusList.
		/// </summary>
		public int mKind;

		public Servus()
			: base("")
		{
			rooms = new ServusList(MAX_ROOMS);
			icons = new ServusList[MAX_ICONS, MAX_ROOMS];
			for (int x = 0; x < MAX_ICONS; x++)
			{
				for (int y = 0; y < MAX_ROOMS; y++)
				{
					icons[x, y] = new ServusList(MAX_ITEMS);
				}
			}
			mSettings = new SortedList<int, int>();
		}

		/// <summary>
		/// Brings the room list in line with the table: a new panel gets every room of the table
		/// but the dummy room; on an existing panel rooms that left the table are dropped, with
		/// their icons, and rooms added since are appended.
		/// </summary>
		public void CheckServusList(bool isNew, DoipTable table, int kind)
		{
			mKind = kind;
			if (!isNew)
			{
				for (int i = rooms.count - 1; i >= 0; i--)
				{
					if (rooms.fnc[i] == (int)Functions.ICON && !table.rooms.ContainsKey(rooms.load[i]))
					{
						int room = rooms.load[i];
						if (room > 0 && room <= MAX_ROOMS)
						{
							for (int x = 0; x < MAX_ICONS; x++)
							{
								icons[x, room - 1] = new ServusList(MAX_ITEMS);
							}
						}
						rooms.RemoveAt(i);
					}
				}
			}
			foreach (KeyValuePair<int, Room> room in table.rooms)
			{
				if (room.Key <= 0 || room.Key > MAX_ROOMS || room.Value.IsDummyRoom || rooms.count >= MAX_ROOMS)
				{
					continue;
				}
				bool present = false;
				for (int i = 0; i < rooms.count; i++)
				{
					if (rooms.fnc[i] == (int)Functions.ICON && rooms.load[i] == room.Key)
					{
						present = true;
						break;
					}
				}
				if (!present)
				{
					rooms.fnc[rooms.count] = (int)Functions.ICON;
					rooms.load[rooms.count] = room.Key;
					rooms.options[rooms.count] = 0;
					rooms.count++;
				}
			}
		}

		public Servus Clone()
		{
			Servus copy = new Servus();
			copy.Name = Name;
			copy.mCentrale = mCentrale;
			copy.version = version;
			copy.mKind = mKind;
			copy.rooms = rooms.Clone();
			for (int x = 0; x < MAX_ICONS; x++)
			{
				for (int y = 0; y < MAX_ROOMS; y++)
				{
					copy.icons[x, y] = icons[x, y].Clone();
				}
			}
			foreach (KeyValuePair<int, int> setting in mSettings)
			{
				copy.mSettings.Add(setting.Key, setting.Value);
			}
			return copy;
		}

		protected override TTObject CopyObject()
		{
			return Clone();
		}
	}
}
