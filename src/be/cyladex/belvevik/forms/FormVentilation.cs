using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.belvevik.usercontrols;
using System.Resources;
using be.cyladex.resources.Resources;
using be.cyladex.resources.NBTRes;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Edits one ventilation function. A new function is added to the table as soon as the dialog
    /// opens. An existing one is edited as a clone and is written back only on OK.
    /// </summary>
    public class FormVentilation : Form
    {
        // controller key
        private int mKey;

        // is this a new function ?
        private bool mIsNewFunction;

        // Ventilation Function Controller
        private TTVentilation mVentilationFunction;

        // parent form
        private FormList mParentForm;

        // relais configs
        private SortedList<int, FncSelector> mRelaisConfigs;

        // per speed Lables
        private SortedList<int, Label> mRelaisConfigLabels;

        // trigger relaislist initializatoin
        private bool forceReinitRelaisList = false;

        /// <summary> 
        /// Ressource manager used for the labels of Belvevik 
        /// </summary>
        private static ResourceManager mRsmMan = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames",
                    typeof(BelvevikNames).Assembly);

        /// <summary> 
        /// ress manager used for the message boxes / other strings
        /// </summary>
        private static ResourceManager mRsmPSTxt = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes",
            typeof(BelveVikRes).Assembly);

        #region Constructors

        // used in central unit
        public FormVentilation(int key, FormMain parent)
            : this(key, new FormList(parent, 19))
        {
            /* <summary>
             * Ventilation Form Constructor,
             * Used in CentralUnitform
             * </summary>
             *
             * */
        }

        // used in Fnclist
        public FormVentilation(int key, FormList parent)
            : base()
        {

            /* <summary> Ventilation Form Construcor,
             * Used in FunctionList </summary> 
             * */
            this.mKey = key;

            this.mParentForm = parent;

            // A key of -1 marks a new function, and CreateVentilationFunction then replaces it
            // with a free address.
            if (mKey == -1)
            {
                this.mIsNewFunction = true;
            }
            else
            {
                this.mIsNewFunction = false;
            }

            /* <summary>
             * aanmaken function controls (via designer)
             * </summary>*/
            InitializeComponent();

            /*
             * Procedure: 
             * initialiseer Usercontrols 
             * maak nieuwe (of clone van) bestaande controller
             * laad eventuele gegevens, vul combobox en / of doorgeef parametrs
             * laad grid met current speeds
             * show controls mbv gridselectionvalueChanged
             * 
             * */
            InitRelaisUserControls();
            // zorg dat aantal fanspeeds zichtbaar wordt via event
            CreateVentilationFunction();

            // Needs mVentilationFunction, so it has to run after CreateVentilationFunction.
            this.fctDefinition1.Init(parent, this.mVentilationFunction);
            // The fan types must be filled before the stored type is selected. Selecting it raises
            // cmbFanType_SelectedValueChanged, which fills the speeds and picks one, which in turn
            // rebuilds the selectors. The selector lists and mVentilationFunction must therefore
            // already exist.
            FillCmbFanType();

            // setup some stuff
            this.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;
            this.okCancelPanel1.OKButton.Click += new EventHandler(btnOk_Click);
            this.okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);
            this.FormClosing += new FormClosingEventHandler(FormVentilation_FormClosing);
            //zorg dat het juiste type gekozen wordt uit de cmb
            cmbFanType.SelectedKey = (int)mVentilationFunction.VentilationControlType;
        }

        #endregion
        #region Functions
        /// <summary>
        /// Every speed needs a set with a load above zero. An empty FunctionSetList passes, because
        /// All is true on an empty sequence.
        /// </summary>
        private bool IsValid()
        {
            // formaat == correct velden ingevuld en form ingevuld (naam bv)

            return mVentilationFunction.FunctionSetList.All(x => { return x.Value != null && x.Value.Load > 0; }); 
        }

        private void InitRelaisUserControls()
        {
            /*
             * maak static list met fncSelector en labels
             * stel initiele waarde in, aantal selects bedraagt 4
             */

            mRelaisConfigs = new SortedList<int, FncSelector>() { { 1, fncSelector1 }, { 2, fncSelector2 }, { 3, fncSelector3 }, { 4, fncSelector4 } };
            // Uses the same keys 1-4 as mRelaisConfigs, so one counter addresses both a selector
            // and its label.
            mRelaisConfigLabels = new SortedList<int, Label>() { { 1, lblSpeed1 }, { 2, lblSpeed2 }, { 3, lblSpeed3 }, { 4, lblSpeed4 } };

            foreach (var fnc in mRelaisConfigs)
            {
                // -1 means the selector is not bound to any speed yet.
                fnc.Value.Tag = -1; // index van het type in de tt-script
                fnc.Value.setParentIndex(0);//zou 0 moeten zijn want 0 = ventilator
                fnc.Value.setTables(DoipTableManager.Instance.DoipTable);
                fnc.Value.Changed += new FncSelectorHandler(fncSelector_Changed);
                fnc.Value.Visible = false;
            }

            foreach (Label lbl in mRelaisConfigLabels.Values)
            { lbl.Visible = false; }
        }

        private void CreateVentilationFunction()
        {
            /* <summary>
             * Haal record op uit tabel als clone, of maak nieuw aan 
             * als record niet gevonden is of dit een nieuwe functie is
             * </summary>*/

            if (mIsNewFunction)
            {
                // get next available address
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(19, mParentForm.FrmMain.mCentrale.mNr);

                // With no free address the constructor throws, and nothing is added to the table.
                if (mKey == -1)
                    throw new Exception("error finding next available function address"); 

                // open the form with no parameters
				this.mVentilationFunction = new TTVentilation("VenFct " + mKey, (short)this.mKey, 0, 11, this.mParentForm.FrmMain.mCentrale.mNr, FanControlType.STAND_ALONE, FanSupportedSpeeds.THREE_SPEED_FAN);
                // The new record goes into the table before the user confirms, and a close
                // without OK removes it again.
                DoipTableManager.Instance.DoipTable.ventfncs.Add(this.mKey, this.mVentilationFunction);

                // move on to next state
                forceReinitRelaisList = true;
            }
            else
            {
                // open form with parameters
                this.mVentilationFunction = (TTVentilation)((TTDevice)DoipTableManager.Instance.DoipTable.ventfncs[mKey]).Clone();
            }
        }

        /// <summary>
        /// depending on ventilation speeds, add / remove relais configurations as needed
        /// </summary>
        private void UpdateAmountOfRelais()
        {
            // forceReinitRelaisList makes a new function build its relais list even when the
            // selected speed equals the default it was created with.
            if (cmbSpeeds.SelectedKey != (int)mVentilationFunction.SupportedFanSpeeds || forceReinitRelaisList)
            {
                mVentilationFunction.SupportedFanSpeeds = (FanSupportedSpeeds)(byte)cmbSpeeds.SelectedKey;
                mVentilationFunction.UpdateAmountOfRelais();
            }
        }

        private void FillCmbFanType()
        {
            cmbFanType.ClearItems();
            // Barbecue is left out, so the user cannot choose it here.
            foreach (KeyValuePair<int, string> type in TTVentilation.mFanTypes)
                // Barbecue not supported in this version
                if (((byte)type.Key) != (byte)FanControlType.BARBECUE)
                    cmbFanType.AddItem(type.Key, type.Value);           
        }

        private void FillCmbFanSpeeds()
        {
            cmbSpeeds.ClearItems();
            // Barbecue offers only speed key 4. Stand-alone and CO2 offer the keys below 4, and
            // any other type leaves the list empty.
            switch (cmbFanType.SelectedKey)
            {
                case (byte)FanControlType.BARBECUE:
                        string test;
                        TTVentilation.mSupportedSpeeds.TryGetValue(4, out test);
                        cmbSpeeds.AddItem(4, test);
                    break;
                case (byte)FanControlType.STAND_ALONE:
                    case (byte)FanControlType.CO2:
                    foreach (KeyValuePair<int, string> type in TTVentilation.mSupportedSpeeds)
                        if (type.Key < 4)
                            cmbSpeeds.AddItem(type.Key, type.Value);
                    break;
                default:
                    break;
            }         
        }

        /// <summary>
        /// Binds the selectors to the function sets in list order: the first set goes to selector
        /// 1, the second to selector 2, and so on. With set keys {1,2,3}, selectors 1-3 are shown
        /// and selector 4 stays hidden with Tag -1. FunctionSetList may hold at most four sets,
        /// because a fifth has no selector key and the lookup throws.
        /// </summary>
        private void ShowHideRelaisConfigs()
        {
            // hide all
            foreach (var config in mRelaisConfigs) { config.Value.Visible = false; config.Value.Tag = -1; }
            foreach (Label label in mRelaisConfigLabels.Values) {label.Visible = false;}

            // start showing from index 1
            int count = mRelaisConfigs.Keys[0];

            // iterate over all available functionconfigs and display
            foreach (KeyValuePair<int, TTFncSet> type in mVentilationFunction.FunctionSetList)
            {
                // set tag for each ui element
                mRelaisConfigs[count].Tag = type.Key;
                mRelaisConfigs[count].Visible = true;
                mRelaisConfigs[count].setParentFnc(19);
                mRelaisConfigs[count].setFncSet(mVentilationFunction.GetFunctionSet(type.Key));

                mRelaisConfigLabels[count].Visible = true;
                // The label text is looked up by the function set key, not by the selector
                // position.
                mRelaisConfigLabels[count].Text = TTMultiSpeedFanBase.mSpeeds[type.Key];
                count++;
            }
        }

        private void FillInRelaisData()
        {
            // iterate all and pass relaislist
            // show only once required.
            foreach (var fnc in mRelaisConfigs)
            { fnc.Value.setFncSet(mVentilationFunction.GetFunctionSet(fnc.Key)); }
        }
        #endregion

        #region Events
        private void cmbFanType_SelectedValueChanged(object sender, EventArgs e)
        {
            // The speeds are refilled before the stored speed is selected, so that the key can be
            // found among this type's options.
            FillCmbFanSpeeds();
            // change type
            mVentilationFunction.VentilationControlType = (FanControlType)(byte)cmbFanType.SelectedKey;
            //-1 ==> nothing found (in TTVentilation.mSupportedSpeeds) , dus select 
            cmbSpeeds.SelectedKey = (int)mVentilationFunction.SupportedFanSpeeds;
            // The stored speed is not offered for this type, so the first entry is taken instead.
            // This raises SelectedIndexChanged and rebuilds the relais list.
            if (cmbSpeeds.SelectedKey == -1)
            {
                cmbSpeeds.SelectedIndex = 0;
            }
        }

        private void cmbSpeeds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // is needed if FanType is selected
            this.UpdateAmountOfRelais();

            this.ShowHideRelaisConfigs();
        }

        /// <summary>
        /// Tag holds the FunctionSetList key set in ShowHideRelaisConfigs, so the choice is written
        /// back to the matching speed of the working copy.
        /// </summary>
        private void fncSelector_Changed(object sender)
        {
            // get reference via tag ; 
            var index = (int) ((FncSelector)sender).Tag;

            // set in mvctrl (fnclist) // no need to recache; it's a reference to original object
            mVentilationFunction.FunctionSetList[index] = ((FncSelector)sender).GetTTFncSet();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // On failure nothing is stored and the dialog stays open.
            if (!IsValid())
            {
                MessageBox.Show(mParentForm.FrmMain.RsmText.GetString("msbText95"), "CYLADEX " +
                    mParentForm.FrmMain.RsmPro.GetString("Domotic_System"));
                return;
            }
            //set focus on save button
            this.okCancelPanel1.OKButton.Focus();

            // set changes
            DoipTableManager.Instance.DoipTable.ventfncs[mKey] = this.mVentilationFunction;

            /* **** bijwerken array in FormList **** */
            if (this.mIsNewFunction)
            {
                // A new function passes its key when the list is refreshed, and an edited one
                // refreshes without it.
                mParentForm.FillDataGrid(mKey);
            }
            else
            {
                mParentForm.FillDataGrid();
            }
            // Marks the installation as changed so that it gets saved.
            mParentForm.FrmMain.SetSaved(false);
            // close form
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Dispose();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // An existing function needs no undo, because only its clone was edited.
            if (this.mIsNewFunction)
            {
                DoipTableManager.Instance.DoipTable.ventfncs.Remove(mKey);
            }

            /* **** bijwerken array in FormList **** */
            mParentForm.FillDataGrid();
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// A close without OK, by Cancel, the title-bar box or Alt+F4, takes a new function out of
        /// the table again.
        /// </summary>
        private void FormVentilation_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.mIsNewFunction && this.DialogResult != DialogResult.OK && DoipTableManager.Instance.DoipTable.ventfncs.Remove(mKey))
            {
                mParentForm.FillDataGrid();
            }
        }

        /// <summary>
        /// handle disposing of form
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grbName;
        private System.Windows.Forms.GroupBox grbOutput;
        private FncSelector fncSelector1;
        private OKCancelPanel okCancelPanel1;
        private FullFunctionDefinition fctDefinition1;
        private GroupBox grbType;
        private Label label1;
        private TTComboBox cmbSpeeds;
        private TTComboBox cmbFanType;
        private Label label2;
        private FncSelector fncSelector4;
        private FncSelector fncSelector3;
        private FncSelector fncSelector2;
        private Label lblSpeed4;
        private Label lblSpeed3;
        private Label lblSpeed2;
        private Label lblSpeed1;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVentilation));
			this.grbName = new System.Windows.Forms.GroupBox();
			this.fctDefinition1 = new be.cyladex.belvevik.usercontrols.FullFunctionDefinition();
			this.grbOutput = new System.Windows.Forms.GroupBox();
			this.lblSpeed4 = new System.Windows.Forms.Label();
			this.lblSpeed3 = new System.Windows.Forms.Label();
			this.lblSpeed2 = new System.Windows.Forms.Label();
			this.lblSpeed1 = new System.Windows.Forms.Label();
			this.fncSelector4 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.fncSelector3 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.fncSelector2 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
			this.grbType = new System.Windows.Forms.GroupBox();
			this.cmbSpeeds = new be.cyladex.nbtbase.usercontrols.TTComboBox();
			this.cmbFanType = new be.cyladex.nbtbase.usercontrols.TTComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.grbName.SuspendLayout();
			this.grbOutput.SuspendLayout();
			this.grbType.SuspendLayout();
			this.SuspendLayout();
			// 
			// grbName
			// 
			this.grbName.Controls.Add(this.fctDefinition1);
			resources.ApplyResources(this.grbName, "grbName");
			this.grbName.Name = "grbName";
			this.grbName.TabStop = false;
			// 
			// fctDefinition1
			// 
			resources.ApplyResources(this.fctDefinition1, "fctDefinition1");
			this.fctDefinition1.Name = "fctDefinition1";
			// 
			// grbOutput
			// 
			this.grbOutput.Controls.Add(this.lblSpeed4);
			this.grbOutput.Controls.Add(this.lblSpeed3);
			this.grbOutput.Controls.Add(this.lblSpeed2);
			this.grbOutput.Controls.Add(this.lblSpeed1);
			this.grbOutput.Controls.Add(this.fncSelector4);
			this.grbOutput.Controls.Add(this.fncSelector3);
			this.grbOutput.Controls.Add(this.fncSelector2);
			this.grbOutput.Controls.Add(this.fncSelector1);
			resources.ApplyResources(this.grbOutput, "grbOutput");
			this.grbOutput.Name = "grbOutput";
			this.grbOutput.TabStop = false;
			// 
			// lblSpeed4
			// 
			resources.ApplyResources(this.lblSpeed4, "lblSpeed4");
			this.lblSpeed4.Name = "lblSpeed4";
			// 
			// lblSpeed3
			// 
			resources.ApplyResources(this.lblSpeed3, "lblSpeed3");
			this.lblSpeed3.Name = "lblSpeed3";
			// 
			// lblSpeed2
			// 
			resources.ApplyResources(this.lblSpeed2, "lblSpeed2");
			this.lblSpeed2.Name = "lblSpeed2";
			// 
			// lblSpeed1
			// 
			resources.ApplyResources(this.lblSpeed1, "lblSpeed1");
			this.lblSpeed1.Name = "lblSpeed1";
			// 
			// fncSelector4
			// 
			this.fncSelector4.ColorVisible = false;
			this.fncSelector4.DelayVisible = false;
			this.fncSelector4.FadeEnabled = true;
			this.fncSelector4.LayOut = "LoadOnly";
			this.fncSelector4.LevelVisible = false;
			resources.ApplyResources(this.fncSelector4, "fncSelector4");
			this.fncSelector4.Name = "fncSelector4";
			// 
			// fncSelector3
			// 
			this.fncSelector3.ColorVisible = false;
			this.fncSelector3.DelayVisible = false;
			this.fncSelector3.FadeEnabled = true;
			this.fncSelector3.LayOut = "LoadOnly";
			this.fncSelector3.LevelVisible = false;
			resources.ApplyResources(this.fncSelector3, "fncSelector3");
			this.fncSelector3.Name = "fncSelector3";
			// 
			// fncSelector2
			// 
			this.fncSelector2.ColorVisible = false;
			this.fncSelector2.DelayVisible = false;
			this.fncSelector2.FadeEnabled = true;
			this.fncSelector2.LayOut = "LoadOnly";
			this.fncSelector2.LevelVisible = false;
			resources.ApplyResources(this.fncSelector2, "fncSelector2");
			this.fncSelector2.Name = "fncSelector2";
			// 
			// fncSelector1
			// 
			this.fncSelector1.ColorVisible = false;
			this.fncSelector1.DelayVisible = false;
			this.fncSelector1.FadeEnabled = true;
			this.fncSelector1.LayOut = "LoadOnly";
			this.fncSelector1.LevelVisible = false;
			resources.ApplyResources(this.fncSelector1, "fncSelector1");
			this.fncSelector1.Name = "fncSelector1";
			// 
			// okCancelPanel1
			// 
			resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
			this.okCancelPanel1.CancelVisible = true;
			this.okCancelPanel1.Name = "okCancelPanel1";
			this.okCancelPanel1.OKButtonText = "OK";
			// 
			// grbType
			// 
			this.grbType.Controls.Add(this.cmbSpeeds);
			this.grbType.Controls.Add(this.cmbFanType);
			this.grbType.Controls.Add(this.label2);
			this.grbType.Controls.Add(this.label1);
			resources.ApplyResources(this.grbType, "grbType");
			this.grbType.Name = "grbType";
			this.grbType.TabStop = false;
			// 
			// cmbSpeeds
			// 
			this.cmbSpeeds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSpeeds.FormattingEnabled = true;
			resources.ApplyResources(this.cmbSpeeds, "cmbSpeeds");
			this.cmbSpeeds.Name = "cmbSpeeds";
			this.cmbSpeeds.SelectedItem = null;
			this.cmbSpeeds.SelectedKey = -1;
			this.cmbSpeeds.SelectedIndexChanged += new System.EventHandler(this.cmbSpeeds_SelectedIndexChanged);
			// 
			// cmbFanType
			// 
			this.cmbFanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFanType.FormattingEnabled = true;
			resources.ApplyResources(this.cmbFanType, "cmbFanType");
			this.cmbFanType.Name = "cmbFanType";
			this.cmbFanType.SelectedItem = null;
			this.cmbFanType.SelectedKey = -1;
			this.cmbFanType.SelectedValueChanged += new System.EventHandler(this.cmbFanType_SelectedValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// FormVentilation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grbType);
			this.Controls.Add(this.okCancelPanel1);
			this.Controls.Add(this.grbOutput);
			this.Controls.Add(this.grbName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormVentilation";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.grbName.ResumeLayout(false);
			this.grbName.PerformLayout();
			this.grbOutput.ResumeLayout(false);
			this.grbOutput.PerformLayout();
			this.grbType.ResumeLayout(false);
			this.grbType.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
	#endregion
    }
}
