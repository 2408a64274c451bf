using System;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.classes
{
	/// <summary>
	/// An interface's answer to an interface get: its place on the bus (central unit, bus, address:
	/// bytes 0 to 2), its TDS number (bytes 3 and 4, high byte first; 14065 is the IR cookie) and
	/// the versions of its parts (two bytes each from byte 5 on).
	/// </summary>
	public class InterfaceStatus
	{
		public BusAdres mAdres;
		public int mTDS;
		private readonly byte[] mData;

		public InterfaceStatus(byte[] data)
		{
			if (data == null || data.Length < 5)
			{
				throw new ArgumentException("interface status too short");
			}
			mData = data;
			mAdres = new BusAdres(data[0], data[1], data[2]);
			mTDS = (data[3] << 8) | data[4];
		}

		/// <summary>
		/// The version of part nr, or 0 when the answer has none.
		/// </summary>
		public int GetVersion(int nr)
		{
			int index = 5 + nr * 2;
			return index + 1 < mData.Length ? (mData[index] << 8) | mData[index + 1] : 0;
		}
	}
}
