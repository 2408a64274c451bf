using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A serial device on an audio interface that is neither an audio source nor a zone
    /// (function 129). It is kept in the table under GenerateLookUpKey of its address.
    /// </summary>
    public class TTOtherDevice : TTDevice
    {
        private const byte OTHER_DEVICE_FNC = 129;

        public TTOtherDevice(string name, int load, int centrale)
            : base(name, (byte)centrale, OTHER_DEVICE_FNC, (short)load)
        {
        }

        /// <summary>
        /// The table key of an other device: central unit, function and number, e.g. central 1
        /// and number 5 give 0x01810005.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | OTHER_DEVICE_FNC << 16 | load;
        }

        public override int GetHashCode()
        {
            return Centrale << 24 | Fnc << 16 | (ushort)Load;
        }

        public override object Clone()
        {
            return CopyBaseTo(new TTOtherDevice("", 0, 0));
        }
    }
}
