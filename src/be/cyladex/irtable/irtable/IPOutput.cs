/*
 * A serial output with a fixed IP type. The constructor stores the index in the base field mIndex,
 * and each amplifier, source or other-device code request goes unchanged to the matching
 * SerialOutput helper.
 */
namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// An IP output of a controller, numbered from 1.
    /// </summary>
    public class IPOutput : SerialOutput
    {
        public IPOutput(int index)
        {
            mIndex = index;
        }

        public override SerialOutputType SerialOutputType
        {
            // The type is fixed here, whereas Flasher takes its type from its constructor.
            get { return SerialOutputType.IP; }
        }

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
