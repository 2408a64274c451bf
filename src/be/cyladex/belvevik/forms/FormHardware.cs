/*
 * Lists the central units of the shared DoIP table in a grid, edits the selected unit's name, type
 * and extension, and adds, deletes, searches, configures or imports units. Every handler writes
 * straight into the shared table, and each change ends with FillCentralUnits, which rebuilds the
 * grid and reselects a unit. Selecting a row raises dtgCentralUnits_SelectionChanged, which copies
 * that unit into the controls. While it does so, mSelectionChanging is set so the name, type and
 * extension handlers return at once. The import merges a one-unit .nbt file under the lowest free
 * unit number and rewrites the unit numbers and function references of everything it brings in.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile;
using System.IO;
using System.Collections.Generic;
using System.Text;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using NBTTABLE;
using be.cyladex.guitable.guitable;

namespace be.cyladex.belvevik.forms
{
    public partial class FormHardware : Form
    {
        /// <summary>
        /// Shared table from the DoipTableManager instance; all edits land here at once, and
        /// btnOK_Click only closes the form.
        /// </summary>
        DoipTable tabel;
        /// <summary>
        /// Unit loaded by the last selection change; the name, type and extension handlers write to
        /// this object.
        /// </summary>
        CentralUnit mCentrale;
        /// <summary>
        /// True while a selection is copied into the controls; the Checked and Text assignments
        /// made then fire the CheckedChanged and Leave handlers, and this flag makes them return at
        /// once.
        /// </summary>
        private bool mSelectionChanging = false;
        private FormMain FrmMain = null;

        /// <summary>
        /// Numbers of units created in this form instance by btnNew_Click or Type_CheckChanged.
        /// Only these units get their type radio buttons enabled; imported units are not recorded
        /// here.
        /// </summary>
        private List<int> AddedCentrals = new List<int>(); 
       
        #region Form Events
       
        /// <summary>
        /// default constructor
        /// </summary>
        public FormHardware(FormMain parent)
        {
            // Both add buttons start enabled; search, configure and delete are set later per
            // selection. The grid opens with unit number 1 selected, if there is one.
            InitializeComponent();
            btnImport.Enabled = true;
            btnNew.Enabled = true;
            FrmMain = parent;
            tabel = DoipTableManager.Instance.DoipTable;

            FillCentralUnits(1);
        }
        #endregion Form Events

        #region Private Functions
        #region Form
        /// <summary>
        /// Rebuilds the whole grid from the table and selects the row for unit number index. All
        /// handlers that change units call this to refresh the grid.
        /// </summary>
        private void FillCentralUnits(int index)
        {
            // Cleared first so that renamed, replaced or deleted units never leave stale rows.
            this.dtgCentralUnits.Rows.Clear();
            foreach (CentralUnit c in tabel.centrales.Values)
            {
                // The first cell holds a CmbObject made from the unit number and its text; the
                // handlers read its Index back to look the unit up.
                dtgCentralUnits.Rows.Add(
                    new CmbObject(c.mNr, c.ToString()),
                    c.mName);
            }
            for (int i = 0; i < dtgCentralUnits.Rows.Count; i++)
            {
                // Setting Selected lets SelectionChanged load this unit. If no row matches, for
                // example index 0 after a failed import, no row is selected here.
                if (((CmbObject)dtgCentralUnits.Rows[i].Cells[0].Value).Index == index)
                {
                    dtgCentralUnits.Rows[i].Selected = true;
                    break;
                }
            }
            // Delete needs at least two units, so the last unit can never be removed;
            // btnDelete_Click repeats the same check.
            if (dtgCentralUnits.Rows.Count > 1)
            {
                btnDelete.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
            }
        }
        /// <summary>
        /// Caps the table at 10 units, the same range 1 to 10 that the free-number searches scan.
        /// At 10 or more it shows the message and returns false, so the caller stops.
        /// </summary>
        private bool CentralUnitFree()
        {
            if (tabel.centrales.Count >= 10)
            {
                MessageBox.Show(FrmMain.RsmText.GetString("msbText68"),
                                "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Copies the selected unit into the data, communication and extension controls and sets
        /// which buttons apply to it.
        /// </summary>
        void dtgCentralUnits_SelectionChanged(object sender, EventArgs e)
        {
            mSelectionChanging = true;    

            if (dtgCentralUnits.SelectedRows.Count == 0)
            {
                return;
            }
            // The row object's Index is used as the key into centrales.
            int index = ((CmbObject)dtgCentralUnits.SelectedRows[0].Cells[0].Value).Index;
            mCentrale = tabel.centrales[index];
            txbName.Text = mCentrale.mName;
            txbSerialNumber.Text = mCentrale.mSerialNr;
            txbIPAdres.Text = mCentrale.mIpAdres;
            txbMacAdres.Text = mCentrale.mMacAdres.ToUpper();
            // Concatenation with an empty string turns the port number into text.
            txbPortNr.Text = "" + mCentrale.mPortNr;

            
            // With a connection that is connected or running only configure is enabled; with an
            // idle connection only search; with no connection for this key neither.
            if (FrmMain.mConnector.GetConnectionForKey(index) != null)
            {
                if (FrmMain.mConnector.GetConnectionForKey(index).IsConnectedOrRunning)
                {
                    btnConfigure.Enabled = true;
                    btnSearch.Enabled = false;
                }
                else
                {
                    btnSearch.Enabled = true;
                    btnConfigure.Enabled = false;
                }
            }
            else
            {
                btnSearch.Enabled = false;
                btnConfigure.Enabled = false;
            }
            // Types 3, 5 and 6 map to the three radio buttons; any other type leaves the radios as
            // they were.
            if (mCentrale.mType == 3)
            {
                rdbMicrosPlus.Checked = true;
            }
            else if (mCentrale.mType == 5)
            {
                rdbDoip.Checked = true;
            }
            else if ( mCentrale.mType == 6 )
            {
                rdbPicos.Checked = true;
            }

            
            // The type may only be changed for units made in this dialog; all other units show
            // their type with the buttons disabled.
            if (AddedCentrals.Contains(mCentrale.mNr))
            {
                rdbDoip.Enabled = true;
                rdbMicrosPlus.Enabled = true;
                rdbPicos.Enabled = true;
                
            }
            else
            {
                rdbPicos.Enabled = false;
                rdbDoip.Enabled = false;
                rdbMicrosPlus.Enabled = false;
            }

            // A unit without an extension shows "no extension", any extension shows the AUTO_2
            // choice.
            if (!mCentrale.HasExtention())
            {
                rdbNoExtension.Checked = true;
            }
            else
            {
                rdbAuto2Extension.Checked = true;
            }
            
            // Cleared last, after all assignments that fire handlers are done.
            mSelectionChanging = false;
        }
        /// <summary>
        /// Writes AUTO_2 or NO_EXT to the current unit, chosen only from whether rdbAuto2Extension
        /// is checked.
        /// </summary>
        private void Extention_CheckChanged(object sender, EventArgs e)
        {
            if (mSelectionChanging)
            {
                return;
            }
            if (rdbAuto2Extension.Checked)
            {
                mCentrale.SetExtention(CentralUnit.AUTO_2);
            }
            else
            {
                mCentrale.SetExtention(CentralUnit.NO_EXT);
            }
        }
        /// <summary>
        /// A type change does not edit the unit in place: it removes the unit with its bus-0
        /// interfaces and adds a fresh unit of the chosen type under the lowest free number, with
        /// the default resource name.
        /// </summary>
        private void Type_CheckChanged(object sender, EventArgs e)
        {
            if (mSelectionChanging)
            {
                return;
            }

            // Removed by its position among the values, not by key.
            tabel.centrales.RemoveAt(tabel.centrales.IndexOfValue(mCentrale));

            //ondelete
            for (int j = 0; j < tabel.ointerfaces.Count; j++)
            {
                // Only output interfaces of this unit on Autobus 0 are dropped; j is stepped back
                // after a removal because the next entry shifts into slot j.
                OutputInterface inf = tabel.ointerfaces.Values[j];
                if (inf.Address.CentralUnit == mCentrale.mNr && inf.Address.Autobus == 0)
                {
                    tabel.ointerfaces.Remove(tabel.ointerfaces.Keys[j]);
                    j--;
                }
            }

            for (int j = 0; j < tabel.iinterfaces.Count; j++)
            {
                // The same removal for input interfaces of this unit on Autobus 0.
                InputInterface inf = tabel.iinterfaces.Values[j];
                if (inf.Address.CentralUnit == mCentrale.mNr && inf.Address.Autobus == 0)
                {
                    tabel.iinterfaces.Remove(tabel.iinterfaces.Keys[j]);
                    j--;
                }
            }

            //voeg centrale toe
            byte index = 0;

            // Takes the lowest number from 1 to 10 not used as a key; with keys 1, 2 and 4 in use
            // it stops at 3. If all ten are taken the loop ends with index 11.
            for (index = 1; index <= 10; index++)
            {
                if (!tabel.centrales.ContainsKey(index))
                {
                    break;
                }
            }
            CentralUnit centraal = null;
            // rdbDoip has no handler of its own; choosing it still reaches this method through the
            // sibling that is unchecked, since all three radios share one group box.
            if (rdbMicrosPlus.Checked)
            {
                mCentrale.mType = 3;
                centraal = new CentralUnit(index, 3, tabel.RsmPro.GetString("MICROS+"));
            }
            else if (rdbDoip.Checked)
            {
                mCentrale.mType = 5;
                centraal = new CentralUnit(index, 5, tabel.RsmPro.GetString("NANOS"));
            }
            else if ( rdbPicos.Checked ) 
            {
                mCentrale.mType = 6;
                centraal = new CentralUnit(index, 6, tabel.RsmPro.GetString("PICOS"));
            }

            // The new unit is registered, checked for a connection, recorded so its type stays
            // editable, and then selected in the refilled grid.
            tabel.AddCentralUnit(index, centraal);
            FrmMain.mConnector.CheckConnectionForCentralUnit(centraal);
            AddedCentrals.Add(index);
            FillCentralUnits(index);
        }
        /// <summary>
        /// Saves the edited name when the text box loses focus.
        /// </summary>
        private void txbName_Leave(object sender, EventArgs e)
        {
            if (mSelectionChanging)
            {
                return;
            }
            // A name that is empty after trimming is refused and the stored name is put back.
            if (txbName.Text.Trim() == "")
            {
                txbName.Text = mCentrale.mName;
            }
            else
            {
                // The trimmed name is stored and the grid refilled so its name column shows it,
                // with the same unit kept selected.
                mCentrale.mName = txbName.Text.Trim();
                FillCentralUnits(mCentrale.mNr);
            }
        }
       #endregion Form
       #endregion Private Functions

        #region Button Functions

        /// <summary>
        /// Closes the form and disposes it; the table needs no save step here since edits were
        /// written as they were made.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
            Dispose();
        }
        /// <summary>
        /// Adds a new unit under the lowest free number, unless the 10-unit limit is reached.
        /// </summary>
        void btnNew_Click(object sender, EventArgs e)
        {
            if (!CentralUnitFree())
            {
                return;
            }
            byte index = 0;

            // Same scan as in Type_CheckChanged: with keys 1 and 3 in use the new unit gets number
            // 2.
            for (index = 1; index <= 10; index++)
            {
                if (!tabel.centrales.ContainsKey(index))
                {
                    break;
                }
            }
            // Every new unit starts as type 3 with the MICROS+ name; recording it in AddedCentrals
            // lets the user pick another type afterwards.
            CentralUnit centraal = new CentralUnit(index, 3, tabel.RsmPro.GetString("MICROS+"));
            tabel.AddCentralUnit(index, centraal);
            FrmMain.mConnector.CheckConnectionForCentralUnit(centraal);
            AddedCentrals.Add(index);
            FillCentralUnits(index);
        }

        void btnSearch_Click(object sender, EventArgs e)
        {
            if (dtgCentralUnits.SelectedRows.Count > 0)
            {
                // Index minus one is stored here and one is added back at every use, so the key
                // used below is the row's Index itself.
                var index = -1;
                for (int i = 0; i < dtgCentralUnits.Rows.Count; i++)
                {
                    if (dtgCentralUnits.Rows[i].Selected == true)
                    {
                        index = ((CmbObject)dtgCentralUnits.Rows[i].Cells[0].Value).Index - 1;
                        break;
                    }
                }

                // The unit is looked up by the number shown in the selected row. The fields are reread from
                // the table after the search.
                ConnectionDisplay connweb = new ConnectionDisplay(FrmMain.mConnector.GetConnectionForKey(index + 1), new FormCom(FrmMain), false, true);
                // Runs the search of a ConnectionDisplay built on this unit's connection and a new
                // FormCom.
                connweb.btnSearch_Click();
                txbIPAdres.Text = tabel.centrales[index + 1].mIpAdres;
                txbMacAdres.Text = tabel.centrales[index + 1].mMacAdres.ToUpper();
                txbPortNr.Text = "" + tabel.centrales[index + 1].mPortNr;
                txbSerialNumber.Text = tabel.centrales[index + 1].mSerialNr;
            }
        }

        void btnConfigure_Click(object sender, EventArgs e)
        {
            if (dtgCentralUnits.SelectedRows.Count > 0)
            {
                var index = -1;
                for (int i = 0; i < dtgCentralUnits.Rows.Count; i++)
                {
                    if (dtgCentralUnits.Rows[i].Selected == true)
                    {
                        index = ((CmbObject)dtgCentralUnits.Rows[i].Cells[0].Value).Index - 1;
                        break;
                    }
                }

                // Configure works like search: same lookup of the selected unit, then the
                // configure action of a ConnectionDisplay on its connection.
                ConnectionDisplay connweb = new ConnectionDisplay(FrmMain.mConnector.GetConnectionForKey(index + 1), new FormCom(FrmMain), false, true);
                connweb.btnConfigure_Click();
                // The fields are reread from the table once configure returns.
                txbIPAdres.Text = tabel.centrales[index + 1].mIpAdres;
                txbMacAdres.Text = tabel.centrales[index + 1].mMacAdres.ToUpper();
                txbPortNr.Text = "" + tabel.centrales[index + 1].mPortNr;
                txbSerialNumber.Text = tabel.centrales[index + 1].mSerialNr;
            }
        }

        /// <summary>
        /// Merges one central unit from an .nbt file into the table. The unit gets the lowest free
        /// number; every imported function, room, interface, sensor and zone is given a new key or
        /// number, and references between them are rewritten through the maps collected in recal.
        /// </summary>
        void btnImport_Click(object sender, EventArgs e)
        {
            Boolean foundrfid = false;
            Boolean foundstart = false;
            // The limit is checked before anything is asked, so a full table never opens the file
            // dialog.
            if (!CentralUnitFree())
            {
                return;
            }

            // The resource text stores line breaks as a backslash and n; they are turned into real
            // newlines before showing.
            if (MessageBox.Show(FrmMain.RsmText.GetString("msbText69").Replace("\\n", "\n"),
                                "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == DialogResult.Yes)
            {

                var d = new DirectoryInfo(FormMain.mDirName);
                var folders = d.GetDirectories();
                var ext = "BELVEVIK " + FrmMain.RsmPro.GetString("files");
                var ofd = new OpenFileDialog();
                ofd.Filter = ext + "(*.nbt)|*.nbt|" + FrmMain.RsmPro.GetString("All_files") + " (*.*)|*.*";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // If the file yields no table, nothing is merged and the grid is refilled with
                    // index 0, which selects no row.
                    var t = FrmMain.TableFromFile(ofd.FileName,false);
                    byte index = 0;
                    if (t != null)
                    {
                        // Only files with exactly one unit can be merged; the cursor is reset
                        // before the message because return skips the reset at the end.
                        if (t.centrales.Count > 1)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(FrmMain.RsmText.GetString("msbText70"),
                                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Stop);
                            return;
                        }
                        index = 1;
                        // Lowest free number from 1 to 10, the same scan as for new units.
                        for (index = 1; index <= 10; index++)
                        {
                            if (!tabel.centrales.ContainsKey(index))
                            {
                                break;
                            }
                        }
                        // A clone of the file's only unit takes the new number and goes directly
                        // into centrales, without AddCentralUnit, a connection check or an
                        // AddedCentrals entry, so its type radios stay disabled.
                        CentralUnit central = t.centrales.Values[0].Clone();
                        central.mNr = (byte)index;
                        tabel.centrales.Add(index, central);

                        // recal receives one old-key-to-new-key map per function kind below and
                        // later rewrites stored function references with them.
                        FncSetRecalCulator recal = new FncSetRecalCulator(index);
                        bool stdcontrol = false, stdoutput = false, slvcontrol = false, slvoutput = false;
                        // Records whether the current table already has START or RFID input
                        // interfaces, before any imported interface is added; the flags decide at
                        // the end which shared lists are taken from the file.
                        foreach (InputInterface inf in tabel.iinterfaces.Values)
                        {
                            if (inf.Kind == Interfaces.START)
                                stdcontrol = true;
                            else if (inf.Kind == Interfaces.RFID)
                                stdoutput = true;
                        }

                        // The same two flags for the imported table.
                        foreach (InputInterface inf in t.iinterfaces.Values)
                        {
                            if (inf.Kind == Interfaces.START)
                                slvcontrol = true;
                            else if (inf.Kind == Interfaces.RFID)
                                slvoutput = true;
                        }

                        //import rgb
                        var rgbs = new SortedList<int, int>();
                        for (int j = 0; j < t.rgbDimmers.Count; j++)
                        {
                            // Each imported RGB dimmer gets a new address from the current table,
                            // and its unit and its mRood, mGroen and mBlauw channels get the new
                            // number; rgbs maps the old key to that address. The lists below
                            // follow this pattern with a different constant for
                            // GetNextFunctionAdress.
                            var adres = tabel.GetNextFunctionAdress(217);
                            tabel.rgbDimmers.Add(adres, t.rgbDimmers.Values[j]);
                            tabel.rgbDimmers[adres].Centrale = (byte)index;
                            tabel.rgbDimmers[adres].mRood.mCentrale = (byte)index;
                            tabel.rgbDimmers[adres].mGroen.mCentrale = (byte)index;
                            tabel.rgbDimmers[adres].mBlauw.mCentrale = (byte)index;
                            rgbs.Add(t.rgbDimmers.Keys[j], adres);
                        }
                        recal.rgbs = rgbs;

                        //import lmds
                        var lmds = new SortedList<int, int>();
                        for (int j = 0; j < t.localmoods.Count; j++)
                        {
                            // Local moods only get a new address here; their outputs and rooms are
                            // rewritten after all maps exist.
                            var adres = tabel.GetNextFunctionAdress(8);
                            tabel.localmoods.Add(adres, t.localmoods.Values[j]);
                            lmds.Add(t.localmoods.Keys[j], adres);
                        }
                        recal.lmds = lmds;

                        //import gmds
                        var gmds = new SortedList<int, int>();
                        for (int j = 0; j < t.generalmoods.Count; j++)
                        {
                            // General moods also get the new unit number.
                            var adres = tabel.GetNextFunctionAdress(10);
                            tabel.generalmoods.Add(adres, t.generalmoods.Values[j]);
                            tabel.generalmoods[adres].Centrale = (byte)index;
                            gmds.Add(t.generalmoods.Keys[j], adres);
                        }
                        recal.gmds = gmds;

                        //import tlms
                        var tlms = new SortedList<int, int>();
                        for (int j = 0; j < t.timedlmoods.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(9);
                            tabel.timedlmoods.Add(adres, t.timedlmoods.Values[j]);
                            tlms.Add(t.timedlmoods.Keys[j], adres);
                        }
                        recal.tlms = tlms;

                        //import steps
                        var steps = new SortedList<int, int>();
                        for (int j = 0; j < t.stepfuncties.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(118);
                            tabel.stepfuncties.Add(adres, t.stepfuncties.Values[j]);
                            steps.Add(t.stepfuncties.Keys[j], adres);
                        }
                        recal.steps = steps;

                        //import cons
                        var cons = new SortedList<int, int>();
                        for (int j = 0; j < t.conditions.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(60);
                            tabel.conditions.Add(adres, t.conditions.Values[j]);
                            cons.Add(t.conditions.Keys[j], adres);
                        }
                        recal.cons = cons;

                        //import fans
                        var fans = new SortedList<int, int>();
                        for (int j = 0; j < t.fanfncs.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(7);
                            tabel.fanfncs.Add(adres, t.fanfncs.Values[j]);
                            fans.Add(t.fanfncs.Keys[j], adres);
                        }
                        recal.fans = fans;

                        //import flags
                        var flags = new SortedList<int, int>();
                        for (int j = 0; j < t.flags.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(15);
                            tabel.flags.Add(adres, t.flags.Values[j]);
                            flags.Add(t.flags.Keys[j], adres);
                        }
                        recal.flags = flags;

                        //import ifs
                        var ifs = new SortedList<int, int>();
                        for (int j = 0; j < t.ifelsefncs.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(4);
                            tabel.ifelsefncs.Add(adres, t.ifelsefncs.Values[j]);
                            ifs.Add(t.ifelsefncs.Keys[j], adres);
                        }
                        recal.ifs = ifs;

                        //import mess
                        var mess = new SortedList<int, int>();
                        for (int j = 0; j < t.messages.Count; j++)
                        {
                            TTMessage m = t.messages.Values[j];
                            SortedList<int, LcdInfo> li = new SortedList<int, LcdInfo>();
                            foreach (LcdInfo inf in m.mInterfaces.Values)
                            {
                                // Each LCD key keeps its low 12 bits and takes the unit number
                                // from bit 12 up: key 0x1003 imported as unit 3 becomes 0x3003.
                                var key = (inf.mKey & 4095) | ((index) << 12);
                                li.Add(key, new LcdInfo(key, inf.mVisible));
                            }
                            m.mInterfaces = li;

                            var adres = tabel.GetNextFunctionAdress(54);
                            tabel.messages.Add(adres, t.messages.Values[j]);
                            mess.Add(t.messages.Keys[j], adres);
                        }
                        recal.mess = mess;

                        //import motors
                        var motfncs = new SortedList<int, int>();
                        for (int j = 0; j < t.motorfncs.Count; j++)
                        {
                            // Motor keys do not use GetNextFunctionAdress; they keep the low 8
                            // bits and take the unit number from bit 8: key 0x0105 for unit 2
                            // becomes 0x0205.
                            var index3 = (t.motorfncs.Keys[j] & 255) | ((index) << 8);
                            t.motorfncs.Values[j].Centrale = (byte)index;
                            tabel.motorfncs.Add(index3, t.motorfncs.Values[j]);
                            motfncs.Add(t.motorfncs.Keys[j], index3);
                        }
                        recal.motfncs = motfncs;

                        //import pros
                        var pros = new SortedList<int, int>();
                        for (int j = 0; j < t.procesfncs.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(3);
                            tabel.procesfncs.Add(adres, t.procesfncs.Values[j]);
                            pros.Add(t.procesfncs.Keys[j], adres);
                        }
                        recal.pros = pros;

                        //import rooms
                        var rooms = new SortedList<int, int>();
                        for (int j = 0; j < t.rooms.Count; j++)
                        {
                            // Room key 0 is never imported, and references of 0 are left alone
                            // below. The rooms map is used directly for Room fields and is not
                            // handed to recal.
                            if (t.rooms.Keys[j] != 0)
                            {
                                // Each room takes the index RoomFree returns, and rooms maps the
                                // file's key to it.
                                int idx = tabel.RoomFree();
                                tabel.rooms.Add(idx, t.rooms.Values[j]);
                                rooms.Add(t.rooms.Keys[j], idx);
                                Room room = tabel.rooms[idx];
                                if (room.GetAudioZone() != 0)
                                {
                                    // The unit number goes into bits 24 and up and the lower bits
                                    // are kept: zone 0x011F0002 imported as unit 4 becomes
                                    // 0x041F0002. A zone of 0 stays 0.
                                    room.SetAudioZone(central.mNr << 24 | (t.rooms.Values[j].GetAudioZone() & 0xffffff));
                                }
                                // All five sensor zones of the room take the unit number from
                                // bit 12 up, as the input interfaces' sensor zones below.
                                for (int i = 0; i < 5; i++)
                                {
                                    if (room.GetSensorZone(i) != 0)
                                    {
                                        room.SetSensorZone(i, central.mNr << 12 | (t.rooms.Values[j].GetSensorZone(i) & 4095));
                                    }
                                }
                            }
                        }

                        //import timers
                        var times = new SortedList<int, int>();
                        for (int j = 0; j < t.timedfncs.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(5);
                            tabel.timedfncs.Add(adres, t.timedfncs.Values[j]);
                            times.Add(t.timedfncs.Keys[j], adres);
                        }
                        recal.times = times;

                        //import trans
                        var trans = new SortedList<int, int>();
                        for (int j = 0; j < t.transfncs.Count; j++)
                        {
                            var adres = tabel.GetNextFunctionAdress(11);
                            tabel.transfncs.Add(adres, t.transfncs.Values[j]);
                            trans.Add(t.transfncs.Keys[j], adres);
                        }
                        recal.trans = trans;

                        //import inputinterfaces
                        foreach (InputInterface inf in t.iinterfaces.Values)
                        {
                            // The number is set before the key is taken, so each interface is
                            // stored under its changed address.
                            inf.Address.CentralUnit = index;
                            tabel.iinterfaces.Add(inf.Address.GetHashCode(), inf);
                        }

                        //import outputinterfaces
                        foreach (OutputInterface inf in t.ointerfaces.Values)
                        {
                            inf.Address.CentralUnit = index;
                            foreach (TTRelay r in inf.mRelays.Values)
                            {
                                if (r.Room != 0)
                                {
                                    // Relay rooms are mapped to the new room keys; a nonzero room
                                    // missing from rooms makes the SortedList indexer throw
                                    // KeyNotFoundException.
                                    r.Room = rooms[r.Room];
                                }
                            }
                            tabel.ointerfaces.Add(inf.Address.GetHashCode(), inf);
                        }

                        //import sensoren
                        var secs = new SortedList<int, int>();
                        foreach (TTSensor s in t.sensors.Values)
                        {
                            // The key is read before and after the unit number changes, and secs
                            // records that pair.
                            int old = s.GetHashCode();
                            s.Centrale = (byte)index;
                            tabel.sensors.Add(s.GetHashCode(), s);
                            secs.Add(old, s.GetHashCode());
                        }
                        //import audiozones
                        var azs = new SortedList<int, int>();
                        foreach (TTAudioZone a in t.audiozones.Values)
                        {
                            int old = a.GetHashCode();
                            a.Centrale = (byte)index;
                            tabel.audiozones.Add(a.GetHashCode(), a);
                            azs.Add(old, a.GetHashCode());
                        }

                        // From here on the imported objects get their references rewritten. This
                        // must come after every map above is filled, because a button, mood or
                        // condition may point to a function of any kind. The audio zone takes the
                        // unit number from bit 24 up and the sensor zone from bit 12 up: for unit
                        // 2, audio zone 0x011F0005 becomes 0x021F0005 and sensor zone 0x1005
                        // becomes 0x2005. A zone of 0 is left as 0.
                        foreach (InputInterface inf in t.iinterfaces.Values)
                        {
                            if (inf.mAudiozone != 0)
                            {
                                inf.mAudiozone = central.mNr << 24 | (inf.mAudiozone & 0xffffff);
                            }
                            if (inf.mSensorzone != 0)
                            {
                                inf.mSensorzone = central.mNr << 12 | (inf.mSensorzone & 4095);
                            }
                            if (inf.mRgbZone != 0)
                            {
                                // The RGB zone is looked up in the RGB map; a zone missing from it
                                // throws KeyNotFoundException.
                                inf.mRgbZone = recal.rgbs[inf.mRgbZone];
                            }
                            for (int j = 0; j < inf.GetButtonCount(); j++)
                            {
                                TTButton b = inf.GetButtonAtIndex(j);
                                if (b != null)
                                {
                                    // Both the short and the long function set of each button are
                                    // rewritten; empty button slots are skipped.
                                    b.SetSFncSet(recal.Recal(b.getSFncSet()));
                                    b.SetLFncSet(recal.Recal(b.getLFncSet()));
                                }
                            }
                            if (inf.mSensors.Count > 0)
                            {
                                var id = new SortedList<int, int>();
                                for (int j = 0; j < inf.mSensors.Count; j++)
                                {
                                    // Sensor keys keep only their low 8 bits and take the unit
                                    // number from bit 12: key 0x1107 for unit 2 becomes 0x2007.
                                    id.Add((inf.mSensors.Keys[j] & 255) | ((index) << 12), inf.mSensors.Values[j]);
                                }
                                inf.mSensors = id;
                            }
                        }

                        //zaken met ouputfuncties aanpassen
                        foreach (TTSensor sense in t.sensors.Values)
                        {
                            FncSet fs = null;
                            sense.Centrale = (byte)index;
                            // The sensor type decides which function slots hold a reference to
                            // rewrite.
                            int fnc = sense.GetSensType();
                            switch (fnc)
                            {
                                case 1:
                                    // For type 1 both slots are checked, and only functions 8 and
                                    // 15 get their first load rewritten.
                                    for (int i = 0; i < 2; i++)
                                    {
                                        fnc = sense.GetFnc(i);
                                        switch (fnc)
                                        {
                                            case 8:
                                            case 15:
                                                fs = new FncSet(sense.GetFnc(i), sense.GetLd1(i), index);
                                                fs = recal.Recal(fs);
                                                sense.SetLd1(i, fs.GetLd());
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                // Types 6, 101 and 104 keep their values unchanged.
                                case 6:
                                    break;
                                case 101:
                                    break;
                                case 104:
                                    break;
                                default:
                                    // Every other type has its slot 0 rewritten whatever function
                                    // it holds.
                                    fs = new FncSet(sense.GetFnc(0), sense.GetLd1(0), index);
                                    fs = recal.Recal(fs);
                                    sense.SetLd1(0, fs.GetLd());
                                    break;
                            }

                        }
                        foreach (TTLocalMood lmd in t.localmoods.Values)
                        {
                            for (int n = 0; n < 10; n++)
                            {
                                // All ten outputs of each local mood are rewritten; the room is
                                // mapped as for relays.
                                lmd.mOutput[n] = recal.Recal(lmd.mOutput[n]);
                            }

                            //kamers
                            if (lmd.Room != 0)
                            {
                                lmd.Room = rooms[lmd.Room];
                            }
                        }
                        foreach (TTLocalMood lmd in t.timedlmoods.Values)
                        {
                            for (int n = 0; n < 10; n++)
                            {
                                lmd.mOutput[n] = recal.Recal(lmd.mOutput[n]);
                            }
                            if (lmd.Room != 0)
                            {
                                lmd.Room = rooms[lmd.Room];
                            }
                        }
                        foreach (TTGeneralMood gmd in t.generalmoods.Values)
                        {
                            if (gmd.Room != 0)
                            {
                                gmd.Room = rooms[gmd.Room];
                            }
                            for (int j = 0; j < 5; j++)
                            {
                                // The five extra function sets of each general mood are rewritten.
                                gmd.SetExtFncs(j, recal.Recal(gmd.GetExtFncs(j)));
                            }

                            //verplooi de matrices
                            int[] newrelais = new int[505];
                            // The relay and dimmer arrays of slot 1 are copied into 505-entry
                            // arrays, and the rest is filled with 3: 200 source entries leave
                            // positions 200 to 504 at 3. More than 505 entries would throw
                            // IndexOutOfRangeException.
                            int[] relais = gmd.GetRelais(1);
                            int[] newdimmers = new int[505];
                            int[] dimmers = gmd.GetDimmers(1);
                            int n_idx = 0;
                            for (n_idx = 0; n_idx < relais.Length; n_idx++)
                            {
                                newrelais[n_idx] = relais[n_idx];
                            }
                            for (; n_idx < newrelais.Length; n_idx++)
                            {
                                newrelais[n_idx] = 3;
                            }
                            for (n_idx = 0; n_idx < dimmers.Length; n_idx++)
                            {
                                newdimmers[n_idx] = dimmers[n_idx];
                            }
                            for (; n_idx < newdimmers.Length; n_idx++)
                            {
                                newdimmers[n_idx] = 3;
                            }

                            // The padded arrays are stored for the new unit number, and slot 1 is
                            // then cleared.
                            gmd.SetRelais(newrelais, (byte)index);
                            gmd.SetDimmers(newdimmers, (byte)index);
                            gmd.Clear(1);
                        }
                        foreach (TTCondition c in t.conditions.Values)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                // Each condition's five outputs are rewritten.
                                c.SetOutput(j, recal.Recal(c.GetOutput(j)));
                            }
                        }
                        foreach (TTFanFnc f in t.fanfncs.Values)
                        {
                            // Both outputs of each fan function are rewritten.
                            f.mOutpfan = recal.Recal(f.mOutpfan);
                            f.mOutplight = recal.Recal(f.mOutplight);
                        }
                        foreach (TTIfElseFnc f in t.ifelsefncs.Values)
                        {
                            // The condition and both branches of each if-else function are
                            // rewritten.
                            f.mCondition = recal.Recal(f.mCondition);
                            f.mConfalse = recal.Recal(f.mConfalse);
                            f.mContrue = recal.Recal(f.mContrue);
                        }
                        foreach (TTProcesFnc f in t.procesfncs.Values)
                        {
                            // The check and output references of each process function are
                            // rewritten.
                            f.mChk = recal.Recal(f.mChk);
                            f.mOutp = recal.Recal(f.mOutp);
                        }
                        foreach (TTTimedFnc f in t.timedfncs.Values)
                        {
                            f.mOutput = recal.Recal(f.mOutput);
                        }
                        foreach (TTTransFnc f in t.transfncs.Values)
                        {
                            var output = f.mOutput;
                            // The level is forced to 255 before the reference is rewritten.
                            output.Lvl = 255;
                            f.mOutput = recal.Recal(output);
                        }
                        foreach (TTLocalMood lmd in t.stepfuncties.Values)
                        {
                            for (int n = 0; n < 10; n++)
                            {
                                // Step functions are stored as local moods and get the same
                                // ten-output and room rewrite.
                                lmd.mOutput[n] = recal.Recal(lmd.mOutput[n]);
                            }
                            if (lmd.Room != 0)
                            {
                                lmd.Room = rooms[lmd.Room];
                            }
                        }
                        foreach (TTClockLine line in t.clocks.Values)
                        {
                            // Each clock line's output reference is rewritten.
                            line.mOutput = recal.Recal(line.mOutput);
                        }
                        foreach (DoipGuiTable gui in t.guis.Values)
                        {
                            foreach (GuiPage p in gui.mPages)
                            {
                                // The port is set inside the page loop, so a GUI without pages
                                // keeps its port.
                                gui.mPortNr = 55956;
                                foreach (GuiButton b in p.mItems)
                                {
                                    b.mFncSet = recal.Recal(b.mFncSet);
                                }
                            }
                        }
                        // The imported start output and service alarm are rewritten before they
                        // may be copied into the current table below.
                        t.glbVar.outpStart = recal.Recal(t.glbVar.outpStart);
                        t.glbVar.service.mAlarm = recal.Recal(t.glbVar.service.mAlarm);

                        // The file's clock with key 1 is stored under the new unit number,
                        // replacing any entry there.
                        tabel.clocks[index] = t.clocks[1];

                        //import licenties
                        foreach (TTLicense l in t.licenties)
                        {
                            // Licenses are appended without any duplicate check.
                            tabel.licenties.Add(l);
                        }

                        //import cards
                        if (tabel.cards.Count > 0 && t.cards.Count > 0)
                        {
                            // When both tables hold cards, a warning is shown after the import.
                            foundrfid = true;
                        }
                        foreach (TTCard c in t.cards)
                        {
                            // Cards with reader 255 keep their unit number; all others move to the
                            // new unit.
                            if (c.Reader != 255)
                            {
                                c.mCentrale = (byte)index;
                            }
                            // Duplicates are detected with Contains, so the result depends on how
                            // TTCard defines equality.
                            if (!tabel.cards.Contains(c))
                            {
                                tabel.cards.Add(c);
                            }
                        }

                        //import servicekeys
                        for (int j = 0; j < t.servussen.Count; j++)
                        {
                            int old = t.servussen.Keys[j];
                            // Service key example: 0x1010 imported as unit 3 becomes 0x3010,
                            // keeping the low 12 bits.
                            old = (old & 4095) | ((index) << 12);
                            tabel.servussen.Add(old, t.servussen.Values[j]);
                        }

                        //import guis
                        foreach (DoipGuiTable dgt in t.guis.Values)
                        {
                            // Only GUIs whose mSavePath contains "import" are merged; other GUIs
                            // in the file are ignored.
                            if (dgt.mSavePath.Contains("import"))
                            {
                                bool found = false;
                                foreach (DoipGuiTable dgt2 in tabel.guis.Values)
                                {
                                    if (dgt2.GetName().Equals(dgt.GetName()))
                                    {
                                        // For each GUI with the same name the user may merge the
                                        // imported pages into it.
                                        if (MessageBox.Show(string.Format(FrmMain.RsmText.GetString("msbText71").Replace("\\n", "\n"), dgt.GetName()),
                                                            "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"),
                                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            foreach (GuiPage gp in dgt.mPages)
                                            {
                                                dgt2.mPages.Add(gp);
                                            }
                                            found = true;
                                        }
                                    }
                                }

                                // If no name matched or the user declined every merge, the GUI is
                                // added as a separate entry.
                                if (!found)
                                {
                                    tabel.AddGUI(dgt);
                                }
                            }
                        }
                        foreach (GuiLicense dgl in t.guilics)
                        {
                            bool found = false;
                            foreach (GuiLicense dgl2 in tabel.guilics)
                            {

                                // GUI licenses are skipped when one with the same mLicCode is
                                // already present.
                                if (dgl2.mLicCode == dgl.mLicCode)
                                {
                                    found = true;
                                    break;
                                }

                            }
                            if (found == false)
                            {
                                tabel.guilics.Add(dgl);
                            }

                        }
                        // When both tables have a start output, a new local mood runs both and
                        // becomes the single start output.
                        if (t.glbVar.outpStart.mFnc != 0 && tabel.glbVar.outpStart.mFnc != 0)
                        {
                            foundstart = true;
                            int startidx = 1;
                            while (true)
                            {
                                // The mood takes the lowest localmoods key from 1 upward that is
                                // free.
                                if (!tabel.localmoods.ContainsKey(startidx))
                                {
                                    break;
                                }
                                startidx++;
                            }
                            TTLocalMood nieuw = new TTLocalMood("AUTO START LMD", (short)startidx, 8);
                            nieuw.mToggle = false;
                            // Output 0 runs the current start output and output 1 the imported
                            // one.
                            nieuw.mOutput[0] = tabel.glbVar.outpStart;
                            nieuw.mOutput[1] = t.glbVar.outpStart;
                            tabel.localmoods.Add(startidx, nieuw);

                            // The global start output is replaced by a function set pointing at
                            // the new mood's key.
                            tabel.glbVar.outpStart = new TTFncSet((byte)8, (short)startidx, (byte)0, (byte)0, (byte)255, (byte)0);
                        }
                        else if (t.glbVar.outpStart.mFnc != 0)
                        {
                            // With a start output only in the file, that one is taken over; with
                            // one only in the current table it stays.
                            tabel.glbVar.outpStart = t.glbVar.outpStart;
                        }
                        if (slvcontrol && !stdcontrol)
                        {
                            // Security zones are taken from the file only when it has START
                            // interfaces and the current table had none.
                            tabel.seczones = t.seczones;
                        }
                        if (slvoutput && !stdoutput)
                        {
                            // TVs, cameras and radios are taken over only when the file has RFID
                            // interfaces and the current table had none.
                            tabel.tvs = t.tvs;
                            tabel.cameras = t.cameras;
                            tabel.radios = t.radios;
                        }
                    }
                    // The grid is refilled with the imported unit selected.
                    FillCentralUnits(index);
                    this.Cursor = Cursors.Default;
                }

                // Both messages come after the cursor is restored and are only shown when the
                // matching flag was set during the merge.
                if (foundstart)
                {
                    MessageBox.Show(FrmMain.RsmText.GetString("msbText72"),
                                    "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                }
                if (foundrfid)
                {
                    MessageBox.Show(FrmMain.RsmText.GetString("msbText73").Replace("\\n", "\n"),
                                    "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
        }


        /// <summary>
        /// Deletes the selected unit, but never the last one in the table.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            if (dtgCentralUnits.SelectedRows.Count == 0)
            {
                return;
            }
            if (dtgCentralUnits.RowCount < 2)
            {
                return;
            }
            int index = ((CmbObject)dtgCentralUnits.SelectedRows[0].Cells[0].Value).Index;
            tabel.DeleteCentralUnit(index);

            // After deletion the grid is refilled selecting unit number 1; if that number no
            // longer exists, no row is selected.
            FillCentralUnits(1);
        }
        #endregion Button Functions
    }
}
