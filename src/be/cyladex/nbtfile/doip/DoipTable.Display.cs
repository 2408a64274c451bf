using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The texts the table gives for its functions: number and name for lists and trees, the short
	/// name of the function in front where the reader needs it, room and icon names.
	/// </summary>
	public partial class DoipTable
	{
		private ShortNames mShortNames;

		private ShortNames Names
		{
			get
			{
				if (mShortNames == null)
				{
					mShortNames = new ShortNames();
				}
				return mShortNames;
			}
		}

		/// <summary>
		/// "number name" of function fnc at address or key ld; with cen above 0 and more than one
		/// central unit, the number is preceded by the unit's name.
		/// </summary>
		public string MakeString(int fnc, int ld, int cen)
		{
			return MakeString(fnc, ld, false, cen);
		}

		/// <summary>
		/// The name only, or as MakeString(fnc, ld, cen) without nameOnly.
		/// </summary>
		public string MakeString(int fnc, int ld, bool nameOnly, int cen)
		{
			string name = GetName(fnc, ld, cen);
			if (nameOnly)
			{
				return name;
			}
			return (GetNumberText(fnc, ld, cen) + " " + name).Trim();
		}

		/// <summary>
		/// As MakeString(fnc, ld, cen) behind the given short name.
		/// </summary>
		public string MakeString(int fnc, int ld, string shortName, int cen)
		{
			return shortName + " " + MakeString(fnc, ld, cen);
		}

		private string GetNumberText(int fnc, int ld, int cen)
		{
			if (fnc == FNC_INTERFACE)
			{
				InputInterface iface = GetInputInterface(ld);
				if (iface != null && iface.Address != null)
				{
					return iface.Address.ToString();
				}
			}
			int number = ld;
			if ((fnc == FNC_SENSOR || fnc == FNC_SENSORZONE) && ld > 0xFFF)
			{
				cen = (ld >> 12) & 0xF;
				number = ld & 0xFFF;
			}
			else if (ld > 0xFFFF)
			{
				number = ld & 0xFFFF;
			}
			string text = number.ToString("00");
			if (cen > 0 && centrales.Count > 1)
			{
				text = CentralUnit.GetCentralUnitName(cen) + " " + text;
			}
			return text;
		}

		/// <summary>
		/// The name of function fnc at address or key ld ("" when there is none): an input
		/// interface for 100, a room for 101, else the function itself.
		/// </summary>
		public string GetName(int fnc, int ld, int cen)
		{
			if (fnc == FNC_INTERFACE)
			{
				return GetInputInterfaceName(ld);
			}
			if (fnc == FNC_ROOM)
			{
				return GetRoomName(ld);
			}
			TTDevice device = TryGetDevice(cen, fnc, ld);
			return device == null || device.Name == null ? "" : device.Name;
		}

		public string GetName(TTFncSet fs)
		{
			return fs == null ? "" : GetName(fs.mFnc, fs.Load, fs.mCentrale);
		}

		public string GetName(TTAdres adres)
		{
			return adres == null ? "" : GetName(adres.mFnc, adres.mNr, adres.Centrale);
		}

		/// <summary>
		/// "short name number name" of the function a function set starts, or "" for an empty set.
		/// </summary>
		public string GetDisplayString(TTFncSet fs)
		{
			if (fs == null || fs.mFnc == 0)
			{
				return "";
			}
			return GetDisplayString(fs.mCentrale, fs.mFnc, fs.Load);
		}

		public string GetDisplayString(int cen, int fnc, int ld)
		{
			return Names.FncShort[fnc & 0xFF] + " " + MakeString(fnc, ld, cen);
		}

		/// <summary>
		/// "number name" of a device, with its central unit when the installation has more than
		/// one.
		/// </summary>
		public string GetDisplayString(TTDevice device)
		{
			return GetDisplayString(device, false, centrales.Count > 1);
		}

		/// <summary>
		/// "number name" of a device, preceded by its function's short name and by its central
		/// unit when asked.
		/// </summary>
		public string GetDisplayString(TTDevice device, bool withShortName, bool withCentral)
		{
			string text = "";
			if (withShortName)
			{
				text = Names.FncShort[(int)device.Fnc & 0xFF] + " ";
			}
			if (withCentral && device.Centrale > 0)
			{
				text += CentralUnit.GetCentralUnitName(device.Centrale) + " ";
			}
			return text + ((int)device.Load).ToString("00") + " " + device.Name;
		}

		public string GetRoomName(int room)
		{
			Room found;
			return rooms.TryGetValue(room, out found) ? found.Name : "";
		}

		/// <summary>
		/// The text of an icon: the BelvevikNames entry named as the icon, else that name, else the
		/// number.
		/// </summary>
		public string GetIconName(int icon)
		{
			string name = typeof(Icons).IsEnum && Enum.IsDefined(typeof(Icons), icon) ? Enum.GetName(typeof(Icons), icon) : null;
			if (name == null)
			{
				return icon.ToString();
			}
			return GetText(name);
		}

		/// <summary>
		/// The icon an OLED button shows for the function of fs: the icon of that function, or 0.
		/// </summary>
		public int GetOledIcon(TTFncSet fs)
		{
			TTScreenDevice device = fs == null ? null : GetDevice(fs.GetTTAdres()) as TTScreenDevice;
			return device == null ? 0 : device.Icon;
		}

		/// <summary>
		/// The name of an audio zone (fnc 31) or sensor zone (fnc 20) that a room refers to. Rooms
		/// hold either the zone's key or central unit &lt;&lt; 8 | zone number.
		/// </summary>
		public string GetZoneName(int fnc, int key)
		{
			int cen = (key >> 8) & 0xFF;
			int number = key & 0xFF;
			TTDevice zone;
			if (fnc == FNC_AUDIOZONE)
			{
				zone = TryGetDevice(cen, FNC_AUDIOZONE, key > 0xFFFF ? key : number);
			}
			else
			{
				zone = TryGetDevice(cen, FNC_SENSOR, key > 0xFFF ? key : number);
			}
			return zone == null ? key.ToString() : zone.Name;
		}
	}
}
