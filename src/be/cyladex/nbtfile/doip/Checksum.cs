using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Checksums the file writes in front of the tables it builds for the devices: a CRC-32 for the
	/// touch screen system data, a string hash for page and library names, and a sum over an IR
	/// code table so that the option line shows which table the interface got.
	/// </summary>
	public static class Checksum
	{
		private static uint[] mCrcTable;

		private static uint[] CrcTable
		{
			get
			{
				if (mCrcTable == null)
				{
					uint[] table = new uint[256];
					for (uint n = 0; n < 256; n++)
					{
						uint c = n;
						for (int k = 0; k < 8; k++)
						{
							c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
						}
						table[n] = c;
					}
					mCrcTable = table;
				}
				return mCrcTable;
			}
		}

		/// <summary>
		/// CRC-32 (polynomial 0x04C11DB7, reflected, start and final value 0xFFFFFFFF): the bytes
		/// "123456789" give 0xCBF43926.
		/// </summary>
		public static int crcEngineTFTDevice(List<byte> data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return (int)(crc ^ 0xFFFFFFFF);
		}

		/// <summary>
		/// The string hash of the screen software: every byte is added to 31 times the hash so far,
		/// in 32 bits. An empty list gives 0.
		/// </summary>
		public static int GetHashCPP(List<byte> data)
		{
			int hash = 0;
			unchecked
			{
				foreach (byte b in data)
				{
					hash = hash * 31 + b;
				}
			}
			return hash;
		}

		/// <summary>
		/// Sum of the bytes of an IR code table, kept to 16 bits.
		/// </summary>
		public static int Compute(List<byte> data)
		{
			int sum = 0;
			foreach (byte b in data)
			{
				sum = (sum + b) & 0xFFFF;
			}
			return sum;
		}

		/// <summary>
		/// The HVAC interfaces' name for Compute.
		/// </summary>
		public static int Calculate(List<byte> data)
		{
			return Compute(data);
		}
	}
}
