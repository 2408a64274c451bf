/*
 * Base control that re-raises the new, edit and table-changed notifications of an FncSelector as
 * its own events, passing the originating selector on to subscribers.
 */
using be.cyladex.nbtfile.usercontrols;
using System.Windows.Forms;

namespace be.cyladex.nbtfile.userControls
{
    public class FncSelectorContainer : UserControl
    {
        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler Edit_Button_Clicked;
        public event FncSelectorHandler TableChanged;

        /// <summary>
        /// Virtual, unlike the two button forwarders, so a subclass can change what happens on a
        /// table change; with no subscribers nothing is raised.
        /// </summary>
        protected virtual void fncSelector_TableChanged(FncSelector sender)
        {
            TableChanged?.Invoke(sender);
        }

        protected void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            Edit_Button_Clicked?.Invoke(sender);
        }

        protected void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            New_Button_Clicked?.Invoke(sender);
        }
    }
}
