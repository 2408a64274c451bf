/*
 * Turns clipboard text of space-separated hexadecimal words into a carrier frequency, a period and
 * two lists of mark/space timings. The constructor does all the work, so the read-only properties
 * are filled once it returns. Word 0 must be 0, word 1 sets the frequency and period, and words 2
 * and 3 give the pair counts of the two sequences. The pairs follow, two words each. Every
 * rejection is an InvalidClipBoardDataException carrying a resource key, and TimingEncoder.Encode
 * builds one parser per text it encodes.
 */
using be.cyladex.irtable.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace ClipboardParsing
{
    internal class ClipboardParser
    {
        private int carrierFrequency;
        /// <summary>
        /// Equals word 1 times 0.241246, since it is 1000 over a frequency that was itself 1000
        /// over that product; ReadTimings multiplies every word by it.
        /// </summary>
        private double period;
        private int firstPairCount;
        private int secondPairCount;
        private List<int> firstSequence;
        private List<int> secondSequence;

        internal int CarrierFrequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.carrierFrequency; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.carrierFrequency = value; }
        }

        internal double Period
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.period; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.period = value; }
        }

        internal int FirstPairCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.firstPairCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.firstPairCount = value; }
        }

        internal int SecondPairCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.secondPairCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.secondPairCount = value; }
        }

        internal List<int> FirstSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.firstSequence; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.firstSequence = value; }
        }

        internal List<int> SecondSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.secondSequence; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.secondSequence = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClipboardParser(string text)
        {
            short[] values = this.ParseHexValues(text);
            // The header needs four words: the zero marker, the frequency word and both pair
            // counts.
            if (values == null || values.Length < 4)
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_TOO_SMALL");
            if (values[0] != 0)
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_NOT_V1");
            // Example: word 1 of 0x6D (109) gives 109 × 0.241246 ≈ 26.30 and a frequency near
            // 38.0, inside the 25–50 band, so 36 is stored; a word of 0 gives an infinite
            // frequency that fits neither band and is rejected.
            double frequency = 1000.0 / (values[1] * 0.241246);
            this.Period = 1000.0 / frequency;
            Console.WriteLine("codec-freq: " + frequency);
            if (frequency > 25.0 && frequency < 50.0)
                this.CarrierFrequency = 36;
            else if (frequency > 400.0 && frequency < 500.0)
                this.CarrierFrequency = 455;
            else
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_INVALID_FREQUENCY");
            this.FirstPairCount = values[2];
            this.SecondPairCount = values[3];
            // Counts of 3 and 2 need at least 4 + 10 = 14 words; trailing words beyond that are
            // ignored.
            if (values.Length < 4 + (this.FirstPairCount + this.SecondPairCount) * 2)
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_TOO_SMALL");
            this.FirstSequence = this.ReadTimings(values, 4, this.FirstPairCount);
            // The second sequence starts after the first, two words per pair; a text shorter than
            // the counts claim is rejected above.
            this.SecondSequence = this.ReadTimings(values, 4 + this.FirstPairCount * 2, this.SecondPairCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<int> ReadTimings(short[] values, int offset, int pairCount)
        {
            List<int> timings = new List<int>();
            for (int index = 0; index < pairCount * 2; index += 2)
            {
                // The int cast truncates toward zero: with Period ≈ 26.30, the word 0x10 (16)
                // becomes 420.
                timings.Add((int)(values[offset + index] * this.Period));
                timings.Add((int)(values[offset + index + 1] * this.Period));
            }
            return timings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private short[] ParseHexValues(string text)
        {
            try
            {
                // Two adjacent spaces give an empty part, which short.Parse rejects.
                string[] parts = text.Split(' ');
                short[] values = new short[parts.Length];
                for (int index = 0; index < parts.Length; ++index)
                    values[index] = short.Parse(parts[index], NumberStyles.HexNumber);
                return values;
            }
            catch (Exception)
            {
                // Null text, an overflowing word or any other parse failure all become this one
                // invalid-format error.
                throw new InvalidClipBoardDataException("I18N_BELVEVIK_DATA_CODEC_INVALID_FORMAT");
            }
        }
    }
}
