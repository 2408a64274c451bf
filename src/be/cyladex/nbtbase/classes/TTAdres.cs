using System;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// The address of a function on the bus: central unit, function number and load (number).
	/// Addresses are keys of sorted lists, so they compare by central unit, then function, then
	/// number, and two addresses with the same three values are equal.
	/// </summary>
	public class TTAdres : IComparable<TTAdres>, IComparable
	{
		private byte mCentrale;
		public byte mFnc;
		public short mNr;

		public TTAdres(byte centrale, byte fnc, short nr)
		{
			mCentrale = centrale;
			mFnc = fnc;
			mNr = nr;
		}

		public byte Centrale
		{
			get { return mCentrale; }
			set { mCentrale = value; }
		}

		/// <summary>
		/// Motor functions are 6 in the program and 103 as the file and the central unit write a
		/// motor output.
		/// </summary>
		public bool IsMotorFunction
		{
			get { return mFnc == 6 || mFnc == 103; }
		}

		public TTAdres Clone()
		{
			return new TTAdres(mCentrale, mFnc, mNr);
		}

		/// <summary>
		/// The address as the screen tables carry it: central unit, function, then the number high
		/// byte first.
		/// </summary>
		public byte[] GetScreenBytes()
		{
			return new byte[] { mCentrale, mFnc, (byte)((mNr >> 8) & 0xFF), (byte)(mNr & 0xFF) };
		}

		/// <summary>
		/// The key without the function, as the sensor table keys its sensors: the central unit in
		/// bits 12-15 and the low 12 bits of the number. Example: central 2, number 5 gives 0x2005.
		/// </summary>
		public int GetBasicHashCode()
		{
			return (mCentrale << 12) | (mNr & 0x0FFF);
		}

		public int CompareTo(TTAdres other)
		{
			if (other == null)
			{
				return 1;
			}
			if (mCentrale != other.mCentrale)
			{
				return mCentrale.CompareTo(other.mCentrale);
			}
			if (mFnc != other.mFnc)
			{
				return mFnc.CompareTo(other.mFnc);
			}
			return mNr.CompareTo(other.mNr);
		}

		int IComparable.CompareTo(object obj)
		{
			return CompareTo(obj as TTAdres);
		}

		public override bool Equals(object obj)
		{
			TTAdres other = obj as TTAdres;
			if (other == null)
			{
				return false;
			}
			return mCentrale == other.mCentrale && mFnc == other.mFnc && mNr == other.mNr;
		}

		/// <summary>
		/// Same layout as the audio source's key: central unit in the top byte, function in the
		/// next, the number in the low 16 bits.
		/// </summary>
		public override int GetHashCode()
		{
			return (mCentrale << 24) | (mFnc << 16) | (ushort)mNr;
		}

		public override string ToString()
		{
			return mCentrale + "." + mFnc + "." + mNr;
		}
	}
}
