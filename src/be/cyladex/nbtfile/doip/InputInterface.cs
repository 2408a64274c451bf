using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An interface on the bus that gives the central unit inputs: buttons (one slot per input in
    /// mButtons), sensor zones (mSensors maps the sensor key in the table to its input index),
    /// audio zones, sources and other devices. The kinds with their own behaviour derive from it;
    /// CreateInterface picks the class for a kind.
    /// </summary>
    public class InputInterface : Interface, IPrintable
    {
        /// <summary>
        /// The tag of the line that carries the settings of the interface in the nbt file.
        /// </summary>
        protected static readonly string OPTION_TAG = IniStringTable.Strings.Get(8594);

        public SerialTable mIRtable;
        public int mAudiozone;
        public int mSensorzone;
        public int mRgbZone;
        public bool mFeedBackLedsOFF;
        public byte Orientation;

        protected bool mIREnable = true;
        protected bool mBeepOnIR;
        protected bool mAuditiveFeedback;
        protected int mLedsOn;
        protected int mLedsNight;

        protected internal InputInterface(int kind, bool fillDefaults)
            : base(kind)
        {
            InitializeCounts();
            if (fillDefaults)
            {
                for (int i = 0; i < mInpCount; i++)
                {
                    mButtons.Add(i, NewButton(i));
                }
            }
        }

        #region factory

        /// <summary>
        /// Makes the interface of a kind as the file and the table create it: the class of the kind
        /// with a button in every input slot, at the address, with the start numbers of its blocks.
        /// An empty name gives the default name of the kind.
        /// </summary>
        public static InputInterface CreateInterface(string name, int kind, BusAdres address, int inpStart, int sensStart, int audZoneStart, int audSourceStart, int otherStart)
        {
            InputInterface inputInterface = NewInterfaceOfKind(kind, true);
            inputInterface.Address = address;
            inputInterface.SetStartOffsets_Internal(new InputStartOffsets(inpStart, sensStart, audZoneStart, audSourceStart, otherStart));
            inputInterface.Name = string.IsNullOrEmpty(name) ? inputInterface.GetInterfaceDefaultName() : name;
            return inputInterface;
        }

        /// <summary>
        /// The interface line of the second file version holds the audio starts first and the
        /// input, sensor and other starts after them.
        /// </summary>
        public static InputInterface CreateInputInterface(string name, int kind, BusAdres address, int audZoneStart, int audSourceStart, int inpStart, int sensStart, int otherStart)
        {
            return CreateInterface(name, kind, address, inpStart, sensStart, audZoneStart, audSourceStart, otherStart);
        }

        /// <summary>
        /// The input numbers an interface of this kind offers, 0 up.
        /// </summary>
        public static List<int> GetInputStart(int kind)
        {
            InputInterface probe = NewInterfaceOfKind(kind, false);
            return Enumerable.Range(0, probe.TotalInputCount).ToList();
        }

        private static bool IsOneOf(Interfaces kind, params Interfaces[] kinds)
        {
            return kinds.Contains(kind);
        }

        /// <summary>
        /// The class of each kind. The checks run in order, so a number that two names share goes
        /// to the first class that lists it.
        /// </summary>
        internal static InputInterface NewInterfaceOfKind(int kind, bool fillDefaults)
        {
            Interfaces k = (Interfaces)kind;
            if (IsOneOf(k, Interfaces.GEN_I20DI_PB, Interfaces.GEN_I20DI_IW, Interfaces.GEN_I20DI_F, Interfaces.GEN_I20DI_FN, Interfaces.GEN_I20DI_N,
                Interfaces.GEN_I20DI_CN, Interfaces.GEN_I8DI_PB, Interfaces.DALI_DALI_8, Interfaces.BS4_4DI, Interfaces.KNX_I4DI, Interfaces.KNX_I4DIK,
                Interfaces.KNX_I4DIS, Interfaces.AURUS_TFT320x240, Interfaces.DALI_4I, Interfaces.AURUS_I_4DI4S))
                return new DigitalInputInterface(kind, fillDefaults);
            if (k == Interfaces.IR_COOKIE_AV)
                return new IR_Cookie_AV(fillDefaults);
            if (IsOneOf(k, Interfaces.CONFORTO_AV, Interfaces.CONFORTO_IR))
                return new AlbeNorInterface(kind, fillDefaults);
            if (kind == 59)
                return new IR_Cookie_HVAC(fillDefaults);
            if (k == Interfaces.PSU_AIRZONE_CONTROL || kind == 42)
                return new AirzoneInterface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.NBT_HVAC_MODBUS, Interfaces.NBT_HVAC_DAIKIN, Interfaces.NBT_HVAC_DALI, Interfaces.MITSUBISHI, Interfaces.PSU_DAIKIN_CONTROL,
                Interfaces.PSU_MITSUBISHI_CONTROL, Interfaces.PSU_MODBUS_INTERFACE, Interfaces.DAIKIN_IF_BUS, Interfaces.MITSUBISHI_IF_BUS))
                return new HVACInputInterface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.ANALOG_INPUT_IN_10, Interfaces.ANALOG_INPUT_IN_25, Interfaces.SPECIAL_IN_10BIT, Interfaces.ANALOGINDIC, Interfaces.PULSECOUNTER))
                return new AnalogInputInterface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.Micro_Serial_Interface, Interfaces.Milieubox_Micro_Serial_Interface, Interfaces.Euro_Serial_Interface_V3,
                Interfaces.ZonAudio, Interfaces.AudioLPX250Source, Interfaces.WisaAudio))
                return new IRSoftInterface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.AURUS_OLED, Interfaces.AURUS_LIFE_OLED, Interfaces.AURUS_OLED_Interface))
                return new AURUS_OLED_Interface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.AURUS_SENSE, Interfaces.AURUS_TFT_READER_TX_TIMER))
                return new AURUS_SENSE_Interface(kind, fillDefaults);
            if (k == Interfaces.AURUS_TFT)
                return new AURUS_TFT_Interface(kind, fillDefaults);
            if (k == Interfaces.AURUS_4_TEMP)
                return new AURUS_4_TEMP_Interface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.AURUS_TFT_READER, Interfaces.AURUS_TFT_READER_TX, Interfaces.RFID))
                return new CardInputInterface(kind, fillDefaults);
            if (IsOneOf(k, Interfaces.AURUS, Interfaces.AURUS_PLUS, Interfaces.AURUS_SWITCH_2, Interfaces.AURUS_SIMPLE, Interfaces.AURUS_TX, Interfaces.AURUS_HOTEL,
                Interfaces.AURUS_TFT_TX, Interfaces.AURUS_TFT_TX_ROT, Interfaces.AURUS_TFT_TX_HOTEL, Interfaces.In20Aurus, Interfaces.FCAurus))
                return new AURUSInterface(kind, fillDefaults);
            return new InputInterface(kind, fillDefaults);
        }

        #endregion

        #region counts and offsets

        /// <summary>
        /// One printed page per eight inputs, at least one.
        /// </summary>
        public virtual int RequiredPages
        {
            get { return Math.Max(1, (int)Math.Ceiling(mButtons.Count / 8.0)); }
        }

        public virtual int TotalInputCount
        {
            get { return mInpCount; }
        }

        public virtual int TotalSensorZoneCount
        {
            get { return mSensCount; }
        }

        /// <summary>
        /// The number of inputs and sensor zones of the kind; the digits in the kind names give
        /// them (I20DI: 20 inputs, 4DI4S: 4 inputs and 4 sensors). Other input modules have eight
        /// inputs.
        /// </summary>
        protected virtual void InitializeCounts()
        {
            switch (Kind)
            {
                case Interfaces.GEN_I20DI_PB:
                case Interfaces.GEN_I20DI_IW:
                case Interfaces.GEN_I20DI_F:
                case Interfaces.GEN_I20DI_FN:
                case Interfaces.GEN_I20DI_N:
                case Interfaces.GEN_I20DI_CN:
                case Interfaces.In20:
                case Interfaces.In20Aurus:
                    mInpCount = 20;
                    break;
                case Interfaces.KNX_I4DI:
                case Interfaces.KNX_I4DIK:
                case Interfaces.DALI_4I:
                    mInpCount = 4;
                    break;
                case Interfaces.AURUS_I_4DI4S:
                    mInpCount = 4;
                    mSensCount = 4;
                    break;
                case Interfaces.In5O5:
                    mInpCount = 5;
                    break;
                case Interfaces.AURUS_SWITCH_2:
                    mInpCount = 2;
                    break;
                default:
                    mInpCount = 8;
                    break;
            }
        }

        /// <summary>
        /// Takes the start numbers of the blocks the interface uses in the central unit.
        /// </summary>
        protected virtual void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
            mSensStart = offsets.SensorStart;
            AudZoneStart = offsets.AudZoneStart;
            AudSourceStart = offsets.AudSourceStart;
            OtherDeviceStart = offsets.OtherStart;
        }

        #endregion

        #region buttons

        /// <summary>
        /// The button type of the input; the kinds with other button types override it.
        /// </summary>
        internal virtual TTButton CreateButton(int i)
        {
            return new InputButtons.InputButton();
        }

        /// <summary>
        /// A button of the kind's type with empty function sets and texts; the flags its type sets
        /// are kept.
        /// </summary>
        private TTButton NewButton(int key)
        {
            TTButton button = CreateButton(key);
            button.Initialize(new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), "", "", "", button.EnableRemote, button.EnableButton, button.Invert, button.IsBistable);
            return button;
        }

        /// <summary>
        /// A button of the kind's type for input key, filled with the given settings. It is not
        /// put in the slot; AddInput does that.
        /// </summary>
        public TTButton CreateButton(int key, TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, string comment,
            string engravingTop, string engravingBottom, bool enableRemote, bool enableButton, bool invert, bool isBistable)
        {
            TTButton button = CreateButton(key);
            button.Initialize(shortFnc, longFnc, shortExtra, longExtra, comment, engravingTop, engravingBottom, enableRemote, enableButton, invert, isBistable);
            return button;
        }

        public TTButton CreateAndAddButtonForKey(int key)
        {
            TTButton button = NewButton(key);
            mButtons[key] = button;
            return button;
        }

        /// <summary>
        /// Empties the slot of the input; the input is then free for a pulse counter.
        /// </summary>
        public void DeleteButtonForKey(int key)
        {
            if (mButtons.ContainsKey(key))
            {
                mButtons[key] = null;
            }
        }

        /// <summary>
        /// The button of input key, null when the slot is empty or missing.
        /// </summary>
        public TTButton GetButtonForKey(int key)
        {
            TTButton button;
            return mButtons.TryGetValue(key, out button) ? button : null;
        }

        /// <summary>
        /// The button in the index-th slot, null for an empty slot or an index past the last.
        /// </summary>
        public TTButton GetButtonAtIndex(int index)
        {
            if (index < 0 || index >= mButtons.Count)
                return null;
            return mButtons.Values[index];
        }

        public int GetButtonCount()
        {
            return mButtons.Count;
        }

        public SortedList<int, TTButton> GetButtons()
        {
            return mButtons;
        }

        public bool HasButtons()
        {
            return mButtons.Values.Any(b => b != null);
        }

        /// <summary>
        /// The short or the long function set of input key; a fresh empty set when the input has
        /// no button.
        /// </summary>
        public TTFncSet GetFncSet(int key, bool isShort = true)
        {
            TTButton button = GetButtonForKey(key);
            if (button == null)
                return new TTFncSet();
            return isShort ? button.getSFncSet() : button.getLFncSet();
        }

        /// <summary>
        /// Sets the short or long function set of input key; an input without a button gets one.
        /// </summary>
        public void SetFncSet(int key, bool isShort, TTFncSet fncSet, DoipTable table)
        {
            TTButton button = GetButtonForKey(key) ?? CreateAndAddButtonForKey(key);
            if (isShort)
                button.SetSFncSet(fncSet);
            else
                button.SetLFncSet(fncSet);
        }

        public void SetExtraFncSet(int key, bool isShort, TTFncSet fncSet)
        {
            TTButton button = GetButtonForKey(key) ?? CreateAndAddButtonForKey(key);
            if (isShort)
                button.ExtraShort = fncSet;
            else
                button.ExtraLong = fncSet;
        }

        /// <summary>
        /// Only bistable (edge triggered) inputs carry extra functions; the others lose theirs.
        /// </summary>
        public void CheckRemoveExtraFunctions()
        {
            foreach (TTButton button in mButtons.Values)
            {
                if (button != null && !button.IsBistable)
                {
                    button.ExtraShort = new TTFncSet();
                    button.ExtraLong = new TTFncSet();
                }
            }
        }

        #endregion

        #region sensors

        /// <summary>
        /// Links the sensor to input index. A pulse counter sensor (type 8 or 9) takes the place
        /// of the button of that input.
        /// </summary>
        public void AddSensor(TTSensor sensor, int index)
        {
            SetSensor(sensor, index);
            int type = sensor.GetSensType();
            if (type == 8 || type == 9)
            {
                DeleteButtonForKey(index);
            }
        }

        internal virtual void SetSensor(TTSensor sensor, int index)
        {
            mSensors[sensor.GetHashCode()] = index;
        }

        /// <summary>
        /// The number of the sensor zone of input index in the central unit.
        /// </summary>
        public int GetSensNumberForIndex(int index)
        {
            return mSensStart + index;
        }

        /// <summary>
        /// The first group (system) number of the zones the interface holds.
        /// </summary>
        public virtual int GetFirstGroupNr()
        {
            return 0;
        }

        #endregion

        #region kind properties

        public virtual bool IsAlbeNorInterface()
        {
            return false;
        }

        public virtual bool IsIPInterface()
        {
            return false;
        }

        public virtual bool IsExternalHvacInterface()
        {
            return false;
        }

        /// <summary>
        /// Touch panels that can show messages.
        /// </summary>
        public virtual bool IsMessageTP()
        {
            return false;
        }

        public virtual bool HasAudSens()
        {
            return false;
        }

        internal virtual bool IsAudioInput(int i)
        {
            return false;
        }

        /// <summary>
        /// The kinds whose panel can be mounted turned.
        /// </summary>
        public virtual bool HasRotation()
        {
            return Kind == Interfaces.AURUS_TFT_TX_ROT || Kind == Interfaces.AURUS_TFT_TX_HOTEL || Kind == Interfaces.AURUS_HOTEL;
        }

        /// <summary>
        /// An input can count pulses where the interface has sensor zones for it.
        /// </summary>
        internal virtual bool CanUsePulseCounter()
        {
            return TotalSensorZoneCount > 0;
        }

        public virtual bool DigitalInputUsedAsPulseCounter(int key)
        {
            return false;
        }

        /// <summary>
        /// The function tabs the input form shows for an input.
        /// </summary>
        public virtual List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            List<ConfigurableInputFunctions> functions = new List<ConfigurableInputFunctions>();
            if (Kind == Interfaces.GALAXY)
            {
                functions.Add(ConfigurableInputFunctions.GALAXY);
            }
            functions.Add(ConfigurableInputFunctions.BUTTON);
            if (CanUsePulseCounter() && GetButtonForKey(inputNr) == null)
            {
                functions.Add(ConfigurableInputFunctions.PULSE);
            }
            return functions;
        }

        /// <summary>
        /// Addresses 0 to 99 hold input interfaces, with room for the extra interfaces after it.
        /// </summary>
        public bool IsValidAddress(BusAdres address)
        {
            if (address == null)
                return false;
            return address.AutobusAddress >= 0 && address.AutobusAddress + GetMaxExtraCount() <= 99;
        }

        public bool GetIREnable()
        {
            return mIREnable;
        }

        public void SetIREnable(bool enable)
        {
            mIREnable = enable;
        }

        public bool GetBeepOnIR()
        {
            return mBeepOnIR;
        }

        public void SetBeepOnIR(bool beep)
        {
            mBeepOnIR = beep;
        }

        public bool GetAuditiveFeedback()
        {
            return mAuditiveFeedback;
        }

        public void SetAuditiveFeedback(bool feedback)
        {
            mAuditiveFeedback = feedback;
        }

        public int getLedsOn()
        {
            return mLedsOn;
        }

        public int getLedsNight()
        {
            return mLedsNight;
        }

        #endregion

        #region names and pictures

        /// <summary>
        /// The datasheet number of the kind, 0 for none.
        /// </summary>
        public virtual int GetTDS()
        {
            switch (GetKind())
            {
                case 5: return 12016;
                case 6: return 12006;
                case 8: return 12008;
                case 9: return 12118;
                case 10: return 12128;
                case 16: return 12005;
                case 24: return 14020;
                case 26: return 12017;
                case 29: return 12110;
                case 30: return 12116;
                case 32: return 12061;
                case 34: return 12127;
                case 35: return 12142;
                case 38: return 12001;
                case 43: return 12015;
                case 45: return 15200;
                case 47: return 12021;
                case 48: return 12022;
                case 49: return 15200;
                case 50: return 12020;
                case 51: return 12064;
                case 52: return 12025;
                case 53: return 12024;
                case 54: return 12026;
                case 59: return 14065;
                case 61: return 12019;
                case 62: return 12032;
                case 63: return 12117;
                case 241: return 14061;
                case 244: return 12124;
                case 245: return 12125;
                case 246: return 12310;
                case 247: return 12309;
                default: return 0;
            }
        }

        /// <summary>
        /// "TDS12118: name" as the interface lists show it, the name alone for a kind without a
        /// datasheet.
        /// </summary>
        public string GetInterfaceTDSName()
        {
            int tds = GetTDS();
            string name = GetInterfaceDefaultName();
            return tds == 0 ? name : "TDS" + tds + ": " + name;
        }

        public String GetInterfaceDefaultName()
        {
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            string name = null;
            try
            {
                name = GetInterfaceDefaultName(rm);
            }
            catch (MissingManifestResourceException)
            {
            }
            return string.IsNullOrEmpty(name) ? Kind.ToString() : name;
        }

        /// <summary>
        /// The name under the datasheet number in the names resource.
        /// </summary>
        protected virtual String GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            int tds = GetTDS();
            return tds == 0 ? null : RsmInt.GetString("TDS" + tds);
        }

        /// <summary>
        /// The picture of the kind, null when there is none.
        /// </summary>
        public virtual Image GetImage(ResourceManager RsmPic)
        {
            int tds = GetTDS();
            return tds == 0 ? null : RsmPic.GetObject("TDS" + tds) as Image;
        }

        /// <summary>
        /// Gives an interface read without a name the default name of its kind.
        /// </summary>
        public void InterfaceNameLoaded(DoipTable table)
        {
            if (Name == null || Name.Trim() == "")
            {
                Name = GetInterfaceDefaultName();
            }
        }

        #endregion

        #region address, copy and extra interfaces

        public override BusAdres CreateAddress(CentralUnit centrale, DoipTable table)
        {
            return table.FreeCuIAddressUnit(centrale, false, 0);
        }

        /// <summary>
        /// Moves the interface to another address; the IP settings stay with it.
        /// </summary>
        internal virtual void ChangeAddress(BusAdres address, DoipTable table)
        {
            if (Address != null && !address.IsIpAddress())
            {
                address.IpAddress = Address.IpAddress;
                address.IpPort = Address.IpPort;
                if (Address.HasUuid())
                    address.UUID = Address.UUID;
            }
            Address = address;
        }

        /// <summary>
        /// A clone with its own buttons, address and links.
        /// </summary>
        public override object Clone()
        {
            InputInterface copy = (InputInterface)MemberwiseClone();
            copy.Address = Address == null ? null : Address.Clone();
            copy.mButtons = new SortedList<int, TTButton>();
            foreach (KeyValuePair<int, TTButton> pair in mButtons)
            {
                copy.mButtons.Add(pair.Key, pair.Value == null ? null : pair.Value.Clone());
            }
            copy.mSensors = new SortedList<int, int>(mSensors);
            copy.mAudZones = new SortedList<int, int>(mAudZones);
            copy.mAudSources = new SortedList<int, int>(mAudSources);
            copy.mOtherDevs = new SortedList<int, int>(mOtherDevs);
            copy.mRelays = new SortedList<int, TTRelay>(mRelays);
            copy.mDimmers = new SortedList<int, TTDimmer>(mDimmers);
            copy.mMotors = new SortedList<int, TTMotor>(mMotors);
            copy.mFans = new SortedList<int, TTMultiSpeedFanBase>(mFans);
            return copy;
        }

        /// <summary>
        /// A copy at another address with its own start numbers. The sensors, zones, sources and
        /// devices stay with the original, so the copy starts without them.
        /// </summary>
        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            InputInterface copy = (InputInterface)base.CreateCopy(address, table);
            copy.SetStartOffsets_Internal(new InputStartOffsets(table.GetNextILatch(GetKind(), false, null, address.CentralUnit)));
            copy.mSensors.Clear();
            copy.mAudZones.Clear();
            copy.mAudSources.Clear();
            copy.mOtherDevs.Clear();
            return copy;
        }

        /// <summary>
        /// How many interfaces this one adds at the addresses after its own.
        /// </summary>
        public virtual int GetMaxExtraCount()
        {
            return 0;
        }

        /// <summary>
        /// Adds the extra interfaces of the kind to the table; the default kind has none.
        /// </summary>
        public virtual void AddExtraInterfaces(DoipTable table)
        {
        }

        protected void AddExtraInterfaces(DoipTable table, int type)
        {
            AddExtraInterfaces(table, type, 1);
        }

        /// <summary>
        /// Puts count interfaces of the type at the addresses after this one; an address already
        /// taken keeps its interface.
        /// </summary>
        protected void AddExtraInterfaces(DoipTable table, int type, int count)
        {
            for (int i = 1; i <= count; i++)
            {
                BusAdres address = new BusAdres(Address.CentralUnit, Address.Autobus, Address.AutobusAddress + i);
                if (table.iinterfaces.ContainsKey(address.GetHashCode()))
                    continue;
                InputInterface extra = CreateExtraInterfaceWhithoutAddress(table, type);
                extra.Address = address;
                table.iinterfaces.Add(address.GetHashCode(), extra);
            }
        }

        /// <summary>
        /// An interface of the type with this one's name and its own start numbers.
        /// </summary>
        protected virtual InputInterface CreateExtraInterfaceWhithoutAddress(DoipTable table, int type)
        {
            InputInterface extra = NewInterfaceOfKind(type, true);
            extra.Name = Name;
            extra.SetStartOffsets_Internal(new InputStartOffsets(table.GetNextILatch(type, false, null, Address.CentralUnit)));
            return extra;
        }

        #endregion

        #region nbt file

        /// <summary>
        /// Writes the interface line, the settings line and the lines of its inputs, in the form
        /// IniReader.ReadFileV3 reads.
        /// </summary>
        public override void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            base.WriteToNbt(writer, table);
            string options = GetOptionLine();
            if (options != null)
            {
                writer.WriteLine(options.StartsWith(OPTION_TAG) ? options : OPTION_TAG + ";" + options);
            }
            WriteTableEntries(writer, table);
        }

        /// <summary>
        /// The settings of the interface; ProcesOptionLineFromNbt reads them back.
        /// </summary>
        protected virtual string GetOptionLine()
        {
            return string.Join(";", new object[] { OPTION_TAG, mOption, Orientation, mAudiozone, mSensorzone, mRgbZone, mIREnable, mBeepOnIR,
                mLedsOn, mLedsNight, mFeedBackLedsOFF, mAuditiveFeedback });
        }

        /// <summary>
        /// A settings line of the interface. The address of a network interface is read here; the
        /// other settings go to ProcesOptionLineFromNbt.
        /// </summary>
        public override void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            string[] sets = line.Split(';');
            if (sets.Length > 1 && (sets[1].StartsWith("UUID,") || sets[1].StartsWith("IPAdr,")))
            {
                string[] parts = sets[1].Split(',');
                if (parts[0] == "UUID")
                    Address.UUID = parts[1];
                else
                    Address.IpAddress = parts[1];
                int port;
                if (parts.Length > 2 && int.TryParse(parts[2], out port))
                    Address.IpPort = port;
                return;
            }
            ProcesOptionLineFromNbt(sets, version, fixAudioZoneLoad);
        }

        /// <summary>
        /// Reads the fields GetOptionLine writes; a shorter line leaves the later settings as they
        /// are.
        /// </summary>
        protected virtual void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
        {
            mOption = ReadInt(sets, 1, mOption);
            Orientation = (byte)ReadInt(sets, 2, Orientation);
            mAudiozone = ReadInt(sets, 3, mAudiozone);
            mSensorzone = ReadInt(sets, 4, mSensorzone);
            mRgbZone = ReadInt(sets, 5, mRgbZone);
            mIREnable = ReadBool(sets, 6, mIREnable);
            mBeepOnIR = ReadBool(sets, 7, mBeepOnIR);
            mLedsOn = ReadInt(sets, 8, mLedsOn);
            mLedsNight = ReadInt(sets, 9, mLedsNight);
            mFeedBackLedsOFF = ReadBool(sets, 10, mFeedBackLedsOFF);
            mAuditiveFeedback = ReadBool(sets, 11, mAuditiveFeedback);
        }

        protected static int ReadInt(string[] sets, int index, int current)
        {
            int value;
            return sets.Length > index && int.TryParse(sets[index], out value) ? value : current;
        }

        protected static bool ReadBool(string[] sets, int index, bool current)
        {
            bool value;
            return sets.Length > index && bool.TryParse(sets[index], out value) ? value : current;
        }

        /// <summary>
        /// One device line per button, sensor zone and audio zone, each followed by its function
        /// sets or settings.
        /// </summary>
        internal virtual void WriteTableEntries(NbtStreamWriter stwr, DoipTable tabel)
        {
            foreach (KeyValuePair<int, TTButton> pair in mButtons)
            {
                TTButton button = pair.Value;
                if (button == null)
                    continue;
                stwr.Simple("Input_", pair.Key, 52, mInpStart + pair.Key, stwr.EscapeText(button.Comment, ""), button.EnableButton, button.EnableRemote,
                    button.IsBistable, button.Invert, stwr.EscapeText(button.EngravingTop, ""), stwr.EscapeText(button.EngravingBottom, ""));
                WriteFncSet(stwr, "Local", button.getSFncSet());
                WriteFncSet(stwr, "Long", button.getLFncSet());
                WriteFncSet(stwr, "Extra_short", button.ExtraShort);
                WriteFncSet(stwr, "Extra_long", button.ExtraLong);
            }
            foreach (KeyValuePair<int, int> pair in mSensors)
            {
                if (!tabel.sensors.ContainsKey(pair.Key))
                    continue;
                TTSensor sensor = tabel.sensors[pair.Key];
                stwr.Simple("Sensor_", pair.Value, 20, pair.Key & 4095, stwr.EscapeText(sensor.Name, ""), sensor.GetSensType(), sensor.ChartIndex);
                sensor.WriteToNbt(stwr, tabel);
            }
            foreach (KeyValuePair<int, int> pair in mAudZones)
            {
                if (!tabel.audiozones.ContainsKey(pair.Key))
                    continue;
                TTAudioZone zone = tabel.audiozones[pair.Key];
                stwr.Simple("AudioZone_", pair.Value, 31, zone.Load, stwr.EscapeText(zone.Name, ""), zone.mKind, zone.mParam);
            }
        }

        /// <summary>
        /// A function set line of a button: its slot, function, central unit, load, action, level,
        /// options, auto-filled flag and data bytes. Empty sets are left out.
        /// </summary>
        private static void WriteFncSet(NbtStreamWriter stwr, string slot, TTFncSet fncSet)
        {
            if (fncSet == null || fncSet.mFnc == 0)
                return;
            List<object> fields = new List<object> { IniStringTable.Strings.Get(8420), slot, fncSet.mFnc, fncSet.mCentrale, fncSet.Load, fncSet.Act, fncSet.Lvl, fncSet.mOpt, fncSet.mAutoFilled };
            if (fncSet.mData != null)
            {
                foreach (byte b in fncSet.mData)
                    fields.Add(b);
            }
            stwr.WriteValues(fields);
        }

        /// <summary>
        /// Adds the serial devices of the interface's IR table to the lists of brands and types
        /// saved with the file.
        /// </summary>
        internal virtual void CollectSerialDevices(SortedList<string, List<string>> backupList, SortedList<string, List<string>> centralUnitList)
        {
            if (mIRtable == null)
                return;
            foreach (SerialOutput output in mIRtable.mOutputs)
            {
                foreach (TTSerialDevice device in output.mDevices)
                {
                    AddSerialDeviceToList(device, backupList);
                }
            }
        }

        /// <summary>
        /// Lists the type under its brand, once.
        /// </summary>
        protected void AddSerialDeviceToList(TTSerialDevice device, SortedList<string, List<string>> list)
        {
            if (device == null || device.mBrand == null || device.mType == null)
                return;
            List<string> types;
            if (!list.TryGetValue(device.mBrand, out types))
            {
                types = new List<string>();
                list.Add(device.mBrand, types);
            }
            if (!types.Contains(device.mType))
                types.Add(device.mType);
        }

        #endregion

        #region print

        /// <summary>
        /// In the list (not extended) one line with address, kind and name; extended, that line as
        /// heading and the inputs of the page below it.
        /// </summary>
        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames shortNames = new ShortNames();
            string address = tabel.centrales.Count > 1 ? Address.ToString() : Address.ToString(false);
            element.AddText(new string[] { address + " - " + shortNames.IntShort[GetKind()], Name }, new int[] { 1, 7 }, 3);
            if (extended)
            {
                element.AddBlankLine();
                PrintButtons(element, tabel, page);
            }
        }

        /// <summary>
        /// The eight inputs of a page, with short and long function.
        /// </summary>
        protected virtual void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            int first = 8 * (page - 1);
            int last = Math.Min(first + 8, mButtons.Count);
            for (int i = first; i < last; i++)
            {
                if (mButtons.Values[i] != null)
                {
                    PrintButton(element, mButtons.Keys[i], (mButtons.Keys[i] + 1).ToString(), true, true, false, false, false, false, tabel, "Short:", "Long:", "Input");
                }
            }
        }

        /// <summary>
        /// One input: its number and comment, the functions asked for, then the flags asked for.
        /// </summary>
        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge,
            DoipTable tabel, string shortLabel, string longLabel, string knop)
        {
            TTButton btn = GetButtonForKey(index);
            if (btn == null)
                return;
            element.AddBlankLine(6);
            element.AddData(knop + " " + printindex, btn.Comment ?? "", 3, 10);
            if (kort)
            {
                TTFncSet set = btn.getSFncSet();
                element.AddData(shortLabel, tabel.GetDisplayString(set.mCentrale, set.mFnc, set.Load), 5, 20);
            }
            if (lang)
            {
                TTFncSet set = btn.getLFncSet();
                element.AddData(longLabel, tabel.GetDisplayString(set.mCentrale, set.mFnc, set.Load), 5, 20);
            }
            if (remote)
                element.AddData("Remote control", btn.EnableRemote ? "yes" : "no", 5, 20);
            if (button)
                element.AddData("Button enabled", btn.EnableButton ? "yes" : "no", 5, 20);
            if (inverted)
                element.AddData("Inverted", btn.Invert ? "yes" : "no", 5, 20);
            if (edge)
                element.AddData("Edge triggered", btn.IsBistable ? "yes" : "no", 5, 20);
        }

        #endregion
    }
}
