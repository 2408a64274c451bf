namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// The texts of the error codes that the central unit reports for interfaces and functions.
    /// </summary>
    public partial class InterfaceStatus
    {
        /// <summary>
        /// Indexed by the error code (the low seven bits of the error byte).
        /// </summary>
        private static readonly string[] ERROR_TEXTS =
        {
            "", "No answer", "Wrong type", "Short circuit", "Overload", "Overheated",
            "No mains voltage", "Low bus voltage", "Configuration error", "Lamp failure",
            "Sensor failure", "Calibrating"
        };

        /// <summary>
        /// The text of an error byte. Bit 7 carries no error of its own, so 0 and 128 both give
        /// the empty text; withCode adds the code's number, e.g. "Overload (4)".
        /// </summary>
        public static string GetErrorString(byte error, bool withCode)
        {
            int code = error & 0x7F;
            string text = code < ERROR_TEXTS.Length ? ERROR_TEXTS[code] : "Unknown error";
            return withCode ? text + " (" + code + ")" : text;
        }
    }
}
