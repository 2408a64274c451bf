/*
 * Keeps a general mood's levels as one int array per central unit, for relays and for dimmers, in
 * two sorted lists keyed by unit number, plus five extra function sets. Reads, writes and listings
 * go through the static helpers below, which treat a missing unit or an index past the array end
 * as UNCOUPLED. GetAllFunctionSets turns each coupled level into a function set, and Print prints
 * those with their level text, followed by the extra functions. Clone deep-copies every level
 * array and extra set.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A general mood (function 10): a level for every relay and dimmer, per central unit, and up
    /// to five extra functions. Level 3 means "uncoupled": the output is left as it is. A global
    /// mood works on every central unit.
    /// </summary>
    public class TTGeneralMood : TTScreenDevice
    {
        public const int UNCOUPLED = 3;
        public const int EXTRA_COUNT = 5;
        /// <summary>
        /// The length of a newly made level array; SetLevel grows an array past it when a higher
        /// number is written.
        /// </summary>
        private const int OUTPUT_COUNT = 505;

        /// <summary>
        /// Relay levels per central unit, indexed by relay number.
        /// </summary>
        public SortedList<int, int[]> mRlvl = new SortedList<int, int[]>();
        /// <summary>
        /// Dimmer levels (0 to 100) per central unit, indexed by dimmer number.
        /// </summary>
        public SortedList<int, int[]> mDlvl = new SortedList<int, int[]>();
        /// <summary>
        /// Never null: filled in the constructor and kept so by SetExtFncs.
        /// </summary>
        private TTFncSet[] mExtFncs = new TTFncSet[EXTRA_COUNT];
        private bool mGlobal;

        public TTGeneralMood(string name, byte centrale, short nr, bool global)
            : base(name, centrale, 10, nr, 0, 0)
        {
            mGlobal = global;
            for (int i = 0; i < EXTRA_COUNT; i++)
            {
                mExtFncs[i] = new TTFncSet();
            }
        }

        public bool GetGlobal()
        {
            return mGlobal;
        }

        public void SetGlobal(bool global)
        {
            mGlobal = global;
        }

        public int GetRlvl(int relay, int centrale)
        {
            return GetLevel(mRlvl, relay, centrale);
        }

        public void SetRlvl(int relay, int level, int centrale)
        {
            SetLevel(mRlvl, relay, level, centrale);
        }

        public int GetDlvl(int dimmer, int centrale)
        {
            return GetLevel(mDlvl, dimmer, centrale);
        }

        public void SetDlvl(int dimmer, int level, int centrale)
        {
            SetLevel(mDlvl, dimmer, level, centrale);
        }

        /// <summary>
        /// The relay levels of a central unit; all uncoupled when none is set.
        /// </summary>
        public int[] GetRelais(int centrale)
        {
            // A stored array is returned itself, so writing into it changes the mood. The fresh
            // array for an unknown unit is not stored, so writes to it are lost.
            return GetLevels(mRlvl, centrale);
        }

        public void SetRelais(int[] levels, byte centrale)
        {
            // Stores the caller's array as it is, replacing any earlier one for that unit, so
            // later changes the caller makes to that array show in the mood.
            mRlvl[centrale] = levels;
        }

        public int[] GetDimmers(int centrale)
        {
            return GetLevels(mDlvl, centrale);
        }

        public void SetDimmers(int[] levels, byte centrale)
        {
            mDlvl[centrale] = levels;
        }

        /// <summary>
        /// Forgets every relay and dimmer level of a central unit.
        /// </summary>
        public void Clear(int centrale)
        {
            mRlvl.Remove(centrale);
            mDlvl.Remove(centrale);
        }

        public TTFncSet GetExtFncs(int index)
        {
            return mExtFncs[index];
        }

        public void SetExtFncs(int index, TTFncSet fncSet)
        {
            mExtFncs[index] = fncSet ?? new TTFncSet();
        }

        /// <summary>
        /// The text of a level: uncoupled, off, on (255 or 100) or a percentage.
        /// </summary>
        public string GetLevelString(int level)
        {
            // A new ResourceManager is made on every call; the texts come from the GMDForm
            // resources in the assembly that holds BelvevikNames.
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.GMDForm", typeof(BelvevikNames).Assembly);
            // UNCOUPLED is matched as a value, so a level of 3 reads as the uncoupled text and
            // never as "3 %". Both 100 and 255 give the on text, and 40 gives "40 %".
            switch (level)
            {
                case UNCOUPLED:
                    return rm.GetString("Uncoupled");
                case 0:
                    return rm.GetString("OFF");
                case 100:
                case 255:
                    return rm.GetString("ON");
                default:
                    return level + " %";
            }
        }

        private static int GetLevel(SortedList<int, int[]> levels, int nr, int centrale)
        {
            int[] list;
            // A negative number, a unit with no array and a number past the array end all read as
            // UNCOUPLED, so callers never get an index exception here.
            if (nr < 0 || !levels.TryGetValue(centrale, out list) || nr >= list.Length)
            {
                return UNCOUPLED;
            }
            return list[nr];
        }

        private static void SetLevel(SortedList<int, int[]> levels, int nr, int level, int centrale)
        {
            // A negative number is ignored. The first write for a unit creates its array of
            // OUTPUT_COUNT uncoupled levels.
            if (nr < 0)
            {
                return;
            }
            int[] list;
            if (!levels.TryGetValue(centrale, out list))
            {
                list = NewLevels(OUTPUT_COUNT);
                levels.Add(centrale, list);
            }
            // Grows the array to nr + 1 and fills the new tail with UNCOUPLED. Writing relay 600
            // on a fresh unit resizes 505 to 601 and fills 505 to 599. Array.Resize makes a new
            // array, so it must be put back into the list or the write would be lost.
            if (nr >= list.Length)
            {
                int old = list.Length;
                Array.Resize(ref list, nr + 1);
                for (int i = old; i < list.Length; i++)
                {
                    list[i] = UNCOUPLED;
                }
                levels[centrale] = list;
            }
            list[nr] = level;
        }

        private static int[] GetLevels(SortedList<int, int[]> levels, int centrale)
        {
            int[] list;
            if (levels.TryGetValue(centrale, out list))
            {
                return list;
            }
            return NewLevels(OUTPUT_COUNT);
        }

        private static int[] NewLevels(int count)
        {
            int[] list = new int[count];
            for (int i = 0; i < count; i++)
            {
                list[i] = UNCOUPLED;
            }
            return list;
        }

        public override object Clone()
        {
            // mGlobal goes in through the constructor. The level arrays and extra sets are cloned,
            // so edits to the copy leave this mood unchanged.
            TTGeneralMood other = CopyScreenTo(new TTGeneralMood("", 0, 0, mGlobal));
            foreach (KeyValuePair<int, int[]> pair in mRlvl)
            {
                other.mRlvl.Add(pair.Key, (int[])pair.Value.Clone());
            }
            foreach (KeyValuePair<int, int[]> pair in mDlvl)
            {
                other.mDlvl.Add(pair.Key, (int[])pair.Value.Clone());
            }
            for (int i = 0; i < EXTRA_COUNT; i++)
            {
                other.mExtFncs[i] = mExtFncs[i].Clone();
            }
            return other;
        }

        /// <summary>
        /// The coupled relays and dimmers (as function sets with their level) and the extra
        /// functions.
        /// </summary>
        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // Relays come before dimmers, each in ascending unit order, then the five extra sets.
            // The list is built fresh on every call, so adding to or removing from it does not
            // change the mood.
            List<TTFncSet> sets = new List<TTFncSet>();
            AddLevelSets(sets, mRlvl, 1);
            AddLevelSets(sets, mDlvl, 2);
            sets.AddRange(mExtFncs);
            return sets;
        }

        private static void AddLevelSets(List<TTFncSet> sets, SortedList<int, int[]> levels, byte fnc)
        {
            foreach (KeyValuePair<int, int[]> pair in levels)
            {
                for (int nr = 0; nr < pair.Value.Length; nr++)
                {
                    // Only coupled levels become sets. The unit key is cast to byte, the number to
                    // short and the level to byte, so dimmer 12 at 50 on unit 2 gives new
                    // TTFncSet(2, 12, 2, 0, 50, 0).
                    if (pair.Value[nr] != UNCOUPLED)
                    {
                        sets.Add(new TTFncSet(fnc, (short)nr, (byte)pair.Key, 0, (byte)pair.Value[nr], 0));
                    }
                }
            }
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            PrintSettings(element, tabel);
            element.AddBlankLine(6);
            foreach (TTFncSet fncSet in GetAllFunctionSets())
            {
                // Function 1 or 2 marks the level sets built by AddLevelSets, printed with their
                // level text; other sets, such as the extra functions, go through PrintFncSet.
                if (fncSet.mFnc == 1 || fncSet.mFnc == 2)
                {
                    element.AddText(new string[] { GetLevelString(fncSet.Lvl), tabel.GetDisplayString(fncSet) }, new int[] { 10, 80 }, 3);
                }
                else
                {
                    PrintFncSet(element, tabel, fncSet);
                }
            }
        }
    }
}
