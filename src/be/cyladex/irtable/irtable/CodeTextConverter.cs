using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// Bytes to and from the text the receive-code forms show: "0x0D" in a text box, "0D" in a
	/// grid, decimal numbers for counts.
	/// </summary>
	public static class CodeTextConverter
	{
		public static string ToHexString(byte value)
		{
			return "0x" + value.ToString("X2");
		}

		public static string ToHexText(byte value)
		{
			return value.ToString("X2");
		}

		/// <summary>
		/// Reads a hex byte with or without the "0x" prefix, e.g. "0x0D" or "d" gives 13. Throws
		/// HexParseException for anything else.
		/// </summary>
		public static byte ParseHex(string text)
		{
			byte value;
			string hex = text == null ? "" : text.Trim();
			if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				hex = hex.Substring(2);
			}
			if (!byte.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
			{
				throw new HexParseException();
			}
			return value;
		}

		public static byte ParseHexOrDefault(string text, byte defaultValue)
		{
			try
			{
				return ParseHex(text);
			}
			catch (HexParseException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads a decimal byte; an empty or wrong text gives the default.
		/// </summary>
		public static byte ParseByteOrDefault(string text, byte defaultValue)
		{
			byte value;
			return byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}
	}

	/// <summary>
	/// Received and sent bytes as console text: hex pairs ("41 42 0D") or ASCII text.
	/// </summary>
	public static class HexConverter
	{
		public static string ConvertBytesToText(List<byte> bytes, bool hex)
		{
			if (!hex)
			{
				return Encoding.ASCII.GetString(bytes.ToArray());
			}
			StringBuilder text = new StringBuilder();
			foreach (byte b in bytes)
			{
				if (text.Length > 0)
				{
					text.Append(' ');
				}
				text.Append(b.ToString("X2"));
			}
			return text.ToString();
		}
	}

	/// <summary>
	/// A text that is not a hex byte.
	/// </summary>
	public class HexParseException : Exception
	{
	}

	/// <summary>
	/// A byte that a receive code looks for is not in the code.
	/// </summary>
	public class CodeLookupException : Exception
	{
	}

	/// <summary>
	/// A code grid holds a cell that is no valid code byte.
	/// </summary>
	public class CodeFormatException : Exception
	{
	}
}
