namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Function numbers of devices, by name, for the screens that pass them to a function selector.
    /// </summary>
    public static class TTFnc
    {
        public const int Dev_VideoDoorPhone = DoipTable.FNC_VIDEODOORPHONE;
    }
}
