/*
 * Lists one family of configuration items of the current central unit in a sortable grid and opens
 * the dialogs that create, edit, copy or delete them. The constructor's type sets mIndex, FillList
 * puts that family's sub-lists into cmbList, and selecting a sub-list sets mKind and calls
 * FillDataGrid. FillDataGrid collects SortItem rows from DoipTableManager.Instance.DoipTable and
 * hands them to SortDataGrid, which adds and orders them with RowComparer under the shared
 * ClsGlb.sortorder. Selecting a row enables the buttons that item allows and starts a thread
 * running UpdateTestOnline, which asks the port for the item's live state. Replies arrive as
 * ExtReport events that UpdateGUI moves onto the UI thread to fill the test-online box, and
 * btnLevel_Click sends a chosen level back. The copy and delete handlers change the table, call
 * FrmMain.SetSaved(false) and refill the grid.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.constants;
using NBTTABLE;
using be.cyladex.belvevik;
using be.cyladex.belvevik.Classes;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.belvevik.forms
{

   /// <summary>
   /// The form is tied to one FormMain and its mCentrale. The lists filter on that central unit's
   /// number unless a FillDataGridRows caller asks for all units. The port it listens to is the one
   /// FrmMain.mConnector returns for that number.
   /// </summary>
   public class FormList:Form
   {
      /// <summary>
      /// SetTestOnlineOptions posted back to the UI thread.
      /// </summary>
      private delegate void UpdateTOHandler(bool visible, int fnc, int key);

      #region Variablelist
      #region GUI
      private                                               IContainer components;
      private                                               TTLineSeparatedComboBox cmbList;
      private                                               Button btnOK;
      private                                               GroupBox groupBox1;
      private                                               Button btnNew;
      private                                               Button btnEdit;
      private                                               Button btnDelete;
      private                                               DataGridView dtgList;
      private                                               DataGridViewTextBoxColumn Column1;
      private                                               DataGridViewTextBoxColumn Column2;
      private                                               DataGridViewTextBoxColumn Column3;
      private                                               DataGridViewTextBoxColumn Column4;
      private                                               GroupBox grbInterfaces;
      private Label lblType;
      private Button btnCopie;
      #endregion
      #region Doi groupbox
      private                                               GroupBox grbTestOnline;
      private                                               Button btnLevel;
      private                                               Label lblLevel;
      private                                               Label lblLevelVal;
      private                                               DomainUpDown dudLevel;
        #endregion
        #endregion
        #region Variables
        /// <summary>
        /// List family fixed by the constructor's type argument; the constructor's switch handles
        /// 101, 203, 204, 206 and 218. The button handlers and StartEdit branch on it to pick the
        /// table and the dialog.
        /// </summary>
        private                                       int mIndex;
        /// <summary>
        /// Code of the sub-list now shown, taken from the selected cmbList entry's Index.
        /// FillDataGrid switches on it, and GetOutputLd and GetListFnc read it to tell list code
        /// 210 from function code 6.
        /// </summary>
        private int mKind;
        /// <summary>
        /// Port whose ExtReport events feed the test-online box. It is null when the constructor
        /// could not get it; UpdateTestOnline and SetTestOnlineOptions then look it up again.
        /// </summary>
        private Tds_Port mPort;
        /// <summary>
        /// Row found during the constructor's fill whose item holds objectToSelect; FormList_Load
        /// selects it and then clears the field.
        /// </summary>
        private DataGridViewRow rowToSelect;
        /// <summary>
        /// Data object the caller wants preselected. SortDataGrid compares it by reference with
        /// SortItem.mDataObject, and only on its two-column path.
        /// </summary>
        private Object objectToSelect;
        #region Resource Managers
        /// <summary>
        /// Resource managers created in the constructor, all from the assembly of BelvevikNames.
        /// Rsm holds this form's titles, captions, headers and messages, RsmPS the function names
        /// shown in the combo, and RsmCatalog with RsmListValues the entries of the interface
        /// pickers.
        /// </summary>
        public                                             ResourceManager Rsm;
        public                                             ResourceManager RsmPS;
        public                                             ResourceManager RsmPro;
        public                                             ResourceManager RsmOutp;
        public                                             ResourceManager RsmCatalog;
        public                                             ResourceManager RsmInt;
        public ResourceManager RsmListValues;
        #endregion
        /// <summary>
        /// List code the live query works for, copied from cmbList in dtgList_SelectionChanged. It
        /// is -1 when no row is selected, which makes UpdateTestOnline hide the box.
        /// </summary>
        private                                            int mFnc;
        /// <summary>
        /// Index of the selected row's name cell as the grid stores it; for the input list that is
        /// the interface key times 16 plus the pin.
        /// </summary>
        private                                            int mLd;
        /// <summary>
        /// Output function code that logging was last switched on for through mPort.FunctionLog.
        /// The value -1 means none, and SetTestOnlineOptions keeps the box hidden while it is -1.
        /// </summary>
        private                                            int mLog=-1;
        public                                             FormMain FrmMain;
        #endregion
        #region Constructor
        /// <summary>
        /// objectToSelect must be set before FillList runs, because the fill triggered from here is
        /// where SortDataGrid records rowToSelect. The resource managers must exist before FillList
        /// too, since FillList and SetupDataGrid read Rsm and RsmPS.
        /// </summary>
        public FormList(FormMain parent,int type,Object selectObject)
        {
            objectToSelect = selectObject;
            InitializeComponent();
            RsmListValues = new ResourceManager("be.cyladex.resources.Resources.ListValues", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmCatalog = new ResourceManager("be.cyladex.resources.Resources.TdsCatalog", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmInt = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmOutp = new ResourceManager("be.cyladex.resources.Resources.OutputDefForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmPS = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            // Header clicks resort the grid through UpdateSortOrder; the double-click handler
            // wired next does nothing.
            dtgList.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dtgList_ColumnHeaderMouseClick);
            dtgList.ColumnHeaderMouseDoubleClick+=new DataGridViewCellMouseEventHandler(dtgList_ColumnHeaderMouseDoubleClick);
            FrmMain = parent;
            // The four grid columns are built here and not in InitializeComponent. Only Column1
            // gets a fixed name, "number"; SetupDataGrid renames the others for each layout. Fill
            // weights of 20/20/20/40 share the width when all four show.
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column1.Name = "number";
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.FillWeight = 20;
            this.Column2.FillWeight = 20;
            this.Column3.FillWeight = 20;
            this.Column4.FillWeight = 40;
            // Clearing first drops whatever columns the designer resources created. Indexes 0 to 3
            // are then exactly Column1 to Column4, which the Columns[1] and Columns[2] checks
            // elsewhere depend on.
            dtgList.Columns.Clear();
            
            dtgList.Columns.Add(Column1);
            dtgList.Columns.Add(Column2);
            dtgList.Columns.Add(Column3);
            dtgList.Columns.Add(Column4);
            // mIndex picks the title and the first sub-list, and the mapped mKind is the entry
            // FillList preselects. For example, type 204 starts on code 207 and type 206 starts on
            // code 8.
            this.mIndex = type;
            switch(this.mIndex)
            {
               case 101:           //Rooms
                  this.mKind = 101;
                  this.Text = this.Rsm.GetString("LIST_ROOMS");
                  break;
               case 203:           //Interfaces
                  this.mKind = 211;
                  this.Text = this.Rsm.GetString("LIST_INTERFACES");
                  break;
               case 204:           //Outputs
                  this.mKind = 207;
                  this.Text = this.Rsm.GetString("LIST_OUTPUTS");
                  break;
               case 206:           //Functions
                  this.mKind = 8;
                  this.Text = this.Rsm.GetString("LIST_FUNCTIONS");
                  break;
               case 218:           //IP-Cameras
                  this.mKind = 218;
                  this.Text = this.Rsm.GetString("LIST_IPCAMERAS");
                  break;
 
            }
            string ip=FrmMain.mCentrale.mIpAdres;
            string adrs;
            if (FrmMain.mCentrale.mUSBCom)
               adrs = FrmMain.mCentrale.mUSBAdres;
            // Any failure to reach the connection is swallowed. mPort then stays null, and the
            // test-online code looks it up again on the next selection.
            try
            {
                this.mPort=FrmMain.mConnector.GetConnectionForKey(FrmMain.mCentrale.mNr).TdsPort;
                if (this.mPort != null)
                {
                    // Subscribing here lets the replies to FunctionGet reach UpdateGUI;
                    // FormList_FormClosing removes the handler again.
                    this.mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
                }
            }
            catch (System.Exception)
            {
            }
            // FillList selects a combo entry, which raises cmbList_SelectedIndexChanged, so the
            // level box and the grid are filled before the form is shown.
            this.FillList();
        }

      /// <summary>
      /// Opens the list with nothing preselected.
      /// </summary>
      public FormList(FormMain parent, int type)
         : this(parent, type, null){}
        #endregion
        #region FillList
        /// <summary>
        /// Fills cmbList with the sub-lists of the mIndex family, each as a code and a caption,
        /// then selects the entry whose code equals mKind. That selection fires
        /// cmbList_SelectedIndexChanged, which does the actual filling of the grid.
        /// </summary>
        private void FillList()
        {
           this.cmbList.Items.Clear();
           switch (this.mIndex)
           {
              
                
              
              case 101:                                //Rooms
                  this.grbInterfaces.Text = this.Rsm.GetString("SELECT_ROOM");
                  this.lblType.Enabled = false;
                  // The rooms family has a single entry, so the combo is shown disabled and
                  // lblType is greyed.
                  this.cmbList.Items.Add(new CmbObject(101, this.Rsm.GetString("ROOMS")));
                  this.cmbList.BackColor = System.Drawing.Color.White;
                  this.cmbList.Enabled = false;
                  break;
              
              case 204:                                //Outputs
                  this.grbInterfaces.Text = this.Rsm.GetString("SELECT_OUTPUT");
                  this.cmbList.Items.Add(new CmbObject(207, this.Rsm.GetString("O_INTERFACES")));
                  this.cmbList.Items.Add(new CmbObject(208, this.Rsm.GetString("RELAY_LIST")));
                  this.cmbList.Items.Add(new CmbObject(209, this.Rsm.GetString("DIMMER_LIST")));
                  this.cmbList.Items.Add(new CmbObject(210, this.Rsm.GetString("MOTOR_LIST")));
                  this.cmbList.Items.Add(new CmbObject(219, this.Rsm.GetString("CEILINGFAN_LIST")));
                  this.cmbList.Items.Add(new CmbObject(222, this.Rsm.GetString("FAN_COIL_LIST")));
                  break;
              case 203:                                //Inputs
                  this.grbInterfaces.Text = this.Rsm.GetString("SELECT_INPUT");
                  this.cmbList.Items.Add(new CmbObject(211, this.Rsm.GetString("I_INTERFACES")));
                  this.cmbList.Items.Add(new CmbObject(214, this.Rsm.GetString("INPUT_LIST")));
                  this.cmbList.Items.Add(new CmbObject(213, this.Rsm.GetString("SENS_ZONE_LIST")));
                  this.cmbList.Items.Add(new CmbObject(212, this.Rsm.GetString("AUD_ZONE_LIST")));
                  break;
              case 206:                                //Functions
                  this.grbInterfaces.Text = this.Rsm.GetString("SELECT_FUNCTION");
                  // Function entries carry the function code itself (8, 9, 10 and so on), which
                  // FillDataGrid, btnNew_Click, btnCopie_Click and StartEdit switch on directly.
                  this.cmbList.AddItem(8, RsmPS.GetString("IDS_LMD"));
                  this.cmbList.AddItem(9, RsmPS.GetString("IDS_TLM"));
                  this.cmbList.AddItem(10, RsmPS.GetString("IDS_GMD"), true);
                  this.cmbList.AddItem(5, RsmPS.GetString("IDS_Timed"));
                  this.cmbList.AddItem(12, RsmPS.GetString("IDS_Motion"));
                  this.cmbList.AddItem(217, RsmPS.GetString("IDS_RGB"));
                  this.cmbList.AddItem(118, RsmPS.GetString("IDS_STEP"));
                  this.cmbList.AddItem(54, RsmPS.GetString("IDS_TpDisp"), true);
                  this.cmbList.AddItem(11, RsmPS.GetString("IDS_Trans"));
                  this.cmbList.AddItem(7, RsmPS.GetString("IDS_FanFnc"));
                  this.cmbList.AddItem(19, RsmPS.GetString("IDS_VENTILATION"));
                  this.cmbList.AddItem(22, RsmPS.GetString("IDS_FANCOIL"));
                  this.cmbList.AddItem(60, RsmPS.GetString("IDS_Cond"));
                  this.cmbList.AddItem(4, RsmPS.GetString("IDS_IfElseFnc"));
                  this.cmbList.AddItem(3, RsmPS.GetString("IDS_ProcesFnc"));
                  cmbList.AddItem(23, RsmPS.GetString("Calculation"), true);
                  this.cmbList.AddItem(6, RsmPS.GetString("IDS_Motor"));
                  this.cmbList.AddItem(15, RsmPS.GetString("IDS_Flag"));
                  break;
               case 218:       //IP-Cameras
                  this.grbInterfaces.Text = this.Rsm.GetString("SELECT_CAMERA");
                  this.cmbList.Items.Add(new CmbObject(218, RsmPS.GetString("CAMERA_OR_DOORPHONE")));
                  break;


            }
            // A match sets SelectedIndex and so raises SelectedIndexChanged. With no match the
            // index stays as Items.Clear left it and the grid is not filled.
            for (int i = 0; i < this.cmbList.Items.Count; i++)
            {
               if (((CmbObject)this.cmbList.Items[i]).Index == this.mKind)
                  this.cmbList.SelectedIndex = i;
            }
            // The functions family falls back to code 8 when mKind names none of its entries.
            if ((this.cmbList.SelectedIndex == -1) && (this.mIndex == 206))
            {
               this.mKind = 8;
               for (int i = 0; i < this.cmbList.Items.Count; i++)
               {
                  if (((CmbObject)this.cmbList.Items[i]).Index == this.mKind)
                     this.cmbList.SelectedIndex = i;
               }
            }
        }

      /// <summary>
      /// Rebuilds the grid for mKind. Each branch first calls SetupDataGrid for a two- or
      /// four-column layout, then builds SortItems from the matching table of
      /// DoipTableManager.Instance.DoipTable, and SortDataGrid adds and orders the rows. It is
      /// called from the combo handler, the copy and delete handlers, and FillDataGrid(int key).
      /// </summary>
      internal void FillDataGrid()
      {
          List<SortItem> sortlist = new List<SortItem>();
          CmbObject nameobj,iconobj,roomobj;
          string shortname="";
          // The rows are cleared first so that a refill after a copy or delete leaves no stale
          // rows.
          this.dtgList.Rows.Clear();
          CentralUnit central = FrmMain.mCentrale;
          bool showCentrale = false;
          // Short names carry the central unit's name only when the table holds more than one
          // central unit.
          if (DoipTableManager.Instance.DoipTable.centrales.Count > 1)
              showCentrale = true;
          switch (this.mKind)
          {
              
                
              
              case 211:                                              //I-Interfaces
                  SetupDataGrid(2);
                  // Interface rows use the interface key as the name-cell Index, so StartEdit,
                  // btnCopie_Click and btnDelete_Click can index iinterfaces with it directly.
                  SortedList<int, InputInterface> iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
                  for (int i = 0; i < iinterfaces.Count; i++)
                  {
                      // Only interfaces on the central unit the main form is working on are
                      // listed.
                      if (iinterfaces.Values[i].Address.CentralUnit == central.mNr)
                      {
                          shortname = iinterfaces.Values[i].Address.ToString(showCentrale) + " " + FrmMain.GlbVar.IntShort[iinterfaces.Values[i].GetKind()];
                          nameobj = new CmbObject(iinterfaces.Keys[i], iinterfaces.Values[i].Name);
                          sortlist.Add(new SortItem(shortname, nameobj));
                      }
                  }
                  break;
              case 214:                                              //Input List
                  SetupDataGrid(2);
                  SortedList<int, InputInterface> iinterfaces_2 = DoipTableManager.Instance.DoipTable.iinterfaces;
                  for (int i = 0; i < iinterfaces_2.Count; i++)
                  {
                      if (iinterfaces_2.Values[i].Address.CentralUnit == central.mNr)
                      {
                          // Button inputs are listed from a first button that depends on the
                          // interface. Listing starts at 0 when the list group contains 8 or Kind
                          // is 24, at 5 for Kind 16, and at 6 for Kind 6; other kinds add no rows
                          // here.
                          if (BelvevikClass.GetListGroup(iinterfaces_2.Values[i].GetKind()).Contains(8) || 
                              (int)iinterfaces_2.Values[i].Kind == 24)
                          {
                              //Interface with 8 buttons
                              AddButtonsAsDigInput(iinterfaces_2.Values[i], 0, sortlist, showCentrale, iinterfaces_2.Keys[i]);
                          }
                          else if ((int)iinterfaces_2.Values[i].Kind == 16)
                          {
                              //Start at 5
                              AddButtonsAsDigInput(iinterfaces_2.Values[i], 5, sortlist, showCentrale, iinterfaces_2.Keys[i]);
                          }
                          else if ((int)iinterfaces_2.Values[i].Kind == 6)
                          {
                              //Start at 6
                              AddButtonsAsDigInput(iinterfaces_2.Values[i], 6, sortlist, showCentrale, iinterfaces_2.Keys[i]);
                          }
                      }
                  }
                  break;
              case 212:                                              //Audio Zone List
                  SetupDataGrid(2);
                  sortlist = new List<SortItem>();
                  for (int i = 0; i < DoipTableManager.Instance.DoipTable.audiozones.Count; i++)
                  {
                      if (DoipTableManager.Instance.DoipTable.audiozones.Values[i].Centrale == FrmMain.mCentrale.mNr)
                      {
                          string name = "";
                          if (showCentrale)
                              name = CentralUnit.GetCentralUnitName((int)central.mNr) + " ";
                          name += DoipTableManager.Instance.DoipTable.audiozones.Values[i].Load;
                          // PadLeft(2, '0') pads the whole string. So load 7 becomes "07", while a
                          // name with a central-unit prefix is already longer than two characters
                          // and stays as it is.
                          name = name.PadLeft(2, '0');
                          sortlist.Add(new SortItem(FrmMain.GlbVar.FncShort[31] + " " + name,
                                           new CmbObject(DoipTableManager.Instance.DoipTable.audiozones.Keys[i],
                                                         DoipTableManager.Instance.DoipTable.audiozones.Values[i].Name)));
                      }
                  }
                  break;
              case 213:                                              //Sensor Zone List
                  SetupDataGrid(2);
                  sortlist = new List<SortItem>();
                  for (int i = 0; i < DoipTableManager.Instance.DoipTable.sensors.Count; i++)
                  {
                      if (DoipTableManager.Instance.DoipTable.sensors.Values[i].Centrale == FrmMain.mCentrale.mNr)
                      {
                          string name = "";
                          if (showCentrale)
                              name = CentralUnit.GetCentralUnitName((int)central.mNr) + " ";
                          // Only the low 12 bits of the sensor key are shown, so key 0x1005
                          // displays as "05". The full key stays in the CmbObject, and StartEdit
                          // matches it against the sensor keys.
                          name += DoipTableManager.Instance.DoipTable.sensors.Keys[i] & 0x0FFF;
                          name = name.PadLeft(2, '0');
                          sortlist.Add(new SortItem(FrmMain.GlbVar.FncShort[20] + " " + name,
                                           new CmbObject(DoipTableManager.Instance.DoipTable.sensors.Keys[i],
                                                         DoipTableManager.Instance.DoipTable.sensors.Values[i].Name)));
                      }
                  }
                  break;
                case 207:                                              //Outputs
                  SetupDataGrid(2);
                  SortedList<int, OutputInterface> mInterfaces = DoipTableManager.Instance.DoipTable.ointerfaces;
                  for (int i = 0; i < mInterfaces.Count; i++)
                  {
                      if (mInterfaces.Values[i].Address.CentralUnit == central.mNr)
                      {
                          shortname = mInterfaces.Values[i].Address.ToString(showCentrale) + " " + FrmMain.GlbVar.IntShort[mInterfaces.Values[i].GetKind()];
                          nameobj = new CmbObject(
                           mInterfaces.Keys[i], mInterfaces.Values[i].Name);
                          sortlist.Add(new SortItem(shortname, nameobj));
                      }
                  }
                  break;
              case 208:                                              //Relay List

                  SetupDataGrid(4);
                  SortedList<int, OutputInterface> OInterfaces = DoipTableManager.Instance.DoipTable.ointerfaces;
                  for (int i = 0; i < OInterfaces.Count; i++)
                  {
                      // Only output interfaces of the current central unit that own at least one
                      // relay are scanned.
                      if (OInterfaces.Values[i].mRelays.Count > 0 && OInterfaces.Values[i].Address.CentralUnit == central.mNr)
                      {
                          OutputInterface inter = OInterfaces.Values[i];
                          foreach (KeyValuePair<int, TTRelay> pair in inter.mRelays)
                          {
                              // Taken together, these three tests list only relays whose Option is
                              // false. For an option relay, the second test needs a non-special
                              // interface and the third test needs a special one, and both cannot
                              // hold at once.
                              if ((int)inter.Kind != 249 || !pair.Value.Option)
                              {
                                  if (!inter.IsSpecialRelayInterface() || !pair.Value.Option)
                                  {
                                      if (inter.IsSpecialRelayInterface() || !pair.Value.Option)
                                      {
                                          // Relays are numbered across the central unit as
                                          // mRelStart plus the relay's key. With mRelStart 16 and
                                          // key 3, the row reads "REL 19" and its name-cell Index
                                          // is 19, the number StartEdit passes to
                                          // GetBusaddrFromRelais.
                                          shortname = "REL ";
                                          if (showCentrale)
                                              shortname += CentralUnit.GetCentralUnitName((int)central.mNr) + " " + ((inter.mRelStart + pair.Key));
                                          else
                                              shortname += ((inter.mRelStart + pair.Key));

                                          // The room and icon cells hold CmbObjects, so
                                          // RowComparer can order icons by Index and rooms by
                                          // their text.
                                          roomobj = new CmbObject(pair.Value.Room, DoipTableManager.Instance.DoipTable.GetRoomName(pair.Value.Room));
                                          iconobj = new CmbObject(pair.Value.Icon, DoipTableManager.Instance.DoipTable.GetIconName(pair.Value.Icon));
                                          nameobj = new CmbObject(inter.mRelStart + pair.Key, pair.Value.Name);
                                          sortlist.Add(new SortItem(shortname, roomobj, iconobj, nameobj));
                                      }
                                  }
                              }
                          }
                      }
                  }
                  break;
              case 209:                                              //Dimmer List
                  SetupDataGrid(4);
                  SortedList<int, OutputInterface> OInterfaces2 = DoipTableManager.Instance.DoipTable.ointerfaces;
                  for (int i = 0; i < OInterfaces2.Count; i++)
                  {
                      if (OInterfaces2.Values[i].mDimmers.Count > 0 && OInterfaces2.Values[i].Address.CentralUnit == central.mNr)
                      {
                          OutputInterface inter = OInterfaces2.Values[i];
                          foreach (KeyValuePair<int, TTDimmer> pair in inter.mDimmers)
                          {
                              // Dimmers are numbered like relays, from mDimStart. StartEdit
                              // resolves the number back to an interface with
                              // GetBusaddrFromDimmer.
                              shortname = "DIM ";
                              if (showCentrale)
                                  shortname += CentralUnit.GetCentralUnitName((int)central.mNr) + " " + ((inter.mDimStart + pair.Key));
                              else
                                  shortname += ((inter.mDimStart + pair.Key));

                              roomobj = new CmbObject(pair.Value.Room, DoipTableManager.Instance.DoipTable.GetRoomName(pair.Value.Room));
                              iconobj = new CmbObject(pair.Value.Icon, DoipTableManager.Instance.DoipTable.GetIconName(pair.Value.Icon));
                              nameobj = new CmbObject(inter.mDimStart + pair.Key, pair.Value.Name);
                              sortlist.Add(new SortItem(shortname, roomobj, iconobj, nameobj));
                          }
                      }
                  }
                  break;
              case 210:                                              //Motor List

                  SetupDataGrid(4);
                  SortedList<int, OutputInterface> OInterfaces3 = DoipTableManager.Instance.DoipTable.ointerfaces;
                  for (int i = 0; i < OInterfaces3.Count; i++)
                  {
                      if (OInterfaces3.Values[i].mMotors.Count > 0 && OInterfaces3.Values[i].Address.CentralUnit == central.mNr)
                      {
                          OutputInterface inter = OInterfaces3.Values[i];
                          foreach (KeyValuePair<int, TTMotor> pair in inter.mMotors)
                          {
                              // Motors are numbered from mMotStart. For list 210, GetOutputLd
                              // passes that number unchanged to the port.
                              shortname = "MOT ";
                              if (showCentrale)
                                  shortname += CentralUnit.GetCentralUnitName((int)central.mNr) + " " + ((inter.mMotStart + pair.Key));
                              else
                                  shortname += ((inter.mMotStart + pair.Key));

                              roomobj = new CmbObject(pair.Value.Room, DoipTableManager.Instance.DoipTable.GetRoomName(pair.Value.Room));
                              iconobj = new CmbObject(pair.Value.Icon, DoipTableManager.Instance.DoipTable.GetIconName(pair.Value.Icon));
                              nameobj = new CmbObject(inter.mMotStart + pair.Key, pair.Value.Name);
                              sortlist.Add(new SortItem(shortname, roomobj, iconobj, nameobj));
                          }
                      }
                  }
                  break;
                case 219:
                  // Ceiling fans are listed with room and icon columns and fan coils with the name
                  // only; the helper sets the layout itself.
                  sortlist = FillMultiSpeedFanDataGrid(Functions.CEILINGFAN, true, showCentrale, central);
                  break;
                case 222:
                  sortlist = FillMultiSpeedFanDataGrid(Functions.FAN_COIL, false, showCentrale, central);
                  break;
              case 8:                                                //Local Moods
                   SetupDataGrid(4);
                  // Function tables go through FillDataGridRows, whose overload is chosen by the
                  // table's type. The four-column layout set here must match the four-value rows
                  // that SortDataGrid adds for these codes.
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.localmoods, FrmMain.GlbVar.FncShort[8], false);
                  break;
              case 217: //RGB Dimmers
                  SetupDataGrid(4);
                  // Passing true as the fourth argument lists entries of all central units instead
                  // of only the current one; RGB dimmers, ventilation, fan-coil functions and
                  // general moods do so.
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.rgbDimmers, FrmMain.GlbVar.FncShort[217], showCentrale, true);
                  break;
                
                case 12:                                               //Motion Detectors
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.motionDetectors, FrmMain.GlbVar.FncShort[12], false);
                  break;
                case 5:                                                //Timed Functions
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.timedfncs, FrmMain.GlbVar.FncShort[5], false);
                  break;
              case 218:                                                //IP-Cameras
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.videoDoorPhones, FrmMain.GlbVar.FncShort[218], false);
                  break;
                case 6:                                                //Motor Functions
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.motorfncs, FrmMain.GlbVar.FncShort[6], showCentrale);
                  break;
                case 7:                                                //Fan Functions
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.fanfncs, FrmMain.GlbVar.FncShort[7], false);
                  break;
               case 19:                                                // Ventilation functions
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.ventfncs, FrmMain.GlbVar.FncShort[19], showCentrale, true);
                  break;
               case 22:                                                // FanCoil functions
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.fanCoilFunctions, FrmMain.GlbVar.FncShort[22], showCentrale, true);
                  break;
              case 9:                                                //Timed Local Moods
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.timedlmoods, FrmMain.GlbVar.FncShort[9], false);
                  break;
              case 118:                                              //Step Functions
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.stepfuncties, FrmMain.GlbVar.FncShort[118], false);
                  break;
              case 10:                                               //General Moods
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.generalmoods, FrmMain.GlbVar.FncShort[10], false, true);
                  break;
              case 11:                                               //Transitional Functions
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.transfncs, FrmMain.GlbVar.FncShort[11], false);
                  break;
              case 54:                                               //Messages
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.messages, FrmMain.GlbVar.FncShort[54], false);
                  break;
              case 60:                                               //Conditions
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.conditions, FrmMain.GlbVar.FncShort[60], false);
                  break;
              case 3:                                                //Process Functions
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.procesfncs, FrmMain.GlbVar.FncShort[3], false);
                  break;
              case 23:                                               //Calculation
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.calculations, FrmMain.GlbVar.FncShort[23], false);
                  break;
              case 4:                                                //IfElse Statements
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.ifelsefncs, FrmMain.GlbVar.FncShort[4], false);
                  break;
              case 15:                                               //Flags
                  SetupDataGrid(4);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.flags, FrmMain.GlbVar.FncShort[15], false);
                  break;
              case 101:                                              //Rooms
                  SetupDataGrid(2);
                  sortlist = FillDataGridRows(DoipTableManager.Instance.DoipTable.rooms, FrmMain.GlbVar.FncShort[101], false);
                  // The first item produced from the rooms table is left out of the list, so it
                  // cannot be edited or deleted here.
                  sortlist.RemoveAt(0);
                  break;
                            
         }
         SortDataGrid(sortlist);
         // Edit is enabled only while there is a row to edit.
         if (dtgList.Rows.Count == 0)
         {
             this.btnEdit.Enabled = false;
         }
         else this.btnEdit.Enabled = true;
        }
        #region Comparer creator 
        /// <summary>
        /// Lists the fans whose function address equals functions, on the output interfaces of the
        /// given central unit. The number shown is the fan's own dictionary key, preceded by the
        /// function's short name. The layout is set for each fan added, so with no matching fan the
        /// grid keeps its previous columns.
        /// </summary>
        private List<SortItem> FillMultiSpeedFanDataGrid(Functions functions, bool showIconRoom, bool ShowCentrale, CentralUnit centralUnit)
        {
            List<SortItem> sortlist = new List<SortItem>();
            foreach (OutputInterface inter in DoipTableManager.Instance.DoipTable.ointerfaces.Values)
            {
                if (inter.mFans.Count >= 0 && inter.Address.CentralUnit == centralUnit.mNr)
                {
                    foreach (KeyValuePair<int, TTMultiSpeedFanBase> fanPair in inter.mFans)
                    {
                        // The scan of one interface's fans stops at the first fan of another
                        // function; fans after it on that interface are not looked at.
                        if (fanPair.Value.mAdres.mFnc != (int)functions)
                            break;
                        // Here there is no space between the short name and the key, and a fresh
                        // ShortNames is used in place of FrmMain.GlbVar.
                        string shortname = new ShortNames().FncShort[(int)functions];
                        if (ShowCentrale)
                        {
                            shortname += CentralUnit.GetCentralUnitName((int)centralUnit.mNr) + " " + fanPair.Key;
                        }
                        else
                        {
                            shortname += fanPair.Key;
                        }
                        CmbObject nameobj = new CmbObject(fanPair.Key, fanPair.Value.Name);
                        if (showIconRoom)
                        {
                            SetupDataGrid(4);
                            CmbObject roomobj = new CmbObject(fanPair.Value.Room, DoipTableManager.Instance.DoipTable.GetRoomName(fanPair.Value.Room));
                            CmbObject iconobj = new CmbObject(fanPair.Value.Icon, DoipTableManager.Instance.DoipTable.GetIconName(fanPair.Value.Icon));
                            sortlist.Add(new SortItem(shortname, roomobj, iconobj, nameobj));

                        }
                        else
                        {
                            SetupDataGrid(2);
                            sortlist.Add(new SortItem(shortname, nameobj));
                        }
                    }
                }
            }
            return sortlist;
        }

        /// <summary>
        /// Adds one row for each existing button of inputInterface, from startIndex up to
        /// mInpCount; missing buttons are skipped. The name-cell Index packs the interface key and
        /// the pin as key*16+i. For example, key 5 and pin 3 give 83, which StartEdit, GetOutputLd
        /// and RowComparer unpack with %16 and /16. The packing round-trips only while i stays
        /// below 16.
        /// </summary>
        private void AddButtonsAsDigInput(InputInterface inputInterface, int startIndex, List<SortItem> sortlist, bool showCentrale, int key)
        {
            for (int i = startIndex; i < inputInterface.mInpCount; i++)
            {
                TTButton btn = inputInterface.GetButtonForKey(i);
                 if (btn != null)
                {
                    string shortname="";
                    if (showCentrale)
                        shortname = CentralUnit.GetCentralUnitName((int)FrmMain.mCentrale.mNr) + " ";
                     // The displayed number is absolute: mInpStart plus the pin.
                     shortname +=  "INP " + ((inputInterface.mInpStart + i));
                    CmbObject nameobj = new CmbObject(key * 16 + i, btn.GetInfo((inputInterface.mInpStart + i)));
                    sortlist.Add(new SortItem(shortname, nameobj));
                }
            }
        }
        #endregion
        /// <summary>
        /// Refills the grid and selects the row whose name-cell Index equals key, scrolling it into
        /// view; the copy handler uses it to show the new item. If no row matches, every row is
        /// left unselected.
        /// </summary>
        internal void FillDataGrid(int key)
        {
            FillDataGrid();
            for(int i=0;i<dtgList.Rows.Count;i++)
            {
               dtgList.Rows[i].Selected=false;
               // Object.Equals compares the two boxed integers by value.
               if(Object.Equals(((CmbObject)dtgList.Rows[i].Cells["name"].Value).Index,key))
               {
                  dtgList.Rows[i].Selected=true;
                  // Rows past the tenth are scrolled so they sit five rows below the top;
                  // selecting row 20 makes row 15 the first one shown.
                  if(i>10)
                     dtgList.FirstDisplayedScrollingRowIndex=i-5;
                  else
                     dtgList.FirstDisplayedScrollingRowIndex=0;
                  return;
               }
            }
        }

      /// <summary>
      /// The row gets its values before it is added: Mono's Rows.Add(values) selects a first row
      /// before it sets them, and dtgList_SelectionChanged reads them.
      /// </summary>
      private int AddRow(object[] values)
      {
         DataGridViewRow row = new DataGridViewRow();
         row.CreateCells(dtgList, values);
         // The returned row index lets SortDataGrid find the row again for rowToSelect.
         return dtgList.Rows.Add(row);
      }

      /// <summary>
      /// Sorts the rows as the chosen column says. Mono's Sort drops the current cell, which Edit
      /// reads: it is set again.
      /// </summary>
      private void SortRows(int choice)
      {
         DataGridViewCell currentCell = dtgList.CurrentCell;
         // Columns[2].Visible tells the comparer whether room and icon cells exist, and choice
         // lets it decode input-list keys.
         dtgList.Sort(new RowComparer(dtgList.Columns[2].Visible, choice, FrmMain));
         dtgList.CurrentCell = currentCell;
      }

      /// <summary>
      /// Adds sortlist to the grid in the cell order the current layout expects, sorts the rows
      /// with RowComparer and marks the header of the sort column. It must run after SetupDataGrid,
      /// because both this method and the comparer rely on the column names and visibility that
      /// SetupDataGrid sets.
      /// </summary>
      private void SortDataGrid(List<SortItem> sortlist)
      {
         int choice=0;
         try
         {
             // With no selected entry, this property access throws and choice falls back to 0,
             // which takes the two-column path.
             choice = cmbList.SelectedItem.Index;
         }
         catch(System.Exception)
         {
             choice = 0;
         }
         switch(choice)
         {
            // These are the codes whose FillDataGrid branch sets the four-column layout, so their
            // SortItems carry a room and an icon.
            case 5:
            case 6:
            case 8:
            case 9:
            case 10:
            case 15:
            case 19:
            case 118:
            case 208:
            case 209:
            case 210:
            case 217:
            case 219:
               // Under icon order, SetupDataGrid names the second column "icon", so the icon and
               // room values swap places in the row.
               if (ClsGlb.sortorder == 2)          //Icon
               {
                   foreach (SortItem sortItem in sortlist)
                   {
                       AddRow(new object[] { sortItem.ShortName, sortItem.mIcon, sortItem.mRoom, sortItem.mName});
                   }
               }
               else
               {
                   foreach (SortItem sortItem in sortlist)
                   {
                       AddRow(new object[] { sortItem.ShortName, sortItem.mRoom, sortItem.mIcon, sortItem.mName});
                   }
               }
               break;
            default:
               foreach (SortItem sortItem in sortlist)
               {
                   // Only this path records rowToSelect, and only for items that carry a data
                   // object. In the shown code, only the ObjectList overload of FillDataGridRows
                   // sets one.
                   int ro=AddRow( new object[]{ sortItem.ShortName,sortItem.mName} );
                   if(ro>-1 && sortItem.mDataObject != null && sortItem.mDataObject==objectToSelect)
                       rowToSelect=dtgList.Rows[ro];
               }
               break;
        }
        dtgList.ScrollBars=ScrollBars.None;
        dtgList.ScrollBars=ScrollBars.Vertical;
        // The glyph goes on the "number" column unless the sort order picks the name column, or
        // picks room or icon while those columns show.
        int sortIndex=sortIndex=dtgList.Columns.IndexOf(dtgList.Columns["number"]);
        switch(ClsGlb.sortorder)
        {
            case 1:
                if (dtgList.Columns[2].Visible)
                    sortIndex = dtgList.Columns.IndexOf(dtgList.Columns["room"]);
                break;
            case 2:
                if (dtgList.Columns[2].Visible)
                    sortIndex = dtgList.Columns.IndexOf(dtgList.Columns["icon"]);
                break;
            case 3:
                sortIndex = dtgList.Columns.IndexOf(dtgList.Columns["name"]);
                break;
        }
        SortRows(choice);
        //Set SortGlyph
        for(int i=0;i<dtgList.Columns.Count;i++)
        {
            // The Descending glyph only marks the sorted column; FormList_KeyDown finds the
            // current sort column by looking for it.
            if(i==sortIndex)
                dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            else
                dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
        }
      }
        #endregion
        #region GUI Events
        #region ComboBox and DependentBoxes

        /// <summary>
        /// Values for one grid row: ShortName for the number column and CmbObjects for room, icon
        /// and name. Two-column items leave mRoom and mIcon null, so GetRoom and GetIcon only suit
        /// four-column items.
        /// </summary>
        private class SortItem
        {
            public CmbObject mRoom;
            public CmbObject mIcon;
            public CmbObject mName;
            public string ShortName;
            /// <summary>
            /// Set only by the ObjectList overload of FillDataGridRows; SortDataGrid compares it
            /// with objectToSelect by reference.
            /// </summary>
            public TTObject mDataObject;

            public SortItem(string shname, CmbObject room, CmbObject icon, CmbObject name)
            {
                ShortName = shname;
                mRoom = room;
                mIcon = icon;
                mName = name;
            }

            public SortItem(string shname, CmbObject name)
            {
                ShortName = shname;
                mRoom = null;
                mIcon = null;
                mName = name;
            }

            public int GetRoom()
            {
            return mRoom.Index;
            }

            public int GetIcon()
            {
            return mIcon.Index;
            }

            public int GetName()
            {
            return mName.Index;
            }
        }

      /// <summary>
      /// Runs whenever cmbList's selection changes, including the programmatic selection in
      /// FillList. It records the new code in mKind and hides the test-online box. For interface
      /// and sub-list codes it sets the group caption, while function codes keep the caption
      /// FillList set. Then it refills the level choices and the grid.
      /// </summary>
      private void cmbList_SelectedIndexChanged(object sender, EventArgs e)
      {
         mKind = this.cmbList.SelectedItem.Index;
         // The box is hidden before the refill, because the previous selection's live state no
         // longer applies.
         this.SetTestOnlineOptions(false, 0, 0);
         switch (this.mKind)
         {
            case 207:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_OINT");
               break;
            case 208:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_RELAYS_LIST");
               break;
            case 209:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_DIM_LIST");
               break;
            case 210:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_MOT_LIST");
               break;
            case 211:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_IINT_LIST");
               break;
            case 214:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_INP_LIST"); 
               break;
            case 213:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_SENS_LIST");
               break;
            case 212:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_AUD_LIST");
               break;
            case 218:       //IP-Cameras
               this.grbInterfaces.Text = Rsm.GetString("SELECT_CAMERA");
               break;
            case 219:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_CEILINGFAN_LIST");
               break;
            case 222:
               this.grbInterfaces.Text = Rsm.GetString("SELECT_FAN_COIL_LIST");
               break;
         }
         // FilldudLevel reads cmbList as well, so the level box and the grid follow the same code.
         FilldudLevel();
         FillDataGrid();
         // Delete stays off for an empty list; when there are rows, dtgList_SelectionChanged sets
         // its state.
         if (dtgList.Rows.Count == 0)
         {
             this.btnDelete.Enabled = false;  //No interfaces, disable button
         }
      }
        #endregion
        #region DataGrid

      /// <summary>
      /// Ignores clicks on the header row (RowIndex below 0) and edits SelectedRows[0], not
      /// e.RowIndex; btnEdit_Click and the Enter key use the same path.
      /// </summary>
      private void dtgList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
      {
            if (e.RowIndex < 0) return;
            int index = this.dtgList.SelectedRows[0].Index;
            this.StartEdit(index);
      }

      /// <summary>
      /// Stores the selection for the live query, starts a thread running UpdateTestOnline, and
      /// sets Delete and Copy by family and item kind. Without a selected row, mFnc becomes -1, and
      /// reading the second selected cell throws ArgumentOutOfRangeException, which the catch turns
      /// into two disabled buttons.
      /// </summary>
      private void dtgList_SelectionChanged(object sender, EventArgs e)
      {
            mFnc = this.cmbList.SelectedItem.Index;
          if (dtgList.SelectedRows.Count > 0)
              mLd = ((CmbObject)this.dtgList.SelectedRows[0].Cells["name"].Value).Index;
          else
              mFnc = -1;
         this.grbTestOnline.Visible = false;
         // The port calls in UpdateTestOnline run on this new thread, not on the UI thread. Their
         // results return through SetTestOnlineOptions and UpdateGUI, which post to the UI thread.
         Thread thread = new Thread(new ThreadStart(UpdateTestOnline));
         try
         {
             thread.Name = "Update test online thread";
         }
         catch (System.Exception)
         {
         }
         thread.Start();
         try
         {
            // With full-row selection this reads the second selected cell, which is the name cell
            // in the two-column layout that the interface lists use. The function family uses mLd
            // instead.
            int index = ((CmbObject)this.dtgList.SelectedCells[1].Value).Index;
            switch (this.mIndex)
            {
               case 203:
                  if (this.cmbList.SelectedItem.Index == 211)
                  {
                      // Delete and Copy follow the interface's kind: the first group of kinds
                      // allows neither, the second group only Delete, and any other kind both.
                      int kind = DoipTableManager.Instance.DoipTable.iinterfaces[index].GetKind();
                      switch (kind)
                      {
                          case 1:
                          case 17:
                          case 18:
                          case 19:
                          case 20:
                          case 21:
                          case 55:
                          case 56:
                          case 57:
                          case 58:
                              this.btnDelete.Enabled = false;
                              this.btnCopie.Enabled = false;
                              break;
                          case 11:
                          case 12:
                          case 14:
                          case 15:
                          case 22:
                          case 23:
                          case 27:
                          case 28:
                          case 31:
                          case 36:
                          case 37:
                          case 39:
                          case 40:
                          case 41:
                          case 42:
                          case 44:
                          case 45:
                          case 46:
                          case 49:
                          case 59:
                          case 60:
                          case 240:
                          case 241:
                          case 246:
                          case 247:
                              this.btnDelete.Enabled = true;
                              this.btnCopie.Enabled = false;
                              break;
                          default:
                              this.btnDelete.Enabled = true;
                              this.btnCopie.Enabled = true;
                              break;
                      }
                  }
                  else
                  {
                      // Sub-lists other than the interface list, such as the input, sensor and
                      // audio-zone lists, allow neither Delete nor Copy.
                      this.btnDelete.Enabled = false;
                      this.btnCopie.Enabled = false;
                  }
                  break;
                case 204:
                  if (this.cmbList.SelectedItem.Index == 207)
                  {
                      // Output interfaces can be deleted unless their kind is in the listed group;
                      // Copy is switched off in both branches here.
                      int kind = DoipTableManager.Instance.DoipTable.ointerfaces[index].GetKind();
                      switch (kind)
                      {
                          case 101:
                          case 102:
                          case 103:
                          case 104:
                          case 105:
                          case 106:
                          case 252:
                              this.btnDelete.Enabled = false;
                              this.btnCopie.Enabled = false;
                              break;
                          default:
                              this.btnDelete.Enabled = true;
                              this.btnCopie.Enabled = false;
                              break;
                      }
                  }
                  else
                  {
                      this.btnDelete.Enabled = false;
                      this.btnCopie.Enabled = false;
                  }
                  break;
              case 101:         //Rooms
                  this.btnDelete.Enabled = true;
                  this.btnCopie.Enabled = false;
                  break;
              case 218:         //IpCameradoorphone
                  this.btnDelete.Enabled = true;
                  this.btnCopie.Enabled = true;
                  break;
              case 206:
                  // For functions, both buttons depend on the item. A motion detector allows them
                  // only while it is tied to no existing input interface, and a ceiling fan or fan
                  // coil only while no output interface owns it. Any other function allows both.
                  Functions fnc = (Functions)this.cmbList.SelectedItem.Index;
                  switch (fnc)
                  {
                      case Functions.MOTION_DETECTOR:
                          bool detectorDeletable = false;
                          TTMotionDetector detector = (TTMotionDetector)DoipTableManager.Instance.DoipTable.TryGetDevice(0, 12, mLd);
                          if (detector.InterfaceAddress == null || DoipTableManager.Instance.DoipTable.GetInputInterface(detector.InterfaceAddress) == null)
                              detectorDeletable = true;
                          this.btnDelete.Enabled = detectorDeletable;
                          this.btnCopie.Enabled = detectorDeletable;
                          break;
                      case Functions.FAN_COIL:
                      case Functions.CEILINGFAN:
                          CentralUnit central = FrmMain.mCentrale;
                          bool canDelete = true;
                          if (DoipTableManager.Instance.DoipTable.GetInterfaceFromMultiSpeedFan(mLd, fnc) != null)
                              canDelete = false;
                          this.btnDelete.Enabled = canDelete;
                          this.btnCopie.Enabled = canDelete;
                          break;
                      default:
                          this.btnDelete.Enabled = true;
                          this.btnCopie.Enabled = true;
                          break;
                  }
                  break;
              default:
                  this.btnDelete.Enabled = false;
                  this.btnCopie.Enabled = false;
                  break;
            }
         }
         catch (System.ArgumentOutOfRangeException)
         {
            this.btnDelete.Enabled = false;
            this.btnCopie.Enabled = false;
         }
      }

      /// <summary>
      /// Enter edits the selected row, like a double click.
      /// </summary>
      private void dtgList_KeyDown(object sender, KeyEventArgs e)
      {
         if(e.KeyCode==Keys.Enter)
         {
            int index=this.dtgList.SelectedRows[0].Index;
            this.StartEdit(index);
         }
      }

      /// <summary>
      /// Wired in the constructor, but it does nothing.
      /// </summary>
      private void dtgList_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
      {
      }

        void dtgList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UpdateSortOrder(e.ColumnIndex);
        }

        /// <summary>
        /// Maps the clicked column's name to ClsGlb.sortorder (room 1, icon 2, name 3, anything
        /// else 0), resorts the rows and moves the glyph to that column. Because sortorder is
        /// shared, the next SetupDataGrid and SortDataGrid use the same order.
        /// </summary>
        private void UpdateSortOrder(int columnIndex)
        {
            string column = dtgList.Columns[columnIndex].Name;
            switch (column)
            {
                case "name":
                    ClsGlb.sortorder = 3;
                    break;
                case "icon":
                    ClsGlb.sortorder = 2;
                    break;
                case "room":
                    ClsGlb.sortorder = 1;
                    break;
                default:
                    ClsGlb.sortorder = 0;
                    break;
            }
            // Without a selected entry, choice stays 0 and the comparer decodes no keys.
            int choice = 0;
            try
            {
                choice = cmbList.SelectedItem.Index;
            }
            catch (Exception)
            {
            }
            // Both lines write the same text to the console, before and after the sort.
            Console.WriteLine("SortStart " + DateTime.Now.ToShortTimeString());
            SortRows(choice);
            Console.WriteLine("SortStart " + DateTime.Now.ToShortTimeString());
            //Set SortGlyph
            for (int i = 0; i < dtgList.Columns.Count; i++)
            {
                if (i == columnIndex)
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                else
                    dtgList.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }

      /// <summary>
      /// KeyPreview lets these keys reach the form before the grid does. Alt+S moves the sort to
      /// the next visible column, and Delete runs btnDelete_Click only while Delete is enabled.
      /// </summary>
      private void FormList_KeyDown(object sender, KeyEventArgs e)
      {
         if(e.KeyCode==Keys.S && e.Alt==true)
         {
            int newIndexToSort;
            // Finds the column that carries the Descending glyph, which marks the current sort
            // column; if none has it, the loop ends at Count.
            for (newIndexToSort = 0; newIndexToSort < dtgList.Columns.Count; newIndexToSort++)
            {
                if (dtgList.Columns[newIndexToSort].HeaderCell.SortGlyphDirection == SortOrder.Descending)
                    break;
            }
            newIndexToSort++;
            // Going past the end or onto a hidden column wraps back to column 0. For example, in
            // the two-column layout the column after column 1 is the hidden Column3, so the sort
            // returns to the number column.
            if (newIndexToSort >= dtgList.Columns.Count || dtgList.Columns[newIndexToSort].Visible == false)
            {
                newIndexToSort = 0;
            }
            UpdateSortOrder(newIndexToSort);
            e.Handled=true;
            return;
         }
         if (e.KeyCode == Keys.Delete)
         {
             if (btnDelete.Enabled)
             {
                 btnDelete_Click(null, null);
             }
         }
      }
      #endregion
        #region Buttons

      /// <summary>
      /// Opens the creation dialog for the family and, in the functions family, for the selected
      /// function code. The dialogs get -1 where StartEdit passes an existing key. Interface
      /// families first ask for a bus address through ShowFormSelectInterface and stop when it
      /// returns -1.
      /// </summary>
      private void btnNew_Click(object sender, EventArgs e)
      {
         CentralUnit central = FrmMain.mCentrale;
         int busaddress;
         switch (this.mIndex)
         {
            case 203:
               // The picker is given the input catalog groups built by GetIInterfaceListGroup.
               busaddress = FrmMain.ShowFormSelectInterface(this.GetIInterfaceListGroup(), 631, false, this.Rsm.GetString("msbText1"));
               if (busaddress == -1)
                  break;
               try
               {
                   // A CancelInterfaceCreationException from the dialog just ends the action,
                   // without a message.
                   FormInputDef FrmIntDef2 = new FormInputDef(busaddress, -1, this, central);
                   FrmIntDef2.ShowDialog();
               }
               catch (CancelInterfaceCreationException)
               {
               }
               break;
           case 204:
               busaddress = FrmMain.ShowFormSelectInterface(this.GetOInterfaceListGroup(), 631, true, this.Rsm.GetString("msbText2"));
               if (busaddress == -1)
                  break;
               FormOutputDef FrmOutpDef = new FormOutputDef(busaddress, -1, this, central);
               FrmOutpDef.ShowDialog();
               break;
           case 206:
               int fnc = this.cmbList.SelectedItem.Index;
               try
               {
                   // Function codes not listed here open nothing; an exception from one of these
                   // dialogs is shown in a message box.
                   switch (fnc)
                   {
                       case 8:          //Local Moods
                       case 9:          //Timed Local Moods
                       case 118:        //Step Functions
                           FormLMD flmd = new FormLMD(-1, this, fnc);
                           flmd.ShowDialog();
                           break;
                       case 217:        //RGB Dimmers
                           FormRGB rgb = new FormRGB(-1, this);
                           rgb.ShowDialog();
                           break;
                       case 6:          //Motor Functions
                           FormMotors fm = new FormMotors(-1, this);
                           fm.ShowDialog();
                           break;
                       case 23:         //Calculation
                           FormCalculation cal = new FormCalculation(-1, this);
                           cal.ShowDialog();
                           break;
                       case 3:          //Process Functions
                       case 4:          //IfElse Statements
                       case 5:          //Timed Functions
                       case 7:          //Fan Functions
                       case 11:         //Transitional Functions
                       case 12:         //Motion Detectors
                           FormTwoFnc fto = new FormTwoFnc(-1, this, fnc);
                           fto.ShowDialog();
                           break;
                       case 15:         //Flags
                           FormFlag ff = new FormFlag(-1, this);
                           ff.ShowDialog();
                           break;
                       case 54:         //Messages
                           FormMessage fm2 = new FormMessage(-1, this);
                           fm2.ShowDialog();
                           break;
                       case 10:         //General Moods
                           FormGMD fgmd = new FormGMD(-1, this);
                           fgmd.ShowDialog();
                           break;
                       case 60:         //Conditions
                           FormCondition fc = new FormCondition(-1, this);
                           fc.ShowDialog();
                           break;
                       case 19:         //Ventilation functions
                           FormVentilation fv = new FormVentilation(-1, this);
                           fv.ShowDialog();
                           break;
                   }
               }
               catch (Exception ex)
               {
                   MessageBox.Show(ex.Message, "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
               break;
           case 218:    //IP-Cameras
               try
               {
                    FormIPCamera frmIPCamera = new FormIPCamera(this, -1);
                    frmIPCamera.ShowDialog();
               }
               catch (Exception exp)
               {
                   TTMessageBox.Show(exp.Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
               break;
           case 101:        //Rooms
               try
               {
                   FormRoom FrmRoom = new FormRoom(this, FrmMain.GlbVar, Rsm, RsmPS, -1);
                   FrmRoom.ShowDialog();
               }
               catch (Exception exce)
               {
                   MessageBox.Show(exce.Message, "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
               break;
           case 205:
               break;
         }

      }

      /// <summary>
      /// Builds the output-interface catalog for the picker as groups of pairs of kind code and
      /// label, where the label is a catalog code plus its RsmCatalog text. The discontinued group
      /// is created with false as its first argument, and the other groups with true.
      /// </summary>
      private List<InterfaceGroup> GetOInterfaceListGroup()
      {
         List<InterfaceGroup> output = new  List<InterfaceGroup>();
         InterfaceGroup relay = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_Relay"));
         relay.AddData(152, "TDS13510: " + RsmCatalog.GetString("TDS13510"));
         relay.AddData(154, "TDS13512: " + RsmCatalog.GetString("TDS13512"));
         output.Add(relay);

         InterfaceGroup dimmer = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_Dimmer"));
         // The kind 252 entry is offered only when the table allows another such interface on the
         // current central unit.
         if(DoipTableManager.Instance.DoipTable.AddDirectDimmerInterfacePossible(FrmMain.mCentrale))
            dimmer.AddData(252, RsmCatalog.GetString("MICROS_D"));
         dimmer.AddData(204, "TDS13609: " + RsmCatalog.GetString("TDS13609"));
         dimmer.AddData(250, "TDS13610: " + RsmCatalog.GetString("TDS13610"));
         dimmer.AddData(242, "TDS13620: " + RsmCatalog.GetString("TDS13620"));
         dimmer.AddData(157, "TDS13632: " + RsmCatalog.GetString("TDS13632"));
         dimmer.AddData(155, "TDS13634: " + RsmCatalog.GetString("TDS13634"));
         dimmer.AddData(158, "TDS13642: " + RsmCatalog.GetString("TDS13642"));
         dimmer.AddData(156, "TDS13644: " + RsmCatalog.GetString("TDS13644"));
         output.Add(dimmer);

         InterfaceGroup motor = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_Motor"));
         motor.AddData(202, "TDS13525: " + RsmCatalog.GetString("TDS13525"));
         motor.AddData(206, "TDS13526: " + RsmCatalog.GetString("TDS13526"));
         output.Add(motor);

         InterfaceGroup fan = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_Fan"));
         fan.AddData(203, "TDS13522: " + RsmCatalog.GetString("TDS13522"));
         fan.AddData(205, "TDS13530: " + RsmCatalog.GetString("TDS13530"));
         output.Add(fan);

         InterfaceGroup outp_dsc = new InterfaceGroup(false, RsmListValues.GetString("List_InterfaceCategory_DiscontinuedOutput"));
         outp_dsc.AddData(151, "TDS13500: " + RsmCatalog.GetString("TDS13500"));
         outp_dsc.AddData(248, "TDS13501: " + RsmCatalog.GetString("TDS13501"));
         outp_dsc.AddData(243, "TDS13502: " + RsmCatalog.GetString("TDS13502"));
         outp_dsc.AddData(201, "TDS13524: " + RsmCatalog.GetString("TDS13524"));
         outp_dsc.AddData(253, "TDS13603: " + RsmCatalog.GetString("TDS13603"));
         outp_dsc.AddData(251, "TDS13608: " + RsmCatalog.GetString("TDS13608"));
         output.Add(outp_dsc);
         return output;
      }

      /// <summary>
      /// Builds the input-interface catalog in the same form as GetOInterfaceListGroup. The
      /// discontinued group again gets false, and one more group comes from
      /// BelvevikClass.GetAVInterfaceGroup.
      /// </summary>
      private List<InterfaceGroup> GetIInterfaceListGroup()
      {
         List<InterfaceGroup> output = new List<InterfaceGroup>();
         InterfaceGroup tp = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_TouchPanels"));
         tp.AddData(38, "TDS12001: " + RsmCatalog.GetString("TDS12001"));
         tp.AddData(43, "TDS12015: " + RsmCatalog.GetString("TDS12015"));
         tp.AddData(61, "TDS12019: " + RsmCatalog.GetString("TDS12019"));
         tp.AddData(50, "TDS12020: " + RsmCatalog.GetString("TDS12020"));
         tp.AddData(47, "TDS12021: " + RsmCatalog.GetString("TDS12021"));
         tp.AddData(48, "TDS12022: " + RsmCatalog.GetString("TDS12022"));
         tp.AddData(53, "TDS12024: " + RsmCatalog.GetString("TDS12024"));
         tp.AddData(52, "TDS12025: " + RsmCatalog.GetString("TDS12025"));
         tp.AddData(54, "TDS12026: " + RsmCatalog.GetString("TDS12026"));
         tp.AddData(62, "TDS12032: " + RsmCatalog.GetString("TDS12032"));
         tp.AddData(51, "TDS12064: " + RsmCatalog.GetString("TDS12064"));
         output.Add(tp);

         InterfaceGroup inp = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_DigitalInput"));
         inp.AddData(30, "TDS12116: " + RsmCatalog.GetString("TDS12116"));
         inp.AddData(63, "TDS12117: " + RsmCatalog.GetString("TDS12117"));
         inp.AddData(244, "TDS12124: " + RsmCatalog.GetString("TDS12124"));
         inp.AddData(245, "TDS12125: " + RsmCatalog.GetString("TDS12125"));
         output.Add(inp);

         InterfaceGroup aip = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_AnalogInput"));
         aip.AddData(247, "TDS12309: " + RsmCatalog.GetString("TDS12309"));
         aip.AddData(246, "TDS12310: " + RsmCatalog.GetString("TDS12310"));
         aip.AddData(241, "TDS14061: " + RsmCatalog.GetString("TDS14061"));
         aip.AddData(59, "TDS14065: " + RsmCatalog.GetString("TDS14065HVAC"));
         aip.AddData(45, "TDS15200: " + RsmCatalog.GetString("TDS15200"));
         aip.AddData(49, "TDS15200: " + RsmCatalog.GetString("TDS15200Mitsubishi"));
         output.Add(aip);

        output.Add(BelvevikClass.GetAVInterfaceGroup(RsmListValues, RsmCatalog));

        InterfaceGroup security = new InterfaceGroup(true, RsmListValues.GetString("List_InterfaceCategory_Security"));
        security.AddData(35, "TDS12142: " + RsmCatalog.GetString("TDS12142"));
        security.AddData(24, "TDS14020: " + RsmCatalog.GetString("TDS14020"));
        output.Add(security);

        InterfaceGroup inp_dsc = new InterfaceGroup(false, RsmListValues.GetString("List_InterfaceCategory_DiscontinuedInput"));
        inp_dsc.AddData(16, "TDS12005: " + RsmCatalog.GetString("TDS12005"));
        inp_dsc.AddData(6, "TDS12006: " + RsmCatalog.GetString("TDS12006"));
        inp_dsc.AddData(8, "TDS12008: " + RsmCatalog.GetString("TDS12008"));
        inp_dsc.AddData(5, "TDS12016: " + RsmCatalog.GetString("TDS12016"));
        inp_dsc.AddData(26, "TDS12017: " + RsmCatalog.GetString("TDS12017"));
        inp_dsc.AddData(32, "TDS12061: " + RsmCatalog.GetString("TDS12061"));
        inp_dsc.AddData(29, "TDS12110: " + RsmCatalog.GetString("TDS12110"));
        inp_dsc.AddData(9, "TDS12118: " + RsmCatalog.GetString("TDS12118"));
        inp_dsc.AddData(34, "TDS12127: " + RsmCatalog.GetString("TDS12127"));
        inp_dsc.AddData(10, "TDS12128: " + RsmCatalog.GetString("TDS12128"));
        inp_dsc.AddData(25, "TDS12140: " + RsmCatalog.GetString("TDS12140"));
        inp_dsc.AddData(12, "TDS12304: " + RsmCatalog.GetString("TDS12304"));
        inp_dsc.AddData(11, "TDS12308: " + RsmCatalog.GetString("TDS12308"));
        inp_dsc.AddData(13, "TDS14000: " + RsmCatalog.GetString("TDS14000"));
        inp_dsc.AddData(14, "TDS14010: " + RsmCatalog.GetString("TDS14010"));
        inp_dsc.AddData(22, "TDS14030: " + RsmCatalog.GetString("TDS14030A"));
        inp_dsc.AddData(27, "TDS14035: " + RsmCatalog.GetString("TDS14035A"));
        inp_dsc.AddData(40, "TDS14036: " + RsmCatalog.GetString("TDS14036A"));
        inp_dsc.AddData(15, "TDS14040: " + RsmCatalog.GetString("TDS14040"));
        inp_dsc.AddData(36, "TDS14041: " + RsmCatalog.GetString("TDS14041"));
        inp_dsc.AddData(37, "TDS14045: " + RsmCatalog.GetString("TDS14045"));
        inp_dsc.AddData(33, "TDS14050: " + RsmCatalog.GetString("TDS14050"));
        inp_dsc.AddData(42, "TDS14060: " + RsmCatalog.GetString("TDS14060"));
        output.Add(inp_dsc);
         return output;
      }

      /// <summary>
      /// Reuses the double-click path with CurrentRow's index. CurrentRow must therefore be set,
      /// which is why SortRows restores CurrentCell after sorting.
      /// </summary>
      private void btnEdit_Click(object sender, EventArgs e)
      {
         this.dtgList_CellDoubleClick(sender, new DataGridViewCellEventArgs(0, this.dtgList.CurrentRow.Index));
      }

      /// <summary>
      /// Copies the selected item to a new key or bus address, adds the copy to its table and
      /// refills the grid with the copy selected. Interfaces that span several consecutive
      /// addresses are copied as a whole group, and only when every target address is free.
      /// </summary>
      private void btnCopie_Click(object sender, EventArgs e)
      {
         // Layout is suspended while the table and grid change, and resumed at the end.
         SuspendLayout();
        int index=((CmbObject)this.dtgList.SelectedRows[0].Cells["name"].Value).Index;
        switch(this.mIndex)
        {
            case 218:
                // The camera from CreateIPCamera only supplies a new Load value; the stored object
                // is a copy of the source made with that Load.
                TTVideoDoorPhone ipcam_src = DoipTableManager.Instance.DoipTable.videoDoorPhones[index];
                TTVideoDoorPhone ipcam = DoipTableManager.Instance.DoipTable.CreateIPCamera();
                ipcam = (TTVideoDoorPhone)ipcam_src.CreateCopy(ipcam.Load);
                DoipTableManager.Instance.DoipTable.videoDoorPhones.Add(ipcam.Load, ipcam);
                FillDataGrid(ipcam.mAdres.GetHashCode());
                break;
            case 203:
                InputInterface mInpInter;
                mInpInter = DoipTableManager.Instance.DoipTable.iinterfaces[index];
                bool allowed = true;
                // CreateAddress gives the target bus address on the source interface's central
                // unit. A null result ends in the msbText1 message.
                BusAdres newAdress = mInpInter.CreateAddress(DoipTableManager.Instance.DoipTable.centrales[mInpInter.Address.CentralUnit], DoipTableManager.Instance.DoipTable);
                if (newAdress != null)
                {
                    int startKey = newAdress.GetHashCode();
                    int IConn = 1;
                    // IConn is the number of consecutive interfaces that form the group: 2 for
                    // kinds 30, 38, 40 and 43, and mOption for kind 42. For kinds 22 and 27 it is
                    // one plus each directly following key of kind 23 or 28, checking up to four
                    // keys. For example, a kind-22 interface followed by two kind-23 ones and then
                    // another kind gives 3.
                    switch ((int)mInpInter.Kind)
                    {
                        case 30:
                        case 38:
                        case 40:
                        case 43:
                            IConn = 2;
                            break;
                        case 42:
                            IConn=mInpInter.mOption;
                            break;
                        case 22:
                        case 27:
                            for (int added = 1; added < 5; added++)
                            {
                                try
                                {
                                    if ((int)DoipTableManager.Instance.DoipTable.iinterfaces[index + added].Kind == 23 ||
                                        (int)DoipTableManager.Instance.DoipTable.iinterfaces[index + added].Kind == 28)
                                    {
                                        IConn++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch(KeyNotFoundException)
                                {
                                    break;
                                }
                            }
                            break;

                    }
                    // The copy goes ahead only if all IConn target keys starting at startKey are
                    // free, so no partial group is ever written.
                    for (int free = 0; free < IConn; free++)
                    {
                        if (!DoipTableManager.Instance.DoipTable.InterfaceFree(startKey + free))
                        {
                            allowed = false;
                            break;
                        }
                    }
                    if (allowed)
                    {
                        for (int copy = 0; copy < IConn; copy++)
                        {
                            // The member at key index+copy goes to AutobusAddress+copy and key
                            // startKey+copy, so the group keeps its order at its new place.
                            InputInterface mInpInter2 = (InputInterface)DoipTableManager.Instance.DoipTable.iinterfaces[index + copy].CreateCopy(new BusAdres(newAdress.CentralUnit, newAdress.Autobus, newAdress.AutobusAddress + copy), DoipTableManager.Instance.DoipTable);
                            DoipTableManager.Instance.DoipTable.iinterfaces.Add(startKey + copy, mInpInter2);
                        }
                        FillDataGrid(startKey);
                    }
                }
                else
                {
                    allowed = false;
                }
                if (!allowed)
                {
                   MessageBox.Show(Rsm.GetString("msbText1"), "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                break;
            case 204:
                OutputInterface mOutInter;
                mOutInter = DoipTableManager.Instance.DoipTable.ointerfaces[index];
                allowed = true;
                // Output copies take the next I/O address from GetNextIOAdress, which may lie on
                // another central unit. When the table has several units, the user is told which
                // one.
                newAdress = DoipTableManager.Instance.DoipTable.GetNextIOAdress(
                    DoipTableManager.Instance.DoipTable.centrales[mOutInter.Address.CentralUnit], true);
                if(newAdress != null)
                {
                    CentralUnit newCentral = DoipTableManager.Instance.DoipTable.centrales[newAdress.CentralUnit];
                    if (DoipTableManager.Instance.DoipTable.centrales.Count > 1)
                        MessageBox.Show("Adding interface on central unit " + newCentral.mName);
                    int startKey = newAdress.GetHashCode();
                    int OConn = 1;

                    // OConn is 2 for kinds 249 and 250, 4 for kind 253 and otherwise 1.
                    switch ((int)((OutputInterface)mOutInter.Clone()).Kind)
                    {
                        case 249:
                        case 250:
                            OConn = 2;
                            break;
                        case 253:
                            OConn = 4;
                            break;
                    }
                    for (int free = 0; free < OConn; free++)
                    {
                        if (!DoipTableManager.Instance.DoipTable.InterfaceFree(startKey + free))
                        {
                            allowed = false;
                            break;
                        }
                    }
                    if (allowed)
                    {
                        for (int copy = 0; copy < OConn; copy++)
                        {
                            OutputInterface inter = (OutputInterface)DoipTableManager.Instance.DoipTable.ointerfaces[index + copy].CreateCopy(new BusAdres(newAdress.CentralUnit, newAdress.Autobus, newAdress.AutobusAddress + copy), DoipTableManager.Instance.DoipTable);
                            DoipTableManager.Instance.DoipTable.ointerfaces.Add(startKey + copy, inter);
                        }
                        FillDataGrid(startKey);
                    }
                }
                else
                {
                    allowed = false;
                }
                if (!allowed)
                {
                    MessageBox.Show(Rsm.GetString("msbText2"), "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                break;

            case 206:
                int listfnc = this.cmbList.SelectedItem.Index;
                // The next free function key for this code and central unit, cast to short. A
                // result of -1 means none is left and shows msbText3.
                short newkey = (short)DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(listfnc, FrmMain.mCentrale.mNr);
                if (newkey != -1)
                {
                    switch (listfnc)
                    {
                        case 8:             //Local Moods
                            TTLocalMood lm = (TTLocalMood)DoipTableManager.Instance.DoipTable.localmoods[index];
                            // A copied local mood that is dimmable also gets its dimmable group
                            // updated under the new key, matching the DeleteDimmableGroup call in
                            // btnDelete_Click.
                            DoipTableManager.Instance.DoipTable.localmoods.Add((int)newkey, (TTLocalMood)lm.CreateCopy(newkey));
                            if (lm.Dimmable)
                                DoipTableManager.Instance.DoipTable.UpdateDimmableGroup(newkey);
                            break;
                        case 217:           //RGB Dimmers
                            DoipTableManager.Instance.DoipTable.rgbDimmers.Add((int)newkey, (TTRGBDimmer)DoipTableManager.Instance.DoipTable.rgbDimmers[index].CreateCopy(newkey));
                            break;
                        case 9:             //Timed Local Moods
                            DoipTableManager.Instance.DoipTable.timedlmoods.Add((int)newkey, (TTLocalMood)DoipTableManager.Instance.DoipTable.timedlmoods[index].CreateCopy(newkey));
                            break;
                        case 118:           //Step Functions
                            DoipTableManager.Instance.DoipTable.stepfuncties.Add((int)newkey, (TTLocalMood)DoipTableManager.Instance.DoipTable.stepfuncties[index].CreateCopy(newkey));
                            break;
                        case 7:             //Fan Functions
                            DoipTableManager.Instance.DoipTable.fanfncs.Add((int)newkey, (TTFanFnc)DoipTableManager.Instance.DoipTable.fanfncs[index].CreateCopy(newkey));
                            break;
                        case 22:            //FanCoil functions
                            DoipTableManager.Instance.DoipTable.fanCoilFunctions.Add((int)newkey, (TTFanCoil)DoipTableManager.Instance.DoipTable.fanCoilFunctions[index].CreateCopy(newkey));
                            break;
                        case 19:            //Ventilation functions
                            DoipTableManager.Instance.DoipTable.ventfncs.Add((int)newkey, (TTVentilation)DoipTableManager.Instance.DoipTable.ventfncs[index].CreateCopy(newkey));
                            break;
                        case 4:             //IfElse Statements
                            DoipTableManager.Instance.DoipTable.ifelsefncs.Add((int)newkey, (TTIfElseFnc)DoipTableManager.Instance.DoipTable.ifelsefncs[index].CreateCopy(newkey));
                            break;
                        case 6:             //Motor Functions
                            // Motor-function copies are stored under the copy's own hash code
                            // instead of newkey.
                            TTMotorFnc motfunc = (TTMotorFnc)DoipTableManager.Instance.DoipTable.motorfncs[index].CreateCopy(newkey);
                            DoipTableManager.Instance.DoipTable.motorfncs.Add(motfunc.GetHashCode(), motfunc);
                            break;
                        case 12:            //Motion Detectors
                            DoipTableManager.Instance.DoipTable.motionDetectors.Add((int)newkey, (TTMotionDetector)DoipTableManager.Instance.DoipTable.motionDetectors[index].CreateCopy(newkey));
                            break;
                        case 5:             //Timed Functions
                            DoipTableManager.Instance.DoipTable.timedfncs.Add((int)newkey, (TTTimedFnc)DoipTableManager.Instance.DoipTable.timedfncs[index].CreateCopy(newkey));
                            break;
                        case 3:             //Process Functions
                            DoipTableManager.Instance.DoipTable.procesfncs.Add((int)newkey, (TTProcesFnc)DoipTableManager.Instance.DoipTable.procesfncs[index].CreateCopy(newkey));
                            break;
                        case 23:            //Calculation
                            DoipTableManager.Instance.DoipTable.calculations.Add((int)newkey, (TTCalculation)DoipTableManager.Instance.DoipTable.calculations[index].CreateCopy(newkey));
                            break;
                        case 11:            //Transitional Functions
                            DoipTableManager.Instance.DoipTable.transfncs.Add((int)newkey, (TTTransFnc)DoipTableManager.Instance.DoipTable.transfncs[index].CreateCopy(newkey));
                            break;
                        case 15:            //Flags
                            DoipTableManager.Instance.DoipTable.flags.Add((int)newkey, (TTFlag)DoipTableManager.Instance.DoipTable.flags[index].CreateCopy(newkey));
                            break;
                        case 54:            //Messages
                            DoipTableManager.Instance.DoipTable.messages.Add((int)newkey, (TTMessage)DoipTableManager.Instance.DoipTable.messages[index].CreateCopy(newkey));
                            break;
                        case 10:            //General Moods
                            DoipTableManager.Instance.DoipTable.generalmoods.Add((int)newkey, (TTGeneralMood)DoipTableManager.Instance.DoipTable.generalmoods[index].CreateCopy(newkey));
                            break;
                        case 60:            //Conditions
                            DoipTableManager.Instance.DoipTable.conditions.Add((int)newkey, (TTCondition)DoipTableManager.Instance.DoipTable.conditions[index].CreateCopy(newkey));
                            break;
                    }
                    // Reselects the copy by newkey so that it shows in view.
                    this.FillDataGrid((int)newkey);
                }
                else
                {
                    MessageBox.Show(Rsm.GetString("msbText3"), "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                break;

        }
         // Runs after the switch, whichever branch was taken.
         FrmMain.SetSaved(false);
         ResumeLayout();
      }

      /// <summary>
      /// Deletes the selected item after the family's confirmation and refills the grid; the Delete
      /// key in FormList_KeyDown reaches it as well. The name cell is the second cell in the
      /// two-column layout and the fourth when column 1 is not named "name".
      /// </summary>
      private void btnDelete_Click(object sender, EventArgs e)
      {
           if (this.dtgList.SelectedCells.Count == 0)
              return;
           DataGridViewCell tempCell = this.dtgList.SelectedCells[1];
          if (this.dtgList.Columns[1].Name != "name")
              tempCell = this.dtgList.SelectedCells[3]; 
           int index=((CmbObject)tempCell.Value).Index;
           switch(this.mIndex)
           {
            case 203:
                if (this.CheckInterfaceDelete(DoipTableManager.Instance.DoipTable.iinterfaces[index]))
                {
                    DoipTableManager.Instance.DoipTable.DeleteIInterface(index);
                    FrmMain.SetSaved(false);
                    FillDataGrid();
                }
                break;
            case 204:
                // Before an output interface is removed, the ventilation and fan-coil functions
                // keyed like its fans are removed. Each helper acts only for its own interface
                // kind.
                if (this.CheckInterfaceDelete(DoipTableManager.Instance.DoipTable.ointerfaces[index]))
                {
                    DeleteCeilingFanFunctions(DoipTableManager.Instance.DoipTable.ointerfaces[index]);
                    DeleteFanCoilFunctions(DoipTableManager.Instance.DoipTable.ointerfaces[index]);
                    DoipTableManager.Instance.DoipTable.DeleteOInterface(index);
                    FrmMain.SetSaved(false);
                    FillDataGrid();
                }
                break;
            case 206:
                int fnc = this.cmbList.SelectedItem.Index;
                // A local mood's dimmable group is removed before DeleteFunction runs, whatever
                // that call then returns.
                if (fnc == 8)  //Local Moods
                    DoipTableManager.Instance.DoipTable.DeleteDimmableGroup(index);
                // Only a true result from DeleteFunction marks the configuration changed and
                // refills the grid.
                if (DoipTableManager.Instance.DoipTable.DeleteFunction(fnc, index))
                {
                    FrmMain.SetSaved(false);
                    FillDataGrid();
                }
                break;
            case 218:
                // Cameras and rooms are confirmed here with OK and Cancel; interfaces are
                // confirmed through CheckInterfaceDelete.
                if (MessageBox.Show(this.Rsm.GetString("DELETE") + " " +
                    DoipTableManager.Instance.DoipTable.videoDoorPhones[index].Name,
                   "CYLADEX " + this.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation)
                   == DialogResult.OK)
                {
                    DoipTableManager.Instance.DoipTable.videoDoorPhones.Remove(index);
                    this.FrmMain.SetSaved(false);
                    this.FillDataGrid();
                }
                break;

            case 101:
                if(MessageBox.Show(this.Rsm.GetString("DELETE") +" "+
               DoipTableManager.Instance.DoipTable.rooms[index].Name,
               "CYLADEX "+this.RsmPro.GetString("Domotic_System"),MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation)
                   ==DialogResult.OK)
                {
                    DoipTableManager.Instance.DoipTable.rooms.Remove(index);
                    this.FrmMain.SetSaved(false);
                    this.FillDataGrid();
                }
                break;
         }
      }

        /// <summary>
        /// Asks whether to delete interf, naming it. Kinds for which IsMultipleType is true get an
        /// extra line from DELETE_RELATED. Returns true only when the user presses OK.
        /// </summary>
        private bool CheckInterfaceDelete(Interface interf)
        {
            string text = "?"; 
            if (this.IsMultipleType(interf.GetKind()))
            {
                text += " \n" + Rsm.GetString("DELETE_RELATED");
            }
            if (TTMessageBox.Show(this.Rsm.GetString("DELETE") + " " +
                interf.Name + text,MessageBoxButtons.OKCancel,
                MessageBoxIcon.Exclamation)== DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only for output kind 203: it removes each ventfncs entry whose key equals one of
        /// the interface's fan keys.
        /// </summary>
        private void DeleteCeilingFanFunctions(OutputInterface mOInterface)
        {
            if ((int)mOInterface.Kind != 203)
                return;
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> pair in mOInterface.mFans)
            {
                if (DoipTableManager.Instance.DoipTable.ventfncs.ContainsKey(pair.Key))
                    DoipTableManager.Instance.DoipTable.ventfncs.Remove(pair.Key);
            }
        }

        /// <summary>
        /// Acts only for output kind 205: it removes the fan-coil function stored under each of the
        /// interface's fan keys.
        /// </summary>
        private void DeleteFanCoilFunctions(OutputInterface mOInterface)
        {
            if ((int)mOInterface.Kind != 205)
                return;
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> pair in mOInterface.mFans)
            {
                DoipTableManager.Instance.DoipTable.fanCoilFunctions.Remove(pair.Key);
            }
        }

      /// <summary>
      /// btnOK carries DialogResult.Cancel and is the form's CancelButton, so this handler has
      /// nothing to do.
      /// </summary>
      private void btnOK_Click(object sender, EventArgs e)
      {
          
      }

      /// <summary>
      /// Opens the editor for the item in grid row rowindex and turns the name-cell Index into the
      /// key that editor needs. After the dialog closes, it selects that row again.
      /// </summary>
      private void StartEdit(int rowindex)
      {
          int index = ((CmbObject)this.dtgList.Rows[rowindex].Cells["name"].Value).Index;
          CentralUnit central = FrmMain.mCentrale;
          switch (this.mIndex)
          {
              case 203:
                  if (this.cmbList.SelectedItem.Index == 214)
                  {
                      // Input-list Index 83 gives pin 3 and interface key 5; the dialog opens on
                      // interface 5 with pin 3 active.
                      int pinnr = index % 16;
                      index = (index - pinnr) / 16;
                      FormInputDef frmInpD = new FormInputDef(DoipTableManager.Instance.DoipTable.iinterfaces[index].GetKind(), index, this, central);
                      frmInpD.SetActiveInput(pinnr, DefForm.PINCHANGE);
                      frmInpD.ShowDialog();
                  }
                  else if (this.cmbList.SelectedItem.Index == 213)       //SensorZones
                  {
                      SortedList<int, InputInterface> iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
                      for (int i = 0; i < iinterfaces.Count; i++)
                      {
                          // Sensor zones, and audio zones in the next branch, are found by
                          // searching every interface whose list group contains 2 (or 4) for a
                          // zone with this key. A dialog opens for each match.
                          if (BelvevikClass.GetListGroup(iinterfaces.Values[i].GetKind()).Contains(2))   //interface has sensors
                          {
                              for (int j = 0; j < iinterfaces.Values[i].mSensors.Count; j++)
                              {
                                  if (iinterfaces.Values[i].mSensors.Keys[j] == index)                  //compare sensornr. with listvalue
                                  {
                                      FormInputDef frmInpSensor = new FormInputDef(iinterfaces.Values[i].GetKind(), iinterfaces.Keys[i], this, central);
                                      frmInpSensor.SetActiveInput(iinterfaces.Values[i].mSensors.Values[j], DefForm.SENSOR);
                                      frmInpSensor.ShowDialog();
                                  }
                              }
                          }
                      }
                  }
                  else if (this.cmbList.SelectedItem.Index == 212)       //AudioZones
                  {
                      SortedList<int, InputInterface> iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
                      for (int i = 0; i < iinterfaces.Count; i++)
                      {
                          if (BelvevikClass.GetListGroup(iinterfaces.Values[i].GetKind()).Contains(4))   //interface has audiozones
                          {
                              for (int j = 0; j < iinterfaces.Values[i].mAudZones.Count; j++)
                              {
                                  if (iinterfaces.Values[i].mAudZones.Keys[j] == index)                 //compare AudiozoneNr. with listvalues
                                  {
                                      FormInputDef frmInpSensor = new FormInputDef(iinterfaces.Values[i].GetKind(), iinterfaces.Keys[i], this, central);
                                      frmInpSensor.SetActiveInput(iinterfaces.Values[i].mAudZones.Values[j], DefForm.AUDIO);
                                      frmInpSensor.ShowDialog();
                                  }
                              }
                          }
                      }
                  }
                  else
                  {
                      FormInputDef FrmIntDef = new FormInputDef(DoipTableManager.Instance.DoipTable.iinterfaces[index].GetKind(), index, this, central);
                      FrmIntDef.ShowDialog();
                  }
                  break;
              case 204:
                  int listfnc = this.cmbList.SelectedItem.Index;
                  OutputInterface mOInterface = null;
                  int key = 0;
                  switch(listfnc)
                  {
                      case 208:         //Relay List
                          // Relay, dimmer and motor numbers are turned into their interface's bus
                          // address, and that address's hash code is the ointerfaces key.
                          // btnCopie_Click stores copies under keys of the same form.
                          key = DoipTableManager.Instance.DoipTable.GetBusaddrFromRelais(index, central.mNr).GetHashCode();
                          mOInterface = DoipTableManager.Instance.DoipTable.ointerfaces[key];
                          int start = mOInterface.mRelStart;
                          break;
                      case 209:         //Dimmer List
                          key = DoipTableManager.Instance.DoipTable.GetBusaddrFromDimmer(index, central.mNr).GetHashCode();
                          mOInterface = DoipTableManager.Instance.DoipTable.ointerfaces[key];
                          int dstart = mOInterface.mDimStart;
                          break;
                      case 210:         //Motor List
                          key = DoipTableManager.Instance.DoipTable.GetBusaddrFromMotor(index, central.mNr).GetHashCode();
                          mOInterface = DoipTableManager.Instance.DoipTable.ointerfaces[key];
                          int mstart = mOInterface.mMotStart;
                          break;
                      case 219:
                      case 222:
                         // Fan lists resolve the fan key through GetBusAddressFromMultiSpeedFan,
                         // passing the list code as the Functions value.
                         key = DoipTableManager.Instance.DoipTable.GetBusAddressFromMultiSpeedFan(index, (Functions)listfnc).GetHashCode();
                         mOInterface = DoipTableManager.Instance.DoipTable.ointerfaces[key];
                         int mmsstart = mOInterface.mFans.IndexOfKey(index);
                         break;
                      default: 
                          // In the interface list, the Index already is the ointerfaces key.
                          key=index;
                          mOInterface = DoipTableManager.Instance.DoipTable.ointerfaces[key];
                          break;
                  }
                  FormOutputDef fOutpDef = new FormOutputDef(mOInterface.GetKind(), key, this, central);
                  fOutpDef.ShowDialog();
                  break;
              case 101:
                  FormRoom FrmRoom = new FormRoom(this, this.FrmMain.GlbVar, this.Rsm, this.RsmPS, index);
                  FrmRoom.ShowDialog();
                  break;
              case 206:
                  try
                  {
                      // Editing a function is left to FunctionSelectorButtonHandler; a
                      // NotSupportedException from it is shown as a message.
                      FunctionSelectorButtonHandler.Handle_Edit_Press(DoipTableManager.Instance.DoipTable, this, cmbList.SelectedItem.Index, index, central.mNr);
                  }
                  catch (NotSupportedException)
                  {
                      MessageBox.Show("Error, function not supported");
                  }
                  break;
              
              
              case 218:     //IP-Cameradoorphone
                  FormIPCamera frmIPCamera = new FormIPCamera(this, (short)index);
                  frmIPCamera.ShowDialog();
                  break;
        }
         // Selecting the row again after the dialog keeps the edited item in view, with the same
         // scroll rule as FillDataGrid(int key).
         for(int i=0;i<dtgList.Rows.Count;i++)
         {
            dtgList.Rows[i].Selected=false;
            if (i == rowindex)
            {
                // The whole row, as a full-row grid selects it for a cell (Mono selects the cell alone).
                dtgList.Rows[i].Selected = true;
                if (i > 10)
                    dtgList.FirstDisplayedScrollingRowIndex = i - 5;
                else
                    dtgList.FirstDisplayedScrollingRowIndex = 0;
                return;
            }
         }
      } 
      
        #endregion
        #endregion
        /// <summary>
        /// The kinds listed here make CheckInterfaceDelete add the DELETE_RELATED warning. Several
        /// of them are the kinds btnCopie_Click copies as groups of interfaces.
        /// </summary>
        public bool IsMultipleType(int type)
        {
            switch (type)
            {
                case 22:
                case 27:
                case 30:
                case 31:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 249:
                case 250:
                case 253:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Sets the grid's column layout. With aantal 4 the columns are number, room, icon and
        /// name, with room and icon swapped under icon order; any other value shows number and name
        /// only. RowComparer, SortDataGrid and the cell lookups by "name", "room" and "icon" depend
        /// on these names.
        /// </summary>
        private void SetupDataGrid(int aantal)
        {
            if (aantal == 4)
            {
                Column3.Visible = true;
                Column4.Visible = true;
                if (ClsGlb.sortorder == 2)          //Icon
                {
                    this.Column2.Name = "icon";
                    this.Column3.Name = "room";
                    Column2.HeaderText = Rsm.GetString("Icon");
                    Column3.HeaderText = Rsm.GetString("Room");
                }
                else
                {
                    this.Column2.Name = "room";
                    this.Column3.Name = "icon";
                    Column2.HeaderText = Rsm.GetString("Room");
                    Column3.HeaderText = Rsm.GetString("Icon");
                }
                this.Column4.Name = "name";
                Column4.HeaderText = Rsm.GetString("Name");
                this.Column2.FillWeight = 20;
                this.Column4.FillWeight = 40;
            }
            else
            {
                this.Column3.Visible = false;
                this.Column4.Visible = false;
                this.Column2.Visible = true;
                this.Column2.Name = "name";
                Column2.HeaderText = Rsm.GetString("Name");
                // Two columns split the width 20/80 by fill weight; four columns use 20/20/20/40.
                this.Column2.FillWeight = 80;
            }
            Column1.HeaderText = Rsm.GetString("Number");
        }

        /// <summary>
        /// Builds two-column items from a keyed object list. Entries with a blank name are skipped,
        /// and so are entries of another central unit; an mCentrale of 0 or less counts as any
        /// unit. The number is the key, zero-padded to two characters, placed after shortname and a
        /// space. The data object is kept for preselection.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(ObjectList<int, V> OList, string shortname, bool ShowCentrale) where V : TTObject
        {
            List<SortItem> sortlist = new List<SortItem>();
            int thisCentral = FrmMain.mCentrale.mNr;
            for (int i = 0; i < OList.Count; i++)
            {
                if (!OList.Values[i].Name.Trim().Equals(""))
                {
                    if (OList.Values[i].mCentrale <= 0 || OList.Values[i].mCentrale == thisCentral)
                    {
                        string num = "";
                        if (ShowCentrale)
                            num = CentralUnit.GetCentralUnitName(thisCentral) + " ";
                        num += OList.Keys[i];
                        num = num.PadLeft(2, '0');
                        SortItem item = new SortItem(shortname + " " + num, new CmbObject(OList.Keys[i], OList.Values[i].Name));
                        item.mDataObject = OList.Values[i];
                        sortlist.Add(item);
                    }
                }
            }
            return sortlist;
        }

        /// <summary>
        /// Device-list overload that keeps only the current central unit's devices and those with
        /// no unit.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(TTDeviceList<int, V> OList, string shortname, bool ShowCentrale) where V : TTDevice
        {
            return FillDataGridRows<V>(OList, shortname, ShowCentrale, false);
        }

        /// <summary>
        /// Keeps a device whose Centrale is 0 or less or equals the current unit, or keeps every
        /// device when ShowAllCentralUnits is set. Single-room devices become four-column items
        /// through the TTScreenDevice overload, and other devices become two-column items.
        /// </summary>
        private List<SortItem> FillDataGridRows<V>(TTDeviceList<int, V> OList, string shortname, bool ShowCentrale, bool ShowAllCentralUnits) where V : TTDevice
        {
            List<SortItem> sortlist = new List<SortItem>();
            int thisCentral = FrmMain.mCentrale.mNr;
            for (int i = 0; i < OList.Count; i++)
            {
                if (!ShowAllCentralUnits)
                {
                    if (OList.Values[i].Centrale > 0 && OList.Values[i].Centrale != thisCentral)
                        continue;    //only for current centralunit
                }
                if (OList.Values[i].IsSingleRoomDevice())
                {
                    // The as-cast gives the argument the static type TTScreenDevice, which selects
                    // the overload with room and icon.
                    AddDeviceToSortList(sortlist, OList.Values[i] as TTScreenDevice, OList.Keys[i], ShowCentrale, shortname);
                }
                else
                {
                    AddDeviceToSortList(sortlist, OList.Values[i], OList.Keys[i], ShowCentrale, shortname);
                }
            }
            return sortlist;
        }

        /// <summary>
        /// Four-column item for a screen device. The number uses only the low 16 bits of the key,
        /// so 0x20005 shows as "05", while the name CmbObject keeps the full key. The central-unit
        /// prefix comes from the device's own Centrale.
        /// </summary>
        private void AddDeviceToSortList(List<SortItem> sortlist, TTScreenDevice dev, int key, bool ShowCentrale, string shortname)
        {
            string num = "";
            if (ShowCentrale)
                num = CentralUnit.GetCentralUnitName((int)dev.Centrale) + " ";
            num += (key & 0xffff);
            num = num.PadLeft(2, '0');
            num = shortname + " " + num;
            int roomkey = dev.Room;
            // A room key that is not in the rooms table is reset to 0 on the device itself, so
            // listing the device changes the stored object.
            if (!DoipTableManager.Instance.DoipTable.rooms.ContainsKey(roomkey))
            {
                dev.Room = 0;
                roomkey = 0;
            }
            CmbObject roomobj = new CmbObject(dev.Room, DoipTableManager.Instance.DoipTable.GetRoomName(dev.Room));
            CmbObject iconobj = new CmbObject(dev.Icon, DoipTableManager.Instance.DoipTable.GetIconName(dev.Icon));
            CmbObject nameobj = new CmbObject(key, dev.Name);
            sortlist.Add(new SortItem(num, roomobj, iconobj, nameobj));
        }

        /// <summary>
        /// Two-column item; here the prefix names the current central unit and the full key is
        /// shown.
        /// </summary>
        private void AddDeviceToSortList(List<SortItem> sortlist, TTDevice dev, int key, bool ShowCentrale, string shortname)
        {
            string num = "";
            if (ShowCentrale)
                num = CentralUnit.GetCentralUnitName((int)FrmMain.mCentrale.mNr) + " ";
            num += key;
            num = num.PadLeft(2, '0');
            sortlist.Add(new SortItem(shortname + " " + num, new CmbObject(key, dev.Name)));
        }

        /// <summary>
        /// On closing, stops listening to the port so that no ExtReport reaches this form, and
        /// saves settings through ClsGlb.WriteSettings; a failure there is shown, not thrown.
        /// Finally it refreshes FrmMain's list when FrmMain.HList is set.
        /// </summary>
        private void FormList_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (mPort.HasExtReportListener(this))
                {
                    mPort.ExtReport -= new ExtReportEventHandler(mPort_ExtReport);
                }
            }
            catch (Exception)
            {
            }
            base.Dispose();
            try
            {
                ClsGlb.WriteSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR Writing Settings");
            }
            if (FrmMain.HList)
                FrmMain.FillHList();
            this.Close();
        }
        #region testonline
        /// <summary>
        /// Runs on the thread started by dtgList_SelectionChanged. It makes sure the port is known
        /// and subscribed, switches function logging to the selected item's output function and
        /// asks for its current state with FunctionGet. The answer arrives later through ExtReport
        /// and UpdateGUI. A failure, or a list code outside the handled set, hides the box through
        /// SetTestOnlineOptions.
        /// </summary>
        public void UpdateTestOnline()
        {
            if (mPort == null)
            {
                Console.WriteLine("UpdateTestOnline, mPort was null");
                // When the port was missing, mLog is reset to -1 so that logging is switched on
                // afresh.
                mLog = -1;
                try
                {
                    this.mPort = FrmMain.mConnector.GetConnectionForKey(FrmMain.mCentrale.mNr).TdsPort;
                }
                catch (Exception)
                {
                }
            }
            if (mPort != null && !mPort.HasExtReportListener(this))
            {
                mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
            }
            if (this.mFnc == -1)
            {
                SetTestOnlineOptions(false, 0, 0);
                return;
            }
            int central = 0;
            // The central-unit byte sent to the port: a general mood's own unit, the current unit
            // for the relay, dimmer and input lists, and 0 otherwise.
            switch (mFnc)
            {
                case 10:            //General Moods
                    central = DoipTableManager.Instance.DoipTable.generalmoods[mLd].Centrale;
                    break;
                case 208:           //Relay List
                case 209:           //Dimmer List
                case 214:           //Input List
                    central = FrmMain.mCentrale.mNr;
                    break;
                default:
                    central = 0;
                    break;
            }
            // List codes become port codes. For input-list Index 83 (interface 5, pin 3) on an
            // interface with mInpStart 40, fnc becomes 52 and key becomes 43.
            int fnc = GetOutputFnc(this.mFnc);
            int key = this.mLd;
            key = GetOutputLd(fnc, key);
            // Only these list codes are queried live; any other code hides the box.
            switch (mFnc)
            {
                case 3:
                case 8:
                case 9:
                case 10:
                case 15:
                case 54:
                case 60:
                case 118:
                case 208:
                case 209:
                case 214:
                case 217:
                    if (mPort != null && mPort.Connect())
                    {
                        int feedback = 0;
                        // Logging is switched only when needed. If nothing is logged, it is turned
                        // on for fnc with 255; if the logged code differs, the old code is turned
                        // off with 0 and fnc on with 255. A feedback of 0 records fnc in mLog, and
                        // any other value hides the box.
                        if (mLog == -1)
                        {
                            feedback = mPort.FunctionLog(fnc, 255);
                        }
                        else if (mLog != fnc)
                        {
                            mPort.FunctionLog(mLog, 0);
                            feedback = mPort.FunctionLog(fnc, 255);
                        }
                        if (feedback == 0)
                            mLog = fnc;
                        else
                        {
                            SetTestOnlineOptions(false, 0, 0);
                            return;
                        }

                        // A result of -1 or -2 hides the box; otherwise the state is expected to
                        // arrive as an ExtReport.
                        int gff = mPort.FunctionGet((byte)central, (byte)fnc, key);
                        if (gff == -2 || gff == -1)
                        {
                            SetTestOnlineOptions(false, 0, 0);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Without a connection the box is hidden directly, and any exception
                            // from doing so is ignored.
                            this.grbTestOnline.Visible = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;
                default:
                    SetTestOnlineOptions(false, 0, 0);
                    return;
            }
        }

        /// <summary>
        /// Shows or hides the test-online box and sets which level controls fit fnc. Calls from
        /// other threads are posted to the UI thread with BeginInvoke. The box also stays hidden
        /// unless logging is on and this form listens to the port.
        /// </summary>
        private void SetTestOnlineOptions(bool visible, int fnc, int key)
        {
            if (this.InvokeRequired)
            {
                 // A list that is closing has no window left to post to (under Mono it still
                 // asks for one); there is nothing to show then.
                 if (!this.IsHandleCreated)
                     return;
                 UpdateTOHandler TOHandler = new UpdateTOHandler(this.SetTestOnlineOptions);
                 this.BeginInvoke(TOHandler, new object[] { visible, fnc, key });
                 return;
            }
            if (mPort == null)
            {
                try
                {
                    // Another lookup of the port, as in the constructor; a failure leaves mPort
                    // null and the box hidden.
                    this.mPort = FrmMain.mConnector.GetConnectionForKey(FrmMain.mCentrale.mNr).TdsPort;
                }
                catch (Exception)
                {
                }
            }
            if (mPort != null && !mPort.HasExtReportListener(this))
            {
                mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
            }
            // Even a call with visible set to true hides the box while mLog is -1 or the ExtReport
            // handler is missing.
            if (mLog == -1 || mPort == null || !mPort.HasExtReportListener(this))
            {
                this.grbTestOnline.Visible = false;
                this.dudLevel.BackColor = SystemColors.Window;
                return;
            }

            this.grbTestOnline.Visible = visible;
            // fnc here is a list code, as UpdateGUI converts it. The input list and codes 52 and
            // 60 show only the value. General moods show the level box disabled, matching the
            // single entry FilldudLevel gives them.
            switch (fnc)
            {
                case 52:
                case 60:
                case 214:
                    this.dudLevel.Visible = false;
                    this.btnLevel.Visible = false;
                    break;
                case 10:            //General Moods
                    this.dudLevel.Visible = true;
                    this.dudLevel.Enabled = false;
                    break;
                case 8:             //Local Moods
                    if (this.dtgList.SelectedRows.Count <= 0)
                        break;

                    // A local mood allows a level only when its mToggle is set; otherwise the box
                    // is disabled and reset to its first entry.
                    if (DoipTableManager.Instance.DoipTable.localmoods[key].mToggle)
                        this.dudLevel.Enabled = true;
                    else
                    {
                        this.dudLevel.Enabled = false;
                        this.dudLevel.BackColor = SystemColors.Window;
                        this.dudLevel.SelectedIndex = 0;
                    }
                    break;
                default:
                    this.dudLevel.Visible = true;
                    this.dudLevel.Enabled = true;
                    this.btnLevel.Visible = true;
                    break;
            }
            this.dudLevel.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Turns a grid key into the port's logical key for output function fnc. Relay and dimmer
        /// numbers (1, 2) pass unchanged, and input-list keys (52) become mInpStart plus the pin.
        /// For code 6, the motor-list number passes unchanged, while a function key is cut to its
        /// low 16 bits. Any other code passes unchanged.
        /// </summary>
        private int GetOutputLd(int fnc, int ld)
        {
            if (fnc == 1 || fnc == 2)
            {
                return ld;
            }
            if (fnc == 52)
            {
                SortedList<int, InputInterface> iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
                int pinnr = ld % 16;
                int iinter = (ld - pinnr) / 16;
                return (iinterfaces[iinter].mInpStart + pinnr);
            }
            if (fnc == 6)
            {
                if (mKind == 210)
                {
                    return ld;
                }
                return (ld & 0xffff);
            }
            else
            {
                return ld;
            }
        }

        /// <summary>
        /// Maps a list code to the function code the port uses: 208 to 1, 209 to 2, 210 to 6 and
        /// 214 to 52. Function codes pass through unchanged, and GetListFnc is the inverse.
        /// </summary>
        private int GetOutputFnc(int listfnc)
        {
            switch (listfnc)
            {
                case 208:
                    return 1;
                case 209:
                    return 2;
                case 210:
                    return 6;
                case 214:
                    return 52;
                default:
                    return listfnc;
            }
        }

        /// <summary>
        /// Inverse of GetOutputFnc for incoming reports. Port code 6 maps back to 210 only while
        /// list 210 is shown, so a report with code 6 still matches the functions list entry 6.
        /// </summary>
        private int GetListFnc(int outpfnc)
        {
            switch (outpfnc)
            {
                case 1:
                    return 208;
                case 2:
                    return 209;
                case 6:
                    if (mKind == 210)
                        return 210;
                    return outpfnc;
                case 52:
                    return 214;
                default:
                    return outpfnc;
            }

        }
        #endregion
        #region TestOnlineEvents

        /// <summary>
        /// Raised by mPort, possibly on another thread; UpdateGUI moves the work to the UI thread.
        /// </summary>
        void mPort_ExtReport(int cen, int fnc, int ld, byte err, byte[] data)
        {
            this.UpdateGUI(cen, fnc, ld, err, data);
        }

        /// <summary>
        /// Shows a report only if it concerns the selected row. The report's fnc is mapped back to
        /// a list code and compared with the combo, and the selected row's key is converted with
        /// the report's fnc and compared with ld. A matching report for the current central unit or
        /// unit 0 then shows the box and the value text.
        /// </summary>
        private void UpdateGUI(int cen, int fnc, int ld, byte err, byte[] data)
        {
            int fncl;
            int ldl;
            if (this.InvokeRequired)
            {
                ExtReportEventHandler EventUpdate = new ExtReportEventHandler(this.UpdateGUI);
                this.BeginInvoke(EventUpdate, new object[] { cen, fnc, ld, err, data });
                return;
            }

            try
            {
                fncl = this.cmbList.SelectedItem.Index;
                ldl = ((CmbObject)this.dtgList.SelectedRows[0].Cells["name"].Value).Index;
                ldl = this.GetOutputLd(fnc, ldl);
            }
            catch (Exception)
            {
                // With no selected entry or row, both values become -1.
                fncl = -1;
                ldl = -1;
            }
            // For example, with list 209, row 7 selected and a report of fnc 2 and ld 7:
            // GetOutputLd(2, 7) is 7 and GetListFnc(2) is 209, so both match.
            fnc = this.GetListFnc(fnc);
            if (fnc == fncl && ld == ldl)
            {
                if (cen == FrmMain.mCentrale.mNr || cen == 0)
                {
                    this.SetTestOnlineOptions(true, fnc,ld);
                    this.lblLevelVal.Text = this.GetTextVal(fnc, data);
                }
            }
            // The label keeps its last text, so a report for another row changes nothing here
            // unless that text is empty, in which case the level controls are hidden.
            if (lblLevelVal.Text.Equals(""))
            {
                this.dudLevel.Visible = false;
                this.btnLevel.Visible = false;
            }
        }

        /// <summary>
        /// Builds the text for a reported state; fnc is a list code. Dimmer: data[0] of 0 is OFF,
        /// 100 is ON, else a percentage such as "42%". Motor: data[0] of 1 means up and data[1] of
        /// 0 means stopped, so {1, 0} gives "Up-Stopped". Input list: 1 is Pressed, 2 or 9 Closed,
        /// else Open. Others: 0 is OFF, 255 ON, and any other value an empty string.
        /// </summary>
        private string GetTextVal(int fnc, byte[] data)
        {
            string tVal = "";
            int val = 0;
            switch (fnc)
            {
                case 209:           //Dimmer List
                    val = data[0];
                    if (val == 0)
                        tVal = this.Rsm.GetString("OFF");
                    else if (val == 100)
                        tVal = this.Rsm.GetString("ON");
                    else
                        tVal = val + "%";
                    break;
                case 6:
                case 210:           //Motor List
                    bool direction = false;
                    if (data[0] == 1)
                    {
                        direction = true;
                    }
                    val = data[1];
                    if (val == 0)
                    {
                        if (direction)
                            tVal = "Up-Stopped";
                        else
                            tVal = "Down-Stopped";
                    }
                    else
                    {
                        if (direction)
                            tVal = "Up-Running";
                        else
                            tVal = "Down-Running";
                    }
                    break;
                case 214:           //Input List
                    val = data[0];
                    switch (val)
                    {
                        case 1:
                            tVal = "Pressed";
                            break;
                        case 2:
                        case 9:
                            tVal = "Closed";
                            break;
                        default:
                            tVal = "Open";
                            break;
                    }
                    break;
                default:
                    val = data[0];
                    if (val == 0)
                        tVal = this.Rsm.GetString("OFF");
                    else if (val == 255)
                        tVal = this.Rsm.GetString("ON");
                    break;
            }
            return tVal;
        }
        #endregion
        #region dudLevel
        /// <summary>
        /// Fills the level box for the selected list code. Dimmers get 101 entries, 100% down to 1%
        /// and then OFF (0); motors get UP, DOWN and OFF as 1, 2 and 3; general moods get only ON
        /// (255); others get ON (255) and OFF (0). Each item's Index is the byte btnLevel_Click
        /// sends, and the first entry is selected.
        /// </summary>
        private void FilldudLevel()
        {
            // Mono's DomainUpDown keeps its index over Clear and then refuses the same index.
            this.dudLevel.SelectedIndex = -1;
            this.dudLevel.Items.Clear();
            int fnc = this.cmbList.SelectedItem.Index;
            switch (fnc)
            {
                case 209:           //Dimmer List
                    for (int j = 100; j > 0; --j)
                    {
                        this.dudLevel.Items.Add(new CmbObject(j, j + "%"));
                    }
                    this.dudLevel.Items.Add(new CmbObject(0, this.Rsm.GetString("OFF")));
                    break;
                case 6:
                case 210:           //Motor List
                    this.dudLevel.Items.Add(new CmbObject(1, "UP"));
                    this.dudLevel.Items.Add(new CmbObject(2, "DOWN"));
                    this.dudLevel.Items.Add(new CmbObject(3, this.Rsm.GetString("OFF")));
                    break;
                case 10:            //General Moods
                    this.dudLevel.Items.Add(new CmbObject(255, this.Rsm.GetString("ON")));
                    break;
                default:
                    this.dudLevel.Items.Add(new CmbObject(255, this.Rsm.GetString("ON")));
                    this.dudLevel.Items.Add(new CmbObject(0, this.Rsm.GetString("OFF")));
                    break;
            }
            this.dudLevel.Text = "";
            this.dudLevel.SelectedIndex = 0;
        }

        /// <summary>
        /// Sends the chosen level for the selected row. The central-unit byte is the current unit
        /// for codes 6, 208, 209, 210 and 214, a general mood's own unit for code 10, and otherwise
        /// 0. The list code and key are converted as for the live query.
        /// </summary>
        private void btnLevel_Click(object sender, EventArgs e)
        {
            if (this.dtgList.SelectedRows.Count == 0)
                return;
            int central = 0;
            int key = ((CmbObject)this.dtgList.SelectedRows[0].Cells["name"].Value).Index;
            switch (this.mFnc)
            {
                case 6:
                case 208:
                case 209:
                case 210:
                case 214:
                    central = FrmMain.mCentrale.mNr;
                    break;
                case 10:            //General Moods
                    central = DoipTableManager.Instance.DoipTable.generalmoods[key].Centrale;
                    break;
            }

            int fnc = GetOutputFnc(this.cmbList.SelectedItem.Index);   //convert to output function
            key = GetOutputLd(fnc, key);
            // The level box's Index becomes the value byte: 42% sends 42, motor DOWN sends 2, and
            // ON sends 255.
            byte ld = (byte)((CmbObject)this.dudLevel.SelectedItem).Index;
            if (mPort != null && mPort.Connect())
            {
                // Without a connection, the box is hidden instead.
                mPort.FunctionSet((byte)central, (byte)fnc, key, ld);
            }
            else
            {
                this.grbTestOnline.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// Applies the preselection found during the constructor's fill, then clears it so that a
        /// later fill does not reuse the row.
        /// </summary>
        private void FormList_Load(object sender, EventArgs e)
        {
            if (rowToSelect != null)
                rowToSelect.Selected = true;
            rowToSelect = null;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The rest of the form relies on these settings: the grid is read-only
        /// with full-row, single selection and no user add or delete, and KeyPreview routes keys to
        /// FormList_KeyDown. btnEdit is the AcceptButton, and btnOK, carrying DialogResult.Cancel,
        /// is the CancelButton. The constructor replaces the grid columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormList));
            this.cmbList = new TTLineSeparatedComboBox();
            this.btnOK = new Button();
            this.groupBox1 = new GroupBox();
            this.btnDelete = new Button();
            this.btnCopie = new Button();
            this.btnEdit = new Button();
            this.btnNew = new Button();
            this.dtgList = new DataGridView();
            this.grbInterfaces = new GroupBox();
            this.lblType = new Label();
            this.grbTestOnline = new GroupBox();
            this.dudLevel = new DomainUpDown();
            this.lblLevelVal = new Label();
            this.lblLevel = new Label();
            this.btnLevel = new Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgList)).BeginInit();
            this.grbInterfaces.SuspendLayout();
            this.grbTestOnline.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbList
            // 
            this.cmbList.DrawMode = DrawMode.OwnerDrawVariable;
            this.cmbList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbList.FormattingEnabled = true;
            resources.ApplyResources(this.cmbList, "cmbList");
            this.cmbList.Name = "cmbList";
            this.cmbList.SelectedItem = null;
            this.cmbList.SelectedKey = -1;
            this.cmbList.SelectedIndexChanged += new EventHandler(this.cmbList_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnCopie);
            this.groupBox1.Controls.Add(this.btnEdit);
            this.groupBox1.Controls.Add(this.btnNew);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.UseCompatibleTextRendering = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnCopie
            // 
            resources.ApplyResources(this.btnCopie, "btnCopie");
            this.btnCopie.Name = "btnCopie";
            this.btnCopie.Click += new EventHandler(this.btnCopie_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // dtgList
            // 
            this.dtgList.AllowUserToAddRows = false;
            this.dtgList.AllowUserToDeleteRows = false;
            this.dtgList.AllowUserToResizeRows = false;
            this.dtgList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dtgList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtgList.EditMode = DataGridViewEditMode.EditOnF2;
            resources.ApplyResources(this.dtgList, "dtgList");
            this.dtgList.MultiSelect = false;
            this.dtgList.Name = "dtgList";
            this.dtgList.ReadOnly = true;
            this.dtgList.RowHeadersVisible = false;
            this.dtgList.RowTemplate.Height = 16;
            this.dtgList.RowTemplate.ReadOnly = true;
            this.dtgList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgList.CellDoubleClick += new DataGridViewCellEventHandler(this.dtgList_CellDoubleClick);
            this.dtgList.SelectionChanged += new EventHandler(this.dtgList_SelectionChanged);
            this.dtgList.KeyDown += new KeyEventHandler(this.dtgList_KeyDown);
            // 
            // grbInterfaces
            // 
            this.grbInterfaces.Controls.Add(this.lblType);
            this.grbInterfaces.Controls.Add(this.dtgList);
            this.grbInterfaces.Controls.Add(this.cmbList);
            resources.ApplyResources(this.grbInterfaces, "grbInterfaces");
            this.grbInterfaces.Name = "grbInterfaces";
            this.grbInterfaces.TabStop = false;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // grbTestOnline
            // 
            this.grbTestOnline.Controls.Add(this.dudLevel);
            this.grbTestOnline.Controls.Add(this.lblLevelVal);
            this.grbTestOnline.Controls.Add(this.lblLevel);
            this.grbTestOnline.Controls.Add(this.btnLevel);
            resources.ApplyResources(this.grbTestOnline, "grbTestOnline");
            this.grbTestOnline.Name = "grbTestOnline";
            this.grbTestOnline.TabStop = false;
            // 
            // dudLevel
            // 
            resources.ApplyResources(this.dudLevel, "dudLevel");
            this.dudLevel.Name = "dudLevel";
            this.dudLevel.ReadOnly = true;
            // 
            // lblLevelVal
            // 
            resources.ApplyResources(this.lblLevelVal, "lblLevelVal");
            this.lblLevelVal.Name = "lblLevelVal";
            // 
            // lblLevel
            // 
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            // 
            // btnLevel
            // 
            resources.ApplyResources(this.btnLevel, "btnLevel");
            this.btnLevel.Name = "btnLevel";
            this.btnLevel.Click += new EventHandler(this.btnLevel_Click);
            // 
            // FormList
            // 
            this.AcceptButton = this.btnEdit;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.grbTestOnline);
            this.Controls.Add(this.grbInterfaces);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.FormList_FormClosing);
            this.Load += new EventHandler(this.FormList_Load);
            this.KeyDown += new KeyEventHandler(this.FormList_KeyDown);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgList)).EndInit();
            this.grbInterfaces.ResumeLayout(false);
            this.grbTestOnline.ResumeLayout(false);
            this.grbTestOnline.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region RowComparer
        /// <summary>
        /// Orders grid rows for DataGridView.Sort by the cells named "name", "icon" and "room". The
        /// mode is read from ClsGlb.sortorder when the comparer is built: 0 by key, 1 by room then
        /// icon then name, 2 by icon then room then name, 3 by name text. Room and icon modes fall
        /// back to key order when those columns are hidden.
        /// </summary>
        private class RowComparer : IComparer
        {
            private int mSortMode;
            private bool mIconRoomVisible;
            /// <summary>
            /// List code; 214 makes keys compare as absolute input numbers.
            /// </summary>
            private int mOption;
            private FormMain FrmMain;
            public RowComparer(bool iconRoomVisible, int opt, FormMain parent)
            {
                this.mSortMode = ClsGlb.sortorder;
                if (!iconRoomVisible)
                {   
                    if(mSortMode==2 || mSortMode==1)
                        this.mSortMode = 0;
                }
                this.mIconRoomVisible=iconRoomVisible; 
                this.mOption=opt;
                this.FrmMain = parent;
            }
            public int Compare(object x, object y)
            {
                int result=0;
                try
                {
                    DataGridViewRow dgvrx = (DataGridViewRow)x;
                    DataGridViewRow dgvry = (DataGridViewRow)y;
                    int i1 = ((CmbObject)dgvrx.Cells["name"].Value).Index;
                    int i2 = ((CmbObject)dgvry.Cells["name"].Value).Index;    //value to sort
                    switch (this.mOption)
                    {
                        case 214:           //Input List
                            int pin = (i1 % 16);
                            // Packed input keys are unpacked as in StartEdit. Key 83 on an
                            // interface with mInpStart 40 compares as 43, so inputs sort by their
                            // displayed number.
                            i1 = DoipTableManager.Instance.DoipTable.iinterfaces[(i1 - pin) / 16].mInpStart + pin;

                            int pin2 = (i2 % 16);
                            i2 = DoipTableManager.Instance.DoipTable.iinterfaces[(i2 - pin2) / 16].mInpStart + pin2;
                            break;
                        default:
                            break;
                    }
                    // Names compare by the text of the cell value.
                    string name1 = dgvrx.Cells["name"].Value.ToString();
                    string name2 = dgvry.Cells["name"].Value.ToString();
                    int icon1 = 0;
                    int icon2 = 0;
                    string room1 = "";
                    string room2 = "";
                    // Room and icon cells are read only while those columns show; otherwise they
                    // compare as 0 and as empty text.
                    if (this.mIconRoomVisible)
                    {
                        icon1 = ((CmbObject)dgvrx.Cells["icon"].Value).Index;
                        icon2 = ((CmbObject)dgvry.Cells["icon"].Value).Index;
                        room1 = dgvrx.Cells["room"].Value.ToString();
                        room2 = dgvry.Cells["room"].Value.ToString();
                    }
                    switch (this.mSortMode)
                    {
                        case 0:                 //First Key, then Name
                            // Key order is the difference of the two Indexes, so smaller keys come
                            // first.
                            result = i1 - i2;
                            break;
                        case 2:                 //Icon
                            result = icon1 - icon2;
                            if (result == 0)
                            {
                                result = string.Compare(room1, room2);
                            }
                            if (result == 0)
                            {
                                result = string.Compare(name1, name2);
                            }
                            break;
                        case 1:                 //Room
                            result = string.Compare(room1, room2);
                            if (result == 0)
                            {
                                result = icon1 - icon2;
                            }
                            if (result == 0)
                            {
                                result = string.Compare(name1, name2);
                            }
                            break;
                        case 3:                   //First Name, then Key
                            result = string.Compare(name1, name2);
                            break;

                    }
                }
                catch (Exception)
                {
                    // Any failure while reading cells or tables returns 500, which ranks x after
                    // y.
                    result = 500;
                }
                return result;
            }
        }
        #endregion
    }
}
