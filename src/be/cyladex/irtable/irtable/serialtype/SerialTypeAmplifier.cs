/*
 * Describes an amplifier device with numbered zones, inputs and internal sources, layered on
 * SerialTypeAV. The constructors and SetCounts set the zone and source counts and rebuild the zone
 * list and the internal-source map from them. AddIRCode and AddRS232Code then extend those lists
 * and the input map from each code's name and zone number before handing the code to the base
 * class. The source-control byte sets the flag stored for each internal source and which action
 * lists are offered. The remaining members map actions to stored codes per zone and turn the
 * counts and flags into setup-file text, RS232 setup bytes, descriptions and per-zone code
 * collections.
 */
#region using 

using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;
using System.Linq;
using System;
using System.Runtime.CompilerServices;

#endregion

namespace be.cyladex.irtable.irtable.serialtype
{
    public class SerialTypeAmplifier : SerialTypeAV
    {
        /// <summary>
        /// Link setting kept as a raw byte and written unchanged into the communication setup
        /// string and at byte 2 of the RS232 setup code.
        /// </summary>
        public byte mUseLink;
        /// <summary>
        /// All-off setting: written into the setup string and at byte 3 of the RS232 setup code,
        /// and when nonzero each zone collection also offers the ALLOFF action.
        /// </summary>
        public byte mAllOff;

        /// <summary>
        /// Number of zones; UpdateZoneCodes rebuilds mAmplifiers as 1..mZoneCount from it, and
        /// codes for higher zone numbers are listed for deletion.
        /// </summary>
        public byte mZoneCount;
        public byte mInternalSourceCount;
        /// <summary>
        /// Nonzero means the amplifier switches the sources itself; it is read only through
        /// AmplifierControlsSources and GetSourceControl, so any nonzero value counts as on.
        /// </summary>
        private byte mSourceControl;

        /// <summary>
        /// Zone numbers known for this device, normally 1..mZoneCount, plus any zone numbers taken
        /// from added Amplifier codes.
        /// </summary>
        public List<Int32> mAmplifiers;
        /// <summary>
        /// Input number to display name, filled from code names and updated when an input code is
        /// renamed.
        /// </summary>
        private SortedList<Int32, string> mInputs;
        /// <summary>
        /// Internal source number to a flag that is true only when the amplifier controlled the
        /// sources when the entry was added.
        /// </summary>
        public SortedList<Int32, bool> mInternalSources;

        /// <summary>
        /// Schakelt de versterker zelf welke source is. Als TRUE wordt ingesteld, wordt ook 
        /// het aantal beschikbare internesources gelijkgezet met 8.
        /// </summary>
        public bool AmplifierControlsSources
        {
            // Any nonzero source-control byte reads as true, so a value of 2 from the constructor
            // also counts as on.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (mSourceControl > 0)
                {
                    return true;
                }
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the current value again does nothing, so the internal-source map is
                // rebuilt only on a real change.
                if (AmplifierControlsSources != value)
                {
                    if (value)
                    {
                        // Switching on forces the source count to 8, so the rebuild below yields
                        // sources 1 to 8 all flagged true; switching off keeps the count and only
                        // resets every flag to false.
                        mInternalSourceCount = 8;
                        mSourceControl = 1;
                    }
                    else
                    {
                        mSourceControl = 0;
                    }
                    // The rebuild clears the map first, so entries added earlier from code names
                    // or zone numbers are lost if they lie above the count.
                    UpdateInternalSources();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortedList<Int32, string> GetInputs()
        {
            // Returns the live list, so changes made by the caller show up in this device.
            return mInputs;
        }

        /// <summary>
        /// Starts with one zone (number 1), no internal sources because the source count stays 0,
        /// and source control off; Clone relies on this and clears the lists before copying.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAmplifier(string name, CarrierType type)
            : base(name, type)
        {
            // Initialize inputs
            mAmplifiers = new List<int>();
            mInputs = new SortedList<Int32, string>();
            mInternalSources = new SortedList<Int32, bool>();
            mSourceControl = 0;
            mAmplifiers.Add(1);
            mZoneCount = 1;
            mUseLink = 0;
            mAllOff = 0;
        }

        /// <summary>
        /// Constructor met initiele values ingesteld
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAmplifier(string name, string protocolAsString, byte serial, byte baud, byte links, byte alloff,
            byte resend, byte zoneCount, byte sourceCount, byte sourceControl, byte queryCount, byte receiveCodeCount, bool cyladex, byte recstart, byte recstop)
            : base(name, protocolAsString, serial, baud, resend, queryCount, receiveCodeCount, cyladex, recstart, recstop)
        {
            // Initialize inputs
            mAmplifiers = new List<int>();
            mInputs = new SortedList<Int32, string>();
            mInternalSources = new SortedList<Int32, bool>();
            mZoneCount = zoneCount;
            mInternalSourceCount = sourceCount;
            // Zones are numbered from 1, e.g. zoneCount 3 gives mAmplifiers = [1, 2, 3]; a
            // zoneCount of 0 leaves the list empty.
            for (int i = 1; i <= zoneCount; i++)
            {
                mAmplifiers.Add(i);
            }
            mSourceControl = sourceControl;
            mUseLink = links;
            mAllOff = alloff;
            // Needs mSourceControl set first, because each new entry takes its flag from
            // AmplifierControlsSources.
            UpdateInternalSources();
        }

        /// <summary>
        /// Constructor met initiele values ingesteld
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialTypeAmplifier(string name, string protocolAsString, string portNr, byte driver, byte option, byte zoneCount, byte sourceCount, byte sourceControl, byte queryCount, byte receiveCodeCount, bool cyladex, byte[] strRecstart, byte[] strRecstop)
            : base(name, protocolAsString, portNr, driver, option, queryCount, receiveCodeCount, cyladex, strRecstart, strRecstop)
        {
            // Initialize inputs
            mAmplifiers = new List<int>();
            mInputs = new SortedList<Int32, string>();
            mInternalSources = new SortedList<Int32, bool>();
            mZoneCount = zoneCount;
            mInternalSourceCount = sourceCount;
            mSourceControl = sourceControl;
            // Same 1-based zone numbering as the other constructor; this one leaves the link and
            // all-off bytes at their default of 0.
            for (int i = 1; i <= mZoneCount; i++)
            {
                mAmplifiers.Add(i);
            }

            UpdateInternalSources();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateInternalSources()
        {
            // Rebuilds from scratch: keys run from 1 to mInternalSourceCount, e.g. a count of 3
            // with source control on gives {1: true, 2: true, 3: true}, and a count of 0 leaves
            // the map empty.
            mInternalSources.Clear();
            for (int i = 0; i < mInternalSourceCount; i++)
            {
                mInternalSources.Add(i + 1, AmplifierControlsSources);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
        {
            // Only the zone and source counts are used; otherCount is ignored, and both lists are
            // rebuilt, which drops any extra entries added from codes.
            mZoneCount = ampCount;
            mInternalSourceCount = sourceCount;
            UpdateZoneCodes();
            UpdateInternalSources();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateZoneCodes()
        {
            // Clears and refills as 1..mZoneCount, so zone numbers picked up earlier by
            // UpdateZoneList above the count are lost.
            mAmplifiers.Clear();
            for (int i = 0; i < mZoneCount; i++)
            {
                mAmplifiers.Add(i + 1);
            }
        }

        /// <summary>
        /// Records input and zone information from the code before the base class stores it, so the
        /// lists are up to date when the code is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override SerialCode AddIRCode(SerialOutputType outputType, string name, string dispname, string device, string direction,
            string devNr, byte[] bytes, string volgnr)
        {
            // namen die beginnen met SOURCE...
            if (name.StartsWith(Constants.NAME_INPUT_START))
            {
                // Input codes voor inputs opsporen en toevoegen aan de lijst van inputs
                UpdateChannelList(name, dispname);
            }

            // zone toevoegen indien zonenr meegegeven
            if (!devNr.Equals(""))
            {
                // An empty device number means the code belongs to no zone, so zone bookkeeping is
                // skipped.
                UpdateZoneList(devNr, device);
            }
            return base.AddIRCode(outputType, name, dispname, device, direction, devNr, bytes, volgnr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void AddRS232Code(string name, string dispname, string DeviceType, string direction, string volgNr,
            string znNr, string dataencoding, string p1, string p2, string p3, string p4, string p5, string lengte, byte[] Codebytes)
        {
            // namen die beginnen met SOURCE...
            if (name.StartsWith(Constants.NAME_INPUT_START))
            {
                // Input codes voor inputs opsporen en toevoegen aan de lijst van inputs
                UpdateChannelList(name, dispname);
            }

            // zone toevoegen indien nodig
            if (direction.Equals(ProtocolDirection.OUTPUT) && !znNr.Equals(""))
            {
                // Only output codes with a zone number add zones or sources; received codes with a
                // zone number are stored without touching the lists.
                UpdateZoneList(znNr, DeviceType);
            }
            base.AddRS232Code(name, dispname, DeviceType, direction, volgNr, znNr, dataencoding, p1, p2, p3, p4, p5, lengte, Codebytes);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateChannelList(string name, string dispName)
        {
            try
            {
                // The input number is the text of the name from index 10 on; a name whose tail is
                // not an integer throws FormatException, which is caught below so the code is
                // still added without an input entry.
                if (!mInputs.Keys.Contains(int.Parse(name.Substring(10))))
                {
                    mInputs.Add(int.Parse(name.Substring(10)), dispName);
                    // Boolean value in internal source list setten
                    int nr = int.Parse(name.Substring(10));
                    // An input number that already has an internal-source entry keeps its existing
                    // flag; a new one gets the current source-control state.
                    if (!mInternalSources.ContainsKey(nr))
                    {
                        if (AmplifierControlsSources)
                        {
                            mInternalSources.Add(nr, true);
                        }
                        else
                        {
                            mInternalSources.Add(nr, false);
                        }
                    }
                }
            }
            catch (FormatException)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateZoneList(string zone, string type)
        {
            try
            {
                // A zone text that is not a number is ignored through the FormatException handler,
                // and the code is still added by the caller.
                int zn = int.Parse(zone);
                // Amplifier codes add their zone number once; GenericAudioSource codes add a new
                // internal source flagged false; codes of other device types leave both lists
                // unchanged. Neither count field changes here.
                if (type.Equals(DeviceTypeNames.Amplifier))
                {
                    if (!mAmplifiers.Contains(zn))
                    {
                        mAmplifiers.Add(zn);
                    }
                }
                else if (type.Equals(DeviceTypeNames.GenericAudioSource) && !mInternalSources.Keys.Contains(zn))
                {
                    mInternalSources.Add(zn, false);
                }
            }
            catch (FormatException)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerialCode GetZoneCodeFor(Actions functie, int zonenr, bool zeroBased)
        {
            SerialCode sc = null;
            // A device with zero zones has no zone codes, so every action returns null.
            if (mZoneCount > 0)
            {
                switch (functie)
                {
                    case Actions.ALLOFF:
                    case Actions.POLLALLSTATUS:
                    case Actions.ZONE_POLLALLNAME:
                    case Actions.ZONE_POLLALLSTATUS:
                    case Actions.ZONE_POLLCLASS:
                    case Actions.ZONE_POLLCLASSNAME:
                    case Actions.ZONE_POLLNAME:
                    case Actions.ZONE_POLLSTATUS:

                        // Polling and all-off actions have no per-zone code here and fall through
                        // to the null return.
                        break;

                    case Actions.MUTE:
                        // Each single-code action looks up its code name for the given zone; the
                        // zeroBased flag is passed on unchanged to GetSerialCode.
                        sc = GetSerialCode(Constants.CODENAME_MUTE, zonenr, zeroBased);
                        return sc;

                    case Actions.VOLUMEDOWN:
                        sc = GetSerialCode(Constants.CODENAME_VOLUMEDOWN, zonenr, zeroBased);
                        return sc;

                    case Actions.VOLUMEUP:
                        sc = GetSerialCode(Constants.CODENAME_VOLUMEUP, zonenr, zeroBased);
                        return sc;


                    case Actions.BALANCE_LEFT:
                        sc = GetSerialCode(Constants.CODENAME_BALANCE_LEFT, zonenr, zeroBased);
                        return sc;

                    case Actions.BALANCE_RIGHT:
                        sc = GetSerialCode(Constants.CODENAME_BALANCE_RIGHT, zonenr, zeroBased);
                        return sc;

                    case Actions.POWER:
                        sc = GetSerialCode(Constants.CODENAME_AMPLIFIER_POWER, zonenr, zeroBased);
                        return sc;

                    case Actions.BASS_UP:
                        sc = GetSerialCode(Constants.CODENAME_AMPLIFIER_BASS_PLUS, zonenr, zeroBased);
                        return sc;

                    case Actions.BASS_DOWN:
                        sc = GetSerialCode(Constants.CODENAME_AMPLIFIER_BASS_MIN, zonenr, zeroBased);
                        return sc;

                    case Actions.TIMBRE_UP:
                        sc = GetSerialCode(Constants.CODENAME_AMPLIFIER_TREBLE_PLUS, zonenr, zeroBased);
                        return sc;

                    case Actions.TIMBRE_DOWN:
                        sc = GetSerialCode(Constants.CODENAME_AMPLIFIER_TREBLE_MIN, zonenr, zeroBased);
                        return sc;

                    case Actions.PARTY_MODE:
                        sc = GetSerialCode(Constants.CODENAME_PARTY_MODE, zonenr, zeroBased);
                        return sc;

                    case Actions.INPUT:
                        // Tries video, then audio, then mixed status codes and returns the first
                        // that exists, or null if none are defined for the zone.
                        sc = GetSerialCode(Constants.CODENAME_VIDEO_STATUS, zonenr, zeroBased);
                        if (sc == null)
                        {
                            sc = GetSerialCode(Constants.CODENAME_AUDIO_STATUS, zonenr, zeroBased);
                        }
                        if (sc == null)
                        {
                            sc = GetSerialCode(Constants.CODENAME_MIXED_STATUS, zonenr, zeroBased);
                        }
                        return sc;

                    case Actions.ZONE_POLLSOURCE:
                        // Same video, audio, mixed fallback order as INPUT, but with the
                        // poll-status code names.
                        sc = GetSerialCode(Constants.CODENAME_VIDEO_POLLSTATUS, zonenr, zeroBased);
                        if (sc == null)
                        {
                            sc = GetSerialCode(Constants.CODENAME_AUDIO_POLLSTATUS, zonenr, zeroBased);
                        }
                        if (sc == null)
                        {
                            sc = GetSerialCode(Constants.CODENAME_MIXED_POLLSTATUS, zonenr, zeroBased);
                        }
                        return sc;

                    case Actions.AMP_POLLWHATSON:
                        // Tries the numbered code names with suffixes 0 to 100 in order and
                        // returns the first found; e.g. if only suffix 5 exists, 0 to 4 miss and
                        // suffix 5 is returned. This range matches the 101 names added per zone in
                        // GetCodeCollectionList.
                        for (int i = 0; i <= 100; i++)
                        {
                            sc = GetSerialCode(Constants.CODENAME_POLLWHATSON + i, zonenr, zeroBased);
                            if (sc != null)
                            {
                                return sc;
                            }
                        }
                        // No numbered poll code found for the zone, so the result is null.
                        break;

                    case Actions.AMP_PLAYER:
                        sc = GetSerialCode(Constants.CODENAME_SONOS_PLAYER, zonenr, zeroBased);
                        return sc;
                }
            }
            // Also reached for actions not listed in the switch.
            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override SerialCode GetSourceCodeForAction(Actions belvevikaction, int sourceNr, bool zeroBased)
        {
            // A device without internal sources has no source codes to offer, so the lookup is
            // skipped and null is returned.
            if (mInternalSources.Count > 0)
            {
                return GetCodeForSourceAction(belvevikaction, sourceNr, zeroBased);
            }
            return null;
        }


        #region informatie voor construectie van de setupfile

        //Device type
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetDeviceType()
        {
            return DeviceTypeNames.Amplifier;
        }

        //Uart setup
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetSetupStringCounts()
        {
            if (CarrierType == CarrierType.IP)
            {
                // Joins zone count, source count and source control; only the separator before the
                // source control differs between IP and other carriers. For example 4 zones, 6
                // sources and control on give 4, 6 and 1 as the three fields.
                return mZoneCount + SETUPFILE_DELIM + mInternalSourceCount + SETUPFILE_IP_DELIM + mSourceControl;
            }
            else
            {
                return mZoneCount + SETUPFILE_DELIM + mInternalSourceCount + SETUPFILE_OTHER_DELIM + mSourceControl;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetSetupStringCommunication()
        {
            switch (CarrierType)
            {
                case CarrierType.IR_36_TDS14042:
                case CarrierType.IR_455_TDS14042:
                case CarrierType.RS232:
                    // For the two IR carriers and RS232 this builds six fields: the fixed value 4,
                    // baud rate, link, all-off, resend cycles and a fixed 0; other carriers use
                    // the base string.
                    return 4 + SETUPFILE_DELIM + mBaudRate + SETUPFILE_DELIM + mUseLink
                        + SETUPFILE_DELIM + mAllOff
                        + SETUPFILE_DELIM + mResendCycles
                        + SETUPFILE_DELIM + 0;
                default:
                    return base.GetSetupStringCommunication();
            }
        }

        //Welke codes moeten we verwijderen uit de setupfile
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override List<SerialCode> GetCodesToDelete()
        {
            // Lists stored codes whose zone or source number lies above the configured count, e.g.
            // after reducing zones from 4 to 2 the Amplifier codes for zones 3 and 4 are returned;
            // a number equal to the count is kept.
            List<SerialCode> lijst = new List<SerialCode>();
            foreach (SerialCode sc in mSerialCodes)
            {
                //Zones
                if (sc.mDevType == DeviceTypeNames.Amplifier && (sc.mZoneSourceNr > mZoneCount))
                {
                    lijst.Add(sc);
                }
                //Bronnen
                else if (sc.mDevType == DeviceTypeNames.GenericAudioSource && (sc.mZoneSourceNr > mInternalSourceCount))
                {
                    lijst.Add(sc);
                }
            }
            return lijst;
        }

        #endregion



        // KLONEN EN EQUALS //////////////////////////////////////////////////////////////////////////////////


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object Clone()
        {
            // The new device gets one default zone from the constructor, so its lists are cleared
            // below before this device's entries are copied.
            SerialTypeAmplifier newDevice = new SerialTypeAmplifier(mName, this.CarrierType);
            //eigenschappen seriele code kopieren
            base.AddPropertiesToClone(newDevice);

            //Eigenschappen Amplifier kopieren
            newDevice.mAmplifiers.Clear();
            newDevice.mInternalSources.Clear();
            newDevice.mInputs.Clear();
            newDevice.mAllOff = mAllOff;
            // Entries are copied into the clone's own lists, so later changes to one device's
            // lists do not show in the other.
            foreach (Int32 i in mAmplifiers)
            {
                newDevice.mAmplifiers.Add(i);
            }
            foreach (KeyValuePair<int, string> pair in mInputs)
            {
                newDevice.mInputs.Add(pair.Key, pair.Value);
            }
            newDevice.mSourceControl = mSourceControl;
            foreach (KeyValuePair<int, bool> pair in mInternalSources)
            {
                newDevice.mInternalSources.Add(pair.Key, pair.Value);
            }
            newDevice.mUseLink = mUseLink;
            newDevice.mZoneCount = mZoneCount;
            newDevice.mInternalSourceCount = mInternalSourceCount;
            return newDevice;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean Equals(Object obj)
        {
            //Equals vergelijkt de eigenschappen van de Setuphandler, niet de setuphandlers van de seriele codes op zich. Daarvoor moeten we 
            //Alle seleiel codes met elkaar vergelijken.

            try
            {
                // Returns false for null or any other type before the cast.
                if (!(obj is SerialTypeAmplifier))
                {
                    return false;
                }
                SerialTypeAmplifier x = (SerialTypeAmplifier)obj;
                // Only the five setting bytes are compared here; the zone list, input map and
                // internal-source map are not part of the comparison, and the rest is left to the
                // base class.
                if (x.mUseLink != mUseLink
                    || x.mAllOff != mAllOff
                    || x.mZoneCount != mZoneCount
                    || x.mInternalSourceCount != mInternalSourceCount
                    || x.mSourceControl != mSourceControl)
                {
                    return false;
                }
                return base.Equals(obj);
            }
            catch (Exception)
            {
                // Any exception while comparing is reported as not equal instead of being thrown.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean SetDisplayNameForCode(SerialCode code, string displayName)
        {
            Boolean ret = false;
            // The base result is not used; this method returns true only when another stored code
            // was renamed below.
            base.SetDisplayNameForCode(code, displayName);
            // The display name is shared only for Amplifier codes: every other stored code with
            // the same name gets it too.
            if (code.mDevType == DeviceTypeNames.Amplifier)
            {
                foreach (SerialCode sc in mSerialCodes)
                {
                    if (!ReferenceEquals(sc, code))
                    {
                        if (sc.mName.Equals(code.mName))
                        {
                            sc.SetDisplayName(displayName);
                            ret = true;
                        }
                    }
                }
                // For input codes, each digit 1 to 8 found anywhere in the name updates that
                // input's entry; a name containing both 1 and 2 updates inputs 1 and 2.
                if (code.mName.StartsWith(Constants.NAME_INPUT_START))
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        if (code.mName.Contains("" + i))
                        {
                            if (!mInputs.ContainsKey(i))
                            {
                                mInputs.Add(i, displayName);
                            }
                            else
                            {
                                mInputs[i] = displayName;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDefaultDisplayNameForCode(SerialCode code)
        {
            if (code.mName.StartsWith(Constants.NAME_INPUT_START))
            {
                foreach (SerialCode sc in mSerialCodes)
                {
                    // A non-blank display name already given to another code with the same name is
                    // preferred, so codes for the same input show the same name.
                    if ((!ReferenceEquals(sc, code)) && (sc.mName.Equals(code.mName)) && (sc.DispName != null && !sc.DispName.Trim().Equals("")))
                    {
                        return sc.DispName;
                    }
                }
                // Falls back to INPUT plus the lowest digit 1 to 8 found in the name, e.g. a name
                // containing 2 and 5 yields INPUT + 2; names with none of those digits go to the
                // base default.
                for (int i = 1; i <= 8; i++)
                {
                    if (code.mName.Contains("" + i))
                    {
                        return Constants.INPUT + i;
                    }
                }
            }
            return base.GetDefaultDisplayNameForCode(code);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZoneLinkType GetLinkType()
        {
            // The three device-specific flags are checked first in this order and win over the
            // zone count; only then does more than one zone give MULTI_ZONE.
            if (IsNuvoPX)
            {
                return ZoneLinkType.NUVO_PX;
            }
            else if (IsDenonHeos)
            {
                return ZoneLinkType.DENON_HEOS;
            }
            else if (IsSonos)
            {
                return ZoneLinkType.SONOS;
            }
            else if (mZoneCount > 1)
            {
                return ZoneLinkType.MULTI_ZONE;
            }
            else
            {
                return ZoneLinkType.NONE;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte GetSourceControl()
        {
            return mSourceControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IEnumerable<string> GetTypeSpecificDescriptionLines()
        {
            // Text comes from the BelvevikNames resources; the internal-source line is added only
            // when sources are not amplifier-controlled and the count is above 0.
            ResourceManager res = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            List<string> list = new List<string>();
            if (AmplifierControlsSources)
            {
                list.Add(res.GetString("AMP_CONTROLS_SOURCES"));
            }
            else
            {
                list.Add(res.GetString("SOURCE_CONTROLS_AMP"));
            }
            list.Add(string.Format(res.GetString("NR_AMP_ZONES"), mZoneCount));
            // The input count is the number of entries in mInputs, not mInternalSourceCount.
            list.Add(string.Format(res.GetString("NR_INPUTS"), GetInputs().Count));
            if (!AmplifierControlsSources)
            {
                if (mInternalSourceCount > 0)
                {
                    list.Add(string.Format(res.GetString("NR_INT_SOURCES"), mInternalSourceCount));
                }
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetCodeCountForPollingCode()
        {
            // One polling code per zone.
            return mZoneCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ByteCode GetRS232SetupCode()
        {
            // Starts from the base setup code and overwrites bytes 2, 3, 6 and 7 with link,
            // all-off, zone count and source control, so the base code must hold at least 8 bytes.
            ByteCode rsC = base.GetRS232SetupCode();
            rsC.Code[2] = mUseLink;
            rsC.Code[3] = mAllOff;
            rsC.Code[6] = mZoneCount;
            rsC.Code[7] = GetSourceControl();
            return rsC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<CodeCollection> GetCodeCollectionList()
        {
            ResourceManager res = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            List<CodeCollection> list = new List<CodeCollection>();
            // One collection per zone numbered from 1, e.g. 3 zones give collections 1, 2 and 3,
            // each with the amplifier actions for the current source-control state.
            for (int i = 1; i <= mZoneCount; i++)
            {
                CodeCollection col = new CodeCollection(string.Format(res.GetString("ZONE_CODECOLLECTIONAMPLIFIER"), i), i);
                list.Add(col);
                if (mAllOff != 0)
                {
                    col.AddCodeDescription(Actions.ALLOFF.ToString(), DeviceTypeNames.Amplifier);
                }
                foreach (string s in SerialLibrary.GetAmplifierActions(AmplifierControlsSources).Values)
                {
                    col.AddCodeDescription(s, DeviceTypeNames.Amplifier);
                }
                if (CarrierType == CarrierType.IP)
                {
                    // IP devices also list the numbered poll names 0 to 100, the same range
                    // GetZoneCodeFor searches.
                    for (int n = 0; n <= 100; n++)
                    {
                        col.AddCodeDescription(Constants.CODENAME_POLLWHATSON + n, DeviceTypeNames.Amplifier);
                    }
                }
            }
            // Source collections are added only when the sources are not switched by the
            // amplifier, one set for each internal source in the count.
            if (!AmplifierControlsSources)
            {
                list.AddRange(GetSourceCodeCollectionList(mInternalSourceCount));
            }
            return list;
        }
    }
}
