// Stand-in for a UPnP MediaRenderer (a network AV device such as a HEOS or Sonos player, which
// can't be had here) as IRsoft's UPnP discovery (FrmUPnPDiscovery, UPnPDiscovery) finds it: it
// joins the SSDP multicast group (239.255.255.250, port 1900) on this machine and answers an
// M-SEARCH for a MediaRenderer (or ssdp:all) with the headers the discovery reads: LOCATION, on
// 127.0.0.1 and the given port, and USN with its UUID. Nothing else of UPnP is played.
// Usage: Ssdp.exe [--port 60006] [--uuid 5f9ec1b3-ed59-1900-4530-00a0de000001]
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SsdpStandIn
{
	internal static class Program
	{
		private const string GROUP = "239.255.255.250";
		private const int SSDP_PORT = 1900;
		private const string RENDERER = "urn:schemas-upnp-org:device:MediaRenderer:1";

		private static int Main(string[] args)
		{
			int port = 60006;
			string uuid = "5f9ec1b3-ed59-1900-4530-00a0de000001";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--uuid": uuid = args[i + 1]; break;
					default:
						Console.Error.WriteLine("unknown option " + args[i]);
						return 2;
				}
			}
			UdpClient socket = new UdpClient();
			socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			socket.Client.Bind(new IPEndPoint(IPAddress.Any, SSDP_PORT));
			socket.JoinMulticastGroup(IPAddress.Parse(GROUP));
			Console.WriteLine("MediaRenderer uuid:" + uuid + " at http://127.0.0.1:" + port + "/ answers SSDP searches");
			while (true)
			{
				IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
				string request = Encoding.ASCII.GetString(socket.Receive(ref sender));
				if (!request.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase) || !IsLocal(sender.Address))
				{
					continue;
				}
				string target = Header(request, "ST");
				if (target != RENDERER && target != "ssdp:all")
				{
					continue;
				}
				string answer = "HTTP/1.1 200 OK\r\n" +
					"CACHE-CONTROL: max-age=1800\r\n" +
					"EXT:\r\n" +
					"LOCATION: http://127.0.0.1:" + port + "/description.xml\r\n" +
					"SERVER: Linux UPnP/1.0 MediaRenderer stand-in\r\n" +
					"ST: " + RENDERER + "\r\n" +
					"USN: uuid:" + uuid + "::" + RENDERER + "\r\n\r\n";
				byte[] data = Encoding.ASCII.GetBytes(answer);
				socket.Send(data, data.Length, sender);
				Console.WriteLine("answered " + sender);
			}
		}

		/// <summary>
		/// Only searches from this machine are answered.
		/// </summary>
		private static bool IsLocal(IPAddress address)
		{
			if (IPAddress.IsLoopback(address))
			{
				return true;
			}
			foreach (IPAddress own in Dns.GetHostAddresses(Dns.GetHostName()))
			{
				if (own.Equals(address))
				{
					return true;
				}
			}
			return false;
		}

		private static string Header(string message, string name)
		{
			foreach (string line in message.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				int colon = line.IndexOf(':');
				if (colon > 0 && line.Substring(0, colon).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return line.Substring(colon + 1).Trim();
				}
			}
			return "";
		}
	}
}
