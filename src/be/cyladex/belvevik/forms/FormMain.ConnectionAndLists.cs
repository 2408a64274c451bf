/*
 * Connects the central unit connections to the main window and opens the forms reached from its
 * menus and toolbar. FillCentralUnits fills the unit list and builds one status strip per unit.
 * Update is the callback for connection changes: it refreshes that unit's strip and the menu
 * states, and handles version and password mismatches between the loaded table and the unit. A
 * password change subscribes mConnector_PwdUpdateCompleteEvent, starts the connector request and
 * blocks in a modal CredentialChangingDialog. The completion handler unsubscribes itself, sets the
 * glbVar flags and may force a save. The same-file state includes mConStates, mFrmSsh, mCcd,
 * mPassWord, mOldPassWord and mSaveAfterPwdEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using be.cyladex.belvevik.classes;
using System.Resources;
using System.IO;
using System.Threading;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.connections;
using be.cyladex.belvevik.Classes;
using be.cyladex.belvevik.forms.CustomEventArgs;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.belvevik.forms.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.nbtfile.doip.metadata;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Rebuilds the unit list and the bottom status strips from DoipTable.centrales. A key of
        /// -1 selects the first unit and passes isFirst = true to mConnector.Reset.
        /// </summary>
        public void FillCentralUnits(int key)
        {
            bool isFirst = false;
            if (key == -1)
            {
                isFirst = true;
                // When key is -1, centrales must hold at least one entry, because Keys[0] is read
                // here.
                key = DoipTableManager.Instance.DoipTable.centrales.Keys[0];
            }
            ListCentralUnits.Items.Clear();
            for (int i = 0; i < (DoipTableManager.Instance.DoipTable.centrales.Count); i++)
            {
                // List positions follow the order of centrales. Each CmbObject keeps the key, so
                // the selection can be found again by key below.
                ListCentralUnits.Items.Add(new CmbObject(DoipTableManager.Instance.DoipTable.centrales.Keys[i], DoipTableManager.Instance.DoipTable.centrales.Values[i].ToLongString()));
            }
            // Selects the entry whose Index equals key. Clear has already dropped the old
            // selection, so a key that is not in centrales leaves nothing selected.
            for (int i = 0; i < ListCentralUnits.Items.Count; i++)
            {
                if (((CmbObject)ListCentralUnits.Items[i]).Index == key)
                {
                    ListCentralUnits.SelectedIndex = i;
                    break;
                }
            }

            // Slots 0 to 9 are cleared and their strips taken off the panel before the connector
            // is reset and the strips are rebuilt.
            for (int i = 0; i < 10; i++)
            {
                if (mConStates[i] != null)
                {
                    toolStripContainer1.BottomToolStripPanel.Controls.Remove(mConStates[i]);
                    mConStates[i] = null;
                }
            }
            mConnector.Reset(isFirst);

            // Each strip is stored at slot i, its position in centrales. Update looks a strip up
            // by mNr - 1, so the lookup finds the matching strip only when unit numbers run 1, 2,
            // 3… in the same order as centrales.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.centrales.Count; i++)
            {
                CentralUnit c = DoipTableManager.Instance.DoipTable.centrales.Values[i];
                mConStates[i] = new StatusStrip();
                mConStates[i].SizingGrip = false;
                ToolStripStatusLabel CompanyName = new ToolStripStatusLabel(c.mName);
                CompanyName.Spring = true;
                String Com = "USB";
                if (!c.mUSBCom)
                {
                    Com = "Ethernet";
                }
                String Connected = RsmText.GetString("Not_Connected");
                ToolStripStatusLabel ComMethod = new ToolStripStatusLabel(Com);
                ComMethod.Spring = true;
                ToolStripStatusLabel CountryPhone = new ToolStripStatusLabel(Connected);
                CountryPhone.Spring = true;
                // The cloud label and the progress bar start hidden. Update shows them only for a
                // running connection when the table has a non-zero CloudIdentifier.
                ToolStripStatusLabel CloudStatusText = new ToolStripStatusLabel("Not configured", RsmPic.GetObject("Cloud_16x16") as System.Drawing.Image);
			    CloudStatusText.Visible = false;
                ToolStripProgressBar CloudConnectingBar = new ToolStripProgressBar("Connecting");
                // The 0–100 range bounds the value that Update copies from GetConnectingStatus
                // while the cloud connection is being set up.
                CloudConnectingBar.Minimum = 0;
                CloudConnectingBar.Maximum = 100;
                CloudConnectingBar.Visible = false;
                CountryPhone.Spring = true;
                // The order in which items are added is relied on by Update: Items[0] is the name,
                // [1] the communication method, [2] the connection status text, [3] the cloud
                // label and [4] the progress bar.
                mConStates[i].Items.Add(CompanyName);
                mConStates[i].Items.Add(ComMethod);
                mConStates[i].Items.Add(CountryPhone);
                mConStates[i].Items.Add(CloudStatusText);
                mConStates[i].Items.Add(CloudConnectingBar);
            }

                // Strips are handed to the panel from the highest slot down to slot 0, skipping
                // empty slots.
                for (int i = 9; i >= 0; i--)
                {
                    if (mConStates[i] != null)
                        toolStripContainer1.BottomToolStripPanel.Controls.Add(mConStates[i]);
                }

        }

        /// <summary>
        /// Returns " : " followed by a description of switch sw on interface ld. Any exception, for
        /// example a missing interface or button, yields ":" instead.
        /// </summary>
        private String GetText(int ld, int sw)
        {
            try
            {
                String LDesc = " : ";
                // The values 252 to 255 are not buttons. Each maps to its own resource text and
                // skips the button lookup.
                if (sw == 255)
                {
                    LDesc += RsmText.GetString("AUD_ZONE");
                }
                else if (sw == 254)
                {
                    LDesc += RsmText.GetString("Interface");
                }
                else if (sw == 253)
                {
                    LDesc += RsmText.GetString("SENS_ZONE");
                }
                else if (sw == 252)
                {
                    LDesc += RsmText.GetString("RGB_ZONE");
                }
                else if (mSystem == 3 && ld > 0 && ld < 5)
                {
                    LDesc += RsmText.GetString("Button") + " " + (((ld - 1) * 8 + sw + 1)) + " " + DoipTableManager.Instance.DoipTable.iinterfaces.Values[ld].GetButtonForKey(sw).GetInfo();
                }
                else if (mSystem == 6 && ld > 0 && ld < 4)
                {
                    LDesc += RsmText.GetString("Button") + " " + (((ld - 1) * 8 + sw + 1)) + " " + DoipTableManager.Instance.DoipTable.iinterfaces.Values[ld].GetButtonForKey(sw).GetInfo();
                }
                else
                {
                    LDesc += RsmText.GetString("Button") + " " + (sw + 1) + " " + DoipTableManager.Instance.DoipTable.iinterfaces.Values[ld].GetButtonForKey(sw).GetInfo();
                }
                return LDesc;
            }
            catch (Exception)
            {
                return ":";
            }
        }

        /// <summary>
        /// Callback for a connection state change. Calls from other threads are re-posted to the UI
        /// thread with BeginInvoke and return at once, so the body only ever runs on the UI thread.
        /// </summary>
        internal void Update(CentraleConnection cc)
        {
            if (InvokeRequired)
            {
                CentraleConnectionEventHandler dele = new CentraleConnectionEventHandler(Update);
                BeginInvoke(dele, new object[] { cc });
                return;
            }
            // The strip and menu updates are wrapped in a catch that swallows every exception, so
            // a failure here never reaches the caller.
            lock (this)
            {
                try
                {
                    // Unit number 1 maps to slot 0. If no strip exists for the unit, only the
                    // strip refresh is skipped; the status helpers below still run.
                    if (mConStates[cc.mCentral.mNr - 1] != null)
                    {
                        mConStates[cc.mCentral.mNr - 1].Items[2].Text = cc.getStatusText();
                        if (DoipTableManager.Instance.DoipTable.NbtMetaData.CloudIdentifier != 0 && cc.ConnectionStatus == ConnectionStatus.RUNNING)
                        {
                            // While the cloud connection is being set up, the bar shows
                            // GetConnectingStatus. In any other cloud state the bar is hidden and
                            // only the cloud label stays.
                            if (cc.CloudConnectionStatus == CloudConnectionStatus.CLOUD_CONNECTING){
                                mConStates[cc.mCentral.mNr - 1].Items[4].Visible = true;
                                ((ToolStripProgressBar) mConStates[cc.mCentral.mNr - 1].Items[4]).Value = cc.GetConnectingStatus();

                            } else {
                                mConStates[cc.mCentral.mNr - 1].Items[4].Visible = false;
                            }
                            mConStates[cc.mCentral.mNr - 1].Items[3].Visible = true;
                            mConStates[cc.mCentral.mNr - 1].Items[3].Text = cc.getCloudStatusText();
                        } else {
                            mConStates[cc.mCentral.mNr - 1].Items[3].Visible = false;
                            mConStates[cc.mCentral.mNr - 1].Items[4].Visible = false;
                        }
                        // Ethernet units also show their IP address. The initial text set in
                        // FillCentralUnits is replaced on the first update.
                        if (cc.mCentral.mUSBCom)
                            mConStates[cc.mCentral.mNr - 1].Items[1].Text = "USB";
                        else
                            mConStates[cc.mCentral.mNr - 1].Items[1].Text = "Ethernet (IP = " + cc.mCentral.mIpAdres + ")";
                        mConStates[cc.mCentral.mNr - 1].Refresh();
                    }
                    // These helpers may show dialogs, start password changes or open the receive
                    // form, all inside this lock.
                    UpdatePasswordStatusForConnection(cc);
                    UpdateDiagnosticsStatusForConnection(cc);
                    UpdateVersionStatusForConnection(cc);
                    UpdateCloudEnabled();
                }
                catch (Exception)
                {
                }
            }

            // The open communication form is told about the change outside the first lock, locked
            // on the form object itself.
            if( mFrmSsh != null)
                lock (mFrmSsh)
                {
                    mFrmSsh.UpdateConnections(cc);
                }
        }

        /// <summary>
        /// The cloud menu is usable only while the connector reports that every unit is connected.
        /// </summary>
        private void UpdateCloudEnabled() {
            cloudToolStripMenuItem.Enabled = this.mConnector.AllConnected();
        }

        private void UpdateVersionStatusForConnection(CentraleConnection cc)
        {
            // Only runs when the connection asks for a version check. The conflict list is
            // computed against the currently loaded table metadata.
            if (cc.MustCheckVersionInfo())
            {
                IList<FileVersionTypes> list = cc.GetConflictingFileTypes(DoipTableManager.Instance.DoipTable.NbtMetaData);
                // Unique means the whole file differs (another file), which uses its own prompt
                // instead of the per-type one.
                if (list.Contains(FileVersionTypes.Unique))
                {
                    NbtFileDiffersFromCentralUnitFile(cc);
                }
                else
                {
                    HandleVersionConflicts(list, cc);
                }
            }
        }

        /// <summary>
        /// Asks once per distinct conflict list: an empty list does nothing, and a list equal to
        /// the previous one, in the same order, is ignored. The list is stored before the prompt,
        /// so answering No also stops the same question from coming back.
        /// </summary>
        private void HandleVersionConflicts(IList<FileVersionTypes> list, CentraleConnection connection)
        {
            if (list.Count == 0)
            {
                return;
            }
            if (mLastVersionConflicts != null && mLastVersionConflicts.SequenceEqual(list))
            {
                return;
            }
            mLastVersionConflicts = list;
            if (TTMessageBox.Show(RsmText.GetString("msbText94"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                InitiateReceiveFromVersionUpdate(connection);
            }
        }

        private void NbtFileDiffersFromCentralUnitFile(CentraleConnection connection)
        {
            if (TTMessageBox.Show(RsmText.GetString("msbText93"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                InitiateReceiveFromVersionUpdate(connection);
            }
        }

        /// <summary>
        /// When no communication form is open, a receive form is opened that starts receiving from
        /// this connection as soon as it is shown. Otherwise the open form is switched to receive
        /// mode and asked to fetch the file.
        /// </summary>
        private void InitiateReceiveFromVersionUpdate(CentraleConnection connection)
        {
            if (mFrmSsh == null)
            {
                CreateAndShowReceiveFrom(true, connection);
            }
            else
            {
                mFrmSsh.SetSend(false);
                mFrmSsh.ReceiveNbtFile();
            }
        }

        /// <summary>
        /// The monitor commands stay enabled while any connection is running. The technical GUI
        /// follows only the unit currently selected in mCentrale and is hidden as soon as that unit
        /// stops running.
        /// </summary>
        private void UpdateDiagnosticsStatusForConnection(CentraleConnection cc)
        {
            if (cc.ConnectionStatus == ConnectionStatus.RUNNING)
            {
                this.tsbMonitor.Enabled = true;
                this.monitorToolStripMenuItem.Enabled = true;
            }
            else
            {
                // This connection is not running, so every connection is scanned for one that
                // still is.
                bool temp = false;
                foreach (CentraleConnection c in this.mConnector.GetConnections())
                {
                    if (c.ConnectionStatus == ConnectionStatus.RUNNING)
                    {
                        temp = true;
                        break;
                    }
                }
                this.monitorToolStripMenuItem.Enabled = temp;
                this.tsbMonitor.Enabled = temp;
            }
            if (mCentrale == cc.mCentral)
            {
                if (cc.ConnectionStatus != ConnectionStatus.RUNNING)
                {
                    this.technicalGUIToolStripMenuItem.Enabled = false;
                    this.tsbDiagnostics1.Enabled = false;
                    SetTechGuiInvisible();
                }
                else
                {
                    this.technicalGUIToolStripMenuItem.Enabled = true;
                    this.tsbDiagnostics1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only runs while the connection is connected or running, and only when the unit or the
        /// table uses a password. Two separate checks follow: the protection flag, then the reset
        /// flag.
        /// </summary>
        private void UpdatePasswordStatusForConnection(CentraleConnection cc)
        {
            if (cc.IsConnectedOrRunning)
            {
                bool cuUsesPwd = cc.mProtected;
                bool nbtUsesPwd = DoipTableManager.Instance.DoipTable.glbVar.mPwdProtect;
                bool cuDisabledResetInPwd = !DoipTableManager.Instance.DoipTable.glbVar.mEnablePwdReset;
                if (nbtUsesPwd || cuUsesPwd)
                {
                    // When the unit is protected but the table is not, the table takes the unit's
                    // setting and the user must save. In the opposite case the password is pushed
                    // to the unit through AddPwd for this connection. Passing cc sets
                    // mSaveAfterPwdEvent to false, so no save follows.
                    if (cuUsesPwd && !nbtUsesPwd)
                    {
                        DoipTableManager.Instance.DoipTable.glbVar.mPwdProtect = true;
                        ForceSaveFileOnPwdChange(
                            "This central unit requires a password protected .nbt file. The current .nbt file is not password protected, the .nbt file will now be saved with password protection");
                    }
                    else if (nbtUsesPwd && !cuUsesPwd)
                    {
                        TTMessageBox.Show(
                            "This nbt File requires a password protected central unit. The current central unit (" +
                            cc.mCentral.mName +
                            ") is not password protected, the password settings on the central unit will now be updated");
                        UpdateCentralUnitPwd("Updating  password settings on central unit:" + cc.mCentral.mName, true,
                                             cc);
                    }
                    // Compares mRooted with glbVar.mEnablePwdReset. If mRooted is set while the
                    // table has reset enabled, the table flag is cleared and saved. If the table
                    // has reset disabled while mRooted is not set, ChangePassWordReset runs
                    // without its confirmation prompts.
                    bool cuEnablesReset = cc.mRooted;
                    if (cuEnablesReset && !cuDisabledResetInPwd)
                    {
                        DoipTableManager.Instance.DoipTable.glbVar.mEnablePwdReset = false;
                        ForceSaveFileOnPwdChange(
                            "This central unit requires a password protected .nbt file in which the option 'Remove password on back to factory settings' is disabled. This option is enabled in the current .nbt file, the .nbt file will now be saved with this option disabled");
                    }
                    else if (cuDisabledResetInPwd && !cuEnablesReset)
                    {
                        TTMessageBox.Show(
                            "This nbt File requires a central unit on which password reset has been disabled, security settings will now be updated");
                        ChangePassWordReset(false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reports are passed to the communication or production form only while one is open. With
        /// no form open they are dropped.
        /// </summary>
        internal void SendComReport(ComErrorReport cer, ConnectionDisplay cd)
        {
            if (mFrmSsh != null)
            {
                this.mFrmSsh.SendComReport(cer, cd);
            }
        }

        internal void SendLogReport(int result, ConnectionDisplay cd)
        {
            if (mFrmSsh != null)
            {
                this.mFrmSsh.SendLogReport(result, cd);
            }
            if (mFrmProd != null)
            {
                this.mFrmProd.SendLogReport(result);
            }
        }
        /// <summary>
        /// Shows a question raised by a connection on the UI thread. The connection gets DIALOG_YES
        /// = true for Yes or OK and false for any other answer.
        /// </summary>
        internal void ShowMessageBox(CentraleConnection cc, String message, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, MessageBoxDefaultButton messageBoxDefaultButton)
        {
            if (InvokeRequired)
            {
                MessageEventHandler dele = new MessageEventHandler(ShowMessageBox);
                BeginInvoke(dele, cc, message, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
                return;
            }
            DialogResult result;
            result = TTMessageBox.Show(ActiveForm as IWin32Window, message, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);

            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                cc.DIALOG_YES = true;
            }
            else
            {
                cc.DIALOG_YES = false;
            }

            // Cleared last, after DIALOG_YES has been set. Code that waits for DIALOG_WAIT to turn
            // false therefore reads an answer that is already in place.
            cc.DIALOG_WAIT = false;

        }

        /// <summary>
        /// Returns true when the user cancelled. Disabling asks for confirmation, then clears the
        /// password on the unit. Enabling asks for a new password through AskForPassWord.
        /// </summary>
        internal Boolean ChangePassWordProtect(Boolean enable, Boolean ManualAdd)
        {
            Boolean cancel = false;
            if (!enable)
            {
                if (TTMessageBox.Show(RsmText.GetString("msbText82"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    mCcd = new CredentialChangingDialog(RsmText.GetString("msbText83"));
                    mSaveAfterPwdEvent = true;
                    // The previous password is kept so the completion handler can restore it if
                    // the unit rejects the change.
                    mOldPassWord = mPassWord;
                    mPassWord = "";
                    // The handler is subscribed before the request starts, so a quick completion
                    // is not missed. The handler removes itself when it runs.
                    mConnector.PwdUpdateCompleteEvent += mConnector_PwdUpdateCompleteEvent;
                    mConnector.ClearPwd();
                    mCcd.ShowDialog();
                }
                else
                {
                    cancel = true;

                }

            }
            else
            {
                cancel = !(AskForPassWord(RsmText.GetString("msbText84"), ManualAdd));
            }
            return cancel;
        }

        /// <summary>
        /// Asks for a new password and sends it through ChangePwd, because add is false.
        /// </summary>
        internal void AskForPassWord()
        {
            AskForPassWord(RsmText.GetString("msbText85"), false);
        }

        /// <summary>
        /// Returns false if the credential dialog is not closed with OK; nothing changes then. On
        /// OK the new hash replaces mPassWord, and the old one is kept for rollback.
        /// </summary>
        private bool AskForPassWord(String mess, Boolean add)
        {
            CredentialChangeDialog ccd = new CredentialChangeDialog();
            if (ccd.ShowDialog() == DialogResult.OK)
            {
                this.mOldPassWord = mPassWord;
                this.mPassWord = ccd.mHash;
                this.UpdateCentralUnitPwd(mess, add, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the progress dialog before starting the request, so the completion handler
        /// always has an mCcd to stop. Without a specific connection (cc null) the file is
        /// force-saved after success. For a single connection, as used by
        /// UpdatePasswordStatusForConnection, it is not.
        /// </summary>
        private void UpdateCentralUnitPwd(String mess, Boolean add, CentraleConnection cc)
        {
            mCcd = new CredentialChangingDialog(mess);
            mSaveAfterPwdEvent = cc == null;
            mConnector.PwdUpdateCompleteEvent += mConnector_PwdUpdateCompleteEvent;
            if (add)
            {
                mConnector.AddPwd(mPassWord, cc);
            }
            else
            {
                mConnector.ChangePwd(mPassWord);
            }
            mCcd.ShowDialog();
        }

        /// <summary>
        /// Enable false calls RootPwd(true), and Enable true calls RootPwd(false). With feedback,
        /// disabling needs two confirmations. The method returns false only when the user declines
        /// one of them; otherwise it returns true.
        /// </summary>
        internal Boolean ChangePassWordReset(Boolean Enable, Boolean feedback)
        {
            if (!Enable)
            {
                Boolean pwdReset = false;
                if (feedback)
                {
                    if (TTMessageBox.Show(RsmText.GetString("msbText91"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes && TTMessageBox.Show(RsmText.GetString("msbText92"), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        pwdReset = true;
                    }
                }
                else
                {
                    pwdReset = true;
                }
                if (pwdReset)
                {
                    mCcd = new CredentialChangingDialog(RsmText.GetString("msbText89"));
                    mSaveAfterPwdEvent = true;
                    mConnector.PwdUpdateCompleteEvent += mConnector_PwdUpdateCompleteEvent;
                    mConnector.RootPwd(true);
                    mCcd.ShowDialog();
                }
                else
                {
                    return false;
                }

            }
            else
            {
                mCcd = new CredentialChangingDialog(RsmText.GetString("msbText90"));
                mSaveAfterPwdEvent = true;
                mConnector.PwdUpdateCompleteEvent += mConnector_PwdUpdateCompleteEvent;
                mConnector.RootPwd(false);
                mCcd.ShowDialog();
            }
            return true;
        }

        /// <summary>
        /// Runs once per password request. StopRunning is called before the thread check, so a call
        /// from a worker thread stops the dialog there and again after Invoke. Invoke waits until
        /// the UI thread has finished.
        /// </summary>
        private void mConnector_PwdUpdateCompleteEvent(int option, int result)
        {
            mCcd.StopRunning();
            if (InvokeRequired)
            {
                CentraleActionDelegate dele = new CentraleActionDelegate(mConnector_PwdUpdateCompleteEvent);
                Invoke(dele, option, result);
                return;
            }
            // Unsubscribing here means each request handles one completion. Every method that
            // starts a request subscribes again first.
            mConnector.PwdUpdateCompleteEvent -= mConnector_PwdUpdateCompleteEvent;
            Thread.Sleep(100);
            // A result of 0 means success: the stored rollback password is cleared and a table
            // flag is set by option. 4 sets mEnablePwdReset, 5 clears it, 2 or 3 set mPwdProtect,
            // and 1 clears it. Other options change no flag.
            if (result == 0)
            {
                mOldPassWord = "";
                TTMessageBox.Show(RsmText.GetString("msbText86"));
                switch (option)
                {
                    case 4:
                        DoipTableManager.Instance.DoipTable.glbVar.mEnablePwdReset = true;
                        break;

                    case 5:
                        DoipTableManager.Instance.DoipTable.glbVar.mEnablePwdReset = false;
                        break;

                    case 2:
                    case 3:
                        DoipTableManager.Instance.DoipTable.glbVar.mPwdProtect = true;
                        break;

                    case 1:
                        DoipTableManager.Instance.DoipTable.glbVar.mPwdProtect = false;
                        break;
                }

                if (mSaveAfterPwdEvent)
                {
                    ForceSaveFileOnPwdChange(RsmText.GetString("msbText87"));
                }
            }
            else
            {
                // On failure, the password held before the request becomes current again.
                mPassWord = mOldPassWord;
                mOldPassWord = "";
                TTMessageBox.Show(RsmText.GetString("msbText88"));
            }
            // An open options form is told the outcome in both the success and the failure case.
            if (mOptionForm != null)
            {
                mOptionForm.PwdUpdateCompleted(option, result);
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the stored hash. pwd must not be null.
        /// </summary>
        internal Boolean CheckPwdHash(String pwd)
        {
            return pwd.Equals(mPassWord);
        }

        /// <summary>
        /// Saved is reset first, so an earlier save does not end the loop. The message and Save As
        /// dialog repeat after each Save As that leaves Saved false.
        /// </summary>
        private void ForceSaveFileOnPwdChange(string message)
        {
            Saved = false;
            while (!Saved)
            {
                TTMessageBox.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                saveAsToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// FormList's second argument selects what the list shows: 204 here, 203 for inputs, 101
        /// for rooms, 206 for functions and 218 for IP cameras. Each list form is shown modally.
        /// </summary>
        private void outputsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormList form = new FormList(this, 204);
            form.ShowDialog(this);
            form.Dispose();
        }

        private void Outputs_Click(object sender, EventArgs e)
        {
            outputsToolStripMenuItem_Click(sender, e);
        }

        private void Inputs_Click(object sender, EventArgs e)
        {
            inputsandOthersToolStripMenuItem_Click(sender, e);
        }

        private void inputsandOthersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormList form = new FormList(this, 203);
            form.ShowDialog();
            form.Dispose();
        }

        private void roomsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormList form = null;
            // A PassThroughEventArgs carries an object to open the rooms list with. The tree
            // double-click uses this to open a specific room.
            if (e is PassThroughEventArgs)
            {
                form = new FormList(this, 101, ((PassThroughEventArgs)e).DataObject);
            }
            else
            {
                form = new FormList(this, 101);
            }
            form.ShowDialog();
            form.Dispose();
        }

        private void Rooms_Click(object sender, EventArgs e)
        {
            roomsToolStripMenuItem_Click(sender, e);

        }

        private void functionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormList form = new FormList(this, 206);
            form.ShowDialog();
            form.Dispose();
        }

        private void Functions_Click(object sender, EventArgs e)
        {
            functionsToolStripMenuItem_Click(sender, e);
        }


        /// <summary>
        /// When the tsbAlbeNor button is checked, the transmit request goes to that panel instead
        /// of the central unit communication form.
        /// </summary>
        private void Transmit_Click(object sender, EventArgs e)
        {
            if (tsbAlbeNor.Checked == true)
            {
                pnlAlbeNor.TransmitIRsoft();
            }
            else
            {
                TransmitClicked();
            }
        }
        /// <summary>
        /// mFrmSsh points at the form only while it is open, so Update, SendComReport and the
        /// version prompts reach it during that time. It is cleared after the dialog closes or
        /// throws.
        /// </summary>
        internal void TransmitClicked()
        {
            SetTechGuiInvisible();
            FormCom form = new FormCom(this);
            mFrmSsh = form;
            try
            {
                form.ShowDialog();

            }
            catch (Exception)
            {
                MessageBox.Show("An error occured while communicating with the central unit, please try again");
            }
            mFrmSsh = null;

        }

        private void transmitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Transmit_Click(sender, e);
        }

        /// <summary>
        /// mFrmProd is set for the dialog's lifetime so SendLogReport can forward results to it.
        /// </summary>
        private void productionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProduction form = new FormProduction(this);
            mFrmProd = form;
            form.ShowDialog();
            mFrmProd = null;
        }

        private void Receive_Click(object sender, EventArgs e)
        {
            CreateAndShowReceiveFrom(false, null);
        }

        /// <summary>
        /// Opens the communication form in receive mode. startReceive asks the form to start
        /// receiving from the given connection once it is shown. Exceptions from the dialog are
        /// swallowed, and mFrmSsh is cleared afterwards.
        /// </summary>
        private void CreateAndShowReceiveFrom(bool startReceive, CentraleConnection connection)
        {
            SetTechGuiInvisible();
            FormCom form = new FormCom(this, false);
            if (startReceive)
            {
                form.StartReceiveOnShown(connection);
            }
            mFrmSsh = form;
            try
            {
                form.ShowDialog();
            }
            catch (Exception)
            {
            }
            mFrmSsh = null;
        }

        private void receiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Receive_Click(sender, e);
        }


        private void loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLoginForm();
        }

        private void cloudToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VerifyCloudConnectionAndCreateInstallation();
        }

        /// <summary>
        /// With stored credentials, they are checked asynchronously under a wait cursor. Without
        /// them, the login form opens directly.
        /// </summary>
        private void VerifyCloudConnectionAndCreateInstallation()
        {
            if (mCloudConnectionStatus.CredentialAvailable)
            {
                // Removing the handler before adding it keeps repeated clicks from stacking
                // subscriptions.
                mCloudConnectionStatus.CredentialsCheckFinished -= this.CloudConnectionStatus_CredentialsCheckFinished;
                mCloudConnectionStatus.CredentialsCheckFinished += this.CloudConnectionStatus_CredentialsCheckFinished;
                mCloudConnectionStatus.VerifyCredentials();
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                ShowLoginFormAndCreateInstallation();
            }
        }

        /// <summary>
        /// Runs on the UI thread, using Invoke when needed. Verified credentials open the
        /// installation form, HTTP 404 is reported as a connection problem, and any other failure
        /// falls back to the login form.
        /// </summary>
        private void CloudConnectionStatus_CredentialsCheckFinished(object sender, WebConnectionEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new HttpRequestFinishedHandler(CloudConnectionStatus_CredentialsCheckFinished), new object[] { sender, e });
                return;
            }
            Cursor = Cursors.Default;
            mCloudConnectionStatus.CredentialsCheckFinished -= this.CloudConnectionStatus_CredentialsCheckFinished;
            if (this.mCloudConnectionStatus.CredentialsVerified)
            {
                ShowFormInstallation();
            }
            else if (e.RequestData.HttpStatus == System.Net.HttpStatusCode.NotFound)
            {
                TTMessageBox.Show("Could not connect to cloud, check internet connection and try again.");
            }
            else
            {
                ShowLoginFormAndCreateInstallation();
            }
        }

        /// <summary>
        /// The installation form opens only if the login form left the credentials verified.
        /// </summary>
        private void ShowLoginFormAndCreateInstallation()
        {
            this.ShowLoginForm();
            if (mCloudConnectionStatus.CredentialsVerified)
            {
                ShowFormInstallation();
            }
        }

        private void ShowFormInstallation()
        {
            FormInstallation form = new FormInstallation(this.mCloudConnectionStatus, this);
            form.ShowDialog();
        }

        private void ShowLoginForm()
        {
            FormLogin form = new FormLogin(mCloudConnectionStatus);
            form.ShowDialog();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Options_Click(sender, e);
        }

        /// <summary>
        /// mOptionForm is set while the options dialog is open so the password completion handler
        /// can notify it. InitCardSoft runs after every close.
        /// </summary>
        private void Options_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            mOptionForm = new FormOption(this);
            mOptionForm.ShowDialog();
            mOptionForm = null;
            InitCardSoft();
        }

        private void usersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormUsers();
        }

        /// <summary>
        /// InitCardSoft runs only when the users dialog closes with OK.
        /// </summary>
        private void ShowFormUsers()
        {
            FormUsers form = new FormUsers(this);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                this.InitCardSoft();
            }
        }

        private void iPCamerasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormList form = new FormList(this, 218);
            form.ShowDialog();
        }

        /// <summary>
        /// Toggles between the tree and the logo according to HierarchicList.Checked. The tree is
        /// refilled each time it is shown.
        /// </summary>
        private void HierarchicList_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            Cursor = Cursors.WaitCursor;
            if (HierarchicList.Checked)
            {
                HList = true;
                FillHList();
                this.trvList.Visible = true;
                this.picLogo.Visible = false;
            }
            else
            {
                HList = false;
                this.trvList.Visible = false;
                this.picLogo.Visible = true;
            }
            Cursor = Cursors.Default;

        }
        /// <summary>
        /// Flips the toolbar button's Checked state first, then reuses its handler, which reads
        /// that state. The handler also restores the default cursor.
        /// </summary>
        private void hierarchiclistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            if (HierarchicList.Checked)
            {
                HierarchicList.Checked = false;
            }
            else
            {
                HierarchicList.Checked = true;
            }
            HierarchicList_Click(sender, e);

        }
        /// <summary>
        /// A node Tag is either an NBTTABLE.Room, which opens the rooms list at that room, or an
        /// int array holding two values plus an optional third type value that defaults to 0. Nodes
        /// without a Tag are ignored.
        /// </summary>
        private void trvList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (trvList.SelectedNode == null)
            {
                return;
            }
            if (trvList.SelectedNode.Tag != null)
            {
                if (!(trvList.SelectedNode.Tag is NBTTABLE.Room))
                {
                    int[] s = (int[])trvList.SelectedNode.Tag;
                    int u = s[0];
                    int g = s[1];
                    int type = 0;
                    if (s.Length > 2)
                    {
                        type = s[2];
                    }
                    try
                    {
                        // The button handler is tried first with list type 206. When it throws
                        // NotSupportedException, the local double-click handling runs with the
                        // same values.
                        FunctionSelectorButtonHandler.Handle_Edit_Press(DoipTableManager.Instance.DoipTable, this, u, g, (int)mCentrale.mNr, 206);
                    }
                    catch (NotSupportedException)
                    {
                        HandleTrvList_DoubleClick(u, g, type);
                    }
                }
                else
                {
                    roomsToolStripMenuItem_Click(this, new PassThroughEventArgs(trvList.SelectedNode.Tag));
                }
            }
        }

        /// <summary>
        /// On right-click the node is selected first, so the delete command can read SelectedNode.
        /// The menu only opens for tagged level-2 nodes whose grandparent is nodeNotUsed or
        /// nodeNoOutputs.
        /// </summary>
        private void trvList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (e.Node == null)
            {
                return;
            }
            ((TreeView)sender).SelectedNode = e.Node;
            if (e.Node.Tag == null)
            {
                return;
            }
            if (e.Node.Level != 2)
            {
                return;
            }
            if (e.Node.Parent.Parent == nodeNotUsed || e.Node.Parent.Parent == nodeNoOutputs)
            {
                cmsDeleteUnusedFunction.Show((TreeView)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// Deletes the function given by the first two values of the selected node's int array,
        /// then rebuilds the tree.
        /// </summary>
        private void deleteFunctionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (trvList.SelectedNode == null || trvList.SelectedNode.Tag == null)
            {
                return;
            }
            int[] s = (int[])trvList.SelectedNode.Tag;
            DoipTableManager.Instance.DoipTable.DeleteFunction(s[0], s[1]);
            FillHList();
        }

    }
}
