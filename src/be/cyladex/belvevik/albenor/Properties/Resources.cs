namespace be.cyladex.belvevik.albenor.Properties
{
	/// <summary>
	/// The names the IR test panels give themselves.
	/// </summary>
	internal static class Resources
	{
		internal const string ucTest_Name = "ucTest";
	}
}
