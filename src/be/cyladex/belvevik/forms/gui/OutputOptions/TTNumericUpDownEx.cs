/*
 * Configures a numeric up-down for the kind of minimum dim level an interface supports: volts,
 * percent of light, or hidden when neither is supported.
 */
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    public static class TTNumericUpDownEx
    {
        public static void SetMinimumDimLevelType(this TTNumericUpDown controller, MinDimLevelSupport minmumDimLevelSupportType)
        {
            switch (minmumDimLevelSupportType)
            {
                // Volts in steps of 0.1 with one decimal place, capped at 4.0.
                case MinDimLevelSupport.Voltage:
                    controller.Unit = "V";
                    controller.DecimalPlaces = 1;
                    controller.Increment = 0.1M;
                    controller.Maximum = 4;
                    controller.Visible = true;
                    break;
                // Whole percent steps, capped at 40.
                case MinDimLevelSupport.LightPercent:
                    controller.Unit = "%";
                    controller.DecimalPlaces = 0;
                    controller.Increment = 1;
                    controller.Maximum = 40;
                    controller.Visible = true;
                    break;
                // Only visibility changes here, so the unit and range keep their earlier values.
                // Any other enum value leaves the control untouched.
                case MinDimLevelSupport.None:
                    controller.Visible = false;
                    break;
            }
        }
    }
}
