/*
 * Shared driver for the timing encoders: Encode parses the text and lets the subclass append the
 * first sequence once and the second up to four times. It then trims the result. maxLength bounds
 * only the repeats, never the first sequence.
 */
using be.cyladex.irtable.Exceptions;
using ClipboardParsing;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TimingEncoding
{
    internal abstract class TimingEncoder
    {
        private int maxLength;

        internal abstract void EncodeTimings(List<byte> output, List<int> timings);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected TimingEncoder(int maxLength) => this.maxLength = maxLength;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<byte> Encode(string text)
        {
            List<byte> byteList = new List<byte>();
            try
            {
                ClipboardParser parser = new ClipboardParser(text);
                if (parser.FirstPairCount > 0)
                    this.EncodeTimings(byteList, parser.FirstSequence);
                for (int index = 0; index < 4; ++index)
                {
                    // Room is checked against SecondPairCount * 2 before each repeat. Example: a
                    // limit of 255, 40 bytes from the first sequence and 20 pairs of two bytes
                    // each let all four repeats fit, reaching 200.
                    if (parser.SecondPairCount > 0 && this.maxLength - byteList.Count > parser.SecondPairCount * 2)
                        this.EncodeTimings(byteList, parser.SecondSequence);
                }
                // Fewer than three bytes is rejected before the final byte is dropped, so at least
                // two bytes are returned.
                if (byteList.Count < 3)
                    throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_NOTENOUGH_CODES");
                byteList.RemoveAt(byteList.Count - 1);
            }
            catch (InvalidClipBoardDataException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_CONVERSION_FAILED");
            }
            return byteList;
        }
    }
}
