/*
 * Paints a given image stretched over the control at half its opacity, either on screen through
 * OnPaint within ClientRectangle or into a caller's Graphics through PaintToBitmap at Bounds.
 * SetImage sets the image and the size and then repaints, and SetMouse stores the grip point in
 * mMouse.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The half transparent picture of the item that is dragged over the GUI designer's page. The
	/// mouse point is where the item is held.
	/// </summary>
	public class GuiDragButton : Control, IRenderedControl
	{
		private Form mOwner;
		private Control mPanel;
		private Image mImage;
		private Point mMouse;

		public GuiDragButton(Form owner, Control panel)
		{
			mOwner = owner;
			mPanel = panel;
			// These styles let OnPaint draw the whole control itself, double-buffered, over a
			// transparent back colour.
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = Color.Transparent;
		}

		public void SetImage(Image image, Size size)
		{
			mImage = image;
			Size = size;
			Invalidate();
		}

		public void SetMouse(int x, int y)
		{
			mMouse = new Point(x, y);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DrawImage(e.Graphics, ClientRectangle);
		}

		private void DrawImage(Graphics g, Rectangle bounds)
		{
			if (mImage == null)
			{
				return;
			}
			ColorMatrix matrix = new ColorMatrix();
			// Matrix33 scales the alpha channel, so a pixel with alpha 200 is drawn with alpha
			// 100, and a fully opaque image comes out half transparent.
			matrix.Matrix33 = 0.5f;
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(matrix);
				g.DrawImage(mImage, bounds, 0, 0, mImage.Width, mImage.Height, GraphicsUnit.Pixel, attributes);
			}
		}

		public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
		{
			if (Visible)
			{
				DrawImage(g, Bounds);
			}
		}

		public bool CheckPerformClickAtPoint(Point Screenpoint)
		{
			return false;
		}
	}
}
