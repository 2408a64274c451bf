/*
 * Lets the user edit project-wide settings kept in the global variables and the user table. These
 * cover names and addresses, password protection, language, relay and long-press timings, service
 * functions, temperature and hysteresis values, an RGB colour list, time zone, workdays, mail and
 * card-management options. The constructor builds the controls, and the SetTab methods then fill
 * them from the clones; most assignments there fire the same change handlers a user would, so
 * controls and clone agree once loading ends. While editing, change, Leave and binding events
 * write each control into the clone, and the heating and cooling cycle labels are recalculated as
 * their inputs change. btnOK_Click commits typed text by moving focus, validates the mail fields,
 * checks clock lines against the old workdays, swaps in the clones and updates sensors that follow
 * the default heating and cooling types.
 */
namespace be.cyladex.belvevik.forms
{
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtbase.constants;
    using be.cyladex.nbtbase.usercontrols;
    using be.cyladex.nbtfile.doip;
    using be.cyladex.nbtfile.users;
    using be.cyladex.nbtfile.usercontrols;
    using NBTTABLE;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Options dialog. All edits go to copies of the project's global variables and user table.
    /// They replace the live objects only in btnOK_Click, so Cancel drops them. The static ClsGlb
    /// fields, the TV import and the password callbacks act at once and are not undone by Cancel.
    /// </summary>
    public class FormOption : Form
    {
        /// <summary>
        /// Set while code changes chbAutoModus or dudDelta itself, so chbAutoModus_CheckedChanged
        /// does not run SetTabSensor again in a loop.
        /// </summary>
        private bool EventStarted;
        /// <summary>
        /// Parent window. It supplies Glb, the connector used to enable the security group, the
        /// product resource strings and the password operations, and it is marked unsaved when OK
        /// is pressed.
        /// </summary>
        public FormMain FrmMain;
        /// <summary>
        /// Read from FrmMain.Glb in the constructor and handed back on OK. The settings this dialog
        /// changes on it go through static ClsGlb members, not through this instance.
        /// </summary>
        private ClsGlb clsGlb;
        /// <summary>
        /// The clone every handler writes into. chbAutoZoneON and chbSunFunctionOverrule are
        /// data-bound to it, so those two boxes change it without any handler of their own.
        /// </summary>
        private TTGlobalVar glbVar;
        /// <summary>
        /// Cloned user table. The three card-management radio buttons are bound to it, and the
        /// recipient list is written into it only in btnOK_Click.
        /// </summary>
        private UserTable mUsers;
        /// <summary>
        /// Set by any language change. When true, OK shows the restart message.
        /// </summary>
        private bool mRestart;
        /// <summary>
        /// Holds the restart text, the clock warning header and the MIN_ON and MAX_OFF label parts.
        /// It must exist before SetTabSensor runs, because the heating selection made there calls
        /// RecalHeatPWM, which reads it.
        /// </summary>
        public ResourceManager RsmOpt;
        /// <summary>
        /// True during construction and while password checkboxes are changed from code. It stops
        /// their handlers from calling FrmMain.
        /// </summary>
        private bool mInit = true;
        /// <summary>
        /// Owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TabControl tabControl;
        private TabPage tabSystems;
        private TabPage tabOption;
        private TabPage tabSensor;
        private TabPage tabSettings;
        private GroupBox grbUser1;
        private Label lblName1;
        private Label lblAddress1;
        private TextBox txbName1;
        private TextBox txbAddress1;
        private GroupBox grbUser2;
        private TextBox txbAddress2;
        private TextBox txbName2;
        private Label lblAddress2;
        private Label lblName2;
        private GroupBox grbLanguage;
        private ComboBox cmbLanguage;
        private GroupBox grbSpecials;
        private Label lblDirectLong;
        private Label lblBusLong;
        private Label lblRelDelay;
        private DomainUpDown dudDirectLong;
        private DomainUpDown dudBusLong;
        private DomainUpDown dudRelDelay;
        private GroupBox grbService;
        private Label lblAutoStart;
        private Label lblNoActAlarm;
        private Label lblNoActionTimer;
        private IntervalPicker intervalPicker1;
        private FncSelector fncSelector2;
        private FncSelector fncSelector1;
        private GroupBox grbWorkdays;
        private CheckBox chbSunday;
        private CheckBox chbSaturday;
        private CheckBox chbFriday;
        private CheckBox chbThursday;
        private CheckBox chbWednesday;
        private CheckBox chbTuesday;
        private CheckBox chbMonday;
        private GroupBox grbOthers;
        private Label lblHyslight;
        private Label lblHysHum;
        private GroupBox grbTemperature;
        private Label lblFrost;
        private Label lblDelta;
        private Label lblTemp;
        private Label lblCooling;
        private Label lblHeating;
        private DomainUpDown dudHysLight;
        private DomainUpDown dudHysHum;
        private DomainUpDown dudFrost;
        private DomainUpDown dudDelta;
        private DomainUpDown dudTemp;
        private ComboBox cmbCooling;
        private ComboBox cmbHeating;
        private Label lblCoolCyclus;
        private Label lblHeatCyclus;
        private Button btnTVSettings;
        private GroupBox grbSorting;
        private RadioButton rdbSortByIcon;
        private RadioButton rdbSortByRoom;
        private RadioButton rdbNoSorting;
        private CheckBox chbAutoModus;
        private Button btnImportTV;
        private TabPage tabRGB;
        private ListBox lsbColors;
        private Button btnRemove;
        private Button btnEdit;
        private Button btnAdd;
        private Button btnDown;
        private Button btnUp;
        private TabPage tabDateTime;
        private GroupBox grbTime;
        private ComboBox cmbTimeZone;
        private Label lblTimeZone;
        private RadioButton rdbPcTime;
        private RadioButton rdbNetTime;
        private CheckBox chbBlinkOnError;
        private TabPage tabMail;
        private TextBox txbSMTPPort;
        private Label lpbSMTPPort;
        private TextBox txbSMTPServer;
        private Label lblSMTPserver;
        private TextBox txbSenderAdres;
        private Label lblSenderAdres;
        private TextBox txbSenderName;
        private Label lblSenderName;
        private RadioButton rdbSortAlphabetical;
        private CheckBox chbEnableLogging;
        private CheckBox chbPasswordProtect;
        private GroupBox grbSecurity;
        private CheckBox chbEnableHardwarePwdReset;
        private Button btnChangePassword;
        private GroupBox grbEnery;
        private Button btnEnergyManagement;
        private Button btnCharts;
        private CheckBox chbAutoZoneON;
        private ToolTip toolTip1;
        private TabPage tabCardSoft;
        private InfoTextBox txbRecipients;
        private Label lblRecipients;
        private OKCancelPanel okCancelPanel1;
        private GroupBox groupBox1;
        private GroupBox grbManageCardsoft;
        private RadioButton rdbManageByUsersAndGroups;
        private RadioButton rdbManageByUsers;
        private RadioButton rdbManageByGroups;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Panel panel1;
        private Panel panel3;
        private TabPage tabMotors;
        private GroupBox grbMotorOverrule;
        private CheckBox chbSunFunctionOverrule;
        /// <summary>
        /// Passed to every heating and cooling combo item to look up its display text. It is set at
        /// declaration, so it exists before FillCoolHeatControlMode runs from the constructor.
        /// </summary>
        private ResourceManager _listValuesResource = new ResourceManager("be.cyladex.resources.Resources.ListValues", typeof(be.cyladex.resources.Resources.ListValues).Assembly);

        /// <summary>
        /// Order matters here. The clones are needed by every SetTab method, and RsmOpt must be
        /// created before SetTabSensor selects a heating type, or RecalHeatPWM would read a null
        /// resource manager.
        /// </summary>
        public FormOption(FormMain parent)
        {
            this.FrmMain = parent;
            this.clsGlb = this.FrmMain.Glb;
            // Clones, so a cancelled dialog leaves the loaded project untouched. Reads in this
            // class that go to DoipTableManager...glbVar still see the old values until OK.
            this.glbVar = DoipTableManager.Instance.DoipTable.glbVar.Clone();
            this.mUsers = (UserTable)DoipTableManager.Instance.DoipTable.users.Clone();
            // The designer defaults set here, such as chbBlinkOnError, chbEnableHardwarePwdReset
            // and rdbNoSorting checked and all day boxes unchecked, decide which handlers fire
            // when the SetTab methods assign the stored values. Only assignments that change a box
            // raise its event.
            this.InitializeComponent();
            this.RsmOpt = new ResourceManager("be.cyladex.resources.Resources.OptionForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            // Enter runs btnOK_Click and Escape closes through btnCancel_Click.
            base.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;
            // The OK and Cancel handlers are attached here. The designer code only places the
            // panel.
            this.okCancelPanel1.OKButton.Click += new EventHandler(this.btnOK_Click);
            this.okCancelPanel1.CancelButton.Click += new EventHandler(this.btnCancel_Click);
            // The up-down boxes get an explicit Window background. The same colour is assigned
            // again where dudBusLong and dudDelta are disabled.
            this.dudBusLong.BackColor = SystemColors.Window;
            this.dudDirectLong.BackColor = SystemColors.Window;
            this.dudRelDelay.BackColor = SystemColors.Window;
            this.chbAutoModus.Visible = true;
            // Filling the controls fires their change handlers, which write the shown values back
            // into the clone. For example, an unknown dlaLong becomes 3 and nonzero workdays
            // become 1.
            this.SetTabSystems();
            this.SetTabOption();
            this.SetTabSensor();
            // The binding uses the default update mode, so the checkbox writes AutoTempZoneON into
            // the clone when the control validates, not on every click.
            this.chbAutoZoneON.DataBindings.Add("Checked", glbVar, "AutoTempZoneON");
            SetTabRGB();
            SetTabMotors();
            // Runs after the other pages are filled. It may remove its own page, which leaves the
            // sorting controls unfilled.
            this.SetTabSettings();
            this.SetTabTime();
            this.SetTabMail();
            this.SetTabCardsoft();
            // Selecting the language in SetTabOption already set this through
            // cmbLanguage_SelectedIndexChanged, so it is cleared here. Only a change by the user
            // asks for a restart.
            this.mRestart = false;
            // From here on the password checkboxes reach FrmMain.
            this.mInit = false;
        }

        private void SetTabSystems()
        {
            // Names and addresses are trimmed only for display. The Leave handlers store the box
            // text as shown, so any trailing spaces from the project are gone once the box has
            // been left.
            this.txbName1.Text = this.glbVar.nameKl.Trim();
            // Two stored address lines are shown as one multiline box. The Leave handlers split
            // them again.
            txbAddress1.Text = this.glbVar.adres1Kl.Trim() + "\r\n" + this.glbVar.adres2Kl.Trim();
            // Lets Enter add a line in the box instead of triggering the form's AcceptButton,
            // which would run OK.
            txbAddress1.AcceptsReturn = true;
            this.txbName2.Text = this.glbVar.nameIns.Trim();
            txbAddress2.Text = this.glbVar.adres1Ins.Trim() + "\r\n" + this.glbVar.adres2Ins.Trim();
            txbAddress2.AcceptsReturn = true;

            // Password settings can only be changed while every connection is up.
            grbSecurity.Enabled = FrmMain.mConnector.AllConnected();
            // Setting Checked fires chbPasswordProtect_CheckedChanged. Because mInit is still
            // true, it only updates the dependent controls and does not reach FrmMain.
            this.chbPasswordProtect.Checked = this.glbVar.mPwdProtect;
            this.chbEnableHardwarePwdReset.Checked = this.glbVar.mEnablePwdReset;
            // Still needed after the assignment above. The designer leaves chbPasswordProtect
            // unchecked, so a stored false raises no CheckedChanged, and the dependent controls
            // would keep their designer state.
            CheckEnablePwdProtectControls();
        }

        /// <summary>
        /// The hardware-reset box and the change-password button are usable only while protection
        /// is checked. It is called at load and from every change of chbPasswordProtect.
        /// </summary>
        private void CheckEnablePwdProtectControls()
        {
            this.chbEnableHardwarePwdReset.Enabled = this.chbPasswordProtect.Checked;
            this.btnChangePassword.Enabled = this.chbPasswordProtect.Checked;
        }

        private void SetTabOption()
        {
            // Item texts matter. ClsGlb.Language is matched against them here and set from the
            // selected text on OK. "Windows default" must stay first, because both fallbacks below
            // select index 0.
            this.cmbLanguage.Items.Add("Windows default");
            this.cmbLanguage.Items.Add("Chinese");
            this.cmbLanguage.Items.Add("Deutsch");
            this.cmbLanguage.Items.Add("English");
            this.cmbLanguage.Items.Add("Español");
            this.cmbLanguage.Items.Add("Français");
            this.cmbLanguage.Items.Add("Greek");
            this.cmbLanguage.Items.Add("Hebrew");
            this.cmbLanguage.Items.Add("Hungarian");
            this.cmbLanguage.Items.Add("Italiano");
            this.cmbLanguage.Items.Add("Latvian");
            this.cmbLanguage.Items.Add("Nederlands");
            this.cmbLanguage.Items.Add("Polish");
            this.cmbLanguage.Items.Add("Português");
            this.cmbLanguage.Items.Add("Russian");
            this.cmbLanguage.Items.Add("Slovenian");
            this.cmbLanguage.Items.Add("Turkish");
            try
            {
                // The stored name must match an item text exactly. Otherwise the first entry,
                // "Windows default", is used.
                this.cmbLanguage.SelectedItem = ClsGlb.Language;
                if (this.cmbLanguage.SelectedItem == null)
                {
                    this.cmbLanguage.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.cmbLanguage.SelectedIndex = 0;
            }

            // 239 steps from 500 ms down to 24 ms. The stored value is half the milliseconds, e.g.
            // 500 ms gives 250 and 24 ms gives 12. If outpWait matches no step, nothing is
            // selected.
            for (int i = 500; i >= 24; i -= 2)
            {
                // Each step is even, so halving is exact. For example, i = 100 gives Index 50 with
                // the text "100 mSec".
                this.dudRelDelay.Items.Add(new CmbObject(i / 2, i + " mSec"));
            }
            // The search compares the Index, never the text. Selecting an item fires
            // dudRelDelay_SelectedItemChanged, which writes the same value back into the clone.
            for (int j = 0; j < this.dudRelDelay.Items.Count; j++)
            {
                if (((CmbObject) this.dudRelDelay.Items[j]).Index == this.glbVar.outpWait)
                {
                    this.dudRelDelay.SelectedIndex = j;
                    break;
                }
            }

            // Centrale types 3 and 6 get a selectable direct long-press time. The bus long-press
            // box is then disabled and only mirrors it. Values[0] requires at least one centrale
            // in the table.
            if (DoipTableManager.Instance.DoipTable.centrales.Values[0].mType == 3 || DoipTableManager.Instance.DoipTable.centrales.Values[0].mType == 6)
            {
                this.lblDirectLong.Visible = true;
                this.dudDirectLong.Visible = true;
                this.dudBusLong.Enabled = false;
                this.dudBusLong.BackColor = SystemColors.Window;
                // Halves from 1 to 5 s, stored doubled: 1 s is 2, 2.5 s is 5, 5 s is 10. Halves
                // are exact in float, so the loop ends on 5 without drift.
                for (float grijs = 1f; grijs <= 5f; grijs += 0.5f)
                {
                    this.dudDirectLong.Items.Add(new CmbObject((int) (grijs * 2f), grijs + " Sec"));
                }
                // For example, dlaLong 7 selects "3.5 Sec". A stored value outside 2..10 or odd
                // below 2 selects nothing, and dlaLong keeps its value. A selection fires
                // dudDirectLong_SelectedItemChanged, which also sets the text of the bus box.
                for (int num3 = 0; num3 < this.dudDirectLong.Items.Count; num3++)
                {
                    if (((CmbObject) this.dudDirectLong.Items[num3]).Index == this.glbVar.dlaLong)
                    {
                        this.dudDirectLong.SelectedIndex = num3;
                        break;
                    }
                }
            }
            else
            {
                // Other centrale types show only the bus long-press box, and it can be changed.
                this.lblDirectLong.Visible = false;
                this.dudDirectLong.Visible = false;
                this.dudBusLong.Enabled = true;
                // Only two bus values exist. Any stored dlaLong other than 6 selects 1.2 s, and
                // that selection writes 3 back.
                this.dudBusLong.Items.Add(new CmbObject(3, "1.2 Sec"));
                this.dudBusLong.Items.Add(new CmbObject(6, "2.4 Sec"));
                if (this.glbVar.dlaLong == 6)
                {
                    this.dudBusLong.SelectedIndex = 1;
                }
                else
                {
                    this.dudBusLong.SelectedIndex = 0;
                }
            }
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.setParentFnc(0x35);
            // Both selectors get the live project table, not the clone. Functions created or
            // edited through them act on the project at once.
            this.fncSelector1.setTables(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable);
            this.fncSelector2.setParentFnc(0x35);
            this.fncSelector2.setTables(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable);
            this.fncSelector1.setFncSet(this.glbVar.outpStart);
            this.fncSelector2.setFncSet(this.glbVar.service.mAlarm);
            // The Changed handlers are attached after the stored sets are loaded. Anything the
            // selectors raise during setFncSet therefore does not write back into the clone.
            this.fncSelector1.Changed += new FncSelectorHandler(this.fncSelector1_Changed);
            this.fncSelector2.Changed += new FncSelectorHandler(this.fncSelector2_Changed);
            // A table change in either selector reloads both, so each one lists the same
            // functions.
            this.fncSelector1.TableChanged += new FncSelectorHandler(this.fncSelector_TableChanged);
            this.fncSelector2.TableChanged += new FncSelectorHandler(this.fncSelector_TableChanged);
            this.fncSelector1.New_Button_Clicked += new FncSelectorHandler(this.fncSelector_New_Button_Clicked);
            this.fncSelector1.Edit_Button_Clicked += new FncSelectorHandler(this.fncSelector_Edit_Button_Clicked);
            this.fncSelector2.New_Button_Clicked += new FncSelectorHandler(this.fncSelector_New_Button_Clicked);
            this.fncSelector2.Edit_Button_Clicked += new FncSelectorHandler(this.fncSelector_Edit_Button_Clicked);
            // The picker has no change event wired here. Its value reaches the clone only when OK
            // reads it back.
            this.intervalPicker1.SetInterval(this.glbVar.service.mNoactiondla);
            // chbBlinkOnError starts checked from the designer. A stored false therefore fires its
            // handler, which writes the same false back.
            this.chbBlinkOnError.Checked = this.glbVar.BlinkOnError;
            this.chbEnableLogging.Checked = this.glbVar.EnableLogging;
        }

        private void FillCoolHeatControlMode()
        {
            // Both lists are emptied first, because SetTabSensor calls this again every time
            // automatic mode is switched.
            this.cmbHeating.Items.Clear();
            this.cmbCooling.Items.Clear();

            // The list is sorted by Order, and RecalHeatPWM and RecalCoolPWM switch on the
            // resulting index. Changing the order or count of types changes which formula each
            // entry gets.
            var heatingSystemTypes = DoipTableManager.Instance.HeatingSystemTypeService.GetHeatingSystemTypes().OrderBy(x => x.Order).ToList();
            foreach (HeatingSystemType heatingSystemType in heatingSystemTypes)
            {
                // Each item carries the type object itself as DataObject. The selection handlers
                // store that object in the clone, so a sensor later gets exactly this instance.
                ResourceCmbObjectT<HeatingSystemType> heatingCmbObject = new ResourceCmbObjectT<HeatingSystemType>(heatingSystemType.Value, heatingSystemType.Alias, heatingSystemType, _listValuesResource);
                this.cmbHeating.Items.Add(heatingCmbObject);
            }
            // The selection is taken from the clone. Calling this again, as SetTabSensor does,
            // keeps the type chosen in this dialog. If no Id matches, nothing is selected.
            var selectedHeatingType = cmbHeating.Items.OfType<ResourceCmbObjectT<HeatingSystemType>>().FirstOrDefault(x => x.DataObject.Id == this.glbVar.verwarming.Id);
            // Matching is by Id, not by object reference. Setting SelectedItem fires
            // cmbHeating_SelectedIndexChanged, which stores the type and recalculates the heating
            // label.
            cmbHeating.SelectedItem = selectedHeatingType;


            var coolingSystemTypes = DoipTableManager.Instance.CoolingSystemTypeService.GetCoolingSystemTypes().OrderBy(x => x.Order).ToList();
            foreach (CoolingSystemType coolingSystemType in coolingSystemTypes)
            {
                ResourceCmbObjectT<CoolingSystemType> coolingCmbObject = new ResourceCmbObjectT<CoolingSystemType>(coolingSystemType.Value, coolingSystemType.Alias, coolingSystemType, _listValuesResource);
                this.cmbCooling.Items.Add(coolingCmbObject);
            }
            var selectedCoolingType = cmbCooling.Items.OfType<ResourceCmbObjectT<CoolingSystemType>>().FirstOrDefault(x => x.DataObject.Id == this.glbVar.koeling.Id);
            // Fires cmbCooling_SelectedIndexChanged in the same way, which stores the cooling type
            // and recalculates the cooling label.
            cmbCooling.SelectedItem = selectedCoolingType;
        }

        private void SetTabSensor()
        {
            // Rerun whenever chbAutoModus changes, so every list is cleared before it is filled.
            FillCoolHeatControlMode();

            // dudTemp is filled after the heating and cooling lists. Its selection below then
            // recalculates both cycle labels with the types already chosen.
            this.dudTemp.Items.Clear();
            // 37 steps from 20 down to 2 in halves. The float equality below holds because halves
            // are exact in binary.
            for (float grijs = 20f; grijs >= 2f; grijs -= 0.5f)
            {
                this.dudTemp.Items.Add(new DudObject(grijs, 1, true));
            }
            for (int num2 = 0; num2 < this.dudTemp.Items.Count; num2++)
            {
                // A match fires dudTemp_SelectedItemChanged, which writes the delta back and
                // refreshes both labels. A stored value off the half-degree grid, such as 2.3,
                // selects nothing.
                if (((DudObject) this.dudTemp.Items[num2]).GetFloatIndex() == this.glbVar.getAnalogDeltaVal())
                {
                    this.dudTemp.SelectedIndex = num2;
                    break;
                }
            }

            // 17 entries from 10 down to 2 in halves.
            this.dudDelta.Items.Clear();
            for (float grijs = 10f; grijs >= 2f; grijs -= 0.5f)
            {
                this.dudDelta.Items.Add(new DudObject(grijs, 1, true));
            }
            // A delta of 0 means automatic mode is off. The box shows 0 without selecting an item,
            // because 0 is not in the 10..2 list.
            if (this.glbVar.getDeltaTempVal() == 0f)
            {
                // EventStarted is raised so that changing chbAutoModus from code does not call
                // SetTabSensor again from chbAutoModus_CheckedChanged.
                this.EventStarted = true;
                this.chbAutoModus.Checked = false;
                // Only the text is set and no item is selected. dudDelta_SelectedItemChanged then
                // has nothing to store, so the delta of 0 in the clone stays.
                this.dudDelta.Text = new DudObject(0f, 1, true).ToString();
                this.dudDelta.Enabled = false;
                this.EventStarted = false;
            }
            else
            {
                this.EventStarted = true;
                this.chbAutoModus.Checked = true;
                // A stored delta outside the list, for example 1.5 or 12, leaves the box without a
                // selection while automatic mode is shown as on.
                for (int num3 = 0; num3 < this.dudDelta.Items.Count; num3++)
                {
                    if (((DudObject) this.dudDelta.Items[num3]).GetFloatIndex() == this.glbVar.getDeltaTempVal())
                    {
                        this.dudDelta.SelectedIndex = num3;
                        break;
                    }
                }
                this.EventStarted = false;
            }

            // With any RCNTC interface, automatic mode cannot be changed here, whatever the stored
            // delta.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.iinterfaces.Count; i++)
            {
                if (((Interface) DoipTableManager.Instance.DoipTable.iinterfaces.Values[i]).Kind == Interfaces.RCNTC)
                {
                    this.chbAutoModus.Enabled = false;
                    this.dudDelta.Enabled = false;
                    this.dudDelta.BackColor = SystemColors.Window;
                }
            }

            // 41 entries from 20 down to 0 in halves. Unlike the other temperature lists, 0 is a
            // valid frost value.
            this.dudFrost.Items.Clear();
            for (float grijs = 20f; grijs >= 0f; grijs -= 0.5f)
            {
                this.dudFrost.Items.Add(new DudObject(grijs, 1, true));
            }
            for (int num4 = 0; num4 < this.dudFrost.Items.Count; num4++)
            {
                if (((DudObject) this.dudFrost.Items[num4]).GetFloatIndex() == this.glbVar.getVriesTempVal())
                {
                    this.dudFrost.SelectedIndex = num4;
                    break;
                }
            }

            this.dudHysLight.Items.Clear();
            this.dudHysHum.Items.Clear();
            // Both lists run from 25 down to 1. Humidity is stored as an int, so the float index
            // is truncated when compared.
            for (int j = 0x19; j > 0; j--)
            {
                // Light uses CmbObject and is matched on its int Index. Humidity uses DudObject
                // and is matched on its truncated float index. Both lists hold the same numbers
                // 25..1.
                this.dudHysLight.Items.Add(new CmbObject(j, j.ToString()));
                this.dudHysHum.Items.Add(new DudObject((float) j, 2, true));
            }
            for (int num5 = 0; num5 < this.dudHysLight.Items.Count; num5++)
            {
                if (((CmbObject) this.dudHysLight.Items[num5]).Index == this.glbVar.hysLux)
                {
                    this.dudHysLight.SelectedIndex = num5;
                    break;
                }
            }
            for (int num6 = 0; num6 < this.dudHysHum.Items.Count; num6++)
            {
                if (((int) ((DudObject) this.dudHysHum.Items[num6]).GetFloatIndex()) == this.glbVar.hysHum)
                {
                    this.dudHysHum.SelectedIndex = num6;
                    // This is the last loop, so return acts like break.
                    return;
                }
            }
        }


        /// <summary>
        /// Called once, from the constructor, so the DrawItem handler is attached only once.
        /// </summary>
        private void SetTabRGB()
        {
            // Owner drawn so each entry shows its colour swatch instead of the Color name.
            lsbColors.DrawMode = DrawMode.OwnerDrawFixed;
            lsbColors.ItemHeight = 20;
            lsbColors.DrawItem += new DrawItemEventHandler(lsbColors_DrawItem);
            FillColors();
        }

        private void lsbColors_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The list can ask for an item with index -1, for example while it is empty, so such
            // requests are ignored.
            if (e.Index < 0 || e.Index >= lsbColors.Items.Count)
                return;

            // Every item is a Color value added by FillColors.
            Color color = (Color) lsbColors.Items[e.Index];
            // The shown number is position + 1, and the tenth entry shows 0. This pairs with the
            // cap of 10 entries in FillColors.
            int num = e.Index + 1;
            if (num == 10)
                num = 0;

            // The selection colour is painted here, so lsbColors_SelectedIndexChanged must Refresh
            // to repaint the old and new rows.
            if (lsbColors.SelectedIndex == e.Index)
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            // The text is placed so its bottom meets the row's bottom. With ItemHeight 20 and a
            // 13-pixel font it starts 7 pixels below the row top.
            e.Graphics.DrawString(num + "", lsbColors.Font, Brushes.Black, new PointF(e.Bounds.Left + 3, e.Bounds.Top + (float) (e.Bounds.Height - lsbColors.Font.Height)));

            // The swatch starts 20 pixels in, leaving room for the digit drawn at the left.
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Width - 30, e.Bounds.Height);
            e.Graphics.FillRectangle(new SolidBrush(color), bounds);
            e.Graphics.DrawRectangle(Pens.Black, bounds);
        }

        private void FillColors()
        {
            // After a full rebuild the first colour is selected.
            FillColors(0);
        }

        /// <summary>
        /// Rebuilds the list from glbVar.mColors and selects index. If index is out of range, the
        /// first entry is selected, and with no entries nothing is.
        /// </summary>
        private void FillColors(int index)
        {
            // Clearing resets the selection, and each new selection runs
            // lsbColors_SelectedIndexChanged, which sets the Up, Down, Edit and Remove buttons.
            lsbColors.Items.Clear();
            foreach (Color color in glbVar.mColors)
            {
                lsbColors.Items.Add(color);
            }
            // Adding is disabled at 10 colours. No other code limits the count.
            if (lsbColors.Items.Count >= 10)
                btnAdd.Enabled = false;
            else
                btnAdd.Enabled = true;
            // With no colours no selection is made, so no selection event sets the buttons. They
            // are disabled here instead.
            if (lsbColors.Items.Count == 0)
            {
                btnRemove.Enabled = false;
                btnEdit.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
            // For example, with three colours and index 5, the first entry is selected.
            if (lsbColors.Items.Count > index)
            {
                lsbColors.SelectedIndex = index;
            }
            else
            {
                if (lsbColors.Items.Count > 0)
                    lsbColors.SelectedIndex = 0;
            }
        }

        private void SetTabSettings()
        {
            // The sorting and TV page is only kept when the project has a Servus. Otherwise the
            // page is removed and its controls are never filled.
            if (DoipTableManager.Instance.DoipTable.HasServus())
            {
                // Sort codes 1, 2 and 3 match the radio button Tags read by
                // Sorting_CheckedChanged. Anything else counts as no sorting.
                if (ClsGlb.sortorder == 1)
                {
                    this.rdbSortByRoom.Checked = true;
                }
                else if (ClsGlb.sortorder == 2)
                {
                    this.rdbSortByIcon.Checked = true;
                }
                else if (ClsGlb.sortorder == 3)
                {
                    this.rdbSortAlphabetical.Checked = true;
                }
                else
                {
                    this.rdbNoSorting.Checked = true;
                }
            }
            else
            {
                // The page is removed, so btnImportTV and btnTVSettings cannot be reached in such
                // projects.
                this.tabControl.TabPages.Remove(this.tabSettings);
            }
        }

        private void SetTabTime()
        {
            // Lists one level of subfolders under zoneinfo next to the executable, as
            // "Folder/File". If that folder is missing, GetDirectories throws and the form cannot
            // be built.
            foreach (string str in Directory.GetDirectories(Application.StartupPath + @"\zoneinfo"))
            {
                DirectoryInfo info;
                info = new DirectoryInfo(str);
                string[] files = Directory.GetFiles(info.FullName);
                for (int i = 0; i < files.Length; i++)
                {
                    // Only files directly inside each subfolder are listed. For example,
                    // zoneinfo\Europe\Paris becomes "Europe/Paris". Files lying directly in
                    // zoneinfo, and deeper folders, are skipped.
                    this.cmbTimeZone.Items.Add(info.Name + "/" + Path.GetFileName(files[i]));
                }
            }
            // Compared with the project's variables. The clone holds the same zone at this point,
            // because nothing has changed it since it was made.
            for (int j = 0; j < this.cmbTimeZone.Items.Count; j++)
            {
                if (this.cmbTimeZone.Items[j].ToString().Equals(DoipTableManager.Instance.DoipTable.glbVar.getTimeZone()))
                {
                    // The selection fires cmbTimeZone_SelectedIndexChanged, which writes the zone
                    // into the clone and into the static ClsGlb.timezone.
                    this.cmbTimeZone.SelectedIndex = j;
                    break;
                }
            }
            // The project's zone was not in the list. The clone is set to Europe/Brussels.
            if (this.cmbTimeZone.SelectedIndex == -1)
            {
                this.glbVar.setTimeZone("Europe/Brussels");
                for (int k = 0; k < this.cmbTimeZone.Items.Count; k++)
                {
                    if (this.cmbTimeZone.Items[k].ToString().Equals(DoipTableManager.Instance.DoipTable.glbVar.getTimeZone()))
                    {
                        this.cmbTimeZone.SelectedIndex = k;
                        break;
                    }
                }
            }
            // Makes the drop-down show about 20 zones before scrolling.
            this.cmbTimeZone.DropDownHeight = this.cmbTimeZone.ItemHeight * 20;
            // Only rdbPcTime has a handler. It also fires when the button is unchecked, so
            // choosing network time stores PcTime false.
            if (this.glbVar.PcTime)
            {
                this.rdbPcTime.Checked = true;
            }
            else
            {
                this.rdbNetTime.Checked = true;
            }
            // workdays index 0 is Monday through 6 for Sunday, the same as the checkbox Tags. Any
            // nonzero value counts as a workday.
            if (this.glbVar.workdays[0] == 0)
            {
                // The day boxes start unchecked, so only the days set to true fire
                // chbWorkday_CheckedChanged here.
                this.chbMonday.Checked = false;
            }
            else
            {
                this.chbMonday.Checked = true;
            }
            if (this.glbVar.workdays[1] == 0)
            {
                this.chbTuesday.Checked = false;
            }
            else
            {
                this.chbTuesday.Checked = true;
            }
            if (this.glbVar.workdays[2] == 0)
            {
                this.chbWednesday.Checked = false;
            }
            else
            {
                this.chbWednesday.Checked = true;
            }
            if (this.glbVar.workdays[3] == 0)
            {
                this.chbThursday.Checked = false;
            }
            else
            {
                this.chbThursday.Checked = true;
            }
            if (this.glbVar.workdays[4] == 0)
            {
                this.chbFriday.Checked = false;
            }
            else
            {
                this.chbFriday.Checked = true;
            }
            if (this.glbVar.workdays[5] == 0)
            {
                this.chbSaturday.Checked = false;
            }
            else
            {
                this.chbSaturday.Checked = true;
            }
            if (this.glbVar.workdays[6] == 0)
            {
                this.chbSunday.Checked = false;
            }
            else
            {
                this.chbSunday.Checked = true;
            }
        }

        /// <summary>
        /// Warns about clock lines that cannot be moved to the new set of workdays. It must run
        /// before the clone replaces the project variables, because it compares old (project) with
        /// new (clone).
        /// </summary>
        private void CheckClocks()
        {
            // flag stays true only when every day is equal in old and new. In that case nothing is
            // checked, for example when both are Monday to Friday.
            bool flag = true;
            for (int i = 0; i < this.glbVar.workdays.Length; i++)
            {
                if (this.glbVar.workdays[i] != DoipTableManager.Instance.DoipTable.glbVar.workdays[i])
                {
                    flag = false;
                    break;
                }
            }
            // Bit j stands for day j, Monday being bit 0. Example: old Mon-Fri gives a = 31 and
            // num3 = 96. New Mon-Sat gives num5 = 63 and num6 = 64.
            if (!flag)
            {
                // Seven days fit in the low seven bits, so the masks survive the byte casts below.
                int a = 0;
                int num3 = 0;
                for (int j = 0; j < DoipTableManager.Instance.DoipTable.glbVar.workdays.Length; j++)
                {
                    if (DoipTableManager.Instance.DoipTable.glbVar.workdays[j] > 0)
                    {
                        a |= (int) (((int) 1) << j);
                    }
                    else
                    {
                        num3 |= (int) (((int) 1) << j);
                    }
                }
                int num5 = 0;
                int num6 = 0;
                for (int num7 = 0; num7 < this.glbVar.workdays.Length; num7++)
                {
                    if (this.glbVar.workdays[num7] > 0)
                    {
                        num5 |= (int) (((int) 1) << num7);
                    }
                    else
                    {
                        num6 |= (int) (((int) 1) << num7);
                    }
                }
                // Collects every clock line for which CheckReplaceDays returns false. These lines
                // are listed in the warning.
                List<TTClockLine> list = new List<TTClockLine>();
                foreach (TTClockLine line in DoipTableManager.Instance.DoipTable.clocks.Values)
                {
                    // Clock list 1 follows the workday masks and list 2 the non-workday masks.
                    // Lines in other lists are not checked.
                    if (line.ClockList == 1)
                    {
                        if (!line.CheckReplaceDays((byte) a, (byte) num5))
                        {
                            list.Add(line);
                        }
                    }
                    else if ((line.ClockList == 2) && !line.CheckReplaceDays((byte) num3, (byte) num6))
                    {
                        list.Add(line);
                    }
                }
                if (list.Count > 0)
                {
                    // The message is the header text, a blank line, then one line per clock from
                    // MakeNodeText.
                    string text = this.RsmOpt.GetString("ClocksRecalculate") + "\n\n";
                    foreach (TTClockLine line2 in list)
                    {
                        text = text + line2.MakeNodeText(DoipTableManager.Instance.DoipTable) + "\n";
                    }
                    // The warning only informs. OK goes on to replace the variables, and the clock
                    // lines are not changed here.
                    TTMessageBox.Show(text);
                }
            }
        }

        private void SetTabMail()
        {
            // Setting these texts fires the mail TextChanged handlers, which write the same values
            // back into the clone. The port text parses back to the same number.
            this.txbSMTPServer.Text = this.glbVar.mSMTPServer;
            this.txbSMTPPort.Text = this.glbVar.mSMTPPort.ToString();
            this.txbSenderAdres.Text = this.glbVar.mEmailSenderAdres;
            this.txbSenderName.Text = this.glbVar.mEmailSenderName;
        }

        private void SetTabCardsoft()
        {
            // The recipient text is not bound. It is read back and validated only in btnOK_Click.
            txbRecipients.Text = mUsers.CardsoftMailRecepients;

            // OnPropertyChanged writes a radio button's state into the cloned user table as soon
            // as it changes, not only when it is validated.
            rdbManageByGroups.DataBindings.Add("Checked", mUsers, "ManageCardSoftByGroups", false, DataSourceUpdateMode.OnPropertyChanged);
            rdbManageByUsers.DataBindings.Add("Checked", mUsers, "ManageCardSoftByUsers", false, DataSourceUpdateMode.OnPropertyChanged);
            rdbManageByUsersAndGroups.DataBindings.Add("Checked", mUsers, "ManageCardSoftByUsersAndGroups", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void SetTabMotors()
        {
            // The property name comes from a constant on TTGlobalVar, so renaming the property
            // keeps the binding working. The default update mode applies.
            chbSunFunctionOverrule.DataBindings.Add("Checked", glbVar, TTGlobalVar.ENABLE_SUN_FUNCTION_OVERRULE_PROPERTY);
        }

        /// <summary>
        /// Shows the minimum on and maximum off times for the chosen heating type from the analog
        /// delta. The raw values are divided by 4 to show minutes. Example, entry 1 with delta 2:
        /// min = 40/4 = 10 and max = 10*4 - 10 = 30, shown as 2.5 and 7.5 min.
        /// </summary>
        private void RecalHeatPWM()
        {
            // Index -1, when nothing is selected, matches no case. The label then keeps its
            // visibility and shows 0 for both times.
            double min = 0.0;
            double max = 0.0;
            switch (this.cmbHeating.SelectedIndex)
            {
                case 0:
                    this.lblHeatCyclus.Visible = false;
                    break;
                case 1:
                    this.lblHeatCyclus.Visible = true;
                    // Only entry 1 keeps the fraction. Entries 2 to 4 truncate min and max to
                    // whole numbers first.
                    min = 40.0/(2.0*this.glbVar.getAnalogDeltaVal());
                    max = (min*(2.0*this.glbVar.getAnalogDeltaVal())) - min;
                    break;
                case 2:
                    this.lblHeatCyclus.Visible = true;
                    // For example, delta 1.5 gives min = (int)(60/3) = 20 and max = 20*3 - 20 =
                    // 40, shown as 5 and 10 min.
                    min = (int) (60.0/(2.0*this.glbVar.getAnalogDeltaVal()));
                    max = (int) ((min*(2.0*this.glbVar.getAnalogDeltaVal())) - min);
                    break;
                case 3:
                    this.lblHeatCyclus.Visible = true;
                    min = (int) (80.0/(2.0*this.glbVar.getAnalogDeltaVal()));
                    max = (int) ((min*(2.0*this.glbVar.getAnalogDeltaVal())) - min);
                    break;
                case 4:
                    this.lblHeatCyclus.Visible = true;
                    min = (int) (120.0/(2.0*this.glbVar.getAnalogDeltaVal()));
                    max = (int) ((min*(2.0*this.glbVar.getAnalogDeltaVal())) - min);
                    break;
            }
            // Rounded to 2 decimals for display. RecalCoolPWM does not round.
            min = Math.Round((double) (min/4f), 2);
            max = Math.Round((double) (max/4.0), 2);
            this.lblHeatCyclus.Text = RsmOpt.GetString("MIN_ON") + " " + min + "min. " +
                                      RsmOpt.GetString("MAX_OFF") + " " + max + "min.";
        }

        /// <summary>
        /// Same formulas as RecalHeatPWM, but every entry is truncated to an int. Example, entry 4
        /// with delta 2: 120/4 = 30 and 30*4 - 30 = 90, shown as 7.5 and 22.5 min.
        /// </summary>
        private void RecalCoolPWM()
        {
            float num = 0f;
            float num2 = 0f;
            switch (this.cmbCooling.SelectedIndex)
            {
                case 0:
                    this.lblCoolCyclus.Visible = false;
                    break;

                case 1:
                    this.lblCoolCyclus.Visible = true;
                    // For example, entry 1 with delta 3 gives num = (int)(40/6) = 6 and num2 =
                    // (int)(36 - 6) = 30, shown as 1.5 and 7.5 min.
                    num = (int) (40f/(2f*this.glbVar.getAnalogDeltaVal()));
                    num2 = (int) ((num*(2f*this.glbVar.getAnalogDeltaVal())) - num);
                    break;

                case 2:
                    this.lblCoolCyclus.Visible = true;
                    num = (int) (60f/(2f*this.glbVar.getAnalogDeltaVal()));
                    num2 = (int) ((num*(2f*this.glbVar.getAnalogDeltaVal())) - num);
                    break;

                case 3:
                    this.lblCoolCyclus.Visible = true;
                    num = (int) (80f/(2f*this.glbVar.getAnalogDeltaVal()));
                    num2 = (int) ((num*(2f*this.glbVar.getAnalogDeltaVal())) - num);
                    break;

                case 4:
                    this.lblCoolCyclus.Visible = true;
                    num = (int) (120f/(2f*this.glbVar.getAnalogDeltaVal()));
                    num2 = (int) ((num*(2f*this.glbVar.getAnalogDeltaVal())) - num);
                    break;
            }
            // Division by 4 can still leave a fraction such as 1.5, and these values are not
            // rounded.
            this.lblCoolCyclus.Text = RsmOpt.GetString("MIN_ON") + " " + (num/4f) + "min. " +
                                      RsmOpt.GetString("MAX_OFF") + " " + (num2/4f) + "min.";
        }

        /// <summary>
        /// Called on Leave when typed text may match no item. It first looks for an item equal to
        /// the parsed text, then falls back to the stored value val. float.Parse uses the current
        /// culture, and any parse error just leads to the fallback.
        /// </summary>
        private void RecalDud(DomainUpDown dud, float val, bool dudObject)
        {
            // An item picked from the list leaves SelectedItem set, so only text typed by hand is
            // looked at. For example, "5" typed in dudFrost selects the 5 entry, and
            // dudFrost_SelectedItemChanged stores it.
            if (dud.SelectedItem == null)
            {
                try
                {
                    float num = float.Parse(dud.Text);
                    if (dudObject)
                    {
                        foreach (DudObject obj2 in dud.Items)
                        {
                            if (obj2.GetFloatIndex() == num)
                            {
                                dud.SelectedItem = obj2;
                                return;
                            }
                        }
                    }
                    else
                    {
                        foreach (CmbObject item in dud.Items)
                        {
                            // Works for dudHysLight, whose item texts are plain numbers such as
                            // "12".
                            if (float.Parse(item.ToString()) == num)
                            {
                                // The text is cleared before selecting, so the typed string does
                                // not stay over the selected item.
                                dud.Text = "";
                                dud.SelectedItem = item;
                                return;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Also reached when the parse failed or no item matched. For example, "5.3" typed in
            // dudFrost falls back to the stored frost value.
            if (dud.SelectedItem == null)
            {
                for (int i = 0; i < dud.Items.Count; i++)
                {
                    if (dudObject)
                    {
                        if (((DudObject) dud.Items[i]).GetFloatIndex() == val)
                        {
                            dud.SelectedIndex = i;
                            return;
                        }
                    }
                    else if (((CmbObject) dud.Items[i]).Index == val)
                    {
                        dud.SelectedIndex = i;
                        return;
                    }
                }
            }
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving focus fires the Leave handlers of the text and up-down boxes. This commits
            // the address, name and typed values into the clone before it is used.
            this.okCancelPanel1.OKButton.Focus();
            // The restart notice is shown before anything is written, and it does not stop the
            // rest of OK.
            if (this.mRestart)
            {
                MessageBox.Show(this.RsmOpt.GetString("RESTART"), "CYLADEX " + this.FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // An invalid sender address is stored as empty. The box itself still shows the typed
            // text.
            if (!EmailHelper.CheckEmailAddress(this.txbSenderAdres.Text, false))
            {
                this.glbVar.mEmailSenderAdres = "";
            }

            // The whole recipient text passes or fails. One bad address among several clears the
            // entire list.
            if (!EmailHelper.CheckEmailAddresses(txbRecipients.Text, true))
            {
                mUsers.CardsoftMailRecepients = "";
            }
            else
            {
                mUsers.CardsoftMailRecepients = txbRecipients.Text;
            }

            // Language and settings go to the static ClsGlb at once. A write error is shown, but
            // the rest of OK continues.
            try
            {
                // Stores the item text, for example "Deutsch". SetTabOption always leaves a
                // language selected.
                ClsGlb.Language = this.cmbLanguage.SelectedItem.ToString();
                ClsGlb.WriteSettings();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "ERROR Writing Settings");
            }
            // Must come before the clone replaces the project variables, or it compares the clone
            // with itself and never warns.
            CheckClocks();
            // Hands the instance read in the constructor back to the main form.
            this.FrmMain.Glb = this.clsGlb;
            // The interval is only read here, not on change like the other controls.
            this.glbVar.service.mNoactiondla = this.intervalPicker1.GetInterval();

            // From here the project uses the edited copies. The dialog's references now point at
            // live objects.
            DoipTableManager.Instance.DoipTable.glbVar = glbVar;
            DoipTableManager.Instance.DoipTable.users = mUsers;

            // Runs after the swap, so sensors that follow the defaults get the newly chosen
            // heating and cooling types.
            foreach (TTSensor sensor in DoipTableManager.Instance.DoipTable.sensors.Values.Where(x => x.UseDeafultCoolingType || x.UseDefaultHeatingType))
            {
                if (sensor.UseDeafultCoolingType)
                {
                    sensor.CoolingSystemType = DoipTableManager.Instance.DoipTable.glbVar.koeling;
                }
                if (sensor.UseDefaultHeatingType)
                {
                    sensor.HeatingSystemType = DoipTableManager.Instance.DoipTable.glbVar.verwarming;
                }
            }

            // The project is marked unsaved on every OK, even when nothing was edited.
            this.FrmMain.SetSaved(false);
            // Close and then Dispose. The dialog cannot be shown again after OK.
            base.Close();
            base.Dispose();
        }
        
        /// <summary>
        /// Drops the clones. Static ClsGlb values and imported TV data already changed are not
        /// undone.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written. The clones are simply dropped with the form.
            base.Close();
            base.Dispose();
        }

        private void txbName1_Leave(object sender, EventArgs e)
        {
            // Stored exactly as typed, without the Trim used when the box was filled.
            this.glbVar.nameKl = this.txbName1.Text;
        }

        /// <summary>
        /// Lines holds as many entries as the box has lines. A missing first or second line becomes
        /// empty, and lines past the second are dropped.
        /// </summary>
        private void txbAddress1_Leave(object sender, EventArgs e)
        {
            try
            {
                // Lines splits the text at line breaks. For example, "Street 1\r\nTown" gives two
                // entries, and an empty box gives none, so both fields become empty.
                this.glbVar.adres1Kl = this.txbAddress1.Lines[0];
            }
            catch (IndexOutOfRangeException)
            {
                this.glbVar.adres1Kl = "";
            }
            try
            {
                this.glbVar.adres2Kl = this.txbAddress1.Lines[1];
            }
            catch (IndexOutOfRangeException)
            {
                this.glbVar.adres2Kl = "";
            }
        }

        private void txbName2_Leave(object sender, EventArgs e)
        {
            // Stored exactly as typed.
            this.glbVar.nameIns = this.txbName2.Text;
        }

        private void txbAddress2_Leave(object sender, EventArgs e)
        {
            // Same splitting as txbAddress1_Leave: the first line goes to adres1Ins and the second
            // to adres2Ins, and lines past the second are dropped.
            try
            {
                this.glbVar.adres1Ins = this.txbAddress2.Lines[0];
            }
            catch (IndexOutOfRangeException)
            {
                this.glbVar.adres1Ins = "";
            }
            try
            {
                this.glbVar.adres2Ins = this.txbAddress2.Lines[1];
            }
            catch (IndexOutOfRangeException)
            {
                this.glbVar.adres2Ins = "";
            }
        }

        /// <summary>
        /// Enabling the dependent controls runs even during load, so they always follow the
        /// checkbox. When ChangePassWordProtect returns true, the box is set back with mInit raised
        /// so this handler does not run again.
        /// </summary>
        private void chbPasswordProtect_CheckedChanged(object sender, EventArgs e)
        {
            CheckEnablePwdProtectControls();
            if (mInit)
                return;

            if (FrmMain.ChangePassWordProtect(chbPasswordProtect.Checked, true))
            {
                mInit = true;
                // With mInit raised, the handler that runs for this change only updates the
                // dependent controls.
                chbPasswordProtect.Checked = !chbPasswordProtect.Checked;
                mInit = false;
            }
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // Nothing about the password is kept in this dialog. The main form does all the work.
            FrmMain.AskForPassWord();
        }

        /// <summary>
        /// Here the check box is forced back on when the call returns false. That is the opposite
        /// sense of ChangePassWordProtect above.
        /// </summary>
        private void chbEnableHardwarePwdReset_CheckedChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;

            if (!FrmMain.ChangePassWordReset(chbEnableHardwarePwdReset.Checked, true))
            {
                mInit = true;
                chbEnableHardwarePwdReset.Checked = true;
                mInit = false;
            }
        }

        /// <summary>
        /// Result of a password operation. Option 1 turns protection off, 2 turns it on, 4 turns
        /// hardware reset on and 5 turns it off. Result 0 stores it in the clone. Any other result
        /// puts the checkbox back without calling FrmMain again.
        /// </summary>
        internal void PwdUpdateCompleted(int option, int result)
        {
            // Called from outside this class once a password operation finishes. Options not
            // listed, such as 3, change nothing in either branch.
            if (result == 0)
            {
                switch (option)
                {
                    case 1:
                         glbVar.mPwdProtect = false;
                        break;
                    case 2:
                        glbVar.mPwdProtect = true;
                        break;
                    case 4:
                        glbVar.mEnablePwdReset = true;
                        break;
                    case 5:
                        glbVar.mEnablePwdReset = false;
                        break;
                }
            }
            else
            {
                // Reverting chbPasswordProtect still runs CheckEnablePwdProtectControls in its
                // handler, so the dependent controls follow the reverted state.
                mInit = true;
                switch (option)
                {
                    case 1:
                        chbPasswordProtect.Checked = true;
                        break;
                    case 2:
                        chbPasswordProtect.Checked = false;
                        break;
                    case 4:
                        chbEnableHardwarePwdReset.Checked = false;
                        break;
                    case 5:
                        chbEnableHardwarePwdReset.Checked = true;
                        break;
                }
                mInit = false;
            }
        }

        private void dudRelDelay_SelectedItemChanged(object sender, EventArgs e)
        {
            // dudRelDelay is read-only, so its selection always comes from the list and the cast
            // has an item to work on.
            this.glbVar.outpWait = ((CmbObject) this.dudRelDelay.SelectedItem).Index;
        }

        /// <summary>
        /// SelectedItem is null when this box has no items, as in the direct-input layout where it
        /// only shows mirrored text. dlaLong then keeps the value set by dudDirectLong.
        /// </summary>
        private void dudBusLong_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                // For example, choosing "2.4 Sec" stores 6 and "1.2 Sec" stores 3.
                this.glbVar.dlaLong = ((CmbObject) this.dudBusLong.SelectedItem).Index;
            }
            catch (NullReferenceException)
            {
            }
        }

        private void dudDirectLong_SelectedItemChanged(object sender, EventArgs e)
        {
            // For example, "3.5 Sec" stores 7, which is above 4, so the bus box shows "2.4 Sec".
            this.glbVar.dlaLong = ((CmbObject) this.dudDirectLong.SelectedItem).Index;
            // Stored values above 4, i.e. 2.5 s and more, show as the 2.4 s bus step. 1 to 2 s
            // show as 1.2 s.
            if (this.glbVar.dlaLong > 4)
            {
                this.dudBusLong.Text = "2.4 Sec";
            }
            else
            {
                this.dudBusLong.Text = "1.2 Sec";
            }
        }

        private void fncSelector1_Changed(FncSelector sender)
        {
            // The selector's current set is copied into the clone on every change.
            this.glbVar.outpStart = this.fncSelector1.GetTTFncSet();
        }

        private void fncSelector2_Changed(FncSelector sender)
        {
            this.glbVar.service.mAlarm = this.fncSelector2.GetTTFncSet();
        }

        /// <summary>
        /// A new or edited function may have changed the tables, so both selectors reload them.
        /// </summary>
        private void fncSelector_TableChanged(FncSelector sender)
        {
            // Both selectors are given the live project table again.
            this.fncSelector1.setTables(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable);
            this.fncSelector2.setTables(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable);
        }

        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            // Opens the new-function flow on the live table for the function currently chosen in
            // the selector that raised the event.
            be.cyladex.belvevik.Classes.FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, new FormList(FrmMain, 0), sender.GetTTFncSet().mFnc);
        }

        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet set = sender.GetTTFncSet();
            // Passes the chosen set's function, load and centrale to the edit flow, again on the
            // live table.
            belvevik.Classes.FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, new FormList(FrmMain, 0), set.mFnc, set.Load, set.mCentrale);
        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires on any index change, including the selection made in SetTabOption. The
            // constructor clears the flag afterwards.
            this.mRestart = true;
        }

        private void chbBlinkOnError_CheckedChanged(object sender, EventArgs e)
        {
            // The designer default is checked, so a stored false reaches this handler during load
            // and is written back.
            this.glbVar.BlinkOnError = this.chbBlinkOnError.Checked;
        }

        private void chbEnableLogging_CheckedChanged(object sender, EventArgs e)
        {
            this.glbVar.EnableLogging = this.chbEnableLogging.Checked;
        }

        private void cmbHeating_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the type object held by the item, so the clone and the sensors share that
            // instance after OK.
            glbVar.verwarming = ((ResourceCmbObjectT<HeatingSystemType>)this.cmbHeating.SelectedItem).DataObject;
            this.RecalHeatPWM();
        }

        private void cmbCooling_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the heating handler, for the cooling type and label.
            glbVar.koeling = ((ResourceCmbObjectT<CoolingSystemType>)this.cmbCooling.SelectedItem).DataObject;
            this.RecalCoolPWM();
        }

        /// <summary>
        /// The analog delta enters both cycle formulas, so both labels are recalculated.
        /// </summary>
        private void dudTemp_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.dudTemp.SelectedItem != null)
            {
                this.glbVar.SetAnalogDelta(((DudObject) this.dudTemp.SelectedItem).GetFloatIndex());
                this.RecalHeatPWM();
                this.RecalCoolPWM();
            }
        }

        private void dudDelta_SelectedItemChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the box only shows text, as in the 0 case of SetTabSensor.
            // The null reference is caught and the stored delta stays.
            try
            {
                this.glbVar.SetDeltaTemp(((DudObject) this.dudDelta.SelectedItem).GetFloatIndex());
            }
            catch (NullReferenceException)
            {
            }
        }

        private void dudFrost_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.dudFrost.SelectedItem != null)
            {
                // Stores the half-degree frost value, 0 to 20.
                this.glbVar.SetVriesTemp(((DudObject) this.dudFrost.SelectedItem).GetFloatIndex());
            }
        }

        private void dudHysLight_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.dudHysLight.SelectedItem != null)
            {
                this.glbVar.hysLux = ((CmbObject) this.dudHysLight.SelectedItem).Index;
            }
        }

        private void dudHysHum_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.dudHysHum.SelectedItem != null)
            {
                // The float index is truncated. For example, 12.0 is stored as 12.
                this.glbVar.hysHum = (int) ((DudObject) this.dudHysHum.SelectedItem).GetFloatIndex();
            }
        }

        /// <summary>
        /// Switching automatic mode on starts the delta at 3, and off stores 0. SetTabSensor then
        /// rebuilds the lists for the new state.
        /// </summary>
        private void chbAutoModus_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.EventStarted)
            {
                if (this.chbAutoModus.Checked)
                {
                    // 3 is in the 10..2 list, so the SetTabSensor call below selects it and
                    // dudDelta_SelectedItemChanged writes it back.
                    this.glbVar.SetDeltaTemp(3f);
                    this.SetTabSensor();
                    this.dudDelta.Enabled = true;
                }
                else
                {
                    // With 0 stored, SetTabSensor shows 0 as text and selects nothing.
                    this.glbVar.SetDeltaTemp(0f);
                    this.SetTabSensor();
                    this.dudDelta.Enabled = false;
                    this.dudDelta.BackColor = SystemColors.Window;
                }
            }
        }
        private void dudTemp_Leave(object sender, EventArgs e)
        {
            // Each Leave handler passes the stored value as the fallback, so an invalid entry
            // returns the box to what the clone holds.
            this.RecalDud(this.dudTemp, this.glbVar.getAnalogDeltaVal(), true);
        }

        private void dudDelta_Leave(object sender, EventArgs e)
        {
            this.RecalDud(this.dudDelta, this.glbVar.getDeltaTempVal(), true);
        }

        private void dudFrost_Leave(object sender, EventArgs e)
        {
            this.RecalDud(this.dudFrost, this.glbVar.getVriesTempVal(), true);
        }

        private void dudHysLight_Leave(object sender, EventArgs e)
        {
            // hysLux is an int and is compared as a float in RecalDud.
            this.RecalDud(this.dudHysLight, (float) this.glbVar.hysLux, false);
        }

        private void dudHysHum_Leave(object sender, EventArgs e)
        {
            this.RecalDud(this.dudHysHum, (float) this.glbVar.hysHum, true);
        }

        private void btnTVSettings_Click(object sender, EventArgs e)
        {
            // Modal. This dialog waits until the TV form is closed.
            FormTV e2 = new FormTV(this.FrmMain);
            e2.ShowDialog();
        }

        /// <summary>
        /// Copies only the TV and radio lists from the chosen file, straight into the project
        /// table. Cancel does not undo it. Read errors are ignored and leave the tables as they
        /// were.
        /// </summary>
        private void btnImportTV_Click(object sender, EventArgs e)
        {
            string str =  "BELVEVIK " + this.FrmMain.RsmPro.GetString("files");
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = str + "(*.nbt)|*.nbt|" + this.FrmMain.RsmPro.GetString("All_files") + " (*.*)|*.*";
            // Replaced by the result of readTables. The version passed to the constructor is not
            // used further here.
            DoipTable table = new DoipTable(3);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    nbtLezer lezer;
                    // The reader gets the main form's folder, and readTables is given the same
                    // cooling and heating type services the project uses.
                    lezer = new nbtLezer(FormMain.mDirName);
                    string fileName = dialog.FileName;
                    table = lezer.readTables(fileName, true, null, DoipTableManager.Instance.CoolingSystemTypeService, DoipTableManager.Instance.HeatingSystemTypeService);
                    // A null result leaves the project's lists untouched.
                    if (table != null)
                    {
                        DoipTableManager.Instance.DoipTable.tvs = table.tvs;
                        DoipTableManager.Instance.DoipTable.radios = table.radios;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The cursor is restored whether reading succeeded or not.
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Also fires for the button being unchecked, so only the checked one writes. The value
        /// goes to static ClsGlb at once.
        /// </summary>
        private void Sorting_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton) sender).Checked)
            {
                // The designer Tags are "0" to "3". For example, checking rdbSortByIcon stores 2.
                ClsGlb.sortorder = Convert.ToInt32(((RadioButton) sender).Tag.ToString());
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ColorDialog dialog2;
            dialog2 = new ColorDialog();
            // Opens the dialog with the custom-colour part shown.
            dialog2.FullOpen = true;
            // New colours start as mid grey.
            dialog2.Color = Color.FromArgb(0x7f, 0x7f, 0x7f);
            if (dialog2.ShowDialog() == DialogResult.OK)
            {
                this.glbVar.mColors.Add(dialog2.Color);
                // The new colour is last in the list, so it becomes the selected entry.
                FillColors(this.glbVar.mColors.Count - 1);
            }
        }

        /// <summary>
        /// The catch covers the case where no entry is selected, so SelectedIndex is -1.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog dialog2;
                dialog2 = new ColorDialog();
                dialog2.FullOpen = true;
                // The selected row index is also the colour's index in mColors, because FillColors
                // adds the colours in list order.
                dialog2.Color = (Color) this.glbVar.mColors[this.lsbColors.SelectedIndex];
                if (dialog2.ShowDialog() == DialogResult.OK)
                {
                    this.glbVar.mColors[this.lsbColors.SelectedIndex] = dialog2.Color;
                    // The edited entry stays selected after the rebuild.
                    FillColors(this.lsbColors.SelectedIndex);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only reachable with a selection, because the button is disabled otherwise. Afterwards
        /// the first entry is selected.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The button is disabled with no selection, so the index is valid here.
            this.glbVar.mColors.RemoveAt(this.lsbColors.SelectedIndex);
            FillColors();
        }

        private void lsbColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 occurs after a clear or when the list is empty.
            if (this.lsbColors.SelectedIndex == -1)
            {
                this.btnEdit.Enabled = false;
                this.btnRemove.Enabled = false;
                this.btnUp.Enabled = false;
                this.btnDown.Enabled = false;
            }
            else
            {
                this.btnEdit.Enabled = true;
                this.btnRemove.Enabled = true;
                // For example, with three colours: index 0 enables only Down, index 1 enables
                // both, and index 2 enables only Up.
                if (this.lsbColors.SelectedIndex > 0)
                {
                    this.btnUp.Enabled = true;
                }
                else
                {
                    this.btnUp.Enabled = false;
                }
                if (this.lsbColors.SelectedIndex < (this.lsbColors.Items.Count-1))
                {
                    this.btnDown.Enabled = true;
                }
                else
                {
                    this.btnDown.Enabled = false;
                }
            }
            // A full repaint, because the highlight is drawn by lsbColors_DrawItem and not by the
            // list itself.
            this.lsbColors.Refresh();
        }

        /// <summary>
        /// Move is remove then reinsert one place up. The buttons are disabled at the ends, which
        /// keeps index - 1 and index + 1 in range.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                Color color = (Color)this.lsbColors.SelectedItem;
                int index = this.lsbColors.SelectedIndex;

                this.glbVar.mColors.RemoveAt(index);
                // For example, [A, B, C] with B selected: removing gives [A, C], inserting at 0
                // gives [B, A, C], and index 0 is then selected.
                this.glbVar.mColors.Insert(index - 1, color);

                FillColors(index-1);
            }
            catch (Exception)
            {
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                Color color = (Color)this.lsbColors.SelectedItem;
                int index = this.lsbColors.SelectedIndex;

                this.glbVar.mColors.RemoveAt(index);
                // For example, [A, B, C] with B selected: removing gives [A, C], inserting at 2
                // gives [A, C, B], and index 2 is then selected.
                this.glbVar.mColors.Insert(index + 1, color);

                FillColors(index + 1);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Written both to the clone and to static ClsGlb. The static value stays even if the
        /// dialog is cancelled.
        /// </summary>
        private void cmbTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is the "Folder/File" form built in SetTabTime.
            glbVar.setTimeZone(cmbTimeZone.SelectedItem.ToString());
            ClsGlb.timezone = cmbTimeZone.SelectedItem.ToString();
        }

        private void chbWorkday_CheckedChanged(object sender, EventArgs e)
        {
            int val = 0;
            // The handler fires for every change, whether from the user or from SetTabTime, so the
            // array always holds only 0 or 1 for days shown.
            if (((CheckBox)sender).Checked) val = 1;
            // The Tag gives the day index, 0 for Monday to 6 for Sunday. Checked is stored as 1,
            // unchecked as 0.
            glbVar.workdays[int.Parse(((CheckBox)sender).Tag.ToString())] = val;
        }

        private void rdbPcTime_CheckedChanged(object sender, EventArgs e)
        {
            // Also called when this button becomes unchecked, which stores false for network time.
            glbVar.PcTime = this.rdbPcTime.Checked;
        }

        private void txbSMTPServer_TextChanged(object sender, EventArgs e)
        {
            // EventStarted is set only while SetTabSensor changes chbAutoModus, so in practice
            // every text change is stored.
            if (!this.EventStarted)
            {
                this.glbVar.mSMTPServer = this.txbSMTPServer.Text;
            }
        }

        private void txbSMTPPort_TextChanged(object sender, EventArgs e)
        {
            if (!this.EventStarted)
            {
                try
                {
                    // For example, "587" stores 587, while "abc" or an empty box falls to the
                    // catch.
                    this.glbVar.mSMTPPort = int.Parse(this.txbSMTPPort.Text);
                }
                catch (Exception)
                {
                    // Text that is not a number, including an empty box, sets port 25, the
                    // standard SMTP port.
                    this.glbVar.mSMTPPort = 0x19;
                }
            }
        }

        private void txbSenderAdres_TextChanged(object sender, EventArgs e)
        {
            // Stored on every keystroke. The address is checked only on OK, where an invalid one
            // is cleared.
            this.glbVar.mEmailSenderAdres = this.txbSenderAdres.Text;
        }

        private void txbSenderName_TextChanged(object sender, EventArgs e)
        {
            this.glbVar.mEmailSenderName = this.txbSenderName.Text;
        }

        private void btnEnergyManagement_Click(object sender, EventArgs e)
        {
            FormEnergy energy;
            // Works on the live project table, not on the clone, so its changes stay even if this
            // dialog is cancelled.
            energy = new FormEnergy(DoipTableManager.Instance.DoipTable);
            energy.ShowDialog();
        }

        private void btnCharts_Click(object sender, EventArgs e)
        {
            FormGrafieken grafieken;
            // Also opened on the live project table.
            grafieken = new FormGrafieken(DoipTableManager.Instance.DoipTable);
            grafieken.ShowDialog();
        }

        /// <summary>
        /// Disposing components also disposes toolTip1, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the nine tab pages and their controls. Texts, sizes and positions come from the
        /// form's resources through ApplyResources. Handlers and Tags are wired here, including the
        /// workday Tags 0 to 6 and the sorting Tags 0 to 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOption));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSystems = new System.Windows.Forms.TabPage();
            this.grbSecurity = new System.Windows.Forms.GroupBox();
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.chbEnableHardwarePwdReset = new System.Windows.Forms.CheckBox();
            this.chbPasswordProtect = new System.Windows.Forms.CheckBox();
            this.grbUser2 = new System.Windows.Forms.GroupBox();
            this.txbAddress2 = new System.Windows.Forms.TextBox();
            this.txbName2 = new System.Windows.Forms.TextBox();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.lblName2 = new System.Windows.Forms.Label();
            this.grbUser1 = new System.Windows.Forms.GroupBox();
            this.txbAddress1 = new System.Windows.Forms.TextBox();
            this.txbName1 = new System.Windows.Forms.TextBox();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.lblName1 = new System.Windows.Forms.Label();
            this.tabOption = new System.Windows.Forms.TabPage();
            this.grbService = new System.Windows.Forms.GroupBox();
            this.intervalPicker1 = new be.cyladex.nbtfile.usercontrols.IntervalPicker();
            this.lblNoActAlarm = new System.Windows.Forms.Label();
            this.lblNoActionTimer = new System.Windows.Forms.Label();
            this.lblAutoStart = new System.Windows.Forms.Label();
            this.fncSelector2 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.grbSpecials = new System.Windows.Forms.GroupBox();
            this.chbEnableLogging = new System.Windows.Forms.CheckBox();
            this.chbBlinkOnError = new System.Windows.Forms.CheckBox();
            this.dudDirectLong = new System.Windows.Forms.DomainUpDown();
            this.dudBusLong = new System.Windows.Forms.DomainUpDown();
            this.dudRelDelay = new System.Windows.Forms.DomainUpDown();
            this.lblDirectLong = new System.Windows.Forms.Label();
            this.lblBusLong = new System.Windows.Forms.Label();
            this.lblRelDelay = new System.Windows.Forms.Label();
            this.grbLanguage = new System.Windows.Forms.GroupBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.tabSensor = new System.Windows.Forms.TabPage();
            this.grbEnery = new System.Windows.Forms.GroupBox();
            this.btnCharts = new System.Windows.Forms.Button();
            this.btnEnergyManagement = new System.Windows.Forms.Button();
            this.grbOthers = new System.Windows.Forms.GroupBox();
            this.dudHysLight = new System.Windows.Forms.DomainUpDown();
            this.dudHysHum = new System.Windows.Forms.DomainUpDown();
            this.lblHyslight = new System.Windows.Forms.Label();
            this.lblHysHum = new System.Windows.Forms.Label();
            this.grbTemperature = new System.Windows.Forms.GroupBox();
            this.chbAutoZoneON = new System.Windows.Forms.CheckBox();
            this.chbAutoModus = new System.Windows.Forms.CheckBox();
            this.lblCoolCyclus = new System.Windows.Forms.Label();
            this.lblHeatCyclus = new System.Windows.Forms.Label();
            this.dudFrost = new System.Windows.Forms.DomainUpDown();
            this.dudDelta = new System.Windows.Forms.DomainUpDown();
            this.dudTemp = new System.Windows.Forms.DomainUpDown();
            this.cmbCooling = new System.Windows.Forms.ComboBox();
            this.cmbHeating = new System.Windows.Forms.ComboBox();
            this.lblFrost = new System.Windows.Forms.Label();
            this.lblDelta = new System.Windows.Forms.Label();
            this.lblTemp = new System.Windows.Forms.Label();
            this.lblCooling = new System.Windows.Forms.Label();
            this.lblHeating = new System.Windows.Forms.Label();
            this.tabMotors = new System.Windows.Forms.TabPage();
            this.grbMotorOverrule = new System.Windows.Forms.GroupBox();
            this.chbSunFunctionOverrule = new System.Windows.Forms.CheckBox();
            this.tabRGB = new System.Windows.Forms.TabPage();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lsbColors = new System.Windows.Forms.ListBox();
            this.tabDateTime = new System.Windows.Forms.TabPage();
            this.grbTime = new System.Windows.Forms.GroupBox();
            this.rdbPcTime = new System.Windows.Forms.RadioButton();
            this.rdbNetTime = new System.Windows.Forms.RadioButton();
            this.cmbTimeZone = new System.Windows.Forms.ComboBox();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.grbWorkdays = new System.Windows.Forms.GroupBox();
            this.chbSunday = new System.Windows.Forms.CheckBox();
            this.chbSaturday = new System.Windows.Forms.CheckBox();
            this.chbFriday = new System.Windows.Forms.CheckBox();
            this.chbThursday = new System.Windows.Forms.CheckBox();
            this.chbWednesday = new System.Windows.Forms.CheckBox();
            this.chbTuesday = new System.Windows.Forms.CheckBox();
            this.chbMonday = new System.Windows.Forms.CheckBox();
            this.tabMail = new System.Windows.Forms.TabPage();
            this.txbSenderName = new System.Windows.Forms.TextBox();
            this.lblSenderName = new System.Windows.Forms.Label();
            this.txbSenderAdres = new System.Windows.Forms.TextBox();
            this.lblSenderAdres = new System.Windows.Forms.Label();
            this.txbSMTPPort = new System.Windows.Forms.TextBox();
            this.lpbSMTPPort = new System.Windows.Forms.Label();
            this.txbSMTPServer = new System.Windows.Forms.TextBox();
            this.lblSMTPserver = new System.Windows.Forms.Label();
            this.tabCardSoft = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txbRecipients = new be.cyladex.nbtfile.usercontrols.InfoTextBox();
            this.lblRecipients = new System.Windows.Forms.Label();
            this.grbManageCardsoft = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdbManageByUsers = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdbManageByGroups = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdbManageByUsersAndGroups = new System.Windows.Forms.RadioButton();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.btnImportTV = new System.Windows.Forms.Button();
            this.btnTVSettings = new System.Windows.Forms.Button();
            this.grbSorting = new System.Windows.Forms.GroupBox();
            this.rdbSortAlphabetical = new System.Windows.Forms.RadioButton();
            this.rdbSortByIcon = new System.Windows.Forms.RadioButton();
            this.rdbSortByRoom = new System.Windows.Forms.RadioButton();
            this.rdbNoSorting = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tabControl.SuspendLayout();
            this.tabSystems.SuspendLayout();
            this.grbSecurity.SuspendLayout();
            this.grbUser2.SuspendLayout();
            this.grbUser1.SuspendLayout();
            this.tabOption.SuspendLayout();
            this.grbService.SuspendLayout();
            this.grbSpecials.SuspendLayout();
            this.grbLanguage.SuspendLayout();
            this.tabSensor.SuspendLayout();
            this.grbEnery.SuspendLayout();
            this.grbOthers.SuspendLayout();
            this.grbTemperature.SuspendLayout();
            this.tabMotors.SuspendLayout();
            this.grbMotorOverrule.SuspendLayout();
            this.tabRGB.SuspendLayout();
            this.tabDateTime.SuspendLayout();
            this.grbTime.SuspendLayout();
            this.grbWorkdays.SuspendLayout();
            this.tabMail.SuspendLayout();
            this.tabCardSoft.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grbManageCardsoft.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.grbSorting.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSystems);
            this.tabControl.Controls.Add(this.tabOption);
            this.tabControl.Controls.Add(this.tabSensor);
            this.tabControl.Controls.Add(this.tabMotors);
            this.tabControl.Controls.Add(this.tabRGB);
            this.tabControl.Controls.Add(this.tabDateTime);
            this.tabControl.Controls.Add(this.tabMail);
            this.tabControl.Controls.Add(this.tabCardSoft);
            this.tabControl.Controls.Add(this.tabSettings);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabSystems
            // 
            this.tabSystems.Controls.Add(this.grbSecurity);
            this.tabSystems.Controls.Add(this.grbUser2);
            this.tabSystems.Controls.Add(this.grbUser1);
            resources.ApplyResources(this.tabSystems, "tabSystems");
            this.tabSystems.Name = "tabSystems";
            this.tabSystems.UseVisualStyleBackColor = true;
            // 
            // grbSecurity
            // 
            this.grbSecurity.Controls.Add(this.btnChangePassword);
            this.grbSecurity.Controls.Add(this.chbEnableHardwarePwdReset);
            this.grbSecurity.Controls.Add(this.chbPasswordProtect);
            resources.ApplyResources(this.grbSecurity, "grbSecurity");
            this.grbSecurity.Name = "grbSecurity";
            this.grbSecurity.TabStop = false;
            // 
            // btnChangePassword
            // 
            resources.ApplyResources(this.btnChangePassword, "btnChangePassword");
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.UseVisualStyleBackColor = true;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // chbEnableHardwarePwdReset
            // 
            resources.ApplyResources(this.chbEnableHardwarePwdReset, "chbEnableHardwarePwdReset");
            this.chbEnableHardwarePwdReset.Checked = true;
            this.chbEnableHardwarePwdReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbEnableHardwarePwdReset.Name = "chbEnableHardwarePwdReset";
            this.chbEnableHardwarePwdReset.UseVisualStyleBackColor = true;
            this.chbEnableHardwarePwdReset.CheckedChanged += new System.EventHandler(this.chbEnableHardwarePwdReset_CheckedChanged);
            // 
            // chbPasswordProtect
            // 
            resources.ApplyResources(this.chbPasswordProtect, "chbPasswordProtect");
            this.chbPasswordProtect.Name = "chbPasswordProtect";
            this.chbPasswordProtect.UseVisualStyleBackColor = true;
            this.chbPasswordProtect.CheckedChanged += new System.EventHandler(this.chbPasswordProtect_CheckedChanged);
            // 
            // grbUser2
            // 
            this.grbUser2.Controls.Add(this.txbAddress2);
            this.grbUser2.Controls.Add(this.txbName2);
            this.grbUser2.Controls.Add(this.lblAddress2);
            this.grbUser2.Controls.Add(this.lblName2);
            resources.ApplyResources(this.grbUser2, "grbUser2");
            this.grbUser2.Name = "grbUser2";
            this.grbUser2.TabStop = false;
            // 
            // txbAddress2
            // 
            resources.ApplyResources(this.txbAddress2, "txbAddress2");
            this.txbAddress2.Name = "txbAddress2";
            this.txbAddress2.Leave += new System.EventHandler(this.txbAddress2_Leave);
            // 
            // txbName2
            // 
            resources.ApplyResources(this.txbName2, "txbName2");
            this.txbName2.Name = "txbName2";
            this.txbName2.Leave += new System.EventHandler(this.txbName2_Leave);
            // 
            // lblAddress2
            // 
            resources.ApplyResources(this.lblAddress2, "lblAddress2");
            this.lblAddress2.Name = "lblAddress2";
            // 
            // lblName2
            // 
            resources.ApplyResources(this.lblName2, "lblName2");
            this.lblName2.Name = "lblName2";
            // 
            // grbUser1
            // 
            this.grbUser1.Controls.Add(this.txbAddress1);
            this.grbUser1.Controls.Add(this.txbName1);
            this.grbUser1.Controls.Add(this.lblAddress1);
            this.grbUser1.Controls.Add(this.lblName1);
            resources.ApplyResources(this.grbUser1, "grbUser1");
            this.grbUser1.Name = "grbUser1";
            this.grbUser1.TabStop = false;
            // 
            // txbAddress1
            // 
            resources.ApplyResources(this.txbAddress1, "txbAddress1");
            this.txbAddress1.Name = "txbAddress1";
            this.txbAddress1.Leave += new System.EventHandler(this.txbAddress1_Leave);
            // 
            // txbName1
            // 
            resources.ApplyResources(this.txbName1, "txbName1");
            this.txbName1.Name = "txbName1";
            this.txbName1.Leave += new System.EventHandler(this.txbName1_Leave);
            // 
            // lblAddress1
            // 
            resources.ApplyResources(this.lblAddress1, "lblAddress1");
            this.lblAddress1.Name = "lblAddress1";
            // 
            // lblName1
            // 
            resources.ApplyResources(this.lblName1, "lblName1");
            this.lblName1.Name = "lblName1";
            // 
            // tabOption
            // 
            this.tabOption.Controls.Add(this.grbService);
            this.tabOption.Controls.Add(this.grbSpecials);
            this.tabOption.Controls.Add(this.grbLanguage);
            resources.ApplyResources(this.tabOption, "tabOption");
            this.tabOption.Name = "tabOption";
            this.tabOption.UseVisualStyleBackColor = true;
            // 
            // grbService
            // 
            this.grbService.Controls.Add(this.intervalPicker1);
            this.grbService.Controls.Add(this.lblNoActAlarm);
            this.grbService.Controls.Add(this.lblNoActionTimer);
            this.grbService.Controls.Add(this.lblAutoStart);
            this.grbService.Controls.Add(this.fncSelector2);
            this.grbService.Controls.Add(this.fncSelector1);
            resources.ApplyResources(this.grbService, "grbService");
            this.grbService.Name = "grbService";
            this.grbService.TabStop = false;
            // 
            // intervalPicker1
            // 
            resources.ApplyResources(this.intervalPicker1, "intervalPicker1");
            this.intervalPicker1.Name = "intervalPicker1";
            // 
            // lblNoActAlarm
            // 
            resources.ApplyResources(this.lblNoActAlarm, "lblNoActAlarm");
            this.lblNoActAlarm.Name = "lblNoActAlarm";
            // 
            // lblNoActionTimer
            // 
            resources.ApplyResources(this.lblNoActionTimer, "lblNoActionTimer");
            this.lblNoActionTimer.Name = "lblNoActionTimer";
            // 
            // lblAutoStart
            // 
            resources.ApplyResources(this.lblAutoStart, "lblAutoStart");
            this.lblAutoStart.Name = "lblAutoStart";
            // 
            // fncSelector2
            // 
            this.fncSelector2.ColorVisible = false;
            this.fncSelector2.DelayVisible = false;
            this.fncSelector2.FadeEnabled = false;
            this.fncSelector2.LayOut = "Service";
            this.fncSelector2.LevelVisible = false;
            resources.ApplyResources(this.fncSelector2, "fncSelector2");
            this.fncSelector2.Name = "fncSelector2";
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = false;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.LevelVisible = false;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            // 
            // grbSpecials
            // 
            this.grbSpecials.Controls.Add(this.chbEnableLogging);
            this.grbSpecials.Controls.Add(this.chbBlinkOnError);
            this.grbSpecials.Controls.Add(this.dudDirectLong);
            this.grbSpecials.Controls.Add(this.dudBusLong);
            this.grbSpecials.Controls.Add(this.dudRelDelay);
            this.grbSpecials.Controls.Add(this.lblDirectLong);
            this.grbSpecials.Controls.Add(this.lblBusLong);
            this.grbSpecials.Controls.Add(this.lblRelDelay);
            resources.ApplyResources(this.grbSpecials, "grbSpecials");
            this.grbSpecials.Name = "grbSpecials";
            this.grbSpecials.TabStop = false;
            // 
            // chbEnableLogging
            // 
            resources.ApplyResources(this.chbEnableLogging, "chbEnableLogging");
            this.chbEnableLogging.Name = "chbEnableLogging";
            this.chbEnableLogging.UseVisualStyleBackColor = true;
            this.chbEnableLogging.CheckedChanged += new System.EventHandler(this.chbEnableLogging_CheckedChanged);
            // 
            // chbBlinkOnError
            // 
            resources.ApplyResources(this.chbBlinkOnError, "chbBlinkOnError");
            this.chbBlinkOnError.Checked = true;
            this.chbBlinkOnError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBlinkOnError.Name = "chbBlinkOnError";
            this.chbBlinkOnError.UseVisualStyleBackColor = true;
            this.chbBlinkOnError.CheckedChanged += new System.EventHandler(this.chbBlinkOnError_CheckedChanged);
            // 
            // dudDirectLong
            // 
            resources.ApplyResources(this.dudDirectLong, "dudDirectLong");
            this.dudDirectLong.Name = "dudDirectLong";
            this.dudDirectLong.ReadOnly = true;
            this.dudDirectLong.SelectedItemChanged += new System.EventHandler(this.dudDirectLong_SelectedItemChanged);
            // 
            // dudBusLong
            // 
            resources.ApplyResources(this.dudBusLong, "dudBusLong");
            this.dudBusLong.Name = "dudBusLong";
            this.dudBusLong.SelectedItemChanged += new System.EventHandler(this.dudBusLong_SelectedItemChanged);
            // 
            // dudRelDelay
            // 
            resources.ApplyResources(this.dudRelDelay, "dudRelDelay");
            this.dudRelDelay.Name = "dudRelDelay";
            this.dudRelDelay.ReadOnly = true;
            this.dudRelDelay.SelectedItemChanged += new System.EventHandler(this.dudRelDelay_SelectedItemChanged);
            // 
            // lblDirectLong
            // 
            resources.ApplyResources(this.lblDirectLong, "lblDirectLong");
            this.lblDirectLong.Name = "lblDirectLong";
            // 
            // lblBusLong
            // 
            resources.ApplyResources(this.lblBusLong, "lblBusLong");
            this.lblBusLong.Name = "lblBusLong";
            // 
            // lblRelDelay
            // 
            resources.ApplyResources(this.lblRelDelay, "lblRelDelay");
            this.lblRelDelay.Name = "lblRelDelay";
            // 
            // grbLanguage
            // 
            this.grbLanguage.Controls.Add(this.cmbLanguage);
            resources.ApplyResources(this.grbLanguage, "grbLanguage");
            this.grbLanguage.Name = "grbLanguage";
            this.grbLanguage.TabStop = false;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // tabSensor
            // 
            this.tabSensor.Controls.Add(this.grbEnery);
            this.tabSensor.Controls.Add(this.grbOthers);
            this.tabSensor.Controls.Add(this.grbTemperature);
            resources.ApplyResources(this.tabSensor, "tabSensor");
            this.tabSensor.Name = "tabSensor";
            this.tabSensor.UseVisualStyleBackColor = true;
            // 
            // grbEnery
            // 
            this.grbEnery.Controls.Add(this.btnCharts);
            this.grbEnery.Controls.Add(this.btnEnergyManagement);
            resources.ApplyResources(this.grbEnery, "grbEnery");
            this.grbEnery.Name = "grbEnery";
            this.grbEnery.TabStop = false;
            // 
            // btnCharts
            // 
            resources.ApplyResources(this.btnCharts, "btnCharts");
            this.btnCharts.Name = "btnCharts";
            this.btnCharts.UseVisualStyleBackColor = true;
            this.btnCharts.Click += new System.EventHandler(this.btnCharts_Click);
            // 
            // btnEnergyManagement
            // 
            resources.ApplyResources(this.btnEnergyManagement, "btnEnergyManagement");
            this.btnEnergyManagement.Name = "btnEnergyManagement";
            this.btnEnergyManagement.UseVisualStyleBackColor = true;
            this.btnEnergyManagement.Click += new System.EventHandler(this.btnEnergyManagement_Click);
            // 
            // grbOthers
            // 
            this.grbOthers.Controls.Add(this.dudHysLight);
            this.grbOthers.Controls.Add(this.dudHysHum);
            this.grbOthers.Controls.Add(this.lblHyslight);
            this.grbOthers.Controls.Add(this.lblHysHum);
            resources.ApplyResources(this.grbOthers, "grbOthers");
            this.grbOthers.Name = "grbOthers";
            this.grbOthers.TabStop = false;
            // 
            // dudHysLight
            // 
            resources.ApplyResources(this.dudHysLight, "dudHysLight");
            this.dudHysLight.Name = "dudHysLight";
            this.dudHysLight.SelectedItemChanged += new System.EventHandler(this.dudHysLight_SelectedItemChanged);
            this.dudHysLight.Leave += new System.EventHandler(this.dudHysLight_Leave);
            // 
            // dudHysHum
            // 
            resources.ApplyResources(this.dudHysHum, "dudHysHum");
            this.dudHysHum.Name = "dudHysHum";
            this.dudHysHum.SelectedItemChanged += new System.EventHandler(this.dudHysHum_SelectedItemChanged);
            this.dudHysHum.Leave += new System.EventHandler(this.dudHysHum_Leave);
            // 
            // lblHyslight
            // 
            resources.ApplyResources(this.lblHyslight, "lblHyslight");
            this.lblHyslight.Name = "lblHyslight";
            // 
            // lblHysHum
            // 
            resources.ApplyResources(this.lblHysHum, "lblHysHum");
            this.lblHysHum.Name = "lblHysHum";
            // 
            // grbTemperature
            // 
            this.grbTemperature.Controls.Add(this.chbAutoZoneON);
            this.grbTemperature.Controls.Add(this.chbAutoModus);
            this.grbTemperature.Controls.Add(this.lblCoolCyclus);
            this.grbTemperature.Controls.Add(this.lblHeatCyclus);
            this.grbTemperature.Controls.Add(this.dudFrost);
            this.grbTemperature.Controls.Add(this.dudDelta);
            this.grbTemperature.Controls.Add(this.dudTemp);
            this.grbTemperature.Controls.Add(this.cmbCooling);
            this.grbTemperature.Controls.Add(this.cmbHeating);
            this.grbTemperature.Controls.Add(this.lblFrost);
            this.grbTemperature.Controls.Add(this.lblDelta);
            this.grbTemperature.Controls.Add(this.lblTemp);
            this.grbTemperature.Controls.Add(this.lblCooling);
            this.grbTemperature.Controls.Add(this.lblHeating);
            resources.ApplyResources(this.grbTemperature, "grbTemperature");
            this.grbTemperature.Name = "grbTemperature";
            this.grbTemperature.TabStop = false;
            // 
            // chbAutoZoneON
            // 
            resources.ApplyResources(this.chbAutoZoneON, "chbAutoZoneON");
            this.chbAutoZoneON.Name = "chbAutoZoneON";
            this.toolTip1.SetToolTip(this.chbAutoZoneON, resources.GetString("chbAutoZoneON.ToolTip"));
            this.chbAutoZoneON.UseVisualStyleBackColor = true;
            // 
            // chbAutoModus
            // 
            resources.ApplyResources(this.chbAutoModus, "chbAutoModus");
            this.chbAutoModus.Name = "chbAutoModus";
            this.chbAutoModus.CheckedChanged += new System.EventHandler(this.chbAutoModus_CheckedChanged);
            // 
            // lblCoolCyclus
            // 
            resources.ApplyResources(this.lblCoolCyclus, "lblCoolCyclus");
            this.lblCoolCyclus.Name = "lblCoolCyclus";
            // 
            // lblHeatCyclus
            // 
            resources.ApplyResources(this.lblHeatCyclus, "lblHeatCyclus");
            this.lblHeatCyclus.Name = "lblHeatCyclus";
            // 
            // dudFrost
            // 
            resources.ApplyResources(this.dudFrost, "dudFrost");
            this.dudFrost.Name = "dudFrost";
            this.dudFrost.SelectedItemChanged += new System.EventHandler(this.dudFrost_SelectedItemChanged);
            this.dudFrost.Leave += new System.EventHandler(this.dudFrost_Leave);
            // 
            // dudDelta
            // 
            resources.ApplyResources(this.dudDelta, "dudDelta");
            this.dudDelta.Name = "dudDelta";
            this.dudDelta.SelectedItemChanged += new System.EventHandler(this.dudDelta_SelectedItemChanged);
            this.dudDelta.Leave += new System.EventHandler(this.dudDelta_Leave);
            // 
            // dudTemp
            // 
            resources.ApplyResources(this.dudTemp, "dudTemp");
            this.dudTemp.Name = "dudTemp";
            this.dudTemp.SelectedItemChanged += new System.EventHandler(this.dudTemp_SelectedItemChanged);
            this.dudTemp.Leave += new System.EventHandler(this.dudTemp_Leave);
            // 
            // cmbCooling
            // 
            this.cmbCooling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCooling.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCooling, "cmbCooling");
            this.cmbCooling.Name = "cmbCooling";
            this.cmbCooling.SelectedIndexChanged += new System.EventHandler(this.cmbCooling_SelectedIndexChanged);
            // 
            // cmbHeating
            // 
            this.cmbHeating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeating.FormattingEnabled = true;
            resources.ApplyResources(this.cmbHeating, "cmbHeating");
            this.cmbHeating.Name = "cmbHeating";
            this.cmbHeating.SelectedIndexChanged += new System.EventHandler(this.cmbHeating_SelectedIndexChanged);
            // 
            // lblFrost
            // 
            resources.ApplyResources(this.lblFrost, "lblFrost");
            this.lblFrost.Name = "lblFrost";
            // 
            // lblDelta
            // 
            resources.ApplyResources(this.lblDelta, "lblDelta");
            this.lblDelta.Name = "lblDelta";
            // 
            // lblTemp
            // 
            resources.ApplyResources(this.lblTemp, "lblTemp");
            this.lblTemp.Name = "lblTemp";
            // 
            // lblCooling
            // 
            resources.ApplyResources(this.lblCooling, "lblCooling");
            this.lblCooling.Name = "lblCooling";
            // 
            // lblHeating
            // 
            resources.ApplyResources(this.lblHeating, "lblHeating");
            this.lblHeating.Name = "lblHeating";
            // 
            // tabMotors
            // 
            this.tabMotors.Controls.Add(this.grbMotorOverrule);
            resources.ApplyResources(this.tabMotors, "tabMotors");
            this.tabMotors.Name = "tabMotors";
            this.tabMotors.UseVisualStyleBackColor = true;
            // 
            // grbMotorOverrule
            // 
            this.grbMotorOverrule.Controls.Add(this.chbSunFunctionOverrule);
            resources.ApplyResources(this.grbMotorOverrule, "grbMotorOverrule");
            this.grbMotorOverrule.Name = "grbMotorOverrule";
            this.grbMotorOverrule.TabStop = false;
            // 
            // chbSunFunctionOverrule
            // 
            resources.ApplyResources(this.chbSunFunctionOverrule, "chbSunFunctionOverrule");
            this.chbSunFunctionOverrule.Name = "chbSunFunctionOverrule";
            this.toolTip1.SetToolTip(this.chbSunFunctionOverrule, resources.GetString("chbSunFunctionOverrule.ToolTip"));
            this.chbSunFunctionOverrule.UseVisualStyleBackColor = true;
            // 
            // tabRGB
            // 
            this.tabRGB.Controls.Add(this.btnDown);
            this.tabRGB.Controls.Add(this.btnUp);
            this.tabRGB.Controls.Add(this.btnRemove);
            this.tabRGB.Controls.Add(this.btnEdit);
            this.tabRGB.Controls.Add(this.btnAdd);
            this.tabRGB.Controls.Add(this.lsbColors);
            resources.ApplyResources(this.tabRGB, "tabRGB");
            this.tabRGB.Name = "tabRGB";
            this.tabRGB.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lsbColors
            // 
            this.lsbColors.FormattingEnabled = true;
            resources.ApplyResources(this.lsbColors, "lsbColors");
            this.lsbColors.Name = "lsbColors";
            this.lsbColors.SelectedIndexChanged += new System.EventHandler(this.lsbColors_SelectedIndexChanged);
            // 
            // tabDateTime
            // 
            this.tabDateTime.Controls.Add(this.grbTime);
            this.tabDateTime.Controls.Add(this.grbWorkdays);
            resources.ApplyResources(this.tabDateTime, "tabDateTime");
            this.tabDateTime.Name = "tabDateTime";
            this.tabDateTime.UseVisualStyleBackColor = true;
            // 
            // grbTime
            // 
            this.grbTime.Controls.Add(this.rdbPcTime);
            this.grbTime.Controls.Add(this.rdbNetTime);
            this.grbTime.Controls.Add(this.cmbTimeZone);
            this.grbTime.Controls.Add(this.lblTimeZone);
            resources.ApplyResources(this.grbTime, "grbTime");
            this.grbTime.Name = "grbTime";
            this.grbTime.TabStop = false;
            // 
            // rdbPcTime
            // 
            resources.ApplyResources(this.rdbPcTime, "rdbPcTime");
            this.rdbPcTime.Name = "rdbPcTime";
            this.rdbPcTime.TabStop = true;
            this.rdbPcTime.UseVisualStyleBackColor = true;
            this.rdbPcTime.CheckedChanged += new System.EventHandler(this.rdbPcTime_CheckedChanged);
            // 
            // rdbNetTime
            // 
            resources.ApplyResources(this.rdbNetTime, "rdbNetTime");
            this.rdbNetTime.Name = "rdbNetTime";
            this.rdbNetTime.TabStop = true;
            this.rdbNetTime.UseVisualStyleBackColor = true;
            // 
            // cmbTimeZone
            // 
            this.cmbTimeZone.FormattingEnabled = true;
            resources.ApplyResources(this.cmbTimeZone, "cmbTimeZone");
            this.cmbTimeZone.Name = "cmbTimeZone";
            this.cmbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cmbTimeZone_SelectedIndexChanged);
            // 
            // lblTimeZone
            // 
            resources.ApplyResources(this.lblTimeZone, "lblTimeZone");
            this.lblTimeZone.Name = "lblTimeZone";
            // 
            // grbWorkdays
            // 
            this.grbWorkdays.Controls.Add(this.chbSunday);
            this.grbWorkdays.Controls.Add(this.chbSaturday);
            this.grbWorkdays.Controls.Add(this.chbFriday);
            this.grbWorkdays.Controls.Add(this.chbThursday);
            this.grbWorkdays.Controls.Add(this.chbWednesday);
            this.grbWorkdays.Controls.Add(this.chbTuesday);
            this.grbWorkdays.Controls.Add(this.chbMonday);
            resources.ApplyResources(this.grbWorkdays, "grbWorkdays");
            this.grbWorkdays.Name = "grbWorkdays";
            this.grbWorkdays.TabStop = false;
            // 
            // chbSunday
            // 
            resources.ApplyResources(this.chbSunday, "chbSunday");
            this.chbSunday.Name = "chbSunday";
            this.chbSunday.Tag = "6";
            this.chbSunday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbSaturday
            // 
            resources.ApplyResources(this.chbSaturday, "chbSaturday");
            this.chbSaturday.Name = "chbSaturday";
            this.chbSaturday.Tag = "5";
            this.chbSaturday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbFriday
            // 
            resources.ApplyResources(this.chbFriday, "chbFriday");
            this.chbFriday.Name = "chbFriday";
            this.chbFriday.Tag = "4";
            this.chbFriday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbThursday
            // 
            resources.ApplyResources(this.chbThursday, "chbThursday");
            this.chbThursday.Name = "chbThursday";
            this.chbThursday.Tag = "3";
            this.chbThursday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbWednesday
            // 
            resources.ApplyResources(this.chbWednesday, "chbWednesday");
            this.chbWednesday.Name = "chbWednesday";
            this.chbWednesday.Tag = "2";
            this.chbWednesday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbTuesday
            // 
            resources.ApplyResources(this.chbTuesday, "chbTuesday");
            this.chbTuesday.Name = "chbTuesday";
            this.chbTuesday.Tag = "1";
            this.chbTuesday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // chbMonday
            // 
            resources.ApplyResources(this.chbMonday, "chbMonday");
            this.chbMonday.Name = "chbMonday";
            this.chbMonday.Tag = "0";
            this.chbMonday.CheckedChanged += new System.EventHandler(this.chbWorkday_CheckedChanged);
            // 
            // tabMail
            // 
            this.tabMail.Controls.Add(this.txbSenderName);
            this.tabMail.Controls.Add(this.lblSenderName);
            this.tabMail.Controls.Add(this.txbSenderAdres);
            this.tabMail.Controls.Add(this.lblSenderAdres);
            this.tabMail.Controls.Add(this.txbSMTPPort);
            this.tabMail.Controls.Add(this.lpbSMTPPort);
            this.tabMail.Controls.Add(this.txbSMTPServer);
            this.tabMail.Controls.Add(this.lblSMTPserver);
            resources.ApplyResources(this.tabMail, "tabMail");
            this.tabMail.Name = "tabMail";
            this.tabMail.UseVisualStyleBackColor = true;
            // 
            // txbSenderName
            // 
            resources.ApplyResources(this.txbSenderName, "txbSenderName");
            this.txbSenderName.Name = "txbSenderName";
            this.txbSenderName.TextChanged += new System.EventHandler(this.txbSenderName_TextChanged);
            // 
            // lblSenderName
            // 
            resources.ApplyResources(this.lblSenderName, "lblSenderName");
            this.lblSenderName.Name = "lblSenderName";
            // 
            // txbSenderAdres
            // 
            resources.ApplyResources(this.txbSenderAdres, "txbSenderAdres");
            this.txbSenderAdres.Name = "txbSenderAdres";
            this.txbSenderAdres.TextChanged += new System.EventHandler(this.txbSenderAdres_TextChanged);
            // 
            // lblSenderAdres
            // 
            resources.ApplyResources(this.lblSenderAdres, "lblSenderAdres");
            this.lblSenderAdres.Name = "lblSenderAdres";
            // 
            // txbSMTPPort
            // 
            resources.ApplyResources(this.txbSMTPPort, "txbSMTPPort");
            this.txbSMTPPort.Name = "txbSMTPPort";
            this.txbSMTPPort.TextChanged += new System.EventHandler(this.txbSMTPPort_TextChanged);
            // 
            // lpbSMTPPort
            // 
            resources.ApplyResources(this.lpbSMTPPort, "lpbSMTPPort");
            this.lpbSMTPPort.Name = "lpbSMTPPort";
            // 
            // txbSMTPServer
            // 
            resources.ApplyResources(this.txbSMTPServer, "txbSMTPServer");
            this.txbSMTPServer.Name = "txbSMTPServer";
            this.txbSMTPServer.TextChanged += new System.EventHandler(this.txbSMTPServer_TextChanged);
            // 
            // lblSMTPserver
            // 
            resources.ApplyResources(this.lblSMTPserver, "lblSMTPserver");
            this.lblSMTPserver.Name = "lblSMTPserver";
            // 
            // tabCardSoft
            // 
            this.tabCardSoft.Controls.Add(this.groupBox1);
            this.tabCardSoft.Controls.Add(this.grbManageCardsoft);
            resources.ApplyResources(this.tabCardSoft, "tabCardSoft");
            this.tabCardSoft.Name = "tabCardSoft";
            this.tabCardSoft.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txbRecipients);
            this.groupBox1.Controls.Add(this.lblRecipients);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txbRecipients
            // 
            resources.ApplyResources(this.txbRecipients, "txbRecipients");
            this.txbRecipients.BackColor = System.Drawing.SystemColors.Control;
            this.txbRecipients.InfoText = "Enter recipients, seperate multiple addresses by a ';'";
            this.txbRecipients.Name = "txbRecipients";
            this.txbRecipients.UsePasswordChar = false;
            // 
            // lblRecipients
            // 
            resources.ApplyResources(this.lblRecipients, "lblRecipients");
            this.lblRecipients.Name = "lblRecipients";
            // 
            // grbManageCardsoft
            // 
            this.grbManageCardsoft.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.grbManageCardsoft, "grbManageCardsoft");
            this.grbManageCardsoft.Name = "grbManageCardsoft";
            this.grbManageCardsoft.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.rdbManageByUsers);
            this.panel2.Name = "panel2";
            // 
            // rdbManageByUsers
            // 
            resources.ApplyResources(this.rdbManageByUsers, "rdbManageByUsers");
            this.rdbManageByUsers.Name = "rdbManageByUsers";
            this.rdbManageByUsers.TabStop = true;
            this.rdbManageByUsers.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.rdbManageByGroups);
            this.panel1.Name = "panel1";
            // 
            // rdbManageByGroups
            // 
            resources.ApplyResources(this.rdbManageByGroups, "rdbManageByGroups");
            this.rdbManageByGroups.Name = "rdbManageByGroups";
            this.rdbManageByGroups.TabStop = true;
            this.rdbManageByGroups.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdbManageByUsersAndGroups);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // rdbManageByUsersAndGroups
            // 
            resources.ApplyResources(this.rdbManageByUsersAndGroups, "rdbManageByUsersAndGroups");
            this.rdbManageByUsersAndGroups.Name = "rdbManageByUsersAndGroups";
            this.rdbManageByUsersAndGroups.TabStop = true;
            this.rdbManageByUsersAndGroups.UseMnemonic = false;
            this.rdbManageByUsersAndGroups.UseVisualStyleBackColor = true;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.btnImportTV);
            this.tabSettings.Controls.Add(this.btnTVSettings);
            this.tabSettings.Controls.Add(this.grbSorting);
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // btnImportTV
            // 
            resources.ApplyResources(this.btnImportTV, "btnImportTV");
            this.btnImportTV.Name = "btnImportTV";
            this.btnImportTV.Click += new System.EventHandler(this.btnImportTV_Click);
            // 
            // btnTVSettings
            // 
            resources.ApplyResources(this.btnTVSettings, "btnTVSettings");
            this.btnTVSettings.Name = "btnTVSettings";
            this.btnTVSettings.Click += new System.EventHandler(this.btnTVSettings_Click);
            // 
            // grbSorting
            // 
            this.grbSorting.Controls.Add(this.rdbSortAlphabetical);
            this.grbSorting.Controls.Add(this.rdbSortByIcon);
            this.grbSorting.Controls.Add(this.rdbSortByRoom);
            this.grbSorting.Controls.Add(this.rdbNoSorting);
            resources.ApplyResources(this.grbSorting, "grbSorting");
            this.grbSorting.Name = "grbSorting";
            this.grbSorting.TabStop = false;
            // 
            // rdbSortAlphabetical
            // 
            resources.ApplyResources(this.rdbSortAlphabetical, "rdbSortAlphabetical");
            this.rdbSortAlphabetical.Name = "rdbSortAlphabetical";
            this.rdbSortAlphabetical.Tag = "3";
            this.rdbSortAlphabetical.CheckedChanged += new System.EventHandler(this.Sorting_CheckedChanged);
            // 
            // rdbSortByIcon
            // 
            resources.ApplyResources(this.rdbSortByIcon, "rdbSortByIcon");
            this.rdbSortByIcon.Name = "rdbSortByIcon";
            this.rdbSortByIcon.Tag = "2";
            this.rdbSortByIcon.CheckedChanged += new System.EventHandler(this.Sorting_CheckedChanged);
            // 
            // rdbSortByRoom
            // 
            resources.ApplyResources(this.rdbSortByRoom, "rdbSortByRoom");
            this.rdbSortByRoom.Name = "rdbSortByRoom";
            this.rdbSortByRoom.Tag = "1";
            this.rdbSortByRoom.CheckedChanged += new System.EventHandler(this.Sorting_CheckedChanged);
            // 
            // rdbNoSorting
            // 
            resources.ApplyResources(this.rdbNoSorting, "rdbNoSorting");
            this.rdbNoSorting.Checked = true;
            this.rdbNoSorting.Name = "rdbNoSorting";
            this.rdbNoSorting.TabStop = true;
            this.rdbNoSorting.Tag = "0";
            this.rdbNoSorting.CheckedChanged += new System.EventHandler(this.Sorting_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            // 
            // FormOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tabControl.ResumeLayout(false);
            this.tabSystems.ResumeLayout(false);
            this.grbSecurity.ResumeLayout(false);
            this.grbSecurity.PerformLayout();
            this.grbUser2.ResumeLayout(false);
            this.grbUser2.PerformLayout();
            this.grbUser1.ResumeLayout(false);
            this.grbUser1.PerformLayout();
            this.tabOption.ResumeLayout(false);
            this.grbService.ResumeLayout(false);
            this.grbService.PerformLayout();
            this.grbSpecials.ResumeLayout(false);
            this.grbSpecials.PerformLayout();
            this.grbLanguage.ResumeLayout(false);
            this.tabSensor.ResumeLayout(false);
            this.grbEnery.ResumeLayout(false);
            this.grbOthers.ResumeLayout(false);
            this.grbOthers.PerformLayout();
            this.grbTemperature.ResumeLayout(false);
            this.grbTemperature.PerformLayout();
            this.tabMotors.ResumeLayout(false);
            this.grbMotorOverrule.ResumeLayout(false);
            this.grbMotorOverrule.PerformLayout();
            this.tabRGB.ResumeLayout(false);
            this.tabDateTime.ResumeLayout(false);
            this.grbTime.ResumeLayout(false);
            this.grbTime.PerformLayout();
            this.grbWorkdays.ResumeLayout(false);
            this.grbWorkdays.PerformLayout();
            this.tabMail.ResumeLayout(false);
            this.tabMail.PerformLayout();
            this.tabCardSoft.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grbManageCardsoft.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.grbSorting.ResumeLayout(false);
            this.grbSorting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
