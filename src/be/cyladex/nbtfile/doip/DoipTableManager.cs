using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Newtonsoft.Json.Linq;

using be.cyladex.irtable;
using be.cyladex.irtable.Extensions;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;

using be.cyladex.nbtbase.classes;

using be.cyladex.nbtfile.doip.Extensions;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Implements IDoipTableManager over the single DoipTable set through the DoipTable property.
    /// Every method that reads the table expects it to be set, except SyncPresetNames and
    /// OnUUIDChanged, which return early when it is null.
    /// </summary>
    public class DoipTableManager : IDoipTableManager, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Group numbers passed to GetNextFunctionAdresses when asking for zone, source and
        /// other-device addresses; CopyAudioSource also builds its TTAdres with AudioSourceGroup.
        /// Changing one moves every new entry of that kind to another group.
        /// </summary>
        private const byte AudioZoneGroup = 31;
        private const byte AudioSourceGroup = 119;
        private const byte OtherDeviceGroup = 129;

        private DoipTable m_doipTable;
        /// <summary>
        /// Set while SyncPresetNames runs, so that a call arriving during the sync returns at once
        /// instead of starting a second sync.
        /// </summary>
        private bool m_syncingPresetNames;
        public static DoipTableManager Instance = null;

        /// <summary>
        /// The actions with which a clock line selects a preset of a temperature sensor: the
        /// night (25), day (26) and standby (93) temperatures that the thermostat clock draws.
        /// </summary>
        public enum CommandType : byte
        {
            SELECT_SENSOR_PRESET = 25,
            SELECT_PRESET4 = 26,
            SCREENSAVER_PRESET = 93
        }

        /// <summary>
        /// Assigning a different table runs OnDoipTableChanged before PropertyChanged fires, so
        /// listeners see curve types, default system types and audio start addresses already
        /// normalised. Assigning the same reference does nothing; assigning null skips
        /// normalisation but still raises the event.
        /// </summary>
        public DoipTable DoipTable
        {
            get { return m_doipTable; }
            set
            {
                if (m_doipTable == value)
                {
                    return;
                }

                m_doipTable = value;

                OnDoipTableChanged();

                OnPropertyChanged("DoipTable");
            }
        }
        /// <summary>
        /// Built once in the constructor from the injected repositories and exposed read-only
        /// through the properties below; UpdateCurveTypes and SetDefaultSystemTypes read from them.
        /// </summary>
        readonly ICoolingSystemTypeService coolingSytemTypeService;
        readonly IHeatingSystemTypeService hetingSystemTypeService;
        readonly ILampTypeService lampTypeService;
        readonly ICurveTypeService curveTypeService;
        public ICoolingSystemTypeService CoolingSystemTypeService
        {
            get { return this.coolingSytemTypeService; }
        }
        public IHeatingSystemTypeService HeatingSystemTypeService
        {
            get { return this.hetingSystemTypeService; }
        }

        public ILampTypeService LampTypeService
        {
            get { return this.lampTypeService; }
        }

        public ICurveTypeService CurveTypeService
        {
            get { return this.curveTypeService; }
        }

        /// <summary>
        /// Wraps each repository in its service and subscribes to the static
        /// DoipEventBroadCast.PropertyChanged event. Because the event is static, it keeps this
        /// instance reachable and notified until Dispose removes the handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTableManager( ICurveTypeRepository curveTypeRespository, ILampTypeRepository lampTypeRepository, IHeatingSystemTypeRepository heatingSystemTypeRepo, ICoolingSystemTypeRepository coolingSystemTypeRepo)
        {

            coolingSytemTypeService = new CoolingSystemTypeService(coolingSystemTypeRepo);
            hetingSystemTypeService = new HeatingSystemTypeService(heatingSystemTypeRepo);
            lampTypeService = new LampTypeService(lampTypeRepository);
            curveTypeService = new CurveTypeService(curveTypeRespository);

            DoipEventBroadCast.PropertyChanged += OnBroadcastPropertyChanged;
        }


        /// <summary>
        /// Creates one source at the next free source address of the interface and registers it in
        /// the table, in the interface and in the last device of serialOutput. For internal
        /// sources, or controlled ones on a driver other than UNCONTROLLED_SOURCE, it also writes
        /// the source into input slot inputIndex of each zone that device owns. A sourceNr of -1
        /// means the load address is used as source number. serialOutput must already hold the
        /// device as its last entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TTAudioSource AddAudioSource(AlbeNorInterface audioInterface, bool isInternal, bool isControlled, int sourceNr, int inputIndex, SerialBrand serialBrand, SerialType serialType, SerialOutput serialOutput, string name, string outputPrefix)
        {
            // The address is taken before the source is added, so the interface's source count
            // used by GetFollowingAudioSourceAddress covers only the sources that already exist.
            var load = GetNextAudioSourceAddress(audioInterface);
            if (sourceNr == -1)
            {
                sourceNr = load;
            }
            // An empty name becomes prefix, load, brand and type joined by underscores, cut to 20
            // characters. For example, prefix Out1, load 5, brand Abc and type T1 give
            // Out1_AV_Source_5_Abc_T1, which is cut to Out1_AV_Source_5_Abc.
            if (string.IsNullOrEmpty(name))
            {
                name = $"{outputPrefix}_AV_Source_{load}_{serialBrand.mName}_{serialType.mName}";
                if (name.Length > 20)
                {
                    name = name.Substring(0, 20);
                }
            }

            TTAudioSource audioSource = new TTAudioSource( name, load, audioInterface.Address.CentralUnit, isInternal, isControlled, sourceNr, serialBrand.mName, serialType.mName);
            this.DoipTable.Audsources.Add(audioSource.GetHashCode(), audioSource);


            // The first source placed on an interface fixes AudSourceStart; later calls to
            // GetNextAudioSourceAddress count on from it.
            if (audioInterface.AudSourceStart == -1)
            {
                audioInterface.AudSourceStart = load;
            }

            // The interface maps the source key to the source's position in its own list, which is
            // the count before this add: the first source gets 0, the next 1.
            audioInterface.mAudSources.Add(audioSource.GetHashCode(), audioInterface.mAudSources.Count);
            serialOutput.mDevices[serialOutput.mDevices.Count - 1].mSources.Add(audioSource.GetHashCode());



            // This branch is the only place inputIndex is read, so the -1 index of the
            // uncontrolled FREE path, which is neither internal nor controlled, is never used. For
            // each interface zone that the device also owns, slot inputIndex is marked available
            // and pointed at this source's load and central unit.
            if (audioSource.mInternal || (audioSource.mControlled && serialType.mDriver != DedicatedDriver.UNCONTROLLED_SOURCE))
            {
                for (int p = 0; p < audioInterface.mAudZones.Count; p++)
                {
                    if (serialOutput.mDevices[serialOutput.mDevices.Count - 1].mZones.Contains(audioInterface.mAudZones.Keys[p]))
                    {
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[p]].mInputs[inputIndex].mAvailable = true;
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[p]].mInputs[inputIndex].mNr = audioSource.Load;
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[p]].mInputs[inputIndex].mCentralNr = audioSource.Centrale;
                    }
                }
            }
            return audioSource;
        }


        /// <summary>
        ///  Adds audioSources to doi table for the given audio interface and its device
        /// </summary>
        /// <param name="audioInterface">The audio interface</param>
        /// <param name="serialBrand">The serial brand</param>
        /// <param name="serialType">The serialType for the brand</param>
        /// <param name="serialOutput"> The serial output representing the audio inputs</param>
        /// <param name="outputPrefix"> the prefix for the output name</param>
        /// <returns>A list of audio sources added</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<TTAudioSource> AddAudioSources(AlbeNorInterface audioInterface, SerialBrand serialBrand, SerialTypeAV serialType, SerialOutput serialOutput, string outputPrefix)
        {
            if (audioInterface == null)
            {
                throw new ArgumentNullException("audioInterface");
            }
            if (serialBrand == null)
            {
                throw new ArgumentNullException("serialBrand");
            }
            if (serialType == null)
            {
                throw new ArgumentNullException("serialType");
            }
            if (serialOutput == null)
            {
                throw new ArgumentNullException("serialOutput");
            }

            // Exactly one branch runs, and uncontrolled drivers are tested first, so an amplifier
            // or source type with that driver still takes the single FREE path. Any other type
            // adds nothing and returns an empty list.
            List<TTAudioSource> list = new List<TTAudioSource>();
            if (serialType.mDriver == be.cyladex.irtable.irtable.serialtype.DedicatedDriver.UNCONTROLLED_SOURCE)
            {

                string name = "FREE";
                list.Add(this.AddAudioSource(audioInterface, false, false, -1, -1, serialBrand, serialType, serialOutput, name, outputPrefix)); //source is added to doitable         
            }
            else if (serialType is SerialTypeAmplifier)
            {
                SerialTypeAmplifier serialTypeAmplifier = (SerialTypeAmplifier)serialType;
                // Walks the internal-source table and the input names together by position,
                // stopping at mInternalSourceCount or at the end of the inputs, whichever comes
                // first. Position i is also the zone input slot the source fills.
                for (int i = 0; i < serialTypeAmplifier.mInternalSourceCount && i < serialTypeAmplifier.GetInputs().Count; i++)
                {
                    bool internalsource = serialTypeAmplifier.mInternalSources.Values[i];
                    bool isBit = true;
                    int sourceNr = 0;
                    sourceNr = serialTypeAmplifier.mInternalSources.Keys[i];
                    string sourceName = "";
                    bool usive = false;
                    if (isBit)
                    {
                        // An input label that parses as an integer leaves the name empty, so
                        // AddAudioSource generates one; any other label, such as Tuner, becomes
                        // the source name unchanged.
                        try
                        {
                            int.Parse(serialTypeAmplifier.GetInputs().Values[i]);
                        }
                        catch (Exception)
                        {
                            usive = true;
                        }

                    }
                    if (usive == true)
                    {
                        sourceName = serialTypeAmplifier.GetInputs().Values[i];
                    }

                    // Amplifier sources are always passed as controlled, with the internal flag
                    // from the amplifier's table and the source number from its key.
                    list.Add(this.AddAudioSource(audioInterface, internalsource, isBit, sourceNr, i, serialBrand, serialType, serialOutput, sourceName, outputPrefix)); //source is added to doitable
                }
            }
            else if (serialType is SerialTypeSource)
            {
                SerialTypeSource serialTypeSource = (SerialTypeSource)serialType;

                // Plain sources take their numbers from mSources in order and use their position
                // as input slot. They are neither internal nor controlled, so no zone input is
                // touched.
                for (int j = 0; j < serialTypeSource.mSourceCount; j++)
                {
                    int sourceNr = serialTypeSource.mSources[j];
                    list.Add(this.AddAudioSource(audioInterface, false, false, sourceNr, j, serialBrand, serialType, serialOutput, "", outputPrefix)); //source is added to doitable
                }
            }
            return list;
        }

        /// <summary>
        /// Adds the source for one amplifier input whose key is in mInternalSources; that entry's
        /// value becomes the internal flag and the source is always controlled, so zone slots are
        /// filled for every zone the device owns. Input keys are one-based: key 3 becomes index 2,
        /// which serves as the interface position, the slot in sources and the zone input slot. The
        /// device list is not touched here; AddSourcesToDevice appends the collected keys later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddInternalAudioSource(string name, TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAmplifier serialTypeAmplifier, KeyValuePair<int, string> input, IDictionary<int, int> sources)
        {
            bool value = false;
            if (serialTypeAmplifier.mInternalSources.TryGetValue(input.Key, out value))
            {
                int inputIndex = input.Key - 1;
                short load = this.GetNextAudioSourceAddress(audioInterface);

                TTAudioSource tTAudioSource = new TTAudioSource( name, load, audioInterface.Address.CentralUnit, value, true, input.Key, serialDevice.mBrand, serialDevice.mType);
                this.DoipTable.Audsources.Add(tTAudioSource.GetHashCode(), tTAudioSource);
                audioInterface.mAudSources.Add(tTAudioSource.GetHashCode(), inputIndex);
                if (audioInterface.AudSourceStart == -1)
                {
                    audioInterface.AudSourceStart = load;
                }
                sources[inputIndex] = tTAudioSource.GetHashCode();
                if (tTAudioSource.mInternal || tTAudioSource.mControlled)
                {
                    for (int i = 0; i < audioInterface.mAudZones.Count; i++)
                    {
                        if (serialDevice.mZones.Contains(audioInterface.mAudZones.Keys[i]))
                        {
                            this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[inputIndex].mAvailable = true;
                            this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[inputIndex].mNr = tTAudioSource.Load;
                            this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[inputIndex].mCentralNr = tTAudioSource.Centrale;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same key check before AddInternalAudioSource and picks the name through
        /// GetInternalSourceName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMissingInternalSource(TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAmplifier serialTypeAmplifier, KeyValuePair<int, string> input, IDictionary<int, int> sources)
        {
            if (serialTypeAmplifier.mInternalSources.ContainsKey(input.Key))
            {
                string name = this.GetInternalSourceName(serialDevice, input);
                this.AddInternalAudioSource(name, serialDevice, audioInterface, serialTypeAmplifier, input, sources);
            }
        }

        /// <summary>
        /// Adds, in key order, the amplifier inputs that no source covers yet. An input is covered
        /// when a source that is still in Audsources, and is either in the device list or was
        /// copied into sources this round, has that input key as mNrOnDev. Only keys up to
        /// mInternalSourceCount are considered: with count 4, inputs 1 to 6 and input 2 already
        /// copied, inputs 1, 3 and 4 are added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMissingInternalSources(TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAmplifier serialTypeAmplifier, IDictionary<int, int> sources)
        {
            SerialTypeAmplifier serialTypeAv = serialTypeAmplifier;
            if (serialTypeAv == null)
            {
                return;
            }
            // Union merges the device's existing keys with the ones CopySourcesFromSiblingDevice
            // put in sources, removing duplicates and any key whose source is no longer in
            // Audsources.
            var currentSources = (from d in serialDevice.mSources.Union((from x in sources select x.Value).ToList<int>()).Where(x => this.DoipTable.Audsources.ContainsKey(x))
                                  select new
                                  {
                                      CurrentSourceKey = d,
                                      CurrentSource = this.DoipTable.Audsources[d]
                                  } into source
                                  select source.CurrentSource).ToList<TTAudioSource>();
            var orderedEnumerable = from x in (from sourceTemplate in serialTypeAv.GetInputs()
                                               where !currentSources.Any(s => s.mNrOnDev == sourceTemplate.Key)
                                               where sourceTemplate.Key <= serialTypeAv.mInternalSourceCount
                                               select sourceTemplate).ToList<KeyValuePair<int, string>>()
                                    orderby x.Key
                                    select x;
            // The list of missing inputs is fixed before the first source is added.
            foreach (KeyValuePair<int, string> input in orderedEnumerable.ToList<KeyValuePair<int, string>>())
            {
                this.AddMissingInternalSource(serialDevice, audioInterface, serialTypeAv, input, sources);
            }
        }

        /// <summary>
        /// Builds the sources of an amplifier device in three ordered steps that share one
        /// dictionary from input index to source key. It first copies matching sources from a
        /// sibling device, then adds the internal inputs still missing, then appends all keys to
        /// the device by index. For a non-amplifier type the first two steps return at once and
        /// nothing is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillAudioSources(TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAV serialType, SerialBrand serialBrand)
        {
            IDictionary<int, int> dictionary = new Dictionary<int, int>();
            this.CopySourcesFromSiblingDevice(serialDevice, audioInterface, serialType as SerialTypeAmplifier, serialBrand, dictionary);
            this.AddMissingInternalSources(serialDevice, audioInterface, serialType as SerialTypeAmplifier, dictionary);
            this.AddSourcesToDevice(serialDevice, dictionary);
        }

        /// <summary>
        /// Appends keys in ascending input index, so a copied source at index 0 comes before a new
        /// one at index 2, whatever order they were created in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSourcesToDevice(TTSerialDevice serialDevice, IDictionary<int, int> sources)
        {
            foreach (int item in (from x in sources
                                  orderby x.Key
                                  select x.Value).ToArray<int>())
            {
                serialDevice.mSources.Add(item);
            }
        }

        /// <summary>
        ///  Adds audioZones to doi table for the given audio interface and its device
        /// </summary>
        /// <param name="audioInterface">The audio interface</param>
        /// <param name="serialBrand">The serial brand</param>
        /// <param name="serialType">The serialType for the brand</param>
        /// <param name="serialDevice"> The serial device</param>
        /// <returns>A list of audio zones added</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<TTAudioZone> AddAudioZones(AlbeNorInterface audioInterface, SerialBrand serialBrand, SerialTypeAV serialType, TTSerialDevice serialDevice)
        {
            if (audioInterface == null)
            {
                throw new ArgumentNullException("audioInterface");
            }
            if (serialBrand == null)
            {
                throw new ArgumentNullException("serialBrand");
            }
            if (serialType == null)
            {
                throw new ArgumentNullException("serialType");
            }
            if (serialDevice == null)
            {
                throw new ArgumentNullException("serialDevice");
            }
            List<TTAudioZone> list = new List<TTAudioZone>();
            // Only amplifier types get zones, one for each of mZoneCount, each at the next zone
            // address.
            if (serialType is SerialTypeAmplifier)
            {
                for (int i = 0; i < ((SerialTypeAmplifier)serialType).mZoneCount; i++)
                {
                    int load = this.GetNextAudioZoneAddress(audioInterface);
                    // Zones are named after their address and central unit: load 12 on central
                    // unit 2 gives AV_Zone_12_if_2. mParam is the one-based position on the
                    // interface, read before the add, so an interface with no zones numbers three
                    // new zones 1, 2 and 3.
                    TTAudioZone tTAudioZone = new TTAudioZone($"AV_Zone_{load}_if_{audioInterface.Address.CentralUnit}", audioInterface.Address.CentralUnit, (short)load);
                    tTAudioZone.mKind = 3;
                    tTAudioZone.mParam = audioInterface.mAudZones.Count + 1;
                    if (audioInterface.AudZoneStart == -1)
                    {
                        audioInterface.AudZoneStart = load;
                    }
                    // The zone key goes into the table, into the interface list (with its
                    // zero-based position as value) and into the device's zone list. Source
                    // placement later checks that device list.
                    this.DoipTable.audiozones.Add(tTAudioZone.GetHashCode(), tTAudioZone);
                    audioInterface.mAudZones.Add(tTAudioZone.GetHashCode(), audioInterface.mAudZones.Count);
                    serialDevice.mZones.Add(tTAudioZone.GetHashCode());
                    list.Add(tTAudioZone);
                }
            }
            return list;
        }
        /// <summary>
        /// Adds one other-device entry for a SerialTypeOther and links it to the last device of
        /// serialOutput; any other type yields an empty list and changes nothing. deviceNr is one
        /// more than the interface's current count. The name is cut to 20 characters: prefix P,
        /// device 1, brand Abc and type T1 give P_Other_Device_1_Abc_T1, which is cut to
        /// P_Other_Device_1_Abc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<TTOtherDevice> AddOtherDevices(InputInterface inputInterface, SerialBrand serialBrand, SerialTypeAV serialType, SerialOutput serialOutput, string prefix)
        {
            if (!(serialType is SerialTypeOther))
            {
                return new List<TTOtherDevice>();
            }
            int deviceNr = inputInterface.mOtherDevs.Count + 1;
            string key = string.Format("{0}_Other_Device_{1}_{2}_{3}", new object[]
            {
                        prefix,
                        deviceNr,
                        serialBrand.mName,
                        serialType.mName
            });

            if (key.Length > 20)
            {
                key = key.Substring(0, 20);
            }


            // The address is taken before the add, so GetFollowingOtherDeviceAddress counts only
            // existing devices.
            var load = this.GetNextOtherDeviceAddress(inputInterface);
            var otherDevice = new TTOtherDevice(key, load, inputInterface.Address.CentralUnit);
            this.DoipTable.otherdevices.Add(otherDevice.GetHashCode(), otherDevice);
            inputInterface.mOtherDevs.Add(otherDevice.GetHashCode(), inputInterface.mOtherDevs.Count);

            if (inputInterface.OtherDeviceStart == -1)
            {
                inputInterface.OtherDeviceStart = load;
            }

            // A device holds a single other-device key, so a second call for the same device
            // replaces it.
            serialOutput.mDevices[serialOutput.mDevices.Count - 1].mOtherDevice = otherDevice.GetHashCode();

            return new List<TTOtherDevice>() { otherDevice };
        }

        /// <summary>
        /// Clones a sibling source onto this interface. The clone gets this interface's central
        /// unit and a fresh address in AudioSourceGroup, keeps the sibling's position as input
        /// index, and is recorded in sources at that index. Its zone slots mirror the sibling: for
        /// each zone position whose zone the device owns, it reuses the slot that held the original
        /// source in the sibling interface's zone at the same position, or the input index when
        /// none did.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyAudioSource(TTAudioSource sourceAudio, AlbeNorInterface audioInterface,
                                                           TTSerialDevice serialDevice, InputInterface sourceInterface, IDictionary<int, int> sources)
        {
            int? inputIndex = (from x in sourceInterface.mAudSources
                               where x.Key == sourceAudio.GetHashCode()
                               select x.Value).FirstOrDefault<int>();

            if (inputIndex == null)
            {
                inputIndex = new int?((int)this.GetNextAudioSourceAddress(audioInterface));
            }

            // Centrale and mAdres are set on the clone before it is added under its hash code.
            TTAudioSource tTAudioSource = (TTAudioSource)sourceAudio.Clone();
            tTAudioSource.Centrale = (byte)audioInterface.Address.CentralUnit;
            var load = this.GetNextAudioSourceAddress(audioInterface);
            tTAudioSource.mAdres = new TTAdres((byte)audioInterface.Address.CentralUnit, AudioSourceGroup, load);
            this.DoipTable.Audsources.Add(tTAudioSource.GetHashCode(), tTAudioSource);
            audioInterface.mAudSources.Add(tTAudioSource.GetHashCode(), inputIndex.Value);
            if (audioInterface.AudSourceStart == -1)
            {
                audioInterface.AudSourceStart = load;
            }
            sources[inputIndex.Value] = tTAudioSource.GetHashCode();

            if (tTAudioSource.mInternal || tTAudioSource.mControlled)
            {
                for (int i = 0; i < audioInterface.mAudZones.Count; i++)
                {
                    if (serialDevice.mZones.Contains(audioInterface.mAudZones.Keys[i]))
                    {
                        // Indexes the sibling interface's zones by this interface's zone position
                        // i, so the sibling needs at least as many zones. The slot is found by the
                        // original source's load and central unit.
                        TTAudZoneInput t = this.DoipTable.audiozones[sourceInterface.mAudZones.Keys[i]].mInputs.FirstOrDefault(x => x.mNr == sourceAudio.Load && x.mCentralNr == sourceAudio.Centrale);
                        int newKey = Array.IndexOf(this.DoipTable.audiozones[sourceInterface.mAudZones.Keys[i]].mInputs, t);
                        if (newKey == -1)
                        {
                            newKey = inputIndex.Value;
                        }
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[newKey].mAvailable = true;
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[newKey].mNr = tTAudioSource.Load;
                        this.DoipTable.audiozones[audioInterface.mAudZones.Keys[i]].mInputs[newKey].mCentralNr = tTAudioSource.Centrale;
                    }
                }
            }
        }
        /// <summary>
        /// Picks one sibling to copy from: a device on any AlbeNorInterface output, other than this
        /// device object, with the same brand, an amplifier type in the given brand and at least
        /// one source. Devices of the same type sort first, so the copy comes from an identical
        /// model when one exists, otherwise from the first amplifier of the brand found. With no
        /// sibling nothing is copied, and AddMissingInternalSources then creates every internal
        /// input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopySourcesFromSiblingDevice(TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAmplifier serialTypeAmplifier, SerialBrand brand, IDictionary<int, int> sources)
        {

            if (serialTypeAmplifier == null)
            {
                return;
            }

            var sourceInterfaceInfo = (from input in this.DoipTable.iinterfaces.Values.OfType<InputInterface>()
                                       let avInput = input as AlbeNorInterface
                                       where avInput != null
                                       from output in input.mIRtable.mOutputs
                                       from device in output.mDevices
                                       where serialDevice.mBrand == device.mBrand
                                       let serialAmplifier = brand.mTypes[device.mType] as SerialTypeAmplifier
                                       where serialAmplifier != null
                                       where !object.ReferenceEquals(serialDevice, device)
                                       where device.mSources.Count > 0
                                       orderby serialDevice.mType == device.mType descending
                                       select new { InputInterface = input, Device = device, SerialAmplifier = serialAmplifier }).FirstOrDefault();

            if (sourceInterfaceInfo == null)
            {
                return;
            }
            this.CopyMatchingSources(serialDevice, audioInterface, serialTypeAmplifier, sourceInterfaceInfo.Device, sourceInterfaceInfo.InputInterface, sourceInterfaceInfo.SerialAmplifier, brand, sources);
        }


        /// <summary>
        /// Copies each sibling source that is still in the table and whose input number exists on
        /// the sibling's type, provided the target type has an input with the same name. Selection
        /// is by name, not number: a sibling source on input 2 named Tuner qualifies even when the
        /// target's Tuner input is 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyMatchingSources(TTSerialDevice serialDevice, AlbeNorInterface audioInterface, SerialTypeAmplifier targetSerialTypeAmplifier, TTSerialDevice sourceDevice, InputInterface sourceInterface, SerialTypeAmplifier sourceSerialTypeAmplifier, SerialBrand brand, IDictionary<int, int> sources)
        {
            foreach (TTAudioSource sourceAudio in (from sourceValue in sourceDevice.mSources.Where(x => this.DoipTable.Audsources.Keys.Contains(x)).Select(x => this.DoipTable.Audsources[x]).ToList<TTAudioSource>()
                                                   where sourceSerialTypeAmplifier.GetInputs().ContainsKey(sourceValue.mNrOnDev)
                                                   select new
                                                   {
                                                       sourceValue = sourceValue,
                                                       originalSourceName = sourceSerialTypeAmplifier.GetInputs()[sourceValue.mNrOnDev]
                                                   } into match
                                                   where targetSerialTypeAmplifier.GetInputs().Any(x => x.Value == match.originalSourceName)
                                                   select match.sourceValue).ToList<TTAudioSource>())
            {
                this.CopyAudioSource(sourceAudio, audioInterface, serialDevice, sourceInterface, sources);
            }
        }

        /// <summary>
        /// Gives an interface the UUID of another AlbeNorInterface whose output's first device uses
        /// the same driver. Only interfaces with an Address and a non-null UUID qualify, and those
        /// with a non-empty UUID sort first, so an empty UUID is copied only when no other
        /// candidate is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyUUIDOfOtherInterface(InputInterface inputInterface, DedicatedDriver driver)
        {
            if (!driver.AllowedCopyUUIDOfOthers())
            {
                return;
            }

            AlbeNorInterface albeNorInterface = inputInterface as AlbeNorInterface;
            if (albeNorInterface == null)
            {
                return;
            }

            AlbeNorInterface otherSerialDevice = (from input in this.DoipTable.iinterfaces.Values.OfType<InputInterface>()
                                                 let avInput = input as AlbeNorInterface
                                                 where avInput != null
                                                 where !object.ReferenceEquals(avInput, inputInterface)
                                                 from output in input.mIRtable.mOutputs
                                                 where output.mDevices.Any<TTSerialDevice>()
                                                 let device = output.mDevices[0]
                                                 let serialBrand = SerialLibrary.mSerialBrands[device.mBrand]
                                                 let serialType = (SerialTypeAV)serialBrand.mTypes[device.mType]
                                                 where serialType.mDriver == driver
                                                 where avInput.Address != null
                                                 where avInput.Address.UUID != null
                                                 orderby !string.IsNullOrEmpty(avInput.Address.UUID) descending
                                                 select avInput).FirstOrDefault();
            if (otherSerialDevice == null)
            {
                return;
            }
            albeNorInterface.CopyUUIDFromOtherInterface(otherSerialDevice);
        }

        /// <summary>
        /// Removes the handler from the static broadcast event. Until this runs, the instance keeps
        /// receiving preset and UUID changes and stays reachable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            DoipEventBroadCast.PropertyChanged -= OnBroadcastPropertyChanged;
        }

        /// <summary>
        /// Sets up a new audio interface from the first device of its first output. That device
        /// must exist, and its brand and type must be in SerialLibrary. Zones are added before
        /// sources because source placement writes into the zones listed on the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillAlbeNorInterface(AlbeNorInterface audioInterface)
        {
            if (audioInterface == null)
            {
                throw new ArgumentNullException("audioInterface");
            }

            TTSerialDevice tTSerialDevice = audioInterface.mIRtable.mOutputs[0].mDevices[0];
            SerialBrand serialBrand = SerialLibrary.mSerialBrands[tTSerialDevice.mBrand];
            SerialTypeAV serialTypeAv = (SerialTypeAV)serialBrand.mTypes[tTSerialDevice.mType];

            if (serialTypeAv.mDriver.AllowedCopyUUIDOfOthers())
            {
                this.CopyUUIDOfOtherInterface(audioInterface, serialTypeAv.mDriver);
            }

            // Protocol pl points the interface at the loopback address.
            if (serialTypeAv.mProtocolAsString.Equals("pl"))
            {
                audioInterface.Address.IpAddress = "127.0.0.1";
            }
            if (serialTypeAv is SerialTypeAmplifier)
            {
                this.AddAudioZones(audioInterface, serialBrand, serialTypeAv as SerialTypeAmplifier, tTSerialDevice);
            }
            // Sources are filled only for the brands this condition accepts; other brands get
            // zones here but no sources.
            if (tTSerialDevice.mBrand == "-Cyladex-" || (tTSerialDevice.mBrand == "-CyladexTester-" && tTSerialDevice.mBrand != "-Trinnov-"))
            {
                this.FillAudioSources(tTSerialDevice, audioInterface, serialTypeAv, serialBrand);
            }
        }


        /// <summary>
        /// Replaces a numeric input label with a name built from key, brand and type: input 3
        /// labelled 4 on brand Abc, type T1 gives In3_Abc_T1. A text label stays unchanged. Either
        /// result is cut to 20 characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetInternalSourceName(TTSerialDevice serialDevice, KeyValuePair<int, string> input)
        {
            string name = input.Value;
            int number = 0;
            if (int.TryParse(input.Value, out number))
            {
                name = string.Format("In{0}_{1}_{2}", input.Key, serialDevice.mBrand, serialDevice.mType);
            }
            if (name.Length > 20)
            {
                name = name.Substring(0, 20);
            }
            return name;
        }

        /// <summary>
        /// Uses the same scheme as GetNextAudioSourceAddress, for other devices. It tries the
        /// address after the last one; otherwise it asks the table in OtherDeviceGroup for
        /// mOtherCount addresses for the interface's first device and for one address after that.
        /// It throws when the table returns -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetNextOtherDeviceAddress(InputInterface inputInterface)
        {
            short segment = -1;
            bool isFirst = true;
            if (inputInterface.OtherDeviceStart > -1)
            {
                segment = this.GetFollowingOtherDeviceAddress(inputInterface);
                isFirst = false;
            }
            if (segment == -1)
            {
                if (isFirst)
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(OtherDeviceGroup, (byte)inputInterface.Address.CentralUnit, inputInterface.mOtherCount, true)[0];
                }
                else
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(OtherDeviceGroup, (byte)inputInterface.Address.CentralUnit, 1, true)[0];
                }
            }
            if (segment == -1)
            {
                throw new Exception(string.Format("Failed to generate new segment for other device on interface: {0}", inputInterface.Name));
            }
            return segment;
        }

        /// <summary>
        /// Returns the address for the next source on the interface. Once AudSourceStart is set,
        /// the candidate is the start plus the current count; if that is out of range or taken, one
        /// address is requested from the table. Before the first source, the table is asked for
        /// mAudSourceCount addresses and only the first is used here, and later sources reach the
        /// rest by counting from the start. A -1 from the table ends in an exception naming the
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetNextAudioSourceAddress(AlbeNorInterface audioInterface)
        {
            short segment = -1;
            bool isFirst = true;
            if (audioInterface.AudSourceStart > -1)
            {
                segment = this.GetFollowingAudioSourceAddress(audioInterface);
                isFirst = false;
            }
            if (segment == -1)
            {
                if (isFirst)
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(AudioSourceGroup, (byte)audioInterface.Address.CentralUnit, audioInterface.mAudSourceCount, true)[0];
                }
                else
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(AudioSourceGroup, (byte)audioInterface.Address.CentralUnit, 1, true)[0];
                }
            }
            if (segment == -1)
            {
                throw new Exception(string.Format("Failed to generate new segment for audiosource on interface: {0}", audioInterface.Name));
            }
            return segment;
        }

        /// <summary>
        /// Zone counterpart of GetNextAudioSourceAddress, sized by mAudZoneCount and using
        /// AudioZoneGroup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetNextAudioZoneAddress(AlbeNorInterface audioInterface)
        {
            short segment = -1;
            bool isFirst = true;
            if (audioInterface.AudZoneStart > -1)
            {
                segment = this.GetFollowingAudioZoneAddress(audioInterface);
                isFirst = false;
            }
            if (segment == -1)
            {
                if (isFirst)
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(AudioZoneGroup, (byte)audioInterface.Address.CentralUnit, audioInterface.mAudZoneCount, true)[0];
                }
                else
                {
                    segment = this.DoipTable.GetNextFunctionAdresses(AudioZoneGroup, (byte)audioInterface.Address.CentralUnit, 1, true)[0];
                }
            }
            if (segment == -1)
            {
                throw new Exception(string.Format("Failed to generate new segment for audiosource on interface: {0}", audioInterface.Name));
            }
            return segment;
        }

        /// <summary>
        /// The candidate is the start plus the current count: start 20 with 2 devices gives 22. It
        /// returns -1 above 4095 or when an entry already uses that key. A start of 0 passes the
        /// caller's test but throws here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetFollowingOtherDeviceAddress(InputInterface inputInterface)
        {
            if (inputInterface.OtherDeviceStart < 1)
            {
                throw new Exception("Cannot process index <= 0");
            }
            int address = inputInterface.mOtherDevs.Count + inputInterface.OtherDeviceStart;
            if (address > 4095)
            {
                return -1;
            }
            int item = TTOtherDevice.GenerateLookUpKey((byte)inputInterface.Address.CentralUnit, address);
            if (this.DoipTable.otherdevices.ContainsKey(item))
            {
                return -1;
            }
            return (short)address;
        }

        /// <summary>
        /// The candidate is the start plus the zone count: start 10 with 3 zones gives 13. The
        /// taken test looks the candidate up by the key GenerateLookUpKey builds from central unit
        /// and address, while AddAudioZones stores zones under their hash code, so it finds a zone
        /// only where those two keys agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetFollowingAudioZoneAddress(AlbeNorInterface audioInterface)
        {
            if (audioInterface.AudZoneStart < 1)
            {
                throw new Exception("Cannot process index <= 0");
            }
            int address = audioInterface.mAudZones.Count + audioInterface.AudZoneStart;
            if (address > 4095)
            {
                return -1;
            }
            int item = TTAudioZone.GenerateLookUpKey((byte)audioInterface.Address.CentralUnit, address);
            if (this.DoipTable.audiozones.ContainsKey(item))
            {
                return -1;
            }
            return (short)address;
        }

        /// <summary>
        /// Unlike the zone and other-device variants, the taken test scans every source for one
        /// with the same load and central unit, so it does not depend on how source keys are built.
        /// Start 40 with 2 sources gives 42, and a source already at 42 on that central unit makes
        /// it return -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private short GetFollowingAudioSourceAddress(AlbeNorInterface audioInterface)
        {
            if (audioInterface.AudSourceStart < 1)
            {
                throw new Exception("Cannot process index <= 0");
            }
            int address = audioInterface.mAudSources.Count + audioInterface.AudSourceStart;
            if (address > 4095)
            {
                return -1;
            }
            if (this.DoipTable.Audsources.Values.Any(x => x.Load == address && x.Centrale == (byte)audioInterface.Address.CentralUnit))
            {
                return -1;
            }
            return (short)address;
        }

        /// <summary>
        /// Walks the interfaces for one that lists the zone, then that interface's devices for the
        /// one that owns it. If an interface lists the zone but none of its devices does, the
        /// search moves on to the next interface; null means no device owns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TTSerialDevice GetSerialDeviceForAudioZone(TTAudioZone audioZone)
        {

            if (audioZone == null)
            {
                throw new ArgumentNullException("audioZone");
            }

            foreach (InputInterface input in this.DoipTable.iinterfaces.Values)
            {
                if (input.IsAlbeNorInterface())
                {
                    if (input.mAudZones.Keys.Any(x => x == audioZone.GetHashCode()))
                    {
                        TTSerialDevice serialDeviceOfZone = (from x in input.mIRtable.mOutputs.SelectMany(x => x.mDevices)
                                                             where x.mZones.Any(y => y == audioZone.GetHashCode())
                                                             select x).FirstOrDefault();
                        if (serialDeviceOfZone != null)
                        {
                            return serialDeviceOfZone;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the zones the given zone can link with: none for NONE; for MULTI_ZONE, other
        /// zones of the same device, link type and central unit; for any other type, every other
        /// zone of that type on the same central unit. Each candidate's link type is resolved by a
        /// full interface scan, so the cost grows with zones times interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<TTAudioZone> GetLinkableZones(TTAudioZone audioZone)
        {
            var linkType = GetLinkType(audioZone);
            if (linkType == ZoneLinkType.NONE)
            {
                return new List<TTAudioZone>();
            }
            if (linkType == ZoneLinkType.MULTI_ZONE)
            {
                TTSerialDevice serialDevice = this.GetSerialDeviceForAudioZone(audioZone);
                if (serialDevice == null)
                {
                    return new List<TTAudioZone>();
                }

                return (from x in this.DoipTable.audiozones.Values where x != audioZone where this.GetLinkType(x) == linkType where serialDevice.mZones.Any(y => y == x.GetHashCode()) where x.Centrale == audioZone.Centrale select x).ToList();

            }
            return (from x in this.DoipTable.audiozones.Values where x != audioZone where this.GetLinkType(x) == linkType where x.Centrale == audioZone.Centrale select x).ToList();
        }

        /// <summary>
        /// Only amplifier types carry a link type; a null type or any other AV type gives NONE. The
        /// hard cast expects any type found for the device to be a SerialTypeAV.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZoneLinkType GetLinkType(TTAudioZone audioZone)
        {
            TTSerialDevice serialDevice = this.GetSerialDeviceForAudioZone(audioZone);
            SerialTypeAV serialTypeAV = (SerialTypeAV)SerialLibrary.GetSerialTypeForDevice(serialDevice);
            if (serialTypeAV == null)
            {
                return ZoneLinkType.NONE;
            }
            if (serialTypeAV is SerialTypeAmplifier)
            {
                return ((SerialTypeAmplifier)serialTypeAV).GetLinkType();
            }

            return ZoneLinkType.NONE;
        }

        /// <summary>
        /// A target source matches when the first device of some AlbeNorInterface output lists it,
        /// that device has the reference device's brand, and both devices' amplifier types give the
        /// same input name for the two sources' mNrOnDev. A target that no such device lists never
        /// matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMatchingAudioSource(TTAudioSource changedAudioSource, AlbeNorInterface referenceInterface, TTSerialDevice referenceDevice, TTAudioSource targetAudioSource)
        {

            var sourceInterfaceInfo = (from input in this.DoipTable.iinterfaces.Values.OfType<InputInterface>()
                                       let avInput = input as AlbeNorInterface
                                       where avInput != null
                                       where avInput.mIRtable != null
                                       where avInput.mIRtable.mOutputs != null
                                       from output in avInput.mIRtable.mOutputs
                                       where output.mDevices.Any<TTSerialDevice>()
                                       let device = output.mDevices[0]
                                       where device.mSources.Any(x => x == targetAudioSource.GetHashCode())
                                       select new { TargetInterface = avInput, TargetDevice = device }).FirstOrDefault();

            if (sourceInterfaceInfo == null)
            {
                return false;
            }
            if (referenceDevice.mBrand != sourceInterfaceInfo.TargetDevice.mBrand)
            {
                return false;
            }
            if (!this.IsSameBrand(changedAudioSource, referenceDevice, targetAudioSource, sourceInterfaceInfo.TargetDevice))
            {
                return false;
            }
            if (!this.HasSameInputName(changedAudioSource, referenceDevice, targetAudioSource, sourceInterfaceInfo.TargetDevice))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the first output whose first device's type uses a driver allowed to share UUIDs.
        /// It returns false, with the out value null, when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetUUIDSerialType(AlbeNorInterface audioInterface, out SerialTypeAV uuidSerialType)
        {

            uuidSerialType = (from output in audioInterface.mIRtable.mOutputs
                              where output.mDevices.Any()
                              let device = output.mDevices[0]
                              let serialBrand = SerialLibrary.mSerialBrands[device.mBrand]
                              let serialType = (SerialTypeAV)serialBrand.mTypes[device.mType]
                              where serialType.mDriver.AllowedCopyUUIDOfOthers() == true
                              select serialType).FirstOrDefault<SerialTypeAV>();
            if (uuidSerialType == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// True when both devices report the same brand string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSameBrand(TTAudioSource sourceAudio, TTSerialDevice sourceDevice, TTAudioSource targetAudio, TTSerialDevice targetDevice)
        {
            if (sourceDevice.mBrand != targetDevice.mBrand)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both devices' types must be amplifiers, and both sources' numbers must appear in their
        /// inputs; otherwise the result is false. Names are compared with case-sensitive string
        /// equality, so Tuner and tuner differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasSameInputName(TTAudioSource sourceAudio, TTSerialDevice sourceDevice, TTAudioSource targetAudio, TTSerialDevice targetDevice)
        {
            SerialBrand serialBrand = SerialLibrary.mSerialBrands[sourceDevice.mBrand];
            SerialTypeAmplifier serialTypeAmplifier = (SerialTypeAV)serialBrand.mTypes[sourceDevice.mType] as SerialTypeAmplifier;
            if (serialTypeAmplifier == null)
            {
                return false;
            }
            SerialBrand serialBrand2 = SerialLibrary.mSerialBrands[targetDevice.mBrand];
            SerialTypeAmplifier serialTypeAmplifier2 = (SerialTypeAV)serialBrand.mTypes[targetDevice.mType] as SerialTypeAmplifier;
            if (serialTypeAmplifier2 == null)
            {
                return false;
            }
            string sourceName = null;
            if (!serialTypeAmplifier.GetInputs().TryGetValue(sourceAudio.mNrOnDev, out sourceName))
            {
                return false;
            }
            string targetName = null;
            if (!serialTypeAmplifier2.GetInputs().TryGetValue(targetAudio.mNrOnDev, out targetName))
            {
                return false;
            }
            if (sourceName != targetName)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes each AlbeNorInterface's start addresses from a loaded table as the lowest
        /// load among its zones and its sources; sources at 44, 41 and 42 give start 41. The
        /// GetFollowing methods then count on from that lowest address. An interface without zones
        /// or sources keeps its stored start. Every key in the interface lists must be present in
        /// the table, or the lookup fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAudioStartAddresses()
        {
            foreach (InputInterface input in this.DoipTable.iinterfaces.Values)
            {
                if (input is AlbeNorInterface)
                {
                    if (input.mAudZones.Any())
                    {
                        input.AudZoneStart = input.mAudZones.Select(x => this.DoipTable.audiozones[x.Key].Load).Min();
                    }
                    if (input.mAudSources.Any())
                    {
                        input.AudSourceStart = input.mAudSources.Select(x => this.DoipTable.Audsources[x.Key].Load).Min();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each power-FET dimmer's curve type, on every output interface, with the
        /// service's instance that has the same Id, so dimmers share the service objects. When the
        /// service has no match, the loaded object stays. The dimmer list is built before the loop
        /// assigns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCurveTypes()
        {
            foreach (TTPowerFetDimmer tTPowerFetDimmer in from output in (from outputInterface in this.DoipTable.ointerfaces
                                                                          from output in outputInterface.Value.mDimmers
                                                                          select new { outputInterface, output }
                                           into a
                                                                          let fetDimmer = a.output.Value as TTPowerFetDimmer
                                                                          select new
                                                                          {
                                                                              fetDimmer = fetDimmer
                                                                          } into a
                                                                          where a.fetDimmer != null
                                                                          where a.fetDimmer.CurveType != null
                                                                          select a.fetDimmer).ToList<TTPowerFetDimmer>() select output)
            {
                CurveType curveType = this.CurveTypeService.GetCurveType(tTPowerFetDimmer.CurveType.Id);
                if(curveType != null)
                {
                    tTPowerFetDimmer.CurveType = curveType;
                }
                
            }
        }

        /// <summary>
        /// Fills glbVar.verwarming from the heating service and glbVar.koeling from the cooling
        /// service only where they are null, using the first entry flagged IsDefault. If no entry
        /// has the flag, the field stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultSystemTypes()
        {

            if (this.m_doipTable.glbVar.verwarming == null)
            {
                this.m_doipTable.glbVar.verwarming = this.HeatingSystemTypeService.GetHeatingSystemTypes().FirstOrDefault(x => x.IsDefault);
            }

            if (this.m_doipTable.glbVar.koeling == null)
            {
                this.m_doipTable.glbVar.koeling = this.CoolingSystemTypeService.GetCoolingSystemTypes().FirstOrDefault(x => x.IsDefault);
            }

        }

        /// <summary>
        /// Replaces the destination's preset names with the source's. The destination is cleared
        /// first, so a preset the source lacks disappears, and each name is written through
        /// TrySetPresetName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyPresetNames(TTAudioSource source, TTAudioSource destination)
        {
            destination.PresetNames.Clear();
            foreach (KeyValuePair<int, string> presetName in source.PresetNames)
            {
                destination.TrySetPresetName(presetName.Key, presetName.Value);
            }
        }

        /// <summary>
        /// Copies the changed source's preset names to every other source that
        /// IsMatchingAudioSource accepts, but only when the changed source sits on a device of one
        /// of the accepted brands; a source on no device is ignored. The flag, cleared in finally
        /// even when a lookup throws, makes any call during the sync return at once, so names
        /// written into other sources do not start a sync of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncPresetNames(TTAudioSource changedAudioSource)
        {

            if (this.DoipTable == null)
            {
                return;
            }

            if (this.m_syncingPresetNames)
            {
                return;
            }
            try
            {
                this.m_syncingPresetNames = true;

                var key = changedAudioSource.GetHashCode();

                var interfceDeviceOfAudioSource = (from input in this.DoipTable.iinterfaces.Values.OfType<InputInterface>()
                                                   let avInput = input as AlbeNorInterface
                                                   where avInput != null
                                                   where avInput.mIRtable != null
                                                   where avInput.mIRtable.mOutputs != null
                                                   from output in avInput.mIRtable.mOutputs
                                                   where output.mDevices.Any<TTSerialDevice>()
                                                   let device = output.mDevices[0]
                                                   where device.mSources.Any(x => x == key)
                                                   select new { ReferenceInterface = avInput, ReferenceDevice = device }).FirstOrDefault();

                if (interfceDeviceOfAudioSource == null)
                {
                    return;
                }

                if (interfceDeviceOfAudioSource.ReferenceDevice.mBrand != "-Cyladex-" && interfceDeviceOfAudioSource.ReferenceDevice.mBrand != "-CyladexTester-" && interfceDeviceOfAudioSource.ReferenceDevice.mBrand != "-Trinnov-")
                {
                    return;
                }

                var destination = (from x in this.DoipTable.Audsources
                                   where !object.ReferenceEquals(x.Value, changedAudioSource)
                                   where this.IsMatchingAudioSource(changedAudioSource, interfceDeviceOfAudioSource.ReferenceInterface, interfceDeviceOfAudioSource.ReferenceDevice, x.Value)
                                   select x.Value).ToList();

                foreach (var destinationAudioSource in destination)
                {
                    this.CopyPresetNames(changedAudioSource, destinationAudioSource);
                }
                return;
            }
            finally
            {
                this.m_syncingPresetNames = false;
            }

        }

        /// <summary>
        /// Resolves the bus address to its interface. When that interface has an output whose
        /// driver may share UUIDs, it pushes the interface's UUID to the others that use that
        /// driver.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUUIDChanged(BusAdres busAdres)
        {

            if (this.DoipTable == null)
            {
                return;
            }
            AlbeNorInterface albeNorInterface = this.DoipTable.GetInputInterface(busAdres) as AlbeNorInterface;
            if (albeNorInterface == null)
            {
                return;
            }
            SerialTypeAV serialTypeAv = null;
            if (!this.TryGetUUIDSerialType(albeNorInterface, out serialTypeAv))
            {
                return;
            }
            this.ShareUUID(albeNorInterface, serialTypeAv);
        }

        /// <summary>
        /// Copies this interface's UUID into every other AlbeNorInterface that has an Address and
        /// any device using the same driver. The targets are collected into a list before any copy
        /// is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShareUUID(AlbeNorInterface inputInterface, SerialTypeAV inputInterfaceSerialType)
        {
            foreach (AlbeNorInterface otherInterface in (from input in this.DoipTable.iinterfaces.Values.OfType<InputInterface>()
                                                        let avInput = input as AlbeNorInterface
                                                        where avInput != null
                                                        where !object.ReferenceEquals(avInput, inputInterface)
                                                        from output in avInput.mIRtable.mOutputs
                                                        from device in output.mDevices
                                                        let serialBrand = SerialLibrary.mSerialBrands[device.mBrand]
                                                        let serialType = (SerialTypeAV)serialBrand.mTypes[device.mType]
                                                        where serialType.mDriver == inputInterfaceSerialType.mDriver
                                                        where avInput.Address != null
                                                        select avInput).ToList<AlbeNorInterface>())
            {
                otherInterface.CopyUUIDFromOtherInterface(inputInterface);
            }
        }

        /// <summary>
        /// Reacts to the static broadcast: AudSourcenames from a TTAudioSource syncs preset names,
        /// and UUID from a BusAdres shares the UUID. Other changes are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBroadcastPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AudSourcenames" && sender is TTAudioSource)
            {
                this.SyncPresetNames(sender as TTAudioSource);
                return;
            }
            if (e.PropertyName == "UUID" && sender is BusAdres)
            {
                this.OnUUIDChanged(sender as BusAdres);
            }
        }

        /// <summary>
        /// Runs on each new table assignment; a null table is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDoipTableChanged()
        {
            if (this.DoipTable == null)
            {
                return;
            }
            this.UpdateCurveTypes();
            this.SetDefaultSystemTypes();
            this.UpdateAudioStartAddresses();
        }


        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises PropertyChanged only when there are handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
            {
                return;
            }
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
