using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// An interface of the installation as the central unit's relais.gui lists it (INTERFACE
	/// element): its place on the bus, its kind (TDS number), its index and name. The technical GUI
	/// compares the interfaces that answer on the bus with these.
	/// </summary>
	public class TTInterface
	{
		/// <summary>
		/// The output interface whose relay part follows its dimmers (each dimmer has a relay).
		/// </summary>
		public const Interfaces OUTPUT_RELAYDIM = Interfaces.TELELOOP_DIMMER;

		public BusAdres mAdres;
		public int mTDS;
		public int mIndex;
		public string mName;

		public TTInterface(int cen, int bus, int adres, int tds, int index, string name)
		{
			mAdres = new BusAdres(cen, bus, adres);
			mTDS = tds;
			mIndex = index;
			mName = name;
		}
	}
}
