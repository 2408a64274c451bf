using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.classes
{
	/// <summary>
	/// Summary description for UpgradeFinishedHandler.
	/// </summary>
	public delegate void UpgradeFinishedHandler (BusAdres adres);
}
