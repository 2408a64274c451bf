/*
 * Builds a tree of items for one central unit. FillHList adds group nodes to a TreeView in a fixed
 * order: relays, dimmers, motors, fans, fan coils, sensors, audio zones, flags, regimes, beepers,
 * email and others. Each group gets one child per matching entry in the DoipTable singleton. For
 * each child it calls a ZoekFunctie overload with a function code and a number. That call passes
 * the child node and the notUsed and noOutputs lists straight through, and searches functions
 * first and touch screens second. Relay, dimmer and motor children are kept sorted by their global
 * number. Afterwards RemoveEmptyNodes trims the beeper, email and others groups by dropping
 * children that have no children, and then the group itself if it ends up empty.
 */
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using Message = be.cyladex.nbtbase.constants.Message;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.guitable.guitable;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain
    {
        /// <summary>
        /// Appends group nodes to trView and never clears it, so calling it twice on the same view
        /// adds every group again. Most groups are filtered by cen. Flags, regimes, email, audio
        /// sources and other devices are taken from the whole table, and their searches use cen -1.
        /// </summary>
        public void FillHList(int cen, TreeView trView, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            //Impulse
            TreeNode nodeRele = new TreeNode(RsmText.GetString("LIST_REL"));
            trView.Nodes.Add(nodeRele);
            foreach (OutputInterface interfac in DoipTableManager.Instance.DoipTable.ointerfaces.Values)
            {
                if (interfac.Address.CentralUnit==cen)
                    foreach (KeyValuePair<int, TTRelay> entryRelay in interfac.mRelays)
                    {
                        // A relay is skipped when its name is empty, when it has Option set on a
                        // LOGIC interface, or when its interface is a special relay interface.
                        if(!entryRelay.Value.Name.Equals(""))
                            if (interfac.Kind != Interfaces.LOGIC || !entryRelay.Value.Option)
                                if (!interfac.IsSpecialRelayInterface())
                                {
                                    TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(entryRelay.Value, true, true), 0, 0);
                                    // The dictionary key is local to the interface, so adding
                                    // mRelStart gives the global relay number used in the tag and
                                    // the search; for example, start 16 and key 3 give 19.
                                    int relNumber = interfac.mRelStart + entryRelay.Key;
                                    // The tag holds {function, number}. The sorted insert below
                                    // reads element 1 of every existing child's tag, so every
                                    // child of nodeRele must carry an int[] tag.
                                    node.Tag = new int[] { (int)Functions.Rel, relNumber };
                                    bool written = false;
                                    // Keeps children in ascending number order by inserting before
                                    // the first direct child whose number is greater than or equal
                                    // to the new one. With children 3 and 7 and a new 5, index 1
                                    // holds 7, which is at least 5, so 5 goes in at index 1. An
                                    // equal number lands before the existing one.
                                    for (int i = 0; i < nodeRele.GetNodeCount(false); i++)
                                    {
                                        if (((int[])nodeRele.Nodes[i].Tag)[1] >= relNumber)
                                        {
                                            written = true;
                                            nodeRele.Nodes.Insert(i, node);
                                            break;
                                        }
                                    }
                                    // No child had a number at least as large, or the group was
                                    // still empty, so the node belongs at the end.
                                    if (!written)
                                        nodeRele.Nodes.Add(node);
                                    // Searches for this relay's number with its icon and room,
                                    // handing the new child node and both lists to the search.
                                    ZoekFunctie((int)Functions.Rel, relNumber, 0, entryRelay.Value.Icon, entryRelay.Value.Room, node,
                                        interfac.Address.CentralUnit,notUsed, noOutputs);
                                }
                    }
            }

            //Dimmer
            TreeNode nodeDimmer = new TreeNode(RsmText.GetString("LIST_DIM"));
            trView.Nodes.Add(nodeDimmer);
            foreach (OutputInterface interfac in DoipTableManager.Instance.DoipTable.ointerfaces.Values)
            {
                // mDimCount > 0 skips interfaces without dimmers before the dictionary is walked.
                // The rest mirrors the relay block, without the LOGIC and special-interface
                // checks.
                if (interfac.mDimCount > 0 && interfac.Address.CentralUnit == cen)
                    foreach (KeyValuePair<int, TTDimmer> entryDimmer in interfac.mDimmers)
                    {
                        if (!entryDimmer.Value.Name.Equals(""))
                        {
                            TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(entryDimmer.Value, true, true), 0, 0);
                            // The global dimmer number is mDimStart plus the local key, by the
                            // same rule as for relays.
                            int dimNumber = interfac.mDimStart + entryDimmer.Key;
                            node.Tag = new int[] { (int)Functions.Dim, dimNumber };
                            bool written = false;
                            for (int i = 0; i < nodeDimmer.GetNodeCount(false); i++)
                            {
                                // Uses the same ordered insert as the relays, so every child of
                                // nodeDimmer must also carry an int[] tag.
                                if (((int[])nodeDimmer.Nodes[i].Tag)[1] >= dimNumber)
                                {
                                    written = true;
                                    nodeDimmer.Nodes.Insert(i, node);
                                    break;
                                }
                            }
                            if (!written)
                                nodeDimmer.Nodes.Add(node);
                            ZoekFunctie((int)Functions.Dim, dimNumber, 0, entryDimmer.Value.Icon, entryDimmer.Value.Room, node,
                                interfac.Address.CentralUnit, notUsed, noOutputs);
                        }
                    }
            }

            //Motor
            TreeNode nodeMotor = new TreeNode(RsmText.GetString("LIST_MOTOR"));
            trView.Nodes.Add(nodeMotor);
            foreach (OutputInterface interfac in DoipTableManager.Instance.DoipTable.ointerfaces.Values)
            {
                // Motors follow the dimmer pattern, using mMotCount, mMotStart and the same
                // ordered insert.
                if (interfac.mMotCount > 0 && interfac.Address.CentralUnit == cen)
                    foreach (KeyValuePair<int, TTMotor> entryMotor in interfac.mMotors)
                    {
                        if (!entryMotor.Value.Name.Equals(""))
                        {
                            TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(entryMotor.Value, true, true), 0, 0);
                            int motNumber = interfac.mMotStart + entryMotor.Key;
                            node.Tag = new int[] { (int)Functions.Mot, motNumber };
                            bool written = false;
                            for (int i = 0; i < nodeMotor.GetNodeCount(false); i++)
                            {
                                if (((int[])nodeMotor.Nodes[i].Tag)[1] >= motNumber)
                                {
                                    written = true;
                                    nodeMotor.Nodes.Insert(i, node);
                                    break;
                                }
                            }
                            if (!written)
                                nodeMotor.Nodes.Add(node);
                            ZoekFunctie((int)Functions.Mot, motNumber, 0, entryMotor.Value.Icon, entryMotor.Value.Room, node,
                                interfac.Address.CentralUnit, notUsed, noOutputs);
                            // Only motors get this extra call, made after the search, with the
                            // motor, its node and the same two lists.
                            AddSunAndWindNode(entryMotor.Value, node, notUsed, noOutputs);
                        }
                    }
            }

            //Fan
            TreeNode nodeFan = new TreeNode(RsmText.GetString("LIST_FAN"));
            trView.Nodes.Add(nodeFan);
            // Fans are appended in the enumeration order of ventfncs, without sorting and without
            // a tag.
            FillMultiSpeedFansHList(DoipTableManager.Instance.DoipTable.ventfncs, Functions.Ven,cen, nodeFan, notUsed, noOutputs);



            //Fan coil
            TreeNode nodeFanCoil = new TreeNode(RsmText.GetString("LIST_FANCOIL"));
            trView.Nodes.Add(nodeFanCoil);
            // Like the other groups, the fan coil group node is added to trView, so
            // whatever is filled in here shows in the tree.
            FillMultiSpeedFansHList(DoipTableManager.Instance.DoipTable.fanCoilFunctions, Functions.FanCoil, cen, nodeFanCoil, notUsed, noOutputs);

            //Sensor
            TreeNode nodeSensor = new TreeNode(RsmText.GetString("LIST_SENSOR"));
            trView.Nodes.Add(nodeSensor);
            // sensors is read by index, pairing Keys[i] with Values[i]; the key is the number
            // passed to each search.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.sensors.Count; i++)
                if (DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale == cen)
                {
                    // Sensor nodes use image index 2 for both the normal and the selected state,
                    // whereas the outputs above use 0.
                    TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(
                        DoipTableManager.Instance.DoipTable.sensors.Values[i], true, true), 2, 2);
                    nodeSensor.Nodes.Add(node);
                    // Runs one search per sensor function code, each with the sensor key and steps
                    // 0. This overload has no icon or room, so both go in as 0.
                    ZoekFunctie((int)Functions.Cal, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Clo, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Heu, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Int, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Rai, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Son, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Tem, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.City, DoipTableManager.Instance.DoipTable.sensors.Keys[i], 0, node,
                        (int)DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale, notUsed, noOutputs);
                    
                }

            //Audiozone
            TreeNode nodeAudio = new TreeNode(RsmText.GetString("LIST_AUDIO"));
            trView.Nodes.Add(nodeAudio);
            // Audio zones are filtered by Centrale. The cast to int is needed because the searches
            // take cen as an int.
            foreach (TTAudioZone audioZone in DoipTableManager.Instance.DoipTable.audiozones.Values)
                if (audioZone.Centrale == cen)
                {
                    TreeNode audioZNode = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(audioZone, true, true), 0, 0);
                    nodeAudio.Nodes.Add(audioZNode);
                    // Every audio function code is searched with the zone's Load, not its
                    // dictionary key, as the number.
                    ZoekFunctie((int)Functions.As_1M3, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_FM, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_NEXT, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_1P3, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_FP, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_PCDACLN, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_ST1, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_VOLUP, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_VOLDOWN, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_SETVOL, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_DOPOFF, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_DOPON, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_VOLDOPON, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_LOUDOP, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_LOUDOPOFF, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_LOUDOPON, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_LOUDOPCAL, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_BALFRC, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_BALRIG, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_BALLEF, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_BALCEN, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_SRCST, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_EQ, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.As_VOLINC, audioZone.Load, 0, audioZNode,
                        (int)audioZone.Centrale, notUsed, noOutputs);
                }

            //Flags
            TreeNode nodeFlag = new TreeNode(RsmText.GetString("LIST_FLAG"));
            trView.Nodes.Add(nodeFlag);
            // Flags are not filtered by central unit. Each search passes cen -1 together with the
            // flag's icon and room.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.flags.Count; i++)
            {
                TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(DoipTableManager.Instance.DoipTable.flags.Values[i], true, true), 0, 0);
                nodeFlag.Nodes.Add(node);
                ZoekFunctie((int)Functions.Fla, DoipTableManager.Instance.DoipTable.flags.Keys[i], 0, DoipTableManager.Instance.DoipTable.flags.Values[i].Icon, DoipTableManager.Instance.DoipTable.flags.Values[i].Room, node, -1, notUsed, noOutputs);
            }

            //Regime
            TreeNode nodeRegime = new TreeNode(RsmText.GetString("LIST_REGIMES"));
            trView.Nodes.Add(nodeRegime);
            // Exactly six regime nodes, numbered 0 to 5, are built whatever the table holds. Each
            // label is the short function name plus MakeString for that number.
            for (int i = 0; i < 6; i++)
            {
                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Reg]+" "+DoipTableManager.Instance.DoipTable.MakeString((int)Functions.Reg, i, -1), 0, 0);
                nodeRegime.Nodes.Add(node);
                ZoekFunctie((int)Functions.Reg, i, 0, node, -1, notUsed, noOutputs);
            }

            //Beeper
            TreeNode nodeBeeper = new TreeNode(RsmText.GetString("BUZ_DISP"));
            trView.Nodes.Add(nodeBeeper);
            // Adds one node per input interface on cen, labelled with the Bel short name. The Bee
            // and Bel searches use the interface key, while Beo uses the value from the address's
            // GetHashCodeNC.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.iinterfaces.Count; i++)
                if (DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.CentralUnit==cen)
                {
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Bel] + " " + DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Name, 0, 0);
                    nodeBeeper.Nodes.Add(node);
                    ZoekFunctie((int)Functions.Bee, DoipTableManager.Instance.DoipTable.iinterfaces.Keys[i], 0, node, DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.CentralUnit, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Bel, DoipTableManager.Instance.DoipTable.iinterfaces.Keys[i], 0, node, DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.CentralUnit, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Beo, DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.GetHashCodeNC(), 0, node, DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.CentralUnit, notUsed, noOutputs);
                }
            // Screens whose TDS equals 0x3B01 also get a beeper node. Their searches use the
            // screen key and cen 0 instead of a central unit taken from the data.
            foreach (KeyValuePair<int, DoipGuiTable> screen in DoipTableManager.Instance.DoipTable.guis)
                if (screen.Value.TDS == 0x3B01)
                {
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Bel] + " " + screen.Value.GetName(), 0, 0);
                    nodeBeeper.Nodes.Add(node);
                    ZoekFunctie((int)Functions.Bel, screen.Key, 0, node, 0, notUsed, noOutputs);
                    ZoekFunctie((int)Functions.Beo, screen.Key, 0, node, 0, notUsed, noOutputs);
                }
            // Removes beeper children that have no children after the searches, then the group
            // itself if none remain. Groups built before this point stay in the tree even when
            // empty.
            RemoveEmptyNodes(nodeBeeper);

            //Email
            TreeNode nodeEmail = new TreeNode(RsmText.GetString("Email"));
            trView.Nodes.Add(nodeEmail);
            // Only messages of type Email get a node; other message types are left out of this
            // group.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.messages.Count; i++)
                if (DoipTableManager.Instance.DoipTable.messages.Values[i].mMessageType == Message.Email)
                {
                    TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Mess] + " " + DoipTableManager.Instance.DoipTable.MakeString((int)Functions.Mess, DoipTableManager.Instance.DoipTable.messages.Keys[i], -1), 2, 2);
                    // Email nodes are tagged {function, key} like the output nodes, although this
                    // group is appended in order rather than sorted.
                    node.Tag = new int[] { (int)Functions.Mess, DoipTableManager.Instance.DoipTable.messages.Keys[i] };
                    nodeEmail.Nodes.Add(node);
                    ZoekFunctie((int)Functions.Mess, DoipTableManager.Instance.DoipTable.messages.Keys[i], 0, node, -1, notUsed, noOutputs);
                }
            RemoveEmptyNodes(nodeEmail);

            //Other
            TreeNode nodeOthers = new TreeNode(RsmText.GetString("Others"));
            trView.Nodes.Add(nodeOthers);
            // Every audio source is listed without a central-unit filter, labelled with the Aus
            // short name and tagged with its key.
            foreach(KeyValuePair < int, TTAudioSource > audioSource in DoipTableManager.Instance.DoipTable.Audsources)
            {
                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Aus]+" "+DoipTableManager.Instance.DoipTable.GetDisplayString(audioSource.Value), 2, 2);
                node.Tag = new int[] { (int)Functions.Aus, audioSource.Key};
                nodeOthers.Nodes.Add(node);
                ZoekFunctie((int)Functions.Aus, audioSource.Key, 0, node, -1, notUsed, noOutputs);
            }
            // Other devices follow the same pattern under the same Others group, after the audio
            // sources.
            foreach (KeyValuePair <int, TTOtherDevice> otherDevice in DoipTableManager.Instance.DoipTable.otherdevices)
            {
                TreeNode node = new TreeNode(GlbVar.FncShort[(int)Functions.Oth] + " " + DoipTableManager.Instance.DoipTable.GetDisplayString(otherDevice.Value), 2, 2);
                node.Tag = new int[] { (int)Functions.Oth, otherDevice.Key };
                nodeOthers.Nodes.Add(node);
                ZoekFunctie((int)Functions.Oth, otherDevice.Key, 0, node, -1, notUsed, noOutputs);
            }
            // Trims the Others group, which holds both audio sources and other devices, in one
            // pass.
            RemoveEmptyNodes(nodeOthers);
        }

        /// <summary>
        /// Shared by fans and fan coils, where T derives from TTMultiSpeedFanBase, which supplies
        /// Centrale, Name and Load. A function is listed only when it is on cen, when
        /// GetInterfaceFromMultiSpeedFan with the same fnc returns an interface, and when its name
        /// is not empty. The search then uses Load, not the dictionary key, as the number.
        /// </summary>
        private void FillMultiSpeedFansHList<T>(TTDeviceList<int, T> functions, Functions fnc, int cen, TreeNode fanNode, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs) where T: TTMultiSpeedFanBase
        {
            foreach (KeyValuePair<int, T> fn in functions)
            {
                if (fn.Value.Centrale == cen)
                    if (DoipTableManager.Instance.DoipTable.GetInterfaceFromMultiSpeedFan(fn.Key, fnc) != null)
                        if (!fn.Value.Name.Equals(""))
                        {
                            TreeNode node = new TreeNode(DoipTableManager.Instance.DoipTable.GetDisplayString(fn.Value, true, true), 0, 0);
                            fanNode.Nodes.Add(node);
                            ZoekFunctie((int)fnc, (int)fn.Value.Load, 0, node,
                                (int)fn.Value.Centrale, notUsed, noOutputs);
                        }
            }

        }

        /// <summary>
        /// Prunes one level only: children that have no children are removed, but grandchildren are
        /// not examined.
        /// </summary>
        private void RemoveEmptyNodes(TreeNode node)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Nodes.Count == 0)
                {
                    node.Nodes[i].Remove();
                    // Remove shifts later children down by one, so the index steps back to
                    // re-check the same position. With empty A, empty B and filled C, A is removed
                    // at 0, then B (now at 0) is removed, and C at 0 is kept.
                    i--;
                }
            }
            // Also detaches the node itself from its parent once it has no children left,
            // including when it had none to begin with.
            if (node.Nodes.Count == 0)
                node.Remove();
        }

        /// <summary>
        /// Shortest form, which forwards with icon 0 and room 0.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            ZoekFunctie(fnc, ld, steps, 0, 0, trnode, cen, notUsed, noOutputs);
        }

        /// <summary>
        /// Searches functions with the single room, then touch screens with a one-element list
        /// holding that same room.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {

            ZoekFunctieInFunctions(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);
            List<int> rooms = new List<int>();
            rooms.Add(room);

            ZoekFunctieInTouchScreens(fnc, ld, steps, icon, rooms, trnode, cen, notUsed, noOutputs);
        }

        /// <summary>
        /// List form: the function search gets room 0, and only the touch-screen search sees the
        /// rooms list.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, int icon, List<int> rooms, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {

            ZoekFunctieInFunctions(fnc, ld, steps, icon, 0, trnode, cen, notUsed, noOutputs);
            ZoekFunctieInTouchScreens(fnc, ld, steps, icon, rooms, trnode, cen, notUsed, noOutputs);
        }
    }
}
