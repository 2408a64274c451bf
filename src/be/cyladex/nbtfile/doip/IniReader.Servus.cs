/*
 * Reads a Unicode, semicolon-delimited Servus configuration file into a new Servus object and adds
 * it to the table's servussen under a key taken from the file name. The object is added only if
 * the table already has an interface with that key. Lines tagged IF fill room entries, BT fills
 * icon entries and SET fills settings. Any format or parse failure shows an error message and
 * returns the table without the new entry. A second helper loads speed data from the data folder
 * and ignores any failure.
 */
namespace be.cyladex.nbtfile.doip
{
    using be.cyladex.nbtbase;
    using be.cyladex.nbtbase.interfaces;
    using be.cyladex.nbtfile.doip;
    using NBTTABLE;
    
    using System;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public partial class IniReader:IPassWordRequester
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DoipTable ReadServusV1(DoipTable table, string filename)
        {
            int key = 0;
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filename, System.Text.Encoding.Unicode);
                // The file's first line must be empty; any other first line is treated as an
                // old-format file and rejected.
                if (!reader.ReadLine().Equals(""))
                {
                    reader.Close();
                    MessageBox.Show(this.messageResources.GetString("widgetoldfileerror"), "NBT" + this.captionResources.GetString("filereadipheaderparsingfail"));
                    return table;
                }
                Servus servus = new Servus();
                // The key comes from the file name's part before the first dot, minus its first
                // six characters. For example, "abcdef4097.ini" gives 4097 (0x1001). A non-numeric
                // rest throws, and the catch below handles it.
                key = int.Parse(new FileInfo(filename).Name.Split(new char[] { '.' })[0].Substring(6));
                // The top nibble of the key is the Servus type, so 0x1001 gives type 1.
                int servusType = (key & 0xf000) >> 12;
                bool flag = false;
                while (!reader.EndOfStream)
                {
                    string[] strArray = reader.ReadLine().Split(new char[] { ';' });
                    string str = strArray[0];
                    if (str == "IF")
                    {
                        int key2 = int.Parse(strArray[1]);
                        servus.rooms.fnc[key2] = int.Parse(strArray[2]);
                        servus.rooms.load[key2] = int.Parse(strArray[3]);
                        servus.rooms.options[key2] = int.Parse(strArray[4]);
                        // The count grows for every IF line, even if the same room index appears
                        // more than once.
                        servus.rooms.count++;
                    }
                    else if (str == "BT")
                    {
                        int key2 = int.Parse(strArray[1]);
                        int key3 = int.Parse(strArray[2]);
                        int index = int.Parse(strArray[3]);
                        servus.icons[key2, key3].fnc[index] = int.Parse(strArray[4]);
                        // For function 0x14, a load with no bits in 0xf000 is repacked.
                        if (servus.icons[key2, key3].fnc[index] == 0x14)
                        {
                            int num7 = int.Parse(strArray[5]);
                            if ((num7 & 0xf000) != 0)
                            {
                                servus.icons[key2, key3].load[index] = num7;
                            }
                            else
                            {
                                // Bits 8–11 are moved up to bits 12–15 and the low byte is kept,
                                // so 0x305 becomes 0x3005.
                                servus.icons[key2, key3].load[index] = ((num7 & 0xf00) << 4) | (num7 & 0xff);
                            }
                        }
                        else if (servus.icons[key2, key3].fnc[index] == 0x1f)
                        {
                            int num8 = int.Parse(strArray[5]);
                            if (this.changedAudioZoneLoad)
                            {
                                // With changedAudioZoneLoad set, only the low byte of the audio
                                // zone load is kept.
                                servus.icons[key2, key3].load[index] = num8 & 0xff;
                            }
                            else
                            {
                                servus.icons[key2, key3].load[index] = num8;
                            }
                        }
                        else
                        {
                            servus.icons[key2, key3].load[index] = int.Parse(strArray[5]);
                        }
                        // Lines with eight or more fields carry mCen and options at positions 6
                        // and 7. Shorter lines carry options at position 6.
                        if (strArray.Length >= 8)
                        {
                            servus.icons[key2, key3].mCen[index] = int.Parse(strArray[6]);
                            servus.icons[key2, key3].options[index] = int.Parse(strArray[7]);
                        }
                        else
                        {
                            // On short lines, mCen defaults to the Servus type for the listed
                            // function codes and is left unset for the others.
                            switch (servus.icons[key2, key3].fnc[index])
                            {
                                case 1:
                                case 2:
                                case 6:
                                case 0x14:
                                case 0x1f:
                                case 0x37:
                                    servus.icons[key2, key3].mCen[index] = servusType;
                                    break;
                            }
                            servus.icons[key2, key3].options[index] = int.Parse(strArray[6]);
                        }
                        servus.icons[key2, key3].count++;
                    }
                    else if (str == "SET")
                    {
                        int key4 = int.Parse(strArray[1]);
                        // A later SET line for the same setting key overwrites the earlier value.
                        if (servus.mSettings.ContainsKey(key4))
                        {
                            servus.mSettings[key4] = int.Parse(strArray[2]);
                        }
                        else
                        {
                            servus.mSettings.Add(key4, int.Parse(strArray[2]));
                        }
                    }
                    else if (str == "")
                    {
                        // An empty line anywhere after the first line marks the file as complete.
                        // Without one, the file is rejected below.
                        flag = true;
                    }
                }
                reader.Close();
                if (!flag)
                {
                    MessageBox.Show(this.messageResources.GetString("widgetoldfileerror"), "NBT" + this.captionResources.GetString("filereadipheaderparsingfail"));
                    return table;
                }
                // Add throws if servussen already holds this key. The catch then reports the same
                // error.
                if (table.iinterfaces.ContainsKey(key))
                {
                    table.servussen.Add(key, servus);
                }
            }
            catch (Exception)
            {
                // The reader may still be open when parsing throws, so it is closed here before
                // the message is shown.
                if (reader != null)
                {
                    reader.Close();
                }
                MessageBox.Show(this.messageResources.GetString("widgetoldfileerror"), "NBT" + this.captionResources.GetString("filereadipheaderparsingfail"));
                return table;
            }
            return table;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DoipTable LoadMitsubishiSpeeds(DoipTable table)
        {
            try
            {
                // Any exception from loading is swallowed, so the caller gets the table back
                // either way.
                table.mitsubishiSpeeds.Load(dataFolder);
            }
            catch (Exception)
            {
            }
            return table;
        }
    }
}
