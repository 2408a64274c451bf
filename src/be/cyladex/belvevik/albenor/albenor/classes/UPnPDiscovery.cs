using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.albenor.albenor.classes
{
	/// <summary>
	/// Finds devices on the local network with an SSDP search (UPnP discovery): one M-SEARCH to
	/// the multicast group, then the answers that come in within the wait time.
	/// </summary>
	public static class UPnPDiscovery
	{
		/// <summary>
		/// The devices that answered, keyed by their UUID (their location when they give none).
		/// Each address holds the IP address and port of the device's location and its UUID.
		/// </summary>
		public static SortedList<string, BusAdres> Discover(string multicastAddress, string searchTarget, int port, int waitSeconds)
		{
			SortedList<string, BusAdres> devices = new SortedList<string, BusAdres>();
			string request = "M-SEARCH * HTTP/1.1\r\n" +
				"HOST: " + multicastAddress + ":" + port + "\r\n" +
				"MAN: \"ssdp:discover\"\r\n" +
				"MX: " + waitSeconds + "\r\n" +
				"ST: " + searchTarget + "\r\n\r\n";
			using (UdpClient client = new UdpClient(0))
			{
				byte[] data = Encoding.ASCII.GetBytes(request);
				client.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(multicastAddress), port));
				DateTime end = DateTime.Now.AddSeconds(waitSeconds);
				while (DateTime.Now < end)
				{
					int left = (int)(end - DateTime.Now).TotalMilliseconds;
					// A poll, not a receive timeout: Mono starts an interrupted receive (its garbage
					// collector signals the threads) again with the whole timeout, a poll counts down.
					if (!client.Client.Poll(Math.Max(left, 1) * 1000, SelectMode.SelectRead))
						break;
					IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
					byte[] answer;
					try
					{
						answer = client.Receive(ref sender);
					}
					catch (SocketException)
					{
						break;
					}
					BusAdres address = ParseAnswer(Encoding.ASCII.GetString(answer), sender);
					string key = address.HasUuid() ? address.UUID : address.IpAddress + ":" + address.IpPort;
					if (!devices.ContainsKey(key))
						devices.Add(key, address);
				}
			}
			return devices;
		}

		/// <summary>
		/// The LOCATION header gives the address and port ("http://10.0.0.5:49152/desc.xml"), the
		/// USN header the UUID ("uuid:1234::urn:..."); without a location the sender's address is
		/// used.
		/// </summary>
		private static BusAdres ParseAnswer(string answer, IPEndPoint sender)
		{
			BusAdres address = new BusAdres(0);
			address.IpAddress = sender.Address.ToString();
			foreach (string line in answer.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				int colon = line.IndexOf(':');
				if (colon < 0)
					continue;
				string name = line.Substring(0, colon).Trim().ToUpperInvariant();
				string value = line.Substring(colon + 1).Trim();
				Uri location;
				if (name == "LOCATION" && Uri.TryCreate(value, UriKind.Absolute, out location))
				{
					address.IpAddress = location.Host;
					address.IpPort = location.Port;
				}
				else if (name == "USN" && value.StartsWith("uuid:", StringComparison.OrdinalIgnoreCase))
				{
					string uuid = value.Substring(5);
					int end = uuid.IndexOf("::", StringComparison.Ordinal);
					address.UUID = end < 0 ? uuid : uuid.Substring(0, end);
				}
			}
			return address;
		}
	}
}
