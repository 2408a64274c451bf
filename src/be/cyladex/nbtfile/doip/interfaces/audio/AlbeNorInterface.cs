/*
 * Describes audio input interfaces whose zones, sources and other devices are driven through the
 * serial outputs of an IR table, with Kind choosing between CONFORTO_AV and CONFORTO_IR behaviour.
 * Counts and start offsets are set through base-class hooks. The output methods walk
 * mIRtable.mOutputs and their devices to find which output, brand and type serve each zone, source
 * or other-device key. WriteTableEntries writes those findings beside the table's records, and
 * PrintButtons prints the same mapping per output. GetOptionLine gives an address line only for
 * the IP kind.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using System.Resources;
using System.Drawing;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.interfaces.audio
{
    public class AlbeNorInterface : InputInterface
    {
        /// <summary>
        /// Hold the offsets last handed to SetStartOffsets_Internal.
        /// </summary>
        public int OldAudioZoneStart { get; set; }
        public int OldAudioSourceStart { get; set; }
        public int OldAudioOtherStart { get; set; }

        /// <summary>
        /// Zone count used by InitializeCounts. IR_Cookie_AV declares its own static of the same
        /// name, which hides this one rather than changing it.
        /// </summary>
        public static int InterfAudZoneCount = 24;

        internal AlbeNorInterface(int kind, bool fillDefaults) : base(kind, fillDefaults) 
        {
        }

        protected override void InitializeCounts()
        {
            mAudZoneCount = InterfAudZoneCount;
            mAudSourceCount = 16;
            // Only CONFORTO_AV sets an other-device count here; for other kinds mOtherCount keeps
            // whatever value it already had.
            if (Kind == Interfaces.CONFORTO_AV)
            {
                mOtherCount = 5;
            }
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            OldAudioZoneStart = offsets.AudZoneStart;
            OldAudioSourceStart = offsets.AudSourceStart;
            OldAudioOtherStart = offsets.OtherStart;
        }
        /// <summary>
        /// Reads the port from the serial type of the first device on output 0. A null table skips
        /// the lookup. Any exception, such as an empty output or device list, is swallowed, so the
        /// address keeps its current port.
        /// </summary>
        internal void SetIpPortFromSerialType()
        {
            try
            {
                if(mIRtable != null)
                    Address.SetIpPort(SerialLibrary.GetSerialTypeForDevice(mIRtable.mOutputs[0].mDevices[0]).IPPortNr);
            }
            catch (System.Exception)
            {
            }
        }
        public override bool IsAlbeNorInterface()
        {
            return true;
        }
        /// <summary>
        /// Every device of every output goes into backupList, and for CONFORTO_IR each device also
        /// goes into centralUnitList. A null IR table adds nothing.
        /// </summary>
        internal override void CollectSerialDevices(SortedList<string, List<string>> backupList, SortedList<string, List<string>> centralUnitList)
        {
            if (mIRtable != null)
            {
                foreach (SerialOutput output in mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice dev in output.mDevices)
                    {
                        AddSerialDeviceToList(dev, backupList);
                        if(Kind == Interfaces.CONFORTO_IR)
                            AddSerialDeviceToList(dev, centralUnitList);
                    }
                }
            }
        }
        /// <summary>
        /// Only CONFORTO_IR counts as an IP interface, which decides in GetOptionLine whether an
        /// address line is written.
        /// </summary>
        public override bool IsIPInterface()
        {
            if (Kind == Interfaces.CONFORTO_IR)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes one record for each zone, source and other-device key this interface holds. For
        /// each key it scans the outputs in order and takes the first device that references the
        /// key. outputIndex is that output's position in mOutputs, or -1 with an empty brand and
        /// type when no device matches.
        /// </summary>
        internal override void WriteTableEntries(NbtStreamWriter stwr, DoipTable tabel)
        {
            foreach (int zonekey in mAudZones.Keys)
            {
                bool foundDev = false;
                int outputIndex = -1;
                string brand = ""; string type = "";
                foreach (SerialOutput so in mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice dev in so.mDevices)
                    {
                        if (dev.mZones.Contains(zonekey))
                        {
                            outputIndex = mIRtable.mOutputs.IndexOf(so);
                            brand = dev.mBrand;
                            type = dev.mType;
                            foundDev = true;
                            break;
                        }
                    }
                    // Stops the outer scan too, so the first matching device across all outputs
                    // wins.
                    if (foundDev)
                        break;
                }
                TTAudioZone zone = tabel.audiozones[zonekey];
                string inppart = "";
                // Builds three comma-separated values per input, ending in a trailing comma. An
                // available input with a source number above 0 gives the source's Load, True and
                // its Centrale. Any other input gives its raw number, its availability and -1, so
                // an unavailable input 3 gives "3,False,-1,".
                for (int i = 0; i < zone.mInputs.Length; i++)
                {
                    if (zone.mInputs[i].mAvailable && zone.mInputs[i].mNr > 0)
                    {
                        // The source is looked up in the shared DoipTableManager table, not in
                        // tabel, by a key built from the input's central number and source number.
                        TTAudioSource sour = DoipTableManager.Instance.DoipTable.Audsources[TTAudioSource.GenerateLookUpKey((byte)zone.mInputs[i].mCentralNr, zone.mInputs[i].mNr)];
                        inppart += sour.Load + "," + zone.mInputs[i].mAvailable + "," + sour.Centrale + ",";
                    }
                    else
                        inppart += zone.mInputs[i].mNr + "," + zone.mInputs[i].mAvailable + ",-1,";
                }
                // The zone record is followed by an ops= line that holds the input values built
                // above.
                stwr.Simple("AudioZone_", mAudZones[zonekey], 31,
                    zone.Load, zone.Name, zone.mKind, zone.mParam, brand, type, outputIndex, zone.Centrale);
                stwr.WriteLine("ops=" + inppart);
            }
            foreach (int sourkey in mAudSources.Keys)
            {
                bool foundDev = false;
                int outputIndex = -1;
                string brand = ""; string type = "";
                foreach (SerialOutput so in mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice dev in so.mDevices)
                    {
                        if (dev.mSources.Contains(sourkey))
                        {
                            outputIndex = mIRtable.mOutputs.IndexOf(so);
                            brand = dev.mBrand;
                            type = dev.mType;
                            foundDev = true;
                            break;
                        }
                    }
                    if (foundDev)
                        break;
                }

                {
                    TTAudioSource sour = tabel.Audsources[sourkey];
                    stwr.Simple("AudioSourc_", mAudSources[sourkey], 119,
                        sour.Load, sour.Name, brand, type, outputIndex, sour.mControlled, sour.mInternal, sour.mNrOnDev, sour.Centrale);
                    {
                        // The preset line holds the label "Preset" followed by the real names of
                        // presets 0 to 9, eleven strings in all.
                        List<string> presetNames = new List<string>();
                        presetNames.Add("Preset");
                        for (int i = 0; i < 10; i++)
                            presetNames.Add(sour.GetPresetRealName(i));
                        stwr.StringArray(presetNames);
                    }
                }
            }
            foreach (int otherkey in mOtherDevs.Keys)
            {
                bool foundDev = false;
                int outputIndex = -1;
                string brand = ""; string type = "";
                foreach (SerialOutput so in mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice dev in so.mDevices)
                    {
                        // Other devices are matched by the device's single mOtherDevice value
                        // rather than by a list.
                        if (dev.mOtherDevice == otherkey)
                        {
                            outputIndex = mIRtable.mOutputs.IndexOf(so);
                            brand = dev.mBrand;
                            type = dev.mType;
                            foundDev = true;
                            break;
                        }
                    }
                    if (foundDev)
                        break;
                }

                {
                    TTOtherDevice audo = tabel.otherdevices[otherkey];
                    stwr.Simple("AudioOther_", mOtherDevs[otherkey], 129,
                        audo.Load, audo.Name, brand, type, outputIndex);
                }
            }
        }
        /// <summary>
        /// Returns true only for CONFORTO_AV outputs after the first. For example, output 2 on
        /// CONFORTO_AV gives true, output 0 gives false, and every output of other kinds gives
        /// false.
        /// </summary>
        public bool SupportsMultipleDevicesOnOutput(int outputIndex)
        {
            if (Kind == Interfaces.CONFORTO_AV && outputIndex > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// For the IP kind the port is refreshed first. The line then names the device by UUID when
        /// the address has one, or else by IP address, and adds the port. Other kinds return null,
        /// so they write no option line.
        /// </summary>
        protected override string GetOptionLine()
        {
            if (IsIPInterface())
            {
                SetIpPortFromSerialType();
                if (Address.HasUuid())
                    return "UUID," + Address.UUID + "," + Address.IpPort;
                else
                    return "IPAdr," + Address.IpAddress + "," + Address.IpPort;
            }
            return null;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image toReturn = null;

            switch (Kind)
            {
                case Interfaces.CONFORTO_AV:
                    toReturn = (Image)RsmPic.GetObject("UI_AIVa");
                    break;
                case Interfaces.CONFORTO_IR:
                    toReturn = (Image)RsmPic.GetObject("UI_AIVb");
                    break;
            }

            return toReturn;
        }
        /// <summary>
        /// Output 0 is titled through the overridable GetOutputPrintName and later outputs as
        /// "Output n". Each output's devices follow, then a blank line.
        /// </summary>
        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            if (mIRtable != null)
            {
                foreach (SerialOutput so in mIRtable.mOutputs)
                {
                    if (so.mIndex == 0) element.AddData(GetOutputPrintName(so.mIndex), "", 4, 1);
                    else element.AddData("Output " + so.mIndex, "", 4, 1);
                    PrintSerialOutput(so, element, tabel);
                    element.AddBlankLine();
                }
            }
        }
        /// <summary>
        /// Empty when there is no IR table or when the kind is neither of the two handled here. For
        /// CONFORTO_IR every index is titled "IR Module".
        /// </summary>
        protected virtual string GetOutputPrintName(int outputIndex)
        {
            if (mIRtable == null)
                return "";
            switch (Kind)
            {
                case Interfaces.CONFORTO_AV:
                    if (outputIndex == 0)
                        return "AV Module (IR)";
                    else
                        return "Output " + outputIndex;
                case Interfaces.CONFORTO_IR:
                    return "IR Module";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Prints brand and type for each device, then only one category: its zones if it has any,
        /// else its sources, else its other device. A device with both zones and sources therefore
        /// prints only its zones.
        /// </summary>
        protected void PrintSerialOutput(SerialOutput so, PrintElement element, DoipTable tabel)
        {
            foreach (TTSerialDevice dev in so.mDevices)
            {
                element.AddBlankLine(6);
                element.AddData("Brand", dev.mBrand, "Type", dev.mType, 3, 4);
                if (dev.mZones.Count > 0)
                {
                    foreach (int zone in dev.mZones)
                    {
                        // Devices that serve zones are expected to have an amplifier serial type,
                        // whose input list labels the zone's inputs.
                        SerialTypeAmplifier stype = (SerialTypeAmplifier)SerialLibrary.mSerialBrands[dev.mBrand].mTypes[dev.mType];
                        if (tabel.audiozones.ContainsKey(zone))
                        {
                            TTAudioZone tzone = tabel.audiozones[zone];
                            element.AddData("Zone", tzone.Name, 3, 10);
                            // Stops at the shorter of the zone's inputs and the type's inputs, so
                            // extra entries on either side are not printed.
                            for (int i = 0; i < tzone.mInputs.Length && i < stype.GetInputs().Count; i++)
                            {
                                string inputName = stype.GetInputs().Values[i];
                                // Blank input names fall back to a 1-based label, so index 2
                                // prints as "Input 3".
                                if (inputName == null || inputName == "") inputName = "Input " + (i + 1);
                                string sourceName = "";
                                int sourcekey = TTAudioZone.GenerateLookUpKey((byte)tzone.mInputs[i].mCentralNr, tzone.mInputs[i].mNr);
                                // Unavailability is checked before the source lookup, so a missing
                                // source is reported as an error only when the input is available.
                                if (!tzone.mInputs[i].mAvailable)
                                {
                                    sourceName = "not available";
                                }
                                else if (tabel.Audsources.ContainsKey(sourcekey))
                                {
                                    sourceName = tabel.Audsources[sourcekey].Name;
                                    if (tabel.Audsources[sourcekey].mInternal)
                                        sourceName += " (internal is used)";
                                }
                                else
                                {
                                    sourceName = "ERROR: source does not exist";
                                }
                                element.AddData(inputName + ":", sourceName, 5, 20);
                            }
                        }
                    }
                }
                else if (dev.mSources.Count > 0)
                {
                    foreach (int source in dev.mSources)
                    {
                        if (tabel.Audsources.ContainsKey(source))
                        {
                            element.AddData("Source", tabel.Audsources[source].Name, 3, 10);
                        }
                    }
                }
                else if (dev.mOtherDevice != 0 && tabel.otherdevices.ContainsKey(dev.mOtherDevice))
                {
                    element.AddData("Other device", tabel.otherdevices[dev.mOtherDevice].Name, 3, 10);
                }
            }
        }
        /// <summary>
        /// Returns a fixed number for each handled kind, and 0 for any other kind.
        /// </summary>
        public override int GetTDS()
        {
            switch (Kind)
            {
                case Interfaces.CONFORTO_AV:
                    return 14042;
                case Interfaces.CONFORTO_IR:
                    return 15240;
            }
            return 0;
        }
        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            return base.GetInterfaceDataBinary(tabel);
        }
    }
}
