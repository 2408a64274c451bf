using System.Collections.Generic;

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
    }
}
