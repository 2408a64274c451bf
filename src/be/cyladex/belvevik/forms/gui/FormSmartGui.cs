using be.cyladex.guitable.guitable;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// The properties of a GUI for the small smart screen (TDS 15101): its name, address and pages.
    /// A GUI made by hand has pages of its own; a generated one has a page per room, of which only
    /// whether it is shown is chosen here.
    /// </summary>
    public class FormSmartGui : FormGui
    {
        /// <summary>
        /// A new smart GUI laid out by hand.
        /// </summary>
        public FormSmartGui(FormMain parent)
            : base(null, parent, DoipGuiTable.TDS_SW5, true)
        {
        }

        public FormSmartGui(DoipGuiTable gui, FormMain parent, int key)
            : base(gui, parent, DoipGuiTable.TDS_SW5, true)
        {
        }
    }
}
