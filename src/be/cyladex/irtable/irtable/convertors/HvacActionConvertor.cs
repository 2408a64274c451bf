/*
 * Turns an IR serial code into a short action number by searching its lowercased name for
 * keywords. GetActionFromSerialCode first picks a category. It then hands setpoint and fan-speed
 * names to a composer, which adds a base, a parsed setpoint number, a cool offset and a fan-level
 * offset. Temperature and humidity get fixed values, and names with no keyword get a fixed
 * default.
 */
using System;
using be.cyladex.nbtbase.constants;
using System.Text.RegularExpressions;

namespace be.cyladex.irtable.irtable.convertors
{
    public class HvacActionConvertor : IActionConvertor
    {
        /// <summary>
        /// Results are 1000 for no keyword, 2000 for humidity, 3000 to 3030 for temperature, and
        /// composed values from 10000 (setpoint) or 20000 (fan speed).
        /// </summary>
        public short GetActionFromSerialCode(SerialCode code)
        {
            string c = code.mName.ToLower();

            Actions hvacAction = getHVACAction(c);
            switch (hvacAction)
            {
                case Actions.SETPOINT:
                case Actions.FAN_SPEED:
                    return getActionIncSetpoint(c, hvacAction == Actions.SETPOINT);
                case Actions.TEMPERATURE:
                    return getActionTemperature(c);
                case Actions.HUMIDITY:
                    return 2000;
            }

            return 1000;
        }
        /// <summary>
        /// Keywords are tested in this order, so a name holding both "setpoint" and "fanspeed"
        /// counts as a setpoint.
        /// </summary>
        private static Actions getHVACAction(string c)
        {
            if (c.Contains("setpoint"))
            {
                return Actions.SETPOINT;
            }
            if (c.Contains("fanspeed"))
            {
                return Actions.FAN_SPEED;
            }
            if (c.Contains("temperature"))
            {
                return Actions.TEMPERATURE;
            }
            if (c.Contains("humidity"))
            {
                return Actions.HUMIDITY;
            }
            return Actions.NONE;
        }
        private static short getActionIncSetpoint(string c, bool setpointIncluded)
        {
            int num = getSetpointValue(c);
            Actions hvacang = getHVACANG(c);
            bool flag = isHeatCool(c);
            if (setpointIncluded)
            {
                return actionComposer(10000, num, hvacang, flag);
            }
            return actionComposer(20000, num, hvacang, flag);
        }
        /// <summary>
        /// Example: "setpoint22 cool fan2" gives 10000 + 22 + 500 + 200 = 10722. The largest
        /// result, 20000 + 99 + 500 + 300 = 20899, still fits in a short.
        /// </summary>
        private static short actionComposer(short fix, int num, Actions hvacang, bool isheatcool)
        {
            int num2 = fix + num;
            if (isheatcool)
            {
                num2 += 500;
            }
            switch (hvacang)
            {
                case Actions.FAN_SPEED_1:
                    num2 += 100;
                    break;
                case Actions.FAN_SPEED_2:
                    num2 += 200;
                    break;
                case Actions.FAN_SPEED_3:
                    num2 += 300;
                    break;
            }
            return (short)num2;
        }
        /// <summary>
        /// Only the fan level matters here, adding 10 per step; the setpoint and the cool flag are
        /// ignored.
        /// </summary>
        private static short getActionTemperature(string c)
        {
            Actions hvacang = getHVACANG(c);
            switch (hvacang)
            {
                case Actions.FAN_SPEED_1:
                    return 3010;
                case Actions.FAN_SPEED_2:
                    return 3020;
                case Actions.FAN_SPEED_3:
                    return 3030;
                default:
                    return 3000;
            }
        }
        private static int getSetpointValue(string c)
        {
            // Takes the first one- or two-digit number not starting with zero, so "setpoint05"
            // gives 5. A digit directly after "fan" is skipped, so "fan1 setpoint22" gives 22.
            Regex regex = new Regex("(?<!fan)[1-9][0-9]?");
            Match match = regex.Match(c);
            if (match.Success)
            {
                return int.Parse(match.Value);
            }
            // A name with no usable number gets a setpoint of 21.
            return 21;
        }
        /// <summary>
        /// Tested in order, and anything other than fan1 to fan3 counts as FAN_AUTO, which adds
        /// nothing in the composer.
        /// </summary>
        private static Actions getHVACANG(string c)
        {
            if (c.Contains("fan1"))
            {
                return Actions.FAN_SPEED_1;
            }
            if (c.Contains("fan2"))
            {
                return Actions.FAN_SPEED_2;
            }
            if (c.Contains("fan3"))
            {
                return Actions.FAN_SPEED_3;
            }
            return Actions.FAN_AUTO;
        }
        /// <summary>
        /// Only "cool" sets the flag that adds 500.
        /// </summary>
        private static bool isHeatCool(string c)
        {
            if (c.Contains("cool"))
            {
                return true;
            }
            return false;
        }
    }
}
