namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// One line of an interface's status details: what it is and its value.
    /// </summary>
    public class InterfaceStatusLine
    {
        public InterfaceStatusLine(string item, string value)
        {
            Item = item;
            Value = value;
        }

        public string Item { get; private set; }

        public string Value { get; private set; }
    }
}
