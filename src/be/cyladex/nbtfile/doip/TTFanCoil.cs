using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A fan coil function (function 22): function sets 1 to 3 drive the fan speeds, 4 the
    /// heating valve and 5 the cooling valve. The two settings and four options are written to
    /// the file in this order: mTMinHeating, mHysteresisHeating (FanSetting1, 2),
    /// mTMaxCooling, mHysteresisCooling, mAutoSummerWinter, mAutoModeHysteresis (FanOption1-4).
    /// </summary>
    public class TTFanCoil : TTMultiSpeedFanBase
    {
        public const int HEATING_MODE = 95;
        public const int COOLING_MODE = 96;
        private const int HEATING_VALVE = 4;
        private const int COOLING_VALVE = 5;

        public int mTMinHeating;
        public int mHysteresisHeating;
        public bool mTMaxCooling;
        public bool mHysteresisCooling;
        public bool mAutoSummerWinter;
        public bool mAutoModeHysteresis;

        public TTFanCoil(string name, short nr, byte centrale)
            : base(name, centrale, 22, nr, 0, 0, (FanControlType)121, FanSupportedSpeeds.THREE_SPEED_FAN)
        {
        }

        public TTFanCoil(string name, short nr, byte centrale, FanControlType controlType, FanSupportedSpeeds supportedSpeeds)
            : base(name, centrale, 22, nr, 0, 0, controlType, supportedSpeeds)
        {
        }

        public int FanSetting1
        {
            get { return mTMinHeating; }
            set { mTMinHeating = value; }
        }

        public int FanSetting2
        {
            get { return mHysteresisHeating; }
            set { mHysteresisHeating = value; }
        }

        public bool FanOption1
        {
            get { return mTMaxCooling; }
            set { mTMaxCooling = value; }
        }

        public bool FanOption2
        {
            get { return mHysteresisCooling; }
            set { mHysteresisCooling = value; }
        }

        public bool FanOption3
        {
            get { return mAutoSummerWinter; }
            set { mAutoSummerWinter = value; }
        }

        public bool FanOption4
        {
            get { return mAutoModeHysteresis; }
            set { mAutoModeHysteresis = value; }
        }

        /// <summary>
        /// Heating needs an output on the heating valve.
        /// </summary>
        public bool AllowHeating
        {
            get { return HasOutput(HEATING_VALVE); }
        }

        public bool AllowCooling
        {
            get { return HasOutput(COOLING_VALVE); }
        }

        /// <summary>
        /// Ventilation needs an output on the first fan speed.
        /// </summary>
        public bool AllowVentilation
        {
            get { return HasOutput(1); }
        }

        /// <summary>
        /// Whether the fan coil serves a sensor mode: 95 heating, 96 cooling; other modes only
        /// need the fan.
        /// </summary>
        public bool SupportsMode(int mode)
        {
            switch (mode)
            {
                case HEATING_MODE:
                    return AllowHeating;
                case COOLING_MODE:
                    return AllowCooling;
                default:
                    return AllowVentilation;
            }
        }

        private bool HasOutput(int key)
        {
            TTFncSet fncSet;
            return FunctionSetList.TryGetValue(key, out fncSet) && fncSet != null && fncSet.HasDevice();
        }

        public override object Clone()
        {
            TTFanCoil other = CopyFanTo(new TTFanCoil("", 0, 0));
            other.mTMinHeating = mTMinHeating;
            other.mHysteresisHeating = mHysteresisHeating;
            other.mTMaxCooling = mTMaxCooling;
            other.mHysteresisCooling = mHysteresisCooling;
            other.mAutoSummerWinter = mAutoSummerWinter;
            other.mAutoModeHysteresis = mAutoModeHysteresis;
            return other;
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            base.PrintSettings(element, tabel);
            element.AddText(new string[] { "Settings", mTMinHeating + " / " + mHysteresisHeating }, new int[] { 10, 80 }, 3);
        }
    }
}
