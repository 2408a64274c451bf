using System;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.metadata;
using be.cyladex.nbtfile.energy;
using be.cyladex.nbtfile.users;
using be.cyladex.resources.Resources;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The installation: its central units, the input and output interfaces on their buses, the
	/// rooms, sensors, functions, clocks, touch-screen GUIs, users and cards, and the global
	/// settings. Every editor, the file, the transmit and the diagnostics work on one table, which
	/// DoipTableManager hands out.
	/// Interfaces are keyed by the hash code of their bus address. Most functions are keyed by
	/// their function address (load); audio zones, audio sources and other devices by central
	/// unit &lt;&lt; 24 | function &lt;&lt; 16 | load; sensors by central unit &lt;&lt; 12 | number;
	/// motor functions and clock lines by their own hash code, which holds the central unit.
	/// </summary>
	public partial class DoipTable
	{
		/// <summary>
		/// The central unit type the table was made for: 3 MICROS+, 5 NANOS, 6 PICOS.
		/// </summary>
		public int mSystem;

		/// <summary>
		/// The bus of an older central unit that this installation still serves, or -1.
		/// </summary>
		public int mOldCentral = -1;
		public int mOldCentralBus;

		public NbtMetaData NbtMetaData = new NbtMetaData();
		public TTGlobalVar glbVar = new TTGlobalVar();
		public EnergyManagement mEnergyManagement = new EnergyManagement();
		public MitsubishiSpeeds mitsubishiSpeeds = new MitsubishiSpeeds();
		public readonly ResourceManager RsmPro = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);

		/// <summary>
		/// A percentage 0 to 100 as a level 0 to 255.
		/// </summary>
		public readonly int[] PrcTo256 = new int[101];

		public SortedList<int, CentralUnit> centrales = new SortedList<int, CentralUnit>();
		public SortedList<int, InputInterface> iinterfaces = new SortedList<int, InputInterface>();
		public SortedList<int, OutputInterface> ointerfaces = new SortedList<int, OutputInterface>();
		public ObjectList<int, Room> rooms = new ObjectList<int, Room>();
		public ObjectList<int, Servus> servussen = new ObjectList<int, Servus>();
		public ObjectList<int, SecZone> seczones = new ObjectList<int, SecZone>();

		public TTDeviceList<int, TTSensor> sensors = new TTDeviceList<int, TTSensor>();
		public TTDeviceList<int, TTLocalMood> localmoods = new TTDeviceList<int, TTLocalMood>();
		public TTDeviceList<int, TTGeneralMood> generalmoods = new TTDeviceList<int, TTGeneralMood>();
		public TTDeviceList<int, TTLocalMood> timedlmoods = new TTDeviceList<int, TTLocalMood>();
		public TTDeviceList<int, TTLocalMood> stepfuncties = new TTDeviceList<int, TTLocalMood>();
		public TTDeviceList<int, TTTimedFnc> timedfncs = new TTDeviceList<int, TTTimedFnc>();
		public TTDeviceList<int, TTTransFnc> transfncs = new TTDeviceList<int, TTTransFnc>();
		public TTDeviceList<int, TTProcesFnc> procesfncs = new TTDeviceList<int, TTProcesFnc>();
		public TTDeviceList<int, TTIfElseFnc> ifelsefncs = new TTDeviceList<int, TTIfElseFnc>();
		public TTDeviceList<int, TTFanFnc> fanfncs = new TTDeviceList<int, TTFanFnc>();
		public TTDeviceList<int, TTMotorFnc> motorfncs = new TTDeviceList<int, TTMotorFnc>();
		public TTDeviceList<int, TTVentilation> ventfncs = new TTDeviceList<int, TTVentilation>();
		public TTDeviceList<int, TTFanCoil> fanCoilFunctions = new TTDeviceList<int, TTFanCoil>();
		public TTDeviceList<int, TTRGBDimmer> rgbDimmers = new TTDeviceList<int, TTRGBDimmer>();
		public TTDeviceList<int, TTDimGroup> dimmerGroups = new TTDeviceList<int, TTDimGroup>();
		public TTDeviceList<int, TTMotionDetector> motionDetectors = new TTDeviceList<int, TTMotionDetector>();
		public TTDeviceList<int, TTMessage> messages = new TTDeviceList<int, TTMessage>();
		public TTDeviceList<int, TTFlag> flags = new TTDeviceList<int, TTFlag>();
		public TTDeviceList<int, TTCondition> conditions = new TTDeviceList<int, TTCondition>();
		public TTDeviceList<int, TTCalculation> calculations = new TTDeviceList<int, TTCalculation>();
		public TTDeviceList<int, TTAudioZone> audiozones = new TTDeviceList<int, TTAudioZone>();
		public TTDeviceList<int, TTAudioSource> Audsources = new TTDeviceList<int, TTAudioSource>();
		public TTDeviceList<int, TTOtherDevice> otherdevices = new TTDeviceList<int, TTOtherDevice>();
		public TTDeviceList<int, TTVideoDoorPhone> videoDoorPhones = new TTDeviceList<int, TTVideoDoorPhone>();

		public TTCameras cameras = new TTCameras();
		public TTStations tvs = new TTStations();
		public TTStations radios = new TTStations();

		public SortedList<int, DoipGuiTable> guis = new SortedList<int, DoipGuiTable>();
		public List<GuiLicense> guilics = new List<GuiLicense>();
		public List<TTLicense> licenties = new List<TTLicense>();
		public List<TTCard> cards = new List<TTCard>();
		public SortedList<int, TTClockLine> clocks = new SortedList<int, TTClockLine>();
		public UserTable users = new UserTable();

		/// <summary>
		/// Whether this is a demonstration table, on which the temperature sensors show as manual.
		/// A table read from a file or made new is none.
		/// </summary>
		public bool mDemo;

		/// <summary>
		/// A table for a system of the given type, with one central unit of that type.
		/// </summary>
		public DoipTable(int system)
		{
			mSystem = system;
			for (int i = 0; i <= 100; i++)
			{
				PrcTo256[i] = (i * 255 + 50) / 100;
			}
			centrales.Add(1, new CentralUnit(1, system, GetCentralUnitTypeName(system)));
		}

		/// <summary>
		/// The product name of a central unit type, as the hardware dialog names new units.
		/// </summary>
		public string GetCentralUnitTypeName(int type)
		{
			switch (type)
			{
				case 5:
					return GetText("NANOS");
				case 6:
					return GetText("PICOS");
				default:
					return GetText("MICROS+");
			}
		}

		/// <summary>
		/// The BelvevikNames text of a key, or the key itself while the texts are not there.
		/// </summary>
		internal string GetText(string key)
		{
			try
			{
				return RsmPro.GetString(key) ?? key;
			}
			catch (MissingManifestResourceException)
			{
				return key;
			}
		}

		/// <summary>
		/// Completes a new table: the dummy room 0, to which devices without a room belong.
		/// </summary>
		public void InitTabel()
		{
			if (!rooms.ContainsKey(0))
			{
				Room dummy = new Room("-");
				dummy.IsDummyRoom = true;
				rooms.Add(0, dummy);
			}
		}

		/// <summary>
		/// Adds a central unit under its number.
		/// </summary>
		public void AddCentralUnit(int index, CentralUnit centrale)
		{
			centrale.mNr = (byte)index;
			centrales.Add(index, centrale);
		}

		/// <summary>
		/// Adds a GUI under its key. A key of 0, or one already taken by a GUI or an input
		/// interface (messages address both alike), is replaced by the lowest free key.
		/// </summary>
		public void AddGUI(DoipGuiTable gui)
		{
			if (gui.mKey <= 0 || guis.ContainsKey(gui.mKey) || iinterfaces.ContainsKey(gui.mKey))
			{
				int key = 1;
				while (guis.ContainsKey(key) || iinterfaces.ContainsKey(key))
				{
					key++;
				}
				gui.mKey = key;
			}
			guis.Add(gui.mKey, gui);
		}

		public const int TDS_CONTROL_TOWER = 15111;

		public bool HasControlTower()
		{
			foreach (DoipGuiTable gui in guis.Values)
			{
				if (gui.TDS == TDS_CONTROL_TOWER)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether the installation has a Servus panel (a SERVUS, SVC or SE input).
		/// </summary>
		public bool HasServus()
		{
			foreach (InputInterface input in iinterfaces.Values)
			{
				if (input.Kind == Interfaces.SERVUS_ID || input.Kind == Interfaces.SVC_V2_ID || input.Kind == Interfaces.SE_V2_ID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Moves every clock line to its last run before now.
		/// </summary>
		public void RecalculateClocks()
		{
			foreach (TTClockLine clock in clocks.Values)
			{
				clock.RecalToPast();
			}
		}

		/// <summary>
		/// The master code of the card system: the password of the users' default group.
		/// </summary>
		public string GetMasterCode()
		{
			return users.GetMasterCode();
		}

		/// <summary>
		/// Passed to the sensors as their "demo" screen option: true on a demonstration table.
		/// </summary>
		public bool getTableId()
		{
			return mDemo;
		}

		/// <summary>
		/// The function address of the video door phone whose stream is at url, or -1 when no door
		/// phone has it. GUI buttons of old files name the door phone by its url only.
		/// </summary>
		public short GetVideoDoorPhoneLoad(string url)
		{
			foreach (TTVideoDoorPhone phone in videoDoorPhones.Values)
			{
				if (phone.Url != null && phone.Url.Equals(url, StringComparison.OrdinalIgnoreCase))
				{
					return (short)phone.Load;
				}
			}
			return -1;
		}

		/// <summary>
		/// A new video door phone at the next free address; it is not added to the table.
		/// </summary>
		public TTVideoDoorPhone CreateIPCamera()
		{
			short nr = (short)GetNextFunctionAdress(FNC_VIDEODOORPHONE);
			return new TTVideoDoorPhone(new ShortNames().FncShort[FNC_VIDEODOORPHONE] + " " + nr, nr);
		}
	}
}
