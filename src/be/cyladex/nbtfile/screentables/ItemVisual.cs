using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// A device as a generated screen shows it in a room: the button the screen builder made for
	/// it on the room's page, whose visibility and options it reads and sets.
	/// </summary>
	public class ItemVisual
	{
		internal readonly GuiButton mButton;

		public ItemVisual(GuiButton button)
		{
			mButton = button;
		}

		public TTAdres GetAdres()
		{
			return mButton.mFncSet.GetTTAdres();
		}

		public string ItemName
		{
			get { return mButton.mDisplayName; }
		}

		public string ItemToolTip
		{
			get { return mButton.mToolTip; }
		}

		public bool Visible
		{
			get { return mButton.GetVisible(); }
			set { mButton.SetVisible(value); }
		}

		public bool ReadOnly
		{
			get { return mButton.mReadOnly; }
			set { mButton.mReadOnly = value; }
		}

		public int PwdProtect
		{
			get { return mButton.GetProtectionID(); }
			set { mButton.SetProtectionID(value); }
		}
	}
}
