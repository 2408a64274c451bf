/*
 * Builds a DoipTable from a semicolon-separated settings file, reading it line by line and
 * choosing how to parse each record by its first field. The "centralen", "fnc" and
 * "centralbaudrates" records store no data themselves; they hold values that replace fields of the
 * "centralv2" records read after them, so record order in the file matters. A "videodoorphone"
 * record becomes the current entry, and the room list and function set lines that follow it are
 * attached to it. The table is returned only when both the header marker and the closing marker
 * are found; otherwise, or on any exception, the result is null.
 */
namespace be.cyladex.nbtfile.doip
{
    using be.cyladex.nbtbase.interfaces;
    using NBTTABLE;
    using System;
    using System.IO;
    using System.Text;

    public partial class IniReader : IPassWordRequester
    {
        /// <summary>
        /// Reads the settings file from the data folder as UTF-16 text. The first line must be the
        /// file marker, the second "totaalInstellingen;count", and a later marker line must end
        /// the records. Any parse or read exception gives null, so one bad field discards the whole
        /// file.
        /// </summary>
        public DoipTable ReadSettingsV1()
        {
            StreamReader reader = null;
            try
            {
                // The file name from the string table is appended directly to dataFolder, so
                // dataFolder must already end with a path separator.
                reader = new StreamReader(this.dataFolder + IniStringTable.Strings.Get(29338), Encoding.Unicode);
                string str = reader.ReadLine();
                DoipTable table = null;
                // If the file has fewer than two lines, ReadLine returns null and the Split call
                // throws, which the catch turns into a null result. A count that is not a number
                // also throws from int.Parse.
                string[] strArray = reader.ReadLine().Split(new char[] { ';' });
                if (strArray[0].Equals("totaalInstellingen"))
                {
                    table = new DoipTable(int.Parse(strArray[1]));
                    // The central list is emptied so that it holds only the centralv2 records read
                    // below.
                    table.centrales.Clear();
                }
                // The header marker is checked only after the count line has been read, so both
                // lines must be valid before any record is parsed.
                if (!str.Equals(IniStringTable.Strings.Get(12822)) || (table == null))
                {
                    return null;
                }
                // These three values persist across the whole loop. Each one affects only the
                // centralv2 records that come after the record that set it.
                string str2 = null;
                string str3 = null;
                string str4 = null;
                bool flag = false;
                // Holds the most recent videodoorphone entry. The room list and function set lines
                // attach to it, and any other record type clears it.
                TTVideoDoorPhone item = null;
                while (!reader.EndOfStream)
                {
                    // In C#, a variable declared in one switch section is in scope for the whole
                    // switch block. This is why num here, and str6 and num4 declared in the
                    // centralv2 section, are reused by the room, tv, cam and radio sections.
                    int num;
                    string str5 = reader.ReadLine();
                    strArray = str5.Split(new char[] { ';' });
                    // The closing marker line ends reading and anything after it is ignored.
                    // Without this line the method returns null.
                    if (strArray[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                        break;
                    }
                    // A door phone record is followed by its room list and its function set, in
                    // the forms TTVideoDoorPhone.WriteToNbt writes them.
                    if (item != null && str5.StartsWith("º"))
                    {
                        item.ParseRooms(str5.Split(','));
                        continue;
                    }
                    if (item != null && str5.StartsWith("\t"))
                    {
                        item.mFncSet = this.ReadTTFncSet(str5.Split('\t'));
                        continue;
                    }
                    // A key with no matching case is skipped silently, and a skipped line leaves
                    // the current door phone unchanged.
                    string key = strArray[0];
                    switch (key)
                    {
                        // A function set line with no current door phone is dropped, and this case
                        // does not clear the current entry.
                        case "fncs":
                            if (item != null)
                            {
                                item.mFncSet = this.ReadTTFncSet(strArray);
                            }
                            continue;

                        case "fnc":
                            item = null;
                            // The value is stored as text and parsed only when a later centralv2
                            // record uses it. A non-numeric value therefore fails there, not here.
                            str3 = strArray[1];
                            continue;

                        case "centralbaudrates":
                            item = null;
                            str4 = strArray[1];
                            continue;

                        case "centralv2":
                            item = null;
                            num = int.Parse(strArray[1]);
                            string str6 = strArray[2];
                            byte num3 = byte.Parse(strArray[3]);
                            string text1 = strArray[4];
                            int num4 = int.Parse(strArray[5]);
                            string str7 = strArray[6];
                            string str8 = strArray[7];
                            // A preceding "centralen" record replaces field 7 of this record, and
                            // a preceding "fnc" record replaces field 8.
                            if (str2 != null)
                            {
                                str8 = str2;
                            }
                            int num5 = int.Parse(strArray[8]);
                            if (str3 != null)
                            {
                                num5 = int.Parse(str3);
                            }
                            int num6 = int.Parse(strArray[9]);
                            string str9 = "";
                            bool flag2 = false;
                            // Lines with at least 12 fields supply their own USB address and flag
                            // in fields 10 and 11. Shorter lines keep an empty address and take
                            // the flag from a preceding "centralbaudrates" record, or false if
                            // there was none.
                            if (strArray.Length >= 12)
                            {
                                str9 = strArray[10];
                                flag2 = bool.Parse(strArray[11]);
                            }
                            else if (str4 != null)
                            {
                                flag2 = bool.Parse(str4);
                            }
                            CentralUnit unit = new CentralUnit(num3, num4, str6, text1, str7, str8, num5, num6);
                            // When the line has more than 14 fields, the five baud rates are read
                            // from fields 12 through 16.
                            if (strArray.Length > 13)
                            {
                                unit.mBaudRates[0] = int.Parse(strArray[12]);
                                unit.mBaudRates[1] = int.Parse(strArray[13]);
                                unit.mBaudRates[2] = int.Parse(strArray[14]);
                                unit.mBaudRates[3] = int.Parse(strArray[15]);
                                unit.mBaudRates[4] = int.Parse(strArray[0x10]);
                            }
                            unit.mUSBCom = flag2;
                            unit.mUSBAdres = str9;
                            table.centrales.Add(num, unit);
                            continue;

                        case "centralen":
                            item = null;
                            str2 = strArray[1];
                            continue;

                        case "room":
                            item = null;
                            num = int.Parse(strArray[1]);
                            str6 = strArray[2];
                            int num7 = int.Parse(strArray[3]);
                            // Fields 4 to 8 supply five values for the room.
                            int[] numArray = new int[5];
                            for (int j = 0; j < numArray.Length; j++)
                            {
                                int num9 = int.Parse(strArray[j + 4]);
                                // A value with any of bits 12–15 set is kept as is. Otherwise bits
                                // 8–11 are moved up to bits 12–15, the low byte is kept, and bits
                                // 16 and above are dropped. For example, 0x0305 becomes 0x3005,
                                // while 0x1234 stays 0x1234.
                                if ((num9 & 0xf000) != 0)
                                {
                                    numArray[j] = num9;
                                }
                                else
                                {
                                    numArray[j] = ((num9 & 0xf00) << 4) | (num9 & 0xff);
                                }
                            }
                            table.rooms.Add(num, new Room(str6, num7, numArray));
                            // The room with index 0 is always marked as the dummy room.
                            if (num == 0)
                            {
                                table.rooms[num].IsDummyRoom = true;
                            }
                            continue;

                        case "tv":
                            item = null;
                            num = int.Parse(strArray[1]);
                            str6 = strArray[2];
                            num4 = int.Parse(strArray[3]);
                            table.tvs.SetName(num, str6);
                            table.tvs.frequentie[num] = num4;
                            continue;

                        case "cam":
                            item = null;
                            num = int.Parse(strArray[1]);
                            str6 = strArray[2];
                            num4 = int.Parse(strArray[3]);
                            table.cameras.SetName(num, str6);
                            table.cameras.frequentie[num] = num4;
                            // An 8-field camera line has no central field, so the central is set
                            // to 0 and the remaining fields start one position earlier than in the
                            // longer form.
                            if (strArray.Length == 8)
                            {
                                table.cameras.cen[num] = 0;
                                table.cameras.fnc[num] = int.Parse(strArray[4]);
                                table.cameras.ld[num] = int.Parse(strArray[5]);
                                table.cameras.dtmfdoor[num] = strArray[6];
                                table.cameras.dtmftalk[num] = strArray[7];
                            }
                            else
                            {
                                table.cameras.cen[num] = int.Parse(strArray[4]);
                                table.cameras.fnc[num] = int.Parse(strArray[5]);
                                table.cameras.ld[num] = int.Parse(strArray[6]);
                                table.cameras.dtmfdoor[num] = strArray[7];
                                table.cameras.dtmftalk[num] = strArray[8];
                            }
                            continue;

                        case "videodoorphone":
                            // The whole line is passed to InitFromNbt, and the door phone is
                            // stored under its Load value. It then stays current, so the following
                            // lines can attach rooms and a function set to it.
                            item = new TTVideoDoorPhone();
                            item.InitFromNbt(str5, 1);
                            table.videoDoorPhones.Add((int) item.Load, item);
                            continue;

                        // The meaning of this record depends on context. With no current door
                        // phone it sets the table-wide old central and bus. Right after a door
                        // phone, the fields are parsed as that door phone's rooms instead, and the
                        // door phone stays current.
                        case "oldcentral":
                            if (item == null)
                            {
                                table.mOldCentral = int.Parse(strArray[1]);
                                table.mOldCentralBus = int.Parse(strArray[2]);
                                continue;
                            }
                            item.ParseRooms(strArray);
                            continue;

                        case "radio":
                            item = null;
                            num = int.Parse(strArray[1]);
                            str6 = strArray[2];
                            num4 = int.Parse(strArray[3]);
                            table.radios.SetName(num, str6);
                            table.radios.frequentie[num] = num4;
                            continue;
                    }
                }
                reader.Close();
                // Reaching the end of the stream without the closing marker discards everything
                // that was parsed.
                if (!flag)
                {
                    return null;
                }
                return table;
            }
            catch (Exception)
            {
                // The reader is null here if opening the file itself threw.
                if (reader != null)
                {
                    reader.Close();
                }
                return null;
            }
        }
    }
}
