/*
 * Shows a diamond-shaped radio button drawn from a pair of resource images, chosen by an icon
 * number: a plain image when unchecked and a PRESSED image when checked. Only clicks inside a
 * diamond inscribed in the control's bounds are handled here. Clicks outside it are passed to the
 * parent RenderPanel with their screen position, and CheckPerformClickAtPoint tests a screen point
 * handed back to it. When the icon or the checked state changes, the next background paint asks
 * the parent RenderPanel to repaint its bitmap. PaintToBitmap draws the current image into that
 * bitmap at the button's own position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.resources.Resources;
namespace be.cyladex.belvevik.usercontrols
{
    internal class AURUS_TFT_Icon_RadioButton : RadioButton, IRenderedControl
    {
        private static ResourceManager RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);

        /// <summary>
        /// Hit-test diamond. It is built from the first instance that tests a point and then shared
        /// by every instance, so all buttons are treated as having that size.
        /// </summary>
        private static Region R = null;

        private bool mIconChanging;

        private int mIcon;

        /// <summary>
        /// These defaults match Initialize(2), which sizes the control from mOnImage before Icon is
        /// applied.
        /// </summary>
        private Image mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-devices-PRESSED");

        private Image mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-devices");

        private IContainer components;

        public int Icon
        {
            get
            {
                return this.mIcon;
            }
            set
            {
                // There is no equality check and no Refresh here: the flag is set on every
                // assignment, and the new images show on the next paint.
                this.mIconChanging = true;
                this.mIcon = value;
                // Numbers 5 and above load the Favorites-named image pairs; 8 and unknown numbers
                // keep the current images.
                switch (this.mIcon)
                {
                    case 1:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-lights");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-lights-PRESSED");
                        return;
                    case 2:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-devices");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-devices-PRESSED");
                        return;
                    case 3:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-moods");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-moods-PRESSED");
                        return;
                    case 4:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-motors");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Home-motors-PRESSED");
                        return;
                    case 5:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-sensors");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-sensors-PRESSED");
                        return;
                    case 6:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-audio");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-audio-PRESSED");
                        return;
                    case 7:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-camera");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-camera-PRESSED");
                        return;
                    case 8:
                        break;
                    case 9:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-clocks");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-clocks-PRESSED");
                        return;
                    case 10:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-thermostat");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-thermostat-PRESSED");
                        return;
                    case 11:
                        this.mOffImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-energybalance");
                        this.mOnImage = (Image)AURUS_TFT_Icon_RadioButton.RsmPic.GetObject("Favorites-energybalance-PRESSED");
                        return;
                    default:
                        return;
                }
            }
        }

        public AURUS_TFT_Icon_RadioButton()
        {
            this.Initialize(2);
        }

        private void Initialize(int icon)
        {
            this.InitializeComponent();
            // The size comes from the default PRESSED devices image, read before the Icon
            // assignment changes the images.
            base.Height = this.mOnImage.Height;
            base.Width = this.mOnImage.Width;
            this.BackColor = Color.Transparent;
            this.Icon = icon;
            base.CheckedChanged += new EventHandler(this.AURUS_TFT_Icon_RadioButton_CheckedChanged);
        }

        private void AURUS_TFT_Icon_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Checking or unchecking switches between the two images, so the parent bitmap is
            // rebuilt as well.
            this.mIconChanging = true;
            base.Refresh();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Inside the diamond the click is processed normally. Otherwise base handling is
            // skipped, and the point, converted to screen coordinates, goes to the parent
            // RenderPanel along with this control.
            if (this.CheckPerformClickAtLocalPoint(e.Location))
            {
                base.OnMouseClick(e);
                return;
            }
            ((RenderPanel)this.Parent).PerformClickAtPoint(this, base.PointToScreen(e.Location));
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Ignores the proposed size and always asks for the unchecked image's size.
            return new Size(this.mOffImage.Width, this.mOffImage.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears to transparent, lets OnPaintBackground rebuild the parent bitmap if needed,
            // then draws the image for the current Checked state at the origin.
            e.Graphics.Clear(Color.Transparent);
            this.OnPaintBackground(e);
            this.DrawImages(e.Graphics, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.mIconChanging)
            {
                // Reset before the call so each icon or checked change costs one parent repaint.
                // The cast requires the parent to be a RenderPanel.
                this.mIconChanging = false;
                ((RenderPanel)this.Parent).PaintToBitmap(null, true);
            }
            base.OnPaintBackground(e);
        }

        public void DrawImages(Graphics g, int x, int y)
        {
            if (base.Checked)
            {
                g.DrawImage(this.mOnImage, new Point(x, y));
                return;
            }
            g.DrawImage(this.mOffImage, new Point(x, y));
        }

        public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
        {
            // Draws into the caller's graphics at Left and Top rather than at the origin.
            this.DrawImages(g, base.Left, base.Top);
        }

        public bool CheckPerformClickAtPoint(Point Screenpoint)
        {
            // The screen point is converted to client coordinates for the diamond test, and
            // PerformClick raises Click on this button. The result is false in every case.
            if (this.CheckPerformClickAtLocalPoint(base.PointToClient(Screenpoint)))
            {
                base.PerformClick();
            }
            return false;
        }

        private bool CheckPerformClickAtLocalPoint(Point point)
        {
            // The vertices are mid-left, bottom-middle, mid-right and top-middle. For a 100 x 60
            // button they are (0,30), (50,60), (100,30) and (50,0), so (50,30) is inside and the
            // corner (5,5) is not.
            if (AURUS_TFT_Icon_RadioButton.R == null)
            {
                GraphicsPath graphicsPath = new GraphicsPath();
                graphicsPath.AddLine(new Point(0, base.Height / 2), new Point(base.Width / 2, base.Height));
                graphicsPath.AddLine(new Point(base.Width / 2, base.Height), new Point(base.Width, base.Height / 2));
                graphicsPath.AddLine(new Point(base.Width, base.Height / 2), new Point(base.Width / 2, 0));
                graphicsPath.AddLine(new Point(base.Width / 2, 0), new Point(0, base.Height / 2));
                AURUS_TFT_Icon_RadioButton.R = new Region(graphicsPath);
            }
            return AURUS_TFT_Icon_RadioButton.R.IsVisible(point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container and, when AutoSize is on, sizes the control to the
        /// unchecked image; Initialize then sets the size from the checked image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            if (base.AutoSize)
            {
                base.Width = this.mOffImage.Width;
                base.Height = this.mOffImage.Height;
            }
        }
    }
}
