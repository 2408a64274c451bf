namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// How a ventilation or fan coil function is controlled; the byte is stored with the function.
	/// New fan coils get 121, the ventilation functions of a fan control output get 101, the barbecue
	/// type, which is the one that only offers four speeds.
	/// </summary>
	public enum FanControlType : byte
	{
		BARBECUE = 101,
		STAND_ALONE = 102,
		CO2 = 103
	}
}
