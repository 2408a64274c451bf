using System.Drawing;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;

namespace be.cyladex.belvevik.usercontrols
{
    public class RenderPanel : Panel
    {
        protected Bitmap mRenderedImage = null;

        public RenderPanel()
        {
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Create and draw work area bitmap first time through
            Graphics g = e.Graphics;

            // The bitmap is rebuilt only when it is missing or no longer matches the panel size.
            // Setting mRenderedImage to null forces a rebuild on the next paint.
            if (mRenderedImage == null ||
                mRenderedImage.Width != Width ||
                mRenderedImage.Height != Height)
            {
                PaintToBitmap(null, false);
            }

            base.OnPaint(e);

            // Draw Image to paint area
            if (mRenderedImage != null)
                g.DrawImageUnscaled(mRenderedImage, 0, 0);
        }

        public virtual void PaintToBitmap(IRenderedControl sender, bool refresh)
        {
            // Create empty image the size of the render area
            if (mRenderedImage != null)
                mRenderedImage.Dispose();
            mRenderedImage = new Bitmap(Width, Height);

            // Get a renderer from the image
            Graphics g = Graphics.FromImage(mRenderedImage);

            g.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, Width, Height));

            // Foreach control that we have under our render control, paint them
            foreach (Control c in Controls)
            {
                // The control that asked for the repaint is left out of the composite. Every child
                // must implement IRenderedControl, or the cast throws InvalidCastException.
                if (c != sender)
                    ((IRenderedControl)c).PaintToBitmap(g, sender);
            }
            if (refresh)
            {
                // Refresh paints at once. The bitmap built above already matches the size, so
                // OnPaint only copies it.
                this.Refresh();
            }
        }

        internal void PerformClickAtPoint(IRenderedControl sender, Point point)
        {
            // Pass the click to the first control under our render control that handles it
            foreach (Control c in Controls)
            {
                // Stops at the first child that reports it handled the click, so Controls order
                // decides which child wins.
                if (c != sender)
                    if (((IRenderedControl)c).CheckPerformClickAtPoint(point))
                        break;
            }
        }
    }
}
