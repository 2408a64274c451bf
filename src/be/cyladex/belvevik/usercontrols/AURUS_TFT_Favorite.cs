/*
 * Draws a favourite tile from two resource images, a large icon and a text plate, with an embedded
 * TextBox for the caption, and lets the user pick the icon from a context menu opened by any mouse
 * click. The tile edits a FavoriteVisual passed to SetVisual. Icon choices and typed text are
 * written straight back into its mIcon and mText fields. PaintToBitmap paints the images into a
 * caller's graphics at the tile's Left and Top offset, and OnPaint paints them on the control
 * itself. After the icon changes, the next background paint asks the parent AURUS_TFT_Favorites to
 * repaint its bitmap first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.aurustft.table;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.screentables;
using be.cyladex.resources.Resources;
namespace be.cyladex.belvevik.usercontrols
{
    public class AURUS_TFT_Favorite : Button, IRenderedControl
    {
        private static ResourceManager RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);

        private ContextMenuStrip cmsIcons;

        /// <summary>
        /// Horizontal offset of the icon image inside the tile, set by IsLeft: 0 in the left
        /// layout, Width minus the icon width in the right layout.
        /// </summary>
        private int mXicon;

        private int mXtext;

        private int mYtext;

        /// <summary>
        /// These defaults match Initialize(true, 2), so the sizes Initialize reads come from the
        /// devices icon and the left text plate before Icon and IsLeft run.
        /// </summary>
        private Image mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-devices");

        private Image mTextImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-left");

        /// <summary>
        /// Stays null until SetVisual, and both the menu handler and the text handler dereference
        /// it, so SetVisual must come before either one fires.
        /// </summary>
        private FavoriteVisual mVisual;

        /// <summary>
        /// Set by the Icon setter and consumed once by OnPaintBackground, which then has the parent
        /// rebuild its bitmap.
        /// </summary>
        private bool mIconChanging;

        private int mIcon;

        private bool mLeft;

        private IContainer components;

        public int Icon
        {
            get
            {
                return this.mIcon;
            }
            set
            {
                // The early return skips the reload and repaint when the number is unchanged;
                // mIcon starts at 0, so the assignment of 2 in Initialize goes through.
                if (this.mIcon == value)
                {
                    return;
                }
                this.mIconChanging = true;
                this.mIcon = value;
                // Numbers without a case (8, or anything outside 1 to 11) still replace mIcon but
                // keep the previous image.
                switch (this.mIcon)
                {
                    case 1:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-lights");
                        break;
                    case 2:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-devices");
                        break;
                    case 3:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-moods");
                        break;
                    case 4:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-motors");
                        break;
                    case 5:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-sensors");
                        break;
                    case 6:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-audio");
                        break;
                    case 7:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-camera");
                        break;
                    case 9:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-clocks");
                        break;
                    case 10:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-thermostat");
                        break;
                    case 11:
                        this.mIconImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-energybalance");
                        break;
                }
                // With mIconChanging set, this repaint goes through OnPaintBackground and so also
                // rebuilds the parent's bitmap.
                base.Refresh();
            }
        }

        public bool IsLeft
        {
            get
            {
                return this.mLeft;
            }
            set
            {
                this.mLeft = value;
                // In the right layout, mXicon is computed from the icon image current at this
                // moment and is only recomputed when IsLeft is set again.
                if (this.mLeft)
                {
                    this.mTextImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-left");
                    this.mXtext = 64;
                    this.mXicon = 0;
                    // The text box is right-aligned 30 pixels from the edge: with Width 211 and a
                    // text box width of 80, Left = 211 - 30 - 80 = 101.
                    this.mTextBox.Left = base.Width - 30 - this.mTextBox.Width;
                }
                else
                {
                    this.mTextImage = (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-right");
                    this.mXicon = base.Width - this.mIconImage.Width;
                    this.mXtext = 0;
                    // In the right layout the text plate starts at x 0 and the text box sits 30
                    // pixels from the left edge.
                    this.mTextBox.Left = 30;
                }
                base.Refresh();
            }
        }

        private TextBox mTextBox = new TextBox();

        private static ResourceManager RsmName = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);

        public AURUS_TFT_Favorite()
        {
            this.Initialize(true, 2);
        }

        private void Initialize(bool left, int icon)
        {
            this.InitializeComponent();
            // Height follows the icon image and width is fixed at 211. The plate and text box are
            // centred vertically with integer division, e.g. height 64 and a plate 40 high give
            // mYtext = 32 - 20 = 12.
            base.Height = this.mIconImage.Height;
            base.Width = 211;
            this.mYtext = base.Height / 2 - this.mTextImage.Height / 2;
            this.mTextBox.Width = 80;
            this.mTextBox.Top = base.Height / 2 - this.mTextBox.Height / 2;
            this.mTextBox.TextAlign = HorizontalAlignment.Center;
            // Every change of the box's text is copied into the FavoriteVisual by
            // mTextBox_TextChanged.
            this.mTextBox.TextChanged += new EventHandler(this.mTextBox_TextChanged);
            this.cmsIcons = new ContextMenuStrip();
            // Each item's Tag holds the icon number the Icon setter understands. The menu order
            // (1, 2, 3, 4, 10, 5, 6, 11, 7, 9) differs from numeric order and has no entry for 8.
            this.CreateToolStripItem(1, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-lights-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_Light"));
            this.CreateToolStripItem(2, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-devices-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_Device"));
            this.CreateToolStripItem(3, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-moods-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_Mood"));
            this.CreateToolStripItem(4, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-motors-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_Motor"));
            this.CreateToolStripItem(10, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-thermostat-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_Heat"));
            this.CreateToolStripItem(5, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-sensors-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_SENSOR"));
            this.CreateToolStripItem(6, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-audio-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_AUDIO"));
            this.CreateToolStripItem(11, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-energybalance-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_ENERGY"));
            this.CreateToolStripItem(7, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-camera-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_CAMERA"));
            this.CreateToolStripItem(9, (Image)AURUS_TFT_Favorite.RsmPic.GetObject("Favorites-clocks-SMALL"), AURUS_TFT_Favorite.RsmName.GetString("ICON_CLOCK"));
            base.Controls.Add(this.mTextBox);
            this.BackColor = Color.Transparent;
            // IsLeft runs before Icon, so a right-layout icon offset would be taken from the
            // default devices image.
            this.IsLeft = left;
            this.Icon = icon;
            // Any mouse click on the button opens the icon menu.
            base.MouseClick += new MouseEventHandler(this.AURUS_TFT_Favorite_MouseClick);
        }

        private void CreateToolStripItem(int icon, Image image, string text)
        {
            ToolStripItem toolStripItem = new ToolStripMenuItem(image);
            // The int is boxed into Tag and unboxed again in ToolStripIcon_Click.
            toolStripItem.Tag = icon;
            toolStripItem.Text = text;
            // None keeps the SMALL images at their own size instead of scaling them to the menu's
            // image size.
            toolStripItem.ImageScaling = ToolStripItemImageScaling.None;
            toolStripItem.Click += new EventHandler(this.ToolStripIcon_Click);
            this.cmsIcons.Items.Add(toolStripItem);
        }

        private void ToolStripIcon_Click(object sender, EventArgs e)
        {
            // Applies the chosen number to the tile, which repaints it, then stores the same
            // number in the FavoriteVisual.
            this.Icon = (int)((ToolStripItem)sender).Tag;
            this.mVisual.mIcon = this.Icon;
        }

        private void AURUS_TFT_Favorite_MouseClick(object sender, MouseEventArgs e)
        {
            // The location is in the sender's client coordinates, and the sender is this control,
            // so the menu opens at the cursor.
            this.cmsIcons.Show((Control)sender, e.Location);
        }

        private void mTextBox_TextChanged(object sender, EventArgs e)
        {
            this.mVisual.mText = this.mTextBox.Text;
        }

        public void SetVisual(FavoriteVisual fv)
        {
            this.mVisual = fv;
            this.Icon = this.mVisual.mIcon;
            // Setting Text raises TextChanged, which writes the same text back into the visual
            // just assigned.
            this.mTextBox.Text = this.mVisual.mText;
            this.mTextBox.ReadOnly = this.mVisual.mReadOnly;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears to black, lets OnPaintBackground rebuild the parent bitmap if the icon
            // changed, then draws both images at the origin. The TextBox is refreshed last so it
            // appears over them.
            e.Graphics.Clear(Color.Black);
            this.OnPaintBackground(e);
            this.DrawImages(e.Graphics, 0, 0);
            this.mTextBox.Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Resetting the flag means the parent bitmap is rebuilt once per icon change. The cast
            // requires the parent to be an AURUS_TFT_Favorites.
            if (this.mIconChanging)
            {
                this.mIconChanging = false;
                ((AURUS_TFT_Favorites)this.Parent).PaintToBitmap(null, true);
            }
            base.OnPaintBackground(e);
        }

        public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
        {
            // Hidden tiles add nothing to the caller's bitmap; visible tiles draw at their own
            // Left and Top inside it.
            if (this.Visible)
            {
                this.DrawImages(g, this.Left, this.Top);
            }
        }

        public void DrawImages(Graphics g, int x, int y)
        {
            // The icon goes at the top of the tile at mXicon. The text plate is drawn after it at
            // mXtext and mYtext, so the plate lies on top where the two overlap.
            g.DrawImage(this.mIconImage, new Point(x + this.mXicon, y));
            g.DrawImage(this.mTextImage, new Point(x + this.mXtext, y + this.mYtext));
        }

        public bool CheckPerformClickAtPoint(Point Screenpoint)
        {
            // Always returns false; this tile reacts to clicks only through its own MouseClick.
            return false;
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
            base.SuspendLayout();
            base.ResumeLayout(false);
        }
    }
}
