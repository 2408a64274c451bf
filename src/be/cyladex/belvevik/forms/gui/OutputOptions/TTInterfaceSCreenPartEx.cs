/*
 * Checks whether an existing screen part's OutputOptionsAttribute accepts a given data model,
 * parent interface kind and optional protocol. It only answers yes or no, and a screen marked
 * default skips the interface and protocol restrictions.
 */
using be.cyladex.nbtbase.constants;
using be.cyladex.belvevik.forms.gui.Attributes;
using be.cyladex.belvevik.forms.IInterfaces;
using System;
using System.Linq;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    public static class TTInterfaceScreenPartEx
    {
        public static bool IsDataModelSupported(this TTInterfaceScreenPart screenPart, Interfaces parentInterface, Object model, int? supportedProtocol = null)
        {
            var customAtt = (from x in screenPart.GetType().GetCustomAttributes(false) where x.GetType() == typeof(OutputOptionsAttribute) select x).FirstOrDefault();
            if (customAtt == null)
                return false;

            var att = customAtt as OutputOptionsAttribute;
            if (att == null)
                return false;

            // This is an exact runtime type match, so a subclass of the supported type is
            // rejected.
            if ((att as OutputOptionsAttribute).SupportedDataType != model.GetType())
                return false;

            if (!att.IsDefault && att.SupportedInterfaces.Length != 0 && !att.SupportedInterfaces.Any(x => x == parentInterface))
                return false;

            // A null protocol skips this test, as does an empty protocol list.
            if (supportedProtocol.HasValue && (!att.IsDefault && att.SupportedProtocol.Length != 0 && !att.SupportedProtocol.Any(x => x == supportedProtocol.Value)))
                return false;

            return true;
        }
    }
}
