namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The line tags of the installation file that the devices read and write themselves: the
    /// same looked-up tags as IniWriter and IniReader use for these records.
    /// </summary>
    internal static class Nbt
    {
        /// <summary>
        /// The first line of a function: tag;function code;number;name;...
        /// </summary>
        public static readonly string tsfHeader = IniStringTable.Strings.Get(1858);

        /// <summary>
        /// A function set record: tag;type;function;central unit;load;action;level;option;...
        /// (IniReader.SplitRecord gives a TTFncSet line this tag).
        /// </summary>
        public static readonly string tsfLogFnc = IniStringTable.Strings.Get(8420);

        /// <summary>
        /// The name written for an object without a name, followed by its number.
        /// </summary>
        public const string tsfObject = "OBJECT ";

        /// <summary>
        /// The name of an unused device of a module.
        /// </summary>
        public static readonly string tsfEmpty = IniStringTable.Strings.Get(29948);
    }
}
