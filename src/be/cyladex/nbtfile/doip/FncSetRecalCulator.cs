using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Repoints the function sets of a central unit that is imported from another file: each
    /// map holds, for one function kind, the number in the imported file and the number it got
    /// here; every reference moves to the new central unit.
    /// </summary>
    public class FncSetRecalCulator
    {
        public SortedList<int, int> rgbs = new SortedList<int, int>();
        public SortedList<int, int> lmds = new SortedList<int, int>();
        public SortedList<int, int> gmds = new SortedList<int, int>();
        public SortedList<int, int> tlms = new SortedList<int, int>();
        public SortedList<int, int> steps = new SortedList<int, int>();
        public SortedList<int, int> cons = new SortedList<int, int>();
        public SortedList<int, int> fans = new SortedList<int, int>();
        public SortedList<int, int> flags = new SortedList<int, int>();
        public SortedList<int, int> ifs = new SortedList<int, int>();
        public SortedList<int, int> mess = new SortedList<int, int>();
        public SortedList<int, int> motfncs = new SortedList<int, int>();
        public SortedList<int, int> pros = new SortedList<int, int>();
        public SortedList<int, int> times = new SortedList<int, int>();
        public SortedList<int, int> trans = new SortedList<int, int>();

        private byte mCentrale;

        /// <param name="centrale">The number the imported central unit gets.</param>
        public FncSetRecalCulator(byte centrale)
        {
            mCentrale = centrale;
        }

        /// <summary>
        /// A copy of the set pointing at the imported device under its new number and central
        /// unit; an empty set stays as it is.
        /// </summary>
        public TTFncSet Recal(TTFncSet fncSet)
        {
            if (fncSet == null || fncSet.mFnc == 0)
            {
                return fncSet;
            }
            TTFncSet result = fncSet.Clone();
            int load;
            if (TryGetNewNumber(result.mFnc, result.mCentrale, result.Load, out load))
            {
                result.Load = (short)load;
            }
            else if (result.mFnc == 20)
            {
                // A sensor load carries its central unit in bits 12 to 15.
                result.Load = (short)((result.Load & 0x0FFF) | (mCentrale << 12));
            }
            result.mCentrale = mCentrale;
            return result;
        }

        public FncSet Recal(FncSet fncSet)
        {
            if (fncSet == null || fncSet.GetFnc() == 0)
            {
                return fncSet;
            }
            FncSet result = new FncSet(fncSet.GetFnc(), fncSet.GetLd(), mCentrale);
            result.SetOpt(fncSet.GetOpt());
            result.mAutoFilled = fncSet.mAutoFilled;
            int load;
            if (TryGetNewNumber(fncSet.GetFnc(), fncSet.mCen, fncSet.GetLd(), out load))
            {
                result.SetLd(load);
            }
            return result;
        }

        /// <summary>
        /// The new number of a function of the imported file, if its kind has a map and the map
        /// holds it. Motor functions are keyed by central unit and number.
        /// </summary>
        private bool TryGetNewNumber(int fnc, int centrale, int load, out int newLoad)
        {
            newLoad = load;
            SortedList<int, int> map = GetMap(fnc);
            if (map == null)
            {
                return false;
            }
            int key = fnc == 6 ? (centrale << 16 | (load & 0xFFFF)) : load;
            int value;
            if (!map.TryGetValue(key, out value) && !map.TryGetValue(load, out value))
            {
                return false;
            }
            newLoad = fnc == 6 ? value & 0xFFFF : value;
            return true;
        }

        private SortedList<int, int> GetMap(int fnc)
        {
            switch (fnc)
            {
                case 3: return pros;
                case 4: return ifs;
                case 5: return times;
                case 6: return motfncs;
                case 7: return fans;
                case 8: return lmds;
                case 9: return tlms;
                case 10: return gmds;
                case 11: return trans;
                case 15: return flags;
                case 54: return mess;
                case 60: return cons;
                case 118: return steps;
                case 217: return rgbs;
                default: return null;
            }
        }
    }
}
