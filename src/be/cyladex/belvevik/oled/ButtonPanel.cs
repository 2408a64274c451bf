/*
 * Renders a fixed-size preview of one OLED button as a WinForms panel. SetButton picks the pixel
 * size from the button's orientation (mVertical) and coupling (mCoupled), and GetImage draws into
 * an off-screen bitmap: a black background, then the icon, arrow images and text lines at
 * hand-placed offsets for each layout. The text comes from GetOledButtonTextDescription. It joins
 * the button's own lines with those of a coupled button when the owning form reports text
 * coupling, then adds sample texts chosen by the switch function. That lookup reads mOledForm and
 * mSwitch, so a form and SetSwitch are needed before text can be drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.OLED;
using be.cyladex.nbtfile;
using be.cyladex.oledtable.oledtable;
using System.Resources;

using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.oled
{
    public partial class ButtonPanel : Panel
    {
        /// <summary>
        /// The button being previewed; replaced by SetButton and read on every paint.
        /// </summary>
        private OLEDButton mButton;
        /// <summary>
        /// Page and button indexes handed to mOledForm to ask whether this button's text is coupled
        /// and to fetch the coupled button.
        /// </summary>
        public int mButtonNr, mPageNr;
        /// <summary>
        /// Switch whose function code (getSFnc) and function settings select the sample texts; set
        /// through SetSwitch.
        /// </summary>
        private TTButton mSwitch;
        /// <summary>
        /// Owning form; its GetTextCoupled and mTable are consulted on every text lookup.
        /// </summary>
        public FormOLED mOledForm;

        /// <summary>
        /// The three managers read different resource tables from the assembly holding
        /// BelvevikNames, and the sample texts below use all three.
        /// </summary>
        private ResourceManager RsmPro = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(BelvevikNames).Assembly);
        private ResourceManager RsmNbt = new ResourceManager("be.cyladex.resources.Resources.NBTTable", typeof(BelvevikNames).Assembly);
        private ResourceManager RsmInt = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(BelvevikNames).Assembly);

        /// <summary>
        /// Chains to the main constructor with no form and both indexes 0; mOledForm is a public
        /// field and can be assigned afterwards.
        /// </summary>
        public ButtonPanel()
            : this(null, 0, 0)
        {
        }

        /// <summary>
        /// Stores the form and indexes, then installs a default OLEDButton so mButton is set before
        /// the first paint.
        /// </summary>
        public ButtonPanel(FormOLED oledForm, int nr, int pnr)
        {
            mOledForm = oledForm;
            mButtonNr = nr;
            mPageNr = pnr;
            // Replaces the 10-point font from the field initializer with a 10-pixel font for the
            // small text lines; mBigFont keeps its 12-point size.
            mFont = new Font("Arial Narrow", 10.0F, FontStyle.Regular, GraphicsUnit.Pixel);

            InitializeComponent();
            // Double buffering together with the empty OnPaintBackground lets OnPaint put the
            // whole bitmap on screen in one pass.
            DoubleBuffered = true;
            SetButton(new OLEDButton());
        }


        /// <summary>
        /// Sets the button and pins the control to the pixel size that GetImage's offsets are laid
        /// out for.
        /// </summary>
        public void SetButton(OLEDButton b)
        {
            SuspendLayout();
            this.AutoSize = false;
            mButton = b;
            // Vertical: coupling 0 is 32x64, 1 is 64x64, 2 is 32x128; horizontal: 64x32, 128x32,
            // 64x64. Any other coupling value keeps the current size.
            if (b.mVertical)
            {
                switch (b.mCoupled)
                {
                    case 0:
                        setSizes(new Size(32, 64));
                        break;
                    case 1:
                        setSizes(new Size(64, 64));
                        break;
                    case 2:
                        setSizes(new Size(32, 128));
                        break;
                }
            }
            else
            {
                switch (b.mCoupled)
                {
                    case 0:
                        setSizes(new Size(64, 32));
                        break;
                    case 1:
                        setSizes(new Size(128, 32));
                        break;
                    case 2:
                        setSizes(new Size(64, 64));
                        break;
                }
            }
            // With MinimumSize and MaximumSize both equal to the chosen size, turning AutoSize
            // back on cannot grow or shrink the panel.
            AutoSize = true;
            ResumeLayout();
        }

        /// <summary>
        /// Needed before any text is drawn, because GetOledButtonTextDescription calls
        /// mSwitch.getSFnc on every path.
        /// </summary>
        internal void SetSwitch(TTButton sw)
        {
            mSwitch = sw;
        }

        private Font mFont = new Font("Arial Narrow", 10.0F);
        private Font mBigFont = new Font("Arial Narrow", 12.0F);
        /// <summary>
        /// Setting MinimumSize, MaximumSize and Size to the same value locks the panel to exactly
        /// s.
        /// </summary>
        private void setSizes(Size s)
        {
            MaximumSize = s;
            MinimumSize = s;
            Size = s;
        }

        /// <summary>
        /// Builds a fresh bitmap through GetImage on every paint and draws it at the origin;
        /// nothing is kept between paints.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(GetImage(), new Point(0, 0));
        }

        /// <summary>
        /// Does nothing: GetImage already fills the whole area with black, so no default background
        /// is drawn underneath.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws into a new bitmap of the control's current size. Text is centred horizontally as
        /// Width / 2 - textWidth / 2, so a 20-pixel-wide line on a 32-pixel-wide button starts at x
        /// = 6.
        /// </summary>
        internal Bitmap GetImage()
        {
            Bitmap retBmp = new Bitmap(Width, Height);
            try
            {
                Graphics g = Graphics.FromImage(retBmp);
                g.FillRectangle(Brushes.Black, 0, 0, Width, Height);
                Image im = mButton.getImage();
                // When not null, arrows[0] and arrows[1] are both drawn, and arrows[0].Width picks
                // the layout: narrower than 22 pixels puts them at opposite edges, exactly 22 puts
                // them side by side (vertical) or stacked on the left (horizontal coupling 2), and
                // any other width draws none. Horizontal coupling 1 draws only the narrow kind.
                Image[] arrows = mButton.getArrows();
                OledButtonTextDescription text = GetOledButtonTextDescription();
                if (mButton.mVertical)
                {
                    switch (mButton.mCoupled)
                    {
                        // Single vertical button (32x64): icon at (5, 11), then up to two centred
                        // lines at y = 37 and y = 49; Text2 is drawn only when Text1 is not empty.
                        case 0:
                            if (im != null)
                                g.DrawImage(im, new Point(5, 11));
                            Size s1 = new Size(), s2;
                            if (text.Text1 != "")
                            {
                                s1 = TextRenderer.MeasureText(text.Text1, mFont);
                                TextRenderer.DrawText(g, text.Text1, mFont, new Point(Width / 2 - s1.Width / 2, 37), Color.White);
                                if (text.Text2 != "")
                                {
                                    s2 = TextRenderer.MeasureText(text.Text2, mFont);
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(Width / 2 - s2.Width / 2, 49), Color.White);
                                }
                            }
                            break;

                        // Vertical coupling 1 (64x64): arrows first, then either the icon at (21,
                        // 11) or, with no icon, LargeText centred on y = 25, then the same two
                        // text rows as case 0.
                        case 1:
                            if (arrows != null)
                            {
                                // Narrow arrows sit on the left and right edges at y = 21; the
                                // right one is placed by its own width so it touches the edge.
                                if (arrows[0].Width < 22)
                                {
                                    g.DrawImage(arrows[0], new Point(0, 21));
                                    g.DrawImage(arrows[1], new Point(Width - arrows[1].Width, 21));
                                }
                                else if (arrows[0].Width == 22)
                                {
                                    g.DrawImage(arrows[0], new Point(5, 11));
                                    g.DrawImage(arrows[1], new Point(37, 11));
                                }
                            }
                            Size s;
                            if (im != null)
                            {
                                g.DrawImage(im, new Point(21, 11));
                            }
                            else
                            {
                                if (text.LargeText != "")
                                {
                                    s = TextRenderer.MeasureText(text.LargeText, mBigFont);
                                    TextRenderer.DrawText(g, text.LargeText, mBigFont, new Point(Width / 2 - s.Width / 2, 25 - s.Height / 2), Color.White);
                                }
                            }
                            if (text.Text1 != "")
                            {
                                s1 = TextRenderer.MeasureText(text.Text1, mFont);
                                TextRenderer.DrawText(g, text.Text1, mFont, new Point(Width / 2 - s1.Width / 2, 37), Color.White);
                                if (text.Text2 != "")
                                {
                                    s2 = TextRenderer.MeasureText(text.Text2, mFont);
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(Width / 2 - s2.Width / 2, 49), Color.White);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    switch (mButton.mCoupled)
                    {
                        // Single horizontal button (64x32): icon at (5, 3) and text to its right
                        // from x = 26, left-aligned rather than centred.
                        case 0:
                            if (im != null)
                                g.DrawImage(im, new Point(5, 3));
                            Size s;
                            if (text.Text1 != "")
                            {
                                if (text.Text2 == "")
                                {
                                    s = TextRenderer.MeasureText(text.Text1, mFont);
                                    // A lone line is centred vertically: with Height 32 and a
                                    // 14-pixel-high line it starts at 16 - 7 = 9.
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(26, Height / 2 - s.Height / 2), Color.White);
                                }
                                else
                                {
                                    // Two lines use fixed rows at y = 1 and y = 13.
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(26, 1), Color.White);
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(26, 13), Color.White);
                                }
                            }
                            break;

                        // Horizontal coupling 1 (128x32): narrow arrows centred vertically at both
                        // ends, LargeText at the top (y = 1) when there is no icon, and text rows
                        // at y = 16 and y = 28.
                        case 1:
                            if (arrows != null && arrows[0].Width < 22)
                            {
                                g.DrawImage(arrows[0], new Point(0, Height/2 - arrows[1].Height/2));
                                g.DrawImage(arrows[1], new Point(Width - arrows[1].Width, Height/2 - arrows[1].Height/2));
                            }
                            if (im != null)
                            {
                                g.DrawImage(im, new Point(21, 11));
                            }
                            else
                            {
                                if (text.LargeText != "")
                                {
                                    s = TextRenderer.MeasureText(text.LargeText, mBigFont);
                                    TextRenderer.DrawText(g, text.LargeText, mBigFont, new Point(Width / 2 - s.Width / 2, 1), Color.White);
                                }
                            }
                            if (text.Text1 != "")
                            {
                                Size s1 = TextRenderer.MeasureText(text.Text1, mFont);
                                TextRenderer.DrawText(g, text.Text1, mFont, new Point(Width / 2 - s1.Width / 2, 16), Color.White);
                                if (text.Text2 != "")
                                {
                                    Size s2 = TextRenderer.MeasureText(text.Text2, mFont);
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(Width / 2 - s2.Width / 2, 28), Color.White);
                                }
                            }
                            break;

                        // Horizontal coupling 2 (64x64): swap records that 22-pixel arrows took
                        // the left column, which moves the text to x = 26 beside them instead of
                        // centring it below.
                        case 2:
                            bool swap = false;
                            if (arrows != null)
                            {
                                if (arrows[0].Width < 22)
                                {
                                    // Narrow arrows are centred horizontally, one against the top
                                    // edge and one against the bottom edge.
                                    g.DrawImage(arrows[0], new Point(Width / 2 - arrows[0].Width / 2, 0));
                                    g.DrawImage(arrows[1], new Point(Width / 2 - arrows[1].Width / 2, Height - arrows[1].Height));
                                }
                                else if (arrows[0].Width == 22)
                                {
                                    swap = true;
                                    g.DrawImage(arrows[0], new Point(5, 3));
                                    g.DrawImage(arrows[1], new Point(5, 35));
                                }
                            }
                            if (im != null)
                            {
                                g.DrawImage(im, new Point(21, 11));
                            }
                            else
                            {
                                if (text.LargeText != "")
                                {
                                    s = TextRenderer.MeasureText(text.LargeText, mBigFont);
                                    TextRenderer.DrawText(g, text.LargeText, mBigFont, new Point(Width / 2 - s.Width / 2, 25 - s.Height / 2), Color.White);
                                }
                            }
                            if (swap)
                            {
                                // Here, and in the matching branch below, a lone Text1 is drawn by
                                // itself, while any non-empty Text2 draws both lines even if Text1
                                // is empty.
                                if (text.Text1 != "" && text.Text2 == "")
                                {
                                    s = TextRenderer.MeasureText(text.Text1, mFont);
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(26, Height/2 - s.Height/2), Color.White);
                                }
                                else if (text.Text2 != "")
                                {
                                    Size s1 = TextRenderer.MeasureText(text.Text1, mFont);
                                    Size s2 = TextRenderer.MeasureText(text.Text2, mFont);
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(26, Height / 2 - (s1.Height / 2 + s2.Height / 2)), Color.White);
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(26, Height / 2 - (s1.Height / 2 + s2.Height / 2) + s1.Height - 4), Color.White);
                                }
                            }
                            else
                            {
                                if (text.Text1 != "" && text.Text2 == "")
                                {
                                    s = TextRenderer.MeasureText(text.Text1, mFont);
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(Width / 2 - s.Width / 2, 37), Color.White);
                                }
                                else if (text.Text2 != "")
                                {
                                    Size s1 = TextRenderer.MeasureText(text.Text1, mFont);
                                    Size s2 = TextRenderer.MeasureText(text.Text2, mFont);
                                    TextRenderer.DrawText(g, text.Text1, mFont, new Point(Width / 2 - s1.Width / 2, 35), Color.White);
                                    // The second line starts at 38 + s1.Height - 7; with a
                                    // 14-pixel first line that is y = 45, 10 below the first line
                                    // at y = 35.
                                    TextRenderer.DrawText(g, text.Text2, mFont, new Point(Width / 2 - s2.Width / 2, 38 + s1.Height - 3 - 4), Color.White);
                                }
                            }
                            break;
                    }
                }

                
                return retBmp;
            }
            catch (Exception )
            {
            }
            return retBmp;
        }

        /// <summary>
        /// Builds the texts to show: up to two lines from the button, each extended with the
        /// matching line of the coupled button when mOledForm reports text coupling for this page
        /// and button, then sample values keyed on the switch function. Own lines "Hall" and ""
        /// with coupled lines "way" and "light" give Text1 "Hallway" and Text2 "light".
        /// </summary>
        private OledButtonTextDescription GetOledButtonTextDescription()
        {
            string text1 = "";
            string text2 = "";


            // Missing lines stay empty strings, which is what the drawing code compares against.
            if (mButton.mText.Count > 0)
                text1 = string.Copy(mButton.mText[0]);
            if (mButton.mText.Count > 1)
                text2 = string.Copy(mButton.mText[1]);
            OledButtonTextDescription descr;

            if (mOledForm.GetTextCoupled(mPageNr, mButtonNr))
            {
                OLEDButton coupledButton = mOledForm.mTable.getCoupledButton(mPageNr, mButtonNr);
                if (coupledButton.mText.Count > 0)
                    text1 += string.Copy(coupledButton.mText[0]);
                if (coupledButton.mText.Count > 1)
                    text2 += string.Copy(coupledButton.mText[1]);
            }
            descr = new OledButtonTextDescription(text1, text2);

            // Placeholders go into the first free line, judged only by this button's own line
            // count: none fills Text1, one fills Text2, two or more leave both unchanged. Text
            // appended from a coupled button is not counted.
            switch (mButton.mCoupled)
            {
                // Coupling 0 only gets small-line placeholders, since the coupling 0 layouts never
                // draw LargeText.
                case 0:
                    int func = mSwitch.getSFnc();
                    switch (func)
                    {
                        case 2:
                        case 6:
                            if (mButton.mText.Count == 0)
                            {
                                descr.Text1 = "50%";
                            }
                            else if (mButton.mText.Count == 1)
                            {
                                descr.Text2 = "50%";
                            }
                            break;
                        case 14:
                            if (mButton.mText.Count == 0)
                            {
                                descr.Text1 = "AUTO";
                            }
                            else if (mButton.mText.Count == 1)
                            {
                                descr.Text2 = "AUTO";
                            }
                            break;
                    }
                    break;

                // Any non-zero coupling; several functions here set LargeText, which those layouts
                // show when the button has no icon.
                default:

                    func = mSwitch.getSFnc();
                    switch (func)
                    {
                        // For function 30 the Load value of the function settings picks a
                        // LargeText and sometimes a first line; unlisted values change nothing.
                        case 30:
                            {
                                short act = mSwitch.getSFncSet().Load;
                                switch (act)
                                {
                                    case 21:
                                    case 22:
                                        {
                                            descr.LargeText = "21.0°C";
                                            descr.Text1 = RsmNbt.GetString("Living");
                                            break;
                                        }
                                    case 50:
                                    case 64:
                                        descr.LargeText = RsmInt.GetString("Day");
                                        break;
                                    case 30:
                                    case 52:
                                        descr.LargeText = RsmInt.GetString("Auto");
                                        break;
                                    case 31:
                                    case 55:
                                        descr.LargeText = RsmInt.GetString("SPA");
                                        break;
                                    case 12:
                                    case 13:
                                        descr.LargeText = RsmPro.GetString("AUDIOFM");
                                        descr.Text1 = RsmNbt.GetString("Living");
                                        break;
                                }

                            }
                            break;
                        // Function 19 puts the DimFanFull string from RsmPro into the first free
                        // line.
                        case 19:
                            if (mButton.mText.Count == 0)
                            {
                                descr.Text1 = RsmPro.GetString("DimFanFull");
                            }
                            else if (mButton.mText.Count == 1)
                            {
                                descr.Text2 = RsmPro.GetString("DimFanFull");
                            }
                            break;

                        case 2:
                        case 6:
                        case 8:
                            if (mButton.mText.Count == 0)
                            {
                                descr.Text1 = "50%";
                            }
                            else if (mButton.mText.Count == 1)
                            {
                                descr.Text2 = "50%";
                            }
                            break;
                        // Functions 20 and 31 choose by the Act byte of the settings instead of
                        // Load.
                        case 20:
                            {
                                byte act = mSwitch.getSFncSet().Act;
                                switch (act)
                                {
                                    case 50:
                                    case 64:
                                        descr.LargeText = RsmInt.GetString("Day");
                                        break;
                                    case 30:
                                    case 52:
                                        descr.LargeText = RsmInt.GetString("Auto");
                                        break;
                                    case 21:
                                    case 22:
                                    case 51:
                                        descr.LargeText = "21.0°C";
                                        break;
                                }
                            }
                            break;
                        case 31:
                            {
                                byte act = mSwitch.getSFncSet().Act;
                                switch (act)
                                {
                                    case 12:
                                    case 13:
                                        descr.LargeText = RsmPro.GetString("AUDIOFM");
                                        break;
                                }
                            }
                            break;
                        // Sets LargeText regardless of existing lines, unlike coupling 0, where
                        // "AUTO" goes into a free text line.
                        case 14:
                            descr.LargeText = "AUTO";
                            break;
                    }
                    break;
            }
            return descr;
        }

    }
}
