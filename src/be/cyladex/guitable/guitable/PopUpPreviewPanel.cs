using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// Where the screen opens the pop-up of a GUI button, shown with the button's description; it
	/// can be dragged to another place (mMoving, with the grab point xCor, yCor).
	/// </summary>
	public class PopUpPreviewPanel : Panel, IRenderedControl
	{
		public GuiButton mGuiButton;
		public bool mMoving;
		public int xCor;
		public int yCor;
		private string mText;

		public PopUpPreviewPanel(GuiButton guiButton, string text)
		{
			mGuiButton = guiButton;
			mText = text ?? "";
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = Color.FromArgb(64, 64, 64);
			ForeColor = Color.White;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics, ClientRectangle);
		}

		private void Draw(Graphics g, Rectangle bounds)
		{
			using (SolidBrush back = new SolidBrush(BackColor))
			{
				g.FillRectangle(back, bounds);
			}
			using (Pen pen = new Pen(Color.White))
			{
				g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
			TextRenderer.DrawText(g, mText, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}

		public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
		{
			if (Visible && activeControl != (IRenderedControl)this)
			{
				Draw(g, Bounds);
			}
		}

		public bool CheckPerformClickAtPoint(Point Screenpoint)
		{
			return false;
		}
	}
}
