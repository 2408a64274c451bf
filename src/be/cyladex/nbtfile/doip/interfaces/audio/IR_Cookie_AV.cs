/*
 * Cookie A/V variant of the audio interface with eight zones, eight sources and eight other
 * devices. Its binary data comes from the serial type of the first device on output 0. That type's
 * codes are expanded with generated zone on/off codes and packed by
 * IrCodeSerializer.SerializeCodes using an AvActionConvertor. The checksum of the block is kept in
 * mCodeChecksum and written by GetOptionLine, so the option line carries a current checksum only
 * after GetInterfaceDataBinary has run; before that it holds 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using System.Resources;
using System.Drawing;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;
using be.cyladex.irtable.irtable.convertors;
using be.cyladex.nbtfile.classes;
using IrCommands;

namespace be.cyladex.nbtfile.doip.interfaces.audio
{
    public class IR_Cookie_AV : AlbeNorInterface
    {
        /// <summary>
        /// Hides the base-class static. InitializeCounts below reads this one, so this kind gets 8
        /// zones.
        /// </summary>
        public static int InterfAudZoneCount = 8;
        /// <summary>
        /// Set only by GetInterfaceDataBinary, from the serialized code block.
        /// </summary>
        int mCodeChecksum;

        public IR_Cookie_AV(bool fillDefaults) : base((int)Interfaces.IR_COOKIE_AV, fillDefaults) { }

        protected override void InitializeCounts()
        {
            mAudZoneCount = InterfAudZoneCount;   
            mAudSourceCount = 8;
            mOtherCount = 8;
        }

        protected override string GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            return RsmInt.GetString("IDname_96");
        }

        /// <summary>
        /// Writes the brand, type and checksum of the first device on output 0. With no IR table or
        /// no device the result is null. Any exception, such as an empty output list, also yields
        /// null.
        /// </summary>
        protected override string GetOptionLine()
        {
            try
            {
                if (mIRtable == null || mIRtable.mOutputs[0].mDevices.Count == 0)
                    return null;

                TTSerialDevice serdev = mIRtable.mOutputs[0].mDevices[0];
                return "ops=" + serdev.mBrand + "," + serdev.mType + "," + mCodeChecksum + ",";
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Reads nothing back from a stored option line.
        /// </summary>
        protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
        {

        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            return (Image)RsmPic.GetObject("UI_AIVa");
        }

        protected override string GetOutputPrintName(int outputIndex)
        {
            return "Cookie A/V";
        }

        public override int GetTDS()
        {
            return 14065;
        }

        /// <summary>
        /// Returns null when there is no IR table, when output 0 has no device, or when the lookup
        /// or serialization throws. In those cases mCodeChecksum keeps its previous value.
        /// </summary>
        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            try
            {
                if (mIRtable == null || mIRtable.mOutputs[0].mDevices.Count == 0)
                    return null;
                TTSerialDevice serdev = mIRtable.mOutputs[0].mDevices[0];
                SerialType type = SerialLibrary.GetSerialType(serdev.mBrand, serdev.mType);
                List<byte> toReturn = IrCodeSerializer.SerializeCodes(ExpandSerialCodes(type), new AvActionConvertor());
                mCodeChecksum = Checksum.Compute(toReturn);
                return toReturn;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the type's codes in order. Generated ZoneSource codes go just before each
        /// PowerOnOff code, and generated ZoneAllSource codes just before each SourceSelect code.
        /// The original code is always kept after them.
        /// </summary>
        private List<SerialCode> ExpandSerialCodes(SerialType t)
        {
            List<SerialCode> list = new List<SerialCode>();
            foreach (SerialCode serialCode in t.mSerialCodes)
            {
                if (serialCode.mName.Equals("PowerOnOff"))
                {
                    list.AddRange(CreateMissingZoneCodes(serialCode, "ZoneSource", t));
                }
                else if (serialCode.mName.Equals("SourceSelect"))
                {
                    list.AddRange(CreateMissingZoneCodes(serialCode, "ZoneAllSource", t));
                }
                list.Add(serialCode);
            }
            return list;
        }

        /// <summary>
        /// Adds only the codes the type lacks for this zone or source number. A missing On code
        /// copies every part of sourceCode with the same sequence numbers and reports binary option
        /// 1. A missing Off code gets one fixed two-byte part. When both codes exist, the result is
        /// empty.
        /// </summary>
        private List<SerialCode> CreateMissingZoneCodes(SerialCode sourceCode, string zoneKind, SerialType serialType)
        {
            List<SerialCode> list = new List<SerialCode>();
            SerialCode serialCode = serialType.GetSerialCode("Zone" + zoneKind + "On", sourceCode.mZoneSourceNr, false);
            if (serialCode == null)
            {
                serialCode = new FixedOptionSerialCode("Zone" + zoneKind + "On", "", "", sourceCode.mZoneSourceNr.ToString());
                foreach (SerialCodePart serialCodePart in sourceCode.GetSerialCodePartList())
                {
                    serialCode.AddSerialCodePart(SerialOutputType.RS232, "HEX", serialCodePart.mVolgNr, serialCodePart.GetCodeBytes(), false);
                }
                list.Add(serialCode);
            }
            SerialCode serialCode2 = serialType.GetSerialCode("Zone" + zoneKind + "Off", sourceCode.mZoneSourceNr, false);
            if (serialCode2 == null)
            {
                serialCode2 = new SerialCode("Zone" + zoneKind + "Off", "", "", sourceCode.mZoneSourceNr.ToString());
                serialCode2.AddSerialCodePart(SerialOutputType.RS232, "HEX", 1, new byte[]
                {
                    180,
                    2
                }, false);
                list.Add(serialCode2);
            }
            return list;
        }

        /// <summary>
        /// A serial code whose binary option is always 1, a value SerializeCodes writes into the
        /// code's index entry.
        /// </summary>
        private class FixedOptionSerialCode : SerialCode
        {
            public FixedOptionSerialCode(string name, string code, string type, string zoneSourceNr) : base(name, code, type, zoneSourceNr) { }
            public override byte GetBinaryOption()
            {
                return 1;
            }
        }
    }
}
