/*
 * Writes the stored configuration to disk in two forms. SaveConfiguration streams the whole
 * DoipTable into one settings file under the data directory, record by record, and returns a bool
 * after showing a message box on failure. ExportCentralUnitFile writes a plain ASCII setup file
 * for one central unit, listing the buses its input and output interfaces use and the baud rate
 * for each. Both build their paths from EnsureDataDirectory.
 */
namespace be.cyladex.nbtfile.doip
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class IniWriter
    {
        /// <summary>
        /// Returns true only once every record has been written and the writer closed; any
        /// exception from building the path, writing a record or a door phone's own output shows a
        /// message box and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveConfiguration(DoipTable oTable)
        {
            String filename = null;
            try
            {
                filename = EnsureDataDirectory() + StringTable.StringTable.Get(29338);
                be.cyladex.nbtfile.classes.NbtStreamWriter writer = new be.cyladex.nbtfile.classes.NbtStreamWriter(filename);
                // Each record is one line of the fields IniReader.ReadSettingsV1 reads, in its
                // order.
                writer.WriteKeyValue("totaalInstellingen", "" + oTable.mSystem);
                writer.WriteRecord(new object[]{
                    "oldcentral", oTable.mOldCentral, oTable.mOldCentralBus});
                for (int i = 0; i < oTable.centrales.Count; i++)
                {
                    CentralUnit unit = oTable.centrales.Values[i];
                    // The unit's list key is written ahead of its own number mNr, so both are
                    // kept; the extension state is reduced to one of two constants, and mBaudRates
                    // must hold at least five entries.
                    writer.WriteRecord(new object[]{
                        "centralv2", oTable.centrales.Keys[i], unit.mName, unit.mNr, unit.mSerialNr, unit.mType, unit.mMacAdres, unit.mIpAdres, unit.mPortNr,
                        unit.HasExtention() ? CentralUnit.AUTO_2 : CentralUnit.NO_EXT, unit.mUSBAdres, unit.mUSBCom,
                        unit.mBaudRates[0], unit.mBaudRates[1], unit.mBaudRates[2], unit.mBaudRates[3], unit.mBaudRates[4]
                    });
                }
                for (int j = 0; j < oTable.licenties.Count; j++)
                {
                    TTLicense license = oTable.licenties[j];
                    // Licenses go out as a raw space-separated line rather than through
                    // WriteRecord.
                    writer.WriteLine("license " + license.getLicentie() + " " + license.getSignature());
                }
                foreach (NBTTABLE.Room room in oTable.rooms.Values)
                {
                    writer.WriteRecord(new object[]{
                        "room", oTable.rooms.Keys[oTable.rooms.IndexOfValue(room)], room.Name, room.GetAudioZone(), room.GetSensorZone(0), room.GetSensorZone(1), room.GetSensorZone(2), room.GetSensorZone(3), room.GetSensorZone(4)
                    });
                }
                // TV, radio and camera counts come from the length of each frequentie array, and
                // the loop index is saved as the channel number; for cameras the cen, fnc, ld and
                // dtmf arrays are read at the same index, so they must be at least as long as
                // frequentie.
                for (int k = 0; k < oTable.tvs.frequentie.Length; k++)
                {
                    writer.WriteRecord(new object[]{ "tv", k, oTable.tvs.GetName(k), oTable.tvs.frequentie[k] });
                }
                for (int m = 0; m < oTable.radios.frequentie.Length; m++)
                {
                    writer.WriteRecord(new object[]{ "radio", m, oTable.radios.GetName(m), oTable.radios.frequentie[m] });
                }
                for (int n = 0; n < oTable.cameras.frequentie.Length; n++)
                {
                    writer.WriteRecord(new object[]{
                        "cam", n, oTable.cameras.GetName(n), oTable.cameras.frequentie[n], oTable.cameras.cen[n], oTable.cameras.fnc[n], oTable.cameras.ld[n], oTable.cameras.dtmfdoor[n], oTable.cameras.dtmftalk[n]
                    });
                }
                for (int I = 0; I < oTable.videoDoorPhones.Count; I++)
                {
                    TTVideoDoorPhone phoneini2 = oTable.videoDoorPhones.Values[I];
                    // Each door phone writes its own lines through the shared writer and is handed
                    // the whole table.
                    phoneini2.WriteToNbt(writer, oTable);
                }
                // Closing here flushes the file; this line is reached only when no step above
                // threw.
                writer.CloseWriter();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("write nbt failed");
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportCentralUnitFile(DoipTable mydoipTable, int CEN)
        {
            // Collects each distinct autobus number used by an interface on this central, in the
            // order first seen, so a bus gets at most one baud line.
            List<int> list = new List<int>();
            foreach (OutputInterface iface in mydoipTable.ointerfaces.Values)
            {
                if ((iface.Address.CentralUnit == CEN) && !list.Contains(iface.Address.Autobus))
                {
                    list.Add(iface.Address.Autobus);
                }
            }
            foreach (InputInterface iface2 in mydoipTable.iinterfaces.Values)
            {
                if ((iface2.Address.CentralUnit == CEN) && !list.Contains(iface2.Address.Autobus))
                {
                    list.Add(iface2.Address.Autobus);
                }
            }
            // Any exception while writing is caught and dropped, so the caller gets no sign that
            // the export failed.
            try
            {
                // Append is false, so an existing file is replaced.
                StreamWriter writer = new StreamWriter(EnsureDataDirectory() + "//central" + CEN + "//nbcbus.ip", false, Encoding.ASCII);
                writer.WriteLine("[setup]");
                // The first line names the exported central itself; every other unit, matched by
                // mNr rather than by list key, follows as its log string.
                writer.WriteLine("centralunit = " + CEN + "  " + mydoipTable.centrales[CEN].mMacAdres + "  " + mydoipTable.centrales[CEN].mSerialNr);
                foreach (CentralUnit unit in mydoipTable.centrales.Values)
                {
                    if (unit.mNr != CEN)
                    {
                        writer.WriteLine(unit.ToLogString());
                    }
                }
                // Central types 3 and 6 get an extra network line.
                if ((mydoipTable.centrales[CEN].mType == 3) || (mydoipTable.centrales[CEN].mType == 6))
                {
                    writer.WriteLine("network");
                }
                foreach (int num in list)
                {
                    // Only buses 1 to 4 get a baud line, reading mBaudRates at the bus number;
                    // buses {0, 2, 5} yield just "setbaudrates 2 /2" followed by the rate in slot
                    // 2.
                    if ((num != 0) && (num < 5))
                    {
                        writer.WriteLine("setbaudrates " + num + " /" + num + "  " + mydoipTable.centrales[CEN].mBaudRates[num]);
                    }
                }
                writer.WriteLine("[/setup]");
                writer.Flush();
                writer.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
