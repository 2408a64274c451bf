namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Checks the tone sequences a door phone sends.
    /// </summary>
    public static class DtmfChecker
    {
        /// <summary>
        /// The sixteen DTMF symbols.
        /// </summary>
        private const string DTMF_SYMBOLS = "0123456789*#ABCD";

        /// <summary>
        /// True when the text holds only DTMF symbols (A to D in either case); an empty text is
        /// valid, null is not.
        /// </summary>
        public static bool CheckDtmfText(string text)
        {
            if (text == null)
            {
                return false;
            }
            foreach (char c in text.ToUpperInvariant())
            {
                if (DTMF_SYMBOLS.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
