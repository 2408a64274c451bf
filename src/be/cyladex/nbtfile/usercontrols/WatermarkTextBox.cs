using System;
using System.Windows.Forms;

namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// A text box without border that shows an info text (a hint) while it is empty and has no
	/// focus. GetText gives what was typed, never the hint; a password box hides its text but not
	/// its hint.
	/// </summary>
	public class WatermarkTextBox : TextBox
	{
		private string mInfoText = "";
		private bool mUsePasswordChar;
		private bool mShowingInfo;

		public WatermarkTextBox()
		{
			BorderStyle = BorderStyle.None;
			ShowInfo();
		}

		public string GetInfoText()
		{
			return mInfoText;
		}

		public void SetInfoText(string infoText)
		{
			mInfoText = infoText ?? "";
			if (mShowingInfo)
			{
				base.Text = mInfoText;
			}
			else if (!Focused && base.Text.Length == 0)
			{
				ShowInfo();
			}
		}

		public bool GetPasswordChar()
		{
			return mUsePasswordChar;
		}

		public void SetPasswordChar(bool usePasswordChar)
		{
			mUsePasswordChar = usePasswordChar;
			UseSystemPasswordChar = usePasswordChar && !mShowingInfo;
		}

		public string GetText()
		{
			return mShowingInfo ? "" : base.Text;
		}

		public void SetText(string text)
		{
			if (string.IsNullOrEmpty(text) && !Focused)
			{
				ShowInfo();
			}
			else
			{
				HideInfo();
				base.Text = text ?? "";
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			HideInfo();
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (base.Text.Length == 0)
			{
				ShowInfo();
			}
			base.OnLeave(e);
		}

		private void ShowInfo()
		{
			mShowingInfo = true;
			UseSystemPasswordChar = false;
			base.Text = mInfoText;
		}

		private void HideInfo()
		{
			if (mShowingInfo)
			{
				mShowingInfo = false;
				base.Text = "";
				UseSystemPasswordChar = mUsePasswordChar;
			}
		}
	}
}
