using be.cyladex.guitable.guitable;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// A room of a generated GUI, that is one of its pages. Whether it is shown is set here and
	/// goes to the page with ScreenVisualiser.ConfirmChanges.
	/// </summary>
	public class RoomVisual
	{
		private readonly GuiPage mPage;

		public RoomVisual(GuiPage page)
		{
			mPage = page;
			RoomName = page.mName;
			RoomVisible = page.mVisible;
		}

		public string RoomName { get; private set; }

		public bool RoomVisible { get; set; }

		public int GetRoomNr()
		{
			return mPage.GetIndex();
		}

		internal void Apply()
		{
			mPage.mVisible = RoomVisible;
		}

		public override string ToString()
		{
			return RoomName;
		}
	}
}
