/*
 * A serial output of type RS232 whose three code lookups pass straight to the base class helpers,
 * so its inherited device list decides every result. Each helper yields null when no device,
 * device type or code matches.
 */
namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The RS232 port of a controller; it serves one device and has index 0.
    /// </summary>
    public class RS232 : SerialOutput
    {
        public RS232()
        {
            mIndex = 0;
        }

        public override SerialOutputType SerialOutputType
        {
            get { return SerialOutputType.RS232; }
        }

        /// <summary>
        /// zoneIndexTovOutput picks the device by counting zones across mDevices in order, and
        /// zoneIndexTovDevice picks the zone inside that device.
        /// </summary>
        public override SerialCodePart GetAmpCode(int zoneIndexTovOutput, int zoneIndexTovDevice, int code, int volgnr)
        {
            return GetAmplifierCodePart(zoneIndexTovOutput, zoneIndexTovDevice, code, volgnr);
        }

        public override SerialCodePart GetSrcCode(int sourceIndexTovOutput, int zoneIndexTovDevice, int code, int volgnr)
        {
            return GetSourceCodePart(sourceIndexTovOutput, zoneIndexTovDevice, code, volgnr);
        }

        public override SerialCodePart GetOtherCode(int IndexTovOutput, int code, int volgnr)
        {
            return GetOtherDeviceCodePart(IndexTovOutput, code, volgnr);
        }
    }
}
