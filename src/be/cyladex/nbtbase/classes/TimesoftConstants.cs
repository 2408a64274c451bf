namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Constants of the clock tables (Timesoft).
	/// </summary>
	public static class TimesoftConstants
	{
		/// <summary>
		/// The clock tables, numbered as the clock lines store their table and as the show buttons
		/// of the main form are tagged: continuous, workday, weekend, presence simulation, special.
		/// </summary>
		public enum CLOCKTYPE
		{
			CONT = 0,
			WORK = 1,
			WKND = 2,
			PRES = 3,
			SPEC = 4
		}
	}
}
