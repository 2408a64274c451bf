using System.Drawing;
using System.Windows.Forms;
using be.cyladex.belvevik.usercontrols;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The page of the GUI designer: the page picture on the page colour, a raster of dots every
	/// Interval pixels from (OffsetX, OffsetY) that buttons snap to, and the buttons, labels and
	/// pop-ups drawn into one picture so they show through each other.
	/// </summary>
	public class RasteredImagePanel : RenderPanel
	{
		/// <summary>
		/// Set while the page is filled, so the picture is made once when all is in place.
		/// </summary>
		public bool mInitPanel;
		/// <summary>The type of screen of the GUI shown.</summary>
		public int mTDS;

		private Image mImage;
		private int mInterval = 10;
		private int mOffsetX;
		private int mOffsetY;
		private bool mRasterVisible;

		public Image Image
		{
			get { return mImage; }
			set
			{
				mImage = value;
				Repaint();
			}
		}

		public int Interval
		{
			get { return mInterval; }
			set
			{
				mInterval = value < 1 ? 1 : value;
				Repaint();
			}
		}

		public int OffsetX
		{
			get { return mOffsetX; }
			set
			{
				mOffsetX = value;
				Repaint();
			}
		}

		public int OffsetY
		{
			get { return mOffsetY; }
			set
			{
				mOffsetY = value;
				Repaint();
			}
		}

		public bool RasterVisible
		{
			get { return mRasterVisible; }
			set
			{
				mRasterVisible = value;
				Repaint();
			}
		}

		public void PaintToBitmap()
		{
			PaintToBitmap(null, true);
		}

		public void PaintToBitmap(IRenderedControl activeControl)
		{
			PaintToBitmap(activeControl, true);
		}

		/// <summary>
		/// The active control is left out of the picture. Controls that do not draw themselves
		/// into it (plain labels) only show as themselves.
		/// </summary>
		public override void PaintToBitmap(IRenderedControl sender, bool refresh)
		{
			if (mInitPanel)
			{
				// made at the next paint, when all is in place
				mRenderedImage = null;
				return;
			}
			if (mRenderedImage != null)
				mRenderedImage.Dispose();
			mRenderedImage = new Bitmap(Width < 1 ? 1 : Width, Height < 1 ? 1 : Height);
			using (Graphics g = Graphics.FromImage(mRenderedImage))
			{
				using (SolidBrush back = new SolidBrush(BackColor))
				{
					g.FillRectangle(back, 0, 0, Width, Height);
				}
				if (mImage != null)
				{
					g.DrawImage(mImage, 0, 0, mImage.Width, mImage.Height);
				}
				if (mRasterVisible)
				{
					for (int x = mOffsetX; x < Width; x += mInterval)
					{
						for (int y = mOffsetY; y < Height; y += mInterval)
						{
							mRenderedImage.SetPixel(x, y, Color.Gray);
						}
					}
				}
				// The last control in the list is the one at the back, so it is drawn first.
				for (int i = Controls.Count - 1; i >= 0; i--)
				{
					IRenderedControl rendered = Controls[i] as IRenderedControl;
					if (rendered != null && rendered != sender)
					{
						rendered.PaintToBitmap(g, sender);
					}
				}
			}
			if (refresh)
			{
				Refresh();
			}
		}

		private void Repaint()
		{
			if (IsHandleCreated)
			{
				PaintToBitmap(null, true);
			}
		}
	}
}
