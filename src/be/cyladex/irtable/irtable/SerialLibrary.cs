/*
 * Keeps a process-wide, name-sorted catalogue of serial brands and their device types in the
 * static mSerialBrands, reads irdb text files into it and writes it back out. ReadIrdbFile walks a
 * file line by line: a BRAND line starts a new current brand and type through WriteSerialBrand, a
 * "//;" line adds a comment to the current type, and any other line adds a code to it. The current
 * brand, the current type and the typeExists flag pass between these steps through ref parameters
 * and locals. When a BRAND line repeats a type its brand already holds, AddTypeToBrand keeps the
 * new type in a separate list, and ReadIrdbFile returns that list. ImmportOldIrdb builds IR types
 * from an older flat line layout, and the static lookups and action tables read the same shared
 * catalogue.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.IO;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The catalogue is static, so every instance and the static lookups read and write the same
    /// brands. Only the events belong to an instance.
    /// </summary>
    public class SerialLibrary {
        /// <summary>
        /// The brand of the general serial types, which the device lists show first.
        /// </summary>
        public const string GENERAL_SERIAL_NAME = "General";
        /// <summary>
        /// Raised once at the end of a save, after the file is closed, and only when no exception
        /// left the save.
        /// </summary>
        public event SaveIRDB_Completed_Handler SaveIRDB_Completed;
        /// <summary>
        /// Keyed by brand name and kept in key order. ReadIrdbFile and ImmportOldIrdb add to it and
        /// nothing here removes from it, so repeated reads merge into the same brands.
        /// </summary>
        public static SortedList<String, SerialBrand> mSerialBrands = new SortedList<string, SerialBrand>();
        /// <summary>
        /// Event for when a code has been converted.
        /// </summary>
        public event serialtype.Serial_Code_Written_Handler Code_Written;
        /// <summary>
        /// Raised with the brand and type names when ImmportOldIrdb finds that type already in the
        /// catalogue and skips its codes.
        /// </summary>
        public event ImportIrdbError_Handler ImportIrdbError;
        /// <summary>
        /// reads an irdb file
        /// </summary>
        /// <param name="strd">The streamreader to use</param>
        /// <param name="isCyladex">Whether or not to translate to cyladex or file format</param>
        public SortedList<String, SerialBrand> ReadIrdbFile(StreamReader strd, bool isCyladex)
        {
            string[] arguments;
            SerialBrand writingBrand = null;            //Brand being written to
            SerialType writingType = null;              //Type being written to
            bool typeExists = false;                    //Whether or not the type exists in the file already

            SortedList<string, SerialBrand> otherBrandsAndTypes = new SortedList<string, SerialBrand>();            //used for double types

            // An exception outside the per-line handler ends the reading early. The stream is
            // still closed and the description switch below still runs.
            try {
                while (!strd.EndOfStream)
                {
                    string data = strd.ReadLine();
                    // Blank lines and lines starting with "//" are skipped here, except the
                    // comment lines "//;text" that SaveIRDB writes: their first field is exactly
                    // "//" after the split.
                    if (data.Trim().Equals("") || (data.StartsWith("//") && !data.StartsWith("//;")))
                    {
                        continue;
                    }
                    // For example "//;Remote v2" splits into ["//", "Remote v2"], so WriteType
                    // stores field 1. A comment that holds another ';' keeps only the text before
                    // it, which is why SaveIRDB writes ';' as ','.
                    arguments = data.Split(new char[] { ';' });

                    //start by writing a new brand

                    try
                    {
                        if (arguments[0].Equals("BRAND"))
                        {
                            WriteSerialBrand(arguments, ref writingBrand, ref writingType, ref typeExists, isCyladex, ref otherBrandsAndTypes);
                        }
                        //comments are new types and codes are codes ;-)
                        else if (arguments[0].Equals("//"))
                        {
                            WriteType(arguments, writingType);
                        }
                        else
                        {
                            // Any other first field, including an unknown keyword, is read as a
                            // code. Before the first good BRAND line writingType is null, so
                            // WriteCode ignores such lines.
                            WriteCode(arguments, writingType);
                        }
                    }
                    catch (Exception)
                    {
                        // A bad line is dropped with a console message and reading goes on. Such a
                        // line can have too few fields, a number that does not parse, or a device
                        // type no factory knows. If the bad line is a BRAND line, the current type
                        // stays null, so its codes are ignored until the next BRAND line.
                        Console.WriteLine("WriteError");
                    }
                }
                //end by adding last type to the brand
                if (typeExists)
                {
                    // A pending duplicate type from the last BRAND block still has to be set aside
                    // here, because no further BRAND line will trigger it.
                    AddTypeToBrand(writingBrand, writingType, otherBrandsAndTypes);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("WriteError");
            }
            strd.Close();
            // Walks every code in the whole shared catalogue, including codes loaded by earlier
            // calls. Types kept only in the returned list are not visited.
            foreach (SerialBrand brand in mSerialBrands.Values)
            {
                foreach (SerialType tp in brand.mTypes.Values)
                {
                    foreach (SerialCode code in tp.mSerialCodes)
                    {
                        code.SwitchDescription();
                    }
                }
            }
            // The result holds only the duplicate types that were set aside. All other types read
            // end up in mSerialBrands.
            return otherBrandsAndTypes;
        }

        /// <summary>
        /// Reads a brand and type line from an irdb file
        /// </summary>
        /// <param name="args">the arguments</param>
        /// <param name="brand">brand</param>
        /// <param name="type">type</param>
        /// <param name="typeExists">whether the type exists already</param>
        /// <param name="isCyladex">whether the type should be a cyladex type</param>
        /// <param name="otherBrandsAndTypes">shared types</param>
        private void WriteSerialBrand(string[] args, ref SerialBrand brand, ref SerialType type, ref bool typeExists, bool isCyladex, ref SortedList<string, SerialBrand> otherBrandsAndTypes)
        {
            // A duplicate type from the previous block must be handed over before the ref values
            // are reset below.
            if (typeExists)
            {
                AddTypeToBrand(brand, type, otherBrandsAndTypes);
            }

            // After this reset, a failure further down leaves type null. Later code lines are then
            // ignored instead of landing in the previous block's type.
            brand = null;
            type = null;
            typeExists = false;

            //add brand if it doesn't exist
            if (!mSerialBrands.ContainsKey(args[1]))
            {
                // A brand is made the first time its name is seen. Later BRAND lines with the same
                // name reuse it, so one brand gathers types from many lines.
                brand = new SerialBrand(args[1]);
                mSerialBrands.Add(args[1], brand);
            }
            else
            {
                brand = mSerialBrands[args[1]];
            }
            // The IP and RS232 protocols, those of the library files and the ones of SerialType.
            bool ipProtocol = args[3] == "ALLMAN" || args[3] == "TT_AV" || args[3] == "TT_AV_IP" || args[3] == SerialType.ASCIITELNET_PROTOCOL
                || args[3] == SerialType.HEXTELNET_PROTOCOL || args[3] == SerialType.DEDICATED_PROTOCOL;
            // The protocol test comes before the device-type test below. An IP-protocol line is
            // therefore always built as an AV type, even when its device type is HVAC.
            bool serialProtocol = args[3] == "ALLMAN_RS232" || args[3] == "TT_AV_RS232" || args[3] == SerialType.ASCII_PROTOCOL || args[3] == SerialType.HEXICOM_PROTOCOL;
            // Both extra values start at 0 and are only overwritten when the line has at least 25
            // fields, so that fields 23 and 24 exist.
            byte[] extraValue1 = new byte[]{0x0};
            byte[] extraValue2 = new byte[]{0x0};
            // A bad extra value is ignored. If field 23 parses and field 24 does not, the first
            // value keeps its parsed number and the second stays 0.
            try
            {
                if (ipProtocol || serialProtocol)
                {
                    if (args.Length >= 25)
                    {
                        extraValue1[0] = Convert.ToByte(args[23]);
                        extraValue2[0] = Convert.ToByte(args[24]);
                    }
                }
            }
            catch (Exception)
            {
            }

            if (ipProtocol)
            {
                // IP types take fields 4 and 12 as text and fields 13, 14, 17, 18 and 20 to 22 as
                // bytes. byte.Parse throws on a non-number or a value above 255, and the caller
                // then drops the line.
                type = SerialTypeAV.CreateSerialTypeAV(args[2], args[3], args[4], args[12], byte.Parse(args[13]), byte.Parse(args[14]), byte.Parse(args[17]), byte.Parse(args[18]), byte.Parse(args[20]), byte.Parse(args[21]), byte.Parse(args[22]), isCyladex, extraValue1, extraValue2);
            }
            else if (args[4] == "HVAC_MEDION" || args[4] == SerialTypeHVAC.DEVICE_TYPE)
            {
                // The HVAC type reads the whole field array itself.
                type = new SerialTypeHVAC(args, isCyladex);
            }
            else
            {
                // RS232 and all other protocols come here and get the first byte of each extra
                // value. Fields 11 to 15 and 17 to 22 are parsed as bytes, and field 4 is passed
                // as text.
                type = SerialTypeAV.CreateSerialTypeAV(args[2], args[3], byte.Parse(args[11]), byte.Parse(args[12]), byte.Parse(args[13]), byte.Parse(args[14]), byte.Parse(args[15]), byte.Parse(args[17]), byte.Parse(args[18]), byte.Parse(args[19]), byte.Parse(args[20]), byte.Parse(args[21]), byte.Parse(args[22]), isCyladex, args[4], extraValue1[0], extraValue2[0]);
            }


            // A device type the factories do not know gives no type: the line is skipped like a
            // bad one.
            if (type == null)
            {
                throw new FormatException();
            }

            //add type to brand if it doesn't exist
            if (!brand.mTypes.ContainsKey(args[2]))
            {
                // The type is stored under field 2. A later BRAND line with the same brand and
                // field 2 does not replace it.
                brand.mTypes.Add(args[2], type);
            }
            else
            {
                //need to copy type, have this brand with different name than type
                typeExists = true;
                //case cyladex irdb has a different brand for the same type
            }
        }

        /// <summary>
        /// Reads a code line from an irdb file
        /// </summary>
        /// <param name="args">the arguments</param>
        /// <param name="type">the type</param>
        private void WriteCode(string[] args, SerialType type)
        {
            // Code lines that come before any good BRAND line are dropped here.
            if (type != null)
            {
                if (type.SerialOutputType == SerialOutputType.RS232 || type.SerialOutputType == SerialOutputType.IP)
                {
                    // In the serial and IP layout, field 13 gives the byte count and the bytes
                    // start at field 14. A count that does not parse, or a negative count, throws
                    // and the caller drops the line.
                    byte[] bytes = new byte[Convert.ToInt16(args[13])];
                    for (int j = 0; j < bytes.Length; j++)
                    {
                        try
                        {
                            bytes[j] = byte.Parse(args[j + 14]);
                        }
                        catch (Exception)
                        {
                            // Both a byte that does not parse and a byte beyond the end of the
                            // line become 0xFF. For example, a count of 3 with fields "1", "2",
                            // "x" gives 1, 2, 0xFF.
                            bytes[j] = 0xFF;
                        }
                    }
                    // Field 2 is skipped, and field 13 is passed on as text next to the parsed
                    // bytes.
                    type.AddRS232Code(args[0], args[1], args[3], args[4], args[5], args[6], args[7], args[8], args[9], args[10], args[11], args[12], args[13], bytes);
                }
                else
                {
                    // In the IR layout, field 7 gives the byte count and the bytes start at field
                    // 8.
                    byte[] bytes = new byte[Convert.ToInt16(args[7])];
                    for (int j = 0; j < bytes.Length; j++)
                    {
                        try
                        {
                            // Plain IR bytes are stored as read. Other IR output types swap the
                            // two nibbles of the low byte. For example, 18 (0x12) gives 0x20 +
                            // 0x01 = 0x21, and 0x1AB gives 0xBA.
                            if (type.SerialOutputType == SerialOutputType.IR)
                            {
                                bytes[j] = byte.Parse(args[j + 8]);
                            }
                            else
                            {
                                Int16 tmpvalue = (Convert.ToInt16(args[j + 8]));
                                int tmpvalue2 = ((tmpvalue << 4) & 0xF0) + ((tmpvalue >> 4) & 0x0F);
                                bytes[j] = (byte)(tmpvalue2);

                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Field 2 is not used here, and field 5 is passed as the last argument.
                    type.AddIRCode(type.SerialOutputType, args[0], args[1], args[3], args[4], args[6], bytes, args[5]);
                }
            }
        }

        /// <summary>
        /// Reads a comment from an irdb file
        /// </summary>
        /// <param name="args">the arguments</param>
        /// <param name="type">the current type</param>
        private void WriteType(string[] args, SerialType type)
        {
            if (type != null)
            {
                // Only the text up to the next ';' is kept, and comment lines met while no type is
                // current are dropped.
                type.mComments.Add(args[1]);
            }
        }

        /// <summary>
        /// Copies the latest brand type to the second brand if the brand is not already saved as seperate.
        /// Also copies the type if needed.
        /// </summary>
        /// <param name="writingBrand">Brand that is being written to</param>
        /// <param name="writingType">Type that has been read</param>
        /// <param name="brandsWithTypes">The most recent brands, remembering types with them.</param>
        private void AddTypeToBrand(SerialBrand writingBrand, SerialType writingType, SortedList<string, SerialBrand> brandsWithTypes)
        {
            // The type held in the brand under the read type's mName is compared with the one just
            // read. Only a type that differs is kept in brandsWithTypes under the same brand name.
            if (!writingBrand.mTypes[writingType.mName].Equals(writingType))
            {
                //add brand if it doesn't exist
                if (!brandsWithTypes.ContainsKey(writingBrand.mName))
                {
                    brandsWithTypes.Add(writingBrand.mName, new SerialBrand(writingBrand.mName));
                }
                // The first duplicate for a brand and type pair wins. A third block with the same
                // pair is not stored anywhere.
                if (!brandsWithTypes[writingBrand.mName].mTypes.ContainsKey(writingType.mName))
                {
                    brandsWithTypes[writingBrand.mName].mTypes.Add(writingType.mName, writingType);
                }
            }
        }

        /// <summary>
        /// save the irdb file (to program data - irtable folder)
        /// </summary>
        public void SaveIRDB(string ExportName, bool GiveFeedback, SortedList<string, List<string>> BrandTypeList, bool includeTT = false)
        {
            FileStream fs = null;
            StreamWriter strw = null;
            try
            {
                if (ExportName.Length > 0)
                {
                    // FileMode.Create replaces an existing file.
                    fs = new FileStream(ExportName, FileMode.Create, FileAccess.Write);
                }
                else
                {
                    // With no export name the file goes to the shared application-data irtable
                    // folder, which is made when it is missing.
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/irtable/";
                    Directory.CreateDirectory(folder);
                    fs = new FileStream(folder + "TTIrTable.irdb", FileMode.Create, FileAccess.Write);
                }
                strw = new StreamWriter(fs);

                // The running progress count passes through each WriteCodes call, so feedback
                // keeps counting across all types.
                int allProgressUsed = 0;

                foreach (KeyValuePair<String, List<String>> brandKey in BrandTypeList)
                {
                    // Every brand and type name in the list must be in the catalogue. Otherwise
                    // the indexer throws, and the error is rethrown below.
                    SerialBrand brand = mSerialBrands[brandKey.Key];
                    bool writtenBrandType = false;
                    foreach (String typeName in brandKey.Value)
                    {
                        SerialType type = brand.mTypes[typeName];
                        // Types flagged as mCyladex are written only when includeTT is set; a
                        // brand with no written type gets no blank separator line.
                        if (!type.mCyladex || includeTT)
                        {
                            writtenBrandType = true;
                            // Writes the setup line first, followed by the type's comments as
                            // "//;" lines. This is the same order ReadIrdbFile expects: BRAND
                            // line, comments, then codes.
                            type.WriteSetup(strw, brand.mName, type.mName);
                            foreach (String comment in type.mComments)
                            {
                                // Each ';' is written as ',' so that the whole comment comes back
                                // as one field on reading.
                                strw.WriteLine("//;" + comment.Replace(';', ','));
                            }
                            // Forwards each code the type writes to this library's Code_Written
                            // event. The handler is attached on every save.
                            type.Code_Written += new serialtype.Serial_Code_Written_Handler(type_Code_Written);
                            allProgressUsed = type.WriteCodes(strw, GiveFeedback, allProgressUsed);
                            // A blank line follows each type, and another follows each brand that
                            // had output. The reader skips blank lines.
                            strw.WriteLine();
                        }
                    }
                    if (writtenBrandType)
                    {
                        strw.WriteLine();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception that carries only the message of the original one.
                throw new Exception(ex.Message);
            }
            finally
            {
                if (strw != null)
                {
                    // The finally block flushes and closes the writer even after an error, so a
                    // partial file can be left on disk.
                    strw.Flush();
                    strw.Close();
                }
                if (fs != null)
                {
                    // File permissions are set whenever the stream was opened, on failure as well.
                    ClsGlb.SetFilePermission(fs.Name);
                }
            }
            if (SaveIRDB_Completed != null)
            {
                SaveIRDB_Completed();
            }
        }

        /// <summary>
        /// Saves every type of every brand in name order to the given or default path. includeTT
        /// stays false, so types flagged mCyladex are left out.
        /// </summary>
        public void SaveIRDB(string ExportName, bool GiveFeedback)
        {
            SortedList<String, List<String>> BrandTypeList = new SortedList<string, List<string>>();
            foreach (SerialBrand brand in mSerialBrands.Values)
            {
                List<String> typeList = new List<string>();
                foreach (String typeName in brand.mTypes.Keys)
                {
                    typeList.Add(typeName);
                }
                BrandTypeList.Add(brand.mName, typeList);
            }
            SaveIRDB(ExportName, GiveFeedback, BrandTypeList);
        }

        /// <summary>
        /// Each old line reads "brand;type;code name;key code value;description;bytes...". Trailing
        /// ';' and spaces are trimmed before the split.
        /// </summary>
        public void ImmportOldIrdb(String fileName)
        {
            // Codes are first grouped by brand and then by type, so each type is built once with
            // all its codes, whatever the order of the lines.
            SortedList<String, SortedList<String, List<TTIr>>> brands = new SortedList<string, SortedList<string, List<TTIr>>>();
            StreamReader strd = new StreamReader(fileName);
            while (!strd.EndOfStream)
            {
                String line = strd.ReadLine();
                line = line.TrimEnd(new char[] { ';', ' ' });
                if (!line.Trim().Equals(""))
                {
                    String[] arguments = line.Split(new char[] { ';' });
                    // For example, "B;T;Power;36;EXEC;1;2;3" has 8 fields, so codeLength is 2. The
                    // loop reads fields 5 and 6, and after the nibble swap they become 0x10 and
                    // 0x20.
                    int codeLength = arguments.Length - 6;
                    String BrandName = arguments[0];
                    String TypeName = arguments[1];
                    String CodeName = arguments[2];
                    String KeyCodeValue = arguments[3];
                    String TTDescription = arguments[4];
                    byte[] cd = new byte[codeLength];

                    for (int i = 5; i < arguments.Length - 1; i++)
                    {
                        Int16 tmpvalue = (Convert.ToInt16(arguments[i]));
                        int tmpvalue2 = ((tmpvalue << 4) & 0xF0) + ((tmpvalue >> 4) & 0x0F);
                        cd[i - 5] = (byte)(tmpvalue2);
                    }
                    if (!brands.ContainsKey(BrandName))
                    {
                        brands.Add(BrandName, new SortedList<String, List<TTIr>>());
                    }
                    SortedList<String, List<TTIr>> types = brands[BrandName];
                    if (!types.ContainsKey(TypeName))
                    {
                        types.Add(TypeName, new List<TTIr>());
                    }
                    types[TypeName].Add(new TTIr(codeLength, BrandName, TypeName, CodeName, KeyCodeValue, TTDescription, cd));
                }
            }
            strd.Close();
            for (int i = 0; i < brands.Count; i++)
            {
                String BrandName = brands.Keys[i];
                SortedList<String, List<TTIr>> types = brands.Values[i];
                for (int j = 0; j < types.Count; j++)
                {
                    String TypeName = types.Keys[j];
                    List<TTIr> codes = types.Values[j];

                    // These flags are gathered over all codes of one type from their description
                    // text. They then set the toggle, the begin flag, the middle flag and the
                    // repeat timing of the new type.
                    int hasBeginT = 0;
                    int hasMiddle = 0;
                    int hasEndT = 0;
                    int repTime = 36;
                    int toggle = 0;
                    foreach (TTIr code in codes)
                    {
                        String TTDescr = code.mDescription;
                        switch (TTDescr)
                        {
                            case "SYMBOL_ROW":
                            case "MATRIX":
                            case "SYMBOL_COL":
                            case "HEX4":
                            case "TIMING":
                            case "EXEC":
                            case "SPEEDPB":
                            case "FULL":
                            case "FIB":
                            case "RC5":
                            case "STRING_2286":
                            case "TEMPERATURE":
                            case "TOGGLE":
                            case "STRING_2318":
                            case "RCMM":
                            case "SPEED":
                            case "STRING_366":
                                hasBeginT = 1;
                                break;
                            case "STRING_466":
                                hasBeginT = 1;
                                toggle = 1;
                                break;
                            case "CONSTANT_VALUE":
                            case "MINVALUE":
                            case "STRING_616":
                            case "MAXVALUE":
                            case "STRING_656":
                            case "STRING_676":
                            case "STRING_696":
                            case "STRING_716":
                            case "STRING_736":
                            case "STRING_756":
                            case "STRING_776":
                            case "STRING_796":
                            case "STRING_816":
                            case "STRING_836":
                            case "FIRECRACKER":
                            case "STRING_1576":
                            case "STRING_1594":
                            case "STRING_1612":
                            case "STRING_1630":
                            case "STRING_1648":
                            case "STRING_1666":
                            case "STRING_1684":
                            case "STRING_1702":
                            case "STRING_1720":
                                hasMiddle = 1;
                                break;
                            case "STRING_856":
                                hasEndT = 1;
                                break;
                        }
                        // repTime ends as the key code value of the last code in the list.
                        // int.Parse throws when that value is not a number.
                        repTime = int.Parse(code.mKeyCodeValue);
                    }
                    // The middle test comes first. For example, the descriptions "MINVALUE" and
                    // "STRING_856" with no begin-group description give TIMING(100). Any
                    // begin-group description keeps TIMING(36).
                    string RepeatTime = "TIMING(36)";
                    if (hasBeginT == 0 && hasMiddle > 0)
                    {
                        RepeatTime = "TIMING(100)";
                    }
                    else if (hasBeginT == 0 && hasEndT > 0)
                    {
                        RepeatTime = "TIMING(200)";
                    }
                    if (!mSerialBrands.ContainsKey(BrandName))
                    {
                        mSerialBrands.Add(BrandName, new SerialBrand(BrandName));
                    }
                    SerialBrand brand = mSerialBrands[BrandName];
                    if (!brand.mTypes.ContainsKey(TypeName))
                    {
                        // The new type gets the last key code value as text, along with the
                        // derived toggle and flag bytes. It is created only when the brand has no
                        // type of that name yet.
                        brand.mTypes.Add(TypeName, SerialTypeAV.CreateSerialTypeAV(TypeName, repTime + "", 4, 0, 0, (byte)toggle, 1, (byte)hasBeginT, (byte)hasMiddle, 0, 0, 0, 0, false, RepeatTime, 0, 0));

                        SerialType type = brand.mTypes[TypeName];
                        foreach (TTIr code in codes)
                        {
                            // Each code is added as an IR_TDS14042 code, with the chosen repeat
                            // timing and fixed "EXEC" and "END" fields.
                            type.AddIRCode(SerialOutputType.IR_TDS14042, code.mDescription, code.mCodeName, RepeatTime, "EXEC", "END", code.mCode, "END");
                        }
                    }
                    else
                    {
                        // When the type already exists, none of its imported codes are added.
                        // Listeners can learn of the skipped pair through this event.
                        if (ImportIrdbError != null)
                        {
                            ImportIrdbError(BrandName, TypeName);
                        }

                    }
                }
            }
        }

        public static SerialType GetSerialTypeForDevice(TTSerialDevice serialDevice)
        {
            try
            {
                // Any failure gives null rather than an exception, including a missing brand, a
                // missing type or a null device.
                return mSerialBrands[serialDevice.mBrand].mTypes[serialDevice.mType];
            }
            catch (Exception)
            {
                //ignored
            }
            return null;
        }

        public static SerialType GetSerialType(string brand, string type)
        {
            // Gives the same result as the device lookup above, but checks both keys first instead
            // of catching an exception.
            if (mSerialBrands.ContainsKey(brand) && mSerialBrands[brand].mTypes.ContainsKey(type))
            {
                return mSerialBrands[brand].mTypes[type];
            }
            return null;
        }

        public static Dictionary<Actions, string> GetAmplifierActions(bool includeControlledSourceActions)
        {
            // Each call builds a new dictionary, so a caller may change it freely. It maps each
            // amplifier action to a code description string.
            Dictionary<Actions, string> getValueActions = new Dictionary<Actions, string>();
            getValueActions.Add(Actions.CentAmp_SetGlobalValue, "SYMBOL_ROW");
            getValueActions.Add(Actions.CentAmp_GetGlobalValue, "MATRIX");
            getValueActions.Add((Actions.CentAmp_SetZoneValue), "SYMBOL_COL");
            getValueActions.Add((Actions.CentAmp_GetZoneValue), "HEX4");
            getValueActions.Add((Actions.CentAmp_SetSourceValue), "TIMING");
            getValueActions.Add((Actions.CentAmp_GetSourceValue), "EXEC");
            getValueActions.Add((Actions.CentAmp_GetSourceType), "SPEEDPB");
            getValueActions.Add((Actions.OptAmp_Global), "FULL");
            getValueActions.Add((Actions.OptAmp_Zone), "FIB");
            getValueActions.Add((Actions.OptAmp_Source), "RC5");
            getValueActions.Add((Actions.CentAmp_GetLightSensorState), "RCMM");
            getValueActions.Add((Actions.CentAmp_LightSensorValueChange), "SPEED");
            getValueActions.Add((Actions.CentAmp_GetZoneValueEqual), "DECOMposeIR");
            getValueActions.Add(Actions.CentAmp_GetSensorTemperature, "TEMPERATURE");
            getValueActions.Add((Actions.CentAmp_GetZoneToggle), "TOGGLE");
            getValueActions.Add((Actions.CentAmp_SetZoneValueEqual), "STRING_412");
            getValueActions.Add((Actions.CentAmp_GetZoneState), "STRING_366");
            if (includeControlledSourceActions)
            {
                // Dictionary.Add throws on a key that is already there, so these actions must not
                // overlap the ones above.
                foreach (KeyValuePair<Actions, string> pair in GetControlledSourceVolumeActions())
                {
                    getValueActions.Add(pair.Key, pair.Value);
                }
            }
            return getValueActions;
        }

        private static Dictionary<Actions, string> GetControlledSourceVolumeActions()
        {
            // These description strings are the same ones that ImmportOldIrdb counts in its middle
            // group.
            return new Dictionary<Actions, string>(){ { Actions.Amp_SetControlledSource1Volume, "CONSTANT_VALUE" }, { Actions.Amp_SetControlledSource2Volume, "MINVALUE" }, { Actions.Amp_SetControlledSource3Volume, "STRING_616" }, { Actions.Amp_SetControlledSource4Volume, "MAXVALUE" }, { Actions.Amp_SetControlledSource5Volume, "STRING_656" }, { Actions.Amp_SetControlledSource6Volume, "STRING_676" }, { Actions.Amp_SetControlledSource7Volume, "STRING_696" }, { Actions.Amp_SetControlledSource8Volume, "STRING_716" }, { Actions.Amp_SetControlledSource9Volume, "STRING_736" }, { Actions.Amp_SetControlledSource10Volume, "STRING_756" }, { Actions.Amp_SetControlledSource11Volume, "STRING_776" }, { Actions.Amp_SetControlledSource12Volume, "STRING_796" }, { Actions.Amp_SetControlledSource13Volume, "STRING_816" }, { Actions.Amp_SetControlledSource14Volume, "STRING_836" }, { Actions.Amp_SetControlledSource15Volume, "FIRECRACKER" }, { Actions.Amp_SetControlledSource16Volume, "STRING_1576" }, { Actions.Amp_SetControlledSource17Volume, "STRING_1594" }, { Actions.Amp_SetControlledSource18Volume, "STRING_1612" }, { Actions.Amp_SetControlledSource19Volume, "STRING_1630" }, { Actions.Amp_SetControlledSource20Volume, "STRING_1648" }, { Actions.Amp_SetControlledSource21Volume, "STRING_1666" }, { Actions.Amp_SetControlledSource22Volume, "STRING_1684" }, { Actions.Amp_SetControlledSource23Volume, "STRING_1702" }, { Actions.Amp_SetControlledSource24Volume, "STRING_1720" } };
        }

        /// <summary>
        /// Attached to every type written by SaveIRDB. It passes each of their Code_Written events
        /// on to this library's own Code_Written listeners.
        /// </summary>
        private void type_Code_Written()
        {
            if (Code_Written != null)
            {
                Code_Written();
            }
        }

    }
}
