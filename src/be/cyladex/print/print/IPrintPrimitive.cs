/*
 * Printable element measured by CalculateHeight and drawn at a y position within bounds.
 */
using System.Drawing;

namespace be.cyladex.print.print
{
	public interface IPrintPrimitive
	{
		float CalculateHeight(PrintEngine engine, Graphics graphics);

		void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds);
	}
}
