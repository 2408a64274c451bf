using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip.service;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The functions of the table: finding them by function number and address, handing out free
	/// addresses, deleting them, and the dimmable groups of the local moods.
	/// </summary>
	public partial class DoipTable
	{
		public const int FNC_RELAY = 1;
		public const int FNC_DIMMER = 2;
		public const int FNC_PROCES = 3;
		public const int FNC_IFELSE = 4;
		public const int FNC_TIMED = 5;
		public const int FNC_MOTOR = 6;
		public const int FNC_FAN = 7;
		public const int FNC_LOCALMOOD = 8;
		public const int FNC_TIMEDMOOD = 9;
		public const int FNC_GENERALMOOD = 10;
		public const int FNC_TRANS = 11;
		public const int FNC_MOTIONDETECTOR = 12;
		public const int FNC_DIMGROUP = 13;
		public const int FNC_FLAG = 15;
		public const int FNC_VENTILATION = 19;
		public const int FNC_SENSOR = 20;
		public const int FNC_FANCOIL = 22;
		public const int FNC_CALCULATION = 23;
		public const int FNC_AUDIOZONE = 31;
		public const int FNC_MESSAGE = 54;
		public const int FNC_CONDITION = 60;
		public const int FNC_CLOCK = 69;
		public const int FNC_INTERFACE = 100;
		public const int FNC_ROOM = 101;
		public const int FNC_OUTPUT_MOTOR = 103;
		public const int FNC_STEP = 118;
		public const int FNC_AUDIOSOURCE = 119;
		public const int FNC_OTHERDEVICE = 129;
		public const int FNC_SENSORZONE = 213;
		public const int FNC_RGB = 217;
		public const int FNC_VIDEODOORPHONE = 218;

		/// <summary>
		/// Function addresses are 12 bits wide.
		/// </summary>
		public const int MAX_FUNCTION_ADDRESS = 4095;
		public const int MAX_ROOMS = 255;
		public const int MAX_GENERAL_MOODS_PER_CENTRAL = 64;
		public const int MAX_GLOBAL_GENERAL_MOODS = 16;

		private static IEnumerable<KeyValuePair<int, TTDevice>> Entries<T>(TTDeviceList<int, T> list) where T : TTDevice
		{
			foreach (KeyValuePair<int, T> entry in list)
			{
				yield return new KeyValuePair<int, TTDevice>(entry.Key, entry.Value);
			}
		}

		/// <summary>
		/// The list that holds the functions of a function number, or null for a number the table
		/// keeps no list for (relays, dimmers and motors are found through their interfaces).
		/// </summary>
		private IEnumerable<KeyValuePair<int, TTDevice>> GetFunctionEntries(int fnc)
		{
			switch (fnc)
			{
				case FNC_PROCES: return Entries(procesfncs);
				case FNC_IFELSE: return Entries(ifelsefncs);
				case FNC_TIMED: return Entries(timedfncs);
				case FNC_MOTOR: return Entries(motorfncs);
				case FNC_FAN: return Entries(fanfncs);
				case FNC_LOCALMOOD: return Entries(localmoods);
				case FNC_TIMEDMOOD: return Entries(timedlmoods);
				case FNC_GENERALMOOD: return Entries(generalmoods);
				case FNC_TRANS: return Entries(transfncs);
				case FNC_MOTIONDETECTOR: return Entries(motionDetectors);
				case FNC_DIMGROUP: return Entries(dimmerGroups);
				case FNC_FLAG: return Entries(flags);
				case FNC_VENTILATION: return Entries(ventfncs);
				case FNC_SENSOR:
				case FNC_SENSORZONE: return Entries(sensors);
				case FNC_FANCOIL: return Entries(fanCoilFunctions);
				case FNC_CALCULATION: return Entries(calculations);
				case FNC_AUDIOZONE: return Entries(audiozones);
				case FNC_MESSAGE: return Entries(messages);
				case FNC_CONDITION: return Entries(conditions);
				case FNC_STEP: return Entries(stepfuncties);
				case FNC_AUDIOSOURCE: return Entries(Audsources);
				case FNC_OTHERDEVICE: return Entries(otherdevices);
				case FNC_RGB: return Entries(rgbDimmers);
				case FNC_VIDEODOORPHONE: return Entries(videoDoorPhones);
			}
			return null;
		}

		/// <summary>
		/// Whether a function number keeps its functions per central unit, with the central unit in
		/// the key. The others number their functions over the whole installation.
		/// </summary>
		private static bool IsPerCentral(int fnc)
		{
			switch (fnc)
			{
				case FNC_MOTOR:
				case FNC_SENSOR:
				case FNC_SENSORZONE:
				case FNC_AUDIOZONE:
				case FNC_AUDIOSOURCE:
				case FNC_OTHERDEVICE:
				case FNC_CLOCK:
					return true;
			}
			return false;
		}

		/// <summary>
		/// A copy of the functions of a function number by key, or null for a number without list.
		/// </summary>
		public SortedList<int, TTDevice> GetFunctionList(byte fnc)
		{
			IEnumerable<KeyValuePair<int, TTDevice>> entries = GetFunctionEntries(fnc);
			if (entries == null)
			{
				return null;
			}
			SortedList<int, TTDevice> list = new SortedList<int, TTDevice>();
			foreach (KeyValuePair<int, TTDevice> entry in entries)
			{
				list.Add(entry.Key, entry.Value);
			}
			return list;
		}

		/// <summary>
		/// The function at address ld of function number fnc; cen -1 accepts any central unit.
		/// Relays, dimmers and output motors are looked up in the load ranges of the output
		/// interfaces. Null when the table has no such function.
		/// </summary>
		private TTDevice FindFunction(int fnc, int cen, int ld)
		{
			switch (fnc)
			{
				case FNC_RELAY:
					{
						OutputInterface iface = FindOutputInterface(cen, ld, 0);
						return iface == null ? null : iface.GetRelayFromTotal(ld);
					}
				case FNC_DIMMER:
					{
						OutputInterface iface = FindOutputInterface(cen, ld, 1);
						return iface == null ? null : iface.GetDimmerFromTotal(ld);
					}
				case FNC_OUTPUT_MOTOR:
					{
						OutputInterface iface = FindOutputInterface(cen, ld, 2);
						return iface == null ? null : iface.GetMotorFromTotal(ld);
					}
				case FNC_SENSOR:
				case FNC_SENSORZONE:
					{
						TTSensor sensor;
						if (ld > 0xFFF && sensors.TryGetValue(ld, out sensor))
						{
							return sensor;
						}
						if (cen >= 0 && sensors.TryGetValue(TTSensor.GetHashCode((byte)cen, (short)ld), out sensor))
						{
							return sensor;
						}
						break;
					}
				case FNC_AUDIOZONE:
					{
						TTAudioZone zone;
						if (audiozones.TryGetValue(ld, out zone) || (cen >= 0 && audiozones.TryGetValue(TTAudioZone.GenerateLookUpKey((byte)cen, ld), out zone)))
						{
							return zone;
						}
						break;
					}
				case FNC_AUDIOSOURCE:
					{
						TTAudioSource source;
						if (Audsources.TryGetValue(ld, out source) || (cen >= 0 && Audsources.TryGetValue(TTAudioSource.GenerateLookUpKey((byte)cen, ld), out source)))
						{
							return source;
						}
						break;
					}
				case FNC_MOTOR:
					{
						TTMotorFnc motor;
						if (motorfncs.TryGetValue(ld, out motor) || (cen >= 0 && motorfncs.TryGetValue(ld | (cen << 16), out motor)))
						{
							return motor;
						}
						break;
					}
			}
			IEnumerable<KeyValuePair<int, TTDevice>> entries = GetFunctionEntries(fnc);
			if (entries == null)
			{
				return null;
			}
			TTDevice byLoad = null;
			foreach (KeyValuePair<int, TTDevice> entry in entries)
			{
				if (!IsPerCentral(fnc) && entry.Key == ld)
				{
					return entry.Value;
				}
				if (byLoad == null && entry.Value.Load == (ld & 0xFFFF) && (cen < 0 || !IsPerCentral(fnc) || entry.Value.Centrale == cen))
				{
					byLoad = entry.Value;
				}
			}
			return byLoad;
		}

		public TTDevice GetDevice(TTAdres adres)
		{
			return FindFunction(adres.mFnc, adres.Centrale, adres.mNr);
		}

		public TTDevice GetDevice(int cen, int fnc, int ld)
		{
			return FindFunction(fnc, cen, ld);
		}

		/// <summary>
		/// Like GetDevice, but null also when the address cannot be looked up at all.
		/// </summary>
		public TTDevice TryGetDevice(int cen, int fnc, int ld)
		{
			try
			{
				return FindFunction(fnc, cen, ld);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public TTScreenDevice GetScreenDevice(TTAdres adres)
		{
			return GetDevice(adres) as TTScreenDevice;
		}

		/// <summary>
		/// The function with a number, on whatever central unit.
		/// </summary>
		public TTDevice GetFunctionWithNumber(Functions fnc, int number)
		{
			return FindFunction((int)fnc, -1, number);
		}

		/// <summary>
		/// The addresses of a function number that are in use on central unit cen (for the kinds
		/// numbered per central unit) or in the whole installation.
		/// </summary>
		private HashSet<int> GetUsedFunctionAddresses(int fnc, int cen)
		{
			HashSet<int> used = new HashSet<int>();
			if (fnc == FNC_CLOCK)
			{
				foreach (TTClockLine clock in clocks.Values)
				{
					if (clock.mAdres.Centrale == cen)
					{
						used.Add(clock.mAdres.mNr);
					}
				}
				return used;
			}
			if (fnc == FNC_ROOM)
			{
				used.UnionWith(rooms.Keys);
				return used;
			}
			IEnumerable<KeyValuePair<int, TTDevice>> entries = GetFunctionEntries(fnc);
			if (entries == null)
			{
				return used;
			}
			foreach (KeyValuePair<int, TTDevice> entry in entries)
			{
				if (!IsPerCentral(fnc))
				{
					used.Add(entry.Key);
				}
				else if (entry.Value.Centrale == cen)
				{
					used.Add(entry.Value.Load);
				}
			}
			return used;
		}

		public int GetNextFunctionAdress(int fnc)
		{
			return GetNextFunctionAdress(fnc, 0);
		}

		public int GetNextFunctionAdress(int fnc, int cen)
		{
			return GetNextFunctionAdress(fnc, cen, false);
		}

		/// <summary>
		/// The lowest free address of function number fnc (on central unit cen for the kinds
		/// numbered per central unit, with cen in bits 16 and up, as their lists key them), or
		/// -1 when all are taken.
		/// </summary>
		public int GetNextFunctionAdress(int fnc, int cen, bool consecutive)
		{
			int address = GetNextFunctionAdresses(fnc, cen, 1, consecutive)[0];
			return address != -1 && IsPerCentral(fnc) ? cen << 16 | address : address;
		}

		public short[] GetNextFunctionAdresses(int fnc, int cen, int count)
		{
			return GetNextFunctionAdresses(fnc, cen, count, false);
		}

		/// <summary>
		/// count free addresses of function number fnc, lowest first: any free ones, or with
		/// consecutive a block of count following addresses. Entries that cannot be found are -1.
		/// </summary>
		public short[] GetNextFunctionAdresses(int fnc, int cen, int count, bool consecutive)
		{
			count = Math.Max(count, 1);
			short[] result = new short[count];
			for (int i = 0; i < count; i++)
			{
				result[i] = -1;
			}
			int max = fnc == FNC_ROOM ? MAX_ROOMS : MAX_FUNCTION_ADDRESS;
			HashSet<int> used = GetUsedFunctionAddresses(fnc, cen);
			if (consecutive)
			{
				for (int start = 1; start + count - 1 <= max; start++)
				{
					int length = 0;
					while (length < count && !used.Contains(start + length))
					{
						length++;
					}
					if (length == count)
					{
						for (int i = 0; i < count; i++)
						{
							result[i] = (short)(start + i);
						}
						break;
					}
					start += length;
				}
				return result;
			}
			int found = 0;
			for (int address = 1; address <= max && found < count; address++)
			{
				if (!used.Contains(address))
				{
					result[found++] = (short)address;
				}
			}
			return result;
		}

		/// <summary>
		/// The lowest free room number, or -1.
		/// </summary>
		public int RoomFree()
		{
			return GetNextFunctionAdress(FNC_ROOM);
		}

		/// <summary>
		/// Whether central unit cen can take one more general mood.
		/// </summary>
		public bool GmdFree(int cen)
		{
			int count = 0;
			foreach (TTGeneralMood mood in generalmoods.Values)
			{
				if (mood.Centrale == cen && !mood.GetGlobal())
				{
					count++;
				}
			}
			return count < MAX_GENERAL_MOODS_PER_CENTRAL;
		}

		/// <summary>
		/// Whether the general mood at key can become global: the other global moods leave room.
		/// </summary>
		public bool GlobalGmdFree(int key)
		{
			int count = 0;
			foreach (KeyValuePair<int, TTGeneralMood> mood in generalmoods)
			{
				if (mood.Key != key && mood.Value.GetGlobal())
				{
					count++;
				}
			}
			return count < MAX_GLOBAL_GENERAL_MOODS;
		}

		private static bool RemoveFrom<T>(TTDeviceList<int, T> list, int key) where T : TTDevice
		{
			return list.Remove(key);
		}

		/// <summary>
		/// Removes the function at key from the list of function number fnc; false when there is
		/// none.
		/// </summary>
		public bool DeleteFunction(int fnc, int key)
		{
			switch (fnc)
			{
				case FNC_PROCES: return RemoveFrom(procesfncs, key);
				case FNC_IFELSE: return RemoveFrom(ifelsefncs, key);
				case FNC_TIMED: return RemoveFrom(timedfncs, key);
				case FNC_MOTOR: return RemoveFrom(motorfncs, key);
				case FNC_FAN: return RemoveFrom(fanfncs, key);
				case FNC_LOCALMOOD: return RemoveFrom(localmoods, key);
				case FNC_TIMEDMOOD: return RemoveFrom(timedlmoods, key);
				case FNC_GENERALMOOD: return RemoveFrom(generalmoods, key);
				case FNC_TRANS: return RemoveFrom(transfncs, key);
				case FNC_MOTIONDETECTOR: return RemoveFrom(motionDetectors, key);
				case FNC_DIMGROUP: return DeleteDimmableGroup(key);
				case FNC_FLAG: return RemoveFrom(flags, key);
				case FNC_VENTILATION: return RemoveFrom(ventfncs, key);
				case FNC_SENSOR:
				case FNC_SENSORZONE: return RemoveFrom(sensors, key);
				case FNC_FANCOIL: return RemoveFrom(fanCoilFunctions, key);
				case FNC_CALCULATION: return RemoveFrom(calculations, key);
				case FNC_AUDIOZONE: return RemoveFrom(audiozones, key);
				case FNC_MESSAGE: return RemoveFrom(messages, key);
				case FNC_CONDITION: return RemoveFrom(conditions, key);
				case FNC_STEP: return RemoveFrom(stepfuncties, key);
				case FNC_AUDIOSOURCE: return RemoveFrom(Audsources, key);
				case FNC_OTHERDEVICE: return RemoveFrom(otherdevices, key);
				case FNC_RGB: return RemoveFrom(rgbDimmers, key);
				case FNC_VIDEODOORPHONE: return RemoveFrom(videoDoorPhones, key);
				case FNC_ROOM: return key != 0 && rooms.Remove(key);
				case FNC_CLOCK: return clocks.Remove(key);
			}
			return false;
		}

		/// <summary>
		/// A dimmable local mood dims its outputs together through a dimmer group under the same
		/// key: the mood's dimmers, and the groups of the dimmable moods it starts. This makes or
		/// refreshes that group from the mood.
		/// </summary>
		public void UpdateDimmableGroup(int key)
		{
			TTLocalMood mood;
			if (!localmoods.TryGetValue(key, out mood))
			{
				return;
			}
			TTDimGroup group;
			if (!dimmerGroups.TryGetValue(key, out group))
			{
				group = new TTDimGroup(mood.Name, (short)key, 0, 0);
				dimmerGroups.Add(key, group);
			}
			group.Name = mood.Name;
			group.Room = mood.Room;
			group.Icon = mood.Icon;
			group.Dimmers.Clear();
			group.SubDimGroups.Clear();
			foreach (TTFncSet output in mood.mOutput)
			{
				if (output == null)
				{
					continue;
				}
				TTDimGroup sub;
				if (output.mFnc == FNC_DIMMER)
				{
					group.Dimmers.Add(output.Clone());
				}
				else if ((output.mFnc == FNC_LOCALMOOD || output.mFnc == FNC_DIMGROUP) && output.Load != key && dimmerGroups.TryGetValue(output.Load, out sub))
				{
					group.SubDimGroups[output.Load] = sub;
				}
			}
		}

		/// <summary>
		/// Removes the dimmer group at key, also from the groups that include it.
		/// </summary>
		public bool DeleteDimmableGroup(int key)
		{
			if (!dimmerGroups.Remove(key))
			{
				return false;
			}
			foreach (TTDimGroup group in dimmerGroups.Values)
			{
				group.SubDimGroups.Remove(key);
			}
			return true;
		}

		/// <summary>
		/// The beepers that functions can sound (function Bel): one of every input interface, under
		/// its key, and one of every screen of TDS 0x3B01, under the key of its GUI.
		/// </summary>
		public List<KeyValuePair<int, ServiceDevice>> GetAuxDevices()
		{
			List<KeyValuePair<int, ServiceDevice>> devices = new List<KeyValuePair<int, ServiceDevice>>();
			foreach (KeyValuePair<int, InputInterface> entry in iinterfaces)
			{
				devices.Add(new KeyValuePair<int, ServiceDevice>(entry.Key, new ServiceDevice(entry.Value.Name, entry.Value.Address.CentralUnit)));
			}
			foreach (KeyValuePair<int, DoipGuiTable> entry in guis)
			{
				if (entry.Value.TDS == 0x3B01)
				{
					devices.Add(new KeyValuePair<int, ServiceDevice>(entry.Key, new ServiceDevice(entry.Value.GetName(), 0)));
				}
			}
			return devices;
		}

		/// <summary>
		/// The motor functions, by key, as a function can act on them besides its messages.
		/// </summary>
		public IEnumerable<KeyValuePair<int, TTMotorFnc>> GetMotorActions()
		{
			return motorfncs;
		}

		/// <summary>
		/// Every device a touch panel can show: the outputs of the output interfaces and the
		/// functions of every list.
		/// </summary>
		internal IEnumerable<TTDevice> GetScreenDevices()
		{
			List<TTDevice> devices = new List<TTDevice>();
			foreach (OutputInterface output in ointerfaces.Values)
			{
				devices.AddRange(output.mRelays.Values);
				devices.AddRange(output.mDimmers.Values);
				devices.AddRange(output.mMotors.Values);
			}
			int[] lists = { FNC_PROCES, FNC_IFELSE, FNC_TIMED, FNC_MOTOR, FNC_FAN, FNC_LOCALMOOD, FNC_TIMEDMOOD, FNC_GENERALMOOD, FNC_TRANS, FNC_MOTIONDETECTOR, FNC_DIMGROUP, FNC_FLAG, FNC_VENTILATION, FNC_SENSOR, FNC_FANCOIL, FNC_CALCULATION, FNC_AUDIOZONE, FNC_MESSAGE, FNC_CONDITION, FNC_STEP, FNC_AUDIOSOURCE, FNC_OTHERDEVICE, FNC_RGB, FNC_VIDEODOORPHONE };
			foreach (int fnc in lists)
			{
				foreach (KeyValuePair<int, TTDevice> entry in GetFunctionEntries(fnc))
				{
					devices.Add(entry.Value);
				}
			}
			return devices.FindAll(device => device.IsScreenAble());
		}
	}
}
