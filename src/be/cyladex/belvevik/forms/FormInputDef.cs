/*
 * Builds and runs a Windows Forms dialog that edits one input interface: its buttons, audio zones,
 * sensors, HVAC presets and display options. Each full constructor stores the caller's type, key,
 * parent list and central unit, then calls Initialize with InitForm set to true until it returns.
 * Initialize loads localized strings and takes Clone() results of the audio zone and sensor tables
 * from the DoipTableManager singleton. It builds a temporary interface, fills the option lists and
 * picks which part of the form to show from the interface's button, audio zone and sensor counts.
 * It attaches the event handlers last, so the filling steps before them do not reach those
 * handlers.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.oled;
using be.cyladex.belvevik.usercontrols;
using Newtonsoft.Json.Linq;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.usercontrols;
using System.Linq;
using System.ComponentModel;
using System.Net.NetworkInformation;

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Resource managers for localized text and pictures; all four are created in Initialize,
        /// so they stay null on the parameterless constructor path.
        /// </summary>
        private ResourceManager RsmInt;
        private ResourceManager RsmPic;
        private ResourceManager RsmPro;
        private ResourceManager RsmOpt;
        /// <summary>
        /// Set to true in Initialize only when the key passed in is -1; otherwise it keeps its
        /// default false.
        /// </summary>
        private bool mNewII;
        private int mType;
        private int mKey;
        /// <summary>
        /// Receives the same value as mKey in every keyed constructor, so it keeps the key the form
        /// was opened with even if mKey changes later.
        /// </summary>
        private int OldKey;
        private InputInterface mIInterface;
        private FormList FrmList;
        private int mInputNr;
        /// <summary>
        /// True from the start of a keyed constructor until Initialize returns, marking the
        /// construction phase.
        /// </summary>
        private bool InitForm;
        private bool mBusy;
        private bool mButtonChanged;
        private float mDeltaTempVal;
        private int tmpExternalGroupNr;
        private bool mInitializingSensorPresets;
        private CentralUnit mCentrale;
        private be.cyladex.belvevik.forms.gui.AurusSenseSensorBtn aurusSenseSensorBtn;
        private TTDeviceList<int, TTAudioZone> audiozones;
        private TTDeviceList<int, TTSensor> sensorzones;
        /// <summary>
        /// A separate Clone() of the same sensors table as sensorzones, taken in Initialize just
        /// before it.
        /// </summary>
        private TTDeviceList<int, TTSensor> OriginalSensorZones;
        /// <summary>
        /// Assigned only when the interface's first button exists, so it stays null for audio and
        /// sensor interfaces.
        /// </summary>
        private NBTTABLE.ObjectList<int, NBTTABLE.SecZone> seczones;
        private TTAudioZone mAudioZone;
        private bool mDraggabaleControlBusy;
        private IContainer components;
        private ComboBox cmbInterfaces;
        private Label lblName;
        private Label lblAdress;
        private TextBox txbName;
        private TextBox txbAdress;
        private CheckBox chbIREnable;
        private Label lblAudioZone;
        private Label lblSensorZone;
        private ComboBox cmbAudioZone;
        private ComboBox cmbSensorZone;
        private GroupBox grbTypeInterface;
        private CheckBox chbBeepOnIR;
        private Button btnCustomize;
        private Label lblIDCode;
        private TextBox txbIDCode;
        private GroupBox grbAudioZone;
        private TextBox txbAudio;
        private Label lblSystemNumber;
        private ComboBox cmbSystemNumber;
        private GroupBox grbSystemNumber;
        private GroupBox grbSensorPresets;
        private Label lblCoolD;
        private Label lblCoolSB;
        private Label lblPresetD;
        private Label lblPresetN;
        private Label lblPresetSB;
        private DomainUpDown udPresetNight;
        private DomainUpDown udPresetStandby;
        private DomainUpDown udPresetDay;
        private DomainUpDown udPresetHysteris;
        private Label lblEquals;
        private Label lblArrangementH;
        private ComboBox cmbArrangementH;
        private Label lblH1;
        private Label lblH3;
        private Label lblH2;
        private Label lblC3;
        private Label lblC2;
        private Label lblC1;
        private ComboBox cmbArrangementC;
        private Label lblArrangementC;
        private PictureBox picInterface;
        private Label lblAantalAdr;
        private ComboBox cmbAantalAdr;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH3;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelH1;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelectorSens;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC3;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelC1;
        private Label lblSystemAdr;
        private Label lblZoneNr;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbZoneNr;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbSystemAdr;
        private ComboBox cmbCentrale;
        private Label lblCentralUnit;
        private ComboBox cmbBusNr;
        private TextBox txbIpAdres;
        private Label lblIpAdres;
        private Label lblPortNr;
        private TextBox txbPortNr;
        private Panel pnlDaikin;
        private ListBox lsbExternalSensors;
        private Button btnDeleteDaikin;
        private Button btnAddDaikin;
        private MaskedTextBox txbDaikinZoneNr;
        private Label lblDaikinZoneNr;
        private Label lblRgbZone;
        private ComboBox cmbRgbZone;
        private Button btnGoToIRSoft;
        private be.cyladex.belvevik.oled.DraggableTabControl tbcAurusOLED;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private DomainUpDown udPresetCoolingNight;
        private ToolTip toolTip1;
        private ComboBox cmbLedsNight;
        private Label lblLedsNightIllumination;
        private ComboBox cmbLedsOn;
        private TabControl tbcInterface;
        private TabPage tabInterfaceData;
        private TabPage tabAdvanced;
        private TableLayoutPanel tlpInterfaceOptions;
        private Panel pnlFeedBackLedsBrightnes;
        private Panel pnlIDCode;
        private Panel pnlLedsOffIfOledDisplayOFF;
        private ComboBox cmbOledOffTimeout;
        private CheckBox chbOledLedsOff;
        private Label lblOledOffTimeout;
        private GroupBox grbFeedback;
        private FlowLayoutPanel flpFeedback;
        private GroupBox grbInterfaceOrientation;
        private RadioButton btnVertical;
        private RadioButton btnHorizontal;
        private GroupBox grbMitsubishiSpeed;
        private DataGridView dtgMitsubishiSpeed;
        private DataGridViewTextBoxColumn clmCyladex;
        private DataGridViewComboBoxColumn clmMitsubishi;
        private CheckBox chbAuditiveFeedback;
        private Panel pnlTftDisplay;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbTftDisplayOFFTimeout;
        private Label label2;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbTftBrightness;
        private Label lblDisplayBrightness;
        private Label LblLedsOn;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbModbusSlave;
        private Label lblModbusSlaveType;
        private GroupBox grbExternalSensor;
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox grbEditInALBENOR;
        private GroupBox grbDisplay;
        private FlowLayoutPanel flpDisplay;
        private Panel pnlOledDisplay;
        private Panel pnlMotionDetectorFeedBackOnIRLed;
        private CheckBox chbMotionDetectorFeedBackOnIRLed;
        private Panel pnlAuditiveFeedback;
        private Panel pnl;
        private TabControl TBC_functions;
        private TabPage tab_buttonFncs;
        private TabPage tab_hvac;
        private be.cyladex.belvevik.usercontrols.InputDescription inputDescription;
        private TabPage tab_heat;
        private TabPage tab_humidity;
        private TabPage tab_cool;
        private TabPage tab_settings;
        private Label lblMaxPreview1;
        private Label lblMinPreview1;
        private Label lblResolution1;
        private Label lblMaxPreview;
        private Label lblMinPreview;
        private Label lblResolution;
        private TextBox txbMaximum;
        private Label lblMaximum;
        private TextBox txbMinimum;
        private Label lblMinimun;
        private ComboBox cmbSignalType;
        private Label lblSignalType;
        private NumericUpDown udDecimals;
        private Label lblDecimals;
        private TextBox txbUnit;
        private Label lblUnit;
        private TabPage tab_galaxy;
        private Label lblGalaxyZoneName;
        private Label lblGalaxyZoneNr;
        private TextBox txbGalaxyZoneName;
        private ComboBox cmbGalaxyZoneNr;
        private Label lblModbusZone;
        private Label label1;
        private CheckBox chbShowRealTime;
        private ComboBox cmbTimeBase;
        private Label lblTimeBase;
        private TextBox txbRTUnitsPerUnit;
        private TextBox txbPulsesPerUnit;
        private Label lblRTUnitsPerUnit;
        private TextBox txbTotalUnit;
        private Label lblTotalUnit;
        private Label lblRealTimeUnit;
        private Label lblPulseMax;
        private Label lblPulseMax1;
        private TextBox txbRealTimeUnit;
        private NumericUpDown udDecimalPlacesPulse;
        private Label lblDecimalPlacesPulse;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
        private TabPage tab_pulse;
        private Label lblModbusGroupNr;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbHVACResolution;
        private Label lblHVACResolution;
        private be.cyladex.nbtfile.userControls.DualFncSelector dualFncSelectorButton;
        private GroupBox grbSensorDefinition;
        internal DomainUpDown udCompensation;
        internal Label label3;
        internal Label lblCompensation;
        internal be.cyladex.nbtbase.usercontrols.TTComboBox cmbSensorType;
        internal Label lblSensorType;
        internal TextBox txbSensorName;
        private TableLayoutPanel tlpMainContent;
        private Panel pnlInterfaceData;
        private Panel pnlFunctions;
        private Panel pnlInputDescription;
        private Panel pnlPresets;
        private Panel pnlSensorDefinition;
        private Panel pnlInputProperties;
        private TableLayoutPanel tlpInputProperties;
        private Panel pnlEditInAlbeNor;
        private Panel pnlAudioZone;
        private Panel pnlSystemNumber;
        private TabPage tabHVACModeAndSpeed;
        private CheckBox chbAutoMode;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbSpeedMode;
        private CheckedListBox chbModes;
        private Label lblModes;
        private Label lblSpeedMode;
        private CheckBox chbAutoSpeed;
        private TabPage tabAURUS_SENSE;
        private be.cyladex.belvevik.usercontrols.AURUS_Motion_Detector AURUS_Motion_Detector1;
        private TabPage tab_ExtraFunctions;
        private be.cyladex.nbtfile.userControls.DualFncSelector dualFncSelectorExtra;
        private GroupBox grbGalaxy;
        private GroupBox grbPorta;
        private CheckBox chbPorta;
        private Label lblHvacType;
        private TextBox txbHvacType;
        private Button btnEditHVACDevice;
        private DomainUpDown txtMaxTemperature;
        private Label lblMaxTemp;
        private ComboBox cmbHeating;
        private Label lblHeating;
        private ComboBox cmbCooling;
        private Label lblCooling;
        private Label lblCurrentDefaultHeatingType;
        private Label lblCurrentDefaultCoolingType;
        /// <summary>
        /// Starts as -1 cast to DefForm, before any input has been made active.
        /// </summary>
        private DefForm mInputType = (DefForm)(-1);
        /// <summary>
        /// Starts at -1, the same start value used for an unset key elsewhere in this form.
        /// </summary>
        private int tmpExternalzoneNr = -1;
        /// <summary>
        /// Button lists start empty on every construction path, because field initializers run
        /// before any constructor body.
        /// </summary>
        private List<Button> mSwitchButtons = new List<Button>();
        private List<Button> mSensorButtons = new List<Button>();
        private List<Button> mAudioButtons = new List<Button>();

        #region constuctors

        /// <summary>
        /// A field initializer, so this manager exists on every constructor path, including the
        /// parameterless one that skips Initialize.
        /// </summary>
        private readonly ResourceManager _listValuesResource = new ResourceManager(
            "be.cyladex.resources.Resources.ListValues", typeof (be.cyladex.resources.Resources.ListValues).Assembly);

        /// <summary>
        /// Opens the form with the kind and central unit supplied by the caller. No table lookup
        /// happens here, so this path also works with key -1, which Initialize treats as a new
        /// interface.
        /// </summary>
        public FormInputDef(int type, int key, FormList parent, CentralUnit c)
        {
            InitForm = true;
            mType = type;
            FrmList = parent;
            mKey = key;
            OldKey = key;
            mCentrale = c;
            Initialize();
            InitForm = false;
        }
        
        /// <summary>
        /// Runs only InitializeComponent. The resource managers, cloned tables, temporary interface
        /// and event handlers that Initialize sets up are left at their defaults.
        /// </summary>
        public FormInputDef()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the interface's entry in iinterfaces twice: once for the central unit from its
        /// Address and once for its kind via GetKind. The key must therefore index an entry of type
        /// Interface.
        /// </summary>
        public FormInputDef(int key, FormList frmlist)
        {
            InitForm = true;
            FrmList = frmlist;
            mCentrale =
                DoipTableManager.Instance.DoipTable.centrales[
                    ((Interface) DoipTableManager.Instance.DoipTable.iinterfaces[key]).Address.CentralUnit];
            mType = ((Interface) DoipTableManager.Instance.DoipTable.iinterfaces[key]).GetKind();
            mKey = key;
            OldKey = key;
            Initialize();
            InitForm = false;
        }

        /// <summary>
        /// Same lookup as the FormList constructor, but it creates its own FormList from the main
        /// form instead of receiving one from the caller.
        /// </summary>
        public FormInputDef(int key, FormMain parent)
        {
            InitForm = true;
            FrmList = new FormList(parent, 203);
            mCentrale =
                DoipTableManager.Instance.DoipTable.centrales[
                    ((Interface) DoipTableManager.Instance.DoipTable.iinterfaces[key]).Address.CentralUnit];
            mType = ((Interface) DoipTableManager.Instance.DoipTable.iinterfaces[key]).GetKind();
            mKey = key;
            OldKey = key;
            Initialize();
            InitForm = false;
        }
        #endregion

        /// <summary>
        /// Shared setup for the keyed constructors. The order matters: controls must exist before
        /// they are configured, mIInterface must be built before the fill steps, and the handlers
        /// are attached only after the controls are filled.
        /// </summary>
        private void Initialize()
        {
            // -1 is the only key that marks a new interface; no other value sets mNewII.
            if (mKey == -1)
            {
                mNewII = true;
            }

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // All four managers load their resources from the assembly of the BelvevikNames type,
            // each under a different base name.
            RsmOpt = new ResourceManager("be.cyladex.resources.Resources.OptionForm",
                typeof (be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmInt = new ResourceManager("be.cyladex.resources.Resources.InputDefForm",
                typeof (be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures",
                typeof (be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames",
                typeof (be.cyladex.resources.Resources.BelvevikNames).Assembly);

            // Fixed size mode is set before the size handler is called directly with null
            // arguments. This applies the tab sizing once without a real resize event, so the
            // handler must accept a null sender and null event args.
            tbcAurusOLED.SizeMode = TabSizeMode.Fixed;
            tbcAurusOLED_SizeChanged(null, null);
            tbcAurusOLED.AllowDrop = true;
            // Dragging a tab page is reported through the control's own tabPageDragged event,
            // which works together with AllowDrop set on the line above.
            tbcAurusOLED.tabPageDragged +=new TabPageDragged(tbcAurusOLED_tabPageDragged);
            // DropDown style lets the user type a timeout that is not in the list, unlike a
            // DropDownList.
            cmbTftDisplayOFFTimeout.DropDownStyle = ComboBoxStyle.DropDown;

            lblModbusSlaveType.Text = RsmInt.GetString("ModbusSlaveType");
            lblModbusZone.Text = RsmInt.GetString("HVAC_ZONE");
            lblModbusGroupNr.Text = RsmInt.GetString("HVAC_GROUP");
            

            lblModes.Text = RsmInt.GetString("HVAC_Modes");
            lblSpeedMode.Text = RsmInt.GetString("HVAC_Speeds");            
            chbAutoSpeed.Text = RsmInt.GetString("HVAC_AutoSpeed"); 

            //
            // DialogButtons
            //
            okCancelPanel.OKButton.Click += btnOK_Click;
            // Binding AcceptButton and CancelButton to the panel's buttons makes Enter and Escape
            // run the same handlers as clicking OK and Cancel.
            okCancelPanel.CancelButton.Click += btnCancel_Click;
            AcceptButton = okCancelPanel.OKButton;
            this.CancelButton = okCancelPanel.CancelButton;

            //
            // Get DoipTable Objects
            //
            OriginalSensorZones = DoipTableManager.Instance.DoipTable.sensors.Clone();
            // The form works on Clone() results rather than on the table's own lists, taken once
            // here at setup.
            audiozones = DoipTableManager.Instance.DoipTable.audiozones.Clone();
            sensorzones = DoipTableManager.Instance.DoipTable.sensors.Clone();
            // The delta temperature is read once at setup; a later change in the global variables
            // is not picked up by this form.
            mDeltaTempVal = DoipTableManager.Instance.DoipTable.glbVar.getDeltaTempVal();

            //
            // Make temporary interface
            //
            mIInterface = MakeTempIInterface();

            //
            // Add items
            //
            lblCooling.Visible = false;
            cmbCooling.Visible = false;
            lblCurrentDefaultCoolingType.Visible = false;

            lblHeating.Visible = false;
            cmbHeating.Visible = false;
            lblCurrentDefaultHeatingType.Visible = false;
            

            // The stored value is ten times the displayed degrees: 5 for 0,5°C and 10 for 1,0°C.
            cmbHVACResolution.AddItem(5, "0,5°C");
            cmbHVACResolution.AddItem(10, "1,0°C");

            // Speed modes are numbered 1 to 3, from no control up to low/medium/high.
            cmbSpeedMode.AddItem(new CmbObject(1, RsmInt.GetString("SPEED_NOCONTROL")));
            cmbSpeedMode.AddItem(new CmbObject(2, RsmInt.GetString("SPEED_LOWHIGH")));
            cmbSpeedMode.AddItem(new CmbObject(3, RsmInt.GetString("SPEED_LOWMEDHIGH")));


            // For the lit LEDs, a lower stored value goes with a brighter label: 0 is paired with
            // LEDS_MAX, 128 with LEDS_MED and 240 with LEDS_MIN.
            cmbLedsOn.Items.Add(new CmbObject(0, RsmInt.GetString("LEDS_MAX")));
            cmbLedsOn.Items.Add(new CmbObject(128, RsmInt.GetString("LEDS_MED")));
            cmbLedsOn.Items.Add(new CmbObject(240, RsmInt.GetString("LEDS_MIN")));

            // The night list pairs the same labels with different numbers than cmbLedsOn: 14 with
            // MAX, 7 with MED, 0 with MIN, plus 15 for OFF. A value taken from one list cannot be
            // looked up in the other.
            cmbLedsNight.Items.Add(new CmbObject(14, RsmInt.GetString("LEDS_MAX")));
            cmbLedsNight.Items.Add(new CmbObject(7, RsmInt.GetString("LEDS_MED")));
            cmbLedsNight.Items.Add(new CmbObject(0, RsmInt.GetString("LEDS_MIN")));
            cmbLedsNight.Items.Add(new CmbObject(15, RsmInt.GetString("LEDS_OFF")));


            // Uses the same value-to-label pairs as cmbLedsOn.
            cmbTftBrightness.AddItem(new CmbObject(0, RsmInt.GetString("LEDS_MAX")));
            cmbTftBrightness.AddItem(new CmbObject(128, RsmInt.GetString("LEDS_MED")));
            cmbTftBrightness.AddItem(new CmbObject(240, RsmInt.GetString("LEDS_MIN")));


            // The values are minutes: 360 is shown as 6 h and 60 as 1 h. The list runs from the
            // longest timeout to the shortest.
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(360, "6" + " h"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(60, "1" + " h"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(15, "15" + " min"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(5, "5" + " min"));
            cmbTftDisplayOFFTimeout.AddItem(new CmbObject(1, "1" + " min"));


            // Counts down, so the list holds 60 entries running from "60 min" at index 0 to "1
            // min" at index 59; each item's value equals its minute count.
            for (int i = 60; i > 0; i--)
            {
                cmbOledOffTimeout.Items.Add(new CmbObject(i, i + " min"));
            }

            //
            // Fill input interface data
            //
            FillInterfaceData();

            //
            // Fill combobox with all the interfaces
            //
            FillCmbInterfaces();


            //
            // Set visibility of interface options
            //
            SetInterfaceOptions();

            //
            // Set picture of interface
            //
            SetPicture();

            //
            // Set Fnc Buttons
            //
            SetButtons();

            // Both selectors are pointed at the live DoipTable, not at the Clone() results held by
            // this form.
            dualFncSelectorButton.Table = DoipTableManager.Instance.DoipTable;
            dualFncSelectorExtra.Table = DoipTableManager.Instance.DoipTable;
            
            //
            // Initialize Sensor controls
            //
            InitializeSensorVisuals();

            //
            // Start correct visual part of form
            //
            if (mIInterface.GetButtonCount() > 0)
            {
                //
                // There are Input buttons, make first input active
                //
                SetActiveInput(0, DefForm.DEFFORM_IR_IN);

                // The Galaxy zone list, security zones, function sets, function data and switch
                // data are filled only when a button exists at key 0.
                if (mIInterface.GetButtonForKey(0) != null)
                {
                    //
                    // Fill Galaxy zone nrs
                    //
                    FillCmbGalaxyZoneNr();

                    // Cloned just before CheckFunctionSets and the fill calls that follow it.
                    seczones = DoipTableManager.Instance.DoipTable.seczones.Clone();
                    //
                    // Find out if called interface has secundary sets, if so
                    // check if they're enabled or disabled.
                    //
                    CheckFunctionSets();

                    //
                    // Fill Functions from first Input Button on Interface
                    //
                    FillFunctionData();

                    //
                    // Fill in switch data from first button
                    //
                    FillSwitchData(mInputNr);
                }
            }
            else if (mIInterface.mAudZoneCount > 0)
            {
                // Audio zone interfaces only get their first zone activated here; no further data
                // is filled in this branch.
                SetActiveInput(0, DefForm.DEFFORM_AUDIO);
            }
            else if (mIInterface.mSensCount > 0)
            {
                SetActiveInput(0, DefForm.DEFFORM_SENSOR);

                // Only external HVAC interfaces get the sensor list and function tabs here. Other
                // sensor interfaces stop after activating their first sensor.
                if (mIInterface.IsExternalHvacInterface())
                {
                    FillLsbExternalSensors();

                    if (lsbExternalSensors.Items.Count > 0)
                    {
                        // Setting SelectedIndex raises the list's SelectedIndexChanged event. When
                        // the list is empty nothing would be raised, so ToonDataSensor is called
                        // directly instead.
                        lsbExternalSensors.SelectedIndex = 0;
                        
                    }
                    else
                    {
                        ToonDataSensor();
                    } 
                    // Runs whether or not the external sensor list had items.
                    FillTabsFunctions();

                } 
            }

            // Attached after all the fill steps above, so selection changes made while filling do
            // not reach these handlers.
            dualFncSelectorButton.ShortFncSetChangedEvent += dualFncSelectorButton_FncSetShortChangedEvent;
            dualFncSelectorButton.LongFncSetChangedEvent += dualFncSelectorButton_FncSetLongChangedEvent;
            dualFncSelectorButton.Edit_Button_Clicked += fncSelector_Edit_Button_Clicked;
            dualFncSelectorButton.New_Button_Clicked += fncSelector_New_Button_Clicked;
            dualFncSelectorButton.TableChanged += fncSelector_TableChanged;
            dualFncSelectorButton.InterfaceNeedsToBeAddedEvent += dualFncSelectorButton_InterfaceNeedsToBeAddedEvent;


            // The extra selector shares the edit, new and table-changed handlers with the button
            // selector. It does not get the handler for InterfaceNeedsToBeAddedEvent.
            dualFncSelectorExtra.Edit_Button_Clicked += fncSelector_Edit_Button_Clicked;
            dualFncSelectorExtra.New_Button_Clicked += fncSelector_New_Button_Clicked;
            dualFncSelectorExtra.TableChanged += fncSelector_TableChanged;
            dualFncSelectorExtra.ShortFncSetChangedEvent += dualFncSelectorExtra_FncSetShortChangedEvent;
            dualFncSelectorExtra.LongFncSetChangedEvent += dualFncSelectorExtra_FncSetLongChangedEvent;

            // The motion detector opens functions through the same edit and new handlers as the
            // selectors, and adds its own handler for added sensors.
            AURUS_Motion_Detector1.Edit_Button_Clicked += fncSelector_Edit_Button_Clicked;
            AURUS_Motion_Detector1.New_Button_Clicked += fncSelector_New_Button_Clicked;
            AURUS_Motion_Detector1.SensorAdded += AURUS_Motion_Detector1_SensorAdded;

            

            // Each of the three heating and three cooling selectors has its own Changed handler.
            fncSelH1.Changed += fncSelH1_Changed;
            fncSelH2.Changed += fncSelH2_Changed;
            fncSelH3.Changed += fncSelH3_Changed;
            fncSelC1.Changed += fncSelC1_Changed;
            fncSelC2.Changed += fncSelC2_Changed;
            fncSelC3.Changed += fncSelC3_Changed;
            // The sensor selector, unlike the H and C selectors, also handles table changes and
            // the edit and new buttons. Its level is hidden.
            fncSelectorSens.Changed += fncSelectorSens_Changed;
            fncSelectorSens.TableChanged += fncSelectorSens_TableChanged;
            fncSelectorSens.New_Button_Clicked += fncSelector_New_Button_Clicked;
            fncSelectorSens.Edit_Button_Clicked += fncSelector_Edit_Button_Clicked;
            fncSelectorSens.LevelVisible = false;

            // All six up-down controls get the standard window background explicitly.
            udPresetNight.BackColor = SystemColors.Window;
            udPresetDay.BackColor = SystemColors.Window;
            udPresetStandby.BackColor = SystemColors.Window;
            udPresetHysteris.BackColor = SystemColors.Window;
            udPresetCoolingNight.BackColor = SystemColors.Window;
            udCompensation.BackColor = SystemColors.Window;
            // Subscribed only after InitializeSensorVisuals, so sensor values set during setup do
            // not run these handlers.
            cmbSensorType.SelectedIndexChanged += cmbSensType_SelectedIndexChanged;
            udCompensation.SelectedItemChanged += udSensorCompensation_SelectedItemChanged;
            
            // Each checkbox of the shared InputDescription control is routed to a handler in this
            // form.
            inputDescription.chbInvertInput.CheckedChanged += chbInputInverted_CheckedChanged;
            inputDescription.chbButtonEnable.CheckedChanged += chbButtonControl_CheckedChanged;
            inputDescription.chbRemoteControl.CheckedChanged += chbRemoteControl_CheckedChanged;
            inputDescription.chbEdgeTriggered.CheckedChanged += chbEdgeTriggered_CheckedChanged;
            inputDescription.chbPulse.CheckedChanged += chbPulseSensor_CheckedChanged;
            inputDescription.chbCoupleHorizontal.CheckedChanged += chbCoupleHorizontal_CheckedChanged;
            inputDescription.chbCoupleVertical.CheckedChanged += chbCoupleVertical_CheckedChanged;
            // The text fields are handled on Leave, so their edits are taken when focus leaves the
            // box, not on every keystroke.
            inputDescription.txbDescription.Leave += txbInfo_Leave;
            inputDescription.txbEngraveBottom.Leave += txbEngraveBottom_Leave;
            inputDescription.txbEngraveTop.Leave += txbEngraveTop_Leave;
            // The sensor name follows the same rule: it is taken when focus leaves the text box.
            txbSensorName.Leave += txbSensName_Leave;
        }
   }
}
