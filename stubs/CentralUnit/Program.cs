// Stand-in for the home-automation central unit that BELVEVIK configures (a device that can't be
// had here). It listens on 127.0.0.1 only:
//   - port P (the installation's central unit port, 55955 by default): the frames that Tds_Port
//     speaks: server timestamp and handshake, keep-alive, function get/set/group get/log,
//     interface get, upgrade and interface messages, log messages, cloud status; all answered from
//     a small in-memory state (UnitState);
//   - port P+4: HTTP, serving the unit's httpdir (version.txt, as NbtVersionReader reads it);
//   - UDP: every two seconds the announcement that FormMessageBox (Search) listens for, sent to
//     127.0.0.1 on the discovery port (55955 by default);
//   - the unit's files: a folder (FILES/cyladex/...) that Debian's openssh-server, started by
//     start.sh on 127.0.0.1:P+2 (P+1 is the GUI screens' port), serves over SFTP; this program
//     carries out the requests put in FILES/cyladex/cmd (reboot, SD check and format, up/downgrade,
//     IP setup).
// It is no copy of the unit's firmware: only what the program's own code asks of a unit.
// Usage: CentralUnit.exe --port P --files FILES [--serial 000000021] [--announce 55955]
// Typing "set FNC LOAD VALUE" on its input changes a function on the unit's side.
using System;
using System.IO;
using System.Threading;

namespace CentralUnitStandIn
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = 55955;
			int announcePort = 55955;
			string files = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files");
			string serial = "000000021";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--files": files = args[i + 1]; break;
					case "--serial": serial = args[i + 1]; break;
					case "--announce": announcePort = int.Parse(args[i + 1]); break;
					default:
						Console.Error.WriteLine("unknown option " + args[i]);
						return 2;
				}
			}
			UnitState state = new UnitState(files, serial);
			FrameServer frames = new FrameServer(state, port);
			frames.Start();
			WebServer web = new WebServer(state, port + 4);
			web.Start();
			Announcer announcer = new Announcer(state, announcePort);
			announcer.Start();
			CommandWatcher commands = new CommandWatcher(state, frames);
			commands.Start();
			Console.WriteLine("central unit " + serial + " on 127.0.0.1:" + port + " (http " + (port + 4) + ", files " + state.Root + ")");

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] parts = line.Trim().Split(' ');
				if (parts.Length == 4 && parts[0] == "set")
				{
					frames.SetFunction(1, byte.Parse(parts[1]), short.Parse(parts[2]), int.Parse(parts[3]));
				}
				else if (parts[0] == "quit")
				{
					break;
				}
			}
			// Without an input (started in the background) it runs until it is stopped.
			if (line == null)
			{
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
