/*
 * Main window state for the application, plus switching a diagnostics view on and off for the
 * current central unit's port. ChangeTechGuiVisible works as a toggle. When the technical GUI menu
 * item is unchecked and the central unit's connection has a TdsPort, it subscribes this form to
 * four report events on that port, starts a new DeviceUpdater, shows the diagnostics panel and
 * calls InitDiagnostics. In every other case it tears that state down: it stops the updater, sends
 * log calls and unsubscribes from the port, stops the interface tester thread, clears the
 * diagnostics containers and disposes the device objects. SetTechGuiInvisible runs the teardown
 * only when diagnostics are on; otherwise it just hides the panel. Both methods share mPort,
 * mDevUpdater, mLog, mITester, IntThread, dTabel and filteredDiagDevices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Resources;
using System.Threading;
using System.Collections;
using System.Timers;
using System.Linq;

using System.Management;

using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.belvevik.connections;

using be.cyladex.nbtbase.classes;

using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guilibrary;

using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.screentables;




using be.cyladex.communication.socket;
using System.Net.Sockets;
using be.cyladex.belvevik.diagnostics;
using be.cyladex.DaliConfigurator;
using System.ComponentModel;
using be.cyladex.nbtfile.doip.metadata;
using System.Security.Cryptography;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.belvevik.cardsoft;
using be.cyladex.belvevik.albenor;
using be.cyladex.guitable;

using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        public ShortNames GlbVar = new ShortNames();
        public ClsGlb Glb = new ClsGlb();
        public string mFilename;
        public string mOldFileName;
        private string mPassWord;
        private string mOldPassWord;

        public ResourceManager RsmPic;
        public ResourceManager RsmText;
        public ResourceManager RsmPro;
        public ResourceManager RsmGui;
        public ResourceManager RsmSsh;
        public ResourceManager RsmPS;
        public ResourceManager RmIR;
        public ResourceManager RsmList;

        private bool mSaved;
        private bool mNew;

        public bool HList;
        private int mSystem;

        // timesoft vars
        private TIMESOFT_Day_Panel[] mDayPanels;
        private List<int> SelectedClocks;
        private bool mMovingClock;
        private bool mInitTimeSoft;

        private bool mOldFile;
        private bool mHalfOldFile;
        private bool mReceivedFile;

        // to save time
        private bool mUpdateList;
        // to make sure only ID of 8bits are uased
        private bool mOverFlowError;

        // state stripstatuses
        private StatusStrip[] mConStates;
        
        // read status
        public bool ReadingFiles;


        /// <summary>
        /// Diagnostics look up their port through this connector with
        /// GetConnectionForKey(mCentrale.mNr). The view opens only when that lookup yields a
        /// non-null TdsPort.
        /// </summary>
        public CentraleConnector mConnector;
        private CredentialChangingDialog mCcd;

        private bool mSaveAfterPwdEvent;

        private FormOption mOptionForm;

        /// <summary>
        /// The unit's mNr is the key ChangeTechGuiVisible passes to the connector to find the port
        /// used for diagnostics.
        /// </summary>
        public CentralUnit mCentrale;

        private int mSelectedClock;
        private int SelectedList;

        // GUISOFT VARIABLS
        public SortedList<int, GuiRoom> guirooms;
        private GuiDragButton FrmDrag;
        public FormCom mFrmSsh;
        public FormProduction mFrmProd;

        // raster properties
        public RasteredImagePanel pnlGUI;

        private Thread GuiThread;
        private Thread OLEDThread;

        private SortedList<int, int[]> mZoekFuncties;
        private bool mSearchError;

        private string mMainNodeText;

        /// <summary>
        /// Declared volatile, so each read sees the latest value written by any thread rather than
        /// a cached copy.
        /// </summary>
        private volatile FormMonitor mFrmMonitor;

        private int xCor;
        private int yCor;
        private bool mIconChanging;
        private bool mRoomChanging;
        private int SelectedIcon;
        private int mLeftPage;
        private int mNumberPages;
        public int mSelectedPageNr;
        public ImageList mImg64;
        public ImageList mImg32;
        private List<InAccessiblePanel> RechtHoeken;
        private bool mForcedJumpToFirstPage;
        private Point mClickPos;
        private Size mOriginalSize;
        private Image mOriginalImage;
        private Cursor mRotateCursor;
        private ScreenVisualiser mVisualiser;
        private double ANGLE_SNAP;
        private double rota2;
        private double rotb2;
        private double rotc2;
        private double rota;
        private double rotb;
        private double rotcos;
        private double rotm;
        private double rotwhalf;
        private double rothhalf;
        private double rotangle;
        private TTSensor mSensor;
        private int mViewMode;
        private bool[] ShowTabel;
        private bool DrawingClockTree;
        private bool DrawingNode;
        private Pen mClockPen;
        private OpenFileDialog DlgOpen;
        private bool mResizeBusy;
        private IList<FileVersionTypes> mLastVersionConflicts;
        
        #region Designer variables

        private IContainer components;
        private SaveFileDialog DlgSave;
        private System.Drawing.Printing.PrintDocument DocPrint;
        private ToolStrip tstMode;
        public ToolStripButton tsbBelvevik;
        public ToolStripButton tsbTimesoft;
        public ToolStripButton tsbCardsoft;
        public ToolStripButton tsbAlbeNor;
        private ToolStripContainer toolStripContainer2;
        private ToolStripContainer toolStripContainer1;
        private SplitContainer spcTimesoft;
        private PictureBox picLogo;
        private TreeView trvList;
        private TreeNode nodeNotUsed;
        private TreeNode nodeNoOutputs;
        private TreeNode nodeRoomNotUsed;

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem mICROSToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem roomsToolStripMenuItem;
        private ToolStripMenuItem outputsToolStripMenuItem;
        private ToolStripMenuItem inputsOtherToolStripMenuItem;
        private ToolStripMenuItem tsmEditIrdb;
        private ToolStripMenuItem functionsToolStripMenuItem;
        private ToolStripMenuItem hUGEPROJECTToolStripMenuItem;
        private ToolStripMenuItem extraToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem hierarchiclistToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;

        private ToolStrip tstBelvevik;
        private ToolStripButton Rooms;
        private ToolStripButton Outputs;
        private ToolStripButton Inputs;
        private ToolStripButton tsbFunctions;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton Options;
        private ToolStripButton tsbDiagnostics1;
        private ToolStripButton HierarchicList;

        private ToolStrip tstTimesoft;
        private ToolStripButton EditClockToolStripButton;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton1;
        private TreeView trvClocks;

        private ToolStripButton newContClocktoolStripButton;
        private ToolStripButton newWorkClocktoolStripButton;
        private ToolStripButton newWkndClocktoolStripButton;
        private ToolStripButton newPresClocktoolStripButton;
        private ToolStripButton newSpecClocktoolStripButton;
        private ToolStripButton DeleteClockToolStripButton;
        private Panel pnlCardSoft;
        private ToolStrip tstCardSoft;
        private TableLayoutPanel tableLayoutPanel1;
        private TIMESOFT_Day_Panel pnlTuesDay;
        private TIMESOFT_Day_Panel pnlWednesDay;
        private TIMESOFT_Day_Panel pnlThursDay;
        private TIMESOFT_Day_Panel pnlFriDay;
        private TIMESOFT_Day_Panel pnlSaturDay;
        private TIMESOFT_Day_Panel pnlSunday;
        private ToolStripContainer ClokListtoolStripContainer;
        private ToolStrip RegimesToolStrip;
        private ToolStripButton tsbShowCont;
        private ToolStripButton tsbShowWorkday;
        private ToolStripButton tsbShowWeekend;
        private ToolStripButton tsbShowPresence;
        private ToolStripButton tsbShowSpecial;
        private TIMESOFT_Day_Panel pnlMonday;
        private TableLayoutPanel tlpWeek;
        private TableLayoutPanel tableLayoutPanel2;
        private ContextMenuStrip cmsSelectClock;
        private DateTimePicker dateTimePicker1;
        private Button btnNextWeek;
        private ToolTip toolTip1;

        private ToolStrip tstGeneral;
        private ToolStrip tstCentralUnit;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton printToolStripButton;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton Transmit;

        private ToolStripMenuItem editClocksToolStripMenuItem;
        private ToolStripMenuItem addContiniousClockToolStripMenuItem;
        private ToolStripMenuItem addWorkdayClockToolStripMenuItem;
        private ToolStripMenuItem addWeekendClockToolStripMenuItem;
        private ToolStripMenuItem addPresSimulationClockToolStripMenuItem;
        private ToolStripMenuItem addSpecialClockToolStripMenuItem;
        private ToolStripMenuItem addContiniousClockToolStripMenuItem1;
        private ToolStripMenuItem addWorkdayClockToolStripMenuItem1;
        private ToolStripMenuItem addWeekendClockToolStripMenuItem1;
        private ToolStripMenuItem addPresSimulationClockToolStripMenuItem1;
        private ToolStripMenuItem addSpecialClockToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem editClockToolStripMenuItem;
        private ToolStripMenuItem deleteClockToolStripMenuItem;
        private ToolStripMenuItem editCardsToolStripMenuItem;
        private ToolStripMenuItem newCardToolStripMenuItem;
        private ToolStripMenuItem deleteCardToolStripMenuItem;
        private ToolStripMenuItem importClocksToolStripMenuItem;
        private ToolStripMenuItem importCardsToolStripMenuItem;
        private ToolStripMenuItem importIrdbToolStripMenuItem;
        private Button btnPrevWeek;
        private TableLayoutPanel tlpTimeSoftDate;
        private Label lblMonday;
        private Label lblTuesday;
        private Label lblWednesday;
        private Label lblSunday;
        private Label lblSaturday;
        private Label lblFriday;
        private Label lblThursday;
        
        // Guisoft var
        private SplitContainer spcGuisoft;
        private ToolStripButton tsbGuisoft;
        private ToolStripMenuItem editGuiToolStripMenuItem1;
        private ToolStripMenuItem DeleteGuiToolStripMenuItem;
        private ToolStrip tstGuisoft;
        private ToolStripButton GuiPropertiestoolStripButton;
        private SplitContainer spcGuiRooms;
        private ComboBox cmbRooms;
        private RadioButton rdbLight;
        private RadioButton rdbAll;
        private RadioButton rdbCamera;
        private RadioButton rdbAudio;
        private RadioButton rdbSensors;
        private RadioButton rdbMood;
        private RadioButton rdbMotor;
        private RadioButton rdbDevice;
        private ToolStripButton NewGuitoolStripButton;
        public ToolStripComboBox ListGuitoolStripComboBox;
        private ToolStripComboBox ListCentralUnits;
        private ToolStripButton DeleteGuitoolStripButton;
        private ListView lsvGuiRoomItems;
        private ImageList GuiItems16;
        private TabControl tbcGUIItemTabs;
        private TabPage tabFunctions;
        private TabPage tabControls;
        private ListView lsvGuiIcons;
        private ContextMenuStrip cmsGuiItem;
        private ToolStripMenuItem tsmEditGuiItem;
        private ToolStripMenuItem tsmDeleteGuiItem;
        private SplitContainer splitContainer1;
        private ToolStripMenuItem EditGuiToolStripMenuItem;
        private Panel pnlGuiScreen;
        private Button btnRight;
        private Button btnLeft;
        private ToolStripMenuItem selectActiveGUIToolStripMenuItem;
        private ToolStripMenuItem newGUIToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem LicensestoolStripMenuItem;
        private VScrollBar vScrollBar1;
        private HScrollBar hScrollBar1;
        private ToolStripMenuItem copyGuiItemToolStripMenuItem;
        private SplitContainer splitContainer2;
        private ComboBox cmbIcons;
        private SplitContainer splitContainer3;
        private ComboBox cmbIconsLib;
        private Label lblSelectRoom;
        private Label lblSelectIcon;
        private Label lblIconLib;
        private ToolStripMenuItem changeImageToolStripMenuItem;
        private ToolStripButton CopytoolStripButton2;
        private ToolStripMenuItem tsmCentralUnits;
        private ToolStripMenuItem dOIPToolStripMenuItem;

        // Diagnostics Var
        private Panel pnlDiagnostics;
        /// <summary>
        /// The teardown branch disposes each device in this table, clears it and sets the field to
        /// null. Later teardowns see null and skip it.
        /// </summary>
        private be.cyladex.belvevik.diagnostics.Tabel dTabel;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnRelais;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnDimmer;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnMotor;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnDigInp;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnAnaInp;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnOther;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnInterfaces;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnMonitor;
        private be.cyladex.belvevik.diagnostics.TTRadioButton btnAudioZones;
        private System.Windows.Forms.RadioButton btnSearchInterfaces;
        private System.Windows.Forms.RadioButton btnStopSearch;
        private System.Windows.Forms.ComboBox cmbBussen;
        private System.Windows.Forms.ComboBox cmbInOuts;
        private System.Windows.Forms.GroupBox grbSearch;
        
        private System.Windows.Forms.SplitContainer spcDiagnosticsV;
        private System.Windows.Forms.SplitContainer spcDiagnosticsH;
        private be.cyladex.belvevik.diagnostics.ItemPanel pnlItems;
        private System.Windows.Forms.Panel pnlInterfaces;
        private System.Windows.Forms.Panel pnlLogs;
        private System.Windows.Forms.Panel pnlLogBtns;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.ListBox lsbLogs;
        /// <summary>
        /// A new instance is created each time diagnostics open. Teardown first calls stop on it,
        /// then RemoveAll and Join when it is still alive.
        /// </summary>
        private be.cyladex.belvevik.diagnostics.DeviceUpdater mDevUpdater;
        /// <summary>
        /// The port whose report events this form listens to while diagnostics are shown. Teardown
        /// unsubscribes from it but leaves the field set.
        /// </summary>
        private be.cyladex.communication.socket.Tds_Port mPort;
        private SortedList<BusAdres, InterfaceStatus> mStatusList;
        private Label lblDiagnostics;
        private Label lblBussen;
        private Label lblInOuts;
        private List<TTAdres> mToUpdate;
        /// <summary>
        /// When nonzero, teardown passes this value to FunctionLog with a second argument of 0,
        /// after the call with 255. It is reset to 0 on every teardown, even if the port calls
        /// threw.
        /// </summary>
        private int mLog;
        /// <summary>
        /// The tester is stopped by setting its mStopRunning flag before its thread is interrupted
        /// and joined.
        /// </summary>
        private be.cyladex.belvevik.diagnostics.InterfaceTester mITester;
        /// <summary>
        /// The thread that runs the interface tester. Teardown interrupts it only while it is alive
        /// and waits at most 5000 ms for it to end.
        /// </summary>
        private Thread IntThread;
        private DataGridView dtgDiagnostics;
        private Panel pnlCenter;
        private Panel pnlLeft;
        private Panel pnlRight;
        private Panel pnlTop;
        private Panel pnlBottom;
        private Panel pnlTopTop;
        private ToolStripMenuItem technicalGUIToolStripMenuItem;
        private FormErrorDetail InterfaceStatusDetails;
        private int SearchedBus;
        private int SearchedTypeIO;
        private ToolStripMenuItem documentationToolStripMenuItem;
        private ToolStripMenuItem technicalHandbookToolStripMenuItem;
        private ToolStripMenuItem dataSheetsToolStripMenuItem;
        private ToolStripMenuItem releaseNotesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ExportLibrariestoolStripMenuItem;
        private bool mGeneratingPreview;
        private BusAdres mLastPreviewAdr;
        private SortedList<BusAdres, DataGridViewRow> mDtgvrList;
        /// <summary>
        /// Each device in this list is disposed when diagnostics close, separately from the devices
        /// held by dTabel.
        /// </summary>
        private SortedList<TTAdres, TTDiagDevice> filteredDiagDevices;
        private ToolStripMenuItem ImportLibrariestoolStripMenuItem;
        private Panel pnlGuiWithIconsRooms;
        private Panel pnlGuiIcons;
        private ToolStrip tstGuiRaster;
        private ToolStripButton tsbShowRaster;
        private be.cyladex.belvevik.forms.gui.ToolStripNumericUpDown tsnInterval;
        private ToolStripLabel tslInterval;
        private ToolStripLabel tslOffsetX;
        private ToolStripLabel tslOffsetY;
        private be.cyladex.belvevik.forms.gui.ToolStripNumericUpDown tsnOffsetX;
        private be.cyladex.belvevik.forms.gui.ToolStripNumericUpDown tsnOffsetY;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        public SortedList<string, GuiIcon> mGuiIcons;
        private GuiIcon[] imgDefaultIcons;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem releaseNotesToolStripMenuItem1;

        private DuplicateGuiImageList mDuplicateGuiIcons;

        private GuiButton mActiveButton;
        private ToolStripButton tsbMonitor;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem monitorToolStripMenuItem;
        private ToolStripMenuItem importGUIImagesgifToolStripMenuItem;
        private ToolStripMenuItem lightsToolStripMenuItem;
        private ToolStripMenuItem devicesToolStripMenuItem;
        private ToolStripMenuItem moodsToolStripMenuItem;
        private ToolStripMenuItem motorsToolStripMenuItem;
        private ToolStripMenuItem sensorToolStripMenuItem;
        private ToolStripMenuItem audioToolStripMenuItem;
        private ToolStripMenuItem cameraURLToolStripMenuItem;
        private ToolStripMenuItem usersToolStripMenuItem;
        private List<RadioButton> mPageButtons;
        private ToolStripMenuItem iPCamerasToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ImageToolStripButton tsbAllClocks;
        private ImageToolStripButton tsbThermostat;
        private ImageToolStripButton tsbNonThermostat;
        private Panel panel1;
        private TableLayoutPanel tlpViewTimesoft;
        private FrmALBENOR pnlAlbeNor;
        private GroupBox grbViewTimesoft;
        private GroupBox grbClockList;
        private Panel panel2;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem showAllClocksToolStripMenuItem;
        private ToolStripMenuItem showThermostatClocksToolStripMenuItem;
        private ToolStripMenuItem showAllnoneThermostatClocksToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem showContiniousClocksToolStripMenuItem;
        private ToolStripMenuItem showWorkdayClocksToolStripMenuItem;
        private ToolStripMenuItem showWeekendClocksToolStripMenuItem;
        private ToolStripMenuItem showPrescenceSimulationTableToolStripMenuItem;
        private ToolStripMenuItem showSpecialClockTableToolStripMenuItem;
        private ContextMenuStrip cmsThermostatClocks;
        private TableLayoutPanel tlpThermostatZone;
        private Button btnPreviousZone;
        private Button btnNextZone;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbThermostatZone;
        private UsersOverviewVisual usersOverviewVisual1;
        private ToolStripButton tsbUsers;
        private ToolStripMenuItem pICOSToolStripMenuItem;
        private ContextMenuStrip cmsDeleteUnusedFunction;
        private ToolStripMenuItem deleteFunctionToolStripMenuItem;
        private ToolStripMenuItem communicationToolStripMenuItem1;
        private ToolStripMenuItem transmitToolStripMenuItem;
        private ToolStripMenuItem receiveToolStripMenuItem;
        private ToolStripMenuItem productionToolStripMenuItem;
        private ToolStripMenuItem createGUIFilesforActiveGUIToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem cloudToolStripMenuItem;

        private CloudRestClient mCloudConnectionStatus;
        private ToolStripButton tsbDaliSoft;
        private UcDaliAddressing ucDaliAddressing1;

        /// <summary>
        /// Toggles the diagnostics view. With the menu item unchecked and a port available, it
        /// builds the view; in every other case it runs the full teardown. For example, if the item
        /// is unchecked but the connection's TdsPort is null, the else branch runs and the item
        /// stays unchecked.
        /// </summary>
        private void ChangeTechGuiVisible()
        {
            // The opening branch needs both conditions. A checked item means diagnostics are on
            // and should close, and a null port leaves nothing to listen to, so either case falls
            // through to the teardown.
            if (!technicalGUIToolStripMenuItem.Checked && mConnector.GetConnectionForKey(mCentrale.mNr).TdsPort != null)
            {
                //Start Diagnostics
                mPort = mConnector.GetConnectionForKey(mCentrale.mNr).TdsPort;

                // show status form and hide other parts
                if (!mPort.HasExtReportListener(this))
                {
                    // Each subscription is guarded because a C# event += adds another invocation
                    // even when the same handler is already attached. Without the Has…Listener
                    // checks, reopening diagnostics would make each report reach the handler once
                    // more per open.
                    mPort.ExtReport += mPort_ExtReport;
                }
                if (!mPort.HasIntReportListener(this))
                {
                    mPort.InterfaceReport += mPort_IntReport;
                }
                if (!mPort.HasUpgradeReportListener(this))
                {
                    mPort.UpgradeReport += mPort_UpgradeReport;
                }
                if (!mPort.HasLogReportListener(this))
                {
                    mPort.LogReport += mPort_LogReport;
                }
                // A fresh updater is built on the current port. The previous one was stopped and
                // joined by the teardown branch.
                mDevUpdater = new DeviceUpdater(mPort);
                mDevUpdater.Start();

                // The wait cursor covers the time spent in InitDiagnostics and is reset to the
                // default afterwards.
                Cursor = Cursors.WaitCursor;
                // The menu item's Checked state is what the condition above reads on the next
                // call, so it must be set here to make the next call close the view. The toolbar
                // button is kept in step with it.
                technicalGUIToolStripMenuItem.Checked = true;
                tsbDiagnostics1.Checked = true;

                pnlDiagnostics.Visible = true;
                // BringToFront moves the panel to the top of its siblings' z-order, so it covers
                // the other views that share the same area.
                pnlDiagnostics.BringToFront();

                InitDiagnostics();
                Cursor = Cursors.Default;
            }
            else
            {
                // end diagnostics
                technicalGUIToolStripMenuItem.Checked = false;
                tsbDiagnostics1.Checked = false;

                // Each control is null-checked so this branch does not throw when a control field
                // is null.
                if (pnlDiagnostics != null)
                    pnlDiagnostics.Visible = false;
                Cursor = Cursors.WaitCursor;
                // DoEvents processes pending window messages. The hidden panel and wait cursor are
                // painted before the teardown, which can block on thread joins.
                System.Windows.Forms.Application.DoEvents();
                // Layout is suspended while the split containers' controls are cleared so the
                // layout is not recomputed for each removal. ResumeLayout comes after the outer
                // try/catch, so it runs even when cleanup fails.
                if (spcDiagnosticsV != null)
                    spcDiagnosticsV.SuspendLayout();

                // The outer catch swallows any exception from the cleanup steps. The layout resume
                // and cursor reset after it then always run.
                try
                {
                    // Stop updata
                    if (mDevUpdater != null && mDevUpdater.IsAlive())
                        mDevUpdater.stop();
                    try
                    {
                        // Port calls sit in their own try/catch. A failure there is ignored, and
                        // the tester shutdown and control clearing below still run.
                        if (mPort != null)
                        {
                            // FunctionLog is always sent with 255 and 0 when a port exists. It is
                            // then sent with the stored mLog only when that value is nonzero.
                            mPort.FunctionLog(255, 0);
                            if (mLog != 0)
                                mPort.FunctionLog(mLog, 0);
                            // Unsubscribing mirrors the guarded subscriptions in the opening
                            // branch. Removing only the handlers the port reports for this form
                            // keeps the event invocation lists balanced across repeated open/close
                            // cycles.
                            if (mPort.HasExtReportListener(this))
                            {
                                mPort.ExtReport -= mPort_ExtReport;
                            }
                            if (mPort.HasIntReportListener(this))
                            {
                                mPort.InterfaceReport -= mPort_IntReport;
                            }
                            if (mPort.HasLogReportListener(this))
                            {
                                mPort.LogReport -= mPort_LogReport;
                            }
                            if (mPort.HasUpgradeReportListener(this))
                            {
                                mPort.UpgradeReport -= mPort_UpgradeReport;
                            }
                        }
                    }
                    catch (Exception e)
                    { }
                    // Reset outside the inner try, so a failed FunctionLog call does not leave an
                    // old log value for the next teardown.
                    mLog = 0;
                    // Stop Tester
                    if (mITester != null && IntThread != null && IntThread.IsAlive)
                    {
                        // The flag is set before Interrupt, so the loop can see the stop request
                        // when it wakes. Interrupt throws ThreadInterruptedException in the thread
                        // if it is blocked in a sleep, wait or join.
                        mITester.mStopRunning = true;
                        IntThread.Interrupt();
                        // Join waits at most 5000 ms. If the thread has not ended by then,
                        // teardown continues while it is still running.
                        IntThread.Join(5000);
                    }
                    // The search toggle is unchecked to match the stopped tester.
                    if (btnSearchInterfaces != null)
                        btnSearchInterfaces.Checked = false;
                    if (pnlItems != null)
                        pnlItems.Controls.Clear();
                    if (spcDiagnosticsV != null)
                    {
                        // Both panes of each diagnostics split container are emptied, so the next
                        // InitDiagnostics starts from empty containers.
                        spcDiagnosticsV.Panel1.Controls.Clear();
                        spcDiagnosticsV.Panel2.Controls.Clear();
                    }
                    if (spcDiagnosticsH != null)
                    {
                        spcDiagnosticsH.Panel1.Controls.Clear();
                        spcDiagnosticsH.Panel2.Controls.Clear();
                    }
                    if (filteredDiagDevices != null)
                    {
                        // Devices in the filtered list are disposed here. Devices held by dTabel
                        // are disposed separately just below.
                        foreach (TTDiagDevice td in filteredDiagDevices.Values)
                        {
                            td.Dispose();
                        }
                    }
                    if (dTabel != null)
                    {
                        foreach (TTDiagDevice tt in dTabel.GetDevices())
                        {
                            tt.Dispose();
                        }
                        // After disposing each device, the table is cleared and the field set to
                        // null. A second teardown then skips this block instead of disposing the
                        // same devices again.
                        dTabel.Clear();
                        dTabel = null;
                    }
                    // IsAlive is checked again because the updater may have ended after the stop
                    // call at the top. Join has no timeout, so teardown waits until the updater's
                    // thread finishes.
                    if (mDevUpdater != null && mDevUpdater.IsAlive())
                    {
                        // Remaining queued items are removed before joining, after the earlier
                        // stop request.
                        mDevUpdater.RemoveAll();
                        mDevUpdater.Join();
                    }
                }
                catch (Exception ex) { }
                // Pairs with the SuspendLayout call before the try. It is null-checked for the
                // same reason as the suspend.
                if (spcDiagnosticsV != null)
                    spcDiagnosticsV.ResumeLayout();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Closes diagnostics if they are open, otherwise only hides the panel. With the menu item
        /// checked, it calls the toggle, which takes the teardown branch because the item is
        /// checked. With it unchecked, only pnlDiagnostics is hidden, and no port, thread or device
        /// cleanup happens.
        /// </summary>
        private void SetTechGuiInvisible()
        {

            if (technicalGUIToolStripMenuItem.Checked)
            {
                // The checked state guarantees ChangeTechGuiVisible takes its else branch here, so
                // this call can only tear down and never reopen the view.
                ChangeTechGuiVisible();
            }
            else
            {
                pnlDiagnostics.Visible = false;
            }
            // Processes pending messages so the hidden panel is repainted before the caller goes
            // on.
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion
    }
}
