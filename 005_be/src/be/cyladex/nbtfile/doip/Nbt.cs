namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The line tags of the installation file that the devices read and write themselves.
    /// </summary>
    internal static class Nbt
    {
        /// <summary>
        /// The first line of a function: tag;function code;number;name;...
        /// </summary>
        public const string tsfHeader = "FUNCTION";

        /// <summary>
        /// The first line of a device of a module: tag;index;kind;number;name;...
        /// </summary>
        public const string tsfDevice = "SHOWDEVICE";

        /// <summary>
        /// A function set line: tag;type;function;central unit;load;action;level;option;...
        /// </summary>
        public const string tsfLogFnc = "DIMMER ITEM";

        /// <summary>
        /// The name written for an object without a name, followed by its number.
        /// </summary>
        public const string tsfObject = "OBJECT ";

        /// <summary>
        /// The name of an unused device of a module.
        /// </summary>
        public const string tsfEmpty = "EMPTY";
    }
}
