using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A relay output (function 1). Option is the per-module flag some modules give a relay
    /// (e.g. inverted on kind 159, internal on kind 249).
    /// </summary>
    public class TTRelay : TTOutput
    {
        private bool mOption;

        public TTRelay(string name, int icon, int room, byte centrale, short nr, int power)
            : this(name, icon, room, centrale, nr, power, false)
        {
        }

        public TTRelay(string name, int icon, int room, byte centrale, short nr, int power, bool option)
            : base(name, icon, room, centrale, 1, nr, power)
        {
            mOption = option;
        }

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

        public override object Clone()
        {
            return CopyScreenTo(new TTRelay("", 0, 0, 0, 0, mPower, mOption));
        }
    }
}
