using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// What a card does at a reader: whether the user gets access there and, if so, the condition
	/// that must hold and the function that is started. ReaderKey is the key of the card reader
	/// interface, or ALL_READERS for every reader.
	/// </summary>
	public class AccessRule : ICloneable
	{
		public const int NO_READER = 0;
		public const int ALL_READERS = 1;
		public const string RULE_TAG = "=";

		public int ReaderKey;
		public bool UserHasAccess;
		public TTFncSet Condition;
		public TTFncSet Function;

		public AccessRule()
			: this(NO_READER, false, null, null)
		{
		}

		public AccessRule(int readerKey, bool userHasAccess, TTFncSet condition, TTFncSet function)
		{
			ReaderKey = readerKey;
			UserHasAccess = userHasAccess;
			Condition = condition ?? new TTFncSet();
			Function = function ?? new TTFncSet();
		}

		public AccessRule(BusAdres reader, bool userHasAccess, TTFncSet condition, TTFncSet function)
			: this(reader.GetHashCode(), userHasAccess, condition, function)
		{
		}

		public bool IsReaderSpecific
		{
			get { return ReaderKey != NO_READER && ReaderKey != ALL_READERS; }
		}

		public object Clone()
		{
			return new AccessRule(ReaderKey, UserHasAccess, Condition.Clone(), Function.Clone());
		}

		public override bool Equals(object obj)
		{
			AccessRule other = obj as AccessRule;
			return other != null && other.ReaderKey == ReaderKey && other.UserHasAccess == UserHasAccess
				&& other.Condition.Equals(Condition) && other.Function.Equals(Function);
		}

		public override int GetHashCode()
		{
			return ReaderKey ^ (UserHasAccess ? 1 << 30 : 0);
		}

		/// <summary>
		/// A rule is one line: "=;reader key;access;condition;function", the two function sets in
		/// their own tab-separated form.
		/// </summary>
		public string GetNbtLine()
		{
			return RULE_TAG + ";" + ReaderKey + ";" + UserHasAccess + ";" + Condition.GetNbtString('c') + ";" + Function.GetNbtString('f');
		}

		public void InitFromNbt(string line, int version)
		{
			string[] fields = line.Split(';');
			ReaderKey = int.Parse(fields[1]);
			UserHasAccess = bool.Parse(fields[2]);
			Condition = fields.Length > 3 ? new TTFncSet(fields[3].Split('\t')) : new TTFncSet();
			Function = fields.Length > 4 ? new TTFncSet(fields[4].Split('\t')) : new TTFncSet();
		}

		public bool SearchDeviceInFunctionSets(int cen, int fnc, int ld)
		{
			return Condition.AddresEquals(cen, fnc, ld) || Function.AddresEquals(cen, fnc, ld);
		}

		/// <summary>
		/// Prints the rule: the reader, the access, and the condition and function, each marked
		/// when it points to a function that the table no longer holds.
		/// </summary>
		public void PerformSanityCheck(PrintElement pe, DoipTable table)
		{
			string reader;
			switch (ReaderKey)
			{
				case NO_READER:
					reader = "-";
					break;
				case ALL_READERS:
					reader = "*";
					break;
				default:
					reader = table.GetInputInterfaceName(ReaderKey);
					break;
			}
			pe.AddText(new string[] { reader, UserHasAccess ? "+" : "-", DescribeFunctionSet(Condition, table), DescribeFunctionSet(Function, table) }, new int[] { 20, 80, 100, 200 }, 3);
		}

		private static string DescribeFunctionSet(TTFncSet fs, DoipTable table)
		{
			if (fs == null || !fs.HasDevice())
			{
				return "";
			}
			string text = table.GetDisplayString(fs);
			if (table.TryGetDevice(fs.mCentrale, fs.mFnc, fs.Load) == null)
			{
				text += " (?)";
			}
			return text;
		}
	}
}
