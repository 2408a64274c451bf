/*
 * Builds the main form's start-up and its left-hand tree of problems found in the loaded DOIP
 * table. ShowForm runs start-up in a fixed order, ending in Application.Run. FillHList clears
 * trvList, refreshes servus lists and screen tables, and fills the tree for the current central
 * unit. It also collects unused functions from every central and adds summary nodes for them.
 * BuildUnsuedRoomsNode keeps the nodeRoomNotUsed field across rebuilds and reconciles its children
 * in place instead of recreating it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq; 
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.Extensions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.screentables;
using be.cyladex.belvevik.connections;
using be.cyladex.belvevik.forms.Extensions;
using be.cyladex.belvevik.usercontrols;
using NBTTABLE;
using be.cyladex.guitable.guitable;


namespace be.cyladex.belvevik.forms{
    public partial class FormMain : System.Windows.Forms.Form {

        /// <summary>
        /// Loads the icons into the image lists and wires the arrow buttons. Each += adds another
        /// subscription, so calling this twice would make every click run its handler twice.
        /// </summary>
        private void GuiInit()
        {
            ReadGuiIcons();
            fillGuiIconImageLists();
            lsvGuiIcons.View = View.Tile;
            lsvGuiIcons.LargeImageList = mImg32;
            lsvGuiIcons.SmallImageList = mImg32;

            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
        }
        

        /// <summary>
        /// Start-up order matters here: the toolbar handler, the beta notice, the connector, the
        /// processor affinity, the file or open dialog, and finally the message loop.
        /// </summary>
        public void ShowForm(string[] args)
        {
            this.tsbBelvevik_Click(this,new EventArgs());

	        if (BelvevikClass.Version[2]%2 != 0) {
                TTMessageBox.Show("Attention: This is a BETA version of BELVEVIK SUITE " + BelvevikClass.Version[0]+"."+BelvevikClass.Version[1]+"."+BelvevikClass.Version[2]+"."+BelvevikClass.Version[3], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	        }

            try
            {
                // If the connector reports a corrupt install, the method exits the application and
                // returns before Application.Run, so the form never enters its message loop.
                mConnector = new CentraleConnector(this);
            }
            catch (BinDirectoryCorruptException)
            {
                TTMessageBox.Show("This BELVEVIK SUITE installation is corrupt. Uninstall BELVEVIK, check that the folder " + Application.StartupPath + " is empty and reinstall BELVEVIK Suite");
                Application.Exit();
                return;
            }

            // use only 1 core
            int mask = 1;

            // set the process affinity to only use that core.
            Process.GetCurrentProcess().ProcessorAffinity = new IntPtr(mask);

            // With no arguments the form is shown first and the FormOpen dialog then opens modally
            // over it. Otherwise only args[0] is opened and any further arguments are ignored.
            if (args.Length == 0) {
                FormOpen fo = new FormOpen(this);
                Show();
                fo.ShowDialog();
	        } else {
                mFilename = args[0];
                OpenFile(mFilename, true);
                Show();
            }
            
            // Blocks until the form closes; the form is already visible because Show was called
            // above.
            Application.Run(this);
        }

        /// <summary>
        /// The setter updates the New button tooltip only for systems 3, 5 and 6; any other value
        /// leaves the previous tooltip in place.
        /// </summary>
        public int TDSSystem {
            get {
	            return mSystem;
	        } set {
                mSystem = value; 
                switch (mSystem) {
                    case 3:
                        this.newToolStripButton.ToolTipText = RsmText.GetString("New_MICROS");
                        break;
                    case 5:
                        this.newToolStripButton.ToolTipText = RsmText.GetString("New_NANOS");
                        break;
                    case 6:
                        this.newToolStripButton.ToolTipText = RsmText.GetString("New_PICOS"); 
                        break;
                }

	            // The value is cast to byte with no range check, so only values 0 to 255 survive
	            // unchanged. Without a checked context, 300 would be stored as 44.
	            if (DoipTableManager.Instance.DoipTable != null) {
	                DoipTableManager.Instance.DoipTable.mSystem = (byte)value;
	            }
	        }
        }

        /// <summary>
        /// notUsedListOutputOnly is prefilled by FillNoOutpustList before the tree is touched. Both
        /// lists map an int key to a list of ints and are later turned into nodes by
        /// AddFncToNotUsedNode.
        /// </summary>
        public void FillHList()
        {
            SortedList<int, List<int>> notUsedList = new SortedList<int, List<int>>();
            SortedList<int, List<int>> notUsedListOutputOnly = new SortedList<int, List<int>>();
            this.FillNoOutpustList(notUsedListOutputOnly);
            // Layout stays suspended for the whole rebuild and is resumed only after the rooms
            // node is built.
            trvList.SuspendLayout();

            trvList.Nodes.Clear();

           
            // For the three servus-type input kinds, a missing Servus entry is created and checked
            // with true. An existing entry is rechecked with false.
            foreach (KeyValuePair<int, InputInterface> keyValue in DoipTableManager.Instance.DoipTable.iinterfaces) {
                if ((keyValue.Value.Kind == Interfaces.SERVUS_ID) || (keyValue.Value.Kind == Interfaces.SVC_V2_ID) || (keyValue.Value.Kind == Interfaces.SE_V2_ID))
                {
                    if (DoipTableManager.Instance.DoipTable.servussen.ContainsKey(keyValue.Key) == false)
                    {
                        DoipTableManager.Instance.DoipTable.servussen.Add(keyValue.Key, new Servus());
                        DoipTableManager.Instance.DoipTable.servussen[keyValue.Key].CheckServusList(true, DoipTableManager.Instance.DoipTable, (keyValue.Value.GetKind()));   
                    }
                    else
                    {
                        DoipTableManager.Instance.DoipTable.servussen[keyValue.Key].CheckServusList(false, DoipTableManager.Instance.DoipTable, (keyValue.Value.GetKind())); 
                    }
                }
            }

            foreach (InputInterface interface2 in DoipTableManager.Instance.DoipTable.iinterfaces.Values)
            {
                // This is an exact type comparison, so instances of a type derived from
                // AURUS_TFT_Interface are skipped.
                if (interface2.GetType() == typeof(be.cyladex.nbtfile.doip.interfaces.AURUS_TFT_Interface)) {
                    ((be.cyladex.nbtfile.doip.interfaces.AURUS_TFT_Interface)interface2).GetScreenTable(DoipTableManager.Instance.DoipTable);
                  }
            }
            foreach (DoipGuiTable DGT in DoipTableManager.Instance.DoipTable.guis.Values)
            {
                if ((DGT.TDS == 15101) && (DGT.AutoGenerated == true)) {

                    new ScreenBuilder(DoipTableManager.Instance.DoipTable).CheckScreenTable(DGT);
                }
            }
            
            
            // Reset before the fill calls, so the warning below reflects only this rebuild.
            mOverFlowError = false;
	        FillHList((int)mCentrale.mNr, trvList, notUsedList, notUsedListOutputOnly);
            foreach (CentralUnit otherCentral in DoipTableManager.Instance.DoipTable.centrales.Values) {
                // The current central is skipped because it was already filled into trvList just
                // above.
                if (otherCentral != mCentrale) {
                    // Other centrals are filled into a throwaway view given seven placeholder
                    // top-level nodes, node 0 to node 6. The view is discarded; only the entries
                    // added to the two shared lists are kept.
                    TreeView emptyView = new TreeView();
                    for (int i = 0; i <= 6; i++)
                    {
                        emptyView.Nodes.Add("node " + i);
                    }
                    FillHList((int)otherCentral.mNr, emptyView, notUsedList, notUsedListOutputOnly);
                }
            }
            if (notUsedList.Count > 0) {
                
                        bool bFoundLicense = false;
                        // The TDS15132 license only changes the heading text of the not-used node.
                        foreach (TTLicense pLicense in DoipTableManager.Instance.DoipTable.licenties) {
                            if (pLicense.getType() == "TDS15132") {
                                bFoundLicense = true;
                                break;
                            }
                        }

                        if (bFoundLicense) {
                            nodeNotUsed = new TreeNode(this.RsmText.GetString("HLIST_NOT_USED_EXCEPT_DOIP"));
                        } else {
                            nodeNotUsed = new TreeNode(this.RsmText.GetString("HLIST_NOT_USED"));
                        }

                        foreach (KeyValuePair<int, List<int>> keyValue in notUsedList) {
                            AddFncToNotUsedNode(keyValue.Key, keyValue.Value, nodeNotUsed, false);
                        }
                        this.trvList.Nodes.Add(nodeNotUsed);
                    }
            
            if (notUsedListOutputOnly.Count > 0)
            {
                // Cleared so that a node from an earlier rebuild is never re-added. A heading is
                // created only when at least one key has a non-empty list.
                nodeNoOutputs = null;
                foreach (KeyValuePair<int, List<int>> keyValue in notUsedListOutputOnly) {
                    if (keyValue.Value.Count > 0) {
                        if (nodeNoOutputs == null) {
                            nodeNoOutputs = new TreeNode(this.RsmText.GetString("HLIST_NO_OUTPUTS"));
                        }
                        AddFncToNotUsedNode(keyValue.Key, keyValue.Value, nodeNoOutputs, true);
                    }
                }
                if (nodeNoOutputs != null) {
					this.trvList.Nodes.Add(nodeNoOutputs);
				}
            }

            // trvList was cleared above, so this call re-adds nodeRoomNotUsed at the end of the
            // tree when it has children.
            BuildUnsuedRoomsNode();

            trvList.ResumeLayout();

	        if (mOverFlowError) {
                MessageBox.Show("Some Functions are programmed to deep, this may cause problems for the central unit.\n If you are having problems with these functions, please change your programming.\n The functions that may cause problems are shown in red.", "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

        /// <summary>
        /// Drops child nodes whose Room tag is no longer a value in the rooms table, for example
        /// after a room was deleted. Children without a Room tag are kept.
        /// </summary>
        private void RemoveUnreferencedUnusedRooms()
        {
            if (this.nodeRoomNotUsed == null) {
                return;
            }

            // The query is materialised with ToList before removing, since removing from Nodes
            // while the query still enumerates it would change the collection mid-enumeration.
            var existingUnsuedRomms = (
                    from treeNode in this.nodeRoomNotUsed.Nodes.Cast<TreeNode>() 
                    select new { treeNode, room = treeNode.Tag as Room }
                ).Where(b => b.room != null).Where(
                    b => !DoipTableManager.Instance.DoipTable.rooms.Any(
                        roomKeyValue => roomKeyValue.Value == b.room)
                ).Select(
                    c => c.treeNode).ToList();

            foreach (var existingUnsuedRom in existingUnsuedRomms)
            {
                this.nodeRoomNotUsed.Nodes.Remove(existingUnsuedRom);
            }
        }

	    /// <summary>
	    /// Drops child nodes whose room is absent from the current list of rooms without
	    /// connections, meaning that room has gained a connection since the last build.
	    /// </summary>
	    private void RemovePreviousUsedRooms(IEnumerable<Room> currentUnsuedRooms)
        {
            if (this.nodeRoomNotUsed == null) {
                return;
            }
            
            var existingUnsuedRomms = (
                from treeNode in this.nodeRoomNotUsed.Nodes.Cast<TreeNode>()
                select new { treeNode, room = treeNode.Tag as Room}
            ).Where(
                b => b.room != null).Where(
                    b => !currentUnsuedRooms.Contains(b.room)
                ).Select(
                    c => c.treeNode).ToList();

            foreach (var existingUnsuedRom in existingUnsuedRomms)
            {
                this.nodeRoomNotUsed.Nodes.Remove(existingUnsuedRom);
            }
        }

	    private void BuildUnsuedRoomsNode()
        {
     
            this.RemoveUnreferencedUnusedRooms();

            // Flattens the screen devices of every Functions value into one list; a function with
            // no device list is skipped.
            var flatFunctionsList = (
                from functionAsEnum in Enum.GetValues(typeof (Functions)).OfType<Functions>()
                let functionAsInt = (int) functionAsEnum
                let deviceList = DoipTableManager.Instance.DoipTable.GetFunctionList((byte) functionAsInt)
                where deviceList != null
                from device in deviceList.Values.OfType<TTScreenDevice>()
                select device
            ).ToList();

            var flatOutputsList = (
                from outputDevice in DoipTableManager.Instance.DoipTable.ointerfaces
                from output in outputDevice.Value.GetAllOutputs()
                select output
            ).ToList();

            // Despite its name, usedRooms holds the rooms with no connections. A room qualifies
            // only if its key is not 0 and no screen device, output or sensor room list refers to
            // it, all its sensor zones are 0 and its audio zone is 0. For example, room 4 is
            // excluded as soon as one output has Room 4.
            var usedRooms = (from roomKeyValue in DoipTableManager.Instance.DoipTable.rooms
                where roomKeyValue.Key != 0
                    where !(flatFunctionsList.Any(x => x.Room == roomKeyValue.Key)) 
                    where !flatOutputsList.Any(x => x.Room == roomKeyValue.Key)
                    where roomKeyValue.Value.GetSensorZones().All(x => x == 0)
                    where roomKeyValue.Value.GetAudioZone() == 0
                    where ! DoipTableManager.Instance.DoipTable.sensors.Any(x => x.Value.Room.Any(y => y == roomKeyValue.Key))
                            select roomKeyValue).ToList();


            RemovePreviousUsedRooms(usedRooms.Select(x => x.Value));

            if (usedRooms.Any())
            {
                if (this.nodeRoomNotUsed == null) {
                    this.nodeRoomNotUsed = new TreeNode(RsmText.GetString("HLIST_NO_ROOM_CONNECTIONS"));
                }

                foreach (var unusedRoom in usedRooms)
                {
                    var unusedRomNewToAdd = unusedRoom;
                    // A room is added only if no child already carries it as its Tag, so repeated
                    // rebuilds never duplicate a room.
                    if(!this.nodeRoomNotUsed.Nodes.Cast<TreeNode>().Any(x => x.Tag == unusedRomNewToAdd.Value))
                    {
                        this.nodeRoomNotUsed.Nodes.Add(new TreeNode(unusedRoom.GetTreeNodeTitle(this.GlbVar.FncShort[ 0x65 ])) { Tag = unusedRoom.Value });
                    }
                }

                // Needed after each Clear in FillHList, which detaches the kept node from the
                // tree.
                if (!this.trvList.Nodes.Contains(nodeRoomNotUsed)) {
                    this.trvList.Nodes.Add(nodeRoomNotUsed);
                }
            }
           
            // An emptied node is taken out of the tree, but the field keeps it so the next build
            // can reuse it.
            if (nodeRoomNotUsed != null && nodeRoomNotUsed.Nodes.Count == 0) {
                this.trvList.Nodes.Remove(nodeRoomNotUsed);
            }
        }
       
       
    }

}
