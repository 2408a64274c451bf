namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// The directions a code part is stored with. OUTPUT and WAIT are the two send directions that
	/// SerialType.AddRS232Code reads back as parts of a send code; any other direction, such as
	/// RECEIVE, makes a line of the code library a receive code.
	/// </summary>
	public static class ProtocolDirection
	{
		public static readonly string OUTPUT = StringTable.gJ6dloXjtM(2054);
		public static readonly string WAIT = StringTable.gJ6dloXjtM(0);
		public const string RECEIVE = "RECEIVE";
	}

	/// <summary>
	/// The device types that codes and code collections are filed under. They are the letters that
	/// SerialTypeAV.CreateSerialTypeAV reads from a code library line: amplifier, source and other.
	/// </summary>
	public static class DeviceTypeNames
	{
		public const string Amplifier = "A";
		public const string GenericAudioSource = "S";
		public const string Other = "O";
	}
}
