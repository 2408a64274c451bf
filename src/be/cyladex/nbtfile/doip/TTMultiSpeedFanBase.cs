/*
 * Base for fans whose speeds or valves each have their own output: FunctionSetList maps a speed
 * key, counted from 1, to that output's function set. The shared mSpeeds table names keys 1 to 5
 * for printing. The control type and supported speeds are properties that raise a change notice
 * only when the value really changes. Subclasses clone through CopyFanTo, which deep-copies the
 * list, and Print lists each output that is set, in key order.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A fan with several speeds (ventilation, fan coil): FunctionSetList holds the output of
    /// each speed (or valve), keyed from 1.
    /// </summary>
    public abstract class TTMultiSpeedFanBase : TTOutput
    {
        /// <summary>
        /// The label of each function set key.
        /// </summary>
        public static readonly SortedList<int, string> mSpeeds = new SortedList<int, string>()
        {
            { 1, "Low" }, { 2, "Medium" }, { 3, "High" }, { 4, "Speed 4" }, { 5, "Speed 5" }
        };

        /// <summary>
        /// May hold null entries: GetFunctionSet and Print both allow for them, and CopyFanTo keeps
        /// them as null.
        /// </summary>
        public SortedList<int, TTFncSet> FunctionSetList = new SortedList<int, TTFncSet>();
        private FanControlType mControlType;
        private FanSupportedSpeeds mSupportedSpeeds;

        protected TTMultiSpeedFanBase(string name, byte centrale, byte fnc, short nr, int room, int icon, FanControlType controlType, FanSupportedSpeeds supportedSpeeds)
            : base(name, icon, room, centrale, fnc, nr, 0)
        {
            mControlType = controlType;
            mSupportedSpeeds = supportedSpeeds;
        }

        public FanControlType VentilationControlType
        {
            get { return mControlType; }
            set
            {
                if (mControlType != value)
                {
                    mControlType = value;
                    OnPropertyChanged("VentilationControlType");
                }
            }
        }

        public FanSupportedSpeeds SupportedFanSpeeds
        {
            get { return mSupportedSpeeds; }
            set
            {
                if (mSupportedSpeeds != value)
                {
                    mSupportedSpeeds = value;
                    OnPropertyChanged("SupportedFanSpeeds");
                }
            }
        }

        /// <summary>
        /// The function set under a key; an empty one when the key has none.
        /// </summary>
        public TTFncSet GetFunctionSet(int key)
        {
            TTFncSet fncSet;
            // A missing key or a null entry gives a new empty set that is not added to the list,
            // so changes made to it are not kept.
            if (FunctionSetList.TryGetValue(key, out fncSet) && fncSet != null)
            {
                return fncSet;
            }
            return new TTFncSet();
        }

        protected T CopyFanTo<T>(T other) where T : TTMultiSpeedFanBase
        {
            // other must come with an empty FunctionSetList, since Add throws on a key it already
            // has. Null entries are copied as null and the others are cloned, so the copy shares
            // no set with this fan.
            CopyScreenTo(other);
            other.mPower = mPower;
            other.mControlType = mControlType;
            other.mSupportedSpeeds = mSupportedSpeeds;
            foreach (KeyValuePair<int, TTFncSet> pair in FunctionSetList)
            {
                other.FunctionSetList.Add(pair.Key, pair.Value == null ? null : pair.Value.Clone());
            }
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return FunctionSetList.Values;
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            PrintSettings(element, tabel);
            element.AddBlankLine(6);
            foreach (KeyValuePair<int, TTFncSet> pair in FunctionSetList)
            {
                if (pair.Value != null && pair.Value.mFnc != 0)
                {
                    // Keys 1 to 5 take their name from mSpeeds; any other key prints as its
                    // number, so key 7 prints as "7".
                    string label = mSpeeds.ContainsKey(pair.Key) ? mSpeeds[pair.Key] : pair.Key.ToString();
                    element.AddText(new string[] { label, tabel.GetDisplayString(pair.Value) }, new int[] { 10, 80 }, 3);
                }
            }
        }
    }
}
