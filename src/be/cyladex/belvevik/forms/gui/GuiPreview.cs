/*
 * Draws a scaled preview of a GUI layout: positions are worked out in a logical GUI space
 * (1024×768 by default) and mapped onto the control's real pixel size. Each setter stores its
 * value and calls Recalculate. Recalculate rebuilds the overlay list for the chosen skin, places
 * the background image at the top-left of the free content area, then calls Refresh. OnPaint draws
 * the background image first and the skin overlays on top of it. Until a skin other than -1 is
 * set, Recalculate does nothing, so mImageRect stays empty and there are no overlays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Drawing2D;

namespace be.cyladex.belvevik.forms.gui
{
    public class GuiPreview : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Logical GUI size. Every coordinate passed to CalculateRectangle is in this space and is
        /// divided by these values when scaled.
        /// </summary>
        private int mGuiWidth = 1024;
        private int mGuiHeight = 768;

        private Image mImage;
        private Rectangle mImageRect;

        private bool mFullScreen;
        private bool mControlTower;

        private ResourceManager mRsmPic;

        private List<ImageRectangle> mRectangles = new List<ImageRectangle>();

        /// <summary>
        /// -1 means no skin is chosen. Recalculate returns at once while this holds.
        /// </summary>
        private int mSkin = -1;

        public GuiPreview()
        {
            InitializeComponent();

            this.mRsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

            this.BackColor = Color.White;
        }

        public void SetFullScreen(bool fullScreen)
        {
            mFullScreen = fullScreen;
            Recalculate();
        }

        public void SetBackgroundColor(Color c)
        {
            this.BackColor = c;
            this.Refresh();
        }

        public void SetBackgroundImage(Image img)
        {
            this.mImage = img;
            Recalculate();
        }

        public void SetSkin(int skin)
        {
            mSkin = skin;
            Recalculate();
        }

        public void SetGuiSize(int width, int height)
        {
            mGuiWidth = width;
            mGuiHeight = height;
            Recalculate();
        }

        public void SetControlTower(bool ct)
        {
            mControlTower = ct;
            Recalculate();
        }

        private void Recalculate()
        {
            if ((int)this.mSkin == -1)
                return;

            this.mRectangles.Clear();
            // y1 and num1 become the top and left of the background image, and y2 is the vertical
            // offset of everything below the full-screen bar.
            int y1 = 0;
            int num1 = 0;
            int y2 = 0;
            switch (this.mSkin)
            {
                // Skin 1 has a 45-high rooms strip across the top and a 65-wide icon column on the
                // left, so the background starts at (67, 55). In full screen, a 24-high bar is
                // added and everything moves down 24, putting the background at (67, 79).
                case 1:
                    y1 = 55;
                    num1 = 67;
                    if (this.mFullScreen)
                    {
                        y2 = 24;
                        y1 = 79;
                        Rectangle fullScreenRect1 = this.CalculateRectangle(0, 0, this.mGuiWidth, 24);
                        this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_CL_FS"), fullScreenRect1));
                    }
                    Rectangle roomsRectCl = this.CalculateRectangle(0, y2, this.mGuiWidth, 45);
                    this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_CL_ROOMS"), roomsRectCl));
                    // The icon column fills the remaining height. For example, 768 in full screen
                    // gives 768 - 69 = 699.
                    Rectangle iconsRectCl = this.CalculateRectangle(0, y2 + 45, 65, this.mGuiHeight - (y2 + 45));
                    this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_CL_ICONS"), iconsRectCl));
                    break;
                // Skin 2 puts the background at x 0, or at x 300 when the control-tower alarms
                // panel is shown. It is at y 45, or y 69 in full screen. The icons are a 180×180
                // square in the bottom-right corner.
                case 2:
                    y1 = 45;
                    if (this.mFullScreen)
                    {
                        y2 = 24;
                        y1 = 69;
                        Rectangle fullScreenRect2 = this.CalculateRectangle(0, 0, this.mGuiWidth, 24);
                        this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_SB_FS"), fullScreenRect2));
                    }
                    if (mControlTower)
                    {
                        num1 = 300;
                        // The alarms panel is a fixed 300×976 regardless of mGuiHeight, and the
                        // rooms strip starts to its right.
                        Rectangle rCT = this.CalculateRectangle(0, y2, 300, 976);
                        mRectangles.Add(new ImageRectangle((Image)mRsmPic.GetObject("GUI_SB_ALARMS"), rCT));
                    }
                    Rectangle roomsRectSb = this.CalculateRectangle(num1, y2, this.mGuiWidth - num1, 45);
                    this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_SB_ROOMS"), roomsRectSb));
                    Rectangle iconsRectSb = this.CalculateRectangle(this.mGuiWidth - 180, this.mGuiHeight - 180, 180, 180);
                    this.mRectangles.Add(new ImageRectangle((Image)this.mRsmPic.GetObject("GUI_SB_ICONS"), iconsRectSb));
                    break;
            }
            // The background keeps its own pixel size, scaled like the overlays; it is not
            // stretched to fill the area. Any other skin value leaves it at (0, 0) with no
            // overlays.
            if (this.mImage != null)
                this.mImageRect = this.CalculateRectangle(num1, y1, this.mImage.Width, this.mImage.Height);
            Refresh();
        }

        /// <summary>
        /// Pairs a resource image with its scaled destination rectangle for OnPaint.
        /// </summary>
        private class ImageRectangle
        {
            public Image mImage;
            public Rectangle mRectangle;

            public ImageRectangle( Image img, Rectangle rect )
            {
                mImage = img;
                mRectangle = rect;
            }
        }

        /// <summary>
        /// Width and height are scaled exactly like positions. With a 512×384 control and a
        /// 1024×768 GUI, (0, 24, 1024, 45) becomes (0, 12, 512, 22), because 22.5 rounds to even.
        /// </summary>
        private Rectangle CalculateRectangle(int x, int y, int w, int h)
        {
            int nrX1 = this.CalculateXNumber(x);
            int nrY1 = this.CalculateYNumber(y);
            int nrX2 = this.CalculateXNumber(w);
            int nrY2 = this.CalculateYNumber(h);
            return new Rectangle(nrX1, nrY1, nrX2, nrY2);
        }

        private int CalculateXNumber(int nr)
        {
            // Math.Round without a MidpointRounding argument rounds halves to the nearest even
            // number.
            return (int)Math.Round((double)nr * (double)this.Width / (double)this.mGuiWidth, 0);
        }

        private int CalculateYNumber(int nr)
        {
            return (int)Math.Round((double)nr * (double)this.Height / (double)this.mGuiHeight, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;

            // The background is painted before the overlays so the overlays sit on top of it; the
            // whole source image is scaled into mImageRect.
            if ( mImage != null )
                graphics.DrawImage(mImage, mImageRect, new Rectangle(0, 0, mImage.Width, mImage.Height), GraphicsUnit.Pixel);

            foreach ( ImageRectangle imgR in mRectangles )
            {
                // Any exception while drawing one overlay is ignored, so the remaining overlays
                // are still painted.
                try
                {
                    graphics.DrawImage(imgR.mImage, imgR.mRectangle, new Rectangle(0, 0, imgR.mImage.Width, imgR.mImage.Height), GraphicsUnit.Pixel);
                }
                catch (Exception) { }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuiPreview));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GuiPreview";
            this.ResumeLayout(false);
        }
    }
}
