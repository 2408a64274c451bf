/*
 * Holds a timed function's single output set and its delay in seconds. Clone deep-copies the set,
 * and the printed settings add a delay row after the base settings.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A timed function (function 5): switches its output for mDelay seconds.
    /// </summary>
    public class TTTimedFnc : TTScreenDevice
    {
        public TTFncSet mOutput = new TTFncSet();
        public int mDelay;

        /// <summary>
        /// The central unit is fixed at 0, and room and icon are passed through to the base.
        /// </summary>
        public TTTimedFnc(string name, short nr, int room, int icon)
            : base(name, 0, 5, nr, room, icon)
        {
        }

        public override object Clone()
        {
            TTTimedFnc other = CopyScreenTo(new TTTimedFnc("", 0, 0, 0));
            other.mOutput = mOutput.Clone();
            other.mDelay = mDelay;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { mOutput };
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            // The base rows come first, then the delay, so a delay of 30 prints as "30 s".
            base.PrintSettings(element, tabel);
            element.AddText(new string[] { "Delay", mDelay + " s" }, new int[] { 10, 80 }, 3);
        }
    }
}
