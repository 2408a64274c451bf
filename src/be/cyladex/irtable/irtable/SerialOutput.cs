using System.Collections.Generic;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// Base for one output of a controller; each output owns the list of devices wired to it, which
    /// is never null after construction.
    /// </summary>
    public abstract class SerialOutput
    {
        public int mIndex;
        public List<TTSerialDevice> mDevices;

        public abstract SerialOutputType SerialOutputType { get; }

        protected SerialOutput()
        {
            mDevices = new List<TTSerialDevice>();
        }

        /// <summary>
        /// The zone and source indexes count relative to this output and relative to the device, so
        /// callers must convert before calling.
        /// </summary>
        public abstract SerialCodePart GetAmpCode(int zoneIndexTovOutput, int zoneIndexTovDevice, int code, int volgnr);

        public abstract SerialCodePart GetSrcCode(int sourceIndexTovOutput, int zoneIndexTovDevice, int code, int volgnr);

        public abstract SerialCodePart GetOtherCode(int IndexTovOutput, int code, int volgnr);

        /// <summary>
        /// The serial type of the device that holds the index-th zone (or source) of this output,
        /// counting over the devices in their order; null when there is none.
        /// </summary>
        protected SerialType GetSerialTypeForIndex(int indexTovOutput, bool sources)
        {
            foreach (TTSerialDevice device in mDevices)
            {
                int count = sources ? device.mSources.Count : device.mZones.Count;
                if (indexTovOutput < count)
                {
                    return SerialLibrary.GetSerialTypeForDevice(device);
                }
                indexTovOutput -= count;
            }
            return null;
        }

        /// <summary>
        /// Part volgnr of the amplifier code for action code in the device's zone.
        /// </summary>
        protected SerialCodePart GetAmplifierCodePart(int zoneIndexTovOutput, int zoneIndexTovDevice, int code, int volgnr)
        {
            SerialTypeAmplifier amplifier = GetSerialTypeForIndex(zoneIndexTovOutput, false) as SerialTypeAmplifier;
            SerialCode serialCode = amplifier == null ? null : amplifier.GetZoneCodeFor((Actions)code, zoneIndexTovDevice, true);
            return serialCode == null ? null : serialCode.GetCodeForNr(volgnr);
        }

        /// <summary>
        /// Part volgnr of the code for action code of the device's source.
        /// </summary>
        protected SerialCodePart GetSourceCodePart(int sourceIndexTovOutput, int sourceIndexTovDevice, int code, int volgnr)
        {
            SerialTypeAV type = GetSerialTypeForIndex(sourceIndexTovOutput, true) as SerialTypeAV;
            SerialCode serialCode = type == null ? null : type.GetSourceCodeForAction((Actions)code, sourceIndexTovDevice, true);
            return serialCode == null ? null : serialCode.GetCodeForNr(volgnr);
        }

        /// <summary>
        /// Part volgnr of the code for action code of the index-th device of this output.
        /// </summary>
        protected SerialCodePart GetOtherDeviceCodePart(int indexTovOutput, int code, int volgnr)
        {
            SerialType type = indexTovOutput >= 0 && indexTovOutput < mDevices.Count ? SerialLibrary.GetSerialTypeForDevice(mDevices[indexTovOutput]) : null;
            SerialCode serialCode = type == null ? null : type.GetOtherCodeForAction((Actions)code);
            return serialCode == null ? null : serialCode.GetCodeForNr(volgnr);
        }
    }
}
