namespace be.cyladex.belvevik.albenor
{
	/// <summary>
	/// Texts of the new device form: the suffix of a copied type's name, and the keys it looks up in
	/// the Text resources.
	/// </summary>
	internal static class NewDeviceLoc
	{
		internal const string copy = " copy";
		internal const string SerialTypeNameAlreadyExists = "SerialTypeNameAlreadyExists";
	}

	/// <summary>
	/// Names the resource set of the receive code forms (its full name is the set's name).
	/// </summary>
	internal static class ResourceStrings
	{
	}
}
