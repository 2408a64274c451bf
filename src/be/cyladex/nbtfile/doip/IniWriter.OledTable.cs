/*
 * Turns one OLED button panel's configuration into files in a per-device folder: a text listing,
 * one checksummed binary per page, string Library blocks and a table.spc summary. The folder is
 * Temp/Devices/<address hash code> under the data directory. ExportButtonPages walks every page
 * and button. For each button it encodes two fixed-width text lines, icon and arrow indexes, the
 * functions resolved by LoadButtonFunctions and two feedback bytes from ComputeFeedbackCodes.
 * Icons are numbered through the caller's shared list and a per-export list that maps shared
 * positions to compact local ones. Motor texts gathered during the page pass are written
 * afterwards in blocks of 28, and their hashes go into table.spc, so the page loop must finish
 * before the spec is written. The remaining methods clear the device tree and let each interface
 * write its data, validate Mitsubishi speeds when such an input exists, and write one file per
 * servus.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.oledtable.oledtable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {
        /// <summary>
        /// Writes oledtable.txt: two header lines, the vertical flag, then for each page a name
        /// line followed by one "bt" record per button. A record always has seven values, with "x"
        /// standing for any absent field. Each non-empty image name is appended to oledLibraryNames
        /// at most once, so the caller's list collects distinct names across calls. Any exception
        /// closes the writer, if it was opened, and returns false. This method creates no folder
        /// itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WriteOledTableFile(AURUS_OLED_Interface oledtable, List<string> oledLibraryNames)
        {
            NbtStreamWriter sw = null;
            try
            {
                // A null table is replaced by an empty OLEDTable, so a file is still produced, and
                // CheckTable runs on whichever table is then used.
                OLEDTable table = oledtable.mOledTable;
                if (table == null)
                {
                    table = new OLEDTable();
                }
                table.CheckTable();

                // The folder name is the hash code of the interface address, the same key
                // ExportButtonPages builds its paths from, so both methods write into one device
                // folder.
                sw = new NbtStreamWriter(EnsureDataDirectory() + "/Temp/Devices/" + oledtable.Address.GetHashCode() + "/oledtable.txt");
                sw.WriteLine("#OLEDTABLE");
                sw.WriteLine("#HORIZONTAL");
                sw.WriteLine("vertical=" + table.getVertical());
                for (int page = 0; page < table.mPages.Length; page++)
                {
                    OLEDPage p = table.mPages[page];
                    sw.WriteLine("pg" + page + "_ttpage=" + p.mName);
                    for (int button = 0; button < p.mButtons.Length; button++)
                    {
                        OLEDButton but = p.mButtons[button];
                        string image = "x";
                        string text1 = "x";
                        string text2 = "x";
                        string arrow = "x";
                        if (but.mImageName != null && but.mImageName != "")
                        {
                            image = but.mImageName;
                            if (!oledLibraryNames.Contains(image))
                            {
                                oledLibraryNames.Add(image);
                            }
                        }
                        // mText may hold fewer than two lines. The Count checks keep the indexer
                        // in range, and an empty string is treated like a missing line, so it
                        // becomes "x".
                        if ((but.mText.Count > 0) && (but.mText[0] != ""))
                        {
                            text1 = but.mText[0];
                        }
                        if (but.mText.Count > 1 && but.mText[1] != "")
                        {
                            text2 = but.mText[1];
                        }
                        if (but.mArrowName != null && but.mArrowName != "")
                        {
                            arrow = but.mArrowName;
                        }
                        sw.WriteAllObjects(new object[] { "bt", button, but.mCoupled, image, text1, text2, arrow });
                    }
                }
                sw.Close();
            }
            catch (Exception)
            {
                if (sw != null)
                {
                    sw.Close();
                }
                // Failure is reported only through the return value; the caught exception itself
                // is discarded.
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds page0.bin, page1.bin and so on, the Library blocks and table.spc for one OLED
        /// interface. A failed motor lookup is rethrown when exception is true, which ends the
        /// export at that button. The rethrown exception then reaches the outer catch like any
        /// other. When exception is false, the failure is stored and the export continues. Anything
        /// collected is raised together as one AggregateException after the work, so a normal
        /// return is always true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ExportButtonPages(AURUS_OLED_Interface oledtable, List<IconItem> oledLibraryIds, string serial, DoipTable mDoipTable, bool exception = true)
        {
            List<Exception> exList = new List<Exception>();
            try
            {
                // From here on oledtable refers to the result of copyOledinputInterface. Button
                // lookups and the device path below use that result.
                oledtable = oledtable.copyOledinputInterface();
                OLEDTable t = oledtable.mOledTable.getTableForTransmit(serial);
                List<int> oledLibraryIndexes = new List<int>();
                List<string> namesOfControlledDevices = new List<string>();

                t.CheckTable();
                if (t == null)
                {
                    t = new OLEDTable();
                }
                // lenTemps ends as one more than the highest of pages 0 to 3 that has a button
                // with a nonzero short or long function. Page 0 counts as soon as it has any
                // button. Example: functions only on page 2 give 3, even if page 1 is empty. It
                // becomes the first number in table.spc.
                int lenTemps = 0;
                // Page files are written with File.WriteAllBytes, which needs the device folder to
                // exist, so it is created here when missing.
                if (!Directory.Exists(EnsureDataDirectory() + "/Temp/Devices/" + oledtable.Address.GetHashCode()))
                { Directory.CreateDirectory(EnsureDataDirectory() + "/Temp/Devices/" + oledtable.Address.GetHashCode()); }
                #region single pages

                // One entry per page: the page's checksum, or 0 when the page is counted as
                // unused.
                int[] pagesHashes = new int[t.mPages.Length];
                for (int pageId = 0; pageId < t.mPages.Length; pageId++)
                {
                    List<byte> pagesData = new List<byte>();
                    OLEDPage pg = t.mPages[pageId];
                    // Byte 0 is the one-based page number. The four checksum bytes are inserted
                    // after it only once the rest of the page is complete, so the checksum does
                    // not cover itself.
                    pagesData.Add((byte)(pageId + 1));

                    bool isPageUsed = false;
                    // Bit n is set when button n is bistable. Buttons are looked up by key pageId
                    // * 8 + butt, so page 2, button 3 is key 19.
                    byte pagesBistable = 0x0;

                    for (int butt = 0; butt < pg.mButtons.Length; butt++)
                    {
                        OLEDButton but = pg.mButtons[butt];
                        // LoadButtonFunctions repeats this same key lookup for the same button.
                        TTButton button = oledtable.GetButtonForKey(pageId * 8 + butt);
                        int bisteable = 0;
                        if (button.IsBistable) bisteable = 1;
                        pagesBistable |= (byte)(bisteable << butt);
                        // For pages 0 to 3, isPageUsed becomes true only on the button that raises
                        // lenTemps; later buttons on the page find the condition false but the
                        // flag stays set. Pages from 4 on always count as used. Example: page 1
                        // with no functions is unused, while page 0 is always used when it has
                        // buttons.
                        if (lenTemps < pageId + 1 && pageId < 4)
                        {
                            if (pageId == 0 || button.getSFnc() != 0 || button.getLFnc() != 0)
                            {
                                lenTemps = pageId + 1;
                                isPageUsed = true;
                            }
                        }
                        else if (pageId >= 4)
                        {
                            isPageUsed = true;
                        }
                        // Each text line takes exactly 16 bytes via EncodeFixedText, so a button
                        // record always starts with 32 bytes of text.
                        byte[] line1 = GetButtonTextBytes(0, but);
                        pagesData.AddRange(line1);

                        byte[] line2 = GetButtonTextBytes(1, but);

                        pagesData.AddRange(line2);
                        // An image costs two bytes: the index of the entry built with true, then
                        // either the index of the entry built with false or 0. The false entry is
                        // added only when the library icon has an off image. Without an image,
                        // both bytes are 0, so every button record keeps the same size.
                        if (but.mImageName != null && but.mImageName != "")
                        {
                            int tempIndexImage = 0;
                            IconItem i = new IconItem(but.mImageName, true, pg.getVertical());
                            if (!oledLibraryIds.Contains(i))
                            {
                                oledLibraryIds.Add(i);
                            }
                            // tempIndexImage is the one-based position in the shared
                            // oledLibraryIds, and Contains and IndexOf rely on IconItem equality.
                            // The byte written is the one-based position of that value in
                            // oledLibraryIndexes. Example: the shared list holds 5 items and this
                            // icon is new, so it becomes 6. If it is the first icon of this
                            // export, oledLibraryIndexes becomes {6} and byte 1 is written.
                            tempIndexImage = oledLibraryIds.IndexOf(i) + 1;
                            if (oledLibraryIndexes.Contains(tempIndexImage))
                            {
                                pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexImage)));
                            }
                            else
                            {
                                oledLibraryIndexes.Add(tempIndexImage);
                                pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexImage)));
                            }
                            if (OLEDLibrary.mOledIcons[but.mImageName].mOffImage != null)//must have bisteable
                            {
                                tempIndexImage = 0;
                                i = new IconItem(but.mImageName, false, pg.getVertical());
                                if (!oledLibraryIds.Contains(i))
                                {
                                    oledLibraryIds.Add(i);
                                }
                                tempIndexImage = oledLibraryIds.IndexOf(i) + 1;
                                if (oledLibraryIndexes.Contains(tempIndexImage))
                                {
                                    pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexImage)));
                                }
                                else
                                {
                                    oledLibraryIndexes.Add(tempIndexImage);
                                    pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexImage)));
                                }
                            }
                            else
                            {
                                pagesData.Add((byte)(0));
                            }
                        }
                        else
                        {
                            pagesData.Add((byte)0);
                            pagesData.Add((byte)0);
                        }
                        // The arrow takes one byte, indexed the same two-step way as the image, or
                        // 0 when there is no arrow name.
                        if (but.mArrowName != null && but.mArrowName != "")
                        {
                            int tempIndexArrow = 0;
                            IconItem i = new IconItem(but.mArrowName, pg.getVertical());
                            if (!oledLibraryIds.Contains(i))
                            {
                                oledLibraryIds.Add(i);
                            }
                            tempIndexArrow = oledLibraryIds.IndexOf(i) + 1;
                            if (oledLibraryIndexes.Contains(tempIndexArrow))
                            {
                                pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexArrow)));
                            }
                            else
                            {
                                oledLibraryIndexes.Add(tempIndexArrow);
                                pagesData.Add((byte)(1 + oledLibraryIndexes.IndexOf(tempIndexArrow)));
                            }
                        }
                        else
                        {
                            pagesData.Add((byte)0);
                        }
                        pagesData.Add(but.getSlaveIndex(butt));
                        byte short_fnc = 0x0;
                        byte short_cen = 0x0;
                        byte short_act = 0x0;
                        byte long_fnc = 0x0;
                        byte long_cen = 0x0;
                        byte long_act = 0x0;
                        short short_load = 0x0;
                        short long_load = 0x0;
                        // The short values always come back filled. The long values keep these
                        // zeros when the button has no short function, because LoadButtonFunctions
                        // then copies the long action into the short slots only.
                        LoadButtonFunctions(ref short_fnc, ref short_load, ref short_cen, ref short_act, ref long_fnc, ref long_load, ref long_cen, ref long_act, oledtable, pageId, butt);
                        pagesData.Add(short_act);
                        pagesData.Add(short_fnc);
                        // Only the low load byte is written here, taken before the adjustments
                        // below. Those adjustments therefore affect only the high part that goes
                        // into the combined byte after them.
                        pagesData.Add((byte)(short_load & 0x00ff));
                        byte temperature = 0;
                        byte returnAct = 0;
                        byte returnShortDimType = 0;
                        byte returnLongDimType = 0;
                        if (short_fnc == 31)// rgbw
                        {
                            // Masking to the low byte leaves nothing for the high part, so the
                            // combined byte carries only the centrale.
                            short_load &= 0xff;
                        }
                        if (short_fnc == 0x81 || short_fnc == 0x77)//internal call or shortPressMacro
                        {
                            short_load = 0;
                        }
                        else if (short_fnc == 103)//motors
                        {
                            // Motor lookup by centrale, function and load. If it fails and
                            // exception is false, m stays null and the four bytes that follow
                            // remain 0.
                            TTMotorBase m = null;
                            try
                            {
                                m = (TTMotorBase)mDoipTable.GetDevice(short_cen, short_fnc, short_load);
                            }
                            catch (Exception ex)
                            {
                                if (exception)
                                {
                                    throw ex;
                                }
                                exList.Add(ex);
                            }

                            if (m != null)
                            {
                                // The motor's ZeroText and HundredText are stored in
                                // namesOfControlledDevices and replaced by their one-based
                                // indexes. That list is later written by WriteImageBlocks, so the
                                // indexes point into the Library files. The byte casts on the
                                // times keep only the low eight bits, so 300 becomes 44.
                                temperature = GetStringIndex(m.mMotorType.ZeroText, namesOfControlledDevices);
                                returnAct = GetStringIndex(m.mMotorType.HundredText, namesOfControlledDevices);
                                returnShortDimType = (byte)m.mOpenningTime;
                                returnLongDimType = (byte)m.mClosingTime;
                            }
                        }
                        else if (short_fnc == 0x14)//sensor
                        {
                            // A known sensor supplies its screen option, cut to seven bits. The
                            // load keeps its low 12 bits, so 0x1234 becomes 0x0234 and leaves 0x02
                            // for the high part.
                            if (mDoipTable.sensors.ContainsKey(short_load))
                            {
                                temperature = (byte)(mDoipTable.sensors[short_load].GetScreenOptionShort(mDoipTable.getTableId()) & 0x7f);
                            }
                            short_load &= 0x0FFF;
                        }
                        else if (short_fnc == 0x0E)//timer
                        {
                            short_load &= 0x0FF;
                        }
                        // The upper nibble holds the centrale and the lower bits hold the high
                        // load byte. Example: load 0x0234 and centrale 3 give 0x02 | 0x30 = 0x32.
                        // The byte cast keeps only the low four bits of the shifted centrale.
                        pagesData.Add((byte)((((short_load & 0xff00) >> 8) | (short_cen << 4))));
                        pagesData.Add(temperature);
                        pagesData.Add(returnAct);
                        pagesData.Add(returnShortDimType);
                        pagesData.Add(returnLongDimType);
                        pagesData.Add((byte)0);
                        pagesData.Add((byte)0);
                        // short_load is passed after the masking above, while the long values are
                        // passed as LoadButtonFunctions left them. Counting every field, each
                        // button adds 48 bytes to the page.
                        byte[] param = ComputeFeedbackCodes(short_cen, short_fnc, short_load, short_act, long_cen, long_fnc, long_load, long_act, but.mCoupled, but, mDoipTable);
                        pagesData.Add((byte)(param[0]));
                        pagesData.Add((byte)(param[1]));
                    }
                    // After the buttons come the bistable byte, seven zero padding bytes and the
                    // 16-byte page name. With eight buttons that is 1 + 384 + 24 = 409 bytes
                    // checksummed, or 413 in the file.
                    pagesData.Add(pagesBistable);
                    for (int bytePad = 0; bytePad < 7; bytePad++)//padding
                    {
                        pagesData.Add(0);
                    }
                    byte[] pgName = EncodeFixedText(pg.mName);
                    for (int i = 0; i < pgName.Length; i++)
                    {
                        pagesData.Add(pgName[i]);
                    }

                    int hash = Checksum.GetHashCPP(pagesData);
                    // An unused page is still written to its file with its checksum inside; only
                    // the entry recorded for table.spc becomes 0.
                    if (isPageUsed)
                    {
                        pagesHashes[pageId] = hash;
                    }
                    else
                    {
                        pagesHashes[pageId] = 0; //unused page
                    }
                    // The checksum is stored low byte first at indexes 1 to 4. Example: 0x12345678
                    // is stored as 78 56 34 12.
                    pagesData.Insert(1, (byte)(hash & 0xff));
                    pagesData.Insert(2, (byte)((hash & 0xff00) >> 8));
                    pagesData.Insert(3, (byte)((hash & 0xff0000) >> 16));
                    pagesData.Insert(4, (byte)((hash & 0xff000000) >> 24));

                    File.WriteAllBytes(EnsureDataDirectory() + "/Temp/Devices/" +
                       oledtable.Address.GetHashCode() + "/page" + pageId + ".bin", pagesData.ToArray());
                }
                #endregion

                // This call must come after the page loop, because the motor lookups fill
                // namesOfControlledDevices while the pages are built.
                int[] libraryHashes = WriteImageBlocks(oledtable, namesOfControlledDevices);

                #region spec
                // table.spc is written in ASCII. Its first line is "{" followed by lenTemps and
                // every page hash; for example, lenTemps 2 with hashes 5, 0, 7 gives "{2,5,0,7".
                // Its second line is the fixed ",0".
                StreamWriter sw = new StreamWriter(EnsureDataDirectory() + "/Temp/Devices/" + oledtable.Address.GetHashCode() + "/table.spc", false, Encoding.ASCII);
                string pageHash = "";
                int dimHash = 0;
                for (int line = 0; line < pagesHashes.Length; line++)
                {
                    pageHash += "," + pagesHashes[line];
                }
                sw.WriteLine("{" + lenTemps + pageHash);
                sw.WriteLine("," + dimHash);

                // The third line lists, after a leading 0, the shared-list position of each icon
                // in local order, so the k-th value after the 0 belongs to local index k. The
                // fourth line lists the Library block hashes in the same style.
                string libHash = "{0";
                for (int timing = 0; timing < oledLibraryIndexes.Count; timing++)
                {
                    libHash += "," + oledLibraryIndexes[timing];
                }
                sw.WriteLine(libHash);
                string arrayHash = "{0";
                foreach (int n in libraryHashes)
                {
                    arrayHash += "," + n;
                }
                sw.WriteLine(arrayHash);

                sw.Flush();
                sw.Close();
                #endregion
            }
            catch (Exception ex)
            {
                // The outer catch also receives a motor lookup exception that was rethrown, so
                // that exception is aggregated like any other.
                exList.Add(ex);
            }
            if (exList.Count > 0)
            {
                throw new AggregateException(exList);
            }
            return true;
        }

        /// <summary>
        /// Splits the names into blocks of at most 28 and writes them as Library0.bin, Library1.bin
        /// and so on, collecting each block's hash in order. Example: 60 names give blocks of 28,
        /// 28 and 4. An empty list writes no file and returns an empty array, so the last line of
        /// table.spc is just "{0".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int[] WriteImageBlocks(AURUS_OLED_Interface oledtable, List<string> namesOfControlledDevices)
        {
            List<int> libraryHashes = new List<int>();
            //  Library
            for (int i = 0; i < namesOfControlledDevices.Count; i += 28)
            {
                int countInFile = 28;
                // Only the final block can be shorter than 28; this keeps GetRange inside the
                // list.
                if (i + countInFile > namesOfControlledDevices.Count)
                {
                    countInFile = namesOfControlledDevices.Count - i;
                }
                int hash = WriteStringBlock(EnsureDataDirectory() + "/Temp/Devices/" + oledtable.Address.GetHashCode()
                    + "/Library" + (i / 28) + ".bin", namesOfControlledDevices.GetRange(i, countInFile));
                libraryHashes.Add(hash);
            }

            return libraryHashes.ToArray();
        }

        /// <summary>
        /// Appends each name as a variable-length terminated entry, checksums the result, then
        /// prepends the checksum converted by NumberHelper.IntToByteArray. Returns the checksum for
        /// table.spc. The checksum covers the names only, not its own prefix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int WriteStringBlock(string path, List<string> names)
        {
            List<byte> libBytes = new List<byte>();
            foreach (string name in names)
            {
                AppendPaddedUnicode(libBytes, name);
            }
            int hash = Checksum.GetHashCPP(libBytes);
            libBytes.InsertRange(0, NumberHelper.IntToByteArray(hash));
            File.WriteAllBytes(path, libBytes.ToArray());
            return hash;
        }

        /// <summary>
        /// Returns the one-based position of name in names, appending the name first when it is
        /// new. Example: with {"A","B"}, "B" gives 2 and "C" is added and gives 3. Positions above
        /// 255 are capped, so every name from the 255th on yields 255, although later new names are
        /// still appended.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte GetStringIndex(string name, List<string> names)
        {
            int ind = names.IndexOf(name);
            if (ind == -1)
            {
                names.Add(name);
                ind = names.Count;
            }
            else
            {
                ind++;
            }
            if (ind > 0xff)
            {
                ind = 0xff;
            }
            return (byte)ind;
        }

        /// <summary>
        /// Resolves a button's short and long actions. When the short action's function is 0, the
        /// long action fills the short slots and the long slots keep the caller's values. The
        /// remappings then run in order on each side. Function 6 becomes 0x67. A timer moves its
        /// load into the action, then sets the load to 1 if that action is 5, otherwise 0, and
        /// clears the centrale. Function 0x0C becomes 0x05. IR moves its load into the action and
        /// replaces the load with the address hash code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadButtonFunctions(ref byte shortFnc, ref short shortLoad, ref byte shortCen, ref byte shortAct, ref byte longFnc, ref short longLoad, ref byte longCen, ref byte longAct, InputInterface input, int page, int button)
        {
            TTButton t = input.GetButtonForKey(page * 8 + button);
            if (t.kort.mFnc != 0)
            {
                shortFnc = t.kort.mFnc;
                shortLoad = t.kort.Load;
                shortCen = t.kort.mCentrale;
                shortAct = t.kort.Act;
                longFnc = t.lang.mFnc;
                longLoad = t.lang.Load;
                longCen = t.lang.mCentrale;
                longAct = t.lang.Act;
            }
            else
            {
                shortFnc = t.lang.mFnc;
                shortLoad = t.lang.Load;
                shortCen = t.lang.mCentrale;
                shortAct = t.lang.Act;
            }
            if (shortFnc == 6)//relaymotormodule
            {
                shortFnc = 0x67;
            }
            if (longFnc == 6)//relaymotormodule
            {
                longFnc = 0x67;
            }
            if (shortFnc == 0x0E)//timer
            {
                // The byte cast keeps the low eight bits, so a load of 0x0105 gives action 5 and
                // therefore load 1.
                shortAct = (byte)shortLoad;
                if (shortAct == 5)
                {
                    shortLoad = 1;
                }
                else
                {
                    shortLoad = 0;
                }
                shortCen = 0;
            }
            if (longFnc == 0x0E)//timer
            {
                longAct = (byte)longLoad;
                if (longAct == 5)
                {
                    longLoad = 1;
                }
                else
                {
                    longLoad = 0;
                }
                longCen = 0;
            }
            if (shortFnc == 0x0C)//led+rgbw same ammportant
            {
                shortFnc = 0x05;
            }
            if (longFnc == 0x0C)//led+rgbw same ammportant
            {
                longFnc = 0x05;
            }
            if (shortFnc == 30)//IR
            {
                shortAct = (byte)shortLoad;
                // The short cast keeps only the low 16 bits of GetHashCodeNC.
                shortLoad = (short)input.Address.GetHashCodeNC();
            }
            if (longFnc == 0x1E)//IR
            {
                longAct = (byte)longLoad;
                longLoad = (short)input.Address.GetHashCodeNC();
            }
        }

        /// <summary>
        /// Produces the two feedback bytes of a button record. First, a switch on the short
        /// function and action picks the first byte. Many cases return at once, which skips the
        /// second step. Otherwise, when the long action targets the same centrale, load and
        /// function, a second code from the long side fills the first byte if it is still 0, and
        /// the second byte if not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] ComputeFeedbackCodes(byte shortCen, byte shortFnc, short shortLoad, byte shortAct, byte longCen, byte longFnc,
            short longLoad, byte longAct, int coupled, OLEDButton button, DoipTable d)
        {
            byte[] ret = new byte[2];
            // Nonzero values stored on the button take precedence over every computed code.
            if (button.mParam1 != 0x00 || button.mParam2 != 0x00)
            {
                ret[0] = button.mParam1;
                ret[1] = button.mParam2;
                return ret;
            }
            switch (shortFnc)
            {
                case 0x02://kanalen
                    {
                        ret[0] = SelectDefaultFeedback(shortCen, shortFnc, shortLoad, shortAct, longCen, longFnc, longLoad, longAct);
                        return ret;
                    }
                case 8://maintenance
                    {
                        // Other maintenance actions fall through to the long-action step with both
                        // bytes still 0.
                        if (shortAct == 19 || shortAct == 18 || shortAct == 16)//scenarios
                        {
                            ret[0] = SelectDefaultFeedback(shortCen, shortFnc, shortLoad, shortAct, longCen, longFnc, longLoad, longAct);
                            return ret;
                        }
                        break;
                    }
                case 0x13://audio
                    {
                        ret[0] = 0x0d;
                        return ret;
                    }
                case 0x06:
                case 0x67:
                    {
                        // The first byte becomes 0x06 only when the motor is found and
                        // HashFeedback is true. Either way the method returns here, so an unknown
                        // motor yields {0, 0}.
                        TTMotorBase m = (TTMotorBase)d.TryGetDevice(shortCen, shortFnc, shortLoad);
                        if (m != null && m.HashFeedback())
                        {
                            ret[0] = 0x06;
                        }
                        return ret;
                    }
                case 20:
                case 30:
                case 31:
                    {
                        // For these functions the action decides. Cases ending in break continue
                        // to the long-action step. There, a nonzero first byte sends the long code
                        // to the second byte: short function 20 with action 51, and a matching
                        // long action 30, give {0x41, 0x1E}.
                        switch (shortAct)
                        {
                            case 21:
                            case 22://custom temp
                                {
                                    ret[0] = 0x41;
                                    // Only function 30 fixes the second byte and returns here;
                                    // functions 20 and 31 go on to the long-action step.
                                    if (shortFnc == 30)
                                    {
                                        ret[1] = 0x35;
                                        return ret;
                                    }
                                    break;
                                }
                            case 51:
                                {
                                    ret[0] = 0x41;
                                    break;
                                }
                            case 30:
                            case 52://IR
                                {
                                    ret[0] = 0x1E;
                                    break;
                                }
                            case 31:
                            case 55:
                                {
                                    ret[0] = 0x1F;
                                    break;
                                }
                            case 50:
                            case 64:
                                {
                                    ret[0] = 0x40;
                                    break;
                                }
                            case 12:
                            case 13:
                                {
                                    ret[0] = 0x0c;
                                    if (shortFnc == 30)
                                    {
                                        ret[1] = 0x10;
                                        return ret;
                                    }
                                    break;
                                }
                            case 32:
                            case 33:
                                {
                                    ret[0] = 0x20;
                                    return ret;
                                }
                            case 111://wiperstemp
                                {
                                    ret[0] = 0x6F;
                                    break;
                                }
                            case 112:
                                {
                                    ret[0] = 0x71;
                                    ret[1] = 0x70;
                                    return ret;
                                }
                            case 16:
                            case 17:
                                {
                                    // When coupled is 0, these actions return {0, 0} without
                                    // consulting the long action.
                                    if (coupled == 0)
                                    {
                                        return ret;
                                    }
                                    ret[0] = 0x10;
                                    break;
                                }
                            case 53:
                            case 54:
                                {
                                    if (coupled == 0)
                                    {
                                        return ret;
                                    }
                                    ret[0] = 0x35;
                                    break;
                                }
                            case 88:
                            case 89://datagrabber pm25 co2
                                {
                                    if (coupled == 0)
                                    {
                                        return ret;
                                    }
                                    // 113 and 112 are 0x71 and 0x70, the same pair that action 112
                                    // writes.
                                    ret[0] = 113;
                                    ret[1] = 112;
                                    return ret;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case 14://timer
                    {
                        if (shortAct == 0x79 || shortAct == 0x7A) //scenarios
                        {
                            ret[0] = 0x79;
                        }
                        break;
                    }
            }
            // With no short function, LoadButtonFunctions leaves the long values at the caller's
            // zeros. This step then matches only if the short centrale, load and function are all
            // 0 as well.
            if (longCen == shortCen && longLoad == shortLoad && longFnc == shortFnc)
            {
                byte p = 0x00;
                switch (longFnc)
                {
                    case 0x02://kanalen
                        {
                            p = 0x02;
                            break;
                        }
                    case 8://maintenance
                        {
                            if (longAct == 19 || longAct == 18 || longAct == 16)//scenarios
                            {
                                p = 0x02;
                            }
                            break;
                        }
                    case 19://audio
                        {
                            p = 0x0d;
                            break;
                        }
                    case 0x06:
                    case 0x67:
                        {
                            p = 0x06;
                            break;
                        }
                    case 20:
                    case 30:
                    case 31:
                        {
                            switch (longAct)
                            {
                                case 21:
                                case 22://custom temp
                                    {
                                        p = 0x41;
                                        break;
                                    }
                                case 30:
                                case 52://IR
                                    {
                                        p = 0x1e;
                                        break;
                                    }
                                case 31:
                                case 55:
                                    {
                                        p = 0x1F;
                                        break;
                                    }
                                case 50:
                                case 64:
                                    {
                                        p = 0x40;
                                        break;
                                    }
                                case 12:
                                case 13:
                                    {
                                        p = 0x0c;
                                        break;
                                    }
                                case 32:
                                case 33:
                                    {
                                        // Unlike the other long actions, 32 and 33 set the first
                                        // byte directly and return, replacing whatever the first
                                        // switch chose.
                                        ret[0] = 0x20;
                                        return ret;
                                    }
                                case 111:
                                    {
                                        p = 0x6F;
                                        break;
                                    }
                                case 16:
                                case 17:
                                    {
                                        // Here coupled 0 returns the bytes as they stand: the
                                        // first switch's result is kept and no long code is added.
                                        if (coupled == 0)
                                        {
                                            return ret;
                                        }
                                        p = 0x10;
                                        break;
                                    }
                                case 53:
                                case 54:
                                    {
                                        if (coupled == 0)
                                        {
                                            return ret;
                                        }
                                        p = 0x35;
                                        break;
                                    }
                                default:
                                    break;
                            }
                            break;
                        }
                    case 14:
                        {
                            if (shortAct == 0x79 || shortAct == 0x7A) //scenarios
                            {
                                p = 0x79;
                            }
                            break;
                        }
                }
                // Cases that set ret[1] always return earlier, so only ret[0] can already be
                // nonzero here. A second byte written here therefore never replaces one chosen
                // above.
                if (ret[0] == 0)
                {
                    ret[0] = p;
                }
                else
                {
                    ret[1] = p;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns 0x10 when the long action hits the same centrale, function and load with action
        /// 16, 18 or 19, and 0x02 otherwise. Example: short and long both on centrale 1, function
        /// 2, load 7, with long action 18, give 0x10.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte SelectDefaultFeedback(byte shortCen, byte shortFnc, short shortLoad, byte shortAct, byte longCen, byte longFnc,
            short longLoad, byte longAct)
        {
            if (longCen == shortCen && longFnc == shortFnc && longLoad == shortLoad && (longAct == 18 || longAct == 19 || longAct == 16))
            {
                return 0x10;
            }
            return 0x02;
        }

        /// <summary>
        /// Appends at most seven UTF-16 little-endian characters, 14 bytes, followed by two zero
        /// bytes. Entries therefore vary from 2 to 16 bytes. "AB" becomes 41 00 42 00 00 00, and an
        /// empty string writes only the two zero bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AppendPaddedUnicode(List<byte> ln, string st)
        {
            if (st.Length > 0)
            {
                byte[] temp = System.Text.Encoding.Unicode.GetBytes(st);
                for (int i = 0; i < temp.Length && i < 7 * 2; i++)
                {
                    ln.Add(temp[i]);
                }
            }
            ln.Add(0x00);
            ln.Add(0x00);
        }
        /// <summary>
        /// A missing or null line is encoded as an empty string, which gives 16 zero bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] GetButtonTextBytes(int ln, OLEDButton b)
        {
            string st = null;
            if (b.mText.Count > ln)
            {
                st = b.mText[ln];
            }
            if (st == null)
            {
                st = "";
            }
            return EncodeFixedText(st);
        }
        /// <summary>
        /// Returns exactly 16 bytes: the first eight characters in UTF-16, zero-filled after them.
        /// "ABC" fills 6 bytes and leaves 10 zeros. An eight-character text fills all 16 bytes with
        /// no terminating zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] EncodeFixedText(string str)
        {
            int max = 8;
            if (str.Length > max)
            {
                str = str.Substring(0, max);
            }
            byte[] temp = Encoding.Unicode.GetBytes(str);

            byte[] strB = new byte[16];
            temp.CopyTo(strB, 0);

            return strB;
        }

        /// <summary>
        /// Recursively deletes Temp/Devices under basePath and ignores any failure, including a
        /// missing folder. Then every input and output interface writes its own data. The
        /// non-short-circuit &amp;= calls every interface even after one returns false, and the
        /// result is true only if all of them succeeded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WriteAllInterfaceData(DoipTable table, int tableId)
        {
            try
            {
                Directory.Delete(basePath + "/Temp/Devices", true);
            }
            catch (Exception)
            {
            }
            bool result = true;
            foreach (InputInterface input in table.iinterfaces.Values)
            {
                result &= input.WriteInterfaceData(table, tableId, basePath);
            }
            foreach (OutputInterface output in table.ointerfaces.Values)
            {
                result &= output.WriteInterfaceData(table, tableId, basePath);
            }
            return result;
        }

        /// <summary>
        /// Returns true without validating when no input interface is of kind MITSUBISHI; the loop
        /// stops at the first match. Otherwise the result comes from the speed table's Validate
        /// against the data directory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ValidateMitsubishiSpeeds(DoipTable table)
        {
            bool found = false;
            foreach (InputInterface input in table.iinterfaces.Values)
            {
                if (input.Kind == Interfaces.MITSUBISHI)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return true;
            }
            return table.mitsubishiSpeeds.Validate(EnsureDataDirectory());
        }

        /// <summary>
        /// Writes one Unicode file per servus, named by its key, in the form IniReader.ReadServusV1
        /// reads: an empty line first and last, a line per room, icon slot and setting. Only rooms
        /// and icon slots with a nonzero function are written. Any exception gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WriteServusFiles(DoipTable table)
        {
            try
            {
                for (int index = 0; index < table.servussen.Count; index++)
                {
                    NBTTABLE.Servus servus = table.servussen.Values[index];
                    // Each key overwrites its own file, since append is false. Keys and Values are
                    // read at the same index, so every file pairs a key with its servus.
                    StreamWriter sw = new StreamWriter(EnsureDataDirectory() + "/servus" + table.servussen.Keys[index] + ".dat", false, Encoding.Unicode);
                    sw.WriteLine("");
                    for (int room = 0; room < servus.rooms.fnc.Length; room++)
                    {
                        if (servus.rooms.fnc[room] != 0)
                        {
                            // The room number written is the array position, and fnc, load and
                            // options are read at that same position.
                            sw.WriteLine("IF;" + room + ";" + servus.rooms.fnc[room] + ";" + servus.rooms.load[room] + ";" + servus.rooms.options[room]);
                        }
                    }
                    // Icons form a two-dimensional grid. Every cell holds parallel arrays indexed
                    // by n, so a line records the cell coordinates, the slot and that slot's
                    // function, load, centrale and options.
                    for (int x = 0; x < servus.icons.GetLength(0); x++)
                    {
                        for (int y = 0; y < servus.icons.GetLength(1); y++)
                        {
                            for (int n = 0; n < servus.icons[x, y].fnc.Length; n++)
                            {
                                if (servus.icons[x, y].fnc[n] != 0)
                                {
                                    sw.WriteLine("BT;" + x + ";" + y + ";" + n + ";" + servus.icons[x, y].fnc[n] + ";" + servus.icons[x, y].load[n] + ";" + servus.icons[x, y].mCen[n] + ";" + servus.icons[x, y].options[n]);
                                }
                            }
                        }
                    }
                    // A null settings collection writes no SET lines.
                    if (servus.mSettings != null)
                    {
                        for (int s = 0; s < servus.mSettings.Count; s++)
                        {
                            sw.WriteLine("SET;" + servus.mSettings.Keys[s] + ";" + servus.mSettings.Values[s]);
                        }
                    }
                    sw.WriteLine("");
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }
            catch (Exception)
            {
                // Files already completed before the failure stay on disk.
                return false;
            }
        }
    }
}
