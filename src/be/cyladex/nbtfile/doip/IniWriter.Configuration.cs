/*
 * Serializes a DoipTable into a line-based text file in the data directory through one
 * NbtStreamWriter. It writes metadata first, then one record of global settings, colour lines and
 * the energy-management block. Next come the output interfaces with their relays, dimmers and
 * motors, then the input interfaces. Each function collection follows as a header record from
 * WriteValues, followed by detail lines and function sets from WriteTtFncSet or
 * WriteTtFncSetWithType; the bool those helpers return decides whether some dependent lines are
 * written. The order of the blocks is the file's layout, so moving a block changes the output.
 */
using System;
using System.IO;
using be.cyladex.nbtfile.classes;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip.motors;
using System.Drawing;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {
        /// <summary>
        /// Builds the whole configuration file from doipTable. The description is passed on to the
        /// metadata writer. When singleCentrale is true, flags and messages always get centrale
        /// number 1. Returns true after CloseFile, and false when an IOException is caught. Any
        /// other exception type leaves the method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WriteConfiguration(DoipTable doipTable, string description, bool singleCentrale)
        {
           NbtStreamWriter writer;
           TTGlobalVar globals;
           List<object> workdays;
           byte cooling;
           byte heating;
           int day;
           List<object> values;
           Color color;
           try
           {
               // The path is EnsureDataDirectory() joined with a resource string. The constructor
               // sits inside the try, so an IOException raised while opening the file ends in the
               // false return.
               writer = new NbtStreamWriter(EnsureDataDirectory() + StringResources.Text2.GetString(29412));
               // Metadata comes before everything else, so it opens the file.
               doipTable.NbtMetaData.WriteMetaData(writer, description);
               globals = doipTable.glbVar;
               workdays = new List<object>();
               // Copies exactly seven workday entries in order so they can be appended as one
               // block to the global record. This needs globals.workdays to have at least seven
               // entries.
               for (day = 0; day < 7; day++)
               {
                   workdays.Add(globals.workdays[day]);
               }
               // Cooling is read first, but in the record below heating is placed before cooling.
               // Both are narrowed to byte.
               cooling = (byte)globals.koeling.Value;
                heating = (byte)doipTable.glbVar.verwarming.Value;
               values = new List<object>();
               // Each value's place in this list is its field position in the global record, so
               // inserting or reordering entries shifts every later field. The record starts with
               // a resource tag, then heating and cooling.
               values.AddRange(new object[] { StringResources.Text2.GetString(1864), heating, cooling, globals.getAnalogDeltaTDS(), globals.getDeltaTempTDS(), globals.getVriesTempTDS(), 
                   globals.hysHum, globals.hysLux, globals.outpWait, globals.dlaLong, globals.fadeIn, globals.fadeOut });
               values.AddRange(workdays);
               // The six phone-number parts are joined with no separator, so parts "0", "12" and
               // "345" give "012345". This needs TeltoNummer to have at least six elements.
               values.AddRange(new object[] { globals.autoZomertijd, globals.nameKl, globals.nameIns, globals.adres1Kl, 
                   globals.adres2Kl, globals.adres1Ins, globals.adres2Ins, string.Concat(globals.TeltoNummer[0], globals.TeltoNummer[1], globals.TeltoNummer[2], globals.TeltoNummer[3], globals.TeltoNummer[4], globals.TeltoNummer[5]),
                   globals.service.mNoactiondla, globals.PcTime, globals.getTimeZone(), globals.BlinkOnError, globals.mSMTPServer, globals.mSMTPPort, globals.mEmailSenderAdres, globals.mEmailSenderName, globals.EnableLogging,
                    globals.mPwdProtect, globals.mEnablePwdReset, globals.EnableSunFunctionOverrule, globals.AutoTempZoneON
               });
               // The global settings, the workdays and the trailing options go out together in a
               // single WriteValues call.
               writer.WriteValues(values);
               // Two single sets follow the global record: outpStart is tagged 'a' and the service
               // alarm is tagged 's'.
               WriteTtFncSetWithType(globals.outpStart, writer, 'a');
               WriteTtFncSetWithType(globals.service.mAlarm, writer, 's');
               // Writes one line per colour: prefix, then index, R, G and B joined by the
               // separator resource. Index 2 with colour (255,128,0) gives prefix, 2, 255, 128 and
               // 0 separated in that order.
               for (int colorIndex = 0; colorIndex < doipTable.glbVar.mColors.Count; colorIndex++)
               {
                   color = doipTable.glbVar.mColors[colorIndex];
                   writer.WriteLine(StringResources.Text2.GetString(32434) + colorIndex + StringResources.Text2.GetString(24444) + color.R + StringResources.Text2.GetString(24444) + 
                       color.G + StringResources.Text2.GetString(24444) + color.B);
               }
               // The energy-management block writes itself between the colours and the interfaces.
               doipTable.mEnergyManagement.WriteToNbt(writer, doipTable);

               // Interfaces are written in the enumeration order of ointerfaces.Values.
               foreach (OutputInterface outputInterface in doipTable.ointerfaces.Values)
               {
                   // A kind-249 interface is skipped when relays 0 and 4 both have Option set.
                   // Because && stops early, the relays are only indexed for kind 249, and those
                   // interfaces need keys 0 and 4.
                   if (!((int)outputInterface.Kind==249 && outputInterface.mRelays[0].Option && outputInterface.mRelays[4].Option))
                   {
                        // The header record holds the kind, name, three address parts and the
                        // start numbers of each output class. Later lines add these start numbers
                        // to local keys.
                        writer.WriteValues(StringResources.Text2.GetString(1876), outputInterface.GetKind(), outputInterface.Name, outputInterface.Address.CentralUnit, outputInterface.Address.Autobus,
                            outputInterface.Address.AutobusAddress, outputInterface.mRelStart, outputInterface.mDimStart, outputInterface.mMotStart, outputInterface.mInpStart, outputInterface.mSensStart, outputInterface.AudZoneStart, outputInterface.AudSourceStart,
                            outputInterface.OtherDeviceStart, outputInterface.mFanStart);
                        // Only kind 250 gets this extra line carrying the dimmer bitmask.
                        if ((int)outputInterface.Kind == 250)
                        {
                            int dimmernummer = 0;
                            // Sets bit i when dimmer i has Option. For example, dimmers 0 and 3
                            // give 1 + 8 = 9. This needs dimmer keys 0 to 7 to be present.
                            for (int dimmerIndex = 0; dimmerIndex < 8; dimmerIndex++)
                            {
                                if (outputInterface.mDimmers[dimmerIndex].Option)
                                {
                                    dimmernummer = dimmernummer | (1 << dimmerIndex);
                                }
                            }
                            writer.WriteLine(StringResources.Text2.GetString(32442) + dimmernummer);
                        }
                        // Each relay line holds the key, type code 1, the number mRelStart + key,
                        // the escaped name, icon, room, power and Option. With mRelStart 16, key 3
                        // is written as number 19.
                        foreach (KeyValuePair<int, TTRelay> relay in outputInterface.mRelays)
                        {
                            string name = writer.EscapeText(relay.Value.Name, StringResources.Text2.GetString(29948));
                            writer.WriteLine(StringResources.Text2.GetString(32450) + relay.Key + StringResources.Text2.GetString(24444) + 1 + StringResources.Text2.GetString(24444) + 
                                (outputInterface.mRelStart + relay.Key) + StringResources.Text2.GetString(24444) + name + StringResources.Text2.GetString(24444) + 
                                relay.Value.Icon + StringResources.Text2.GetString(24444) + 
                                relay.Value.Room + StringResources.Text2.GetString(24444) + relay.Value.mPower + StringResources.Text2.GetString(24444) + 
                                relay.Value.Option);
                        }
                        // Every dimmer line starts with the key, type code 2, mDimStart + key, the
                        // name, the minimum level, icon, room and power. What follows depends on
                        // the dimmer's class and on the interface kind.
                        foreach (KeyValuePair<int, TTDimmer> dimmer in outputInterface.mDimmers)
                        {
                            string dimmerName = writer.EscapeText(dimmer.Value.Name, StringResources.Text2.GetString(29948));
                            // The class test comes before the interface-kind test, so a
                            // TTPowerFetDimmer always gets the power-fet layout, even on a
                            // kind-159 interface.
                            if (dimmer.Value is TTPowerFetDimmer)
                            {
                                TTPowerFetDimmer powerFetDimmer = dimmer.Value as TTPowerFetDimmer;
                                if(powerFetDimmer.CurveType != null)
                                {
                                    // Power-fet layout appends the lamp type id, the edge type as
                                    // an int, and the curve id and value.
                                    writer.WriteLine(StringResources.Text2.GetString(32450) + dimmer.Key + StringResources.Text2.GetString(24444) + 2 + StringResources.Text2.GetString(24444) + 
                                (outputInterface.mDimStart + dimmer.Key) + StringResources.Text2.GetString(24444) + 
                                dimmerName + StringResources.Text2.GetString(24444) + 
                                        dimmer.Value.MinimumDimLevel + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Icon + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Room + StringResources.Text2.GetString(24444) + dimmer.Value.mPower + StringResources.Text2.GetString(24444) + powerFetDimmer.LampTypeId +
                                    StringResources.Text2.GetString(24444) + ((int)powerFetDimmer.EdgeType) + StringResources.Text2.GetString(24444) + 
                                    powerFetDimmer.CurveType.Id + StringResources.Text2.GetString(24444) + powerFetDimmer.CurveType.Value);
                                }
                                else
                                {
                                    // With no curve type, 0 and 0 are written in the curve fields,
                                    // so the line keeps the same field count as the branch with a
                                    // curve.
                                    writer.WriteLine(StringResources.Text2.GetString(32450) + dimmer.Key + StringResources.Text2.GetString(24444) + 2 + StringResources.Text2.GetString(24444) + 
                                (outputInterface.mDimStart + dimmer.Key) + StringResources.Text2.GetString(24444) + 
                                dimmerName + StringResources.Text2.GetString(24444) + 
                                        dimmer.Value.MinimumDimLevel + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Icon + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Room + StringResources.Text2.GetString(24444) + dimmer.Value.mPower + StringResources.Text2.GetString(24444) + powerFetDimmer.LampTypeId +
                                    StringResources.Text2.GetString(24444) + ((int)powerFetDimmer.EdgeType) + StringResources.Text2.GetString(24444) + 
                                    0 + StringResources.Text2.GetString(24444) + 0);
                                }
                            }
                            else if (outputInterface.GetKind() == 159)
                            {
                                // Dimmers on kind-159 interfaces that are not power-fet end with
                                // their Option flag.
                                writer.WriteLine(StringResources.Text2.GetString(32450) + dimmer.Key + StringResources.Text2.GetString(24444) + 2 + StringResources.Text2.GetString(24444) + 
                                (outputInterface.mDimStart + dimmer.Key) + StringResources.Text2.GetString(24444) + 
                                dimmerName + StringResources.Text2.GetString(24444) + 
                                        dimmer.Value.MinimumDimLevel + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Icon + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Room + StringResources.Text2.GetString(24444) + dimmer.Value.mPower + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Option);
                            }
                            else
                            {
                                // All other dimmers end at the power field, so their lines are
                                // shorter than the other dimmer layouts.
                                writer.WriteLine(StringResources.Text2.GetString(32450) + dimmer.Key + StringResources.Text2.GetString(24444) + 2 + StringResources.Text2.GetString(24444) + 
                                (outputInterface.mDimStart + dimmer.Key) + StringResources.Text2.GetString(24444) + 
                                dimmerName + StringResources.Text2.GetString(24444) + 
                                        dimmer.Value.MinimumDimLevel + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Icon + StringResources.Text2.GetString(24444) + 
                                    dimmer.Value.Room + StringResources.Text2.GetString(24444) + dimmer.Value.mPower);
                            }
                        }
                        foreach (KeyValuePair<int, TTMotor> motor in outputInterface.mMotors)
                        {
                            // The motor's number is set from its dictionary key right before it
                            // writes itself, so the number holds that key at the moment it is
                            // written.
                            motor.Value.SetNumber(motor.Key);
                            motor.Value.WriteToNbt(writer, doipTable);
                        }
                    }
               }
               // Input interfaces write themselves, and only after every output interface.
               foreach (InputInterface inputInterface in doipTable.iinterfaces.Values)
               {
                    inputInterface.WriteToNbt(writer, doipTable);
               }
               // A local mood becomes a type-8 header with key, name, toggle and dimmable, a
               // room/icon line and ten output sets. The helper's result is ignored here, and
               // mOutput must have ten entries.
               foreach (KeyValuePair<int, TTLocalMood> localMoodEntry in doipTable.localmoods)
               {
                   TTLocalMood localMood = localMoodEntry.Value;
                   writer.WriteValues(StringResources.Text2.GetString(1858), 8, localMoodEntry.Key, localMood.Name, localMood.mToggle, localMood.Dimmable);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + localMood.Room + StringResources.Text2.GetString(24444) + localMood.Icon);
                   for (int outputIndex = 0; outputIndex < 10; outputIndex++)
                   {
                       WriteTtFncSet(localMood.mOutput[outputIndex], writer);
                   }
                   // When a dim group shares this mood's key, one extra record with fixed fields
                   // 13, the mood's centrale, the key, 0, 255 and 0 is written after the outputs.
                   if (doipTable.dimmerGroups.ContainsKey(localMoodEntry.Key))
                   {
                       writer.WriteValues(StringResources.Text2.GetString(8420), StringResources.Text2.GetString(8528), 13, localMood.Centrale, localMoodEntry.Key, 0, 255, 0, StringResources.Text2.GetString(32458));
                   }
               }
                // A dim group becomes a type-13 header, one set per member dimmer and one
                // fixed-shape record per subgroup. That record uses the group's Centrale with the
                // subgroup's key, in the same shape as the local-mood record above.
                foreach (KeyValuePair<int, TTDimGroup> dimGroupEntry in doipTable.dimmerGroups)
                {
                    TTDimGroup dimGroup = dimGroupEntry.Value;
                    writer.WriteValues(StringResources.Text2.GetString(1858), 13, dimGroupEntry.Key, dimGroup.Name);
                    foreach (TTFncSet fncSet in dimGroup.Dimmers)
                    {
                        WriteTtFncSet(fncSet, writer);
                    }
                    foreach (KeyValuePair<int, TTDimGroup> subGroup in dimGroup.SubDimGroups)
                    {
                        writer.WriteValues(StringResources.Text2.GetString(8420), StringResources.Text2.GetString(8528), 13, dimGroup.Centrale, subGroup.Key, 0, 255, 0, StringResources.Text2.GetString(32458));
                    }
                }
               // A timed mood gets a type-9 header without the dimmable field, and the indices of
               // the outputs actually written are collected for the delay line.
               foreach (KeyValuePair<int, TTLocalMood> timedMoodEntry in doipTable.timedlmoods)
               {
                   TTLocalMood timedMood = timedMoodEntry.Value;
                   List<int> writtenOutputs = new List<int>();
                   writer.WriteValues(StringResources.Text2.GetString(1858), 9, timedMoodEntry.Key, timedMood.Name, timedMood.mToggle);
                   for (int outputIndex = 0; outputIndex < 10; outputIndex++)
                   {
                       if (WriteTtFncSet(timedMood.mOutput[outputIndex], writer))
                       {
                           writtenOutputs.Add(outputIndex);
                       }
                   }
                   // Only the delays of the written outputs are kept, so if outputs 0 and 5 were
                   // written, delays 0 and 5 end up in the line.
                   string delays = "";
                   foreach (int delayIndex in writtenOutputs)
                   {
                       delays = delays + StringResources.Text2.GetString(24444) + timedMood.mDelay[delayIndex];
                   }
                   // Room and icon come first, then the collected delays. When no output was
                   // written, the line holds only room and icon.
                   writer.WriteLine(StringResources.Text2.GetString(32442) + timedMood.Room + StringResources.Text2.GetString(24444) + timedMood.Icon + delays);
               }
               // A step function has a type-118 header and the same layout as a local mood,
               // without the dimmable field and without the dim-group record.
               foreach (KeyValuePair<int, TTLocalMood> stepEntry in doipTable.stepfuncties)
               {
                   TTLocalMood stepFunction = stepEntry.Value;
                   writer.WriteValues(StringResources.Text2.GetString(1858), 118, stepEntry.Key, stepFunction.Name, stepFunction.mToggle);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + stepFunction.Room + StringResources.Text2.GetString(24444) + stepFunction.Icon);
                   for (int outputIndex = 0; outputIndex < 10; outputIndex++)
                   {
                       WriteTtFncSet(stepFunction.mOutput[outputIndex], writer);
                   }
               }
               // A general mood has a type-10 header with its centrale and GetGlobal(), then a
               // room/icon line, then per-centrale levels and extended functions.
               foreach (KeyValuePair<int, TTGeneralMood> generalMoodEntry in doipTable.generalmoods)
               {
                   TTGeneralMood generalMood = generalMoodEntry.Value;
                   writer.WriteValues(StringResources.Text2.GetString(1858), 10, generalMoodEntry.Key, generalMood.Name, generalMood.Centrale, generalMood.GetGlobal());
                   writer.WriteLine(StringResources.Text2.GetString(32442) + generalMood.Room + StringResources.Text2.GetString(24444) + generalMood.Icon);
                   // Only centrales that appear as keys in mRlvl are visited. For each one, relays
                   // 1 up to and including GetMaxRelais are scanned, and dimmers from 1 up to but
                   // not including GetMaxDimmer.
                   foreach (int centrale in generalMood.mRlvl.Keys)
                   {
                       for (short relayNumber = 1; relayNumber <= doipTable.GetMaxRelais(); relayNumber = (short)(relayNumber + 1))
                       {
                           // An output is skipped when its level is 3 or when GetName gives an
                           // empty name for it, so only named outputs with another level reach the
                           // file.
                           if (generalMood.GetRlvl((int)relayNumber, centrale) != 3 && doipTable.GetName(1, (int)relayNumber, centrale) != "")
                           {
                               // A relay is written as a new set (1, number, centrale, 0, level,
                               // 0) tagged 'r'.
                               WriteTtFncSetWithType(new TTFncSet(1, relayNumber, (byte)centrale, 0, (byte)generalMood.GetRlvl((int)relayNumber, centrale), 0), writer, 'r');
                           }
                       }
                       for (short dimmerNumber = 1; dimmerNumber < doipTable.GetMaxDimmer(); dimmerNumber = (short)(dimmerNumber + 1))
                       {
                           if (generalMood.GetDlvl((int)dimmerNumber, centrale) != 3 && doipTable.GetName(2, (int)dimmerNumber, centrale) != "")
                           {
                               // The last byte packs fadeIn into the low four bits and fadeOut
                               // into the high bits. For example, fadeIn 3 and fadeOut 2 give 3 +
                               // 32 = 35.
                               WriteTtFncSetWithType(new TTFncSet(2, dimmerNumber, (byte)centrale, 2, (byte)generalMood.GetDlvl((int)dimmerNumber, centrale), (byte)(doipTable.glbVar.fadeIn + doipTable.glbVar.fadeOut * 16)), writer, 'd');
                           }
                       }
                   }
                   // Of the five extended functions, only those with a non-zero mFnc are written.
                   for (int extIndex = 0; extIndex < 5; extIndex++)
                   {
                       if (generalMood.GetExtFncs(extIndex).mFnc != 0)
                       {
                           WriteTtFncSet(generalMood.GetExtFncs(extIndex), writer);
                       }
                   }
               }
               foreach (KeyValuePair<int, TTRGBDimmer> rgbEntry in doipTable.rgbDimmers)
               {
                   TTRGBDimmer rgbDimmer = rgbEntry.Value;
                   // The header key is rgbDimmer.Load, not the dictionary key. After the room/icon
                   // line, the red, green and blue sets follow, tagged 'r', 'g' and 'b'.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 217, rgbDimmer.Load, rgbDimmer.Name, rgbDimmer.Centrale);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + rgbDimmer.Room + StringResources.Text2.GetString(24444) + rgbDimmer.Icon);
                   WriteTtFncSetWithType(rgbDimmer.mRood, writer, 'r');
                   WriteTtFncSetWithType(rgbDimmer.mGroen, writer, 'g');
                   WriteTtFncSetWithType(rgbDimmer.mBlauw, writer, 'b');
               }
               foreach (KeyValuePair<int, TTTransFnc> transEntry in doipTable.transfncs)
               {
                   TTTransFnc transFnc = transEntry.Value;
                   // A trans function is a type-11 header followed by one output set.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 11, transEntry.Key, transFnc.Name);
                   WriteTtFncSet(transFnc.mOutput, writer);
               }
               foreach (KeyValuePair<int, TTTimedFnc> timedEntry in doipTable.timedfncs)
               {
                   TTTimedFnc timedFnc = timedEntry.Value;
                   // A timed function writes a type-5 header and its output set, then room, icon
                   // and delay on one line.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 5, timedEntry.Key, timedFnc.Name);
                   WriteTtFncSet(timedFnc.mOutput, writer);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + timedFnc.Room + StringResources.Text2.GetString(24444) 
                       + timedFnc.Icon + StringResources.Text2.GetString(24444) + timedFnc.mDelay);
               }
               foreach (KeyValuePair<int, TTMotionDetector> motionEntry in doipTable.motionDetectors)
               {
                   TTMotionDetector motionDetector = motionEntry.Value;
                   // A motion detector writes a type-12 header. Its light condition ('l') and
                   // extra condition ('c') appear only when present, and the output set is always
                   // written.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 12, motionEntry.Key, motionDetector.Name);
                   if (motionDetector.HasLightCondition())
                   {
                       WriteTtFncSetWithType(motionDetector.LightCondition, writer, 'l');
                   }
                   if (motionDetector.HasExtraCondition())
                   {
                       WriteTtFncSetWithType(motionDetector.ExtraCondition, writer, 'c');
                   }
                   WriteTtFncSet(motionDetector.Output, writer);
                   if(motionDetector.InterfaceAddress != null)
                   {
                       // Delay comes first, then the interface address string from GetNbtString.
                       writer.WriteLine(StringResources.Text2.GetString(32442) + motionDetector.Delay + StringResources.Text2.GetString(24444) + 
                           motionDetector.InterfaceAddress.GetNbtString());
                   }
                   else
                   {
                       // With no interface address, the line ends in a separator with an empty
                       // field.
                       writer.WriteLine(StringResources.Text2.GetString(32442) + motionDetector.Delay + StringResources.Text2.GetString(24444));
                   }
               }
               foreach (KeyValuePair<int, TTIfElseFnc> ifElseEntry in doipTable.ifelsefncs)
               {
                   TTIfElseFnc ifElseFnc = ifElseEntry.Value;
                   writer.WriteValues(StringResources.Text2.GetString(1858), 4, ifElseEntry.Key, ifElseFnc.Name);
                   // The true branch ('t') and the false branch ('e') are only written when the
                   // condition set ('i') was written.
                   if (WriteTtFncSetWithType(ifElseFnc.mCondition, writer, 'i'))
                   {
                       WriteTtFncSetWithType(ifElseFnc.mContrue, writer, 't');
                       WriteTtFncSetWithType(ifElseFnc.mConfalse, writer, 'e');
                   }
               }
               foreach (KeyValuePair<int, TTCondition> conditionEntry in doipTable.conditions)
               {
                   TTCondition condition = conditionEntry.Value;
                   List<int> writtenConditionOutputs = new List<int>();
                   // A condition writes a type-60 header and up to five output sets, recording the
                   // index of each one written.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 60, conditionEntry.Key, condition.Name);
                   for (int outputIndex = 0; outputIndex < 5; outputIndex++)
                   {
                       if (WriteTtFncSet(condition.GetOutput(outputIndex), writer))
                       {
                           writtenConditionOutputs.Add(outputIndex);
                       }
                   }
                   // The logic line starts with its own resource prefix. When no output was
                   // written, it holds only that prefix.
                   string logicLine = StringResources.Text2.GetString(8594);
                   // This uses the same index rule as the timed mood delays: a logic value is
                   // written only when its index is among the written output indices.
                   foreach (int logicIndex in writtenConditionOutputs)
                   {
                       logicLine = logicLine + StringResources.Text2.GetString(24444) + condition.GetLogic(logicIndex);
                   }
                   writer.WriteLine(logicLine);
               }
               foreach (KeyValuePair<int, TTProcesFnc> procesEntry in doipTable.procesfncs)
               {
                   TTProcesFnc procesFnc = procesEntry.Value;
                   // A process function writes a type-3 header, a check set 'c' and an output set
                   // 'o'. It always ends with settings 0 and 1 on one line.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 3, procesEntry.Key, procesFnc.Name);
                   WriteTtFncSetWithType(procesFnc.mChk, writer, 'c');
                   WriteTtFncSetWithType(procesFnc.mOutp, writer, 'o');
                   writer.WriteLine(StringResources.Text2.GetString(32442) + procesFnc.GetSetting(0) + StringResources.Text2.GetString(24444) + procesFnc.GetSetting(1));
               }
               // Calculations and motor functions write their own blocks.
               foreach(KeyValuePair<int, TTCalculation> calculation in doipTable.calculations)
                {
                    calculation.Value.WriteToNbt(writer, doipTable);
                }
               foreach (KeyValuePair<int, TTMotorFnc> mfnc in doipTable.motorfncs)
                {
                    mfnc.Value.WriteToNbt(writer, doipTable);
                }
               foreach (KeyValuePair<int, TTFanFnc> fanEntry in doipTable.fanfncs)
               {
                   TTFanFnc fanFnc = fanEntry.Value;
                   // A fan function writes a type-7 header. The fan set 'f' only follows when the
                   // light set 'l' was written, while the setting/delay line is always written.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 7, fanEntry.Key, fanFnc.Name);
                   if (WriteTtFncSetWithType(fanFnc.mOutplight, writer, 'l'))
                   {
                       WriteTtFncSetWithType(fanFnc.mOutpfan, writer, 'f');
                   }
                   writer.WriteLine(StringResources.Text2.GetString(32442) + fanFnc.mSetting + StringResources.Text2.GetString(24444) + fanFnc.mDelay);
               }
               foreach (KeyValuePair<int, TTVentilation> ventEntry in doipTable.ventfncs)
               {
                   TTVentilation ventilation = ventEntry.Value;
                   // A ventilation function writes a type-19 header with its centrale. The control
                   // type and supported speeds are cast to int on the room/icon line.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 19, ventEntry.Key, ventilation.Name, ventilation.Centrale);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + ventilation.Room + StringResources.Text2.GetString(24444) + ventilation.Icon + StringResources.Text2.GetString(24444) + 
                       (int)ventilation.VentilationControlType + StringResources.Text2.GetString(24444) + 
                       (int)ventilation.SupportedFanSpeeds);
                   foreach (KeyValuePair<int, TTFncSet> functionSet in ventilation.FunctionSetList)
                   {
                       // Each set is tagged with the character 48 + key, which is '0' + key: key 0
                       // gives '0' and key 3 gives '3'.
                       WriteTtFncSetWithType(functionSet.Value, writer, (char)(48 + functionSet.Key));
                   }
               }
               foreach (KeyValuePair<int, TTFanCoil> fanCoilEntry in doipTable.fanCoilFunctions)
               {
                   TTFanCoil fanCoil = fanCoilEntry.Value;
                   // A fan coil writes a type-22 header, then a second record with the control
                   // type, fan speeds and the heating, cooling and auto-mode parameters in that
                   // order. Its function sets use the same '0' + key tags as ventilation.
                   writer.WriteValues(StringResources.Text2.GetString(1858), 22, fanCoilEntry.Key, fanCoil.Name, fanCoil.Centrale);
                   writer.WriteValues(StringResources.Text2.GetString(8594), (int)fanCoil.VentilationControlType, (int)fanCoil.SupportedFanSpeeds, 
                       fanCoil.mTMinHeating, fanCoil.mHysteresisHeating, fanCoil.mTMaxCooling, fanCoil.mHysteresisCooling, fanCoil.mAutoSummerWinter,
                       fanCoil.mAutoModeHysteresis);
                   foreach (KeyValuePair<int, TTFncSet> functionSet in fanCoil.FunctionSetList)
                   {
                       WriteTtFncSetWithType(functionSet.Value, writer, (char)(48 + functionSet.Key));
                   }
               }
               // The centrale number starts at 1 and is reset for each flag and each message, so
               // one entry's value never carries over to the next.
               byte centraleNumber = 1;
               foreach (KeyValuePair<int, TTFlag> flagEntry in doipTable.flags)
               {
                   TTFlag flag = flagEntry.Value;
                   centraleNumber = 1;
                   if (!singleCentrale && doipTable.centrales.Count > 1)
                   {
                       // Only with several centrales, and when singleCentrale is false, is the
                       // flag's centrale looked up through ZoekCentrale with 15, the key found for
                       // this flag via IndexOfValue, and 0.
                       centraleNumber = (byte)ZoekCentrale(15, doipTable.flags.Keys[doipTable.flags.IndexOfValue(flag)], doipTable, 0);
                   }
                   writer.WriteValues(StringResources.Text2.GetString(1858), 15, flagEntry.Key, flag.Name, centraleNumber);
                   writer.WriteLine(StringResources.Text2.GetString(32442) + flag.Room + StringResources.Text2.GetString(24444) + flag.Icon);
               }
               foreach (KeyValuePair<int, TTMessage> messageEntry in doipTable.messages)
               {
                   TTMessage message = messageEntry.Value;
                   centraleNumber = 1;
                   if (message.mMessageType != 2)
                   {
                       // Messages of type other than 2 refresh their LCD info from the input
                       // interfaces and GUIs before mInterfaces is read below.
                       message.CheckLcdInfo(doipTable.iinterfaces, doipTable.guis, true);
                       if (!singleCentrale && doipTable.centrales.Count > 1 && message.mInterfaces != null && message.mInterfaces.Count > 0)
                       {
                           // The centrale comes from bits 12 to 15 of the first interface key: key
                           // 0x3012 (12306) masked with 0xF000 and shifted right by 12 gives 3.
                           centraleNumber = (byte)((message.mInterfaces.Values[0].mKey & 61440) >> 12);
                       }
                   }
                   writer.WriteValues(StringResources.Text2.GetString(1858), 54, messageEntry.Key, message.Name, message.mMessageType, centraleNumber);
                   // PadRight only lengthens, so texts shorter than 16 characters are padded with
                   // spaces while longer texts are kept whole.
                   int text1Length = 16;
                   int text2Length = 16;
                   string line1 = message.GetText1().PadRight(text1Length, ' ');
                   string line2 = message.GetText2().PadRight(text2Length, ' ');
                   string str = StringResources.Text2.GetString(32442) + line1 + StringResources.Text2.GetString(24444) + line2 + StringResources.Text2.GetString(24444);
                   if (message.mMessageType != 2)
                   {
                       // Each visible LCD key is appended with a trailing separator, and the beeps
                       // value closes the line.
                       foreach (LcdInfo lcdInfo in message.mInterfaces.Values)
                       {
                           if (lcdInfo.mVisible)
                           {
                               str = str + lcdInfo.mKey + StringResources.Text2.GetString(24444);
                           }
                       }
                       str += message.GetBeeps();
                   }
                   else
                   {
                       // Type-2 messages rebuild line2 with one resource string replaced by
                       // another. The line is then recomposed from the new line2, and each e-mail
                       // address is added with a trailing separator.
                       line2 = message.GetText2().PadRight(text2Length, ' ').Replace(StringResources.Text2.GetString(26374), StringResources.Text2.GetString(29994));
                       str = StringResources.Text2.GetString(32442) + line1 + StringResources.Text2.GetString(24444) + line2 + StringResources.Text2.GetString(24444);
                       foreach (string emailAddress in message.mEMailAdressen)
                       {
                           str = str + emailAddress + StringResources.Text2.GetString(24444);
                       }
                   }
                   writer.WriteLine(str);
               }
               // The file is closed only on this path, after every section has been written.
               writer.CloseFile();
           }
           catch (IOException)
           {
               // An IOException from any write shows a message box and makes the method return
               // false.
               MessageBox.Show(StringResources.Text2.GetString(32236));
               return false;
           }
           return true;
        }
    }
}
