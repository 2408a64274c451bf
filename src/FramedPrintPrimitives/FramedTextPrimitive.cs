/*
 * Draws one line of bold 14-point Arial text, after the engine replaces its tokens, centred
 * horizontally in a black rectangle as wide as the bounds. CalculateHeight and Draw both use the
 * font height plus 16, so the space reserved matches the box: 8 units above the text and 8 below.
 */
using System.Drawing;
using be.cyladex.print.print;

namespace FramedPrintPrimitives
{
    internal class FramedTextPrimitive : IPrintPrimitive
    {
        private Font font;
        private string text;

        public FramedTextPrimitive(string text)
        {
            font = new Font("Arial", 14f, FontStyle.Bold);
            this.text = text;
        }

        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            return font.GetHeight() + 16f;
        }

        public void Draw(PrintEngine engine, float top, Graphics graphics, Rectangle bounds)
        {
            float height = font.GetHeight() + 16f;
            Pen pen = new Pen(Color.Black);
            graphics.DrawRectangle(pen, (float)bounds.Left, top, (float)bounds.Width, height);
            string text = engine.ReplaceTokens(this.text);
            float x = ((float)bounds.Width / 2f - graphics.MeasureString(text, font).Width / 2f) + bounds.Left;
            float y = top + 8f;
            graphics.DrawString(text, font, engine.LEEhmynyby, x, y, new StringFormat());
        }
    }
}
