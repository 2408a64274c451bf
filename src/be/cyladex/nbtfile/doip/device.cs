namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The function numbers of the devices that an AV interface adds to the table. They sit in
	/// bits 16 to 23 of the keys of those devices (central unit &lt;&lt; 24 | function &lt;&lt; 16 | load).
	/// </summary>
	public enum device
	{
		AudioZone = 31,
		AudioSource = 119,
		OtherDevice = 129
	}
}
