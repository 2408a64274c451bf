/*
 * Saves a project as a framed zip package and exports shared settings as a plain zip. WriteToDisk
 * and the file-and-path WriteToMicros first run a chain of writer steps that leave files in the
 * data directory. They then zip selected files and directories and write the final file as a
 * three-byte marker, four version bytes, one system byte, the zip bytes and the same three-byte
 * marker again. Every archive path goes through AddFileEntry, which reads a whole file, sets its
 * CRC and writes one entry. The instance holds the base directory, the password and the integer
 * settings that WriteSettingsFile writes.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Windows.Forms;

using be.cyladex.resources;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {
        #region NbtFile
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteToDisk(string filename, DoipTable tabel)
        {
            bool retval = true;

            if (!WriteSettingsFile())
            {
                retval = false;
            }

            // This is the one step that aborts at once; later steps depend on it and are skipped.
            // Every other failure only clears retval and lets the remaining steps run.
            if (!WriteAllInterfaceData(tabel, 1))
            {
                return false;
            }

            if (!WriteConfiguration(tabel, filename, true))
            {
                retval = false;
            }

            if (!SaveConfiguration(tabel))
            {
                retval = false;
            }

            if (!WriteSensorFile(tabel))
            {
                retval = false;
            }

            if (!WriteClockFile(tabel))
            {
                retval = false;
            }

            if (!WriteServusFiles(tabel))
            {
                retval = false;
            }

            if (!ResetAndWriteGuis(tabel, 1))
            {
                retval = false;
            }

            if (!ExportOledPackage(tabel, true))
            {
                retval = false;
            }

            if (!ValidateMitsubishiSpeeds(tabel))
            {
                retval = false;
            }

            if (!WriteLicenseFile(tabel, true))
            {
                retval = false;
            }

            if (!WriteUserFile(tabel))
            {
                retval = false;
            }

            // Its result is not checked, so a failure here cannot stop packaging.
            SaveIrDatabases(tabel, 1);

            File.Delete(this.EnsureDataDirectory() + StringTable.StringTable.Get(29294));

            // The password step runs only when a non-empty password is set and the table asks for
            // protection.
            if (Password != null && Password != "" && tabel.glbVar.mPwdProtect && !WritePasswordFile())
            {
                retval = false;
            }

            if (retval)
            {
                // One Crc32 instance is shared by every entry; AddFileEntry resets it before each
                // file.
                Crc32 myCrc = new Crc32();
                ZipOutputStream myOutput = new ZipOutputStream(File.Create(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618)));
                // The archive starts out with MarkerBytes, decoded as ASCII, as its password. It
                // must be assigned before this point, because GetString throws on null.
                myOutput.Password = Encoding.ASCII.GetString(MarkerBytes);
                myOutput.SetLevel(5);

                if (File.Exists(this.EnsureDataDirectory() + StringTable.StringTable.Get(29294)))
                {
                    AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29294));
                    // Only entries added after this switch are encrypted with the user's password;
                    // the file added just above stays under the marker password. If the file is
                    // absent, every entry keeps the marker password.
                    myOutput.Password = Password;
                }

                // AddFileToArchive deletes each source after adding it. These seven names must
                // exist, or File.OpenRead throws and the save fails part-way with the zip left
                // open.
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29338));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29092));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29412));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29458));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29552));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29602));
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29646));

                if (File.Exists(this.EnsureDataDirectory() + StringTable.StringTable.Get(24402)))
                {
                    AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(24402));
                }
                if (File.Exists(this.EnsureDataDirectory() + StringTable.StringTable.Get(29390)))
                {
                    AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29390));
                }

                DirectoryInfo myDir = new DirectoryInfo(this.EnsureDataDirectory());
                FileInfo[] myFiles = myDir.GetFiles();
                // Top-level files are chosen by name: one of two prefixes with one suffix, or a
                // third prefix with another suffix. Matching files are archived under their bare
                // name and then deleted.
                for (int i = 0; i < myFiles.Length; ++i)
                {
                    if (((myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29202))) || (myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29782)))) && (myFiles[i].Name.EndsWith(StringTable.StringTable.Get(31260))))
                    {
                        AddFileToArchive(myCrc, myOutput, myFiles[i].FullName);
                    }
                    else
                        if (myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29250)) && myFiles[i].Name.EndsWith(StringTable.StringTable.Get(29726)))
                        {
                            AddFileToArchive(myCrc, myOutput, myFiles[i].FullName);
                        }
                }

                DirectoryInfo[] myDirs = myDir.GetDirectories();
                // Matching subdirectories are added recursively with their folder path kept in the
                // entry names, and their files are not deleted.
                for (int i = 0; i < myDirs.Length; ++i)
                {
                    if (myDirs[i].Name.StartsWith(StringTable.StringTable.Get(31272)) || myDirs[i].Name.StartsWith(StringTable.StringTable.Get(29020)))
                    {
                        AddDirectoryToArchive(myCrc, myOutput, myDirs[i]);
                    }
                }

                // Closing writes the zip's central directory; the temporary zip must be complete
                // before it is copied below.
                myOutput.Close();

                FileStream res = File.Open(filename, FileMode.Create);
                res.WriteByte(75);
                res.WriteByte(38);
                res.WriteByte(78);

                string[] versionNbr = Application.ProductVersion.Split('.');
                res.WriteByte((byte)int.Parse(versionNbr[0]));
                res.WriteByte((byte)int.Parse(versionNbr[1]));
                res.WriteByte((byte)int.Parse(versionNbr[2]));
                res.WriteByte((byte)int.Parse(versionNbr[3]));
                res.WriteByte((byte)tabel.mSystem);

                // The whole temporary zip is copied in one buffer between the header and the
                // trailer. The result is 3 + 4 + 1 + zip length + 3 bytes, so a 1000-byte zip
                // gives a 1011-byte file.
                FileStream openfirst = File.OpenRead(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618));
                byte[] bytes = new byte[openfirst.Length];

                openfirst.Read(bytes, 0, (int)openfirst.Length);

                res.Write(bytes, 0, (int)openfirst.Length);
                openfirst.Close();

                File.Delete(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618));

                res.WriteByte(75);
                res.WriteByte(38);
                res.WriteByte(78);
                res.Close();
            }

            return retval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportSettings(string filename)
        {
            Crc32 myCrc = new Crc32();
            ZipOutputStream myOutput = new ZipOutputStream(File.Create(filename));
            myOutput.SetLevel(5);

            string myDirString = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.StringTable.Get(28766);

            if (File.Exists(myDirString + StringTable.StringTable.Get(28834)))
            {
                // Each entry name is just the name string, with no directory part, so the archive
                // is flat for these four files.
                AddFileEntry(myCrc, myOutput, myDirString + StringTable.StringTable.Get(28834), StringTable.StringTable.Get(28834), false);
            }

            if (File.Exists(myDirString + StringTable.StringTable.Get(28900)))
            {
                AddFileEntry(myCrc, myOutput, myDirString + StringTable.StringTable.Get(28900), StringTable.StringTable.Get(28900), false);
            }

            if (File.Exists(myDirString + StringTable.StringTable.Get(28966)))
            {
                AddFileEntry(myCrc, myOutput, myDirString + StringTable.StringTable.Get(28966), StringTable.StringTable.Get(28966), false);
            }

            if (File.Exists(myDirString + StringTable.StringTable.Get(28806)))
            {
                AddFileEntry(myCrc, myOutput, myDirString + StringTable.StringTable.Get(28806), StringTable.StringTable.Get(28806), false);
            }

            if (Directory.Exists(myDirString + StringTable.StringTable.Get(29020)))
            {
                AddDirectoryToArchive(myCrc, myOutput, new DirectoryInfo(myDirString + StringTable.StringTable.Get(29020)));
            }

            if (Directory.Exists(myDirString + StringTable.StringTable.Get(29044)))
            {
                AddDirectoryToArchive(myCrc, myOutput, new DirectoryInfo(myDirString + StringTable.StringTable.Get(29044)));
            }

            myOutput.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFileToArchive(Crc32 myCrc, ZipOutputStream myOutput, string filename)
        {
            AddFileEntry(myCrc, myOutput, filename, new FileInfo(filename).Name, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDirectoryToArchive(Crc32 myCrc, ZipOutputStream myOutput, DirectoryInfo dir)
        {
            AddDirectoryEntries(myCrc, myOutput, dir, "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDirectoryEntries(Crc32 myCrc, ZipOutputStream myOutput, DirectoryInfo dir, string root)
        {
            FileInfo[] files = dir.GetFiles();
            for (int i = 0; i < files.Length; ++i)
            {
                AddFileEntry(myCrc, myOutput, files[i].FullName, root + dir.Name + StringTable.StringTable.Get(4362) + files[i].Name, false);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            for (int i = 0; i < dirs.Length; ++i)
            {
                AddDirectoryEntries(myCrc, myOutput, dirs[i], root + dir.Name + StringTable.StringTable.Get(4362));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFileEntry(Crc32 myCrc, ZipOutputStream myOutput, string filename, string zipname, bool delete)
        {
            FileStream myFileStream = File.OpenRead(filename);
            byte[] myBytes = new byte[myFileStream.Length];
            myFileStream.Read(myBytes, 0, myBytes.Length);
            ZipEntry myEntry = new ZipEntry(zipname);

            myEntry.DateTime = DateTime.Now;
            myEntry.Size = myFileStream.Length;
            myFileStream.Close();
            myCrc.Reset();

            myCrc.Update(myBytes);
            myEntry.Crc = myCrc.Value;
            myOutput.PutNextEntry(myEntry);
            myOutput.Write(myBytes, 0, myBytes.Length);

            if (delete)
            {
                File.Delete(filename);
            }
        }
        #endregion

        #region MicrosFile
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteToMicros(DoipTable tabel, string filename, bool write_iSGUI_Lics)
        {
            bool retval = true;

            if (!WriteAllInterfaceData(tabel, 3))
            {
                return false;
            }

            if (!WriteConfiguration(tabel, filename, false))
            {
                MessageBox.Show(StringTable.StringTable.Get(31284));
                retval = false;
            }

            if (!WriteSensorFile(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31330));
                retval = false;
            }

            if (!WriteClockFile(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31392));
                retval = false;
            }

            if (!WriteUserFile(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31452));
                retval = false;
            }

            if (!WriteSettingsFile())
            {
                MessageBox.Show(StringTable.StringTable.Get(31510));
                retval = false;
            }

            if (!SaveConfiguration(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31580));
                retval = false;
            }

            if (!WriteServusFiles(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31644));
                retval = false;
            }

            if (!ExportOledPackage(tabel, false))
            {
                MessageBox.Show(StringTable.StringTable.Get(31706));
                retval = false;
            }

            if (!ValidateMitsubishiSpeeds(tabel))
            {
                MessageBox.Show(StringTable.StringTable.Get(31786));
                retval = false;
            }

            if (!ResetAndWriteGuis(tabel, 1))
            {
                MessageBox.Show(StringTable.StringTable.Get(31878));
                retval = false;
            }

            // Shares the message of the mode-1 GUI step, so the box alone does not tell which mode
            // failed.
            if (!ResetAndWriteGuis(tabel, 3))
            {
                MessageBox.Show(StringTable.StringTable.Get(31878));
                retval = false;
            }

            if (!WriteLicenseFile(tabel, write_iSGUI_Lics))
            {
                MessageBox.Show(StringTable.StringTable.Get(31936));
                retval = false;
            }

            SaveIrDatabases(tabel, 3);

            // On any failure nothing is packaged, and the files already written stay in the data
            // directory.
            if (!retval)
            {
                return retval;
            }

            Crc32 myCrc = new Crc32();
            ZipOutputStream myOutput = new ZipOutputStream(File.Create(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618)));
            myOutput.SetLevel(5);

            AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29338));
            if (File.Exists(this.EnsureDataDirectory() + StringTable.StringTable.Get(29390)))
            {
                AddFileToArchive(myCrc, myOutput, this.EnsureDataDirectory() + StringTable.StringTable.Get(29390));
            }

            DirectoryInfo myDir = new DirectoryInfo(this.EnsureDataDirectory());
            FileInfo[] myFiles = myDir.GetFiles();
            for (int i = 0; i < myFiles.Length; ++i)
            {
                // The file filter matches WriteToDisk except for the suffix after the first two
                // prefixes, which differs here.
                if (((myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29202))) || (myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29782)))) && (myFiles[i].Name.EndsWith(StringTable.StringTable.Get(29716))))
                {
                    AddFileToArchive(myCrc, myOutput, myFiles[i].FullName);
                }
                else
                    if (myFiles[i].Name.StartsWith(StringTable.StringTable.Get(29250)) && myFiles[i].Name.EndsWith(StringTable.StringTable.Get(29726)))
                    {
                        AddFileToArchive(myCrc, myOutput, myFiles[i].FullName);
                    }
            }

            DirectoryInfo[] myDirs = myDir.GetDirectories();
            for (int i = 0; i < myDirs.Length; ++i)
            {
                if (myDirs[i].Name.StartsWith(StringTable.StringTable.Get(31272)) || myDirs[i].Name.StartsWith(StringTable.StringTable.Get(29020)))
                {
                    AddDirectoryToArchive(myCrc, myOutput, myDirs[i]);
                }
            }

            myOutput.Close();

            FileStream res = File.Open(this.EnsureDataDirectory() + StringTable.StringTable.Get(32000), FileMode.Create);
            res.WriteByte(75);
            res.WriteByte(38);
            res.WriteByte(78);

            string[] versionNbr = Application.ProductVersion.Split('.');
            res.WriteByte((byte)int.Parse(versionNbr[0]));
            res.WriteByte((byte)int.Parse(versionNbr[1]));
            res.WriteByte((byte)int.Parse(versionNbr[2]));
            res.WriteByte((byte)int.Parse(versionNbr[3]));
            res.WriteByte((byte)tabel.mSystem);

            FileStream openfirst = File.OpenRead(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618));
            byte[] bytes = new byte[openfirst.Length];

            openfirst.Read(bytes, 0, (int)openfirst.Length);

            res.Write(bytes, 0, (int)openfirst.Length);
            openfirst.Close();

            File.Delete(this.EnsureDataDirectory() + StringTable.StringTable.Get(28618));

            res.WriteByte(75);
            res.WriteByte(38);
            res.WriteByte(78);
            res.Close();

            return retval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteToMicros(DoipTable tabel, byte centrale)
        {
            ExportCentralUnitFile(tabel, centrale);

            if (!WriteDiagnostics(tabel, centrale))
            {
                return false;
            }

            return true;
        }
        #endregion
        
        #region Datastructure
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WriteSettingsFile()
        {
            try
            {
                StreamWriter mWriter = new StreamWriter(this.EnsureDataDirectory() + StringTable.StringTable.Get(29092), false, Encoding.Unicode);
                mWriter.WriteLine(StringTable.StringTable.Get(29128));
                mWriter.WriteLine(StringTable.StringTable.Get(32026) + this.headerVersion);
                mWriter.WriteLine(StringTable.StringTable.Get(32042) + this.headerRevision);
                mWriter.WriteLine(StringTable.StringTable.Get(32064) + this.channelMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32080) + this.channelCount);
                mWriter.WriteLine(StringTable.StringTable.Get(32096) + this.baudMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32110) + this.parityMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32128) + this.stopBitMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32140) + this.dataBitMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32152) + this.flowControlMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32166) + this.timeoutMode);
                mWriter.WriteLine(StringTable.StringTable.Get(32180) + this.retryMode);
                mWriter.WriteLine(StringTable.StringTable.Get(29128));
                mWriter.Flush();
                mWriter.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EnsureDataDirectory()
        {
            try
            {
                if (!System.IO.Directory.Exists(this.basePath))
                {
                    System.IO.Directory.CreateDirectory(this.basePath);
                }
            }
            catch (Exception)
            {
            }
            return this.basePath;
        }

        /// <summary>
        /// Static and shared by all instances; it is only read here, as the initial archive
        /// password.
        /// </summary>
        internal static byte[] MarkerBytes;

        private string password;
        /// <summary>
        /// The setter is public but the getter is private, so outside code can set the password and
        /// read it back only through mPwd, which uses the same field.
        /// </summary>
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            private get { return password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { password = value; }
        }

        /// <summary>
        /// The project password under the name the main form sets it by: the same password that
        /// protects the archive, and that the access control file holds.
        /// </summary>
        public string mPwd
        {
            get { return password; }
            set { password = value; }
        }

        private int headerVersion;
        private int headerRevision;
        private int channelMode;
        private int channelCount;
        private int baudMode;
        private int parityMode;
        private int stopBitMode;
        private int dataBitMode;
        private int flowControlMode;
        private int timeoutMode;
        private int retryMode;

        private System.Resources.ResourceManager labelResources;

        private readonly string basePath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IniWriter(string dir)
        {
            this.headerVersion = 4;

            this.channelMode = 2;
            this.baudMode = 2;

            this.stopBitMode = 2;

            this.flowControlMode = 1;
            this.timeoutMode = 2;
            this.retryMode = 1;

            this.headerRevision = 1;
            this.parityMode = 1;
            this.dataBitMode = 1;

            this.basePath = dir;

            Password = "";
            this.labelResources = new System.Resources.ResourceManager(StringTable.StringTable.Get(8990), typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
        }
    }
}
