/*
 * Holds a fan function's two function sets, the light output it follows and the fan output it
 * drives, plus a setting and a delay in seconds. Clone deep-copies both sets and copies the two
 * numbers, and the settings print as two labelled rows.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A fan function (function 7): a fan output that follows a light output, with a setting and
    /// a delay in seconds.
    /// </summary>
    public class TTFanFnc : TTDevice
    {
        public TTFncSet mOutplight = new TTFncSet();
        public TTFncSet mOutpfan = new TTFncSet();
        public int mSetting;
        public int mDelay;

        public TTFanFnc(string name, short nr)
            : base(name, 0, 7, nr)
        {
        }

        public override object Clone()
        {
            TTFanFnc other = CopyBaseTo(new TTFanFnc("", 0));
            other.mOutplight = mOutplight.Clone();
            other.mOutpfan = mOutpfan.Clone();
            other.mSetting = mSetting;
            other.mDelay = mDelay;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // Light comes first, then fan; the array is new on each call, but the sets in it are
            // the ones this function holds.
            return new TTFncSet[] { mOutplight, mOutpfan };
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            element.AddText(new string[] { "Setting", mSetting.ToString() }, new int[] { 10, 80 }, 3);
            element.AddText(new string[] { "Delay", mDelay + " s" }, new int[] { 10, 80 }, 3);
        }
    }
}
