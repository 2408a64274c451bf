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
		/// The name of the default group 1, which no other group may take.
		/// </summary>
		public static string UserGroupDumber
		{
			get { return mResources.GetString("UserGroupDumber"); }
		}

		public static string AllowLoggingEnabledMessage
		{
			get { return mResources.GetString("AllowLoggingEnabledMessage"); }
		}

		public static string AllowLoggingEnabledMessageCaption
		{
			get { return mResources.GetString("AllowLoggingEnabledMessageCaption"); }
		}
	}
}
