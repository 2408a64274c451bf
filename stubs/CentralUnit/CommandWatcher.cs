// The stand-in central unit's maintenance: the program puts a request file in FILES/cyladex/cmd
// over SFTP (reboot, checksd, formatsd, upgrade, ipsetup); this carries it out, removes the request
// and leaves the result in NAME.done ("OK ..." or "ERROR ...").
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace CentralUnitStandIn
{
	internal class CommandWatcher
	{
		private readonly UnitState mState;
		private readonly FrameServer mFrames;

		public CommandWatcher(UnitState state, FrameServer frames)
		{
			mState = state;
			mFrames = frames;
		}

		public void Start()
		{
			Thread t = new Thread(() =>
			{
				while (true)
				{
					try
					{
						foreach (string file in Directory.GetFiles(mState.PathOf("cyladex/cmd")))
						{
							if (!file.EndsWith(".done"))
							{
								Carry(file);
							}
						}
					}
					catch (IOException)
					{
						// the unit's files are gone (a test's unit)
						return;
					}
					Thread.Sleep(300);
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		private void Carry(string file)
		{
			string name = Path.GetFileName(file);
			string result;
			bool reboot = true;
			try
			{
				switch (name)
				{
					case "reboot":
						result = "OK";
						break;
					case "checksd":
						result = CheckSd();
						reboot = false;
						break;
					case "formatsd":
						foreach (string dir in new[] { "cyladex/nbt", "cyladex/logs", "cyladex/httpdir/gui_files" })
						{
							foreach (string f in Directory.GetFiles(mState.PathOf(dir)))
							{
								File.Delete(f);
							}
						}
						mState.ClearFunctions();
						result = "OK";
						break;
					case "upgrade":
						result = Upgrade();
						break;
					case "ipsetup":
						result = "OK";
						break;
					default:
						result = "ERROR unknown request";
						reboot = false;
						break;
				}
			}
			catch (Exception e)
			{
				result = "ERROR " + e.Message;
			}
			File.Delete(file);
			mState.Log(name + ": " + result);
			File.WriteAllText(file + ".done", result + "\n");
			if (reboot)
			{
				mState.WriteRelaisGui();
				mFrames.DropAll();
			}
		}

		private string CheckSd()
		{
			long bytes = 0;
			int count = 0;
			foreach (string f in Directory.GetFiles(mState.PathOf("cyladex"), "*", SearchOption.AllDirectories))
			{
				bytes += new FileInfo(f).Length;
				count++;
			}
			return "OK " + count + " files, " + bytes + " bytes";
		}

		/// <summary>
		/// Installs the packages in cyladex/upgrade: a file KIND-VERSION.EXT (KIND holding
		/// jbelvevik, modules, system or http, as in the program's bin/TDS10012) sets that part's
		/// version in cyladex/config/versions.
		/// </summary>
		private string Upgrade()
		{
			string versionsFile = mState.PathOf("cyladex/config/versions");
			SortedDictionary<string, string> versions = new SortedDictionary<string, string>();
			foreach (string line in File.ReadAllLines(versionsFile))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					versions[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			}
			int installed = 0;
			foreach (string f in Directory.GetFiles(mState.PathOf("cyladex/upgrade")))
			{
				string n = Path.GetFileName(f);
				int dash = n.IndexOf('-');
				if (dash > 0 && n.Length - dash - 1 > 4)
				{
					string version = n.Substring(dash + 1, n.Length - dash - 5);
					foreach (string kind in new[] { "belvevik", "modules", "system", "http" })
					{
						if (n.Substring(0, dash).Contains(kind))
						{
							versions[kind] = version;
							installed++;
						}
					}
				}
				File.Delete(f);
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> v in versions)
			{
				lines.Add(v.Key + "=" + v.Value);
			}
			File.WriteAllLines(versionsFile, lines.ToArray());
			return installed > 0 ? "OK " + installed + " packages" : "ERROR no package";
		}
	}
}
