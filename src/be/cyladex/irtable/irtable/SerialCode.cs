using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using be.cyladex.irtable.communication;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable.serialtype;
using ClipboardParsing;
using CompressedTiming;
using RoundedTiming;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// One code of a serial type: its name, display name, device type, the zone or source number it
	/// serves and its parts, sent in the order of their numbers (1, 2, ...). The parts of a flasher
	/// code (IR_TDS14042) hold one-byte time codes (IRCodeCodec); those of an IR cookie code (IR)
	/// hold the carrier byte and then the times as two-byte counts of 10 µs; RS232 and IP parts
	/// hold the bytes as they are sent.
	/// </summary>
	public class SerialCode : ICloneable
	{
		/// <summary>
		/// The name prefix of the numbered codes that have no predefined meaning ("OTHER 1", ...).
		/// </summary>
		public const string spontaneousString = "OTHER ";
		private const byte CARRIER_38KHZ = 0x26;
		private const byte CARRIER_455KHZ = 0xff;
		private const int WAIT_UNIT_MS = 50;

		public string mName;
		public string mDevType;
		public int mZoneSourceNr;
		private string mDispName;
		private SerialOutputType mOutputType;
		private List<SerialCodePart> mCodeParts;

		/// <summary>
		/// A zone or source number that is not a number gives 0.
		/// </summary>
		public SerialCode(string name, string dispName, string devType, string zoneSourceNr)
		{
			mName = name;
			mDispName = dispName ?? "";
			mDevType = devType ?? "";
			int.TryParse(zoneSourceNr, out mZoneSourceNr);
			mOutputType = SerialOutputType.IR_TDS14042;
			mCodeParts = new List<SerialCodePart>();
		}

		public string DispName
		{
			get { return mDispName; }
		}

		public void SetDisplayName(string displayName)
		{
			mDispName = displayName ?? "";
		}

		/// <summary>
		/// A code read without a name is filed under its description. Running it again changes
		/// nothing.
		/// </summary>
		public void SwitchDescription()
		{
			if (string.IsNullOrEmpty(mName) && mDispName.Length > 0)
			{
				mName = mDispName;
			}
		}

		public virtual byte GetBinaryOption()
		{
			return 0;
		}

		public int GetCodePartCount()
		{
			return mCodeParts.Count;
		}

		/// <summary>
		/// The list itself, ordered by part number: parts removed from it leave the code.
		/// </summary>
		public List<SerialCodePart> GetSerialCodePartList()
		{
			return mCodeParts;
		}

		public SerialCodePart GetCodeForNr(int nr)
		{
			foreach (SerialCodePart part in mCodeParts)
			{
				if (part.mVolgNr == nr)
				{
					return part;
				}
			}
			return null;
		}

		public bool HasCodeForNr(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			return part != null && part.GetLength() > 0;
		}

		private SerialCodePart GetExistingCodePart(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			if (part == null)
			{
				throw new NoSuchCodePartException();
			}
			return part;
		}

		/// <summary>
		/// Adds a part numbered nr. With insert, the parts numbered nr and up move one number up;
		/// without it, a part that already has number nr is replaced.
		/// </summary>
		public void AddSerialCodePart(SerialOutputType outputType, string direction, int nr, byte[] bytes, bool insert)
		{
			mOutputType = outputType;
			if (insert)
			{
				foreach (SerialCodePart part in mCodeParts)
				{
					if (part.mVolgNr >= nr)
					{
						part.mVolgNr++;
					}
				}
			}
			else
			{
				mCodeParts.Remove(GetCodeForNr(nr));
			}
			int index = 0;
			while (index < mCodeParts.Count && mCodeParts[index].mVolgNr < nr)
			{
				index++;
			}
			mCodeParts.Insert(index, new SerialCodePart(outputType, direction, nr, bytes));
		}

		/// <summary>
		/// Adds an IR part read from the code library; volgNr is its part number.
		/// </summary>
		public void AddBytes(SerialOutputType outputType, string direction, string volgNr, byte[] bytes, bool insert)
		{
			AddSerialCodePart(outputType, direction, int.Parse(volgNr), bytes, insert);
		}

		/// <summary>
		/// Adds an RS232 or IP part read from the code library, with its data encoding and the five
		/// protocol parameters.
		/// </summary>
		public void AddCodePart(string direction, string volgNr, string dataEncoding, string p1, string p2, string p3, string p4, string p5, byte[] bytes, bool insert)
		{
			int nr = int.Parse(volgNr);
			AddSerialCodePart(SerialOutputType.RS232, direction, nr, bytes, insert);
			SerialCodePart part = GetCodeForNr(nr);
			part.mDataEncoding = dataEncoding ?? "";
			part.mParameters = new string[] { p1 ?? "", p2 ?? "", p3 ?? "", p4 ?? "", p5 ?? "" };
		}

		/// <summary>
		/// Removes part nr; the parts after it move one number down.
		/// </summary>
		public void DeleteCodePart(int nr)
		{
			mCodeParts.Remove(GetExistingCodePart(nr));
			foreach (SerialCodePart part in mCodeParts)
			{
				if (part.mVolgNr > nr)
				{
					part.mVolgNr--;
				}
			}
		}

		/// <summary>
		/// Empties part nr; the part itself stays.
		/// </summary>
		public void ClearCodePart(int nr)
		{
			GetExistingCodePart(nr).SetCodeBytes(null);
		}

		public void SetCodeBytesForSerialCodePart(int nr, byte[] bytes)
		{
			GetExistingCodePart(nr).SetCodeBytes(bytes);
		}

		/// <summary>
		/// Stores a copy of pasted bytes, so the part does not share the clipboard's array.
		/// </summary>
		public void SetCodeBytesForSerialCodePartFromCopy(int nr, byte[] bytes)
		{
			GetExistingCodePart(nr).SetCodeBytes(bytes == null ? null : (byte[])bytes.Clone());
		}

		public byte[] GetBytesForSerialCodePart(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			return part == null ? null : part.GetCodeBytes();
		}

		public int GetLengthForSerialCodePart(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			return part == null ? 0 : part.GetLength();
		}

		public string GetDirectionForSerialCodePart(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			return part == null ? ProtocolDirection.OUTPUT : part.mDirection;
		}

		/// <summary>
		/// The time in ms that sending part nr takes: the sum of its IR times, or the wait of a wait
		/// part. RS232 and IP parts and missing parts give 0.
		/// </summary>
		public int GetTimeForSerialCodePart(int nr)
		{
			SerialCodePart part = GetCodeForNr(nr);
			if (part == null || part.GetLength() == 0)
			{
				return 0;
			}
			if (part.IsWaitCode)
			{
				return part.GetWaitByte() * WAIT_UNIT_MS;
			}
			byte[] code = part.GetCodeBytes();
			long time = 0;
			if (part.mOutputType == SerialOutputType.IR_TDS14042)
			{
				foreach (byte b in code)
				{
					time += IRCodeCodec.ConvertCodeToTime(b);
				}
			}
			else if (part.mOutputType == SerialOutputType.IR)
			{
				// Byte 0 is the carrier; a lone last byte is not a whole time.
				for (int i = 1; i + 1 < code.Length; i += 2)
				{
					time += ((code[i] << 8) | code[i + 1]) * 10;
				}
			}
			return (int)(time / 1000);
		}

		/// <summary>
		/// Turns a pasted Pronto text (hex words) into the bytes of an IR part: one-byte time codes
		/// for the flasher, or the carrier byte and two-byte times for the IR cookie. Throws
		/// InvalidClipBoardDataException when the text is no usable code.
		/// </summary>
		public List<byte> GetIRCodeFromHexString(string text)
		{
			string pronto = string.Join(" ", text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
			if (mOutputType != SerialOutputType.IR)
			{
				return new CompressedTimingEncoder().Encode(pronto);
			}
			List<byte> code = new RoundedTimingEncoder().Encode(pronto);
			code.Insert(0, new ClipboardParser(pronto).CarrierFrequency == 455 ? CARRIER_455KHZ : CARRIER_38KHZ);
			return code;
		}

		/// <summary>
		/// A copy of this flasher code for the IR cookie: each part's one-byte time codes become the
		/// carrier byte and two-byte times. Wait parts are copied as they are.
		/// </summary>
		public SerialCode ConvertToBytecode(byte frequency)
		{
			SerialCode byteCode = new SerialCode(mName, mDispName, mDevType, mZoneSourceNr.ToString());
			foreach (SerialCodePart part in mCodeParts)
			{
				byte[] bytes = part.GetCodeBytes() == null ? null : (byte[])part.GetCodeBytes().Clone();
				if (!part.IsWaitCode && bytes != null && bytes.Length > 0)
				{
					List<int> timings = new List<int>();
					foreach (byte b in bytes)
					{
						timings.Add(IRCodeCodec.ConvertCodeToTime(b));
					}
					bool padded = timings.Count % 2 != 0;
					if (padded)
					{
						timings.Add(0);
					}
					List<byte> converted = new List<byte>() { frequency };
					new RoundedTimingEncoder().EncodeTimings(converted, timings);
					if (padded)
					{
						converted.RemoveRange(converted.Count - 2, 2);
					}
					bytes = converted.ToArray();
				}
				byteCode.AddSerialCodePart(SerialOutputType.IR, part.mDirection, part.mVolgNr, bytes, false);
			}
			byteCode.mOutputType = SerialOutputType.IR;
			return byteCode;
		}

		/// <summary>
		/// Tells whether every part of an ASCII code ends in a carriage return and a line feed; a part
		/// without one clears the flag. Wait parts and empty parts are not looked at.
		/// </summary>
		public void GetCarriageReturnAndLineFeed(ref bool carriageReturn, ref bool lineFeed)
		{
			foreach (SerialCodePart part in mCodeParts)
			{
				if (part.IsWaitCode || part.GetLength() == 0)
				{
					continue;
				}
				byte[] code = part.GetCodeBytes();
				int index = code.Length - 1;
				bool lf = code[index] == 10;
				if (lf)
				{
					index--;
				}
				lineFeed &= lf;
				carriageReturn &= index >= 0 && code[index] == 13;
			}
		}

		/// <summary>
		/// Ends every part of an ASCII code with a carriage return and/or a line feed as asked,
		/// removing the ones it had first.
		/// </summary>
		public void CheckCarriageReturnAndLineFeed(bool carriageReturn, bool lineFeed)
		{
			foreach (SerialCodePart part in mCodeParts)
			{
				if (part.IsWaitCode || part.GetLength() == 0)
				{
					continue;
				}
				List<byte> code = new List<byte>(part.GetCodeBytes());
				while (code.Count > 0 && (code[code.Count - 1] == 10 || code[code.Count - 1] == 13))
				{
					code.RemoveAt(code.Count - 1);
				}
				if (carriageReturn)
				{
					code.Add(13);
				}
				if (lineFeed)
				{
					code.Add(10);
				}
				part.SetCodeBytes(code.ToArray());
			}
		}

		/// <summary>
		/// Writes one code library line per part, in the layout SerialLibrary.ReadIrdbFile reads:
		/// name;display name;protocol;device type;direction;part number;zone;[RS232 and IP: data
		/// encoding;five parameters;]byte count;bytes. Flasher bytes are written with their two
		/// halves swapped, as the reader swaps them back.
		/// </summary>
		public void WriteCode(StreamWriter w, string protocol, SerialOutputType outputType)
		{
			foreach (SerialCodePart part in mCodeParts)
			{
				byte[] bytes = part.GetCodeBytes() ?? new byte[0];
				StringBuilder line = new StringBuilder(string.Join(";", Field(mName), Field(mDispName), Field(protocol), Field(mDevType),
					Field(part.mDirection), part.mVolgNr, mZoneSourceNr));
				if (outputType == SerialOutputType.RS232 || outputType == SerialOutputType.IP)
				{
					line.Append(";").Append(Field(part.mDataEncoding));
					foreach (string parameter in part.mParameters)
					{
						line.Append(";").Append(Field(parameter));
					}
				}
				line.Append(";").Append(bytes.Length);
				foreach (byte b in bytes)
				{
					line.Append(";").Append(outputType == SerialOutputType.IR_TDS14042 ? ((b << 4) & 0xF0) | (b >> 4) : b);
				}
				w.WriteLine(line.ToString());
			}
		}

		private static string Field(string text)
		{
			return text == null ? "" : text.Replace(';', ',');
		}

		/// <summary>
		/// Sends the parts on an open serial port, waiting where a wait part says. Gives "Done", or
		/// the error when sending failed.
		/// </summary>
		public string TestCodeOnRS232(SerialPort port)
		{
			try
			{
				foreach (SerialCodePart part in mCodeParts)
				{
					if (part.IsWaitCode)
					{
						Thread.Sleep(part.GetWaitByte() * WAIT_UNIT_MS);
					}
					else if (part.GetLength() > 0)
					{
						port.Write(part.GetCodeBytes(), 0, part.GetLength());
					}
				}
				return "Done";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Sends the parts on the connected TCP client, each followed by a CR when carriageReturn
		/// is set and an LF when lineFeed is set, and shows what was sent through the callback (hex
		/// or text). Gives "" when sent, else the error.
		/// </summary>
		public string TestCodeOnIP(TcpClient client, bool carriageReturn, bool lineFeed, SetTelnetConsoleCallback callback, bool hexOutput)
		{
			if (client == null || !client.Connected)
			{
				return "Not connected";
			}
			try
			{
				NetworkStream stream = client.GetStream();
				foreach (SerialCodePart part in mCodeParts)
				{
					if (part.IsWaitCode)
					{
						Thread.Sleep(part.GetWaitByte() * WAIT_UNIT_MS);
						continue;
					}
					List<byte> data = new List<byte>(part.GetCodeBytes() ?? new byte[0]);
					if (carriageReturn)
					{
						data.Add(13);
					}
					if (lineFeed)
					{
						data.Add(10);
					}
					stream.Write(data.ToArray(), 0, data.Count);
					if (callback != null)
					{
						callback(HexConverter.ConvertBytesToText(data, hexOutput), Color.Blue);
					}
				}
				return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Sends the parts through the flasher at the given address, waiting where a wait part says.
		/// The flasher's errors come as ComException and its kinds.
		/// </summary>
		public void TestCodeOnFlasher(byte address, ClsCom com, CarrierType carrier)
		{
			if (mCodeParts.Count == 0)
			{
				throw new NoSuchCodePartException();
			}
			foreach (SerialCodePart part in mCodeParts)
			{
				if (part.IsWaitCode)
				{
					Thread.Sleep(part.GetWaitByte() * WAIT_UNIT_MS);
				}
				else
				{
					com.TestCode(address, carrier, part.GetCodeBytes());
				}
			}
		}

		public object Clone()
		{
			SerialCode code = new SerialCode(mName, mDispName, mDevType, mZoneSourceNr.ToString());
			code.mOutputType = mOutputType;
			foreach (SerialCodePart part in mCodeParts)
			{
				code.mCodeParts.Add(part.Clone());
			}
			return code;
		}

		public override bool Equals(object obj)
		{
			SerialCode code = obj as SerialCode;
			if (code == null || code.mName != mName || code.mDispName != mDispName || code.mDevType != mDevType
				|| code.mZoneSourceNr != mZoneSourceNr || code.mCodeParts.Count != mCodeParts.Count)
			{
				return false;
			}
			for (int i = 0; i < mCodeParts.Count; i++)
			{
				if (!mCodeParts[i].Equals(code.mCodeParts[i]))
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
