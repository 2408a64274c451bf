/*
 * Holds one device type's code table: send codes (SerialCode, found by name plus a one-based
 * zone/source number), receive codes, free-text comments and the link settings, while subclasses
 * supply the function type, setup output, code collections and Clone. The carrier type controls
 * the protocol string. IR carriers report fixed string-table entries, while RS232 and IP carriers
 * keep the assigned protocol, so CarrierType must be set before mProtocolAsString is written.
 * Codes arrive part by part through AddIRCode and AddRS232Code and are written by WriteCodes, send
 * codes first. AddPropertiesToClone copies this state into another instance, Equals compares it
 * setting by setting, and the IPPortNr setter raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.irtable.irtable.serialtype
{
    /// <summary>
    /// INotifyPropertyChanged is raised here only by the IPPortNr setter; Clone from ICloneable is
    /// left abstract for subclasses.
    /// </summary>
    public abstract class SerialType : INotifyPropertyChanged, ICloneable
    {
        public const int PROT_UNI_1 = 4;
        /// <summary>
        /// These are codes kept in the byte mBaudRate, not rates; the constructors without a baud
        /// argument store BAUD_19200, which is code 5.
        /// </summary>
        public const int BAUD_9600 = 4;
        public const int BAUD_19200 = 5;
        public const int BAUD_38400 = 6;
        public const int BAUD_57600 = 7;
        public const int BAUD_115200 = 8;

        /// <summary>
        /// Property name passed with PropertyChanged whenever the IPPortNr setter finishes a change
        /// attempt.
        /// </summary>
        public static string IPPORTNR_PROPERTY = StringTable.gJ6dloXjtM(2728);
        // The protocols of RS232 and IP types (ASCII or hex), and the one of the dedicated drivers.
        public static readonly string ASCII_PROTOCOL = StringTable.gJ6dloXjtM(1790);
        public static readonly string HEXICOM_PROTOCOL = StringTable.gJ6dloXjtM(2154);
        public static readonly string ASCIITELNET_PROTOCOL = StringTable.gJ6dloXjtM(1772);
        public static readonly string HEXTELNET_PROTOCOL = StringTable.gJ6dloXjtM(2140);
        /// <summary>
        /// IsDedicated compares against this same entry 2164, and the second constructor maps it to
        /// the IP carrier.
        /// </summary>
        public static readonly string DEDICATED_PROTOCOL = StringTable.gJ6dloXjtM(2164);
        public event Serial_Code_Written_Handler Code_Written;

        /// <summary>
        /// Send codes. GetSerialCode matches on name and zone/source number together, so one name
        /// can appear once per zone.
        /// </summary>
        public List<SerialCode> mSerialCodes;
        /// <summary>
        /// Order matters here: a receive code part without its own start entry is appended to the
        /// last element of this list.
        /// </summary>
        public List<SerialReceiveCode> mRcvCodes;

        public string mName;
        public int SequenceNr;
        private CarrierType mCarrierType;
        /// <summary>
        /// Backing value for mProtocolAsString; it is read only for RS232, IP and carriers outside
        /// the listed cases.
        /// </summary>
        private string mProtocol;
        public byte mDataFileEncoding;
        public byte mBaudRate;
        public DedicatedDriver mDriver;
        public byte mOption;
        public byte mResendCycles;
        public byte mQuerryCount;
        public byte mRecMessageCount;
        public byte mRecByteStart;
        public byte mRecByteStop;
        public bool mCyladex;
        /// <summary>
        /// Every constructor sets these to 6 and 5; the IP limits below are 32 and are reachable
        /// only through their getters.
        /// </summary>
        public int mMaxRcvCodes;
        public int mMaxQueryCodes;
        private int mMaxRcvCodesIP;
        private int mMaxQueryCodesIP;

        public List<string> mComments;

        /// <summary>
        /// Starts at 5017 in every constructor; the IPPortNr setter only accepts 1 to 65535.
        /// </summary>
        private int mIpPortNr;

        public abstract SerialFunctionType SerialFunctionType { get; }

        protected abstract IEnumerable<string> GetTypeSpecificDescriptionLines();

        public abstract void WriteSetup(StreamWriter w, string brandName, string typeName);

        public abstract object Clone();

        public abstract List<CodeCollection> GetCodeCollectionList();

        /// <summary>
        /// The setter is protected, so only constructors and subclasses change the carrier, and
        /// they must do so before assigning the protocol.
        /// </summary>
        public CarrierType CarrierType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mCarrierType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { mCarrierType = value; }
        }

        public bool UsesHumanEditableCodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only these two carriers let the protocol be chosen; the mProtocolAsString setter
                // checks this flag.
                return (CarrierType == CarrierType.RS232 || CarrierType == CarrierType.IP);
            }
        }

        public SerialOutputType SerialOutputType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Both TDS14042 infrared carriers collapse to one output type, and plain IR or any
                // carrier not listed falls to IR.
                switch (CarrierType)
                {
                    case CarrierType.IR_36_TDS14042:
                    case CarrierType.IR_455_TDS14042:
                        return SerialOutputType.IR_TDS14042;
                    case CarrierType.RS232:
                        return SerialOutputType.RS232;
                    case CarrierType.IP:
                        return SerialOutputType.IP;
                    default:
                        return SerialOutputType.IR;
                }
            }
        }

        public string mProtocolAsString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Plain IR and IR_36_TDS14042 return the same entry 2456, so the protocol string
                // alone cannot tell them apart.
                switch (CarrierType)
                {
                    case CarrierType.IR:
                        return StringTable.gJ6dloXjtM(2456);
                    case CarrierType.IR_36_TDS14042:
                        return StringTable.gJ6dloXjtM(2456);
                    case CarrierType.IR_455_TDS14042:
                        return StringTable.gJ6dloXjtM(2464);
                    case CarrierType.RS232:
                    case CarrierType.IP:
                        return mProtocol;
                    default:
                        return mProtocol;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // For infrared carriers the assignment is silently dropped, because their getter
                // returns a fixed entry instead.
                if (UsesHumanEditableCodes)
                    mProtocol = value;
            }
        }

        public bool IsHexProtocol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // These are the same entries as HEXICOM_PROTOCOL and HEXTELNET_PROTOCOL, so a
                // serial and a network hex protocol both count.
                if (mProtocolAsString == StringTable.gJ6dloXjtM(2154) || mProtocolAsString == StringTable.gJ6dloXjtM(2140))
                    return true;
                return false;
            }
        }

        public bool IsAsciiProtocol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (mProtocolAsString == StringTable.gJ6dloXjtM(1790) || mProtocolAsString == StringTable.gJ6dloXjtM(1772))
                    return true;
                return false;
            }
        }

        public string IPPortNr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mIpPortNr.ToString(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A null or non-numeric string, or one beyond int range, throws inside this try
                // and leaves the port unchanged.
                try
                {
                    int newVal = Int32.Parse(value);
                    // Returning here skips the notification, so writing the current value, such as
                    // "5017" on a new instance, raises nothing.
                    if (newVal == mIpPortNr)
                        return;
                    // Out-of-range input is ignored: "70000" or "0" keeps the old port but still
                    // reaches the notification below.
                    if (newVal > 0 && newVal <= 65535)
                        mIpPortNr = newVal;
                }
                catch (Exception)
                {}
                // Raised after any attempt that differs or fails to parse, even when mIpPortNr was
                // not changed.
                NotifyPropertyChanged(IPPORTNR_PROPERTY);
            }
        }

        /// <summary>
        /// Calling Equals on the entry rather than on the protocol means a null protocol yields
        /// false instead of throwing.
        /// </summary>
        public bool IsDedicated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StringTable.gJ6dloXjtM(2164).Equals(mProtocolAsString); }
        }

        public bool IsNuvoPX
        {
            // Each driver check requires the dedicated protocol as well, so a leftover mDriver
            // value on an ASCII or hex type gives false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsDedicated && mDriver == DedicatedDriver.NUVO_PX; }
        }

        public bool IsDenonHeos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsDedicated && mDriver == DedicatedDriver.DENON_HEOS; }
        }

        public bool IsSonos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsDedicated && mDriver == DedicatedDriver.SONOS; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxRcvCodesIP()
        {
            return mMaxRcvCodesIP;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxQueryCodesIP()
        {
            return mMaxQueryCodesIP;
        }

        /// <summary>
        /// Sets the carrier first and then picks a protocol per carrier; plain IR has no case and
        /// relies on the getter's fixed entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialType(string name, CarrierType type)
        {
            mSerialCodes = new List<SerialCode>();
            mRcvCodes = new List<SerialReceiveCode>();
            mMaxRcvCodes = 6;
            mMaxQueryCodes = 5;
            mMaxRcvCodesIP = 32;
            mMaxQueryCodesIP = 32;

            mComments = new List<string>();
            mIpPortNr = 5017;

            mName = name;
            // Must precede the switch: with the carrier still unset, the RS232 and IP protocol
            // assignments below would be dropped by the setter.
            this.CarrierType = type;

            switch (type)
            {
                case CarrierType.IR_36_TDS14042:
                    // For the TDS14042 carriers this write is discarded by the setter; the getter
                    // already yields these same entries.
                    mProtocolAsString = StringTable.gJ6dloXjtM(2456);
                    break;
                case CarrierType.IR_455_TDS14042:
                    mProtocolAsString = StringTable.gJ6dloXjtM(2464);
                    break;
                case CarrierType.RS232:
                    mProtocolAsString = StringTable.gJ6dloXjtM(1790);
                    break;
                case CarrierType.IP:
                    mProtocolAsString = StringTable.gJ6dloXjtM(1772);
                    break;
            }

            mDataFileEncoding = 4;
            // The byte code 5 is stored here; resend defaults to one cycle, and no query or
            // receive messages are counted.
            mBaudRate = BAUD_19200;
            mResendCycles = 1;
            mQuerryCount = 0;
            mRecMessageCount = 0;

            mCyladex = false;
            mRecByteStart = 0;
            mRecByteStop = 0;
        }

        /// <summary>
        /// Infers the carrier from a stored protocol string. A string matching none of the entries
        /// leaves CarrierType at its default value, and the protocol is then stored only if that
        /// value is RS232 or IP.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialType(string name, string ProtocolAsString, byte serial, byte baud, byte resend, byte querry, byte recmess, bool cyladex, byte recstart, byte recstop)
        {
            mSerialCodes = new List<SerialCode>();
            mRcvCodes = new List<SerialReceiveCode>();
            mMaxRcvCodes = 6;
            mMaxQueryCodes = 5;
            mMaxRcvCodesIP = 32;
            mMaxQueryCodesIP = 32;

            mComments = new List<string>();
            mIpPortNr = 5017;

            mName = name;

            if (ProtocolAsString == StringTable.gJ6dloXjtM(2456))
            {
                // The serial byte only separates the two carriers sharing entry 2456: 5 gives
                // plain IR, any other value gives IR_36_TDS14042.
                if (serial == 5)
                    this.CarrierType = CarrierType.IR;
                else
                    this.CarrierType = CarrierType.IR_36_TDS14042;
            }
            else if (ProtocolAsString == StringTable.gJ6dloXjtM(2464))
                this.CarrierType = CarrierType.IR_455_TDS14042;
            else if (ProtocolAsString == StringTable.gJ6dloXjtM(2154) || ProtocolAsString == StringTable.gJ6dloXjtM(1790))
                this.CarrierType = CarrierType.RS232;
            else if (ProtocolAsString == StringTable.gJ6dloXjtM(2140) || ProtocolAsString == StringTable.gJ6dloXjtM(1772)
                     || ProtocolAsString == StringTable.gJ6dloXjtM(2164))
                this.CarrierType = CarrierType.IP;

            // Runs after the carrier is chosen, so for the infrared carriers the setter drops this
            // value.
            mProtocolAsString = ProtocolAsString;
            mDataFileEncoding = 4;
            mBaudRate = baud;
            mResendCycles = resend;
            mQuerryCount = querry;
            mRecMessageCount = recmess;

            mCyladex = cyladex;
            mRecByteStart = recstart;
            mRecByteStop = recstop;
        }

        /// <summary>
        /// Always builds an IP-carrier type with a port, a dedicated driver and an option; the
        /// receive start and stop bytes come from arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialType(string modelname, string protocolasstring, string portNr, byte driver, byte option, byte querycnt,
                          byte rcvcodecnt, bool cyladex, byte[] strRecstart, byte[] strRecstop)
        {
            mSerialCodes = new List<SerialCode>();
            mRcvCodes = new List<SerialReceiveCode>();
            mMaxRcvCodes = 6;
            mMaxQueryCodes = 5;
            mMaxRcvCodesIP = 32;
            mMaxQueryCodesIP = 32;

            mComments = new List<string>();
            mIpPortNr = 5017;
            // Goes through the validating setter, so an invalid string keeps 5017 and
            // PropertyChanged can fire before any handler is attached.
            IPPortNr = portNr;
            // The byte is cast without a range check, so a value with no named DedicatedDriver
            // member is kept as is.
            mDriver = (DedicatedDriver) driver;
            mOption = option;
            // The communication defaults of the other constructors; an IP type writes none of them.
            mDataFileEncoding = 4;
            mBaudRate = BAUD_19200;
            mResendCycles = 1;

            // Set before the protocol below so that the setter accepts it.
            CarrierType = CarrierType.IP;

            mName = modelname;
            mProtocolAsString = protocolasstring;
            mQuerryCount = querycnt;
            mRecMessageCount = rcvcodecnt;
            mCyladex = cyladex;
            // Only the first byte of each array is kept; an empty array throws
            // IndexOutOfRangeException.
            mRecByteStart = strRecstart[0];
            mRecByteStop = strRecstop[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return mName;
        }

        /// <summary>
        /// Gives the same mapping as the SerialOutputType property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialOutputType GetPhysicalProtocolString()
        {
            switch (CarrierType)
            {
                case CarrierType.IR_36_TDS14042:
                case CarrierType.IR_455_TDS14042:
                    return SerialOutputType.IR_TDS14042;
                case CarrierType.RS232:
                    return SerialOutputType.RS232;
                case CarrierType.IP:
                    return SerialOutputType.IP;
                default:
                    return SerialOutputType.IR;
            }
        }

        /// <summary>
        /// Finds or creates the send code for this name and zone, then adds the byte part for the
        /// given output type and sequence number to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual SerialCode AddIRCode(SerialOutputType outputType, string name, string dispname, string device, string direction, 
            string znNr, byte[] bytes, string volgnr)
        {
            SerialCode ac = GetOrAddCode_WithNotify(name, dispname, device, znNr, false);
            ac.AddBytes(outputType, direction, volgnr, bytes, false);
            return ac;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddRS232Code(string name, string dispname, string DeviceType, string direction, string volgNr, string znNr,
            string dataencoding, string p1, string p2, string p3, string p4, string p5, string lengte, byte[] Codebytes)
        {
            // Directions equal to entry 2054 or entry 0 build send codes; every other direction is
            // treated as a receive code.
            if (direction.Equals(StringTable.gJ6dloXjtM(2054)) || direction.Equals(StringTable.gJ6dloXjtM(0)))
            {
                SerialCode ac = GetOrAddCode_WithNotify(name, dispname, DeviceType, znNr, false);
                ac.AddCodePart(direction, volgNr, dataencoding, p1, p2, p3, p4, p5, Codebytes, false);
            }
            else
            {
                // A part named with entry 576 starts a new receive code; GetSerialCode never
                // matches that name, so it stays out of the send list.
                if (name == StringTable.gJ6dloXjtM(576))
                {
                    SerialReceiveCode src = new SerialReceiveCode(name, dispname, DeviceType, volgNr, znNr, dataencoding, p1, p2, p3, p4, p5, lengte, Codebytes);
                    mRcvCodes.Add(src);
                }
                else
                {
                    try
                    {
                        // Other parts join the last receive code only if it already has parts;
                        // with an empty list the index -1 throws and the catch discards the part.
                        if (mRcvCodes[mRcvCodes.Count - 1].GetRcvCodePartCount() != 0)
                            mRcvCodes[mRcvCodes.Count - 1].AddRS232ReceiveCodePart(name, dispname, DeviceType, volgNr, 
                                znNr, dataencoding, p1, p2, p3, p4, p5, lengte, Codebytes);
                    }
                    catch (Exception)
                    {}
                }
            }
        }

        /// <summary>
        /// Returns the existing code for the name and zone, or appends a new one so later parts
        /// merge into it; no event is raised here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SerialCode GetOrAddCode_WithNotify(string codeName, string displayName, string devType, string zoneSrcNr, bool mergingCodelib)
        {
            // int.Parse is not guarded, so a non-numeric zone string throws out to the caller of
            // AddIRCode or AddRS232Code.
            SerialCode ac = GetSerialCode(codeName, int.Parse(zoneSrcNr), mergingCodelib);
            if (ac == null)
            {
                ac = new SerialCode(codeName, displayName, devType, zoneSrcNr);
                mSerialCodes.Add(ac);
            }
            return ac;
        }

        /// <summary>
        /// Looks up the send code named by entry 2474 followed by the action's integer value, for
        /// example the entry plus "3" for value 3, in zone 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCode GetOtherCodeForAction(Actions belvevikaction)
        {
            return GetSerialCode(StringTable.gJ6dloXjtM(2474) + (int) belvevikaction, 1, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCode GetSerialCode(string codename, int znSrcNr, bool zeroBased)
        {
            // Callers with zero-based numbers get shifted to the stored one-based value: zone 0
            // matches mZoneSourceNr 1.
            if (zeroBased)
                znSrcNr++;

            // Returns the first match in list order, or null; codes named with entry 576 are never
            // returned.
            foreach (SerialCode ac in mSerialCodes)
                if (ac.mName.Equals(codename) && codename != StringTable.gJ6dloXjtM(576) && ac.mZoneSourceNr == znSrcNr)
                    return ac;

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCode(SerialCode ac)
        {
            mSerialCodes.Remove(ac);
        }

        /// <summary>
        /// Removes only the part with this sequence number; the code stays in mSerialCodes even if
        /// it has no parts left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCode(SerialCode ac, int volgnr)
        {
            ac.DeleteCodePart(volgnr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetDescriptionLines(bool includeLibraryType, bool includeCodeCount, bool includeComments)
        {
            // The resource set is loaded from the assembly that defines BelvevikNames. The first
            // line names the carrier; any carrier other than RS232 or IP gets the third text.
            Assembly thisExe = Assembly.GetAssembly(typeof (BelvevikNames));
            ResourceManager rm = new ResourceManager(StringTable.gJ6dloXjtM(2488), thisExe);

            var lines = new List<string>();

            // RS232 and IP each get their own text; every other carrier, including all infrared
            // ones, shares the third.
            if (CarrierType == CarrierType.RS232)
                lines.Add(rm.GetString(StringTable.gJ6dloXjtM(2574)));
            else if (CarrierType == CarrierType.IP)
                lines.Add(rm.GetString(StringTable.gJ6dloXjtM(2600)));
            else
                lines.Add(rm.GetString(StringTable.gJ6dloXjtM(2620)));

            if (includeLibraryType)
            {
                if (mCyladex)
                    lines.Add(rm.GetString(StringTable.gJ6dloXjtM(2640)));
                else
                    lines.Add(rm.GetString(StringTable.gJ6dloXjtM(2674)));
            }

            // Counts send codes only; receive codes are not included.
            if (includeCodeCount)
                lines.Add(string.Format(rm.GetString(StringTable.gJ6dloXjtM(2704)), GetCodeCount()));

            lines.AddRange(GetTypeSpecificDescriptionLines());

            if (includeComments)
            {
                // An empty line separates the generated lines from the user comments, and it is
                // added even when there are no comments.
                lines.Add("");

                foreach (string s in mComments)
                    lines.Add(s);
            }

            return lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual List<SerialCode> GetCodesToDelete()
        {
            return new List<SerialCode>();
        }

        /// <summary>
        /// Removes the codes picked by GetCodesToDelete before writing, so they disappear from this
        /// type for good, not only from the output. The base returns the counter unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int WriteCodes(StreamWriter w, bool GiveFeedback, int counter)
        {
            foreach (var serialCode in GetCodesToDelete())
                mSerialCodes.Remove(serialCode);

            // Send codes are written before receive codes, each in list order; receive codes also
            // get the start and stop bytes.
            foreach (SerialCode ac in mSerialCodes)
                ac.WriteCode(w, mProtocolAsString, SerialOutputType);

            foreach (SerialReceiveCode src in mRcvCodes)
                src.WriteRcvCode(w, mProtocolAsString, mRecByteStart, mRecByteStop);

            return counter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCodes()
        {
            mSerialCodes.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCodeCount()
        {
            return mSerialCodes.Count;
        }

        /// <summary>
        /// Returns null only for an empty list; otherwise VolgNr is a zero-based index, and an
        /// out-of-range value throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialReceiveCode GetSerialRcvCode(int VolgNr)
        {
            if (mRcvCodes.Count == 0)
                return null;
            return mRcvCodes[VolgNr];
        }

        /// <summary>
        /// Always appends without a lookup, so it can add a second code with the same name and
        /// zone; the display name starts empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCode AddSerialCode(string name, string device, string znNr)
        {
            SerialCode ac = new SerialCode(name, "", device, znNr);
            mSerialCodes.Add(ac);
            return ac;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected SerialCodePart GetSerialCodePart(string codeName, int zoneSrcNr, int partNr, string devType)
        {
            for (int i = 0; i < mSerialCodes.Count; i++)
            {
                // zoneSrcNr is zero-based here, unlike the public lookups, and the device type
                // must match as well.
                if (mSerialCodes[i].mZoneSourceNr == (zoneSrcNr + 1) && mSerialCodes[i].mName == codeName &&
                    mSerialCodes[i].mDevType == devType)
                    return mSerialCodes[i].GetCodeForNr(partNr);
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSerialRcvCodesCount()
        {
            return mRcvCodes.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetQueryCount()
        {
            return mQuerryCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCodePart GetSerialCodePart(string code, int VolgNr)
        {
            for (int i = 0; i < mSerialCodes.Count; i++)
            {
                // Ignores zone and device type: it returns the part from the first code of that
                // name that has the sequence number.
                if (mSerialCodes[i].mName == code && mSerialCodes[i].GetCodeForNr(VolgNr) != null)
                    return mSerialCodes[i].GetCodeForNr(VolgNr);
            }

            return null;
        }

        /// <summary>
        /// Clears the target's lists first, so it works on an instance that already holds codes.
        /// Codes and receive codes are cloned one by one and the comment list is copied, so the
        /// copies share no lists with this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AddPropertiesToClone(SerialType serialType)
        {
            serialType.mComments = new List<string>(mComments);

            serialType.mSerialCodes.Clear();
            serialType.mRcvCodes.Clear();
            serialType.mBaudRate = mBaudRate;
            foreach (SerialCode sc in mSerialCodes)
                serialType.mSerialCodes.Add((SerialCode)sc.Clone());

            foreach (SerialReceiveCode src in mRcvCodes)
                serialType.mRcvCodes.Add((SerialReceiveCode)src.Clone());

            serialType.mName = mName;
            serialType.mDataFileEncoding = mDataFileEncoding;
            serialType.mQuerryCount = mQuerryCount;
            serialType.mRecMessageCount = mRecMessageCount;
            serialType.mResendCycles = mResendCycles;
            serialType.mCyladex = mCyladex;
            // The carrier is copied before the protocol so the target's setter keeps it for RS232
            // and IP.
            serialType.CarrierType = CarrierType;
            serialType.mProtocolAsString = mProtocolAsString;

            serialType.mRecByteStart = mRecByteStart;
            serialType.mRecByteStop = mRecByteStop;

            // Copied through the string setter, so the target raises PropertyChanged if its port
            // differed.
            serialType.IPPortNr = IPPortNr;
        }

        /// <summary>
        /// Any exception during the comparison, for example from a null code or comment, makes the
        /// result false instead of propagating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            try
            {
                int counter = 0;

                if (!(obj is SerialType))
                    return false;

                SerialType st = obj as SerialType;

                // Cheap count checks run first, so the element loops below see lists of equal
                // length.
                if (st.GetSerialRcvCodesCount() != GetSerialRcvCodesCount())
                    return false;

                if (st.GetQueryCount() != GetQueryCount())
                    return false;

                if (st.mSerialCodes.Count != mSerialCodes.Count)
                    return false;

                if (st.mComments.Count != mComments.Count)
                    return false;

                if (st.mProtocolAsString != mProtocolAsString)
                    return false;

                // The port is compared through its string form; mDriver, mOption and CarrierType
                // are not part of the comparison.
                if (st.mDataFileEncoding != mDataFileEncoding || st.mBaudRate != mBaudRate
                    || st.mResendCycles != mResendCycles || st.mQuerryCount != mQuerryCount
                    || st.mRecMessageCount != mRecMessageCount || st.mCyladex != mCyladex
                    || st.mRecByteStart != mRecByteStart || st.mRecByteStop != mRecByteStop || st.IPPortNr != IPPortNr)
                    return false;

                for (counter = 0; counter < mComments.Count; counter++)
                {
                    if (!st.mComments[counter].Equals(mComments[counter]))
                        return false;
                }

                counter = 0;
                // Receive codes must match position by position, since their order matters.
                foreach (SerialReceiveCode st_src in st.mRcvCodes)
                {
                    if (!st_src.Equals(mRcvCodes[counter]))
                        return false;
                    counter++;
                }

                SerialCode this_sc = null;
                SerialCode other_sc = null;
                // Send codes may be in any order: each one is looked up in the other object by
                // name and one-based zone. A missing code gives null, which this code's Equals is
                // asked to compare.
                for (counter = 0; counter < mSerialCodes.Count; counter++)
                {
                    this_sc = mSerialCodes[counter];
                    other_sc = st.GetSerialCode(this_sc.mName, this_sc.mZoneSourceNr, false);
                    if (!this_sc.Equals(other_sc))
                        return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Encoding.ASCII turns a start byte above 127 into '?'.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStartOfCodeAsString()
        {
            return Encoding.ASCII.GetString(new byte[] { mRecByteStart });
        }

        /// <summary>
        /// The base class applies the name but returns false; subclasses can override both the
        /// effect and the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SetDisplayNameForCode(SerialCode code, string displayName)
        {
            //return false : does not support changing display names from IRTable GUI
            code.SetDisplayName(displayName);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetDefaultDisplayNameForCode(SerialCode code)
        {
            return "";
        }

        /// <summary>
        /// Numeric form of the same port that IPPortNr exposes as a string.
        /// </summary>
        public int IpPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mIpPortNr; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Feedback codes follow the editable carriers: only RS232 and IP return true unless a
        /// subclass overrides this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SupportsFeedBackCodes()
        {
            var carrierType = CarrierType;
            switch (carrierType)
            {
                case CarrierType.RS232:
                case CarrierType.IP:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the AV function type supports coupled codes; HVAC and any other type return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SupportsCoupledCodes()
        {
            switch (SerialFunctionType)
            {
                case SerialFunctionType.AV:
                    return true;
                case SerialFunctionType.HVAC:
                    return false;
                default:
                    return false;
            }
        }
    }
}
