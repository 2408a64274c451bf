namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Base names of the resource sets that the user screens read their texts and pictures from.
	/// </summary>
	public static class NameSpaceManager
	{
		public const string GENERIC = "be.cyladex.resources.Resources.BelvevikNames";
		public const string IMAGE = "be.cyladex.resources.Resources.Pictures";
	}
}
