using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.albenor.albenor.classes
{
	/// <summary>
	/// An address found on the network, as the discovery list shows it: "ip:port" and the UUID of
	/// the device.
	/// </summary>
	public class IPBusAddress : BusAdres
	{
		private IPBusAddress(BusAdres address)
			: base(address.CentralUnit, address.Autobus, address.AutobusAddress)
		{
			IpAddress = address.IpAddress;
			IpPort = address.IpPort;
			UUID = address.UUID;
		}

		public static IPBusAddress Parse(BusAdres address)
		{
			return new IPBusAddress(address);
		}

		public override string ToString()
		{
			string text = IpAddress + ":" + IpPort;
			return HasUuid() ? text + " (" + UUID + ")" : text;
		}
	}
}
