// The stand-in central unit's announcement for the program's Search (FormMessageBox): every two
// seconds one UDP datagram to 127.0.0.1 on the discovery port: the MAC address (17 characters), the
// serial number (9), then the unit's ipsetup.cf, "resolv.conf" and its resolv.conf.
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Threading;

namespace CentralUnitStandIn
{
	internal class Announcer
	{
		private readonly UnitState mState;
		private readonly int mPort;

		public Announcer(UnitState state, int port)
		{
			mState = state;
			mPort = port;
		}

		public void Start()
		{
			Thread t = new Thread(Run);
			t.IsBackground = true;
			t.Start();
		}

		private void Run()
		{
			using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				IPEndPoint target = new IPEndPoint(IPAddress.Loopback, mPort);
				while (true)
				{
					try
					{
						string text = mState.Mac.PadRight(17).Substring(0, 17) + mState.Serial.PadRight(9).Substring(0, 9)
							+ File.ReadAllText(mState.PathOf("cyladex/config/ipsetup.cf")) + "resolv.conf"
							+ File.ReadAllText(mState.PathOf("cyladex/config/resolv.conf"));
						byte[] data = Encoding.ASCII.GetBytes(text);
						udp.Send(data, data.Length, target);
					}
					catch (Exception)
					{
					}
					Thread.Sleep(2000);
				}
			}
		}
	}
}
