using System.Collections.Generic;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// The view the designer has on a generated GUI (see ScreenBuilder): its rooms, and the items
	/// of the chosen room (SetRoom) of the chosen kind (Icon, an eGuiIcon; NoIcon for all) in the
	/// order the screen lists them. The items work on the GUI's buttons directly; a change of the
	/// rooms shown is kept in the RoomVisuals until ConfirmChanges.
	/// </summary>
	public class ScreenVisualiser
	{
		private readonly DoipTable mTable;
		private DoipGuiTable mGui;
		private GuiPage mPage;
		private List<RoomVisual> mRooms = new List<RoomVisual>();

		public int Icon;

		public ScreenVisualiser(DoipTable table)
		{
			mTable = table;
		}

		public void init(DoipGuiTable gui)
		{
			mGui = gui;
			mPage = null;
			mRooms = new List<RoomVisual>();
			foreach (GuiPage page in gui.mPages)
			{
				mRooms.Add(new RoomVisual(page));
			}
		}

		public List<RoomVisual> Rooms
		{
			get { return mRooms; }
		}

		public void SetRoom(int roomNr)
		{
			mPage = null;
			foreach (GuiPage page in mGui.mPages)
			{
				if (page.GetIndex() == roomNr)
				{
					mPage = page;
					break;
				}
			}
		}

		/// <summary>
		/// The items of the room, shown or not; the screen shows the shown ones in this order.
		/// </summary>
		public List<ItemVisual> Items
		{
			get
			{
				List<ItemVisual> items = new List<ItemVisual>();
				if (mPage == null)
				{
					return items;
				}
				foreach (GuiButton button in mPage.mItems)
				{
					if (button.mFncSet.mFnc != (byte)eISGUIFnc.Miscellaneous && (Icon == (int)eGuiIcon.NoIcon || button.mIcon == Icon))
					{
						items.Add(new ItemVisual(button));
					}
				}
				return items;
			}
		}

		/// <summary>
		/// The row of the item among the shown ones; an item that is not shown comes after them.
		/// </summary>
		public int GetIndexForAddress(TTAdres adres)
		{
			List<GuiButton> shown = GetShownButtons(null);
			GuiButton button = FindButton(adres);
			return button != null && shown.Contains(button) ? shown.IndexOf(button) : shown.Count;
		}

		/// <summary>
		/// Shows the item of the room at the given row of the shown items.
		/// </summary>
		public void SetIndexForAdres(TTAdres adres, int row)
		{
			GuiButton button = FindButton(adres);
			if (button == null)
			{
				return;
			}
			List<GuiButton> shown = GetShownButtons(button);
			mPage.mItems.Remove(button);
			button.SetVisible(true);
			if (row < 0)
			{
				row = 0;
			}
			int index = mPage.mItems.Count;
			if (row < shown.Count)
			{
				index = mPage.mItems.IndexOf(shown[row]);
			}
			else if (shown.Count > 0)
			{
				index = mPage.mItems.IndexOf(shown[shown.Count - 1]) + 1;
			}
			mPage.mItems.Insert(index, button);
		}

		/// <summary>
		/// The item stays in the room but is no longer shown.
		/// </summary>
		public void RemoveItemForAdres(TTAdres adres)
		{
			GuiButton button = FindButton(adres);
			if (button != null)
			{
				button.SetVisible(false);
			}
		}

		public void SetOptionsForAdres(TTAdres adres, bool readOnly, int protectionID)
		{
			GuiButton button = FindButton(adres);
			if (button != null)
			{
				button.mReadOnly = readOnly;
				button.SetProtectionID(protectionID);
			}
		}

		/// <summary>
		/// Shows and hides the rooms as their RoomVisuals say.
		/// </summary>
		public void ConfirmChanges()
		{
			foreach (RoomVisual room in mRooms)
			{
				room.Apply();
			}
		}

		private GuiButton FindButton(TTAdres adres)
		{
			if (mPage == null)
			{
				return null;
			}
			return mPage.mItems.Find(button => button.mFncSet.AddresEquals(adres.Centrale, adres.mFnc, adres.mNr));
		}

		private List<GuiButton> GetShownButtons(GuiButton except)
		{
			List<GuiButton> shown = new List<GuiButton>();
			foreach (ItemVisual item in Items)
			{
				if (item.Visible && item.Button != except)
				{
					shown.Add(item.Button);
				}
			}
			return shown;
		}
	}
}
