/*
 * Opens a dialog that edits one entry of the shared function table for one of six function types:
 * output, timed, light sensor, fan, if-else and process. The constructor runs Initialize, which
 * builds the controls and wires OK, Cancel and closing. SetLayout then sets up the selectors and
 * visible groups for the type, MakeTmpFunction inserts a new entry or clones an existing one into
 * mFunction, and SetData copies mFunction into the controls. While the dialog is open, the change
 * handlers write each edit into mFunction. OK stores mFunction under mKey and refreshes the parent
 * list, while Cancel or any other close without OK removes a newly inserted entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using be.cyladex.belvevik.Classes;

// Onze NameSpaces
using NBTTABLE;

namespace be.cyladex.belvevik.forms
{
	public class FormTwoFnc:System.Windows.Forms.Form {
    
    #region globalvar
    /// <summary>
    /// Function type as an int, compared with FncTypes values. Every switch in this form branches
    /// on it to choose the cast for mFunction and the controls shown. A value outside the six
    /// handled cases matches no branch.
    /// </summary>
    int mType;
		/// <summary>
		/// Table key of the edited function. The value -1 on entry means a new function, and
		/// MakeTmpFunction replaces it with the allocated address, which OK, Cancel and FormClosing
		/// then use.
		/// </summary>
		int mKey;
		/// <summary>
		/// Set only in Initialize, from the incoming key. It stays true after mKey is replaced,
		/// which lets Cancel and FormClosing know the entry must be removed again.
		/// </summary>
		bool mNew;
		/// <summary>
		/// The function being edited. For an existing entry it is the result of Clone on the
		/// table's entry, and only btnOK_Click stores it back under mKey. For a new entry it is the
		/// object that MakeTmpFunction added to the table.
		/// </summary>
		TTDevice mFunction;
		/// <summary>
		/// Holds the titles, group captions, error texts, tooltip and option-list strings for this
		/// form.
		/// </summary>
		ResourceManager Rsm;
		/// <summary>
		/// Used only for the icon names in the timed-function icon list.
		/// </summary>
		ResourceManager RsmPS;
		/// <summary>
		/// Filled per type in SetLayout and used as the exception message when MakeTmpFunction
		/// finds no free address. It keeps its empty initial value for a type no case handles.
		/// </summary>
		string Error1="";
		#endregion

		#region componentdesigner
		private System.Windows.Forms.GroupBox grbName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.Label lblRoom;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txbName;
		private System.Windows.Forms.ComboBox cmbIcon;
		private System.Windows.Forms.ComboBox cmbRoom;
		private System.Windows.Forms.GroupBox grbFunction1;
		private System.Windows.Forms.GroupBox grbFunction2;
		private System.Windows.Forms.GroupBox grbOptions;
		private System.Windows.Forms.ComboBox cmbSetting1;
		private System.Windows.Forms.ComboBox cmbSetting0;
		private System.Windows.Forms.Label lblOption1;
		private System.Windows.Forms.Label lblOption0;
		private System.Windows.Forms.GroupBox grbFunction3;
		private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector1;
		private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector2;
		private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector3;
		private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
		/// <summary>
		/// Parent list form. It gives access to FrmMain, and its FillDataGrid is called after OK,
		/// Cancel or a closing cleanup.
		/// </summary>
		private FormList FrmList;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tlpOptions;
		private Panel panel1;
		private Panel panel2;
		private TableLayoutPanel tlpConditions;
		private TableLayoutPanel tlpLightSensor;
		private Panel panel3;
		private Label lblLightLevel;
		private be.cyladex.nbtfile.usercontrols.FncSelector fncsLightSensor;
		private Panel panel4;
		private Label lblExtraCondition;
		private ToolTip toolTip1;
		#endregion

		#region init
		/// <summary>
		/// Constructor aangeroepen vanuit eigen applicatie
		/// </summary>
		/// <param name="key">Plaratsnummer van array van gekozen functie</param>
		/// <param name="parent">Parent Form = FormList</param>
		/// <param name="type">Functietype</param>
		public FormTwoFnc(int key, FormList parent, int type) {
			mType=type;
			FrmList=parent;
			mKey=key;
			Initialize();
		}

        /// <summary>
        /// Constructor aangeroepen vanuit eigen applicatie ahv parent FormMain
        /// </summary>
        /// <param name="key">Plaratsnummer van array van gekozen functie</param>
        /// <param name="parent">Parent Form = FormMain</param>
        /// <param name="type">Functietype</param>
        public FormTwoFnc(int key, FormMain parent, int type)
        {
            mType = type;
            // Builds a FormList from the main form with the FNC_STATUS type, so that the code
            // below, which always goes through FrmList for the main form and the grid refresh, has
            // a list to use.
            FrmList = new FormList(parent, (int)FncTypes.FNC_STATUS);
            mKey = key;
            Initialize();
        }

		/// <summary>
		/// Shared by both constructors. The order matters: SetLayout sets Error1 and fills the
		/// combo boxes before MakeTmpFunction can throw with Error1, and before SetData selects
		/// items in those combo boxes.
		/// </summary>
		private void Initialize() {
			InitializeComponent();

			// Lets Enter and Escape act as the panel's OK and Cancel buttons.
			AcceptButton=okCancelPanel1.OKButton;
			CancelButton=okCancelPanel1.CancelButton;

			okCancelPanel1.OKButton.Click+=new EventHandler(btnOK_Click);
			okCancelPanel1.CancelButton.Click+=new EventHandler(btnCancel_Click);
			// Catches closes that bypass the buttons, such as the title-bar box.
			FormClosing+=new FormClosingEventHandler(FormTwoFnc_FormClosing);

            // Both resource managers read from the assembly that holds BelvevikNames, under two
            // different base names.
            Rsm = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(BelvevikNames).Assembly);

            RsmPS = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);

			// Only the key -1 marks a new function. Any other value is treated as an existing
			// table key in MakeTmpFunction.
			if (mKey==-1) {
				mNew=true;
			}

			SetLayout();
			MakeTmpFunction();
			SetData();
			// Resets the combo box colours after SetData has made its selections.
			cmbIcon.BackColor=SystemColors.Window;
			cmbRoom.BackColor=SystemColors.Window;
		}

		#endregion
		
		#region private methods
		/// <summary>
		/// Copies the stored values of mFunction into the controls, using the same
		/// selector-to-field mapping as the change handlers and btnOK_Click. Only the timed and
		/// light sensor cases give fncSelector1 the function through its mFunction field;
		/// fncSelector2 receives it only for the fan and light sensor cases.
		/// </summary>
		private void SetData() {
			txbName.Text=mFunction.Name;

			switch (mType) {				
                case (int)FncTypes.FNC_OUTPUT: 
                    // An output function uses only fncSelector1, because SetLayout hides the other
                    // function groups and the room and icon boxes.
                    fncSelector1.setFncSet((TTFncSet)((TTTransFnc)mFunction).mOutput);
                    break;
                case (int)FncTypes.FNC_TIMED:
					SelectIndexInCombobox(cmbRoom, ((TTTimedFnc)mFunction).Room);
                    SelectIndexInCombobox(cmbIcon, ((TTTimedFnc)mFunction).Icon);
					fncSelector1.mFunction = mFunction;
					fncSelector1.setFncSet((TTFncSet)((TTTimedFnc)mFunction).mOutput);
					break;

                    // The light sensor uses three selectors: fncsLightSensor for the light
                    // condition, fncSelector1 for the extra condition, and fncSelector2 for the
                    // output.
                    case ((int)FncTypes.FNC_LIGHTSENSOR): 
                        fncsLightSensor.mFunction = mFunction;
                        fncsLightSensor.setFncSet((TTFncSet)((TTMotionDetector)mFunction).LightCondition);

                        fncSelector1.mFunction = mFunction;
						fncSelector1.setFncSet((TTFncSet)((TTMotionDetector)mFunction).ExtraCondition);

						fncSelector2.mFunction = mFunction;
						fncSelector2.setFncSet((TTFncSet)((TTMotionDetector)mFunction).Output);
					break;

				case (int)FncTypes.FNC_FAN:
					fncSelector2.mFunction = mFunction;
					fncSelector1.setFncSet((TTFncSet)((TTFanFnc)mFunction).mOutplight);
					fncSelector2.setFncSet((TTFncSet)((TTFanFnc)mFunction).mOutpfan);
					// Selects the fan setting by its stored value. The fan option list holds the
					// values 0 and 1.
					SelectIndexInCombobox(cmbSetting0, ((TTFanFnc)mFunction).mSetting);
					break;

				case (int)FncTypes.FNC_PROCES: 
					fncSelector1.setFncSet((TTFncSet)((TTProcesFnc)mFunction).mChk);
					fncSelector2.setFncSet((TTFncSet)((TTProcesFnc)mFunction).mOutp);
					// A process function keeps two settings, read by position 0 and 1 and shown in
					// cmbSetting0 and cmbSetting1.
					SelectIndexInCombobox(cmbSetting0, ((TTProcesFnc)mFunction).GetSetting(0));
					SelectIndexInCombobox(cmbSetting1, ((TTProcesFnc)mFunction).GetSetting(1));
					break;

				case (int)FncTypes.FNC_IFELSE: 
					fncSelector1.setFncSet((TTFncSet)((TTIfElseFnc)mFunction).mCondition);
					fncSelector2.setFncSet((TTFncSet)((TTIfElseFnc)mFunction).mContrue);
					fncSelector3.setFncSet((TTFncSet)((TTIfElseFnc)mFunction).mConfalse);
					break;				
			}
		}

		/// <summary>
		/// Matches items by their CmbObject Index, not by list position. For example, cmbIcon holds
		/// the indexes 0, 1, 2 and 7 at positions 0 to 3, so a stored icon 7 selects position 3.
		/// When nothing matches, the current selection is left as it was. Every item must be a
		/// CmbObject, or the cast throws.
		/// </summary>
		private void SelectIndexInCombobox(ComboBox combobox, int index)
		{
			for (int i = 0; i < combobox.Items.Count; i++) {
				if (((CmbObject) combobox.Items[i]).Index == index) {
					combobox.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Clears the combo boxes, connects all four selectors to the shared table and to this
		/// form's handlers, then shows, hides and labels groups and fills the option lists for the
		/// current type.
		/// </summary>
		private void SetLayout() {
			cmbIcon.Items.Clear();
			cmbRoom.Items.Clear();
			cmbSetting0.Items.Clear();
			cmbSetting1.Items.Clear();
            
                // All four selectors read from the same table instance that MakeTmpFunction and
                // btnOK_Click write to.
                fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
                fncSelector2.setTables(DoipTableManager.Instance.DoipTable);
                fncSelector3.setTables(DoipTableManager.Instance.DoipTable);
                fncsLightSensor.setTables(DoipTableManager.Instance.DoipTable);

                fncSelector1.Changed+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector1_Changed);
                fncSelector2.Changed+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector2_Changed);
                fncSelector3.Changed+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector3_Changed);
                fncsLightSensor.Changed+=new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncsLightSensor_Changed);

                // Only the three numbered selectors raise TableChanged, New and Edit to this form;
                // fncsLightSensor is wired only for Changed.
                fncSelector1.TableChanged+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_TableChanged);
                fncSelector2.TableChanged+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_TableChanged);
                fncSelector3.TableChanged+= new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_TableChanged);

                fncSelector1.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
                fncSelector2.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);
                fncSelector3.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_New_Button_Clicked);

                fncSelector1.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
                fncSelector2.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);
                fncSelector3.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(fncSelector_Edit_Button_Clicked);

                fncSelector1.setParentFnc(this.mType);
                fncSelector2.setParentFnc(this.mType);
                fncSelector3.setParentFnc(this.mType);
                fncsLightSensor.setParentFnc(this.mType);

                // Gives each selector a fixed position from 0 to 3 within its parent function,
                // with 3 for the light-sensor selector.
                fncSelector1.setParentIndex(0);
                fncSelector2.setParentIndex(1);
                fncSelector3.setParentIndex(2);
                fncsLightSensor.setParentIndex(3);

                // These are the default layouts. The light sensor, if-else and process cases below
                // switch some selectors to Condition or Condition_Like.
                fncsLightSensor.LayOut = "SensorLevel";
                fncSelector1.LayOut = "SingleLine";
                fncSelector2.LayOut = "SingleLine";
                fncSelector3.LayOut = "SingleLine";
            

			// Chooses the visible groups and texts per type. grbOptions is shown only for fan and
			// process, and grbFunction3 only for if-else.
			switch (mType) {
                case (int)FncTypes.FNC_OUTPUT:
                case (int)FncTypes.FNC_TIMED:
                    tlpLightSensor.Visible = false;
                    grbFunction1.Text = Rsm.GetString("FNC_TRANS_TIMED");
                    grbFunction2.Visible = false;
                    grbFunction3.Visible = false;
                    grbOptions.Visible = false;

                    // Output and timed share one layout. Only the timed function shows the room
                    // and icon boxes and the selector delay.
                    if (mType == (int)FncTypes.FNC_OUTPUT)
                    {
                        RoomIconVisible(false);
                        fncSelector1.DelayVisible = false;
                        this.Text = Rsm.GetString("DEF_TRANS");
                        Error1 = Rsm.GetString("ERROR1_TRANS");
                    }
                    else
                    {
                        fncSelector1.DelayVisible = true;
                        RoomIconVisible(true);
                        // Rooms come from the table, so a table without rooms gives an empty room
                        // list.
                        FillCmbRooms(DoipTableManager.Instance.DoipTable.rooms);
                        cmbIcon.Enabled = true;
                        cmbRoom.Enabled = true;
                        //fill cmbIcon
                        cmbIcon.Items.Add(new CmbObject(0, RsmPS.GetString("ICON_None")));
                        cmbIcon.Items.Add(new CmbObject(1, RsmPS.GetString("ICON_Device")));
                        cmbIcon.Items.Add(new CmbObject(2, RsmPS.GetString("ICON_Light")));
                        // The stored Icon is the CmbObject index, so this entry saves 7, not its
                        // list position 3.
                        cmbIcon.Items.Add(new CmbObject(7, RsmPS.GetString("ICON_Mood")));
                        this.Text = Rsm.GetString("DEF_TIMED");
                        Error1 = Rsm.GetString("ERROR1_TIMED");
                    }
				break;

                // tlpLightSensor is not hidden in this case, so grbFunction1 shows the light-level
                // selector above the extra-condition selector.
                case (int)(FncTypes.FNC_LIGHTSENSOR):
                    //New Smart Light Sensor
                    toolTip1.SetToolTip(lblLightLevel, Rsm.GetString("SmartLightTip"));

                    grbFunction1.Text = Rsm.GetString("FNC_MOTION1");
                    grbFunction2.Text = Rsm.GetString("FNC_TRANS_TIMED");
                    grbFunction2.Visible = true;
                    grbFunction3.Visible = false;
                    grbOptions.Visible = false;

                    RoomIconVisible(false);

                    this.Text = Rsm.GetString("DEF_MOTION");
                    Error1 = Rsm.GetString("ERROR1_MOTION");

                    fncSelector1.LayOut = "Condition";

                    fncSelector2.DelayVisible = true;
                    break;

			// The fan uses both function groups, the first without a delay and the second with a
			// delay, plus one option row whose values are 0 and 1.
			case (int)FncTypes.FNC_FAN:
                tlpLightSensor.Visible = false;
				lblOption0.Text=Rsm.GetString("FAN_SETTING_LABEL");
				cmbSetting0.Items.Add(new CmbObject(0, Rsm.GetString("FAN_SETTING_1")));
				cmbSetting0.Items.Add(new CmbObject(1, Rsm.GetString("FAN_SETTING_2")));

				RoomIconVisible(false);
				grbFunction1.Text=Rsm.GetString("FNC_FAN1");
				grbFunction2.Text=Rsm.GetString("FNC_FAN2");
				grbFunction2.Visible=true;
				grbFunction3.Visible=false;
				fncSelector1.DelayVisible=false;
				fncSelector2.DelayVisible=true;
				grbOptions.Visible=true;
				lblOption0.Visible=true;
				lblOption1.Visible=false;
				cmbSetting0.Visible=true;
				cmbSetting1.Visible=false;
				
				this.Text=Rsm.GetString("DEF_FAN");
				Error1=Rsm.GetString("ERROR1_FAN");
				break;

			// If-else shows three groups without a delay: the condition, then the two branches,
			// each laid out like a condition.
			case (int)FncTypes.FNC_IFELSE:
				RoomIconVisible(false);
				grbFunction1.Text=Rsm.GetString("FNC_IFELSE1");
				grbFunction2.Text=Rsm.GetString("FNC_IFELSE2");
				grbFunction3.Text=Rsm.GetString("FNC_IFELSE3");
                tlpLightSensor.Visible = false;
				grbFunction2.Visible=true;
				grbFunction3.Visible=true;
				grbOptions.Visible=false;
				fncSelector1.DelayVisible=false;
				fncSelector2.DelayVisible=false;
				fncSelector3.DelayVisible=false;
				fncSelector1.LayOut="Condition";
				fncSelector2.LayOut="Condition_Like";
				fncSelector3.LayOut="Condition_Like";

				this.Text=Rsm.GetString("DEF_IFELSE");
				Error1=Rsm.GetString("ERROR1_IFELSE");
				break;

			// Process shows two function groups and both option rows. The first row offers values
			// 0 to 2 and the second 0 and 1.
			case (int)FncTypes.FNC_PROCES:
				lblOption0.Text=Rsm.GetString("PROCES_SETTING_LABEL_1");
				lblOption1.Text=Rsm.GetString("PROCES_SETTING_LABEL_2");
				cmbSetting0.Items.Add(new CmbObject(0, Rsm.GetString("PROCES_SETTING_1")));
				cmbSetting0.Items.Add(new CmbObject(1, Rsm.GetString("PROCES_SETTING_2")));
				cmbSetting0.Items.Add(new CmbObject(2, Rsm.GetString("PROCES_SETTING_3")));
				cmbSetting1.Items.Add(new CmbObject(0, Rsm.GetString("PROCES_SETTING_4")));
				cmbSetting1.Items.Add(new CmbObject(1, Rsm.GetString("PROCES_SETTING_5")));

				RoomIconVisible(false);
				grbFunction1.Text=Rsm.GetString("FNC_PROCES1");
				grbFunction2.Text=Rsm.GetString("FNC_PROCES2");
                tlpLightSensor.Visible = false;
				grbFunction2.Visible=true;
				fncSelector1.LayOut="Condition";
				fncSelector2.LayOut="Condition_Like";
				grbFunction3.Visible=false;
				grbOptions.Visible=true;
				lblOption0.Visible=true;
				lblOption1.Visible=true;
				cmbSetting0.Visible=true;
				cmbSetting1.Visible=true;

				this.Text=Rsm.GetString("DEF_PROCES");
				Error1=Rsm.GetString("ERROR1_PROCES");
				break;
			}
		}
		/// <summary>
		/// Adds each room with its key as the stored index and its name as the text, pairing
		/// Keys[i] and Values[i] by position. A null list is handled as an empty one.
		/// </summary>
		private void FillCmbRooms(ObjectList<int, Room> rooms) {
			if (rooms==null) {
				rooms=new ObjectList<int, Room>();
			}

			for (int i=0; i < rooms.Count; i++) {
				cmbRoom.Items.Add(new CmbObject(rooms.Keys[i], rooms.Values[i].Name));
			}
		}
		
		/// <summary>
		/// Sets mFunction before SetData reads it. For a new function it allocates an address,
		/// builds a function named after the type and inserts it into the matching table list. For
		/// an existing one it clones the entry stored under mKey.
		/// </summary>
		private void MakeTmpFunction() {
			if (mNew) {

                // Asks the table for the next free address for this type on the current central.
                // The result -1 means none is free, and the exception leaves the constructor
                // before the form is shown.
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(mType, FrmList.FrmMain.mCentrale.mNr);
				if (mKey==-1) {
					throw new Exception(Error1);
				}

				// A new function is added to the table as soon as the dialog opens, so Cancel, or
				// any other close without OK, has to remove it again under the same mKey.
				switch (mType) {
				case (int)FncTypes.FNC_OUTPUT:
					// The default name is the type's short name from FncShort, a space and the
					// key; for example, key 12 gives the short name followed by " 12". The key is
					// narrowed to short for the constructor.
					mFunction=new TTTransFnc(FrmList.FrmMain.GlbVar.FncShort[mType]+" "+mKey,(short)mKey);
					DoipTableManager.Instance.DoipTable.transfncs.Add(mKey,(TTTransFnc)mFunction);
					break;

                    case ((int)FncTypes.FNC_LIGHTSENSOR):
                        mFunction = new TTMotionDetector(FrmList.FrmMain.GlbVar.FncShort[mType] + " " + mKey, (short)mKey);
                        DoipTableManager.Instance.DoipTable.motionDetectors.Add(mKey, (TTMotionDetector)mFunction);
                    break;
                
				case (int)FncTypes.FNC_TIMED:
					mFunction=new TTTimedFnc(FrmList.FrmMain.GlbVar.FncShort[mType]+" "+mKey,(short)mKey,0,0);
					DoipTableManager.Instance.DoipTable.timedfncs.Add(mKey,(TTTimedFnc)mFunction);
					break;

				case (int)FncTypes.FNC_FAN:
					mFunction=new TTFanFnc(FrmList.FrmMain.GlbVar.FncShort[mType]+" " +mKey,(short)mKey);
					DoipTableManager.Instance.DoipTable.fanfncs.Add(mKey,(TTFanFnc)mFunction);
					break;

				case (int)FncTypes.FNC_IFELSE:
					mFunction=new TTIfElseFnc(FrmList.FrmMain.GlbVar.FncShort[mType]+" " +mKey,(short)mKey);
					DoipTableManager.Instance.DoipTable.ifelsefncs.Add(mKey,(TTIfElseFnc)mFunction);
					break;

				case (int)FncTypes.FNC_PROCES:
					mFunction=new TTProcesFnc(FrmList.FrmMain.GlbVar.FncShort[mType]+" "+mKey,(short)mKey);
					DoipTableManager.Instance.DoipTable.procesfncs.Add(mKey,(TTProcesFnc)mFunction);
					break;
				}
			} else {
				// An existing function is read by mKey from the list of its type.
				switch (mType) {
				case (int)FncTypes.FNC_OUTPUT:
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.transfncs[mKey].Clone();
					break;

                    case ((int)FncTypes.FNC_LIGHTSENSOR):
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.motionDetectors[mKey].Clone();
                    break;

				case (int)FncTypes.FNC_TIMED:
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.timedfncs[mKey].Clone();
					break;

				case (int)FncTypes.FNC_FAN:
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.fanfncs[mKey].Clone();
					break;

				case (int)FncTypes.FNC_IFELSE:
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.ifelsefncs[mKey].Clone();
					break;

				case (int)FncTypes.FNC_PROCES:
                        mFunction = (TTDevice)DoipTableManager.Instance.DoipTable.procesfncs[mKey].Clone();
					break;
				}
			}
		}

		/// <summary>
		/// Shows or hides the room and icon row and resets the colours of both boxes.
		/// </summary>
		private void RoomIconVisible(bool visible)
		{
			lblRoom.Visible=visible;
			lblIcon.Visible=visible;
			cmbRoom.Visible=visible;
			cmbIcon.Visible=visible;
			cmbRoom.BackColor=SystemColors.Window;
			cmbIcon.BackColor=SystemColors.Window;
		}

		#endregion

		#region controlhandlers

		#region defaultcontehandlers
		/// <summary>
		/// A name that is empty or only white space is refused, and the box is reset to the stored
		/// name. Any other text is stored untrimmed, so "  Hall" keeps its leading spaces.
		/// </summary>
		private void txbName_Leave(object sender, System.EventArgs e) {
			if (txbName.Text.Trim()!="")  {
				mFunction.Name = txbName.Text;
			} else {
				txbName.Text=mFunction.Name;
			}
		}

		/// <summary>
		/// cmbSetting0 is shared: for a fan it sets mSetting, and for any other type it is treated
		/// as process setting 0.
		/// </summary>
		private void cmbSetting0_SelectedIndexChanged(object sender, System.EventArgs e) {
			int s=((CmbObject)cmbSetting0.SelectedItem).Index;
			if (mType == (int)FncTypes.FNC_FAN)
            {
                ((TTFanFnc)mFunction).mSetting = s;
            }
            else
            {
                ((TTProcesFnc)mFunction).SetSetting(0, s);
            }
		}

		/// <summary>
		/// Only process functions show this box, so the cast to TTProcesFnc matches the visible
		/// case.
		/// </summary>
		private void cmbSetting1_SelectedIndexChanged(object sender, System.EventArgs e) {
			((TTProcesFnc)mFunction).SetSetting(1,((CmbObject)cmbSetting1.SelectedItem).Index);
		}

		#endregion

		/// <summary>
		/// Moving the focus to OK makes a still-focused name box raise Leave, so txbName_Leave
		/// stores the typed name before mFunction is written back. Pressing Enter would otherwise
		/// skip that step.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			okCancelPanel1.OKButton.Focus();
			switch (mType) {
			case (int)FncTypes.FNC_FAN: 
				// When a selector reports Load -1, its field is replaced by a new TTFncSet instead
				// of keeping the set from the selector.
				if (fncSelector1.GetTTFncSet().Load==-1) {
					((TTFanFnc)mFunction).mOutplight=new TTFncSet();
				}
				if (fncSelector2.GetTTFncSet().Load==-1) {
					((TTFanFnc)mFunction).mOutpfan=new TTFncSet();
				}
                // Writes the edited function back under the same key, replacing the table's entry.
                DoipTableManager.Instance.DoipTable.fanfncs[mKey] = (TTFanFnc)mFunction;
				break;

                case (int)(FncTypes.FNC_LIGHTSENSOR):
                    if (fncsLightSensor.GetTTFncSet().Load == -1) {
                        ((TTMotionDetector)mFunction).LightCondition = new TTFncSet();
                    }

                    if (fncSelector1.GetTTFncSet().Load == -1) {
                        ((TTMotionDetector)mFunction).ExtraCondition = new TTFncSet();
                    }

                    if (fncSelector2.GetTTFncSet().Load == -1) {
                        ((TTMotionDetector)mFunction).Output = new TTFncSet();
                    }

                    DoipTableManager.Instance.DoipTable.motionDetectors[mKey] = (TTMotionDetector)mFunction;

                    break;

			case (int)FncTypes.FNC_TIMED: 
				if (fncSelector1.GetTTFncSet().Load==-1) {
					((TTTimedFnc)mFunction).mOutput=new TTFncSet();
				}
				if (cmbRoom.SelectedItem != null) {
					((TTTimedFnc)mFunction).Room=((CmbObject)cmbRoom.SelectedItem).Index;
				}
				if (cmbIcon.SelectedItem != null) {
					((TTTimedFnc)mFunction).Icon=((CmbObject)cmbIcon.SelectedItem).Index;
				}
				
                DoipTableManager.Instance.DoipTable.timedfncs[mKey] = (TTTimedFnc)mFunction;
				break;

			case (int)FncTypes.FNC_IFELSE:
				if (fncSelector1.GetTTFncSet().Load==-1) {
					((TTIfElseFnc)mFunction).mCondition=new TTFncSet();
				}
				if (fncSelector2.GetTTFncSet().Load==-1) {
					((TTIfElseFnc)mFunction).mContrue=new TTFncSet();
				}
				if (fncSelector3.GetTTFncSet().Load==-1) {
					((TTIfElseFnc)mFunction).mConfalse=new TTFncSet();
				}
                DoipTableManager.Instance.DoipTable.ifelsefncs[mKey] = (TTIfElseFnc)mFunction;
				break;

			case (int)FncTypes.FNC_PROCES:
				if (fncSelector1.GetTTFncSet().Load==-1) {
					((TTProcesFnc)mFunction).mChk=new TTFncSet();
				}
				if (fncSelector2.GetTTFncSet().Load==-1) {
					((TTProcesFnc)mFunction).mOutp=new TTFncSet();
				}
                DoipTableManager.Instance.DoipTable.procesfncs[mKey] = (TTProcesFnc)mFunction;
				break;

			case (int)FncTypes.FNC_OUTPUT: 
				if (fncSelector1.GetTTFncSet().Load==-1) {
					((TTTransFnc)mFunction).mOutput=new TTFncSet();
				}
                DoipTableManager.Instance.DoipTable.transfncs[mKey] = (TTTransFnc)mFunction;
				break;

			}

			// Refreshes the list with the saved key and calls SetSaved(false) on the main form.
			FrmList.FillDataGrid(mKey);
			FrmList.FrmMain.SetSaved(false);
			
			// DialogResult must be OK before Close, so that FormClosing keeps a new entry instead
			// of deleting it.
			DialogResult=DialogResult.OK;
			Close();
			Dispose();
		}

		/// <summary>
		/// Removes a new function from the list of its type. Close then raises FormClosing, which,
		/// because DialogResult is not OK, also calls DeleteFunction for the same key.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) {
			if (mNew) {
				switch (mType) {
                case (int)FncTypes.FNC_FAN:
                    DoipTableManager.Instance.DoipTable.fanfncs.Remove(mKey);
                    break;

                    case ((int)FncTypes.FNC_LIGHTSENSOR):
                        DoipTableManager.Instance.DoipTable.motionDetectors.Remove(mKey);
                    break;

                case (int)FncTypes.FNC_TIMED:
                    DoipTableManager.Instance.DoipTable.timedfncs.Remove(mKey);
                    break;

                case (int)FncTypes.FNC_IFELSE:
                    DoipTableManager.Instance.DoipTable.ifelsefncs.Remove(mKey);
                    break;

                case (int)FncTypes.FNC_PROCES:
                    DoipTableManager.Instance.DoipTable.procesfncs.Remove(mKey);
                    break;

                case (int)FncTypes.FNC_OUTPUT:
                    DoipTableManager.Instance.DoipTable.transfncs.Remove(mKey);
                    break;
				}
			}
			FrmList.FillDataGrid();
			Close();
			Dispose();
		}

		/// <summary>
		/// A close without OK, by Cancel, the title-bar box or Alt+F4, takes a new function out of
		/// the table again.
		/// </summary>
		private void FormTwoFnc_FormClosing(object sender, FormClosingEventArgs e) {
			// DeleteFunction runs only for a new function closed without OK, and the list is
			// refreshed only when it returns true.
			if (mNew && DialogResult!=DialogResult.OK && DoipTableManager.Instance.DoipTable.DeleteFunction(mType, mKey)) {
				FrmList.FillDataGrid();
			}
		}

		/// <summary>
		/// Every change in the light-level selector replaces the motion detector's LightCondition
		/// with the selector's current set.
		/// </summary>
		private void fncsLightSensor_Changed(be.cyladex.nbtfile.usercontrols.FncSelector sender) {
            ((TTMotionDetector)mFunction).LightCondition = fncsLightSensor.GetTTFncSet();
        }

		/// <summary>
		/// Maps fncSelector1 to the first field of each type: mOutput for output and timed,
		/// ExtraCondition for the light sensor, mOutplight for the fan, mChk for a process and
		/// mCondition for if-else.
		/// </summary>
		private void fncSelector1_Changed(object sender) {
			switch (mType) {
			case (int)FncTypes.FNC_OUTPUT: 
				((TTTransFnc)mFunction).mOutput=fncSelector1.GetTTFncSet();
				break;
			case (int)FncTypes.FNC_TIMED: 
				((TTTimedFnc)mFunction).mOutput=fncSelector1.GetTTFncSet();
				break;
			case (int)FncTypes.FNC_LIGHTSENSOR: 
				((TTMotionDetector)mFunction).ExtraCondition=fncSelector1.GetTTFncSet();
				break;
			case (int)FncTypes.FNC_FAN:
				((TTFanFnc)mFunction).mOutplight=fncSelector1.GetTTFncSet();
				break;
			case (int)FncTypes.FNC_PROCES:
				((TTProcesFnc)mFunction).mChk=fncSelector1.GetTTFncSet();
				break;
			case (int)FncTypes.FNC_IFELSE:
				((TTIfElseFnc)mFunction).mCondition=fncSelector1.GetTTFncSet();
				break;
			}
		}

		/// <summary>
		/// Output and timed have no case here because their second group is hidden.
		/// </summary>
		private void fncSelector2_Changed(object sender) {
			switch (mType) {
			case (int)FncTypes.FNC_FAN:
				((TTFanFnc)mFunction).mOutpfan=fncSelector2.GetTTFncSet();
				break;

			case (int)FncTypes.FNC_PROCES:
				((TTProcesFnc)mFunction).mOutp=fncSelector2.GetTTFncSet();
				break;

			case (int)FncTypes.FNC_IFELSE:
				((TTIfElseFnc)mFunction).mContrue=fncSelector2.GetTTFncSet();
				break;

			case (int)FncTypes.FNC_LIGHTSENSOR:
				((TTMotionDetector)mFunction).Output=fncSelector2.GetTTFncSet();
				break;
			}
		}

		/// <summary>
		/// Only if-else uses the third selector, for the false branch.
		/// </summary>
		private void fncSelector3_Changed(object sender) {
			switch (mType) {
			case (int)FncTypes.FNC_IFELSE:
				((TTIfElseFnc)mFunction).mConfalse=fncSelector3.GetTTFncSet();
				break;
			}
		}

		/// <summary>
		/// A table change reported by any numbered selector reloads the table into all four
		/// selectors so that their lists stay the same.
		/// </summary>
		private void fncSelector_TableChanged(object sender) {
            fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
            fncSelector2.setTables(DoipTableManager.Instance.DoipTable);
            fncSelector3.setTables(DoipTableManager.Instance.DoipTable);
            fncsLightSensor.setTables(DoipTableManager.Instance.DoipTable);
        
		}

        /// <summary>
        /// Passes the table, the parent list and the selector's mFnc to
        /// FunctionSelectorButtonHandler.
        /// </summary>
        private void fncSelector_New_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
		{
			FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, FrmList, sender.GetTTFncSet().mFnc);
		}

		/// <summary>
		/// Passes the selector's mFnc, Load and mCentrale, so the handler can locate the chosen
		/// function on its central.
		/// </summary>
		private void fncSelector_Edit_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
		{
			TTFncSet fncInfo = sender.GetTTFncSet();

			FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, FrmList, fncInfo.mFnc, fncInfo.Load, fncInfo.mCentrale);
		}

		#endregion

		#region componentdesigner
		/// <summary>
		/// components holds toolTip1, so disposing it releases the tooltip together with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and applies their sizes and texts from this form's resources. The
		/// tooltip stays up for 15000 ms, appears after 500 ms and reappears after 100 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTwoFnc));
			this.grbName = new System.Windows.Forms.GroupBox();
			this.cmbIcon = new System.Windows.Forms.ComboBox();
			this.cmbRoom = new System.Windows.Forms.ComboBox();
			this.txbName = new System.Windows.Forms.TextBox();
			this.lblIcon = new System.Windows.Forms.Label();
			this.lblRoom = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.grbFunction1 = new System.Windows.Forms.GroupBox();
			this.tlpConditions = new System.Windows.Forms.TableLayoutPanel();
			this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.tlpLightSensor = new System.Windows.Forms.TableLayoutPanel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblLightLevel = new System.Windows.Forms.Label();
			this.fncsLightSensor = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.panel4 = new System.Windows.Forms.Panel();
			this.lblExtraCondition = new System.Windows.Forms.Label();
			this.grbFunction2 = new System.Windows.Forms.GroupBox();
			this.fncSelector2 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.grbOptions = new System.Windows.Forms.GroupBox();
			this.tlpOptions = new System.Windows.Forms.TableLayoutPanel();
			this.cmbSetting0 = new System.Windows.Forms.ComboBox();
			this.cmbSetting1 = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblOption0 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblOption1 = new System.Windows.Forms.Label();
			this.grbFunction3 = new System.Windows.Forms.GroupBox();
			this.fncSelector3 = new be.cyladex.nbtfile.usercontrols.FncSelector();
			this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grbName.SuspendLayout();
			this.grbFunction1.SuspendLayout();
			this.tlpConditions.SuspendLayout();
			this.tlpLightSensor.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.grbFunction2.SuspendLayout();
			this.grbOptions.SuspendLayout();
			this.tlpOptions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.grbFunction3.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grbName
			// 
			resources.ApplyResources(this.grbName, "grbName");
			this.grbName.Controls.Add(this.cmbIcon);
			this.grbName.Controls.Add(this.cmbRoom);
			this.grbName.Controls.Add(this.txbName);
			this.grbName.Controls.Add(this.lblIcon);
			this.grbName.Controls.Add(this.lblRoom);
			this.grbName.Controls.Add(this.lblName);
			this.grbName.Name = "grbName";
			this.grbName.TabStop = false;
			// 
			// cmbIcon
			// 
			this.cmbIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbIcon, "cmbIcon");
			this.cmbIcon.FormattingEnabled = true;
			this.cmbIcon.Name = "cmbIcon";
			// 
			// cmbRoom
			// 
			this.cmbRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbRoom, "cmbRoom");
			this.cmbRoom.FormattingEnabled = true;
			this.cmbRoom.Name = "cmbRoom";
			// 
			// txbName
			// 
			resources.ApplyResources(this.txbName, "txbName");
			this.txbName.Name = "txbName";
			this.txbName.Leave += new System.EventHandler(this.txbName_Leave);
			// 
			// lblIcon
			// 
			resources.ApplyResources(this.lblIcon, "lblIcon");
			this.lblIcon.Name = "lblIcon";
			// 
			// lblRoom
			// 
			resources.ApplyResources(this.lblRoom, "lblRoom");
			this.lblRoom.Name = "lblRoom";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// grbFunction1
			// 
			resources.ApplyResources(this.grbFunction1, "grbFunction1");
			this.grbFunction1.Controls.Add(this.tlpConditions);
			this.grbFunction1.Name = "grbFunction1";
			this.grbFunction1.TabStop = false;
			// 
			// tlpConditions
			// 
			resources.ApplyResources(this.tlpConditions, "tlpConditions");
			this.tlpConditions.Controls.Add(this.fncSelector1, 0, 1);
			this.tlpConditions.Controls.Add(this.tlpLightSensor, 0, 0);
			this.tlpConditions.Name = "tlpConditions";
			// 
			// fncSelector1
			// 
			this.fncSelector1.ColorVisible = false;
			this.fncSelector1.DelayVisible = false;
			this.fncSelector1.FadeEnabled = false;
			this.fncSelector1.LayOut = "SingleLine";
			this.fncSelector1.LevelVisible = true;
			resources.ApplyResources(this.fncSelector1, "fncSelector1");
			this.fncSelector1.Name = "fncSelector1";
			// 
			// tlpLightSensor
			// 
			resources.ApplyResources(this.tlpLightSensor, "tlpLightSensor");
			this.tlpLightSensor.Controls.Add(this.panel3, 0, 0);
			this.tlpLightSensor.Controls.Add(this.fncsLightSensor, 0, 1);
			this.tlpLightSensor.Controls.Add(this.panel4, 0, 2);
			this.tlpLightSensor.Name = "tlpLightSensor";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.lblLightLevel);
			this.panel3.Name = "panel3";
			// 
			// lblLightLevel
			// 
			resources.ApplyResources(this.lblLightLevel, "lblLightLevel");
			this.lblLightLevel.Name = "lblLightLevel";
			// 
			// fncsLightSensor
			// 
			resources.ApplyResources(this.fncsLightSensor, "fncsLightSensor");
			this.fncsLightSensor.ColorVisible = false;
			this.fncsLightSensor.DelayVisible = false;
			this.fncsLightSensor.FadeEnabled = false;
			this.fncsLightSensor.LayOut = "SensorLevel";
			this.fncsLightSensor.LevelVisible = true;
			this.fncsLightSensor.Name = "fncsLightSensor";
			// 
			// panel4
			// 
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Controls.Add(this.lblExtraCondition);
			this.panel4.Name = "panel4";
			// 
			// lblExtraCondition
			// 
			resources.ApplyResources(this.lblExtraCondition, "lblExtraCondition");
			this.lblExtraCondition.Name = "lblExtraCondition";
			// 
			// grbFunction2
			// 
			resources.ApplyResources(this.grbFunction2, "grbFunction2");
			this.grbFunction2.Controls.Add(this.fncSelector2);
			this.grbFunction2.Name = "grbFunction2";
			this.grbFunction2.TabStop = false;
			// 
			// fncSelector2
			// 
			this.fncSelector2.ColorVisible = false;
			this.fncSelector2.DelayVisible = false;
			this.fncSelector2.FadeEnabled = false;
			this.fncSelector2.LayOut = "SingleLine";
			this.fncSelector2.LevelVisible = true;
			resources.ApplyResources(this.fncSelector2, "fncSelector2");
			this.fncSelector2.Name = "fncSelector2";
			// 
			// grbOptions
			// 
			resources.ApplyResources(this.grbOptions, "grbOptions");
			this.grbOptions.Controls.Add(this.tlpOptions);
			this.grbOptions.Name = "grbOptions";
			this.grbOptions.TabStop = false;
			// 
			// tlpOptions
			// 
			resources.ApplyResources(this.tlpOptions, "tlpOptions");
			this.tlpOptions.Controls.Add(this.cmbSetting0, 1, 0);
			this.tlpOptions.Controls.Add(this.cmbSetting1, 1, 1);
			this.tlpOptions.Controls.Add(this.panel1, 0, 0);
			this.tlpOptions.Controls.Add(this.panel2, 0, 1);
			this.tlpOptions.Name = "tlpOptions";
			// 
			// cmbSetting0
			// 
			resources.ApplyResources(this.cmbSetting0, "cmbSetting0");
			this.cmbSetting0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSetting0.FormattingEnabled = true;
			this.cmbSetting0.Name = "cmbSetting0";
			this.cmbSetting0.SelectedIndexChanged += new System.EventHandler(this.cmbSetting0_SelectedIndexChanged);
			// 
			// cmbSetting1
			// 
			resources.ApplyResources(this.cmbSetting1, "cmbSetting1");
			this.cmbSetting1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSetting1.FormattingEnabled = true;
			this.cmbSetting1.Name = "cmbSetting1";
			this.cmbSetting1.SelectedIndexChanged += new System.EventHandler(this.cmbSetting1_SelectedIndexChanged);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.lblOption0);
			this.panel1.Name = "panel1";
			// 
			// lblOption0
			// 
			resources.ApplyResources(this.lblOption0, "lblOption0");
			this.lblOption0.Name = "lblOption0";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.lblOption1);
			this.panel2.Name = "panel2";
			// 
			// lblOption1
			// 
			resources.ApplyResources(this.lblOption1, "lblOption1");
			this.lblOption1.Name = "lblOption1";
			// 
			// grbFunction3
			// 
			resources.ApplyResources(this.grbFunction3, "grbFunction3");
			this.grbFunction3.Controls.Add(this.fncSelector3);
			this.grbFunction3.Name = "grbFunction3";
			this.grbFunction3.TabStop = false;
			// 
			// fncSelector3
			// 
			this.fncSelector3.ColorVisible = false;
			this.fncSelector3.DelayVisible = false;
			this.fncSelector3.FadeEnabled = false;
			this.fncSelector3.LayOut = "SingleLine";
			this.fncSelector3.LevelVisible = true;
			resources.ApplyResources(this.fncSelector3, "fncSelector3");
			this.fncSelector3.Name = "fncSelector3";
			// 
			// okCancelPanel1
			// 
			resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
			this.okCancelPanel1.CancelVisible = true;
			this.okCancelPanel1.Name = "okCancelPanel1";
			this.okCancelPanel1.OKButtonText = "OK";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.grbName, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.grbFunction1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.grbOptions, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.grbFunction2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.grbFunction3, 0, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 15000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			// 
			// FormTwoFnc
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.okCancelPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTwoFnc";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.grbName.ResumeLayout(false);
			this.grbName.PerformLayout();
			this.grbFunction1.ResumeLayout(false);
			this.grbFunction1.PerformLayout();
			this.tlpConditions.ResumeLayout(false);
			this.tlpConditions.PerformLayout();
			this.tlpLightSensor.ResumeLayout(false);
			this.tlpLightSensor.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.grbFunction2.ResumeLayout(false);
			this.grbOptions.ResumeLayout(false);
			this.grbOptions.PerformLayout();
			this.tlpOptions.ResumeLayout(false);
			this.tlpOptions.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.grbFunction3.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
