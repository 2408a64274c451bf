using System;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Program-wide values and helpers: the running version, the tags of the sensor lines in the
	/// table file, sensor value conversions and which lists an input interface kind shows up in.
	/// </summary>
	public static class BelvevikClass
	{
		/// <summary>
		/// Major, minor, build and revision of the running program; an odd build is a beta.
		/// </summary>
		public static int[] Version = new int[] { 3, 0, 0, 0 };

		// The settings line tags and separator, looked up as IniWriter writes the settings lines.
		public static readonly string _separator = global::StringTable.StringTable.Get(24444);
		public static readonly string _tag_sensLoadOrFunction = global::StringTable.StringTable.Get(32442);
		public static readonly string _tag_RTSensor = global::StringTable.StringTable.Get(8594);
		public const string _tag_UseOverrideHeatingType = "SETUP;HeatingTypeSetting;{0};{1}";
		public const string _tag_UseOverrideCoolingType = "SETUP;CoolingTypeSetting;{0};{1}";

		// The type characters of the load lines of a temperature sensor: 'h' heating and 'c'
		// cooling, '1' to '3' the three heating loads and '4' to '6' the three cooling loads of a
		// multi-load function.
		public const string _tag_slavTmpFuncOpt = "h";
		public const string _tag_slavTmpFunc = "c";
		public const string _tag_2Tmp2FuncOpt = "1";
		public const string _tag_2TmpFuncOpt = "2";
		public const string _tag_2TmpOptOpt = "3";
		public const string _tag_expSlavTmpFuncOpt = "4";
		public const string _tag_expSlavTmpFunc = "5";
		public const string _tag_expSlavTmpOpt = "6";

		/// <summary>
		/// The list groups: 1 has buttons, 2 sensors, 4 audio zones, 8 a block of eight buttons,
		/// 16 audio sources, 32 other serial devices.
		/// </summary>
		public const int LIST_BUTTONS = 1;
		public const int LIST_SENSORS = 2;
		public const int LIST_AUDIOZONES = 4;
		public const int LIST_EIGHT_BUTTONS = 8;
		public const int LIST_AUDIOSOURCES = 16;
		public const int LIST_OTHERDEVICES = 32;

		private static readonly Dictionary<int, List<int>> mListGroups = new Dictionary<int, List<int>>();

		/// <summary>
		/// The list groups of an input interface kind, read from the counts an interface of that
		/// kind is made with. A kind that no input interface can be made of is in no group.
		/// </summary>
		public static List<int> GetListGroup(int kind)
		{
			lock (mListGroups)
			{
				List<int> groups;
				if (mListGroups.TryGetValue(kind, out groups))
				{
					return groups;
				}
				groups = new List<int>();
				try
				{
					InputInterface iface = InputInterface.CreateInterface("", kind, new BusAdres(1, 1, 1), 0, 0, 0, 0, 0) as InputInterface;
					if (iface != null)
					{
						if (iface.mInpCount > 0)
							groups.Add(LIST_BUTTONS);
						if (iface.mSensCount > 0)
							groups.Add(LIST_SENSORS);
						if (iface.mAudZoneCount > 0)
							groups.Add(LIST_AUDIOZONES);
						if (iface.mInpCount == 8)
							groups.Add(LIST_EIGHT_BUTTONS);
						if (iface.mAudSourceCount > 0)
							groups.Add(LIST_AUDIOSOURCES);
						if (iface.mOtherCount > 0)
							groups.Add(LIST_OTHERDEVICES);
					}
				}
				catch (Exception)
				{
				}
				mListGroups[kind] = groups;
				return groups;
			}
		}

		/// <summary>
		/// The audio/video interfaces offered in the interface selection.
		/// </summary>
		public static InterfaceGroup GetAVInterfaceGroup(ResourceManager rsmListValues, ResourceManager rsmCatalog)
		{
			InterfaceGroup av = new InterfaceGroup(true, rsmListValues.GetString("List_InterfaceCategory_AV"));
			av.AddData((int)Interfaces.CONFORTO_AV, "TDS14042: " + rsmCatalog.GetString("TDS14042"));
			av.AddData((int)Interfaces.CONFORTO_IR, "TDS15240: " + rsmCatalog.GetString("TDS15240"));
			av.AddData((int)Interfaces.IR_COOKIE_AV, "TDS14065: " + rsmCatalog.GetString("TDS14065"));
			return av;
		}

		/// <summary>
		/// A sensor byte as a value: temperatures come in half degrees, an absolute temperature
		/// offset by 80 (so 80 is 0 degrees and 120 is 20 degrees), a difference without offset.
		/// Other sensor types give the byte as it is.
		/// </summary>
		public static float GetFloatValue(byte b, bool delta, int sensorType)
		{
			switch (sensorType)
			{
				case 1:
				case 6:
				case 101:
				case 104:
				case 105:
				case 106:
					return delta ? b / 2f : (b - 80) / 2f;
			}
			return b;
		}

		/// <summary>
		/// The light sensor reports 0 to 200 on a logarithmic scale of five decades: every 40 steps
		/// is ten times more light, 0 is 0 lux and 200 is 99999 lux.
		/// </summary>
		public static int ConvertSensValToLux(int sensorValue)
		{
			int value = Math.Max(0, Math.Min(200, sensorValue));
			return (int)Math.Round(Math.Pow(10, value / 40.0)) - 1;
		}
	}
}
