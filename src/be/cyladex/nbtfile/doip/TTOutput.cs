using System;
using System.Collections.Generic;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An output of an output module (relay, dimmer, motor, fan): a screen device with the power
    /// of its load in watt.
    /// </summary>
    public abstract class TTOutput : TTScreenDevice
    {
        public int mPower;

        /// <summary>
        /// Icon comes before room, as in the module lines of the file.
        /// </summary>
        protected TTOutput(string name, int icon, int room, byte centrale, byte fnc, short nr, int power)
            : base(name, centrale, fnc, nr, room, icon)
        {
            mPower = power;
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            base.Print(element, tabel, key, extended, page);
            if (mPower > 0)
            {
                element.AddText(new string[] { "Power", mPower + " W" }, new int[] { 10, 80 }, 3);
            }
        }
    }
}
