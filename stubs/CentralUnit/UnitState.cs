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

		private readonly Dictionary<int, byte> mFunctions = new Dictionary<int, byte>();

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

		public byte GetFunction(byte cen, byte fnc, short ld)
		{
			lock (mFunctions)
			{
				byte value;
				return mFunctions.TryGetValue(Key(cen, fnc, ld), out value) ? value : (byte)0;
			}
		}

		public void SetFunction(byte cen, byte fnc, short ld, byte value)
		{
			lock (mFunctions)
			{
				mFunctions[Key(cen, fnc, ld)] = value;
			}
			Log("function " + fnc + " load " + ld + " set to " + value);
		}

		public void ClearFunctions()
		{
			lock (mFunctions)
			{
				mFunctions.Clear();
			}
		}

		/// <summary>
		/// The interfaces on the unit's buses: lines "BUS ADDRESS VERSION" in cyladex/config/interfaces.
		/// Returns the version of the interface at that place, or -1 when none is there.
		/// </summary>
		public int InterfaceVersion(byte bus, byte adres)
		{
			string file = PathOf("cyladex/config/interfaces");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (f.Length >= 3 && f[0] == bus.ToString() && f[1] == adres.ToString())
					{
						return int.Parse(f[2]);
					}
				}
			}
			return -1;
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
