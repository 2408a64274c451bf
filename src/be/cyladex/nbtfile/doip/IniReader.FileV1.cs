/*
 * Turns the ';'-separated settings file into a DoipTable by reading it three times, each pass with
 * a fresh reader from OpenAndValidate. Pass one creates interfaces, channels, sensors, zones and
 * functions and stores them in the table's dictionaries under keys built from their numbers.
 * Passes two and three rebuild those same keys to find the objects again, then attach action lines
 * and option lines to them. Between lines the reader carries a current interface, output, button,
 * sensor or function, and each record code clears part of that state, so line order decides what
 * each action or option line belongs to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.irtable.irtable;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : be.cyladex.nbtbase.interfaces.IPassWordRequester
    {
        /// <summary>
        /// Reads the settings file in three passes over the same stream. Pass one builds
        /// interfaces, outputs, sensors, zones and functions. Pass two attaches action lines to
        /// buttons and functions. Pass three applies option lines and sensor action sets. Returns
        /// null when the file has no "001" line, when a line names an unknown type, or when a line
        /// shows up where no interface or function is current. Returns the filled table otherwise,
        /// and warns once if any line failed to parse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoipTable ReadFileV1(DoipTable table, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            // The dictionary is created and dropped right away, so it has no effect on the result.
            new Dictionary<short, TTAudioSource>();
            // Declared outside the outer try so that the outer catch can close whichever of the
            // three readers is open when an error escapes the per-line handlers, for example when
            // OpenAndValidate itself fails.
            StreamReader streamReader = null;
            // Set by any per-line parse failure in any pass. The failed line is skipped and the
            // message box is shown at the end.
            bool flag = false;
            try
            {
                // num counts the one-second waits. The loop ends as soon as the file exists, so a
                // file that is already present costs no wait at all.
                int num = 0;
                // Waits up to 30 seconds, one second per try, for the settings file to appear. If
                // it is still missing, OpenAndValidate is called anyway and its failure falls to
                // the outer catch, which returns null.
                while (!File.Exists(dataFolder + mNbtPath) && num < 30)
                {
                    num++;
                    Thread.Sleep(1000);
                }
                // Each of the three passes gets its own reader from OpenAndValidate with the same
                // table. Every pass closes its reader before the next one is opened, so only one
                // reader is open at a time.
                streamReader = OpenAndValidate(table);
                // The position is read but never used afterwards.
                long position = streamReader.BaseStream.Position;
                // The parser state (current interface, output, button, sensor and function) is
                // carried from line to line. A "017" line belongs to the last "013" interface, and
                // a "051" line opens a new function context.
                Interface @interface = null;
                TTOutput ttoutput = null;
                TTButton ttbutton = null;
                TTGlobalVar ttglobalVar = null;
                TTSensor ttsensor = null;
                // ttfunction is declared as object because it holds whichever function class the
                // last "051" line made. Later code tells the classes apart with exact GetType
                // comparisons and casts, not through a shared base type.
                object ttfunction = null;
                // Marks that the file contains the "001" line. Without it the whole read is
                // rejected after pass three.
                bool flag2 = false;
                // interfaceNbr is field 1 of the last "017" line, the channel index on the current
                // interface. It keys mMotors, mRelays, mDimmers and the audio zone map, and it
                // picks buttons through GetButtonAtIndex, so the same index must serve in all
                // three passes.
                int interfaceNbr = 0;
                while (!streamReader.EndOfStream)
                {
                    // Every line is split on ';' with field 0 as the record code. An index or
                    // format error inside the try only marks flag and skips that one line.
                    string[] items = streamReader.ReadLine().Split(';');
                    // The try wraps one line only. A failure part-way through a case keeps every
                    // context variable that the case had already changed. For example, a "013"
                    // line that fails on its bus fields has already cleared output, button, sensor
                    // and function, but it leaves the older @interface current, so the "017" lines
                    // after it attach to that older interface.
                    try
                    {
                        // Codes with no case here, action lines among them, are skipped in this
                        // pass. Action lines are handled in passes two and three, once every
                        // target object exists.
                        switch (items[0])
                        {
                            case "001":
                                // Only the marker is set; the line's other fields are read in no
                                // pass.
                                flag2 = true;
                                break;
                            // The "005" line carries the global settings at fixed field positions.
                            // Fields 1 to 25 are required, the rest are optional, and the line may
                            // be followed by '-' lines that belong to it.
                            case "005":
                                {
                                    // A new TTGlobalVar is built for each "005" line, so when a
                                    // file holds more than one, the last one that parses
                                    // completely is the one left in table.glbVar.
                                    ttglobalVar = new TTGlobalVar();
                                    int heatingvalue = 0;
                                    // TryParse leaves 0 on bad input, so an unreadable heating
                                    // code falls through to the Default entry below, not to an
                                    // exception.
                                    int.TryParse(items[1], out heatingvalue);
                                    ttglobalVar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault((HeatingSystemType ovt) => ovt.Value == heatingvalue);
                                    if (ttglobalVar.verwarming == null)
                                    {
                                        // FirstOrDefault returns null instead of throwing. When no
                                        // entry has the code and none is marked IsDefault,
                                        // verwarming stays null and the line carries on. For
                                        // example, code 7 with no entry of Value 7 takes the
                                        // IsDefault entry.
                                        ttglobalVar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault((HeatingSystemType ovt) => ovt.IsDefault);
                                    }
                                    int coolingvalue = 0;
                                    // Field 2, the cooling code, follows the same rule as heating:
                                    // TryParse, a match on Value, then a fall back to the
                                    // IsDefault entry.
                                    int.TryParse(items[2], out coolingvalue);
                                    ttglobalVar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault((CoolingSystemType odt) => odt.Value == coolingvalue);
                                    if (ttglobalVar.koeling == null)
                                    {
                                        ttglobalVar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault((CoolingSystemType odt) => odt.IsDefault);
                                    }

                                    // Stored values are in half-units. A file value of 3 becomes
                                    // 1.5.
                                    ttglobalVar.SetAnalogDelta((float)(float.Parse(items[3]) / 2.0));
                                    // float.Parse uses the current culture, so the decimal
                                    // separator in fields 3 to 5 must match the machine's
                                    // settings. A value it cannot read throws and drops the whole
                                    // "005" line. Field 4 is halved like field 3, so 5 becomes
                                    // 2.5.
                                    ttglobalVar.SetDeltaTemp((float)(float.Parse(items[4]) / 2.0));
                                    // The frost value is stored offset by 80 and halved. A file
                                    // value of 90 gives (90 - 80) / 2 = 5.
                                    ttglobalVar.SetVriesTemp((float)((float.Parse(items[5]) - 80.0) / 2.0));
                                    // From here on int.Parse is used, so, unlike the heating and
                                    // cooling codes, a non-numeric field throws. The table then
                                    // keeps its earlier glbVar, because the assignment at the end
                                    // of the case is never reached.
                                    ttglobalVar.hysHum = int.Parse(items[6]);
                                    ttglobalVar.hysLux = int.Parse(items[7]);
                                    ttglobalVar.outpWait = int.Parse(items[8]);
                                    ttglobalVar.dlaLong = int.Parse(items[9]);
                                    ttglobalVar.fadeIn = int.Parse(items[10]);
                                    ttglobalVar.fadeOut = int.Parse(items[11]);
                                    // Fields 12 to 18 fill workdays[0..6], one per day.
                                    for (int dayIndex = 12; dayIndex <= 18; dayIndex++)
                                    {
                                        // The loop writes workdays[0] to workdays[6], so field 12
                                        // is the first day and field 18 the seventh. A line
                                        // shorter than 19 fields throws here.
                                        ttglobalVar.workdays[dayIndex - 12] = int.Parse(items[dayIndex]);
                                    }
                                    // Fields 19 to 25 are read with no length check, so a "005"
                                    // line needs at least 26 fields, indices 0 to 25, to be stored
                                    // at all.
                                    ttglobalVar.autoZomertijd = int.Parse(items[19]);
                                    // The name and address texts in fields 20 to 25 are stored
                                    // exactly as read, with no trimming or parsing.
                                    ttglobalVar.nameKl = items[20];
                                    ttglobalVar.nameIns = items[21];
                                    ttglobalVar.adres1Kl = items[22];
                                    ttglobalVar.adres2Kl = items[23];
                                    ttglobalVar.adres1Ins = items[24];
                                    ttglobalVar.adres2Ins = items[25];
                                    // Later fields are optional, so older files with fewer fields
                                    // still load. Each block needs its field count.
                                    if (items.Length > 26)
                                    {
                                        // Field 26 must hold at least six single-digit characters.
                                        // A shorter or non-digit value throws and drops the whole
                                        // "005" line.
                                        ttglobalVar.TeltoNummer[0] = int.Parse(items[26].Substring(0, 1));
                                        ttglobalVar.TeltoNummer[1] = int.Parse(items[26].Substring(1, 1));
                                        ttglobalVar.TeltoNummer[2] = int.Parse(items[26].Substring(2, 1));
                                        ttglobalVar.TeltoNummer[3] = int.Parse(items[26].Substring(3, 1));
                                        ttglobalVar.TeltoNummer[4] = int.Parse(items[26].Substring(4, 1));
                                        ttglobalVar.TeltoNummer[5] = int.Parse(items[26].Substring(5, 1));
                                    }
                                    // Field 27 alone satisfies this test, so a 28-field line sets
                                    // mNoactiondla and skips the block below.
                                    if (items.Length > 27)
                                    {
                                        ttglobalVar.service.mNoactiondla = int.Parse(items[27]);
                                    }
                                    if (items.Length > 28)
                                    {
                                        // Checking only Length > 28 means fields 29 and 30 must
                                        // also exist. Otherwise the index error drops the line.
                                        ttglobalVar.PcTime = bool.Parse(items[28]);
                                        ttglobalVar.setTimeZone(items[29]);
                                        ttglobalVar.BlinkOnError = bool.Parse(items[30]);
                                    }
                                    // Peek 45 is the '-' character. Each following line starting
                                    // with it is an action set for the global variables. The code
                                    // in field 1 chooses the alarm set; any other code sets the
                                    // start output.
                                    while (streamReader.Peek() == 45)
                                    {
                                        // The '-' line is read and split here, inside the "005"
                                        // case, so the main loop never sees it. The loop stops at
                                        // the first line that does not start with '-', and Peek
                                        // returning -1 at the end of the stream also ends it.
                                        string[] items2 = streamReader.ReadLine().Split(';');
                                        // Field 1 is compared as text, so only the exact string
                                        // "06" goes to the alarm set. "6" or " 06" goes to
                                        // outpStart instead.
                                        if (items2[1].Equals("06"))
                                        {
                                            // With several alarm lines, or several other lines,
                                            // each assignment replaces the previous one, so the
                                            // last line of each kind is kept.
                                            ttglobalVar.service.mAlarm = ReadTTFncSet(items2);
                                        }
                                        else
                                        {
                                            ttglobalVar.outpStart = ReadTTFncSet(items2);
                                        }
                                    }
                                    // The table gets the global variables only after all their
                                    // subordinate lines are read. A failure part-way leaves the
                                    // previous glbVar in place.
                                    table.glbVar = ttglobalVar;
                                    break;
                                }
                            // Each "009" line adds one palette colour. Field 1 is its index, and
                            // fields 2 to 4 are its red, green and blue parts.
                            case "009":
                                {
                                    // Index 0 starts a new palette, so a reload does not append to
                                    // old colours. The "009" lines rely on glbVar already set by
                                    // an earlier "005".
                                    if (int.Parse(items[1]) == 0)
                                    {
                                        table.glbVar.mColors.Clear();
                                    }
                                    // Color.FromArgb throws for any part outside 0 to 255, so a
                                    // colour such as 256;0;0 drops this line and the palette just
                                    // lacks that entry.
                                    Color color = Color.FromArgb(int.Parse(items[2]), int.Parse(items[3]), int.Parse(items[4]));
                                    // Colours are appended, so a colour's place in mColors is its
                                    // position in the file since the last index-0 line. The index
                                    // in field 1 is not used as a position: lines with indices 0,
                                    // 5 and 2 end up at positions 0, 1 and 2.
                                    table.glbVar.mColors.Add(color);
                                    break;
                                }
                            case "013":
                                {
                                    // A new interface line ends any output, button, sensor or
                                    // function context from the lines before.
                                    ttoutput = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    ttfunction = null;
                                    // Interface fields are: 1 type, 2 name, 3 central unit, 4 bus,
                                    // 5 address on that bus, then the optional latch fields from 6
                                    // on.
                                    int type = int.Parse(items[1]);
                                    string text = items[2];
                                    int centralUnit = int.Parse(items[3]);
                                    int autobus = int.Parse(items[4]);
                                    int autobusAddress = int.Parse(items[5]);
                                    // All latch values default to 0, and a six-field line passes
                                    // exactly these zeros on.
                                    int latchCount = 0;
                                    int latch1 = 0;
                                    int latch3 = 0;
                                    int latch2 = 0;
                                    int latch4 = 0;
                                    // Latch fields are optional. With one field, latchCount also
                                    // becomes latch1 to latch3. With four or five fields, each
                                    // latch is read separately. With 7 or 8 fields, the index
                                    // error drops the line.
                                    if (items.Length > 6)
                                    {
                                        // The chained assignment sets latch1 from field 6 as well.
                                        // In the long form field 7 then replaces it, so field 6
                                        // stays only as latchCount, which the output branch below
                                        // uses for its group start.
                                        latchCount = (latch1 = int.Parse(items[6]));
                                        if (items.Length > 7)
                                        {
                                            latch1 = int.Parse(items[7]);

                                            latch2 = int.Parse(items[8]);
                                            latch3 = int.Parse(items[9]);
                                            if (items.Length > 10)
                                            {
                                                // latch4 stays 0 when the long form has exactly ten
                                                // fields.
                                                latch4 = int.Parse(items[10]);
                                            }
                                        }
                                        else
                                        {
                                            latch1 = latchCount;
                                            latch2 = latchCount;
                                            latch3 = latchCount;
                                            latch4 = 0;
                                        }
                                    }
                                    // The hash of this bus address is the dictionary key in all
                                    // three passes. Passes two and three rebuild a BusAdres from
                                    // fields 3 to 5 of the same line to find the interface again.
                                    BusAdres busAddress = new BusAdres(centralUnit, autobus, autobusAddress);
                                    // A type that GetIOType reports as neither input nor output
                                    // creates nothing and leaves @interface as it was, so the
                                    // "017" lines that follow attach to that earlier interface.
                                    if (Interface.GetIOType(type) == Interface.INPUT)
                                    {
                                        // Input interfaces get the four latch values as read, and
                                        // the last argument to CreateInterface is 0 on every line.
                                        @interface = InputInterface.CreateInterface(text, type, busAddress, latch1, latch2, latch3, latch4, 0);

                                        // Interfaces are keyed by the bus address hash. A second
                                        // line with the same address throws on Add, and only that
                                        // line is lost.
                                        table.iinterfaces.Add(busAddress.GetHashCode(), (InputInterface)@interface);
                                    }
                                    else if (Interface.GetIOType(type) == Interface.OUTPUT)
                                    {
                                        // Only the start of the group this type belongs to is set;
                                        // the other three starts are passed as 0. For output
                                        // interfaces latch1 to latch4 are not passed on.
                                        int group4Start = 0;
                                        int group2Start = 0;
                                        int group3Start = 0;
                                        int group5Start = 0;
                                        // A throwaway interface at a fixed address only asks for
                                        // the group of this type.
                                        int group = new OutputInterface("?N", type, new BusAdres(1, 1, 1), 1, 1, 1, 1).GetGroup();
                                        // A group outside 2 to 5 matches no case, and every start
                                        // stays 0.
                                        switch (group)
                                        {
                                            case 2:
                                                // Start numbers grow with channels per latch. For
                                                // group 2 with latchCount 3, the start is 3 * 8 + 1
                                                // = 25. Group 4 uses 4 per latch and group 5 uses 2.
                                                group2Start = latchCount * 8 + 1;
                                                break;
                                            case 3:
                                                // Group 3 counts eight channels per latch, like
                                                // group 2: latchCount 2 gives 2 * 8 + 1 = 17.
                                                group3Start = latchCount * 8 + 1;
                                                break;
                                            case 4:
                                                // With latchCount 3, group 4 starts at 3 * 4 + 1 =
                                                // 13 and group 5 would start at 3 * 2 + 1 = 7.
                                                group4Start = latchCount * 4 + 1;
                                                break;
                                            case 5:
                                                group5Start = latchCount * 2 + 1;
                                                break;
                                        }
                                        @interface = new OutputInterface(text, type, busAddress, group2Start, group3Start, group4Start, group5Start);
                                        // Output interfaces are keyed the same way but in their
                                        // own dictionary, so an input and an output interface at
                                        // one bus address do not clash.
                                        table.ointerfaces.Add(busAddress.GetHashCode(), (OutputInterface)@interface);
                                    }
                                    break;
                                }
                            case "017":
                                {
                                    // Any channel line ends the function context. Output, button
                                    // and sensor are cleared only by the channel types that
                                    // replace them, and types 30, 51 and 215 leave all three as
                                    // they were.
                                    ttfunction = null;
                                    // An output or input line with no interface before it makes
                                    // the file invalid, and the read is aborted.
                                    if (@interface == null)
                                    {
                                        streamReader.Close();
                                        return null;
                                    }
                                    // Channel fields are: 1 index on the interface, 2 channel
                                    // type, 3 number, 4 name. The fields from 5 on depend on the
                                    // type chosen below.
                                    interfaceNbr = int.Parse(items[1]);
                                    int type = int.Parse(items[2]);
                                    int number = int.Parse(items[3]);
                                    string text = items[4];
                                    switch (type)
                                    {
                                        // Motor channels read five more fields: two motor
                                        // settings, then parameter, delay and updown, from fields
                                        // 5 to 9.
                                        case 103:
                                            {
                                                int motorSetting1 = int.Parse(items[5]);
                                                int motorSetting2 = int.Parse(items[6]);
                                                int parameter = int.Parse(items[7]);
                                                int delay = int.Parse(items[8]);
                                                int updown = int.Parse(items[9]);
                                                // The first motor line fixes the offset between file
                                                // number and channel index. Later motors get offset
                                                // + index, so only the first number counts.
                                                if (@interface.mMotStart == -1)
                                                {
                                                    @interface.mMotStart = number - interfaceNbr;
                                                }
                                                // A motor becomes the current output and ends any
                                                // button or sensor context.
                                                ttbutton = null;
                                                ttsensor = null;
                                                // The channel number given to the motor is mMotStart
                                                // plus the index. If the first motor has number 10
                                                // at index 2, the offset is 8, and a later motor at
                                                // index 5 gets 13 whatever number its own line
                                                // carries.
                                                ttoutput = TTMotor.CreateTTMotor((Interfaces)@interface.GetKind(), text, parameter, delay, (byte)@interface.Address.CentralUnit, (short)(@interface.mMotStart + interfaceNbr), updown, motorSetting1, motorSetting2);
                                                // Entries with this literal name are built but not
                                                // registered on the interface.
                                                if (!text.Equals("1NU Page 2"))
                                                {
                                                    // Re-registering an index replaces the entry rather
                                                    // than throwing on a duplicate.
                                                    if (@interface.mMotors.ContainsKey(interfaceNbr))
                                                    {
                                                        @interface.mMotors[interfaceNbr] = (TTMotor)ttoutput;
                                                    }
                                                    else
                                                    {
                                                        @interface.mMotors.Add(interfaceNbr, (TTMotor)ttoutput);
                                                    }
                                                }
                                                break;
                                            }
                                        case 1:
                                            {
                                                // Relays and dimmers read three more fields,
                                                // parameter, delay and updown, from fields 5 to 7.
                                                int parameter = int.Parse(items[5]);
                                                int delay = int.Parse(items[6]);
                                                int updown = int.Parse(items[7]);
                                                if (@interface.mRelStart == -1)
                                                {
                                                    // Relays keep an offset of their own. It is set by
                                                    // the first relay line of this interface and does
                                                    // not depend on the motor or dimmer offsets.
                                                    @interface.mRelStart = number - interfaceNbr;
                                                }
                                                ttbutton = null;
                                                ttsensor = null;
                                                // Relay numbers follow the same rule as motors:
                                                // mRelStart plus the channel index, cast to short,
                                                // on the interface's central unit cast to byte.
                                                ttoutput = new TTRelay(text, parameter, delay, (byte)@interface.Address.CentralUnit, (short)(@interface.mRelStart + interfaceNbr), updown);
                                                if (!text.Equals("1NU Page 2"))
                                                {
                                                    if (@interface.mRelays.ContainsKey(interfaceNbr))
                                                    {
                                                        @interface.mRelays[interfaceNbr] = (TTRelay)ttoutput;
                                                    }
                                                    else
                                                    {
                                                        @interface.mRelays.Add(interfaceNbr, (TTRelay)ttoutput);
                                                    }
                                                }
                                                break;
                                            }
                                        case 2:
                                            {
                                                int parameter = int.Parse(items[5]);
                                                int delay = int.Parse(items[6]);
                                                int updown = int.Parse(items[7]);
                                                if (@interface.mDimStart == -1)
                                                {
                                                    // Dimmers use mDimStart the same way, so with a
                                                    // first dimmer of number 40 at index 0, the dimmer
                                                    // at index 3 gets 43.
                                                    @interface.mDimStart = number - interfaceNbr;
                                                }
                                                ttbutton = null;
                                                ttsensor = null;
                                                ttoutput = new TTDimmer(text, parameter, delay, (byte)@interface.Address.CentralUnit, (short)(@interface.mDimStart + interfaceNbr), updown);
                                                if (!text.Equals("1NU Page 2"))
                                                {
                                                    if (@interface.mDimmers.ContainsKey(interfaceNbr))
                                                    {
                                                        @interface.mDimmers[interfaceNbr] = (TTDimmer)ttoutput;
                                                    }
                                                    else
                                                    {
                                                        @interface.mDimmers.Add(interfaceNbr, (TTDimmer)ttoutput);
                                                    }
                                                }
                                                break;
                                            }
                                        case 52:
                                            {
                                                // bool.Parse accepts only True or False, in any
                                                // letter case and with surrounding spaces. A 0 or 1
                                                // in fields 5 to 8 throws and drops the line before
                                                // any button property is set.
                                                bool enableButton = bool.Parse(items[5]);
                                                bool enableRemote = bool.Parse(items[6]);
                                                bool isBistable = bool.Parse(items[7]);
                                                bool invert = bool.Parse(items[8]);
                                                string engrTop = items[9];
                                                string engrBot = items[10];
                                                // ttoutput and ttsensor are cleared before the
                                                // lookup, so even an index with no button ends the
                                                // previous output or sensor context.
                                                ttoutput = null;
                                                ttsensor = null;
                                                // Buttons are not created here. An index the
                                                // interface has no button for leaves ttbutton null,
                                                // and its action lines are ignored in pass two.
                                                ttbutton = ((InputInterface)@interface).GetButtonAtIndex(interfaceNbr);
                                                if (ttbutton == null)
                                                {
                                                    break;
                                                }
                                                // The channel name is stored as the button's
                                                // Comment, and fields 9 and 10 as its top and bottom
                                                // engravings.
                                                ttbutton.Comment = text;
                                                ttbutton.EngravingBottom = engrBot;
                                                ttbutton.EngravingTop = engrTop;
                                                ttbutton.EnableRemote = enableRemote;
                                                ttbutton.EnableButton = enableButton;
                                                ttbutton.Invert = invert;
                                                ttbutton.IsBistable = isBistable;
                                                break;
                                            }
                                        case 31:
                                            {
                                                ttoutput = null;
                                                ttbutton = null;
                                                ttsensor = null;
                                                // Field 5 is the new zone number and field 6 the
                                                // zone type. Field 3, the channel number, becomes
                                                // the zone's own number after the reduction below.
                                                int newNr = int.Parse(items[5]);
                                                int zoneType = int.Parse(items[6]);
                                                AudioZoneMatcher audioZoneMatcher = new AudioZoneMatcher();
                                                // oldNr stays 0 unless the number is reduced, and 0
                                                // means no room is moved to the new zone. The casts
                                                // to AlbeNorInterface and InputInterface below throw
                                                // for an interface of another class, which drops the
                                                // line.
                                                audioZoneMatcher.oldNr = 0;
                                                // A zone number above 256 on an interface whose old
                                                // zone start is below 256 is reduced to its low
                                                // byte. The old number is kept so rooms still
                                                // pointing at it can be moved to the new zone hash.
                                                if (((AlbeNorInterface)@interface).OldAudioZoneStart != -1 && ((AlbeNorInterface)@interface).OldAudioZoneStart < 256 && number > 256)
                                                {
                                                    audioZoneMatcher.oldNr = number;
                                                    // For example 300 becomes 300 & 255 = 44, while
                                                    // oldNr keeps 300 for the room match.
                                                    number &= 255;
                                                }
                                                TTAudioZone tTAudioZone = new TTAudioZone(newNr, zoneType, text, @interface.Address.CentralUnit, (short)number);
                                                // Rooms are moved before the zone is added to
                                                // table.audiozones, so they point at the new zone
                                                // hash even when that Add throws on a duplicate.
                                                if (audioZoneMatcher.oldNr > 0)
                                                {
                                                    // Only rooms already in the table passed in are
                                                    // checked, since this method adds none.
                                                    // audioZoneMatcher.MatchesAudioZone decides which
                                                    // rooms match, with oldNr set above.
                                                    foreach (Room room in table.rooms.Select(o => o.Value).Where(audioZoneMatcher.MatchesAudioZone))
                                                    {
                                                        room.SetAudioZone(tTAudioZone.GetHashCode());
                                                    }
                                                }
                                                // The zone hash must be unique in the table, or Add
                                                // throws and the rest of this line is skipped.
                                                table.audiozones.Add(tTAudioZone.GetHashCode(), tTAudioZone);
                                                // Both branches record the zone hash against its
                                                // channel index in mAudZones, and only the listed
                                                // audio kinds also get an IR table. The Kind test
                                                // needs the interface to be an InputInterface.
                                                switch (((InputInterface)@interface).Kind)
                                                {
                                                    case Interfaces.ZonAudio:
                                                    case Interfaces.AudioLPX250Source:
                                                    case Interfaces.WisaAudio:
                                                        {
                                                            InputInterface inputInterface = (InputInterface)@interface;
                                                            inputInterface.mAudZones.Add(tTAudioZone.GetHashCode(), interfaceNbr);
                                                            // Audio source kinds get an IR table when none is
                                                            // set yet, so one is never replaced.
                                                            if (inputInterface.mIRtable == null)
                                                            {
                                                                // The new IR table is built for the interface's own
                                                                // kind.
                                                                inputInterface.mIRtable = new SerialTable(inputInterface.GetKind());
                                                            }
                                                            break;
                                                        }
                                                    default:
                                                        @interface.mAudZones.Add(tTAudioZone.GetHashCode(), interfaceNbr);
                                                        break;
                                                }
                                                break;
                                            }
                                        case 20:
                                            {
                                                // Field 5 is the sensor type, applied with SetType
                                                // after the sensor is made.
                                                int sensorType = int.Parse(items[5]);
                                                // Only the low byte of the number is used. Pass two
                                                // and three look the sensor up with (CentralUnit <<
                                                // 12) | (number & 0xFF), so that key must match
                                                // GetHashCode here.
                                                ttsensor = new TTSensor(text, @interface.Address.CentralUnit, (short)(number & 0xFF));
                                                ttsensor.SetType(sensorType);
                                                int hashCode = ttsensor.GetHashCode();
                                                // Two sensors on one central unit whose numbers
                                                // share a low byte, such as 5 and 261, get the same
                                                // key. The second Add then throws before AddSensor
                                                // runs, and that sensor is not on the interface.
                                                table.sensors.Add(hashCode, ttsensor);
                                                ((InputInterface)@interface).AddSensor(ttsensor, interfaceNbr);
                                                break;
                                            }
                                        case 61:
                                            {
                                                // Fields 5 and 6 go to CreateButton in reverse
                                                // order: flag16 from field 5 is its last argument
                                                // and flag17 from field 6 the one before it.
                                                bool flag16 = bool.Parse(items[5]);
                                                bool flag17 = bool.Parse(items[6]);
                                                int zoneNumber = int.Parse(items[7]);
                                                string zoneName = items[8];
                                                ttoutput = null;
                                                ttsensor = null;
                                                // Unlike type 52, the button is created here, with
                                                // four empty TTFncSet objects. The long set is
                                                // replaced just below when the zone number is
                                                // positive.
                                                ttbutton = ((InputInterface)@interface).CreateButton(interfaceNbr, new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), text, "", "", false, true, flag17, flag16);
                                                // Zone numbers above 256 map to function 189 with
                                                // the low byte. Numbers from 1 to 256 use function
                                                // 61 directly, and 0 or less gets no long action.
                                                if (zoneNumber > 256)
                                                {
                                                    // For example zone 300 gives function 189 with load
                                                    // 300 & 255 = 44, while zone 12 gives function 61
                                                    // with load 12.
                                                    ttbutton.SetLFncSet(new TTFncSet(189, (short)(zoneNumber & 255), (byte)@interface.Address.CentralUnit, 0, 0, 0));
                                                }
                                                else if (zoneNumber > 0)
                                                {
                                                    ttbutton.SetLFncSet(new TTFncSet(61, (short)zoneNumber, (byte)@interface.Address.CentralUnit, 0, 0, 0));
                                                }
                                                // Zones are shared by number, so the first name read
                                                // for a number is kept.
                                                if (!table.seczones.ContainsKey(zoneNumber))
                                                {
                                                    // Zone 0 and negative numbers are entered too, even
                                                    // though their button gets no long action.
                                                    table.seczones.Add(zoneNumber, new SecZone(zoneName));
                                                }
                                                // AddInput runs last, so when any step above throws,
                                                // this call is skipped for the button.
                                                @interface.AddInput(interfaceNbr, ttbutton);
                                                break;
                                            }
                                        // These types are accepted and carry no data in this pass.
                                        // Any other type aborts the read.
                                        case 30:
                                        case 51:
                                        case 215:
                                            break;
                                        default:
                                            streamReader.Close();
                                            return null;
                                    }
                                    break;
                                }
                            case "051":
                                {
                                    // A function line ends the interface context. A later "017"
                                    // with no new "013" then aborts the read.
                                    @interface = null;
                                    ttoutput = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    // Function fields are: 1 function type, 2 function number, 3
                                    // name. The fields from 4 on depend on the type.
                                    int functionType = int.Parse(items[1]);
                                    int functionNr = int.Parse(items[2]);
                                    string text5 = items[3];
                                    // A function type with no case here creates nothing and leaves
                                    // ttfunction null.
                                    switch (functionType)
                                    {
                                        case 8:
                                            {
                                                bool toggle = bool.Parse(items[4]);
                                                // Types 8, 9 and 118 all build a TTLocalMood with
                                                // their own type number and go into localmoods,
                                                // timedlmoods and stepfuncties respectively. Field 4
                                                // is parsed as the toggle.
                                                ttfunction = new TTLocalMood(text5, (short)functionNr, 8);
                                                ((TTLocalMood)ttfunction).mToggle = toggle;
                                                // The function is assigned to ttfunction before Add,
                                                // so when a repeated number makes Add throw, the
                                                // object is missing from the table.
                                                table.localmoods.Add(functionNr, (TTLocalMood)ttfunction);
                                                break;
                                            }
                                        case 10:
                                            {
                                                int type = 1;
                                                bool flag4 = false;
                                                // The mood type and flag are optional and default to
                                                // 1 and false.
                                                if (items.Length > 4)
                                                {
                                                    type = int.Parse(items[4]);
                                                }
                                                if (items.Length > 5)
                                                {
                                                    flag4 = bool.Parse(items[5]);
                                                }
                                                ttfunction = new TTGeneralMood(text5, (byte)type, (short)functionNr, flag4);
                                                table.generalmoods.Add(functionNr, (TTGeneralMood)ttfunction);
                                                break;
                                            }
                                        case 9:
                                            {
                                                bool toggle2 = bool.Parse(items[4]);
                                                ttfunction = new TTLocalMood(text5, (short)functionNr, 9);
                                                ((TTLocalMood)ttfunction).mToggle = toggle2;
                                                table.timedlmoods.Add(functionNr, (TTLocalMood)ttfunction);
                                                break;
                                            }
                                        case 118:
                                            {
                                                bool toggle3 = bool.Parse(items[4]);
                                                ttfunction = new TTLocalMood(text5, (short)functionNr, 118);
                                                ((TTLocalMood)ttfunction).mToggle = toggle3;
                                                table.stepfuncties.Add(functionNr, (TTLocalMood)ttfunction);
                                                break;
                                            }
                                        case 217:
                                            {
                                                int numberOfLEDs = int.Parse(items[4]);
                                                ttfunction = new TTRGBDimmer(text5, (short)functionNr, (byte)numberOfLEDs);
                                                // Field 4 is the LED count, passed to the RGB dimmer
                                                // as a byte.
                                                table.rgbDimmers.Add(functionNr, (TTRGBDimmer)ttfunction);
                                                break;
                                            }
                                        case 11:
                                            ttfunction = new TTTransFnc(text5, (short)functionNr);
                                            table.transfncs.Add(functionNr, (TTTransFnc)ttfunction);
                                            break;
                                        case 5:
                                            // Timed functions start with both numeric arguments at
                                            // 0. Their delay is set later from a "063" line in
                                            // pass three.
                                            ttfunction = new TTTimedFnc(text5, (short)functionNr, 0, 0);
                                            table.timedfncs.Add(functionNr, (TTTimedFnc)ttfunction);
                                            break;
                                        case 4:
                                            ttfunction = new TTIfElseFnc(text5, (short)functionNr);
                                            table.ifelsefncs.Add(functionNr, (TTIfElseFnc)ttfunction);
                                            break;
                                        case 60:
                                            ttfunction = new TTCondition(text5, (short)functionNr);
                                            table.conditions.Add(functionNr, (TTCondition)ttfunction);
                                            break;
                                        case 3:
                                            ttfunction = new TTProcesFnc(text5, (short)functionNr);
                                            table.procesfncs.Add(functionNr, (TTProcesFnc)ttfunction);
                                            break;
                                        case 15:
                                            ttfunction = new TTFlag(text5, (short)functionNr);
                                            table.flags.Add(functionNr, (TTFlag)ttfunction);
                                            break;
                                        case 6:
                                            // Bits 16 to 23 of the function number give the
                                            // central unit and the low byte gives the channel.
                                            // Bits 8 to 15 are dropped.
                                            ttfunction = new TTMotorFnc(text5, 0, 0, (byte)((functionNr & 0xFF0000) >> 16), (short)(functionNr & 0xFF), 0, 0, 0);
                                            // For example 0x020105 gives central unit 2 and
                                            // channel 5, yet the dictionary key stays the full
                                            // function number.
                                            table.motorfncs.Add(functionNr, (TTMotorFnc)ttfunction);
                                            break;
                                        case 7:
                                            ttfunction = new TTFanFnc(text5, (short)functionNr);
                                            table.fanfncs.Add(functionNr, (TTFanFnc)ttfunction);
                                            break;
                                        case 54:
                                            {
                                                bool flag5 = bool.Parse(items[4]);
                                                ttfunction = new TTMessage(text5, (short)functionNr);
                                                // A true flag gives message type 0 and false gives
                                                // type 1.
                                                if (flag5)
                                                {
                                                    ((TTMessage)ttfunction).mMessageType = 0;
                                                }
                                                else
                                                {
                                                    ((TTMessage)ttfunction).mMessageType = 1;
                                                }
                                                table.messages.Add(functionNr, (TTMessage)ttfunction);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                    }
                    catch (Exception)
                    {
                        flag = true;
                    }
                }
                streamReader.Close();
                // The file is reopened so pass two can link actions now that every object exists.
                streamReader = OpenAndValidate(table);
                position = streamReader.BaseStream.Position;
                // All context is cleared, so pass two begins with no current interface, output,
                // button, sensor, function or global variables.
                @interface = null;
                ttglobalVar = null;
                ttoutput = null;
                ttbutton = null;
                ttsensor = null;
                ttfunction = null;
                // flag2 is reset and set again by this pass. Pass three has no "001" case and does
                // not reset it, so the check after pass three uses the value from here.
                flag2 = false;
                interfaceNbr = 0;
                while (!streamReader.EndOfStream)
                {
                    string[] items2 = streamReader.ReadLine().Split(';');
                    try
                    {
                        // The context cases only look up what pass one stored, using the same
                        // keys. The actions are attached in the default branch.
                        switch (items2[0])
                        {
                            case "001":
                                flag2 = true;
                                break;
                            case "005":
                                // Here the object is neither filled nor stored. It only marks the
                                // context, so that the default branch skips the lines after "005".
                                ttglobalVar = new TTGlobalVar();
                                break;
                            case "013":
                                {
                                    ttoutput = null;
                                    // ttglobalVar is cleared by "013", "017" and "051" lines,
                                    // which ends the global context.
                                    ttglobalVar = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    ttfunction = null;
                                    int type = int.Parse(items2[1]);
                                    // Field 2, the name, is not read in this pass; the interface
                                    // is found by type and bus address alone.
                                    int centralUnit = int.Parse(items2[3]);
                                    int autobus = int.Parse(items2[4]);
                                    int autobusAddress = int.Parse(items2[5]);
                                    int option = -1;
                                    if (items2.Length > 6)
                                    {
                                        option = int.Parse(items2[6]);
                                    }
                                    BusAdres key = new BusAdres(centralUnit, autobus, autobusAddress);
                                    // A type that is neither input nor output again leaves
                                    // @interface unchanged, as in pass one.
                                    if (Interface.GetIOType(type) == Interface.INPUT)
                                    {
                                        // Throws KeyNotFoundException if pass one failed on this
                                        // interface line. The catch then marks flag, and
                                        // @interface keeps its previous value.
                                        @interface = table.iinterfaces[key.GetHashCode()];
                                    }
                                    else if (Interface.GetIOType(type) == Interface.OUTPUT)
                                    {
                                        @interface = table.ointerfaces[key.GetHashCode()];
                                    }
                                    break;
                                }
                            case "017":
                                {
                                    // Unlike pass one, a channel line here clears ttglobalVar too,
                                    // so action lines after it are no longer taken as global ones.
                                    ttfunction = null;
                                    ttglobalVar = null;
                                    if (@interface == null)
                                    {
                                        streamReader.Close();
                                        return null;
                                    }
                                    interfaceNbr = int.Parse(items2[1]);
                                    int type = int.Parse(items2[2]);
                                    int number = int.Parse(items2[3]);
                                    string text = items2[4];
                                    // No channel is created here. Types 30, 31, 51 and 215 change
                                    // no context at all, and an unknown type ends the read as in
                                    // pass one.
                                    switch (type)
                                    {
                                        case 1:
                                            ttbutton = null;
                                            ttsensor = null;
                                            // These lookups expect entries registered in pass one.
                                            // A missing index throws, and only this line is
                                            // skipped.
                                            ttoutput = @interface.mRelays[interfaceNbr];
                                            break;
                                        case 2:
                                            ttbutton = null;
                                            ttsensor = null;
                                            ttoutput = @interface.mDimmers[interfaceNbr];
                                            break;
                                        case 20:
                                            // Must match the TTSensor hash used as the key in pass
                                            // one.
                                            ttsensor = table.sensors[(@interface.Address.CentralUnit << 12) | (number & 0xFF)];
                                            // A sensor line leaves ttbutton and ttoutput as they
                                            // were, but the non-null ttsensor makes the default
                                            // branch skip the action lines after it.
                                            break;
                                        case 30:
                                        case 31:
                                        case 51:
                                        case 215:
                                            break;
                                        case 103:
                                            ttbutton = null;
                                            ttsensor = null;
                                            ttoutput = @interface.mMotors[interfaceNbr];
                                            break;
                                        case 52:
                                            ttoutput = null;
                                            ttsensor = null;
                                            // When the interface has no button at this index,
                                            // ttbutton stays null, and ttfunction was cleared
                                            // above. An action line that follows then reaches the
                                            // last else and ends the read with null.
                                            ttbutton = ((InputInterface)@interface).GetButtonAtIndex(interfaceNbr);
                                            break;
                                        case 61:
                                            ttoutput = null;
                                            ttsensor = null;
                                            ttbutton = ((InputInterface)@interface).GetButtonAtIndex(interfaceNbr);
                                            break;
                                        default:
                                            streamReader.Close();
                                            return null;
                                    }
                                    break;
                                }
                            case "051":
                                {
                                    // A function line clears the interface and channel context, so
                                    // the action lines after it go to ttfunction.
                                    @interface = null;
                                    ttoutput = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    ttglobalVar = null;
                                    int functionType = int.Parse(items2[1]);
                                    int functionNr = int.Parse(items2[2]);
                                    string name = items2[3];
                                    // The function is found by its type and number through
                                    // GetFunctionWithNumber, so the action lines below reach the
                                    // object that pass one made.
                                    ttfunction = table.GetFunctionWithNumber((Functions)functionType, functionNr);
                                    break;
                                }
                            default:
                                // Action lines are skipped while a sensor or global variable is
                                // current. Sensors get theirs in pass three, and globals were read
                                // in pass one.
                                if (items2[0] == IniStringTable.Strings.w2UHOl9QbT(8420) && ttsensor == null && ttglobalVar == null)
                                {
                                    // An action line here is one whose field 0 equals
                                    // IniStringTable entry 8420. Field 1 then says which set of
                                    // the current button or function it fills.
                                    if (ttbutton != null)
                                    {
                                        TTFncSet fncSet = ReadTTFncSet(items2);
                                        // Field 1 equal to entry 8570 makes the set the button's S
                                        // set; every other value makes it the L set.
                                        if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8570)))
                                        {
                                            ttbutton.SetSFncSet(fncSet);
                                        }
                                        else
                                        {
                                            // For kinds 35 and 25, function 1, 4 or 9 with action
                                            // 3 is stored as 255.
                                            if ((int)@interface.Kind == 35 || (int)@interface.Kind == 25)
                                            {
                                                byte fnc = fncSet.mFnc;
                                                if ((fnc == 1 || fnc == 4 || fnc == 9) && fncSet.Act == 3)
                                                {
                                                    // For example function 4 with action 3 is stored
                                                    // with Act 255, while function 2 with action 3 keeps
                                                    // 3, and other interface kinds keep 3 for all
                                                    // functions.
                                                    fncSet.Act = 255;
                                                }
                                            }
                                            ttbutton.SetLFncSet(fncSet);
                                        }
                                    }
                                    else if (ttfunction != null)
                                    {
                                        TTFncSet fncSet = ReadTTFncSet(items2);
                                        // Exact type comparisons are used, so a subclass of any of
                                        // these classes finds no branch and ends the read in the
                                        // final else.
                                        if (ttfunction.GetType() == typeof(TTLocalMood))
                                        {
                                            TTLocalMood tTLocalMood = (TTLocalMood)ttfunction;
                                            // Fills the first of ten empty slots, so the file
                                            // order is kept. An eleventh action is dropped.
                                            for (int i = 0; i < 10; i++)
                                            {
                                                // A slot counts as free when its mFnc is 0, so an
                                                // action whose own function is 0 is stored and then
                                                // overwritten by the next action.
                                                if (tTLocalMood.mOutput[i].mFnc == 0)
                                                {
                                                    tTLocalMood.mOutput[i] = fncSet;
                                                    break;
                                                }
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTGeneralMood))
                                        {
                                            TTGeneralMood tTGeneralMood = (TTGeneralMood)ttfunction;
                                            // A level line is matched by its code or by function 1
                                            // or 2. Anything else goes into the first of five free
                                            // extra slots.
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8612)) || fncSet.mFnc == 1)
                                            {
                                                // The first test wins: a line whose field 1 is entry
                                                // 8528 but whose function is 1 still goes to
                                                // SetRlvl. Only the load, level and central unit of
                                                // the set are passed on.
                                                tTGeneralMood.SetRlvl(fncSet.Load, fncSet.Lvl, fncSet.mCentrale);
                                            }
                                            else if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8528)) || fncSet.mFnc == 2)
                                            {
                                                tTGeneralMood.SetDlvl(fncSet.Load, fncSet.Lvl, fncSet.mCentrale);
                                            }
                                            else
                                            {
                                                // A sixth extra action finds every slot taken and is
                                                // dropped without error.
                                                for (int i = 0; i < 5; i++)
                                                {
                                                    if (tTGeneralMood.GetExtFncs(i).mFnc == 0)
                                                    {
                                                        tTGeneralMood.SetExtFncs(i, fncSet);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTRGBDimmer))
                                        {
                                            TTRGBDimmer tTRGBDimmer = (TTRGBDimmer)ttfunction;
                                            // Field 1 picks the channel: entry 8612 fills mRood,
                                            // entry 8546 fills mGroen and any other value fills
                                            // mBlauw. A repeated line replaces the earlier set.
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8612)))
                                            {
                                                tTRGBDimmer.mRood = fncSet;
                                            }
                                            else if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8546)))
                                            {
                                                tTRGBDimmer.mGroen = fncSet;
                                            }
                                            else
                                            {
                                                tTRGBDimmer.mBlauw = fncSet;
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTTransFnc))
                                        {
                                            ((TTTransFnc)ttfunction).mOutput = fncSet;
                                        }
                                        else if (ttfunction.GetType() == typeof(TTTimedFnc))
                                        {
                                            ((TTTimedFnc)ttfunction).mOutput = fncSet;
                                        }
                                        else if (ttfunction.GetType() == typeof(TTIfElseFnc))
                                        {
                                            // Entry 8558 sets mCondition, entry 8624 sets mContrue
                                            // and any other value sets mConfalse. For TTTransFnc
                                            // and TTTimedFnc above, each action line replaces the
                                            // last, so only the final one is kept.
                                            TTIfElseFnc tTIfElseFnc = (TTIfElseFnc)ttfunction;
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8558)))
                                            {
                                                tTIfElseFnc.mCondition = fncSet;
                                            }
                                            else if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8624)))
                                            {
                                                tTIfElseFnc.mContrue = fncSet;
                                            }
                                            else
                                            {
                                                tTIfElseFnc.mConfalse = fncSet;
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTCondition))
                                        {
                                            TTCondition tTCondition = (TTCondition)ttfunction;
                                            // Up to five outputs are kept, each in the first slot
                                            // whose mFnc is 0, in file order; a sixth is dropped.
                                            for (int i = 0; i < 5; i++)
                                            {
                                                if (tTCondition.GetOutput(i).mFnc == 0)
                                                {
                                                    tTCondition.SetOutput(i, fncSet);
                                                    break;
                                                }
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTProcesFnc))
                                        {
                                            TTProcesFnc tTProcesFnc = (TTProcesFnc)ttfunction;
                                            // Entry 8522 fills mChk and every other value fills
                                            // mOutp, each replaced by any later line of its kind.
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8522)))
                                            {
                                                tTProcesFnc.mChk = fncSet;
                                            }
                                            else
                                            {
                                                tTProcesFnc.mOutp = fncSet;
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTMotorFnc))
                                        {
                                            TTMotorFnc tTMotorFnc = (TTMotorFnc)ttfunction;
                                            // Entry 8528 marks the motor set, which also sets the
                                            // function's Centrale from the set. Any other value is
                                            // taken as the light set.
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8528)))
                                            {
                                                tTMotorFnc.Centrale = fncSet.mCentrale;
                                                tTMotorFnc.SetMotor(fncSet);
                                                // The motor function takes room and icon from its
                                                // relay when that relay exists.
                                                TTRelay tTRelay = table.GetRelay(fncSet.Load, fncSet.mCentrale);
                                                if (tTRelay != null)
                                                {
                                                    tTMotorFnc.Room = tTRelay.Room;
                                                    tTMotorFnc.Icon = tTRelay.Icon;
                                                }
                                            }
                                            else
                                            {
                                                tTMotorFnc.SetLight(fncSet);
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTFanFnc))
                                        {
                                            TTFanFnc tTFanFnc = (TTFanFnc)ttfunction;
                                            // Entry 8576 fills mOutplight; any other value fills
                                            // mOutpfan.
                                            if (items2[1].Equals(IniStringTable.Strings.w2UHOl9QbT(8576)))
                                            {
                                                tTFanFnc.mOutplight = fncSet;
                                            }
                                            else
                                            {
                                                tTFanFnc.mOutpfan = fncSet;
                                            }
                                        }
                                        else
                                        {
                                            // TTFlag and TTMessage have no branch here, so an
                                            // action line under a "051" of type 15 or 54 ends the
                                            // read with null.
                                            streamReader.Close();
                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        // An action line with no button or function current aborts
                                        // the read.
                                        streamReader.Close();
                                        return null;
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        flag = true;
                    }
                }
                streamReader.Close();
                // Third pass: "063" option lines and sensor action sets.
                streamReader = OpenAndValidate(table);
                while (!streamReader.EndOfStream)
                {
                    // The raw line is kept because input interfaces parse their own option lines
                    // from it in ProcesLineFromNbt.
                    string line = streamReader.ReadLine();
                    string[] items3 = line.Split(';');
                    try
                    {
                        // Only context lines, "063" option lines and action lines are handled.
                        // "001" and "005" lines are ignored in this pass.
                        switch (items3[0])
                        {
                            // The context cases repeat pass two's lookups, so the "063" and action
                            // lines find the same objects.
                            case "013":
                                {
                                    ttoutput = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    ttfunction = null;
                                    int type = int.Parse(items3[1]);
                                    int centralUnit = int.Parse(items3[3]);
                                    int autobus = int.Parse(items3[4]);
                                    int autobusAddress = int.Parse(items3[5]);
                                    int option = -1;
                                    if (items3.Length > 6)
                                    {
                                        option = int.Parse(items3[6]);
                                    }
                                    BusAdres busAddress = new BusAdres(centralUnit, autobus, autobusAddress);
                                    if (Interface.GetIOType(type) == Interface.INPUT)
                                    {
                                        // As in pass two, a missing key throws and leaves
                                        // @interface at its earlier value.
                                        @interface = table.iinterfaces[busAddress.GetHashCode()];
                                    }
                                    else if (Interface.GetIOType(type) == Interface.OUTPUT)
                                    {
                                        @interface = table.ointerfaces[busAddress.GetHashCode()];
                                    }
                                    break;
                                }
                            case "017":
                                {
                                    ttfunction = null;
                                    if (@interface == null)
                                    {
                                        streamReader.Close();
                                        return null;
                                    }
                                    interfaceNbr = int.Parse(items3[1]);
                                    int type = int.Parse(items3[2]);
                                    int number = int.Parse(items3[3]);
                                    string text = items3[4];
                                    switch (type)
                                    {
                                        case 1:
                                            ttbutton = null;
                                            ttsensor = null;
                                            ttoutput = @interface.mRelays[interfaceNbr];
                                            break;
                                        case 2:
                                            ttbutton = null;
                                            ttsensor = null;
                                            ttoutput = @interface.mDimmers[interfaceNbr];
                                            break;
                                        case 20:
                                            // Only type 20 sets ttsensor, which both the "063"
                                            // branch and the action-line branch test first.
                                            ttsensor = table.sensors[(@interface.Address.CentralUnit << 12) | (number & 0xFF)];
                                            break;
                                        case 30:
                                        case 31:
                                        case 51:
                                        case 215:
                                            break;
                                        case 103:
                                            ttbutton = null;
                                            ttsensor = null;
                                            ttoutput = @interface.mMotors[interfaceNbr];
                                            break;
                                        case 52:
                                            ttoutput = null;
                                            ttsensor = null;
                                            ttbutton = ((InputInterface)@interface).GetButtonAtIndex(interfaceNbr);
                                            break;
                                        case 61:
                                            ttoutput = null;
                                            ttsensor = null;
                                            ttbutton = ((InputInterface)@interface).GetButtonAtIndex(interfaceNbr);
                                            break;
                                        default:
                                            streamReader.Close();
                                            return null;
                                    }
                                    break;
                                }
                            case "051":
                                {
                                    @interface = null;
                                    ttoutput = null;
                                    ttbutton = null;
                                    ttsensor = null;
                                    int functionType = int.Parse(items3[1]);
                                    int functionNr = int.Parse(items3[2]);
                                    string name = items3[3];
                                    // The function is looked up again as in pass two, so "063"
                                    // lines reach the same object.
                                    ttfunction = table.GetFunctionWithNumber((Functions)functionType, functionNr);
                                    break;
                                }
                            case "063":
                                {
                                    // An option line goes to the most specific current context: a
                                    // sensor first, then a function, then the interface. The
                                    // sensor's type decides the field layout, and a type with no
                                    // case ignores the line without error.
                                    if (ttsensor != null)
                                    {
                                        int sensType = ttsensor.GetSensType();
                                        switch (sensType)
                                        {
                                            // Types 1 and 105: fields 1 and 2 are the two function
                                            // numbers, field 3 is the compensation byte and field
                                            // 4 is an optional maximum temperature.
                                            case 1:
                                            case 105:
                                                // Functions 56 and 57 use no loads, so each of their
                                                // three loads is set to -1.
                                                ttsensor.SetFnc(0, int.Parse(items3[1]));
                                                ttsensor.SetFnc(1, int.Parse(items3[2]));
                                                for (int i = 0; i < 2; i++)
                                                {
                                                    if (ttsensor.GetFnc(i) == 56 || ttsensor.GetFnc(i) == 57)
                                                    {
                                                        // Loads are cleared only after both functions are
                                                        // stored. Function 57 in field 2 sets the three
                                                        // loads of slot 1 to -1 and leaves the loads of slot
                                                        // 0 alone.
                                                        ttsensor.SetLd1(i, -1);
                                                        ttsensor.SetLd2(i, -1);
                                                        ttsensor.SetLd3(i, -1);
                                                    }
                                                }
                                                ttsensor.SetCompensationByte((byte)int.Parse(items3[3]));
                                                if (items3.Length > 4)
                                                {
                                                    // short.Parse throws above 32767, which drops the
                                                    // line after the functions, loads and compensation
                                                    // byte were already set.
                                                    ttsensor.SetSensMaxTemp(short.Parse(items3[4]));
                                                }
                                                break;
                                            case 7:
                                            case 102:
                                                // Types 7 and 102 need six fields: signal type,
                                                // decimals, unit, minimum and maximum. The limits
                                                // use float.Parse and so the current culture.
                                                ttsensor.mSignalType = int.Parse(items3[1]);
                                                ttsensor.mDecimals = int.Parse(items3[2]);
                                                ttsensor.mUnit = items3[3];
                                                ttsensor.mMinimum = float.Parse(items3[4]);
                                                ttsensor.mMaximum = float.Parse(items3[5]);
                                                break;
                                            // Types 6 and 104 read the system number from field 1
                                            // and the external zone number from field 2.
                                            case 6:
                                            case 104:
                                                ttsensor.mSystemNr = int.Parse(items3[1]);
                                                ttsensor.mExternalZoneNr = int.Parse(items3[2]);
                                                break;
                                            case 101:
                                                // Type 101 reads only the external zone. When the
                                                // interface's kind is 45, its speed count is also
                                                // set to 2.
                                                ttsensor.mExternalZoneNr = int.Parse(items3[1]);
                                                if ((int)@interface.Kind == 45)
                                                {
                                                    ttsensor.SpeedCount = 2;
                                                }
                                                break;
                                        }
                                    }
                                    else if (ttfunction != null)
                                    {
                                        if (ttfunction.GetType() == typeof(TTLocalMood))
                                        {
                                            TTLocalMood tTLocalMood = (TTLocalMood)ttfunction;
                                            // Local moods take room and icon from fields 1 and 2,
                                            // and general moods and flags read the same two fields
                                            // below.
                                            tTLocalMood.Room = int.Parse(items3[1]);
                                            tTLocalMood.Icon = int.Parse(items3[2]);
                                            if (items3.Length > 3)
                                            {
                                                // Delays are optional. Up to ten fields after field
                                                // 2 fill mDelay in order, and more than ten throw
                                                // and drop the line.
                                                tTLocalMood.mDelay = new int[10];
                                                // A line with five fields gives mDelay[0] and
                                                // mDelay[1] from fields 3 and 4, and the other eight
                                                // stay 0. A line of three fields leaves mDelay as it
                                                // was.
                                                for (int j = 3; j < items3.Length; j++)
                                                {
                                                    tTLocalMood.mDelay[j - 3] = int.Parse(items3[j]);
                                                }
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTGeneralMood))
                                        {
                                            TTGeneralMood tTGeneralMood = (TTGeneralMood)ttfunction;
                                            tTGeneralMood.Room = int.Parse(items3[1]);
                                            tTGeneralMood.Icon = int.Parse(items3[2]);
                                        }
                                        else if (ttfunction.GetType() == typeof(TTTimedFnc))
                                        {
                                            ((TTTimedFnc)ttfunction).mDelay = int.Parse(items3[1]);
                                        }
                                        else if (ttfunction.GetType() == typeof(TTCondition))
                                        {
                                            TTCondition tTCondition = (TTCondition)ttfunction;
                                            // Logic values come first and conditions second, in
                                            // equal halves. With 7 fields, conditionCount is 3:
                                            // logic from 1 to 3 and conditions from 4 to 6.
                                            int conditionCount = (items3.Length - 1) / 2;
                                            for (int k = 0; k < conditionCount; k++)
                                            {
                                                tTCondition.setLogic(k, int.Parse(items3[k + 1]));
                                                // byte.Parse throws above 255 and drops the rest of
                                                // the line, with the pairs before it already stored.
                                                // With six fields conditionCount is 2, so field 5 is
                                                // read by neither half.
                                                tTCondition.SetCondition(k, byte.Parse(items3[k + 1 + conditionCount]));
                                            }
                                        }
                                        else if (ttfunction.GetType() == typeof(TTProcesFnc))
                                        {
                                            TTProcesFnc tTProcesFnc = (TTProcesFnc)ttfunction;
                                            tTProcesFnc.SetSetting(0, int.Parse(items3[1]));
                                            tTProcesFnc.SetSetting(1, int.Parse(items3[2]));
                                        }
                                        else if (ttfunction.GetType() == typeof(TTFlag))
                                        {
                                            TTFlag tTFlag = (TTFlag)ttfunction;
                                            tTFlag.Room = int.Parse(items3[1]);
                                            tTFlag.Icon = int.Parse(items3[2]);
                                        }
                                        else if (ttfunction.GetType() == typeof(TTMotorFnc))
                                        {
                                            TTMotorFnc tTMotorFnc = (TTMotorFnc)ttfunction;
                                            tTMotorFnc.mAfwOmlaag = int.Parse(items3[1]);
                                            tTMotorFnc.mAfwOmhoog = int.Parse(items3[2]);
                                        }
                                        else if (ttfunction.GetType() == typeof(TTFanFnc))
                                        {
                                            TTFanFnc tTFanFnc = (TTFanFnc)ttfunction;
                                            tTFanFnc.mSetting = int.Parse(items3[1]);
                                            tTFanFnc.mDelay = int.Parse(items3[2]);
                                        }
                                        else if (ttfunction.GetType() == typeof(TTMessage))
                                        {
                                            TTMessage tTMessage = (TTMessage)ttfunction;
                                            tTMessage.SetText1(items3[1].TrimEnd(' '));
                                            tTMessage.SetText2(items3[2].TrimEnd(' '));
                                            // The fields between the two texts and the last field
                                            // are interface numbers, with duplicates skipped. The
                                            // last field is the beep count.
                                            for (int l = 3; l < items3.Length - 1; l++)
                                            {
                                                int key = int.Parse(items3[l]);
                                                if (!tTMessage.mInterfaces.ContainsKey(key))
                                                {
                                                    // Each interface is added with a new LcdInfo for
                                                    // that number and true, and a repeated number keeps
                                                    // its first entry.
                                                    tTMessage.mInterfaces.Add(key, new LcdInfo(key, true));
                                                }
                                            }
                                            // With seven fields, fields 3 to 5 are interface
                                            // numbers and field 6 is the beep count. With four
                                            // fields no interface is read and field 3 is the beep
                                            // count.
                                            tTMessage.SetBeeps(int.Parse(items3[items3.Length - 1]));
                                        }
                                    }
                                    else if (@interface != null)
                                    {
                                        // With no sensor or function current, the line belongs to
                                        // the interface. Input kinds parse it themselves from the
                                        // raw line, and among output kinds only IOAicp is handled
                                        // here; other output kinds ignore it.
                                        if (Interface.GetIOType(@interface.GetKind()) == Interface.INPUT)
                                        {
                                            ((InputInterface)@interface).ProcesLineFromNbt(line, 1, changedAudioZoneLoad);
                                        }
                                        else if (@interface.Kind == Interfaces.IOAicp)
                                        {
                                            OutputInterface outputInterface = (OutputInterface)@interface;
                                            // Field 1 is the option mask of the eight dimmers.
                                            // mDimmers needs entries 0 to 7, or the loop throws
                                            // and drops the line.
                                            int optionMask = int.Parse(items3[1]);
                                            // Bit l of the mask sets the option of dimmer l. A
                                            // mask of 5 enables dimmers 0 and 2.
                                            for (int l = 0; l < 8; l++)
                                            {
                                                bool option = false;
                                                if ((optionMask & (1 << l)) != 0)
                                                {
                                                    option = true;
                                                }
                                                // For example a mask of 17 sets the options of
                                                // dimmers 0 and 4, which leads to the new interface
                                                // below.
                                                outputInterface.mDimmers[l].Option = option;
                                            }
                                            // With options 0 and 4 both set, a type 249 interface
                                            // is added at the next bus address. Its relays take
                                            // name, room and icon from the dimmers. The break
                                            // skips the option copy below.
                                            if (outputInterface.mDimmers[0].Option && outputInterface.mDimmers[4].Option)
                                            {
                                                // GetNextOLatch gives the four group starts for type
                                                // 249 on this central unit, which become the new
                                                // interface's latch starts.
                                                int[] nextOLatch = table.GetNextOLatch(249, @interface.Address.CentralUnit);
                                                BusAdres key2 = new BusAdres(@interface.Address.CentralUnit, @interface.Address.Autobus, @interface.Address.AutobusAddress + 1);
                                                OutputInterface outputInterface2 = new OutputInterface(@interface.Name, 249, key2, nextOLatch[0], nextOLatch[1], nextOLatch[2], nextOLatch[3]);
                                                // If an interface already sits at that address, Add
                                                // throws and the line is marked failed, with the
                                                // dimmer options already set.
                                                table.ointerfaces.Add(key2.GetHashCode(), outputInterface2);
                                                for (int l = 0; l < 8; l++)
                                                {
                                                    TTOutput tTOutput = @interface.mDimmers[l];
                                                    TTRelay tTRelay = outputInterface2.mRelays[l];
                                                    tTRelay.Room = tTOutput.Room;
                                                    tTRelay.Icon = tTOutput.Icon;
                                                    tTRelay.Name = tTOutput.Name;
                                                }
                                                break;
                                            }
                                            // When no interface exists at the next address, the
                                            // lookup throws and the copy is skipped on purpose.
                                            try
                                            {
                                                OutputInterface outputInterface3 = table.ointerfaces[new BusAdres(@interface.Address.CentralUnit, @interface.Address.Autobus, @interface.Address.AutobusAddress + 1).GetHashCode()];
                                                for (int l = 0; l < 8; l++)
                                                {
                                                    TTDimmer tTDimmer = @interface.mDimmers[l];
                                                    // Each relay takes the option of the dimmer with the
                                                    // same index.
                                                    outputInterface3.mRelays[l].Option = (tTDimmer.Option);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An option line with no sensor, function or interface
                                        // current ends the read.
                                        streamReader.Close();
                                        return null;
                                    }
                                    break;
                                }
                            default:
                                // ReadTTFncSet's result is discarded. SetFunctionSet rejecting a
                                // value aborts the whole read instead of marking just the line.
                                if (items3[0] == IniStringTable.Strings.w2UHOl9QbT(8420) && ttsensor != null)
                                {
                                    ReadTTFncSet(items3);
                                    FncSet fncSet = ReadFncSet(items3, false, table);
                                    // Only InvalidValueException ends the read. Any other
                                    // exception from SetFunctionSet, or from the two reads above,
                                    // reaches the per-line catch and just marks the line.
                                    try
                                    {
                                        // Field 1 is passed along with the set, so the sensor
                                        // decides which of its sets the line fills.
                                        ttsensor.SetFunctionSet(fncSet, items3[1], table);
                                    }
                                    catch (InvalidValueException)
                                    {
                                        streamReader.Close();
                                        return null;
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        flag = true;
                    }
                }
                streamReader.Close();
                // A file without "001" is rejected even when every other line parsed.
                if (!flag2)
                {
                    return null;
                }
                // Partial failures still return the filled table, after one message box; which
                // lines were skipped is not reported.
                if (flag)
                {
                    MessageBox.Show(messageResources.GetString("String214"), "String999" + captionResources.GetString("String2276"));
                }
            }
            catch (Exception)
            {
                // Any failure outside the per-line catches, such as a missing file, closes the
                // stream and returns null.
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                return null;
            }
            // Reached only when all three passes ran to the end and a "001" line was seen in pass
            // two.
            return table;
        }
    }
}
