/*
 * Rebuilds a DoipTable from the files in dataFolder. ReadFiles first parses the manifest into one
 * format number per part. It then runs, in a fixed order, the reader each number selects, and
 * deletes each part's source files once that step has run. Each reader takes the table and returns
 * the table the next step uses, so a null after most steps ends the import. At the end
 * ResolveLinks ties interfaces, messages and sensors to each other, using LinkSensorFanCoil.
 * LoadInterfaceFile places interface files into ointerfaces or iinterfaces by bus address.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase;
using be.cyladex.nbtfile.interfaces;
using System.Resources;
using System.Runtime.CompilerServices;


namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : IPassWordRequester
    {
        /// <summary>
        /// Reads the manifest into one format number per part, then loads each part
        /// with the reader for that number and deletes its source files along the way. Returns null
        /// when a part fails, and returns null with no message when any exception is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadFiles(bool import, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            // Format numbers that the manifest keys select. A key absent from the manifest keeps
            // these defaults, so a manifest that names no card, licence, user or interface-layout
            // number gets 1, 0, 0 and 0 for them.
            int settings = 1;
            int irdb = 1;
            int clock = 1;
            int card = 1;
            int sens = 1;
            int servus = 1;
            int gui = 1;
            int boza = 0;
            int oled = 1;
            int oledit = 0;
            int ln934v = 0;
            DoipTable table;

            try
            {
                // The manifest IniWriter.WriteSettingsFile writes is read as UTF-16, and its first
                // line must be its marker.
                StreamReader stream = new StreamReader(dataFolder + IniStringTable.Strings.Get(29092), Encoding.Unicode);
                // ReadLine returns null on an empty manifest, so Equals then throws and the import
                // ends through the catch.
                if (!stream.ReadLine().Equals(IniStringTable.Strings.Get(29128)))
                {
                    MessageBox.Show(messageResources.GetString(""));
                    return null;
                }

                // This is set only when the marker appears again after the first line, so a
                // manifest without that closing line is rejected.
                bool versionok = false;
                while (!stream.EndOfStream)
                {
                    // Each line is one key of the writer directly followed by its number. Unknown
                    // keys are ignored. A known key whose value is missing or not a number makes
                    // int.Parse throw, which ends the whole import with null.
                    string line = stream.ReadLine();
                    // The marker is checked before the keys, so the marker line itself is never
                    // parsed as a value.
                    if (line.Equals(IniStringTable.Strings.Get(29128)))
                    {
                        versionok = true;
                    }
                    else
                    {
                        // Every line is tested against all eleven keys, and each key that prefixes
                        // the line takes the number after that key. A key that appears on several
                        // lines keeps the value from its last line.
                        settings = ReadManifestValue(line, 32026, settings);
                        irdb = ReadManifestValue(line, 32042, irdb);
                        clock = ReadManifestValue(line, 32064, clock);
                        card = ReadManifestValue(line, 32080, card);
                        sens = ReadManifestValue(line, 32096, sens);
                        servus = ReadManifestValue(line, 32110, servus);
                        gui = ReadManifestValue(line, 32128, gui);
                        boza = ReadManifestValue(line, 32140, boza);
                        oled = ReadManifestValue(line, 32152, oled);
                        oledit = ReadManifestValue(line, 32166, oledit);
                        ln934v = ReadManifestValue(line, 32180, ln934v);
                    }
                }
                stream.Close();
                // The manifest is deleted before the closing-marker check, so it is gone even when
                // that check rejects it.
                File.Delete(dataFolder + IniStringTable.Strings.Get(29092));
                if (!versionok)
                {
                    MessageBox.Show(messageResources.GetString("Upgradefil is corrupt! Noodzakelijke gegevens kunnen niet worden ingeladen."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                File.Delete(dataFolder + "settings.dat");
                // Only irdb format 1 is handled; any other number stops the import before any part
                // is read.
                if (irdb == 1)
                {
                    table = ReadSettingsV1();
                }
                else
                {
                    MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                File.Delete(dataFolder + "irdb.txt");

                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor instellingsbestand werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                // An import returns right after the settings step. The IR database, the later
                // parts, ResolveLinks and GConvertor.RecalTable are all skipped, and the files
                // those steps would delete stay in dataFolder.
                if (import)
                {
                    return table;
                }

                // The IR database of the installation, as IniWriter.SaveIrDatabases names it.
                ReadIrdb(dataFolder + "Irdb.irdb", table);
                File.Delete(dataFolder + "Irdb.irdb");

                // Formats 3 and 4 share ReadFileV3; any number outside 1 to 4 ends the import with
                // null.
                switch (settings)
                {
                    case 1:
                        {
                            table = ReadFileV1(table, coolingSystemTypes, heatingSystemTypes);
                            break;
                        }
                    case 2:
                        {
                            table = ReadFileV2(table, coolingSystemTypes, heatingSystemTypes);
                            break;
                        }
                    case 3:
                        {
                            table = ReadFileV3(table, coolingSystemTypes, heatingSystemTypes);
                            break;
                        }
                    case 4:
                        {
                            table = ReadFileV3(table, coolingSystemTypes, heatingSystemTypes);
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            return null;
                        }
                }

                File.Delete(dataFolder + "Irreal.csv");
                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor IrREAL.CSV werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                // Unlike the neighbouring steps, a null table after the clock reader shows a
                // message below and then goes on to the card step.
                switch (clock)
                {
                    case 1:
                        {
                            table = ReadClockV1(table);
                            break;
                        }
                    case 2:
                        {
                            table = ReadClockV2(table);
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            return null;
                        }
                }

                File.Delete(dataFolder + "NbtVerz.dat");
                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor bestand verschillende klokparameters werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                }

                // Card format 0 skips the card step and keeps the table as it is; formats 1 to 3
                // each have their own reader.
                switch (card)
                {
                    case 1:
                        {
                            table = ReadCardV1(table);
                            break;
                        }
                    case 2:
                        {
                            table = ReadCardV2(table);
                            break;
                        }
                    case 3:
                        {
                            table = ReadCardV3(table);
                            break;
                        }
                    case 0:
                        {
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            return null;
                        }
                }

                File.Delete(dataFolder + "NbtKaart.dat");
                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor Kardbestand werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                switch (sens)
                {
                    case 1:
                        {
                            table = ReadSensV1(table);
                            break;
                        }
                    case 2:
                        {
                            table = ReadSensV2(table);
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            return null;
                        }
                }

                File.Delete(dataFolder + "NbtThermo.dat");
                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor thermobestand werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                // A licence number of 0 skips licences, and any number other than 0 or 1 shows the
                // message and continues. ReadLicenses does not replace table, so the null check
                // below tests the table from the sensor step.
                if (boza != 0)
                {
                    if (boza == 1)
                    {
                        ReadLicenses(table);
                    }
                    else
                    {
                        MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                    }
                }

                File.Delete(dataFolder + "NbtToeg.dat");
                if (table == null)
                {
                    MessageBox.Show(messageResources.GetString("Bestandsondersteuning voor eigen gebruikerbestand werd niet gevonden."), "mistake" + captionResources.GetString("Error"));
                    return null;
                }
                // User formats 1 and 2 share ReadUsers, which receives the number itself. An
                // unknown number shows the message but does not end the import.
                switch (oledit)
                {
                    case 1:
                    case 2:
                        {
                            ReadUsers(table, oledit);
                            break;
                        }
                    case 0:
                        {
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            break;
                        }
                }

                // NbtServ.dat is deleted before the folder is listed, so it is not among the
                // NbtServ files parsed below. Its name has nothing between NbtServ and the dot,
                // and int.Parse of that empty text would throw and end the import.
                File.Delete(dataFolder + "NbtServ.dat");
                string[] fs = Directory.GetFiles(dataFolder);
                // Layout 0 reads NbtServ files and then servus files as interface files, and
                // layout 1 reads Interface files. Any other number loads no interface files and
                // shows no message.
                switch (ln934v)
                {
                    case 0:
                        {
                            for (int i = 0; i < fs.Length; i++)
                            {
                                FileInfo finfo = new FileInfo(fs[i]);
                                if (finfo.Name.StartsWith("NbtServ") &&
                                    finfo.Extension.Contains(".dat"))
                                {
                                    // NbtServ has seven characters, so the index is the text from
                                    // position 7 up to the first dot; for example NbtServ5.dat
                                    // gives 5.
                                    int index = int.Parse(finfo.Name.Substring(7, finfo.Name.IndexOf('.') - 7));
                                    LoadInterfaceFile(table, index, fs[i]);
                                }
                            }
                            // The folder is listed again so that files LoadInterfaceFile deleted
                            // in the first loop are not picked up.
                            string[] bs = Directory.GetFiles(dataFolder);
                            for (int i = 0; i < bs.Length; i++)
                            {
                                FileInfo finfo = new FileInfo(bs[i]);
                                if (finfo.Name.StartsWith("servus") &&
                                    finfo.Extension.Contains(".dat"))
                                {
                                    // Here the index is the text from position 9 onward of the
                                    // part before the first dot.
                                    int index = int.Parse(finfo.Name.Split('.')[0].Substring(9));
                                    LoadInterfaceFile(table, index, bs[i]);
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (string f in fs)
                            {
                                FileInfo finfo = new FileInfo(f);
                                if (finfo.Extension.Equals(".dat") && finfo.Name.StartsWith("Interface"))
                                {
                                    // Only the files Interface.WriteInterfaceData names
                                    // Interface<key>.dat are interface files; the Servus files
                                    // beside them are read below. The characters from position 9
                                    // up to the first dot are parsed as its index, for example
                                    // "Interface12.dat" gives 12.
                                    int index = int.Parse(finfo.Name.Substring(9, finfo.Name.IndexOf('.') - 9));
                                    LoadInterfaceFile(table, index, f);
                                }
                            }
                            break;
                        }
                }

                // Each file whose name contains servus and whose extension contains .dat is read
                // into the table and then deleted. In layout 0 the same files were already read as
                // interface files above. Any servus number other than 1 ends the import.
                if (servus == 1)
                {
                    string[] gs = Directory.GetFiles(dataFolder);
                    for (int i = 0; i < gs.Length; i++)
                    {
                        FileInfo finfo = new FileInfo(gs[i]);
                        if (finfo.Name.Contains("servus") &&
                            finfo.Extension.Contains(".dat"))
                        {
                            table = ReadServusV1(table, gs[i]);
                            File.Delete(gs[i]);

                            if (table == null)
                            {
                                MessageBox.Show(messageResources.GetString("Servusbestand niet gevonden. Het programma is onbruikbaar."), "mistake" + captionResources.GetString("Error"));
                                return null;
                            }
                        }

                    }
                }
                else
                {
                    MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                // Runs for every import that gets this far, after the interfaces and servus files
                // are in the table.
                table = LoadMitsubishiSpeeds(table);

                // Every subfolder whose name starts with the GUI folder name IniWriter.WriteGui
                // gives is read, in the order Directory.GetDirectories returns them. That order is
                // not guaranteed to be sorted.
                switch (gui)
                {
                    case 1:
                        {
                            // A folder whose reader returns null ends the import, even when other
                            // GUI folders were read before it.
                            foreach (string d in Directory.GetDirectories(dataFolder))
                            {
                                DirectoryInfo info2 = new DirectoryInfo(d);
                                if (info2.Name.StartsWith(IniStringTable.Strings.Get(31272)))
                                {
                                    table = ReadGuiV1(table, info2);
                                    if (table == null)
                                    {
                                        MessageBox.Show(messageResources.GetString("GUI-map niet gevonden. Het programma is onbruikbaar."), "mistake" + captionResources.GetString("Error"));
                                        return null;
                                    }
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            foreach (string d in Directory.GetDirectories(dataFolder))
                            {
                                DirectoryInfo info2 = new DirectoryInfo(d);
                                if (info2.Name.StartsWith(IniStringTable.Strings.Get(31272)))
                                {
                                    table = ReadGuiV2(table, info2);
                                    if (table == null)
                                    {
                                        MessageBox.Show(messageResources.GetString("GUI-map niet gevonden. Het programma is onbruikbaar."), "mistake" + captionResources.GetString("Error"));
                                        return null;
                                    }
                                }
                            }
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                            return null;
                        }
                }

                //OLED Display
                if (oled == 1)
                {
                    // Every file whose name starts with Workbook is taken, whatever its extension.
                    string[] oWorksheets = Directory.GetFiles(dataFolder);
                    bool oExcelError = false;
                    for (int j = 0; j < oWorksheets.Length; j++)
                    {
                        FileInfo oInfo = new FileInfo(oWorksheets[j]);
                        if (oInfo.Name.StartsWith("Workbook"))
                        {
                            // The reader is called before the flag is tested, so every workbook is
                            // read and one message covers any that reported an error. With the
                            // operands swapped, short-circuiting would skip the remaining reads
                            // after the first error.
                            oExcelError = ReadOLEDV1(table, oInfo.FullName) || oExcelError;
                        }
                    }
                    if (oExcelError)
                    {
                        MessageBox.Show(messageResources.GetString("Excel werkblad kan niet bereikt worden. Bestandsgedeelten kunnen niet worden geladen!!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                    }
                }
                else
                {
                    MessageBox.Show(messageResources.GetString("upgradeversion niet meegegeven!").Replace("!", "?"), "mistake" + captionResources.GetString("Error"));
                    return null;
                }

                // ResolveLinks runs last because it walks interfaces, messages, GUIs, sensors and
                // fan coils that the earlier steps filled in.
                ReadOledIcons(dataFolder + "oledIcons.dat", table);
                ResolveLinks(table);
            }
            catch (Exception)
            {
                return null;
            }

            // Reached only when no step returned early and nothing threw, so early returns and
            // imports never get recalculated.
            table = GConvertor.RecalTable(table);

            return table;
        }

        /// <summary>
        /// The number of a manifest line that starts with the key of the given id, else current.
        /// </summary>
        private static int ReadManifestValue(string line, int keyId, int current)
        {
            // The key is matched as a prefix and the rest of the line is the number, so a line
            // made of the key followed by 3 gives 3. int.Parse allows surrounding whitespace and a
            // sign, and throws on an empty or non-numeric rest.
            string key = IniStringTable.Strings.Get(keyId);
            if (!line.StartsWith(key))
            {
                return current;
            }
            return int.Parse(line.Substring(key.Length));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveLinks(DoipTable table)
        {
            // Interfaces are handled before messages, and each message is then checked against
            // table.iinterfaces and table.guis.
            foreach (InputInterface ic in table.iinterfaces.Values)
            {
                ic.InterfaceNameLoaded(table);
            }
            foreach (TTMessage m in table.messages.Values)
            {
                m.CheckLcdInfo(table.iinterfaces, table.guis, false);
            }
            // A sensor whose function in row 0 is 22 is linked for row 0 only; row 1 is linked
            // only when row 0 is not 22.
            foreach (TTSensor s in table.sensors.Values)
            {
                if (s.GetFnc(0) == 22)
                {
                    LinkSensorFanCoil(0, s, table);
                }
                else if (s.GetFnc(1) == 22)
                {
                    LinkSensorFanCoil(1, s, table);
                }
            }
        }

        //replace the ld number with the direct pointer to the fan
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LinkSensorFanCoil(int row, TTSensor sensor, DoipTable table)
        {
            // The number stored in the sensor row is the key into fanCoilFunctions. If the lookup
            // throws, SetFanCoilLd is not called, and any exception here is swallowed.
            int ld = sensor.GetLd1(row);
            //change to reference to real class
            try
            {
                TTFanCoil fc = table.fanCoilFunctions[ld];
                sensor.SetFanCoilLd(row, ld, fc);
            }
            catch (Exception) { }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadInterfaceFile(DoipTable table, int index, string fileName)
        {
            // The index is turned into a bus address. Addresses above 100 go to ointerfaces and
            // the rest to iinterfaces, both looked up by the index.
            BusAdres mhr = new BusAdres(index);
            try
            {
                if (mhr.AutobusAddress > 100)
                {
                    table.ointerfaces[index].ReadInterfaceData(fileName);
                }
                else
                {
                    table.iinterfaces[index].ReadInterfaceData(fileName);
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed lookup, shows the bus address and deletes the
                // file, so later folder listings no longer see it. The import carries on. The
                // argument passes whether centrales holds more than one entry.
                TTMessageBox.Show("Servusbestand niet gevonden : " + mhr.ToString(table.centrales.Count > 1));
                File.Delete(fileName);
            }
        }
    }
}
