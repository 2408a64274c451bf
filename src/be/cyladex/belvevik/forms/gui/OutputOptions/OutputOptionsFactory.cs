/*
 * Picks and builds the options screen for an output by scanning this assembly for classes that
 * implement TTInterfaceScreenPart and carry OutputOptionsAttribute. A candidate must match the
 * output's exact runtime type, and each of its interface and protocol lists must be empty or
 * contain the interface's kind and the mDaliTable protocol. The best-ranked type is instantiated
 * and given extra settings if it is one of the three known dimmer screens. It is then bound to the
 * interface and the output.
 */
using be.cyladex.nbtfile.doip;
using System;
using System.Data;
using System.Linq;
using be.cyladex.belvevik.forms.gui.Attributes;
using be.cyladex.belvevik.forms.IInterfaces;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    public static class OutputOptionsFactory
    {
        public static TTInterfaceScreenPart GetInterfaceScreen(OutputInterface outputInterface, TTOutput output)
        {
            // Ranking puts an explicit interface match first, then an explicit protocol match,
            // then IsDefault. For example, a default screen with empty lists loses to a
            // non-default one that lists this interface kind. A protocol-restricted screen never
            // matches when mDaliTable is null.
            Type screenType = ((from assType in typeof(OutputOptionsFactory).Assembly.GetTypes().Where(assType => assType.GetInterfaces().Any(x => x == typeof(TTInterfaceScreenPart)))
                                let customAtt = (from x in assType.GetCustomAttributes(false) where x.GetType() == typeof(OutputOptionsAttribute) select x).FirstOrDefault() as OutputOptionsAttribute
                                where customAtt != null
                                where customAtt.SupportedDataType == output.GetType()
                                where customAtt.SupportedInterfaces.Length == 0 ||
                                      customAtt.SupportedInterfaces.Length != 0 && customAtt.SupportedInterfaces.Any(x => x == outputInterface.Kind)
                                where customAtt.SupportedProtocol.Length == 0 ||
                                      customAtt.SupportedProtocol.Length != 0 && customAtt.SupportedProtocol.Any(x => outputInterface.mDaliTable != null && outputInterface.mDaliTable.mProtocol == x)
                                orderby customAtt.SupportedInterfaces.Length != 0 && customAtt.SupportedInterfaces.Any(x => (int)x == outputInterface.GetKind()) descending,
                                        customAtt.SupportedProtocol.Length != 0 && customAtt.SupportedProtocol.Any(x => outputInterface.mDaliTable != null && outputInterface.mDaliTable.mProtocol == x) descending,
                                        customAtt.IsDefault descending
                                select assType).FirstOrDefault());

            // No matching screen yields null rather than an exception, so callers must handle it.
            if (screenType == null)
                return null;

            var screenTypeInstance = (TTInterfaceScreenPart)Activator.CreateInstance(screenType);
            // Only these three screen types get extra setup before binding, and the first matching
            // branch wins.
            if (screenTypeInstance is DefaultPowerFetDimmerOptions)
            {
                (screenTypeInstance as DefaultPowerFetDimmerOptions).SetPictureResource(Classes.Resources.PicturesRsm);
                (screenTypeInstance as DefaultPowerFetDimmerOptions).SetLampTypeTranslationResource(Classes.Resources.ListValueRsm);
                (screenTypeInstance as DefaultPowerFetDimmerOptions).SetMinDimLevelSupportType(outputInterface.SupportsMinimumDimLevel());
            }
            else if (screenTypeInstance is DefaultDimmerOptions)
            {
                (screenTypeInstance as DefaultDimmerOptions).SetMinDimLevelSupportType(outputInterface.SupportsMinimumDimLevel());
            }
            else if (screenTypeInstance is DefaultCoupledDimmerOptions)
            {
                (screenTypeInstance as DefaultCoupledDimmerOptions).SetMinDimLevelSupportType(outputInterface.SupportsMinimumDimLevel());
            }
            // Binding happens last, after any type-specific setup.
            screenTypeInstance.TTinterface = outputInterface;
            screenTypeInstance.DataModel = output;
            return screenTypeInstance;
        }
    }
}
