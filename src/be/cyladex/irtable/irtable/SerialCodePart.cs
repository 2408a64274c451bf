using System;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// One part of a serial code: the bytes sent in one go, or a wait between two parts. A wait part
	/// holds the bytes {WAIT_MARKER, wait byte}; the wait lasts the wait byte times 50 ms. Parts are
	/// numbered from 1 by mVolgNr in the order they are sent.
	/// </summary>
	public class SerialCodePart
	{
		public const byte WAIT_MARKER = 180;

		public string mDirection;
		public int mVolgNr;
		public SerialOutputType mOutputType;
		public string mDataEncoding;
		/// <summary>
		/// The five protocol parameters of an RS232 or IP part, stored and written as read.
		/// </summary>
		public string[] mParameters;
		private byte[] mCode;

		public SerialCodePart(SerialOutputType outputType, string direction, int volgNr, byte[] code)
		{
			mOutputType = outputType;
			mDirection = direction ?? ProtocolDirection.OUTPUT;
			mVolgNr = volgNr;
			mDataEncoding = "";
			mParameters = new string[] { "", "", "", "", "" };
			mCode = code;
			if (mCode == null && IsWaitCode)
			{
				mCode = new byte[] { WAIT_MARKER, 2 };
			}
		}

		public bool IsWaitCode
		{
			get { return ProtocolDirection.WAIT.Equals(mDirection); }
		}

		public byte[] GetCodeBytes()
		{
			return mCode;
		}

		public void SetCodeBytes(byte[] code)
		{
			mCode = code;
		}

		public int GetLength()
		{
			return mCode == null ? 0 : mCode.Length;
		}

		public byte GetWaitByte()
		{
			return GetLength() > 1 ? mCode[1] : (byte)0;
		}

		public void SetWaitByte(byte waitByte)
		{
			mCode = new byte[] { WAIT_MARKER, waitByte };
		}

		public SerialCodePart Clone()
		{
			SerialCodePart part = new SerialCodePart(mOutputType, mDirection, mVolgNr, mCode == null ? null : (byte[])mCode.Clone());
			part.mDataEncoding = mDataEncoding;
			part.mParameters = (string[])mParameters.Clone();
			return part;
		}

		public override bool Equals(object obj)
		{
			SerialCodePart part = obj as SerialCodePart;
			if (part == null || part.mVolgNr != mVolgNr || !Equals(part.mDirection, mDirection) || !Equals(part.mDataEncoding, mDataEncoding))
			{
				return false;
			}
			for (int i = 0; i < mParameters.Length; i++)
			{
				if (!Equals(part.mParameters[i], mParameters[i]))
				{
					return false;
				}
			}
			byte[] other = part.GetCodeBytes() ?? new byte[0];
			byte[] own = mCode ?? new byte[0];
			if (other.Length != own.Length)
			{
				return false;
			}
			for (int i = 0; i < own.Length; i++)
			{
				if (other[i] != own[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
