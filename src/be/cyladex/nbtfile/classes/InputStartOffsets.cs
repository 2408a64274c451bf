using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.classes 
{
    /// <summary>
    /// Transports information about block start offsets.
    /// </summary>
    public class InputStartOffsets
    {
        private int mInpStart;
        private int mSensorStart;
        private int mAudZoneStart;
        private int mAudSourceStart;
        private int mOtherStart;

        /// <summary>
        /// Passthrough constructor
        /// </summary>
        /// <param name="offsets">The block start offsets. Must be given in the order: Button offset, Passing sensor offset, Audio zone offset, Audio source offset, Other (deprecated) offset.</param>
        public InputStartOffsets(int[] offsets)
        {
            // The array is read by position: index 0 inputs, 1 sensors, 2 audio zones, 3 audio
            // sources, 4 others. A null array throws, and one shorter than five throws
            // IndexOutOfRangeException; elements past index 4 are ignored. For example, {0, 40,
            // 80, 96, 112} gives InpStart 0 and OtherStart 112.
            InpStart = offsets[0];
            SensorStart = offsets[1];
            AudZoneStart = offsets[2];
            AudSourceStart = offsets[3];
            OtherStart = offsets[4];
        }

        /// <summary>
        /// Passthrough constructor
        /// </summary>
        public InputStartOffsets(int inpStart, int senStart, int audZoneStart, int audSourceStart, int otherstart)
        {
            // Values are stored as given, with no check on order, sign or overlap between blocks.
            InpStart = inpStart;
            SensorStart = senStart;
            AudZoneStart = audZoneStart;
            AudSourceStart = audSourceStart;
            OtherStart = otherstart;
        }

        /// <summary>
        /// Get / set the block start offset of Inputs
        /// </summary>
        public int InpStart
        {
            get { return mInpStart; }
            set { mInpStart = value; }
        }

        /// <summary>
        /// Get / set the block start offset of Sensors
        /// </summary>
        public int SensorStart
        {
            get { return mSensorStart; }
            set { mSensorStart = value; }
        }

        /// <summary>
        /// Get / set the block start offset of Audio zones
        /// </summary>
        public int AudZoneStart
        {
            get { return mAudZoneStart; }
            set { mAudZoneStart = value; }
        }

        /// <summary>
        /// Get / set the block start offset of Audio sources
        /// </summary>
        public int AudSourceStart
        {
            get { return mAudSourceStart; }
            set { mAudSourceStart = value; }
        }

        /// <summary>
        /// Get / set the block start offset of others (deprecated)
        /// </summary>
        public int OtherStart
        {
            get { return mOtherStart; }
            set { mOtherStart = value; }
        }
    }
}
