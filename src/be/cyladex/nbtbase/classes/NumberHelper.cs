using System;
using System.Globalization;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Numbers to and from bytes as the central unit sends them: the high byte first.
	/// </summary>
	public static class NumberHelper
	{
		public static short BytesToShort(byte high, byte low)
		{
			return (short)((high << 8) | low);
		}

		public static short BytesToShort(byte[] data, int offset)
		{
			return BytesToShort(data[offset], data[offset + 1]);
		}

		public static byte[] ShortToByteArray(short value)
		{
			return new byte[] { (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
		}

		public static void AddShortToByteArray(short value, byte[] data, int offset)
		{
			ShortToByteArray(value).CopyTo(data, offset);
		}

		public static int GetIntFromByteArray(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		public static byte[] IntToByteArray(int value)
		{
			return new byte[] { (byte)((value >> 24) & 0xFF), (byte)((value >> 16) & 0xFF), (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
		}

		/// <summary>
		/// A float as the export files write it, with a point whatever the culture of the machine.
		/// </summary>
		public static string FloatToCultureInvariantString(float value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The number at the start of a text typed in a box, with a point or a comma as decimal
		/// separator and anything after it (a unit) left out: "21,5 °C" gives 21.5. A text without
		/// a number throws FormatException.
		/// </summary>
		public static double GetDoubleFromText(string text)
		{
			string trimmed = (text ?? "").Trim();
			int end = 0;
			while (end < trimmed.Length && (char.IsDigit(trimmed[end]) || trimmed[end] == '.' || trimmed[end] == ','
				|| (end == 0 && (trimmed[end] == '-' || trimmed[end] == '+'))))
			{
				end++;
			}
			return double.Parse(trimmed.Substring(0, end).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
