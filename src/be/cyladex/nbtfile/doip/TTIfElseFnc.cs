/*
 * Holds the three function sets of an if-else function: the condition, the set run when it holds
 * and the set run when it does not. Clone deep-copies all three, and Print writes them as IF, THEN
 * and ELSE rows under the heading.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An if-else function (function 4): runs mContrue when mCondition holds, else mConfalse.
    /// </summary>
    public class TTIfElseFnc : TTDevice
    {
        public TTFncSet mCondition = new TTFncSet();
        public TTFncSet mContrue = new TTFncSet();
        public TTFncSet mConfalse = new TTFncSet();

        public TTIfElseFnc(string name, short nr)
            : base(name, 0, 4, nr)
        {
        }

        public override object Clone()
        {
            TTIfElseFnc other = CopyBaseTo(new TTIfElseFnc("", 0));
            other.mCondition = mCondition.Clone();
            other.mContrue = mContrue.Clone();
            other.mConfalse = mConfalse.Clone();
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // The order is condition, true branch, false branch, in a new array on each call that
            // holds the live sets.
            return new TTFncSet[] { mCondition, mContrue, mConfalse };
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            element.AddBlankLine(6);
            PrintBranch(element, tabel, "IF", mCondition);
            PrintBranch(element, tabel, "THEN", mContrue);
            PrintBranch(element, tabel, "ELSE", mConfalse);
        }

        private static void PrintBranch(PrintElement element, DoipTable tabel, string label, TTFncSet fncSet)
        {
            // A branch with no function is left out together with its label, so an unset ELSE
            // prints no row at all.
            if (fncSet != null && fncSet.mFnc != 0)
            {
                element.AddText(new string[] { label, tabel.GetDisplayString(fncSet) }, new int[] { 10, 80 }, 3);
            }
        }
    }
}
