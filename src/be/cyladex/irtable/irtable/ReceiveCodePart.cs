using System.IO;
using System.Text;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// One part of a receive code: what a device sends back for one kind of value (string, zone,
	/// source, power, volume, ...), with the data and payload encodings that tell how Code is read.
	/// </summary>
	public class ReceiveCodePart
	{
		public string mName;
		public string mDispname;
		public string mDevice;
		public string mZoneNr;
		public string mDataencoding;
		public string mPayloadEncoding;
		/// <summary>
		/// The parameters p2 to p5 of the code library line, stored and written as read.
		/// </summary>
		public string[] mParameters;
		public int mLength;
		public byte[] Code;

		public ReceiveCodePart(string name, string dispname, string device, string znNr, string dataencoding, string payloadEncoding,
			string p2, string p3, string p4, string p5, int length, byte[] bytes)
		{
			mName = name ?? "";
			mDispname = dispname ?? "";
			mDevice = device ?? "";
			mZoneNr = znNr ?? "";
			mDataencoding = dataencoding ?? "";
			mPayloadEncoding = payloadEncoding ?? "";
			mParameters = new string[] { p2 ?? "", p3 ?? "", p4 ?? "", p5 ?? "" };
			mLength = length;
			Code = bytes ?? new byte[0];
		}

		public ReceiveCodePart Clone()
		{
			return new ReceiveCodePart(mName, mDispname, mDevice, mZoneNr, mDataencoding, mPayloadEncoding,
				mParameters[0], mParameters[1], mParameters[2], mParameters[3], mLength, (byte[])Code.Clone());
		}

		public override bool Equals(object obj)
		{
			ReceiveCodePart part = obj as ReceiveCodePart;
			if (part == null || part.mName != mName || part.mDispname != mDispname || part.mDevice != mDevice || part.mZoneNr != mZoneNr
				|| part.mDataencoding != mDataencoding || part.mPayloadEncoding != mPayloadEncoding || part.mLength != mLength
				|| part.Code.Length != Code.Length)
			{
				return false;
			}
			for (int i = 0; i < mParameters.Length; i++)
			{
				if (part.mParameters[i] != mParameters[i])
				{
					return false;
				}
			}
			for (int i = 0; i < Code.Length; i++)
			{
				if (part.Code[i] != Code[i])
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

		/// <summary>
		/// Writes the part as a receive line of the code library, in the layout of a send line
		/// (see SerialCode.WriteCode) with the RECEIVE direction and the payload encoding as the
		/// first parameter; the start and stop bytes of the type follow the code bytes.
		/// </summary>
		public void WriteCode(StreamWriter w, string protocol, int volgNr, byte start, byte stop)
		{
			StringBuilder line = new StringBuilder(string.Join(";", mName, mDispname, protocol, mDevice, ProtocolDirection.RECEIVE, volgNr, mZoneNr,
				mDataencoding, mPayloadEncoding, string.Join(";", mParameters), Code.Length));
			foreach (byte b in Code)
			{
				line.Append(";").Append(b);
			}
			line.Append(";").Append(start).Append(";").Append(stop);
			w.WriteLine(line.ToString());
		}
	}
}
