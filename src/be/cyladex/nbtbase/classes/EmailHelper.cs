using System;
using System.Text.RegularExpressions;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Checks the e-mail addresses typed in the message, option and user screens.
	/// </summary>
	public static class EmailHelper
	{
		private static readonly Regex mAddressPattern = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");

		/// <summary>
		/// True for one well-formed address; an empty text is accepted only when allowEmpty is set.
		/// </summary>
		public static bool CheckEmailAddress(string address, bool allowEmpty)
		{
			if (address == null || address.Trim().Length == 0)
			{
				return allowEmpty;
			}
			return mAddressPattern.IsMatch(address.Trim());
		}

		/// <summary>
		/// True when every address of a list separated by ';' or ',' is well formed; empty entries
		/// between separators are skipped. An empty list is accepted only when allowEmpty is set.
		/// </summary>
		public static bool CheckEmailAddresses(string addresses, bool allowEmpty)
		{
			if (addresses == null)
			{
				return allowEmpty;
			}
			string[] parts = addresses.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
			int count = 0;
			foreach (string part in parts)
			{
				if (part.Trim().Length == 0)
				{
					continue;
				}
				if (!CheckEmailAddress(part, false))
				{
					return false;
				}
				count++;
			}
			return count > 0 || allowEmpty;
		}
	}
}
