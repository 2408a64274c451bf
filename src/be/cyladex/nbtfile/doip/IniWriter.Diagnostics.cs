/*
 * Builds one XML description of the table's functions for a single central unit, writes it to a
 * memory stream, then copies it into a per-unit ".evt" file with every byte inverted and three
 * random bytes appended. The root element records which of four autobuses carry an interface on
 * that central unit, then holds one "functions" element per personality. Most lists are gathered
 * into SortedLists first, so entries come out in key order and not in table order.
 * WriteInputButtons, WriteDeviceEntries, DALI tables and the table's MakeString/GetDisplayString
 * fill in details. Any exception anywhere yields false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip
{
   
    public partial class IniWriter
    {
        /// <summary>
        /// Returns true only after the whole document was built and the file written and closed;
        /// any exception during building or writing is caught at the end and turns into false. The
        /// file is opened only after the XML is complete in memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteDiagnostics(DoipTable tabel, byte centrale) {

            MemoryStream memoryStream;
            XmlTextWriter xmlTextWriter;
            try {
                memoryStream = new MemoryStream();
                // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
                // out of the XML declaration.
                xmlTextWriter = new XmlTextWriter(memoryStream, null);
                xmlTextWriter.Formatting = Formatting.Indented;
                // Passing true writes standalone="yes" into the declaration.
                xmlTextWriter.WriteStartDocument(true);
                xmlTextWriter.WriteStartElement("cyladex");
                xmlTextWriter.WriteAttributeString("version", "iPad_" + Application.ProductVersion);
                // array[i] is true when any input or output interface sits on autobus i+1 of this
                // central unit; e.g. one input on autobus 3 sets array[2]. Outputs are searched
                // only when no input matched.
                bool[] array = new bool[4];
                for (int i = 0; i < 4; i++) {
                    bool flag = false;
                    foreach (InputInterface inputInterface in tabel.iinterfaces.Values) {
                        if (inputInterface.Address.Autobus == i + 1 && inputInterface.Address.CentralUnit == centrale) {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag) {
                        foreach (OutputInterface outputInterface in tabel.ointerfaces.Values) {
                            if (outputInterface.Address.Autobus == i + 1 && outputInterface.Address.CentralUnit == centrale) {
                                flag = true;
                                break;
                            }
                        }
                    }
                    array[i] = flag;
                }
                // These attributes must be written before the first child element, because
                // attributes cannot follow element content.
                xmlTextWriter.WriteAttributeString("AutobusInUse1", array[0].ToString());
                xmlTextWriter.WriteAttributeString("AutobusInUse2", array[1].ToString());
                xmlTextWriter.WriteAttributeString("AutobusInUse3", array[2].ToString());
                xmlTextWriter.WriteAttributeString("AutobusInUse4", array[3].ToString());
                // This wrapper stays open for every personality below and is closed just before
                // the root.
                xmlTextWriter.WriteStartElement("OuidsConfiguration");
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "Teleteaux");
                xmlTextWriter.WriteAttributeString("id", "");
                xmlTextWriter.WriteStartElement("outputActions");
                // Keys put the central unit in the high 16 bits and the start number in the low
                // bits: unit 2, mRelStart 17 gives 2<<16|17 = 131089, so entries sort by unit,
                // then start. This holds while starts stay below 65536. A duplicate key makes Add
                // throw and the method return false.
                SortedList<int, OutputInterface> sortedList = new SortedList<int, OutputInterface>();
                foreach (OutputInterface outputInterface2 in tabel.ointerfaces.Values) {
                    if (outputInterface2.GetGroup() == 2 || outputInterface2.GetGroup() == 13) {
                        // Unlike the input and alarm lists, this one takes interfaces of every
                        // central unit, not only centrale.
                        sortedList.Add(outputInterface2.Address.CentralUnit << 16 | outputInterface2.mRelStart, outputInterface2);
                    }
                }
                foreach (OutputInterface outputInterface3 in sortedList.Values) {
                    foreach (KeyValuePair<int, TTRelay> keyValuePair in outputInterface3.mRelays) {
                        // For R8O8 and R7C interfaces, relays with Option set are left out; every
                        // other kind writes all its relays.
                        if ((outputInterface3.Kind != Interfaces.R8O8 && outputInterface3.Kind != Interfaces.R7C) || !keyValuePair.Value.Option) {
                            // The label shows the relay key one-based: key 0 becomes ".1" after
                            // the address.
                            string text = "functie " + outputInterface3.Address.ToString() + "." + (keyValuePair.Key+1) + ": " + tabel.GetDisplayString(keyValuePair.Value);
                            xmlTextWriter.WriteStartElement("outputAction");
                            xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(outputInterface3.Address.CentralUnit));
                            xmlTextWriter.WriteAttributeString("outputAction", string.Concat(1));
                            // number is the interface start plus the relay key, e.g. start 16 and
                            // key 3 give 19.
                            xmlTextWriter.WriteAttributeString("number", string.Concat(outputInterface3.mRelStart + keyValuePair.Key));
                            xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                            xmlTextWriter.WriteAttributeString("oldLabel", "00000");
                            xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                            xmlTextWriter.WriteAttributeString("iuil", text);
                            xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                            xmlTextWriter.WriteEndElement();
                        }
                    }
                }
                // The first call closes outputActions, the second closes this functions element.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "TDet");
                xmlTextWriter.WriteAttributeString("id", "");
                // TDet has no outputActions wrapper; WriteInputButtons writes straight into
                // functions. Keys are mInpStart alone, because only centrale's interfaces are
                // added; two interfaces with the same start make Add throw.
                SortedList<int, InputInterface> sortedList2 = new SortedList<int, InputInterface>();
                foreach (InputInterface inputInterface2 in tabel.iinterfaces.Values) {
                    // An interface qualifies when its kind's list groups contain 8, or contain 1
                    // and it is not a KeyPad; it must also be on centrale and not IRBask or CT20.
                    if (BelvevikClass.GetListGroup(inputInterface2.GetKind()).Contains(8) || (BelvevikClass.GetListGroup(inputInterface2.GetKind()).Contains(1) && inputInterface2.Kind != Interfaces.KeyPad)) {
                        if (inputInterface2.Address.CentralUnit == centrale && inputInterface2.Kind != Interfaces.IRBask && inputInterface2.Kind != Interfaces.CT20) {
                            sortedList2.Add(inputInterface2.mInpStart, inputInterface2);
                        }
                    }
                }
                // Group 8 wins over the kind checks, passing 1; otherwise TSC passes 6 and DALI
                // passes 7. Group-1 interfaces of any other kind are sorted in but produce no
                // output.
                foreach (InputInterface inputInterface3 in sortedList2.Values) {
                    if (BelvevikClass.GetListGroup(inputInterface3.GetKind()).Contains(8)) {
                        this.WriteInputButtons(inputInterface3, 1, xmlTextWriter);
                    } else if (inputInterface3.Kind == Interfaces.TSC) {
                        this.WriteInputButtons(inputInterface3, 6, xmlTextWriter);
                    } else if (inputInterface3.Kind == Interfaces.DALI) {
                        this.WriteInputButtons(inputInterface3, 7, xmlTextWriter);
                    }
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "TDim");
                xmlTextWriter.WriteAttributeString("id", "");
                xmlTextWriter.WriteStartElement("outputActions");
                // Same key scheme as the relays, with mDimStart, across all central units.
                SortedList<int, OutputInterface> sortedList3 = new SortedList<int, OutputInterface>();
                foreach (OutputInterface outputInterface4 in tabel.ointerfaces.Values) {
                    if (outputInterface4.GetGroup() == 3 || outputInterface4.GetGroup() == 13) {
                        sortedList3.Add(outputInterface4.Address.CentralUnit << 16 | outputInterface4.mDimStart, outputInterface4);
                    }
                }
                foreach (OutputInterface outputInterface5 in sortedList3.Values) {
                    foreach (KeyValuePair<int, TTDimmer> keyValuePair2 in outputInterface5.mDimmers) {
                        string text2 = "functie " + outputInterface5.Address.ToString() + "." + (keyValuePair2.Key+1) + ": " + tabel.GetDisplayString(keyValuePair2.Value);
                        xmlTextWriter.WriteStartElement("outputAction");
                        xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(outputInterface5.Address.CentralUnit));
                        xmlTextWriter.WriteAttributeString("outputAction", string.Concat(2));
                        xmlTextWriter.WriteAttributeString("number", string.Concat(outputInterface5.mDimStart + keyValuePair2.Key));
                        xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                        xmlTextWriter.WriteAttributeString("oldLabel", "00000");
                        xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                        xmlTextWriter.WriteAttributeString("iuil", text2);
                        xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                        // DALII dimmers get extra content from their DALI table; this must happen
                        // before WriteEndElement so it lands inside this outputAction.
                        if (outputInterface5.Kind == Interfaces.DALII)
                        {
                            outputInterface5.mDaliTable.WriteDaliDimmer(keyValuePair2.Key, xmlTextWriter);
                        }
                        xmlTextWriter.WriteEndElement();
                    }
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "Blinds");
                xmlTextWriter.WriteAttributeString("id", "");
                xmlTextWriter.WriteStartElement("outputActions");
                SortedList<int, OutputInterface> sortedList4 = new SortedList<int, OutputInterface>();
                foreach (OutputInterface outputInterface6 in tabel.ointerfaces.Values) {
                    if (outputInterface6.GetGroup() == 4) {
                        // Blinds use the same high 16 bit central unit key as the relays, here
                        // with mMotStart. A duplicate key makes Add throw, and the method
                        // returns false.
                        sortedList4.Add(outputInterface6.Address.CentralUnit << 16 | outputInterface6.mMotStart, outputInterface6);
                    }
                }
                foreach (OutputInterface outputInterface7 in sortedList4.Values) {
                    foreach (KeyValuePair<int, TTMotor> keyValuePair3 in outputInterface7.mMotors) {
                        string text3 = "functie " + outputInterface7.Address.ToString() + "." + (keyValuePair3.Key+1) + ": " + tabel.GetDisplayString(keyValuePair3.Value);
                        xmlTextWriter.WriteStartElement("outputAction");
                        xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(outputInterface7.Address.CentralUnit));
                        xmlTextWriter.WriteAttributeString("outputAction", string.Concat(6));
                        xmlTextWriter.WriteAttributeString("number", string.Concat(outputInterface7.mMotStart + keyValuePair3.Key));
                        xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                        // oldLabel carries the motor's label code here instead of zeros.
                        xmlTextWriter.WriteAttributeString("oldLabel", string.Concat(keyValuePair3.Value.GetLabelCode()));
                        xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                        xmlTextWriter.WriteAttributeString("iuil", text3);
                        xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                        xmlTextWriter.WriteEndElement();
                    }
                }
                // Motor functions of centrale follow the blind outputs in the same outputActions
                // element. The key's low 16 bits become the number: key 0x2000F gives 15.
                foreach (KeyValuePair<int, TTMotorFnc> keyValuePair4 in tabel.motorfncs) {
                    if (keyValuePair4.Value.Centrale == (int)centrale) {
                        int key = keyValuePair4.Key;
                        xmlTextWriter.WriteStartElement("outputAction");
                        // centralUnit is taken from the method argument, not from the motor
                        // function itself.
                        xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(centrale));
                        xmlTextWriter.WriteAttributeString("outputAction", string.Concat(6));
                        xmlTextWriter.WriteAttributeString("number", string.Concat(key & 65535));
                        xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                        xmlTextWriter.WriteAttributeString("oldLabel", string.Concat(keyValuePair4.Value.GetLabelCode()));
                        xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                        // The label comes from MakeString with type 6 and the full key, not only
                        // its low 16 bits.
                        xmlTextWriter.WriteAttributeString("iuil", tabel.MakeString(6, key, true, (int)centrale));
                        xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                        xmlTextWriter.WriteEndElement();
                    }
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "MusicMedia");
                xmlTextWriter.WriteAttributeString("id", "");
                xmlTextWriter.WriteStartElement("outputActions");
                // Only input interfaces with at least one audio zone are added, keyed by central
                // unit and AudZoneStart as for relays.
                SortedList<int, InputInterface> sortedList5 = new SortedList<int, InputInterface>();
                foreach (InputInterface inputInterface7 in tabel.iinterfaces.Values) {
                    if (inputInterface7.mAudZones.Any<KeyValuePair<int, int>>()) {
                        sortedList5.Add(inputInterface7.Address.CentralUnit << 16 | inputInterface7.AudZoneStart, inputInterface7);
                    }
                }
                foreach (InputInterface inputInterface8 in sortedList5.Values) {
                    foreach (KeyValuePair<int, int> keyValuePair5 in inputInterface8.mAudZones) {
                        // Each mAudZones entry maps an audiozones key to a zone index; the index
                        // plus one appears in the label.
                        TTAudioZone ttaudioZone = tabel.audiozones[keyValuePair5.Key];
                        string text4 = "functie " + inputInterface8.Address.ToString() + "." + (keyValuePair5.Value+1) + ": " + tabel.GetDisplayString(ttaudioZone);
                        xmlTextWriter.WriteStartElement("outputAction");
                        xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(inputInterface8.Address.CentralUnit));
                        xmlTextWriter.WriteAttributeString("outputAction", string.Concat(31));
                        xmlTextWriter.WriteAttributeString("number", string.Concat(ttaudioZone.mAdres.mNr));
                        xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                        xmlTextWriter.WriteAttributeString("oldLabel", "00000");
                        xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                        xmlTextWriter.WriteAttributeString("iuil", text4);
                        // This capability string is seven characters long, unlike the fourteen
                        // used by the other outputs.
                        xmlTextWriter.WriteAttributeString("enableCapabilities", "0000111");
                        // One attribute per input lookup key, numbered from 1. For keys [4, 9]
                        // where source 4 is named "Radio" and 9 is unknown, this writes
                        // id1="Radio" and id2="source 2"; a null name becomes "".
                        for (int j = 1; j <= ttaudioZone.GetInputLookUpKeys().Length; j++) {
                            // Any exception for one source falls back to the generic name, so it
                            // does not end the whole method.
                            try {
                                int key2 = ttaudioZone.GetInputLookUpKeys()[j-1];
                                if (tabel.Audsources.ContainsKey(key2)) {
                                    xmlTextWriter.WriteAttributeString("id" + j, tabel.Audsources[key2].Name ?? "");
                                } else {
                                    xmlTextWriter.WriteAttributeString("id" + j, "source " + j);
                                }
                            } catch (Exception) {
                                xmlTextWriter.WriteAttributeString("id" + j, "source " + j);
                            }
                        }
                        xmlTextWriter.WriteEndElement();
                    }
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "Climate");
                xmlTextWriter.WriteAttributeString("id", "");
                xmlTextWriter.WriteStartElement("outputActions");
                // Every sensor of every central unit is written, in the order of tabel.sensors,
                // each with its own Centrale.
                foreach (TTSensor ttsensor in tabel.sensors.Values) {
                    xmlTextWriter.WriteStartElement("outputAction");
                    xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(ttsensor.Centrale));
                    xmlTextWriter.WriteAttributeString("outputAction", string.Concat(20));
                    xmlTextWriter.WriteAttributeString("number", string.Concat(ttsensor.mAdres.mNr));
                    xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                    xmlTextWriter.WriteAttributeString("oldLabel", string.Concat(ttsensor.GetSensType()));
                    xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                    xmlTextWriter.WriteAttributeString("iuil", tabel.GetDisplayString(ttsensor));
                    xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                    // Sensor types 7 and 102 add range, unit, decimals and mode; types 9 and 8 add
                    // pulse and real-time settings; any other type keeps only the common
                    // attributes.
                    if (ttsensor.GetSensType() == 7 || ttsensor.GetSensType() == 102) {
                        xmlTextWriter.WriteAttributeString("minSensorValue", string.Concat(ttsensor.mMinimum));
                        xmlTextWriter.WriteAttributeString("maxSensorValue", string.Concat(ttsensor.mMaximum));
                        xmlTextWriter.WriteAttributeString("sensorUnit", ttsensor.mUnit);
                        xmlTextWriter.WriteAttributeString("sensorDecimals", string.Concat(ttsensor.mDecimals));
                        xmlTextWriter.WriteAttributeString("mode", string.Concat(ttsensor.mSignalType));
                    } else if (ttsensor.GetSensType() == 9 || ttsensor.GetSensType() == 8) {
                        xmlTextWriter.WriteAttributeString("impulsesPerUnit", string.Concat(ttsensor.PulseCountPerTotalUnit));
                        xmlTextWriter.WriteAttributeString("sensorUnit", ttsensor.mUnit);
                        xmlTextWriter.WriteAttributeString("rtSensorUnit", ttsensor.mRTUnit);
                        xmlTextWriter.WriteAttributeString("sensorDecimals", string.Concat(ttsensor.mDecimals));
                        xmlTextWriter.WriteAttributeString("showRealTime", string.Concat(ttsensor.ShowRealTime));
                        xmlTextWriter.WriteAttributeString("rtUnitsPerTotalUnit", string.Concat(ttsensor.RTUnitsPerTotalUnit));
                        xmlTextWriter.WriteAttributeString("timebase", string.Concat(ttsensor.TimeBase));
                    }
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "Flow");
                xmlTextWriter.WriteAttributeString("id", "");
                // Each Flow list is written through a helper with its own outputAction type code,
                // in this order.
                this.WriteDeviceEntries<TTLocalMood>(tabel.localmoods, 8, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTLocalMood>(tabel.timedlmoods, 9, xmlTextWriter, tabel);
                // General moods are written inline, reading Keys and Values by position so they
                // follow key order; the key is both the number and MakeString's argument.
                for (int k = 0; k < tabel.generalmoods.Count; k++) {
                    xmlTextWriter.WriteStartElement("outputAction");
                    xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(tabel.generalmoods.Values[k].Centrale));
                    xmlTextWriter.WriteAttributeString("outputAction", string.Concat(10));
                    xmlTextWriter.WriteAttributeString("number", string.Concat(tabel.generalmoods.Keys[k]));
                    xmlTextWriter.WriteAttributeString("oldIuil", "00000");
                    xmlTextWriter.WriteAttributeString("oldLabel", "00000");
                    xmlTextWriter.WriteAttributeString("oldStatus", "00000");
                    xmlTextWriter.WriteAttributeString("iuil", tabel.MakeString(10, tabel.generalmoods.Keys[k], true, (int)tabel.generalmoods.Values[k].Centrale));
                    xmlTextWriter.WriteAttributeString("enableCapabilities", "11111111111111");
                    xmlTextWriter.WriteEndElement();
                }
                this.WriteDeviceEntries<TTTimedFnc>(tabel.timedfncs, 5, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTMotionDetector>(tabel.motionDetectors, 12, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTFlag>(tabel.flags, 15, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTCondition>(tabel.conditions, 60, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTIfElseFnc>(tabel.ifelsefncs, 4, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTProcesFnc>(tabel.procesfncs, 3, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTFanFnc>(tabel.fanfncs, 7, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTVentilation>(tabel.ventfncs, 19, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTFanCoil>(tabel.fanCoilFunctions, 22, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTMessage>(tabel.messages, 54, xmlTextWriter, tabel);
                this.WriteDeviceEntries<TTCalculation>(tabel.calculations, 23, xmlTextWriter, tabel);
                // Flow opened no outputActions wrapper, so only its functions element needs
                // closing.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteStartElement("functions");
                xmlTextWriter.WriteAttributeString("personality", "AlarmArming");
                xmlTextWriter.WriteAttributeString("id", "");
                // Every input interface on centrale with a nonzero GetTDS becomes one alarmArming
                // entry, with that value as IIN.
                foreach (InputInterface inputInterface9 in tabel.iinterfaces.Values) {
                    if (inputInterface9.Address.CentralUnit == centrale && inputInterface9.GetTDS() != 0) {
                        xmlTextWriter.WriteStartElement("alarmArming");
                        xmlTextWriter.WriteAttributeString("iuil", inputInterface9.Name);
                        xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(inputInterface9.Address.CentralUnit));
                        xmlTextWriter.WriteAttributeString("autobus", string.Concat(inputInterface9.Address.Autobus));
                        xmlTextWriter.WriteAttributeString("autobusAddress", string.Concat(inputInterface9.Address.AutobusAddress));
                        xmlTextWriter.WriteAttributeString("IIN", string.Concat(inputInterface9.GetTDS()));
                        // numberOfInterfaces counts how many interface slots this device spans; it
                        // is 1 unless a kind below changes it.
                        int num = 1;
                        if (inputInterface9.Kind == Interfaces.IRB)
                        {
                            num = 2;
                            // Walks backwards from this address's hash code until an IRM is found.
                            // If the IRM sits two below: num 2 checks hash-1, then num 3 checks
                            // hash-2 and stops, giving 3. The loop ends only when such an
                            // interface exists.
                            while (tabel.iinterfaces[inputInterface9.Address.GetHashCode() - num + 1].Kind != Interfaces.IRM)
                                num++;
                        }
                        else if (inputInterface9.Kind == Interfaces.In5O5)
                        {
                            num = 2;
                            // Same backward walk, stopping at the nearest In8 below this In5O5.
                            while (tabel.iinterfaces[inputInterface9.Address.GetHashCode() - num + 1].Kind != Interfaces.In8)
                                num++;
                        }
                        else if (inputInterface9.Kind == Interfaces.In20 || inputInterface9.Kind == Interfaces.In20Aurus)
                        {
                            // In20 variants and FC variants always count two interfaces, without
                            // any lookup.
                            num = 2;
                        }
                        else if (inputInterface9.Kind == Interfaces.FC || inputInterface9.Kind == Interfaces.FCAurus)
                        {
                            num = 2;
                        }
                        xmlTextWriter.WriteAttributeString("numberOfInterfaces", string.Concat(num));
                        xmlTextWriter.WriteEndElement();
                    }
                }
                // Output interfaces of centrale follow the inputs in the same AlarmArming element.
                foreach (OutputInterface outputInterface8 in tabel.ointerfaces.Values)
                {
                    if (outputInterface8.Address.CentralUnit == centrale)
                    {
                        // IIN for outputs comes from the table code, not from GetTDS as for
                        // inputs.
                        int deviceCode = outputInterface8.GetDoipTableCode(tabel);
                        bool flag2 = true;
                        // Devices with code 13100 or 10115 are listed only when tabel.mSystem is
                        // 5.
                        if (deviceCode == 13100 || deviceCode == 10115)
                        {
                            if (tabel.mSystem != 5)
                            {
                                flag2 = false;
                            }
                        }
                        // An R7C is listed only when the output interface one address below has at
                        // least one dimmer whose Option is false; this replaces any result of the
                        // code check above.
                        if (outputInterface8.Kind == Interfaces.R7C)
                        {
                            flag2 = false;
                            // The neighbour lookup needs an interface at hash code minus one; a
                            // missing one ends in the outer catch and false.
                            OutputInterface outputInterface9 = tabel.ointerfaces[outputInterface8.Address.GetHashCode() - 1];
                            for (int m = 0; m < outputInterface9.mDimmers.Count; m++)
                            {
                                if (!outputInterface9.mDimmers.Values[m].Option)
                                {
                                    flag2 = true;
                                    break;
                                }
                            }
                        }
                        if (flag2)
                        {
                            xmlTextWriter.WriteStartElement("alarmArming");
                            xmlTextWriter.WriteAttributeString("iuil", outputInterface8.Name);
                            xmlTextWriter.WriteAttributeString("centralUnit", string.Concat(outputInterface8.Address.CentralUnit));
                            xmlTextWriter.WriteAttributeString("autobus", string.Concat(outputInterface8.Address.Autobus));
                            xmlTextWriter.WriteAttributeString("autobusAddress", string.Concat(outputInterface8.Address.AutobusAddress));
                            xmlTextWriter.WriteAttributeString("IIN", string.Concat(deviceCode));
                            int num2 = 1;
                            // R7C entries report two interfaces, matching the neighbour used
                            // above.
                            if (outputInterface8.Kind == Interfaces.R7C)
                            {
                                num2 = 2;
                            }
                            xmlTextWriter.WriteAttributeString("numberOfInterfaces", string.Concat(num2));
                            xmlTextWriter.WriteEndElement();
                        }
                    }
                }
                // Closes the AlarmArming functions element, then OuidsConfiguration.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                // This closes the still-open cyladex root element.
                xmlTextWriter.WriteFullEndElement();
                // WriteEndDocument would close anything still open; here every element is already
                // closed.
                xmlTextWriter.WriteEndDocument();
                // Flush pushes the buffered XML into memoryStream, so Length below covers the
                // whole document.
                xmlTextWriter.Flush();
                // With centrale 3 the file is "message 6 3.evt" in the data directory;
                // FileMode.Create replaces an existing file.
                FileStream fileStream = new FileStream(this.EnsureDataDirectory() + "/message 6 " + centrale + ".evt", FileMode.Create);
                // The writer left the stream at its end; rewinding lets ReadByte start at the
                // first byte.
                memoryStream.Position = 0L;
                // Each byte is XORed with 255, flipping all its bits: 0x3C becomes 0xC3.
                for (int l = 0; l < memoryStream.Length; l++) {
                    byte b = (byte)memoryStream.ReadByte();
                    b ^= byte.MaxValue;
                    fileStream.WriteByte(b);
                }
                // Three random bytes follow the document, each inverted like the rest.
                // Random.Next(255) returns 0 to 254, so a drawn byte is never 255.
                Random random = new Random();
                byte b2 = (byte)random.Next(byte.MaxValue);
                fileStream.WriteByte((byte)(b2 ^ byte.MaxValue));
                byte b3 = (byte)random.Next(byte.MaxValue);
                fileStream.WriteByte((byte)(b3 ^ byte.MaxValue));
                byte b4 = (byte)random.Next(byte.MaxValue);
                // b4 is redrawn while it equals ((b2*10 + b3*7) / 2) cut to a byte. For b2=10,
                // b3=20 that is 240/2 = 120; for b2=200, b3=100 it is 2700/2 = 1350, which as a
                // byte is 70.
                while (b4 == (byte)(((int)b2 * 10 + (int)b3 * 7) / 2)) {
                    b4 = (byte)random.Next(byte.MaxValue);
                }
                fileStream.WriteByte((byte)(b4 ^ byte.MaxValue));
                // Both streams are closed only on this successful path.
                fileStream.Close();
                memoryStream.Close();
            } catch (Exception) {
                // Whatever failed, including duplicate keys, lookups and file access, the caller
                // only sees false.
                return false;
            }
            return true;
        }
    }
}
