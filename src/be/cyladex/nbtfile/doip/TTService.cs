using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The service settings of the installation: the function started on an alarm, and the time
	/// without any action after which the central unit reports it.
	/// </summary>
	public class TTService
	{
		public TTFncSet mAlarm = new TTFncSet();
		public int mNoactiondla;

		public TTService Clone()
		{
			TTService copy = new TTService();
			copy.mAlarm = mAlarm.Clone();
			copy.mNoactiondla = mNoactiondla;
			return copy;
		}
	}
}
