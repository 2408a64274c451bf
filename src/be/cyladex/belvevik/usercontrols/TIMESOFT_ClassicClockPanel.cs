/*
 * Builds a small marker for one clock line: an image chosen from the clock's repeat interval and
 * output, with a triangle below it. The constructor picks the image and a colour from the clock
 * list. It then sizes the control so the triangle's tip sits at half of hoogte, horizontally at
 * the point from CalculateXPos(interval). DrawPanel paints the image and the triangle, filled when
 * Selected and outlined otherwise. UpdateClockPosition moves the marker sideways only.
 */
using System.Drawing;
using System.Resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;
namespace be.cyladex.belvevik.usercontrols
{
    public class TIMESOFT_ClassicClockPanel : TIMESOFT_ClockPanel
    {
        private ResourceManager RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);

        private Image mImage;

        /// <summary>
        /// Height of the triangle drawn under the image; capped at 8.
        /// </summary>
        private float DriehoekHeight;

        public TIMESOFT_ClassicClockPanel(TTClockLine klok, int key, float interval, int hoogte)
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;
            this.mClock = klok;
            this.mKey = key;
            // hoogte is halved in integer arithmetic before the cast, so 101 gives 50.
            float num = (float)(hoogte / 2);
            float num2 = this.CalculateXPos(interval);
            this.mImage = null;
            // A repInterval of 1 or 2 overrides the output-based choice and always gets the
            // MultiFlags image.
            if (klok.repInterval == 2 || klok.repInterval == 1)
            {
                this.mImage = (Image)this.RsmPic.GetObject("MultiFlags");
            }
            else
            {
                byte fnc = klok.mOutput.mFnc;
                // Other clocks pick by output function. 54 and 51 have their own images, 20 and 65
                // choose by Act, and 31 and 66 share one image. Any other function gets one of two
                // images, depending on whether Lvl is 0.
                switch (fnc)
                {
                    case 54:
                        this.mImage = (Image)this.RsmPic.GetObject("1121MSG");
                        break;
                    case 51:
                        this.mImage = (Image)this.RsmPic.GetObject("1121BEEP");
                        break;
                    case 20:
                    case 65:
                        // Act values 25, 24 and 26 have dedicated images, and every other Act
                        // falls back to 1121TEMP.
                        switch (klok.mOutput.Act)
                        {
                            case 25:
                                this.mImage = (Image)this.RsmPic.GetObject("1121MAAN");
                                break;
                            case 24:
                                this.mImage = (Image)this.RsmPic.GetObject("1121VRIES");
                                break;
                            case 26:
                                this.mImage = (Image)this.RsmPic.GetObject("1121ZON");
                                break;
                            default:
                                this.mImage = (Image)this.RsmPic.GetObject("1121TEMP");
                                break;
                        }
                        break;
                    case 31:
                    case 66:
                        this.mImage = (Image)this.RsmPic.GetObject("1121SPEAKER");
                        break;
                    default:
                        if (klok.mOutput.Lvl == 0)
                        {
                            this.mImage = (Image)this.RsmPic.GetObject("1121OFF");
                        }
                        else
                        {
                            this.mImage = (Image)this.RsmPic.GetObject("1121ON");
                        }
                        break;
                }
            }
            // Clock lists 1 to 4 get red, blue, green and yellow; any other value draws in black.
            switch (this.mClock.ClockList)
            {
                case 1:
                    this.mClockBrush = Brushes.Red;
                    break;
                case 2:
                    this.mClockBrush = Brushes.Blue;
                    break;
                case 3:
                    this.mClockBrush = Brushes.Green;
                    break;
                case 4:
                    this.mClockBrush = Brushes.Yellow;
                    break;
                default:
                    this.mClockBrush = Brushes.Black;
                    break;
            }
            this.mClockPen = new Pen(this.mClockBrush);
            // The triangle fills the gap between half height and the image's bottom, capped at 8.
            // For example, hoogte 100 and an image 32 high give 50 - 32 = 18, which is capped to
            // 8.
            this.DriehoekHeight = num - (float)this.mImage.Height;
            if (this.DriehoekHeight > 8f)
            {
                this.DriehoekHeight = 8f;
            }
            // With that example, an image 30 wide and a position x from CalculateXPos, the bounds
            // are X = x - 15, Y = 50 - 32 - 8 = 10, width 30 and height 40. The bottom edge, where
            // the triangle's tip is, therefore lands on y = 50.
            base.Bounds = new Rectangle((int)(num2 - (float)(this.mImage.Width / 2)), (int)(num - (float)this.mImage.Height - this.DriehoekHeight), this.mImage.Width, (int)((float)this.mImage.Height + this.DriehoekHeight));
            base.Visible = true;
        }
        protected override void DrawPanel(Graphics g, int x, int y)
        {
            // Shifting the origin to (x, y) lets the same drawing work on the control itself and
            // inside a larger bitmap; the final translate undoes the shift for the caller.
            g.TranslateTransform((float)x, (float)y);
            g.DrawImage(this.mImage, 0, 0);
            if (this.Selected)
            {
                // The triangle points down. Its tip is at the bottom centre, and its base is
                // DriehoekHeight wide and DriehoekHeight above the bottom. The repeated first
                // point closes the outline for DrawLines.
                g.FillPolygon(this.mClockBrush, new PointF[]
                {
                new PointF((float)(base.Width / 2), (float)base.Height),
                new PointF((float)(base.Width / 2) + this.DriehoekHeight / 2f, (float)base.Height - this.DriehoekHeight),
                new PointF((float)(base.Width / 2) - this.DriehoekHeight / 2f, (float)base.Height - this.DriehoekHeight),
                new PointF((float)(base.Width / 2), (float)base.Height)
                });
            }
            else
            {
                g.DrawLines(this.mClockPen, new PointF[]
                {
                new PointF((float)(base.Width / 2), (float)base.Height),
                new PointF((float)(base.Width / 2) + this.DriehoekHeight / 2f, (float)base.Height - this.DriehoekHeight),
                new PointF((float)(base.Width / 2) - this.DriehoekHeight / 2f, (float)base.Height - this.DriehoekHeight),
                new PointF((float)(base.Width / 2), (float)base.Height)
                });
            }
            g.TranslateTransform((float)(-(float)x), (float)(-(float)y));
        }
        internal override void UpdateClockPosition(float interval, int hoogte)
        {
            // Only Left changes; Top stays as the constructor set it. For example, a position of
            // 120.7 with a 30-wide image gives 105.7, which truncates to Left 105.
            float num = this.CalculateXPos(interval);
            if (this.mImage != null)
            {
                num -= (float)(this.mImage.Width / 2);
            }
            base.Left = (int)num;
        }
    }
}
