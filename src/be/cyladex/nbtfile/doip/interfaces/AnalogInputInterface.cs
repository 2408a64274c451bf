using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An interface whose inputs are sensor zones (analog values, pulse counters) rather than
	/// buttons.
	/// </summary>
	public class AnalogInputInterface : InputInterface
	{
		internal AnalogInputInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		/// <summary>
		/// Four sensor zones and no buttons; the kinds with another count override it.
		/// </summary>
		protected override void InitializeCounts()
		{
			mInpCount = 0;
			mSensCount = 4;
		}

		internal override bool CanUsePulseCounter()
		{
			return Kind == Interfaces.PULSECOUNTER;
		}
	}
}
