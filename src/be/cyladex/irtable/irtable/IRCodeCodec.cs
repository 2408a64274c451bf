using System;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// The one-byte time codes of a compressed IR code. Codes 0 to 127 count steps of 16 µs
	/// (up to 2032 µs); codes 128 to 255 count steps of 512 µs above 2048 µs (up to 67 ms).
	/// </summary>
	public static class IRCodeCodec
	{
		private const int FINE_STEP = 16;
		private const int COARSE_START = 2048;
		private const int COARSE_STEP = 512;

		/// <summary>
		/// Replaces the time (µs) by its code and returns what the code's time is longer than the
		/// given time, so that the caller can take it off the next time.
		/// </summary>
		public static int ConvertTimeToCode(ref int time)
		{
			int code;
			int coded;
			if (time < COARSE_START - FINE_STEP / 2)
			{
				code = Math.Max(0, (time + FINE_STEP / 2) / FINE_STEP);
				coded = code * FINE_STEP;
			}
			else
			{
				code = Math.Min(255, 128 + (time - COARSE_START + COARSE_STEP / 2) / COARSE_STEP);
				code = Math.Max(128, code);
				coded = COARSE_START + (code - 128) * COARSE_STEP;
			}
			int error = coded - time;
			time = code;
			return error;
		}

		/// <summary>
		/// The time (µs) that a one-byte time code stands for.
		/// </summary>
		public static int ConvertCodeToTime(byte code)
		{
			if (code < 128)
			{
				return code * FINE_STEP;
			}
			return COARSE_START + (code - 128) * COARSE_STEP;
		}
	}
}
