/*
 * Loads a DOIP table from its semicolon-separated text files: the main data file with its
 * metadata, clock lines, cards, sensor settings, licenses and users, each found at dataFolder plus
 * a name from IniStringTable. Every reader first checks that line one equals a marker string from
 * the string table, and the clock, card and sensor readers treat line two as a version line. Those
 * readers then scan the remaining lines, act on those whose first field is their record tag, and
 * count the file as complete only if the marker appears again as a first field. ReadClockV1 and
 * ReadCardV1 return null on any failure, while the other table readers show a message box and
 * return the passed table with whatever was added before the failure. Results land in the table's
 * clocks, cards, sensors, licenses, users and NbtMetaData, so the sensor readers need
 * table.sensors to be filled already.
 */
namespace be.cyladex.nbtfile.doip
{
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtbase.interfaces;
    using IniErrors;
    using be.cyladex.nbtfile.exceptions;
    using be.cyladex.nbtfile.doip.metadata;
    using be.cyladex.nbtfile.users;
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class IniReader : IPassWordRequester
    {
        /// <summary>
        /// attempt to open the data file
        /// on success, also reads the metadata file info
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private StreamReader OpenAndValidate(DoipTable a)
        {
            StreamReader result;
            try
            {
                // The main data file is decoded as UTF-16 (Encoding.Unicode); the path is a plain
                // concatenation of dataFolder and mNbtPath, so any separator must be part of one
                // of them.
                StreamReader sr = new StreamReader(dataFolder + mNbtPath, Encoding.Unicode);
                // On an empty file ReadLine returns null and the Equals call throws
                // NullReferenceException, which the general handler below turns into
                // IniFormatException.
                if (!sr.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr.Close();
                    throw new IniFormatException();
                }
                // Metadata is read from the same reader, so on success the returned reader stays
                // open, positioned wherever ReadMetaData stopped; the caller owns it and must
                // close it.
                a.NbtMetaData.ReadMetaData(sr);
                result = sr;
            }
            catch (IniFormatException)
            {
                // Rethrown unchanged so the header failure above is not wrapped a second time by
                // the general handler.
                throw;
            }
            catch (Exception)
            {
                // Any other failure, such as a missing file or an error inside ReadMetaData,
                // reaches the caller as an IniFormatException, so a caller sees one exception type
                // for every kind of bad or absent data file.
                throw new IniFormatException();
            }
            return result;
        }

        /// <summary>
        /// Read version 1 clock files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadClockV1(DoipTable table)
        {
            var sr1 = (StreamReader)null;
            try
            {
                // The clock file is decoded as ASCII, so any byte above 127 becomes '?' and cannot
                // match tags or parse as a number.
                sr1 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29458), Encoding.ASCII);
                if (!sr1.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr1.Close();
                    // Returning null rather than the table is how this reader signals failure; it
                    // shows no message.
                    return null;
                }
                // The second line is skipped unread; ReadClockV2 passes the same line to
                // SetVersionSafe instead.
                sr1.ReadLine();
                // Becomes true only when a later line's first field equals the header marker
                // again; without it the file counts as truncated and null is returned, though
                // lines after the marker are still parsed.
                var flag = false;
                while (!sr1.EndOfStream)
                {
                    // Lines whose first field matches neither the clock tag nor the marker are
                    // ignored; a line without ';' yields a single field.
                    var fields = sr1.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(8426)))
                    {
                        // Splitting on space, '/' and ':' gives day, month, year, hour, minute and
                        // second in array[0] to array[5], which are passed to DateTime in year,
                        // month, day order below.
                        var array = fields[1].Split(' ', '/', ':');
                        // Version 1 lines carry no central or address, so central 1 is assumed and
                        // an address is allocated per line in file order; that address is also the
                        // key the line is stored under.
                        var address = (short)table.GetNextFunctionAdress(0x45, 1);
                        var ttclockLine = new TTClockLine(int.Parse(fields[2]), 1, address);
                        ttclockLine.Date = new DateTime(
                            int.Parse(array[2]),
                            int.Parse(array[1]),
                            int.Parse(array[0]),
                            int.Parse(array[3]),
                            int.Parse(array[4]),
                            int.Parse(array[5]));
                        ttclockLine.repCount = int.Parse(fields[3]);
                        ttclockLine.repInterval = int.Parse(fields[4]);
                        // Fields 8 to 10 may be written as signed bytes; a negative value is
                        // shifted into 0..255 before the byte cast, e.g. -1 becomes 255 and -128
                        // becomes 128.
                        var val = int.Parse(fields[8]);
                        if (val < 0)
                        {
                            val += 256;
                        }
                        var val2 = int.Parse(fields[9]);
                        if (val2 < 0)
                        {
                            val2 += 256;
                        }
                        var val3 = int.Parse(fields[10]);
                        if (val3 < 0)
                        {
                            val3 += 256;
                        }
                        // The columns are not in parameter order: field 5, then field 7 parsed as
                        // a short, then field 6.
                        ttclockLine.mOutput = new TTFncSet(
                            byte.Parse(fields[5]),
                            short.Parse(fields[7]),
                            byte.Parse(fields[6]),
                            (byte)val,
                            (byte)val2,
                            (byte)val3);
                        // CheckTTFncSet runs on the finished output set before the clock line is
                        // stored.
                        ttclockLine.mOutput.CheckTTFncSet();
                        // Version 1 lines have no days column, so every clock gets the table-wide
                        // work and weekend days from glbVar.
                        ttclockLine.SetDays(table.glbVar.GetWorkWeekendDays());
                        // Clocks are keyed by mAdres.GetHashCode(), so the key depends on the
                        // address allocated or read for the line.
                        table.clocks.Add(ttclockLine.mAdres.GetHashCode(), ttclockLine);
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr1.Close();
                if (!flag)
                {
                    // Clocks parsed before the missing end marker stay in table.clocks even though
                    // null is returned.
                    return null;
                }
            }
            catch (Exception)
            {
                // Any parse error, such as a bad number, a missing field or an invalid date,
                // abandons the rest of the file and returns null, keeping the clocks already
                // added.
                if (sr1 != null)
                {
                    sr1.Close();
                }
                return null;
            }
            return table;
        }

        /// <summary>
        /// Read version 2 clock files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadClockV2(DoipTable table)
        {
            var sr2 = (StreamReader)null;
            try
            {
                // With no Encoding argument StreamReader decodes UTF-8 and honours a byte order
                // mark, unlike the ASCII version 1 reader of the same file.
                sr2 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29458));
                if (!sr2.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr2.Close();
                    // After the message the table is returned unchanged, not null, so the return
                    // value alone does not show that the file was rejected.
                    MessageBox.Show(messageResources.GetString(IniStringTable.Strings.Get(29484)), IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }

                // Here the second line is kept as the clock file version in NbtMetaData.
                table.NbtMetaData.SetVersionSafe(FileVersionTypes.Clocks, sr2.ReadLine());
                var flag = false;
                while (!sr2.EndOfStream)
                {
                    var fields = sr2.ReadLine().Split(';');
                    // Reset for each line; it becomes 1 only when the line carries an explicit
                    // address in field 2.
                    var offset = 0;
                    if (fields[0].Equals(IniStringTable.Strings.Get(8426)))
                    {
                        var central = byte.Parse(fields[1]);
                        short address;
                        try
                        {
                            // If field 2 parses as a short the line carries its own address and
                            // every later column moves one index right, e.g. the date moves from
                            // fields[2] to fields[3]; if it does not, such as for a date text, the
                            // address is allocated for this line's central and offset stays 0.
                            address = short.Parse(fields[2]);
                            offset = 1;
                        }
                        catch (Exception)
                        {
                            // The parse exception is handled here, so it never reaches the outer
                            // handler that would abandon the file.
                            address = (short)table.GetNextFunctionAdress(0x45, central);
                        }
                        var array = fields[2 + offset]
                        .Split(' ', '/', ':');
                        var ttclockLine = new TTClockLine(
                            int.Parse(fields[3 + offset]),
                            central,
                            address);
                        ttclockLine.Date = new DateTime(
                            int.Parse(array[2]),
                            int.Parse(array[1]),
                            int.Parse(array[0]),
                            int.Parse(array[3]),
                            int.Parse(array[4]),
                            int.Parse(array[5]));
                        ttclockLine.repCount = int.Parse(fields[4 + offset]);
                        ttclockLine.repInterval = int.Parse(fields[5 + offset]);
                        // Same shift as in ReadClockV1: negative signed-byte values are moved into
                        // 0..255, e.g. -2 becomes 254.
                        var val = int.Parse(fields[9 + offset]);
                        if (val < 0)
                        {
                            val += 256;
                        }
                        var val2 = int.Parse(fields[10 + offset]);
                        if (val2 < 0)
                        {
                            val2 += 256;
                        }
                        var val3 = int.Parse(fields[11 + offset]);
                        if (val3 < 0)
                        {
                            val3 += 256;
                        }
                        ttclockLine.mOutput = new TTFncSet(
                            byte.Parse(fields[6 + offset]),
                            short.Parse(fields[8 + offset]),
                            byte.Parse(fields[7 + offset]),
                            (byte)val,
                            (byte)val2,
                            (byte)val3);
                        ttclockLine.mOutput.CheckTTFncSet();
                        // Columns past the output set are optional and checked by line length: a
                        // days byte at 12 + offset, then AllowUserChanges, then Name; a line
                        // ending early keeps the defaults for the missing ones.
                        if (fields.Length > 12 + offset)

                        {
                            ttclockLine.SetDays(
                                byte.Parse(fields[12 + offset]));
                        }
                        else
                        {
                            // Without a days column the table-wide work and weekend days apply, as
                            // in version 1.
                            ttclockLine.SetDays(table.glbVar.GetWorkWeekendDays());
                        }
                        if (fields.Length > 13 + offset)
                        {
                            // bool.Parse accepts only "True" or "False", ignoring case and
                            // surrounding whitespace; any other text throws and ends reading
                            // through the outer handler.
                            ttclockLine.AllowUserChanges = bool.Parse(fields[13 + offset]);
                        }
                        if (fields.Length > 14 + offset)
                        {
                            // The name is taken as is; since the line was split on ';', a name
                            // containing ';' keeps only its part before the first one.
                            ttclockLine.Name = fields[14 + offset];
                        }
                        table.clocks.Add(ttclockLine.mAdres.GetHashCode(), ttclockLine);
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr2.Close();
                if (!flag)
                {
                    // A missing end marker shows a message but keeps every clock already added,
                    // and the table is returned.
                    MessageBox.Show(IniStringTable.Strings.Get(30062));
                    return table;
                }
            }
            catch (Exception)
            {
                if (sr2 != null)
                {
                    sr2.Close();
                }
                // On any error the reader is closed, a message is shown and the clocks parsed
                // before the failing line remain in table.clocks.
                MessageBox.Show(IniStringTable.Strings.Get(30062));
                return table;
            }
            return table;
        }

        /// <summary>
        /// Read version 1 card files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadCardV1(DoipTable table)
        {
            var sr1 = (StreamReader)null;
            try
            {
                // The card file is decoded as ASCII; ReadCardV2 reads the same file name the same
                // way, and ReadCardV3 reads it as UTF-16.
                sr1 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29506), Encoding.ASCII);
                if (!sr1.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr1.Close();
                    return null;
                }
                // The version line is skipped and not stored.
                sr1.ReadLine();
                var flag = false;
                while (!sr1.EndOfStream)
                {
                    var fields = sr1.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(1840)))
                    {
                        // Version 1 card lines hold fields[1] as a uint, the reader in fields[2],
                        // the input in fields[3] and fields[4] as the first constructor argument;
                        // there are no central or bus columns.
                        var ttcard = new TTCard(fields[4], uint.Parse(fields[1]));
                        // Parsing as int before the byte cast lets numbers above 255 through
                        // without an exception; unless the build checks overflow only the low 8
                        // bits are kept, e.g. 256 becomes 0.
                        ttcard.Reader = (byte)int.Parse(fields[2]);
                        ttcard.Input = (byte)int.Parse(fields[3]);
                        // Cards are appended in file order; nothing here filters duplicates.
                        table.cards.Add(ttcard);
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr1.Close();
                if (!flag)
                {
                    return null;
                }
            }
            catch (Exception)
            {
                if (sr1 != null)
                {
                    sr1.Close();
                }
                // Any failure returns null, even if cards were already appended to table.cards.
                return null;
            }
            return table;
        }

        /// <summary>
        /// Read version 2 card files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadCardV2(DoipTable table)
        {
            var sr2 = (StreamReader)null;
            try
            {
                sr2 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29506), Encoding.ASCII);
                if (!sr2.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr2.Close();
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
                // The version line is discarded, so unlike the clock and sensor files no card
                // version reaches NbtMetaData.
                sr2.ReadLine();
                var flag = false;
                while (!sr2.EndOfStream)
                {
                    var fields = sr2.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(1840)))
                    {
                        // Version 2 and 3 lines add central and bus: reader in fields[2], central
                        // in fields[3], bus in fields[4], input in fields[5], and the first
                        // constructor argument moves to fields[6].
                        var ttcard = new TTCard(fields[6], uint.Parse(fields[1]));
                        ttcard.Reader = (byte)int.Parse(fields[2]);
                        ttcard.mCentrale = (byte)int.Parse(fields[3]);
                        ttcard.mBus = (byte)int.Parse(fields[4]);
                        ttcard.Input = (byte)int.Parse(fields[5]);
                        table.cards.Add(ttcard);
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr2.Close();
                if (!flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
            }
            catch (Exception)
            {
                if (sr2 != null)
                {
                    sr2.Close();
                }
                MessageBox.Show(
                    messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                // Cards added before the failing line stay in table.cards.
                return table;
            }
            return table;
        }

        /// <summary>
        /// Read version 3 card files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadCardV3(DoipTable table)
        {
            StreamReader sr2 = null;
            try
            {
                // Differs from ReadCardV2 only in decoding the file as UTF-16, so the marker and
                // tags must be stored in that encoding to match.
                sr2 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29506), Encoding.Unicode);
                if (!sr2.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr2.Close();
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
                sr2.ReadLine();
                var flag = false;
                while (!sr2.EndOfStream)
                {
                    var fields = sr2.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(1840)))
                    {
                        // Same column layout as version 2.
                        var ttcard = new TTCard(fields[6], uint.Parse(fields[1]));
                        ttcard.Reader = (byte)int.Parse(fields[2]);
                        ttcard.mCentrale = (byte)int.Parse(fields[3]);
                        ttcard.mBus = (byte)int.Parse(fields[4]);
                        ttcard.Input = (byte)int.Parse(fields[5]);
                        table.cards.Add(ttcard);
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr2.Close();
                if (!flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
            }
            catch (Exception)
            {
                if (sr2 != null)
                {
                    sr2.Close();
                }
                MessageBox.Show(
                    messageResources.GetString(IniStringTable.Strings.Get(29530)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                // As in version 2, cards parsed before the error are kept and the table is
                // returned after the message.
                return table;
            }
            return table;
        }

        /// <summary>
        /// Read version 1 sensor files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadSensV1(DoipTable table)
        {
            var sr1 = (StreamReader)null;
            try
            {
                // The sensor file is decoded as ASCII.
                sr1 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29552), Encoding.ASCII);
                if (!sr1.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr1.Close();
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    // Unlike the version 1 clock and card readers, this one shows a message and
                    // returns the table instead of null.
                    return table;
                }
                sr1.ReadLine();
                var flag = false;
                while (!sr1.EndOfStream)
                {
                    var fields = sr1.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(4476)))
                    {
                        // Sensor lines only update entries that already exist in table.sensors;
                        // nothing is created here.
                        var num = int.Parse(fields[1]);
                        // If the key is absent but key | 0x1000 exists, that entry is used, e.g. 5
                        // is missing and 0x1005 (4101) is present, so 4101 is updated.
                        if (!table.sensors.ContainsKey(num) && table.sensors.ContainsKey(num | 0x1000))
                        {
                            num |= 0x1000;
                        }
                        // If neither key exists, any exception from the indexer goes to the outer
                        // handler, which shows the message and leaves the remaining lines unread.
                        var ttsensor = table.sensors[num];
                        // Temperature sensors take day, standby and night bytes from fields 2 to
                        // 4; version 1 has no cooling-night column, so it is fixed at 30.
                        if (ttsensor.IsTemperatureSensor())
                        {
                            ttsensor.SetDayByte(byte.Parse(fields[2]));
                            ttsensor.SetStandbyByte(byte.Parse(fields[3]));
                            ttsensor.SetNightByte(byte.Parse(fields[4]));
                            ttsensor.SetCoolingNight(30f);
                        }
                        else
                        {
                            // Other sensors take only day and night bytes, from fields 2 and 3.
                            ttsensor.SetDayByte(byte.Parse(fields[2]));
                            ttsensor.SetNightByte(byte.Parse(fields[3]));
                        }
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr1.Close();
                if (!flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
            }
            catch (Exception)
            {
                if (sr1 != null)
                {
                    sr1.Close();
                }
                MessageBox.Show(
                    messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                return table;
            }
            return table;
        }

        /// <summary>
        /// Read version 2 sensor files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadSensV2(DoipTable table)
        {
            var sr2 = (StreamReader)null;
            try
            {
                sr2 = new StreamReader(dataFolder + IniStringTable.Strings.Get(29552), Encoding.ASCII);
                if (!sr2.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr2.Close();
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
                // The second line is kept as the sensor file version in NbtMetaData.
                table.NbtMetaData.SetVersionSafe(FileVersionTypes.Sensors, sr2.ReadLine());
                var flag = false;
                while (!sr2.EndOfStream)
                {
                    var fields = sr2.ReadLine().Split(';');
                    if (fields[0].Equals(IniStringTable.Strings.Get(4476)))
                    {
                        var num = int.Parse(fields[1]);
                        // Keys are remapped only when the key as written is not in the table.
                        if (!table.sensors.ContainsKey(num))
                        {
                            // A key with bits in 0x0F00 and none in 0xF000 has that nibble moved
                            // up four bits while the low byte stays, e.g. 0x305 (773) becomes
                            // 0x3005 (12293); in this branch the 0x1000 fallback is not tried and
                            // the new key is looked up directly.
                            if ((num & 0xf00) != 0 && (num & 0xf000) == 0)
                            {
                                num = ((num & 0xff) | ((num & 0xf00) << 0x4));
                            }
                            else if (table.sensors.ContainsKey(num | 0x1000))
                            {
                                num |= 0x1000;
                            }
                        }
                        var ttsensor = table.sensors[num];
                        if (ttsensor.IsTemperatureSensor())
                        {
                            // Version 2 stores values as shorts; temperature sensors get day,
                            // standby and night from fields 2 to 4.
                            ttsensor.SetDayShort(short.Parse(fields[2]));
                            ttsensor.SetStandbyShort(short.Parse(fields[3]));
                            ttsensor.SetNightShort(short.Parse(fields[4]));
                            // A sixth field, when present, supplies the cooling-night value;
                            // otherwise it is set to 30 as in version 1.
                            if (fields.Length > 5)
                            {
                                ttsensor.SetCoolingNightShort(short.Parse(fields[5]));
                            }
                            else
                            {
                                ttsensor.SetCoolingNight(30f);
                            }
                        }
                        else if (ttsensor.HasNumericDisplay())
                        {
                            // Sensors with a numeric display take day and night as shorts.
                            ttsensor.SetDayShort(short.Parse(fields[2]));
                            ttsensor.SetNightShort(short.Parse(fields[3]));

                        }
                        else
                        {
                            // All remaining sensors read day and night as bytes, as in version 1.
                            ttsensor.SetDayByte(byte.Parse(fields[2]));
                            ttsensor.SetNightByte(byte.Parse(fields[3]));
                        }
                    }
                    else if (fields[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr2.Close();
                if (!flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return table;
                }
            }
            catch (Exception)
            {
                if (sr2 != null)
                {
                    sr2.Close();
                }
                MessageBox.Show(
                    messageResources.GetString(IniStringTable.Strings.Get(29580)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                // Sensors updated before the error keep their new values.
                return table;
            }
            return table;
        }

        /// <summary>
        /// Reads the license file into a.licenties: after the marker header, each line whose first
        /// field is the license tag adds a TTLicense built from fields 1 and 2. No version line is
        /// skipped, so the second line is scanned like any other. A bad header, a missing end
        /// marker or any error shows the same message, and the table is returned with the licenses
        /// added so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DoipTable ReadLicenses(DoipTable a)
        {
            var sr = (StreamReader)null;
            try
            {
                sr = new StreamReader(dataFolder + IniStringTable.Strings.Get(29602), Encoding.ASCII);
                if (!sr.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    sr.Close();
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29624)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return a;
                }
                var flag = false;
                while (!sr.EndOfStream)
                {
                    var array = sr.ReadLine().Split(';');
                    if (array[0].Equals(IniStringTable.Strings.Get(4464)))
                    {
                        // A line with fewer than three fields throws IndexOutOfRangeException
                        // here, which ends reading through the general handler.
                        var ttlicense = new TTLicense(array[1], array[2]);
                        a.licenties.Add(ttlicense);
                    }
                    else if (array[0].Equals(IniStringTable.Strings.Get(12822)))
                    {
                        flag = true;
                    }
                }
                sr.Close();
                if (!flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(29624)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                    return a;
                }
            }
            catch (Exception)
            {
                if (sr != null)
                {
                    sr.Close();
                }
                MessageBox.Show(
                    messageResources.GetString(IniStringTable.Strings.Get(29624)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                return a;
            }
            return a;
        }

        /// <summary>
        /// Replaces a.users with the table that UserTable.Read builds from the users file, passing
        /// b on as the format version. Only when b is greater than 1 is the line after the header
        /// stored as the version line; otherwise UserTable.Read starts right after the header. Only
        /// IncompleteIniFileException leads to a message; other failures are silent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DoipTable ReadUsers(DoipTable a, int b)
        {
            var sr = (StreamReader)null;
            var flag = false;
            try
            {
                sr = new StreamReader(dataFolder + IniStringTable.Strings.Get(29646));
                if (!sr.ReadLine().Equals(IniStringTable.Strings.Get(12822)))
                {
                    // A header mismatch throws with no attached object, so a.users stays as it was
                    // but the message is still shown.
                    throw new IncompleteIniFileException();
                }
                if (b > 1)
                {
                    a.NbtMetaData.SetVersionSafe(FileVersionTypes.Users, sr.ReadLine());
                }
                // The reader is passed on, so UserTable.Read consumes the rest of the file from
                // the current position.
                a.users = UserTable.Read(sr, b);
            }
            catch (IncompleteIniFileException incompleteIniException)
            {
                // An IncompleteIniFileException carrying mObject supplies a partial UserTable,
                // which replaces the previous users.
                if (incompleteIniException.mObject != null)
                {
                    a.users = (UserTable)incompleteIniException.mObject;
                }
                flag = true;
            }
            catch (IOException)
            {
                // I/O errors such as a missing file leave flag false, so no message is shown and
                // a.users is unchanged.
                flag = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block closes the reader on every path; any other exception, such as
                // the NullReferenceException from an empty file, is swallowed above without a
                // message and the table is returned unchanged.
                if (sr != null)
                {
                    sr.Close();
                }
                if (flag)
                {
                    MessageBox.Show(
                        messageResources.GetString(IniStringTable.Strings.Get(30152)),
                        IniStringTable.Strings.Get(4068) + captionResources.GetString(IniStringTable.Strings.Get(4090)));
                }
            }
            return a;
        }

    }
}
