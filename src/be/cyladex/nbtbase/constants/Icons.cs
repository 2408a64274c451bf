namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Room icon numbers that the servus screens are searched with; each icon has a second
	/// variant (tBed2, tHall2, ...) that the function search maps it onto.
	/// </summary>
	public enum Icons
	{
		tBedroom = 1,
		tBed1 = 2,
		tBed2 = 3,
		tHall = 4,
		tHall2 = 5,
		tLiving = 6,
		tLiving2 = 7,
		tBedroom2 = 8
	}
}
