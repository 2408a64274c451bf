using System;
using System.Globalization;
using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The short names shown before a function number or an interface kind in lists, trees and
	/// prints: FncShort is indexed by function number, IntShort by interface kind. The texts are
	/// the "FncShort&lt;n&gt;" and "IntShort&lt;n&gt;" entries of BelvevikNames; a number without an
	/// entry shows as the number itself.
	/// </summary>
	public class ShortNames
	{
		public const int SIZE = 256;

		public readonly string[] FncShort = new string[SIZE];
		public readonly string[] IntShort = new string[SIZE];

		public ShortNames()
		{
			ResourceSet texts = null;
			try
			{
				ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
				texts = rm.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			}
			catch (MissingManifestResourceException)
			{
			}
			for (int i = 0; i < SIZE; i++)
			{
				FncShort[i] = Lookup(texts, "FncShort" + i, i);
				IntShort[i] = Lookup(texts, "IntShort" + i, i);
			}
		}

		private static string Lookup(ResourceSet texts, string key, int number)
		{
			string text = texts == null ? null : texts.GetString(key);
			return string.IsNullOrEmpty(text) ? number.ToString() : text;
		}
	}
}
