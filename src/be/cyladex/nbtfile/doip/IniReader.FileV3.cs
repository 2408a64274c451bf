/*
 * Builds a DoipTable from a stored configuration file by reading the file three times. Each pass
 * handles the records whose targets an earlier pass created. The first pass creates the global
 * settings, the interfaces with their relays, dimmers, buttons, audio zones, audio sources and
 * sensors, and the standalone functions, and it registers each object in the table under a key.
 * The second pass reopens the file, finds those objects again by the same keys and attaches the
 * function set records that follow them. The third pass applies the settings records, the
 * interface options and the sensor function sets. Throughout, a few "current object" references
 * decide where each line goes, so records must keep their order, and the method returns null
 * whenever the load cannot be completed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using NBTTABLE;
using Nbt.Serialization;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.energy;
using be.cyladex.nbtfile.interfaces;
using System.Windows.Forms;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : IPassWordRequester
    {
        /// <summary>
        /// Returns the table passed in, now filled from the file. It returns null when the file
        /// cannot be opened or validated, or when the "GENERAL ID" record never appears. It also
        /// returns null when the second or third pass meets a record it cannot place. The heating
        /// and cooling services supply the type lists that the numeric ids in the file are matched
        /// against. The attribute stops the runtime from inlining this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadFileV3(DoipTable table, ICoolingSystemTypeService coolingSystemTypes,
                                    IHeatingSystemTypeService heatingSystemTypes)
        {
            // Declared outside the try so that the outer catch can close whatever reader is open
            // when a failure escapes the per-line handlers.
            StreamReader file = null;
            try
            {
                // Despite its name, this becomes true whenever any single line throws in any pass.
                // At the end it only decides whether a warning box is shown; it never makes the
                // method return null.
                bool success = false;
                int counter = 0;
                // Waits for the data file by checking once a second, for at most 30 checks (about
                // 30 seconds). If the file still does not exist, the code goes on anyway: the open
                // below then fails into the outer catch, which returns null.
                while (!File.Exists(dataFolder + mNbtPath) && counter < 30)
                {
                    counter++;
                    Thread.Sleep(1000);

                }
                // OpenAndValidate supplies the reader for each pass. The same call reopens the
                // file from its start before the second and third passes, and each pass closes its
                // reader before the next one opens.
                file = OpenAndValidate(table);
                // These references name the object that the latest record created or found. A
                // record either sets one of them and clears the others, or reads them to decide
                // where its data belongs. A line therefore always applies to the nearest earlier
                // interface, function or global record, so records must stay in file order.
                Interface inter = null;
                TTOutput output = null;
                TTButton button = null;
                TTGlobalVar glob = null;
                TTSensor sensor = null;
                TTAudioZone audZone = null;
                TTAudioSource audSource = null;
                object dev = null;
                INbtSerializable fnc = null;
                // Only becomes true when the "GENERAL ID" record is read. If it is still false
                // after the second pass, the method returns null.
                bool finished = false;
                // Only the third pass uses this value. There it keeps the number of the latest
                // local mood, so that a dimmable mood can update the dim group that has the same
                // number.
                int nr = 0;

                // First pass: creates every object and registers it in the table. Function set and
                // settings records are left for the later passes.
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    // SplitRecord turns a line into fields. Field 0 is the record tag that the
                    // switch dispatches on, and every field position used below counts from it.
                    string[] par = SplitRecord(line);
                    // Each line has its own try. A malformed field, a missing field or a duplicate
                    // dictionary key only skips the rest of that line and sets success. Objects
                    // built by the earlier steps of that line keep whatever state they had
                    // reached.
                    try
                    {
                        switch (par[0])
                        {
                            // Reaching this record is what lets the method return the table. Lines
                            // after it are still read normally.
                            case "GENERAL ID":
                                finished = true; // crc is included
                                break;
                            // The global record (tag from string table entry 1864) holds site-wide
                            // settings at fixed positions from field 1 up to field 39. Fields 35
                            // and later are read only when the line is long enough to hold them.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1864):
                                glob = new TTGlobalVar();
                                // An unparsable heating id leaves 0. An id that matches no type
                                // falls back to the type flagged IsDefault, and if no type is
                                // flagged, glob.verwarming stays null.
                                int heatingId = 0;
                                Int32.TryParse(par[1], out heatingId);

                                glob.verwarming =
                                    heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(
                                        u => u.Value == heatingId);

                                if (glob.verwarming == null)
                                    glob.verwarming =
                                        heatingSystemTypes.GetHeatingSystemTypes().
                                            FirstOrDefault(u => u.IsDefault);

                                // The cooling id follows the same rule as the heating id: parse
                                // failure gives 0, and no match falls back to the IsDefault type
                                // or null.
                                int coolingId = 0;
                                Int32.TryParse(par[2], out coolingId);
                                glob.koeling =
                                    coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(
                                        u => u.Value == coolingId);

                                if (glob.koeling == null)
                                    glob.koeling =
                                        coolingSystemTypes.GetCoolingSystemTypes().
                                            FirstOrDefault(u => u.IsDefault);

                                // Fields 3 and 4 are stored halved, so 7 becomes 3.5. These values
                                // are parsed with the current culture, unlike the sensor limits in
                                // the third pass, which use the invariant culture.
                                glob.SetAnalogDelta((float)(float.Parse(par[3]) / 2.0));
                                glob.SetDeltaTemp((float)(float.Parse(par[4]) / 2.0));
                                // Field 5 is shifted and then halved: 120 gives (120 - 80) / 2 =
                                // 20, 80 gives 0, and 70 gives -5.
                                glob.SetVriesTemp((float)((float.Parse(par[5]) - 80.0) / 2.0));
                                glob.hysHum = Int32.Parse(par[6]);
                                glob.hysLux = Int32.Parse(par[7]);
                                glob.outpWait = Int32.Parse(par[8]);
                                glob.dlaLong = Int32.Parse(par[9]);
                                glob.fadeIn = Int32.Parse(par[10]);
                                glob.fadeOut = Int32.Parse(par[11]);

                                // Fields 12 to 18 fill workdays[0] to workdays[6], so the line
                                // must have at least 19 fields to get past this point.
                                for (int x = 12; x <= 18; x++)
                                {
                                    glob.workdays[x - 12] = Int32.Parse(par[x]);
                                }
                                glob.autoZomertijd = Int32.Parse(par[19]);
                                glob.nameKl = par[20];
                                glob.nameIns = par[21];
                                glob.adres1Kl = par[22];
                                glob.adres2Kl = par[23];
                                glob.adres1Ins = par[24];
                                glob.adres2Ins = par[25];
                                // Field 26 is read one character at a time into six digits, so
                                // "123456" gives 1, 2, 3, 4, 5, 6. A shorter string or a non-digit
                                // throws here. The global record then never reaches table.glbVar,
                                // because that assignment only happens at the end of this case.
                                glob.TeltoNummer[0] = Int32.Parse(par[26].Substring(0, 1));
                                glob.TeltoNummer[1] = Int32.Parse(par[26].Substring(1, 1));
                                glob.TeltoNummer[2] = Int32.Parse(par[26].Substring(2, 1));
                                glob.TeltoNummer[3] = Int32.Parse(par[26].Substring(3, 1));
                                glob.TeltoNummer[4] = Int32.Parse(par[26].Substring(4, 1));
                                glob.TeltoNummer[5] = Int32.Parse(par[26].Substring(5, 1));
                                glob.service.mNoactiondla = Int32.Parse(par[27]);
                                // Boolean.Parse accepts only "True" or "False", in any letter case
                                // and with surrounding spaces; anything else throws and loses the
                                // rest of the record.
                                glob.PcTime = Boolean.Parse(par[28]);
                                glob.setTimeZone(par[29]);
                                glob.BlinkOnError = Boolean.Parse(par[30]);
                                glob.mSMTPServer = par[31];
                                glob.mSMTPPort = Int32.Parse(par[32]);
                                glob.mEmailSenderAdres = par[33];
                                glob.mEmailSenderName = par[34];

                                // Optional trailing field: a line with only 35 fields leaves
                                // EnableLogging as the TTGlobalVar object holds it.
                                if (par.Length >= 36)
                                    glob.EnableLogging = Boolean.Parse(par[35]);


                                if (par.Length >= 37)
                                {
                                    glob.mPwdProtect = Boolean.Parse(par[36]);
                                    glob.mEnablePwdReset = Boolean.Parse(par[37]);
                                    glob.EnableSunFunctionOverrule = Boolean.Parse(par[38]);
                                }
                                // A line with fewer than 40 fields sets AutoTempZoneON explicitly
                                // to false rather than leaving it untouched.
                                if (par.Length >= 40)
                                    glob.AutoTempZoneON = Boolean.Parse(par[39]);
                                else
                                    glob.AutoTempZoneON = false;
                                // The start-up outputs and the alarm set follow as function set lines,
                                // the alarm with type 's'.
                                while (file.Peek() == '-' || file.Peek() == '\t')
                                {
                                    // Peek looks at the first character of the next line without
                                    // consuming it. Every following line that starts with '-' or a
                                    // tab is read here as a function set of the global record. The
                                    // second and third passes meet these same lines again as
                                    // ordinary records.
                                    string[] parps = SplitRecord(file.ReadLine());
                                    // A set counts as the alarm when field 1 is "ALARM" or "s";
                                    // anything else is taken as the start-up outputs. If several
                                    // of either kind appear, the last one wins.
                                    if (parps[1].Equals("ALARM") || parps[1].Equals("s"))
                                    {
                                        glob.service.mAlarm = ReadTTFncSet(parps);
                                    }
                                    else
                                    {
                                        glob.outpStart = ReadTTFncSet(parps);
                                    }
                                }
                                // The local glob stays set even when this record throws partway,
                                // because it was assigned at the start of the case. Later sensor
                                // records take their default heating and cooling types from it.
                                // Before any global record, glob is null, so a sensor record
                                // throws and is skipped.
                                table.glbVar = glob;
                                break;
                            // A SETUP record overrides the heating or cooling type of the most
                            // recent sensor. With no current sensor, or with a setup name other
                            // than the two below, it does nothing.
                            case "SETUP":
                                string setup = par[1];
                                if (sensor != null)
                                {
                                    switch (setup)
                                    {
                                        case "HeatingTypeSetting":
                                            sensor.UseDefaultHeatingType =
                                                Boolean.Parse(par[2]);

                                            int valueOfHeatingType =
                                                Int32.Parse(par[3]);
                                            // First throws when no type has the stored value. The
                                            // line is then skipped, but the UseDefaultHeatingType
                                            // flag set just above has already changed.
                                            sensor.HeatingSystemType =
                                                heatingSystemTypes.GetHeatingSystemTypes().
                                                    First(x => x.Value == valueOfHeatingType);
                                            break;
                                        case "CoolingTypeSetting":
                                            sensor.UseDeafultCoolingType =
                                                Boolean.Parse(par[2]);

                                            int valueOfCoolingType =
                                                Int32.Parse(par[3]);
                                            // Same as for heating: an unknown value throws after
                                            // UseDeafultCoolingType has already been set from
                                            // field 2.
                                            sensor.CoolingSystemType =
                                                coolingSystemTypes.GetCoolingSystemTypes().
                                                    First(x => x.Value == valueOfCoolingType);
                                            break;
                                    }
                                }
                                break;
                            // Colour records (tag from string table entry 32434) build
                            // table.glbVar.mColors. A record with 0 in field 1 clears the list,
                            // and every record then appends the colour made from fields 2 to 4.
                            // The list is therefore rebuilt only when the index-0 record comes
                            // first. The record needs a stored global record, and Color.FromArgb
                            // throws for any component outside 0 to 255.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(32434):
                                if (Int32.Parse(par[1]) == 0)
                                {
                                    table.glbVar.mColors.Clear();
                                }
                                Color color = Color.FromArgb(int.Parse(par[2]), int.Parse(par[3]),
                                                  int.Parse(par[4]));

                                table.glbVar.mColors.Add(color);
                                break;
                            // Interface record (tag from string table entry 1876). It clears every
                            // current reference except inter, which the new interface replaces
                            // below. Fields 1 to 5 give kind, name, central unit, autobus and
                            // address. Fields 6 to 8 are start values for output interfaces,
                            // fields 9 to 13 are settings for input interfaces, and the optional
                            // field 14 is the visual address.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1876):
                                output = null;
                                button = null;
                                sensor = null;
                                audZone = null;
                                audSource = null;
                                fnc = null;
                                dev = null;
                                // All fields up to 13 are parsed for both interface directions, so
                                // a short line throws before any interface is built.
                                int kinda = Int32.Parse(par[1]);
                                string omsch = par[2];
                                int cent = Int32.Parse(par[3]);
                                int aut = Int32.Parse(par[4]);
                                int adr = Int32.Parse(par[5]);

                                int outputStart1 = Int32.Parse(par[6]);
                                int outputStart2 = Int32.Parse(par[7]);
                                int outputStart3 = Int32.Parse(par[8]);
                                int inputSetting1 = Int32.Parse(par[9]);
                                int inputSetting2 = Int32.Parse(par[10]);
                                int inputSetting3 = Int32.Parse(par[11]);
                                int inputSetting4 = Int32.Parse(par[12]);
                                int inputSetting5 = Int32.Parse(par[13]);
                                int visualAddr = 0;
                                if (par.Length >= 15)
                                {
                                    visualAddr = Int32.Parse(par[14]);
                                }
                                // The hash of this BusAdres is the dictionary key, and the later
                                // passes rebuild the same BusAdres from the same fields to find
                                // the interface again. A second interface at the same address
                                // makes Add throw. That line is skipped, but inter still points to
                                // the new, unregistered interface for the records that follow.
                                BusAdres building = new BusAdres(cent, aut, adr);
                                // The kind decides the direction. An input interface is built by a
                                // factory from the five input settings. An output interface is
                                // built from the three start values and the visual address.
                                if (Interface.GetIOType(kinda) == Interface.INPUT)
                                {
                                    inter = InputInterface.CreateInterface(omsch, kinda, building, inputSetting1, inputSetting2, inputSetting3, inputSetting4, inputSetting5);

                                    table.iinterfaces.Add(building.GetHashCode(), (InputInterface)inter);
                                }
                                else if (Interface.GetIOType(kinda) == Interface.OUTPUT)
                                {
                                    inter = new OutputInterface(omsch, kinda, building, outputStart1, outputStart2, outputStart3, visualAddr);

                                    table.ointerfaces.Add(building.GetHashCode(),
                                                          (OutputInterface) inter);
                                }
                                break;
                            // Function record inside the current interface (tag from string table
                            // entry 32450). Field 1 is the index within the interface, field 2 the
                            // function type, field 3 the visual address and field 4 the name.
                            // Without a current interface the line throws and is skipped.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(32450):
                                dev = null;
                                fnc = null;
                                output = null;
                                if (inter == null)
                                {
                                    throw new Exception();
                                }
                                int func = Int32.Parse(par[1]);
                                kinda = Int32.Parse(par[2]);
                                int visAdd = Int32.Parse(par[3]);
                                omsch = par[4];
                                switch (kinda)
                                {
                                    // Type 103 builds a motor that matches the interface kind and
                                    // lets it read its own fields from the raw line. The motor
                                    // then takes the interface's central unit. When its name
                                    // equals string table entry 29948, the motor is not stored;
                                    // otherwise it replaces or adds the entry at the function
                                    // index.
                                    case 103:
                                        fnc = TTMotor.CreateInstance((Interfaces)inter.GetKind());
                                        fnc.InitFromNbt(line, 3);
                                        ((TTMotor)fnc).Centrale = (byte)inter.Address.CentralUnit;

                                        button = null;
                                        audZone = null;
                                        audSource = null;
                                        sensor = null;
                                        if (!omsch.Equals(IniStringTable.Strings.Get(29948)))
                                        {
                                            if (inter.mMotors.ContainsKey(func))
                                            {
                                                inter.mMotors[func] = (TTMotor)fnc;
                                            }
                                            else
                                            {
                                                inter.mMotors.Add(func, (TTMotor)fnc);
                                            }
                                        }
                                        break;
                                    // Type 1 is a relay. Fields 5 to 7 are room, floor and hidden,
                                    // and only kind 159 interfaces carry an invert flag in field
                                    // 8. The relay number is the interface's relay start plus the
                                    // index, so mRelStart 16 and index 3 give 19.
                                    case 1:
                                        {
                                            int room = Int32.Parse(par[5]);
                                            int floor = Int32.Parse(par[6]);
                                            int hidden = Int32.Parse(par[7]);
                                            audZone = null;
                                            audSource = null;
                                            button = null;
                                            sensor = null;
                                            if (inter.GetKind() == 159)
                                            {
                                                bool invert = Boolean.Parse(par[8]);
                                                output = new TTRelay(omsch, room, floor,
                                                                    (byte)inter.Address.CentralUnit,
                                                                    (short)(inter.mRelStart + func), hidden, invert);
                                            }
                                            else
                                                output = new TTRelay(omsch, room, floor,
                                                                    (byte)inter.Address.CentralUnit,
                                                                    (short)(inter.mRelStart + func), hidden);

                                            // A name equal to string table entry 29948 is stored
                                            // as an empty name.
                                            if (output.Name.Equals(IniStringTable.Strings.Get(29948)))
                                                output.Name = "";
                                            // Stored at the function index, overwriting any relay
                                            // already there. The later passes find it again by the
                                            // same index.
                                            inter.mRelays[func] = (TTRelay)output;
                                            break;
                                        }
                                    // Type 2 is a dimmer. Fields 5 to 8 are show type, room, floor
                                    // and hidden, and the dimmer number is mDimStart plus the
                                    // index. Kinds 156 and 158 make a TTPowerFetDimmer with lamp
                                    // type, edge, curve id and curve value from fields 9 to 12.
                                    // Kind 159 reads an invert flag from field 9, and every other
                                    // kind passes true in that position.
                                    case 2:
                                        {
                                            int showType = Int32.Parse(par[5]);
                                            int room = Int32.Parse(par[6]);
                                            int floor = Int32.Parse(par[7]);
                                            int hidden = Int32.Parse(par[8]);
                                            audZone = null;
                                            audSource = null;
                                            button = null;
                                            sensor = null;
                                            if (inter.GetKind() == 156 || inter.GetKind() == 158)
                                            {
                                                int lampTypeid = Int32.Parse(par[9]);
                                                int edge = Int32.Parse(par[10]);
                                                int curveTypeId = Int32.Parse(par[11]);
                                                int curveValue = Int32.Parse(par[12]);
                                                // A curve id of 0 or less leaves CurveType as the
                                                // TTPowerFetDimmer object holds it. Only a positive
                                                // id attaches a CurveType with the value from field
                                                // 12.
                                                if (curveTypeId > 0)
                                                    output = new TTPowerFetDimmer(omsch, room,
                                                                              floor,
                                                                              (byte)inter.Address.CentralUnit,
                                                                              (short)(inter.mDimStart + func), hidden,
                                                                              true, showType)
                                                    {
                                                        LampTypeId = lampTypeid,
                                                        EdgeType = (EdgeType) edge,
                                                        CurveType = new CurveType() {Id = curveTypeId, Value = curveValue}
                                                    };
                                                else
                                                    output = new TTPowerFetDimmer(omsch, room,
                                                                              floor,
                                                                              (byte)inter.Address.CentralUnit,
                                                                              (short)(inter.mDimStart + func), hidden,
                                                                              true, showType) { LampTypeId = lampTypeid, EdgeType = (EdgeType)edge};
                                            }
                                            else if (inter.GetKind() == 159)
                                            {
                                                bool invert = Boolean.Parse(par[9]);
                                                output = new TTDimmer(omsch, room, floor,
                                                                  (byte)inter.Address.CentralUnit,
                                                                  (short)(inter.mDimStart + func), hidden, invert, showType);
                                            }
                                            else
                                            {
                                                output = new TTDimmer(omsch, room, floor,
                                                                  (byte)inter.Address.CentralUnit,
                                                                  (short)(inter.mDimStart + func), hidden, true, showType);
                                            }
                                            // As for relays, a name equal to string table entry
                                            // 29948 becomes an empty name.
                                            if (output.Name.Equals(IniStringTable.Strings.Get(29948)))
                                                output.Name = "";
                                            // Stored at the function index, overwriting any dimmer
                                            // already there. The cast covers both TTDimmer and
                                            // TTPowerFetDimmer results.
                                            inter.mDimmers[func] = (TTDimmer)output;
                                            break;
                                        }
                                    // Type 52 updates a button that the input interface already
                                    // owns; it never creates one. Fields 5 to 8 are the enable,
                                    // remote, toggle and invert flags, and fields 9 and 10 are the
                                    // two engravings.
                                    case 52:
                                        {
                                            bool enable = Boolean.Parse(par[5]);
                                            bool enableRemote = Boolean.Parse(par[6]);
                                            bool isToggle = Boolean.Parse(par[7]);
                                            bool invert = Boolean.Parse(par[8]);
                                            // An interface whose Kind is AURUS_OLED_Interface
                                            // always gets enable and remote set to true, whatever
                                            // the file holds.
                                            if (inter.Kind == Interfaces.AURUS_OLED_Interface)
                                            {
                                                enable = true;
                                                enableRemote = true;
                                            }
                                            string engravingTop = par[9];
                                            string engravingBottom = par[10];

                                            output = null;
                                            sensor = null;
                                            audZone = null;
                                            audSource = null;
                                            // On an AURUS_OLED_Interface object only indexes below
                                            // 32 are applied. The same applies to any index for
                                            // which GetButtonAtIndex returns null: such records
                                            // change nothing. On a non-input interface the cast
                                            // throws and the line is skipped.
                                            if (func < 32 || !(inter is AURUS_OLED_Interface))
                                            {
                                                button = ((InputInterface)inter).GetButtonAtIndex(func);
                                                if (button != null)
                                                {
                                                    button.Comment = omsch;
                                                    button.EngravingBottom = engravingBottom;
                                                    button.EngravingTop = engravingTop;
                                                    button.EnableRemote = enableRemote;
                                                    button.EnableButton = enable;
                                                    button.Invert = invert;
                                                    button.IsBistable = isToggle;
                                                }
                                            }
                                            break;
                                        }
                                    // Type 31 creates an audio zone; fields 5 and 6 are hidden and
                                    // floor.
                                    case 31:
                                        {
                                            output = null;
                                            sensor = null;
                                            button = null;
                                            int hidden = Int32.Parse(par[5]);
                                            int floor = Int32.Parse(par[6]);
                                            // An instance of an anonymous type holds the original
                                            // visual address. Its property is read-only, so a new
                                            // instance replaces it when the address is remapped.
                                            // An old number of 0 means no remap took place.
                                            var oldNumber = new
                                                                {
                                                                    oldNr = 0
                                                                };
                                            // Applies when the interface has an OldAudioZoneStart
                                            // that is set (not -1) and below 256. A visual address
                                            // above 256 is then reduced to its low eight bits, so
                                            // 300 becomes 300 & 255 = 44, and 300 is kept as the
                                            // old number. An address of exactly 256 is not
                                            // changed.
                                            if (inter is AlbeNorInterface)
                                            {
                                                if (((AlbeNorInterface)inter).OldAudioZoneStart != -1 && ((AlbeNorInterface) inter).OldAudioZoneStart < 256 &&
                                                    (visAdd > 256))
                                                {
                                                    oldNumber = new
                                                        {
                                                            oldNr = visAdd
                                                        };
                                                    visAdd = visAdd & 255;
                                                    // Records that at least one zone address was
                                                    // remapped. The third pass hands this flag to every
                                                    // input interface when it parses the interface's own
                                                    // settings line.
                                                    this.changedAudioZoneLoad = true;
                                                }
                                            }
                                            else if (inter is IRSoftInterface)
                                            {
                                                if (((IRSoftInterface)inter).OldAudioZoneStart != -1 && ((IRSoftInterface)inter).OldAudioZoneStart < 256 &&
                                                    (visAdd > 256))
                                                {
                                                    oldNumber = new
                                                        {
                                                            oldNr = visAdd
                                                        };
                                                    visAdd = visAdd & 255;
                                                    this.changedAudioZoneLoad = true;
                                                }
                                            }
                                            // The zone is built with the possibly remapped
                                            // address. The later passes apply the same remap and
                                            // look the zone up with TTAudioZone.GenerateLookUpKey,
                                            // so that key has to equal the hash used to store the
                                            // zone here.
                                            audZone = new TTAudioZone(hidden, floor, omsch,
                                                                      inter.Address.CentralUnit,
                                                                      (short) visAdd);
                                            // Rooms whose OldAudioZoneOffset holds the old address
                                            // are pointed to the new zone's key, so they keep
                                            // their zone after the remap. Without a remap this
                                            // step is skipped.
                                            if (oldNumber.oldNr > 0)
                                            {
                                                IEnumerable<NBTTABLE.Room> rooms =
                                                        table.rooms.Select(kvp => kvp.Value).Where(
                                                            a => a.OldAudioZoneOffset.Equals(oldNumber.oldNr));
                                                foreach (NBTTABLE.Room room in rooms)
                                                {
                                                    room.SetAudioZone(audZone.GetHashCode());
                                                }
                                            }
                                            // A second zone with the same key makes Add throw. The
                                            // line is then skipped before the zone is linked to
                                            // its interface.
                                            table.audiozones.Add(audZone.GetHashCode(), audZone);

                                            // Serial-type interfaces also record which serial
                                            // device drives the zone. Field 9 picks the output of
                                            // the interface's SerialTable, which is created on
                                            // first use, and fields 7 and 8 give the device brand
                                            // and type. An existing device with both values equal
                                            // is reused; otherwise a new one is appended to that
                                            // output. All other kinds only map the zone key to the
                                            // function index.
                                            switch ((int)((InputInterface)inter).Kind)
                                            {
                                                case (int)Interfaces.Micro_Serial_Interface:
                                                case (int)Interfaces.Milieubox_Micro_Serial_Interface:
                                                case (int)Interfaces.Euro_Serial_Interface_V3:
                                                case (int)Interfaces.CONFORTO_AV:
                                                case (int)Interfaces.CONFORTO_IR:
                                                case (int)Interfaces.IR_COOKIE_AV:
                                                    {
                                                        InputInterface seriInter =
                                                            ((InputInterface)inter);
                                                        seriInter.mAudZones.Add(audZone.GetHashCode(), func);
                                                        if (seriInter.mIRtable == null)
                                                        {
                                                            seriInter.mIRtable =
                                                                new SerialTable((int)seriInter.GetKind());
                                                        }
                                                        SerialOutput seriOut =
                                                            seriInter.mIRtable.mOutputs[Int32.Parse(par[9])];
                                                        TTSerialDevice seriDev = null;
                                                        foreach (TTSerialDevice tmp in seriOut.mDevices)
                                                        {
                                                            if (tmp.mBrand.Equals(par[7]) &&
                                                                tmp.mType.Equals(par[8]))
                                                            {
                                                                seriDev = tmp;
                                                                break;
                                                            }
                                                        }
                                                        if (seriDev == null)
                                                        {
                                                            seriDev = new TTSerialDevice();
                                                            seriDev.mBrand = par[7];
                                                            seriDev.mType = par[8];
                                                            seriOut.mDevices.Add(seriDev);
                                                        }
                                                        // The device keeps a list of zone keys, so one
                                                        // device can serve several zones and appear once per
                                                        // output.
                                                        seriDev.mZones.Add(audZone.GetHashCode());
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        ((InputInterface)inter).mAudZones.Add(
                                                            audZone.GetHashCode(), func);
                                                        break;
                                                    }
                                            }
                                            break;
                                        }
                                    // Type 119 is an audio source and is only valid on an
                                    // AlbeNorInterface; any other interface makes the cast throw
                                    // and skips the line. When OldAudioSourceStart is set and
                                    // below 256, the visual address is masked to its low eight
                                    // bits whatever its size, so 260 becomes 4 and 20 stays 20.
                                    case 119:
                                        {
                                            output = null;
                                            sensor = null;
                                            audZone = null;
                                            button = null;
                                            AlbeNorInterface tmpAudInter = (AlbeNorInterface)inter;
                                            if (tmpAudInter.OldAudioSourceStart != -1 && tmpAudInter.OldAudioSourceStart < 256)
                                                visAdd = visAdd & 255;
                                            // Fields 8 to 10 are two flags and a number for the
                                            // source, and fields 5 and 6 are its brand and type.
                                            // The source is registered in the interface, mapped to
                                            // its index, and in table.Audsources under its key.
                                            audSource = new TTAudioSource(omsch, visAdd,
                                                                          inter.Address.CentralUnit,
                                                                          Boolean.Parse(par[8]),
                                                                          Boolean.Parse(par[9]),
                                                                          Int32.Parse(par[10]), par[5], par[6]);
                                            tmpAudInter.mAudSources.Add(audSource.GetHashCode(), func);
                                            table.Audsources.Add(audSource.GetHashCode(), audSource);
                                            if (tmpAudInter.mIRtable == null)
                                            {
                                                tmpAudInter.mIRtable =
                                                    new SerialTable((int)tmpAudInter.GetKind());
                                            }
                                            // Field 7 picks the SerialTable output. A matching
                                            // device is reused unless it is the one with brand
                                            // "None" and type "Custom". In that case, or when
                                            // nothing matches, a new device is appended, and the
                                            // source key is then added to that device's source
                                            // list.
                                            SerialOutput tmpOut =
                                                tmpAudInter.mIRtable.mOutputs[Int32.Parse(par[7])];
                                            TTSerialDevice tmpDev = null;
                                            foreach (TTSerialDevice tmp in tmpOut.mDevices)
                                            {
                                                if (tmp.mBrand.Equals(par[5]) &&
                                                    tmp.mType.Equals(par[6]))
                                                {
                                                    tmpDev = tmp;
                                                    break;
                                                }
                                            }
                                            if (tmpDev == null ||(tmpDev.mBrand== "None" && tmpDev.mType == "Custom"))
                                            {
                                                tmpDev = new TTSerialDevice();
                                                tmpDev.mBrand = par[5];
                                                tmpDev.mType = par[6];
                                                tmpOut.mDevices.Add(tmpDev);
                                            }
                                            tmpDev.mSources.Add(audSource.GetHashCode());
                                            break;
                                        }
                                    // Type 129 is another device, also tied to an
                                    // AlbeNorInterface. Here the address is masked when it is 256
                                    // or more.
                                    case 129:
                                        {
                                            output = null;
                                            sensor = null;
                                            audZone = null;
                                            button = null;
                                            audSource = null;
                                            TTOtherDevice od;
                                            AlbeNorInterface tmpAudInter;
                                            // The whole record is wrapped in a catch that swallows
                                            // every error. A faulty record of this type is dropped
                                            // without setting success and without affecting other
                                            // records.
                                            try
                                            {
                                                tmpAudInter = (AlbeNorInterface)inter;
                                                if (tmpAudInter.OldAudioOtherStart != -1 && tmpAudInter.OldAudioOtherStart < 256 &&
                                                    (visAdd >= 256))
                                                    visAdd = visAdd & 255;
                                                od = new TTOtherDevice(omsch, visAdd,
                                                        inter.Address.CentralUnit);

                                                // The device is mapped to its index in the interface
                                                // and stored in table.otherdevices by key. The
                                                // serial device found or created from fields 5 to 7
                                                // then holds this key in mOtherDevice, replacing any
                                                // key set by an earlier record.
                                                tmpAudInter = (AlbeNorInterface)inter;
                                                tmpAudInter.mOtherDevs.Add(od.GetHashCode(), func);
                                                table.otherdevices.Add(od.GetHashCode(), od);
                                                if (tmpAudInter.mIRtable == null)
                                                {
                                                    tmpAudInter.mIRtable =
                                                        new SerialTable((int)tmpAudInter.GetKind());
                                                }
                                                SerialOutput tmpOut =
                                                    tmpAudInter.mIRtable.mOutputs[Int32.Parse(par[7])];
                                                TTSerialDevice tmpDev = null;
                                                foreach (TTSerialDevice tmp in tmpOut.mDevices)
                                                {
                                                    if (tmp.mBrand.Equals(par[5]) &&
                                                        tmp.mType.Equals(par[6]))
                                                    {
                                                        tmpDev = tmp;
                                                        break;
                                                    }
                                                }
                                                if (tmpDev == null)
                                                {
                                                    tmpDev = new TTSerialDevice();
                                                    tmpDev.mBrand = par[5];
                                                    tmpDev.mType = par[6];
                                                    tmpOut.mDevices.Add(tmpDev);
                                                }
                                                tmpDev.mOtherDevice = od.GetHashCode();
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            break;
                                        }
                                    // Type 20 is a sensor. Field 5 is its type, and the address
                                    // keeps only the low twelve bits of the visual address, so
                                    // 5000 & 4095 = 904.
                                    case 20:
                                        {
                                            int sensorType = Int32.Parse(par[5]);
                                            sensor = new TTSensor(omsch, inter.Address.CentralUnit, (short)(visAdd & 4095));
                                            sensor.SetType(sensorType);
                                            // The sensor starts from the global heating and
                                            // cooling types with both Use flags set. A SETUP
                                            // record that follows it can override either type.
                                            // This step needs a global record earlier in the file.
                                            sensor.CoolingSystemType = glob.koeling;
                                            sensor.UseDeafultCoolingType = true;
                                            sensor.HeatingSystemType = glob.verwarming;
                                            sensor.UseDefaultHeatingType = true;
                                            // The hash key must match the key the later passes
                                            // rebuild as (central << 12) | (visAdd & 4095), so
                                            // central 2 and address 7 give 8199. A duplicate key
                                            // throws here, before the sensor is attached to the
                                            // interface.
                                            int key = sensor.GetHashCode();
                                            table.sensors.Add(key, sensor);

                                            // The optional field 6 is the chart index; without it
                                            // ChartIndex keeps the value the sensor object holds.
                                            if (par.Length > 6)
                                                sensor.ChartIndex = Int32.Parse(par[6]);

                                            ((InputInterface)inter).
                                                AddSensor(sensor,
                                                                          func);
                                            break;
                                        }
                                    // Type 61 creates a button with four empty function sets.
                                    // Fields 5 to 8 are the remote flag, the inverted flag, a
                                    // level and an engraving.
                                    case 61:
                                        {
                                            bool enableRemote = Boolean.Parse(par[5]);
                                            bool inverted = Boolean.Parse(par[6]);
                                            int lvl = Int32.Parse(par[7]);
                                            string engraving = par[8];
                                            output = null;
                                            sensor = null;
                                            audZone = null;
                                            audSource = null;
                                            button = ((InputInterface) inter).CreateButton(func,
                                                                                                   new TTFncSet(), new TTFncSet(),
                                                                                                   new TTFncSet(),
                                                                                                   new TTFncSet(), omsch,
                                                                                                   "", "", false, true,
                                                                                                   inverted, enableRemote);

                                            // The level chooses the long function set. Above 256
                                            // it becomes function 189 with the low eight bits as
                                            // load, so 300 gives load 44. From 1 to 256 it becomes
                                            // function 61 with the level itself as load. A level
                                            // of 0 or less leaves the empty set.
                                            if (lvl > 256)
                                                button.SetLFncSet(new TTFncSet((byte) 189,
                                                                               (short) (lvl & 255),
                                                                               (byte)
                                                                               inter.
                                                                                   Address.
                                                                                   CentralUnit,
                                                                               (byte) 0, (byte) 0, (byte) 0));
                                            else if (lvl > 0)
                                                button.SetLFncSet(new TTFncSet((byte) 61,
                                                                              (short) lvl,
                                                                              (byte) inter.Address.CentralUnit,
                                                                              (byte) 0, (byte) 0, (byte) 0));
                                            // Each level gets a single SecZone, named by the
                                            // engraving of the first record that uses it. Later
                                            // records with the same level keep that name.
                                            if (!table.seczones.ContainsKey(lvl))
                                                table.seczones.Add(lvl, new SecZone(engraving));
                                            // Unlike type 52, this registers the newly made button
                                            // with the interface at the function index.
                                            inter.AddInput(func, button);
                                            break;
                                        }
                                    // An unknown function type throws, so the line counts as
                                    // failed. The types listed after default are accepted and
                                    // ignored; case order inside a switch does not matter in C#.
                                    default:
                                        throw new Exception();

                                    /* Ignore those */
                                    case 16:
                                    case 18:
                                    case 30:
                                    case 51:
                                    case 215:
                                        break;
                                }
                                break;
                            // Standalone function record (tag from string table entry 1858). It
                            // clears every current reference, including the interface, so later
                            // function records need a new interface record. Field 1 is the
                            // function kind, field 2 its number and field 3 its name. Each kind
                            // goes into its own table dictionary keyed by that number, so a
                            // repeated number throws and skips the line; unlisted kinds are read
                            // without effect.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1858):
                                inter = null;
                                output = null;
                                button = null;
                                sensor = null;
                                audZone = null;
                                audSource = null;
                                fnc = null;
                                dev = null;
                                func = Int32.Parse(par[1]);
                                int type = Int32.Parse(par[2]);
                                omsch = par[3];
                                bool extra = false;
                                switch (func)
                                {
                                    // Energy management, motor functions and calculations read
                                    // their own fields from the raw line through InitFromNbt
                                    // instead of using the fields parsed here.
                                    case 21:
                                        fnc = new EnergyManagement();
                                        fnc.InitFromNbt(line, 3);
                                        table.mEnergyManagement = (EnergyManagement)fnc;
                                        break;
                                    // Kind 8 is a local mood. Field 4 is the toggle flag, and
                                    // field 5, when present, is the dimmable flag. Dimmable ends
                                    // up true only when field 5 parses and is true: "True" gives
                                    // true, while "False", "x" or a missing field give false.
                                    case 8:
                                        {
                                            bool toggle = Boolean.Parse(par[4]);
                                            bool dimmable;
                                            if (par.Length < 6)
                                            {
                                                dimmable = false;
                                            }
                                            else
                                                extra = Boolean.TryParse(par[5], out dimmable);
                                            if (!dimmable)
                                                extra = false;
                                            dev = new TTLocalMood(omsch, (short)type, 8);
                                            ((TTLocalMood)dev).mToggle = toggle;
                                            ((TTLocalMood)dev).Dimmable = extra;
                                            table.localmoods.Add(type, (TTLocalMood)dev);

                                            break;
                                        }
                                    // Kind 10 is a general mood. Field 4 is the group, cast to a
                                    // byte, and field 5 the invert flag; the initial values above
                                    // are always overwritten by the parses.
                                    case 10:
                                        {
                                            int group = 1;
                                            bool invert = false;
                                            group = Int32.Parse(par[4]);
                                            invert = Boolean.Parse(par[5]);
                                            dev = new TTGeneralMood(omsch, (byte)group, (short)type, invert);

                                            table.generalmoods.Add(type, (TTGeneralMood)dev);
                                            break;
                                        }
                                    // Kinds 9 and 118 also produce TTLocalMood objects. They
                                    // differ only in the number given to the constructor and in
                                    // the dictionary they are kept in.
                                    case 9:
                                        {
                                            bool toggle = Boolean.Parse(par[4]);
                                            dev = new TTLocalMood(omsch, (short)type, 9);
                                            ((TTLocalMood)dev).mToggle = toggle;
                                            table.timedlmoods.Add(type, (TTLocalMood)dev);
                                            break;
                                        }
                                    case 118:
                                        {
                                            bool toggle = Boolean.Parse(par[4]);
                                            dev = new TTLocalMood(omsch, (short)type, 118);
                                            ((TTLocalMood)dev).mToggle = toggle;
                                            table.stepfuncties.Add(type, (TTLocalMood)dev);
                                            break;
                                        }
                                    // Field 4 is the curve, cast to a byte; in the default
                                    // unchecked context 260 would become 4.
                                    case 217:
                                        {
                                            int curve = Int32.Parse(par[4]);
                                            dev = new TTRGBDimmer(omsch, (short)type, (byte)curve);
                                            table.rgbDimmers.Add(type, (TTRGBDimmer)dev);
                                            break;
                                        }
                                    case 11:
                                        dev = new TTTransFnc(omsch, (short)type);
                                        table.transfncs.Add(type, (TTTransFnc)dev);
                                        break;
                                    case 5:
                                        dev = new TTTimedFnc(omsch, (short)type, 0, 0);
                                        table.timedfncs.Add(type, (TTTimedFnc)dev);
                                        break;
                                    case 12:
                                        dev = new TTMotionDetector(omsch, (short)type);
                                        table.motionDetectors.Add(type, (TTMotionDetector)dev);
                                        break;
                                    case 4:
                                        dev = new TTIfElseFnc(omsch, (short)type);
                                        table.ifelsefncs.Add(type, (TTIfElseFnc)dev);
                                        break;
                                    case 60:
                                        dev = new TTCondition(omsch, (short)type);
                                        table.conditions.Add(type, (TTCondition)dev);
                                        break;
                                    case 3:
                                        dev = new TTProcesFnc(omsch, (short)type);
                                        table.procesfncs.Add(type, (TTProcesFnc)dev);
                                        break;
                                    case 15:
                                        dev = new TTFlag(omsch, (short)type);
                                        table.flags.Add(type, (TTFlag)dev);
                                        break;
                                    // Motor functions are keyed by their own address rather than
                                    // by field 2: the central unit shifted 16 bits left, ORed with
                                    // the number. Central 1 and number 5 give 65536 | 5 = 65541.
                                    case 6:
                                        fnc = new TTMotorFnc();
                                        fnc.InitFromNbt(line, 3);
                                        TTMotorFnc mot = (TTMotorFnc)fnc;
                                        int key = (mot.mAdres.Centrale << 16) | mot.mAdres.mNr;
                                        table.motorfncs.Add(key, mot);
                                        break;
                                    case 23:
                                        fnc = new TTCalculation();
                                        fnc.InitFromNbt(line, 3);
                                        table.calculations.Add(type, (TTCalculation)fnc);
                                        break;
                                    case 7:
                                        dev = new TTFanFnc(omsch, (short)type);
                                        table.fanfncs.Add(type, (TTFanFnc)dev);
                                        break;
                                    // Kinds 19 and 22 read the number of enabled fans from field 4
                                    // as a byte. Their function sets come in the second pass and
                                    // are indexed by number.
                                    case 19:
                                        {
                                            int fansEnabled = Int32.Parse(par[4]);
                                            dev = new TTVentilation(omsch, (short)type, (byte)fansEnabled);
                                            table.ventfncs.Add(type, (TTVentilation)dev);
                                            break;
                                        }
                                    case 22:
                                        {
                                            int fansEnabled = Int32.Parse(par[4]);
                                            dev = new TTFanCoil(omsch, (short)type, (byte)fansEnabled);
                                            table.fanCoilFunctions.Add(type, (TTFanCoil) dev);
                                            break;
                                        }
                                    // Kind 54 is a message. Field 4 is either a message type byte
                                    // or a flag, tried in that order; the flag form maps true to
                                    // type 0 and false to type 1. A field that is neither throws
                                    // inside the catch and skips the line.
                                    case 54:
                                        {
                                            dev = new TTMessage(omsch, (short)type);
                                            try
                                            {
                                                byte messageTypeId = byte.Parse(par[4]);
                                                ((TTMessage)dev).mMessageType = messageTypeId;
                                            }
                                            catch (Exception)
                                            {
                                                bool m1 = Boolean.Parse(par[4]);
                                                if (m1)
                                                    ((TTMessage)dev).mMessageType = 0;
                                                else
                                                    ((TTMessage)dev).mMessageType = 1;
                                            }

                                            table.messages.Add(type, (TTMessage)dev);
                                            break;
                                        }
                                    // Dim groups start empty. The second pass adds their dimmers
                                    // and sub-groups.
                                    case 13:
                                        {
                                            dev = new TTDimGroup(omsch, (short)type, 0, 0);

                                            table.dimmerGroups.Add(type, (TTDimGroup)dev);
                                            break;
                                        }
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Marks that at least one line was skipped, so that a warning can be shown
                        // at the end; the pass itself goes on.
                        success = true;
                    }
                }
                // Second pass: reopens the file and creates nothing new. It finds the first pass's
                // objects again and attaches the function set records that follow them.
                file.Close();
                file = OpenAndValidate(table);
                inter = null;
                glob = null;
                output = null;
                button = null;
                sensor = null;
                dev = null;
                fnc = null;
                audZone = null;
                audSource = null;
                nr = -1;
                // Reset here and set again only by this pass; the third pass has no case for the
                // end record, so the value left after this pass decides the result.
                finished = false;
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    string[] par = SplitRecord(line);
                    try
                    {
                        switch (par[0])
                        {
                            case "GENERAL ID":
                                finished = true; // crc is included
                                break;
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1864):
                                // Here a fresh TTGlobalVar that is never stored serves only as a
                                // marker. While glob is set, the function set lines after the
                                // global record, already consumed in the first pass, are skipped.
                                glob = new TTGlobalVar();
                                break;
                            // Finds the interface made in the first pass through the same
                            // bus-address key; a missing key throws and skips the line. Clearing
                            // glob lets function sets reach this interface's objects again.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1876):
                                {
                                    output = null;
                                    button = null;
                                    sensor = null;
                                    audZone = null;
                                    audSource = null;
                                    fnc = null;
                                    dev = null;
                                    glob = null;
                                    int kinda = Int32.Parse(par[1]);
                                    string omsch = par[2];
                                    int cent = Int32.Parse(par[3]);
                                    int aut = Int32.Parse(par[4]);
                                    int adr = Int32.Parse(par[5]);
                                    int visualAddr = -1;

                                    visualAddr = Int32.Parse(par[6]);

                                    BusAdres building = new BusAdres(cent, aut, adr);
                                    if (Interface.GetIOType(kinda) == Interface.INPUT)
                                    {
                                        inter = table.iinterfaces[building.GetHashCode()];
                                    }
                                    else if (Interface.GetIOType(kinda) == Interface.OUTPUT)
                                    {
                                        inter = table.ointerfaces[building.GetHashCode()];
                                    }
                                    break;
                                }
                            // Unlike the first pass, a function record without a current
                            // interface, or with an unknown type, closes the file. The whole load
                            // then returns null.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(32450):
                                {
                                    dev = null;
                                    fnc = null;
                                    glob = null;
                                    if (inter == null)
                                    {
                                        file.Close();
                                        return null;
                                    }
                                    int func = Int32.Parse(par[1]);
                                    int type = Int32.Parse(par[2]);
                                    int visAdd = Int32.Parse(par[3]);
                                    string omsch = par[4];

                                    switch (type)
                                    {
                                        case 103:
                                            button = null;
                                            audZone = null;
                                            audSource = null;
                                            sensor = null;
                                            output = null;
                                            // Motors read their own function set lines, so the
                                            // motor becomes fnc and receives the raw lines that
                                            // follow.
                                            fnc = inter.mMotors[func];
                                            break;
                                        case 1:
                                            button = null;
                                            audZone = null;
                                            audSource = null;
                                            sensor = null;
                                            output = inter.mRelays[func];
                                            break;
                                        case 2:
                                            button = null;
                                            audZone = null;
                                            audSource = null;
                                            sensor = null;
                                            output = inter.mDimmers[func];
                                            break;
                                        case 52:
                                            output = null;
                                            audZone = null;
                                            audSource = null;
                                            sensor = null;
                                            // Buttons of both type 52 and type 61 are found again
                                            // by index; the function sets that follow fill their
                                            // slots.
                                            button = ((InputInterface)inter).GetButtonAtIndex(func);
                                            break;
                                        case 31:
                                            {
                                                if (inter is AlbeNorInterface)
                                                {
                                                    // Repeats the first pass's remap of zone addresses
                                                    // above 256, so that the lookup key matches the key
                                                    // the zone was stored under.
                                                    if (((AlbeNorInterface)inter).OldAudioZoneStart != -1 && ((AlbeNorInterface)inter).OldAudioZoneStart < 256 &&
                                                        (visAdd > 256))
                                                    {
                                                        visAdd = visAdd & 255;
                                                    }
                                                }
                                                else if (inter is IRSoftInterface)
                                                {
                                                    if (((IRSoftInterface)inter).OldAudioZoneStart != -1 && ((IRSoftInterface)inter).OldAudioZoneStart < 256 &&
                                                        (visAdd > 256))
                                                    {
                                                        visAdd = visAdd & 255;
                                                    }
                                                }
                                                audZone = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)inter.Address.CentralUnit, visAdd)];
                                                break;
                                            }
                                        case 119:
                                            {
                                                // Applies the audio source remap before the lookup
                                                // key is built.
                                                if (((AlbeNorInterface)inter).OldAudioSourceStart != -1 && ((AlbeNorInterface)inter).OldAudioSourceStart < 256)
                                                    if (visAdd > 256)
                                                        visAdd = visAdd & 255;

                                                audSource = table.Audsources[TTAudioSource.GenerateLookUpKey((byte)inter.Address.CentralUnit, visAdd)];
                                                break;
                                            }
                                        case 20:
                                            {
                                                // Rebuilds the sensor key from the central unit and
                                                // the low twelve bits. Central 1 and address 4100
                                                // give 4096 | 4 = 4100.
                                                sensor = table.sensors[(inter.Address.CentralUnit << 12) | (visAdd & 4095)];
                                                break;
                                            }
                                        case 61:
                                            output = null;
                                            audZone = null;
                                            audSource = null;
                                            sensor = null;
                                            button = ((InputInterface)inter).GetButtonAtIndex(func);
                                            break;
                                        case 16:
                                        case 18:
                                        case 30:
                                        case 51:
                                        case 129:
                                        case 215:
                                            break;
                                        default:
                                            {
                                                file.Close();
                                                return null;
                                            }
                                    }
                                    break;
                                }
                            // Finds the standalone function again. Dim groups and energy
                            // management are taken directly, and everything else comes through
                            // GetFunctionWithNumber. Objects that parse their own lines become
                            // fnc, and the rest become dev.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1858):
                                {
                                    inter = null;
                                    output = null;
                                    button = null;
                                    sensor = null;
                                    audZone = null;
                                    audSource = null;
                                    glob = null;
                                    fnc = null;
                                    dev = null;
                                    int kind = Int32.Parse(par[1]);
                                    int visAdd = Int32.Parse(par[2]);
                                    string omsch = par[3];
                                    if (kind == 13)
                                    {
                                        dev = table.dimmerGroups[visAdd];
                                        // Keeping nr here has no effect in this pass; the third
                                        // pass sets it again for local moods.
                                        nr = visAdd;
                                    }
                                    else if (kind == 21)
                                    {
                                        fnc = table.mEnergyManagement;
                                    }
                                    else
                                    {
                                        TTDevice dev2 = table.GetFunctionWithNumber((Functions)kind, visAdd);
                                        if (dev2 is INbtSerializable)
                                        {
                                            fnc = (INbtSerializable)dev2;
                                        }
                                        else
                                        {
                                            dev = dev2;
                                        }
                                    }
                                    break;
                                }
                            // Function set records (tag from string table entry 8420) are ignored
                            // while a sensor or the global marker is current, because sensor sets
                            // are read in the third pass. Otherwise a set goes to the current
                            // button first, then to fnc, then to dev. If none of them is current,
                            // the line throws.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(8420):
                                if ((sensor == null) && (glob == null))
                                {
                                    if (button != null)
                                    {
                                        TTFncSet item = ReadTTFncSet(par);
                                        // Field 1 names the button slot. "Local" is the short set,
                                        // "Extra_short" and "Extra_long" are the extra slots, and
                                        // every other value is the long set.
                                        if (par[1].Equals("Local"))
                                        {
                                            button.SetSFncSet(item);
                                        }
                                        else if (par[1].Equals("Extra_short"))
                                        {
                                            button.ExtraShort = item;
                                        }
                                        else if (par[1].Equals("Extra_long"))
                                        {
                                            button.ExtraLong = item;
                                        }
                                        else
                                        {
                                            button.SetLFncSet(item);
                                        }
                                    }
                                    else if (fnc != null)
                                    {
                                        // Objects that parse their own lines get the raw line, 3
                                        // and false, just as the motor and energy records passed
                                        // the line to InitFromNbt.
                                        fnc.ProcesLineFromNbt(line, 3, false);
                                    }
                                    else if (dev != null)
                                    {
                                        // These checks compare the exact runtime type, so a
                                        // subclass of one of these types does not match them. Only
                                        // the motion detector and multi-speed fan checks use is.
                                        if (dev.GetType() == typeof(TTDimGroup))
                                        {
                                            // A dim group adds every "Extra_long" or "f" set as a
                                            // dimmer. The next test is separate, not an else: a
                                            // set whose field 1 equals string table entry 8528
                                            // with field 2 "13" names a sub-group by the number in
                                            // field 4. That group must already exist in
                                            // table.dimmerGroups, and adding the same sub-group
                                            // twice throws.
                                            if (par[1].Equals("Extra_long") || par[1].Equals("f"))
                                            {
                                                TTFncSet item1 = ReadTTFncSet(par);
                                                ((TTDimGroup)dev).Dimmers.
                                                                  Add(item1);
                                            }
                                            if (par[1].Equals(IniStringTable.Strings.Get(8528)) & par[2].Equals("13"))
                                            {
                                                int number = Int32.Parse(par[4]);
                                                TTDimGroup device = (TTDimGroup)table.dimmerGroups[number];
                                                ((TTDimGroup)dev).SubDimGroups.Add(number, device);
                                            }
                                        }
                                        else if (dev.GetType() == typeof(TTLocalMood))
                                        {
                                            // Local moods skip sets that refer to a dim group in
                                            // that way. Every other set fills the first of the ten
                                            // outputs whose mFnc is still 0, and an eleventh set
                                            // is dropped without error.
                                            if ((!((par[1].Equals(IniStringTable.Strings.Get(8528))) & (par[2].Equals("13")))))
                                            {
                                                TTFncSet item = ReadTTFncSet(par);
                                                for (int x = 0; x < 10; x++)
                                                    if (((TTLocalMood)dev).mOutput[x].mFnc == 0)
                                                    {
                                                        ((TTLocalMood)dev).mOutput[x] = item;
                                                        break;
                                                    }
                                            }
                                        }
                                        else if (dev.GetType() == typeof(TTGeneralMood))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTGeneralMood mood = (TTGeneralMood)dev;
                                            // A general mood stores a "Short_up" set, or any set
                                            // with function 1, through SetRlvl. A set named by
                                            // string table entry 8528, or with function 2, goes
                                            // through SetDlvl. All other sets fill the first free
                                            // of five extra slots, and further sets are dropped.
                                            if (par[1].Equals("Short_up") || item.mFnc == 1)
                                            {
                                                mood.SetRlvl(item.Load, item.Lvl, item.mCentrale);
                                            }
                                            else if (par[1].Equals(IniStringTable.Strings.Get(8528)) || item.mFnc == 2)
                                            {
                                                mood.SetDlvl(item.Load, item.Lvl, item.mCentrale);
                                            }
                                            else
                                            {
                                                for (int x = 0; x < 5; x++)
                                                    if (mood.GetExtFncs(x).mFnc == 0)
                                                    {
                                                        mood.SetExtFncs(x, item);
                                                        break;
                                                    }
                                            }
                                        }
                                        else if (dev.GetType() == typeof(TTRGBDimmer))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTRGBDimmer dim = (TTRGBDimmer)dev;
                                            // Field 1 picks the slot: "Short_up" or "r" for mRood,
                                            // "Extra_long" or "g" for mGroen, and anything else
                                            // for mBlauw.
                                            if (par[1].Equals("Short_up") || par[1].Equals("r"))
                                            {
                                                dim.mRood = item;
                                            }
                                            else if (par[1].Equals("Extra_long") || par[1].Equals("g"))
                                            {
                                                dim.mGroen = item;
                                            }
                                            else
                                            {
                                                dim.mBlauw = item;
                                            }

                                        }
                                        else if (dev.GetType() == typeof(TTTransFnc))
                                        {
                                            // Transition and timed functions have a single output,
                                            // so a later set replaces an earlier one.
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTTransFnc mood = (TTTransFnc)dev;
                                            mood.mOutput = item;
                                        }
                                        else if (dev.GetType() == typeof(TTTimedFnc))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTTimedFnc mood = (TTTimedFnc)dev;
                                            mood.mOutput = item;
                                        }
                                        else if (dev is TTMotionDetector)
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTMotionDetector mood = (TTMotionDetector)dev;
                                            // Field 1 picks the slot: "Extra_long" or "c" for
                                            // ExtraCondition, "Short_down" or "l" for
                                            // LightCondition, and anything else for Output.
                                            if (par[1].Equals("Extra_long") || par[1].Equals("c"))
                                            {
                                                mood.ExtraCondition = item;
                                            }
                                            else if (par[1].Equals("Short_down") || par[1].Equals("l"))
                                            {
                                                mood.LightCondition = item;
                                            }
                                            else
                                            {
                                                mood.Output = item;
                                            }

                                        }
                                        else if (dev.GetType() == typeof(TTIfElseFnc))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTIfElseFnc mood = (TTIfElseFnc)dev;
                                            // Field 1 picks the part: "IF" or "i" for mCondition,
                                            // "THEN" or "t" for mContrue, and anything else for
                                            // mConfalse.
                                            if (par[1].Equals("IF") || par[1].Equals("i"))
                                            {
                                                mood.mCondition = item;
                                            }
                                            else if (par[1].Equals("THEN") || par[1].Equals("t"))
                                            {
                                                mood.mContrue = item;
                                            }
                                            else
                                            {
                                                mood.mConfalse = item;
                                            }
                                        }
                                        else if (dev.GetType() == typeof(TTCondition))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTCondition mood = (TTCondition)dev;
                                            // Fills the first of five outputs whose mFnc is 0; any
                                            // later set is dropped without error.
                                            for (int x = 0; x < 5; x++)
                                                if (mood.GetOutput(x).mFnc == 0)
                                                {
                                                    mood.SetOutput(x, item);
                                                    break;
                                                }
                                        }
                                        else if (dev.GetType() == typeof(TTProcesFnc))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTProcesFnc mood = (TTProcesFnc)dev;
                                            // "Extra_long" or "c" goes to mChk, and every other
                                            // set replaces mOutp.
                                            if (par[1].Equals("Extra_long") || par[1].Equals("c"))
                                            {
                                                mood.mChk = item;
                                            }
                                            else
                                            {
                                                mood.mOutp = item;
                                            }
                                        }
                                        else if (dev.GetType() == typeof(TTFanFnc))
                                        {
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTFanFnc mood = (TTFanFnc)dev;
                                            // "Short_down" or "l" goes to mOutplight, and every
                                            // other set replaces mOutpfan.
                                            if (par[1].Equals("Short_down") || par[1].Equals("l"))
                                            {
                                                mood.mOutplight = item;
                                            }
                                            else
                                            {
                                                mood.mOutpfan = item;
                                            }
                                        }
                                        else if (dev is TTMultiSpeedFanBase) // Include Fancoil and Ventilation
                                        {
                                            // Fan coils and ventilations index their sets by the
                                            // number in field 1, and a repeated number makes Add
                                            // throw. The third pass reads the first entry of this
                                            // list to find the fan's interface.
                                            TTFncSet item = ReadTTFncSet(par);
                                            TTMultiSpeedFanBase fanCoil = (TTMultiSpeedFanBase)dev;
                                            int index = int.Parse(par[1]);
                                            fanCoil.FunctionSetList.Add(index, item);
                                        }
                                        else
                                        {
                                            // Any other device type makes the line count as
                                            // failed.
                                            throw new Exception();
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception();
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        success = true;
                    }
                }
                // Third pass: finds the objects again and applies the settings records, the
                // interface options and the sensor function sets.
                file.Close();
                file = OpenAndValidate(table);
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    string[] par = SplitRecord(line);
                    try
                    {
                        switch (par[0])
                        {
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1876):
                                {
                                    output = null;
                                    button = null;
                                    sensor = null;
                                    audZone = null;
                                    audSource = null;
                                    dev = null;
                                    fnc = null;
                                    // Same bus-address lookup as the second pass. No global marker
                                    // is needed, because this pass reads function sets only for
                                    // sensors.
                                    int kinda = Int32.Parse(par[1]);
                                    string omsch = par[2];
                                    int cent = Int32.Parse(par[3]);
                                    int aut = Int32.Parse(par[4]);
                                    int adr = Int32.Parse(par[5]);
                                    int visualAddr = -1;

                                    visualAddr = Int32.Parse(par[6]);

                                    BusAdres building = new BusAdres(cent, aut, adr);
                                    if (Interface.GetIOType(kinda) == Interface.INPUT)
                                    {
                                        inter = table.iinterfaces[building.GetHashCode()];
                                    }
                                    else if (Interface.GetIOType(kinda) == Interface.OUTPUT)
                                    {
                                        inter = table.ointerfaces[building.GetHashCode()];
                                    }
                                    break;
                                }
                            case string recordTag when recordTag == IniStringTable.Strings.Get(32450):
                                {
                                    dev = null;
                                    fnc = null;
                                    // As in the second pass, a function record without a current
                                    // interface aborts the load.
                                    if (inter == null)
                                    {
                                        file.Close();
                                        return null;
                                    }
                                    int func = Int32.Parse(par[1]);
                                    int type = Int32.Parse(par[2]);
                                    int visAdd = Int32.Parse(par[3]);
                                    string omsch = par[4];
                                    // Every current reference is cleared before the type is
                                    // resolved, so only this record's object receives the settings
                                    // that follow.
                                    button = null;
                                    sensor = null;
                                    audZone = null;
                                    audSource = null;
                                    output = null;

                                    switch (type)
                                    {
                                        case 103:
                                            fnc = inter.mMotors[func];
                                            break;
                                        case 1:
                                            output = inter.mRelays[func];
                                            break;
                                        case 2:
                                            output = inter.mDimmers[func];
                                            break;
                                        case 52:
                                            button = ((InputInterface)inter).GetButtonAtIndex(func);
                                            break;
                                        case 31:
                                            {
                                                if (inter is AlbeNorInterface)
                                                {
                                                    if (((AlbeNorInterface)inter).OldAudioZoneStart != -1 && ((AlbeNorInterface)inter).OldAudioZoneStart < 256 &&
                                                        (visAdd > 256))
                                                    {
                                                        visAdd = visAdd & 255;
                                                    }
                                                }
                                                else if (inter is IRSoftInterface)
                                                {
                                                    if (((IRSoftInterface)inter).OldAudioZoneStart != -1 && ((IRSoftInterface)inter).OldAudioZoneStart < 256 &&
                                                        (visAdd > 256))
                                                    {
                                                        visAdd = visAdd & 255;
                                                    }
                                                }
                                                audZone = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)inter.Address.CentralUnit, visAdd)];
                                                break;
                                            }
                                        case 119:
                                            {
                                                if (((AlbeNorInterface)inter).OldAudioSourceStart != -1 && ((AlbeNorInterface)inter).OldAudioSourceStart < 256)
                                                    if (visAdd > 256)
                                                        visAdd = visAdd & 255;

                                                audSource = table.Audsources[TTAudioSource.GenerateLookUpKey((byte)inter.Address.CentralUnit, visAdd)];
                                                break;
                                            }
                                        case 20:
                                            {
                                                // Same sensor key as in the second pass: (central <<
                                                // 12) | (visAdd & 4095).
                                                sensor = table.sensors[(inter.Address.CentralUnit << 12) | (visAdd & 4095)];
                                                break;
                                            }
                                        case 61:
                                            button = ((InputInterface)inter).GetButtonAtIndex(func);
                                            break;
                                        case 16:
                                        case 18:
                                        case 30:
                                        case 51:
                                        case 129:
                                        case 215:
                                            break;
                                        default:
                                            {
                                                file.Close();
                                                return null;
                                            }
                                    }
                                    break;
                                }
                            // Finds the standalone function whose settings record follows.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(1858):
                                {
                                    inter = null;
                                    output = null;
                                    button = null;
                                    sensor = null;
                                    audZone = null;
                                    audSource = null;
                                    fnc = null;
                                    dev = null;
                                    int kind = Int32.Parse(par[1]);
                                    int visAdd = Int32.Parse(par[2]);
                                    string omsch = par[3];
                                    switch (kind)
                                    {
                                        case 21:
                                            fnc = table.mEnergyManagement;
                                            break;
                                        case 8:
                                            // For local moods nr keeps the number, so a dimmable
                                            // mood can copy its room and icon to the dim group
                                            // with the same number.
                                            nr = visAdd;
                                            dev = table.GetFunctionWithNumber((Functions)kind, visAdd);
                                            break;
                                        case 19:
                                            {
                                                // A ventilation is linked to the output interface
                                                // that owns the relay of its first function set, but
                                                // only when that interface is a
                                                // Ventilation_Interface. dev is assigned first, so
                                                // the settings record still reaches the ventilation
                                                // even if reading the first set fails. Registering
                                                // the same number twice in mFans throws.
                                                dev = table.ventfncs[visAdd];
                                                TTFncSet firstSet = ((TTVentilation)dev).FunctionSetList.Values[0];
                                                OutputInterface fanInterface = table.GetInterfaceFromRelay(firstSet.Load, firstSet.mCentrale);
                                                if (fanInterface != null && fanInterface.Kind == Interfaces.Ventilation_Interface)
                                                    fanInterface.mFans.Add(visAdd, (TTVentilation)dev);
                                                break;
                                            }
                                        case 22:
                                            {
                                                // Fan coils are linked the same way, but only to an
                                                // interface whose kind is FanCoil_Interface.
                                                dev = table.fanCoilFunctions[visAdd];
                                                TTFncSet firstSet = ((TTFanCoil)dev).FunctionSetList.Values[0];
                                                OutputInterface fanInterface = table.GetInterfaceFromRelay(firstSet.Load, firstSet.mCentrale);
                                                if (fanInterface != null && fanInterface.Kind == Interfaces.FanCoil_Interface)
                                                    fanInterface.mFans.Add(visAdd, (TTFanCoil)dev);
                                                break;
                                            }
                                        default:
                                            {
                                                TTDevice dev2 = table.GetFunctionWithNumber((Functions)kind, visAdd);
                                                if (dev2 is INbtSerializable)
                                                {
                                                    fnc = (INbtSerializable)dev2;
                                                }
                                                else
                                                {
                                                    dev = dev2;
                                                }
                                                break;
                                            }
                                    }
                                    break;
                                }
                            // Settings records use either of two tags (string table entries 32442
                            // and 8594). They go to the first current object in the order sensor,
                            // audio zone, audio source, fnc, dev, interface. With none current,
                            // the file is closed and the load returns null.
                            case string recordTag when recordTag == IniStringTable.Strings.Get(32442) || recordTag == IniStringTable.Strings.Get(8594):
                                if (sensor != null)
                                {
                                    // The sensor type set in the first pass decides the field
                                    // layout. Types 2 to 5 and 103 have no settings, and unlisted
                                    // types leave the sensor unchanged.
                                    int type1 = sensor.GetSensType();
                                    switch (type1)
                                    {
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                        case 103:
                                            break;
                                        case 1:
                                        case 105:
                                            // Types 1 and 105 carry two functions. When field 1 is
                                            // 20, both take field 2, so "20;35" gives 35 and 35;
                                            // otherwise "12;35" gives 12 and 35.
                                            if (Int32.Parse(par[1]) == 20)
                                                sensor.SetFnc(0, Int32.Parse(par[2]));
                                            else
                                                sensor.SetFnc(0, Int32.Parse(par[1]));
                                            sensor.SetFnc(1, Int32.Parse(par[2]));
                                            // A function of 56 or 57 has its three loads set to
                                            // -1. The | operator on the two bools evaluates both
                                            // comparisons but gives the same result as ||.
                                            for (int x = 0; x < 2; x++)
                                                if ((sensor.GetFnc(x) == 56) | (sensor.GetFnc(x) == 57))
                                                {
                                                    sensor.SetLd1(x, -1);
                                                    sensor.SetLd2(x, -1);
                                                    sensor.SetLd3(x, -1);
                                                }

                                            // The cast keeps the low eight bits in the default
                                            // unchecked context, so 300 would become 44. Field 4,
                                            // the maximum temperature, is optional.
                                            sensor.SetCompensationByte((byte)Int32.Parse(par[3]));
                                            if (par.Length <= 4)
                                                break;
                                            sensor.SetSensMaxTemp(Int16.Parse(par[4]));
                                            break;
                                        case 7:
                                        case 102:
                                            // Minimum and maximum use the invariant culture, so
                                            // "12.5" is read the same way whatever the machine's
                                            // regional settings.
                                            sensor.mSignalType = Int32.Parse(par[1]);
                                            sensor.mDecimals = Int32.Parse(par[2]);
                                            sensor.mUnit = par[3];
                                            sensor.mMinimum = Single.Parse(par[4], System.Globalization.CultureInfo.InvariantCulture);
                                            sensor.mMaximum = Single.Parse(par[5], System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                        case 8:
                                        case 9:
                                            // Pulse-counting types read seven fixed fields, from
                                            // pulses per total unit up to the time base; a shorter
                                            // line throws after the fields it could set.
                                            sensor.PulseCountPerTotalUnit = Int32.Parse(par[1]);
                                            sensor.mDecimals = Int32.Parse(par[2]);
                                            sensor.mUnit = par[3];
                                            sensor.mRTUnit = par[4];
                                            sensor.ShowRealTime = Boolean.Parse(par[5]);
                                            sensor.RTUnitsPerTotalUnit = Int32.Parse(par[6]);
                                            sensor.TimeBase = Int32.Parse(par[7]);
                                            break;
                                        case 6:
                                            sensor.mSystemNr = Int32.Parse(par[1]);
                                            sensor.mExternalZoneNr = Int32.Parse(par[2]);
                                            break;
                                        case 104:
                                            // Type 104 needs fields 1 to 8. The auto mode and step
                                            // size are read only when the line is longer than nine
                                            // fields.
                                            sensor.mSystemNr = Int32.Parse(par[1]);
                                            sensor.mExternalZoneNr = Int32.Parse(par[2]);
                                            sensor.SpeedCount = Int32.Parse(par[3]);
                                            sensor.mExternalAutoSpeed = Boolean.Parse(par[4]);
                                            sensor.AllowHeating = Boolean.Parse(par[5]);
                                            sensor.AllowCooling = Boolean.Parse(par[6]);
                                            sensor.AllowVentilation = Boolean.Parse(par[7]);
                                            sensor.AllowDry = Boolean.Parse(par[8]);
                                            if (par.Length <= 9)
                                                break;
                                            sensor.mExternalAutoMode = Boolean.Parse(par[9]);
                                            sensor.StepSize = byte.Parse(par[10]);
                                            break;
                                        case 101:
                                        case 106:
                                            {
                                                // Types 101 and 106: when only the zone number is
                                                // present, the speed count defaults to 3. Longer
                                                // lines add, in order, the speed count, the four
                                                // allow flags with auto speed, the auto mode and
                                                // step size pair, and finally swing. Each group is
                                                // read only when the line reaches it.
                                                sensor.mExternalZoneNr = Int32.Parse(par[1]);
                                                if (par.Length > 2)
                                                {
                                                    sensor.SpeedCount = Int32.Parse(par[2]);
                                                    if (par.Length <= 3)
                                                        break;
                                                    sensor.mExternalAutoSpeed = Boolean.Parse(par[3]);
                                                    sensor.AllowHeating = Boolean.Parse(par[4]);
                                                    sensor.AllowCooling = Boolean.Parse(par[5]);
                                                    sensor.AllowVentilation = Boolean.Parse(par[6]);
                                                    sensor.AllowDry = Boolean.Parse(par[7]);
                                                    if (par.Length > 8)
                                                    {
                                                        sensor.mExternalAutoMode = Boolean.Parse(par[8]);
                                                        sensor.StepSize = byte.Parse(par[9]);
                                                    }
                                                    if (par.Length <= 10)
                                                        break;
                                                    sensor.HasSwing = Boolean.Parse(par[10]);
                                                }
                                                else
                                                {
                                                    sensor.SpeedCount = 3;
                                                }
                                                break;
                                            }
                                    }
                                }
                                else if (audZone != null)
                                {
                                    // Audio zone inputs come in two layouts, chosen by the line
                                    // length. With more than three fields per input (more than 12
                                    // for four inputs), input x reads source, enabled flag and
                                    // central from fields 1+3x to 3+3x. Otherwise it reads source
                                    // and flag from fields 1+2x and 2+2x, so input 2 uses fields 5
                                    // and 6.
                                    for (int len = audZone.mInputs.Length, x = 0; x < len; x++)
                                    {
                                        if (par.Length > (len * 3))
                                        {
                                            audZone.mInputs[x] = new TTAudZoneInput(Int32.Parse(par[1 + (x * 3)]),
                                                                                    Boolean.Parse(par[2 + (x * 3)]),
                                                                                    Int32.Parse(par[3 + (x * 3)]));
                                        }
                                        else
                                        {
                                            int func = Int32.Parse(par[1 + (x * 2)]);
                                            // In the short layout a disabled input becomes source
                                            // 0 on central -1. An enabled input takes the zone's
                                            // central unit, and a source above 256 is reduced to
                                            // its low eight bits under the same AlbeNorInterface
                                            // rule used for sources.
                                            if (!Boolean.Parse(par[1 + ((x * 2) + 1)]))
                                            {
                                                audZone.mInputs[x] = new TTAudZoneInput(0, false, -1);
                                            }
                                            else
                                            {
                                                if (inter is AlbeNorInterface && ((AlbeNorInterface)inter).OldAudioSourceStart != -1 && ((AlbeNorInterface)inter).OldAudioSourceStart < 256 &&
                                                    (func > 256))
                                                    func = func & 255;
                                                audZone.mInputs[x] = new TTAudZoneInput(func, true, audZone.Centrale);
                                            }
                                        }
                                    }
                                }
                                else if (audSource != null)
                                {
                                    // Sets ten preset names from fields 1 to 10; a shorter line
                                    // throws after setting the names it could.
                                    for (int x = 0; x < 10; x++)
                                        audSource.SetPresetName(x, par[x + 1]);
                                }
                                else if (fnc != null)
                                {
                                    fnc.ProcesLineFromNbt(line, 3, false);
                                }
                                else if (dev != null)
                                {
                                    if (dev.GetType() == typeof(TTLocalMood))
                                    {
                                        TTLocalMood mood = (TTLocalMood)dev;
                                        // Local moods read room and icon. For a dimmable mood, the
                                        // dim group whose number was kept in nr gets the same room
                                        // and icon, and a missing group throws before the delays
                                        // are read.
                                        mood.Room = (Int32.Parse(par[1]));
                                        mood.Icon = Int32.Parse(par[2]);
                                        if (mood.Dimmable)
                                        {
                                            TTDimGroup dimGroup = table.dimmerGroups[nr];
                                            dimGroup.Room = mood.Room;
                                            dimGroup.Icon = mood.Icon;
                                        }
                                        if (par.Length <= 3)
                                            break;
                                        // Delays start from a fresh array of ten and are filled
                                        // from field 3 on, so fields 3 to 5 fill mDelay[0] to
                                        // mDelay[2] and the rest stay 0. More than ten delays
                                        // throw after the first ten are set. A line without delay
                                        // fields keeps the old array.
                                        mood.mDelay = new int[10];
                                        for (int x = 3; x < par.Length; x++)
                                            mood.mDelay[x - 3] = Int32.Parse(par[x]);
                                    }
                                    else if (dev.GetType() == typeof(TTTimedFnc))
                                    {
                                        // Timed functions store room and icon only when the line
                                        // has more than two fields, which moves the delay from
                                        // field 1 to field 3. "tag;4;2;30" gives room 4, icon 2
                                        // and delay 30, while "tag;30" sets only the delay.
                                        int startInde = 1;
                                        if (par.Length > 2)
                                        {
                                            ((TTTimedFnc)dev).Room = (Int32.Parse(par[1]));
                                            ((TTTimedFnc)dev).Icon = Int32.Parse(par[2]);
                                            startInde = 3;

                                        }
                                        ((TTTimedFnc)dev).mDelay = (Int32.Parse(par[startInde]));
                                    }
                                    else if (dev is TTMotionDetector)
                                    {
                                        ((TTMotionDetector)dev).Delay = (Int32.Parse(par[1]));
                                        // Without an interface the writer ends the line after the
                                        // delay's separator.
                                        if (par.Length <= 2 || par[2].Length == 0)
                                            break;
                                        // The detector's interface address is built from the
                                        // fields starting at index 2.
                                        BusAdres building = new BusAdres(par, 2);
                                        ((TTMotionDetector)dev).InterfaceAddress = building;
                                    }
                                    else if (dev.GetType() == typeof(TTCondition))
                                    {
                                        ((TTCondition)dev).ReadSettings(par);
                                    }
                                    else if (dev.GetType() == typeof(TTProcesFnc))
                                    {
                                        // Fields 1 and 2 become the process function's settings 0
                                        // and 1.
                                        TTProcesFnc fun = (TTProcesFnc)dev;
                                        fun.SetSetting(0, Int32.Parse(par[1]));
                                        fun.SetSetting(1, Int32.Parse(par[2]));
                                    }
                                    else if (dev.GetType() == typeof(TTFanFnc))
                                    {
                                        TTFanFnc fun = (TTFanFnc)dev;
                                        fun.mSetting = Int32.Parse(par[1]);
                                        fun.mDelay = Int32.Parse(par[2]);
                                    }
                                    else if (dev.GetType() == typeof(TTVentilation))
                                    {
                                        // Ventilations put room and icon in fields 1 and 2, and
                                        // control type and speeds in fields 3 and 4; fan coils
                                        // below use the opposite order. Each value is cast to a
                                        // byte before it becomes the enum.
                                        TTVentilation ventilation = (TTVentilation)dev;
                                        ventilation.VentilationControlType = (FanControlType)(byte)Int32.Parse(par[3]);
                                        ventilation.SupportedFanSpeeds = (FanSupportedSpeeds)(byte)Int32.Parse(par[4]);
                                        ventilation.Room = Int32.Parse(par[1]);
                                        ventilation.Icon = Int32.Parse(par[2]);
                                    }
                                    else if (dev is TTFanCoil)
                                    {
                                        TTFanCoil fancoil = (TTFanCoil) dev;
                                        // Fan coils read control type and speeds first, then two
                                        // settings and four option flags, so a line needs at least
                                        // nine fields.
                                        fancoil.VentilationControlType = (FanControlType) (byte) Int32.Parse(par[1]);
                                        fancoil.SupportedFanSpeeds = (FanSupportedSpeeds) (byte) Int32.Parse(par[2]);
                                        fancoil.FanSetting1 = Int32.Parse(par[3]);
                                        fancoil.FanSetting2 = Int32.Parse(par[4]);
                                        fancoil.FanOption1 = Boolean.Parse(par[5]);
                                        fancoil.FanOption2 = Boolean.Parse(par[6]);
                                        fancoil.FanOption3 = Boolean.Parse(par[7]);
                                        fancoil.FanOption4 = Boolean.Parse(par[8]);
                                    }
                                    else if (dev.GetType() == typeof(TTMessage))
                                    {
                                        // Messages trim trailing spaces from both texts. For every
                                        // type other than 2, fields 3 up to the second-to-last are
                                        // interface numbers, each added once, and the last field
                                        // is the beep count. So "Hi;There;5;7;3" after the tag
                                        // adds interfaces 5 and 7 with 3 beeps.
                                        TTMessage mess = (TTMessage)dev;
                                        mess.SetText1(par[1].TrimEnd(' '));
                                        if (mess.mMessageType != 2)
                                        {
                                            mess.SetText2(par[2].TrimEnd(' '));
                                            for (int x = 3; x < (par.Length - 1); x++)
                                            {
                                                if (!mess.mInterfaces.ContainsKey(Int32.Parse(par[x])))
                                                    mess.mInterfaces.Add(Int32.Parse(par[x]), new LcdInfo(Int32.Parse(par[x]), true));
                                            }
                                            mess.SetBeeps(Int32.Parse(par[par.Length - 1]));
                                        }
                                        else
                                        {
                                            // Type 2 messages replace one resource key inside the
                                            // second text with another. Every non-empty field from
                                            // 3 on is added to mEMailAdressen.
                                            mess.SetText2(par[2].TrimEnd(' ').Replace("LID_MD_MSGEMAILADDRESS", "LID_MD_MSGEDITEMAILADDRESS"));
                                            for (int x = 3; x < par.Length; x++)
                                            {
                                                if (par[x] != "")
                                                    mess.mEMailAdressen.Add(par[x]);
                                            }
                                        }
                                    }
                                    else if (dev is TTScreenDevice)
                                    {
                                        // Screen devices only carry room and icon. A dev of any
                                        // other type ignores the settings record.
                                        TTScreenDevice device = (TTScreenDevice)dev;
                                        device.Room = Int32.Parse(par[1]);
                                        device.Icon = Int32.Parse(par[2]);
                                    }
                                }
                                else if (inter != null)
                                {
                                    // For interface settings, input interfaces parse the raw line
                                    // themselves and are told whether the first pass remapped any
                                    // audio zone address. Among output interfaces, only Outo_ISDN
                                    // is handled here.
                                    if (Interface.GetIOType(inter.GetKind()) == Interface.INPUT)
                                    {
                                        InputInterface inp = (InputInterface)inter;
                                        inp.ProcesLineFromNbt(line, 3, this.changedAudioZoneLoad);
                                    }
                                    else if (inter.Kind == Interfaces.Outo_ISDN)
                                    {
                                        OutputInterface outp = (OutputInterface)inter;
                                        // Field 1 is a bit mask, and bit x sets Option on dimmer
                                        // x. 17 (bits 0 and 4) sets dimmers 0 and 4 and clears the
                                        // other six.
                                        int numInt = Int32.Parse(par[1]);
                                        for (int x = 0; x < 8; x++)
                                        {

                                            bool isInt = false;
                                            if ((numInt & (1 << x)) != 0)
                                            {
                                                isInt = true;
                                            }
                                            outp.mDimmers[x].Option = isInt;
                                        }
                                        // With dimmers 0 and 4 both set, a Milieubox output
                                        // interface is created at the next autobus address. It
                                        // takes its relay numbers from GetNextOLatch and its eight
                                        // relay names from the dimmers. If that address is already
                                        // registered, Add throws and the line is skipped.
                                        if (outp.mDimmers[0].Option && outp.mDimmers[4].Option)
                                        {
                                            int[] rel =
                                                table.GetNextOLatch((int)Interfaces.Milieubox_Interface, inter.Address.CentralUnit);
                                            BusAdres builds =
                                                new BusAdres(inter.Address.CentralUnit, inter.Address.Autobus, inter.Address.AutobusAddress + 1);
                                            OutputInterface newOut = new OutputInterface(inter.Name, (int)Interfaces.Milieubox_Interface, builds, rel[0], rel[1], rel[2], rel[3]);
                                            table.ointerfaces.Add(builds.GetHashCode(), newOut);
                                            for (int x = 0; x < 8; x++)
                                            {
                                                TTDimmer d = inter.mDimmers[x];
                                                newOut.mRelays[x].Name = d.Name;
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Otherwise the interface at the next address, if
                                                // there is one, gets the dimmer options copied to
                                                // its relays; a missing interface is ignored by the
                                                // empty catch.
                                                BusAdres builds =
                                                    new BusAdres(inter.Address.CentralUnit, inter.Address.Autobus, inter.Address.AutobusAddress + 1);
                                                OutputInterface tmpOut = ((OutputInterface)table.ointerfaces[builds.GetHashCode()]);
                                                for (int x = 0; x < 8; x++)
                                                {
                                                    TTDimmer d = inter.mDimmers[x];
                                                    tmpOut.mRelays[x].Option = d.Option;
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // A settings record with nothing current aborts the load.
                                    file.Close();
                                    return null;
                                }
                                break;
                            case string recordTag when recordTag == IniStringTable.Strings.Get(8420):
                                if (sensor != null)
                                {
                                    ReadTTFncSet(par);
                                    // Sensor function sets: ReadFncSet builds a FncSet from the
                                    // fields against the table, and field 1 tells SetFunctionSet
                                    // which slot it fills. Function sets for other objects were
                                    // handled in the second pass, so they are skipped here.
                                    FncSet fnc2 = ReadFncSet(par, false, table);
                                    sensor.SetFunctionSet(fnc2, par[1], table);
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        success = true;
                    }
                }
                file.Close();
                // The result depends on the end record seen in the second pass. Skipped lines only
                // produce a warning box built from resource texts, and the table is still
                // returned.
                if (finished)
                {
                    if (success)
                    {
                        MessageBox.Show(messageResources.GetString("LID_MD_LOADFILESHOW2"),
                                                     "LID_MD_LOADFILESHOW1" + captionResources.GetString("T"));
                    }
                }
                else
                {
                    // Without the end record the filled table is discarded; the reader was already
                    // closed above.
                    return null;
                }
            }
            catch (Exception)
            {
                // Any failure outside the per-line handlers, such as the file not opening or not
                // validating, closes the current reader if there is one and returns null.
                if (file != null)
                {
                    file.Close();
                }
                return null;

            }
            // Returns the same instance that was passed in, now filled.
            return table;
        }
    }
}
