namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Summary description for Presets.
    /// </summary>
    public enum Presets
    {
        /// <summary>
        /// Numbering starts at 1, so a zeroed value is not a valid preset.
        /// </summary>
        DAY = 1,
        NIGHT = 2,
        STANDY = 3,
        COOLNIGHT = 4,
        COMPENSATION = 5,
        /// <summary>
        /// The names the sensor screen uses; the standby value is the hysteresis.
        /// </summary>
        day = DAY,
        night = NIGHT,
        hysteris = STANDY,
        cooling_night = COOLNIGHT,
        compensation = COMPENSATION,
    }
}
