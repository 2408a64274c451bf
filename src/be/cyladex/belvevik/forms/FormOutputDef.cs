/*
 * Edits one output interface of the shared table reached through DoipTableManager.Instance, either
 * an existing one or a new one created at the next free bus address. The constructor fills a
 * working copy, mOInterface, and lays out up to sixteen output buttons over a picture of the
 * module. It also binds each button to the same TTOutput as a row of the load list. Clicking a
 * button, focusing it or picking a list row sets ActiveButton, which resolves ActiveOutput, which
 * moves the PropertyChanged subscription and swaps the option editor in grbOption. DALI/DSI/DMX
 * interfaces instead keep a list of dimmers backed by a DaliTable. Only btnOK_Click writes the
 * working copy back, possibly with companion interfaces at the following keys, while closing a new
 * fan interface without OK removes the fan functions it had already registered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.resources.Resources;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.nbtfile.doip.viewModels;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.belvevik.forms.gui.OutputOptions;
using be.cyladex.belvevik.forms.IInterfaces;

namespace be.cyladex.belvevik.forms
{
    public partial class FormOutputDef : Form
    {
        /// <summary>
        /// Maps indexes 0 to 15 to btnOut1 to btnOut16. The key is the value ActiveButton holds and
        /// the load number of the matching list row. Each button's Tag holds the TTOutput it stands
        /// for, and OnActiveButtonChanged compares that Tag with ActiveOutput by reference to
        /// decide which button to highlight.
        /// </summary>
        private SortedList<int, Button> mBtnsOutput;
        /// <summary>
        /// The interface being edited. For an existing interface it is a clone made in
        /// MakeTempOInterface, so no edit reaches the table until btnOK_Click stores it.
        /// </summary>
        private OutputInterface mOInterface;
        /// <summary>
        /// mType is the kind the dialog was opened with; it drives new-interface creation and the
        /// teleloop branches of GetCurrentOutput. mKey is the current table key, the hash code of
        /// the bus address; CheckAdres changes it when a new address is accepted, and -1 means new.
        /// mOldKey and mOldKind keep the key and kind at opening so btnOK_Click can tell whether
        /// the interface moved or changed kind.
        /// </summary>
        private int mType, mKey, mOldKey, mOldKind;
        /// <summary>
        /// Owning list form; it is refreshed after OK and gives access to FrmMain for resources,
        /// the current central and the saved flag.
        /// </summary>
        private FormList FrmList;
        /// <summary>
        /// mNew is set when the caller passes key -1. mInit is true during construction and is set
        /// briefly around programmatic combo selections, so the selection handlers ignore those
        /// changes instead of treating them as user edits.
        /// </summary>
        private bool mNew, mInit = true;
        /// <summary>
        /// Starts true, is cleared at the end of Initialize and set again by the Shown event.
        /// control_Enter ignores focus entry while it is false, so focus landing on a button before
        /// the form appears does not select that button.
        /// </summary>
        public bool mShown = true;
        /// <summary>
        /// Central unit of the interface. It is taken from the caller and, for an existing
        /// interface, replaced by the central at the interface's own address. It supplies latch
        /// numbers, the available autobus numbers and the type checked in the dimmer limit.
        /// </summary>
        private CentralUnit mCentrale;
        /// <summary>
        /// While true, lsbDaliDimmers_SelectedIndexChanged returns at once without touching the
        /// DALI panels.
        /// </summary>
        private bool mDaliNameLeave;

        /// <summary>
        /// Resource managers built in Initialize from the resources assembly; they supply pictures,
        /// message texts, catalog names and table names.
        /// </summary>
        private ResourceManager RsmPic, RsmOutp, RsmNbt, RsmInt, RsmCatalog;


        /// <summary>
        /// -1 means no output button is selected; SetTLRelLayout tests for it before indexing
        /// mBtnsOutput.
        /// </summary>
        private int _activeButton = -1;

        /// <summary>
        /// Setting a different index runs OnActiveButtonChanged, which resolves and highlights the
        /// output. Setting the same index does nothing, which ends round trips between the buttons
        /// and the load list.
        /// </summary>
        private int ActiveButton
        {
            get { return _activeButton; }
            set
            {
                if (_activeButton == value)
                    return;

                _activeButton = value;
                OnActiveButtonChanged();
            }
        }

        /// <summary>
        /// Output whose options are shown. Only the ActiveOutput property should assign it, so the
        /// event subscription stays paired with the value.
        /// </summary>
        private TTOutput _activeOutput = null;

        private TTOutput ActiveOutput
        {
            get { return _activeOutput; }
            // The setter brackets the change: BeforeActiveOutputChange unsubscribes from the old
            // output, the field changes, and AfterOutputChanged subscribes to the new one and
            // updates the load lists and option editor. Assigning null, as btnOK_Click does, only
            // unsubscribes, because AfterOutputChanged returns on null.
            set
            {
                if (_activeOutput == value)
                    return;
                BeforeActiveOutputChange();
                _activeOutput = value;
                AfterOutputChanged();
            }

        }

        /// <summary>
        /// Used when the dialog is opened from an existing list form; key -1 creates a new
        /// interface of the given type.
        /// </summary>
        public FormOutputDef(int type, int key, FormList parent, CentralUnit c)
        {
            Initialize(type, key, parent, c);
        }
        /// <summary>
        /// Used from the main form; it builds a FormList on FrmMain with the code 204 to act as
        /// parent before the shared initialisation.
        /// </summary>
        public FormOutputDef(int type, int key, FormMain FrmMain, CentralUnit centralUnit)
        {
            Initialize(type, key, new FormList(FrmMain, 204), centralUnit);
        }

        /// <summary>
        /// Resolves the output for the new index through GetCurrentOutput, then paints every
        /// button: the one whose Tag is that same object turns yellow, bold, with a wider border,
        /// and all others go back to the default look. Assigning ActiveOutput here also swaps the
        /// option editor.
        /// </summary>
        private void OnActiveButtonChanged()
        {
            ActiveOutput = GetCurrentOutput(ActiveButton);
            foreach (var btn in mBtnsOutput)
            {
                if (btn.Value.Tag == ActiveOutput)
                {
                    btn.Value.BackColor = Color.Yellow;
                    btn.Value.FlatAppearance.BorderSize = 2;
                    btn.Value.Font = new Font(btn.Value.Font, FontStyle.Bold);                    
                }
                else
                {
                    SetDefaultBtnColor(btn.Value);
                }
            }


            // Group 4 is the group SetMotorLayout handles; the motor editor gets a fresh
            // TTMotorModel around the selected output, which must be a TTMotor in that case.
            if (mOInterface.GetGroup() == 4)
            {
                motorDefinition1.setMotorModel(new TTMotorModel((TTMotor)ActiveOutput), DoipTableManager.Instance.DoipTable);
            }
        }


        /// <summary>
        /// Builds the range label for a new interface from the start numbers returned by
        /// GetNextLatch, slots 0 to 3. Teleloop dimmers always use slot 1, fan controls show slot 3
        /// and the next number, and a fan coil shows slot 3 alone. Other kinds use the first slot
        /// above zero plus that slot's count from GetTotalCounts, minus one. For example slot 0 =
        /// 17 with a count of 8 gives "(17 - 24)". With all three slots at zero the label is empty.
        /// </summary>
        private string getOffseteName(int kind, int[] startIndexes = null)
        {
            if (startIndexes == null)
            {
                startIndexes = GetNextLatch(kind);
            }
            if (kind == (int)Interfaces.TELELOOP_DIMMER)
            {
                return "(" + startIndexes[1] + " - " + (startIndexes[1] + OutputInterface.GetTotalCounts(kind)[1] - 1) + ")";
            }
            else if (kind == (int)Interfaces.OUTX_FAN_CONTROL)
            {
                return "(" + startIndexes[3] + " - " + (startIndexes[3] + 1) + ")";
            }
            else if (kind == (int)Interfaces.NETWORK_16A_FAN_COIL)
            {
                return "(" + startIndexes[3] + ")";
            }
            if (startIndexes[0] > 0)
            {
                return "(" + startIndexes[0] + " - " + (startIndexes[0] + OutputInterface.GetTotalCounts(kind)[0] - 1) + ")";
            }
            else if (startIndexes[1] > 0)
            {
                return "(" + startIndexes[1] + " - " + (startIndexes[1] + OutputInterface.GetTotalCounts(kind)[1] - 1) + ")";
            }
            else if (startIndexes[2] > 0)
            {
                return "(" + startIndexes[2] + " - " + (startIndexes[2] + OutputInterface.GetTotalCounts(kind)[2] - 1) + ")";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Buttons start hidden; LocateAndSizeOutputBtns makes visible only the ones it places for
        /// the chosen kind.
        /// </summary>
        private void InitDesignerLists()
        {
            mBtnsOutput = new SortedList<int, Button>()
        {
            {0,btnOut1},
            {1,btnOut2},
            {2,btnOut3},
            {3,btnOut4},
            {4,btnOut5},
            {5,btnOut6},
            {6,btnOut7},
            {7,btnOut8},
            {8,btnOut9},
            {9,btnOut10},
            {10,btnOut11},
            {11,btnOut12},
            {12,btnOut13},
            {13,btnOut14},
            {14,btnOut15},
            {15,btnOut16},            
        };

            foreach (var btn in mBtnsOutput)
            {
                btn.Value.Visible = false;
            }
        }


        /// <summary>
        /// Order matters here. InitializeComponent must create the controls before
        /// InitDesignerLists collects them, and mCentrale must be set before MakeTempOInterface,
        /// whose new-interface path reads it. The working copy must exist before any combo or list
        /// is filled.
        /// </summary>
        private void Initialize(int type, int key, FormList parent, CentralUnit c)
        {
            mType = type;
            mKey = key;
            mOldKey = key;
            FrmList = parent;

            InitializeComponent();
            InitDesignerLists();

            // A row picked in the load list drives ActiveButton through
            // OutputLoadList_PropertyChanged.
            normalOutputLoadList.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OutputLoadList_PropertyChanged);

            // Enter then runs btnOK_Click and Escape runs btnCancel_Click.
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            RsmInt = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(BelvevikNames).Assembly);
            RsmOutp = new ResourceManager("be.cyladex.resources.Resources.OutputDefForm", typeof(BelvevikNames).Assembly);
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);
            RsmNbt = new ResourceManager("be.cyladex.resources.Resources.NBTTable", typeof(BelvevikNames).Assembly);
            RsmCatalog = new ResourceManager("be.cyladex.resources.Resources.TdsCatalog", typeof(BelvevikNames).Assembly);

            // Only SetFanCoilLayout shows the fan coil editor.
            grbFanCoil.Visible = false;

            if (mKey == -1)
                mNew = true;

            // Assigned before MakeTempOInterface, which uses it for the next free address and
            // latches of a new interface.
            mCentrale = c;

            // Fills mOInterface and mKey; see MakeTempOInterface for the existing and new paths.
            MakeTempOInterface();


            // Kept so btnOK_Click can detect a change of kind and rebuild companion interfaces.
            mOldKind = mOInterface.GetKind();

            // Both load lists get the names resource and the interface kind; the DALI list shows
            // one row for the selected DALI dimmer.
            normalOutputLoadList.SetNamesResourceManager(Classes.Resources.NamesRsm);         
            normalOutputLoadList.SetTTInterface(mOInterface.Kind);
            daliOutputLoadList.SetNamesResourceManager(Classes.Resources.NamesRsm);
            daliOutputLoadList.SetTTInterface(mOInterface.Kind);

            // Each item carries the central's table key as Index and its long description as text.
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.centrales.Count; i++)
                cmbCentrale.Items.Add(new CmbObject((int)DoipTableManager.Instance.DoipTable.centrales.Keys[i], DoipTableManager.Instance.DoipTable.centrales.Values[i].ToLongString()));

            // Selects the interface's own central; when no key matches, the combo stays without
            // selection.
            for (int i = 0; i < cmbCentrale.Items.Count; i++)
            {
                if (((CmbObject)cmbCentrale.Items[i]).Index == mOInterface.Address.CentralUnit)
                {
                    cmbCentrale.SelectedIndex = i;
                    break;
                }
            }
            // Bus 0 hides the bus number, address box and its label.
            if (mOInterface.Address.Autobus == 0)
            {
                cmbBusnr.Visible = false;
                txbAdress.Visible = false;
                label9.Visible = false;
            }
            else
            {
                // Only the bus numbers this central reports as available are offered, each shown
                // as "AUTOBUS n".
                foreach (int b in c.GetAvailableAutobusNumbers())
                    cmbBusnr.Items.Add(new CmbObject(b, "AUTOBUS " + b));

                SelectBus(mOInterface.Address.Autobus);

            }
            // Addresses are stored 100 higher than shown: AutobusAddress 105 appears as 5, and
            // txbAdress_Leave adds the 100 back.
            txbAdress.Text = "" + (mOInterface.Address.AutobusAddress - 100);
            txbName.Text = mOInterface.Name;
            // Selecting the kind in the combo runs cmbOutputType_SelectedIndexChanged while mInit
            // is still true, which sets the picture, positions the buttons and sets up the address
            // controls without resetting mOption or checking free addresses.
            FillCmbOutputTypes();

            // All special panels start hidden; only the layout chosen below shows its own.
            grbDaliDimmer.Visible = false;
            pnlDaliDimmers.Visible = false;
            motorDefinition1.Visible = false;

            // Three layouts: the DALI/DSI/DMX dimmer list, the fan coil editor, or the button grid
            // with the normal load list.
            if (mOInterface.Kind == Interfaces.DALI_DSI_DMX)
            {
                SetDaliDsiDmxLayout();
            }
            else if (mOInterface.Kind == Interfaces.NETWORK_16A_FAN_COIL)
            {
                SetFanCoilLayout();
            }
            else
            {

                // For the button-grid layout the central cannot be changed; the white background
                // keeps the disabled combo readable.
                cmbCentrale.Enabled = false;
                cmbCentrale.BackColor = Color.White;
                // Row count of the load list, for example 8 dimmers plus 8 relays gives 16.
                normalOutputLoadList.LoadCount = GetAmountToFill();

                if (mOInterface.GetGroup() == 4)
                {
                    SetMotorLayout();
                }
                else
                {

                    // When an interface has both dimmers and relays, labels get a letter prefix
                    // (D, R or F) so equal numbers stay apart; otherwise they are bare numbers.
                    bool both = false;
                    int start = 0;
                    if (mOInterface.mDimmers.Count > 0 && mOInterface.mRelays.Count > 0)
                        both = true;

                    if (mOInterface.mDimmers.Count > 0)
                    {
                        // Relays or fans start at row 8 whenever there are dimmers, a fixed offset
                        // that does not depend on the number of dimmers.
                        start += 8;
                        // Labels count from the dimmer start number: with mDimStart 17 and both
                        // kinds present, rows read D17, D18 and so on.
                        int dimTel = mOInterface.mDimStart;
                        for (int i = 0; i < mOInterface.mDimmers.Count; i++)
                        {
                            if (both)
                            {
                                normalOutputLoadList[i].LoadLabel = "D" + (dimTel + i);
                            }
                            else
                            {
                                normalOutputLoadList[i].LoadLabel = "" + (dimTel + i);
                            }
                            // The row and the button get the same object, which is how a click on
                            // either finds the other.
                            normalOutputLoadList[i].Output = GetCurrentOutput(i);
                            mBtnsOutput[i].Tag = normalOutputLoadList[i].Output;
                        }
                    }
                    // Relays are listed only when the interface has no fans, matching
                    // GetAmountToFill, which also leaves relays out when fans exist.
                    if (mOInterface.mRelays.Count > 0 && mOInterface.mFans.Count == 0)
                    {
                        int relTel = mOInterface.mRelStart;
                        int stop = mOInterface.mRelays.Count + start;
                        int j = 0;
                        for (int i = start; i < stop; i++)
                        {
                            if (both)
                            {
                                normalOutputLoadList[i].LoadLabel = "R" + (relTel + j);
                            }
                            else
                            {
                                normalOutputLoadList[i].LoadLabel = "" + (relTel + j);
                            }

                            normalOutputLoadList[i].Output = GetCurrentOutput(i);
                            mBtnsOutput[i].Tag = normalOutputLoadList[i].Output;
                            j++;
                        }
                    }

                    // Fans take the rows the relays would otherwise use, numbered from mFanStart.
                    if(mOInterface.mFans.Count > 0)
                    {
                        int fanTel = mOInterface.mFanStart;
                        int stop = mOInterface.mFans.Count + start;
                        int j = 0;
                        for (int i = start; i < stop; i++)
                        {
                            if (both)
                            {
                                normalOutputLoadList[i].LoadLabel = "F" + (fanTel + j);
                            }
                            else
                            {
                                normalOutputLoadList[i].LoadLabel = "" + (fanTel + j);
                            }

                            normalOutputLoadList[i].Output = GetCurrentOutput(i);
                            mBtnsOutput[i].Tag = normalOutputLoadList[i].Output;
                            j++;
                        }
                    }
                }


                // For these teleloop kinds, outputs whose Option is set are greyed out and cannot
                // be chosen.
                if (mOInterface.Kind == Interfaces.TELELOOP_RELAY || mOInterface.Kind == Interfaces.TELELOOP_DIMMER_EXTENDED)
                    SetTLRelLayout();

                // Selects the first enabled row; its LoadNumber doubles as the button index.
                var singleSelected = normalOutputLoadList.GetOuptItems().FirstOrDefault(x => x.Enabled);
                if (singleSelected != null)
                {
                    SetActiveButton(singleSelected.LoadNumber);
                }
            }

            // From here on, selection handlers treat changes as user edits, and control_Enter
            // waits for the Shown event.
            mInit = false;
            mShown = false;
        }

        /// <summary>
        /// When the user picks a row in the load list, the matching button becomes active. If the
        /// list reports back an item that is already active, the equality check in the ActiveButton
        /// setter stops the round trip.
        /// </summary>
        private void OutputLoadList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveOutputLoadItem")
            {
                ActiveButton = normalOutputLoadList.ActiveOutputLoadItem.LoadNumber;
            }
        }

        /// <summary>
        /// Hides the output list and option box and edits the first fan of the interface, so a fan
        /// coil interface needs at least one entry in mFans; a new one gets it from
        /// CreateFanCoilFunctions.
        /// </summary>
        private void SetFanCoilLayout()
        {
            groupBox1.Visible = false;
            grbOption.Visible = false;
            grbFanCoil.Visible = true;
            fanCoilDefinition1.SetFanCoilFunction((TTFanCoil)mOInterface.mFans.Values[0]);
        }

        /// <summary>
        /// Replaces the picture and button grid with the DALI dimmer list and dimmer panel. A
        /// missing DaliTable is created from the dimmer start and protocol 1.
        /// </summary>
        private void SetDaliDsiDmxLayout()
        {
            grbDaliDimmer.Visible = true;
            pnlDaliDimmers.Visible = true;
            picOutputType.Visible = false;
            groupBox1.Visible = false;
            if (mOInterface.mDaliTable == null)
            {
                mOInterface.mDaliTable = new be.cyladex.dalitable.dalitable.DaliTable(mOInterface.mDimStart, 1); //default dali = 1   
            }

            // Checking the protocol radio runs its CheckedChanged handler, which fills the dimmer
            // list and selects the first dimmer.
            SelectRdbForDaliDsiDmxProtocol();
        }
        /// <summary>
        /// Motor interfaces show four rows labelled from mMotStart; the group box shrinks to the
        /// list height plus 32 pixels for its frame and the motor editor replaces the option box.
        /// </summary>
        private void SetMotorLayout()
        {
            for (int i = 0; i < 4; i++)
            {
                normalOutputLoadList[i].LoadLabel = "" + (mOInterface.mMotStart + i);
                normalOutputLoadList[i].Output = GetCurrentOutput(i);
                mBtnsOutput[i].Tag = normalOutputLoadList[i].Output;
            }

            groupBox1.Height = normalOutputLoadList.Size.Height + 32;
            motorDefinition1.Visible = true;
            grbOption.Visible = false;
        }

        /// <summary>
        /// Any button whose output is a TTRelay with Option set is disabled and greyed, together
        /// with its list row; other relay buttons are enabled and white. A teleloop relay interface
        /// also locks its bus and address.
        /// </summary>
        private void SetTLRelLayout()
        {
            if(mOInterface.Kind == Interfaces.TELELOOP_RELAY)
            {
                cmbBusnr.Enabled = false;
                txbAdress.Enabled = false;
            }
            foreach (var item in mBtnsOutput)
            {
                TTRelay r = item.Value.Tag as TTRelay;
                if (r != null)
                {
                    item.Value.Enabled = !r.Option;
                    normalOutputLoadList[r].Enabled = !r.Option;
                    if (item.Value.Enabled)
                        item.Value.BackColor = Color.White;
                    else
                        item.Value.BackColor = SystemColors.Control;
                }
            }

            
            // When the active button has just been disabled, selection moves to the lowest enabled
            // button; with none enabled FirstOrDefault gives index 0. The list is then scrolled to
            // the new active row.
            if (ActiveButton != -1 && !mBtnsOutput[ActiveButton].Enabled)
            {
                ActiveButton = mBtnsOutput.Where(x => x.Value.Enabled).Select(x => x.Key).FirstOrDefault();
                pnlOputputList.AutoScrollPosition = normalOutputLoadList.ActiveOutputLoadItem.Location;
            }            
        }

        /// <summary>
        /// Applies a newly chosen kind to the working copy at once, then sets the picture, checks
        /// free addresses, lays out buttons and sets up the address controls. During construction
        /// mInit skips the option reset and the address checks. If the check fails, the combo is
        /// put back on the old kind through selectInterface, which runs this handler again for that
        /// kind.
        /// </summary>
        private void cmbOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Kept so a failed address check can restore the previous kind.
            int oldM = mOInterface.GetKind();

            mOInterface.SetKind(((CmbObject)cmbOutputType.SelectedItem).Index);
            if (!mInit) mOInterface.mOption = 0; //reset naar geen optie als je een ander type nummer kiest

            // Comfort mode is pinned to bus 0 address 107 on the same central; countThis is passed
            // as true here.
            if (mOInterface.Kind == Interfaces.COMFORTMODE)
            {
                CheckAdres(new BusAdres(mOInterface.Address.CentralUnit, 0, 107), true);
            }

            // Chooses the module picture by kind; kinds without a case, such as DALI_DSI_DMX, keep
            // the previous image.
            switch (((CmbObject)cmbOutputType.SelectedItem).Index)
            {
                case (int)Interfaces.D701: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10009O1"); break;
                case (int)Interfaces.D702: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10009O1"); break;
                case (int)Interfaces.D1_8A: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10012O1"); break;
                case (int)Interfaces.D8_8A: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10012O2"); break;
                case (int)Interfaces.D8_16A: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10012O3"); break;
                case (int)Interfaces.DIM4: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10009O4"); break;
                case (int)Interfaces.COMFORTMODE: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10012O4"); break;
                case (int)Interfaces.OUT_DIMMER_88:
                    // The picture depends on mOldCentral: one image for -1, another for 1, and a
                    // third for any other value.
                    if (DoipTableManager.Instance.DoipTable.mOldCentral == -1)
                        picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10115");
                    else if (DoipTableManager.Instance.DoipTable.mOldCentral == 1)
                        picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10040D");
                    else
                        picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10110");
                    break;
                case (int)Interfaces.OUT_TRIPLE_DIMMER: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS10116"); break;
                case (int)Interfaces.ROLLADWATCHDOG: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13608"); break;
                case (int)Interfaces.OUTX_ROLLADWATCHDOG: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13609"); break;
                case (int)Interfaces.NETWORK_TRIPLE_RELAY: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13634"); break;
                case (int)Interfaces.NETWORK_TRIPLE_RELAY_OLD: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13632"); break;
                case (int)Interfaces.NETWORK_TRIPLE_MOTOR: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13644"); break;
                case (int)Interfaces.NETWORK_TRIPLE_MOTOR_OLD: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13642"); break;
                // TELELOOP_RELAY falls through to the TELELOOP_DIMMER picture.
                case (int)Interfaces.TELELOOP_RELAY:
                case (int)Interfaces.TELELOOP_DIMMER: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13610"); break;
                case (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13603"); break;
                case (int)Interfaces.LOGIC: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13525"); break;
                case (int)Interfaces.OUTX_DIMMER_ZC: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13524"); break;
                case (int)Interfaces.OUTX_DIMMER: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13526"); break;
                case (int)Interfaces.LEDTALITE_MODULE: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13100"); break;
                case (int)Interfaces.AUCKLANDHOUSE: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13500"); break;
                case (int)Interfaces.AUCKLANDHOUSE_HUMIDITY: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13501"); break;
                case (int)Interfaces.NETWORK_8xI_BUSPOWERED: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13502"); break;
                case (int)Interfaces.NETWORK_8xI:  picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13512");  break;
                case (int)Interfaces.NETWORK_4xI: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13510"); break;
                case (int)Interfaces.NETWORK_6xI: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13511"); break;
                case (int)Interfaces.COMFORT_825_REAR_PANEL: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13110"); break;
                case (int)Interfaces.TOUCH_85A: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13120"); break;
                case (int)Interfaces.OUTPUT_16RELAIS_92: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13130"); break;
                case (int)Interfaces.OUTX_FAN_CONTROL: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13522"); break;
                case (int)Interfaces.NETWORK_16A_FAN_COIL: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13530"); break;
                case (int)Interfaces.TELELOOP_DIMMER_EXTENDED: picOutputType.Image = (Bitmap)RsmPic.GetObject("TDS13611"); break;
            }

            // A teleloop dimmer also occupies the following address, so that one has to be free as
            // well.
            if (mOInterface.Kind == Interfaces.TELELOOP_DIMMER || mOInterface.Kind == Interfaces.TELELOOP_DIMMER_EXTENDED)
            {
                //indien voorbij 254 stellen we vast dat er geen 2 plaatsjes meer vrij zijn dus te veel, tenzij het het oude nummer is
                if (!mInit && !DoipTableManager.Instance.DoipTable.NextInterfaceFree(mOInterface.Address.GetHashCode()))
                {
                    // The message names the address right after the one in the box, which is the
                    // address that is taken.
                    MessageBox.Show(RsmInt.GetString("msbtext3") + " " + (int.Parse(txbAdress.Text) + 1) + " " + RsmInt.GetString("msbtext4"), "CYLADEX " + FrmList.FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    selectInterface(oldM);
                    return;
                }
            }
            else if (mOInterface.Kind == Interfaces.NETWORK_TRIPLE_FAN_CONTROL)
            {
                if (!mInit)
                {
                    // A triple fan control occupies three more addresses, so each of address + 1
                    // to address + 3 is checked and the first one in use is reported.
                    BusAdres addr = mOInterface.Address;
                    //bovenstaande alle adressen testen
                    for (int i = 1; i <= 3; i++)
                    {
                        if (!DoipTableManager.Instance.DoipTable.InterfaceFree(new BusAdres(addr.CentralUnit, addr.Autobus, addr.AutobusAddress + i).GetHashCode()))
                        {
                            MessageBox.Show(RsmInt.GetString("msbtext3") + " " + (int.Parse(txbAdress.Text) + i) + " " + RsmInt.GetString("msbtext4"), "CYLADEX " + FrmList.FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            selectInterface(oldM);
                            return;
                        }
                    }
                    // Only after all three addresses are free does the option switch to 4.
                    mOInterface.mOption = 4;
                }
            }


            // Buttons are positioned only for a kind that passed the checks.
            SetButtons();
            EnableAdres();
        }

        /// <summary>
        /// Accepts an address from 1 to 99, or from 1 to 66 when the interface sits on the bus
        /// numbered mOldCentral (while that is not -1). Out-of-range or non-numeric input restores
        /// the stored address. A valid value gets 100 added, so 5 becomes 105, and goes through
        /// CheckAdres, which either takes it over or restores the box.
        /// </summary>
        private void txbAdress_Leave(object sender, EventArgs e)
        {
            int bus;
            try
            {
                bus = int.Parse(txbAdress.Text);
                if (bus < 1 || bus > 99)
                {
                    txbAdress.Text = "" + (mOInterface.Address.AutobusAddress - 100);
                    return;
                }
                if (DoipTableManager.Instance.DoipTable.mOldCentral != -1 && mOInterface.Address.Autobus == DoipTableManager.Instance.DoipTable.mOldCentral
                    && bus > 66)
                {
                    txbAdress.Text = "" + (mOInterface.Address.AutobusAddress - 100);
                    return;
                }
                bus += 100;
            }
            catch (FormatException)
            {
                txbAdress.Text = "" + (mOInterface.Address.AutobusAddress - 100);
                return;
            }

            // Uses the selected central and bus combos, so both need a selected item here.
            BusAdres ba = new BusAdres(((CmbObject)cmbCentrale.SelectedItem).Index, ((CmbObject)cmbBusnr.SelectedItem).Index, bus);
            if (!CheckAdres(ba, false))
                txbAdress.Text = "" + (mOInterface.Address.AutobusAddress - 100);
        }

        /// <summary>
        /// Moves the interface to another bus. Programmatic selections under mInit are ignored. If
        /// the new bus is the one numbered mOldCentral and the address is above 166 (shown above
        /// 66), the old bus is reselected. Otherwise the same address is tried on the new bus, and
        /// if it is taken the next free address from 101 upward is searched.
        /// </summary>
        private void cmbBusnr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit) return;
            BusAdres ba;
            if (DoipTableManager.Instance.DoipTable.mOldCentral != -1 && ((CmbObject)cmbBusnr.SelectedItem).Index == DoipTableManager.Instance.DoipTable.mOldCentral && mOInterface.Address.AutobusAddress > 166)
            {
                for (int i = 0; i < cmbBusnr.Items.Count; i++)
                {
                    if (((CmbObject)cmbBusnr.Items[i]).Index == mOInterface.Address.Autobus)
                    {
                        // mInit is raised around the reselection so this handler does not run
                        // again for it.
                        mInit = true;
                        cmbBusnr.SelectedIndex = i;
                        mInit = false;
                    }
                }
                return;
            }
            // Keeps the current address and only changes the bus.
            ba = new BusAdres(mOInterface.Address.CentralUnit, ((CmbObject)cmbBusnr.SelectedItem).Index, mOInterface.Address.AutobusAddress);
            if (!CheckAdres(ba, true))
            {
                // Each pass asks for the next IO address on this bus from k; the loop stops at the
                // first accepted address or when k reaches 199.
                int k = 101;
                ba = DoipTableManager.Instance.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, true, ((CmbObject)cmbBusnr.SelectedItem).Index, k);
                while (!CheckAdres(ba, true) && k < 199)
                {
                    k++;
                    ba = DoipTableManager.Instance.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, true, ((CmbObject)cmbBusnr.SelectedItem).Index, k);
                }
                if (!CheckAdres(ba, true))
                {
                    // No address on the new bus could be used, so the user is told and the
                    // previous bus is selected again.
                    MessageBox.Show("Address " + txbAdress.Text + " is already in use on " + cmbBusnr.SelectedItem + " or the maximum number of interfaces is reached on this bus", "CYLADEX " + Classes.Resources.NamesRsm.GetString("Domotic_System"));
                    for (int i = 0; i < cmbBusnr.Items.Count; i++)
                    {
                        if (((CmbObject)cmbBusnr.Items[i]).Index == mOInterface.Address.Autobus)
                        {
                            mInit = true;
                            cmbBusnr.SelectedIndex = i;
                            mInit = false;
                        }
                    }
                    return;
                }
                // mInit is raised while writing the found address back into the box; CheckAdres
                // has already stored it in the working copy and mKey.
                mInit = true;
                txbAdress.Text = "" + (ba.AutobusAddress - 100);
                mInit = false;
            }
        }

        /// <summary>
        /// Handles a bus number typed into the combo while nothing is selected. A number in the
        /// central's available list is selected. Anything else, whether unparsable or unavailable,
        /// restores the current bus, with the thrown exception sharing that fallback path.
        /// </summary>
        private void cmbBusnr_TextChanged(object sender, EventArgs e)
        {
            if (mInit || cmbBusnr.Text.Trim().Equals("") || cmbBusnr.SelectedIndex != -1)
                return;
            try
            {
                int i = int.Parse(cmbBusnr.Text);
                if (mCentrale.GetAvailableAutobusNumbers().Contains(i))
                    SelectBus(i);
                else
                    throw new Exception();
            }
            catch (Exception)
            {
                mInit = true;
                SelectBus(mOInterface.Address.Autobus);
                mInit = false;
            }
        }

        /// <summary>
        /// Leaving the combo with no selection puts the current bus back, so a bus is always
        /// selected afterwards.
        /// </summary>
        private void cmbBusnr_Leave(object sender, EventArgs e)
        {
            if (cmbBusnr.SelectedIndex == -1)
            {
                mInit = true;
                SelectBus(mOInterface.Address.Autobus);
                mInit = false;
            }
        }

        /// <summary>
        /// A blank name restores the stored name; any other text is written straight into the
        /// working copy.
        /// </summary>
        private void txbName_Leave(object sender, EventArgs e)
        {
            if (txbName.Text.Trim() == "")
            {
                txbName.Text = mOInterface.Name;
                return;
            }

            mOInterface.Name = txbName.Text;
        }

        /// <summary>
        /// Locks the central combo on the first such edit, then reads the output index from the
        /// sender's Tag and writes the box's text as that output's name.
        /// </summary>
        private void txbNameX_Leave(object sender, EventArgs e)
        {
            if (cmbCentrale.Enabled)
            {
                cmbCentrale.Enabled = false;
                cmbCentrale.BackColor = Color.White;
            }
            int i = int.Parse(((TextBox)sender).Tag.ToString());
            String nm = ((TextBox)sender).Text;
            ((TTDevice)GetCurrentOutput(i)).Name = nm;
        }

        /// <summary>
        /// Focus entering an output button selects it, once the form has been shown. A sender not
        /// found in mBtnsOutput gives index 0.
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            if (!mShown) return;

            int btnIndex = mBtnsOutput.Where(x => x.Value == sender).Select(x => x.Key).FirstOrDefault();
            SetActiveButton(btnIndex);
        }

        /// <summary>
        /// Sets the flag FormOutputDef_FormClosing reads to remove fan functions a new interface
        /// registered, then closes and disposes the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancelled = true;
            // Closed, not only hidden: Mono enables the list again only when its dialog closes.
            Close();
            Dispose();
        }

        /// <summary>
        /// Starts true, so any close other than through OK counts as a cancel.
        /// </summary>
        bool cancelled = true;

        /// <summary>
        /// Stores the working copy in the table. A new interface is added at mKey, with companions
        /// when the list form reports the kind as a multiple type. A changed kind or key rebuilds
        /// the companions at the new place, an unchanged one is replaced in place. After that, fan
        /// functions or teleloop relay options are synced and the list form refreshed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Drops the PropertyChanged subscription on the current output before the dialog goes
            // away.
            ActiveOutput = null;

            // Moving focus to the button raises Leave on a text box still being edited, so its
            // Leave handler commits the name or address before saving; pressing Enter alone does
            // not move focus.
            btnOK.Focus();

            if (mNew)
            {

                DoipTableManager.Instance.DoipTable.ointerfaces.Add(mKey, mOInterface);
                //we need to create extra interfaces
                
                if(FrmList.IsMultipleType(mOInterface.GetKind()))
                {
                    AddExtraInterfaces();
                }
            }
            else if (mOldKind != mOInterface.GetKind() || mKey != mOldKey)
            {
                // Number of consecutive addresses the new kind occupies, so aCounter - 1
                // companions are carried over.
                int aCounter = GetInterfCount(mOInterface.GetKind());

                // The companions at the old keys are cloned and readdressed to follow the new
                // address before the old entry is deleted. For a teleloop dimmer moved to a new
                // address, the relay clone gets the new address + 1.
                OutputInterface[] oldINTFs = new OutputInterface[aCounter];
                for (int i = 1; i < aCounter; i++)
                {
                    oldINTFs[i - 1] = (OutputInterface)DoipTableManager.Instance.DoipTable.ointerfaces[mOldKey + i].Clone();
                    oldINTFs[i - 1].SetOutputInterfaceAddress(new BusAdres(mOInterface.Address.CentralUnit, mOInterface.Address.Autobus, mOInterface.Address.AutobusAddress + i));
                }

                // Removes the interface at its old key.
                DoipTableManager.Instance.DoipTable.DeleteOInterface(mOldKey);

                // Creates fresh companions at the new keys for the new kind.
                AddExtraInterfaces();

                // A clone replaces the fresh companion only when both have the same kind, so
                // companion settings survive a move but not a change of kind.
                for (int i = 1; i < aCounter; i++)
                {
                        //enkel uitvoeren indien het original nog het zelfde type had                    
                        if(((OutputInterface)DoipTableManager.Instance.DoipTable.ointerfaces[mKey + i]).GetKind() == oldINTFs[i-1].GetKind())
                        {
                            DoipTableManager.Instance.DoipTable.ointerfaces[mKey + i] = oldINTFs[i - 1];                        
                        }                    
                }



                DoipTableManager.Instance.DoipTable.ointerfaces.Add(mKey, mOInterface);
            }
            else
                DoipTableManager.Instance.DoipTable.ointerfaces[mKey] = mOInterface;




            // New fan functions were created in the table when the dialog opened. Here the edited
            // copies in mFans replace the table entries with the same keys.
            if (mOInterface.Kind == Interfaces.OUTX_FAN_CONTROL)
            {
                CopyMultiSpeedFanFunctions(DoipTableManager.Instance.DoipTable.ventfncs);
            }
            else if (mOInterface.Kind == Interfaces.NETWORK_16A_FAN_COIL)
            {
                CopyMultiSpeedFanFunctions(DoipTableManager.Instance.DoipTable.fanCoilFunctions);
            }
            else if (mOInterface.Kind == Interfaces.TELELOOP_DIMMER)
            {
                // Mirrors each dimmer's Option onto the relay with the same key in the companion
                // at mKey + 1. Relays that take the option also get room and icon 0 and the
                // dimmer's name. A missing companion or a missing dimmer key raises an exception
                // that is caught, and that relay or the whole step is skipped.
                try
                {
                    OutputInterface tl = DoipTableManager.Instance.DoipTable.ointerfaces[mKey + 1];
                    if (tl.Kind == Interfaces.TELELOOP_RELAY)
                    {
                        foreach (var tlrel in tl.mRelays)
                        {
                            tlrel.Value.Option = mOInterface.mDimmers[tlrel.Key].Option;
                            try
                            {
                                if (mOInterface.mDimmers[tlrel.Key].Option)
                                {
                                    tlrel.Value.Room = 0;
                                    tlrel.Value.Icon = 0;
                                    tlrel.Value.Name = mOInterface.mDimmers[tlrel.Key].Name;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
                catch (Exception)
                {
                    
                }
            }

            // The key is passed on only when the interface is new or has moved.
            if (mNew || mKey != mOldKey)
                FrmList.FillDataGrid(mKey);
            else
                FrmList.FillDataGrid();

            // Marks the project in the main form as having unsaved changes.
            FrmList.FrmMain.SetSaved(false);
            // Cleared so FormOutputDef_FormClosing keeps the fan functions this save just stored.
            cancelled = false;

            Close();
            Dispose();
        }

        /// <summary>
        /// For every fan in the working copy whose key is already in the given table list, stores a
        /// clone of that fan there. Fans with no table entry are skipped.
        /// </summary>
        private void CopyMultiSpeedFanFunctions<T>(TTDeviceList<int, T> list)
            where T : TTMultiSpeedFanBase
        {
            foreach(var item in mOInterface.mFans)
            {
                if(list.ContainsKey(item.Key))
                {
                    list[item.Key] = (T)item.Value.Clone();
                }
            }
        }

        #region Functionselector

        /// <summary>
        /// Forwards the motor editor's edit request with the function, load and central of the
        /// selected function set.
        /// </summary>
        private void fncSelector_Edit_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            TTFncSet set = sender.GetTTFncSet();
            Classes.FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, FrmList, set.mFnc, set.Load, set.mCentrale);
        }

        /// <summary>
        /// Forwards the motor editor's request for a new function of the selected set's function
        /// type.
        /// </summary>
        private void fncSelector_New_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            Classes.FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, FrmList, sender.GetTTFncSet().mFnc);
        }

        #endregion

        /// <summary>
        /// Accepts an address when its key, the address hash code, is free in the table or is the
        /// key the dialog opened with, so an interface can keep its own address. Kinds that occupy
        /// more addresses check those too, with key + i taken as the key of the address i places
        /// further on, as AddExtraInterfaces also does. On success mKey and the working copy's
        /// address are updated; null or a taken address gives false and changes nothing.
        /// </summary>
        private bool CheckAdres(BusAdres ba, bool countThis)
        {
            if (ba == null) return false;
            int k = ba.GetHashCode();
            if (DoipTableManager.Instance.DoipTable.InterfaceFree(k, countThis) || k == mOldKey)
            {
                switch (mOInterface.Kind)
                {
                    case Interfaces.TELELOOP_DIMMER:
                        // A teleloop dimmer also needs the next address free.
                        if (DoipTableManager.Instance.DoipTable.NextInterfaceFree(k, countThis) || k == mOldKey)
                        {
                            mKey = k;
                            mOInterface.SetOutputInterfaceAddress(ba);
                            return true;
                        }
                        return false;
                    case Interfaces.NETWORK_TRIPLE_FAN_CONTROL:

                        // For a triple fan control, keys k + 1 to k + 3 must be free unless k is
                        // the original key.
                        for (int i = 1; i <= 3; i++)
                        {
                            if (!DoipTableManager.Instance.DoipTable.InterfaceFree(k + i, false) && k != mOldKey)
                            {
                                return false;

                            }
                        }


                        mKey = k;
                        mOInterface.SetOutputInterfaceAddress(ba);
                        return true;
                    default:
                        mKey = k;
                        mOInterface.SetOutputInterfaceAddress(ba);
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true for the listed kinds, which EnableAdres treats alike by hiding the bus and
        /// address controls.
        /// </summary>
        private bool IsOldDirectOInterface(int kind)
        {
            switch (kind)
            {
                case (int)Interfaces.D701:
                case (int)Interfaces.D702:
                case (int)Interfaces.D1_8A:
                case (int)Interfaces.D8_8A:
                case (int)Interfaces.D8_16A:
                case (int)Interfaces.DIM4:
                case (int)Interfaces.LEDTALITE_MODULE:
                case (int)Interfaces.COMFORT_825_REAR_PANEL:
                case (int)Interfaces.TOUCH_85A:
                case (int)Interfaces.OUTPUT_16RELAIS_92:
                case (int)Interfaces.OUT_DIMMER_88:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets up the address controls for the current kind. Listed kinds hide the address box and
        /// bus combo and move to bus 0 when mOldCentral is -1. Comfort mode does the same and is
        /// also fixed at address 107. A triple fan control locks address and bus while mOption is
        /// 0. Any other kind enables and shows the address box.
        /// </summary>
        private void EnableAdres()
        {
            if (IsOldDirectOInterface(mOInterface.GetKind()))
            {
                if (DoipTableManager.Instance.DoipTable.mOldCentral == -1)
                    mOInterface.Address.Autobus = 0;

                txbAdress.Enabled = false;
                txbAdress.BackColor = SystemColors.Window;
                txbAdress.Visible = false;
                cmbBusnr.Visible = false;
            }
            else
            {
                switch (mOInterface.Kind)
                {
                    case Interfaces.COMFORTMODE:
                        if (DoipTableManager.Instance.DoipTable.mOldCentral == -1)
                        {
                            mOInterface.Address.Autobus = 0;
                            mOInterface.Address.AutobusAddress = 107;
                        }
                        txbAdress.Enabled = false;
                        txbAdress.BackColor = SystemColors.Window;
                        txbAdress.Visible = false;
                        cmbBusnr.Visible = false;
                        break;
                    case Interfaces.NETWORK_TRIPLE_FAN_CONTROL:
                        if (mOInterface.mOption == 0)
                        {
                            txbAdress.Enabled = false;
                            cmbBusnr.Enabled = false;
                        }
                        else
                        {
                            cmbBusnr.Enabled = true;
                            txbAdress.Enabled = true;
                        }
                        break;
                    default:
                        txbAdress.Enabled = true;
                        txbAdress.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the kind list in a fixed order. Each item carries the kind as Index and a
        /// display name from the catalog resources, except DIM4, whose name comes from the table
        /// names. Selecting the interface's kind at the end runs
        /// cmbOutputType_SelectedIndexChanged.
        /// </summary>
        private void FillCmbOutputTypes()
        {
            cmbOutputType.Items.Clear();

            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.D1_8A, RsmCatalog.GetString("TDS10010O1")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.D8_8A, RsmCatalog.GetString("TDS10010O2")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.D8_16A, RsmCatalog.GetString("TDS10010O3")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.D701, RsmCatalog.GetString("TDS10009O1")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.D702, RsmCatalog.GetString("TDS10009O2")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.TELELOOP_RELAY, RsmCatalog.GetString("TDS13610")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.AUCKLANDHOUSE, RsmCatalog.GetString("TDS13500")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.AUCKLANDHOUSE_HUMIDITY, RsmCatalog.GetString("TDS13501")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_8xI_BUSPOWERED, RsmCatalog.GetString("TDS13502")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_4xI, RsmCatalog.GetString("TDS13510")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_6xI, RsmCatalog.GetString("TDS13511")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_8xI, RsmCatalog.GetString("TDS13512")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.LEDTALITE_MODULE, RsmCatalog.GetString("TDS13100")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.COMFORT_825_REAR_PANEL, RsmCatalog.GetString("TDS13110")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.TOUCH_85A, RsmCatalog.GetString("TDS13120")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUTPUT_16RELAIS_92, RsmCatalog.GetString("TDS13130")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUTX_DIMMER_ZC, RsmCatalog.GetString("TDS13524")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUTX_DIMMER, RsmCatalog.GetString("TDS13526")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.LOGIC, RsmCatalog.GetString("TDS13525")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUT_DIMMER_88, RsmCatalog.GetString("TDS10115")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.COMFORTMODE, RsmCatalog.GetString("MICROS_D")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.DIM4, RsmNbt.GetString("PICOS_DIMMERS")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUT_TRIPLE_DIMMER, RsmCatalog.GetString("TDS10116")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL, RsmCatalog.GetString("TDS13603")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.ROLLADWATCHDOG, RsmCatalog.GetString("TDS13608")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUTX_ROLLADWATCHDOG, RsmCatalog.GetString("TDS13609")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_TRIPLE_RELAY_OLD, RsmCatalog.GetString("TDS13632")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_TRIPLE_RELAY, RsmCatalog.GetString("TDS13634")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_TRIPLE_MOTOR, RsmCatalog.GetString("TDS13644")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_TRIPLE_MOTOR_OLD, RsmCatalog.GetString("TDS13642")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.TELELOOP_DIMMER_EXTENDED, RsmCatalog.GetString("TDS13611")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.TELELOOP_DIMMER, RsmCatalog.GetString("TDS13610")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.DALI_DSI_DMX, RsmCatalog.GetString("TDS13620")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.OUTX_FAN_CONTROL, RsmCatalog.GetString("TDS13522")));
            cmbOutputType.Items.Add(new CmbObject((int)Interfaces.NETWORK_16A_FAN_COIL, RsmCatalog.GetString("TDS13530")));
            selectInterface(mOInterface.GetKind());
        }

        /// <summary>
        /// Selects the first item whose Index equals the kind. With no match the selection stays as
        /// it was and no change event runs.
        /// </summary>
        private void selectInterface(int index)
        {
            for (int i = 0; i < cmbOutputType.Items.Count; i++)
            {
                if (((CmbObject)cmbOutputType.Items[i]).Index == index)
                {
                    cmbOutputType.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the bus item whose Index equals the number; an unknown number leaves the
        /// selection unchanged.
        /// </summary>
        private void SelectBus(int busNr)
        {
            for (int i = 0; i < cmbBusnr.Items.Count; i++)
            {
                if (busNr == ((CmbObject)cmbBusnr.Items[i]).Index)
                {
                    cmbBusnr.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Rows the load list needs: dimmers, motors and fans, plus relays only when there are no
        /// fans. For example 3 dimmers and 4 relays give 7, while 6 relays with 2 fans give 2.
        /// </summary>
        int GetAmountToFill()
        {
            return mOInterface.mDimmers.Count + (mOInterface.mFans.Count > 0 ? 0 : mOInterface.mRelays.Count) + mOInterface.mMotors.Count + mOInterface.mFans.Count;
        }

        /// <summary>
        /// Positions the output buttons for the current kind. Coordinates are in a 320 by 320
        /// design grid that GetWidth and GetHeigth scale to the picture. The locals map onto
        /// LocateAndSizeOutputBtns in order: uY is width, uH height, x and y the step per button, h
        /// and b the x and y offsets, and sT and dX1 the half-way x and y offsets, where -1 means
        /// none.
        /// </summary>
        private void SetButtons()
        {
            int kind = mOInterface.GetKind();

            for (int i = 0; i < 8; i++)
            {

                // Only the first eight buttons get their default captions back; buttons 9 to 16
                // keep theirs.
                mBtnsOutput[i].Text = "" + (i + 1);
            }

            int amountToFill = GetAmountToFill();
            // A fan coil is edited in its own panel, so no buttons are placed.
            if(kind == (int)Interfaces.NETWORK_16A_FAN_COIL)
            {
                amountToFill = 0;
            }



            int uY, uH, x, y, h, b, sT, dX1;
            uY = 0;
            uH = 0;
            x = 0;
            y = 0;
            h = 12;
            b = 0;
            sT = -1;
            dX1 = -1;


            // Kinds without a case keep the zero values above.
            switch ((Interfaces)kind)
            {
                case Interfaces.D701:
                case Interfaces.D702:
                case Interfaces.D1_8A:
                case Interfaces.D8_8A:
                case Interfaces.D8_16A:
                case Interfaces.LEDTALITE_MODULE:
                case Interfaces.COMFORT_825_REAR_PANEL:
                case Interfaces.TOUCH_85A:
                case Interfaces.OUTPUT_16RELAIS_92:
                case Interfaces.AUCKLANDHOUSE:
                case Interfaces.NETWORK_4xI:
                case Interfaces.NETWORK_6xI:
                case Interfaces.NETWORK_8xI:
                case Interfaces.NETWORK_8xI_BUSPOWERED:
                case Interfaces.TELELOOP_RELAY:
                    // These modules carry higher output numbers, so the captions read 9 to 16 and,
                    // for D8_16A, 17 to 24.
                    if (kind == (int)Interfaces.D8_8A || kind == (int)Interfaces.D702)
                    {
                        for (int i = 0; i < 8; i++)
                        {

                            mBtnsOutput[i].Text = "" + (i + 9);
                        }
                    }
                    if (kind == (int)Interfaces.D8_16A)
                    {
                        for (int i = 0; i < 8; i++)
                        {

                            mBtnsOutput[i].Text = "" + (i + 17);
                        }
                    }
                    // One bottom row: 28 by 28 buttons starting at x 12, y 296 and 40 units apart,
                    // so eight buttons end at x 292.
                    uY = 28;
                    uH = 28;
                    x = 40;
                    y = 0;
                    h = 12;
                    b = 296;
                    sT = -1;
                    dX1 = -1;
                    break;
                // Two groups of eight. The first is a row at y 90 starting at x 180, 15 units
                // apart. The second uses buttons 9 to 16 in the standard bottom row. It returns
                // early because both calls are already made.
                case Interfaces.TELELOOP_DIMMER_EXTENDED:
                    uY = 15;
                    uH = 25;
                    x = 15;
                    y = 0;
                    h = 180;
                    b = 90;
                    sT = -1;
                    dX1 = -1;
                    LocateAndSizeOutputBtns(8, uY, uH, x, y, h, b, sT, dX1, 0);
                    //hier start tweede 
                    uY = 28;
                    uH = 28;
                    x = 40;
                    y = 0;
                    h = 12;
                    b = 296;
                    sT = -1;
                    dX1 = -1;
                    LocateAndSizeOutputBtns(8, uY, uH, x, y, h, b, sT, dX1, 8);
                    return;
                case Interfaces.AUCKLANDHOUSE_HUMIDITY:
                    // The half-way x offset splits the row: with four outputs, buttons 0 and 1 sit
                    // at x 25 and 46, buttons 2 and 3 jump to 159 and 180.
                    uY = 15; uH = 28; x = 21; y = 0; h = 25; b = 296; sT = 117; dX1 = -1;
                    break;
                case Interfaces.OUTX_DIMMER:
                    uY = 28;
                    uH = 28;
                    x = 70;
                    y = 0;
                    h = 61;
                    b = 300;
                    sT = 39;
                    dX1 = -1;

                    // After the regular layout the fourth button is moved 10 pixels left, in
                    // screen pixels and not design units; the early return skips the shared call
                    // below.
                    LocateAndSizeOutputBtns(amountToFill, uY, uH, x, y, h, b, sT, dX1, 0);
                    btnOut4.Left -= 10;
                    return;
                case Interfaces.LOGIC:
                    uY = 28; uH = 28; x = 40; y = 0; h = 22; b = 294; sT = 162; dX1 = -1;
                    break;
                case Interfaces.OUTX_DIMMER_ZC:
                    uY = 28;
                    uH = 28;
                    x = 84;
                    y = 0;
                    h = 28;
                    b = 294;
                    sT = -1;
                    dX1 = -1;
                    break;
                // The negative step lays the buttons out right to left: x 119, 93, 67 and so on.
                case Interfaces.DIM4: uY = 18; uH = 24; x = -26; y = 0; h = 119; b = 95; sT = -1; dX1 = -1; break;
                case Interfaces.COMFORTMODE:
                    uY = 35; uH = 24; x = 0; y = 30; h = 36; b = 95; sT = -1; dX1 = -1; break;
                case Interfaces.NETWORK_TRIPLE_RELAY:
                case Interfaces.NETWORK_TRIPLE_RELAY_OLD:
                    uY = 16; uH = 24; x = 16; y = 0; h = 155; b = 305; sT = -1; dX1 = -1; break;
                case Interfaces.NETWORK_TRIPLE_MOTOR:
                    uY = 16; uH = 24; x = 16; y = 0; h = 61; b = 305; sT = 145; dX1 = -1; break;
                case Interfaces.NETWORK_TRIPLE_MOTOR_OLD:
                    uY = 16; uH = 24; x = 16; y = 0; h = 61; b = 305; sT = 145; dX1 = -1;
                    break;
                // The code after the if sets the same geometry on both paths; only system 3 with
                // dimmer start 9 renumbers the captions to 9 to 16.
                case Interfaces.OUT_DIMMER_88:
                    if (DoipTableManager.Instance.DoipTable.mSystem == 3)
                    {
                        uY = 28;
                        uH = 32;
                        x = 0;
                        y = 36;
                        h = 16;
                        b = 62;
                        sT = -1;
                        dX1 = -1;
                        if (mOInterface.mDimStart == 9)
                        {
                            for (int i = 0; i < 8; i++)
                            {

                                mBtnsOutput[i].Text = "" + (i + 9);
                            }
                        }
                    }
                    else
                    {
                        uY = 28;
                    }
                    uH = 32;
                    x = 0;
                    y = 36;
                    h = 16;
                    b = 62;
                    sT = -1;
                    dX1 = -1;
                    break;
                case Interfaces.ROLLADWATCHDOG:
                    uY = 18; uH = 24; x = 18; y = 0; h = 66; b = 332; sT = 106; dX1 = -1; break;
                case Interfaces.OUTX_ROLLADWATCHDOG:
                    uY = 16; uH = 24; x = 16; y = 0; h = 94; b = 332; sT = -1; dX1 = -1; break;
                case Interfaces.TELELOOP_DIMMER:
                    uY = 15; uH = 25; x = 15; y = 0; h = 180; b = 90; sT = -1; dX1 = -1; break;
                case Interfaces.NETWORK_TRIPLE_FAN_CONTROL:
                    uY = 28; uH = 32; x = 0; y = 36; h = 16; b = 62; sT = -1; dX1 = -1; break;
                case Interfaces.OUTX_FAN_CONTROL:
                    uY = 28;
                    uH = 28;
                    x = 60;
                    y = 0;
                    h = 60;
                    b = 294;
                    sT = -1;
                    dX1 = -1;
                    break;
                case Interfaces.DALI_DSI_DMX:
                    // DALI outputs are picked from the dimmer list, so no buttons are placed.
                    amountToFill = 0;
                    break;
            }
            LocateAndSizeOutputBtns(amountToFill, uY, uH, x, y, h, b, sT, dX1, 0);
        }

        /// <summary>
        /// Places nrOfBtnToRelocate buttons from startButton on, in design units. Button i sits at
        /// i * delta + offset, and the half-way offsets replace the normal ones from i = n / 2 on
        /// (integer division, so for n = 3 only button 0 uses the first offsets). A half-way offset
        /// of -1 falls back to the normal one, and a count of 0 places nothing. Every button placed
        /// is made visible; the others keep their visibility.
        /// </summary>
        private void LocateAndSizeOutputBtns(int nrOfBtnToRelocate, int width, int height, int deltaX, int deltaY, int xOffset, int yOffset, int xHalfWayOffset = -1, int yHalfWayOffset = -1, int startButton = 0)
        {
            if (nrOfBtnToRelocate == 0)
                return;
            if (xHalfWayOffset == -1)
                xHalfWayOffset = xOffset;
            if (yHalfWayOffset == -1)
                yHalfWayOffset = yOffset;
            for (int i = 0; i < nrOfBtnToRelocate; i++)
            {
                int xpos, ypos;
                ypos = 0;
                if (i < nrOfBtnToRelocate / 2)
                {
                    xpos = i * deltaX + xOffset;
                    ypos = i * deltaY + yOffset;
                }
                else
                {
                    xpos = i * deltaX + xHalfWayOffset;
                    ypos = i * deltaY + yHalfWayOffset;
                }
                mBtnsOutput[i + startButton].Location = new Point(GetWidth(xpos), GetHeigth(ypos));
                mBtnsOutput[i + startButton].Size = new Size(GetWidth(width), GetHeigth(height));
                mBtnsOutput[i + startButton].Visible = true;
            }
        }

        /// <summary>
        /// Scales a design-grid height to the picture: picture height times h divided by 320. The
        /// integer division runs before the cast to double, so the value is truncated, for example
        /// a height of 250 and h 12 give 3000 / 320 = 9.
        /// </summary>
        private int GetHeigth(int h)
        {
            return (int)Math.Round((double)(picOutputType.Height * h / 320));
        }
        /// <summary>
        /// Same scaling for widths.
        /// </summary>
        private int GetWidth(int w)
        {
            return (int)Math.Round((double)(picOutputType.Width * w / 320));
        }

        /// <summary>
        /// An existing interface is cloned from the table and its own central taken. A new one
        /// starts at bus 0 address 107 for comfort mode or at the next free IO address.
        /// Multi-address kinds then move on until the following addresses are free too. Latch
        /// numbers and a range name are fetched, fan functions created, and mKey set to the address
        /// hash, or -1 when no address was found.
        /// </summary>
        private void MakeTempOInterface()
        {
            if (!mNew)
            {
                mOInterface = (OutputInterface)DoipTableManager.Instance.DoipTable.ointerfaces[mKey].Clone();
                mCentrale = DoipTableManager.Instance.DoipTable.centrales[mOInterface.Address.CentralUnit];
            }
            else
            {
                BusAdres nextFreeAddress;
                if (mType == (int)Interfaces.COMFORTMODE)
                {
                    nextFreeAddress = new BusAdres((int)mCentrale.mNr, 0, 107);
                }
                else
                {
                    nextFreeAddress = DoipTableManager.Instance.DoipTable.GetNextIOAdress(mCentrale, true);
                }

                // A triple fan control needs 4 consecutive addresses and a teleloop dimmer 2. For
                // example, at next free address 110 with amount 4, addresses 111, 112 and 113 must
                // be free and below 200.
                if (mType == (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL || mType == (int)Interfaces.TELELOOP_DIMMER)
                {
                    int amount = 2;
                    if (mType == (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL)
                        amount = 4;

                    bool found = false;
                    while (!found)
                    {
                        found = true;
                        for (int i = 1; i < amount; i++)
                        {
                            if (nextFreeAddress.AutobusAddress + i >= 200) { found = false; break; }
                            BusAdres bsM = new BusAdres(nextFreeAddress.CentralUnit, nextFreeAddress.Autobus, nextFreeAddress.AutobusAddress + i);
                            if (!DoipTableManager.Instance.DoipTable.InterfaceFree(bsM.GetHashCode(), false))
                            {
                                found = false;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // On failure, the search continues from the next free address after
                            // this one; a null result ends the loop.
                            nextFreeAddress = DoipTableManager.Instance.DoipTable.GetNextFreeAddress(nextFreeAddress);
                            if (nextFreeAddress == null) break;

                        }
                    }
                }

                int[] latch = GetNextLatch(mType);

                mOInterface = new OutputInterface(mType, nextFreeAddress, latch[0], latch[1], latch[2], latch[3], getOffseteName(mType, latch));

                // Fan functions are added to the table now, before OK, which is why
                // FormOutputDef_FormClosing removes them when a new dialog is cancelled.
                if (mType == (int)Interfaces.OUTX_FAN_CONTROL)
                {
                    CreateVentilationFunctions(mOInterface, nextFreeAddress);
                }

                if (mType == (int)Interfaces.NETWORK_16A_FAN_COIL)
                {
                    CreateFanCoilFunctions(mOInterface, nextFreeAddress);
                }


                // Mode 4 is the option cmbOutputType_SelectedIndexChanged also sets once all four
                // addresses are free.
                if (mType == (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL)
                    mOInterface.mOption = 4; //we maken dus eigenlijk gewoon alles aan                



                if (nextFreeAddress != null)
                    mKey = nextFreeAddress.GetHashCode();
                else
                    mKey = -1;
            }
        }

        /// <summary>
        /// Fetches one free fan coil function key for the main form's central and throws if there
        /// is none. For each fan it builds a TTFanCoil with function sets 1 to 5, bound to five
        /// consecutive relay loads: fan 0 uses relays 0 to 4, fan 1 relays 5 to 9. Each function
        /// goes into both the table's fan coil list and the interface's mFans under that key.
        /// </summary>
        private void CreateFanCoilFunctions(OutputInterface mOInterface, BusAdres busAddress)
        {
            int key = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress((int)Functions.FRFNC, FrmList.FrmMain.mCentrale.mNr);

            if (key == -1)
                throw new Exception("error finding next available function address");

            for (int i = 0; i < mOInterface.mFanCount; i++)
            {
                var fanCoils = new TTFanCoil("", (short)key, FrmList.FrmMain.mCentrale.mNr, (FanControlType)121, (FanSupportedSpeeds)3);

                //er zijn 5 loads per ventilator, deze moeten we bij de juiste speeds invullen

                short load = mOInterface.mRelays[(i * 5) + 0].Load;
                fanCoils.FunctionSetList.Add(1, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 5) +1].Load;
                fanCoils.FunctionSetList.Add(2, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 5) + 2].Load;
                fanCoils.FunctionSetList.Add(3, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 5) + 3].Load;
                fanCoils.FunctionSetList.Add(4, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 5) + 4].Load;
                fanCoils.FunctionSetList.Add(5, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));

                DoipTableManager.Instance.DoipTable.fanCoilFunctions.Add(key, fanCoils);
                mOInterface.mFans.Add(key, fanCoils);
            }
        }

        /// <summary>
        /// Asks for two free ventilation function keys and throws on -1 for any fan that uses one.
        /// Each fan takes three consecutive relays in descending set order: relay i*3 goes to set
        /// 4, i*3+1 to set 2 and i*3+2 to set 1, so fan 1 maps relays 3, 4 and 5. Each function is
        /// registered in the table's ventilation list and in mFans.
        /// </summary>
        private void CreateVentilationFunctions(OutputInterface mOInterface, BusAdres busAddress)
        {
            var keys = DoipTableManager.Instance.DoipTable.GetNextFunctionAdresses((int)Functions.VENFNC, FrmList.FrmMain.mCentrale.mNr, 2);

            for (int i = 0; i < mOInterface.mFanCount; i++)
            {

                int key = keys[i];

                if (key == -1)
                    throw new Exception("error finding next available function address");

                var ventilatie = new TTVentilation("", (short)key, 0, 11, FrmList.FrmMain.mCentrale.mNr, (FanControlType)101, (FanSupportedSpeeds)4);

                //er zijn 3 loads per ventilator, deze moeten we bij de juiste speeds invullen

                short load = mOInterface.mRelays[(i * 3) + 0].Load;
                ventilatie.FunctionSetList.Add(4, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 3) + 1].Load;
                ventilatie.FunctionSetList.Add(2, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));
                load = mOInterface.mRelays[(i * 3) + 2].Load;
                ventilatie.FunctionSetList.Add(1, new TTFncSet((byte)1, load, (byte)busAddress.CentralUnit, 0, 255, 0));

                DoipTableManager.Instance.DoipTable.ventfncs.Add(key, ventilatie);
                mOInterface.mFans.Add(key, ventilatie);
            }

        }

        /// <summary>
        /// Start numbers for the kind on the current central; callers read slots 0 to 3 and pass
        /// them to OutputInterface as dimmer, relay, motor and fan starts in that order.
        /// </summary>
        private int[] GetNextLatch(int option)
        {
            return DoipTableManager.Instance.DoipTable.GetNextOLatch(option, (int)mCentrale.mNr);
        }

        /// <summary>
        /// Number of consecutive addresses a kind occupies: 2 for teleloop relay and dimmer, 4 for
        /// the triple fan control, otherwise 1.
        /// </summary>
        private int GetInterfCount(int kind)
        {
            switch (kind)
            {
                case (int)Interfaces.TELELOOP_RELAY:
                case (int)Interfaces.TELELOOP_DIMMER:
                    return 2;
                case (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL:
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Creates the companion interfaces at the following keys. A teleloop dimmer gets a relay
        /// interface at address + 1 with its own latches and each dimmer's Option copied to the
        /// relay with the same key. A triple fan control gets three more interfaces at address + 1
        /// to + 3, each with a dimmer start 8 higher, so start 33 gives 41, 49 and 57. Other kinds
        /// get nothing.
        /// </summary>
        private void AddExtraInterfaces()
        {
            switch (mOInterface.Kind)
            {
                case Interfaces.TELELOOP_DIMMER:
                    int[] latch = GetNextLatch((int)Interfaces.TELELOOP_RELAY);
                    OutputInterface interfRelay = new OutputInterface(mOInterface.Name, (int)Interfaces.TELELOOP_RELAY, new BusAdres(mOInterface.Address.CentralUnit, mOInterface.Address.Autobus, mOInterface.Address.AutobusAddress + 1), latch[0], latch[1], latch[2], latch[3]);
                    foreach (var tlDimmer in mOInterface.mDimmers)
                    {
                        interfRelay.mRelays[tlDimmer.Key].Option = tlDimmer.Value.Option;
                    }
                    DoipTableManager.Instance.DoipTable.ointerfaces.Add(mKey + 1, interfRelay);
                    break;
                case Interfaces.NETWORK_TRIPLE_FAN_CONTROL:
                    for (int i = 1; i <= 3; i++)
                    {
                        OutputInterface interf = new OutputInterface(mOInterface.Name, (int)Interfaces.NETWORK_TRIPLE_FAN_CONTROL, new BusAdres(mOInterface.Address.CentralUnit, mOInterface.Address.Autobus, mOInterface.Address.AutobusAddress + i), 0, mOInterface.mDimStart + (i * 8), 0, 0);
                        DoipTableManager.Instance.DoipTable.ointerfaces.Add(mKey + i, interf);
                    }
                    break;
            }
        }

        /***************************** buttons voor outputs ***************************************/

        void btnOut_click(object sender, EventArgs e)
        {
            // A sender not found in mBtnsOutput gives index 0. After the selection the load list
            // scrolls to the active row.
            ActiveButton = mBtnsOutput.Where(x => x.Value == sender).Select(x => x.Key).FirstOrDefault();
            pnlOputputList.AutoScrollPosition = normalOutputLoadList.ActiveOutputLoadItem.Location;
        }

        /// <summary>
        /// A disabled button keeps its grey background from SetTLRelLayout; only enabled buttons
        /// turn white again.
        /// </summary>
        void SetDefaultBtnColor(Button btnOut)
        {
            if (btnOut.Enabled)
                btnOut.BackColor = Color.White;
            btnOut.FlatAppearance.BorderSize = 1;
            btnOut.Font = new Font(btnOut.Font, FontStyle.Regular);            
        }

        /// <summary>
        /// DALI interfaces select by dimmer key in the list box; all other kinds select by button
        /// index.
        /// </summary>
        public void SetActiveButton(int index)
        {
            if (mOInterface.Kind == Interfaces.DALI_DSI_DMX)
            {
                SetActiveDaliOutput(index);
            }
            else
            {
                ActiveButton = index;
            }            
        }        

        private void FormOutputDef_Shown(object sender, EventArgs e)
        {
            mShown = true;
        }

        /// <summary>
        /// Finds the output for a button or row index, trying cases in a fixed order. DALI ignores
        /// the index and uses the list box selection. Fan kinds treat it as a position among mFans
        /// keys. Pure relay, dimmer or motor interfaces use it as a key. Mixed interfaces are
        /// resolved by mType, not the current kind. Any other case shows a message and returns
        /// null.
        /// </summary>
        private TTOutput GetCurrentOutput(int outpnr)
        {
            //nu gaan we alle gevallen afhandelen, doorheen het mengelmoesje van alle mogelijke combo's
            
            if (mOInterface.Kind == Interfaces.DALI_DSI_DMX)
            {
                return mOInterface.mDimmers[GetCurrentDaliIndex()];
            }
            else if(mOInterface.Kind == Interfaces.OUTX_FAN_CONTROL || mOInterface.Kind == Interfaces.NETWORK_16A_FAN_COIL)
            {
                int key = mOInterface.mFans.Keys[outpnr];
                return mOInterface.mFans[key];
            }
            //"pure relinterface/dimmerinterface
            else if (mOInterface.mRelCount > 0 && mOInterface.mDimCount == 0 && mOInterface.mMotCount == 0)
            {
                return mOInterface.mRelays[outpnr];
            }
            else if (mOInterface.mDimCount > 0 && mOInterface.mRelCount == 0 && mOInterface.mMotCount == 0)
            {
                return mOInterface.mDimmers[outpnr];
            }
            else if (mOInterface.mMotCount > 0 && mOInterface.mDimCount == 0 && mOInterface.mRelCount == 0)
            {
                return mOInterface.mMotors[outpnr];
            }
            else if (mType == (int)Interfaces.TELELOOP_DIMMER)
            {
                return mOInterface.mDimmers[outpnr];
            }
            else if (mType == (int)Interfaces.TELELOOP_RELAY)
            {
                return mOInterface.mRelays[outpnr];
            }
            else if (mType == (int)Interfaces.TELELOOP_DIMMER_EXTENDED)
            {
                // Dimmers come first, then relays: with eight of each, index 10 is the third
                // relay.
                return mOInterface.mDimmers.Select(x => x.Value).OfType<TTOutput>().Union(mOInterface.mRelays.Select(x => x.Value).OfType<TTOutput>()).ToArray()[outpnr];
            }
            MessageBox.Show("Problem getting current output!");
            return null;
        }

        /// <summary>
        /// Checks the radio for the table's protocol, DALI for any value other than DMX or DSI.
        /// Checking a radio that was unchecked runs its CheckedChanged handler, which refills the
        /// dimmer list.
        /// </summary>
        private void SelectRdbForDaliDsiDmxProtocol()
        {
            switch (mOInterface.mDaliTable.mProtocol)
            {
                case (int)DaliDsiDmx.DMX:
                    rdbUseForDmx.Checked = true;
                    break;
                case (int)DaliDsiDmx.DSI:
                    rdbUseForDSI.Checked = true;
                    break;
                default:
                    rdbUseForDali.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Switching protocol discards all dimmers, so the user is asked first when any exist.
        /// Answering No checks the radio of the current protocol again, whose handler only refills
        /// the list. Otherwise a new empty DaliTable with the chosen protocol replaces the old one
        /// and the dimmers are cleared.
        /// </summary>
        private void ChangeDaliDsiDmxProtocolTo(int protocol)
        {
            if (mOInterface.mDimmers.Count > 0 &&
            MessageBox.Show(RsmInt.GetString("msbtext1") + "\n" + RsmInt.GetString("msbtext2"),
                                   "CYLADEX " + Classes.Resources.NamesRsm.GetString("Domotic_System"),
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)//if the user cancels 
            {
                SelectRdbForDaliDsiDmxProtocol();
                return;
            }

            mOInterface.mDaliTable = new be.cyladex.dalitable.dalitable.DaliTable(mOInterface.mDimStart, protocol);
            mOInterface.mDimmers.Clear();
        }

        /// <summary>
        /// -1 asks FillLsbDimmers to select the first dimmer.
        /// </summary>
        private void FillLsbDimmers()
        {
            FillLsbDimmers(-1);
        }

        /// <summary>
        /// Rebuilds the list box with one item per dimmer (key as Index, display string from the
        /// table) and sets the horizontal scroll width to the widest text plus 20 pixels. The Add
        /// button follows the table's availability, and Delete stays off until a selection enables
        /// it. With key -1 the first item is selected, or the panels are hidden when the list is
        /// empty; otherwise that key is selected.
        /// </summary>
        private void FillLsbDimmers(int key)
        {
            lsbDaliDimmers.Items.Clear();
            int globWidth = 0;
            Graphics g = lsbDaliDimmers.CreateGraphics();
            foreach (var dimmer in mOInterface.mDimmers)
            {
                string s = DoipTableManager.Instance.DoipTable.GetDisplayString(dimmer.Value);
                lsbDaliDimmers.Items.Add(new CmbObject(dimmer.Key, s));
                globWidth = Math.Max(globWidth, (int)g.MeasureString(s, lsbDaliDimmers.Font).Width);
            }
            lsbDaliDimmers.HorizontalExtent = globWidth + 20;

            btnAddDimmer.Enabled = mOInterface.mDaliTable.GetDimmerAvailable();
            btnDelete.Enabled = false;
            if (key == -1)
            {
                if (lsbDaliDimmers.Items.Count > 0)
                {
                    lsbDaliDimmers.SelectedIndex = 0;
                }
                else
                {
                    grbDaliDimmer.Visible = false;
                    grbOption.Visible = false;
                }
            }
            else
            {
                SetActiveDaliOutput(key);
            }
        }

        /// <summary>
        /// Selects the item whose Index equals the key, or the first item when none matches and
        /// nothing is selected, which runs lsbDaliDimmers_SelectedIndexChanged for a new selection.
        /// </summary>
        public void SetActiveDaliOutput(int key)
        {
            foreach (CmbObject o in lsbDaliDimmers.Items)
            {
                if (o.Index == key)
                {
                    lsbDaliDimmers.SelectedItem = o;
                    break;
                }
            }
            if (lsbDaliDimmers.SelectedItem == null && lsbDaliDimmers.Items.Count > 0)
            {
                lsbDaliDimmers.SelectedIndex = 0;
            }            
        }      
        

        /// <summary>
        /// Offers the free addresses plus the current dimmer's own, sorted, and selects the current
        /// one. mInit is false here after construction, so the selection runs
        /// cmbDMXAddress_SelectedIndexChanged, which writes that same address back.
        /// </summary>
        private void FillCmbDMXAddress(ComboBox cmb)
        {
            cmb.Items.Clear();

            List<int> addr = mOInterface.mDaliTable.GetAvailableAddresses();
            int currentBallastAddress = GetCurrentDaliOutput().GetBallastAddress();
            addr.Add(currentBallastAddress);
            addr.Sort();
            foreach (int i in addr)
            {
                cmb.Items.Add(new CmbObject(i, "" + i));
            }
            foreach (CmbObject o in cmb.Items)
            {
                if (o.Index == currentBallastAddress)
                {
                    cmb.SelectedItem = o;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the ballast grid for the current dimmer. Column 0 is replaced each time:
        /// checkboxes for a group, radio buttons for a single ballast. Rows come in three blocks:
        /// ballasts of this dimmer (ticked, with its dimmer label), free ballasts (unticked), and
        /// ballasts of other dimmers (grey, read-only, with that dimmer's label when one is
        /// assigned). The "BAL " prefix plus the address padded to 2 is parsed back in
        /// dtgBallastList_CellValueChanged.
        /// </summary>
        private void FillDtgBallastList(bool group)
        {
            dtgBallasts.Rows.Clear();
            var available = mOInterface.mDaliTable.GetAvailableAddresses();
            var added = GetCurrentDaliOutput().GetBallastAddresses();
            var fullIntBas = mOInterface.mDaliTable.GetAllAddresses();
            string fncShort = new ShortNames().FncShort[(int)Functions.DIMFNC];
            int currOutpIndex = GetCurrentDaliIndex();

            dtgBallasts.Columns.RemoveAt(0);
            if (group)
                dtgBallasts.Columns.Insert(0, new DataGridViewCheckBoxColumn());
            else
                dtgBallasts.Columns.Insert(0, new be.cyladex.nbtfile.userControls.DataGridViewRadioButtonColumn());
            dtgBallasts.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dtgBallasts.Columns[0].Width = 25;

            foreach (var ba in added)
            {
                DataGridViewRow r = new DataGridViewRow();
                r.CreateCells(dtgBallasts);
                ((DataGridViewCheckBoxCell)r.Cells[0]).Value = true;
                r.Cells[1].Value = "BAL " + ("" + ba).PadLeft(2);
                r.Cells[2].Value = mOInterface.mDaliTable.GetBallastName(ba);
                // The label is the dimmer function's short name followed by the dimmer number, the
                // list index plus mDimStart.
                r.Cells[3].Value = fncShort + ("" + (currOutpIndex + mOInterface.mDimStart));
                dtgBallasts.Rows.Add(r);
            }

            var gray = new DataGridViewCellStyle();
            gray.ForeColor = Color.LightGray;
            gray.SelectionForeColor = Color.LightGray;
            foreach (var ba in available)
            {
                DataGridViewRow r = new DataGridViewRow();
                r.CreateCells(dtgBallasts);
                ((DataGridViewCheckBoxCell)r.Cells[0]).Value = false;
                r.Cells[1].Value = "BAL " + ("" + ba).PadLeft(2);
                r.Cells[2].Value = mOInterface.mDaliTable.GetBallastName(ba);
                dtgBallasts.Rows.Add(r);
            }
            foreach (var ba in fullIntBas)
            {
                if (!added.Contains(ba) && !available.Contains(ba))
                {
                    DataGridViewRow r = new DataGridViewRow();
                    r.CreateCells(dtgBallasts);
                    ((DataGridViewCheckBoxCell)r.Cells[0]).Value = false;
                    r.Cells[1].Value = "BAL " + ("" + ba).PadLeft(2);
                    r.Cells[2].Value = mOInterface.mDaliTable.GetBallastName(ba);
                    r.Cells[0].ReadOnly = true;
                    r.DefaultCellStyle = gray;
                    try
                    {
                        // A ballast the table reports as not assigned keeps an empty dimmer cell.
                        r.Cells[3].Value = fncShort + ("" + (mOInterface.mDaliTable.GetDimmerForBallast(ba) + mOInterface.mDimStart)).PadLeft(3);
                    }
                    catch (be.cyladex.dalitable.exceptions.BallastNotAssignedException) { }
                    dtgBallasts.Rows.Add(r);
                }
            }
        }

        /// <summary>
        /// Key of the selected dimmer in the list box; it needs a selected item.
        /// </summary>
        private int GetCurrentDaliIndex()
        {
            return ((CmbObject)lsbDaliDimmers.SelectedItem).Index;
        }

        /// <summary>
        /// DaliTable entry for the selected dimmer; lsbDaliDimmers_SelectedIndexChanged handles a
        /// null result by disabling the dimmer panel.
        /// </summary>
        private be.cyladex.dalitable.dalitable.DaliDimmer GetCurrentDaliOutput()
        {
            return mOInterface.mDaliTable.GetDaliDimmer(GetCurrentDaliIndex());
        }

        /// <summary>
        /// Each protocol handler acts only for the radio being checked. It changes the protocol
        /// when it differs from the table's and then refills the dimmer list.
        /// </summary>
        private void rdbUseForDali_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbUseForDali.Checked)
                return;
            if (mOInterface.mDaliTable.mProtocol != (int)DaliDsiDmx.DALI)
            {
                ChangeDaliDsiDmxProtocolTo((int)DaliDsiDmx.DALI);
            }
            FillLsbDimmers();
        }

        private void rdbUseForDmx_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbUseForDmx.Checked)
                return;
            if (mOInterface.mDaliTable.mProtocol != (int)DaliDsiDmx.DMX)
            {
                ChangeDaliDsiDmxProtocolTo((int)DaliDsiDmx.DMX);
            }
            FillLsbDimmers();
        }

        private void rdbUseForDSI_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbUseForDSI.Checked)
                return;
            if (mOInterface.mDaliTable.mProtocol != (int)DaliDsiDmx.DSI)
            {
                ChangeDaliDsiDmxProtocolTo((int)DaliDsiDmx.DSI);
            }
            FillLsbDimmers();
        }

        /// <summary>
        /// Refuses a new dimmer when the table's output count plus this interface's dimmers reaches
        /// 504, or when a central of type 6 already has 9 dimmers here. It also stops when the
        /// DaliTable has no dimmer free. The new dimmer takes the smallest unused key: with keys 0,
        /// 1 and 3 it gets 2, and is named and numbered mDimStart + key.
        /// </summary>
        private void btnAddDimmer_Click(object sender, EventArgs e)
        {
            bool limitReached = false;
            if (DoipTableManager.Instance.DoipTable.OutputCount(mOInterface) + mOInterface.mDimmers.Count >= 504)
                limitReached = true;
            if (mCentrale.mType == 6 && mOInterface.mDimmers.Count >= 9)
                limitReached = true;
            if (limitReached)
            {
                MessageBox.Show(RsmOutp.GetString("msbText1"), "CYLADEX " + Classes.Resources.NamesRsm.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!mOInterface.mDaliTable.GetDimmerAvailable())
                return;

            int id = 0;
            while (mOInterface.mDimmers.ContainsKey(id))
            {
                id++;
            }

            mOInterface.mDimmers.Add(id, new TTDimmer("DIM " + (mOInterface.mDimStart + id), 0, 0, (byte)mOInterface.Address.CentralUnit, (short)(mOInterface.mDimStart + id), 0));


            // The dimmer is registered in both mDimmers and the DaliTable under the same key, and
            // the list is refilled with it selected.
            mOInterface.mDaliTable.AddDimmer(id);

            FillLsbDimmers(id);
        }

        /// <summary>
        /// Removes the selected dimmer from both mDimmers and the DaliTable, then selects the first
        /// remaining one.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lsbDaliDimmers.SelectedItem == null)
                return;

            int id = GetCurrentDaliIndex();
            mOInterface.mDimmers.Remove(id);
            mOInterface.mDaliTable.RemoveDimmer(id);

            FillLsbDimmers();
        }

        /// <summary>
        /// Shows the selected dimmer. No selection hides the panels. Otherwise the dimmer becomes
        /// ActiveOutput and the panel shows protocol-specific settings: ballast choice for DALI,
        /// address combo for DMX, nothing extra for DSI.
        /// </summary>
        private void lsbDaliDimmers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mDaliNameLeave) return;
            if (lsbDaliDimmers.SelectedItem == null)
            {
                btnDelete.Enabled = false;

                grbDaliDimmer.Visible = false;
                grbOption.Visible = false;

                return;
            }

            grbDaliDimmer.Visible = true;
            grbOption.Visible = true;

            btnDelete.Enabled = true;

            int daliIndex = GetCurrentDaliIndex();
            ActiveOutput = mOInterface.mDimmers[daliIndex];


            be.cyladex.dalitable.dalitable.DaliDimmer d = GetCurrentDaliOutput();
            if (d == null)
            {
                grbDaliDimmer.Enabled = false;
                return;
            }
            grbDaliDimmer.Enabled = true;


            // The one-row DALI load list shows the dimmer number, mDimStart plus the key.
            daliOutputLoadList.ActiveOutputLoadItem.LoadLabel = "" + (mOInterface.mDimStart + daliIndex);

            if(mOInterface.mDaliTable.mProtocol == (int)DaliDsiDmx.DALI)
            {
                pnlDaliDimmerProperties.Visible = true;
                pnlDxmDimmerProperties.Visible = false;

                // Setting Checked to false and then true always raises CheckedChanged, even when
                // the radio was already checked, so the ballast grid is rebuilt for the newly
                // selected dimmer. The group radio is shown for a group dimmer, or when the table
                // still has a group available.
                if (d.isGroup())
                {
                    rdbDaliGroup.Visible = true;
                    rdbDaliGroup.Checked = false;
                    rdbDaliGroup.Checked = true;
                }
                else
                {
                    rdbDaliGroup.Visible = mOInterface.mDaliTable.GetGroupAvailable();
                    rdbSingleBallast.Checked = false;
                    rdbSingleBallast.Checked = true;
                }
            }
            else if(mOInterface.mDaliTable.mProtocol == (int)DaliDsiDmx.DMX)
            {
                pnlDaliDimmerProperties.Visible = false;
                pnlDxmDimmerProperties.Visible = true;
                FillCmbDMXAddress(cmbDmxAddress);
            }
            else
            {
                pnlDaliDimmerProperties.Visible = false;
                pnlDxmDimmerProperties.Visible = false;
            }

        }

        /// <summary>
        /// A group dimmer is turned into a single-ballast dimmer in the table before the grid shows
        /// radio buttons.
        /// </summary>
        private void rdbSingleBallast_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbSingleBallast.Checked)
            {
                pnlBallastList.Visible = true;
                var dimmer = GetCurrentDaliOutput();
                if (dimmer.isGroup())
                    mOInterface.mDaliTable.ChangeToSingleBallast(dimmer);
                FillDtgBallastList(false);
            }
        }


        /// <summary>
        /// Shows the grid with checkboxes; the table changes only as ballasts are ticked or
        /// cleared.
        /// </summary>
        private void rdbDaliGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbDaliGroup.Checked)
            {
                pnlBallastList.Visible = true;
                var dimmer = GetCurrentDaliOutput();
                FillDtgBallastList(true);
            }
        }

        /// <summary>
        /// Assigns the chosen DMX address to the selected dimmer; selections made under mInit are
        /// ignored.
        /// </summary>
        private void cmbDMXAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(mInit)
            {
                return;
            }
            ComboBox cmb = (ComboBox)sender;

            mOInterface.mDaliTable.SetBallastAddress(GetCurrentDaliIndex(), ((CmbObject)cmb.SelectedItem).Index);           
        }

        /// <summary>
        /// Commits column 0 edits as soon as the cell turns dirty, so CellValueChanged runs on the
        /// click rather than when the cell is left. In the radio column, Value still holds the
        /// committed state here, so true means the row was already selected and the edit is
        /// cancelled. Otherwise the first ticked row, the previous choice, is cleared before the
        /// commit.
        /// </summary>
        private void dtgBallastList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {                   
            if (dtgBallasts.IsCurrentCellDirty)
            {
                if (dtgBallasts.CurrentCell.ColumnIndex == 0)
                {
                    if(dtgBallasts.Columns[0].CellType == typeof(be.cyladex.nbtfile.userControls.DataGridViewRadioButtonCell))
                    {
                        if ((bool)dtgBallasts.CurrentCell.Value) { dtgBallasts.CancelEdit(); return; }
                        foreach (DataGridViewRow row in dtgBallasts.Rows)
                        {
                            if ((bool)row.Cells[0].Value)
                            {
                                row.Cells[0].Value = false;
                                break;
                            }
                        }
                    }

                    dtgBallasts.CommitEdit(DataGridViewDataErrorContexts.Commit);

                }
            }


        }

        /// <summary>
        /// Writes grid edits into the DaliTable; header rows (index -1) are skipped. The ballast
        /// number is parsed from column 1: "BAL  5".Substring(3) gives "  5", which int.Parse reads
        /// as 5.
        /// </summary>
        private void dtgBallastList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            int ballast = int.Parse(dtgBallasts.Rows[e.RowIndex].Cells[1].Value.ToString().Substring(3));
            switch (e.ColumnIndex)
            {
                case 0:
                    // In single mode only a newly ticked row sets the ballast; the cleared
                    // previous row also reaches here and is ignored.
                    if (rdbSingleBallast.Checked)
                    {
                        if ((bool)dtgBallasts.Rows[e.RowIndex].Cells[0].Value)
                        {
                            mOInterface.mDaliTable.SetBallastAddress(GetCurrentDaliIndex(), ballast);
                        }
                    }
                    else
                    {
                        if ((bool)dtgBallasts.Rows[e.RowIndex].Cells[0].Value)
                        {
                            mOInterface.mDaliTable.AddBallastToDimmer(GetCurrentDaliIndex(), ballast);
                        }
                        else
                        {
                            mOInterface.mDaliTable.RemoveBallastFromDimmer(GetCurrentDaliIndex(), ballast);
                        }
                    }
                    break;
                // If the table rejects a name, or the cell is empty, the name is cleared and the
                // cell shows what the table now holds.
                case 2:
                    try
                    {
                        mOInterface.mDaliTable.SetBallastName(ballast, dtgBallasts.Rows[e.RowIndex].Cells[2].Value.ToString());
                    }
                    catch (Exception)
                    {
                        mOInterface.mDaliTable.ClearBallastName(ballast);
                        dtgBallasts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = mOInterface.mDaliTable.GetBallastName(ballast);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets a tooltip for each column; the radio cell type marks the single-ballast mode in
        /// column 0.
        /// </summary>
        private void dtgBallasts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewCell c = dtgBallasts.Rows[e.RowIndex].Cells[e.ColumnIndex];            
            if (e.ColumnIndex == 1)
            {
                c.ToolTipText = "The DALI address for the ballast";
            }
            else if (e.ColumnIndex == 3)
            {
                c.ToolTipText = "The CYLADEX dimmer to which the ballast is assigned";
            }
            else if (e.ColumnIndex == 2)
            {
                c.ToolTipText = "A name for the DALI ballast, click to edit";
            }
            else if(e.ColumnIndex == 0)
            {
                if (c is be.cyladex.nbtfile.userControls.DataGridViewRadioButtonCell)
                {
                    c.ToolTipText = "Indicates if this ballast is the ballast for the current CYLADEX dimmer";
                }
                else
                {
                    c.ToolTipText = "Indicates if this ballast is added to the current CYLADEX dimmer";
                }
            }
        }

        /// <summary>
        /// Disposes both load lists. For a new fan interface that was not saved, it removes the fan
        /// functions MakeTempOInterface registered in the table.
        /// </summary>
        private void FormOutputDef_FormClosing(object sender, FormClosingEventArgs e)
        {
            normalOutputLoadList.Dispose();
            daliOutputLoadList.Dispose();

            if(mNew && cancelled)
            {
                if (mOInterface.Kind == Interfaces.OUTX_FAN_CONTROL)
                {
                    removeMultiSpeedFunctions(DoipTableManager.Instance.DoipTable.ventfncs);
                }
                else if (mOInterface.Kind == Interfaces.NETWORK_16A_FAN_COIL)
                {
                    removeMultiSpeedFunctions(DoipTableManager.Instance.DoipTable.fanCoilFunctions);
                }
            }


            base.OnClosing(e);
        }

        /// <summary>
        /// Removes from the table list every entry whose key is one of the interface's fans.
        /// </summary>
        private void removeMultiSpeedFunctions<T>(TTDeviceList<int, T> list)
            where T : TTMultiSpeedFanBase
        {
            foreach (var item in mOInterface.mFans)
            {
                if (list.ContainsKey(item.Key))
                {
                    list.Remove(item.Key);
                }
            }
        }

        /// <summary>
        /// Points both load lists at the new output and listens for its property changes. An
        /// existing option editor is kept and handed the new output when it supports it for this
        /// kind. Otherwise the option box is cleared and the factory builds a fresh editor for the
        /// interface and output.
        /// </summary>
        private void AfterOutputChanged()
        {
            if (ActiveOutput == null)
                return;

            normalOutputLoadList.ActiveOutput = ActiveOutput;
            daliOutputLoadList.ActiveOutput = ActiveOutput;
            ((TTDevice)ActiveOutput).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ActiveOutput_PropertyChanged);

            TTInterfaceScreenPart screenPart = grbOption.Controls.OfType<TTInterfaceScreenPart>().FirstOrDefault();
            if (screenPart != null && TTInterfaceScreenPartEx.IsDataModelSupported(screenPart, mOInterface.Kind, ActiveOutput, null))
            {
                screenPart.DataModel = ActiveOutput;
                return;
            }

            grbOption.Controls.Clear();
            TTInterfaceScreenPart newScreenPart = OutputOptionsFactory.GetInterfaceScreen(mOInterface, ActiveOutput);
            grbOption.Controls.Add((UserControl)newScreenPart);
        }

        /// <summary>
        /// Removing a new delegate for the same method and target detaches the one added in
        /// AfterOutputChanged, so an output that is no longer shown stops calling this form.
        /// </summary>
        private void BeforeActiveOutputChange()
        {
            if (ActiveOutput == null)
                return;

            ((TTDevice)ActiveOutput).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ActiveOutput_PropertyChanged);
        }

        /// <summary>
        /// An Option change is copied to a block of four outputs, dimmers 0 to 3 or 4 to 7, and to
        /// relays with the same keys when they exist. Buttons 4 to 7 and 12 and up use the second
        /// block, for example button 13 gives keys 4 to 7, while buttons 8 to 11 use the first.
        /// SetTLRelLayout then greys out the affected buttons. Room or icon changes refresh the
        /// DALI list text while it is visible, keeping the current dimmer selected.
        /// </summary>
        private void ActiveOutput_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Option")
            {
                bool option = ((dynamic)ActiveOutput).Option;
                int start = 0;
                int stop = 4;
                if (ActiveButton >= 4 && ActiveButton < 8 || ActiveButton >= 12)
                {
                    start = 4;
                    stop = 8;
                }
                for (int i = start; i < stop; i++)
                {
                    mOInterface.mDimmers[i].Option = option;
                    if (mOInterface.mRelays.ContainsKey(i))
                        mOInterface.mRelays[i].Option = option;
                }
                SetTLRelLayout();
            }

            if (e.PropertyName == "Room" || e.PropertyName == "Icon")
            {
                if (!lsbDaliDimmers.Visible)
                    return;

                int daliIndex = GetCurrentDaliIndex();
                FillLsbDimmers(daliIndex);
            }
        }
    }
}
