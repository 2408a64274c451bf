namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// The base names of the resource sets that the user views read texts and images from.
	/// </summary>
	internal static class NameSpaceManager
	{
		public const string GENERIC = "be.cyladex.resources.Resources.BelvevikNames";
		public const string IMAGE = "be.cyladex.resources.Resources.Pictures";
	}
}
