/*
 * Writes parts of an export for a DoipTable. Several helpers write one XML element per input
 * button present, object, module or device through a shared XmlTextWriter, and ExportOledPackage
 * builds a folder of OLED images and checksummed binary files under CFile.TempDir. The element
 * writers differ in element name, in which central unit they put in Ss or centralUnit, and in the
 * last argument they pass to pTable.MakeString. ExportOledPackage runs in a fixed order. It
 * temporarily adds a placeholder icon to OLEDLibrary.mOledIcons, lets WriteOledTableFile and
 * ExportButtonPages fill lists of used icons and icon items, and writes the system block and icon
 * images through WriteIconImage. It then folds the collected checksums into each Images.conf
 * before removing the placeholder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using be.cyladex.nbtfile.doip.interfaces;
using System.IO;
using be.cyladex.resources.Resources;
using System.Resources;
using System.Xml;
using be.cyladex.nbtfile.doip;
using System.Xml.Schema;
using be.cyladex.oledtable.oledtable;
using be.cyladex.irtable;
using be.cyladex.irtable.irtable;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {
        /// <summary>
        /// Writes a Data element for each button from position btnindex up to mInpCount, both
        /// 1-based and inclusive. GetButtonAtIndex takes a 0-based index, so position i reads
        /// button i - 1, and positions with no button are skipped. The instance number is mInpStart
        /// + i - 1, so with mInpStart 10, position 3 gives instance 12. If btnindex is above
        /// mInpCount nothing is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteInputButtons(InputInterface iinterface, int btnindex, XmlTextWriter writer)
        {
            string info = "";
            for (int i = btnindex; i <= iinterface.mInpCount; i++)
            {
                TTButton button = iinterface.GetButtonAtIndex(i - 1);
                if (button != null)
                {
                    // Info starts with the instance, the interface address and the position, each
                    // followed by a semicolon. Another semicolon is added before the label below,
                    // so the text reads for example 12;<address>;3;;<label>.
                    string start = (iinterface.mInpStart + i - 1) + ";" + iinterface.Address.ToString() + ";" + i + ";";
                    // A button whose info is blank after trimming gets a label made of the
                    // "button" resource text followed by the instance number, for example that
                    // text and 12.
                    if (button.GetInfo().Trim().Equals(""))
                    {
                        info = start + ";" + this.labelResources.GetString("button") + " " + (iinterface.mInpStart + i - 1);
                    }
                    else
                    {
                        info = start + ";" + button.GetInfo().Trim();
                    }
                    writer.WriteStartElement("Data");
                    // Ss carries the central unit of the interface's address, unlike the object
                    // and module writers, which write 0 there.
                    writer.WriteAttributeString("Ss", iinterface.Address.CentralUnit + "");
                    writer.WriteAttributeString("Id", 0x34 + "");
                    int instance = iinterface.mInpStart + i - 1;
                    writer.WriteAttributeString("Inst", instance + "");
                    writer.WriteAttributeString("Val1", 0 + "");
                    writer.WriteAttributeString("Val2", 0 + "");
                    writer.WriteAttributeString("Val3", 0 + "");
                    writer.WriteAttributeString("Val5", 0 + "");
                    writer.WriteAttributeString("Info", info);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes one Data element per entry of aList, in the list's index order. Inst is the
        /// entry's key, Ss is fixed at 0 and Val5 at 128, and Info comes from pTable.MakeString for
        /// the same Id and key with 0 as the last argument. The entries' values are not read, so
        /// only the keys matter; an empty list writes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteObjectEntries<TObject>(ObjectList<int, TObject> aList, int Id, XmlTextWriter writer, DoipTable pTable)
            where TObject : TTObject
        {
            for (int i = 0; i < aList.Count; i++)
            {
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("Ss", "0");
                writer.WriteAttributeString("Id", Id + "");
                writer.WriteAttributeString("Inst", aList.Keys[i] + "");
                writer.WriteAttributeString("Val1", 0 + "");
                writer.WriteAttributeString("Val2", 0 + "");
                writer.WriteAttributeString("Val3", 0 + "");
                writer.WriteAttributeString("Info", pTable.MakeString(Id, aList.Keys[i], true, 0));
                writer.WriteAttributeString("Val5", 128 + "");
                writer.WriteEndElement();
            } 
        }

        /// <summary>
        /// Writes the same Data layout as WriteObjectEntries, one element per key of a device list:
        /// Ss 0, Inst the key, Val5 128, and Info from pTable.MakeString with 0 as the last
        /// argument. Unlike WriteCentralDeviceEntries, it does not use each device's Centrale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeModuleNames<TDevice>(TTDeviceList<int, TDevice> aList, int Id, XmlTextWriter writer, DoipTable pTable)
            where TDevice : TTDevice
        {
            for (int i = 0; i < aList.Count; i++)
            {
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("Ss", "0");
                writer.WriteAttributeString("Id", Id + "");
                writer.WriteAttributeString("Inst", aList.Keys[i] + "");
                writer.WriteAttributeString("Val1", 0 + "");
                writer.WriteAttributeString("Val2", 0 + "");
                writer.WriteAttributeString("Val3", 0 + "");
                writer.WriteAttributeString("Info", pTable.MakeString(Id, aList.Keys[i], true, 0));
                writer.WriteAttributeString("Val5", 128 + "");
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one outputAction element per device, numbered by its key, on the device's own
        /// central unit, with the same attributes as the other outputAction elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteDeviceEntries<TDevice>(TTDeviceList<int, TDevice> aList, int Id, XmlTextWriter writer, DoipTable pTable)
            where TDevice : TTDevice
        {
            for (int i = 0; i < aList.Count; i++)
            {
                writer.WriteStartElement("outputAction");
                // Both the centralUnit attribute and the last MakeString argument come from the
                // device's Centrale, whereas the Data writers pass 0 to MakeString. string.Concat
                // with a single value gives that value's string form.
                writer.WriteAttributeString("centralUnit", string.Concat(aList.Values[i].Centrale));
                writer.WriteAttributeString("outputAction", string.Concat(Id));
                writer.WriteAttributeString("number", string.Concat(aList.Keys[i]));
                // The old values and enableCapabilities are fixed strings, written the same for
                // every device.
                writer.WriteAttributeString("oldIuil", "00000");
                writer.WriteAttributeString("oldLabel", "00000");
                writer.WriteAttributeString("oldStatus", "00000");
                writer.WriteAttributeString("iuil", pTable.MakeString(Id, aList.Keys[i], true, (int)aList.Values[i].Centrale));
                writer.WriteAttributeString("enableCapabilities", "11111111111111");
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Works like writeModuleNames, but Ss is each device's Centrale, so devices on different
        /// central units are told apart. Info is still made with 0 as the last MakeString argument,
        /// not with the device's Centrale as in WriteDeviceEntries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteCentralDeviceEntries<TDevice>(TTDeviceList<int, TDevice> aList, int Id, XmlTextWriter writer, DoipTable pTable)
            where TDevice : TTDevice
        {
            for (int i = 0; i < aList.Count; i++)
            {
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("Ss", aList.Values[i].Centrale + "");
                writer.WriteAttributeString("Id", Id + "");
                writer.WriteAttributeString("Inst", aList.Keys[i] + "");
                writer.WriteAttributeString("Val1", 0 + "");
                writer.WriteAttributeString("Val2", 0 + "");
                writer.WriteAttributeString("Val3", 0 + "");
                writer.WriteAttributeString("Info", pTable.MakeString(Id, aList.Keys[i], true, 0));
                writer.WriteAttributeString("Val5", 128 + "");
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Exports the OLED data of each AURUS_OLED_Interface in pTable into DTSOLEDPICSFOLDER
        /// under CFile.TempDir, returning false if a per-interface step reports failure. With
        /// cleanIfNoIcon false it also adds a temporary placeholder icon and writes button pages,
        /// the system block, icon images and checksum configs. With cleanIfNoIcon true only the
        /// per-interface table files and menu PNGs are written. An exception ends the export: with
        /// cleanIfNoIcon true it is thrown on to the caller, otherwise the method returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ExportOledPackage(DoipTable pTable, bool cleanIfNoIcon)
        {
            try
            {
                bool hasOledInterface = false;
                foreach (InputInterface inputInterface in pTable.iinterfaces.Values)
                {
                    if (inputInterface is AURUS_OLED_Interface)
                    {
                        hasOledInterface = true;
                        break;
                    }
                }
                // With no OLED interface there is nothing to export, which counts as success; a
                // folder from an earlier export is then left as it is.
                if (!hasOledInterface)
                {
                    return true;
                }
                // Picks a placeholder icon name that is not already in the library, for example
                // No_Icon, then No_Icon0, No_Icon1 and so on. It is registered so that
                // ExportButtonPages can refer to it, and removed again once the export ends.
                string name = "No_Icon";
                // Only the full export adds the placeholder. It is built from the on-images of two
                // icons looked up by fixed keys, so if either is missing the lookup throws and the
                // export ends through the outer catch.
                if (!cleanIfNoIcon)
                {
                    int num = 0;
                    while (OLEDLibrary.mOledIcons.ContainsKey(name))
                    {
                        name = "No_Icon" + num;
                        num++;
                    }
                    OLEDIcon icon = new OLEDIcon(name, OLEDLibrary.mOledIcons["TL AURUS Enjoy"].mOnImage, OLEDLibrary.mOledIcons["TL AURUS Plus"].mOnImage, true, 10);
                    OLEDLibrary.mOledIcons.Add(name, icon);
                }
                // The whole folder is removed first so files from an earlier export cannot mix
                // with this one. It is created again when the first OLED interface is met.
                if (Directory.Exists(CFile.TempDir + @"DTSOLEDPICSFOLDER\"))
                {
                    Directory.Delete(CFile.TempDir + @"DTSOLEDPICSFOLDER\", true);
                }
                bool foundOled = false;
                bool result = true;
                List<string> usedIcons = new List<string>();
                List<IconItem> iconItems = new List<IconItem>();
                foreach (InputInterface inputInterface in pTable.iinterfaces.Values)
                {
                    if (inputInterface is AURUS_OLED_Interface)
                    {
                        foundOled = true;
                        if (!Directory.Exists(CFile.TempDir + @"DTSOLEDPICSFOLDER\"))
                        {
                            Directory.CreateDirectory(CFile.TempDir + @"DTSOLEDPICSFOLDER\");
                        }
                        // usedIcons is passed to WriteOledTableFile and read after the loop as
                        // icon names. A false result marks the export as failed, but the loop goes
                        // on with the remaining interfaces.
                        if (!this.WriteOledTableFile((AURUS_OLED_Interface)inputInterface, usedIcons))
                        {
                            result = false;
                        }
                        if (!cleanIfNoIcon)
                        {
                            try
                            {
                                // ExportButtonPages gets the placeholder name and the iconItems
                                // list, which after the loop decides the images written by
                                // WriteIconImage. An AggregateException from it is ignored and
                                // leaves result unchanged, so the other interfaces are still
                                // exported.
                                if (!this.ExportButtonPages((AURUS_OLED_Interface)inputInterface, iconItems, name, pTable, cleanIfNoIcon))
                                {
                                    result = false;
                                }
                            }
                            catch (AggregateException)
                            {
                            }
                        }
                    }
                }
                if (foundOled)
                {
                    // Each used icon whose mIcon is 0 has its on and off images saved as
                    // <name>_ON.png and <name>_OFF.png in TTMENUOLED; icons of other types are not
                    // written here. An error for one icon, such as a name missing from the
                    // library, skips only that icon.
                    foreach (string iconName in usedIcons)
                    {
                        try
                        {
                            OLEDIcon oledIcon = OLEDLibrary.mOledIcons[iconName];
                            string menuFolder = CFile.TempDir + @"DTSOLEDPICSFOLDER\TTMENUOLED\";
                            int iconType = oledIcon.mIcon;
                            if (iconType == 0)
                            {
                                if (!Directory.Exists(menuFolder))
                                {
                                    Directory.CreateDirectory(menuFolder);
                                }
                                if (oledIcon.mOnImage != null)
                                {
                                    oledIcon.mOnImage.Save(menuFolder + @"\" + oledIcon.mName + "_ON.png", ImageFormat.Png);
                                }
                                if (oledIcon.mOffImage != null)
                                {
                                    oledIcon.mOffImage.Save(menuFolder + @"\" + oledIcon.mName + "_OFF.png", ImageFormat.Png);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // From here on only the full export runs. The System folder receives the
                    // Enjoy_PC block, the numbered icon images and Imagesbminfo.conf.
                    if (!cleanIfNoIcon)
                    {
                        if (!Directory.Exists(CFile.TempDir + @"DTSOLEDPICSFOLDER\System\"))
                        {
                            Directory.CreateDirectory(CFile.TempDir + @"DTSOLEDPICSFOLDER\System\");
                        }
                        ResourceManager tftNames = new ResourceManager("be.cyladex.resources.Resources.TTTFTNames", typeof(BelvevikNames).Assembly);
                        ResourceManager oledLang = new ResourceManager("be.cyladex.resources.Resources.OledLang", typeof(BelvevikNames).Assembly);
                        // The system block starts with 40 zero bytes, five runs of eight, followed
                        // by one fixed-size text slot per AppendText call in this exact order.
                        // Empty strings keep their slots blank, so later texts stay at their
                        // positions.
                        List<byte> systemData = new List<byte>();
                        for (int i = 0; i < 8; i++)
                        {
                            systemData.Add(0);
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            systemData.Add(0);
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            systemData.Add(0);
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            systemData.Add(0);
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            systemData.Add(0);
                        }
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_Enabled"));
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_Disabled"));
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_Logs"));
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_Trajectory"));
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_Bring_up_to_date"));
                        this.AppendText(systemData, tftNames.GetString("SYNOPTICMESSAGES_New"));
                        this.AppendText(systemData, tftNames.GetString("LANGAGE_English"));
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, tftNames.GetString("LOGS_ALL_1"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_ALL_2"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_ALL_3"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_ALL_5"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_LEVELS_1"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_LEVELS_2"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_ALL_5"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_LEVELS_3"));
                        this.AppendText(systemData, tftNames.GetString("YESNOOpt_Yes"));
                        this.AppendText(systemData, tftNames.GetString("LOGS_LEVELS_2"));
                        this.AppendText(systemData, tftNames.GetString("YESNOOpt_No"));
                        this.AppendText(systemData, tftNames.GetString("Options_16"));
                        this.AppendText(systemData, tftNames.GetString("Options_18"));
                        this.AppendText(systemData, tftNames.GetString("button_sdsdsd"));
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, oledLang.GetString("DEVICE_English"));
                        this.AppendText(systemData, oledLang.GetString("DEVICE_Nederlands"));
                        this.AppendText(systemData, oledLang.GetString("DEVICE_Francais"));
                        this.AppendText(systemData, oledLang.GetString("DEVICE_Deutsch"));
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, "");
                        this.AppendText(systemData, oledLang.GetString("DEVICE_Fr_FR"));
                        // The checksum covers only the zeros and the texts. It is then put in
                        // front as four bytes, least significant first, so a value of 0x12345678
                        // yields the bytes 78 56 34 12.
                        int systemCrc = Checksum.crcEngineTFTDevice(systemData);
                        systemData.Insert(0, (byte)(systemCrc & 0xff));
                        systemData.Insert(1, (byte)((systemCrc & 0xff00) >> 8));
                        systemData.Insert(2, (byte)((systemCrc & 0xff0000) >> 0x10));
                        // The long mask keeps bits 24 to 31 after crc is widened, so the shift
                        // leaves a value from 0 to 255.
                        systemData.Insert(3, (byte)((systemCrc & 0xff000000L) >> 0x18));
                        File.WriteAllBytes(CFile.TempDir + @"DTSOLEDPICSFOLDER\System\Enjoy_PC", systemData.ToArray());
                        List<int> imageChecksums = new List<int>();
                        // Each icon item becomes at most one image. An alternate-form item uses
                        // the arrow image for its label and selection state; any other item uses
                        // the library icon's on or off image, depending on IsEnabled. An item
                        // whose image is null, or whose arrow lookup throws, writes nothing and
                        // takes no image number, so the numbers count only written images.
                        for (int itemIndex = 0; itemIndex < iconItems.Count; itemIndex++)
                        {
                            IconItem iconItem = iconItems[itemIndex];
                            Image image = null;
                            if (iconItem.UsesAlternateForm)
                            {
                                try
                                {
                                    image = OLEDLibrary.getArrow(iconItem.Label, iconItem.IsSelected).mImage;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                // A label missing from the library throws here, outside any inner
                                // catch, so the whole export ends through the outer catch.
                                OLEDIcon libraryIcon = OLEDLibrary.mOledIcons[iconItem.Label];
                                if (iconItem.IsEnabled)
                                {
                                    image = libraryIcon.mOnImage;
                                }
                                else
                                {
                                    image = libraryIcon.mOffImage;
                                }
                            }
                            if (image != null)
                            {
                                Bitmap bmp = new Bitmap(image);
                                // Selected items are rotated by 270 degrees before encoding. The
                                // rotation acts on the copy made by new Bitmap, leaving the
                                // library image itself unchanged.
                                if (iconItem.IsSelected)
                                {
                                    bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                }
                                this.WriteIconImage(bmp, imageChecksums);
                            }
                        }
                        // Every folder except System is expected to hold an Images.conf. That file
                        // is rewritten with its S, U and F lines plus a new closing U line, and
                        // lines of any other kind are dropped. A folder without the file makes
                        // StreamReader throw, which ends the export.
                        foreach (string directory in Directory.GetDirectories(CFile.TempDir + @"DTSOLEDPICSFOLDER\"))
                        {
                            DirectoryInfo info = new DirectoryInfo(directory);
                            if (!info.Name.Equals("System"))
                            {
                                StreamReader reader = new StreamReader(info.FullName + @"\Images.conf");
                                List<string> lines = new List<string>();
                                int total = 0;
                                string line = null;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    // Empty fields are removed by the split, so a line such as
                                    // S;a;5;;7 gives the parts S, a, 5 and 7. An empty line gives
                                    // no parts, and parts[0] then throws.
                                    string[] parts = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                    switch (parts[0])
                                    {
                                        // S lines add every number from the third field on, so
                                        // S;x;5;7 adds 12; the second field is not counted.
                                        case "S":
                                            lines.Add(line);
                                            for (int k = 2; k < parts.Length; k++)
                                            {
                                                total += int.Parse(parts[k]);
                                            }
                                            break;

                                        // U lines add every number after the tag, so U;4;6 adds
                                        // 10.
                                        case "U":
                                            lines.Add(line);
                                            for (int k = 1; k < parts.Length; k++)
                                            {
                                                total += int.Parse(parts[k]);
                                            }
                                            break;

                                        // F lines list 1-based image numbers, each adding the
                                        // checksum of that image, so F;2 adds the checksum of the
                                        // image written as Image2.bmp.
                                        case "F":
                                            lines.Add(line);
                                            for (int k = 1; k < parts.Length; k++)
                                            {
                                                total += imageChecksums[int.Parse(parts[k]) - 1];
                                            }
                                            break;
                                    }
                                }
                                Console.WriteLine("Enjoy_PC: " + systemCrc);
                                // The closing line holds the total plus the system checksum, then
                                // the system checksum itself; with a total of 100 and a systemCrc
                                // of 5 it reads U_1_105:5.
                                lines.Add("U_1_" + (total + systemCrc) + ":" + systemCrc);
                                reader.Close();
                                // The reader is closed before the same file is opened for writing.
                                // The file is then rewritten from scratch in ASCII, replacing its
                                // earlier content.
                                StreamWriter writer = new StreamWriter(info.FullName + @"\Images.conf", false, Encoding.ASCII);
                                foreach (string outLine in lines)
                                {
                                    writer.WriteLine(outLine);
                                }
                                writer.Flush();
                                writer.Close();
                            }
                        }
                        // Imagesbminfo.conf gets one line: F followed by every image checksum in
                        // numbering order, each after a colon, for example F:11:22. With no images
                        // the line is just F.
                        StreamWriter infoWriter = new StreamWriter(CFile.TempDir + @"DTSOLEDPICSFOLDER\System\Imagesbminfo.conf", false, Encoding.ASCII);
                        string infoLine = "F";
                        for (int index = 0; index < imageChecksums.Count; index++)
                        {
                            infoLine = infoLine + ":" + imageChecksums[index];
                        }
                        infoWriter.WriteLine(infoLine);
                        infoWriter.Flush();
                        infoWriter.Close();
                    }
                }
                // The placeholder added at the start is removed so that it does not stay in the
                // shared icon library after the export.
                if (!cleanIfNoIcon)
                {
                    OLEDLibrary.mOledIcons.Remove(name);
                }
                return result;
            }
            catch (Exception exception)
            {
                // With cleanIfNoIcon true the caller sees the exception; otherwise a failure is
                // reported only as false.
                if (cleanIfNoIcon)
                {
                    throw exception;
                }
                return false;
            }
        }

        /// <summary>
        /// Adds one text of the system block in a slot of its own: 16 bytes of UTF-16, cut or
        /// zero-filled. A text that is missing takes an empty slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppendText(List<byte> data, string text)
        {
            data.AddRange(EncodeFixedText(text ?? ""));
        }

        /// <summary>
        /// Encodes a bitmap as 4-bit levels, checksums it and saves it in the System folder as
        /// Image&lt;n&gt;.bmp. n is the count of checksums after this one is added, so the first
        /// image is Image1.bmp, which matches the 1-based numbers read from F lines. The System
        /// folder must already exist, which ExportOledPackage ensures before calling this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteIconImage(Bitmap bitmap, List<int> checksums)
        {
            List<byte> list = new List<byte>();
            // Four fixed header bytes are followed by the width and the height as 16-bit values,
            // low byte first; a width of 300 gives 0x2C and then 0x01.
            list.Add(1);
            list.Add(1);
            list.Add(0);
            list.Add(0);
            list.Add((byte)(bitmap.Width & 0xff));
            list.Add((byte)((bitmap.Width & 0xff00) >> 8));
            list.Add((byte)(bitmap.Height & 0xff));
            list.Add((byte)((bitmap.Height & 0xff00) >> 8));
            // Rows run from bottom to top, and each row from right to left, two pixels per byte:
            // pixel j goes into the high nibble and pixel j - 1 into the low one. With an odd
            // width the last step reaches j = 0 alone and its low nibble is 0, so a width of 5
            // gives three bytes per row.
            for (int i = bitmap.Height - 1; i >= 0; i--)
            {
                for (int j = bitmap.Width - 1; j >= 0; j -= 2)
                {
                    // Only the red channel is read. Dividing by 0x11 maps 0 to 255 onto 0 to 15;
                    // for example, a red value of 136 becomes 8.
                    int high = bitmap.GetPixel(j, i).R / 0x11;
                    int low = 0;
                    if (j > 0)
                    {
                        low = bitmap.GetPixel(j - 1, i).R / 0x11;
                    }
                    list.Add((byte)(((high & 15) << 4) | (low & 15)));
                }
            }
            // The checksum covers the header and the pixels. It is put in front, least significant
            // byte first as in the system block, and kept in checksums for Images.conf and
            // Imagesbminfo.conf.
            int crc = Checksum.crcEngineTFTDevice(list);
            list.Insert(0, (byte)(crc & 0xff));
            list.Insert(1, (byte)((crc & 0xff00) >> 8));
            list.Insert(2, (byte)((crc & 0xff0000) >> 0x10));
            list.Insert(3, (byte)((crc & 0xff000000L) >> 0x18));
            checksums.Add(crc);
            File.WriteAllBytes(CFile.TempDir + @"DTSOLEDPICSFOLDER\System\Image" + checksums.Count + ".bmp", list.ToArray());
        }
    }
}
