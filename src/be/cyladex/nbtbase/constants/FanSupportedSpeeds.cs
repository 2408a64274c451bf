namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Number of fan speeds a ventilation or fan coil function drives; the byte is stored with the
	/// function (4 is the barbecue setting).
	/// </summary>
	public enum FanSupportedSpeeds : byte
	{
		THREE_SPEED_FAN = 3
	}
}
