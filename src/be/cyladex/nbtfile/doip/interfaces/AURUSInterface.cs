namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// A wall panel of the Aurus range, whose feedback leds have a day and a night brightness.
	/// </summary>
	public class AURUSInterface : InputInterface
	{
		internal AURUSInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		public void setLedsOn(int level)
		{
			mLedsOn = level;
		}

		public void setLedsNight(int level)
		{
			mLedsNight = level;
		}
	}
}
