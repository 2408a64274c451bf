// Stand-in for the cloud service that BELVEVIK signs in to and keeps installations in (a sign-in
// service that is not rebuilt here). It listens on 127.0.0.1 only and answers the requests of
// the program's CloudRestClient (see CloudService.cs): it knows only the accounts it is started
// with and refuses every other e-mail address and password.
// Usage: Cloud.exe [--port 8085] [--account EMAIL:PASSWORD ...]
// Without --account it knows installer@example.com with the password belvevik.
// The program reaches it through the CloudUrl setting: CloudUrl=http://127.0.0.1:8085/ in
// BelvevikSettings.ini beside the program.
using System;
using System.Collections.Generic;

namespace CloudStandIn
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = 8085;
			Dictionary<string, string> accounts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port":
						port = int.Parse(args[i + 1]);
						break;
					case "--account":
						int colon = args[i + 1].IndexOf(':');
						if (colon <= 0)
						{
							Console.Error.WriteLine("an account is EMAIL:PASSWORD");
							return 2;
						}
						accounts[args[i + 1].Substring(0, colon)] = args[i + 1].Substring(colon + 1);
						break;
					default:
						Console.Error.WriteLine("unknown option " + args[i]);
						return 2;
				}
			}
			if (accounts.Count == 0)
			{
				accounts["installer@example.com"] = "belvevik";
			}
			using (CloudService service = new CloudService(port, accounts))
			{
				service.Start();
				Console.WriteLine("cloud on http://127.0.0.1:" + port + "/ for " + string.Join(", ", accounts.Keys) + "; Enter stops it");
				Console.ReadLine();
			}
			return 0;
		}
	}
}
