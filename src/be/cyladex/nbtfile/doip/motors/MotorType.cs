namespace be.cyladex.nbtfile.doip.motors
{
    /// <summary>
    /// What a motor moves, as shown on a display: the texts for position 0 and position 100.
    /// </summary>
    public class MotorType
    {
        public string ZeroText;
        public string HundredText;

        public MotorType(string zeroText, string hundredText)
        {
            ZeroText = zeroText;
            HundredText = hundredText;
        }

        public MotorType Clone()
        {
            return new MotorType(ZeroText, HundredText);
        }
    }
}
