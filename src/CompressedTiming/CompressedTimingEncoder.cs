/*
 * Packs each mark/space pair into two bytes through IRCodeCodec.ConvertTimeToCode, carrying the
 * last code forward so that the following timing may be reduced by it; repeats are capped at 255
 * bytes.
 */
using be.cyladex.irtable.irtable;
using TimingEncoding;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static System.Math;

namespace CompressedTiming
{
    internal class CompressedTimingEncoder : TimingEncoder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CompressedTimingEncoder()
          : base(255)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void EncodeTimings(List<byte> output, List<int> timings)
        {
            int previousCode = 0;
            for (int index = 0; index < timings.Count; index += 2)
            {
                int mark = timings[index];
                int space = timings[index + 1];
                int magnitudeBeforeMark = Abs(previousCode);
                // With a previous code of 10 and a mark of 200, 200 >> 3 = 25 exceeds 10, so 190
                // is converted; a previous code of 0, or one of magnitude 128 or more, leaves the
                // time as it is.
                if (magnitudeBeforeMark > 0 && magnitudeBeforeMark < 128 && mark >> 3 > magnitudeBeforeMark)
                    mark -= previousCode;
                previousCode = IRCodeCodec.ConvertTimeToCode(ref mark);
                int magnitudeBeforeSpace = Abs(previousCode);
                if (magnitudeBeforeSpace > 0 && magnitudeBeforeSpace < 128 && space >> 3 > magnitudeBeforeSpace)
                    space -= previousCode;
                previousCode = IRCodeCodec.ConvertTimeToCode(ref space);
                // Convert.ToByte throws outside 0–255, and Encode reports that as a conversion
                // failure.
                output.Add(Convert.ToByte(mark));
                output.Add(Convert.ToByte(space));
            }
        }
    }
}
