/*
 * Builds one composed bitmap for the panel: the background image plus each child's drawing, stored
 * in the inherited mRenderedImage. The constructor sizes the panel to that background, and
 * PaintToBitmap rebuilds the whole picture on each call by asking every child, through
 * IRenderedControl, to draw itself in panel coordinates. A favourite child calls it from its
 * background paint after an icon change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.resources.Resources;
namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// Panel sized to its background image. It composes itself and all its children into
    /// mRenderedImage.
    /// </summary>
    public class AURUS_TFT_Favorites : RenderPanel
    {
        private static ResourceManager RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);

        private Image mImage = (Image)AURUS_TFT_Favorites.RsmPic.GetObject("Favorites");

        private IContainer components;

        public AURUS_TFT_Favorites()
        {
            this.InitializeComponent();
            // The size comes from the background image, so the bitmap built in PaintToBitmap
            // covers it exactly.
            base.Width = this.mImage.Width;
            base.Height = this.mImage.Height;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Rebuilds the bitmap on every call: background first, then every child except sender.
        /// Every child must implement IRenderedControl, or the cast throws.
        /// </summary>
        public override void PaintToBitmap(IRenderedControl sender, bool refresh)
        {
            // The old bitmap is disposed before being replaced, so repeated rebuilds do not keep
            // earlier images alive.
            if (this.mRenderedImage != null)
                this.mRenderedImage.Dispose();
            this.mRenderedImage = new Bitmap(base.Width, base.Height);
            Graphics graphics = Graphics.FromImage(this.mRenderedImage);
            graphics.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, base.Width, base.Height));
            if (this.mImage != null)
            {
                graphics.DrawImageUnscaled(this.mImage, 0, 0);
            }
            foreach (Control control in base.Controls)
            {
                // A null sender, as a favourite passes, matches no child, so every child is drawn.
                if (control != sender)
                {
                    ((IRenderedControl)control).PaintToBitmap(graphics, sender);
                }
            }
            // With refresh false, the caller decides when to repaint.
            if (refresh)
            {
                base.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
