using System.Drawing;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// A control of a render panel that draws itself into the panel's picture, so controls above
	/// each other show through their transparent parts.
	/// </summary>
	public interface IRenderedControl
	{
		/// <summary>
		/// Draws the control at its place in the panel; activeControl is the control being moved
		/// or edited.
		/// </summary>
		void PaintToBitmap(Graphics g, IRenderedControl activeControl);

		/// <summary>
		/// Clicks the control when the screen point lies on it, and tells whether it did.
		/// </summary>
		bool CheckPerformClickAtPoint(Point Screenpoint);
	}
}
