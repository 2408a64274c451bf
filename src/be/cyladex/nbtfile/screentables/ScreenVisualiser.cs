using System.Collections.Generic;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// The view of a generated screen table (after ScreenBuilder.CheckScreenTable): its rooms, and
	/// the items of the selected room with the selected icon (eGuiIcon; NoIcon shows all), in the
	/// order the screen lists them. Items are placed, hidden and given options here.
	/// </summary>
	public class ScreenVisualiser
	{
		private readonly DoipTable mTable;
		private DoipGuiTable mGui;
		private List<RoomVisual> mRooms = new List<RoomVisual>();
		private int mRoomNr;

		public int Icon;

		public ScreenVisualiser(DoipTable table)
		{
			mTable = table;
		}

		public void init(DoipGuiTable gui)
		{
			mGui = gui;
			mRooms = new List<RoomVisual>();
			foreach (GuiPage page in gui.mPages)
			{
				mRooms.Add(new RoomVisual(page));
			}
			mRooms.Sort((a, b) => a.GetRoomNr().CompareTo(b.GetRoomNr()));
		}

		public List<RoomVisual> Rooms
		{
			get { return mRooms; }
		}

		public void SetRoom(int roomNr)
		{
			mRoomNr = roomNr;
		}

		public List<ItemVisual> Items
		{
			get
			{
				List<ItemVisual> items = new List<ItemVisual>();
				GuiPage page = GetPage();
				if (page != null)
				{
					foreach (GuiButton button in page.mItems)
					{
						if (Icon == (int)eGuiIcon.NoIcon || button.mIcon == Icon)
						{
							items.Add(new ItemVisual(button));
						}
					}
				}
				return items;
			}
		}

		/// <summary>
		/// Writes the visibility of the rooms to their pages.
		/// </summary>
		public void ConfirmChanges()
		{
			foreach (RoomVisual room in mRooms)
			{
				room.ConfirmChanges();
			}
		}

		/// <summary>
		/// The row of the item among the shown items of the room, -1 when it is not shown.
		/// </summary>
		public int GetIndexForAddress(TTAdres adres)
		{
			return GetShownItems().FindIndex(item => IsItemOf(item, adres));
		}

		/// <summary>
		/// Shows the item of the room in the given row of the shown items.
		/// </summary>
		public void SetIndexForAdres(TTAdres adres, int row)
		{
			ItemVisual moved = GetItem(adres);
			if (moved == null)
			{
				return;
			}
			List<ItemVisual> shown = GetShownItems();
			shown.RemoveAll(item => item.mButton == moved.mButton);
			List<GuiButton> buttons = GetPage().mItems;
			buttons.Remove(moved.mButton);
			if (row < shown.Count)
			{
				buttons.Insert(buttons.IndexOf(shown[row < 0 ? 0 : row].mButton), moved.mButton);
			}
			else
			{
				buttons.Add(moved.mButton);
			}
			moved.Visible = true;
		}

		/// <summary>
		/// Hides the item of the room; it stays listed to be placed again.
		/// </summary>
		public void RemoveItemForAdres(TTAdres adres)
		{
			ItemVisual item = GetItem(adres);
			if (item != null)
			{
				item.Visible = false;
			}
		}

		public void SetOptionsForAdres(TTAdres adres, bool readOnly, int pwdProtect)
		{
			ItemVisual item = GetItem(adres);
			if (item != null)
			{
				item.ReadOnly = readOnly;
				item.PwdProtect = pwdProtect;
			}
		}

		private GuiPage GetPage()
		{
			return mGui == null ? null : mGui.mPages.Find(page => page.GetIndex() == mRoomNr);
		}

		private ItemVisual GetItem(TTAdres adres)
		{
			GuiPage page = GetPage();
			GuiButton button = page == null ? null : page.mItems.Find(b => b.mFncSet.AddresEquals(adres.Centrale, adres.mFnc, adres.mNr));
			return button == null ? null : new ItemVisual(button);
		}

		private List<ItemVisual> GetShownItems()
		{
			return Items.FindAll(item => item.Visible);
		}

		private static bool IsItemOf(ItemVisual item, TTAdres adres)
		{
			return item.mButton.mFncSet.AddresEquals(adres.Centrale, adres.mFnc, adres.mNr);
		}
	}
}
