/*
 * Lets the user edit a serial device's receive codes, its polling-code groups and its receive
 * start and stop bytes. The constructor copies the device's receive codes and its "Poll" serial
 * codes into working collections, and the two grids are redrawn from those collections after every
 * add, edit or remove. The start and stop bytes are written into the device each time their text
 * boxes lose focus. When the form closes, OK writes the working collections back into the device;
 * any other close only restores the two bytes saved at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.irtable.irtable;
using be.cyladex.belvevik.albenor.albenor;

namespace be.cyladex.belvevik.albenor
{
    public partial class FrmReceiveCodes : Form
    {
        /// <summary>
        /// Device being edited. Start and stop bytes are written into it during editing, while code
        /// lists reach it only when the form closes after OK.
        /// </summary>
        private SerialTypeAV mDevice;
        /// <summary>
        /// Working list of receive codes. Its order is the display order and becomes each code's
        /// VolgNr on close.
        /// </summary>
        private List<SerialReceiveCode> mBindedRcvCodes;
        /// <summary>
        /// Polling codes grouped by their mName, such as "Poll1". A grid row's index is the same as
        /// the index of its group in this sorted list.
        /// </summary>
        private SortedList<string, List<SerialCode>> mBindedPollingCodes;
        private List<SerialReceiveCode> mRcvCodesOld;
        private List<SerialCode> mPollingCodesOld;
        private List<List<SerialCode>> mPollingCodesList;
        private FrmRcvCodeDetails mFrmRcvCodeDetails;
        private ResourceManager mLangTable;
        /// <summary>
        /// Row index to select when a grid is redrawn. Both tabs share it, and OnEdit and
        /// OnEditPolling set it.
        /// </summary>
        private int current = 0;
        private FrmPollingCodes mFrmPollingCodes;
        public bool mCodesChanged;
        /// <summary>
        /// Set only by btnOk_Click, before Close, so that FrmReceiveCodes_FormClosing commits the
        /// edits instead of reverting the bytes.
        /// </summary>
        private bool mAccepted;
        /// <summary>
        /// Values restored into the device if the form closes without OK, because the Leave
        /// handlers change the device directly.
        /// </summary>
        private byte mRecByteStartOld;
        private byte mRecByteStopOld;

        /// <summary>
        /// Builds the working collections before InitializeComponent, so that any grid event raised
        /// during setup finds them non-null.
        /// </summary>
        public FrmReceiveCodes(SerialTypeAV device)
        {
            mBindedRcvCodes = new List<SerialReceiveCode>();
            mBindedPollingCodes = new SortedList<string, List<SerialCode>>();
            mRcvCodesOld = new List<SerialReceiveCode>();
            mPollingCodesOld = new List<SerialCode>();
            mPollingCodesList = new List<List<SerialCode>>();
            InitializeComponent();

            // Enter triggers OK, and the OK click sets mAccepted before closing.
            AcceptButton = okCancelPanel1.OKButton;
            okCancelPanel1.OKButton.Click += new EventHandler(btnOk_Click);

            mDevice = device;
            mRecByteStartOld = mDevice.mRecByteStart;
            mRecByteStopOld = mDevice.mRecByteStop;
            mLangTable = new ResourceManager(typeof(ResourceStrings).FullName, typeof(ResourceStrings).Assembly);
            // Edit and Remove stay disabled until a RowEnter event on either grid turns them on.
            btnEdit.Enabled = false;
            BtnRemove.Enabled = false;

            try
            {
                // Copies the device's receive codes into a separate list, so that adding and
                // removing them does not touch the device until OK.
                for (int i = 0; i < mDevice.mRcvCodes.Count; i++)
                {
                    mBindedRcvCodes.Add(mDevice.mRcvCodes[i]);
                }
                // Any exception while loading is swallowed, so the form still opens with whatever
                // was shown up to that point.
                DisplayRcvCodes(current);
                FillPollingCodes();
                DisplayPollingCodes(current);
                BendStartStopCodes();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Writes the device's current start and stop bytes into the two text boxes. The Leave
        /// handlers also call it to undo text that would not parse.
        /// </summary>
        private void BendStartStopCodes()
        {
            try
            {
                if (mDevice.IsAsciiProtocol)
                {
                    // For ASCII protocols, bytes 33 to 126 are shown as their character, for
                    // example 65 as "A". The space (32) and all other bytes are shown as hex text.
                    if (mDevice.mRecByteStart > 32 && mDevice.mRecByteStart < 127)
                    {
                        TxtCharStart.Text = System.Convert.ToChar(mDevice.mRecByteStart).ToString();
                    }
                    else
                    {
                        TxtCharStart.Text = CodeTextConverter.ToHexString(mDevice.mRecByteStart);
                    }

                    if (mDevice.mRecByteStop > 32 && mDevice.mRecByteStop < 127)
                    {
                        TxtCharStop.Text = System.Convert.ToChar(mDevice.mRecByteStop).ToString();
                    }
                    else
                    {
                        TxtCharStop.Text = CodeTextConverter.ToHexString(mDevice.mRecByteStop);
                    }
                }
                else
                {
                    TxtCharStart.Text = CodeTextConverter.ToHexString(mDevice.mRecByteStart);
                    TxtCharStop.Text = CodeTextConverter.ToHexString(mDevice.mRecByteStop);
                }

                // A zero byte is shown as an empty box, which matches getByte turning empty text
                // back into 0.
                if (mDevice.mRecByteStart == 0)
                {
                    TxtCharStart.Text = "";
                }

                if (mDevice.mRecByteStop == 0)
                {
                    TxtCharStop.Text = "";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Groups every device serial code whose mName starts with "Poll" under that name, keeping
        /// the codes in device order. The SortedList keeps the groups in key order, so "Poll10"
        /// comes before "Poll2".
        /// </summary>
        private void FillPollingCodes()
        {
            try
            {
                for (int i = 0; i < mDevice.mSerialCodes.Count; i++)
                {
                    if (mDevice.mSerialCodes[i].mName.StartsWith("Poll"))
                    {
                        if (!mBindedPollingCodes.ContainsKey(mDevice.mSerialCodes[i].mName))
                        {
                            mBindedPollingCodes.Add(mDevice.mSerialCodes[i].mName, new List<SerialCode>());
                        }
                        mBindedPollingCodes[mDevice.mSerialCodes[i].mName].Add(mDevice.mSerialCodes[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // When the protocol is not supported, ErrorChecking returns false without a message
            // and the click does nothing.
            if (!ErrorChecking())
            {
                return;
            }
            if (tabControl1.SelectedTab == tabPollingCodes)
            {
                OnEditPolling();
            }
            else
            {
                OnEdit();
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ErrorChecking())
                {
                    return;
                }
                if (tabControl1.SelectedTab == tabPollingCodes)
                {
                    // On RS232 the check blocks adding once 5 polling groups exist, because Count
                    // > 4 is true at 5.
                    if (mDevice.CarrierType == CarrierType.RS232 && mBindedPollingCodes.Count > 4)
                    {
                        TTMessageBox.Show(this, mLangTable.GetString("TxtMaxNumPollingRepeater"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    // get first non existing number
                    int n = 1;
                    // Finds the lowest free number. With Poll1 and Poll3 present, n becomes 2, and
                    // the new group is stored under "Poll2".
                    while (mBindedPollingCodes.ContainsKey("Poll" + n))
                    {
                        n++;
                    }

                    FrmPollingCodes frmPollingCodes = new FrmPollingCodes(new List<SerialCode>(), mDevice, n);
                    if (frmPollingCodes.ShowDialog() == DialogResult.OK)
                    {
                        mBindedPollingCodes.Add("Poll" + n, frmPollingCodes.GetResult());
                        DisplayPollingCodes(current);
                    }
                }
                else
                {
                    // On RS232 the check blocks adding once 6 receive codes exist.
                    if (mDevice.CarrierType == CarrierType.RS232 && mBindedRcvCodes.Count > 5)
                    {
                        TTMessageBox.Show(this, mLangTable.GetString("TxtMaxNumRcvCodesRepeater"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    // The new code is numbered one past the end of the list, the same number
                    // FrmReceiveCodes_FormClosing will give it as VolgNr.
                    FrmRcvCodeDetails frmRcvCodeDetails = new FrmRcvCodeDetails(new SerialReceiveCode(), mDevice, mBindedRcvCodes.Count + 1);
                    if (frmRcvCodeDetails.ShowDialog() == DialogResult.OK)
                    {
                        mBindedRcvCodes.Add(frmRcvCodeDetails.GetResult());
                        DisplayRcvCodes(current);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns false with no message for protocols other than ACP, D4, ACU and ACT. The
        /// start-byte test reads the device field that TxtCharStart_Leave updates, and that handler
        /// has already run when a button click moves focus away from the box.
        /// </summary>
        private bool ErrorChecking()
        {
            if (mDevice.mProtocolAsString != "ACP" && mDevice.mProtocolAsString != "D4" && mDevice.mProtocolAsString != "ACU" && mDevice.mProtocolAsString != "ACT")
            {
                return false;
            }
            if (mDevice.mRecByteStart == 0 && mDevice.CarrierType == CarrierType.RS232)
            {
                TTMessageBox.Show(this, mLangTable.GetString("TxtLength"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        private void OnRemove(object sender, EventArgs e)
        {
            try
            {
                if (tabControl1.SelectedTab == tabPollingCodes)
                {
                    if (mBindedPollingCodes.Count > 0)
                    {
                        // The current cell's row index is used as an index into the sorted groups,
                        // which works because DisplayPollingCodes adds rows in that same order.
                        int selectedIndex = dgvPollingCodes.CurrentCell.RowIndex;

                        if (selectedIndex < mBindedPollingCodes.Count)
                        {
                            mBindedPollingCodes.RemoveAt(selectedIndex);
                            DisplayPollingCodes(current);
                        }
                    }
                }
                else
                {
                    if (mBindedRcvCodes.Count > 0)
                    {
                        int selectedIndex = dgvRcvCodes.CurrentCell.RowIndex;

                        if (selectedIndex < mBindedRcvCodes.Count)
                        {
                            mBindedRcvCodes.RemoveAt(selectedIndex);
                            DisplayRcvCodes(current);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the polling grid with one row per group, showing the DispName of the group's
        /// first code. Any exception stops the rebuild and is swallowed.
        /// </summary>
        private void DisplayPollingCodes(int curr)
        {
            try
            {
                dgvPollingCodes.Rows.Clear();
                for (int i = 0; i < mBindedPollingCodes.Count; i++)
                {
                    dgvPollingCodes.Rows.Add(new object[] { mBindedPollingCodes.Values[i][0].DispName });
                }
                // If curr is past the last row, for example after the last row was removed, the
                // indexer throws and the catch leaves the rebuilt rows without this explicit
                // selection.
                dgvPollingCodes.Rows[curr].Selected = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the receive grid from the working list. An out-of-range curr is handled the
        /// same way as in DisplayPollingCodes.
        /// </summary>
        private void DisplayRcvCodes(int curr)
        {
            try
            {
                dgvRcvCodes.Rows.Clear();
                for (int i = 0; i < mBindedRcvCodes.Count; i++)
                {
                    dgvRcvCodes.Rows.Add(new object[] { mBindedRcvCodes[i].GetStringDispName() });
                }
                dgvRcvCodes.Rows[curr].Selected = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the parsed stop byte in the device. On bad input it shows the device's previous
        /// value again and keeps focus in the box.
        /// </summary>
        private void TxtCharStop_Leave(object sender, EventArgs e)
        {
            try
            {
                mDevice.mRecByteStop = getByte(TxtCharStop);
            }
            catch (Exception)
            {
                BendStartStopCodes();
                TxtCharStop.Focus();
            }
        }

        /// <summary>
        /// Same as TxtCharStop_Leave, but for the start byte.
        /// </summary>
        private void TxtCharStart_Leave(object sender, EventArgs e)
        {
            try
            {
                mDevice.mRecByteStart = getByte(TxtCharStart);
            }
            catch (Exception)
            {
                BendStartStopCodes();
                TxtCharStart.Focus();
            }
        }

        /// <summary>
        /// Conversion function from char text to byte
        /// </summary>
        private byte getByte(TextBox txt)
        {
            try
            {
                // Empty text maps to 0, meaning no start or stop byte. The check runs before Trim,
                // so text made only of spaces does not get here and fails below instead.
                if (txt.Text == "")
                {
                    return 0x00;
                }
                //Formatting the textbox
                string f = txt.Text.Trim();

                // More than four characters after trimming is rejected before any parsing.
                if (f.Length > 4)
                {
                    throw new HexParseException();
                }

                // Hex protocols read the text only as hex and reject a result of 0, so an empty
                // box is the only way to get 0 there.
                if (mDevice.IsHexProtocol)
                {
                    byte result = CodeTextConverter.ParseHex(f);
                    if (result == 0)
                    {
                        throw new HexParseException();
                    }

                    return result;
                }
                else
                {
                    // Other protocols read text longer than one character as hex, and a single
                    // character as its ASCII byte, for example "A" as 65.
                    if (f.Length > 1)
                    {
                        return CodeTextConverter.ParseHex(f);
                    }
                    else
                    {
                        return Encoding.ASCII.GetBytes(f)[0];
                    }
                }
            }
            catch (HexParseException)
            {
                throw;
            }
            catch (Exception)
            {
                // Every other failure, such as an index error on a string that is empty after
                // trimming, is turned into HexParseException so that callers need to catch only
                // one type.
                throw new HexParseException();
            }

        }

        private void FrmReceiveCodes_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without OK, only the two bytes need restoring, because code edits exist only in the
            // working collections.
            if (!mAccepted)
            {
                mDevice.mRecByteStart = mRecByteStartOld;
                mDevice.mRecByteStop = mRecByteStopOld;
                return;
            }
            // Runs the Leave handlers again so that text typed into a box that never lost focus is
            // still saved before the lists are written back.
            TxtCharStop_Leave(TxtCharStop, e);
            TxtCharStart_Leave(TxtCharStart, e);

            try
            {
                // Replaces the device's receive codes with the working list, renumbering VolgNr
                // from 1 in display order.
                mDevice.mRcvCodes.Clear();
                for (int i = 0; i < mBindedRcvCodes.Count; i++)
                {
                    mBindedRcvCodes[i].VolgNr = i + 1;
                    mDevice.mRcvCodes.Add(mBindedRcvCodes[i]);
                }
                for (int i = 0; i < mDevice.mSerialCodes.Count; i++)
                {
                    // Removes every existing "Poll" serial code. The i-- keeps the loop from
                    // skipping the element that moves into the freed index.
                    if (mDevice.mSerialCodes[i].mName.StartsWith("Poll"))
                    {
                        mDevice.mSerialCodes.RemoveAt(i);
                        i--;
                    }
                }
                // Appends the polling groups back in sorted key order, with each group's codes
                // kept in their own order.
                for (int i = 0; i < mBindedPollingCodes.Count; i++)
                {
                    for (int j = 0; j < mBindedPollingCodes.Values[i].Count; j++)
                    {
                        mDevice.mSerialCodes.Add(mBindedPollingCodes.Values[i][j]);
                    }
                }
                // mQuerryCount is the number of groups, not the number of codes. Convert.ToByte
                // throws above 255, and the catch swallows that.
                mDevice.mQuerryCount = System.Convert.ToByte(mBindedPollingCodes.Count);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The Cancel button is hidden, so this is the only route that commits changes. Any other
        /// close reverts the bytes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            mAccepted = true;
            Close();
        }

        /// <summary>
        /// Edit and Remove are shared by both tabs, so entering a row in either grid enables them.
        /// </summary>
        private void dgrdvRcvCodes_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            btnEdit.Enabled = true;
            BtnRemove.Enabled = true;
        }

        private void dgvPollingCodes_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            btnEdit.Enabled = true;
            BtnRemove.Enabled = true;
        }

        /// <summary>
        /// The next three handlers disable the shared buttons once the grid they watch has no rows
        /// left.
        /// </summary>
        private void dgrdvReceiveCodes_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (dgvRcvCodes.RowCount == 0)
            {
                btnEdit.Enabled = false;
                BtnRemove.Enabled = false;
            }
        }

        private void dgrdvReceiveCodes_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvRcvCodes.RowCount == 0)
            {
                btnEdit.Enabled = false;
                BtnRemove.Enabled = false;
            }
        }

        private void dgvPollingCodes_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (dgvPollingCodes.RowCount == 0)
            {
                btnEdit.Enabled = false;
                BtnRemove.Enabled = false;
            }
        }

        private void dgvPollingCodes_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvPollingCodes.RowCount == 0)
            {
                btnEdit.Enabled = false;
                BtnRemove.Enabled = false;
            }
        }

        private void dgvRcvCodes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OnEdit();
        }

        private void dgvPollingCodes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OnEditPolling();
        }

        /// <summary>
        /// Opens the dialog for the selected group, passing its stored codes and the number after
        /// "Poll". For example, "Poll3" gives 3. A key without a number after "Poll" is skipped.
        /// </summary>
        private void OnEditPolling()
        {
            if (mBindedPollingCodes.Count > 0)
            {
                current = dgvPollingCodes.SelectedRows[0].Index;
                if (current >= mBindedPollingCodes.Count)
                {
                    return;
                }
                string key = mBindedPollingCodes.Keys[current];
                int n;
                if (!int.TryParse(key.Substring(4), out n))
                {
                    return;
                }
                mFrmPollingCodes = new FrmPollingCodes(mBindedPollingCodes[key], mDevice, n);
                if (mFrmPollingCodes.ShowDialog() == DialogResult.OK)
                {
                    // Replaces the group with the dialog's result under the same key, so the group
                    // keeps its position in the sorted list.
                    mBindedPollingCodes[key] = mFrmPollingCodes.GetResult();
                    DisplayPollingCodes(current);
                }
            }
        }

        /// <summary>
        /// Opens the dialog for the selected receive code, numbered by its position from 1, and
        /// replaces the list entry with the result when the dialog returns OK.
        /// </summary>
        private void OnEdit()
        {
            if (mBindedRcvCodes.Count > 0)
            {
                current = dgvRcvCodes.SelectedRows[0].Index;
                mFrmRcvCodeDetails = new FrmRcvCodeDetails(mBindedRcvCodes[current], mDevice, current + 1);
                if (mFrmRcvCodeDetails.ShowDialog() == DialogResult.OK)
                {
                    mBindedRcvCodes[current] = mFrmRcvCodeDetails.GetResult();
                    DisplayRcvCodes(current);
                }
            }
        }
    }
}
