/*
 * Panel whose scroll position stays put when a child control gets focus.
 */
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary> A custom panel. </summary>
    public class CustomPanel : Panel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current position leaves the view where it is.
            return AutoScrollPosition;
        }
    }
}
