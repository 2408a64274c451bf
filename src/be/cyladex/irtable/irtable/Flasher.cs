/*
 * A serial output whose type is chosen by the caller at construction. The index goes into the base
 * field mIndex, and each amplifier, source or other-device code request is handed unchanged to the
 * matching SerialOutput helper.
 */
namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// An IR output: one of the flashers of a controller (IR_TDS14042), numbered from 1, or the IR
    /// cookie (IR).
    /// </summary>
    public class Flasher : SerialOutput
    {
        private readonly SerialOutputType mOutputType;

        public Flasher(int index, SerialOutputType outputType)
        {
            mIndex = index;
            // mOutputType is readonly, so the type never changes after construction.
            mOutputType = outputType;
        }

        /// <summary>
        /// Reports whatever type was passed to the constructor.
        /// </summary>
        public override SerialOutputType SerialOutputType
        {
            get { return mOutputType; }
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
