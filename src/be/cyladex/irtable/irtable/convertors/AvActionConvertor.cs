/*
 * Turns a serial code into a short built from its zone/source number byte and an action byte. The
 * action byte is looked up by name in the amplifier action table, or else parsed from the name.
 */
using System;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.irtable.irtable.convertors
{
    using System.Runtime.CompilerServices;
    public class AvActionConvertor : IActionConvertor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public short GetActionFromSerialCode(SerialCode code)
        {
            foreach (var kv in SerialLibrary.GetAmplifierActions(true))
            {
                if (kv.Value == code.mName)
                {
                    return NumberHelper.BytesToShort((byte)(code.mZoneSourceNr), (byte)kv.Key);
                }
            }

            // The fallback reads the name after its first four characters; a short or null name, a
            // non-number or a value over 255 yields 0.
            try
            {
                return NumberHelper.BytesToShort((byte)code.mZoneSourceNr, byte.Parse(code.mName.Substring(4).Trim()));
            }
            catch (Exception){}

            return 0x0;
        }
    }
}
