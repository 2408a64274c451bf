/*
 * Maps a sensor kind and an input and output number to an integer code. led and buttonspin add
 * output*10+input to their base, plus 40 when shifted; buttonpeer adds the output to 502; power is
 * 501; any other sensor is 500.
 */
using be.cyladex.nbtbase.constants;
using be.cyladex.irtable.irtable;
using Sensors = be.cyladex.nbtbase.constants.Sensors;

namespace SensorCodes
{
    internal class SensorCodeMapper
    {
        public static int ComputeSensorCode(Sensors sensor, int input, int output, bool shifted)
        {
            switch (sensor)
            {
                case Sensors.led:
                    return OffsetCode(590, input, output, shifted);
                case Sensors.buttonspin:
                    return OffsetCode(510, input, output, shifted);
                case Sensors.buttonpeer:
                    return 502 + output;
                case Sensors.power:
                    return 501;
                default:
                    return 500;
            }
        }

        private static int OffsetCode(int baseCode, int input, int output, bool shifted)
        {
            // Example: output 2, input 3, shifted gives w = 23 + 40 = 63, so a led yields 590 + 63
            // = 653.
            int w = output * 10 + input;
            if (shifted)
            {
                w = w + 40;
            }
            return baseCode + w;
        }
    }
}
