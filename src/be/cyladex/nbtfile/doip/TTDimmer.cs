using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A dimmer output (function 2). MinimumDimLevel holds tenths of a volt on modules that set
    /// the minimum as a voltage and a percentage on the others; both run from 0 to 40.
    /// </summary>
    public class TTDimmer : TTOutput
    {
        private bool mOption;
        private int mMinimumDimLevel;

        public TTDimmer(string name, int icon, int room, byte centrale, short nr, int power)
            : this(name, icon, room, centrale, nr, power, false, 0)
        {
        }

        public TTDimmer(string name, int icon, int room, byte centrale, short nr, int power, bool option, int minimumDimLevel)
            : base(name, icon, room, centrale, 2, nr, power)
        {
            mOption = option;
            mMinimumDimLevel = minimumDimLevel;
        }

        /// <summary>
        /// The per-module flag of the dimmer (e.g. fluorescent instead of normal dimming).
        /// </summary>
        public bool Option
        {
            get { return mOption; }
            set
            {
                if (mOption != value)
                {
                    mOption = value;
                    OnPropertyChanged("Option");
                }
            }
        }

        public int MinimumDimLevel
        {
            get { return mMinimumDimLevel; }
            set
            {
                if (mMinimumDimLevel != value)
                {
                    mMinimumDimLevel = value;
                    OnPropertyChanged("MinimumDimLevel");
                }
            }
        }

        /// <summary>
        /// The minimum dim level in the unit of the module: volts (e.g. 1.5) or percent.
        /// </summary>
        public decimal GetMinimumDimValue(MinDimLevelSupport support)
        {
            switch (support)
            {
                case MinDimLevelSupport.VOLTAGE:
                    return mMinimumDimLevel / 10m;
                case MinDimLevelSupport.PROCENT:
                    return mMinimumDimLevel;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Stores a value given in the unit of the module: 1.5 V is kept as 15, 20 % as 20. A
        /// module without a minimum level keeps the stored value.
        /// </summary>
        public void SetMinimumDimValueInVolt(decimal value, MinDimLevelSupport support)
        {
            switch (support)
            {
                case MinDimLevelSupport.VOLTAGE:
                    MinimumDimLevel = (int)Math.Round(value * 10m);
                    break;
                case MinDimLevelSupport.PROCENT:
                    MinimumDimLevel = (int)Math.Round(value);
                    break;
            }
        }

        public override object Clone()
        {
            return CopyScreenTo(new TTDimmer("", 0, 0, 0, 0, mPower, mOption, mMinimumDimLevel));
        }
    }
}
