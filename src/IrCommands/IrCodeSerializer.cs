/*
 * Packs serial codes into one byte block. Each code gets an index entry holding its action, an
 * offset into a shared byte pool, its part count minus one and its binary option. The pool of
 * every part's bytes follows the entries, and the whole is then prefixed with a header, a length
 * and a leading 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.irtable;

namespace IrCommands
{
    class IrCodeSerializer
    {
        internal static List<byte> SerializeCodes(List<global::be.cyladex.irtable.irtable.SerialCode> codes, global::be.cyladex.irtable.irtable.convertors.IActionConvertor convertor)
        {
            List<byte> list = new List<byte>();
            List<byte> list2 = new List<byte>();
            foreach (SerialCode serialcode in codes)
            {
                list2.AddRange(NumberHelper.ShortToByteArray(convertor.GetActionFromSerialCode(serialcode)));
                // The offset is the pool size before this code's parts are appended, so the first
                // code points at 0 and each later code at the end of the previous code's bytes.
                list2.AddRange(NumberHelper.IntToByteArray(list.Count));
                list2.Add((byte)(serialcode.GetCodePartCount() - 1));
                list2.Add(serialcode.GetBinaryOption());
                foreach (SerialCodePart serialcodepart in serialcode.GetSerialCodePartList())
                {
                    list.AddRange(serialcodepart.GetCodeBytes());
                }
            }
            list2.AddRange(list);
            List<byte> list3 = new List<byte>();
            list3.AddRange(NumberHelper.ShortToByteArray((short)(codes.Count + 1)));
            list3.AddRange(NumberHelper.IntToByteArray(list2.Count + 8));
            list3.Add(0);
            list3.Add(0);
            list2.InsertRange(0, list3);
            // The length is taken after the header is inserted, so it covers the header, the
            // entries and the pool, but not itself or the leading 1.
            list2.InsertRange(0, NumberHelper.IntToByteArray(list2.Count));
            list2.Insert(0, 1);
            return list2;
        }

    }
}
