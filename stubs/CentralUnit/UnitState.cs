// The stand-in central unit's state: the functions' values in memory and the unit's files in a
// folder (FILES/cyladex/...), the same folder that sshd serves to the program over SFTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CentralUnitStandIn
{
	internal class UnitState
	{
		public readonly string Root;
		public readonly string Serial;
		public readonly string Mac = "00-ce-f9-00-00-14";

		/// <summary>
		/// The unit's number in its installation (the address of its functions and interfaces).
		/// </summary>
		public readonly byte Number = 1;

		private readonly Dictionary<int, int> mFunctions = new Dictionary<int, int>();
		private readonly Dictionary<int, int> mUpgraded = new Dictionary<int, int>();

		/// <summary>
		/// The unit's cloud link as cyladex/config/cloud says ("STATUS PROGRESS": 0 not configured,
		/// 1 connecting, 2 connected, 3 disconnected; the connecting progress 0-100); none: 0 0.
		/// </summary>
		public byte[] CloudState()
		{
			string file = PathOf("cyladex/config/cloud");
			byte[] state = new byte[2];
			if (File.Exists(file))
			{
				string[] f = File.ReadAllText(file).Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < f.Length && i < 2; i++)
				{
					state[i] = byte.Parse(f[i]);
				}
			}
			return state;
		}

		public UnitState(string root, string serial)
		{
			Root = Path.GetFullPath(root);
			Serial = serial;
			foreach (string dir in new[] { "cyladex/nbt", "cyladex/config", "cyladex/cmd", "cyladex/logs", "cyladex/upgrade", "cyladex/httpdir/gui_files" })
			{
				Directory.CreateDirectory(PathOf(dir));
			}
			WriteIfMissing("cyladex/config/ipsetup.cf", "IPADDR=127.0.0.1\nNETMASK=255.0.0.0\nBROADCAST=127.255.255.255\nGATEWAY=127.0.0.1\n\n");
			WriteIfMissing("cyladex/config/resolv.conf", "nameserver 127.0.0.1\n");
			WriteIfMissing("cyladex/config/versions", "belvevik=1.0.0\nmodules=1.0.0\nsystem=1.0.0\nhttp=1.0.0\n");
			WriteIfMissing("cyladex/config/interfaces", "# BUS ADDRESS VERSION TDS ERROR VOLTAGE AVAILABLE PACKETS REGISTERS...\n"
				+ "1 1 21 12115 0 241 21 0\n1 101 18 14013 0 239 20 40\n1 102 17 14018 4 236 17 0 4 0 18\n1 103 16 14022 0 240 16 0\n");
			WriteRelaisGui();
		}

		/// <summary>
		/// The technical GUI's description of the installation (gui_files/relais.gui), when the
		/// unit has none: the sample installation of relais.xml (built into this program), stored as the
		/// unit stores it: every byte inverted, then three bytes the program drops (here their sum).
		/// </summary>
		public void WriteRelaisGui()
		{
			string file = PathOf("cyladex/httpdir/gui_files/relais.gui");
			if (File.Exists(file))
			{
				return;
			}
			byte[] xml;
			using (Stream sample = typeof(UnitState).Assembly.GetManifestResourceStream("relais.xml"))
			{
				xml = new byte[sample.Length];
				sample.Read(xml, 0, xml.Length);
			}
			byte[] gui = new byte[xml.Length + 3];
			int sum = 0;
			for (int i = 0; i < xml.Length; i++)
			{
				gui[i] = (byte)(xml[i] ^ 0xFF);
				sum += gui[i];
			}
			gui[xml.Length] = (byte)(sum >> 16);
			gui[xml.Length + 1] = (byte)(sum >> 8);
			gui[xml.Length + 2] = (byte)sum;
			File.WriteAllBytes(file, gui);
		}

		/// <summary>
		/// A path of the unit ("/cyladex/config/pwd" or "cyladex/config/pwd") in the files folder.
		/// </summary>
		public string PathOf(string unitPath)
		{
			return Path.Combine(Root, unitPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
		}

		private void WriteIfMissing(string unitPath, string text)
		{
			if (!File.Exists(PathOf(unitPath)))
			{
				File.WriteAllText(PathOf(unitPath), text);
			}
		}

		private static int Key(byte cen, byte fnc, short ld)
		{
			return (cen << 24) | (fnc << 16) | (ushort)ld;
		}

		/// <summary>
		/// A function's value: an output's level or on (1)/off (0), a motor's direction (1 up, 2
		/// down) plus 256 while it runs, a fan's speed, an audio zone's source code (0x25 off), a
		/// sensor's raw value, a calculation's result.
		/// </summary>
		public int GetFunction(byte cen, byte fnc, short ld)
		{
			lock (mFunctions)
			{
				int value;
				return mFunctions.TryGetValue(Key(cen, fnc, ld), out value) ? value : (fnc == 31 ? 0x25 : 0);
			}
		}

		public void SetFunction(byte cen, byte fnc, short ld, int value)
		{
			lock (mFunctions)
			{
				mFunctions[Key(cen, fnc, ld)] = value;
			}
			Log("function " + fnc + " load " + ld + " set to " + value);
		}

		/// <summary>
		/// What the program's function set (the setting of its diagnostics control) does: a
		/// dimmer takes the level; a motor runs up (7) or down (8), 6 starts or stops it; a fan
		/// goes to its next speed (12); 103 switches an output or audio zone over; else the
		/// function takes the value.
		/// </summary>
		public void ApplySet(byte cen, byte fnc, short ld, byte set)
		{
			int old = GetFunction(cen, fnc, ld);
			int value = set;
			switch (fnc)
			{
				case 2:
					break;
				case 6:
					value = set == 7 ? 0x101 : set == 8 ? 0x102 : set == 6 ? old ^ 0x100 : old;
					break;
				case 19:
					value = set == 12 ? (old + 1) % 4 : set;
					break;
				case 31:
					value = set == 103 ? (old == 0x25 ? 0x26 : 0x25) : set;
					break;
				default:
					value = set == 103 ? (old == 0 ? 1 : 0) : set;
					break;
			}
			SetFunction(cen, fnc, ld, value);
		}

		public void ClearFunctions()
		{
			lock (mFunctions)
			{
				mFunctions.Clear();
			}
		}

		/// <summary>
		/// The interfaces on the unit's buses: lines "BUS ADDRESS VERSION [TDS ERROR VOLTAGE
		/// AVAILABLE PACKETS REGISTERS...]" in cyladex/config/interfaces (VOLTAGE in tenths of a
		/// volt; AVAILABLE the firmware version the unit can send it, PACKETS its size). Returns
		/// those numbers of the interface at that place (an upgraded one at its new version), or
		/// null when none is there.
		/// </summary>
		public int[] GetInterface(byte bus, byte adres)
		{
			string file = PathOf("cyladex/config/interfaces");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (f.Length >= 3 && f[0] == bus.ToString() && f[1] == adres.ToString())
					{
						int[] i = new int[Math.Max(f.Length - 2, 6)];
						int[] defaults = { 0, 0, 0, 240, int.Parse(f[2]), 0 };
						for (int n = 0; n < i.Length; n++)
						{
							i[n] = n + 2 < f.Length ? int.Parse(f[n + 2]) : defaults[n];
						}
						int upgraded;
						lock (mUpgraded)
						{
							if (mUpgraded.TryGetValue(bus << 8 | adres, out upgraded))
							{
								i[0] = upgraded;
							}
						}
						return i;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// An interface upgrade: the interface runs the firmware the unit held for it.
		/// </summary>
		public void Upgrade(byte bus, byte adres)
		{
			int[] i = GetInterface(bus, adres);
			if (i != null)
			{
				lock (mUpgraded)
				{
					mUpgraded[bus << 8 | adres] = i[4];
				}
				Log("interface " + bus + "." + adres + " upgraded to " + i[4]);
			}
		}

		/// <summary>
		/// The unit's log: the lines the program downloads with "get logs".
		/// </summary>
		public void Log(string text)
		{
			lock (this)
			{
				File.AppendAllText(PathOf("cyladex/logs/unit.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + "\n", Encoding.ASCII);
			}
		}
	}
}
