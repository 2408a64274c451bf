/*
 * Builds the TreeView showing where a function is used, given its kind fnc, load ld and central
 * cen (several checks accept -1 as any central). Each ZoekFunctieIn… method scans one source of
 * the DOIP table: searchable devices, users, motors, multi-speed fans, touch screens or GUIs. For
 * every matching item it adds a child node, and items that can be referenced in turn are handed to
 * ZoekFunctie with the new node as parent. Two lists travel along. noOutputs starts from
 * FillNoOutpustList and loses each key found referencing the searched function. notUsed collects
 * items whose node ended without children, and AddFncToNotUsedNode turns such lists into category
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using be.cyladex.nbtfile.doip;
using System.Threading;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.users;
using System.Collections;
using System.Net.NetworkInformation;
using System.Management;
using System.Xml.Linq;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.interfaces;
using System.Resources;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {
        //Search functions a category from ISearchable starting at a certain node of a treeview
        private void ZoekFunctieInISearchables(Functions searchableType, int fnc, int ld, int steps, TreeNode treenode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // GetFunctionList gives null for a kind the table keeps no list of: nothing to search.
            foreach (var entry in DoipTableManager.Instance.DoipTable.GetFunctionList((byte)searchableType) ?? new SortedList<int, TTDevice>())
            {
                // An exception while handling one entry abandons only that entry; whatever it
                // already added to the tree stays, and the loop goes on with the next entry. One
                // case is noOutputs having no list for the entry's Fnc.
                try
                {
                    if (entry.Value.SearchDeviceInFunctionSets(cen, fnc, ld))
                    {
                        // The entry references the searched function, so its key leaves the
                        // noOutputs list of its own kind. List.Remove just returns false when the
                        // key was removed earlier.
                        noOutputs[(int)entry.Value.Fnc].Remove(entry.Key);
                        var node = new TreeNode(GlbVar.FncShort[(int)entry.Value.Fnc] + " "
                                                + DoipTableManager.Instance.DoipTable.GetDisplayString(entry.Value), 2, 2);
                        // Tag layout is [kind, key], read back by FunctionIsParent as tmpTag[0]
                        // and tmpTag[1]. The kind stored here is searchableType, while the label
                        // uses the entry's own Fnc.
                        node.Tag = new int[] { (int)searchableType, entry.Key };
                        treenode.Nodes.Add(node);
                        int iconNr = 0;
                        int roomNr = 0;

                        // Only screen devices carry an icon and a room; every other device passes
                        // 0 for both.
                        if (entry.Value is TTScreenDevice)
                        {
                            iconNr = ((TTScreenDevice)entry.Value).Icon;
                            roomNr = ((TTScreenDevice)entry.Value).Room;
                        }
                        // Searches under the new node with -1 as central and the icon and room
                        // found above.
                        ZoekFunctie((int)searchableType, entry.Key, steps, iconNr, roomNr, node, -1, notUsed, noOutputs);

                        // Checked after the nested search, so an entry nothing refers to ends as a
                        // leaf and is recorded in notUsed under searchableType.
                        if (node.Nodes.Count == 0)
                        {
                            AddToNotUsed((int)searchableType, entry.Key, notUsed);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        //Search functions a category from Users starting at a certain node of a treeview
        private void ZoekFunctieInUsersAndGroups(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // Users and groups are only listed as leaves: no Tag, no nested search, and notUsed
            // and noOutputs stay unchanged.
            List<UserGroupBase> cards = DoipTableManager.Instance.DoipTable.users.SearchDeviceInFunctionSets(cen, fnc, ld);

            foreach (UserGroupBase user in cards)
            {
                TreeNode node = new TreeNode("CARDSOFT: " + user.Name, 2, 2);
                trnode.Nodes.Add(node);
            }
        }

        //Search functions a category from Motors starting at a certain node of a treeview
        private void ZoekFunctieInMotors(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            TTDeviceList<int, TTMotorFnc> tmpList = DoipTableManager.Instance.DoipTable.motorfncs;
            // An indexed loop keeps Keys[i] and Values[i] of the sorted list paired.
            for (int i = 0; i < tmpList.Count; i++)
            {
                if (tmpList.Values[i].SearchDeviceInFunctionSets(cen, fnc, ld))
                {
                    // No try surrounds this. If noOutputs has no MOTOR list, the
                    // KeyNotFoundException reaches the caller, so FillNoOutpustList has to fill
                    // noOutputs first.
                    noOutputs[(int)Functions.MOTOR].Remove(DoipTableManager.Instance.DoipTable.motorfncs.Keys[i]);
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.MOTOR] + " "
                        + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.MOTOR, tmpList.Keys[i], (int)tmpList.Values[i].Centrale), 2, 2);
                    node.Tag = new int[] { (int)Functions.MOTOR, tmpList.Keys[i] };
                    trnode.Nodes.Add(node);
                    // Only the low 16 bits of the key go on as load, e.g. key 0x00020007 passes 7.
                    // The motor's own Centrale is passed as central.
                    ZoekFunctie((int)Functions.MOTOR, tmpList.Keys[i] & 0xffff, steps, tmpList.Values[i].Icon, tmpList.Values[i].Room, node, (int)tmpList.Values[i].Centrale, notUsed, noOutputs);
                    // Sun and wind leaves count as children, so a motor with either one is not
                    // recorded in notUsed by the check below.
                    AddSunAndWindNode(tmpList.Values[i], node, notUsed, noOutputs);

                    if (node.Nodes.Count == 0)
                    {
                        AddToNotUsed((int)Functions.MOTOR, tmpList.Keys[i], notUsed);
                    }
                }
            }
            // Physical motors on output interfaces that match are shown as untagged leaves; they
            // are not searched further and never enter notUsed.
            foreach (OutputInterface op in DoipTableManager.Instance.DoipTable.ointerfaces.Values)
            {
                foreach (TTMotor motor in op.mMotors.Values)
                {
                    if (motor.SearchDeviceInFunctionSets(cen, fnc, ld))
                    {
                        TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(motor, true, true), 2, 2);
                        trnode.Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a SUN leaf and a WIND leaf when GetDevice finds a device at the motor's sun or wind
        /// function-set address. Each leaf is tagged [Fnc, Load] of that device and gets no nested
        /// search. notUsed and noOutputs are not touched.
        /// </summary>
        private void AddSunAndWindNode(TTMotorBase motor, TreeNode trnode, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            TTDevice sun = DoipTableManager.Instance.DoipTable.GetDevice(motor.FunctionSetSun.GetTTAdres());
            if (sun != null)
            {
                TreeNode nodeSun = new TreeNode("SUN:  " + DoipTableManager.Instance.DoipTable.GetDisplayString(sun, true, true), 2, 2);
                nodeSun.Tag = new int[] { sun.Fnc, sun.Load };
                trnode.Nodes.Add(nodeSun);
            }
            TTDevice wind = DoipTableManager.Instance.DoipTable.GetDevice(motor.FunctionSetWind.GetTTAdres());
            if (wind != null)
            {
                TreeNode nodeWind = new TreeNode("WIND:  " + DoipTableManager.Instance.DoipTable.GetDisplayString(wind, true, true), 2, 2);
                nodeWind.Tag = new int[] { wind.Fnc, wind.Load };
                trnode.Nodes.Add(nodeWind);
            }
        }

        //Create a node from a device
        private void ZoekFunctie(TTDevice dev, int steps, TreeNode node, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // A null device adds nothing.
            if (dev == null)
                return;
            // Screen devices pass their Icon and Room on; every other device uses the overload
            // without them. Each call keeps the device's own Centrale.
            if (dev is TTMultiRoomScreenDevice)
            {
                ZoekFunctie((int)dev.Fnc, dev.Load, steps, ((TTMultiRoomScreenDevice)dev).Icon, ((TTMultiRoomScreenDevice)dev).Room, node, (int)(dev.Centrale), notUsed, noOutputs);
            }
            else if (dev is TTScreenDevice)
            {
                ZoekFunctie((int)dev.Fnc, dev.Load, steps, ((TTScreenDevice)dev).Icon, ((TTScreenDevice)dev).Room, node, (int)dev.Centrale, notUsed, noOutputs);
            }
            else
            {
                ZoekFunctie((int)dev.Fnc, dev.Load, steps, node, (int)dev.Centrale, notUsed, noOutputs);
            }
        }

        //Makes a node with a relay in multispeedfan
        private void SearchRelayInMultiSpeedFans<T>(TTDeviceList<int, T> fans, int ld, int steps, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
            where T : TTMultiSpeedFanBase
        {
            foreach (var fan in fans)
            {
                // Only fans on central cen are examined.
                if (fan.Value.Centrale == cen)
                {
                    foreach (TTFncSet fnc in fan.Value.FunctionSetList.Values)
                    {
                        // Only the load of each set is compared, not its function kind. If several
                        // sets of one fan carry ld, a node is added per set; the later Remove
                        // finds nothing and AddToNotUsed stores the key once.
                        if (fnc.Load == ld)
                        {
                            noOutputs[(int)fan.Value.Fnc].Remove(fan.Key);
                            TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(fan.Value, true, true), 2, 2);
                            node.Tag = new int[] { fan.Value.Fnc, fan.Key };
                            trnode.Nodes.Add(node);
                            // The fan's key becomes the load of the nested search, with -1 as
                            // central.
                            ZoekFunctie((int)fan.Value.Fnc, fan.Key, steps, node, -1, notUsed, noOutputs);

                            if (node.Nodes.Count == 0)
                            {
                                AddToNotUsed((int)fan.Value.Fnc, fan.Key, notUsed);
                            }
                        }
                    }
                }
            }
        }

        //Search functions a category from screens starting at a certain node of a treeview
        private void ZoekFunctieInTouchScreens(int fnc, int ld, int steps, int icon, List<int> rooms, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            foreach (InputInterface ainterface in DoipTableManager.Instance.DoipTable.iinterfaces.Values)
            {
                // An exact type comparison, so classes derived from AURUS_TFT_Interface are
                // skipped.
                if (ainterface.GetType() == typeof(AURUS_TFT_Interface)
                    && ((AURUS_TFT_Interface)ainterface).GetScreenTable() != null)
                {
                    foreach (int room in rooms)
                    {
                        if (SearchInScreenTable(((AURUS_TFT_Interface)ainterface).GetScreenTable(), fnc, ld, cen, room))
                        {
                            TreeNode node4 = new TreeNode(GlbVar.FncShort[(int)Functions.COMMUNICATION_INTERFACE] + " "
                                            + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.COMMUNICATION_INTERFACE, ainterface.Address.GetHashCode(), ainterface.Address.CentralUnit), 1, 1);
                            trnode.Nodes.Add(node4);
                            // Stops at the first matching room, so each interface adds at most one
                            // node.
                            break;
                        }
                    }
                }
            }
            
            // Puts an empty GUI list into the shared table when it has none, so the loop below can
            // enumerate; the new list stays in the table.
            if (DoipTableManager.Instance.DoipTable.guis == null)
                DoipTableManager.Instance.DoipTable.guis = new SortedList<int, DoipGuiTable>();

            foreach (DoipGuiTable gui in DoipTableManager.Instance.DoipTable.guis.Values)
            {
                if (gui.TDS == 15101 && gui.AutoGenerated)
                {
                    foreach (int room in rooms)
                    {
                        if (SearchInScreenTable(gui, fnc, ld, cen, room))
                        {
                            TreeNode node4 = new TreeNode("GUI: " + gui.GetName(), 2, 2);
                            node4.Tag = null;
                            trnode.Nodes.Add(node4);
                            break;
                        }
                    }
                    continue;
                }
                // Other GUIs are scanned button by button. The break leaves only the item loop, so
                // each page adds at most one node, but several pages of one GUI can each add one.
                foreach(GuiPage page in gui.mPages)
                {
                    foreach(GuiButton item in page.mItems)
                    {
                        if (item.mFncSet.mFnc == fnc && item.mFncSet.Load == ld)
                        {
                            // cen of -1 accepts any central.
                            if (item.mFncSet.mCentrale == cen || cen == -1)
                            {
                                TreeNode node4 = new TreeNode("GUI: " + gui.GetName() + ", PAGE: " + page.mName, 2, 2);
                                node4.Tag = null;
                                trnode.Nodes.Add(node4);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records key under kind fnc, creating the list on first use and ignoring a key already
        /// present. Example: two calls with (MOTOR, 5) leave notUsed[MOTOR] = [5].
        /// </summary>
        public void AddToNotUsed(int fnc, int key, SortedList<int, List<int>> notUsed)
        {
            if (!notUsed.ContainsKey(fnc))
            {
                notUsed.Add(fnc, new List<int>());
            }

            if (!notUsed[fnc].Contains(key))
            {
                notUsed[fnc].Add(key);
            }
        }

        /// <summary>
        /// Adds one category node for kind fnc with a child per load, each child tagged [fnc, ld].
        /// A kind missing from the switch adds nothing, and the category node is added even when
        /// loads is empty. With searchChilds, every child gets a fresh noOutputs and a throwaway
        /// notUsed, so the nested search only fills the tree.
        /// </summary>
        private void AddFncToNotUsedNode(int fnc, List<int> loads, TreeNode nuNode, bool searchChilds)
        {
            TreeNode fncNode = null;
            switch (fnc)
            {
                // General moods are built inline because both the label and the search use the
                // mood's own Centrale instead of -1.
                case (int)Functions.GENERALMOOD:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_GMD"));
                    foreach (int ld in loads)
                    {
                        TreeNode childNode = new TreeNode(GlbVar.FncShort[fnc] + " "
                            + DoipTableManager.Instance.DoipTable.MakeString(fnc, ld, (int)((TTDevice)DoipTableManager.Instance.DoipTable.generalmoods[ld]).Centrale));
                        childNode.Tag = new int[] { fnc, ld };
                        fncNode.Nodes.Add(childNode);
                        if (searchChilds)
                        {
                            // A new list is needed per child: FillNoOutpustList uses
                            // SortedList.Add, which throws on a kind already present.
                            SortedList<int, List<int>> noOutputs = new SortedList<int, List<int>>();
                            FillNoOutpustList(noOutputs);
                            // steps starts at 0, and the notUsed list filled here is discarded.
                            ZoekFunctie(fnc, ld, 0, childNode, (int)((TTDevice)DoipTableManager.Instance.DoipTable.generalmoods[ld]).Centrale, new SortedList<int, List<int>>(), noOutputs);
                        }
                    }
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.TIMEDLOCALMOOD:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_TLM"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.STEPFUNCTION:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_STEP"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.LOCALMOOD:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_LMD"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.RGB_DIMMER:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_RGB"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.MOTOR:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_Motor"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.FAN:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_FanFnc"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.VENTILATION:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_VENTILATION"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.FANCOIL_CONTROLLER:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_FANCOIL"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.CONDITION:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_Cond"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.IFELSEFUNCTION:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_IfElseFnc"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.PROCESSTION:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_ProcesFnc"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.CALCULATION:
                    fncNode = new TreeNode(RsmPS.GetString("Calculation"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.TEXTDISPLAY:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_TpDisp"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.TIMER:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_Timer"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.MOTION_DETECTOR:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_Motion"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
                case (int)Functions.TRANSFNC:
                    fncNode = new TreeNode(RsmPS.GetString("IDS_Trans"));
                    AddFncLdToNotUsedNode(fnc, loads, fncNode, searchChilds);
                    nuNode.Nodes.Add(fncNode);
                    break;
            }
        }

        /// <summary>
        /// Works like the general-mood branch, but passes -1 as central to both MakeString and the
        /// search.
        /// </summary>
        private void AddFncLdToNotUsedNode(int fnc, List<int> loads, TreeNode fncNode, bool searchChilds)
        {
            foreach (int ld in loads)
            {
                TreeNode childNode = new TreeNode(GlbVar.FncShort[fnc] + " " + DoipTableManager.Instance.DoipTable.MakeString(fnc, ld, -1));
                childNode.Tag = new int[] { fnc, ld };
                fncNode.Nodes.Add(childNode);
                if (searchChilds)
                {
                    SortedList<int, List<int>> noOutputs = new SortedList<int, List<int>>();
                    FillNoOutpustList(noOutputs);
                    ZoekFunctie(fnc, ld, 0, childNode, -1, new SortedList<int, List<int>>(), noOutputs);
                }
            }
        }

        /// <summary>
        /// Seeds each kind with a copy of all its keys, which the searches then remove as they find
        /// references. SortedList.Add throws on a duplicate kind, so noOutputs has to be empty on
        /// entry. Kinds not seeded here have no entry, and noOutputs[kind] throws
        /// KeyNotFoundException for them.
        /// </summary>
        private void FillNoOutpustList(SortedList<int, List<int>> noOutputs)
        {
            noOutputs.Add((int)Functions.LOCALMOOD, new List<int>(DoipTableManager.Instance.DoipTable.localmoods.Keys));
            noOutputs.Add((int)Functions.TIMEDLOCALMOOD, new List<int>(DoipTableManager.Instance.DoipTable.timedlmoods.Keys));
            noOutputs.Add((int)Functions.GENERALMOOD, new List<int>(DoipTableManager.Instance.DoipTable.generalmoods.Keys));
            noOutputs.Add((int)Functions.TIMER, new List<int>(DoipTableManager.Instance.DoipTable.timedfncs.Keys));
            noOutputs.Add((int)Functions.MOTION_DETECTOR, new List<int>(DoipTableManager.Instance.DoipTable.motionDetectors.Keys));
            noOutputs.Add((int)Functions.STEPFUNCTION, new List<int>(DoipTableManager.Instance.DoipTable.stepfuncties.Keys));
            noOutputs.Add((int)Functions.CONDITION, new List<int>(DoipTableManager.Instance.DoipTable.conditions.Keys));
            noOutputs.Add((int)Functions.FAN, new List<int>(DoipTableManager.Instance.DoipTable.fanfncs.Keys));
            noOutputs.Add((int)Functions.IFELSEFUNCTION, new List<int>(DoipTableManager.Instance.DoipTable.ifelsefncs.Keys));
            noOutputs.Add((int)Functions.MOTOR, new List<int>(DoipTableManager.Instance.DoipTable.motorfncs.Keys));
            noOutputs.Add((int)Functions.PROCESSTION, new List<int>(DoipTableManager.Instance.DoipTable.procesfncs.Keys));
            noOutputs.Add((int)Functions.CALCULATION, new List<int>(DoipTableManager.Instance.DoipTable.calculations.Keys));
            noOutputs.Add((int)Functions.RGB_DIMMER, new List<int>(DoipTableManager.Instance.DoipTable.rgbDimmers.Keys));
            noOutputs.Add((int)Functions.TRANSFNC, new List<int>(DoipTableManager.Instance.DoipTable.transfncs.Keys));

            // Ventilation and fan coil start only with units for which no interface is found, not
            // with all their keys.
            FillNoOutputMultiSpeedFansList<TTVentilation>(Functions.VENTILATION, noOutputs, DoipTableManager.Instance.DoipTable.ventfncs);
            FillNoOutputMultiSpeedFansList<TTFanCoil>(Functions.FANCOIL_CONTROLLER, noOutputs, DoipTableManager.Instance.DoipTable.fanCoilFunctions);
        }

        /// <summary>
        /// Collects the keys for which GetInterfaceFromMultiSpeedFan returns null and stores them
        /// under fnc; an empty table still adds an empty list.
        /// </summary>
        private void FillNoOutputMultiSpeedFansList<T>(Functions fnc, SortedList<int, List<int>> noOutputs, TTDeviceList<int, T> functions)
            where T : TTMultiSpeedFanBase
        {
            List<int> fanNoOutputsLoads = new List<int>();

            foreach (var fan in functions)
            {
                if (DoipTableManager.Instance.DoipTable.GetInterfaceFromMultiSpeedFan(fan.Key, fnc) == null)
                {
                    fanNoOutputsLoads.Add(fan.Key);
                }
            }

            noOutputs.Add((int)fnc, fanNoOutputsLoads);
        }

        /// <summary>
        /// Finds the first ICON entry for room in serv.rooms, then scans icons[iconNr, room - 1]
        /// for (fnc, ld) on central cen, with -1 as any. Example: with room 2 present as ICON and
        /// icons[iconNr, 1] holding a matching item without INVISIBLE, the result is true.
        /// </summary>
        private bool SearchInServus(NBTTABLE.Servus serv, int fnc, int ld, int cen, int iconNr, int room)
        {
            bool retVal = false;
            for (int i = 0; i < serv.rooms.count; i++)
            {
                if (serv.rooms.load[i] == room && serv.rooms.fnc[i] == (int)Functions.ICON)
                {
                    // An invisible room entry gives false without looking at its icons.
                    if ((serv.rooms.options[i] & (int)ObjectConfig.INVISIBLE) != 0)
                        break;
                    // room is 1-based here: room 1 reads column 0, and room 0 would index -1.
                    for (int j = 0; j < serv.icons[iconNr, room - 1].count; j++)
                    {
                        if (serv.icons[iconNr, room - 1].fnc[j] == fnc && serv.icons[iconNr, room - 1].load[j] == ld)
                        {
                            if (serv.icons[iconNr, room - 1].mCen[j] == cen || cen == -1)
                            {
                                // An invisible match ends the scan with false, even if a later
                                // item also matches.
                                if ((serv.icons[iconNr, room - 1].options[j] & (int)ObjectConfig.INVISIBLE) != 0)
                                    break;
                                retVal = true;
                                break;
                            }
                        }
                    }
                    // Only the first ICON entry for the room is examined.
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true at the first room where the item is visible; an empty list gives false.
        /// </summary>
        private bool SearchInScreenTable(IScreenTable screen, int fnc, int ld, int cen, List<int> rooms)
        {
            foreach(int room in rooms)
            {
                if (SearchInScreenTable(screen, fnc, ld, cen, room))
                    return true;
            }
            return false;
        }

        private bool SearchInScreenTable(IScreenTable screen, int fnc, int ld, int cen, int room)
        {
            byte centrale = 0;
            // cen of 0 or below, including -1, is sent as central 0. Values above 255 wrap in the
            // byte cast, e.g. 257 becomes 1.
            if (cen > 0)
            {
                centrale = (byte)cen;
            }

            // fnc is cut to a byte and ld to a short, e.g. ld 65541 becomes 5.
            // GetItemVisibleOnRoom of the screen table decides the result.
            return screen.GetItemVisibleOnRoom(new TTAdres(centrale, (byte)fnc, (short)ld), room);
        }

        /// <summary>
        /// Prompts for a password on behalf of ipass, where i is the number of failed attempts so
        /// far. Example: i = 0 shows the dialog directly, and i = 1 first shows the retry message.
        /// </summary>
        internal void GetRoot(IPassWordRequester ipass, int i)
		{
			// Off the UI thread, it reposts itself through BeginInvoke and returns at once,
			// without waiting for the dialog.
			if (this.InvokeRequired) 
			{
                this.BeginInvoke(new CentraleConnectionIndexedEventHandler(GetRoot), ipass, i);
				return;
			}

			// Only exactly 3 triggers the wait. That path returns without showing the dialog or
			// calling ipass.Resume. It runs on the UI thread, so the form does not respond during
			// the 60000 ms sleep.
			if (i == 3) 
			{
				TTMessageBox.Show("Too many failed attempts, please wait one minute");
				try 
				{
					Thread.Sleep(60000);
				}
				catch (Exception) 
				{
				}
				return;
			}
			if (i > 0)  
			{
                TTMessageBox.Show("Invalid password, please try again");
			}
			var dlg = new CredentialDialog();
			DialogResult result = dlg.ShowDialog(this);
			// OK hands the dialog's hash to both mPassWord and ipass. Cancel cancels the protected
			// action, and any other result does neither.
			if (result == DialogResult.OK)  
			{
				mPassWord = dlg.mHash;
				ipass.SetPwd(dlg.mHash);
			} 
			else if (result == DialogResult.Cancel) 
			{
				ipass.CancelProtectedAction();
			}
			// Resume(false) follows every dialog, whatever its result.
			ipass.Resume(false);
		}

        /// <summary>
        /// For timed local moods and processions only, reports whether an ancestor node is tagged
        /// [fnc, ld]; every other kind gives false.
        /// </summary>
        private bool FunctionIsParent(TreeNode trnode, int fnc, int ld)
        {
            switch ((Functions)fnc)
            {
                case Functions.TIMEDLOCALMOOD:
                case Functions.PROCESSTION:
                    // Each step moves up first and then checks, so the start node's own tag is
                    // skipped but the root's tag is checked. Starting at the root gives false.
                    while (trnode.Level != 0)
                    {
                        trnode = trnode.Parent;
                        if (trnode.Tag != null)
                        {
                            // Every non-null Tag set by these methods is an int[] of kind and key.
                            int[] tmpTag = (int[])trnode.Tag;
                            if (tmpTag[0] == fnc && tmpTag[1] == ld)
                                return true;
                        }
                    }
                    break;
            }
            return false;
        }
    }
}
