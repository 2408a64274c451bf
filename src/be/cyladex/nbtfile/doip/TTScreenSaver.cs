using System.Globalization;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The week days as the screen saver and the clock lines name them.
	/// </summary>
	public class TTScreenSaver
	{
		/// <summary>
		/// The names of the week days in the user's language, indexed as DayOfWeek (0 is Sunday).
		/// </summary>
		public static string[] GetDayNames()
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.DayNames;
		}
	}
}
