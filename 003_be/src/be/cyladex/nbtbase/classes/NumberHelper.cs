using System;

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
	}
}
