/*
 * Writes each timing as a short through NumberHelper.ShortToByteArray, holding the time divided by
 * 10 and rounded; repeats are capped at 4000 bytes.
 */
using TimingEncoding;
using be.cyladex.nbtbase.classes;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RoundedTiming
{
    internal class RoundedTimingEncoder : TimingEncoder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RoundedTimingEncoder()
          : base(4000)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void EncodeTimings(List<byte> output, List<int> timings)
        {
            for (int index = 0; index < timings.Count; index += 2)
            {
                double mark = timings[index] / 10.0;
                double space = timings[index + 1] / 10.0;
                // Math.Round sends halves to the even neighbour, so a timing of 125 gives 12 and
                // one of 135 gives 14.
                output.AddRange(NumberHelper.ShortToByteArray((short)Math.Round(mark, 0)));
                output.AddRange(NumberHelper.ShortToByteArray((short)Math.Round(space, 0)));
            }
        }
    }
}
