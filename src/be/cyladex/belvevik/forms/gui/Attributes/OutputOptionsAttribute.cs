/*
 * Marks a screen-part class with the output data type it edits, the interface kinds and protocol
 * numbers it accepts, and whether it is a default choice. An empty interface or protocol array
 * means no restriction on that axis. The factory and the support check read these values by
 * reflection to pick or validate a screen.
 */
using be.cyladex.nbtbase.constants;
using System;

namespace be.cyladex.belvevik.forms.gui.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class OutputOptionsAttribute : Attribute
    {
        public bool IsDefault { get; private set; }
        public Type SupportedDataType { get; private set; }
        public Interfaces[] SupportedInterfaces { get; private set; }
        public int[] SupportedProtocol { get; private set; }
        public OutputOptionsAttribute(Type supportedDataType, bool isDefault)
        {
            SupportedDataType = supportedDataType;
            // Empty arrays rather than null, so readers can test Length directly without a null
            // check.
            SupportedInterfaces = new Interfaces[0];
            SupportedProtocol = new Int32[0];
            IsDefault = isDefault;
        }

        public OutputOptionsAttribute(Type supportedDataType, bool isDefault, params Interfaces[] supportedInterfaces)
        {
            SupportedDataType = supportedDataType;
            SupportedInterfaces = supportedInterfaces;
            SupportedProtocol = new Int32[0];
            IsDefault = isDefault;
        }

        public OutputOptionsAttribute(Type supportedDataType, bool isDefault, Interfaces[] supportedInterfaces, int[] supportedProtocol)
        {
            SupportedDataType = supportedDataType;
            SupportedInterfaces = supportedInterfaces;
            SupportedProtocol = supportedProtocol;
            IsDefault = isDefault;
        }
    }
}
