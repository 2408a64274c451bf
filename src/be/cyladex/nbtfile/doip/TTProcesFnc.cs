/*
 * Holds a process function's checked function set, its output set and two integer settings. Clone
 * deep-copies both sets and the settings array, and the settings print as one row.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A process function (function 3): checks mChk and drives mOutp, with two settings.
    /// </summary>
    public class TTProcesFnc : TTDevice
    {
        public TTFncSet mChk = new TTFncSet();
        public TTFncSet mOutp = new TTFncSet();
        private int[] mSettings = new int[2];

        public TTProcesFnc(string name, short nr)
            : base(name, 0, 3, nr)
        {
        }

        /// <summary>
        /// The index must be 0 or 1; any other index throws IndexOutOfRangeException, here and in
        /// SetSetting.
        /// </summary>
        public int GetSetting(int index)
        {
            return mSettings[index];
        }

        public void SetSetting(int index, int value)
        {
            mSettings[index] = value;
        }

        public override object Clone()
        {
            TTProcesFnc other = CopyBaseTo(new TTProcesFnc("", 0));
            other.mChk = mChk.Clone();
            other.mOutp = mOutp.Clone();
            other.mSettings = (int[])mSettings.Clone();
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // The checked set comes first, then the output.
            return new TTFncSet[] { mChk, mOutp };
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            // Both settings share one row, so 10 and 20 print as "10 / 20".
            element.AddText(new string[] { "Settings", mSettings[0] + " / " + mSettings[1] }, new int[] { 10, 80 }, 3);
        }
    }
}
