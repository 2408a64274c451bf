using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A motion detector function (function 12): switches Output on motion for Delay seconds,
    /// optionally only when the light condition (a light sensor level) and an extra condition
    /// hold. InterfaceAddress is the input interface that holds the detector, or null.
    /// </summary>
    public class TTMotionDetector : TTDevice
    {
        public TTFncSet Output = new TTFncSet();
        public TTFncSet LightCondition = new TTFncSet();
        public TTFncSet ExtraCondition = new TTFncSet();
        public int Delay;
        public BusAdres InterfaceAddress;

        public TTMotionDetector(string name, short nr)
            : base(name, 0, 12, nr)
        {
        }

        public bool HasOutput()
        {
            return Output != null && Output.mFnc != 0;
        }

        public bool HasLightCondition()
        {
            return LightCondition != null && LightCondition.mFnc != 0;
        }

        public bool HasExtraCondition()
        {
            return ExtraCondition != null && ExtraCondition.mFnc != 0;
        }

        public override object Clone()
        {
            TTMotionDetector other = CopyBaseTo(new TTMotionDetector("", 0));
            other.Output = Output == null ? new TTFncSet() : Output.Clone();
            other.LightCondition = LightCondition == null ? new TTFncSet() : LightCondition.Clone();
            other.ExtraCondition = ExtraCondition == null ? new TTFncSet() : ExtraCondition.Clone();
            other.Delay = Delay;
            other.InterfaceAddress = InterfaceAddress;
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new TTFncSet[] { Output, LightCondition, ExtraCondition };
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            element.AddText(new string[] { "Delay", Delay + " s" }, new int[] { 10, 80 }, 3);
        }
    }
}
