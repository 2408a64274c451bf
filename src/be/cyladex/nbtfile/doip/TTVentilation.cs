using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A ventilation function (function 19): a fan with one output per speed.
    /// </summary>
    public class TTVentilation : TTMultiSpeedFanBase
    {
        /// <summary>
        /// The ventilation kinds that can be chosen, keyed by FanControlType.
        /// </summary>
        public static readonly SortedList<int, string> mFanTypes = new SortedList<int, string>()
        {
            { (int)FanControlType.STAND_ALONE, "Stand alone" },
            { (int)FanControlType.CO2, "CO2" },
            { (int)FanControlType.BARBECUE, "Barbecue" }
        };

        /// <summary>
        /// The number of speeds that can be chosen; 4 is for the barbecue kind only.
        /// </summary>
        public static readonly SortedList<int, string> mSupportedSpeeds = new SortedList<int, string>()
        {
            { 1, "1 speed" }, { 2, "2 speeds" }, { 3, "3 speeds" }, { 4, "4 speeds" }
        };

        public TTVentilation(string name, short nr, byte centrale)
            : base(name, centrale, 19, nr, 0, 0, FanControlType.STAND_ALONE, FanSupportedSpeeds.THREE_SPEED_FAN)
        {
        }

        public TTVentilation(string name, short nr, int room, int icon, byte centrale, FanControlType controlType, FanSupportedSpeeds supportedSpeeds)
            : base(name, centrale, 19, nr, room, icon, controlType, supportedSpeeds)
        {
        }

        /// <summary>
        /// Gives every speed (keys 1 up to the number of speeds) a function set and drops the sets
        /// of speeds that are no longer supported.
        /// </summary>
        public void UpdateAmountOfRelais()
        {
            int speeds = (int)SupportedFanSpeeds;
            for (int i = FunctionSetList.Count - 1; i >= 0; i--)
            {
                if (FunctionSetList.Keys[i] > speeds || FunctionSetList.Keys[i] < 1)
                {
                    FunctionSetList.RemoveAt(i);
                }
            }
            for (int key = 1; key <= speeds; key++)
            {
                if (!FunctionSetList.ContainsKey(key))
                {
                    FunctionSetList.Add(key, new TTFncSet());
                }
            }
        }

        public override object Clone()
        {
            return CopyFanTo(new TTVentilation("", 0, 0));
        }
    }
}
