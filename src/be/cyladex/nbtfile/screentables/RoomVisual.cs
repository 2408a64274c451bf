using be.cyladex.guitable.guitable;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// A room as a generated screen shows it: its page. A change of RoomVisible reaches the page
	/// when the visualiser confirms the changes.
	/// </summary>
	public class RoomVisual
	{
		private readonly GuiPage mPage;

		public string RoomName;
		public bool RoomVisible;

		public RoomVisual(GuiPage page)
		{
			mPage = page;
			RoomName = page.mName;
			RoomVisible = page.mVisible;
		}

		public int GetRoomNr()
		{
			return mPage.GetIndex();
		}

		internal void ConfirmChanges()
		{
			mPage.mVisible = RoomVisible;
		}
	}
}
