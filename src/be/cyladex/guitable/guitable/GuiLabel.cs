/*
 * A label that can also paint itself onto a caller's Graphics at its Bounds, filling any visible
 * back colour and drawing its text from the top-left corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The label of a GUI button; Tag holds the button.
	/// </summary>
	public class GuiLabel : Label, IRenderedControl
	{
		public GuiLabel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
		{
			// Hidden labels, and the label whose Tag is the active control, are not drawn.
			if (!Visible || ReferenceEquals(Tag, activeControl))
			{
				return;
			}
			if (BackColor.A > 0)
			{
				using (SolidBrush back = new SolidBrush(BackColor))
				{
					g.FillRectangle(back, Bounds);
				}
			}
			TextRenderer.DrawText(g, Text, Font, Bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.Top);
		}

		public bool CheckPerformClickAtPoint(Point Screenpoint)
		{
			return false;
		}
	}
}
