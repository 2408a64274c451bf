/*
 * Implements a Windows Forms control that finds DALI lighting devices through a USB HID bus
 * interface, lists them by short address, device type and version, and lets the user move a device
 * to another short address or swap two devices' addresses. Every bus frame goes through
 * hid_send_dali_2w_devtype, which writes a three-byte report and, for queries, polls for a reply;
 * the two frame bytes come from the _commands table via Findcommand, and callers OR the target
 * address or a broadcast mask into the first byte. Discovery is a state machine driven by
 * delayTimer ticks: each tick sends one step's frames, picks the next state and sets the delay
 * before the next tick, and the timer stops once the state is idle. The grid, kept sorted by short
 * address, holds the known devices; free-address searches, swaps and selection highlighting all
 * read its first column. The HID connection is probed on load and reopened before discovery and
 * before address changes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using Microsoft.Win32.SafeHandles;
using UsbDeviceManagement;
using UsbFileIo;
using UsbHid;
using DataTransferBuffer = System.Byte;

namespace be.cyladex.DaliConfigurator
{
    public class UcDaliAddressing : UserControl
    {
        /// <summary>
        /// Indexed by group number in the DISCOVERY_REMOVE_FROM_GROUP step, where _searchAddrState
        /// runs from 1 to 15 and picks the entry to broadcast; group 0 is sent by the step before
        /// it, so index 0 is not read there.
        /// </summary>
        private static readonly dali_cmd_number[] RemoveFromGroupCommands =
        {
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_0,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_1,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_2,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_3,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_4,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_5,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_6,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_7,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_8,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_9,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_10,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_11,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_12,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_13,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_14,
            dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_15
        };

        /// <summary>
        /// Set to this control on load; its window handle is the target that device-change
        /// notifications are registered against.
        /// </summary>
        private UcDaliAddressing _userControl;
        /// <summary>
        /// True once an opened HID path matched the expected vendor and product IDs, and cleared by
        /// CloseConnection. The discovery timer jumps to its stop step when this is false, and the
        /// send routine tries to reconnect first.
        /// </summary>
        private bool _connected;
        /// <summary>
        /// Stream over the read/write handle; it is created only when the device reports a non-zero
        /// input report length, and every report write and read goes through it.
        /// </summary>
        private FileStream _hidDevice;
        /// <summary>
        /// Handle to the HID path being probed or used; the probe loop closes and replaces it for
        /// each candidate path.
        /// </summary>
        private SafeFileHandle _mHidHandle;
        private Hid _mHidInterface;
        /// <summary>
        /// Path of the matched device, kept for notification registration, for reopening with
        /// read/write access and for device-change matching.
        /// </summary>
        private string _mDevicePath;
        private IntPtr _niCallbackHandle;
        private string _manufacturerString;
        /// <summary>
        /// Drives the busy waits in the send routine, which spin on elapsed milliseconds instead of
        /// sleeping.
        /// </summary>
        private Stopwatch _stopWatch;
        private DeviceManagement _hidLib;
        /// <summary>
        /// Set from the button pressed: true runs the path that clears every short address and
        /// group before searching, false keeps existing addresses and searches only devices that
        /// lack one.
        /// </summary>
        private bool _discoveryTotalGroups;
        /// <summary>
        /// Current discovery step; delayTimer_Tick advances it, and DISCOVERY_IDLE leaves the timer
        /// stopped.
        /// </summary>
        private discovery_state _discoveryState;
        /// <summary>
        /// Group counter for the remove-from-group step; the path that keeps addresses presets it
        /// to 15 so the next increment reaches 16 and goes straight to randomising.
        /// </summary>
        private byte _searchAddrState;
        /// <summary>
        /// 24-bit search address currently loaded into the devices; each search tick copies one
        /// differing byte from _searchAddrHigh into it as that byte is sent.
        /// </summary>
        private uint _searchAddrLow;
        /// <summary>
        /// Search address wanted for the next compare; bytes that differ from _searchAddrLow are
        /// sent one per tick until the two values match.
        /// </summary>
        private uint _searchAddrHigh;
        /// <summary>
        /// Smallest search address known to draw a compare answer; it starts at 0x1000000, one past
        /// the largest 24-bit value, so the first halving gives 0x800000.
        /// </summary>
        private uint _searchAddrUpPerimeter;
        /// <summary>
        /// Largest search address known to draw no compare answer; it starts at 0.
        /// </summary>
        private uint _searchAddrLowPerimeter;
        /// <summary>
        /// Short address of the device being queried, taken from the query-short-address reply
        /// after programming.
        /// </summary>
        private byte _device;
        /// <summary>
        /// Every DALI frame this control can build, searched by Findcommand; see the constructor
        /// for how the two byte fields are used.
        /// </summary>
        private DaliCommand[] _commands;
        /// <summary>
        /// Output report: byte 0 is the report ID (zero), bytes 1 and 2 carry the two frame bytes.
        /// </summary>
        private DataTransferBuffer[] _xferBuffer;
        /// <summary>
        /// Input report: byte 1 is a status code and byte 2 the reply data; it is zeroed before
        /// each read so that status 0 means no reply yet.
        /// </summary>
        private byte[] _receiveBuffer;
        private int _readRetry;
        /// <summary>
        /// Short address last highlighted on the bus by the selection handler; selecting a row with
        /// this same address sends nothing.
        /// </summary>
        private int _addressingDataGridIndex;
        /// <summary>
        /// Address parsed from the selected row, also appended to the group box title.
        /// </summary>
        private int _deviceAdressSelectedIndex;

        private IContainer _components;
        private DataGridView _dgvAddressing;
        private Button hidDiscover_Button;
        /// <summary>
        /// A WinForms timer, so every discovery step and its blocking bus traffic run on the UI
        /// thread between ticks.
        /// </summary>
        private System.Windows.Forms.Timer delayTimer;
        private GroupBox _gbDeviceAddress;
        private Button buttonDeviceAddress;
        private NumericUpDown numericUpDownDeviceAddress;
        private Label labelDeviceAddress;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelDevices;
        private Panel panelCommands;
        private Button btnScanGroups;
        private DataGridViewTextBoxColumn ColumnAddress;
        private DataGridViewTextBoxColumn ColumnDeviceType;
        private DataGridViewTextBoxColumn ColumnVersion;
        private ProgressBar _discoveryProgressBar;

        /// <summary>
        /// Builds the command table and the transfer buffers and then the designer controls; no
        /// device is opened here, that happens in the Load handler.
        /// </summary>
        public UcDaliAddressing()
        {
            // Each entry gives the two bytes written for a command. For entries with Code 1, that
            // byte is the selector bit and callers OR in the short address shifted left one bit,
            // or 0xFE for broadcast, while Type is the opcode: QUERY_DEVICE_TYPE to address 4 is
            // sent as 1 | 8 = 9 followed by 153. Entries with their own first byte, such as 0xA1
            // or 0xA3, are sent as is, and their Type is a default second byte that callers often
            // replace with their own data.
            _commands = new[]
            {
                new DaliCommand(dali_cmd_number.DALI_CMD_NO_COMMAND, "No Command", 0, 0, true, true, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_OFF, "Off", 1, 0, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_UP, "Up", 1, 1, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_DOWN, "Down", 1, 2, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STEP_UP, "Step Up", 1, 3, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STEP_DOWN, "Step Down", 1, 4, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RECALL_MAX_LEVEL, "Recall Max Level", 1, 5, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RECALL_MIN_LEVEL, "Recall Min Level", 1, 6, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STEP_DOWN_AND_OFF, "Step Down and Off", 1, 7, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ON_AND_STEP_UP, "On and Step Up", 1, 8, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ENABLE_DAPC_SEQUENCE, "Enable DAPC Sequence", 1, 9, true, false, false),
		
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_0, "Go to Scene 0", 1, 16, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_1, "Go to Scene 1", 1, 17, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_2, "Go to Scene 2", 1, 18, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_3, "Go to Scene 3", 1, 19, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_4, "Go to Scene 4", 1, 20, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_5, "Go to Scene 5", 1, 21, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_6, "Go to Scene 6", 1, 22, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_7, "Go to Scene 7", 1, 23, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_8, "Go to Scene 8", 1, 24, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_9, "Go to Scene 9", 1, 25, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_10, "Go to Scene 10", 1, 26, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_11, "Go to Scene 11", 1, 27, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_12, "Go to Scene 12", 1, 28, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_13, "Go to Scene 13", 1, 29, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_14, "Go to Scene 14", 1, 30, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_GO_TO_SCENE_15, "Go to Scene 15", 1, 31, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_RESET, "Reset", 1, 32, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_ACTUAL_LEVEL_IN_THE_DTR, "Store Actual Value In DTR0", 1, 33, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_MAX_LEVEL, "Store DTR0 as Max Level", 1, 42, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_MIN_LEVEL, "Store DTR0 as Min Level", 1, 43, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SYSTEM_FAILURE_LEVEL, "Store DTR0 as System Failure Level", 1, 44, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_POWER_ON_LEVEL, "Store DTR0 as Power On Level", 1, 45, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_FADE_TIME, "Store DTR0 as Fade Time", 1, 46, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_FADE_RATE, "Store DTR0 as Fade Rate", 1, 47, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_0, "Store DTR0 as Scene 0", 1, 64, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_1, "Store DTR0 as Scene 1", 1, 65, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_2, "Store DTR0 as Scene 2", 1, 66, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_3, "Store DTR0 as Scene 3", 1, 67, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_4, "Store DTR0 as Scene 4", 1, 68, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_5, "Store DTR0 as Scene 5", 1, 69, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_6, "Store DTR0 as Scene 6", 1, 70, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_7, "Store DTR0 as Scene 7", 1, 71, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_8, "Store DTR0 as Scene 8", 1, 72, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_9, "Store DTR0 as Scene 9", 1, 73, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_10, "Store DTR0 as Scene 10", 1, 74, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_11, "Store DTR0 as Scene 11", 1, 75, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_12, "Store DTR0 as Scene 12", 1, 76, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_13, "Store DTR0 as Scene 13", 1, 77, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_14, "Store DTR0 as Scene 14", 1, 78, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_SCENE_15, "Store DTR0 as Scene 15", 1, 79, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_0, "Remove from Scene 0", 1, 80, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_1, "Remove from Scene 1", 1, 81, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_2, "Remove from Scene 2", 1, 82, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_3, "Remove from Scene 3", 1, 83, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_4, "Remove from Scene 4", 1, 84, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_5, "Remove from Scene 5", 1, 85, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_6, "Remove from Scene 6", 1, 86, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_7, "Remove from Scene 7", 1, 87, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_8, "Remove from Scene 8", 1, 88, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_9, "Remove from Scene 9", 1, 89, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_10, "Remove from Scene 10", 1, 90, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_11, "Remove from Scene 11", 1, 91, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_12, "Remove from Scene 12", 1, 92, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_13, "Remove from Scene 13", 1, 93, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_14, "Remove from Scene 14", 1, 94, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_SCENE_15, "Remove from Scene 15", 1, 95, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_0, "Add to Group 0", 1, 96, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_1, "Add to Group 1", 1, 97, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_2, "Add to Group 2", 1, 98, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_3, "Add to Group 3", 1, 99, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_4, "Add to Group 4", 1, 100, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_5, "Add to Group 5", 1, 101, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_6, "Add to Group 6", 1, 102, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_7, "Add to Group 7", 1, 103, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_8, "Add to Group 8", 1, 104, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_9, "Add to Group 9", 1, 105, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_10, "Add to Group 10", 1, 106, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_11, "Add to Group 11", 1, 107, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_12, "Add to Group 12", 1, 108, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_13, "Add to Group 13", 1, 109, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_14, "Add to Group 14", 1, 110, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ADD_TO_GROUP_15, "Add to Group 15", 1, 111, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_0, "Remove from Group 0", 1, 112, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_1, "Remove from Group 1", 1, 113, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_2, "Remove from Group 2", 1, 114, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_3, "Remove from Group 3", 1, 115, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_4, "Remove from Group 4", 1, 116, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_5, "Remove from Group 5", 1, 117, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_6, "Remove from Group 6", 1, 118, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_7, "Remove from Group 7", 1, 119, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_8, "Remove from Group 8", 1, 120, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_9, "Remove from Group 9", 1, 121, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_10, "Remove from Group 10", 1, 122, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_11, "Remove from Group 11", 1, 123, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_12, "Remove from Group 12", 1, 124, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_13, "Remove from Group 13", 1, 125, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_14, "Remove from Group 14", 1, 126, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_15, "Remove from Group 15", 1, 127, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_STORE_DTR_AS_SHORT_ADDRESS, "Store DTR as Short Address", 1, 128, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ENABLE_WRITE_MEMORY, "Enable Write Memory", 1, 129, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_STATUS, "Query Status", 1, 144, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_CONTROL_GEAR, "Query Control Gear", 1, 145, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_LAMP_FAILURE, "Query Lamp Failure", 1, 146, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_LAMP_POWER_ON, "Query Lamp Power On", 1, 147, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_LIMIT_ERROR, "Query Limit Error", 1, 148, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_RESET_STATE, "Query Reset State", 1, 149, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_MISSING_SHORT_ADDRESS, "Query Missing Short Address", 1, 150, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_VERSION_NUMBER, "Query Version Number", 1, 151, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_CONTENT_DTR, "Query Content DTR0", 1, 152, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_DEVICE_TYPE, "Query Device Type", 1, 153, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_PHYSICAL_MINIMUM_LEVEL, "Query Physical Minimum Level", 1, 154, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_POWER_FAILURE, "Query Power Failure", 1, 155, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_CONTENT_DTR1, "Query Content DTR1", 1, 156, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_CONTENT_DTR2, "Query Content DTR2", 1, 157, true, false, true),

                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_ACTUAL_LEVEL, "Query Actual Level", 1, 160, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_MAX_LEVEL, "Query Max Level", 1, 161, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_MIN_LEVEL, "Query Min Level", 1, 162, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_POWER_ON_LEVEL, "Query Power On Level", 1, 163, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SYSTEM_FAILURE_LEVEL, "Query System Failure Level", 1, 164, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_FADE_TIME_FADE_RATE, "Query Fade Time/Fade Rate", 1, 165, true, false, true),

                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_0, "Query Scene Level 0", 1, 176, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_1, "Query Scene Level 1", 1, 177, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_2, "Query Scene Level 2", 1, 178, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_3, "Query Scene Level 3", 1, 179, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_4, "Query Scene Level 4", 1, 180, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_5, "Query Scene Level 5", 1, 181, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_6, "Query Scene Level 6", 1, 182, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_7, "Query Scene Level 7", 1, 183, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_8, "Query Scene Level 8", 1, 184, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_9, "Query Scene Level 9", 1, 185, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_10, "Query Scene Level 10", 1, 186, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_11, "Query Scene Level 11", 1, 187, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_12, "Query Scene Level 12", 1, 188, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_13, "Query Scene Level 13", 1, 189, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_14, "Query Scene Level 14", 1, 190, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SCENE_LEVEL_15, "Query Scene Level 15", 1, 191, true, false, true),

                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_GROUPS_0_7, "Query Groups 0-7", 1, 192, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_GROUPS_8_15, "Query Groups 8-15", 1, 193, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_RANDOM_ADDRESS_H, "Query Random Address H", 1, 194, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_RANDOM_ADDRESS_M, "Query Random Address M", 1, 195, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_RANDOM_ADDRESS_L, "Query Random Address L", 1, 196, true, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_READ_MEMORY_LOCATION, "Read Memory Location", 1, 197, true, false, true),

                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_224, "Command Extended 224", 1, 0xE0, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_225, "Command Extended 225", 1, 0xE1, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_226, "Command Extended 226", 1, 0xE2, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_227, "Command Extended 227", 1, 0xE3, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_228, "Command Extended 228", 1, 0xE4, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_229, "Command Extended 229", 1, 0xE5, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_230, "Command Extended 230", 1, 0xE6, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_231, "Command Extended 231", 1, 0xE7, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_232, "Command Extended 232", 1, 0xE8, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_233, "Command Extended 233", 1, 0xE9, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_234, "Command Extended 234", 1, 0xEA, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_235, "Command Extended 235", 1, 0xEB, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_236, "Command Extended 236", 1, 0xEC, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_237, "Command Extended 237", 1, 0xED, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_238, "Command Extended 238", 1, 0xEE, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_239, "Command Extended 239", 1, 0xEF, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_240, "Command Extended 240", 1, 0xF0, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_241, "Command Extended 241", 1, 0xF1, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_242, "Command Extended 242", 1, 0xF2, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_243, "Command Extended 243", 1, 0xF3, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_244, "Command Extended 244", 1, 0xF4, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_245, "Command Extended 245", 1, 0xF5, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_246, "Command Extended 246", 1, 0xF6, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_247, "Command Extended 247", 1, 0xF7, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_248, "Command Extended 248", 1, 0xF8, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_249, "Command Extended 249", 1, 0xF9, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_250, "Command Extended 250", 1, 0xFA, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_251, "Command Extended 251", 1, 0xFB, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_252, "Command Extended 252", 1, 0xFC, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_253, "Command Extended 253", 1, 0xFD, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_APP_EXTENDED_254, "Command Extended 254", 1, 0xFE, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_EXTENDED_VERSION_NUM, "Query Extended Version", 1, 0xFF, true, false, true),

		
                new DaliCommand(dali_cmd_number.DALI_CMD_TERMINATE, "Terminate", 0xA1, 0, false, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_DATA_TRANSFER_REGISTER_DTR, "DTR0", 0xA3, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_INITIALISE, "Initialize", 0xA5, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RANDOMISE, "Randomize", 0xA7, 0, false, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_COMPARE, "Compare", 0xA9, 0, false, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_WITHDRAW, "Withdraw", 0xAB, 0, false, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_H, "Search Addr H", 0xB1, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_M, "Search Addr M", 0xB3, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_L, "Search Addr L", 0xB5, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_PROGRAM_SHORT_ADDRESS, "Program Short Address", 0xB7, 1, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_VERIFY_SHORT_ADDRESS, "Verify Short Address", 0xB9, 1, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_QUERY_SHORT_ADDRESS, "Query Short Address", 0xBB, 0, false, false, true),
                new DaliCommand(dali_cmd_number.DALI_CMD_PHYSICAL_SELECTION, "Physical Selection", 0xBD, 0, false, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_ENABLE_DEVICE_TYPE_X, "Enable Device Type X", 0xC1, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_DATA_TRANSFER_REGISTER_1, "DTR1", 0xC3, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_DATA_TRANSFER_REGISTER_2, "DTR2", 0xC5, 0, false, true, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_WRITE_MEMORY_LOCATION, "Write Memory Location", 0xC7, 0, false, true, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_10, "Reserved 10", 1, 10, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_11, "Reserved 11", 1, 11, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_12, "Reserved 12", 1, 12, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_13, "Reserved 13", 1, 13, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_14, "Reserved 14", 1, 14, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_15, "Reserved 15", 1, 15, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_34, "Reserved 34", 1, 34, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_35, "Reserved 35", 1, 35, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_36, "Reserved 36", 1, 36, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_37, "Reserved 37", 1, 37, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_38, "Reserved 38", 1, 38, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_39, "Reserved 39", 1, 39, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_40, "Reserved 40", 1, 40, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_41, "Reserved 41", 1, 41, true, false, false),

                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_48, "Reserved 48", 1, 48, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_49, "Reserved 49", 1, 49, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_50, "Reserved 50", 1, 50, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_51, "Reserved 51", 1, 51, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_52, "Reserved 52", 1, 52, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_53, "Reserved 53", 1, 53, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_54, "Reserved 54", 1, 54, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_55, "Reserved 55", 1, 55, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_56, "Reserved 56", 1, 56, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_57, "Reserved 57", 1, 57, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_58, "Reserved 58", 1, 58, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_59, "Reserved 59", 1, 59, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_60, "Reserved 60", 1, 60, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_61, "Reserved 61", 1, 61, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_62, "Reserved 62", 1, 62, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_63, "Reserved 63", 1, 63, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_130, "Reserved 130", 1, 130, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_131, "Reserved 131", 1, 131, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_132, "Reserved 132", 1, 132, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_133, "Reserved 133", 1, 133, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_134, "Reserved 134", 1, 134, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_135, "Reserved 135", 1, 135, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_136, "Reserved 136", 1, 136, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_137, "Reserved 137", 1, 137, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_138, "Reserved 138", 1, 138, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_139, "Reserved 139", 1, 139, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_140, "Reserved 140", 1, 140, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_141, "Reserved 141", 1, 141, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_142, "Reserved 142", 1, 142, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_143, "Reserved 143", 1, 143, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_158, "Reserved 158", 1, 158, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_159, "Reserved 159", 1, 159, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_166, "Reserved 166", 1, 166, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_167, "Reserved 167", 1, 167, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_168, "Reserved 168", 1, 168, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_169, "Reserved 169", 1, 169, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_170, "Reserved 170", 1, 170, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_171, "Reserved 171", 1, 170, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_172, "Reserved 172", 1, 171, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_173, "Reserved 173", 1, 172, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_174, "Reserved 174", 1, 173, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_175, "Reserved 175", 1, 174, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_198, "Reserved 198", 1, 198, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_199, "Reserved 199", 1, 199, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_200, "Reserved 200", 1, 200, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_201, "Reserved 201", 1, 201, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_202, "Reserved 202", 1, 202, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_203, "Reserved 203", 1, 203, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_204, "Reserved 204", 1, 204, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_205, "Reserved 205", 1, 205, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_206, "Reserved 206", 1, 206, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_207, "Reserved 207", 1, 207, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_208, "Reserved 208", 1, 208, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_209, "Reserved 209", 1, 209, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_210, "Reserved 210", 1, 210, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_211, "Reserved 211", 1, 211, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_212, "Reserved 212", 1, 212, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_213, "Reserved 213", 1, 213, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_214, "Reserved 214", 1, 214, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_215, "Reserved 215", 1, 215, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_216, "Reserved 216", 1, 216, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_217, "Reserved 217", 1, 217, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_218, "Reserved 218", 1, 218, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_219, "Reserved 219", 1, 219, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_220, "Reserved 220", 1, 220, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_221, "Reserved 221", 1, 221, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_222, "Reserved 222", 1, 222, true, false, false),
                new DaliCommand(dali_cmd_number.DALI_CMD_RESERVED_223, "Reserved 223", 1, 223, true, false, false)
            };

            // Every frame writes exactly three bytes and every read asks for three, matching the
            // report layout described on the buffer fields.
            _xferBuffer = new DataTransferBuffer[3];
            _receiveBuffer = new DataTransferBuffer[3];

            InitializeComponent();
        }

        /// <summary>
        /// Creates the HID helpers and tries a first connection when the control loads, by which
        /// point the window handle used for device notifications exists; if no device matches, the
        /// grid is emptied.
        /// </summary>
        private void UcDaliAddressing_Load(object sender, EventArgs e)
        {
            _userControl = this;
            _connected = false;
            _mHidInterface = new Hid();
            _stopWatch = new Stopwatch();
            _hidLib = new DeviceManagement();
            hidLibOpenDatw();
        }

        /// <summary>
        /// Marks the control disconnected and closes the stream and then the raw handle; the null
        /// and validity checks let it run when nothing was opened yet, as on the first probe.
        /// </summary>
        private void CloseConnection()
        {
            _connected = false;
            if (_hidDevice != null) _hidDevice.Close();
            if ((_mHidHandle != null) && (!_mHidHandle.IsInvalid))
                _mHidHandle.Close();
        }

        /// <summary>
        /// Finds and opens the bus interface: closes any old connection, asks Windows for the HID
        /// class GUID, lists the device paths under it and opens each path in turn until one
        /// reports the expected vendor and product IDs. The match is then registered for
        /// device-change messages, its capabilities and usage string are read, and it is reopened
        /// with read/write access and wrapped in a stream. Any exception is shown in a message box
        /// and not rethrown, leaving _connected as it stood.
        /// </summary>
        private void hidLibOpenDatw()
        {
            // Vendor and product IDs the probe accepts; any other HID device is closed and
            // skipped.
            const int niVendorId = 1228;
            const int niProductId = 2050;
            int lNiDevVid;
            int lNiDevPid;
            var hidGuid = Guid.Empty;
            try
            {
                CloseConnection();

                Hid.HidD_GetHidGuid(ref hidGuid);

                // Room for up to 128 device paths; the probe loop walks the array until a match
                // stops it or the last slot is passed.
                var pathNames = new string[128];
                if (_hidLib.FindDeviceFromGuid(hidGuid, ref pathNames))
                {
                    var z = 0;

                    do
                    {
                        // Opened with zero access rights, enough to read attributes; a matching
                        // device is reopened for reading and writing further down.
                        _mHidHandle = FileIo.CreateFile(pathNames[z], 0, 3, IntPtr.Zero, 3, 0, 0);
                        if (!_mHidHandle.IsInvalid)
                        {
                            // HidD_GetAttributes requires the structure's Size field to be filled
                            // in before the call.
                            _mHidInterface.DeviceAttributes.Size = Marshal.SizeOf(_mHidInterface.DeviceAttributes);
                            if (Hid.HidD_GetAttributes(_mHidHandle, ref _mHidInterface.DeviceAttributes))
                            {
                                lNiDevVid = _mHidInterface.DeviceAttributes.VendorID;
                                lNiDevPid = _mHidInterface.DeviceAttributes.ProductID;
                                if ((lNiDevVid == niVendorId)
                                    && (lNiDevPid == niProductId))
                                {
                                    _connected = true;
                                    _mDevicePath = pathNames[z];
                                }
                                else
                                {
                                    _connected = false;
                                    _mHidHandle.Close();
                                }
                            }
                            else
                            {
                                _connected = false;
                                _mHidHandle.Close();
                            }
                        }
                        z++;
                    }
                    while (!((_connected) || (z == pathNames.Length)));
                }

                if (_connected)
                {
                    // Registers this control's window for device-change messages about the matched
                    // path; they arrive in WndProc.
                    var hidDev = _hidLib.RegisterForDeviceNotifications(_mDevicePath, _userControl.Handle, hidGuid, ref _niCallbackHandle);
                    _mHidInterface.Capabilities = _mHidInterface.GetDeviceCapabilities(_mHidHandle);
                    if (hidDev)
                    {
                        _manufacturerString = _mHidInterface.GetHidUsage(_mHidInterface.Capabilities);
                        var numberOfInputBuffers = 0;
                        try
                        {
                            // The buffer count is read but its failure is only reported, so a
                            // driver that rejects the query still gets connected.
                            _mHidInterface.GetNumberOfInputBuffers(_mHidHandle, ref numberOfInputBuffers);
                        }
                        catch (Exception ex)
                        {
                            MessageOnError(Name, ex);
                        }
                        // The probe handle had no access rights, so it is closed and replaced by a
                        // read/write handle on the same path before the stream is built over it.
                        _mHidHandle.Close();
                        _mHidHandle = FileIo.CreateFile(_mDevicePath, 0xC0000000, 3, IntPtr.Zero, 3, 0, 0);
                        if (!_mHidHandle.IsInvalid)
                        {
                            if (_mHidInterface.Capabilities.InputReportByteLength > 0)
                            {
                                // The stream buffer is sized to one input report, and passing
                                // false for isAsync makes Read and Write block until they
                                // complete.
                                var readBuffer = new byte[_mHidInterface.Capabilities.InputReportByteLength];
                                _hidDevice = new FileStream(_mHidHandle, FileAccess.ReadWrite, readBuffer.Length, false);
                            }
                            // Discards input reports queued before this connection, so the first
                            // read after a command returns a reply to it.
                            _mHidInterface.FlushQueue(_mHidHandle);
                        }
                    }
                }
                // With no matching device the grid is emptied, since the listed devices can no
                // longer be reached.
                if (!_connected)
                {
                    DisableButton();
                }
            }
            catch (Exception ex)
            {
                MessageOnError(Name, ex);
            }
        }

        /// <summary>
        /// Empties the device grid by removing row 0 until none remain; as rows go,
        /// SelectionChanged can fire, and once nothing is selected it disables the address group
        /// box.
        /// </summary>
        private void DisableButton()
        {
            while (_dgvAddressing.RowCount > 0)
            {
                _dgvAddressing.Rows.RemoveAt(0);
            }
        }

        /// <summary>
        /// Inspects device-change messages before normal processing; any exception is shown and
        /// then rethrown so it is not swallowed inside the message loop.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // WM_DEVICECHANGE
                if (m.Msg == 0x0219)
                {
                    CompleteWindowsProc(m);
                }
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                MessageOnError(Name, ex);
                throw;
            }
        }

        /// <summary>
        /// Both arrival and removal hand the message and the stored path to DeviceNameMatch.
        /// Neither branch changes _connected; a lost device is noticed when a later send or
        /// PrecheckConnection reopens the connection.
        /// </summary>
        private void CompleteWindowsProc(Message m)
        {
            try
            {
                // For WM_DEVICECHANGE, WParam carries the event code.
                var bufInt = m.WParam.ToInt32();
                // DBT_DEVICEARRIVAL = 0x8000 || DBT_DEVICEREMOVECOMPLETE = 0x8004
                if (bufInt == 0x8000)
                {
                    // arrival of hid device.
                    _hidLib.DeviceNameMatch(m, _mDevicePath);
                }
                else if (bufInt == 0x8004) // device discconected
                {
                    _hidLib.DeviceNameMatch(m, _mDevicePath);
                }
            }
            catch (Exception ex)
            {
                MessageOnError(Name, ex);
                throw;
            }
        }

        /// <summary>
        /// Shows a modal error box naming the caller passed in and the method in which the
        /// exception was raised.
        /// </summary>
        private void MessageOnError(string errorfunc, Exception ex)
        {
            string messageText = null;
            string messageCaption = null;

            messageText = "Error " + ex.Message + " occured in " + errorfunc + " [" + ex.TargetSite.Name; 

            messageCaption = "Error";
            MessageBox.Show(messageText, messageCaption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Reruns the probe, which first closes any open connection, so it also serves as a
        /// reconnect.
        /// </summary>
        private void openConnection_Click(object sender, EventArgs e)
        {
            hidLibOpenDatw();
        }

        /// <summary>
        /// Runs discovery that keeps existing short addresses and only searches devices without
        /// one.
        /// </summary>
        private void hidDiscover_Button_Click(object sender, EventArgs e)
        {
            HidDiscover(false);
        }

        /// <summary>
        /// Asks for confirmation first, because this path broadcasts frames that clear every
        /// device's short address and remove it from all 16 groups before searching.
        /// </summary>
        private void btnScanGroups_Click(object sender, EventArgs e)
        {
            if (TTMessageBox.Show(dalitable.Properties.Resources.UcDaliAddressingBtnScanGroupsClickConfirm, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                HidDiscover(true);
            }
        }

        /// <summary>
        /// Prepares and starts discovery. The grid is emptied before the connection check, so a
        /// failed check also leaves it empty; on success both scan buttons are disabled and the
        /// progress bar is reset until the stop step re-enables them.
        /// </summary>
        private void HidDiscover(bool adrassRange)
        {
            _discoveryTotalGroups = adrassRange;
            DisableButton();
            if (!PrecheckConnection())
            {
                return;
            }
            hidDiscover_Button.Enabled = false;
            btnScanGroups.Enabled = false;
            _discoveryProgressBar.Visible = true;
            _discoveryProgressBar.Value = 0;

            // The first tick comes 15 ms later, and each tick re-enables the timer until the state
            // becomes DISCOVERY_IDLE.
            _discoveryState = discovery_state.DISCOVERY_START;
            delayTimer.Interval = 15;
            delayTimer.Enabled = true;
        }

        /// <summary>
        /// Reopens the connection on each call, since hidLibOpenDatw closes the old one first, and
        /// returns false after telling the user when no matching device is found. Timestamps before
        /// and after the reopen go to the console.
        /// </summary>
        private bool PrecheckConnection()
        {
            Console.WriteLine("temp check 1: " + DateTime.Now.ToString("hh:mm:ss.fff"));
            hidLibOpenDatw();
            Console.WriteLine("temp check 2: " + DateTime.Now.ToString("hh:mm:ss.fff"));
            if (!_connected)
            {
                TTMessageBox.Show(dalitable.Properties.Resources.OpenConnectionFirst, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the selected device to the address typed in the box. If another listed device
        /// already holds that address, the two are swapped through a spare address; otherwise one
        /// address change is sent. The grid is updated from the values sent, not read back from the
        /// devices.
        /// </summary>
        private void ButtonDeviceAddress_Click(object sender, EventArgs eventArgs)
        {
            if (!PrecheckConnection())
            {
                return;
            }
            if (_dgvAddressing.SelectedRows.Count == 0) return;
            // The address column holds the int written by InsertDeviceRow, read back as text and
            // parsed.
            var srcAddress = int.Parse(_dgvAddressing.SelectedRows[0].Cells[0].Value.ToString());
            // Mono's NumericUpDown leaves one keystroke typed after its text was set to the text
            // it showed unparsed (the keystroke only ends that change), so the typed text is set
            // again for the box to take it before its Value is read.
            var typedAddress = numericUpDownDeviceAddress.Text;
            numericUpDownDeviceAddress.Text = "";
            numericUpDownDeviceAddress.Text = typedAddress;
            var newAddress = (int)numericUpDownDeviceAddress.Value;
            // Choosing the address the device already has sends nothing.
            if (newAddress == srcAddress) return;
            // A row with the target address means a swap, and that row then shows the source
            // address.
            var addressRow = FindDataGridViewRowThatEquals(newAddress);
            if (addressRow != null)
            {
                DoSwitchDeviceAddress(newAddress, srcAddress);
                addressRow.Cells[0].Value = srcAddress;
            }
            else
            {
                UpdateDeviceAddress(srcAddress, newAddress);
            }
            // Re-running the selection handler highlights the device at its new address, because
            // that address differs from the one highlighted last.
            _dgvAddressing.SelectedRows[0].Cells[0].Value = newAddress;
            _dgvAddressing_SelectionChanged(sender, eventArgs);
        }

        /// <summary>
        /// Swaps two devices' short addresses through a spare one, since two devices can't be given
        /// each other's address directly. Example with newAddress 3, srcAddress 7 and spare 63: the
        /// device at 3 moves to 63, the device at 7 moves to 3, and the device at 63 moves to 7.
        /// </summary>
        private void DoSwitchDeviceAddress(int newAddress, int srcAddress)
        {
            //NewAddress->lesSwithedOff
            //Src->newAddress
            //lesSwithedOff->Src
            int lesSwithedOff = GetFreeDeviceAddress();
            // -1 means all 64 addresses appear in the grid, so there is nowhere to park a device
            // and no frame is sent.
            if (lesSwithedOff == -1)
            {
                TTMessageBox.Show(dalitable.Properties.Resources.UcDaliAddressing_DoSwitchDeviceAddress_No_Available_DALI_Address_Disable_all_luminaires);
                return;
            }

            UpdateDeviceAddress(newAddress, lesSwithedOff);
            // Each move is two frames; the 150 ms sleep separates them from the next move's frames
            // and blocks the UI thread meanwhile.
            Thread.Sleep(150);
            UpdateDeviceAddress(srcAddress, newAddress);
            Thread.Sleep(150);
            UpdateDeviceAddress(lesSwithedOff, srcAddress);
        }

        /// <summary>
        /// Changes one device's short address with two frames: DTR is loaded with the new address
        /// in short-address form, then the device at srcAddress alone is told to store DTR as its
        /// short address. Neither frame expects a reply, and both wait 25 ms after sending.
        /// </summary>
        private void UpdateDeviceAddress(int srcAddress, int newAddress)
        {
            DataTransferBuffer commandNum = 0xA3;
            // The address goes into bits 1 to 6 with bit 0 set: newAddress 7 gives 14 + 1 = 15,
            // and newAddress 63 gives 126 + 1 = 127.
            byte opcode = (byte)(0x00 + ((newAddress << 1) & 0x7F) + 1);
            byte bRecBuf1, bRecBuf2;
            hid_send_dali_2w_devtype(commandNum, opcode, false, true, out bRecBuf1, out bRecBuf2);

            // Selector bit 1 plus srcAddress in bits 1 to 6: srcAddress 5 gives 10 + 1 = 11, and
            // opcode 128 is the store-DTR-as-short-address command from the table.
            commandNum = (byte)(1 + ((byte)(srcAddress * 2) & 0x7E));
            opcode = 128;
            hid_send_dali_2w_devtype(commandNum, opcode, false, true, out bRecBuf1, out bRecBuf2);
        }

        /// <summary>
        /// Returns the highest address from 63 down to 0 that no grid row holds, or -1 when all 64
        /// are taken. With rows 0 to 62 it returns 63; with rows that include 63 and 62 but not 61
        /// it returns 61.
        /// </summary>
        private int GetFreeDeviceAddress()
        {
            var knownDeviceList = new List<int>();
            foreach (DataGridViewRow row in _dgvAddressing.Rows)
            {
                knownDeviceList.Add(int.Parse(row.Cells[0].Value.ToString()));
            }
            for (var i = 63; i >= 0; i--)
            {
                if (!knownDeviceList.Contains(i)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Linear search over the parsed address column; returns the first matching row, or null
        /// when no row has that address.
        /// </summary>
        private DataGridViewRow FindDataGridViewRowThatEquals(int value)
        {
            foreach (DataGridViewRow row in _dgvAddressing.Rows)
            {
                if (value == int.Parse(row.Cells[0].Value.ToString())) return row;
            }
            return null;
        }

        /// <summary>
        /// Looks up a command by enum value with a linear scan and returns its two frame bytes and
        /// whether a reply is expected. On a miss it returns false with both bytes 0 and no reply
        /// expected; callers here use the outputs without checking the result.
        /// </summary>
        private bool Findcommand(dali_cmd_number addCmdNum, out byte PtCmdCode, out byte PtCmdType, out bool ExpectAnswer)
        {
            PtCmdCode = 0;
            PtCmdType = 0;
            ExpectAnswer = false;

            for (var i = 0; i < _commands.Length; i++)
            {
                if (addCmdNum == _commands[i].Number)
                {
                    PtCmdCode = _commands[i].Code;
                    PtCmdType = _commands[i].Type;
                    ExpectAnswer = _commands[i].ExpectAnswer;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps the device-type byte from a DALI query to a localized name; values 0 to 10 have
        /// their own strings and anything else gets the unknown string.
        /// </summary>
        private string FindDaliDevType(byte devType)
        {
            var sDevType = "";

            switch (devType)
            {
                case 0:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Fluorescent_Lamps;
                    break;
                case 1:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Self_Contained_Emergency_Lighting;
                    break;
                case 2:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Discharge_Light_source__except_fluorescent__;
                    break;
                case 3:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Low_Voltage_Halogen_Lamps;
                    break;
                case 4:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Incandescent_Lamps;
                    break;
                case 5:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Device_Type_5;
                    break;
                case 6:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Conversion_to_D_C;
                    break;
                case 7:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Device_Type_7;
                    break;
                case 8:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_LED_Modules;
                    break;
                case 9:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Switching_relay;
                    break;
                case 10:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Color_Control;
                    break;
                default:
                    sDevType = Resources.Strings.UcDaliAddressing_FindDaliDevType_Unknown;
                    break;
            }

            return sDevType;
        }

        /// <summary>
        /// Returns the lowest address missing from the grid, which must be sorted ascending as
        /// InsertDeviceRow keeps it. It stops at the first row whose value exceeds its index: rows
        /// 0, 1, 3 give 2, rows 1, 2 give 0, and rows 0, 1, 2 run off the end and give 3. Callers
        /// check that fewer than 64 rows exist, so the result stays within 0 to 63.
        /// </summary>
        private byte FindFirstFreeAddress()
        {
            byte address = 0;
            for (; address < _dgvAddressing.RowCount; address++)
            {
                if (address < int.Parse(_dgvAddressing.Rows[address].Cells[0].Value.ToString()))
                {
                    break;
                }
            }
            return address;
        }

        /// <summary>
        /// Inserts an address into the sorted grid by appending an empty row and shifting later
        /// rows down one by copying their three cells. With rows 2, 5, 9 and address 6, the search
        /// stops at index 2, row 3 takes 9, and row 2 gets 6 with blank type and version. An equal
        /// address goes after the existing one, because the search uses a strict less-than.
        /// </summary>
        private void InsertDeviceRow(uint address)
        {
            _dgvAddressing.Rows.Add();
            var index = 0;
            // With one row there is nothing to search or shift, so index stays 0.
            if (_dgvAddressing.RowCount > 1)
            {
                for (; index < _dgvAddressing.RowCount - 1; index++)
                {
                    if (address < int.Parse(_dgvAddressing.Rows[index].Cells[0].Value.ToString()))
                    {
                        break;
                    }
                }
                for (var i = _dgvAddressing.RowCount - 1; i > index; i--)
                {
                    _dgvAddressing.Rows[i].Cells[0].Value = _dgvAddressing.Rows[i - 1].Cells[0].Value;
                    _dgvAddressing.Rows[i].Cells[1].Value = _dgvAddressing.Rows[i - 1].Cells[1].Value;
                    _dgvAddressing.Rows[i].Cells[2].Value = _dgvAddressing.Rows[i - 1].Cells[2].Value;
                }
            }
            _dgvAddressing.Rows[index].Cells[0].Value = (int)address;
            _dgvAddressing.Rows[index].Cells[1].Value = "";
            _dgvAddressing.Rows[index].Cells[2].Value = "";
            // When the grid was empty before, the selection handler is called directly so the new
            // first row enables the address box.
            if (_dgvAddressing.Rows.Count == 1)
            {
                _dgvAddressing_SelectionChanged(_dgvAddressing, null);
            }
        }

        /// <summary>
        /// Writes the type name into the first row whose address matches; nothing changes if no row
        /// does.
        /// </summary>
        private void SetDeviceType(uint address, byte devType)
        {
            for (var i = 0; i < _dgvAddressing.RowCount; i++)
            {
                if (address == int.Parse(_dgvAddressing.Rows[i].Cells[0].Value.ToString()))
                {
                    _dgvAddressing.Rows[i].Cells[1].Value = FindDaliDevType(devType);
                    return;
                }
            }
        }

        /// <summary>
        /// Writes the version number as text into the first row whose address matches; nothing
        /// changes if no row does.
        /// </summary>
        private void SetDeviceVersion(uint address, byte version)
        {
            for (var i = 0; i < _dgvAddressing.RowCount; i++)
            {
                if (address == int.Parse(_dgvAddressing.Rows[i].Cells[0].Value.ToString()))
                {
                    _dgvAddressing.Rows[i].Cells[2].Value = version.ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the grid without sending anything on the bus.
        /// </summary>
        private void clearDevices_Click(object sender, EventArgs e)
        {
            DisableButton();
        }

        /// <summary>
        /// One step of the discovery state machine per tick. Both paths send TERMINATE and
        /// INITIALISE; the reset path then clears short addresses and groups, while the other path
        /// first polls addresses 0 to 63 to list existing devices. Both then run the random-address
        /// search: RANDOMISE, a binary search with compares, and for each device found, program a
        /// free short address, withdraw it and read its type and version. The search repeats until
        /// a compare at 0xFFFFFF goes unanswered, then the stop step sends its broadcast frames and
        /// restores the UI.
        /// </summary>
        private void delayTimer_Tick(object sender, EventArgs e)
        {
            // Stopped on entry and restarted at the end with the Interval the step chose, so each
            // Interval is the pause after that step's frames.
            delayTimer.Enabled = false;
            // Losing the connection at any step sends the machine to its stop step, whose sends
            // try to reconnect.
            if (!_connected)
            {
                _discoveryState = discovery_state.DISCOVERY_STOP;
            }

            bool expectAnswer;
            byte cmdCode, cmdType;
            bool answered;
            byte recData, recStatus;

            switch (_discoveryState)
            {
                // Starts with TERMINATE to end any earlier initialise state on the bus.
                case discovery_state.DISCOVERY_START:
                    IncrementProgress(1);
                    Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                    _discoveryState = discovery_state.DISCOVERY_TERMINATE;
                    delayTimer.Interval = 30;
                    break;

                case discovery_state.DISCOVERY_TERMINATE:
                    IncrementProgress(1);
                    // INITIALISE is sent with the table's data byte 0, which in DALI admits every
                    // device to the special addressing commands.
                    Findcommand(dali_cmd_number.DALI_CMD_INITIALISE, out cmdCode, out cmdType, out expectAnswer);
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                    _discoveryState = discovery_state.DISCOVERY_INITIALISE;
                    delayTimer.Interval = 60;
                    break;

                case discovery_state.DISCOVERY_INITIALISE:
                    // Reset path: clears the grid, then loads DTR with 0xFF so the next step can
                    // store it as every device's short address; in DALI, 0xFF means no short
                    // address.
                    if (_discoveryTotalGroups)
                    {
                        IncrementProgress(1);
                        DisableButton();
                        Findcommand(dali_cmd_number.DALI_CMD_DATA_TRANSFER_REGISTER_DTR, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, 0xFF, expectAnswer, false, out recData, out recStatus);
                        _discoveryState = discovery_state.DISCOVERY_RESET_DTR;
                        delayTimer.Interval = 30;
                    }
                    else
                    {
                        // Address-keeping path: polls all 64 short addresses in one tick,
                        // comparing each with the sorted grid row at rowIndex to tell known
                        // devices from new ones. A new device that answers gets a row and a type
                        // and version query; a known device that stays silent loses its row. Each
                        // address adds 2 to the progress bar, 128 in all.
                        byte rowIndex = 0;
                        for (uint address = 0; address < 64; address++)
                        {
                            IncrementProgress(2);
                            var knownDevice = false;
                            if (rowIndex < _dgvAddressing.RowCount)
                            {
                                _device = byte.Parse(_dgvAddressing.Rows[rowIndex].Cells[0].Value.ToString());
                                if (address == _device)
                                {
                                    knownDevice = true;
                                }
                            }

                            Findcommand(dali_cmd_number.DALI_CMD_QUERY_CONTROL_GEAR, out cmdCode, out cmdType, out expectAnswer);
                            // Puts the address in bits 1 to 6 beside the selector bit: address 5
                            // gives 1 | 10 = 11, with opcode 145 as the second byte.
                            cmdCode |= (byte)(address << 1);
                            answered = hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                            if (answered)
                            {
                                if (!knownDevice)
                                {
                                    InsertDeviceRow(address);

                                    Findcommand(dali_cmd_number.DALI_CMD_QUERY_DEVICE_TYPE, out cmdCode, out cmdType, out expectAnswer);
                                    cmdCode |= (byte)(address << 1);
                                    if (hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus))
                                    {
                                        SetDeviceType(address, recData);
                                    }

                                    Findcommand(dali_cmd_number.DALI_CMD_QUERY_VERSION_NUMBER, out cmdCode, out cmdType, out expectAnswer);
                                    cmdCode |= (byte)(address << 1);
                                    if (hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus))
                                    {
                                        SetDeviceVersion(address, recData);
                                    }
                                }
                                // Advanced on every answering address, since a new device's row
                                // was just inserted at this index and a known one was already
                                // there.
                                rowIndex++;
                            }
                            else if (knownDevice)
                            {
                                // rowIndex is not advanced, so the next row moves into this index
                                // and is compared with the next address.
                                _dgvAddressing.Rows.RemoveAt(rowIndex);
                            }
                        }

                        // TERMINATE waits 25 ms after sending before INITIALISE with 0xFF, which
                        // in DALI admits only devices without a short address, so listed devices
                        // keep theirs.
                        Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, true, out recData, out recStatus);
                        Findcommand(dali_cmd_number.DALI_CMD_INITIALISE, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, 0xFF, expectAnswer, false, out recData, out recStatus);
                        // Presetting 15 makes the remove-from-group step go straight to
                        // randomising and skip group removal.
                        _searchAddrState = 15;
                        _discoveryState = discovery_state.DISCOVERY_REMOVE_FROM_GROUP;
                        delayTimer.Interval = 60;
                    }
                    break;

                case discovery_state.DISCOVERY_RESET_DTR:
                    IncrementProgress(1);
                    Findcommand(dali_cmd_number.DALI_CMD_STORE_DTR_AS_SHORT_ADDRESS, out cmdCode, out cmdType, out expectAnswer);
                    // OR-ing 0xFE into the selector byte 1 gives 0xFF, the broadcast form, so
                    // every device stores DTR 0xFF as its short address.
                    hid_send_dali_2w_devtype((byte)(cmdCode | 0xFE), cmdType, expectAnswer, false, out recData, out recStatus);
                    _discoveryState = discovery_state.DISCOVERY_STORE_DTR_AS_SHORT_ADDRESS;
                    delayTimer.Interval = 60;
                    break;

                case discovery_state.DISCOVERY_STORE_DTR_AS_SHORT_ADDRESS:
                    IncrementProgress(1);
                    // The counter restarts at 0 as group 0 is removed here; the next state sends
                    // groups 1 to 15.
                    _searchAddrState = 0;
                    Findcommand(dali_cmd_number.DALI_CMD_REMOVE_FROM_GROUP_0, out cmdCode, out cmdType, out expectAnswer);
                    hid_send_dali_2w_devtype((byte)(cmdCode | 0xFE), cmdType, expectAnswer, false, out recData, out recStatus);
                    _discoveryState = discovery_state.DISCOVERY_REMOVE_FROM_GROUP;
                    delayTimer.Interval = 60;
                    break;

                // One remove-from-group broadcast per tick for groups 1 to 15, every 60 ms; at 16
                // the search bounds are set and RANDOMISE is broadcast. Progress rises by 1 only
                // on the first of these ticks.
                case discovery_state.DISCOVERY_REMOVE_FROM_GROUP:
                    _searchAddrState++;
                    if (_searchAddrState <= 15)
                    {
                        if (_searchAddrState == 1)
                        {
                            IncrementProgress(1);
                        }
                        Findcommand(RemoveFromGroupCommands[_searchAddrState], out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype((byte)(cmdCode | 0xFE), cmdType, expectAnswer, false, out recData, out recStatus);
                    }
                    else if (_searchAddrState == 16)
                    {
                        // Search bounds cover the whole 24-bit range: _searchAddrLow 0 against
                        // _searchAddrHigh 0xFFFFFF makes the next three ticks send every byte.
                        _searchAddrLow = 0;
                        _searchAddrHigh = 0xFFFFFF;
                        _searchAddrUpPerimeter = 0x1000000;
                        _searchAddrLowPerimeter = 0;
                        Findcommand(dali_cmd_number.DALI_CMD_RANDOMISE, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                        _discoveryState = discovery_state.DISCOVERY_SEARCH_ADDR;
                        delayTimer.Interval = 60;
                    }
                    break;

                // Loads _searchAddrHigh into the devices one byte per tick, low, middle, then
                // high, sending only bytes that differ from _searchAddrLow. From 0 to 0xFFFFFF,
                // three ticks send 0xFF for each byte and _searchAddrLow becomes 0x0000FF,
                // 0x00FFFF, then 0xFFFFFF. From 0xFFFFFF to 0x800000, the low and middle bytes go
                // to 0x00 and then the high byte to 0x80. Once all three match, the next tick
                // sends COMPARE.
                case discovery_state.DISCOVERY_SEARCH_ADDR:
                    if ((byte)(_searchAddrLow & 0xFF) != (byte)(_searchAddrHigh & 0xFF))
                    {
                        _searchAddrLow &= 0xFFFF00u;
                        _searchAddrLow |= _searchAddrHigh & 0xFFu;
                        Findcommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_L, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, (byte)(_searchAddrLow & 0xFF), expectAnswer, false, out recData, out recStatus);
                        delayTimer.Interval = 30;
                    }
                    else if ((byte)((_searchAddrLow >> 8) & 0xFF) != (byte)((_searchAddrHigh >> 8) & 0xFF))
                    {
                        _searchAddrLow &= 0xFF00FFu;
                        _searchAddrLow |= _searchAddrHigh & 0xFF00u;
                        Findcommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_M, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, (byte)((_searchAddrLow >> 8) & 0xFF), expectAnswer, false, out recData, out recStatus);
                        delayTimer.Interval = 30;
                    }
                    else if ((byte)((_searchAddrLow >> 16) & 0xFF) != (byte)((_searchAddrHigh >> 16) & 0xFF))
                    {
                        _searchAddrLow &= 0xFFFFu;
                        _searchAddrLow |= _searchAddrHigh & 0xFF0000u;
                        Findcommand(dali_cmd_number.DALI_CMD_SEARCH_ADDR_H, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, (byte)((_searchAddrLow >> 16) & 0xFF), expectAnswer, false, out recData, out recStatus);
                        delayTimer.Interval = 30;
                    }
                    else
                    {
                        // In DALI, a device answers COMPARE when its random address is less than
                        // or equal to the loaded search address.
                        Findcommand(dali_cmd_number.DALI_CMD_COMPARE, out cmdCode, out cmdType, out expectAnswer);
                        answered = hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                        // A compare at 0xFFFFFF tests whether any unaddressed device remains: an
                        // answer starts halving at (0x1000000 - 0) / 2 = 0x800000; silence ends
                        // discovery.
                        if (_searchAddrLow == 0xFFFFFF)
                        {
                            if (answered)
                            {
                                _searchAddrHigh = (_searchAddrUpPerimeter - _searchAddrLowPerimeter) / 2;
                                delayTimer.Interval = 15;
                            }
                            else
                            {
                                Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                                hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                                _discoveryState = discovery_state.DISCOVERY_STOP;
                                delayTimer.Interval = 30;
                            }
                        }
                        else if (answered)
                        {
                            // An answer moves the upper bound to the value just compared; the
                            // invariant is that some device answers at _searchAddrUpPerimeter and
                            // none at _searchAddrLowPerimeter.
                            _searchAddrUpPerimeter = _searchAddrLow;
                            // Bounds one apart mean the answering device's random address equals
                            // the upper bound, and an upper bound of 0 means a device answered at
                            // address 0; either way exactly one device is now selected for
                            // programming.
                            if (_searchAddrUpPerimeter == _searchAddrLowPerimeter + 1 || _searchAddrUpPerimeter == 0)
                            {
                                if (_dgvAddressing.RowCount < 64)
                                {
                                    // Takes the lowest address missing from the sorted grid; with
                                    // rows 0, 1, 3 this is 2, sent as (2 << 1) | 1 = 5.
                                    var shortAddress = FindFirstFreeAddress();
                                    Findcommand(dali_cmd_number.DALI_CMD_PROGRAM_SHORT_ADDRESS, out cmdCode, out cmdType, out expectAnswer);
                                    hid_send_dali_2w_devtype(cmdCode, (byte)((shortAddress << 1) | 1), expectAnswer, false, out recData, out recStatus);
                                    _discoveryState = discovery_state.DISCOVERY_PROGRAM_SHORT_ADDRESS;
                                    delayTimer.Interval = 30;
                                }
                                else
                                {
                                    // All 64 addresses are listed, so the search ends instead of
                                    // programming another device.
                                    Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                                    _discoveryState = discovery_state.DISCOVERY_STOP;
                                    delayTimer.Interval = 30;
                                }
                            }
                            else
                            {
                                // Moves the target halfway down toward the lower bound: with
                                // bounds 0 and 0x800000 the next target is 0x800000 - 0x400000 =
                                // 0x400000.
                                _searchAddrHigh = _searchAddrUpPerimeter - (_searchAddrUpPerimeter - _searchAddrLowPerimeter) / 2;
                                delayTimer.Interval = 15;
                            }
                        }
                        else
                        {
                            // Silence moves the lower bound up to the value just compared.
                            _searchAddrLowPerimeter = _searchAddrLow;
                            if (_searchAddrUpPerimeter == _searchAddrLowPerimeter + 1)
                            {
                                // With bounds one apart, the next compare targets the upper bound,
                                // which is known to answer, so the following tick reaches the
                                // found branch.
                                _searchAddrHigh = _searchAddrUpPerimeter;
                            }
                            else
                            {
                                // Moves the target halfway up: with bounds 0x800000 and 0x1000000
                                // the next target is 0xC00000.
                                _searchAddrHigh = _searchAddrLowPerimeter + (_searchAddrUpPerimeter - _searchAddrLowPerimeter) / 2;
                            }
                            delayTimer.Interval = 15;
                        }
                    }
                    break;

                // Asks the selected device for its short address to confirm programming; an answer
                // lists the device and withdraws it, silence ends discovery.
                case discovery_state.DISCOVERY_PROGRAM_SHORT_ADDRESS:
                    IncrementProgress(1);
                    Findcommand(dali_cmd_number.DALI_CMD_QUERY_SHORT_ADDRESS, out cmdCode, out cmdType, out expectAnswer);
                    answered = hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                    if (answered)
                    {
                        // The reply carries the address in bits 1 to 6, as programmed, so shifting
                        // right one bit recovers it; the grid row uses this reply, not the address
                        // that was requested.
                        _device = (byte)(recData >> 1);
                        InsertDeviceRow(_device);
                        // In DALI, WITHDRAW excludes the selected device from later compares while
                        // it stays initialised, so the next search skips it.
                        Findcommand(dali_cmd_number.DALI_CMD_WITHDRAW, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                        _discoveryState = discovery_state.DISCOVERY_GET_INFO;
                    }
                    else
                    {
                        Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                        hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                        _discoveryState = discovery_state.DISCOVERY_STOP;
                    }
                    delayTimer.Interval = 30;
                    break;

                // Reads the new device's type and version by its short address, then resets the
                // bounds for the next device.
                case discovery_state.DISCOVERY_GET_INFO:
                    IncrementProgress(1);
                    Findcommand(dali_cmd_number.DALI_CMD_QUERY_DEVICE_TYPE, out cmdCode, out cmdType, out expectAnswer);
                    cmdCode |= (byte)(_device << 1);
                    if (hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus))
                    {
                        SetDeviceType(_device, recData);
                    }
                    Findcommand(dali_cmd_number.DALI_CMD_QUERY_VERSION_NUMBER, out cmdCode, out cmdType, out expectAnswer);
                    cmdCode |= (byte)(_device << 1);
                    if (hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus))
                    {
                        SetDeviceVersion(_device, recData);
                    }
                    // Setting _searchAddrLow to 0 against 0xFFFFFF makes the next three ticks
                    // resend every search-address byte, whatever the devices last received.
                    _searchAddrLow = 0;
                    _searchAddrHigh = 0xFFFFFF;
                    _searchAddrUpPerimeter = 0x1000000;
                    _searchAddrLowPerimeter = 0;
                    _discoveryState = discovery_state.DISCOVERY_SEARCH_ADDR;
                    delayTimer.Interval = 15;
                    break;

                // Ends the session with TERMINATE and marks the machine idle so the timer is not
                // restarted. It then loads DTR with 0, broadcasts store-DTR-as-fade-time so fades
                // take the value 0, and broadcasts a direct level of 1 to every device before
                // restoring the UI.
                case discovery_state.DISCOVERY_STOP:
                    Findcommand(dali_cmd_number.DALI_CMD_TERMINATE, out cmdCode, out cmdType, out expectAnswer);
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);
                    _discoveryState = discovery_state.DISCOVERY_IDLE;

                    Findcommand(dali_cmd_number.DALI_CMD_DATA_TRANSFER_REGISTER_DTR, out cmdCode, out cmdType, out expectAnswer);
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);

                    Findcommand(dali_cmd_number.DALI_CMD_STORE_THE_DTR_AS_FADE_TIME, out cmdCode, out cmdType, out expectAnswer);
                    cmdCode |= 0xFE;
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);

                    // OR-ing 0xFE into the table's first byte of 0 gives 0xFE, a broadcast frame
                    // whose clear low bit makes the second byte a direct light level, here 1.
                    Findcommand(dali_cmd_number.DALI_CMD_NO_COMMAND, out cmdCode, out cmdType, out expectAnswer);
                    cmdCode |= 0xFE;
                    cmdType = 1;
                    hid_send_dali_2w_devtype(cmdCode, cmdType, expectAnswer, false, out recData, out recStatus);

                    _discoveryProgressBar.Visible = false;
                    hidDiscover_Button.Enabled = true;
                    btnScanGroups.Enabled = true;
                    break;
            }

            // Only DISCOVERY_IDLE leaves the timer off; every other state schedules another tick
            // after the Interval it set.
            if (_discoveryState != discovery_state.DISCOVERY_IDLE)
            {
                delayTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Adds to the progress bar but clamps at Maximum, which is 140: a value of 139 plus a step
        /// of 2 becomes 140 instead of going out of range.
        /// </summary>
        private void IncrementProgress(int step)
        {
            if (_discoveryProgressBar.Value + step >= _discoveryProgressBar.Maximum)
            {
                _discoveryProgressBar.Value = _discoveryProgressBar.Maximum;
                return;
            }
            _discoveryProgressBar.Value += step;
        }

        /// <summary>
        /// Sends one two-byte DALI frame as a three-byte output report and returns true only when a
        /// reply with status 2 or 3 arrives. When a reply is expected, or waitAfterSend is set, it
        /// busy-waits 25 ms after writing. Replies are read up to 40 times, with a 15 ms busy wait
        /// after each empty read. IO and cancellation exceptions are swallowed and yield false, and
        /// a stream that can't write or read closes the connection.
        /// </summary>
        private bool hid_send_dali_2w_devtype(byte address, byte data, bool expectAnswer, bool waitAfterSend, out byte recData, out byte recStatus)
        {
            var answered = false;
            var readCount = 0;
            recData = 0;
            recStatus = 0;
            _readRetry++;

            // A dropped connection is reopened before sending, which repeats the whole device
            // probe.
            if (!_connected)
            {
                hidLibOpenDatw();
            }

            if (_connected && !_mHidHandle.IsInvalid)
            {
                // Report ID 0 first, then the two frame bytes exactly as given.
                _xferBuffer[0] = 0;
                _xferBuffer[1] = address;
                _xferBuffer[2] = data;
                if (_hidDevice.CanWrite)
                {
                    try
                    {
                        _hidDevice.Write(_xferBuffer, 0, _xferBuffer.Length);
                        if (waitAfterSend | expectAnswer)
                        {
                            _stopWatch.Reset();
                            _stopWatch.Start();
                            while (_stopWatch.ElapsedMilliseconds < 25)
                            {
                            }
                        }

                        // Frames without a reply, and devices with no input reports, skip the read
                        // and return false.
                        if (expectAnswer && _mHidInterface.Capabilities.InputReportByteLength > 0)
                        {
                            if (_hidDevice.CanRead)
                            {
                                _receiveBuffer[0] = 0;
                                _receiveBuffer[1] = 0;
                                _receiveBuffer[2] = 0;
                                do
                                {
                                    // Each Read waits for an input report from the device, so
                                    // every empty report costs one read plus a 15 ms busy wait.
                                    _hidDevice.Read(_receiveBuffer, 0, _receiveBuffer.Length);
                                    // A zero status byte means no reply yet; with 40 tries the
                                    // spinning alone adds up to about 600 ms.
                                    if (_receiveBuffer[1] == 0)
                                    {
                                        _stopWatch.Reset();
                                        _stopWatch.Start();
                                        while (_stopWatch.ElapsedMilliseconds < 15)
                                        {
                                        }
                                    }
                                    readCount++;
                                }
                                while (_receiveBuffer[1] == 0 && readCount < 40);

                                recStatus = _receiveBuffer[1];
                                recData = _receiveBuffer[2];
                                // Any other non-zero status is copied to recStatus but counts as
                                // no answer.
                                if (recStatus == 2 || recStatus == 3)
                                {
                                    answered = true;
                                }
                            }
                            else
                            {
                                CloseConnection();
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
                else
                {
                    CloseConnection();
                }
            }

            return answered;
        }

        /// <summary>
        /// Updates the address group box for the selected row and, when its address differs from
        /// the last one highlighted, picks out that device on the bus. It first broadcasts a direct
        /// level of 1 to every device, then sends a direct level of 0xFE to the selected address,
        /// so the selected luminaire is lit at a higher level than all the others.
        /// </summary>
        private void _dgvAddressing_SelectionChanged(object sender, EventArgs e)
        {
            if (_dgvAddressing.SelectedRows.Count > 0)
            {
                if (_dgvAddressing.SelectedRows[0].Cells[0].Value != null)
                {
                    _deviceAdressSelectedIndex = int.Parse(_dgvAddressing.SelectedRows[0].Cells[0].Value.ToString());
                    _gbDeviceAddress.Enabled = true;
                    _gbDeviceAddress.Text = dalitable.Properties.Resources.UcDaliAddressingDeviceAddress + _deviceAdressSelectedIndex;
                    if (_deviceAdressSelectedIndex != _addressingDataGridIndex)
                    {
                        byte opcode;
                        byte bDeviceTypeBuf1;
                        bool bDeviceTypeIsEeprom;
                        byte bRecBuf1, bRecBuf2;
                        Findcommand(dali_cmd_number.DALI_CMD_NO_COMMAND, out opcode, out bDeviceTypeBuf1, out bDeviceTypeIsEeprom);
                        // OR-ing 0xFE into the table's first byte of 0 gives the broadcast
                        // direct-level frame; the second byte 1 is the level.
                        opcode |= 0xFE;
                        bDeviceTypeBuf1 = 1;
                        hid_send_dali_2w_devtype(opcode, bDeviceTypeBuf1, bDeviceTypeIsEeprom, false, out bRecBuf1,
                            out bRecBuf2);

                        Findcommand(dali_cmd_number.DALI_CMD_NO_COMMAND, out opcode, out bDeviceTypeBuf1, out bDeviceTypeIsEeprom);
                        // The address in bits 1 to 6 with the low bit clear makes this a
                        // direct-level frame to that device alone: address 5 gives 10, with level
                        // 0xFE.
                        opcode |= (byte)(0x7E & ((byte)(_deviceAdressSelectedIndex * 2)));
                        bDeviceTypeBuf1 = 0xFE;
                        hid_send_dali_2w_devtype(opcode, bDeviceTypeBuf1, bDeviceTypeIsEeprom, false, out bRecBuf1, out bRecBuf2);
                        _addressingDataGridIndex = _deviceAdressSelectedIndex;
                        return;
                    }
                }
                else
                {
                    // A selected row whose address cell is still empty disables the address box.
                    _gbDeviceAddress.Enabled = false;
                    _gbDeviceAddress.Text = dalitable.Properties.Resources.UcDaliAddressingSelectedDevice;
                }
            }
            else
            {
                _gbDeviceAddress.Enabled = false;
                _gbDeviceAddress.Text = dalitable.Properties.Resources.UcDaliAddressingSelectedDevice;
            }
        }

        private void DgvAddressing_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void _gbDeviceAddress_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container, which owns delayTimer and so stops further ticks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
                _components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer controls. The grid's three columns must stay in the order address,
        /// type, version, because the rest of the class reads and writes cells by index 0, 1 and 2.
        /// Single, full-row selection makes SelectedRows[0] the one chosen row, the address box's
        /// maximum of 63 matches the 64 short addresses, and the progress bar's maximum of 140 is
        /// what IncrementProgress clamps to.
        /// </summary>
        private void InitializeComponent()
        {
            _components = new Container();
            var resources = new ComponentResourceManager(typeof(UcDaliAddressing));
            _dgvAddressing = new DataGridView();
            ColumnAddress = new DataGridViewTextBoxColumn();
            ColumnDeviceType = new DataGridViewTextBoxColumn();
            ColumnVersion = new DataGridViewTextBoxColumn();
            hidDiscover_Button = new Button();
            delayTimer = new System.Windows.Forms.Timer(_components);
            _gbDeviceAddress = new GroupBox();
            buttonDeviceAddress = new Button();
            numericUpDownDeviceAddress = new NumericUpDown();
            labelDeviceAddress = new Label();
            tableLayoutPanel = new TableLayoutPanel();
            panelDevices = new Panel();
            panelCommands = new Panel();
            _discoveryProgressBar = new ProgressBar();
            btnScanGroups = new Button();
            ((ISupportInitialize)_dgvAddressing).BeginInit();
            _gbDeviceAddress.SuspendLayout();
            ((ISupportInitialize)numericUpDownDeviceAddress).BeginInit();
            tableLayoutPanel.SuspendLayout();
            panelDevices.SuspendLayout();
            panelCommands.SuspendLayout();
            SuspendLayout();
            // 
            // _dgvAddressing
            // 
            _dgvAddressing.AllowUserToAddRows = false;
            _dgvAddressing.AllowUserToDeleteRows = false;
            _dgvAddressing.AllowUserToResizeRows = false;
            _dgvAddressing.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvAddressing.Columns.AddRange(new DataGridViewColumn[] { ColumnAddress, ColumnDeviceType, ColumnVersion });
            resources.ApplyResources(_dgvAddressing, "_dgvAddressing");
            _dgvAddressing.MultiSelect = false;
            _dgvAddressing.Name = "_dgvAddressing";
            _dgvAddressing.RowHeadersVisible = false;
            _dgvAddressing.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgvAddressing.CellContentClick += DgvAddressing_CellContentClick;
            _dgvAddressing.SelectionChanged += _dgvAddressing_SelectionChanged;
            // 
            // ColumnAddress
            // 
            ColumnAddress.Frozen = true;
            resources.ApplyResources(ColumnAddress, "ColumnAddress");
            ColumnAddress.MaxInputLength = 2;
            ColumnAddress.Name = "ColumnAddress";
            ColumnAddress.ReadOnly = true;
            // 
            // ColumnDeviceType
            // 
            ColumnDeviceType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(ColumnDeviceType, "ColumnDeviceType");
            ColumnDeviceType.MaxInputLength = 80;
            ColumnDeviceType.Name = "ColumnDeviceType";
            ColumnDeviceType.ReadOnly = true;
            ColumnDeviceType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion
            // 
            resources.ApplyResources(ColumnVersion, "ColumnVersion");
            ColumnVersion.MaxInputLength = 3;
            ColumnVersion.Name = "ColumnVersion";
            ColumnVersion.ReadOnly = true;
            ColumnVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // hidDiscover_Button
            // 
            resources.ApplyResources(hidDiscover_Button, "hidDiscover_Button");
            hidDiscover_Button.Name = "hidDiscover_Button";
            hidDiscover_Button.UseVisualStyleBackColor = true;
            hidDiscover_Button.Click += hidDiscover_Button_Click;
            // 
            // delayTimer
            // 
            delayTimer.Tick += delayTimer_Tick;
            // 
            // _gbDeviceAddress
            // 
            _gbDeviceAddress.Controls.Add(buttonDeviceAddress);
            _gbDeviceAddress.Controls.Add(numericUpDownDeviceAddress);
            _gbDeviceAddress.Controls.Add(labelDeviceAddress);
            resources.ApplyResources(_gbDeviceAddress, "_gbDeviceAddress");
            _gbDeviceAddress.Name = "_gbDeviceAddress";
            _gbDeviceAddress.TabStop = false;
            _gbDeviceAddress.Enter += _gbDeviceAddress_Enter;
            // 
            // buttonDeviceAddress
            // 
            resources.ApplyResources(buttonDeviceAddress, "buttonDeviceAddress");
            buttonDeviceAddress.Name = "buttonDeviceAddress";
            buttonDeviceAddress.UseVisualStyleBackColor = true;
            buttonDeviceAddress.Click += ButtonDeviceAddress_Click;
            // 
            // numericUpDownDeviceAddress
            // 
            resources.ApplyResources(numericUpDownDeviceAddress, "numericUpDownDeviceAddress");
            numericUpDownDeviceAddress.Maximum = new decimal(new int[] { 63, 0, 0, 0 });
            numericUpDownDeviceAddress.Name = "numericUpDownDeviceAddress";
            // 
            // labelDeviceAddress
            // 
            resources.ApplyResources(labelDeviceAddress, "labelDeviceAddress");
            labelDeviceAddress.Name = "labelDeviceAddress";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(panelDevices, 0, 0);
            tableLayoutPanel.Controls.Add(panelCommands, 1, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panelDevices
            // 
            resources.ApplyResources(panelDevices, "panelDevices");
            panelDevices.Controls.Add(_dgvAddressing);
            panelDevices.Name = "panelDevices";
            // 
            // panelCommands
            // 
            resources.ApplyResources(panelCommands, "panelCommands");
            panelCommands.Controls.Add(_discoveryProgressBar);
            panelCommands.Controls.Add(btnScanGroups);
            panelCommands.Controls.Add(_gbDeviceAddress);
            panelCommands.Controls.Add(hidDiscover_Button);
            panelCommands.Name = "panelCommands";
            // 
            // _discoveryProgressBar
            // 
            resources.ApplyResources(_discoveryProgressBar, "_discoveryProgressBar");
            _discoveryProgressBar.Maximum = 140;
            _discoveryProgressBar.Name = "_discoveryProgressBar";
            _discoveryProgressBar.Style = ProgressBarStyle.Continuous;
            // 
            // btnScanGroups
            // 
            resources.ApplyResources(btnScanGroups, "btnScanGroups");
            btnScanGroups.Name = "btnScanGroups";
            btnScanGroups.UseVisualStyleBackColor = true;
            btnScanGroups.Click += btnScanGroups_Click;
            // 
            // UcDaliAddressing
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = "UcDaliAddressing";
            Load += UcDaliAddressing_Load;
            ((ISupportInitialize)_dgvAddressing).EndInit();
            _gbDeviceAddress.ResumeLayout(false);
            _gbDeviceAddress.PerformLayout();
            ((ISupportInitialize)numericUpDownDeviceAddress).EndInit();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            panelDevices.ResumeLayout(false);
            panelCommands.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// One row of the command table: the two bytes of a DALI frame plus flags describing it.
        /// </summary>
        private struct DaliCommand
        {
            /// <summary>
            /// Enum value Findcommand searches for.
            /// </summary>
            public dali_cmd_number Number;
            public string Name;
            /// <summary>
            /// First byte written, the address or special-command byte; for addressed commands it
            /// holds only the selector bit and callers add the address.
            /// </summary>
            public byte Code;
            /// <summary>
            /// Second byte written, the opcode or a default data byte that callers may replace.
            /// </summary>
            public byte Type;
            public bool IsAddressed;
            public bool HasData;
            /// <summary>
            /// Tells the send routine to wait and read a reply after writing.
            /// </summary>
            public bool ExpectAnswer;

            public DaliCommand(dali_cmd_number number, string name, byte code, byte type, bool isAddressed, bool hasData, bool expectAnswer)
            {
                Number = number;
                Name = name;
                Code = code;
                Type = type;
                IsAddressed = isAddressed;
                HasData = hasData;
                ExpectAnswer = expectAnswer;
            }
        }
    }
}
