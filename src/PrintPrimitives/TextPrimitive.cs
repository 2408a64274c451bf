/*
 * Draws one line of token-replaced text, with the font picked by one numeric code and the
 * horizontal start picked by another, both measured within the given bounds. The height reported
 * is the font's line height on the target graphics, which a caller can add to y before the next
 * primitive.
 */
using System.Drawing;
using be.cyladex.print.print;

namespace PrintPrimitives
{
    internal class TextPrimitive : IPrintPrimitive
    {
        public string Text;
        private Font font;
        private int position;

        public TextPrimitive(string text, int fontType, int position)
        {
            Text = text;
            this.position = position;

            // Codes 1 and 5 give the same 8-point font. Code 3 and any unlisted code give 12-point
            // regular, 2 gives 14-point bold underlined, 4 gives 12-point underlined and 6 gives
            // 4-point.
            switch (fontType)
            {
                case 1:
                    font = new Font("Arial", 8, FontStyle.Regular);
                    break;
                case 3:
                    font = new Font("Arial", 12, FontStyle.Regular);
                    break;
                case 2:
                    font = new Font("Arial", 14, FontStyle.Bold | FontStyle.Underline);
                    break;
                case 4:
                    font = new Font("Arial", 12, FontStyle.Underline);
                    break;
                case 5:
                    font = new Font("Arial", 8, FontStyle.Regular);
                    break;
                case 6:
                    font = new Font("Arial", 4, FontStyle.Regular);
                    break;
                default:
                    font = new Font("Arial", 12, FontStyle.Regular);
                    break;
            }
        }

        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            return font.GetHeight(graphics);
        }

        public void Draw(PrintEngine engine, float y, Graphics graphics, Rectangle bounds)
        {
            float x;
            string text = engine.ReplaceTokens(Text);
            // Codes 1, 3 and 2 align the text left, right and centre. Codes 4 to 9 and 11 start it
            // at a fixed fraction of the width, for example 4 at one half and 5 at three quarters.
            // Any other value, 10 included, is an offset from the left edge: with Left 50 and
            // position 30, x is 80.
            switch (position)
            {
                case 1:
                    x = bounds.Left;
                    break;
                case 3:
                    x = bounds.Right - graphics.MeasureString(text, font).Width;
                    break;
                case 4:
                    x = bounds.Width / 2f + bounds.Left;
                    break;
                case 2:
                    // Example: with Left 50, Width 400 and text 100 wide, x = 200 - 50 + 50 = 200.
                    x = (bounds.Width / 2f - graphics.MeasureString(text, font).Width / 2f) + bounds.Left;
                    break;
                case 5:
                    x = bounds.Width * 0.75f + bounds.Left;
                    break;
                case 6:
                    x = bounds.Width * 2f / 3f + bounds.Left;
                    break;
                case 7:
                    x = bounds.Width * 0.25f + bounds.Left;
                    break;
                case 8:
                    x = bounds.Width / 3f + bounds.Left;
                    break;
                case 9:
                    x = bounds.Width * 0.8f + bounds.Left;
                    break;
                case 0xb:
                    x = bounds.Width * 0.6f + bounds.Left;
                    break;
                default:
                    x = bounds.Left + position;
                    break;
            }
            graphics.DrawString(text, font, engine.LEEhmynyby, x, y, new StringFormat());
        }
    }
}
