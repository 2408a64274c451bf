using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// The texts of the users form, read from the BelvevikNames resources by the property's name.
	/// </summary>
	internal static class Strings
	{
		private static readonly ResourceManager mResources = new ResourceManager(NameSpaceManager.GENERIC, typeof(BelvevikNames).Assembly);

		/// <summary>
		/// The text of a key, or the key itself while the texts are not there.
		/// </summary>
		internal static string Get(string key)
		{
			try
			{
				return mResources.GetString(key) ?? key;
			}
			catch (MissingManifestResourceException)
			{
				return key;
			}
		}

		/// <summary>
		/// The name of the default group 1, which no other group may take.
		/// </summary>
		public static string UserGroupDumber
		{
			get { return Get("UserGroupDumber"); }
		}

		public static string AllowLoggingEnabledMessage
		{
			get { return Get("AllowLoggingEnabledMessage"); }
		}

		public static string AllowLoggingEnabledMessageCaption
		{
			get { return Get("AllowLoggingEnabledMessageCaption"); }
		}
	}
}
