using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// The OK and Cancel buttons of a dialog, right-aligned in the panel. The dialog hooks up
	/// their Click events and makes them its AcceptButton and CancelButton; without Cancel the OK
	/// button takes its place.
	/// </summary>
	public class OKCancelPanel : UserControl
	{
		private const int BUTTON_GAP = 6;

		private Button mOKButton;
		private Button mCancelButton;
		private bool mCancelVisible = true;

		public OKCancelPanel()
		{
			mOKButton = new Button();
			mCancelButton = new Button();
			SuspendLayout();
			mOKButton.Name = "btnOK";
			mOKButton.Size = new Size(75, 23);
			mOKButton.TabIndex = 0;
			mOKButton.Text = "OK";
			mOKButton.UseVisualStyleBackColor = true;
			mCancelButton.Name = "btnCancel";
			mCancelButton.Size = new Size(75, 23);
			mCancelButton.TabIndex = 1;
			mCancelButton.Text = "Cancel";
			mCancelButton.UseVisualStyleBackColor = true;
			mCancelButton.VisibleChanged += (sender, e) => PerformLayout();
			Controls.Add(mOKButton);
			Controls.Add(mCancelButton);
			Name = "OKCancelPanel";
			Size = new Size(170, 30);
			ResumeLayout(false);
		}

		[Browsable(false)]
		public Button OKButton
		{
			get
			{
				return mOKButton;
			}
		}

		[Browsable(false)]
		public Button CancelButton
		{
			get
			{
				return mCancelButton;
			}
		}

		public bool CancelVisible
		{
			get
			{
				return GetCancelShown();
			}
			set
			{
				mCancelVisible = value;
				mCancelButton.Visible = value;
			}
		}

		public string OKButtonText
		{
			get
			{
				return mOKButton.Text;
			}
			set
			{
				mOKButton.Text = value;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int right = ClientSize.Width - BUTTON_GAP;
			int top = (ClientSize.Height - mOKButton.Height) / 2;
			if (GetCancelShown())
			{
				mCancelButton.Location = new Point(right - mCancelButton.Width, top);
				right = mCancelButton.Left - BUTTON_GAP;
			}
			mOKButton.Location = new Point(right - mOKButton.Width, top);
		}

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			PerformLayout();
		}

		/// <summary>
		/// A button reads as hidden while the panel is not shown, so until then the value last given
		/// to CancelVisible counts.
		/// </summary>
		private bool GetCancelShown()
		{
			return Visible ? mCancelButton.Visible : mCancelVisible;
		}
	}
}
