/*
 * A device of function 11 that holds one function set, its output. Clone copies the base fields
 * through CopyBaseTo and then gives the copy a clone of the output set. GetAllFunctionSets returns
 * that set as a one-element array.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A transition function (function 11) with one output.
    /// </summary>
    public class TTTransFnc : TTDevice
    {
        public TTFncSet mOutput = new TTFncSet();

        public TTTransFnc(string name, short nr)
            : base(name, 0, 11, nr)
        {
        }

        public override object Clone()
        {
            TTTransFnc other = CopyBaseTo(new TTTransFnc("", 0));
            // Without this line the copy keeps the empty set that its constructor made, not this
            // device's output.
            other.mOutput = mOutput.Clone();
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { mOutput };
        }
    }
}
