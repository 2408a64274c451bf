namespace be.cyladex.belvevik.albenor.albenor.Properties
{
	/// <summary>
	/// The texts of the IR test parts: the serial port names of the IR flasher (the prefix that the
	/// IRsoft port number of the settings follows, and the port taken when that fails) and the base
	/// name of the resource set that the telnet display and session read their texts from.
	/// </summary>
	internal static class Resources
	{
		internal const string text10 = "COM";
		internal const string text11 = "COM1";
		internal const string text12 = "be.cyladex.resources.Resources.BelvevikNames";
		internal const string BelvevikNames = "be.cyladex.resources.Resources.BelvevikNames";
	}
}
