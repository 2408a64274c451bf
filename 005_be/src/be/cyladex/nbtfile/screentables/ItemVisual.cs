using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.screentables
{
	/// <summary>
	/// An item of a room of a generated GUI: the device a button of the room's page operates, and
	/// how the screen shows it. Changes go to the button at once.
	/// </summary>
	public class ItemVisual
	{
		internal readonly GuiButton Button;

		public ItemVisual(GuiButton button)
		{
			Button = button;
		}

		public TTAdres GetAdres()
		{
			return Button.mFncSet.GetTTAdres();
		}

		public string ItemName
		{
			get { return Button.mDisplayName; }
		}

		public string ItemToolTip
		{
			get { return Button.mToolTip; }
		}

		public bool Visible
		{
			get { return Button.GetVisible(); }
			set { Button.SetVisible(value); }
		}

		public bool ReadOnly
		{
			get { return Button.mReadOnly; }
			set { Button.mReadOnly = value; }
		}

		public int PwdProtect
		{
			get { return Button.GetProtectionID(); }
			set { Button.SetProtectionID(value); }
		}

		public override string ToString()
		{
			return ItemName;
		}
	}
}
