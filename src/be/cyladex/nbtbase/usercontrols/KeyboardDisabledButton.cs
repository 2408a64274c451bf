using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// A button that takes no focus and ignores the keyboard, so that keys such as Space reach the
	/// form, which gives them a meaning of its own. It is clicked with the mouse.
	/// </summary>
	public class KeyboardDisabledButton : Button
	{
		public KeyboardDisabledButton()
		{
			SetStyle(ControlStyles.Selectable, false);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			e.Handled = true;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			e.Handled = true;
		}
	}
}
