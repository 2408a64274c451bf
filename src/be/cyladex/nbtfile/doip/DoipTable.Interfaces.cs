using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The interfaces of the table: free bus addresses, the load ranges (latches) of new
	/// interfaces, creating, moving and deleting interfaces, and finding the interface of an
	/// output. On a bus, input interfaces take addresses 1 to 99 and output interfaces 101 to 199
	/// (to 166 on the bus of an old central unit).
	/// </summary>
	public partial class DoipTable
	{
		public const int INPUT_FIRST_ADDRESS = 1;
		public const int INPUT_LAST_ADDRESS = 99;
		public const int OUTPUT_FIRST_ADDRESS = 101;
		public const int OUTPUT_LAST_ADDRESS = 199;
		public const int OLD_CENTRAL_OUTPUT_LAST_ADDRESS = 166;

		/// <summary>
		/// The output interface kind of the dimmers built into a central unit; one per unit.
		/// </summary>
		public const int KIND_DIRECT_DIMMER = 252;

		private int GetLastAddress(bool output, int bus)
		{
			if (!output)
			{
				return INPUT_LAST_ADDRESS;
			}
			return bus == mOldCentral ? OLD_CENTRAL_OUTPUT_LAST_ADDRESS : OUTPUT_LAST_ADDRESS;
		}

		private bool IsAddressFree(int cen, int bus, int address)
		{
			return InterfaceFree(new BusAdres(cen, bus, address).GetHashCode());
		}

		public bool InterfaceFree(int key)
		{
			return InterfaceFree(key, false);
		}

		/// <summary>
		/// Whether no input or output interface has the address with this key. save tells that the
		/// caller is about to store the address; the check is the same.
		/// </summary>
		public bool InterfaceFree(int key, bool save)
		{
			return !iinterfaces.ContainsKey(key) && !ointerfaces.ContainsKey(key);
		}

		/// <summary>
		/// Whether central unit centrale still has a free input or output address on one of its
		/// buses.
		/// </summary>
		public bool InterfaceFree(CentralUnit centrale, bool output)
		{
			return GetNextIOAdressOnCentral(centrale, output) != null;
		}

		public bool NextInterfaceFree(int key)
		{
			return InterfaceFree(key + 1);
		}

		/// <summary>
		/// Whether the address after the one with this key is free, for the kinds that take two.
		/// </summary>
		public bool NextInterfaceFree(int key, bool save)
		{
			return InterfaceFree(key + 1, save);
		}

		/// <summary>
		/// The first free address from start on, on one bus of one central unit, or null. The
		/// range (input or output addresses) is the one start lies in; output chooses it only when
		/// start is below both.
		/// </summary>
		public BusAdres GetNextIOAdress(int cen, bool output, int bus, int start)
		{
			if (start > INPUT_LAST_ADDRESS)
			{
				output = true;
			}
			else if (start >= INPUT_FIRST_ADDRESS)
			{
				output = false;
			}
			int first = Math.Max(start, output ? OUTPUT_FIRST_ADDRESS : INPUT_FIRST_ADDRESS);
			for (int address = first; address <= GetLastAddress(output, bus); address++)
			{
				if (IsAddressFree(cen, bus, address))
				{
					return new BusAdres(cen, bus, address);
				}
			}
			return null;
		}

		private BusAdres GetNextIOAdressOnCentral(CentralUnit centrale, bool output)
		{
			foreach (int bus in centrale.GetAvailableAutobusNumbers())
			{
				BusAdres address = GetNextIOAdress(centrale.mNr, output, bus, 0);
				if (address != null)
				{
					return address;
				}
			}
			return null;
		}

		/// <summary>
		/// The first free input or output address on the buses of centrale, else on those of the
		/// other central units; null when the installation is full.
		/// </summary>
		public BusAdres GetNextIOAdress(CentralUnit centrale, bool output)
		{
			BusAdres address = GetNextIOAdressOnCentral(centrale, output);
			if (address != null)
			{
				return address;
			}
			foreach (CentralUnit other in centrales.Values)
			{
				if (other != centrale)
				{
					address = GetNextIOAdressOnCentral(other, output);
					if (address != null)
					{
						return address;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The next free address after previous, on the same bus and in the same range, or null.
		/// </summary>
		public BusAdres GetNextFreeAddress(BusAdres previous)
		{
			bool output = previous.AutobusAddress >= OUTPUT_FIRST_ADDRESS;
			return GetNextIOAdress(previous.CentralUnit, output, previous.Autobus, previous.AutobusAddress + 1);
		}

		/// <summary>
		/// The first free address on the buses of the central unit itself, from address start on;
		/// null when they are full. A copied interface takes it (Interface.CreateAddress).
		/// </summary>
		public BusAdres FreeCuIAddressUnit(CentralUnit centrale, bool output, int start)
		{
			foreach (int bus in centrale.GetAvailableAutobusNumbers())
			{
				BusAdres address = GetNextIOAdress(centrale.mNr, output, bus, start);
				if (address != null)
				{
					return address;
				}
			}
			return null;
		}

		/// <summary>
		/// How many bus addresses an output interface of a kind takes.
		/// </summary>
		private static int GetOutputAddressCount(int kind)
		{
			if (kind == (int)Interfaces.TELELOOP_DIMMER)
			{
				return 2;
			}
			if (kind == (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL)
			{
				return 4;
			}
			return 1;
		}

		/// <summary>
		/// Whether a PICOS unit still has room for an output interface of a kind: as many
		/// following free output addresses on one bus as the kind takes.
		/// </summary>
		public bool PicosOutputFree(int cen, int kind)
		{
			CentralUnit centrale;
			if (!centrales.TryGetValue(cen, out centrale))
			{
				return false;
			}
			int needed = GetOutputAddressCount(kind);
			foreach (int bus in centrale.GetAvailableAutobusNumbers())
			{
				int run = 0;
				for (int address = OUTPUT_FIRST_ADDRESS; address <= GetLastAddress(true, bus); address++)
				{
					run = IsAddressFree(cen, bus, address) ? run + 1 : 0;
					if (run == needed)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A central unit has one set of built-in dimmers: possible while it has none yet.
		/// </summary>
		public bool AddDirectDimmerInterfacePossible(CentralUnit centrale)
		{
			foreach (OutputInterface iface in ointerfaces.Values)
			{
				if (iface.Address.CentralUnit == centrale.mNr && iface.GetKind() == KIND_DIRECT_DIMMER)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The outputs (relays, dimmers and motors) of the other output interfaces on the central
		/// unit of iface.
		/// </summary>
		public int OutputCount(OutputInterface iface)
		{
			int count = 0;
			foreach (OutputInterface other in ointerfaces.Values)
			{
				if (other != iface && other.Address.CentralUnit == iface.Address.CentralUnit)
				{
					count += other.mRelays.Count + other.mDimmers.Count + other.mMotors.Count;
				}
			}
			return count;
		}

		/// <summary>
		/// The lowest start from 1 where count numbers fit between the used ranges.
		/// </summary>
		private static int FindFreeBlock(List<int[]> used, int count)
		{
			int start = 1;
			bool moved = true;
			while (moved)
			{
				moved = false;
				foreach (int[] range in used)
				{
					if (start < range[0] + range[1] && range[0] < start + count)
					{
						start = range[0] + range[1];
						moved = true;
					}
				}
			}
			return start;
		}

		private static void AddRange(List<int[]> used, int start, int count)
		{
			if (start > 0 && count > 0)
			{
				used.Add(new int[] { start, count });
			}
		}

		/// <summary>
		/// The first relay, dimmer, motor and fan numbers for a new output interface of a kind on
		/// central unit cen: for each block the kind has, the lowest start where its outputs fit
		/// between those of the other interfaces on that unit; 0 for a block the kind lacks.
		/// </summary>
		public int[] GetNextOLatch(int kind, int cen)
		{
			int[] counts = OutputInterface.GetTotalCounts(kind);
			int[] starts = new int[4];
			for (int block = 0; block < 4; block++)
			{
				if (counts[block] == 0)
				{
					continue;
				}
				List<int[]> used = new List<int[]>();
				foreach (OutputInterface iface in ointerfaces.Values)
				{
					if (iface.Address.CentralUnit != cen)
					{
						continue;
					}
					switch (block)
					{
						case 0:
							AddRange(used, iface.mRelStart, Math.Max(iface.mRelCount, iface.mRelays.Count));
							break;
						case 1:
							AddRange(used, iface.mDimStart, Math.Max(iface.mDimCount, iface.mDimmers.Count));
							break;
						case 2:
							AddRange(used, iface.mMotStart, Math.Max(iface.mMotCount, iface.mMotors.Count));
							break;
						default:
							AddRange(used, iface.mFanStart, Math.Max(iface.mFanCount, iface.mFans.Count));
							break;
					}
				}
				starts[block] = FindFreeBlock(used, counts[block]);
			}
			return starts;
		}

		private static void AddInputRanges(List<int[]>[] used, InputInterface iface)
		{
			AddRange(used[0], iface.mInpStart, iface.mInpCount);
			AddRange(used[1], iface.mSensStart, iface.mSensCount);
			AddRange(used[2], iface.AudZoneStart, iface.mAudZoneCount);
			AddRange(used[3], iface.AudSourceStart, iface.mAudSourceCount);
			AddRange(used[4], iface.OtherDeviceStart, iface.mOtherCount);
		}

		/// <summary>
		/// The first input, sensor, audio zone, audio source and other device numbers for an input
		/// interface of a kind on central unit cen, past the blocks of the other interfaces on that
		/// unit; 0 for a block the kind lacks. With add, the current blocks of iface count as taken
		/// too. The block sizes are those of iface, or of a new interface of the kind.
		/// </summary>
		public int[] GetNextILatch(int kind, bool add, InputInterface iface, int cen)
		{
			InputInterface sizes = iface ?? InputInterface.CreateInterface(null, kind, new BusAdres(cen, 1, 1), 0, 0, 0, 0, 0) as InputInterface;
			int[] counts = sizes == null ? new int[5] : new int[] { sizes.mInpCount, sizes.mSensCount, sizes.mAudZoneCount, sizes.mAudSourceCount, sizes.mOtherCount };
			List<int[]>[] used = new List<int[]>[5];
			for (int block = 0; block < 5; block++)
			{
				used[block] = new List<int[]>();
			}
			foreach (InputInterface other in iinterfaces.Values)
			{
				if (other.Address.CentralUnit == cen && other != iface)
				{
					AddInputRanges(used, other);
				}
			}
			if (add && iface != null)
			{
				AddInputRanges(used, iface);
			}
			int[] starts = new int[5];
			for (int block = 0; block < 5; block++)
			{
				starts[block] = counts[block] == 0 ? 0 : FindFreeBlock(used[block], counts[block]);
			}
			return starts;
		}

		/// <summary>
		/// A new input interface of a kind at the first free input address of centrale; its
		/// Address is null when the installation has none left. It is not added to the table.
		/// </summary>
		public InputInterface CreateInterface(int kind, CentralUnit centrale)
		{
			BusAdres address = GetNextIOAdress(centrale, false);
			return (InputInterface)InputInterface.CreateInterface(null, kind, address, 0, 0, 0, 0, 0);
		}

		/// <summary>
		/// How many interfaces at the following addresses belong to an input interface: the extra
		/// addresses of the two-address kinds, the extensions (kinds 23 and 28) after kinds 22 and
		/// 27, the mOption addresses of kind 42, and the DALI module of a GEN_I8DI_PB.
		/// </summary>
		private int GetRelatedInterfaceCount(int key, InputInterface iface)
		{
			switch ((int)iface.Kind)
			{
				case 30:
				case 38:
				case 40:
				case 43:
					return 1;
				case 42:
					return Math.Max((int)iface.mOption - 1, 0);
				case 22:
				case 27:
					{
						int count = 0;
						InputInterface next;
						while (count < 4 && iinterfaces.TryGetValue(key + count + 1, out next) && ((int)next.Kind == 23 || (int)next.Kind == 28))
						{
							count++;
						}
						return count;
					}
			}
			InputInterface dali;
			if (iface.Kind == Interfaces.GEN_I8DI_PB && iinterfaces.TryGetValue(key + 1, out dali) && dali.Kind == Interfaces.DALI_DALI_8)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Removes an input interface with what belongs to it only: its sensors, audio zones, audio
		/// sources, other devices and Servus screen.
		/// </summary>
		private void RemoveInputInterface(int key)
		{
			InputInterface iface;
			if (!iinterfaces.TryGetValue(key, out iface))
			{
				return;
			}
			foreach (int sensor in iface.mSensors.Keys)
			{
				sensors.Remove(sensor);
			}
			foreach (int zone in iface.mAudZones.Keys)
			{
				audiozones.Remove(zone);
			}
			foreach (int source in iface.mAudSources.Keys)
			{
				Audsources.Remove(source);
			}
			foreach (int other in iface.mOtherDevs.Keys)
			{
				otherdevices.Remove(other);
			}
			servussen.Remove(key);
			iinterfaces.Remove(key);
		}

		/// <summary>
		/// Deletes an input interface, the interfaces at the following addresses that belong to
		/// it, and their sensors, zones and devices. Their addresses are free again.
		/// </summary>
		public void DeleteIInterface(int key)
		{
			InputInterface iface;
			if (!iinterfaces.TryGetValue(key, out iface))
			{
				return;
			}
			int related = GetRelatedInterfaceCount(key, iface);
			RemoveInputInterface(key);
			for (int i = 1; i <= related; i++)
			{
				RemoveInputInterface(key + i);
			}
		}

		/// <summary>
		/// Deletes an output interface and the interfaces at the following addresses that belong
		/// to it: the relay part of a TELELOOP_DIMMER, the three other parts of a
		/// NETWORK_TRIPLE_FAN_CONTROL.
		/// </summary>
		public void DeleteOInterface(int key)
		{
			OutputInterface iface;
			if (!ointerfaces.TryGetValue(key, out iface))
			{
				return;
			}
			ointerfaces.Remove(key);
			Interfaces part;
			int parts;
			if (iface.Kind == Interfaces.TELELOOP_DIMMER)
			{
				part = Interfaces.TELELOOP_RELAY;
				parts = 1;
			}
			else if (iface.Kind == Interfaces.NETWORK_TRIPLE_FAN_CONTROL)
			{
				part = Interfaces.NETWORK_TRIPLE_FAN_CONTROL;
				parts = 3;
			}
			else
			{
				return;
			}
			for (int i = 1; i <= parts; i++)
			{
				OutputInterface next;
				if (ointerfaces.TryGetValue(key + i, out next) && next.Kind == part)
				{
					ointerfaces.Remove(key + i);
				}
			}
		}

		/// <summary>
		/// Moves the input interface at oldKey, and its Servus screen, to newKey; what is at newKey
		/// is replaced.
		/// </summary>
		public void ChangeAddresForInputInterface(int oldKey, int newKey)
		{
			if (oldKey == newKey)
			{
				return;
			}
			InputInterface iface;
			if (iinterfaces.TryGetValue(oldKey, out iface))
			{
				iinterfaces.Remove(oldKey);
				iinterfaces[newKey] = iface;
			}
			NBTTABLE.Servus servus;
			if (servussen.TryGetValue(oldKey, out servus))
			{
				servussen.Remove(oldKey);
				servussen.Remove(newKey);
				servussen.Add(newKey, servus);
			}
		}

		/// <summary>
		/// Deletes a central unit with its interfaces, sensors, audio devices, motor functions,
		/// clock lines and general moods.
		/// </summary>
		public void DeleteCentralUnit(int cen)
		{
			centrales.Remove(cen);
			foreach (int key in new List<int>(iinterfaces.Keys))
			{
				if (iinterfaces.ContainsKey(key) && iinterfaces[key].Address.CentralUnit == cen)
				{
					RemoveInputInterface(key);
				}
			}
			foreach (int key in new List<int>(ointerfaces.Keys))
			{
				if (ointerfaces[key].Address.CentralUnit == cen)
				{
					ointerfaces.Remove(key);
				}
			}
			RemoveOfCentral(sensors, cen);
			RemoveOfCentral(audiozones, cen);
			RemoveOfCentral(Audsources, cen);
			RemoveOfCentral(otherdevices, cen);
			RemoveOfCentral(motorfncs, cen);
			RemoveOfCentral(generalmoods, cen);
			foreach (int key in new List<int>(clocks.Keys))
			{
				if (clocks[key].Centrale == cen)
				{
					clocks.Remove(key);
				}
			}
		}

		private static void RemoveOfCentral<T>(TTDeviceList<int, T> list, int cen) where T : TTDevice
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if (list.Values[i].Centrale == cen)
				{
					list.RemoveAt(i);
				}
			}
		}

		public InputInterface GetInputInterface(int key)
		{
			InputInterface iface;
			return iinterfaces.TryGetValue(key, out iface) ? iface : null;
		}

		public InputInterface GetInputInterface(BusAdres address)
		{
			return address == null ? null : GetInputInterface(address.GetHashCode());
		}

		/// <summary>
		/// The input interface the sensor belongs to, or null.
		/// </summary>
		public InputInterface GetInputInterface(TTSensor sensor)
		{
			int key = sensor.GetHashCode();
			foreach (InputInterface iface in iinterfaces.Values)
			{
				if (iface.mSensors.ContainsKey(key))
				{
					return iface;
				}
			}
			return null;
		}

		public string GetInputInterfaceName(int key)
		{
			InputInterface iface = GetInputInterface(key);
			return iface == null ? "" : iface.Name;
		}

		/// <summary>
		/// The output interface on central unit cen (any when -1) whose relays (block 0), dimmers
		/// (1) or motors (2) include number ld.
		/// </summary>
		private OutputInterface FindOutputInterface(int cen, int ld, int block)
		{
			foreach (OutputInterface iface in ointerfaces.Values)
			{
				if (cen >= 0 && iface.Address.CentralUnit != cen)
				{
					continue;
				}
				int start;
				int count;
				switch (block)
				{
					case 0:
						start = iface.mRelStart;
						count = Math.Max(iface.mRelCount, iface.mRelays.Count);
						break;
					case 1:
						start = iface.mDimStart;
						count = Math.Max(iface.mDimCount, iface.mDimmers.Count);
						break;
					default:
						start = iface.mMotStart;
						count = Math.Max(iface.mMotCount, iface.mMotors.Count);
						break;
				}
				if (count > 0 && start <= ld && ld < start + count)
				{
					return iface;
				}
			}
			return null;
		}

		public OutputInterface GetInterfaceFromRelay(int load, int cen)
		{
			return FindOutputInterface(cen, load, 0);
		}

		public TTRelay GetRelay(int load, int cen)
		{
			OutputInterface iface = FindOutputInterface(cen, load, 0);
			return iface == null ? null : iface.GetRelayFromTotal(load);
		}

		public BusAdres GetBusaddrFromRelais(int ld, int cen)
		{
			OutputInterface iface = FindOutputInterface(cen, ld, 0);
			return iface == null ? null : iface.Address;
		}

		public BusAdres GetBusaddrFromDimmer(int ld, int cen)
		{
			OutputInterface iface = FindOutputInterface(cen, ld, 1);
			return iface == null ? null : iface.Address;
		}

		public BusAdres GetBusaddrFromMotor(int ld, int cen)
		{
			OutputInterface iface = FindOutputInterface(cen, ld, 2);
			return iface == null ? null : iface.Address;
		}

		/// <summary>
		/// The output interface that drives the fan function with key ld; with fnc the fan coil or
		/// ceiling fan function, only a fan of that function counts.
		/// </summary>
		public OutputInterface GetInterfaceFromMultiSpeedFan(int ld, Functions fnc)
		{
			return FindFanInterface(ld, (int)fnc);
		}

		private OutputInterface FindFanInterface(int ld, int fnc)
		{
			foreach (OutputInterface iface in ointerfaces.Values)
			{
				TTMultiSpeedFanBase fan;
				if (iface.mFans.TryGetValue(ld, out fan))
				{
					if ((fnc != FNC_FANCOIL && fnc != FNC_VENTILATION) || (int)fan.Fnc == fnc)
					{
						return iface;
					}
				}
			}
			return null;
		}

		public OutputInterface GetInterfaceFromFanCoil(int ld)
		{
			return FindFanInterface(ld, FNC_FANCOIL);
		}

		public OutputInterface GetInterfaceFromCeilingFan(int ld)
		{
			return FindFanInterface(ld, FNC_VENTILATION);
		}

		public BusAdres GetBusAddressFromMultiSpeedFan(int ld, Functions fnc)
		{
			OutputInterface iface = GetInterfaceFromMultiSpeedFan(ld, fnc);
			return iface == null ? null : iface.Address;
		}

		/// <summary>
		/// The highest relay number in use.
		/// </summary>
		public int GetMaxRelais()
		{
			int max = 0;
			foreach (OutputInterface iface in ointerfaces.Values)
			{
				int count = Math.Max(iface.mRelCount, iface.mRelays.Count);
				if (count > 0)
				{
					max = Math.Max(max, iface.mRelStart + count - 1);
				}
			}
			return max;
		}

		/// <summary>
		/// The first dimmer number past those in use (an exclusive bound: loop while below it).
		/// </summary>
		public int GetMaxDimmer()
		{
			int max = 0;
			foreach (OutputInterface iface in ointerfaces.Values)
			{
				int count = Math.Max(iface.mDimCount, iface.mDimmers.Count);
				if (count > 0)
				{
					max = Math.Max(max, iface.mDimStart + count);
				}
			}
			return max;
		}

		/// <summary>
		/// Whether centrale can take one more audio zone among zones.
		/// </summary>
		public bool AudioFree(CentralUnit centrale, TTDeviceList<int, TTAudioZone> zones)
		{
			return CountOfCentral(zones, centrale.mNr) < MAX_FUNCTION_ADDRESS;
		}

		/// <summary>
		/// Whether centrale can take one more sensor among sensorList.
		/// </summary>
		public bool SensorFree(CentralUnit centrale, TTDeviceList<int, TTSensor> sensorList)
		{
			return CountOfCentral(sensorList, centrale.mNr) < MAX_FUNCTION_ADDRESS;
		}

		private static int CountOfCentral<T>(TTDeviceList<int, T> list, int cen) where T : TTDevice
		{
			int count = 0;
			foreach (T device in list.Values)
			{
				if (device.Centrale == cen)
				{
					count++;
				}
			}
			return count;
		}
	}
}
