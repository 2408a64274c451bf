/*
 * A bordered panel filled with a diagonal hatch, optionally with a localized text centred on it.
 * SetPageColor must be called before the first paint because OnPaint fills with mBrush. The text
 * position is measured once on the first paint and then reused.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    public class InAccessiblePanel : Panel
    {
        private HatchBrush mBrush;
        private SolidBrush mTextBrush;

        public bool mOnPanelGUI;
        private string mText = "";
        private Point mTextLoc = new Point(0,0);
        public bool mShowText;

        public InAccessiblePanel(bool showText, bool onPnlGui, Rectangle bounds)
        {
            this.Bounds = bounds;
            mShowText = showText;
            if (mShowText)
            {
                // The text and a 13-point bold font are only set up when text is shown; otherwise
                // mTextBrush stays unset.
                ResourceManager rsmGuiRes = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
                mText = rsmGuiRes.GetString("ReservedForGuiLayout");
                mTextBrush = new SolidBrush(Color.Black);
                
                this.Font = new Font(this.Font.FontFamily, 13f, FontStyle.Bold);
            }

            mOnPanelGUI = onPnlGui;

            this.BorderStyle = BorderStyle.FixedSingle;
        }

        public void SetPageColor(Color pageColor)
        {
            Color colorRect = Color.Red;
            // On a red page a red hatch would be invisible, so white is used instead. ToArgb is
            // compared because Color equality also compares names, so a red built from values
            // would not equal Color.Red.
            if ( pageColor.ToArgb() == Color.Red.ToArgb() )
                colorRect = Color.White;
            mBrush = new HatchBrush(HatchStyle.BackwardDiagonal, colorRect, pageColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(mBrush, ClientRectangle);

            if ( mShowText )
            {
                // An X of 0 marks the position as not yet measured. Once it is set, later resizes
                // do not re-centre the text.
                if ( mTextLoc.X == 0 )
                {
                    SizeF size = e.Graphics.MeasureString(mText, Font);

                    int x = this.Width / 2 - (int)size.Width / 2;
                    int y = this.Height / 2 - (int)size.Height / 2;

                    // A centred X of exactly 0 is nudged to 1 so the cache check above does not
                    // treat it as unmeasured and measure again on every paint.
                    if ( x == 0)
                        x = 1;

                    mTextLoc = new Point(x, y);
                }
                e.Graphics.DrawString(mText, Font, mTextBrush, mTextLoc);
            }
        }
    }
}
