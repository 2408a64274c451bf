/*
 * Loads a saved project into the given DoipTable by reading one ';'-separated text file three
 * times from the start. The first pass creates interfaces, channels, sensors, audio objects and
 * functions and stores them in the table. The second pass finds those objects again by key and
 * attaches function sets to buttons and functions. The third pass fills in sensor, audio zone,
 * function and interface settings and sensor function sets. Across all passes, local variables
 * such as iface, newButton, newSens, newAudioZone and temp track which object owns the detail
 * lines that follow. A line that throws is skipped and noted, while an out-of-order structure
 * makes the whole load return null.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.irtable.irtable;


using NBTTABLE;


namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Handles the loading of a nbt project
	/// </summary>
	public partial class IniReader : IPassWordRequester
	{
        /// <summary>
        /// Rebuilds the project in three passes over the same file. Pass one creates objects, pass
        /// two attaches function sets to buttons and functions, and pass three fills settings and
        /// sensor links. Later passes look up objects by key and expect pass one to have made them.
        /// Returns null when the file is unusable, when the first-pass object for a line is
        /// missing, or when no "verzorger" line is found.
        /// </summary>
        public DoipTable ReadFileV2(DoipTable table, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            // Declared outside the outer try so the outer catch can close whichever reader is
            // open. Each pass closes its reader before the next OpenAndValidate call replaces it,
            // so at most one reader is open at a time.
            StreamReader streamReader = null;
            // Set when any single line throws. That line is skipped, loading goes on, and the user
            // is warned once at the end rather than the load being aborted.
            bool setErrorMessage = false;

            // Anything not caught by the per-line handlers ends up in the outer catch. That covers
            // OpenAndValidate, the wait loop and the Close calls, and in every such case the
            // method returns null.
            try
            {
                // Waits up to 30 seconds, polling once a second, for the file to appear. If it
                // still does not exist, OpenAndValidate is left to fail, and the outer catch turns
                // that into a null result.
                int timer = 0;
                // The path is built by plain string concatenation, so any separator between
                // dataFolder and mNbtPath must already be part of one of them. The same path is
                // checked on every round of the loop.
                while (!System.IO.File.Exists(dataFolder + mNbtPath) && timer < 30)
                {
                    // The counter bounds the wait to at most 30 sleeps of 1000 ms. If the file
                    // appears after 2.5 seconds, the check after the third sleep finds it and the
                    // loop ends.
                    timer++;
                    System.Threading.Thread.Sleep(1000);
                }

                // Every pass opens the file through OpenAndValidate with the same table, and each
                // pass then reads from wherever that call leaves the reader.
                streamReader = OpenAndValidate(table);

                int streampos = (int)streamReader.BaseStream.Position;
                // The interface that owns the iface_btn lines that follow. iface_io sets it, and
                // func clears it in every pass, so channel lines must come after their interface
                // line and before any func line.
                Interface iface = null;

                TTOutput newOutput = null;
                // These hold the most recent channel object, so that later detail lines know their
                // target. Pass two sends func_alarm lines to newButton. Pass three sends func_stat
                // lines to newSens or newAudioZone, and func_alarm lines to newSens.
                TTButton newButton = null;
                // In pass one this is the settings object being built. In pass two it only marks
                // that the reader is inside the global section.
                TTGlobalVar globalvar = null;
                TTSensor newSens = null;
                TTAudioZone newAudioZone = null;
                // The function object from the most recent func line. Pass one stores it in a
                // table, while passes two and three fetch it again and route detail lines to it by
                // its exact runtime type.
                object temp = null; ;

                // Must become true in some pass for the result to count. The third pass never sets
                // it, so it keeps the second pass's value, and the final check requires that
                // marker line.
                bool setVerzorger = false;
                int xx = 0;
                // Lines that the globvar case reads ahead with the same reader are already
                // consumed, so this loop carries on after them.
                while (!streamReader.EndOfStream)
                {
                    // Fields are ';'-separated. A line with fewer fields than its case reads
                    // throws IndexOutOfRange, which the per-line catch absorbs.
                    string[] parsed = streamReader.ReadLine().Split(new char[] { ';' });

                    // The per-line guard. A throw anywhere in a line sets the flag and moves on to
                    // the next line. Whatever that line built before the throw stays wherever it
                    // had already been stored.
                    try
                    {
                        // Only the tags listed here act in pass one. Lines such as func_alarm and
                        // func_stat match no case and are passed over until the later passes.
                        switch (parsed[0])
                        {
                            case "verzorger":
                                // This value does not count in the end, because the second pass
                                // resets the flag before reading the file again.
                                setVerzorger = true;
                                break;
                            case "globvar":
                                // Each globvar line builds a new object. A second globvar line
                                // would replace table.glbVar as a whole, not merge into the first.
                                globalvar = new TTGlobalVar();
                                int heatingvalue = 0;
                                // Field 1 holds the heating type code. TryParse gives false and 0
                                // on bad text, so no exception is thrown here.
                                int.TryParse(parsed[1], out heatingvalue);
                                // An unknown or unparsable heating value falls back to the entry
                                // with Value 0. TryParse leaves 0 on failure, so a bad field maps
                                // to the same default.
                                globalvar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(ht => ht.Value == heatingvalue);
                                if (globalvar.verwarming == null)
                                    globalvar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(pg => pg.Value == 0);

                                // Field 2 is the cooling type code. It uses the same lookup and
                                // the same fallback to the entry with Value 0. If neither lookup
                                // finds an entry, koeling stays null.
                                int coolingvalue = 0;
                                int.TryParse(parsed[2], out coolingvalue);
                                globalvar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(ct => ct.Value == coolingvalue);
                                if (globalvar.koeling == null)
                                    globalvar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(pd => pd.Value == 0);

                                // The file stores these temperatures in half-degree steps. A
                                // stored 5 becomes 2.5.
                                globalvar.SetAnalogDelta((float)(float.Parse(parsed[3]) / 2.0d));
                                globalvar.SetDeltaTemp((float)(float.Parse(parsed[4]) / 2.0d));
                                // Frost temperature is stored with an offset of 80 in half-degree
                                // steps. A stored 90 gives (90-80)/2 = 5.
                                globalvar.SetVriesTemp((float)((float.Parse(parsed[5]) - 80.0d) / 2.0d));
                                // Fields 6 to 11 must be plain integers. int.Parse throws on
                                // anything else, and the rest of the line is then lost, including
                                // the assignment to table.glbVar.
                                globalvar.hysHum = int.Parse(parsed[6]);
                                globalvar.hysLux = int.Parse(parsed[7]);
                                globalvar.outpWait = int.Parse(parsed[8]);
                                globalvar.dlaLong = int.Parse(parsed[9]);
                                globalvar.fadeIn = int.Parse(parsed[10]);
                                globalvar.fadeOut = int.Parse(parsed[11]);
                                // Fields 12 to 18 hold seven workday values, which go into
                                // workdays[0..6].
                                for (int j = 12; j <= 18; j++)
                                    globalvar.workdays[j - 12] = int.Parse(parsed[j]);
                                // From field 19 on, each field has a fixed position. Text values
                                // cannot contain ';', because that would shift every later field
                                // by one.
                                globalvar.autoZomertijd = int.Parse(parsed[19]);
                                // The name and address texts are copied as they are, with no
                                // trimming or checks.
                                globalvar.nameKl = parsed[20];
                                globalvar.nameIns = parsed[21];
                                globalvar.adres1Kl = parsed[22];
                                globalvar.adres2Kl = parsed[23];
                                globalvar.adres1Ins = parsed[24];
                                globalvar.adres2Ins = parsed[25];
                                // Field 26 must hold at least six characters, each a single digit.
                                // A shorter value throws and the whole globvar line is dropped.
                                globalvar.TeltoNummer[0] = int.Parse(parsed[26].Substring(0, 1));
                                globalvar.TeltoNummer[1] = int.Parse(parsed[26].Substring(1, 1));
                                globalvar.TeltoNummer[2] = int.Parse(parsed[26].Substring(2, 1));
                                globalvar.TeltoNummer[3] = int.Parse(parsed[26].Substring(3, 1));
                                globalvar.TeltoNummer[4] = int.Parse(parsed[26].Substring(4, 1));
                                globalvar.TeltoNummer[5] = int.Parse(parsed[26].Substring(5, 1));
                                // Fields 27 to 30 are required. bool.Parse accepts only "True" or
                                // "False" (case and surrounding white space ignored), so any other
                                // text drops the whole line.
                                globalvar.service.mNoactiondla = int.Parse(parsed[27]);
                                globalvar.PcTime = bool.Parse(parsed[28]);
                                // The time zone is passed on as raw text, and setTimeZone decides
                                // how to read it.
                                globalvar.setTimeZone(parsed[29]);
                                globalvar.BlinkOnError = bool.Parse(parsed[30]);
                                // The mail settings and the logging flag are optional trailing
                                // fields. Shorter lines keep the TTGlobalVar defaults.
                                if (parsed.Length >= 35)
                                {
                                    // This runs only when there are at least 35 fields. For
                                    // example, a 34-field line skips the mail settings, a 35-field
                                    // line reads fields 31 to 34, and a 36-field line also reads
                                    // the logging flag.
                                    globalvar.mSMTPServer = parsed[31];
                                    globalvar.mSMTPPort = int.Parse(parsed[32]);
                                    globalvar.mEmailSenderAdres = parsed[33];
                                    globalvar.mEmailSenderName = parsed[34];
                                }
                                // This check is separate from the mail check. Only a line with at
                                // least 36 fields sets EnableLogging.
                                if (parsed.Length >= 36)
                                    globalvar.EnableLogging = bool.Parse(parsed[35]);

                                // Function-set lines that follow globvar start with '-'. They are
                                // consumed here, so the main loop never sees them. A line whose
                                // second field is "service" is the service alarm, and any other
                                // such line becomes outpStart.
                                while (streamReader.Peek() == (int)'-')
                                {
                                    // Peek only looks at the next character and returns -1 at the
                                    // end of the file, so the read-ahead stops there as well. When
                                    // several non-service lines follow, each one replaces
                                    // outpStart and the last one wins.
                                    string[] filenc = streamReader.ReadLine().Split(new char[] { ';' });
                                    if (filenc[1].Equals("service"))
                                        globalvar.service.mAlarm = ReadTTFncSet(filenc);
                                    else
                                        globalvar.outpStart = ReadTTFncSet(filenc);
                                }
                                // Stored only after every earlier field has parsed. A line that
                                // throws before this point leaves table.glbVar as it was.
                                table.glbVar = globalvar;
                                break;
                            case "iface_kleur":
                                // Index 0 starts a fresh colour list. Later indices append, so
                                // colour lines must come in order. This needs a globvar line
                                // earlier in the file, or table.glbVar may be null.
                                if (int.Parse(parsed[1]) == 0)
                                    table.glbVar.mColors.Clear();

                                // Fields 2 to 4 are red, green and blue, and alpha is always 255.
                                // Color.FromArgb throws for a component outside 0 to 255, and the
                                // colour is then skipped.
                                Color col = Color.FromArgb(int.Parse(parsed[2]), int.Parse(parsed[3]), int.Parse(parsed[4]));
                                table.glbVar.mColors.Add(col);
                                break;
                            case "iface_io":
                                // A new interface ends the scope of the previous one. The per-item
                                // state is cleared so that later lines cannot attach to the old
                                // interface.
                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;
                                temp = null;

                                int hasBeenRenamed = int.Parse(parsed[1]);
                                string name = parsed[2];
                                // Fields 3 to 5 form the bus address. Its hash is the dictionary
                                // key, and passes two and three rebuild the same key from the same
                                // fields to find this interface.
                                int centralNr = int.Parse(parsed[3]);
                                int autobus = int.Parse(parsed[4]);
                                int autobusaddress = int.Parse(parsed[5]);

                                int oldRelStart = 0;
                                int oldDimStart = 0;
                                int oldMotStart = 0;
                                int oldAudStart = 0;
                                int oldAudSourceStart = 0;

                                // One stored start number serves relays, dimmers and motors alike.
                                // Which one it feeds is decided below by the output group.
                                oldRelStart = oldDimStart = oldMotStart = int.Parse(parsed[6]);
                                oldAudStart = int.Parse(parsed[7]);
                                oldAudSourceStart = int.Parse(parsed[8]);

                                // Options, labels and dependencies are passed only when an input
                                // interface is created. The output branch reads them but does not
                                // use them.
                                int options = int.Parse(parsed[9]);
                                int labels = int.Parse(parsed[10]);
                                int dependencies = int.Parse(parsed[11]);

                                BusAdres newKey = new BusAdres(centralNr, autobus, autobusaddress);

                                // The first field is the interface type code. GetIOType sorts it
                                // into input or output, and any other kind is ignored, which
                                // leaves iface at its previous value.
                                if (Interface.GetIOType(hasBeenRenamed) == Interface.INPUT)
                                {
                                    // An input interface receives the audio zone and audio source
                                    // starts from fields 7 and 8, but not the shared start from
                                    // field 6.
                                    iface = InputInterface.CreateInputInterface(name, hasBeenRenamed, newKey, oldAudStart, oldAudSourceStart, options, labels, dependencies);
                                    // Interfaces are keyed by the hash of their bus address. A
                                    // duplicate address throws from Add, and that line is skipped.
                                    table.iinterfaces.Add(newKey.GetHashCode(), (InputInterface)iface);
                                }
                                else if (Interface.GetIOType(hasBeenRenamed) == Interface.OUTPUT)
                                {
                                    // Only the type number that matches the group is set. The
                                    // others stay 0, and a group outside 2 to 5 leaves all four at
                                    // 0.
                                    int relType = 0;
                                    int dimType = 0;
                                    int motType = 0;
                                    int audType = 0;

                                    // A throwaway interface at a dummy address, built only to
                                    // learn the group for this type code.
                                    OutputInterface tempIface = new OutputInterface("TVR", hasBeenRenamed, new BusAdres(1, 1, 1), 1, 1, 1, 1);

                                    switch (tempIface.GetGroup())
                                    {
                                        case 2:
                                            // Turns the stored start into a type number for the
                                            // output kind. For example, a dimmer start of 2 gives
                                            // 2*8+1 = 17, a relay start of 2 gives 2*4+1 = 9, and
                                            // an audio start of 2 gives 2*2+1 = 5.
                                            dimType = oldDimStart * 8 + 1;
                                            break;
                                        // Motors use the same formula as dimmers, taken from the
                                        // shared start. For example, a start of 3 gives 3*8+1 =
                                        // 25.
                                        case 3:
                                            motType = oldDimStart * 8 + 1;
                                            break;
                                        case 4:
                                            relType = oldRelStart * 4 + 1;
                                            break;
                                        case 5:
                                            audType = oldAudStart * 2 + 1;
                                            break;
                                    }

                                    // The real interface gets the computed type numbers and the
                                    // key built from fields 3 to 5, not the dummy address used
                                    // just above.
                                    iface = new OutputInterface(name, hasBeenRenamed, newKey, dimType, motType, relType, audType);
                                    table.ointerfaces.Add(newKey.GetHashCode(), (OutputInterface)iface);
                                }
                                break;

                            case "iface_btn":
                                // A channel line closes any open function scope, so temp no longer
                                // points at the last func object.
                                temp = null;
                                // A channel line with no interface before it means the file is out
                                // of order, so the whole load is abandoned.
                                if (iface == null)
                                {
                                    streamReader.Close();
                                    return null;
                                }

                                // The fixed fields are index (1), kind (2), type number (3) and
                                // comment (4). The fields after these depend on the kind.
                                int kind = int.Parse(parsed[2]);

                                int num = int.Parse(parsed[1]);

                                int type = int.Parse(parsed[3]);

                                string comment = parsed[4];

                                switch (kind)
                                {
                                    case 103:
                                        // The motor layout is runtime, settling, room, icon and
                                        // central, in fields 5 to 9.
                                        int runtime = int.Parse(parsed[5]);
                                        int settling = int.Parse(parsed[6]);
                                        int room = int.Parse(parsed[7]);
                                        int icon = int.Parse(parsed[8]);
                                        int centrale = int.Parse(parsed[9]);

                                        // The first channel seen fixes the start number as type
                                        // minus index. For example, type 17 at index 0 gives a
                                        // start of 17, and later channels are placed at start plus
                                        // index.
                                        if (iface.mMotStart == -1)
                                            iface.mMotStart = type - num;

                                        newButton = null;
                                        newAudioZone = null;
                                        newSens = null;

                                        // The motor number is the stored start plus the index,
                                        // cast to short. For example, a start of 17 and index 3
                                        // give 20. The central unit is cast to byte, so only its
                                        // low 8 bits are kept.
                                        TTMotor mot = TTMotor.CreateTTMotor((Interfaces)iface.GetKind(), comment, room, icon, (byte)iface.Address.CentralUnit, (short)(iface.mMotStart + (short)num), centrale, runtime, settling);
                                        // The channel is built first, which may affect the start
                                        // set above, but an unused channel is never stored. The
                                        // continue jumps to the next line.
                                        if (comment.Equals("ongebruikt"))
                                            continue;

                                        // Replaces a channel already present at this index,
                                        // because the interface may have pre-filled its channel
                                        // dictionaries.
                                        if (iface.mMotors.ContainsKey(num))
                                            iface.mMotors[num] = (TTMotor)mot;
                                        else
                                            iface.mMotors.Add(num, (TTMotor)mot);
                                        break;
                                    case 1:
                                        // room, icon and centrale are declared in the motor case.
                                        // A C# switch body is one scope, so later cases reuse
                                        // those names and only assign them.
                                        room = int.Parse(parsed[5]);
                                        icon = int.Parse(parsed[6]);
                                        centrale = int.Parse(parsed[7]);
                                        // This follows the same first-channel rule as motors. For
                                        // example, type 9 at index 1 gives a start of 8, so index
                                        // 0 is then placed at 8.
                                        if (iface.mRelStart == -1)
                                            iface.mRelStart = type - num;

                                        newAudioZone = null;
                                        newButton = null;
                                        newSens = null;

                                        // The relay number is built like the motor number, as
                                        // start plus index, with the central unit cut to a byte.
                                        TTRelay rel = new TTRelay(comment, room, icon, (byte)iface.Address.CentralUnit, (short)((short)iface.mRelStart + (short)num), centrale);


                                        if (comment.Equals("ongebruikt"))
                                            continue;

                                        if (iface.mRelays.ContainsKey(num))
                                            iface.mRelays[num] = (TTRelay)rel;
                                        else
                                            iface.mRelays.Add(num, (TTRelay)rel);
                                        break;
                                    case 2:
                                        int minDimlevel = 0;

                                        // The older 8-field dimmer line has no minimum dim level,
                                        // so it stays 0. Newer lines insert that value at field 5.
                                        if (parsed.Length == 8)
                                        {
                                            // Used only when the line has exactly 8 fields. Any
                                            // other length is read with the newer layout, so a
                                            // 9-field line takes the minimum level from field 5,
                                            // the room from 6, the icon from 7 and the central
                                            // from 8.
                                            room = int.Parse(parsed[5]);
                                            icon = int.Parse(parsed[6]);
                                            centrale = int.Parse(parsed[7]);
                                        }
                                        else
                                        {
                                            minDimlevel = int.Parse(parsed[5]);
                                            room = int.Parse(parsed[6]);
                                            icon = int.Parse(parsed[7]);
                                            centrale = int.Parse(parsed[8]);
                                        }

                                        if (iface.mDimStart == -1)
                                            iface.mDimStart = type - num;

                                        newAudioZone = null;
                                        newButton = null;
                                        newSens = null;

                                        TTDimmer dim = new TTDimmer(comment, room, icon, (byte)iface.Address.CentralUnit, (short)((short)iface.mDimStart + (short)num), centrale);
                                        // The minimum level is set before the unused check, but a
                                        // channel marked unused is still not stored.
                                        dim.MinimumDimLevel = minDimlevel;

                                        if (comment.Equals("ongebruikt"))
                                            continue;

                                        if (iface.mDimmers.ContainsKey(num))
                                            iface.mDimmers[num] = (TTDimmer)dim;
                                        else
                                            iface.mDimmers.Add(num, (TTDimmer)dim);
                                        break;
                                    case 52:
                                        // The button layout is four flags in fields 5 to 8, then
                                        // the top and bottom engraving texts in fields 9 and 10.
                                        bool enableButton = bool.Parse(parsed[5]);
                                        bool enableRemote = bool.Parse(parsed[6]);
                                        bool isBistable = bool.Parse(parsed[7]);
                                        bool invert = bool.Parse(parsed[8]);
                                        // On this interface kind both flags are forced on,
                                        // whatever the file says.
                                        if (iface.Kind == Interfaces.m888_728010_0)
                                        {
                                            enableButton = true;
                                            enableRemote = true;
                                        }
                                        string topEng = parsed[9];
                                        string botEng = parsed[10];
                                        newAudioZone = null;
                                        newSens = null;
                                        newOutput = null;
                                        // Buttons from index 32 on are ignored for this interface
                                        // kind.
                                        if ((num >= 32) && (iface is AURUS_OLED_Interface))
                                            continue;
                                        // This cast throws when the current interface is an output
                                        // interface. The per-line catch then skips the button.
                                        InputInterface iface1 = (InputInterface)iface;
                                        newButton = iface1.GetButtonAtIndex(num);
                                        // The button object comes from the interface itself. An
                                        // index it does not provide is skipped, not created.
                                        if (newButton == null) continue;
                                        // The settings are written onto the interface's own button
                                        // object, so nothing has to be stored back afterwards.
                                        newButton.Comment = comment;
                                        newButton.EngravingBottom = botEng;
                                        newButton.EngravingTop = topEng;
                                        newButton.EnableRemote = enableRemote;
                                        newButton.EnableButton = enableButton;
                                        newButton.Invert = invert;
                                        newButton.IsBistable = isBistable;
                                        break;
                                    case 31:
                                        newOutput = null;
                                        newButton = null;
                                        newSens = null;

                                        // The audio zone layout is set type (5) and room (6). On
                                        // the serial kind handled below, fields 7 to 9 are also
                                        // used.
                                        int setTypeTemp = int.Parse(parsed[5]);
                                        room = int.Parse(parsed[6]);

                                        int oldNr = 0;
                                        // Zone numbers saved while the old start was below 256 may
                                        // carry the old high part. For example, type 300 becomes
                                        // 300 & 255 = 44, and the original number is remembered so
                                        // rooms can be remapped.
                                        if ((iface as AlbeNorInterface).OldAudioZoneStart != -1)
                                            if ((iface as AlbeNorInterface).OldAudioZoneStart < 256)
                                                if (type > 256)
                                                {
                                                    oldNr = type;
                                                    type &= 255;
                                                    // Passed to the input interfaces in the third pass
                                                    // so they can apply the same remapping.
                                                    changedAudioZoneLoad = true;
                                                }
                                        // The zone is built with the number after any masking. Its
                                        // hash is used as the key in table.audiozones and in the
                                        // interface's zone map, and passes two and three must
                                        // produce the same key.
                                        TTAudioZone az = new TTAudioZone(setTypeTemp, room, comment, iface.Address.CentralUnit, (short)type);

                                        // The zone is stored before the rooms are remapped and
                                        // before the interface is registered. If Add throws here,
                                        // neither of those later steps happens for this line.
                                        table.audiozones.Add(az.GetHashCode(), az);
                                        if (oldNr > 0)
                                        {
                                            // Rooms that pointed at the old zone number are
                                            // redirected to the new zone's key.
                                            foreach (Room rm in table.rooms.Select(ri => ri.Value).Where(r => r.GetAudioZones().Contains(oldNr)))
                                            {
                                                rm.SetAudioZone(az.GetHashCode());
                                            }
                                        }

                                        switch (iface.Kind)
                                        {
                                            // This kind also records the zone on a serial device:
                                            // field 9 selects the output, and fields 7 and 8 give
                                            // brand and type. A device with the same brand and
                                            // type is reused, otherwise a new one is added.
                                            case Interfaces.m888_727919_0_06:
                                                InputInterface ii = (InputInterface)iface;
                                                // The interface maps the zone's hash key to the
                                                // channel index it came from.
                                                ii.mAudZones.Add(az.GetHashCode(), num);
                                                // The serial table is created on first use per
                                                // interface. Later zone, source and device lines on
                                                // the same interface share it.
                                                if (ii.mIRtable == null)
                                                    ii.mIRtable = new SerialTable(ii.GetKind());

                                                // Field 9 selects the serial output. By this point
                                                // the zone is already in table.audiozones and in
                                                // mAudZones, so a failure from here on leaves those
                                                // entries in place.
                                                SerialOutput so = ii.mIRtable.mOutputs[int.Parse(parsed[9])];
                                                TTSerialDevice ttsd = null;

                                                // string.Equals compares ordinally and is case
                                                // sensitive, so "X" and "x" count as different
                                                // brands.
                                                foreach (TTSerialDevice device in so.mDevices)
                                                {
                                                    if (device.mBrand.Equals(parsed[7]))
                                                        if (device.mType.Equals(parsed[8]))
                                                        {
                                                            ttsd = device;
                                                            break;
                                                        }
                                                }
                                                if (ttsd == null)
                                                {
                                                    ttsd = new TTSerialDevice();
                                                    ttsd.mBrand = parsed[7];
                                                    ttsd.mType = parsed[8];
                                                    so.mDevices.Add(ttsd);
                                                }

                                                ttsd.mZones.Add(az.GetHashCode());
                                                newAudioZone = az;
                                                break;
                                            default:
                                                InputInterface iface2 = (InputInterface)iface;
                                                iface2.mAudZones.Add(az.GetHashCode(), num);
                                                break;

                                        }
                                        break;
                                    case 119:

                                        newOutput = null;
                                        newButton = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        // This cast throws for any interface that is not an
                                        // AlbeNorInterface, and the per-line catch then skips the
                                        // source.
                                        AlbeNorInterface ii1 = (AlbeNorInterface)iface;
                                        // Same masking of old source numbers as for the zones, but
                                        // without the type check. The number is masked whenever
                                        // the old start was below 256.
                                        if ((ii1).OldAudioSourceStart != -1)
                                            if ((ii1).OldAudioSourceStart < 256)
                                                type &= 255;

                                        // Fields 5 and 6 are used twice: as brand and type text of
                                        // the source, and as the match key for the serial device
                                        // below. Field 7 selects the serial output.
                                        TTAudioSource audsource = new TTAudioSource(comment, type, iface.Address.CentralUnit, bool.Parse(parsed[8]),
                                            bool.Parse(parsed[9]), int.Parse(parsed[10]),
                                            parsed[5], parsed[6]);


                                        // The source is registered on the interface and in the
                                        // table before the serial device lookup. A later failure
                                        // in this line leaves both entries in place.
                                        ii1.mAudSources.Add(audsource.GetHashCode(), num);
                                        table.Audsources.Add(audsource.GetHashCode(), audsource);

                                        if (ii1.mIRtable == null)
                                            ii1.mIRtable = new SerialTable(ii1.GetKind());

                                        SerialOutput so1 = ii1.mIRtable.mOutputs[int.Parse(parsed[7])];
                                        TTSerialDevice ttsd1 = null;

                                        foreach (TTSerialDevice device in so1.mDevices)
                                        {
                                            if (device.mBrand.Equals(parsed[5]))
                                                if (device.mType.Equals(parsed[6]))
                                                {
                                                    ttsd1 = device;
                                                    break;
                                                }
                                        }
                                        if (ttsd1 == null)
                                        {
                                            ttsd1 = new TTSerialDevice();
                                            ttsd1.mBrand = parsed[5];
                                            ttsd1.mType = parsed[6];
                                            so1.mDevices.Add(ttsd1);
                                        }

                                        // A device collects every source with the same brand and
                                        // type on that output, in the order the lines come.
                                        ttsd1.mSources.Add(audsource.GetHashCode());
                                        break;
                                    case 129:
                                        newOutput = null;
                                        newButton = null;
                                        newSens = null;

                                        newAudioZone = null;

                                        // Devices whose serial output number is 0 or less are not
                                        // loaded at all.
                                        if (int.Parse(parsed[7]) <= 0)
                                            continue;

                                        AlbeNorInterface ii3 = (AlbeNorInterface)iface;
                                        // Unlike zones, the check here is at least 256. For
                                        // example, type 256 becomes 0 for an other device, while a
                                        // zone of type 256 keeps its number.
                                        if ((ii3).OldAudioOtherStart != -1)
                                            if ((ii3).OldAudioOtherStart < 256)
                                                if (type >= 256)
                                                    type &= 255;


                                        TTOtherDevice otherdev = new TTOtherDevice(comment, type, iface.Address.CentralUnit);


                                        // The other device follows the same order as sources. It
                                        // goes into the interface map and the table first, and is
                                        // then linked to a serial device.
                                        ii3.mOtherDevs.Add(otherdev.GetHashCode(), num);
                                        table.otherdevices.Add(otherdev.GetHashCode(), otherdev);


                                        if (ii3.mIRtable == null)
                                            ii3.mIRtable = new SerialTable(ii3.GetKind());

                                        SerialOutput so3 = ii3.mIRtable.mOutputs[int.Parse(parsed[7])];
                                        TTSerialDevice ttsd3 = null;

                                        foreach (TTSerialDevice device in so3.mDevices)
                                        {
                                            if (device.mBrand.Equals(parsed[5]))
                                                if (device.mType.Equals(parsed[6]))
                                                {
                                                    ttsd3 = device;
                                                    break;
                                                }
                                        }
                                        if (ttsd3 == null)
                                        {
                                            ttsd3 = new TTSerialDevice();
                                            ttsd3.mBrand = parsed[5];
                                            ttsd3.mType = parsed[6];
                                            so3.mDevices.Add(ttsd3);
                                        }

                                        // A serial device holds one other device. A later line for
                                        // the same brand and type replaces it.
                                        ttsd3.mOtherDevice = otherdev.GetHashCode();
                                        break;
                                    case 20:
                                        // A sensor line carries only its sensor type in field 5.
                                        // Its settings come later, from func_stat and func_alarm
                                        // lines in pass three.
                                        int sensType = int.Parse(parsed[5]);

                                        newOutput = null;
                                        newButton = null;
                                        newAudioZone = null;


                                        // Sensor numbers keep only their low 12 bits. The pass-two
                                        // and pass-three lookups rebuild the key as central unit
                                        // << 12 | (type & 4095), so this relies on the sensor hash
                                        // giving that same key.
                                        newSens = new TTSensor(comment, iface.Address.CentralUnit, (short)(type & 4095));
                                        newSens.SetType(sensType);
                                        // For example, central unit 2 with type 4101 keeps 4101 &
                                        // 4095 = 5, and the key the later passes rebuild is 2 <<
                                        // 12 | 5 = 8197.
                                        int key = newSens.GetHashCode();
                                        table.sensors.Add(key, newSens);

                                        ((InputInterface)iface).AddSensor(newSens, num);
                                        break;
                                    case 61:
                                        // The security zone layout is local flag (5), hold flag
                                        // (6), zone number (7) and zone name (8).
                                        bool isLocal = bool.Parse(parsed[5]);
                                        bool isHold = bool.Parse(parsed[6]);
                                        int secZnr = int.Parse(parsed[7]);
                                        string secZName = parsed[8];

                                        newOutput = null;
                                        newSens = null;
                                        newAudioZone = null;

                                        // Unlike kind 52, this button is created here instead of
                                        // being fetched. All its function sets start empty, and
                                        // only the long set may be filled just below.
                                        newButton = (iface as InputInterface).CreateButton(num, new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), comment, "", "", false, true, isHold, isLocal);
                                        // A zone number above 256 is sent as function 189 with its
                                        // low byte. For example, 260 gives 4. Numbers from 1 to
                                        // 256 are sent as function 61 unchanged, and 0 sets no
                                        // long function.
                                        if (secZnr > 256)
                                            newButton.SetLFncSet(new TTFncSet(189, (short)(secZnr & 255), (byte)iface.Address.CentralUnit, 0, 0, 0));
                                        else if (secZnr > 0)
                                            newButton.SetLFncSet(new TTFncSet(61, (short)secZnr, (byte)iface.Address.CentralUnit, 0, 0, 0));

                                        // A zone name is stored once per number. Later buttons for
                                        // the same zone keep the first name.
                                        if (!table.seczones.ContainsKey(secZnr))
                                            table.seczones.Add(secZnr, new SecZone(secZName));
                                        // The new button is placed at this index on the interface.
                                        // Pass two can then find it again with GetButtonAtIndex.
                                        iface.AddInput(num, newButton);
                                        break;
                                    // These kinds are accepted but build nothing. Passes two and
                                    // three also treat 119 and 129 as no-ops, because those
                                    // objects exist only from this pass.
                                    case 16:
                                    case 30:
                                    case 51:
                                    case 215:
                                        break;
                                    // An unknown channel kind makes the whole file unusable, not
                                    // just this line.
                                    default:
                                        streamReader.Close();
                                        return null;
                                }
                                break;
                            case "func":
                                // A function line ends the interface scope, so following detail
                                // lines belong to the function in temp.
                                iface = null;
                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;

                                // The function layout is number (1), type number (2) and name (3).
                                // From field 4 on, the fields depend on the number.
                                int number = int.Parse(parsed[1]);
                                int type2 = int.Parse(parsed[2]);
                                string name2 = parsed[3];
                                // Numbers not listed here create nothing. temp is not reset on
                                // this path, but pass one never reads temp.
                                switch (number)
                                {
                                    case 8:

                                        // Field 4 becomes the mood's toggle flag.
                                        bool isChanged = bool.Parse(parsed[4]);

                                        // Each function kind goes into its own table keyed by its
                                        // type number. A duplicate number throws and that line is
                                        // skipped.
                                        temp = new TTLocalMood(name2, (short)type2, 8);
                                        (temp as TTLocalMood).mToggle = isChanged;
                                        table.localmoods.Add(type2, (TTLocalMood)temp);
                                        break;
                                    case 10:
                                        // The starting value 1 is always overwritten by field 4.
                                        // The cast to byte below keeps only the low 8 bits of the
                                        // room.
                                        int room = 1;

                                        bool shortFunc = false;

                                        room = int.Parse(parsed[4]);
                                        shortFunc = bool.Parse(parsed[5]);

                                        temp = new TTGeneralMood(name2, (byte)room, (short)type2, shortFunc);
                                        table.generalmoods.Add(type2, (TTGeneralMood)temp);
                                        break;
                                    case 9: //Timed L-Mood
                                        bool il = bool.Parse(parsed[4]);

                                        temp = new TTLocalMood(name2, (short)type2, 9);
                                        (temp as TTLocalMood).mToggle = il;
                                        table.timedlmoods.Add(type2, (TTLocalMood)temp);
                                        break;
                                    case 118:
                                        bool isl = bool.Parse(parsed[4]);

                                        // Step functions use the local mood class with number 118.
                                        // Pass two's exact type check therefore fills them through
                                        // the ten-slot local mood branch.
                                        temp = new TTLocalMood(name2, (short)type2, 118);
                                        (temp as TTLocalMood).mToggle = isl;
                                        table.stepfuncties.Add(type2, (TTLocalMood)temp);
                                        break;
                                    case 217:
                                        int room2 = int.Parse(parsed[4]);
                                        // Field 4 is the room, cut to a byte. The three colour
                                        // channels are attached in pass two.
                                        temp = new TTRGBDimmer(name2, (short)type2, (byte)room2);
                                        table.rgbDimmers.Add(type2, (TTRGBDimmer)temp);
                                        break;
                                    case 11:
                                        temp = new TTTransFnc(name2, (short)type2);
                                        table.transfncs.Add(type2, (TTTransFnc)temp);
                                        break;
                                    case 5:
                                        // The delay starts at zero here, and pass three sets it
                                        // from func_stat.
                                        temp = new TTTimedFnc(name2, (short)type2, 0, 0);
                                        table.timedfncs.Add(type2, (TTTimedFnc)temp);
                                        break;
                                    case 4:
                                        temp = new TTIfElseFnc(name2, (short)type2);
                                        table.ifelsefncs.Add(type2, (TTIfElseFnc)temp);
                                        break;
                                    case 60:
                                        temp = new TTCondition(name2, (short)type2);
                                        table.conditions.Add(type2, (TTCondition)temp);
                                        break;
                                    case 3:
                                        temp = new TTProcesFnc(name2, (short)type2);
                                        table.procesfncs.Add(type2, (TTProcesFnc)temp);
                                        break;
                                    case 15:
                                        temp = new TTFlag(name2, (short)type2);
                                        table.flags.Add(type2, (TTFlag)temp);
                                        break;
                                    case 6:
                                        // The central unit is taken from bits 16 to 23 and the
                                        // motor number from the low byte. For example, 0x020005
                                        // gives central 2 and motor 5.
                                        temp = new TTMotorFnc(name2, 0, 0, (byte)((type2 & 16711680) >> 16), (short)(type2 & 255), 0, 0, 0);
                                        // The key is the full type number, not the split central
                                        // and motor parts, so lookups must use the same combined
                                        // value.
                                        table.motorfncs.Add(type2, (TTMotorFnc)temp);
                                        break;
                                    case 7:
                                        temp = new TTFanFnc(name2, (short)type2);
                                        table.fanfncs.Add(type2, (TTFanFnc)temp);
                                        break;
                                    case 54:
                                        temp = new TTMessage(name2, (short)type2);

                                        try
                                        {
                                            // The fourth field is either a message type byte or,
                                            // in older files, a bool. A true value maps to type 0
                                            // and a false value to type 1.
                                            byte msgType = byte.Parse(parsed[4]);
                                            (temp as TTMessage).mMessageType = msgType;
                                        }
                                        catch (Exception)
                                        {
                                            // This runs only when field 4 is not a valid byte, for
                                            // example "300" or "True". If the text is not a bool
                                            // either, the throw leaves this catch, and the
                                            // per-line handler skips the message.
                                            bool linked = bool.Parse(parsed[4]);
                                            if (linked)
                                                (temp as TTMessage).mMessageType = 0;
                                            else
                                                (temp as TTMessage).mMessageType = 1;
                                        }

                                        table.messages.Add(type2, (TTMessage)temp);
                                        break;

                                }
                                break;
                        }

                    }
                    catch (Exception) { setErrorMessage = true; }
                }
                // The first pass is done. Every object that later passes look up by key must exist
                // by now.
                streamReader.Close();

                // Second pass. State is reset and the file is read from the start. From here on
                // only existing objects are looked up, and a missing key throws and skips the
                // line.
                streamReader = OpenAndValidate(table);
                // Position and tracking state are reset, so nothing left over from pass one
                // reaches this pass.
                streampos = (int)streamReader.BaseStream.Position;
                iface = null;
                globalvar = null;
                newOutput = null;
                newButton = null;
                newSens = null;
                newAudioZone = null;
                temp = null;

                // Reset here so that only a "verzorger" line seen in this pass counts in the final
                // check.
                setVerzorger = false;
                xx = 0;
                while (!streamReader.EndOfStream)
                {
                    string[] parsed = streamReader.ReadLine().Split(new char[] { ';' });
                    try
                    {

                        switch (parsed[0])
                        {
                            case "verzorger":
                                setVerzorger = true;
                                break;
                            case "globvar":
                                // A fresh, non-null value that only marks that the following '-'
                                // lines belong to the global settings. func_alarm lines ignore
                                // them while it is set.
                                globalvar = new TTGlobalVar();
                                break;
                            case "iface_io":

                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;
                                temp = null;
                                // Leaving the global section means that func_alarm lines after an
                                // interface line can go to buttons or functions again.
                                globalvar = null;


                                int ioType = int.Parse(parsed[1]);
                                string name = parsed[2];
                                int centralNr = int.Parse(parsed[3]);
                                int autobus = int.Parse(parsed[4]);
                                int autobusaddress = int.Parse(parsed[5]);

                                int oldRelStart = 0;

                                oldRelStart = int.Parse(parsed[6]);


                                BusAdres newKey = new BusAdres(centralNr, autobus, autobusaddress);

                                if (Interface.GetIOType(ioType) == Interface.INPUT)
                                {
                                    // The key is rebuilt from fields 3 to 5 exactly as in pass
                                    // one. A missing key throws and the per-line catch skips the
                                    // line.
                                    iface = table.iinterfaces[newKey.GetHashCode()];
                                }
                                else if (Interface.GetIOType(ioType) == Interface.OUTPUT)
                                {
                                    iface = table.ointerfaces[newKey.GetHashCode()];
                                }
                                break;

                            case "iface_btn":
                                // A channel line closes the function scope, so func_alarm lines
                                // after it can only reach newButton.
                                temp = null;
                                globalvar = null;
                                if (iface == null)
                                {
                                    streamReader.Close();
                                    return null;
                                }

                                int kind = int.Parse(parsed[2]);

                                int num = int.Parse(parsed[1]);
                                int type = int.Parse(parsed[3]);
                                string comment = parsed[4];

                                switch (kind)
                                {
                                    case 103:
                                        newButton = null;
                                        newAudioZone = null;
                                        newSens = null;

                                        // The lookup result is unused. A missing channel throws
                                        // here, so only the line fails.
                                        TTMotor mot = iface.mMotors[num];

                                        break;
                                    case 1:
                                        newButton = null;
                                        newAudioZone = null;
                                        newSens = null;

                                        TTRelay rel = iface.mRelays[num];

                                        break;
                                    case 2:
                                        newAudioZone = null;
                                        newButton = null;
                                        newSens = null;

                                        TTDimmer dim = iface.mDimmers[num];


                                        break;
                                    case 52:
                                        newOutput = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        InputInterface iface1 = (InputInterface)iface;
                                        // If the interface has no button at this index, newButton
                                        // becomes null. temp was cleared just above, so a
                                        // func_alarm line that follows finds no owner and the
                                        // whole load returns null.
                                        newButton = iface1.GetButtonAtIndex(num);
                                        break;
                                    case 31:
                                        // Masks the type the same way as pass one, so the lookup
                                        // key matches the zone created there.
                                        if ((iface as AlbeNorInterface).OldAudioZoneStart != -1)
                                            if ((iface as AlbeNorInterface).OldAudioZoneStart < 256)
                                                if (type > 256)
                                                {
                                                    type &= 255;
                                                }
                                        // This relies on GenerateLookUpKey giving the same value
                                        // as the zone hash that pass one used as the key. The
                                        // result is kept, although pass two does not use
                                        // newAudioZone.
                                        newAudioZone = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)iface.Address.CentralUnit, type)];
                                        break;
                                    case 20:
                                        newSens = table.sensors[iface.Address.CentralUnit << 12 | (type & 4095)];

                                        break;
                                    case 61:
                                        newOutput = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        // This fetches the button pass one created. A "long"
                                        // func_alarm line then replaces the long set that was
                                        // built from the zone number, and a "short" line fills the
                                        // short set.
                                        newButton = (iface as InputInterface).GetButtonAtIndex(num);
                                        break;
                                    case 16:
                                    case 30:
                                    case 51:
                                    case 119:
                                    case 129:
                                    case 215:
                                        break;

                                    default:
                                        streamReader.Close();
                                        return null;
                                }
                                break;
                            case "func":
                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;
                                iface = null;
                                globalvar = null;
                                // Fields 1 and 2 name a function made in pass one. If
                                // GetFunctionWithNumber gives null, the func_alarm lines that
                                // follow have no owner and end the load.
                                int number = int.Parse(parsed[1]);
                                int type2 = int.Parse(parsed[2]);
                                string name2 = parsed[3];
                                // Sets the function that the following func_alarm lines fill in.
                                temp = table.GetFunctionWithNumber((Functions)number, type2);

                                break;
                            case "func_alarm":
                                // Function sets attach to the most recent button, or otherwise to
                                // the most recent function. A sensor or the global settings take
                                // no func_alarm lines in this pass, and the third pass handles the
                                // sensors.
                                if (newSens == null && globalvar == null)
                                {
                                    // Buttons come first. When both newButton and temp are set,
                                    // the line goes to the button, although in practice the
                                    // iface_btn and func cases each clear the other.
                                    if (newButton != null)
                                    {
                                        TTFncSet fc = ReadTTFncSet(parsed);
                                        // Field 1 is the label. "short" goes to the short set, and
                                        // any other label, not only "long", goes to the long set.
                                        if (parsed[1].Equals("short"))
                                            newButton.SetSFncSet(fc);
                                        else
                                            newButton.SetLFncSet(fc);
                                        // continue goes straight to the next line, the same as the
                                        // break after this block would.
                                        continue;
                                    }

                                    if (temp != null)
                                    {
                                        // The set is read once and then routed by temp's exact
                                        // runtime type.
                                        TTFncSet fnc = ReadTTFncSet(parsed);
                                        // GetType() == typeof(...) matches only the exact class,
                                        // so a subclass of any of these types would end in the
                                        // final else and abort the load. For local moods, slots 0
                                        // and 1 filled means the next line goes to slot 2. A line
                                        // whose own function is 0 leaves its slot still looking
                                        // free, so the next line writes over it.
                                        if (temp.GetType() == typeof(TTLocalMood))
                                        {
                                            // A local mood fills its first free slot out of ten,
                                            // where a free slot has function 0. An eleventh line
                                            // is dropped.
                                            for (int i = 0; i < 10; i++)
                                                if (((TTLocalMood)temp).mOutput[i].mFnc == 0)
                                                {
                                                    ((TTLocalMood)temp).mOutput[i] = fnc;
                                                    break;
                                                }
                                        }
                                        else if (temp.GetType() == typeof(TTGeneralMood))
                                        {
                                            // A general mood is routed by label or by function
                                            // number. A "long" line with function 1 still counts
                                            // as the relay level, because the short test comes
                                            // first.
                                            TTGeneralMood gm = (TTGeneralMood)temp;
                                            // For a general mood, a line marked "short" or with
                                            // function 1 is the relay level, and a line marked
                                            // "long" or with function 2 is the dimmer level.
                                            // Anything else fills one of five extra slots.
                                            if (parsed[1].Equals("short") || fnc.mFnc == 1)
                                            {
                                                gm.SetRlvl(fnc.Load, fnc.Lvl, fnc.mCentrale);
                                                continue;
                                            }
                                            if (parsed[1].Equals("long") || fnc.mFnc == 2)
                                            {
                                                gm.SetDlvl(fnc.Load, fnc.Lvl, fnc.mCentrale);
                                                continue;
                                            }
                                            // The extra slots are filled in order. Once all five
                                            // hold a non-zero function, further lines are dropped
                                            // without any error.
                                            for (int i = 0; i < 5; i++)
                                            {
                                                if (gm.GetExtFncs(i).mFnc == 0)
                                                {
                                                    gm.SetExtFncs(i, fnc);
                                                    break;
                                                }
                                            }
                                        }
                                        else if (temp.GetType() == typeof(TTRGBDimmer))
                                        {
                                            // A second line with the same label overwrites the
                                            // earlier one. The same last-one-wins rule applies to
                                            // the single-output trans and timed functions below.
                                            TTRGBDimmer rgb = (TTRGBDimmer)temp;
                                            // The label chooses the colour channel. Any label
                                            // other than short or long goes to blue.
                                            if (parsed[1].Equals("short"))
                                                rgb.mRood = fnc;
                                            else if (parsed[1].Equals("long"))
                                                rgb.mGroen = fnc;
                                            else
                                                rgb.mBlauw = fnc;
                                        }
                                        else if (temp.GetType() == typeof(TTTransFnc))
                                        {
                                            ((TTTransFnc)temp).mOutput = fnc;

                                        }
                                        else if (temp.GetType() == typeof(TTTimedFnc))
                                        {
                                            ((TTTimedFnc)temp).mOutput = fnc;
                                        }
                                        else if (temp.GetType() == typeof(TTIfElseFnc))
                                        {
                                            TTIfElseFnc tf = (TTIfElseFnc)temp;
                                            // "condition" fills the condition and "triggered"
                                            // fills the true branch. Every other label falls to
                                            // the false branch.
                                            if (parsed[1].Equals("condition"))
                                                tf.mCondition = fnc;
                                            else if (parsed[1].Equals("triggered"))
                                                tf.mContrue = fnc;
                                            else
                                                tf.mConfalse = fnc;
                                        }
                                        else if (temp.GetType() == typeof(TTCondition))
                                        {
                                            TTCondition tfs = (TTCondition)temp;
                                            // This uses the same first-free rule as local moods,
                                            // but with five output slots instead of ten.
                                            for (int i = 0; i < 5; i++)
                                                if (tfs.GetOutput(i).mFnc == 0)
                                                {
                                                    tfs.SetOutput(i, fnc);
                                                    break;
                                                }
                                        }
                                        else if (temp.GetType() == typeof(TTProcesFnc))
                                        {
                                            TTProcesFnc tf = (TTProcesFnc)temp;
                                            // "check" fills mChk, and any other label fills mOutp.
                                            if (parsed[1].Equals("check"))
                                                tf.mChk = fnc;
                                            else
                                                tf.mOutp = fnc;
                                        }
                                        else if (temp.GetType() == typeof(TTMotorFnc))
                                        {
                                            TTMotorFnc tm = (TTMotorFnc)temp;
                                            // Only "long" sets the motor and central and copies
                                            // room and icon from the relay. Every other label sets
                                            // the light output.
                                            if (parsed[1].Equals("long"))
                                            {
                                                tm.Centrale = fnc.mCentrale;
                                                tm.SetMotor(fnc);
                                                // The room and icon of a motor function are copied
                                                // from the relay it drives, when one is found.
                                                TTRelay rel = table.GetRelay(fnc.Load, fnc.mCentrale);
                                                // GetRelay takes the load and central of the set.
                                                // When no relay matches, room and icon stay as they
                                                // were.
                                                if (rel != null)
                                                {
                                                    tm.Room = rel.Room;
                                                    tm.Icon = rel.Icon;
                                                }
                                            }
                                            else
                                                tm.SetLight(fnc);
                                        }
                                        else if (temp.GetType() == typeof(TTFanFnc))
                                        {
                                            TTFanFnc tm = (TTFanFnc)temp;
                                            // "light" fills the light output, and any other label
                                            // fills the fan output.
                                            if (parsed[1].Equals("light"))
                                                tm.mOutplight = fnc;
                                            else
                                                tm.mOutpfan = fnc;
                                        }
                                        else
                                        {
                                            // A function line of an unhandled type makes the load
                                            // fail.
                                            streamReader.Close();
                                            return null;
                                        }
                                        // Skips the abort that follows, which is reached only when
                                        // there was neither a button nor a function.
                                        continue;
                                    }


                                    // A func_alarm line with no button and no function to attach
                                    // it to aborts the load.
                                    streamReader.Close();
                                    return null;
                                }
                                break;
                        }
                    }
                    catch (Exception) { setErrorMessage = true; }
                }
                // Function sets are now attached. The last pass adds settings that need these
                // links to exist.
                streamReader.Close();

                // Third pass. It fills in the settings that depend on the objects made and linked
                // before.
                streamReader = OpenAndValidate(table);

                // Nothing is reset before this loop. iface, newSens, newAudioZone, newButton and
                // temp start with the values pass two ended on, until the first iface_io or func
                // line replaces them.
                while (!streamReader.EndOfStream)
                {
                    // The raw line is kept because input interfaces parse whole func_stat lines
                    // themselves.
                    string line = streamReader.ReadLine();
                    string[] parsed = line.Split(new char[] { ';' });

                    try
                    {
                        switch (parsed[0])
                        {
                            case "iface_io":

                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;
                                temp = null;

                                int ioType = int.Parse(parsed[1]);
                                string name = parsed[2];
                                int centralNr = int.Parse(parsed[3]);
                                int autobus = int.Parse(parsed[4]);
                                int autobusaddress = int.Parse(parsed[5]);

                                int oldRelStart = 0;

                                oldRelStart = int.Parse(parsed[6]);


                                BusAdres newKey = new BusAdres(centralNr, autobus, autobusaddress);

                                if (Interface.GetIOType(ioType) == Interface.INPUT)
                                {
                                    // This uses the same key rebuild as the earlier passes. A
                                    // missing interface throws and the line is skipped.
                                    iface = table.iinterfaces[newKey.GetHashCode()];
                                }
                                else if (Interface.GetIOType(ioType) == Interface.OUTPUT)
                                {
                                    iface = table.ointerfaces[newKey.GetHashCode()];
                                }
                                break;
                            case "iface_btn":
                                // This pass never touches globalvar, so func_alarm lines here
                                // depend only on newSens.
                                temp = null;

                                // A channel line that comes after a func line, which sets iface to
                                // null, also aborts the load here.
                                if (iface == null)
                                {
                                    streamReader.Close();
                                    return null;
                                }

                                int kind = int.Parse(parsed[2]);

                                int num = int.Parse(parsed[1]);

                                int type = int.Parse(parsed[3]);

                                string comment = parsed[4];

                                switch (kind)
                                {
                                    case 103:
                                        newButton = null;
                                        newSens = null;
                                        newAudioZone = null;


                                        // As in pass two, the lookup only confirms that the
                                        // channel exists, and a missing index makes the line fail.
                                        TTMotor mot = iface.mMotors[num];

                                        break;
                                    case 1:
                                        newButton = null;
                                        newSens = null;
                                        newAudioZone = null;

                                        TTRelay rel = iface.mRelays[num];

                                        break;
                                    case 2:
                                        newButton = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        TTDimmer dim = iface.mDimmers[num];
                                        break;
                                    case 52:
                                        newOutput = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        InputInterface iface1 = (InputInterface)iface;
                                        // The button is fetched here only to fill the tracking
                                        // state. None of this pass's func_stat or func_alarm
                                        // branches uses it.
                                        newButton = iface1.GetButtonAtIndex(num);
                                        break;
                                    case 31:
                                        if ((iface as AlbeNorInterface).OldAudioZoneStart != -1)
                                            if ((iface as AlbeNorInterface).OldAudioZoneStart < 256)
                                                if (type > 256)
                                                {
                                                    type &= 255;
                                                }
                                        // The zone found here becomes the target of the next
                                        // func_stat line, which fills its inputs.
                                        newAudioZone = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)iface.Address.CentralUnit, type)];
                                        break;
                                    case 20:
                                        newSens = table.sensors[iface.Address.CentralUnit << 12 | (type & 4095)];

                                        break;
                                    case 61:
                                        newOutput = null;
                                        newSens = null;
                                        newAudioZone = null;
                                        newButton = (iface as InputInterface).GetButtonAtIndex(num);
                                        break;
                                    case 16:
                                    case 30:
                                    case 51:
                                    case 119:
                                    case 129:
                                    case 215:
                                        break;

                                    default:
                                        streamReader.Close();
                                        return null;
                                }
                                break;
                            case "func":
                                iface = null;
                                newOutput = null;
                                newButton = null;
                                newSens = null;
                                newAudioZone = null;
                                int number = int.Parse(parsed[1]);
                                int type2 = int.Parse(parsed[2]);
                                string name2 = parsed[3];
                                temp = table.GetFunctionWithNumber((Functions)number, type2);
                                break;
                            case "func_stat":

                                // The owners are checked in this order: sensor, then audio zone,
                                // then function, then interface. Channel lines clear the holders
                                // that do not apply to them, so usually only one is set.
                                if (newSens != null)
                                {
                                    // This is the type stored by SetType in pass one. Types not
                                    // listed below take nothing from the line.
                                    int setType = newSens.GetSensType();
                                    switch (setType)
                                    {
                                        case 1:
                                        case 105:
                                            // Fields 1 and 2 are the functions for slots 0 and 1.
                                            newSens.SetFnc(0, int.Parse(parsed[1]));
                                            newSens.SetFnc(1, int.Parse(parsed[2]));
                                            for (int n = 0; n < 2; n++)
                                            {
                                                // Sensor functions 56 and 57 use no loads, so all
                                                // three load slots of that function are set to -1.
                                                if ((newSens.GetFnc(n) == 56 || newSens.GetFnc(n) == 57))
                                                {
                                                    newSens.SetLd1(n, -1);
                                                    newSens.SetLd2(n, -1);
                                                    newSens.SetLd3(n, -1);
                                                }
                                            }
                                            // The cast keeps only the low byte of the parsed
                                            // value.
                                            newSens.SetCompensationByte((byte)int.Parse(parsed[3]));
                                            // The maximum temperature is optional in field 4.
                                            // short.Parse throws outside -32768 to 32767.
                                            if (parsed.Length > 4)
                                                newSens.SetSensMaxTemp(short.Parse(parsed[4]));
                                            break;
                                        case 7:
                                        case 102:
                                            // The layout is signal type (1), decimals (2), unit
                                            // text (3), and minimum and maximum (4 and 5).
                                            newSens.mSignalType = int.Parse(parsed[1]);
                                            newSens.mDecimals = int.Parse(parsed[2]);
                                            newSens.mUnit = parsed[3];
                                            // The file always writes '.' as the decimal mark. It
                                            // is swapped for the current culture's mark so that
                                            // float.Parse accepts it.
                                            newSens.mMinimum = float.Parse(parsed[4].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                                            newSens.mMaximum = float.Parse(parsed[5].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                                            break;
                                        case 8:
                                        case 9:
                                            // The pulse layout has seven fixed fields, from pulses
                                            // per total unit (1) to time base (7).
                                            newSens.PulseCountPerTotalUnit = int.Parse(parsed[1]);
                                            newSens.mDecimals = int.Parse(parsed[2]);
                                            newSens.mUnit = parsed[3];
                                            newSens.mRTUnit = parsed[4];
                                            newSens.ShowRealTime = bool.Parse(parsed[5]);
                                            newSens.RTUnitsPerTotalUnit = int.Parse(parsed[6]);
                                            newSens.TimeBase = int.Parse(parsed[7]);
                                            break;
                                        case 6:
                                        case 104:
                                            // Fields 1 and 2 are the system number and the
                                            // external zone number.
                                            newSens.mSystemNr = int.Parse(parsed[1]);
                                            newSens.mExternalZoneNr = int.Parse(parsed[2]);
                                            break;
                                        case 101:
                                            newSens.mExternalZoneNr = int.Parse(parsed[1]);
                                            // Field 2 is optional. When it is missing, only that
                                            // one interface kind gets 2, and other kinds keep
                                            // whatever SpeedCount the sensor already had.
                                            if (parsed.Length > 2)
                                                newSens.SpeedCount = int.Parse(parsed[2]);
                                            else if (iface.Kind == Interfaces.m888_0_T89M_AG)
                                                newSens.SpeedCount = 2;
                                            break;
                                    }
                                }
                                else if (newAudioZone != null)
                                {
                                    // The input count comes from the zone's array, not from the
                                    // line. For size 4, a line with 13 or more fields, meaning the
                                    // tag plus 12, is read as the newer layout, and a shorter one
                                    // as the older layout.
                                    int size = newAudioZone.mInputs.Length;
                                    for (int i = 0; i < size; i++)
                                    {
                                        // Newer lines give three fields per input: function,
                                        // enabled and central. Older lines give two fields per
                                        // input and take the central from the interface, with
                                        // disabled inputs stored as (0, false, -1).
                                        if (parsed.Length > size * 3)
                                        {
                                            // Input i reads fields 1+3i to 3+3i. With size 4,
                                            // input 2 reads fields 7, 8 and 9.
                                            newAudioZone.mInputs[i] = new TTAudZoneInput(int.Parse(parsed[1 + i * 3]), bool.Parse(parsed[2 + i * 3]), int.Parse(parsed[3 + i * 3]));
                                        }
                                        else
                                        {
                                            // Input i reads fields 1+2i and 2+2i, so input 2 reads
                                            // fields 5 and 6.
                                            int secFunctie = int.Parse(parsed[1 + i * 2]);
                                            if (!bool.Parse(parsed[1 + i * 2 + 1]))
                                            {
                                                newAudioZone.mInputs[i] = new TTAudZoneInput(0, false, -1);
                                            }
                                            else
                                            {
                                                // The source number gets the same masking as in pass
                                                // one, so enabled inputs match the keys that the
                                                // sources were stored under.
                                                if ((iface as AlbeNorInterface).OldAudioSourceStart != -1)
                                                    if ((iface as AlbeNorInterface).OldAudioSourceStart < 256)
                                                        if (secFunctie > 256)
                                                        {
                                                            secFunctie &= 255;

                                                        }
                                                newAudioZone.mInputs[i] = new TTAudZoneInput(secFunctie, true, (int)iface.Address.CentralUnit);
                                            }
                                        }
                                    }
                                }
                                else if (temp != null)
                                {

                                    if (temp.GetType() == typeof(TTLocalMood))
                                    {
                                        TTLocalMood tlm = (TTLocalMood)temp;
                                        // Room and icon are fields 1 and 2. Any further fields are
                                        // delays.
                                        tlm.Room = int.Parse(parsed[1]);
                                        tlm.Icon = int.Parse(parsed[2]);
                                        if (parsed.Length > 3)
                                        {
                                            // Delays come after room and icon. More than ten
                                            // values overflow the array and fail the line.
                                            tlm.mDelay = new int[10];
                                            // The array is replaced only when delays are present.
                                            // For example, five fields set mDelay[0] and mDelay[1]
                                            // and leave the other eight at 0.
                                            for (int x = 3; x < parsed.Length; x++)
                                                tlm.mDelay[x - 3] = int.Parse(parsed[x]);
                                        }
                                    }
                                    else if (temp.GetType() == typeof(TTGeneralMood))
                                    {
                                        TTGeneralMood gm = (TTGeneralMood)temp;
                                        gm.Room = int.Parse(parsed[1]);
                                        gm.Icon = int.Parse(parsed[2]);
                                    }
                                    else if (temp.GetType() == typeof(TTTimedFnc))
                                    {
                                        ((TTTimedFnc)temp).mDelay = int.Parse(parsed[1]);
                                    }
                                    else if (temp.GetType() == typeof(TTCondition))
                                    {
                                        TTCondition tf = (TTCondition)temp;
                                        // The fields after the tag are two halves: the logic
                                        // values first, then the condition values. For example, 7
                                        // fields give z = 3, with logic in fields 1 to 3 and
                                        // conditions in fields 4 to 6.
                                        int z = (parsed.Length - 1) / 2;
                                        // With an even count, the last field is left over. For
                                        // example, 6 fields give z = 2: logic from fields 1 and 2,
                                        // conditions from 3 and 4, and field 5 unread.
                                        for (int zi = 0; zi < z; zi++)
                                        {

                                            tf.setLogic(zi, int.Parse(parsed[zi + 1]));
                                            tf.SetCondition(zi, byte.Parse(parsed[zi + 1 + z]));
                                        }

                                    }
                                    else if (temp.GetType() == typeof(TTProcesFnc))
                                    {
                                        TTProcesFnc tf = (TTProcesFnc)temp;
                                        // Fields 1 and 2 are the two settings.
                                        tf.SetSetting(0, int.Parse(parsed[1]));
                                        tf.SetSetting(1, int.Parse(parsed[2]));
                                    }
                                    else if (temp.GetType() == typeof(TTFlag))
                                    {
                                        TTFlag tm = (TTFlag)temp;
                                        // Flags take room and icon from fields 1 and 2, the same
                                        // as moods.
                                        tm.Room = int.Parse(parsed[1]);
                                        tm.Icon = int.Parse(parsed[2]);
                                    }
                                    else if (temp.GetType() == typeof(TTMotorFnc))
                                    {
                                        (temp as TTMotorFnc).mAfwOmlaag = int.Parse(parsed[1]);
                                        (temp as TTMotorFnc).mAfwOmhoog = int.Parse(parsed[2]);
                                    }
                                    else if (temp.GetType() == typeof(TTFanFnc))
                                    {
                                        TTFanFnc tm = (TTFanFnc)temp;
                                        // Fields 1 and 2 are the setting and the delay.
                                        tm.mSetting = int.Parse(parsed[1]);
                                        tm.mDelay = int.Parse(parsed[2]);
                                    }
                                    else if (temp.GetType() == typeof(TTMessage))
                                    {
                                        TTMessage tm = (TTMessage)temp;
                                        // TrimEnd removes only trailing spaces, so spaces at the
                                        // start are kept.
                                        tm.SetText1(parsed[1].TrimEnd(new char[] { ' ' }));
                                        // Type 2 messages carry a path and mail addresses. The
                                        // other types carry LCD interface numbers followed by a
                                        // beep count in the last field.
                                        if (tm.mMessageType != 2)
                                        {
                                            // The LCD numbers run from field 3 up to the
                                            // second-to-last field. For example, fields 3, 5, 3, 2
                                            // add interfaces 3 and 5 once each and set 2 beeps.
                                            tm.SetText2(parsed[2].TrimEnd(new char[] { ' ' }));
                                            for (int x = 3; x < parsed.Length - 1; x++)
                                                if (!tm.mInterfaces.ContainsKey(int.Parse(parsed[x])))
                                                    tm.mInterfaces.Add(int.Parse(parsed[x]), new LcdInfo(int.Parse(parsed[x]), true));
                                            tm.SetBeeps(int.Parse(parsed[parsed.Length - 1]));
                                        }
                                        else
                                        {
                                            // The path is stored with '/' and restored here with
                                            // '\'.
                                            tm.SetText2(parsed[2].TrimEnd(new char[] { ' ' }).Replace("/", "\\"));
                                            // Empty fields are skipped, so a trailing ';' adds no
                                            // empty address.
                                            for (int x = 3; x < parsed.Length; x++)
                                                if (parsed[x] != "")
                                                    tm.mEMailAdressen.Add(parsed[x]);
                                        }
                                    }
                                }
                                else if (iface != null)
                                {

                                    // This branch is reached right after an iface_io line, before
                                    // any channel line. Input interfaces read the whole raw line
                                    // themselves and receive the flag set during pass one's zone
                                    // masking.
                                    if (Interface.GetIOType(iface.GetKind()) == Interface.INPUT)
                                    {
                                        ((InputInterface)iface).ProcesLineFromNbt(line, 2, changedAudioZoneLoad);
                                    }
                                    else if (iface.Kind == Interfaces.m888_1_T_AURUST2)
                                    {
                                        OutputInterface oif = (OutputInterface)iface;
                                        // Field 1 is the option mask for the eight dimmer
                                        // channels. Output interfaces of other kinds take no
                                        // action on this line.
                                        int options = int.Parse(parsed[1]);
                                        // Each bit of the options value marks one of the eight
                                        // dimmer channels. For example, 0x11 sets channels 0 and
                                        // 4.
                                        for (int i = 0; i < 8; i++)
                                        {
                                            bool b = false;
                                            if ((options & (0x01 << i)) != 0) b = true;
                                            oif.mDimmers[i].Option = b;
                                        }
                                        // When channels 0 and 4 are both set, a relay interface is
                                        // added at the next bus address and copies room, icon and
                                        // name from the eight channels. If that address is already
                                        // taken, Add throws and the line is skipped.
                                        if (oif.mDimmers[0].Option && (oif.mDimmers[4].Option))
                                        {
                                            // The same code 249 is passed to GetNextOLatch and
                                            // used as the new interface's type code. The four
                                            // returned values fill its type numbers in order.
                                            int[] types = table.GetNextOLatch(249, iface.Address.CentralUnit);
                                            // The new address differs only by the bus address plus
                                            // one, so address 7 on central 2 gives address 8 on
                                            // central 2.
                                            BusAdres newkey = new BusAdres(iface.Address.CentralUnit, iface.Address.Autobus, iface.Address.AutobusAddress + 1);
                                            OutputInterface oinf = new OutputInterface(iface.Name, 249, newkey, types[0], types[1], types[2], types[3]);
                                            table.ointerfaces.Add(newkey.GetHashCode(), oinf);

                                            for (int i = 0; i < 8; i++)
                                            {
                                                // Dimmer channel i is copied onto relay channel i,
                                                // so indexes 0 to 7 must exist on both interfaces.
                                                TTOutput relay = iface.mDimmers[i];
                                                TTRelay rel = oinf.mRelays[i];
                                                rel.Room = relay.Room;
                                                rel.Icon = relay.Icon;
                                                rel.Name = relay.Name;
                                            }

                                        }
                                        else
                                        {
                                            // Without that pair, the options are copied onto the
                                            // relay interface at the next address if it exists. If
                                            // it does not, the lookup failure is silently ignored.
                                            try
                                            {
                                                // A missing key throws, and the empty catch absorbs
                                                // it without setting the error flag, so this case
                                                // never triggers the warning.
                                                OutputInterface oinfd = table.ointerfaces[new BusAdres(iface.Address.CentralUnit, iface.Address.Autobus, iface.Address.AutobusAddress + 1).GetHashCode()];
                                                for (int i = 0; i < 8; i++)
                                                {
                                                    TTDimmer dim = iface.mDimmers[i];
                                                    oinfd.mRelays[i].Option = dim.Option;
                                                }
                                            }
                                            catch (Exception) { }
                                        }

                                    }
                                }
                                else
                                {
                                    // A detail line with no owner means the file is out of order,
                                    // so the load is abandoned.
                                    streamReader.Close();
                                    return null;
                                }

                                break;

                            case "func_alarm":

                                // Only sensors take func_alarm lines in this pass. Buttons and
                                // functions got theirs in pass two.
                                if (newSens != null)
                                {
                                    // The sensor receives the FncSet from ReadFncSet together with
                                    // the label in field 1, and SetFunctionSet decides what the
                                    // label means.
                                    TTFncSet fncSet = ReadTTFncSet(parsed);
                                    FncSet fnc = ReadFncSet(parsed, false, table);
                                    try
                                    {
                                        // An invalid value in a sensor function set makes the load
                                        // fail, while other errors only skip the line.
                                        newSens.SetFunctionSet(fnc, parsed[1], table);
                                    }
                                    catch (InvalidValueException)
                                    {
                                        streamReader.Close();
                                        return null;
                                    }
                                }
                                // func_alarm lines with no current sensor are passed over in this
                                // pass.
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Any other failure only marks the line. Loading carries on, and the user
                        // sees a single warning at the end.
                        setErrorMessage = true;
                    }

                }
                // All three passes are done, and their outcome is now checked.
                streamReader.Close();

                // A file without the "verzorger" marker line is not accepted, even if every other
                // line was read.
                if (!setVerzorger) return null;

                // The warning comes only after a complete load that found the marker, and the
                // filled table is still returned after it.
                if (setErrorMessage)
                {
                    // MessageBox.Show blocks the calling thread until the user closes the dialog,
                    // so the method does not return before that.
                    MessageBox.Show(messageResources.GetString("problems_open"),
                                    "Info " + captionResources.GetString("Databank"));
                }
            }
            catch (Exception) { if (streamReader != null) streamReader.Close(); return null; }

            // This is the same table that was passed in, filled in place. Objects are added during
            // every pass, so a call that returns null may still have left entries in the table it
            // was given.
            return table;
        }
	}

}
