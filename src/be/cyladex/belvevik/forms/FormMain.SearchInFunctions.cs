/*
 * Builds a reverse-reference tree for one target address, given as function type, load number and
 * central unit, where a unit of -1 matches any unit. It scans the tables of the DoipTable
 * singleton for entries that point at that address and adds a child TreeNode under the given node
 * for each one. For most kinds of entry it then calls ZoekFunctie with that entry as the new
 * target, so the tree grows into chains of dependants. The form fields mZoekFuncties,
 * mMainNodeText, mOverFlowError and mSearchError are shared across the recursion, and a call with
 * steps 0 resets them. The notUsed and noOutputs lists are passed through every call and updated
 * in place.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using NBTTABLE;
using System.Security.Cryptography.X509Certificates;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using System.Management;


namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {
        //zoek een functie in alle ander TT functies //20/11/2015
        public void ZoekFunctieInFunctions(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {

            // A steps value of 0 marks the top-level call of a new search. The visit record is
            // cleared and a header of the form "parent, node" is stored; the depth-limit message
            // later prints this header first. At this level trnode must have a parent, or reading
            // Parent.Text throws.
            if (steps == 0)
            {
                mZoekFuncties.Clear();
                mMainNodeText = trnode.Parent.Text + ", " + trnode.Text;
            }

            // The address is folded into one integer key. For example, fnc 3 and ld 7 give 3 *
            // 65535 + 7 = 196612.
            int functionaddr = fnc * 65535 + ld;

            // On the first visit the value stored is [fnc, ld, 0]. The third element counts repeat
            // visits, so an address reached three times ends with 2.
            if (!mZoekFuncties.ContainsKey(functionaddr))
            {
                mZoekFuncties.Add(fnc * 65535 + ld, new int[] { fnc, ld, 0 });
            }
            else
            {
                // This is a repeat visit of the same address within this search. Only addresses
                // whose count is above 0 are listed in the depth-limit message.
                mZoekFuncties[functionaddr][2]++;
            }

            // steps is raised before any recursive call below, so every child search receives the
            // deeper value. The top-level call passes 0, and its direct children see 1.
            steps++;
            // There are two depth bands. At depths 21 to 30 the current node turns red and the
            // search goes on. Above 30 the call stops at once and does not scan any table.
            if (steps > 20)
            {
                // The flag is set for any depth above 20 and is never cleared in this method, so
                // callers can read it after the search to see that the limit was reached.
                mOverFlowError = true;
                if (steps > 30)
                {
                    // Above depth 30 the flag alternates between calls. If it is already set, it
                    // is cleared and the call returns without a message. Otherwise it is set, the
                    // message is shown, and the call returns.
                    if (mSearchError)
                    {
                        mSearchError = false;
                        return;
                    }
                    else
                    {
                        mSearchError = true;

                        // The message text starts with the stored header. It then adds one line
                        // per address visited more than once, formatted by MakeString with the
                        // short name indexed by that function type and the current cen. The lines
                        // follow the sorted key order of mZoekFuncties.
                        ShortNames sn = new ShortNames();
                        string funcs = mMainNodeText + "\n";
                        for (int i = 0; i < mZoekFuncties.Count; i++)
                        {
                            int[] funcadd = mZoekFuncties.Values[i];
                            if (funcadd[2] > 0)
                            {
                                funcs += DoipTableManager.Instance.DoipTable.MakeString(funcadd[0], funcadd[1], sn.FncShort[funcadd[0]], cen);
                                funcs += "\n";
                            }
                        }

                        // Once the warning is shown, the method returns without scanning, so this
                        // node gets no children. A parent that checks for an empty Nodes
                        // collection then treats it as unused.
                        MessageBox.Show(RsmText.GetString("msbText1") + "\n" + RsmText.GetString("msbText23") + " \n\n" + funcs, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // At depths 21 to 30 the node is only marked. EnsureVisible expands its
                    // ancestors and scrolls the tree to it, so the deep branch stays on screen
                    // while the search continues.
                    trnode.ForeColor = Color.Red;
                    trnode.EnsureVisible();
                }
            }

            //Often used dynamic tables
            SortedList<int, TTSensor> sensors;
            // These locals alias collections of the DoipTable. Each one is assigned just before
            // the loop that reads it.
            SortedList<int, TTGeneralMood> generalmoods;
            SortedList<int, TTLocalMood> timedlmoods;
            SortedList<int, TTLocalMood> stepFuncs;
            SortedList<int, TTLocalMood> localmoods;
            SortedList<int, TTRGBDimmer> rgbDimmers;
            SortedList<int, TTFanFnc> fanfncs;
            SortedList<int, TTCondition> conditions;
            SortedList<int, TTIfElseFnc> ifelsefncs;
            SortedList<int, TTProcesFnc> procesfncs;
            SortedList<int, TTMessage> messages;
            SortedList<int, TTTimedFnc> timedfncs;
            SortedList<int, TTTransFnc> transfncs;
            SortedList<int, InputInterface> iinterfaces;

            //Find in start function
            if (DoipTableManager.Instance.DoipTable.glbVar.outpStart.mFnc == fnc && DoipTableManager.Instance.DoipTable.glbVar.outpStart.Load == ld)
                if (DoipTableManager.Instance.DoipTable.glbVar.outpStart.mCentrale == cen || cen == -1)
                {
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tFunctions] + " " + RsmText.GetString("START_FNC"));
                    node.Tag = new int[2] { (int)Functions.tFunctions, 0 };
                    trnode.Nodes.Add(node);
                }

            //Find in alarm functions
            if (DoipTableManager.Instance.DoipTable.glbVar.service.mAlarm.mFnc == fnc && DoipTableManager.Instance.DoipTable.glbVar.service.mAlarm.Load == ld)
                if (DoipTableManager.Instance.DoipTable.glbVar.service.mAlarm.mCentrale == cen || cen == -1)
                {
                    // The alarm output follows the same rule as the start output, but its tag
                    // carries 1 instead of 0 so the two can be told apart.
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tFunctions] + " " + RsmText.GetString("ALARM_FNC"));
                    node.Tag = new int[2] { (int)Functions.tFunctions, 1 };
                    trnode.Nodes.Add(node);
                }


            //Find in clocks on site
            foreach (KeyValuePair<int, TTClockLine> item in DoipTableManager.Instance.DoipTable.clocks)
            {
                // Clock lines are matched through AddresEquals on their single output. They use
                // image index 4 and are leaves, with no recursive search.
                if (item.Value.mOutput.AddresEquals(cen, fnc, ld))
                {
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tClocks] + " " + item.Value.MakeNodeText(DoipTableManager.Instance.DoipTable), 4, 4);
                    node.Tag = new int[2] { (int)Functions.tClocks, item.Key };
                    trnode.Nodes.Add(node);
                }
            }

            //find in users and groups
            ZoekFunctieInUsersAndGroups(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);

            //find in sensors
            sensors = DoipTableManager.Instance.DoipTable.sensors;
            // Values and Keys are read at the same index i, so every node text, tag and recursive
            // call uses the key that belongs to the sensor being checked.
            for (int i = 0; i < sensors.Count; i++)
            {
                TTSensor sens = sensors.Values[i];
                // A CylaDex temperature sensor has two function slots, j = 0 and 1. Every other
                // sensor is checked only on slot 0.
                if (sens.IsCyladexTemperatureSensor())
                {
                    // Matches from both slots are gathered first. A sensor that matches on both
                    // slots therefore gives two sibling nodes, and each of them gets its own set
                    // of recursive searches.
                    List<TreeNode> sonNodes = new List<TreeNode>();
                    for (int j = 0; j < 2; j++)
                    {
                        // The searched function type decides which loads of the slot are compared.
                        // A continue inside this switch moves on to the next slot j, not to the
                        // next sensor.
                        switch (fnc)
                        {
                            case (int)Functions.tResistor:
                                // When a resistor is searched, the slot's own function decides the
                                // comparison. Value and up/down slots compare load 1,
                                // general-input slots compare loads 1 to 3, and any other slot
                                // function never matches.
                                int sensFnc = sens.GetFnc(j);
                                switch (sensFnc)
                                {
                                    case (int)Functions.tUpDownSens:
                                    case (int)Functions.tValueSens:
                                        // Because && binds tighter than ||, the slot is skipped
                                        // when the load differs, or when the unit differs while
                                        // cen is not -1.
                                        if (sens.GetLd1(j) != ld || sens.Centrale != cen && cen != -1)
                                            continue;
                                        break;
                                    case (int)Functions.tGenInput:
                                    case (int)Functions.tRSGenInput:
                                        // A general or RS general input matches if any of its
                                        // three loads equals ld. The unit filter is the same as
                                        // for value sensors.
                                        if ((sens.GetLd1(j) != ld && sens.GetLd2(j) != ld && sens.GetLd3(j) != ld) || sens.Centrale != cen && cen != -1)
                                            continue;
                                        break;
                                    default:
                                        // Any other slot function is skipped for a resistor
                                        // search, so no node is added for this slot.
                                        continue;
                                }
                                sonNodes.Add(new TreeNode(GlbVar.FncShort[(int)Functions.tTempSensors] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTempSensors, sensors.Keys[i], (int)sens.Centrale), 2, 2));
                                break;

                            case (int)Functions.tHeating:
                                // For heating, the slot must itself be a heating slot, and it is
                                // compared on load 2, not load 1.
                                if (sens.GetFnc(j) != (int)Functions.tHeating || sens.GetLd2(j) != ld || sens.Centrale != cen && cen != -1)
                                    continue;
                                sonNodes.Add(new TreeNode(GlbVar.FncShort[(int)Functions.tTempSensors] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTempSensors, sensors.Keys[i], (int)sens.Centrale), 2, 2));
                                break;

                            case (int)Functions.tRGBLed:
                            case (int)Functions.tColorLed:
                                // LED searches require the slot's function to equal the searched
                                // type and its load 1 to equal ld. The unit must match, or cen
                                // must be -1.
                                if (sens.GetFnc(j) == fnc && sens.GetLd1(j) == ld)
                                    if (sens.Centrale == cen || cen == -1)
                                        sonNodes.Add(new TreeNode(GlbVar.FncShort[(int)Functions.tTempSensors] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTempSensors, sensors.Keys[i], (int)sens.Centrale), 2, 2));
                                break;
                            // No other searched type matches a temperature sensor slot, so
                            // sonNodes stays empty and nothing is added.
                            default:
                                break;
                        }
                    }

                    foreach (TreeNode item in sonNodes)
                    {
                        // Each node is tagged with the sensor key. The search then continues into
                        // six sensor-variable types, passing the sensor key as the load and the
                        // sensor's own unit, so things that use those variables appear under this
                        // node.
                        item.Tag = new int[] { (int)Functions.tTempSensors, sensors.Keys[i] };
                        trnode.Nodes.Add(item);
                        ZoekFunctie((int)Functions.tSensIRVars, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                        ZoekFunctie((int)Functions.tSensDinVars, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                        ZoekFunctie((int)Functions.tSensAinVars, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                        ZoekFunctie((int)Functions.tSensLogicVars, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                        ZoekFunctie((int)Functions.tSensDimVars, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                        ZoekFunctie((int)Functions.tSensACounter, sensors.Keys[i], steps, item, (int)sens.Centrale, notUsed, noOutputs);
                    }

                }
                else
                {
                    // Battery-level, RTC, time-zone and longitude adjustment sensors are left out
                    // completely. They never appear in the tree.
                    if (sens.GetSensType() != (int)SType.tAdjBatLevel && sens.GetSensType() != (int)SType.tAdjRTC && sens.GetSensType() != (int)SType.tAdjTimeZone && sens.GetSensType() != (int)SType.tAdjLongitude)
                    {
                        // Sensors that are not CylaDex temperature sensors are compared on slot 0
                        // only: function and load 1, then the unit.
                        if (sens.GetFnc(0) == fnc && sens.GetLd1(0) == ld)
                            if (sens.Centrale == cen || cen == -1)
                            {
                                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tTempSensors] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTempSensors, sensors.Keys[i], (int)sens.Centrale), 2, 2);
                                node.Tag = new int[] { (int)Functions.tTempSensors, sensors.Keys[i] };
                                trnode.Nodes.Add(node);
                                ZoekFunctie((int)Functions.tSensIRVars, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                                ZoekFunctie((int)Functions.tSensDinVars, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                                ZoekFunctie((int)Functions.tSensAinVars, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                                ZoekFunctie((int)Functions.tSensLogicVars, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                                ZoekFunctie((int)Functions.tSensDimVars, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                                ZoekFunctie((int)Functions.tSensACounter, sensors.Keys[i], steps, node, (int)sens.Centrale, notUsed, noOutputs);
                            }
                    }
                }
            }

            //find in general moods
            generalmoods = DoipTableManager.Instance.DoipTable.generalmoods;
            // General moods store levels per output, not addresses. For relays and dimmers the
            // mood is a match when its level for this load differs from tNoChange.
            for (int i = 0; i < generalmoods.Count; i++)
            {
                bool found = false;
                // cen is passed into GetRlvl and GetDlvl, not compared here, so the handling of -1
                // depends on those methods.
                if (fnc == (int)Functions.tOutpRelay)
                {
                    if (generalmoods.Values[i].GetRlvl(ld, cen) != (int)Level.tNoChange)
                        found = true;
                }
                else if (fnc == (int)Functions.tOutpDimmer)
                {
                    if (generalmoods.Values[i].GetDlvl(ld, cen) != (int)Level.tNoChange)
                        found = true;
                }
                else
                {
                    // For other types, the five extra function slots are scanned and the first
                    // match stops the scan. No unit is compared on this path.
                    for (int j = 0; j < 5; j++)
                    {
                        if (generalmoods.Values[i].GetExtFncs(j).mFnc == fnc && generalmoods.Values[i].GetExtFncs(j).Load == ld)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    // The noOutputs indexer needs key 10 to exist, or SortedList throws
                    // KeyNotFoundException. Remove on a key that is not in the inner list does
                    // nothing. This holds for every noOutputs lookup below.
                    noOutputs[10].Remove(generalmoods.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tFMood] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tFMood, generalmoods.Keys[i], (int)generalmoods.Values[i].Centrale), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tFMood, generalmoods.Keys[i] };
                    trnode.Nodes.Add(node);
                    // This call uses the overload that also takes the mood's Icon and Room, along
                    // with the mood's own unit.
                    ZoekFunctie((int)Functions.tFMood, generalmoods.Keys[i], steps, generalmoods.Values[i].Icon, generalmoods.Values[i].Room, node, (int)generalmoods.Values[i].Centrale, notUsed, noOutputs);
                    // An entry whose subtree came back empty is recorded as not used. This also
                    // happens when the recursive call stopped at the depth limit and added
                    // nothing.
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tFMood, generalmoods.Keys[i], notUsed);
                }
            }


            //find in timed moods
            timedlmoods = DoipTableManager.Instance.DoipTable.timedlmoods;
            for (int i = 0; i < timedlmoods.Count; i++)
            {
                bool found = false;
                // Timed moods have ten output slots. The first slot whose function, load and unit
                // match ends the scan.
                for (int j = 0; j < 10; j++)
                {
                    if (timedlmoods.Values[i].mOutput[j].mFnc == fnc && timedlmoods.Values[i].mOutput[j].Load == ld)
                        if (timedlmoods.Values[i].mOutput[j].mCentrale == cen || cen == -1)
                        {
                            found = true;
                            break;
                        }
                }

                if (found)
                {
                    // When FunctionIsParent reports true for this node and mood, the mood is added
                    // in orange without recursion. In that case neither noOutputs nor notUsed is
                    // touched.
                    if (!FunctionIsParent(trnode, (int)Functions.tTimedMood, timedlmoods.Keys[i]))
                    {
                        noOutputs[9].Remove(timedlmoods.Keys[i]);
                        // Timed moods are formatted and searched with unit -1, so their own
                        // dependants are found on any unit.
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tTimedMood] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTimedMood, timedlmoods.Keys[i], -1), 2, 2);
                        node.Tag = new int[2] { (int)Functions.tTimedMood, timedlmoods.Keys[i] };
                        trnode.Nodes.Add(node);
                        ZoekFunctie((int)Functions.tTimedMood, timedlmoods.Keys[i], steps, timedlmoods.Values[i].Icon, timedlmoods.Values[i].Room, node, -1, notUsed, noOutputs);
                        if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tTimedMood, timedlmoods.Keys[i], notUsed);
                    }
                    else
                    {
                        // This orange node has no children and no further search, which ends the
                        // branch at this mood.
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tTimedMood] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTimedMood, timedlmoods.Keys[i], -1), 2, 2);
                        node.ForeColor = Color.Orange;
                        node.Tag = new int[2] { (int)Functions.tTimedMood, timedlmoods.Keys[i] };
                        trnode.Nodes.Add(node);
                    }
                }
            }

            //find in stepfuncs
            stepFuncs = DoipTableManager.Instance.DoipTable.stepfuncties;
            // Step functions use the same ten-slot TTLocalMood layout as moods but are tagged and
            // searched as tSwitchIndex. Unlike timed moods, they are recursed into without a
            // FunctionIsParent check.
            for (int i = 0; i < stepFuncs.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < 10; j++)
                {
                    if (stepFuncs.Values[i].mOutput[j].mFnc == fnc && stepFuncs.Values[i].mOutput[j].Load == ld)
                        if (stepFuncs.Values[i].mOutput[j].mCentrale == cen || cen == -1)
                        {
                            found = true;
                            break;
                        }
                }

                if (found)
                {
                    // From here on, noOutputs is indexed by the enum value of the entry's own
                    // kind. The same key-must-exist rule applies.
                    noOutputs[(int)Functions.tSwitchIndex].Remove(stepFuncs.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tSwitchIndex] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tSwitchIndex, stepFuncs.Keys[i], -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tSwitchIndex, stepFuncs.Keys[i] };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.tSwitchIndex, stepFuncs.Keys[i], steps, stepFuncs.Values[i].Icon, stepFuncs.Values[i].Room, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tSwitchIndex, stepFuncs.Keys[i], notUsed);
                }
            }

            //find in localmoods
            localmoods = DoipTableManager.Instance.DoipTable.localmoods;
            // Local moods follow the step-function pattern, with ten slots, unit -1 for the
            // recursion, and no FunctionIsParent check.
            for (int i = 0; i < localmoods.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < 10; j++)
                {
                    if (localmoods.Values[i].mOutput[j].mFnc == fnc && localmoods.Values[i].mOutput[j].Load == ld)
                        if (localmoods.Values[i].mOutput[j].mCentrale == cen || cen == -1)
                        {
                            found = true;
                            break;
                        }
                }

                if (found)
                {
                    noOutputs[(int)Functions.tLocalMood].Remove(localmoods.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tLocalMood] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tLocalMood, localmoods.Keys[i], -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tLocalMood, localmoods.Keys[i] };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.tLocalMood, localmoods.Keys[i], steps, localmoods.Values[i].Icon, localmoods.Values[i].Room, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tLocalMood, localmoods.Keys[i], notUsed);
                }
            }

            //find in RGB dimmers
            rgbDimmers = DoipTableManager.Instance.DoipTable.rgbDimmers;
            for (int i = 0; i < rgbDimmers.Count; i++)
            {
                // RGB dimmers are checked only when a dimmer output is searched. The else-if chain
                // stops at the first channel whose load equals ld, so one RGB dimmer gives at most
                // one node. No unit is compared.
                if (fnc == (int)Functions.tOutpDimmer)
                {
                    bool found = false;

                    if (rgbDimmers.Values[i].mRood.Load == ld)
                        found = true;
                    else if (rgbDimmers.Values[i].mGroen.Load == ld)
                        found = true;
                    else if (rgbDimmers.Values[i].mBlauw.Load == ld)
                        found = true;

                    if (found)
                    {
                        noOutputs[(int)Functions.tOutpRGB].Remove(rgbDimmers.Keys[i]);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tOutpRGB] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tOutpRGB, rgbDimmers.Keys[i], -1), 2, 2);
                        node.Tag = new int[2] { (int)Functions.tOutpRGB, rgbDimmers.Keys[i] };
                        trnode.Nodes.Add(node);
                        ZoekFunctie((int)Functions.tOutpRGB, rgbDimmers.Keys[i], steps, rgbDimmers.Values[i].Icon, rgbDimmers.Values[i].Room, node, -1, notUsed, noOutputs);
                        if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tOutpRGB, rgbDimmers.Keys[i], notUsed);
                    }
                }
            }

            //find in motors
            ZoekFunctieInMotors(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);

            //find in fancontrols
            fanfncs = DoipTableManager.Instance.DoipTable.fanfncs;
            for (int j = 0; j < fanfncs.Count; j++)
            {
                // A fan function matches on either its light output or its fan output, each with
                // its own unit test. A match on both still gives one node.
                if ((fanfncs.Values[j].mOutplight.mFnc == fnc && fanfncs.Values[j].mOutplight.Load == ld && (fanfncs.Values[j].mOutplight.mCentrale == cen || cen == -1)) || (fanfncs.Values[j].mOutpfan.mFnc == fnc && fanfncs.Values[j].mOutpfan.Load == ld && (fanfncs.Values[j].mOutpfan.mCentrale == cen || cen == -1)))
                {
                    noOutputs[(int)Functions.tOutpFunctions].Remove(fanfncs.Keys[j]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tOutpFunctions] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tOutpFunctions, fanfncs.Keys[j], -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tOutpFunctions, fanfncs.Keys[j] };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.tOutpFunctions, fanfncs.Keys[j], steps, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tOutpFunctions, fanfncs.Keys[j], notUsed);
                }
            }

            // Ventilation and fancoil tables are searched only for relay outputs, and both go
            // through the same multi-speed helper.
            if (fnc == (int)Functions.tOutpRelay)
            {
                //find in ventilation
                SearchRelayInMultiSpeedFans(DoipTableManager.Instance.DoipTable.ventfncs, ld, steps, trnode, cen, notUsed, noOutputs);

                //find in fancoils
                SearchRelayInMultiSpeedFans(DoipTableManager.Instance.DoipTable.fanCoilFunctions, ld, steps, trnode, cen, notUsed, noOutputs);
            }


            //find in conditions
            conditions = DoipTableManager.Instance.DoipTable.conditions;
            for (int i = 0; i < conditions.Count; i++)
            {
                // Since && binds tighter than ||, the nested brackets reduce to an OR of five
                // tests. Each of outputs 0 to 4 is tested for function, load and unit.
                if ((conditions.Values[i].GetOutput(0).mFnc == fnc && conditions.Values[i].GetOutput(0).Load == ld && (conditions.Values[i].GetOutput(0).mCentrale == cen || cen == -1) || (conditions.Values[i].GetOutput(1).mFnc == fnc && conditions.Values[i].GetOutput(1).Load == ld && (conditions.Values[i].GetOutput(1).mCentrale == cen || cen == -1) || (conditions.Values[i].GetOutput(2).mFnc == fnc && conditions.Values[i].GetOutput(2).Load == ld && (conditions.Values[i].GetOutput(2).mCentrale == cen || cen == -1) || (conditions.Values[i].GetOutput(3).mFnc == fnc && conditions.Values[i].GetOutput(3).Load == ld && (conditions.Values[i].GetOutput(3).mCentrale == cen || cen == -1) || (conditions.Values[i].GetOutput(4).mFnc == fnc && conditions.Values[i].GetOutput(4).Load == ld && (conditions.Values[i].GetOutput(4).mCentrale == cen || cen == -1)))))))
                {
                    noOutputs[(int)Functions.tLogic].Remove(conditions.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tLogic] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tLogic, conditions.Keys[i], -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tLogic, conditions.Keys[i] };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.tLogic, conditions.Keys[i], steps, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tLogic, conditions.Keys[i], notUsed);
                }
            }

            //find in if/else fncs
            ifelsefncs = DoipTableManager.Instance.DoipTable.ifelsefncs;
            for (int i = 0; i < ifelsefncs.Count; i++)
            {
                // An if/else function matches when its condition, its false output or its true
                // output points at the searched address.
                if ((ifelsefncs.Values[i].mCondition.mFnc == fnc && ifelsefncs.Values[i].mCondition.Load == ld && (ifelsefncs.Values[i].mCondition.mCentrale == cen || cen == -1) || (ifelsefncs.Values[i].mConfalse.mFnc == fnc && ifelsefncs.Values[i].mConfalse.Load == ld && (ifelsefncs.Values[i].mConfalse.mCentrale == cen || cen == -1) || (ifelsefncs.Values[i].mContrue.mFnc == fnc && ifelsefncs.Values[i].mContrue.Load == ld && (ifelsefncs.Values[i].mContrue.mCentrale == cen || cen == -1)))))
                {
                    noOutputs[(int)Functions.tIfElse].Remove(ifelsefncs.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tIfElse] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tIfElse, ifelsefncs.Keys[i], -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.tIfElse, ifelsefncs.Keys[i] };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.tIfElse, ifelsefncs.Keys[i], steps, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tIfElse, ifelsefncs.Keys[i], notUsed);
                }
            }

            //find in isearchableitems(comparators) //-> want a comparator can have a if/else fnc, dimming fnc or start fnc
            ZoekFunctieInISearchables(Functions.tSensAinVars, fnc, ld, steps, trnode, cen, notUsed, noOutputs);

            //find in procesfncs (comparators)
            procesfncs = DoipTableManager.Instance.DoipTable.procesfncs;
            for (int i = 0; i < procesfncs.Count; i++)
            {
                // found marks any match. foundAsIN marks a match on the check input in particular.
                bool found = false;
                bool foundAsIN = false;
                if (procesfncs.Values[i].mChk.mFnc == fnc && procesfncs.Values[i].mChk.Load == ld && (procesfncs.Values[i].mChk.mCentrale == cen || cen == -1))
                {
                    found = true;
                    foundAsIN = true;
                }
                if (procesfncs.Values[i].mOutp.mFnc == fnc && procesfncs.Values[i].mOutp.Load == ld && (procesfncs.Values[i].mOutp.mCentrale == cen || cen == -1))
                    found = true;

                if (found)
                {
                    // A match on the check input always leads to recursion. A match on the output
                    // alone is recursed into only when FunctionIsParent reports false; otherwise
                    // an orange leaf is added.
                    if (foundAsIN || !FunctionIsParent(trnode, (int)Functions.dtComparator, procesfncs.Keys[i]))
                    {
                        noOutputs[(int)Functions.dtComparator].Remove(procesfncs.Keys[i]);

                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtComparator] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtComparator, procesfncs.Keys[i], -1), 2, 2);
                        node.Tag = new int[2] { (int)Functions.dtComparator, procesfncs.Keys[i] };
                        trnode.Nodes.Add(node);
                        ZoekFunctie((int)Functions.dtComparator, procesfncs.Keys[i], steps, node, -1, notUsed, noOutputs);
                        if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.dtComparator, procesfncs.Keys[i], notUsed);
                    }
                    else
                    {
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtComparator] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtComparator, procesfncs.Keys[i], -1), 2, 2);
                        node.ForeColor = Color.Orange;
                        node.Tag = new int[2] { (int)Functions.dtComparator, procesfncs.Keys[i] };
                        trnode.Nodes.Add(node);
                    }
                }
            }

            //find in messages
            messages = DoipTableManager.Instance.DoipTable.messages;
            // Messages are searched only for condition addresses. ld is then used as an interface
            // key in the message's mInterfaces and in the iinterfaces and guis tables.
            if (fnc == (int)Functions.tCond)
            {
                for (int i = 0; i < messages.Count; i++)
                {
                    if (messages.Values[i].mInterfaces.ContainsKey(ld) && messages.Values[i].mInterfaces[ld].mVisible)
                    {
                        // This reads as (interface exists and is a message panel) or (GUI exists
                        // and supports messages). Each ContainsKey runs before its indexer, so no
                        // lookup is made on a missing key. This branch does not update noOutputs.
                        if (DoipTableManager.Instance.DoipTable.iinterfaces.ContainsKey(ld) && DoipTableManager.Instance.DoipTable.iinterfaces[ld].IsMessageTP() || DoipTableManager.Instance.DoipTable.guis.ContainsKey(ld) && DoipTableManager.Instance.DoipTable.guis[ld].SupportsMessages())
                        {
                            TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tMessage] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tMessage, messages.Keys[i], -1), 2, 2);
                            node.Tag = new int[2] { (int)Functions.tMessage, messages.Keys[i] };
                            trnode.Nodes.Add(node);
                            ZoekFunctie((int)Functions.tMessage, messages.Keys[i], steps, node, -1, notUsed, noOutputs);
                            if (node.Nodes.Count == 0)
                                AddToNotUsed((int)Functions.tMessage, messages.Keys[i], notUsed);
                        }
                    }
                }
            }

            //find in timedfncs
            timedfncs = DoipTableManager.Instance.DoipTable.timedfncs;
            for (int i = 0; i < timedfncs.Count; i++)
            {
                // A timed function has one output, which is compared on function and load and then
                // on unit.
                if (timedfncs.Values[i].mOutput.mFnc == fnc && timedfncs.Values[i].mOutput.Load == ld)
                    if (timedfncs.Values[i].mOutput.mCentrale == cen || cen == -1)
                    {
                        noOutputs[(int)Functions.tTimedOutput].Remove(timedfncs.Keys[i]);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tTimedOutput] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tTimedOutput, timedfncs.Keys[i], -1), 2, 2);
                        node.Tag = new int[2] { (int)Functions.tTimedOutput, timedfncs.Keys[i] };
                        trnode.Nodes.Add(node);
                        ZoekFunctie((int)Functions.tTimedOutput, timedfncs.Keys[i], steps, node, -1, notUsed, noOutputs);
                        if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tTimedOutput, timedfncs.Keys[i], notUsed);
                    }
            }

            //find in SensorMotionDetector
            foreach (KeyValuePair<int, TTMotionDetector> item in DoipTableManager.Instance.DoipTable.motionDetectors)
            {
                // A motion detector matches on its output, its light condition or its extra
                // condition, each with the same unit rule.
                if ((item.Value.Output.mFnc == fnc && item.Value.Output.Load == ld && (item.Value.Output.mCentrale == cen || cen == -1)) ||
                    (item.Value.LightCondition.mFnc == fnc && item.Value.LightCondition.Load == ld && (item.Value.LightCondition.mCentrale == cen || cen == -1)) ||
                    (item.Value.ExtraCondition.mFnc == fnc && item.Value.ExtraCondition.Load == ld && (item.Value.ExtraCondition.mCentrale == cen || cen == -1)))
                {
                    noOutputs[(int)Functions.dtAdvSensor].Remove(item.Key);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtAdvSensor] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtAdvSensor, item.Key, -1), 2, 2);
                    node.Tag = new int[2] { (int)Functions.dtAdvSensor, item.Key };
                    trnode.Nodes.Add(node);
                    ZoekFunctie((int)Functions.dtAdvSensor, item.Key, steps, node, -1, notUsed, noOutputs);
                    if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.dtAdvSensor, item.Key, notUsed);
                }
            }


            //find in transfncs
            transfncs = DoipTableManager.Instance.DoipTable.transfncs;
            for (int i = 0; i < transfncs.Count; i++)
            {
                // An auto-transmitter has a single output, checked the same way as a timed
                // function.
                if (transfncs.Values[i].mOutput.mFnc == fnc && transfncs.Values[i].mOutput.Load == ld)
                    if (transfncs.Values[i].mOutput.mCentrale == cen || cen == -1)
                    {
                        noOutputs[(int)Functions.tAutoTransmitter].Remove(transfncs.Keys[i]);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.tAutoTransmitter] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.tAutoTransmitter, transfncs.Keys[i], -1), 2, 2);
                        node.Tag = new int[2] { (int)Functions.tAutoTransmitter, transfncs.Keys[i] };
                        trnode.Nodes.Add(node);
                        ZoekFunctie((int)Functions.tAutoTransmitter, transfncs.Keys[i], steps, node, -1, notUsed, noOutputs);
                        if (node.Nodes.Count == 0) AddToNotUsed((int)Functions.tAutoTransmitter, transfncs.Keys[i], notUsed);
                    }
            }
            
            // Video door phones are matched through AddresEquals. The node text comes from
            // GetDisplayString, and the tag holds the phone's mAdres function and number, not the
            // dictionary key.
            foreach (KeyValuePair<int, TTVideoDoorPhone> item in DoipTableManager.Instance.DoipTable.videoDoorPhones)
            {
                if (item.Value.mFncSet.AddresEquals(cen, fnc, ld))
                {
                    TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(item.Value, true, true), 2, 2);
                    node.Tag = new int[2] { (int)item.Value.mAdres.mFnc, item.Value.mAdres.mNr };
                    trnode.Nodes.Add(node);
                    // A video door phone continues the search at the current depth, so loop
                    // detection also covers this branch. The icon passed is always tBedroom.
                    ZoekFunctie((int)item.Value.mAdres.mFnc, (int)item.Value.mAdres.mNr, steps, (char)Icons.tBedroom, item.Value.Room, node, (int)item.Value.mAdres.Centrale, notUsed, noOutputs);
                    // The notUsed entry uses the phone's mAdres function together with its
                    // dictionary key.
                    if (node.Nodes.Count == 0)
                        AddToNotUsed(item.Value.mAdres.mFnc, item.Key, notUsed);
                }
            }
            //find in CylaDex interfaces
            iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
            // Interfaces are checked on every button. After that, extra checks run for
            // temperature, audio and RGB searches against the interface's zone settings.
            for (int i = 0; i < iinterfaces.Count; i++)
            {
                InputInterface ii = iinterfaces.Values[i];
                // GetButtonAtIndex can return null for a position, and such positions are skipped.
                for (int j = 0; j < ii.GetButtonCount(); j++)
                {
                    TTButton but = ii.GetButtonAtIndex(j);
                    // A button matches on its short set, its long set, its extra short set or its
                    // extra long set. Each set must match function and load, and the unit must
                    // match or cen must be -1.
                    if (but != null)
                        if ((but.getSFncSet().mFnc == fnc && but.getSFncSet().Load == ld && (but.getSFncSet().mCentrale == cen || cen == -1)) || (but.getLFncSet().mFnc == fnc && but.getLFncSet().Load == ld && (but.getLFncSet().mCentrale == cen || cen == -1)) || (but.ExtraShort.mFnc == fnc && but.ExtraShort.Load == ld && (but.ExtraShort.mCentrale == cen || cen == -1) || (but.ExtraLong.mFnc == fnc && but.ExtraLong.Load == ld && (but.ExtraLong.mCentrale == cen || cen == -1))))
                        {
                            // The node text ends with the label from GetText(i, j). The tag has
                            // three elements: type, absolute input number and unit. For example,
                            // mInpStart 16 and j 3 give 19. Button nodes are leaves.
                            string text = GetText(i, j);
                            TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                            node.Tag = new int[3] { (int)Functions.dtIntegration, ii.mInpStart + j, ii.Address.CentralUnit };
                            trnode.Nodes.Add(node);
                        }
                }

                // For a temperature search there are two checks: the interface's sensor dictionary
                // holding ld, and the interface's own sensor zone being ld. Each adds its own
                // node.
                if (fnc == (int)Functions.tTempSensors)
                {
                    if (ii.mSensors.ContainsKey(ld))
                    {
                        string text = GetText(i, (int)IButtonText.tDrumS);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                        trnode.Nodes.Add(node);
                    }
                    if (iinterfaces.Values[i].mSensorzone == ld)
                    {
                        string text = GetText(i, (int)IButtonText.tDrumSS);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                        // The tag number is the interface key times 8. For example, key 5 gives
                        // 40.
                        node.Tag = new int[2] { (int)Functions.dtIntegration, iinterfaces.Keys[i] * 8 };
                        trnode.Nodes.Add(node);
                    }
                }

                // Audio searches repeat the temperature pattern, using the interface's audio-zone
                // dictionary and its single audio zone.
                if (fnc == (int)Functions.tAudFncVars)
                {
                    if (ii.mAudZones.ContainsKey(ld))
                    {
                        string text = GetText(i, (int)IButtonText.tAudioS);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                        trnode.Nodes.Add(node);
                    }
                    if (iinterfaces.Values[i].mAudiozone == ld)
                    {
                        string text = GetText(i, (int)IButtonText.tAudioSS);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                        node.Tag = new int[2] { (int)Functions.dtIntegration, iinterfaces.Keys[i] * 8 };
                        trnode.Nodes.Add(node);
                    }
                }

                // For an RGB search, the interface's RGB zone is compared with ld, and a match
                // adds a node tagged with the key times 8.
                if ((fnc == (int)Functions.tOutpRGB) && (iinterfaces.Values[i].mRgbZone == ld))
                {
                    string text = GetText(i, (int)IButtonText.tRGBBat);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, iinterfaces.Keys[i], iinterfaces.Values[i].Address.CentralUnit) + text, 1, 1);
                    node.Tag = new int[2] { (int)Functions.dtIntegration, iinterfaces.Keys[i] * 8 };
                    trnode.Nodes.Add(node);
                }
            }

            // Rooms are scanned only for temperature or audio searches. For all other searched
            // types this block is skipped.
            if (fnc == (int)Functions.tTempSensors || fnc == (int)Functions.tAudFncVars)
            {
                for (int i = 0; i < DoipTableManager.Instance.DoipTable.rooms.Count; i++)
                {
                    // Here GetText is called with the room index i, not an interface index.
                    if ((fnc == (int)Functions.tAudFncVars) && (DoipTableManager.Instance.DoipTable.rooms.Values[i].GetAudioZone() == ld))
                    {
                        string text = GetText(i, (int)IButtonText.tAudioLL);
                        TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtRoom] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtRoom, DoipTableManager.Instance.DoipTable.rooms.Keys[i], -1) + text, 1, 1);
                        node.Tag = new int[2] { (int)Functions.dtRoom, DoipTableManager.Instance.DoipTable.rooms.Keys[i] };
                        trnode.Nodes.Add(node);
                    }

                    if (fnc == (int)Functions.tTempSensors)
                    {
                        // Each of the five sensor-zone slots is tested on its own. A room that
                        // lists ld in two slots therefore gives two identical nodes.
                        for (int j = 0; j < 5; j++)
                        {
                            if (DoipTableManager.Instance.DoipTable.rooms.Values[i].GetSensorZone(j) == ld)
                            {
                                string text = GetText(i, (int)IButtonText.tDrumSL);
                                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtRoom] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtRoom, DoipTableManager.Instance.DoipTable.rooms.Keys[i], -1) + text, 1, 1);
                                node.Tag = new int[2] { (int)Functions.dtRoom, DoipTableManager.Instance.DoipTable.rooms.Keys[i] };
                                trnode.Nodes.Add(node);
                            }
                        }
                    }
                }
            }


            //find in servussen (SR6000)
            foreach (KeyValuePair<int, Servus> item in DoipTableManager.Instance.DoipTable.servussen)
            {
                // Servus units are checked differently by searched type. Temperature and audio go
                // through room zones, and all other types go through the icon and room passed in.
                Servus s = item.Value;
                switch (fnc)
                {
                    // The scan stops at the first room whose sensor zones contain ld and for which
                    // SearchInServus reports a match with the tDrumS button type, so each servus
                    // adds at most one node.
                    case (int)Functions.tTempSensors:
                        bool found1 = false;
                        for (int i = 0; i < DoipTableManager.Instance.DoipTable.rooms.Count; i++)
                        {
                            for (int j = 0; j < DoipTableManager.Instance.DoipTable.rooms.Values[i].GetSensorZones().Length; j++)
                            {
                                if (DoipTableManager.Instance.DoipTable.rooms.Values[i].GetSensorZones()[j] == ld)
                                {
                                    if (SearchInServus(s, fnc, ld, cen, (int)IButtonType.tDrumS, DoipTableManager.Instance.DoipTable.rooms.Keys[i]))
                                        found1 = true;
                                }

                                if (found1)
                                    break;
                            }

                            if (found1)
                                break;
                        }

                        if (found1)
                        {
                            // item.Key must also be a key in iinterfaces, or the SortedList
                            // indexer throws KeyNotFoundException. The node has no tag and no
                            // further search.
                            TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, item.Key, DoipTableManager.Instance.DoipTable.iinterfaces[item.Key].Address.CentralUnit), 1, 1);
                            trnode.Nodes.Add(node);
                        }
                        break;

                    // For audio, rooms whose audio zone equals ld are tried with the tAudioL
                    // button type. The scan stops at the first one that matches.
                    case (int)Functions.tAudFncVars:
                        bool found2 = false;
                        for (int i = 0; i < DoipTableManager.Instance.DoipTable.rooms.Count; i++)
                        {
                            if (DoipTableManager.Instance.DoipTable.rooms.Values[i].GetAudioZone() == ld)
                            {
                                if (SearchInServus(s, fnc, ld, cen, (int)IButtonType.tAudioL, DoipTableManager.Instance.DoipTable.rooms.Keys[i]))
                                    found2 = true;
                            }

                            if (found2)
                                break;
                        }

                        if (found2)
                        {
                            TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, item.Key, DoipTableManager.Instance.DoipTable.iinterfaces[item.Key].Address.CentralUnit), 1, 1);
                            trnode.Nodes.Add(node);
                        }
                        break;

                    default:
                        // Other types need a non-zero icon and a non-zero room. The icon is mapped
                        // to a paired value before SearchInServus is asked about this room.
                        if ((icon != 0) && (room != 0))
                        {
                            int I = icon;
                            // For example, tBed1 maps to tBed2, and both tBedroom and tBed2 map to
                            // tBedroom2. Any icon not listed maps to -1 and skips the servus.
                            switch (icon)
                            {
                                case (int)Icons.tBed1:
                                    I = (int)Icons.tBed2;
                                    break;
                                case (int)Icons.tHall:
                                    I = (int)Icons.tHall2;
                                    break;
                                case (int)Icons.tLiving:
                                    I = (int)Icons.tLiving2;
                                    break;
                                case (int)Icons.tBedroom:
                                    I = (int)Icons.tBedroom2;
                                    break;
                                case (int)Icons.tBed2:
                                    I = (int)Icons.tBedroom2;
                                    break;
                                default:
                                    I = -1;
                                    break;
                            }
                            // Because && short-circuits, SearchInServus is not called when the
                            // icon had no paired value.
                            if (I != -1 && SearchInServus(s, fnc, ld, cen, I, room))
                            {
                                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.dtIntegration] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.dtIntegration, item.Key, DoipTableManager.Instance.DoipTable.iinterfaces[item.Key].Address.CentralUnit), 1, 1);
                                trnode.Nodes.Add(node);
                            }
                        }
                        break;
                }
            }

        }
    }
}
