using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A local mood (function 8), timed local mood (9) or step function (118): up to ten outputs
    /// switched together; a timed mood waits mDelay[i] seconds before output i.
    /// </summary>
    public class TTLocalMood : TTScreenDevice
    {
        public const int OUTPUT_COUNT = 10;

        public TTFncSet[] mOutput = new TTFncSet[OUTPUT_COUNT];
        public int[] mDelay = new int[OUTPUT_COUNT];
        /// <summary>
        /// On unless the editor turns it off (timed moods and the automatic start mood do).
        /// </summary>
        public bool mToggle = true;
        private bool mDimmable;

        public TTLocalMood(string name, short nr, int fnc)
            : base(name, 0, (byte)fnc, nr, 0, 0)
        {
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                mOutput[i] = new TTFncSet();
            }
        }

        /// <summary>
        /// A dimmable local mood has a dimmer group under the same number.
        /// </summary>
        public bool Dimmable
        {
            get { return mDimmable; }
            set
            {
                if (mDimmable != value)
                {
                    mDimmable = value;
                    OnPropertyChanged("Dimmable");
                }
            }
        }

        public override object Clone()
        {
            TTLocalMood other = CopyScreenTo(new TTLocalMood("", 0, Fnc));
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                other.mOutput[i] = mOutput[i] == null ? new TTFncSet() : mOutput[i].Clone();
            }
            other.mDelay = (int[])mDelay.Clone();
            other.mToggle = mToggle;
            other.mDimmable = mDimmable;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return mOutput;
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            base.PrintSettings(element, tabel);
            element.AddText(new string[] { "Toggle", mToggle.ToString() }, new int[] { 10, 80 }, 3);
            if (Fnc == 8)
            {
                element.AddText(new string[] { "Dimmable", mDimmable.ToString() }, new int[] { 10, 80 }, 3);
            }
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            if (Fnc != 9)
            {
                base.Print(element, tabel, key, extended, page);
                return;
            }
            // A timed mood prints each output with the delay before it.
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            PrintSettings(element, tabel);
            element.AddBlankLine(6);
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                if (mOutput[i] != null && mOutput[i].mFnc != 0)
                {
                    element.AddText(new string[] { mDelay[i] + " s", tabel.GetDisplayString(mOutput[i]) }, new int[] { 10, 80 }, 3);
                }
            }
        }
    }
}
