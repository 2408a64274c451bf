/*
 * Edits the codes of one serial type in a modal dialog. The constructor sets the form up for the
 * type's carrier (RS232, IP or infrared), picks one tester control as usrTest and builds one tab
 * with a grid for each code collection. Each grid row is one code part: the row Tag holds the
 * SerialCode, HeaderCell.Tag its 1-based part number and Cells[1].Tag its direction. Edits,
 * pastes, recordings and menu actions write straight into mNewSerial and set IRTableChanged. On
 * closing, the edited type is saved, or it is compared with the clone mOldSerial and then kept,
 * restored or left open.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable;
using be.cyladex.belvevik.albenor.albenor.userControls;
using be.cyladex.belvevik.albenor.albenor.forms;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.albenor
{
    /// <summary>
    /// Summary description for FrmRecord.
    /// </summary>
    public class FrmRecord : Form
    {
        /// <summary>
        /// Row on which the last context menu was opened, or the last row sent by the test button.
        /// The add part, add wait and copy-up menu actions all act on this row, so it must be set
        /// before any of them runs.
        /// </summary>
        private DataGridViewRow dgvRowToCopyFrom;
        
        /// <summary>
        /// Set by any edit, recording, paste or deletion. SaveCurrent raises SaveIRDBNeeded only
        /// while it is true, and OnClosing resets it to false before asking about unsaved changes
        /// on a close that is not OK.
        /// </summary>
        private bool IRTableChanged;

        /// <summary>
        /// Instructs the FrmRecord to render itself without applying passed events (avoide a stackoverflow).
        /// </summary>
        private bool refreshingData;

        /// <summary>
        /// Localized strings for labels and message boxes. pictureResources is built from the same
        /// resource name and supplies the button images painted into the grids.
        /// </summary>
        private ResourceManager rm;

        private readonly SerialType mNewSerial; // To store the SerialType that is currently being modified
        private readonly SerialType mOldSerial; // To store the "old" SerialType (to decide if changes must be saved or not)

        private readonly SerialBrand mBrand;
        /// <summary>
        /// True when the type was created for this dialog. Discarding changes on close then removes
        /// the type from its brand instead of putting mOldSerial back.
        /// </summary>
        private readonly bool mNewDevice;

        public string input, bestand; // DB Filepath
        public int IPportNr;

        public ResourceManager pictureResources;

        public event EventHandler SaveIRDBNeeded;
        public event EventHandler RefreshOutputsNeeded;
        /// <summary>
        /// Port information handed to the infrared tester in SetupForInfraredTest. No other carrier
        /// reads it.
        /// </summary>
        private readonly SortedList<int, TdsPortWrapper> connectionInfosList;

        /// <summary>
        /// This is a wrapper of the ucTest but this ucTest is a wrapper for
        /// the UC that has to be shown and thus depends on the protocol and
        /// the Signal.
        /// </summary>
        private ucTest usrTest;
        private IContainer components;
        public GroupBox grbDevice;

        public Label LblBrand;
        public Label LblType;

        public GroupBox FrmList;

        private TabControl dgwCodes;

        private System.Windows.Forms.TextBox txtNrCodes;
        private System.Windows.Forms.TextBox txtDeviceID;
        private System.Windows.Forms.TabPage tbPgCodeList;
        private ColumnHeader colHeaderCode;
        private ColumnHeader colHeaderDisplayName;
        private TabPage tbPgHexView;
        private System.Windows.Forms.DataGridView hexDataGridView;
        private DataGridViewTextBoxColumn colButton;
        private DataGridViewTextBoxColumn colCodePart;
        private DataGridViewTextBoxColumn colWaitTime;
        private Panel panel2nd;
        private Panel panelStuff;
        private CommentTextBox txtComments;
        private System.Windows.Forms.Label Notes;
        private RadioButton radioButtonHexProtocol;
        private RadioButton radioButtonAsciiProtocol;
        private ToolTip toolTipButtons;
        private TableLayoutPanel thirdPanel;
        private Panel panelSerialStuff;
        private ucTelnetDisplay ucTelnetDisplayGeneral;
        private DataGridViewTextBoxColumn Column71;
        private DataGridViewTextBoxColumn Column72;
        private DataGridViewTextBoxColumn Column73;
        private ucTestIR ucTestIRGeneral;
        private OKCancelPanel okCancelPanel1;
        private TabControl hexAndRecordTabs;
        private TabPage asciiAndBrandTab;
        private Panel panel1st;
        private TabPage displaysTab;
        private System.Windows.Forms.TextBox ipPortTxt;
        private System.Windows.Forms.Label ipPortLbl;
        private System.Windows.Forms.CheckBox chkAttemptToReceiveCodes;
        public System.Windows.Forms.Button btnReceiveCodes;
        private System.Windows.Forms.CheckBox chkAddLineFeedAfterCodes;
        private System.Windows.Forms.CheckBox chkAddCarriageReturnAfterCodes;
        private System.Windows.Forms.RadioButton radioButtonOwnProtocol;
        private System.Windows.Forms.RadioButton radioButtonHexicomProtocol;
        private TabPage recordConfigTab;
        private ComboBox cmbSerialBaud;
        private Label lblSerialBaud;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Panel panel1;
        private Panel pnlHexTests;
        private Panel panel3;
        private Panel panel4;
        private Panel panelBrand;
        private Panel panelFirst;
        private Label label3;
        private Panel panelSerialType;
        private SerialTypePropertiesTextBox serialPropertiesBox;
        private Panel panelType2;
        private TextBox modelTxt;
        private ucTestTDS14042 ucTestTDS14042General;
        private ucIRCodePreview ucIRCodePreview;
        private ucTestRS232 ucTestRS232General;

        /// <summary>
        /// Same as the full constructor with no input interface, so an IP carrier starts with an
        /// empty board address.
        /// </summary>
        public FrmRecord(SerialType at, SerialBrand ab, bool newDev, SerialOutput output, SortedList<int, TdsPortWrapper> connectionInfo)
            : this(at, ab, newDev, output, connectionInfo, null)
        {
        }

        /// <summary>
        /// Builds the dialog around type at, which is edited in place while a clone is kept for
        /// comparison. One carrier branch then picks the tester control and decides which settings
        /// are visible, and finally the code tabs are generated. refreshingData stays true for the
        /// whole body, so the CheckedChanged, SelectedIndexChanged and TextChanged handlers fired
        /// by these programmatic settings return early and do not mark the table changed.
        /// </summary>
        public FrmRecord(SerialType at, SerialBrand ab, bool newDev, SerialOutput output, SortedList<int, TdsPortWrapper> connectionInfo, InputInterface inputInterface)
        {
            refreshingData = true;
            
            this.InitializeComponent();
            
            // The OK and Cancel buttons of the shared panel act as the form's Enter and Escape
            // buttons. Their click handlers set DialogResult and close the form, which leads to
            // OnClosing.
            this.AcceptButton = okCancelPanel1.OKButton;
            this.CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OnOKClicked;
            okCancelPanel1.CancelButton.Click += OnCancelClicked;

            DoubleBuffered = true; //This to prevent flickering when changing tab.

            mNewDevice = newDev;

            mNewSerial = at;
            // The clone is taken before any control touches the type, so OnClosing can compare it
            // with the edited type and restore it when changes are discarded.
            mOldSerial = (SerialType)at.Clone();

            mBrand = ab;
            connectionInfosList = connectionInfo;

            // Comments are loaded while refreshingData is still set, so loading them does not
            // count as an edit.
            txtComments.SetComments(at);

            rm = new ResourceManager(BelvevikNames.nsAlbeNor + BelvevikNames.RESNAME_BELVEVIK, typeof(BelvevikNames).Assembly);
            pictureResources = new System.Resources.ResourceManager(BelvevikNames.nsAlbeNor + BelvevikNames.RESNAME_BELVEVIK, typeof(BelvevikNames).Assembly);

            okCancelPanel1.OKButton.Focus();

            txtDeviceID.Text = mBrand.mName;
            txtNrCodes.Text = mNewSerial.mName;
            // The feedback controls start unchecked and disabled. They are switched on only when
            // the type already has received codes or queries.
            chkAttemptToReceiveCodes.Checked = false;
            btnReceiveCodes.Enabled = false;
            UpdateFeedBackCodesVisibility();
            if (mNewSerial.mRcvCodes.Count > 0 || mNewSerial.GetQueryCount() > 0)
            {
                chkAttemptToReceiveCodes.Checked = true;
                btnReceiveCodes.Enabled = true;
            }
            // RS232 carrier: the serial tester is used, the serial settings are shown and the baud
            // box lists four rates, each tagged with an index.
            if (mNewSerial.CarrierType == CarrierType.RS232)
            {
                AddAutomaticTestTabs();
                displaysTab.Text = rm.GetString("lblTabSerial"); // Serial Settings
                SetAsciiTabVisibility(true);
                cmbSerialBaud.Items.Add(new CmbObject(4, "115200"));
                cmbSerialBaud.Items.Add(new CmbObject(5, "57600"));
                cmbSerialBaud.Items.Add(new CmbObject(6, "38400"));
                cmbSerialBaud.Items.Add(new CmbObject(7, "19200"));
                // Selects the item whose index equals the stored mBaudRate and gives the tester
                // the rate parsed from that item's string; for example, a stored 6 selects the
                // "38400" item. When no index matches, nothing is selected and the tester keeps
                // its own rate.
                for (int i = 0; i < cmbSerialBaud.Items.Count; i ++)
                {
                    if (((CmbObject) cmbSerialBaud.Items[i]).Index == mNewSerial.mBaudRate)
                    {
                        cmbSerialBaud.SelectedIndex = i;
                        ucTestRS232General.SetBaudRate(int.Parse(cmbSerialBaud.SelectedItem.ToString()));
                        break;
                    }
                }
            }
            else if (mNewSerial.CarrierType == CarrierType.IP)
            {
                // IP carrier: the telnet display becomes the tester, the port text box is bound to
                // the type's IP port property, and the two line ending boxes drive the tester
                // directly through their handlers.
                ConfigureForNetworkTest();
                SetSerialSettingsVisibility(false);
                SetIpSettingsVisibility(true);
                displaysTab.Text = rm.GetString("lblTabIP"); // IP Settings
                SetAsciiTabVisibility(true);
                ipPortTxt.DataBindings.Add(new Binding("Text", mNewSerial, SerialType.IPPORTNR_PROPERTY));
                chkAddCarriageReturnAfterCodes.CheckedChanged += OnAddCarriageReturnChecked;
                chkAddLineFeedAfterCodes.CheckedChanged += OnAddLineFeedChecked;

                // Board address passed to the telnet display. It stays empty when no input
                // interface is given or when reading its address throws.
                string yourBoardsIP = "";
                try
                {
                    if(inputInterface != null)
                        yourBoardsIP = inputInterface.Address.IpAddress;
                }
                catch (Exception) { }

                ((TelnetComms.AudioIpSession)ucTelnetDisplayGeneral.Communicator).SetConnStatus(AudioIpConnStatus.NOT_CONNECTED);
                ((TelnetComms.AudioIpSession)ucTelnetDisplayGeneral.Communicator).IpAddress = "";
                // The session is reset to not connected with no address before Initialize runs.
                // Initialize receives the board address, the type, and whether the own (ASCII)
                // protocol radio is checked at this point.
                ucTelnetDisplayGeneral.Initialize(yourBoardsIP, mNewSerial, radioButtonOwnProtocol.Checked);
                usrTest = ucTelnetDisplayGeneral;
                AttachUserControlEvents();
            }
            else
            {
                // Any other carrier is infrared, so no serial, IP or protocol settings are shown.
                // The output type picks the TDS14042 tester or the IR tester; any other output
                // type stops construction with an exception.
                SetSerialSettingsVisibility(false);
                SetIpSettingsVisibility(false);
                SetAsciiTabVisibility(false);
                if (at.SerialOutputType == SerialOutputType.IR_TDS14042)
                {
                    SetupForSerialTest(output);
                }
                else if (at.SerialOutputType == SerialOutputType.IR)
                {
                    SetupForInfraredTest();
                }
                else
                    throw new Exception("Unknown_SerialOutputType_Enum");

                // Row 2 of thirdPanel holds the TDS14042 tester and sizes to its content.
                thirdPanel.RowStyles[2].SizeType = System.Windows.Forms.SizeType.AutoSize;
            }


            // Shows the type's properties read-only.
            serialPropertiesBox.Initialize(mNewSerial, false, false, false);

            // A new device opens on the second settings tab when one is still present after the
            // branches above removed tabs. Otherwise the first tab is shown.
            if (newDev && hexAndRecordTabs.TabPages.Count > 1)
                hexAndRecordTabs.SelectedIndex = 1;
            else
                hexAndRecordTabs.SelectedIndex = 0;

            // Must run after the protocol radios are set. For an ASCII protocol it checks the CR
            // and LF boxes only when no code clears them; the code tabs are then built from the
            // current type.
            SupportsCarriageReturnAndLineFeed();
            GenerateCodeListTable();

            // From here on, control events are treated as user edits.
            refreshingData = false;
        }

        #region Telnet Specific

        /// <summary>
        /// Attached only for an IP carrier, where usrTest is the telnet display cast to
        /// ILineEndingOptions; the box state is passed straight to the tester.
        /// </summary>
        private void OnAddLineFeedChecked(object sender, EventArgs e)
        {
            ((ILineEndingOptions)usrTest).AddLineFeed = chkAddLineFeedAfterCodes.Checked;
        }


        private void OnAddCarriageReturnChecked(object sender, EventArgs e)
        {
            ((ILineEndingOptions)usrTest).AddCarriageReturn = chkAddCarriageReturnAfterCodes.Checked;
        }
        #endregion
        #region Serial Port Testing Specific
        /// <summary>
        /// Used for both network carriers, IP and RS232. It hides both infrared tester panels and
        /// the code preview, and removes the protocol tab.
        /// </summary>
        private void ConfigureForNetworkTest()
        {
            SetTestTabTypeVisibility(false, false);
        }
        /// <summary>
        /// Infrared TDS14042 output: shows the manual tester, wires it as usrTest and sets its
        /// repeat count from the output's index when an output is given. The hex radio is chosen
        /// for the IR_36_TDS14042 carrier and ASCII for any other; both radios only mark the table
        /// changed, and refreshingData blocks even that here.
        /// </summary>
        private void SetupForSerialTest (SerialOutput e)
        {

            SetTestTabTypeVisibility(true, false);
            usrTest = ucTestTDS14042General;
            AttachUserControlEvents();

            if (e != null)
                ucTestTDS14042General.SetRepeatCount(e.mIndex);

            if (mNewSerial.CarrierType == CarrierType.IR_36_TDS14042)
                radioButtonHexProtocol.Checked = true;
            else 
                radioButtonAsciiProtocol.Checked = true;
        }

        /// <summary>
        /// RS232 set-up: hides tabs and panels as the IP carrier does, then shows the serial baud
        /// controls and makes the RS232 tester usrTest.
        /// </summary>
        private void AddAutomaticTestTabs()
        {
            ConfigureForNetworkTest();
            SetSerialSettingsVisibility(true);
            SetIpSettingsVisibility(false);
            usrTest = ucTestRS232General;
            AttachUserControlEvents();
        }

        /// <summary>
        /// Plain IR output: shows the automatic tester, removes both the protocol tab and the
        /// settings tab, and passes the port list to the tester.
        /// </summary>
        private void SetupForInfraredTest()
        {
            SetTestTabTypeVisibility (false, true);
            usrTest = ucTestIRGeneral;
            AttachUserControlEvents();
            ucTestIRGeneral.SetConnectionsInfo(connectionInfosList);
        }
#endregion

        /// <summary>
        /// Routes the tester's record, test, delete and batch record buttons to this form. It must
        /// follow the assignment of usrTest, since a null usrTest gets no handlers; the constructor
        /// reaches it once per carrier branch.
        /// </summary>
        private void AttachUserControlEvents()
        {
            if (usrTest != null)
            {
                usrTest.ButtonRecord_Clicked += new SerialTesterClickEventHandler(OnRecordClicked);
                usrTest.ButtonTest_Clicked += new SerialTesterClickEventHandler(OnTestClicked);
                usrTest.ButtonDelete_Clicked += new SerialTesterClickEventHandler(OnDeleteClicked);
                usrTest.ButtonBatchRecord_Clicked += new SerialTesterClickEventHandler(usrTest_ButtonBatchRecord_Clicked);
            }

        }

        void usrTest_ButtonBatchRecord_Clicked(ucTest sender)
        {
            List<byte[]> codesList = EnterCodesByBatchRecording(sender, true);
            if (codesList == null)
                return;

            // Recorded codes are written to consecutive codes starting at the selected one, each
            // to its first row: a code has a row for each of its parts, so the next code starts
            // at the next row of part 1. Rows past the end give a null code and are skipped.
            int row = GetCurrentRow().Index - GetCodePartFromCurrentRow() + 1;
            // Example: rows with parts 1, 2, 1, 1 and row 1 (part 2) selected give start row 0.
            // The first recording goes to row 0, the do-while skips row 1 (part 2), and the second
            // recording goes to row 2. Past the last row the part lookup returns 0, which ends the
            // skip. This depends on the parts of a code lying in consecutive rows, which
            // AddNewCodeListRow ensures.
            for (int i = 0; i < codesList.Count; i++)
            {
                SerialCode serialCode = GetSerialCodeFromSelectedRow(row);
                if (serialCode != null)
                {
                    int codepart = GetCodePartFromCurrentRow(row);
                    serialCode.SetCodeBytesForSerialCodePart(codepart, codesList[i]);
                    // Only the time column is updated; the preview keeps showing what it showed
                    // before.
                    API_GetActiveTab().Rows[row].Cells[2].Value = "" + serialCode.GetTimeForSerialCodePart(codepart) + "ms";
                }
                do
                {
                    row++;
                }
                while (GetCodePartFromCurrentRow(row) > 1);
            }
        }

        /// <summary>
        /// Deletes the part on the current row. DeleteCodePart returns at once when no row is
        /// selected.
        /// </summary>
        private void OnDeleteClicked(ucTest sender)
        {
            DataGridViewRow selectedRow = GetCurrentRow();
            DeleteCodePart(selectedRow);
        }

        /// <summary>
        /// Sends the selected row's whole SerialCode through the tester's communicator using the
        /// type's carrier. The form is disabled with a wait cursor around the blocking call, and
        /// the row is kept in dgvRowToCopyFrom.
        /// </summary>
        private void OnTestClicked(ucTest sender)
        {
            DataGridViewRow selectedRow = GetCurrentRow();
            if (selectedRow == null || selectedRow.Tag == null)
                return;

            dgvRowToCopyFrom = selectedRow;

            StartWaitingCursor();
            sender.Communicator.SendSerialCode((SerialCode)selectedRow.Tag, mNewSerial.CarrierType);
            StopWaitingCursor();
        }

        /// <summary>
        /// Records one part for the selected row. An existing part is cleared only after the user
        /// confirms the overwrite, and it stays cleared even if the recording dialog then returns
        /// nothing. Only the first recorded code is used; the time column and the preview are
        /// refreshed, and all three tester buttons are enabled.
        /// </summary>
        private void OnRecordClicked (ucTest sender)
        {
            try
            {
                SerialCode code = GetSerialCodeFromSelectedRow();
                if (code == null)
                    return;

                int codepartNr = GetCodePartFromCurrentRow();
                DataGridViewRow currentRow = GetCurrentRow();
                if (code.HasCodeForNr(codepartNr))
                {
                    if (TTMessageBox.Show(this, rm.GetString("lblOverwriteQst"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;

                    code.ClearCodePart(codepartNr);
                    currentRow.Cells[2].Value = rm.GetString("lblNoData");
                    
                    IRTableChanged = true;
                }

                List<byte[]> recordedCodes = EnterCodesByBatchRecording(sender, false);
                if (recordedCodes == null || recordedCodes.Count == 0) 
                    return;
               
                code.SetCodeBytesForSerialCodePart(codepartNr, recordedCodes[0]);
                currentRow.Cells[2].Value = ("" + code.GetTimeForSerialCodePart(codepartNr) + "ms" );

                ucIRCodePreview.SetIRCodePart(code.GetCodeForNr(codepartNr));
                ucIRCodePreview.Refresh();

                ShowTestControls(true, true, true);
                TTMessageBox.Show(this, rm.GetString("RecordAlert"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            catch (NoSuchCodePartException)
            {
                // Shown for a NoSuchCodePartException. Every other exception leaves the form as it
                // is, with no message.
                TTMessageBox.Show(this, rm.GetString("RecordingFailure"), MessageBoxButtons.OK, MessageBoxIcon.Error,	MessageBoxDefaultButton.Button1);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Opens the batch record form for the selected code and returns the codes that were recorded.
        /// </summary>
        /// <returns></returns>
        private List<byte[]> EnterCodesByBatchRecording(ucTest deviceCommunicator, bool multipleRecord)
        {
            // The code index counts codes, not rows, so it matches the position of the code in the
            // selected tab's collection. dgwCodes.SelectedIndex picks that collection because
            // GenerateCodeListTable adds the tabs in the order of GetCodeCollectionList. A null
            // result means there is no tab or no selection, and callers treat it as nothing
            // recorded.
            int selectedCodeIndex = GetIndexOfSelectedRowFrom();
            if (selectedCodeIndex < 0)
                return null;

            FormBatchRecord frmContinuationRecord = new FormBatchRecord(deviceCommunicator.Communicator, mNewSerial.GetCodeCollectionList()[dgwCodes.SelectedIndex], selectedCodeIndex, multipleRecord, mNewSerial.CarrierType);
            frmContinuationRecord.ShowDialog();
            // RecordedCodes is read after the modal dialog closes. Callers check it both for null
            // and for no entries.
            return frmContinuationRecord.RecordedCodes;
        }

        /// <summary>
        /// Fired by the preview after it cuts the shown part; the time column of the current row is
        /// then recomputed from the code. With no code on the row, the exception thrown on purpose
        /// is caught and nothing changes.
        /// </summary>
        private void OnCodePartCut(object sender, EventArgs e)
        {
            try
            {
                SerialCode code = GetSerialCodeFromSelectedRow();
                if (code == null)
                    throw new Exception();
                int nr = GetCodePartFromCurrentRow();

                GetCurrentRow().Cells[2].Value = ("" + code.GetTimeForSerialCodePart(nr) + "ms");
            }
            catch (Exception) { }
        }
        #region Miscelaneous Private Methods

        private void StopWaitingCursor()
        {
            //Activate the form back
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Enabled = true;
        }

        /// <summary>
        /// The form is disabled first, and DoEvents lets it repaint before the blocking send.
        /// StopWaitingCursor must follow each call to restore the cursor and re-enable the form.
        /// </summary>
        private void StartWaitingCursor()
        {
            //Notify the user by deactivating the form and changing the cursor
            this.Enabled = false;
            System.Windows.Forms.Application.DoEvents();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        /// <summary>
        /// Shows the manual (serial) or automatic (IR) testing panel depending on true or false.
        /// </summary>
        /// <param name="showManualPanel"></param>
        /// <param name="showAutomaticPanel"></param>
        private void SetTestTabTypeVisibility(bool showManualPanel, bool showAutomaticPanel)
        {
            // With either tester shown, the settings tab is removed and the preview appears and
            // listens for cuts; the automatic (IR) tester also loses the protocol tab. With
            // neither tester (network carriers), only the protocol tab is removed and the preview
            // is hidden. No tab removed here is added back in this form, so the tab count drops
            // from three to one or two.
            if (showManualPanel || showAutomaticPanel)
            {
                hexAndRecordTabs.TabPages.Remove(displaysTab);

                ucIRCodePreview.Visible = true;
                // The handler is added each time a tester is shown. Each constructor branch calls
                // this method exactly once.
                ucIRCodePreview.CodePartCut += OnCodePartCut;
                
                if (showAutomaticPanel)
                {
                    hexAndRecordTabs.TabPages.Remove(asciiAndBrandTab);
                }
            } else
            {
                hexAndRecordTabs.TabPages.Remove(asciiAndBrandTab);
                ucIRCodePreview.Visible = false;
            }

            ucTestTDS14042General.Visible = showManualPanel;
            ucTestIRGeneral.Visible = showAutomaticPanel;
        }

        /// <summary>
        /// Shows or hides the serial baud rate settings and the serial test panel.
        /// </summary>
        /// <param name="show"></param>
        private void SetSerialSettingsVisibility(bool show)
        {
            lblSerialBaud.Visible = show;
            cmbSerialBaud.Visible = show;
            panelSerialStuff.Visible = show;
        }

        /// <summary>
        /// Shows or hides the IP port settings and the telnet display.
        /// </summary>
        /// <param name="show"></param>
        private void SetIpSettingsVisibility(bool show)
        {
            ipPortLbl.Visible = show;
            ipPortTxt.Visible = show;
            ucTelnetDisplayGeneral.Visible = show;
        }

        /// <summary>
        /// Shows or hides the protocol choice and the line ending options.
        /// </summary>
        /// <param name="show"></param>
        private void SetAsciiTabVisibility(bool show)
        {
            // The protocol choice and the line ending boxes live on the settings tab. When they
            // are shown, the radio matching the stored protocol is checked, and the line ending
            // boxes are enabled only for a protocol that is not hex. The radio change fires
            // IsAsci, which returns early while refreshingData is set.
            radioButtonHexicomProtocol.Visible = show;
            radioButtonOwnProtocol.Visible = show;
            chkAddCarriageReturnAfterCodes.Visible = show;
            chkAddLineFeedAfterCodes.Visible = show;

            if(show) //if we can have a choice...
            {
                if (mNewSerial.IsHexProtocol)
                {
                    radioButtonHexicomProtocol.Checked = true;

                    //these options are not applicable for hexadecimal codes.
                    chkAddCarriageReturnAfterCodes.Enabled = false;
                    chkAddLineFeedAfterCodes.Enabled = false;
                }
                else
                {
                    radioButtonOwnProtocol.Checked = true;
                    chkAddCarriageReturnAfterCodes.Enabled = true;
                    chkAddLineFeedAfterCodes.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The arguments enable the tester's playback, batch record and delete buttons, in that
        /// order.
        /// </summary>
        private void ShowTestControls(bool playback, bool batchRecord, bool delete)
        {
            usrTest.SetButtonsEnabled(playback, batchRecord, delete);
        }
        #endregion
        /// <summary>
        /// Returns the edited type itself. After a discarded close the library holds mOldSerial
        /// instead, while this object keeps the edits.
        /// </summary>
        public SerialType GetResult()
        {
            return mNewSerial;
        }
        #region Event Handlers

        /// <summary>
        /// Moving focus off a grid ends a cell edit in progress, so CellEndEdit commits it before
        /// OnClosing saves.
        /// </summary>
        private void OnOKClicked(object sender, EventArgs e)
        {
            okCancelPanel1.OKButton.Focus();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK always saves, with IRTableChanged forced to true so that SaveIRDBNeeded is raised.
        /// Any other close (Cancel, Escape or the window's close box) cleans the type as a save
        /// would, then compares it with mOldSerial.
        /// </summary>
        private void OnClosing (object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                IRTableChanged = true;
                SaveCurrent();
            }
            else
            {
                IRTableChanged = false; // We don't need to reload the IRTable
                // Empty codes are removed and line endings applied before the comparison. Rows the
                // grid created only for display, and the CR/LF settings, are then judged the way a
                // save would store them.
                RemoveEmptyCodesFromSerial();
                FormSaveAsciiHexCodes();
                if (!mOldSerial.Equals(mNewSerial))
                {
                    // Yes saves as OK would. No restores the library: a new type is removed from
                    // its brand, and an existing type is replaced by the clone. Cancel keeps the
                    // dialog open, and the grid is rebuilt because the cleanup above removed codes
                    // that its rows pointed to.
                    switch (TTMessageBox.Show(rm.GetString("saveChangesQst"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        case DialogResult.Yes:
                            DialogResult = DialogResult.OK;
                            IRTableChanged = true;
                            SaveCurrent();
                            break;
                        case DialogResult.No:
                            if (mNewDevice)
                                SerialLibrary.mSerialBrands[mBrand.mName].mTypes.Remove(mNewSerial.mName);
                            else
                                SerialLibrary.mSerialBrands[mBrand.mName].mTypes[mNewSerial.mName] = mOldSerial;

                            e.Cancel = false;
                            DialogResult = DialogResult.Cancel;
                            break;
                        default:
                            e.Cancel = true; //do not close
                            GenerateCodeListTable();
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Save order: the comments are copied from the text box, empty codes and parts are
        /// dropped, amplifier types ask listeners to refresh their outputs, and line endings are
        /// applied to ASCII codes. Only then is SaveIRDBNeeded raised, if something changed.
        /// </summary>
        private void SaveCurrent ()
        {
            SaveComments();
            RemoveEmptyCodesFromSerial();
            if (mNewSerial is SerialTypeAmplifier)
            { //It is an amplifier
                if (RefreshOutputsNeeded != null)
                    RefreshOutputsNeeded(this, new EventArgs()); //Notify the IRTable to refresh the Outputs! (If deleting a brand/type/code).
            }

            FormSaveAsciiHexCodes();

            if (IRTableChanged && SaveIRDBNeeded != null)
                SaveIRDBNeeded(this, new EventArgs());
        }

        private void SaveComments()
        {
            mNewSerial.mComments = txtComments.GetComments();
        }

        /// <summary>
        /// Drops every non-wait part with no bytes; for ASCII, this also covers a part holding only
        /// the enabled line endings. It then drops every code left with no parts and renumbers
        /// mVolgNr from 1, so the parts keep consecutive numbers. Example: parts 1 (empty), 2
        /// (wait) and 3 (data) become the wait part as 1 and the data part as 2.
        /// </summary>
        private  void RemoveEmptyCodesFromSerial ()
        {
            List<SerialCode> codeList = mNewSerial.mSerialCodes;
            List<SerialCodePart> codeParts;

            if (mNewSerial.IsAsciiProtocol) //ascii 'empty' code == no text entered
            {
                for(int c  = 0 ; c < codeList.Count ; c ++ )
                {
                    codeParts = codeList[c].GetSerialCodePartList();
                    for(int i  = 0 ; i < codeParts.Count ; i ++ )
                    {
                        if (!codeParts[i].IsWaitCode && IsEmptyCodepartAsciiCheck(codeParts[i]))
                        {
                            // Removal happens while walking forward, so the index steps back and
                            // the element that moves into the freed slot is still checked. The
                            // same is done for codes below.
                            codeParts.Remove(codeParts[i]);
                            i--;
                        }
                    }

                    if (codeParts == null || codeParts.Count == 0)
                    {
                        mNewSerial.mSerialCodes.Remove(codeList[c]);
                        c--;
                    }


                }

            }
            else
            {
                for(int c  = 0 ; c < codeList.Count ; c ++ )
                {
                    codeParts = codeList[c].GetSerialCodePartList();
                    for(int i  = 0 ; i < codeParts.Count ; i ++ )
                    {
                        if (!codeParts[i].IsWaitCode)
                        {
                            if(codeParts[i].GetCodeBytes() == null)
                            {
                                codeParts.Remove(codeParts[i]);
                                i--;
                            }                            
                            else if (codeParts[i].GetCodeBytes().Length == 0)
                            {
                                codeParts.Remove(codeParts[i]);
                                i--;
                            }
                        }
                    }
                    if (codeParts == null || codeParts.Count == 0)
                    {
                        mNewSerial.mSerialCodes.Remove(codeList[c]);
                        c--;
                    }


                }
            }

            //Need 'volgnr' renumbering to avoid holes
            for(int c  = 0 ; c < codeList.Count ; c ++ )
            {
                List<SerialCodePart> codePartsNumbering = codeList[c].GetSerialCodePartList();
                for (int i = 0; i < codePartsNumbering.Count; i++)
                {
                    codePartsNumbering[i].mVolgNr = i + 1;
                }
            }
        }

        /// <summary>
        /// A part counts as empty when it has no bytes, or when nothing remains after stripping a
        /// trailing LF (only if the LF box is checked) and then a CR before it (only if the CR box
        /// is checked). Example with both boxes checked: {13, 10} drops to index -1 and is empty,
        /// while {65, 13, 10} stops at index 0 and is kept.
        /// </summary>
        private bool IsEmptyCodepartAsciiCheck(SerialCodePart codepart)
        {
            if (codepart.GetCodeBytes() == null || codepart.GetCodeBytes().Length == 0)
                return true;

            //If its only a line feed and/or carriage return, its also an empty code.

            byte[] buffer = codepart.GetCodeBytes();
            int index = buffer.Length - 1;

            // The check expects CR before LF at the end of the bytes, so LF is stripped first.
            if (chkAddLineFeedAfterCodes.Checked) //LF
            {
                if (buffer[index] == 10)
                    index--;
            }

            if (chkAddCarriageReturnAfterCodes.Checked) //CR
            {
                if (index >= 0 && buffer[index] == 13)
                    index--;
            }

            return index < 0;
        }
        #endregion
        #region Hexadecimal View Methods

        /// <summary>
        /// For an ASCII protocol, sets both line ending boxes from the codes. Each flag starts true
        /// and GetCarriageReturnAndLineFeed can clear it through ref, so a box stays checked only
        /// when no code cleared it. An exception stops the scan and the flags found so far are
        /// used; with no codes, both boxes end up checked.
        /// </summary>
        private void SupportsCarriageReturnAndLineFeed()
        {
            if (mNewSerial.IsAsciiProtocol)
            {
                bool carriageReturnAdded = true;
                bool lineFeedAdded = true;

                try
                {
                    // Check for all codes if they have a carriage return
                    //even if one single fails the code then we will uncheck the check box
                    foreach (SerialCode pSerialCode in mNewSerial.mSerialCodes)
                    {
                        pSerialCode.GetCarriageReturnAndLineFeed(ref carriageReturnAdded, ref lineFeedAdded);
                    }
                }
                catch (Exception)
                {
                }

                chkAddCarriageReturnAfterCodes.Checked = carriageReturnAdded;
                chkAddLineFeedAfterCodes.Checked = lineFeedAdded;
            }
        }

        /// <summary>
        /// Applies the carriage return and line feed settings to all codes of an ASCII protocol.
        /// </summary>
        private void FormSaveAsciiHexCodes()
        {
            // Runs only while the protocol is ASCII, so IsAsci calls it before switching the type
            // to hex. Each code gets the current state of both boxes, and an exception from one
            // code skips the rest.
            if (mNewSerial.IsAsciiProtocol)
            {
                try
                {
                    foreach (SerialCode serialCode in mNewSerial.mSerialCodes)
                    {
                        serialCode.CheckCarriageReturnAndLineFeed(chkAddCarriageReturnAfterCodes.Checked, chkAddLineFeedAfterCodes.Checked);
                    }
                }
                catch (Exception) {}
            }
        }
        #endregion

        #region Other Private Methods
        /// <summary>
        /// The two infrared protocol radios only mark the table changed; the protocol itself is not
        /// written here.
        /// </summary>
        private void OnHexAsciiCheckedChanged(object sender, EventArgs e)
        {
            if(refreshingData)
                return;
            IRTableChanged = true;
        }

        /// <summary>
        /// Only the own-protocol radio has this handler, but checking the other radio unchecks it
        /// and fires it too. The ASCII branch reads the line ending boxes back from the codes. The
        /// hex branch first applies the current line endings while the type is still ASCII, then
        /// sets the hex protocol and clears and disables both boxes. Either way the telnet display
        /// follows, and every tab is rebuilt because ASCII and hex grids have different columns.
        /// </summary>
        private void IsAsci(object sender, EventArgs e)
        {
            if (refreshingData)
                return;
            
            if (radioButtonOwnProtocol.Checked)
            {
                // On an IP carrier the choice maps to the ASCIITELNET and HEXTELNET protocol
                // strings. Other carriers get ASCII and HEXICOM.
                if(mNewSerial.CarrierType == CarrierType.IP)
                    mNewSerial.mProtocolAsString = SerialType.ASCIITELNET_PROTOCOL;
                else 
                    mNewSerial.mProtocolAsString = SerialType.ASCII_PROTOCOL;

                chkAddCarriageReturnAfterCodes.Enabled = true;
                chkAddLineFeedAfterCodes.Enabled = true;

                SupportsCarriageReturnAndLineFeed();
            }
            else
            {
                FormSaveAsciiHexCodes();
                if (mNewSerial.CarrierType == CarrierType.IP)
                    mNewSerial.mProtocolAsString = SerialType.HEXTELNET_PROTOCOL;
                else 
                    mNewSerial.mProtocolAsString = SerialType.HEXICOM_PROTOCOL;
                chkAddCarriageReturnAfterCodes.Checked = false;
                chkAddCarriageReturnAfterCodes.Enabled = false;
                
                chkAddLineFeedAfterCodes.Checked = false;
                chkAddLineFeedAfterCodes.Enabled = false;
            }
            ucTelnetDisplayGeneral.IsAsciiComms = radioButtonOwnProtocol.Checked;
            IRTableChanged = true;
            GenerateCodeListTable();
        }

        /// <summary>
        /// Stores the selected item's index as the type's baud value (the "19200" item stores 7)
        /// and passes the parsed rate to the RS232 tester.
        /// </summary>
        private void baudOnChange(object sender, System.EventArgs e)
        {
            if(refreshingData)
                return;

            IRTableChanged = true;
            mNewSerial.mBaudRate = (byte)((CmbObject) cmbSerialBaud.SelectedItem).Index;
            ucTestRS232General.SetBaudRate(int.Parse(cmbSerialBaud.SelectedItem.ToString()));
        }

        private void OnCommentsTextChanged(object sender, EventArgs e) 
        {
            if(refreshingData)
                return;

            IRTableChanged = true;
        }

        /// <summary>
        /// The feedback controls appear only when the type supports feedback codes. Their enabled
        /// state is set by the constructor and by the check box.
        /// </summary>
        private void UpdateFeedBackCodesVisibility()
        {
            bool supportsFeedBackCodes = mNewSerial.SupportsFeedBackCodes();
            chkAttemptToReceiveCodes.Visible = supportsFeedBackCodes;
            btnReceiveCodes.Visible = supportsFeedBackCodes;
        }
        #region hexdatagrid events

        /// <summary>
        /// Fires when the selection of a code data grid changes.
        /// Enables the test buttons and shows the code preview for the current code.
        /// Only handled for the data grid of the selected tab.
        /// </summary>
        private void DataGridCurrentCellChanging(object sender, EventArgs e)
        {
            DataGridView parentDataGrid = ((DataGridView)sender);

            DataGridViewRow selectedRow = GetCurrentRow();
            if (selectedRow == null)
                return;

            SerialCode serialCode = (SerialCode)selectedRow.Tag;

            if (parentDataGrid.Parent == dgwCodes.SelectedTab)
            { //Only needed when the changes are fired from the dataGridView who is currently visible
                // For editable (hex or ASCII text) codes only batch record is offered, and only on
                // the first part row of a code that already has a part 1. The preview is not
                // updated in this case.
                if (mNewSerial.UsesHumanEditableCodes)
                {
                    if (OnFirstCodePartRow(selectedRow) && GetSerialCodeFromSelectedRow().HasCodeForNr(1))
                    {
                        ShowTestControls(false, true, false);
                        return;
                    }

                    ShowTestControls(false, false, false);
                    return;
                }

                // Otherwise the buttons follow the row. A wait row allows delete only; a part with
                // bytes allows playback and delete, plus batch record on part 1; an empty part
                // allows playback only. The preview then shows the row's part.
                if(!OnWaitCodeRow(selectedRow))
                {
                    if(serialCode != null && serialCode.GetLengthForSerialCodePart((int)selectedRow.HeaderCell.Tag) > 0)
                    {
                        if(OnFirstCodePartRow(selectedRow))
                            ShowTestControls(true, true, true);
                        else
                            ShowTestControls(true, false, true);
                    }
                    else
                        ShowTestControls(true, false, false);
                }
                else
                    ShowTestControls(false, false, true);

                ucIRCodePreview.SetIRCodePart (serialCode.GetCodeForNr((int)selectedRow.HeaderCell.Tag));
            }
        }

        /// <summary>
        /// True for a row whose Cells[1].Tag holds the WAIT direction. Rows without a code Tag are
        /// never wait rows.
        /// </summary>
        private bool OnWaitCodeRow(DataGridViewRow rowWithClickedButton)
        {
            if(rowWithClickedButton == null || rowWithClickedButton.Tag == null)
                return false;

            return ProtocolDirection.WAIT.Equals(rowWithClickedButton.Cells[1].Tag.ToString());
        }

        /// <summary>
        /// True if we are on the first codepart of the code.
        /// </summary>
        private bool OnFirstCodePartRow(DataGridViewRow rowWithClickedButton)
        {
            // Uses the header cell Tag, which holds the 1-based part number.
            if(rowWithClickedButton == null || rowWithClickedButton.Tag == null)
                return false;

            return ((int) rowWithClickedButton.HeaderCell.Tag) == 1;
        }

        /// <summary>
        /// Commits the value of the current cell when it was changed.
        /// </summary>
        private void ValueOnSelectDataChange(object sender, EventArgs e)
        {
            // Fires as soon as a cell turns dirty, for example on the first key typed or a combo
            // box pick. The row is written to the model before CommitEdit, and
            // CommitHexCodesToMemory reads EditedFormattedValue, so it sees the typed text either
            // way.
            if(refreshingData)
                return;

            DataGridView dataGridView = (DataGridView)sender;

            if (dataGridView.IsCurrentCellDirty)
            {
                DataGridViewCell cell = dataGridView.CurrentCell;
                CommitHexCodesToMemory(cell);

                //End the changed edits in the dataGridView (memory)
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Commits the ended cell unless refreshingData is set. CommitHexCodesToMemory sets that
        /// flag while it rewrites a filtered cell, so the EndEdit it calls does not come back here.
        /// </summary>
        private void ValueOnEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!refreshingData)
                CommitHexCodesToMemory(((DataGridView)sender)[e.ColumnIndex, e.RowIndex]);
        }

        private void OnComboBoxControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Remove an existing event-handler, if present, to 
            // avoid adding multiple handlers when the editing control is reused.

            try
            {
                // Only combo box editors, which are the wait cells built by GetComboBoxForwait,
                // get the handler. Text editors are passed over.
                ComboBox comboBox = e.Control as ComboBox;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -=
                        new EventHandler(comboBoxValueChange);
                    comboBox.SelectedIndexChanged +=
                        new EventHandler(comboBoxValueChange);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the picked wait length into the row's part at once. The combo index maps to a
        /// wait byte (index 2 gives 6; the last entry, user defined, gives 20), and the cell then
        /// shows the picked item.
        /// </summary>
        private void comboBoxValueChange(object sender, System.EventArgs e)
        {
            DataGridViewRow selectedRow = GetCurrentRow();
            DataGridViewComboBoxCell dataGridViewCell = (DataGridViewComboBoxCell)selectedRow.Cells[1];
            ComboBox comboBox = (ComboBox)sender;
            SerialCode serialCode = (SerialCode)selectedRow.Tag;
            int codepartNr = (int)selectedRow.HeaderCell.Tag;

            serialCode.GetCodeForNr(codepartNr).SetWaitByte(GetWaitByteForWaitIndex(comboBox.SelectedIndex));

            dataGridViewCell.Value = comboBox.SelectedItem; //update the cell with new value.
            
        }


        /// <summary>
        /// Control management of dataGridView. handle copy/paste and delete event.
        /// </summary>
        private void hexGridKeyDown(object sender, KeyEventArgs e)
        {
            
            // Handles copy (Ctrl+C or Ctrl+Insert), paste (Ctrl+V or Shift+Insert) and clearing
            // (Delete or Backspace) for every code grid. Editable grids paste tab- and
            // line-separated text cell by cell. Other grids paste one whole part into the current
            // row after length checks.
            DataGridView dataGridView = (DataGridView)sender;

            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    // Editable grids put the DataGridView object itself on the clipboard under a
                    // custom format name. The other grids copy the content of the selected cells.
                    if (mNewSerial.UsesHumanEditableCodes)
                    {
                        Clipboard.SetData("System.Windows.Forms.DataGridView", dataGridView);
                    }
                    else
                    {
                        Clipboard.SetDataObject(dataGridView.GetClipboardContent());
                    }
                }
            }

            if ((e.Control && (e.KeyCode == Keys.V))
                || (e.Shift && (e.KeyCode == Keys.Insert)))
            {
                // Get the text from clipboard
                string textClipboard = "";
                
                // With no text on the clipboard, the pasted string stays empty.
                if (Clipboard.ContainsText())
                {
                    textClipboard = Clipboard.GetText(TextDataFormat.Text);
                    if (textClipboard.Equals(""))
                    {
                        textClipboard= Clipboard.GetText(TextDataFormat.Text);
                    }

                }

                if (mNewSerial.UsesHumanEditableCodes)
                {
                    // Each clipboard line goes to one row and each tab-separated field to one
                    // column, starting at the top-left selected cell. Example: the line "0A", tab,
                    // "0B" followed by the line "0C", pasted with row 3 and column 2 top-left,
                    // writes 0A and 0B into row 3 and 0C into row 4.
                    string[] parsedHexLines = textClipboard.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // Retreive the top left selected cell
                    int rowselected = -1;
                    int columnselected = -1;
                    foreach (DataGridViewCell mycell in dataGridView.SelectedCells)
                    {
                        if (mycell.RowIndex < rowselected || rowselected == -1)
                        {
                            rowselected = mycell.RowIndex;
                        }
                        if (mycell.ColumnIndex < columnselected || columnselected == -1)
                        {
                            columnselected = mycell.ColumnIndex;
                        }
                    }

                    for (int lineCounter = 0; lineCounter < parsedHexLines.Length; lineCounter++)
                    {
                        DataGridViewCell changedCell = null;
                        string[] splitHexCode = parsedHexLines[lineCounter].Split('\t');
                        try
                        {
                            // Wait rows and column 0 are never written, and cells past the grid
                            // throw and are skipped. Only the last written cell of a line is
                            // committed; this is enough because CommitHexCodesToMemory reads the
                            // whole row.
                            if (!dataGridView.Rows[rowselected + lineCounter].Cells[1].Tag.ToString().Equals(ProtocolDirection.WAIT))
                            {
                                for (int codePartByte = 0; codePartByte < splitHexCode.Length; codePartByte++)
                                {
                                    try
                                    {
                                        DataGridViewCell item = dataGridView.Rows[rowselected + lineCounter].Cells[columnselected + codePartByte];
                                        if (item!=null && item.ColumnIndex != 0) //Don't want to paste in the 0th column
                                        {
                                            item.Value = splitHexCode[codePartByte];
                                            changedCell = item;
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }

                            if (changedCell != null)
                                CommitHexCodesToMemory(changedCell);
                        }
                        catch (Exception) { }

                    }

                    return; //Paste operation completed
                }

                // Non-editable grids: the paste replaces the current row's part, after the user
                // confirms when the part already holds bytes.
                DataGridViewRow currentRow = GetCurrentRow();
                if (currentRow == null)
                    return;

                SerialCode code = (SerialCode)currentRow.Tag;
                int length = code.GetLengthForSerialCodePart((int)currentRow.HeaderCell.Tag);
                if (code != null && length > 0)
                {
                    if (TTMessageBox.Show(this, rm.GetString("lblOverwriteQst"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                        
                    IRTableChanged = true;
                }

                List<byte> byteList = new List<byte>(); // Will hold all HexValues

                if (textClipboard.StartsWith(DataGridClipboard.ClipboardCodeCell.COPYCLIPBOARDDATAPREFIX))
                {
                    // The prefix that ClipboardCodeCell copies is removed.
                    textClipboard = textClipboard.Substring(DataGridClipboard.ClipboardCodeCell.COPYCLIPBOARDDATAPREFIX.Length);
                    
                    // After the prefix the data is decimal byte values separated by ','. Empty
                    // entries, such as a trailing ',', are skipped.
                    foreach (string numberAsString in textClipboard.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        byteList.Add(byte.Parse(numberAsString));
                    }
                    
                }
                else
                {
                    try
                    {
                        // Any other text is parsed as hex by the code itself. An
                        // InvalidClipBoardDataException shows its message and leaves byteList
                        // empty, so the length check below then rejects the paste with a second
                        // message.
                        byteList = code.GetIRCodeFromHexString(textClipboard);
                    }
                    catch(InvalidClipBoardDataException InvCD)
                    {
                        TTMessageBox.Show(InvCD.Message);
                    }
                    catch (Exception) { }
                }
                
                if (mNewSerial.SerialOutputType == SerialOutputType.IR_TDS14042)
                { //The flasher has a protocol limit.
                    // Flasher outputs accept at most 253 bytes
                    // per code part. Longer pastes are refused before anything is stored.
                    if (byteList.Count > 253)
                    {
                        MessageBox.Show(this, rm.GetString("max253CharactersAllowed"));
                        return;
                    }
                }

                // Fewer than 8 bytes, or 255 in any of the first 8 positions, is refused with the
                // same message, and nothing is stored.
                if (byteList.Count < 8)
                {
                    MessageBox.Show(this, rm.GetString("fullLengthMandatory"));
                    return;
                }
                
                if (byteList[0] == 255 || byteList[1] == 255 || byteList[2] == 255 || byteList[3] == 255 || byteList[4] == 255 || byteList[5] == 255 || byteList[6] == 255 || byteList[7] == 255)
                {
                    MessageBox.Show(this, rm.GetString("fullLengthMandatory"));
                    return;
                }

                // Reached only for non-editable grids, since editable grids returned above. The
                // part is stored from the pasted bytes, and then the time column and the preview
                // follow it.
                if (!mNewSerial.UsesHumanEditableCodes)
                {
                    code.SetCodeBytesForSerialCodePartFromCopy((int)currentRow.HeaderCell.Tag, byteList.ToArray());

                    if (code != null)
                        currentRow.Cells[2].Value = ("" + code.GetTimeForSerialCodePart((int)currentRow.HeaderCell.Tag) + "ms" );

                    ucIRCodePreview.SetIRCodePart(code.GetCodeForNr((int)currentRow.HeaderCell.Tag));
                }
                
                // A paste counts as a recording: all tester buttons are enabled and the same alert
                // as after recording is shown.
                ShowTestControls(true, true, true);
                MessageBox.Show(this, rm.GetString("RecordAlert"));
                IRTableChanged = true; 
                return;
            }

            // Clears every selected cell outside wait rows and commits each one. In a hex grid
            // this drops the part's bytes from that column on, because CommitHexCodesToMemory
            // stops at the first empty cell.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                 foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                 {
                        if (cell.DataGridView.Rows[cell.RowIndex].Cells[1].Tag.Equals(ProtocolDirection.WAIT))
                        {
                            continue; //Skip wait code row.
                        }
                            
                        cell.Value = "";
                    CommitHexCodesToMemory(cell);
                 }
            }
        }

        /// <summary>
        /// Ignores data errors in cells.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
                                    
        }


        /// <summary>
        /// A click in the button column (column 0) opens the same context menu as a right click on
        /// the row header.
        /// </summary>
        private void OnCellClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //Ignore clicks outside the button column
            if (e.ColumnIndex != 0)
                return;

            
            OnRowHeaderCellClick(sender, e);
        }

        /// <summary>
        /// Row header clicks open the context menu only for the right mouse button.
        /// </summary>
        private void OnRowHeaderCellRightClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            OnRowHeaderCellClick(sender, e);
        }

        private void SetButtonCellAppearance(object sender, DataGridViewCellPaintingEventArgs e)
    	    {
            // Paints the button column itself. The background and border are drawn, then one image
            // chosen by the row's part number, and Handled stops the default button drawing.
            if (e.ColumnIndex != 0 || e.RowIndex < 0) return;

            e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);

            DataGridView theDG = sender as DataGridView; 
            SerialCode serialCode = (SerialCode)theDG.Rows[e.RowIndex].Tag;

            (theDG[0, e.RowIndex] as DataGridViewButtonCell).FlatStyle = FlatStyle.Standard;

            Image btnPicture;
            int width = 0;

            int rowCodepartNumber = (int)theDG.Rows[e.RowIndex].HeaderCell.Tag;
            // Part 1 shows the "more parts" image when the code has several parts or the row has
            // no code; otherwise it shows the pushable image, offset by 2 pixels. Part 10 always
            // shows the menu image. Other parts show the "less parts" image while later parts
            // exist and the menu image on the last part. Example: a code with 3 parts paints its
            // rows as more, less, menu.
            if (rowCodepartNumber == 1)
            {
                if (serialCode == null || serialCode.GetCodePartCount() > 1) //there are more codeparts, the button reflects that its more of a thing, showing all codeparts
                {
                    btnPicture = (Image)this.pictureResources.GetObject("moreCodePartsTransparent");
                }
                else // There is only one code, give the normal pushable button look
                {
                    btnPicture = (Image)this.pictureResources.GetObject("pushForUpCode");
                    width = 2;
                }
            }
            else if (rowCodepartNumber == 10)
            {
                btnPicture = (Image)this.pictureResources.GetObject("pushForMenuCode");
            }
            else
            {
                if (serialCode.GetCodePartCount() > rowCodepartNumber)
                {
                    btnPicture = (Image)this.pictureResources.GetObject("lessCodePartsTransparent");
                }
                else
                {
                    btnPicture = (Image)this.pictureResources.GetObject("pushForMenuCode");
                }
            }

            e.Graphics.DrawImage(btnPicture, e.CellBounds.Left + width, e.CellBounds.Top + width);
                e.Handled = true;

    	    }

        #region Context Menus Handlers

        /// <summary>
        /// Removes the clicked part of a code that has several: the parts below it are copied up
        /// one row.
        /// </summary>
        private void CopyCodesToPreviousRow(object sender, EventArgs e)
        {
            // Acts on dgvRowToCopyFrom, which was set when the menu was opened.
            DeleteCodePart(dgvRowToCopyFrom);
        }

        private void OnAddWaitAboveClicked(object sender, EventArgs e)
        {
            AddWaitCodePart(true);
        }

        private void OnAddWaitBelowClicked(object sender, EventArgs e)
        {
            AddWaitCodePart(false);
        }

        private void OnAddCodePartAboveClicked(object sender, EventArgs e)
        {
            AddCodePart(true);
        }

        private void OnAddCodePartBelowClicked(object sender, EventArgs e)
        {
            AddCodePart(false);
        }
        #endregion

        /// <summary>
        /// Both add helpers go through AddCodePartAtSelectedRow: an output part starts with no
        /// bytes, and a wait part starts with the fixed two bytes given below.
        /// </summary>
        private void AddCodePart(bool above)
        {
            AddCodePartAtSelectedRow(above, ProtocolDirection.OUTPUT, null);
        }

        private void AddWaitCodePart(bool above)
        {
            AddCodePartAtSelectedRow(above, ProtocolDirection.WAIT, new byte[] {180, 2});
        }

        /// <summary>
        /// Adds a codepart above or below the row on which the context menu was opened.
        /// </summary>
        private void AddCodePartAtSelectedRow(bool above, string direction, byte[] codeBytes)
        {
            DataGridView parentDGWView = dgvRowToCopyFrom.DataGridView;
            SerialCode serialCode = (SerialCode)dgvRowToCopyFrom.Tag;
            int selectedCodepart = (int)dgvRowToCopyFrom.HeaderCell.Tag;
            int finalRowIndex = dgvRowToCopyFrom.Index;
            // Below inserts after the row, so both the part number and the row index to select
            // grow by one. Example: with the menu on part 2 at row 7, below adds part 3 and
            // selects row 8, while above adds part 2 and selects row 7.
            if (!above)
            {
                selectedCodepart ++;
                finalRowIndex ++;
            }

            serialCode.AddSerialCodePart(mNewSerial.SerialOutputType, direction, selectedCodepart, codeBytes, true);

            API_RefreshDataGrid(parentDGWView, serialCode, finalRowIndex);
        }

        /// <summary>
        /// Builds the row context menu, only for types that support coupled codes. The add submenus
        /// appear while the code's last part number is below 10, and copy-up appears only when the
        /// code has more than one part. An empty menu is not shown.
        /// </summary>
        private void OnRowHeaderCellClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!mNewSerial.SupportsCoupledCodes())
                return;

            DataGridView clickedDataGridView = (DataGridView)sender;
            dgvRowToCopyFrom = clickedDataGridView.Rows[e.RowIndex];

            ContextMenu contextMenu = new ContextMenu();

            int rowCodePart = (int)clickedDataGridView.Rows[e.RowIndex].HeaderCell.Tag;
            //Find the last codepart of the code beneath
            int nextRowCodePart = rowCodePart;
            int counter = e.RowIndex + 1;
            while ((counter < clickedDataGridView.Rows.Count) && ((int)clickedDataGridView.Rows[counter].HeaderCell.Tag > 1))
            {
                nextRowCodePart = (int) clickedDataGridView.Rows[counter].HeaderCell.Tag;
                counter++;
            }

            if (nextRowCodePart < 10)
            {
                MenuItem addCodePartMenuItem = new MenuItem(rm.GetString("lblAddItems"));
                MenuItem addCodePartBelow = new MenuItem(rm.GetString("lblAddItemsBelow"));
                addCodePartBelow.Click += OnAddCodePartBelowClicked;
                MenuItem addCodePartAbove = new MenuItem(rm.GetString("lblAddItemsAbove"));
                addCodePartAbove.Click += OnAddCodePartAboveClicked;

                MenuItem addWaitMenuItem = new MenuItem(rm.GetString("lblAddOptions"));
                MenuItem addWaitBelow = new MenuItem(rm.GetString("lblAddItemsBelow"));
                addWaitBelow.Click += OnAddWaitBelowClicked;
                MenuItem addWaitAbove = new MenuItem(rm.GetString("lblAddItemsAbove"));
                addWaitAbove.Click += OnAddWaitAboveClicked;

                addCodePartMenuItem.MenuItems.Add(addCodePartBelow);
                addCodePartMenuItem.MenuItems.Add(addCodePartAbove);
                addWaitMenuItem.MenuItems.Add(addWaitBelow);
                addWaitMenuItem.MenuItems.Add(addWaitAbove);

                contextMenu.MenuItems.Add(addCodePartMenuItem);
                contextMenu.MenuItems.Add(addWaitMenuItem);
            }

            int codePartBelow = -1;
            if (clickedDataGridView.Rows.Count - 1 > e.RowIndex) //As long as we are not the last, there is a code below
                codePartBelow = (int) clickedDataGridView.Rows[e.RowIndex + 1].HeaderCell.Tag;

            int codePartAbove = -1;
            if (e.RowIndex > 0) //We are not the first in the list, there must be a code above.
                codePartAbove = (int) clickedDataGridView.Rows[e.RowIndex - 1].HeaderCell.Tag;

            // Copy-up (removing the part) is offered only when a neighbouring row is the adjacent
            // code part of the same code, that is, its part number is one lower above or one
            // higher below: the code has more than one part.
            if ((rowCodePart - 1 == codePartAbove) || (rowCodePart + 1 == codePartBelow))
            {
                if (contextMenu.MenuItems.Count > 0)
                    contextMenu.MenuItems.Add(new MenuItem("-"));

                MenuItem copyPreviousCodeItem = new MenuItem(rm.GetString("copyUpCodeHelpText"));
                copyPreviousCodeItem.Click += CopyCodesToPreviousRow;
                contextMenu.MenuItems.Add(copyPreviousCodeItem);
            }

            if (contextMenu.MenuItems.Count > 0)
            {
                //if clicked on the row header show on mouse
                if (e.ColumnIndex == -1)
                {
                    contextMenu.Show(clickedDataGridView,
                                     new Point(
                                         e.X,
                                         e.Y + clickedDataGridView.Rows[0].Height*
                                         (e.RowIndex - clickedDataGridView.FirstDisplayedScrollingRowIndex) +
                                         clickedDataGridView.ColumnHeadersHeight));
                }
                else
                {
                    contextMenu.Show(clickedDataGridView,
                                     new Point(
                                         clickedDataGridView.Rows[e.RowIndex].HeaderCell.Size.Width + e.X,
                                         e.Y + clickedDataGridView.Rows[0].Height*
                                         (e.RowIndex - clickedDataGridView.FirstDisplayedScrollingRowIndex) +
                                         clickedDataGridView.ColumnHeadersHeight));
                }
            }
        }
        #endregion
        
        #region Hex Item (Codepart) Deletion and Add

        /// <summary>
        /// Deletes the row's part from its code and rebuilds that grid. For parts above 1 the row
        /// above is selected afterwards. For part 1 the same index is selected, which then holds
        /// the next part or the next code. A code left with no parts gets a fresh empty part 1
        /// during the rebuild through NoDifferentCodesPossible, so the index stays inside the grid.
        /// </summary>
        private void DeleteCodePart(DataGridViewRow currentRow)
        {
            if (currentRow == null)
                return;

            IRTableChanged = true;
            DataGridView parentDGWView = currentRow.DataGridView;
            int selectedCodepart = (int)currentRow.HeaderCell.Tag;
            int finalRowIndex = currentRow.Index;
            if (selectedCodepart > 1)
                finalRowIndex--;

            SerialCode serialCode = (SerialCode)currentRow.Tag;

            serialCode.DeleteCodePart(selectedCodepart);

            API_RefreshDataGrid(parentDGWView, serialCode, finalRowIndex);
        }


        /// <summary>
        /// Re renders the gui for a certain code. To be called after adding /deleting codeparts.
        /// </summary>
        /// <param name="parentDataGrid"></param>
        /// <param name="serialCode"></param>
        /// <param name="rowindex"></param>
        private void API_RefreshDataGrid(DataGridView parentDataGrid, SerialCode serialCode, int rowindex)
        {
            // Saves the scroll position, then rebuilds the grid from every collection whose index
            // equals the code's zone source number and whose first description has the code's
            // device type. It then selects the given row and restores the scroll position.
            // rowindex must lie inside the rebuilt grid.
            int currentRow = parentDataGrid.FirstDisplayedScrollingRowIndex;

            foreach (CodeCollection codeCollection in mNewSerial.GetCodeCollectionList())
            {
                if (codeCollection.Index == serialCode.mZoneSourceNr && serialCode.mDevType == codeCollection.CodeDescriptions[0].DeviceType)
                {
                    GenerateOneCodeViewTable(parentDataGrid, codeCollection);
                }
            }

            parentDataGrid.ClearSelection();
            parentDataGrid.Rows[rowindex].Selected = true;
            parentDataGrid.FirstDisplayedScrollingRowIndex = currentRow;
        }

        #endregion
        /// <summary>
        /// Each row gets its own style object so that GenerateOneCodeViewTable can shade codes
        /// alternately.
        /// </summary>
        private DataGridViewRow ConstructRow(DataGridView dv, Color backGround)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dv);

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.BackColor = backGround;
            row.DefaultCellStyle = cellStyle;
            return row;
        }

        /// <summary>
        /// Adds one row per part of the named code; only the first row shows the code name in its
        /// header. Codes not found, or without parts, go through NoDifferentCodesPossible. An
        /// exception stops the rows for this code only.
        /// </summary>
        private void AddNewCodeListRow(string codeName, DataGridView hexDataGridView, int nCurrentCodeHolder, Color backGround, string deviceType)
        {
            try
            {
                //get sctype object
                SerialCode serialCode = mNewSerial.GetSerialCode(codeName, nCurrentCodeHolder, false);
                //if the length is an empty code
                if (serialCode != null && serialCode.GetCodePartCount() > 0)
                {
                    //add a row for each codepart
                    for (int i = 1; i <= serialCode.GetCodePartCount(); i++)
                    {
                        DataGridViewRow toBeAdded = ConstructRow(hexDataGridView, backGround);

                        toBeAdded.HeaderCell.Tag = i;  //the codepartID!

                        if (i == 1)
                        {
                            toBeAdded.HeaderCell.Value = codeName;
                        }

                        toBeAdded.Tag = serialCode;

                        toBeAdded.Cells[1].Value = serialCode.DispName;
                        toBeAdded.Cells[1].Tag = serialCode.GetDirectionForSerialCodePart(i);

                        SerialCodePart codepart = serialCode.GetCodeForNr(i);
                        // Wait parts get the wait combo box. Editable hex parts show each byte in
                        // its own column from column 2 as two upper-case hex digits, so 10 becomes
                        // "0A". Editable ASCII parts show the decoded text in column 2. Other
                        // grids show the part's time in milliseconds, or the no-data text.
                        if (codepart.mDirection.Equals(ProtocolDirection.WAIT))
                        {
                            SingleCodeWaiting(toBeAdded, codepart.GetWaitByte());
                        }
                        else if (mNewSerial.UsesHumanEditableCodes)
                        {
                             if (mNewSerial.IsHexProtocol)
                             {
                                 byte[] codePartData = serialCode.GetBytesForSerialCodePart(i);
                                 if (codePartData != null)
                                     for (int j = 0; j < codePartData.Length; j++)
                                         toBeAdded.Cells[j + 2].Value = codePartData[j].ToString("X2");                                 
                             }
                             else
                             {
                                string value = "";
                                if (serialCode.GetLengthForSerialCodePart(i) > 0)
                                {
                                    byte[] codePartData = serialCode.GetBytesForSerialCodePart(i);
                                    value = System.Text.Encoding.ASCII.GetString(codePartData);
                                    toBeAdded.Cells[2].Value = value;
                                }
                             }
                        }
                        else
                        {
                            int timing = serialCode.GetTimeForSerialCodePart(i);
                            if (timing > 0)
                                toBeAdded.Cells[2].Value = "" + timing + "ms";
                            else
                                toBeAdded.Cells[2].Value = rm.GetString("lblNoData");
                        }

                        toBeAdded.Cells[1].ReadOnly = IsCopyButtonCellCheck(serialCode, i);
                        hexDataGridView.Rows.Add(toBeAdded);
                    }
                }
                else
                {
                    NoDifferentCodesPossible(hexDataGridView, serialCode, codeName, backGround, deviceType, nCurrentCodeHolder.ToString());
                }
            }
            catch (Exception) { }
    
        }

        /// <summary>
        /// Description cells are locked for non-wait parts of generic audio source codes whose zone
        /// source number is not 1. Wait parts and all other codes stay editable.
        /// </summary>
        private bool IsCopyButtonCellCheck(SerialCode code, int codePart)
        {
            if (code.GetDirectionForSerialCodePart(codePart).Equals (ProtocolDirection.WAIT))
            {
                return false;
            }

            if (code.mDevType == DeviceTypeNames.GenericAudioSource && code.mZoneSourceNr != 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears and refills the grid from one collection, with layout suspended. The background
        /// alternates per code, not per row, so all parts of a code share one shade.
        /// </summary>
        private void GenerateOneCodeViewTable(DataGridView hexDataGridView, CodeCollection myCodeCollection)
        {
            hexDataGridView.SuspendLayout();
            hexDataGridView.Rows.Clear();

            Color backGround = SystemColors.Control;
            foreach (CodeDescription codeDescription in myCodeCollection.CodeDescriptions)
            {
                AddNewCodeListRow(codeDescription.Name, hexDataGridView, myCodeCollection.Index, backGround, codeDescription.DeviceType);
                backGround = backGround == SystemColors.Control ? SystemColors.Window : SystemColors.Control;
            }

            hexDataGridView.ResumeLayout();
        }

        /// <summary>
        /// Turns a row into a wait row. The byte cells from column 2 on become read-only, and the
        /// description cell is replaced by a combo box showing the wait choice, tagged WAIT so that
        /// the other handlers skip the row.
        /// </summary>
        private void SingleCodeWaiting(DataGridViewRow row, int waitTime)
        {
            DataGridViewComboBoxCell direction;
            for (int i = 2; i < row.Cells.Count; i++)
            {
                row.Cells[i].ReadOnly = true;
            }
            direction = GetComboBoxForwait(waitTime);
            row.Cells[1] = direction;
            row.Cells[1].Tag = ProtocolDirection.WAIT;
        }

        /// <summary>
        /// Adds a row for a code that has no code parts yet.
        /// </summary>
        private void NoDifferentCodesPossible(DataGridView hexDataGridView, SerialCode code, string dispName, Color backGround, string deviceType, string trackingNumber)
        {
            // Non-editable grids show the no-data text. A code not yet in the type is added with
            // the given name, device type and collection index as text. Either way it gets an
            // empty output part 1, so the row has a part to edit or record; a later save or close
            // removes such empty parts and codes again.
            DataGridViewRow row = ConstructRow(hexDataGridView, backGround);
            if(!mNewSerial.UsesHumanEditableCodes)
                row.Cells[2].Value = rm.GetString("lblNoData");

            if (code != null) //If we can find the existing code save the object and show the disp name
                row.Cells[1].Value = code.DispName;
            else
                code = mNewSerial.AddSerialCode(dispName, deviceType, trackingNumber);

            code.AddSerialCodePart(mNewSerial.SerialOutputType, ProtocolDirection.OUTPUT, 1, null, true);

            row.Tag = code;
            row.Cells[1].Tag = ProtocolDirection.OUTPUT;
            row.HeaderCell.Tag = 1;
            row.HeaderCell.Value = dispName;

            row.Cells[1].ReadOnly = IsCopyButtonCellCheck(code, 1);
            hexDataGridView.Rows.Add(row);
        }

        /// <summary>
        /// Stores the edited cell values of a row in the serial code.
        /// </summary>
        private void CommitHexCodesToMemory(DataGridViewCell cell)
        {
            // Writes a row back to its code, leaving wait rows alone. In editable hex grids the
            // edited cell is first cut down to text that parses as hex, then the bytes are read
            // from column 2 up to the first empty cell; in editable ASCII grids column 2 is
            // encoded as ASCII. An edit in column 1 renames the code, and a code whose name starts
            // with SerialCode.spontaneousString gets the default name while it has none.
            // Exceptions are swallowed, leaving whatever was stored before the failure.
            try
            {
                //Set changed item to true
                IRTableChanged = true;
                //array that will hold code bytes
                List<byte> byteCodeArray = new List<byte>();
                //get selected row from datagridview
                DataGridViewRow dgvwr = cell.DataGridView.Rows[cell.RowIndex];
                //get sctype object
                SerialCode serialCode = (SerialCode)dgvwr.Tag;

                //if row is a wait code don't save anything
                if (dgvwr.Cells[1].Tag.ToString().Equals(ProtocolDirection.WAIT))
                {
                    return;
                }

                //Is it hex or ascii?
                if (mNewSerial.UsesHumanEditableCodes)
                {
                    if (mNewSerial.IsHexProtocol)
                    {
                        //filter the modified cell value to valid hexadecimal characters.
                        if (cell.ColumnIndex > 1 && cell.EditedFormattedValue != null)
                        {
                            string test = cell.EditedFormattedValue.ToString();
                            string numericFilteredString = new string(test.ToCharArray());
                            bool theEnd = false;
                            // Drops the last character until the text parses as hex or is empty.
                            // Example: "4G" fails and "4" parses, while "G1" shrinks to "G" and
                            // then to "". With two-character columns, typed input needs at most
                            // two steps.
                            while (!theEnd && numericFilteredString.Length > 0)
                            {
                                try
                                {
                                    int.Parse(numericFilteredString, NumberStyles.HexNumber);
                                    theEnd = true;
                                }
                                catch (Exception)
                                {
                                    theEnd = false;

                                    numericFilteredString = numericFilteredString.Substring(0, numericFilteredString.Length - 1);
                                }
                            }

                            if (!numericFilteredString.Equals(test))
                            {
                                // refreshingData suppresses the dirty and end-edit handlers while
                                // the filtered text is put back. The edit is then ended and
                                // reopened so the cell shows the new text.
                                refreshingData = true;
                                cell.Value = numericFilteredString;
                                cell.DataGridView.RefreshEdit();
                                cell.DataGridView.EndEdit();
                                cell.DataGridView.BeginEdit(false);
                                refreshingData = false;
                            }
                        }

                        // Example: cells 2 to 4 holding "A1", "0" and "" give the bytes {0xA1,
                        // 0x00}. Anything after the first empty cell is ignored.
                        for (int i = 2; i < dgvwr.Cells.Count; i++) //Foreach byte of the code part
                        {
                            if (dgvwr.Cells[i].EditedFormattedValue == null || dgvwr.Cells[i].EditedFormattedValue.ToString().Equals(""))
                                break;

                            byteCodeArray.Add((byte)int.Parse(dgvwr.Cells[i].EditedFormattedValue.ToString(), NumberStyles.HexNumber));
                        }
                    }
                    else //ascii mode
                    {
                        try
                        {
                            byte[] data = null;
                            if (dgvwr.Cells[2].EditedFormattedValue != null)
                            {
                                data = System.Text.Encoding.ASCII.GetBytes(dgvwr.Cells[2].EditedFormattedValue.ToString());

                                for (int i = 0; i < data.Length; i++)
                                {
                                    byteCodeArray.Add(data[i]);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    int codePart = (int)dgvwr.HeaderCell.Tag;
                    serialCode.SetCodeBytesForSerialCodePart(codePart, byteCodeArray.ToArray());   
                }

                //If it is the label text column we check for a name change first
                if (cell.ColumnIndex == 1)
                {
                    string newTextInsteadOfDescriptiveName = dgvwr.Cells[1].EditedFormattedValue.ToString();

                    UpdateSerialTypeAndRefreshAllCodeViews(serialCode, newTextInsteadOfDescriptiveName);
                }
                else if (serialCode.mName.StartsWith(SerialCode.spontaneousString))
                {//a new code with no description
                    if(serialCode.DispName == "" || dgvwr.Cells[1].Value == null || dgvwr.Cells[1].Value.ToString() == "")
                        UpdateSerialTypeAndRefreshAllCodeViews(serialCode, mNewSerial.GetDefaultDisplayNameForCode(serialCode));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SetDisplayNameForCode reports whether the name changed. Only then is every row of every
        /// tab relabelled, showing the code's name on parts with bytes and clearing it on empty
        /// parts; wait rows keep their combo box.
        /// </summary>
        private void UpdateSerialTypeAndRefreshAllCodeViews(SerialCode sc, string description)
        {
            //Set a new name for the code, during which it will find if a name change has occurred, if not exit.
            if (mNewSerial.SetDisplayNameForCode(sc, description))
            {
                //Name change occurred, refresh all renderings
                foreach (TabPage tb in dgwCodes.TabPages)
                {
                    // Each tab built by AddTabPage holds its grid as its only control.
                    DataGridView myDGV = (DataGridView)tb.Controls[0];

                    foreach (DataGridViewRow curView in myDGV.Rows)
                    {
                        try
                        {
                            if (curView.Tag != null)
                            {
                                SerialCode myCode = (SerialCode) curView.Tag;
                                int codePartNr = ((int)curView.HeaderCell.Tag);
                                SerialCodePart cp = myCode.GetCodeForNr(codePartNr);

                                if (cp != null && !cp.IsWaitCode)
                                {
                                    if (cp.GetCodeBytes() != null && cp.GetCodeBytes().Length != 0)
                                    {
                                        curView.Cells[1].Value = myCode.DispName;
                                    }
                                    else
                                    {
                                        curView.Cells[1].Value = "";
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
        }
        
        /// <summary>
        /// Generates the tab views that will show all codes.
        /// </summary>
        private void GenerateCodeListTable()
        {
            // Clears all tabs, including the two placed by the designer, and adds one tab and grid
            // per code collection in list order. EnterCodesByBatchRecording relies on that order.
            dgwCodes.TabPages.Clear();

            //Get all pages
            List<CodeCollection> codePages = mNewSerial.GetCodeCollectionList();
            foreach (CodeCollection codeViewer in codePages)
            {
                DataGridView hexDataGridView = AddTabPage(codeViewer);
                GenerateOneCodeViewTable(hexDataGridView, codeViewer);
            }
        }

        /// <summary>
        /// Will generate a new datagrid with title for a new tabpage and add it to the tabpage list.
        /// </summary>
        private DataGridView AddTabPage(CodeCollection codeViewer)
        {
            //--Create the datagrid and attach it to a tab--
            TabPage myTp = new TabPage(codeViewer.Name);
            myTp.Tag = "" + codeViewer.Index;
            dgwCodes.TabPages.Add(myTp);

            DataGridView myDGV = GenerateDataGrid();
            myTp.Controls.Add(myDGV);

            // Editable types get byte or text columns; other types get one read-only code column.
            if (mNewSerial.UsesHumanEditableCodes)
            {
                ConfigureDataGridAsColumnsForHexEditing(myDGV);
            }
            else
            {
                ConfigureDataGridAsRowsForFriendlyEditing(myDGV);
            }
            return myDGV;
        }

        /// <summary>
        /// Hex types get 145 two-character columns headed 1 to 145, so byte j of a part lives in
        /// column j + 2, after the button and description columns. ASCII types get one wide column,
        /// limited to 143 characters and headed with the protocol name.
        /// </summary>
        private void ConfigureDataGridAsColumnsForHexEditing(DataGridView myDGV)
        {
            myDGV.KeyDown += new KeyEventHandler(hexGridKeyDown);
            myDGV.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            if (mNewSerial.IsHexProtocol)
            {
                for (int i = 0; i < (145); i++)
                {
                    DataGridViewTextBoxColumn dgvtbcNew = new DataGridViewTextBoxColumn();
                    dgvtbcNew.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvtbcNew.FillWeight = 100;
                    dgvtbcNew.MaxInputLength = 2;
                    dgvtbcNew.Width = 30;
                    dgvtbcNew.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgvtbcNew.HeaderText = "" + (i + 1);
                    myDGV.Columns.Add(dgvtbcNew);
                }
            }
            else
            {
                DataGridViewTextBoxColumn dgvtbcNew = new DataGridViewTextBoxColumn();

                dgvtbcNew.FillWeight = 100;
                dgvtbcNew.MaxInputLength = 143;
                dgvtbcNew.Width = 2000;
                dgvtbcNew.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvtbcNew.HeaderText = mNewSerial.mProtocolAsString;

                myDGV.Columns.Add(dgvtbcNew);
            }
        }

        /// <summary>
        /// Friendly grids allow one selection at a time and show each part in one read-only code
        /// column, so bytes arrive only through recording or paste.
        /// </summary>
        private void ConfigureDataGridAsRowsForFriendlyEditing(DataGridView hexDataGridView)
        {
            hexDataGridView.KeyDown += new KeyEventHandler(hexGridKeyDown);
            hexDataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            hexDataGridView.MultiSelect = false;

            GridColumns.CodeTextColumn codeColumn = new GridColumns.CodeTextColumn();
            codeColumn.FillWeight = 100;
            codeColumn.ReadOnly = true;
            codeColumn.Width = 300;
            codeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            codeColumn.HeaderText = "Code";

            hexDataGridView.Columns.Add(codeColumn);
        }

        /// <summary>
        /// Creates a data grid with the button and description columns and attaches its events.
        /// </summary>
        private DataGridView GenerateDataGrid()
        {
            // Users cannot add, remove, reorder or resize rows or columns, so the positions stay
            // as the model builds them. Editing starts on a keystroke or F2.
            DataGridView myDGV = new DataGridView
                                     {
                                         Dock = DockStyle.Fill,
                                         ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                                         AllowUserToAddRows = false,
                                         AllowUserToDeleteRows = false,
                                         AllowUserToOrderColumns = false,
                                         AllowUserToResizeColumns = false,
                                         AllowUserToResizeRows = false,
                                         RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders,
                                         RowHeadersDefaultCellStyle = { WrapMode = DataGridViewTriState.False },
                                         EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
                                     };

            //Edits in the data view result in a change in the serialtype (datamodel).
            myDGV.CurrentCellDirtyStateChanged += ValueOnSelectDataChange;
            // Mono's grid tells no dirty state while a cell is typed in: the edit is committed
            // when it ends.
            myDGV.CellEndEdit += ValueOnEndEdit;

            //--Assign context menu for row header clicking--
            myDGV.RowHeaderMouseClick += OnRowHeaderCellRightClick;

            //--handle data error, eat error settings--
            myDGV.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            myDGV.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnComboBoxControlShowing);

            // SelectionChanged drives the tester buttons and the preview.
            myDGV.SelectionChanged += new EventHandler(DataGridCurrentCellChanging);

            myDGV.CellMouseClick += OnCellClick;
            myDGV.CellPainting += SetButtonCellAppearance;

            //--Define columns for input--
            DataGridViewButtonColumn dgvbtncNew = new DataGridViewButtonColumn
                                                      {
                                                          Width = 22,
                                                          SortMode = DataGridViewColumnSortMode.NotSortable,
                                                          FlatStyle = FlatStyle.Flat //A custom paint command will put a nice look on it.
                                                      };


            // Column 0 is the button column and column 1 the description; the handlers above index
            // cells by these positions.
            myDGV.Columns.Add(dgvbtncNew);


            DataGridViewTextBoxColumn dgvtbcNew = new DataGridViewTextBoxColumn
                                                      {
                                                          SortMode = DataGridViewColumnSortMode.NotSortable,
                                                          Width = 100,
                                                          HeaderText = rm.GetString("DescriptiveName")
                                                      };

            myDGV.Columns.Add(dgvtbcNew);
            return myDGV;
        }

        /// <summary>
        /// Builds the wait combo with five fixed lengths and a user-defined entry, and preselects
        /// the entry for the given wait byte.
        /// </summary>
        private DataGridViewComboBoxCell GetComboBoxForwait(int waitByte)
        {
            DataGridViewComboBoxCell comboBoxCell = new DataGridViewComboBoxCell();
            comboBoxCell.Items.Add("W1");
            comboBoxCell.Items.Add("W2");
            comboBoxCell.Items.Add("W3");
            comboBoxCell.Items.Add("W4");
            comboBoxCell.Items.Add("W5");
            comboBoxCell.Items.Add("USER DEFINED CODE");
            comboBoxCell.Value = comboBoxCell.Items[GetWaitIndexForWaitByte(waitByte)];
            return comboBoxCell;
        }

        /// <summary>
        /// Wait bytes 2, 4, 6, 8 and 10 map to W1 to W5, and any other byte maps to the
        /// user-defined entry. GetWaitByteForWaitIndex is the reverse and gives 20 for the
        /// user-defined entry, so 20 round-trips, while other unlisted bytes become 20 once the
        /// user picks that entry.
        /// </summary>
        private int GetWaitIndexForWaitByte(int waitByte)
        {
            switch (waitByte)
            {
                case 2:
                    return 0;
                case 4:
                    return 1;
                case 6:
                    return 2;
                case 8:
                    return 3;
                case 10:
                    return 4;
                default:
                    return 5;
            }
        }

        private byte GetWaitByteForWaitIndex(int waitIndex)
        {
            switch (waitIndex)
            {
                case 0:
                    return 2;
                case 1:
                    return 4;
                case 2:
                    return 6;
                case 3:
                    return 8;
                case 4:
                    return 10;
                default:
                    return 20;
            }
        }
        #endregion
        #region GETTERS && SETTERS

        /// <summary>
        /// Returns the grid of the selected code tab, or null when no tab is selected or the tab
        /// holds no grid.
        /// </summary>
        private DataGridView API_GetActiveTab()
        {
            try
            {
                TabPage currentTabPage = dgwCodes.SelectedTab;
                if (currentTabPage == null)
                    return null;

                return (DataGridView)currentTabPage.Controls[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        // retrieves information about current highlighted button
        private DataGridViewRow GetCurrentRow()
        {
            DataGridView parentDataGrid = API_GetActiveTab();
            if (parentDataGrid == null)
                return null;

            // With no whole row selected, the row of the first selected cell is used. The result
            // is null when nothing is selected.
            if (parentDataGrid.SelectedRows.Count == 0)
            {
                if (parentDataGrid.SelectedCells.Count == 0)
                    return null;

                return parentDataGrid.Rows[parentDataGrid.SelectedCells[0].RowIndex];
            }
            return parentDataGrid.SelectedRows[0];
        }

        /// <summary>
        /// Fetches the index of the homebutton of the current code.
        /// </summary>
        private int GetIndexOfSelectedRowFrom()
        {
            TabPage currentTabPage = dgwCodes.SelectedTab;
            if (currentTabPage == null)
                return -1;

            DataGridView parentDataGrid = (DataGridView)currentTabPage.Controls[0];

            // Counts the part-1 rows from the top through the selected row, minus one, giving the
            // code's position among codes. Example: rows with parts 1, 2, 1, 1, 2 and row 4
            // selected count rows 0, 2 and 3, returning 2.
            int selectedRowIndex = 0;
            if (parentDataGrid.SelectedRows.Count == 0)
            {
                if (parentDataGrid.SelectedCells.Count == 0)
                    return -1;

                selectedRowIndex = parentDataGrid.SelectedCells[0].RowIndex;
            }
            else
                selectedRowIndex = parentDataGrid.SelectedRows[0].Index;

            int returnValue = -1;
            for(int i = 0 ; i <= selectedRowIndex ; i++ )
                if(GetCodePartFromCurrentRow(i) == 1)
                    returnValue++;
            
            return returnValue;
        }

        /// <summary>
        /// Retreives the serialcode object from the current selected row by looking for the reference to it
        /// wich was stored in the tag of the row.
        /// </summary>
        private SerialCode GetSerialCodeFromSelectedRow()
        {
            try
            {
                DataGridViewRow currentSelectedRow = GetCurrentRow();
                if (currentSelectedRow == null || currentSelectedRow.Tag == null)
                    return null;
                
                return (SerialCode)currentSelectedRow.Tag;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Retreives the codepart number of the current selected row, which was stored in the tag of the row header.
        /// </summary>
        private int GetCodePartFromCurrentRow()
        {
            try
            {
                DataGridViewRow currentSelectedRow = GetCurrentRow();
                if (currentSelectedRow == null || currentSelectedRow.HeaderCell.Tag == null)
                    return 0;

                return (int)currentSelectedRow.HeaderCell.Tag;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The row-index overloads return null or 0 when the row is out of range, which ends the
        /// skip loop in batch recording.
        /// </summary>
        private SerialCode GetSerialCodeFromSelectedRow(int row)
        {
            try
            {
                return (SerialCode)API_GetActiveTab().Rows[row].Tag;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private int GetCodePartFromCurrentRow(int row)
        {
            try
            {
                return (int)API_GetActiveTab().Rows[row].HeaderCell.Tag;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion


        /// <summary>
        /// Receiving codes needs a SerialTypeAV: the cast throws for any other type. A change made
        /// in the receive dialog marks the table changed.
        /// </summary>
        private void OnReceiveCodesClicked(object sender, EventArgs e)
        {
            FrmReceiveCodes receive = new FrmReceiveCodes((SerialTypeAV)mNewSerial);
            receive.ShowDialog();

            if (receive.mCodesChanged)
                IRTableChanged = true;
        }

        /// <summary>
        /// The receive button is enabled exactly when the box is checked.
        /// </summary>
        private void OnAttemptToReceiveCodesChanged(object sender, EventArgs e)
        {
            if (chkAttemptToReceiveCodes.Checked)
                chkAttemptToReceiveCodes.Checked = true;
            else
                chkAttemptToReceiveCodes.Checked = false;

            btnReceiveCodes.Enabled = chkAttemptToReceiveCodes.Checked;
        }     

        /// <summary>
        /// Unsubscribes the chosen tester's communicator, and in every case the telnet display's
        /// communicator, which belongs to the same control when the carrier is IP.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (usrTest != null)
            {
                usrTest.Communicator.UnsubscribeFromPorts();
            }

            ucTelnetDisplayGeneral.Communicator.UnsubscribeFromPorts();
        }

        /// <summary>
        /// Clean resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

        #region Windows Form And Control Initialization Code
        /// <summary>
        /// Designer layout. The three settings tabs sit in grbDevice, the code tabs in FrmList, and
        /// a column of tester panels below them in thirdPanel rows 1 to 5 (serial, TDS14042, IR,
        /// telnet, preview); the constructor later hides or removes most of these. Closing,
        /// FormClosed, and the baud, protocol radio, comments and receive handlers are wired here,
        /// and the texts come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRecord));
			SerialTesting.RS232Tester rs232Tester = new SerialTesting.RS232Tester();
			this.LblBrand = new System.Windows.Forms.Label();
			this.LblType = new System.Windows.Forms.Label();
			this.grbDevice = new System.Windows.Forms.GroupBox();
			this.hexAndRecordTabs = new System.Windows.Forms.TabControl();
			this.recordConfigTab = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.txtComments = new be.cyladex.belvevik.albenor.albenor.userControls.CommentTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Notes = new System.Windows.Forms.Label();
			this.pnlHexTests = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.txtNrCodes = new System.Windows.Forms.TextBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panelBrand = new System.Windows.Forms.Panel();
			this.txtDeviceID = new System.Windows.Forms.TextBox();
			this.panelFirst = new System.Windows.Forms.Panel();
			this.panelSerialType = new System.Windows.Forms.Panel();
			this.serialPropertiesBox = new be.cyladex.belvevik.albenor.albenor.userControls.SerialTypePropertiesTextBox();
			this.panelType2 = new System.Windows.Forms.Panel();
			this.modelTxt = new System.Windows.Forms.TextBox();
			this.asciiAndBrandTab = new System.Windows.Forms.TabPage();
			this.panel1st = new System.Windows.Forms.Panel();
			this.radioButtonHexProtocol = new System.Windows.Forms.RadioButton();
			this.radioButtonAsciiProtocol = new System.Windows.Forms.RadioButton();
			this.displaysTab = new System.Windows.Forms.TabPage();
			this.cmbSerialBaud = new System.Windows.Forms.ComboBox();
			this.lblSerialBaud = new System.Windows.Forms.Label();
			this.ipPortTxt = new System.Windows.Forms.TextBox();
			this.ipPortLbl = new System.Windows.Forms.Label();
			this.chkAttemptToReceiveCodes = new System.Windows.Forms.CheckBox();
			this.btnReceiveCodes = new System.Windows.Forms.Button();
			this.chkAddLineFeedAfterCodes = new System.Windows.Forms.CheckBox();
			this.chkAddCarriageReturnAfterCodes = new System.Windows.Forms.CheckBox();
			this.radioButtonOwnProtocol = new System.Windows.Forms.RadioButton();
			this.radioButtonHexicomProtocol = new System.Windows.Forms.RadioButton();
			this.FrmList = new System.Windows.Forms.GroupBox();
			this.panel2nd = new System.Windows.Forms.Panel();
			this.dgwCodes = new System.Windows.Forms.TabControl();
			this.tbPgCodeList = new System.Windows.Forms.TabPage();
			this.tbPgHexView = new System.Windows.Forms.TabPage();
			this.hexDataGridView = new System.Windows.Forms.DataGridView();
			this.colButton = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCodePart = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colWaitTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colHeaderCode = new System.Windows.Forms.ColumnHeader();
			this.colHeaderDisplayName = new System.Windows.Forms.ColumnHeader();
			this.panelStuff = new System.Windows.Forms.Panel();
			this.thirdPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panelSerialStuff = new System.Windows.Forms.Panel();
			this.ucTestRS232General = new be.cyladex.belvevik.albenor.albenor.userControls.ucTestRS232();
			this.ucTelnetDisplayGeneral = new be.cyladex.belvevik.albenor.albenor.userControls.ucTelnetDisplay();
			this.ucTestIRGeneral = new be.cyladex.belvevik.albenor.albenor.userControls.ucTestIR();
			this.ucTestTDS14042General = new be.cyladex.belvevik.albenor.albenor.userControls.ucTestTDS14042();
			this.ucIRCodePreview = new be.cyladex.belvevik.albenor.albenor.userControls.ucIRCodePreview();
			this.toolTipButtons = new System.Windows.Forms.ToolTip(this.components);
			this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
			this.Column71 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column72 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column73 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.grbDevice.SuspendLayout();
			this.hexAndRecordTabs.SuspendLayout();
			this.recordConfigTab.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlHexTests.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panelBrand.SuspendLayout();
			this.panelFirst.SuspendLayout();
			this.panelSerialType.SuspendLayout();
			this.panelType2.SuspendLayout();
			this.asciiAndBrandTab.SuspendLayout();
			this.panel1st.SuspendLayout();
			this.displaysTab.SuspendLayout();
			this.FrmList.SuspendLayout();
			this.panel2nd.SuspendLayout();
			this.dgwCodes.SuspendLayout();
			this.tbPgHexView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hexDataGridView)).BeginInit();
			this.panelStuff.SuspendLayout();
			this.thirdPanel.SuspendLayout();
			this.panelSerialStuff.SuspendLayout();
			this.SuspendLayout();
			// 
			// LblBrand
			// 
			resources.ApplyResources(this.LblBrand, "LblBrand");
			this.LblBrand.Name = "LblBrand";
			// 
			// LblType
			// 
			resources.ApplyResources(this.LblType, "LblType");
			this.LblType.Name = "LblType";
			// 
			// grbDevice
			// 
			resources.ApplyResources(this.grbDevice, "grbDevice");
			this.grbDevice.Controls.Add(this.hexAndRecordTabs);
			this.grbDevice.Name = "grbDevice";
			this.grbDevice.TabStop = false;
			// 
			// hexAndRecordTabs
			// 
			this.hexAndRecordTabs.Controls.Add(this.recordConfigTab);
			this.hexAndRecordTabs.Controls.Add(this.asciiAndBrandTab);
			this.hexAndRecordTabs.Controls.Add(this.displaysTab);
			resources.ApplyResources(this.hexAndRecordTabs, "hexAndRecordTabs");
			this.hexAndRecordTabs.Name = "hexAndRecordTabs";
			this.hexAndRecordTabs.SelectedIndex = 0;
			// 
			// recordConfigTab
			// 
			this.recordConfigTab.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.recordConfigTab, "recordConfigTab");
			this.recordConfigTab.Name = "recordConfigTab";
			this.recordConfigTab.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.pnlHexTests, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel4, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelBrand, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelFirst, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelSerialType, 4, 1);
			this.tableLayoutPanel1.Controls.Add(this.panelType2, 5, 0);
			this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.tableLayoutPanel1.SetColumnSpan(this.panel2, 3);
			this.panel2.Controls.Add(this.txtComments);
			this.panel2.Name = "panel2";
			// 
			// txtComments
			// 
			this.txtComments.AcceptsReturn = true;
			resources.ApplyResources(this.txtComments, "txtComments");
			this.txtComments.Name = "txtComments";
			this.txtComments.TextChanged += new System.EventHandler(this.OnCommentsTextChanged);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.Notes);
			this.panel1.Name = "panel1";
			// 
			// Notes
			// 
			resources.ApplyResources(this.Notes, "Notes");
			this.Notes.Name = "Notes";
			// 
			// pnlHexTests
			// 
			resources.ApplyResources(this.pnlHexTests, "pnlHexTests");
			this.pnlHexTests.Controls.Add(this.label3);
			this.pnlHexTests.Name = "pnlHexTests";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.txtNrCodes);
			this.panel3.Name = "panel3";
			// 
			// txtNrCodes
			// 
			resources.ApplyResources(this.txtNrCodes, "txtNrCodes");
			this.txtNrCodes.Name = "txtNrCodes";
			this.txtNrCodes.ReadOnly = true;
			// 
			// panel4
			// 
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Controls.Add(this.LblType);
			this.panel4.Name = "panel4";
			// 
			// panelBrand
			// 
			resources.ApplyResources(this.panelBrand, "panelBrand");
			this.panelBrand.Controls.Add(this.txtDeviceID);
			this.panelBrand.Name = "panelBrand";
			// 
			// txtDeviceID
			// 
			resources.ApplyResources(this.txtDeviceID, "txtDeviceID");
			this.txtDeviceID.Name = "txtDeviceID";
			this.txtDeviceID.ReadOnly = true;
			// 
			// panelFirst
			// 
			resources.ApplyResources(this.panelFirst, "panelFirst");
			this.panelFirst.Controls.Add(this.LblBrand);
			this.panelFirst.Name = "panelFirst";
			// 
			// panelSerialType
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.panelSerialType, 2);
			this.panelSerialType.Controls.Add(this.serialPropertiesBox);
			resources.ApplyResources(this.panelSerialType, "panelSerialType");
			this.panelSerialType.Name = "panelSerialType";
			// 
			// serialPropertiesBox
			// 
			resources.ApplyResources(this.serialPropertiesBox, "serialPropertiesBox");
			this.serialPropertiesBox.Name = "serialPropertiesBox";
			this.serialPropertiesBox.ReadOnly = true;
			// 
			// panelType2
			// 
			resources.ApplyResources(this.panelType2, "panelType2");
			this.panelType2.Controls.Add(this.modelTxt);
			this.panelType2.Name = "panelType2";
			// 
			// modelTxt
			// 
			resources.ApplyResources(this.modelTxt, "modelTxt");
			this.modelTxt.Name = "modelTxt";
			this.modelTxt.ReadOnly = true;
			// 
			// asciiAndBrandTab
			// 
			this.asciiAndBrandTab.Controls.Add(this.panel1st);
			resources.ApplyResources(this.asciiAndBrandTab, "asciiAndBrandTab");
			this.asciiAndBrandTab.Name = "asciiAndBrandTab";
			this.asciiAndBrandTab.UseVisualStyleBackColor = true;
			// 
			// panel1st
			// 
			this.panel1st.Controls.Add(this.radioButtonHexProtocol);
			this.panel1st.Controls.Add(this.radioButtonAsciiProtocol);
			resources.ApplyResources(this.panel1st, "panel1st");
			this.panel1st.Name = "panel1st";
			// 
			// radioButtonHexProtocol
			// 
			this.radioButtonHexProtocol.Checked = true;
			resources.ApplyResources(this.radioButtonHexProtocol, "radioButtonHexProtocol");
			this.radioButtonHexProtocol.Name = "radioButtonHexProtocol";
			this.radioButtonHexProtocol.TabStop = true;
			this.radioButtonHexProtocol.CheckedChanged += new System.EventHandler(this.OnHexAsciiCheckedChanged);
			// 
			// radioButtonAsciiProtocol
			// 
			resources.ApplyResources(this.radioButtonAsciiProtocol, "radioButtonAsciiProtocol");
			this.radioButtonAsciiProtocol.Name = "radioButtonAsciiProtocol";
			this.radioButtonAsciiProtocol.CheckedChanged += new System.EventHandler(this.OnHexAsciiCheckedChanged);
			// 
			// displaysTab
			// 
			this.displaysTab.Controls.Add(this.cmbSerialBaud);
			this.displaysTab.Controls.Add(this.lblSerialBaud);
			this.displaysTab.Controls.Add(this.ipPortTxt);
			this.displaysTab.Controls.Add(this.ipPortLbl);
			this.displaysTab.Controls.Add(this.chkAttemptToReceiveCodes);
			this.displaysTab.Controls.Add(this.btnReceiveCodes);
			this.displaysTab.Controls.Add(this.chkAddLineFeedAfterCodes);
			this.displaysTab.Controls.Add(this.chkAddCarriageReturnAfterCodes);
			this.displaysTab.Controls.Add(this.radioButtonOwnProtocol);
			this.displaysTab.Controls.Add(this.radioButtonHexicomProtocol);
			resources.ApplyResources(this.displaysTab, "displaysTab");
			this.displaysTab.Name = "displaysTab";
			this.displaysTab.UseVisualStyleBackColor = true;
			// 
			// cmbSerialBaud
			// 
			resources.ApplyResources(this.cmbSerialBaud, "cmbSerialBaud");
			this.cmbSerialBaud.FormattingEnabled = true;
			this.cmbSerialBaud.Name = "cmbSerialBaud";
			this.cmbSerialBaud.SelectedIndexChanged += new System.EventHandler(this.baudOnChange);
			// 
			// lblSerialBaud
			// 
			resources.ApplyResources(this.lblSerialBaud, "lblSerialBaud");
			this.lblSerialBaud.Name = "lblSerialBaud";
			// 
			// ipPortTxt
			// 
			resources.ApplyResources(this.ipPortTxt, "ipPortTxt");
			this.ipPortTxt.Name = "ipPortTxt";
			this.toolTipButtons.SetToolTip(this.ipPortTxt, resources.GetString("ipPortTxt.ToolTip"));
			// 
			// ipPortLbl
			// 
			resources.ApplyResources(this.ipPortLbl, "ipPortLbl");
			this.ipPortLbl.Name = "ipPortLbl";
			// 
			// chkAttemptToReceiveCodes
			// 
			resources.ApplyResources(this.chkAttemptToReceiveCodes, "chkAttemptToReceiveCodes");
			this.chkAttemptToReceiveCodes.Name = "chkAttemptToReceiveCodes";
			this.toolTipButtons.SetToolTip(this.chkAttemptToReceiveCodes, resources.GetString("chkAttemptToReceiveCodes.ToolTip"));
			this.chkAttemptToReceiveCodes.UseVisualStyleBackColor = true;
			this.chkAttemptToReceiveCodes.CheckedChanged += new System.EventHandler(this.OnAttemptToReceiveCodesChanged);
			// 
			// btnReceiveCodes
			// 
			resources.ApplyResources(this.btnReceiveCodes, "btnReceiveCodes");
			this.btnReceiveCodes.Name = "btnReceiveCodes";
			this.toolTipButtons.SetToolTip(this.btnReceiveCodes, resources.GetString("btnReceiveCodes.ToolTip"));
			this.btnReceiveCodes.Click += new System.EventHandler(this.OnReceiveCodesClicked);
			// 
			// chkAddLineFeedAfterCodes
			// 
			resources.ApplyResources(this.chkAddLineFeedAfterCodes, "chkAddLineFeedAfterCodes");
			this.chkAddLineFeedAfterCodes.Name = "chkAddLineFeedAfterCodes";
			this.chkAddLineFeedAfterCodes.UseVisualStyleBackColor = true;
			// 
			// chkAddCarriageReturnAfterCodes
			// 
			resources.ApplyResources(this.chkAddCarriageReturnAfterCodes, "chkAddCarriageReturnAfterCodes");
			this.chkAddCarriageReturnAfterCodes.Name = "chkAddCarriageReturnAfterCodes";
			this.chkAddCarriageReturnAfterCodes.UseVisualStyleBackColor = true;
			// 
			// radioButtonOwnProtocol
			// 
			resources.ApplyResources(this.radioButtonOwnProtocol, "radioButtonOwnProtocol");
			this.radioButtonOwnProtocol.Name = "radioButtonOwnProtocol";
			this.radioButtonOwnProtocol.TabStop = true;
			this.radioButtonOwnProtocol.UseVisualStyleBackColor = true;
			this.radioButtonOwnProtocol.CheckedChanged += new System.EventHandler(this.IsAsci);
			// 
			// radioButtonHexicomProtocol
			// 
			resources.ApplyResources(this.radioButtonHexicomProtocol, "radioButtonHexicomProtocol");
			this.radioButtonHexicomProtocol.Name = "radioButtonHexicomProtocol";
			this.radioButtonHexicomProtocol.TabStop = true;
			this.radioButtonHexicomProtocol.UseVisualStyleBackColor = true;
			// 
			// FrmList
			// 
			resources.ApplyResources(this.FrmList, "FrmList");
			this.FrmList.Controls.Add(this.panel2nd);
			this.FrmList.Name = "FrmList";
			this.FrmList.TabStop = false;
			// 
			// panel2nd
			// 
			resources.ApplyResources(this.panel2nd, "panel2nd");
			this.panel2nd.Controls.Add(this.dgwCodes);
			this.panel2nd.Name = "panel2nd";
			// 
			// dgwCodes
			// 
			this.dgwCodes.Controls.Add(this.tbPgCodeList);
			this.dgwCodes.Controls.Add(this.tbPgHexView);
			resources.ApplyResources(this.dgwCodes, "dgwCodes");
			this.dgwCodes.Name = "dgwCodes";
			this.dgwCodes.SelectedIndex = 0;
			// 
			// tbPgCodeList
			// 
			resources.ApplyResources(this.tbPgCodeList, "tbPgCodeList");
			this.tbPgCodeList.Name = "tbPgCodeList";
			this.tbPgCodeList.UseVisualStyleBackColor = true;
			// 
			// tbPgHexView
			// 
			this.tbPgHexView.Controls.Add(this.hexDataGridView);
			resources.ApplyResources(this.tbPgHexView, "tbPgHexView");
			this.tbPgHexView.Name = "tbPgHexView";
			this.tbPgHexView.UseVisualStyleBackColor = true;
			// 
			// hexDataGridView
			// 
			this.hexDataGridView.AllowUserToAddRows = false;
			this.hexDataGridView.AllowUserToDeleteRows = false;
			this.hexDataGridView.AllowUserToResizeColumns = false;
			this.hexDataGridView.AllowUserToResizeRows = false;
			this.hexDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.hexDataGridView.ColumnHeadersVisible = false;
			this.hexDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colButton,
            this.colCodePart,
            this.colWaitTime});
			resources.ApplyResources(this.hexDataGridView, "hexDataGridView");
			this.hexDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.hexDataGridView.Name = "hexDataGridView";
			// 
			// colButton
			// 
			this.colButton.Frozen = true;
			resources.ApplyResources(this.colButton, "colButton");
			this.colButton.Name = "colButton";
			this.colButton.ReadOnly = true;
			this.colButton.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.colButton.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colCodePart
			// 
			resources.ApplyResources(this.colCodePart, "colCodePart");
			this.colCodePart.MaxInputLength = 2;
			this.colCodePart.Name = "colCodePart";
			// 
			// colWaitTime
			// 
			resources.ApplyResources(this.colWaitTime, "colWaitTime");
			this.colWaitTime.Name = "colWaitTime";
			// 
			// colHeaderCode
			// 
			resources.ApplyResources(this.colHeaderCode, "colHeaderCode");
			// 
			// colHeaderDisplayName
			// 
			resources.ApplyResources(this.colHeaderDisplayName, "colHeaderDisplayName");
			// 
			// panelStuff
			// 
			resources.ApplyResources(this.panelStuff, "panelStuff");
			this.panelStuff.Controls.Add(this.thirdPanel);
			this.panelStuff.Name = "panelStuff";
			// 
			// thirdPanel
			// 
			resources.ApplyResources(this.thirdPanel, "thirdPanel");
			this.thirdPanel.Controls.Add(this.FrmList, 0, 0);
			this.thirdPanel.Controls.Add(this.panelSerialStuff, 0, 1);
			this.thirdPanel.Controls.Add(this.ucTelnetDisplayGeneral, 0, 4);
			this.thirdPanel.Controls.Add(this.ucTestIRGeneral, 0, 3);
			this.thirdPanel.Controls.Add(this.ucTestTDS14042General, 0, 2);
			this.thirdPanel.Controls.Add(this.ucIRCodePreview, 0, 5);
			this.thirdPanel.Name = "thirdPanel";
			this.thirdPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.thirdPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			for (int row = 1; row < 6; row++)
				this.thirdPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			// 
			// panelSerialStuff
			// 
			resources.ApplyResources(this.panelSerialStuff, "panelSerialStuff");
			this.panelSerialStuff.Controls.Add(this.ucTestRS232General);
			this.panelSerialStuff.Name = "panelSerialStuff";
			// 
			// ucTestRS232General
			// 
			this.ucTestRS232General.AddCarriageReturn = false;
			this.ucTestRS232General.AddLineFeed = false;
			resources.ApplyResources(this.ucTestRS232General, "ucTestRS232General");
			rs232Tester.SetPortName(null);
			this.ucTestRS232General.Communicator = rs232Tester;
			this.ucTestRS232General.Name = "ucTestRS232General";
			// 
			// ucTelnetDisplayGeneral
			// 
			this.ucTelnetDisplayGeneral.AddCarriageReturn = false;
			this.ucTelnetDisplayGeneral.AddLineFeed = false;
			resources.ApplyResources(this.ucTelnetDisplayGeneral, "ucTelnetDisplayGeneral");
			this.ucTelnetDisplayGeneral.IsAsciiComms = true;
			this.ucTelnetDisplayGeneral.Name = "ucTelnetDisplayGeneral";
			// 
			// ucTestIRGeneral
			// 
			resources.ApplyResources(this.ucTestIRGeneral, "ucTestIRGeneral");
			this.ucTestIRGeneral.Name = "ucTestIRGeneral";
			// 
			// ucTestTDS14042General
			// 
			resources.ApplyResources(this.ucTestTDS14042General, "ucTestTDS14042General");
			this.ucTestTDS14042General.Name = "ucTestTDS14042General";
			// 
			// ucIRCodePreview
			// 
			resources.ApplyResources(this.ucIRCodePreview, "ucIRCodePreview");
			this.ucIRCodePreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ucIRCodePreview.Name = "ucIRCodePreview";
			// 
			// okCancelPanel1
			// 
			resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
			this.okCancelPanel1.CancelVisible = true;
			this.okCancelPanel1.Name = "okCancelPanel1";
			this.okCancelPanel1.OKButtonText = "OK";
			// 
			// Column71
			// 
			this.Column71.Frozen = true;
			resources.ApplyResources(this.Column71, "Column71");
			this.Column71.Name = "Column71";
			this.Column71.ReadOnly = true;
			this.Column71.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column71.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column72
			// 
			resources.ApplyResources(this.Column72, "Column72");
			this.Column72.MaxInputLength = 2;
			this.Column72.Name = "Column72";
			// 
			// Column73
			// 
			resources.ApplyResources(this.Column73, "Column73");
			this.Column73.Name = "Column73";
			// 
			// FrmRecord
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelStuff);
			this.Controls.Add(this.okCancelPanel1);
			this.Controls.Add(this.grbDevice);
			this.MinimizeBox = false;
			this.Name = "FrmRecord";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
			this.grbDevice.ResumeLayout(false);
			this.hexAndRecordTabs.ResumeLayout(false);
			this.recordConfigTab.ResumeLayout(false);
			this.recordConfigTab.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnlHexTests.ResumeLayout(false);
			this.pnlHexTests.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panelBrand.ResumeLayout(false);
			this.panelBrand.PerformLayout();
			this.panelFirst.ResumeLayout(false);
			this.panelFirst.PerformLayout();
			this.panelSerialType.ResumeLayout(false);
			this.panelSerialType.PerformLayout();
			this.panelType2.ResumeLayout(false);
			this.panelType2.PerformLayout();
			this.asciiAndBrandTab.ResumeLayout(false);
			this.panel1st.ResumeLayout(false);
			this.displaysTab.ResumeLayout(false);
			this.displaysTab.PerformLayout();
			this.FrmList.ResumeLayout(false);
			this.FrmList.PerformLayout();
			this.panel2nd.ResumeLayout(false);
			this.dgwCodes.ResumeLayout(false);
			this.tbPgHexView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.hexDataGridView)).EndInit();
			this.panelStuff.ResumeLayout(false);
			this.panelStuff.PerformLayout();
			this.thirdPanel.ResumeLayout(false);
			this.thirdPanel.PerformLayout();
			this.panelSerialStuff.ResumeLayout(false);
			this.panelSerialStuff.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
