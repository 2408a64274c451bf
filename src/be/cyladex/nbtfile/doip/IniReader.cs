/*
 * Unpacks settings archives into the data folder and loads them. ReadFromDisk copies a zip payload
 * out of a larger file into a temporary download file and checks a three-byte trailer. It then
 * opens the archive up to three times, taking the password from the Protected_File_Read handler or
 * from IniWriter.MarkerBytes, writes the entries under dataFolder and hands over to ReadFiles.
 * ImportSettings extracts named entries and folder entries into the data folder and the common
 * application data folder, passing IR databases to ReadIrdb as they arrive. ExtractFile writes
 * single entries for ImportSettings, and IsWithinFolder rejects entry paths that resolve outside
 * their target folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using ICSharpCode.SharpZipLib.Checksum;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.interfaces;


namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : IPassWordRequester
    {

        /// <summary>
        /// All three managers load the same resource set from the assembly holding BelvevikNames;
        /// only messageResources is read in this file.
        /// </summary>
        private System.Resources.ResourceManager messageResources = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Properties.Resources", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
        private System.Resources.ResourceManager captionResources = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Properties.Resources", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
        private System.Resources.ResourceManager ImageResources = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Properties.Resources", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
        public bool changedAudioZoneLoad = false;
        public bool mRGB_GUI_RECALL = false;
        private string dataFolder;

        /// <summary>
        /// The settings file of the archive, the one IniWriter.WriteConfiguration writes.
        /// </summary>
        private static readonly string mNbtPath = IniStringTable.Strings.Get(29412);

        /// <summary>
        /// dir is stored as given. Some paths append to it directly (dataFolder +
        /// "filedownload.nbtdc") and others insert "\\" first, so the temporary download sits
        /// inside dir only when dir ends with a separator.
        /// </summary>
        public IniReader(string dir)
        {
            dataFolder = dir;

            password = null;
        }
        /// <summary>
        /// Returns null when the file is missing, the trailer does not match, the password request
        /// is cancelled, three opening attempts fail or any other exception occurs; otherwise it
        /// returns what ReadFiles returns. startpos is where the zip payload begins in filename,
        /// and import limits extraction to the language setup and meter settings import files.
        /// </summary>
        public DoipTable ReadFromDisk(string filename, int startpos, bool import, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {

            Stream w = null;
            ZipInputStream s = null;


            try
            {
                if (File.Exists(filename))
                {
                    FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read);
                    fs.Position = startpos;
                    if (!Directory.Exists(dataFolder))
                    {
                        Directory.CreateDirectory(dataFolder);
                    }
                    w = File.Create(dataFolder + "filedownload.nbtdc");

                    // From startpos, fs.Length minus 11 bytes are copied to the temporary file and
                    // the three bytes right after them must match the trailer. With startpos 0 and
                    // a 1000-byte file, bytes 0 to 988 are copied, bytes 989 to 991 are checked
                    // and the last eight are never read.
                    byte[] bslen = new byte[fs.Length - 11];
                    fs.Read(bslen, 0, (int)fs.Length - 11);

                    w.Write(bslen, 0, (int)fs.Length - 11);

                    w.Close();

                    byte b0 = (byte)fs.ReadByte();
                    byte b1 = (byte)fs.ReadByte();
                    byte b2 = (byte)fs.ReadByte();

                    if (b0 != 0x4b || b1 != 0x26 || b2 != 0x4e)
                    {
                        fs.Close();
                        MessageBox.Show(messageResources.GetString("incorrectFile"));
                        return null;
                    }

                    fs.Close();

                    Crc32 crc = new Crc32();


                    // A first pass only looks for the entry with the same name as the file
                    // IniWriter.WritePasswordFile writes; its presence decides whether the
                    // password comes from the Protected_File_Read handler or from
                    // IniWriter.MarkerBytes.
                    s = new ZipInputStream(File.OpenRead(dataFolder + "filedownload.nbtdc"));
                    ZipEntry entry;
                    bool newXml = false;
                    while ((entry = s.GetNextEntry()) != null)
                    {
                        if (entry.Name == StringTable.StringTable.Get(29294))
                        {
                            newXml = true;
                            break;
                        }
                    }
                    s.Close();

                    passwordCancelled = false;
                    // Each attempt reopens the archive from the start. A ZipException, such as
                    // from a wrong password, closes the stream and moves on to the next attempt,
                    // and the handler receives the attempt index 0, 1 or 2.
                    for (int x = 0; x < 3; x++)
                    {
                        s = new ZipInputStream(File.OpenRead(dataFolder + "filedownload.nbtdc"));
                        if (newXml)
                        {
                            protectedFileHandler(this, x);
                            s.Password = password;
                        }
                        else
                        {
                            s.Password = ASCIIEncoding.ASCII.GetString(IniWriter.MarkerBytes);
                        }

                        // passwordCancelled is checked after the handler call, so a cancel ends
                        // the read at once, deletes the temporary download and returns null. It is
                        // reset first so the next call starts uncancelled.
                        if (passwordCancelled)
                        {
                            passwordCancelled = false;
                            s.Close();
                            File.Delete(dataFolder + "filedownload.nbtdc");
                            return null;
                        }

                        try
                        {
                            // Existing data subfolders whose names start with the Get(29020)
                            // prefix; entries packed into one of these folders are redirected to a
                            // "_NL" variant of it.
                            DirectoryInfo[] allDirs = (new DirectoryInfo(dataFolder)).GetDirectories();
                            List<string> overlay_NL = new List<string>();
                            for (int i = 0; i < allDirs.Length; i++)
                            {
                                if (allDirs[i].Name.StartsWith(StringTable.StringTable.Get(29020)))
                                {
                                    overlay_NL.Add(allDirs[i].Name);
                                }
                            }
                            while ((entry = s.GetNextEntry()) != null)
                            {
                                // Files of a folder are packed as folder name, separator, file name.
                                string filenaam = entry.Name.Replace(StringTable.StringTable.Get(4362), "\\");
                                // In import mode only the two listed files are written and every
                                // other entry is passed over. The password entry itself is never
                                // extracted.
                                if (!import || filenaam == "Language Setup.txt" || filenaam == "Output Metersettings_import.xml")
                                {
                                    if (filenaam != StringTable.StringTable.Get(29294))
                                    {
                                        // Entries whose path resolves outside dataFolder are
                                        // skipped.
                                        if (!IsWithinFolder(dataFolder, dataFolder + "\\" + filenaam))
                                        {
                                            continue;
                                        }
                                        if (filenaam.Contains("\\"))
                                        {
                                            FileInfo nfile = new FileInfo(dataFolder + "\\" + filenaam);
                                            if (overlay_NL.Contains(nfile.Directory.Name))
                                            {
                                                // "_NL" goes in at index 3, right after a
                                                // three-character folder name, so "abc\\x.txt"
                                                // becomes "abc_NL\\x.txt"; the new path is checked
                                                // against dataFolder again.
                                                filenaam = filenaam.Insert(3, "_NL");
                                                nfile = new FileInfo(dataFolder + "\\" + filenaam);
                                                if (!IsWithinFolder(dataFolder, nfile.FullName))
                                                {
                                                    continue;
                                                }
                                            }
                                            if (!Directory.Exists(nfile.DirectoryName))
                                            {
                                                Directory.CreateDirectory(nfile.DirectoryName);
                                            }
                                        }

                                        // The entry is read with a single Read call into a buffer
                                        // of entry.Size bytes and then written over any existing
                                        // file of that name.
                                        byte[] contents = new byte[entry.Size];
                                        s.Read(contents, 0, (int)entry.Size);

                                        crc.Reset();
                                        crc.Update(contents);
                                        long crcComputer = crc.Value;
                                        long crcOrginalString = entry.Crc;

                                        FileStream w2 = File.Create(dataFolder + "\\" + filenaam);
                                        w2.Write(contents, 0, contents.Length);
                                        w2.Close();
                                    }
                                }
                            }
                            // The temporary download is deleted only after every entry has been
                            // written; ReadFiles then parses the extracted files.
                            s.Close();
                            // erase file
                            File.Delete(dataFolder + "filedownload.nbtdc");
                            return ReadFiles(import, coolingSystemTypes, heatingSystemTypes);
                        }
                        catch (ZipException)
                        {
                            s.Close();
                        }
                    }
                    // After three failed attempts the handler is called once more with 3, and the
                    // thread sleeps one minute before returning null. A ThreadInterruptedException
                    // only ends the wait early.
                    protectedFileHandler(this, 3);
                    try
                    {
                        System.Threading.Thread.Sleep(1 * 60 * 1000);
                    }
                    catch (System.Threading.ThreadInterruptedException) { }
                    return null;
                }


            }
            catch (Exception)
            {

                // Closes whichever of the two streams is still open.
                if (w != null)
                {
                    w.Close();
                }

                if (s != null)
                {
                    s.Close();
                }

                return null;
            }
            // Reached only when filename does not exist.
            return null;



        }

        /// <summary>
        /// Exceptions are swallowed after the stream is closed, so the caller gets no sign of
        /// failure, and entries written before the failure stay extracted.
        /// </summary>
        public void ImportSettings(string filename, DoipTable table)
        {

            ZipInputStream s = null;
            // The settings folder IniWriter.ExportSettings packs from.
            string ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.StringTable.Get(28766);

            try
            {
                if (File.Exists(filename))
                {
                    Crc32 crc = new Crc32();
                    s = new ZipInputStream(File.OpenRead(filename));
                    ZipEntry entry;
                    while ((entry = s.GetNextEntry()) != null)
                    {
                        // Files of a folder are packed as folder name, separator, file name.
                        string filenaam = entry.Name.Replace(StringTable.StringTable.Get(4362), @"\");
                        // The separator token and '/' both become backslashes, and a trailing
                        // backslash is trimmed, so a folder entry "dir/" compares as "dir".
                        filenaam = filenaam.Replace(@"/", @"\");
                        filenaam = filenaam.TrimEnd(new char[] { '\\' });

                        // Four entry names go to fixed destinations with deleteExisting true. The
                        // last three are IR databases, each passed to ReadIrdb with table only if
                        // ExtractFile returned true. The irdb folder is not created here, so when
                        // it is absent File.Create throws, ExtractFile returns false and ReadIrdb
                        // is skipped.
                        if (filenaam.Equals(StringTable.StringTable.Get(28806)))
                        {
                            ExtractFile(crc, s, entry, ApplicationDataPath + filenaam, true);
                        }
                        else if (filenaam.Equals(StringTable.StringTable.Get(28834)))
                        {
                            if (ExtractFile(crc, s, entry, dataFolder + "irdb\\prosoftirdb.irdb", true))
                            {
                                ReadIrdb(dataFolder + "irdb\\prosoftirdb.irdb", table);
                            }
                        }
                        else if (filenaam.Equals(StringTable.StringTable.Get(28900)))
                        {
                            if (ExtractFile(crc, s, entry, dataFolder + "irdb\\prosoftcustomirdb.irdb", true))
                            {
                                ReadIrdb(dataFolder + "irdb\\prosoftcustomirdb.irdb", table);
                            }
                        }
                        else if (filenaam.Equals(StringTable.StringTable.Get(28966)))
                        {
                            if (ExtractFile(crc, s, entry, dataFolder + "irdb\\userirdb.irdb", true))
                            {
                                ReadIrdb(dataFolder + "irdb\\userirdb.irdb", table);
                            }
                        }
                        else if (filenaam.Contains("\\") && entry.IsFile)
                        {

                            if (filenaam.StartsWith(StringTable.StringTable.Get(29020)) && IsWithinFolder(dataFolder, dataFolder + "\\" + filenaam))
                            {
                                FileInfo nfile = new FileInfo(dataFolder + "\\" + filenaam);
                                if (!Directory.Exists(nfile.DirectoryName))
                                {
                                    Directory.CreateDirectory(nfile.DirectoryName);
                                }
                                ExtractFile(crc, s, entry, dataFolder + "\\" + filenaam, false);
                            }
                            else if (filenaam.StartsWith(StringTable.StringTable.Get(29044)) && IsWithinFolder(ApplicationDataPath, ApplicationDataPath + filenaam))
                            {

                                // A file that already exists in the application data folder is
                                // kept, so import never overwrites it.
                                if (!File.Exists(ApplicationDataPath + filenaam))
                                {
                                    FileInfo nfile = new FileInfo(ApplicationDataPath + filenaam);
                                    if (!Directory.Exists(nfile.DirectoryName))
                                    {
                                        Directory.CreateDirectory(nfile.DirectoryName);
                                    }
                                    ExtractFile(crc, s, entry, ApplicationDataPath + filenaam, false);

                                }
                            }
                        }
                    }
                    s.Close();
                    // The user OLED icon file in dataFolder is read after all entries, with a null
                    // second argument, whether or not the archive contained it.
                    ReadOledIcons(dataFolder + "\\" + "UserOledIcon.nboi", null);
                }

            }

            catch (Exception)
            {
                if (s != null)
                    s.Close();
            }
        }
        /// <summary>
        /// Writes the current entry of zipstr, which must be positioned on entry by GetNextEntry,
        /// to filename. It returns false on any exception, closing the file if it was opened, and
        /// true once the write and ClsGlb.SetFilePermission complete. Without deleteExisting,
        /// File.Create still truncates an existing file.
        /// </summary>
        public bool ExtractFile(Crc32 crc, ZipInputStream zipstr, ZipEntry entry, string filename, bool deleteExisting)
        {
            FileStream w = null;
            try
            {
                if (deleteExisting && File.Exists(filename))
                {
                    File.Delete(filename);
                }

                w = File.Create(filename);

                byte[] contents = new byte[entry.Size];
                zipstr.Read(contents, 0, (int)entry.Size);

                crc.Reset();
                crc.Update(contents);
                long crcComputer = crc.Value;
                long crcOrginalString = entry.Crc;

                w.Write(contents, 0, contents.Length);
                w.Close();
                ClsGlb.SetFilePermission(filename);
            }
            catch (Exception)
            {

                if (w != null)
                    w.Close();

                return false;
            }

            return true;
        }
        /// <summary>
        /// These delegate fields back the events below through explicit add and remove accessors;
        /// protectedFileHandler is invoked directly by ReadFromDisk.
        /// </summary>
        private IRDB_Duplicates_Read_Handler irdbReadHandler;
        private OLED_Duplicates_Read_Handler oledIconsReadHandler;
        private GUI_Button_V1_Read_Handler ButtonReadHandler;
        private be.cyladex.guitable.guitable.GUI_Duplicate_Image_Read_Handler guiImageReadHandler;
        private be.cyladex.nbtfile.doip.Protected_File_Handler protectedFileHandler;
        public event IRDB_Duplicates_Read_Handler IRDB_Duplicates_Read
        {
            add { irdbReadHandler += value; }
            remove { irdbReadHandler -= value; }
        }
        public event OLED_Duplicates_Read_Handler OLED_Duplicates_Read
        {
            add { oledIconsReadHandler += value; }
            remove { oledIconsReadHandler -= value; }
        }
        public event GUI_Button_V1_Read_Handler GUI_Button_V1_Read
        {
            add { ButtonReadHandler += value; }
            remove { ButtonReadHandler -= value; }
        }
        public event be.cyladex.guitable.guitable.GUI_Duplicate_Image_Read_Handler GUI_Duplicate_Image_Read
        {
            add { guiImageReadHandler += value; }
            remove { guiImageReadHandler -= value; }
        }
        public event be.cyladex.nbtfile.doip.Protected_File_Handler Protected_File_Read
        {
            add { protectedFileHandler += value; }
            remove { protectedFileHandler -= value; }
        }
        /// <summary>
        /// Both paths are resolved to full form and compared case-insensitively, and the root is
        /// given a trailing separator so that a sibling such as "data2" does not count as inside
        /// "data". With folder "C:\\d", the path "C:\\d\\..\\x" resolves to "C:\\x" and gives
        /// false.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// ReadFromDisk reads password and passwordCancelled after each Protected_File_Read call;
        /// password goes to the zip stream, and passwordCancelled stops the read.
        /// </summary>
        private string password = null;
        private bool passwordCancelled = false;
    }
}
