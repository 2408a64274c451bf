/*
 * Holds a condition's five output slots as three parallel arrays indexed 0 to 4: the function set
 * of each output, its logic value and its condition code. The index accessors read and write one
 * slot at a time. ReadSettings fills the logic values from a split settings line, and Clone
 * deep-copies all three arrays. Print lists, for each output whose function is set, its logic
 * value beside the output's display text.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A condition (function 60): up to five outputs, each with a logic value that joins it to
    /// the others and a condition code.
    /// </summary>
    public class TTCondition : TTDevice
    {
        public const int OUTPUT_COUNT = 5;

        /// <summary>
        /// Never holds null: the constructor fills every slot and SetOutput swaps null for an empty
        /// set, so Clone and Print can call into each entry without checks.
        /// </summary>
        private TTFncSet[] mOutputs = new TTFncSet[OUTPUT_COUNT];
        private int[] mLogic = new int[OUTPUT_COUNT];
        private byte[] mConditions = new byte[OUTPUT_COUNT];

        public TTCondition(string name, short nr)
            : base(name, 0, 60, nr)
        {
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                mOutputs[i] = new TTFncSet();
            }
        }

        public TTFncSet GetOutput(int index)
        {
            return mOutputs[index];
        }

        public void SetOutput(int index, TTFncSet fncSet)
        {
            mOutputs[index] = fncSet ?? new TTFncSet();
        }

        public int GetLogic(int index)
        {
            return mLogic[index];
        }

        public void setLogic(int index, int logic)
        {
            mLogic[index] = logic;
        }

        public byte GetCondition(int index)
        {
            return mConditions[index];
        }

        public void SetCondition(int index, byte condition)
        {
            mConditions[index] = condition;
        }

        /// <summary>
        /// Reads the settings line: the tag, then one logic value per written output.
        /// </summary>
        public void ReadSettings(string[] par)
        {
            // par[0] is the tag, so par[1] goes to slot 0, and entries past the fifth are ignored.
            // A blank or whitespace entry leaves its slot's earlier value: {tag, "1", " ", "2"}
            // sets slots 0 and 2 only. A non-numeric entry makes Int32.Parse throw.
            for (int i = 1; i < par.Length && i <= OUTPUT_COUNT; i++)
            {
                if (par[i].Trim().Length > 0)
                {
                    mLogic[i - 1] = Int32.Parse(par[i]);
                }
            }
        }

        public override object Clone()
        {
            TTCondition other = CopyBaseTo(new TTCondition("", 0));
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                other.mOutputs[i] = mOutputs[i].Clone();
            }
            other.mLogic = (int[])mLogic.Clone();
            other.mConditions = (byte[])mConditions.Clone();
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // Returns the live array, so callers see the very sets this condition holds, and
            // changes to them show here.
            return mOutputs;
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            element.AddBlankLine(6);
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                if (mOutputs[i].mFnc != 0)
                {
                    element.AddText(new string[] { mLogic[i].ToString(), tabel.GetDisplayString(mOutputs[i]) }, new int[] { 10, 80 }, 3);
                }
            }
        }
    }
}
