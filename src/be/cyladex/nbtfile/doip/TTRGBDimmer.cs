/*
 * Holds the three dimmer function sets of an RGB dimmer, one per colour, on a given central unit.
 * Clone deep-copies them, and Print lists each colour that is set under the heading and settings.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An RGB dimmer (function 217): three dimmers for red, green and blue.
    /// </summary>
    public class TTRGBDimmer : TTScreenDevice
    {
        public TTFncSet mRood = new TTFncSet();
        public TTFncSet mGroen = new TTFncSet();
        public TTFncSet mBlauw = new TTFncSet();

        /// <summary>
        /// The unit is the third parameter here but goes to the base as its second.
        /// </summary>
        public TTRGBDimmer(string name, short nr, byte centrale)
            : base(name, centrale, 217, nr, 0, 0)
        {
        }

        public override object Clone()
        {
            TTRGBDimmer other = CopyScreenTo(new TTRGBDimmer("", 0, 0));
            other.mRood = mRood.Clone();
            other.mGroen = mGroen.Clone();
            other.mBlauw = mBlauw.Clone();
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { mRood, mGroen, mBlauw };
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            PrintSettings(element, tabel);
            element.AddBlankLine(6);
            string[] colours = { "Red", "Green", "Blue" };
            TTFncSet[] sets = { mRood, mGroen, mBlauw };
            // Red, green and blue keep that order and are matched by index to the colours array. A
            // colour with no function gets no row.
            for (int i = 0; i < sets.Length; i++)
            {
                if (sets[i] != null && sets[i].mFnc != 0)
                {
                    element.AddText(new string[] { colours[i], tabel.GetDisplayString(sets[i]) }, new int[] { 10, 80 }, 3);
                }
            }
        }
    }
}
