/*
 * Runs the print dialog. A checked list shows either a fixed set of categories, each tagged with
 * an integer code, or one entry per input interface, and radio buttons preset which entries are
 * checked. OK and Preview both call PrepareEngine, which first copies the check marks into mPrint
 * by code or interface key. It then walks the matching collections of the table held by
 * DoipTableManager.Instance and queues their objects on a PrintEngine. mLists records which of the
 * two list contents is shown and decides how mPrint is read. kzenalbezig is raised while a radio
 * handler sets checks itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.resources.Resources;
using System.Resources;

namespace be.cyladex.belvevik.forms
{
    public partial class FormPrint : Form
    {
        /// <summary>
        /// Parent window; supplies the file name handed to PrintEngine and the clock ordering used
        /// for the regime section.
        /// </summary>
        FormMain FrmMain;
        /// <summary>
        /// Selection built by FillPrintList: category code or interface key mapped to whether its
        /// entry is checked. Reading a SortedList key that was never added throws, so every code
        /// tested in PrepareEngine must also be added by FillList(true).
        /// </summary>
        SortedList<int, bool> mPrint;
        /// <summary>
        /// True while clbLists holds the category entries, false while it holds one entry per input
        /// interface; only FillList sets it.
        /// </summary>
        bool mLists;
        /// <summary>
        /// Raised by the preset radio handlers around their SetItemChecked loops, so that
        /// clbLists_ItemCheck does not switch to the custom button for checks the code makes
        /// itself.
        /// </summary>
        bool kzenalbezig;
        /// <summary>
        /// Dialog texts: tooltip titles and bodies and the label of the options entry.
        /// </summary>
        ResourceManager RsmText;
        /// <summary>
        /// Category names used as list entry labels.
        /// </summary>
        ResourceManager RsmPro;

        /// <summary>
        /// InitializeComponent must run first because it creates the tooltips and list used below.
        /// The titles set here replace the fixed ones from the designer. The dialog opens on the
        /// category list, with no entry checked by this code.
        /// </summary>
        public FormPrint(FormMain parent)
        {
            FrmMain = parent;
            InitializeComponent();
            RsmText = new ResourceManager("be.cyladex.resources.Resources.PrintForm", typeof(BelvevikNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(BelvevikNames).Assembly);
            mPrint = new SortedList<int, bool>();
            // Each tooltip gets a localized title and body and is attached to its radio button.
            tipPrintAll.ToolTipTitle = RsmText.GetString("ttText1");
            tipPrintAll.SetToolTip(this.rdbPrintAll, RsmText.GetString("ttText2"));
            tipBasic.ToolTipTitle = RsmText.GetString("ttText3");
            tipBasic.SetToolTip(this.rdbPrintBasic, RsmText.GetString("ttText4"));
            tipCustom.ToolTipTitle = RsmText.GetString("ttText5");
            tipCustom.SetToolTip(this.rdbPrintCustom, RsmText.GetString("ttText6"));
            FillList(true);
        }

        /// <summary>
        /// Refills clbLists from scratch, so all check marks are lost. With true it adds the fixed
        /// categories, each a CmbObject whose Index is the code PrepareEngine and the preset
        /// handlers test. With false it adds one entry per input interface, whose Index is the
        /// interface key. The entry order is only what the user sees; the printed order is set by
        /// PrepareEngine.
        /// </summary>
        private void FillList(bool list)
        {
            clbLists.Items.Clear();
            if (list)
            {
                // There are 31 entries here, and their codes must stay in step with the mPrint
                // lookups in PrepareEngine. A code listed here but never tested is ignored. A code
                // tested there but missing here makes the lookup throw.
                clbLists.Items.Add(new CmbObject(250, RsmPro.GetString("CentralUnits")));
                clbLists.Items.Add(new CmbObject(101, RsmPro.GetString("ROOMS")));
                clbLists.Items.Add(new CmbObject(31, RsmPro.GetString("AUD_ZONES")));
                clbLists.Items.Add(new CmbObject(213, RsmPro.GetString("SENS_ZONES")));
                clbLists.Items.Add(new CmbObject(207, RsmPro.GetString("O_LIST")));
                clbLists.Items.Add(new CmbObject(1, RsmPro.GetString("RELAY_LIST")));
                clbLists.Items.Add(new CmbObject(2, RsmPro.GetString("DIMMER_LIST")));
                clbLists.Items.Add(new CmbObject(103, RsmPro.GetString("MOTOR_LIST")));
                clbLists.Items.Add(new CmbObject(211, RsmPro.GetString("I_LIST")));
                clbLists.Items.Add(new CmbObject(100, RsmPro.GetString("I_INT")));
                clbLists.Items.Add(new CmbObject(8, RsmPro.GetString("LMD")));
                clbLists.Items.Add(new CmbObject(9, RsmPro.GetString("TLM")));
                clbLists.Items.Add(new CmbObject(5, RsmPro.GetString("IDS_Timed")));
                clbLists.Items.Add(new CmbObject(12, RsmPro.GetString("IDS_Motion")));
                clbLists.Items.Add(new CmbObject(6, RsmPro.GetString("IDS_Motor")));
                clbLists.Items.Add(new CmbObject(7, RsmPro.GetString("IDS_FanFnc")));
                clbLists.Items.Add(new CmbObject(19, RsmPro.GetString("IDS_VENTILATION")));
                clbLists.Items.Add(new CmbObject(22, RsmPro.GetString("IDS_FANCOIL")));
                clbLists.Items.Add(new CmbObject(10, RsmPro.GetString("GMD")));
                clbLists.Items.Add(new CmbObject(11, RsmPro.GetString("IDS_Trans")));
                clbLists.Items.Add(new CmbObject(54, RsmPro.GetString("IDS_TpDisp")));
                clbLists.Items.Add(new CmbObject(60, RsmPro.GetString("COND")));
                clbLists.Items.Add(new CmbObject(3, RsmPro.GetString("IDS_ProcesFnc")));
                clbLists.Items.Add(new CmbObject(23, RsmPro.GetString("Calculation")));
                clbLists.Items.Add(new CmbObject(4, RsmPro.GetString("IDS_IfElseFnc")));
                clbLists.Items.Add(new CmbObject(15, RsmPro.GetString("IDS_Flag")));
                clbLists.Items.Add(new CmbObject(217, RsmPro.GetString("IDS_RGB")));
                clbLists.Items.Add(new CmbObject(118, RsmPro.GetString("IDS_STEP")));
                clbLists.Items.Add(new CmbObject(69, RsmPro.GetString("IDS_Regime")));
                clbLists.Items.Add(new CmbObject(202, RsmPro.GetString("IDS_Cardsoft")));
                // The options entry takes its label from the dialog texts rather than from the
                // category resources.
                clbLists.Items.Add(new CmbObject(67, RsmText.GetString("OPTIONS")));
                mLists = true;
            }
            else
            {
                // One entry per input interface, in the key order of iinterfaces. The label is
                // built by the table's MakeString from code 100, the key and the interface's
                // central unit.
                for (int i = 0; i < DoipTableManager.Instance.DoipTable.iinterfaces.Count; i++)
                {
                    String tekst = DoipTableManager.Instance.DoipTable.MakeString(100, DoipTableManager.Instance.DoipTable.iinterfaces.Keys[i], DoipTableManager.Instance.DoipTable.iinterfaces.Values[i].Address.CentralUnit);
                    clbLists.Items.Add(new CmbObject(DoipTableManager.Instance.DoipTable.iinterfaces.Keys[i], tekst));
                }
                mLists = false;
            }
        }

        /// <summary>
        /// Rebuilds mPrint from the current check marks. The argument is expected to match mLists,
        /// which is what PrepareEngine passes.
        /// </summary>
        private void FillPrintList(bool list)
        {
            // Cleared first so that codes or keys from the other list mode cannot linger.
            mPrint.Clear();
            if (!list)
            {
                // In interface mode every interface key is seeded as false. The loop below then
                // overwrites the entries shown in the list with their check state.
                for (int i = 0; i < DoipTableManager.Instance.DoipTable.iinterfaces.Count; i++)
                {
                    mPrint.Add(DoipTableManager.Instance.DoipTable.iinterfaces.Keys[i], false);
                }
            }
            // The indexer setter adds a missing key or overwrites an existing one, so in category
            // mode mPrint ends with exactly the listed codes. For example, with only ROOMS
            // checked, mPrint[101] is true and the other 30 codes are false.
            for (int i = 0; i < clbLists.Items.Count; i++)
            {
                if (clbLists.CheckedIndices.Contains(i))
                {
                    mPrint[((CmbObject)clbLists.Items[i]).Index] = true;
                }
                else
                {
                    mPrint[((CmbObject)clbLists.Items[i]).Index] = false;
                }
            }
        }

        /// <summary>
        /// Builds the job from the current checks, prints it and closes the dialog. Cancelling is
        /// handled by the designer's DialogResult on btnCancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            PrepareEngine().Print();
            Close();
        }

        /// <summary>
        /// Builds a fresh engine on every click and leaves the dialog open, so the user can change
        /// the selection and preview again.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            PrepareEngine().ShowPreview();
        }

        /// <summary>
        /// Turns the selection into a PrintEngine. In category mode, sections are queued in the
        /// fixed order of the if blocks below, not in list order; for example, step functions (118)
        /// are queued before timed functions (5). Most sections queue each object once per
        /// RequiredPages and pass the one-based page number. Some calls omit the page or add a
        /// flag, and these arguments go to AddPrintObject as written.
        /// </summary>
        private PrintEngine PrepareEngine()
        {
            // Must come before any lookup below. Without it the lookups would use the previous
            // selection, or throw on the first use because mPrint starts empty.
            FillPrintList(mLists);
            PrintEngine Engine = new PrintEngine(DoipTableManager.Instance.DoipTable, FrmMain.mFilename);
            DoipTable table = DoipTableManager.Instance.DoipTable;
            if (mLists)
            {
                // Each central unit is queued with its key, page by page; a unit needing 2 pages
                // gives calls with page 1 and page 2.
                if (mPrint[250])
                {
                    for (int i = 0; i < table.centrales.Count; i++)
                    {
                        for (int j = 0; j < table.centrales.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.centrales.Values[i], table.centrales.Keys[i], 250, j + 1);
                        }
                    }
                }
                if (mPrint[101])
                {
                    // This loop begins at position 1 and passes the position i rather than the key
                    // as the object number.
                    for (int i = 1; i < table.rooms.Count; i++)
                    {
                        for (int j = 0; j < table.rooms.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.rooms.Values[i], i, 101, j + 1);
                        }
                    }
                }
                if (mPrint[31])
                {
                    for (int i = 0; i < table.audiozones.Count; i++)
                    {
                        for (int j = 0; j < table.audiozones.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.audiozones.Values[i], table.audiozones.Keys[i], 31, j + 1);
                        }
                    }
                }
                if (mPrint[213])
                {
                    for (int i = 0; i < DoipTableManager.Instance.DoipTable.sensors.Count; i++)
                    {
                        for (int j = 0; j < table.sensors.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.sensors.Values[i], table.sensors.Keys[i], 213, j + 1);
                        }
                    }
                }
                if (mPrint[207])
                {
                    for (int i = 0; i < table.ointerfaces.Count; i++)
                    {
                        for (int j = 0; j < table.ointerfaces.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.ointerfaces.Values[i], table.ointerfaces.Keys[i], 207);
                        }
                    }
                }
                // Relays are grouped per central unit. For each unit it collects the output
                // interfaces on that unit that have relays and are not special relay interfaces.
                // They are keyed by their first relay number, so they come out in ascending order
                // of that number.
                if (mPrint[1])
                {
                    for (int c = 0; c < table.centrales.Count; c++)
                    {
                        SortedList<int, OutputInterface> MySortedList = new SortedList<int, OutputInterface>();
                        for (int i = 0; i < table.ointerfaces.Count; i++)
                        {
                            if ((!table.ointerfaces.Values[i].IsSpecialRelayInterface()) && (table.ointerfaces.Values[i].mRelCount > 0) && (table.ointerfaces.Values[i].Address.CentralUnit == table.centrales.Values[c].mNr))
                            {
                                // SortedList.Add throws if two such interfaces on one unit share
                                // the same start number.
                                MySortedList.Add(table.ointerfaces.Values[i].mRelStart, (table.ointerfaces.Values[i]));
                            }
                        }
                        for (int i = 0; i < MySortedList.Count; i++)
                        {
                            foreach (KeyValuePair<int, TTRelay> KVP in MySortedList.Values[i].mRelays)
                            {
                                for (int j = 0; j < KVP.Value.RequiredPages; j++)
                                {
                                    // The number passed is the interface's start plus the relay's
                                    // key within it: start 16 and key 3 give 19.
                                    Engine.AddPrintObject(KVP.Value, MySortedList.Keys[i] + KVP.Key, 1, j + 1);
                                }
                            }
                        } 
                    }
                }
                // Dimmers use the same per-unit grouping, keyed by the first dimmer number, but
                // without the special-interface test.
                if (mPrint[2])
                {
                    for (int c = 0; c < DoipTableManager.Instance.DoipTable.centrales.Count; c++)
                    {
                        SortedList<int, OutputInterface> MySortedList = new SortedList<int, OutputInterface>();
                        for (int i = 0; i < DoipTableManager.Instance.DoipTable.ointerfaces.Count; i++)
                        {
                            if ((DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].mDimCount > 0) && (DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].Address.CentralUnit == DoipTableManager.Instance.DoipTable.centrales.Values[c].mNr))
                            {
                                MySortedList.Add(DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].mDimStart, (DoipTableManager.Instance.DoipTable.ointerfaces.Values[i]));
                            }
                        }
                        for (int i = 0; i < MySortedList.Count; i++)
                        {
                            foreach (KeyValuePair<int, TTDimmer> KVP in MySortedList.Values[i].mDimmers)
                            {
                                for (int j = 0; j < KVP.Value.RequiredPages; j++)
                                {
                                    // In place of a page number, this call passes whether the
                                    // owning interface is of kind OUTPUT_RELAYDIM.
                                    Engine.AddPrintObject(KVP.Value, MySortedList.Keys[i] + KVP.Key, 2, MySortedList.Values[i].Kind == TTInterface.OUTPUT_RELAYDIM);
                                }
                            }
                        }
                    }
                }
                // Motors use the same grouping for interfaces whose GetGroup returns 4, keyed by
                // their first motor number. The number passed is that start plus the motor's key.
                if (mPrint[103])
                {
                    for (int c = 0; c < DoipTableManager.Instance.DoipTable.centrales.Count; c++)
                    {
                        SortedList<int, OutputInterface> MySortedList = new SortedList<int, OutputInterface>();
                        for (int i = 0; i < DoipTableManager.Instance.DoipTable.ointerfaces.Count; i++)
                        {
                            if ((DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].GetGroup() == 4) && (DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].Address.CentralUnit == DoipTableManager.Instance.DoipTable.centrales.Values[c].mNr))
                            {
                                MySortedList.Add(DoipTableManager.Instance.DoipTable.ointerfaces.Values[i].mMotStart, (DoipTableManager.Instance.DoipTable.ointerfaces.Values[i]));
                            }
                        }
                        for (int i = 0; i < MySortedList.Count; i++)
                        {
                            foreach (KeyValuePair<int, TTMotor> KVP in MySortedList.Values[i].mMotors)
                            {
                                for (int j = 0; j < KVP.Value.RequiredPages; j++)
                                {
                                    Engine.AddPrintObject(KVP.Value, MySortedList.Keys[i] + KVP.Key, 103);
                                }
                            }
                        }
                    }
                }
                if (mPrint[211])
                {
                    for (int i = 0; i < table.iinterfaces.Count; i++)
                    {
                        // Input list: one call per interface with page 1, whatever its
                        // RequiredPages is.
                        Engine.AddPrintObject(table.iinterfaces.Values[i], table.iinterfaces.Keys[i], 211, 1);
                    }
                }
                if (mPrint[100])
                {
                    for (int i = 0; i < table.iinterfaces.Count; i++)
                    {
                        for (int j = 0; j < table.iinterfaces.Values[i].RequiredPages; j++)
                        {
                            // Full interface sheets: one call per page with an extra true
                            // argument, the same call the interface mode makes.
                            Engine.AddPrintObject(table.iinterfaces.Values[i], table.iinterfaces.Keys[i], 100, true, j + 1);
                        }
                    }
                }
                if (mPrint[8])
                {
                    for (int i = 0; i < table.localmoods.Count; i++)
                    {
                        for (int j = 0; j < table.localmoods.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.localmoods.Values[i], table.localmoods.Keys[i], 8, j + 1);
                        }
                    }
                }
                if (mPrint[9])
                {
                    for (int i = 0; i < table.timedlmoods.Count; i++)
                    {
                        for (int j = 0; j < table.timedlmoods.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.timedlmoods.Values[i], table.timedlmoods.Keys[i], 9, true, j + 1);
                        }
                    }
                }
                if (mPrint[118])
                {
                    for (int i = 0; i < table.stepfuncties.Count; i++)
                    {
                        for (int j = 0; j < table.stepfuncties.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.stepfuncties.Values[i], table.stepfuncties.Keys[i], 118);
                        }
                    }
                }
                if (mPrint[217])
                {
                    for (int i = 0; i < table.rgbDimmers.Count; i++)
                    {
                        for (int j = 0; j < table.rgbDimmers.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.rgbDimmers.Values[i], table.rgbDimmers.Keys[i], 217);
                        }
                    }
                }
                if (mPrint[5])
                {
                    for (int i = 0; i < table.timedfncs.Count; i++)
                    {
                        for (int j = 0; j < table.timedfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.timedfncs.Values[i], table.timedfncs.Keys[i], 5);
                        }
                    }
                }
                if (mPrint[12])
                {
                    for (int i = 0; i < table.motionDetectors.Count; i++)
                    {
                        for (int j = 0; j < table.motionDetectors.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.motionDetectors.Values[i], table.motionDetectors.Keys[i], 12);
                        }
                    }
                }
                if (mPrint[6])
                {
                    for (int i = 0; i < table.motorfncs.Count; i++)
                    {
                        for (int j = 0; j < table.motorfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.motorfncs.Values[i], table.motorfncs.Keys[i], 6);                            
                        }
                    }
                }
                if (mPrint[7])
                {
                    for (int i = 0; i < table.fanfncs.Count; i++)
                    {
                        for (int j = 0; j < table.fanfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.fanfncs.Values[i], table.fanfncs.Keys[i], 7);                            
                        }
                    }
                }
                if (mPrint[19])
                {
                    for (int i = 0; i < table.ventfncs.Count; i++)
                    {
                        for (int j = 0; j < table.ventfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.ventfncs.Values[i], table.ventfncs.Keys[i], 19);
                        }
                    }
                }
                if (mPrint[22])
                {
                    for (int i = 0; i < table.fanCoilFunctions.Count; i++)
                    {
                        for (int j = 0; j < table.fanCoilFunctions.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.fanCoilFunctions.Values[i], table.fanCoilFunctions.Keys[i], 22);
                        }
                    }
                }
                if (mPrint[10])
                {
                    for (int i = 0; i < table.generalmoods.Count; i++)
                    {
                        for (int j = 0; j < table.generalmoods.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.generalmoods.Values[i], table.generalmoods.Keys[i], 10);
                        }
                    }
                }
                if (mPrint[11])
                {
                    for (int i = 0; i < table.transfncs.Count; i++)
                    {
                        for (int j = 0; j < table.transfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.transfncs.Values[i], table.transfncs.Keys[i], 11);
                        }
                    }
                }
                if (mPrint[54])
                {
                    for (int i = 0; i < table.messages.Count; i++)
                    {
                        for (int j = 0; j < table.messages.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.messages.Values[i], table.messages.Keys[i], 54);
                        }
                    }
                }
                if (mPrint[60])
                {
                    for (int i = 0; i < table.conditions.Count; i++)
                    {
                        for (int j = 0; j < table.conditions.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.conditions.Values[i], table.conditions.Keys[i], 60);
                        }
                    }
                }
                if (mPrint[3])
                {
                    for (int i = 0; i < table.procesfncs.Count; i++)
                    {
                        for (int j = 0; j < table.procesfncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.procesfncs.Values[i], table.procesfncs.Keys[i], 3);
                        }
                    }
                }
                if (mPrint[23])
                {
                    for (int i = 0; i < table.calculations.Count; i++)
                    {
                        for (int j = 0; j < table.calculations.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.calculations.Values[i], table.calculations.Keys[i], 23);
                        }
                    }
                }
                if (mPrint[4])
                {
                    for (int i = 0; i < table.ifelsefncs.Count; i++)
                    {
                        for (int j = 0; j < table.ifelsefncs.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.ifelsefncs.Values[i], table.ifelsefncs.Keys[i], 4);
                        }
                    }
                }
                if (mPrint[15])
                {
                    for (int i = 0; i < table.flags.Count; i++)
                    {
                        for (int j = 0; j < table.flags.Values[i].RequiredPages; j++)
                        {
                            Engine.AddPrintObject(table.flags.Values[i], table.flags.Keys[i], 15);
                        }
                    }
                }
                // Regime clocks, per central unit, taken in the order returned by
                // FrmMain.SortClocks and grouped by clock list 0 to 3. The first clock of each
                // non-empty list gets extra bits ORed into the unit key. These are 0x0300 for the
                // first such list on the unit and 0x0100 for later ones.
                if (mPrint[69])
                {
                    for (int c = 0; c < table.centrales.Count; c++)
                    {
                        Boolean first = true;
                        List<int> cls = FrmMain.SortClocks(table.centrales.Keys[c]);
                        // A list with no clocks on this unit touches neither flag, so first stays
                        // true until a list actually holds a clock.
                        for (int l = 0; l < 4; l++)
                        {
                            Boolean newline = true;
                            for (int i = 0; i < cls.Count; i++)
                            {
                                // Clocks whose ClockList lies outside 0 to 3 are never queued.
                                if (table.clocks[cls[i]].ClockList == l)
                                {
                                    int list = 0;
                                    if (newline)
                                    {
                                        newline = false;
                                        if (first)
                                        {
                                            first = false;
                                            list = 0x0300;
                                        }
                                        else
                                        {
                                            list = 0x0100;
                                        }
                                    }
                                    // Worked example for unit key 2 with clocks in lists 0 and 2.
                                    // The first clock of list 0 gets 0x0302, the first of list 2
                                    // gets 0x0102, and every other clock gets 2.
                                    Engine.AddPrintObject(table.clocks[cls[i]], (list | table.centrales.Keys[c]), 69);
                                }
                            }
                        } 
                    }
                }
                if (mPrint[202])
                {
                    // The user table is a single object, queued once per required page with number
                    // 0 and no page argument.
                    for (int j = 0; j < table.users.RequiredPages; j++)
                    {
                        Engine.AddPrintObject(table.users, 0, 202);
                    }

                }
                if (mPrint[67])
                {
                    for (int j = 0; j < table.glbVar.RequiredPages; j++)
                    {
                        // The global variables object is queued the same way, with an extra true
                        // argument.
                        Engine.AddPrintObject(table.glbVar, 0, 67, true);
                    }
                }
            }
            else{
                // Interface mode: mPrint holds every interface key in sorted order, so checked
                // interfaces are queued in ascending key order. Each one is queued page by page,
                // as in the category section for code 100.
                for(int i = 0; i< mPrint.Count; i++){              
                    if(mPrint.Values[i]){              
                        int ifkey = mPrint.Keys[i];
                        // Indexing iinterfaces by key throws if a key in mPrint is not in the
                        // table.
                        for(int j = 0; j< table.iinterfaces[ifkey].RequiredPages;j++){					
                            Engine.AddPrintObject(table.iinterfaces[ifkey], ifkey, 100, true, j + 1);
                        }
                    }
                }
            }
            return Engine;
        }

        /// <summary>
        /// Print all: brings back the category list when interfaces are shown, then checks every
        /// entry.
        /// </summary>
        private void rdbPrintAll_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintAll.Checked)
            {
                kzenalbezig = true;
                if (!mLists)
                {
                    FillList(true);
                }
                // kzenalbezig is set, so these checks do not move the selection to the custom
                // button.
                for (int i = 0; i < clbLists.Items.Count; i++)
                {                    
                    clbLists.SetItemChecked(i, true);
                }                
                kzenalbezig = false;
            }
        }

        /// <summary>
        /// Basic: checks the nine structural lists, including central units, relays, dimmers,
        /// motors and all inputs, and unchecks every other entry.
        /// </summary>
        private void rdbPrintBasic_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintBasic.Checked)
            {
                kzenalbezig = true;
                if (!mLists)
                {
                    FillList(true);
                }
                for (int i = 0; i < clbLists.Items.Count; i++)
                {
                    switch (((CmbObject)clbLists.Items[i]).Index)
                    {
                        case 101: //Rooms
                        case 250: //Centrales
                        case 2: //Dimmers
                        case 1: //Relais
                        case 31: //Audio zones
                        case 103: //Motor
                        case 213: //Sensor list
                        case 207: //Output list
                        case 211: //Alle ingangen
                            clbLists.SetItemChecked(i, true);
                            break;
                        default:
                            clbLists.SetItemChecked(i, false);
                            break;
                    }
                }
                kzenalbezig = false;
            }
        }

        /// <summary>
        /// Functions: unchecks the structural lists and the interface sheets (100) and checks
        /// everything else. Central units (250) and options (67) are not in the excluded set, so
        /// they end up checked too.
        /// </summary>
        private void rdbPrintFunctions_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintFunctions.Checked)
            {
                kzenalbezig = true;
                if (!mLists)
                {
                    FillList(true);
                }
                for (int i = 0; i < clbLists.Items.Count; i++)
                {
                    switch (((CmbObject)clbLists.Items[i]).Index)
                    {
                        case 101: //Rooms
                        case 2: //Dimmers
                        case 1: //Relais
                        case 31: //Audio zones
                        case 103: //Motor
                        case 213: //Sensor list
                        case 207: //Output list
                        case 100: //Interface
                        case 211: //Alle ingangen
                            clbLists.SetItemChecked(i, false);
                            break;
                        default:
                            clbLists.SetItemChecked(i, true);
                            break;
                    }
                }
                kzenalbezig = false;
            }
        }

        /// <summary>
        /// Interfaces: checks only the input list (211) and the interface sheets (100).
        /// </summary>
        private void rdbPrintInterfaces_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintInterfaces.Checked)
            {
                kzenalbezig = true;
                if (!mLists)
                {
                    FillList(true);
                }
                for (int i = 0; i < clbLists.Items.Count; i++)
                {
                    if ((((CmbObject)clbLists.Items[i]).Index == 211) || (((CmbObject)clbLists.Items[i]).Index == 100))                    
                    {
                        clbLists.SetItemChecked(i, true);
                        
                    }
                    else
                    {
                        clbLists.SetItemChecked(i, false); 
                    }
                }
                kzenalbezig = false;
            }
        }

        /// <summary>
        /// Custom leaves the current checks alone. Only when the interface list is shown does it
        /// reload the categories, which then start unchecked.
        /// </summary>
        private void rdbPrintCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintCustom.Checked)
            {
                if (!mLists)
                {
                    FillList(true);
                }
            }
        }

        /// <summary>
        /// Replaces the category list with one unchecked entry per input interface. From then on,
        /// PrepareEngine prints only the checked interfaces.
        /// </summary>
        private void rdbPrintIInterface_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPrintIInterface.Checked)
            {
                FillList(false);
            }
        }

        /// <summary>
        /// Runs for every check change, including ones made in code, and before the new state is
        /// applied. A manual toggle in the category list moves the radio selection to custom. In
        /// interface mode or inside a preset loop it does nothing.
        /// </summary>
        private void clbLists_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!kzenalbezig)
            {
                if (mLists)
                {
                    // This runs rdbPrintCustom_CheckedChanged, which does nothing further because
                    // mLists is true here.
                    rdbPrintCustom.Checked = true;
                }
            }
        }
    }
}
