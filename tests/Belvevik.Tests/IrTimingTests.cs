/*
 * Pins the byte output of the rounded and compressed timing encoders for one Pronto text, and
 * checks that text with another first word is refused with an InvalidClipBoardDataException.
 */
using CompressedTiming;
using RoundedTiming;
using Xunit;

namespace Belvevik.Tests
{
	public class IrTimingTests
	{
		// A Pronto-style code: carrier 0x6D (38 kHz), two lead pairs, one repeat pair.
		private const string PRONTO = "0000 006D 0002 0001 0157 00AC 0015 0016 0015 0689";

		[Fact]
		public void ProntoTextIsEncodedRoundedAndCompressed()
		{
			// Both expected arrays are fixed results, so any change in either encoding shows here.
			Assert.Equal(new byte[] { 3, 134, 1, 196, 0, 55, 0, 58, 0, 55, 17, 47, 0, 55, 17, 47, 0, 55, 17, 47, 0, 55, 17 },
				new RoundedTimingEncoder().Encode(PRONTO).ToArray());
			Assert.Equal(new byte[] { 142, 133, 35, 36, 35, 210, 35, 210, 35, 210, 35 },
				new CompressedTimingEncoder().Encode(PRONTO).ToArray());
		}

		[Fact]
		public void ClipboardTextOfAnotherFormatIsRefused()
		{
			var error = Assert.Throws<be.cyladex.irtable.Exceptions.InvalidClipBoardDataException>(
				() => new RoundedTimingEncoder().Encode("0100 006D 0001 0000 0010 0010"));
			Assert.Equal("I18N_BELVEVIK_DATA_CODEC_NOT_V1", error.Message);
		}
	}
}
