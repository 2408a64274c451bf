/*
 * Radio button whose empty Select override ignores directed selection.
 */
using System.Windows.Forms;

namespace be.cyladex.belvevik.diagnostics
{
    class TTRadioButton : RadioButton
    {

        protected override void Select(bool directed, bool forward)
        {
        }
    }
}
