/*
 * Drives the diagnostics page of the main form: a function menu that picks which device function
 * to log and watch, a live log monitor, and an interface search that runs an InterfaceTester on a
 * background thread. Choosing a function goes through SetLog, SetItems and ClearItems. ClearItems
 * tells mPort which function log to stop and which to start, and SetItems shows cloned devices for
 * that function and requests their state, which mPort_ExtReport then applies. Interface status,
 * upgrade and extended reports from mPort are re-posted to the UI thread with BeginInvoke before
 * they touch the grid or the shared lists. mLog, filteredDiagDevices, mStatusList and mDtgvrList
 * are the state the handlers share, and the last two are keyed by bus address and kept in step
 * with the grid rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.diagnostics;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;
using System.Drawing;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain
    {

        /// <summary>
        /// Builds a new context menu on every click and shows it at the mouse position. Each item's
        /// handler only passes its own function number to SetLog.
        /// </summary>
        private void btnOther_Click(object sender, EventArgs e) {
            ContextMenuStrip cms = new ContextMenuStrip();
            ToolStripMenuItem tmiLmd = new ToolStripMenuItem(RsmPS.GetString("IDS_LMD"));
            tmiLmd.Click += new EventHandler(tmiLmd_Click);
            cms.Items.Add(tmiLmd);
            ToolStripMenuItem tmiTlm = new ToolStripMenuItem(RsmPS.GetString("IDS_TLM"));
            tmiTlm.Click += new EventHandler(tmiTlm_Click);
            cms.Items.Add(tmiTlm);
            ToolStripMenuItem tmiGmd = new ToolStripMenuItem(RsmPS.GetString("IDS_GMD"));
            tmiGmd.Click += new EventHandler(tmiGmd_Click);
            cms.Items.Add(tmiGmd);
            cms.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem tmiTimed = new ToolStripMenuItem(RsmPS.GetString("IDS_Timed"));
            tmiTimed.Click += new EventHandler(tmiTimed_Click);
            cms.Items.Add(tmiTimed);
            ToolStripMenuItem tmiMotion = new ToolStripMenuItem(RsmPS.GetString("IDS_Motion"));
            tmiMotion.Click += new EventHandler(tmiMotion_Click);
            cms.Items.Add(tmiMotion);
            ToolStripMenuItem tmiMessage = new ToolStripMenuItem(RsmPS.GetString("IDS_TpDisp"));
            tmiMessage.Click += new EventHandler(tmiMessage_Click);
            cms.Items.Add(tmiMessage);
            cms.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem tmiFan = new ToolStripMenuItem(RsmPS.GetString("IDS_FanFnc"));
            tmiFan.Click += new EventHandler(tmiFan_Click);
            cms.Items.Add(tmiFan);
            ToolStripMenuItem tmiVent = new ToolStripMenuItem(RsmPS.GetString("IDS_VENTILATION"));
            tmiVent.Click += new EventHandler(tmiVent_Click);
            cms.Items.Add(tmiVent);
            ToolStripMenuItem tmiCond = new ToolStripMenuItem(RsmPS.GetString("IDS_Cond"));
            tmiCond.Click += new EventHandler(tmiCond_Click);
            cms.Items.Add(tmiCond);
            ToolStripMenuItem tmiIfElseFnc = new ToolStripMenuItem(RsmPS.GetString("IDS_IfElseFnc"));
            tmiIfElseFnc.Click += new EventHandler(tmiIfElseFnc_Click);
            cms.Items.Add(tmiIfElseFnc);
            ToolStripMenuItem tmiProces = new ToolStripMenuItem(RsmPS.GetString("IDS_ProcesFnc"));
            tmiProces.Click += new EventHandler(tmiProces_Click);
            cms.Items.Add(tmiProces);
            //calculation
            ToolStripMenuItem tmiCalculation = new ToolStripMenuItem(RsmPS.GetString("Calculation"));
            tmiCalculation.Click += new EventHandler(tmiCalculation_Click);
            cms.Items.Add(tmiCalculation);
            cms.Items.Add(new ToolStripSeparator());
            //Flags
            ToolStripMenuItem tmiFlag = new ToolStripMenuItem(RsmPS.GetString("IDS_Flag"));
            tmiFlag.Click += new EventHandler(tmiFlag_Click);
            cms.Items.Add(tmiFlag);
            cms.Show(MousePosition);
        }

        /// <summary>
        /// Each of these menu handlers passes a fixed function number to SetLog, which rebuilds the
        /// item panel only when that number differs from mLog.
        /// </summary>
        private void tmiCalculation_Click(object sender, EventArgs e) {
            SetLog(23);
        }

        private void tmiMessage_Click(object sender, EventArgs e) {
            SetLog(54);
        }

        private void tmiFan_Click(object sender, EventArgs e) {
            SetLog(7);
        }

        private void tmiVent_Click(object sender, EventArgs e) {
            SetLog(19);
        }

        private void tmiProces_Click(object sender, EventArgs e) {
            SetLog(3);
        }

        private void tmiIfElseFnc_Click(object sender, EventArgs e) {
            SetLog(4);
        }

        private void tmiCond_Click(object sender, EventArgs e) {
            SetLog(60);
        }

        private void tmiTimed_Click(object sender, EventArgs e) {
            SetLog(5);
        }

        private void tmiMotion_Click(object sender, EventArgs e) {
            SetLog(12);
        }

        private void tmiFlag_Click(object sender, EventArgs e) {
            SetLog(15);
        }

        private void tmiGmd_Click(object sender, EventArgs e) {
            SetLog(10);
        }

        private void tmiTlm_Click(object sender, EventArgs e) {
            SetLog(9);
        }

        private void tmiLmd_Click(object sender, EventArgs e) {
            SetLog(8);
        }

        /// <summary>
        /// When checked and no search is running, resets the bus and IO combos to their first
        /// entries, shows the interface grid and checks btnSearchInterfaces. When a search is
        /// already checked, nothing happens. When unchecked, stops any running tester and unchecks
        /// the search button.
        /// </summary>
        private void btnInterfaces_Click(object sender, EventArgs e) {
            if (btnInterfaces.Checked) {
                if (!btnSearchInterfaces.Checked) {
                    cmbBussen.SelectedIndex = 0;
                    cmbInOuts.SelectedIndex = 0;


                    cmbBussen.Enabled = true;
                    cmbInOuts.Enabled = false;
                    // ClearItems(0) stops the function log currently requested from mPort and sets
                    // mLog to 0, so any later menu choice rebuilds the items.
                    this.ClearItems(0);
                    pnlInterfaces.Visible = true;
                    pnlLogs.Visible = false;
                    pnlItems.Visible = false;
                    // This is set last so the combos already hold their reset values when
                    // SearchInterfacesClicked reads them.
                    btnSearchInterfaces.Checked = true;
                }
            }
            else {

                this.Cursor = Cursors.WaitCursor;
                // Stops the tester by raising its stop flag, interrupting the thread to wake it
                // from any sleep or wait, then waiting at most 2000 ms. This keeps the UI from
                // being held indefinitely, but the thread may still be alive after the timeout.
                if (null != mITester && null != IntThread && IntThread.IsAlive) {
                    mITester.mStopRunning = true;
                    IntThread.Interrupt();
                    IntThread.Join(2000);
                }
                btnSearchInterfaces.Checked = false;
                spcDiagnosticsV.Panel2.Refresh();
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }
        }

        private void btnSearchInterfaces_CheckChanged(object sender, EventArgs e) {
            SearchInterfacesClicked();
        }

        /// <summary>
        /// Row index -1 is the header row and is ignored. Column 4 opens the upgrade dialog and
        /// column 6 the register-status details, both for the InterfaceStatus kept in the clicked
        /// cell's Tag. A cell with a null Tag does nothing.
        /// </summary>
        private void dtgDiagnostics_CellClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }
            switch (e.ColumnIndex) {
                case 4:
                    InterfaceStatus s = (InterfaceStatus)dtgDiagnostics.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                    if (null != s) {
                        FormUpgrade f = new FormUpgrade(s);
                        f.ShowDialog();
                    }
                    break;
                case 6:
                    InterfaceStatus ss = (InterfaceStatus)dtgDiagnostics.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                    if (null != ss) {
                        // InterfaceStatusDetails stays set while the modal dialog is open, so
                        // mPort_IntReport can push fresh register data for the same address into
                        // it. It is cleared once the dialog closes.
                        InterfaceStatusDetails = new diagnostics.FormErrorDetail(ss.GetRegisterStatusList(), null, "Interface status details", ss.mTDS, ss.mAdres);
                        InterfaceStatusDetails.ShowDialog();
                        InterfaceStatusDetails = null;
                    }
                    break;
            }

        }

        /// <summary>
        /// Only the checked state acts. ClearItems(0) first stops any single-function log, then
        /// mLog becomes 255 and log 255 is started on mPort. ClearItems treats 255 like 0 and sends
        /// no stop for it.
        /// </summary>
        private void btnMonitor_CheckedChanged(object sender, EventArgs e) {
            if (btnMonitor.Checked) {
                this.ClearItems(0);
                mLog = 255;
                mPort.FunctionLog(255, 255);
                pnlInterfaces.Visible = false;
                pnlItems.Visible = false;
                pnlLogs.Visible = true;
            }
        }

        /// <summary>
        /// Appends a CRLF after every log line, so two lines give "a\r\nb\r\n", then puts the text
        /// on the clipboard. Any clipboard exception is swallowed.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e) {
            string tekst = "";
            for (int i = 0; i < lsbLogs.Items.Count; i++) {
                string s = (string)lsbLogs.Items[i];
                tekst = tekst + s;
                tekst = tekst + "\r\n";
            }
            try {
                Clipboard.SetDataObject(tekst);
            }
            catch (Exception) {
            }
        }

        private void btnClear_Click(object sender, EventArgs e) {
            lsbLogs.Items.Clear();
        }


        /// <summary>
        /// Rebuilding is skipped when fnc is already the active log, so reselecting the same
        /// function sends no new requests to mPort.
        /// </summary>
        private void SetLog(int fnc) {
            if (mLog != fnc) {
                SetItems(fnc);
            }
        }

        /// <summary>
        /// Switches the function log on mPort from mLog to fnc and records fnc as the new mLog. For
        /// example, mLog 7 and fnc 19 send FunctionLog(7, 0) and then FunctionLog(19, 255). An mLog
        /// of 0 or 255 sends no stop, and an fnc of 0 sends no start.
        /// </summary>
        private void ClearItems(int fnc) {
            // The item panel is emptied even when no log change is sent.
            pnlItems.Clear();

            switch (mLog) {
                case 0:
                    break;
                case 255:
                    break;
                default:
                    mPort.FunctionLog(mLog, 0);
                    break;
            }
            if (fnc != 0) {
                mPort.FunctionLog(fnc, 255);
            }
            mLog = fnc;


        }

        /// <summary>
        /// Does nothing when dTabel is null. Otherwise it switches the log and fills pnlItems with
        /// clones of each table device whose function equals fnc, keyed by address in
        /// filteredDiagDevices. State reports therefore update the shown copies, not the table's
        /// own devices.
        /// </summary>
        private void SetItems(int fnc) {
            try {
                if (null == dTabel) {
                    return;
                }
                ClearItems(fnc);

                filteredDiagDevices = new SortedList<TTAdres, TTDiagDevice>();
                // Panel1 is disabled while the panel is rebuilt and the requests are sent, and is
                // enabled again at the end of the try block.
                spcDiagnosticsV.Panel1.Enabled = false;
                pnlLogs.Visible = false;
                pnlInterfaces.Visible = false;
                pnlItems.Visible = true;
                pnlItems.SuspendLayout();
                // Groups device numbers by central unit so that one FunctionGroupGet is sent per
                // central unit. For example, devices 1 and 4 on central 2 and device 3 on central
                // 5 give two requests: (2, [1, 4]) and (5, [3]).
                SortedList<byte, List<int>> deps = new SortedList<byte, List<int>>();
                foreach (TTDiagDevice itm in dTabel.GetDevices()) {
                    if (itm.Address.mFnc == fnc) {

                        TTDiagDevice item = (TTDiagDevice)itm.Clone();
                        filteredDiagDevices.Add(item.Address, item);
                        pnlItems.Controls.Add(item);
                        if (!deps.ContainsKey(itm.Address.Centrale)) {
                            deps.Add(itm.Address.Centrale, new List<int>());
                        }
                        deps[itm.Address.Centrale].Add(itm.Address.mNr);
                    }
                }
                // Layout stays suspended while controls are added and is resumed only after the
                // count and positions are set.
                pnlItems.SetCount(filteredDiagDevices.Count);
                pnlItems.RepositionControls();
                pnlItems.Refresh();
                pnlItems.ResumeLayout();
                foreach (KeyValuePair<byte, List<int>> kvp in deps) {
                    mPort.FunctionGroupGet(kvp.Key, (byte)fnc, kvp.Value);
                }
                // Each shown address is pushed to mDevUpdater, and mPort_ExtReport removes an
                // address again when its report arrives.
                foreach (TTDiagDevice dd in filteredDiagDevices.Values) {
                    mDevUpdater.Push(dd.Address);
                }
                spcDiagnosticsV.Panel1.Enabled = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends the device's current setting to mPort as a FunctionSet for its address, then
        /// pushes the address to mDevUpdater so its report is awaited again. A setting of 16 also
        /// writes a console line.
        /// </summary>
        private void device_Click(TTAdres adr) {
            TTDiagDevice dev = filteredDiagDevices[adr];
            if (null == dev) {
                return;
            }

            if (dev.GetSetting() == 16) {
                Console.WriteLine("Motor calibrate clicked," + adr.ToString());
            }
            mPort.FunctionSet(adr.Centrale, adr.mFnc, adr.mNr, dev.GetSetting());
            mDevUpdater.Push(adr);
        }
        /// <summary>
        /// Starts or stops the interface test
        /// </summary>
        private void SearchInterfacesClicked() {
            // When checked, reads the bus choice: 0 means every bus the table marks, and -1
            // returns early with the button still checked. It then locks the combos, clears the
            // grid, requests a grey preview of known interfaces and starts InterfaceTester.run on
            // a new thread. When unchecked, it stops the tester the same way btnInterfaces_Click
            // does and unlocks the combos.
            if (btnSearchInterfaces.Checked) {

                SearchedBus = ((CmbObject)cmbBussen.SelectedItem).Index;
                if (SearchedBus == -1) {
                    return;
                }

                bool[] bs = GetBusses();
                cmbBussen.Enabled = false;
                cmbInOuts.Enabled = false;
                dtgDiagnostics.Rows.Clear();
                // GenerateInterfacePreview raises mGeneratingPreview, so the interface reports
                // that follow are added as grey preview rows.
                GenerateInterfacePreview((byte)SearchedBus, bs);

                // SearchedTypeIO is also read by mPort_IntReport to limit accepted addresses to
                // InterfaceTester's range for this IO type.
                SearchedTypeIO = cmbInOuts.SelectedIndex;
                mITester = new InterfaceTester(mPort, bs, this, SearchedTypeIO);
                IntThread = new System.Threading.Thread(new System.Threading.ThreadStart(mITester.run));
                // A failure to set the thread name is ignored, and the thread still starts.
                try {
                    IntThread.Name = "Search interfaces";
                }
                catch (Exception) { }
                IntThread.Start();
            }
            else {
                this.Cursor = Cursors.WaitCursor;
                if (null != mITester && null != IntThread && IntThread.IsAlive) {
                    mITester.mStopRunning = true;
                    IntThread.Interrupt();
                    IntThread.Join(2000);
                }
                lblDiagnostics.Text = " ";
                cmbInOuts.Enabled = true;
                cmbBussen.Enabled = true;
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// Returns the buses to scan, indexed by bus number minus one. SearchedBus 0 returns
        /// dTabel.mBussen. Any other value returns a new four-entry mask with only that bus set;
        /// for example, SearchedBus 3 gives {false, false, true, false}.
        /// </summary>
        private bool[] GetBusses()
        {
            bool[] bs;
            if (SearchedBus == 0)
            {
                bs = dTabel.mBussen;
            }
            else
            {
                bs = new bool[4];
                for (int i = 0; i < 4; i++)
                {
                    bs[i] = false;
                }
                bs[SearchedBus - 1] = true;
            }
            return bs;
        }

        /// <summary>
        /// Empties mDtgvrList and the grid, raises mGeneratingPreview and asks mPort for the
        /// interfaces of bus. Their reports become grey preview rows until
        /// EndGenerateInterfacePreview sees the address stored in mLastPreviewAdr.
        /// </summary>
        private void GenerateInterfacePreview(byte bus, bool[] bussen)
        {
            mDtgvrList.Clear();



            mGeneratingPreview = true;
            SetDiagNosticsLabel("Getting previous information");
            dtgDiagnostics.Rows.Clear();
            Application.DoEvents();



            // bossID ends as the index of the last enabled bus. For example, {true, false, true,
            // false} gives 2, so the preview ends on bus 3.
            int bossID = 0;
            for (int i = 0; i < bussen.Length; i++)
            {
                if (bussen[i])
                {
                    bossID = i;
                }
            }
            if (dTabel.GetInterfaces().Count > 0)
            {
                // The end address is 199, or 99 when the IO combo's second entry is chosen. Its
                // central unit is taken from the table's first interface.
                int endnr = 199;
                if (cmbInOuts.SelectedIndex == 1)
                {
                    endnr = 99;
                }

                //for now we check only the last scanned bus
                mLastPreviewAdr = new BusAdres(dTabel.GetInterfaces()[0].mAdres.CentralUnit, bossID + 1, endnr);
            }
            else
            {
                // With no interfaces in the table there is no end address, so preview mode is left
                // at once and reports are handled as live rows.
                mGeneratingPreview = false;
            }

            mPort.InterfaceGet(bus);

        }

        private void EndGenerateInterfacePreview(BusAdres ba)
        {
            // Only the report for mLastPreviewAdr, while a preview is active, ends the preview. It
            // clears the flag and interrupts the tester thread, waking it from any sleep, wait or
            // join.
            if (mGeneratingPreview && ba.Equals(mLastPreviewAdr))
            {
                mGeneratingPreview = false;
                IntThread.Interrupt();

            }
        }

        /// <summary>
        /// Handles an InterfaceStatus's UpgradeStartEvent. When the central unit's connection
        /// reports GetUpDownGrade, the user is told and the interface is queried again instead, so
        /// its row refreshes without an upgrade. Otherwise the upgrade command is sent with param.
        /// The address parts are narrowed to bytes.
        /// </summary>
        internal void UpgradeInterface(BusAdres adres, short param)
        {
            if (mConnector.GetConnectionForKey(mCentrale.mNr).GetUpDownGrade())
            {
                global::be.cyladex.nbtbase.usercontrols.TTMessageBox.Show("Central unit needs to be upgraded before the interface can be upgraded");
                mPort.InterfaceGet((byte)adres.CentralUnit, (byte)adres.Autobus, (byte)adres.AutobusAddress);
            }
            else
            {
                mPort.InterfaceUpgrade((byte)adres.CentralUnit, (byte)adres.Autobus, (byte)adres.AutobusAddress, param);
            }
        }

        /// <summary>
        /// After an upgrade the interface is queried again, and the reply passes through
        /// mPort_IntReport, which replaces its row.
        /// </summary>
        void status_UpgradeFinishedEvent(BusAdres adres)
        {
            mPort.InterfaceGet((byte)adres.CentralUnit, (byte)adres.Autobus, (byte)adres.AutobusAddress);
        }

        /// <summary>
        /// Re-posts itself with BeginInvoke when called off the UI thread. It updates the matching
        /// shown device, if there is one, then removes the address from mDevUpdater even when that
        /// device is not shown.
        /// </summary>
        private void mPort_ExtReport(int cen, int fnc, int ld, byte err, byte[] data) {
            if (InvokeRequired) {
                be.cyladex.communication.socket.ExtReportEventHandler recEvent = new be.cyladex.communication.socket.ExtReportEventHandler(mPort_ExtReport);
                this.BeginInvoke(recEvent, new object[] { cen, fnc, ld, err, data });
                return;
            }
            try {
                TTAdres ttAdr = new TTAdres((byte)cen, (byte)fnc, (short)ld);

                if (filteredDiagDevices.ContainsKey(ttAdr)) {
                    filteredDiagDevices[ttAdr].SetState(err, data);
                }

                mDevUpdater.Remove(ttAdr);
            }
            catch (Exception) {
                Console.WriteLine("Error receiving update report for diag device: " + cen + "-" + fnc + "-" + ld);
            }
        }

        /// <summary>
        /// Turns an interface status report into a grid row on the UI thread. Reports are dropped
        /// when they are for another central unit, for a bus outside GetBusses, or for an address
        /// outside InterfaceTester's range for SearchedTypeIO. The version goes into the DOIP
        /// table's matching entry, and the table's TTInterface, or null, is attached before the row
        /// is built.
        /// </summary>
        private void mPort_IntReport(byte[] data)
        {

            if (InvokeRequired)
            {
                TDSPortReportEventHandler recEvent = new TDSPortReportEventHandler(mPort_IntReport);
                this.BeginInvoke(recEvent, new object[] { data });
                return;
            }
            try
            {
                InterfaceStatus status = new InterfaceStatus(data);
                //we're not interested in intterface for another central
                if (status.mAdres.CentralUnit != mCentrale.mNr)
                {
                    return;
                }

                //we're not interested in this bus
                if (!GetBusses()[status.mAdres.Autobus - 1])
                {
                    return;
                }

                int lowerLimit = InterfaceTester.GetMinimumAdres(SearchedTypeIO);
                int upperLimit = InterfaceTester.GetMaximumAdres(SearchedTypeIO);

                if (status.mAdres.AutobusAddress < lowerLimit || status.mAdres.AutobusAddress > upperLimit)
                {
                    //we're not interest in this io type
                    return;
                }

                if (DoipTableManager.Instance.DoipTable.servussen.ContainsKey(status.mAdres.GetHashCode()))
                {
                    DoipTableManager.Instance.DoipTable.servussen[status.mAdres.GetHashCode()].version = status.GetVersion(0);
                }
                TTInterface c = dTabel.GetInterface(status.mAdres);
                if (null != c)
                {
                    status.SetInterface(c);
                }
                else
                {
                    status.SetInterface(null);
                }


                // A null row means there is nothing to show. During a preview it can still end the
                // preview; otherwise any existing row for the address is removed.
                DataGridViewRow dtgvr = status.GetDataGridViewRow();
                if (null == dtgvr)
                {
                    if (mGeneratingPreview)
                    {
                        EndGenerateInterfacePreview(status.mAdres);
                    }
                    else
                    {
                        RemoveDataGridViewRow(status.mAdres);
                    }
                    return;
                }
                else
                {
                    // Subscribes this form to the new status object's upgrade events. The previous
                    // status for the address is replaced in mStatusList below.
                    status.UpgradeStartEvent += new UpgradeStartReportHandler(UpgradeInterface);
                    status.UpgradeFinishedEvent += new UpgradeFinishedHandler(status_UpgradeFinishedEvent);
                    // Preview rows are light grey and appended. Live rows are white and take the
                    // removed row's place, or go to the end for a new address, because
                    // RemoveDataGridViewRow returns the old index or Rows.Count.
                    if (mGeneratingPreview)
                    {
                        System.Windows.Forms.DataGridViewCellStyle s = new DataGridViewCellStyle();
                        s.BackColor = Color.LightGray;
                        dtgDiagnostics.SuspendLayout();
                        dtgvr.DefaultCellStyle = s;
                        dtgDiagnostics.Rows.Add(dtgvr);
                        dtgvr.Selected = false;
                        dtgDiagnostics.ResumeLayout();
                        EndGenerateInterfacePreview(status.mAdres);
                    }
                    else
                    {
                        dtgDiagnostics.SuspendLayout();
                        int i = RemoveDataGridViewRow(status.mAdres);
                        System.Windows.Forms.DataGridViewCellStyle s = new DataGridViewCellStyle();
                        s.BackColor = Color.White;
                        dtgvr.DefaultCellStyle = s;
                        dtgDiagnostics.Rows.Insert(i, dtgvr);
                        dtgvr.Selected = false;
                        dtgDiagnostics.ResumeLayout();
                    }
                    // Both lists are keyed by the same address, so RemoveDataGridViewRow and
                    // mPort_UpgradeReport can find the current status and row.
                    if (mStatusList.ContainsKey(status.mAdres))
                    {
                        mStatusList[status.mAdres] = status;
                    }
                    else
                    {
                        mStatusList.Add(status.mAdres, status);
                    }
                    if (mDtgvrList.ContainsKey(status.mAdres))
                    {
                        mDtgvrList[status.mAdres] = dtgvr;
                    }
                    else
                    {
                        mDtgvrList.Add(status.mAdres, dtgvr);
                    }
                }
                // An open details dialog for this address receives the new register list.
                if (null != InterfaceStatusDetails && InterfaceStatusDetails.Adres.Equals(status.mAdres))
                {
                    InterfaceStatusDetails.SetDataSource(status.GetRegisterStatusList());
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Forgets the address in both lists and removes its row, returning the row's former index.
        /// For example, a tracked row at index 2 returns 2, and its replacement is inserted at 2.
        /// An untracked address, or a removal that throws, returns Rows.Count, so a later Insert
        /// appends.
        /// </summary>
        private int RemoveDataGridViewRow(BusAdres busAdres)
        {
            if (mDtgvrList.ContainsKey(busAdres))
            {
                DataGridViewRow dtgvr = mDtgvrList[busAdres];
                try
                {
                    mDtgvrList.Remove(busAdres);
                    mStatusList.Remove(busAdres);

                    int i = (dtgDiagnostics.Rows.IndexOf(dtgvr));
                    dtgDiagnostics.Rows.Remove(dtgvr);
                    return i;
                }
                catch (Exception)
                {

                }
            }
            return dtgDiagnostics.Rows.Count;
        }

        /// <summary>
        /// Handles an upgrade progress report. Bytes 1 to 3 of data give the central unit, bus and
        /// bus address, so data needs at least four bytes. Addresses without a stored status are
        /// ignored.
        /// </summary>
        private void mPort_UpgradeReport(byte[] data)
        {

            if (InvokeRequired)
            {
                TDSPortReportEventHandler recEvent = new TDSPortReportEventHandler(mPort_UpgradeReport);
                this.BeginInvoke(recEvent, new object[] { data });
                return;
            }
            BusAdres adres = new BusAdres(data[1], data[2], data[3]);
            if (mStatusList.ContainsKey(adres))
            {
                mStatusList[adres].ProcessUpgradeReport(data);

            }
        }
    }
}
