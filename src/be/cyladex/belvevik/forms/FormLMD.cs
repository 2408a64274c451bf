/*
 * Edits one entry, a local mood, a timed mood or a step function chosen by option 8, 9 or 118,
 * stored in the shared DoipTable singleton. Initialization reserves a key for a new entry and
 * builds a working TTLocalMood in mLMD. A new entry is added to its table at once, and an existing
 * one is cloned. It then fills the name, room and icon controls and wires ten FncSelector slots,
 * whose events write each slot's output back into mLMD. OK compacts the outputs with CheckMood,
 * writes mLMD into the matching table, refreshes the list form and marks the project unsaved.
 * Cancel or any other close removes a newly added entry again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.belvevik.Classes;
using be.cyladex.resources.Resources;
using NBTTABLE;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// A fixed-size dialog whose layout is adjusted at run time. Timed moods get an extra column of
    /// delay boxes, and the form is resized to fit the output group.
    /// </summary>
    public class FormLMD : Form
    {
        private GroupBox grbName;
        private GroupBox grbOutput;
        private Button btnOK;
        private Button btnCancel;
        private ComboBox cmbRooms;
        private CheckBox cbxToggle;
        private TextBox txbName;
        private ComboBox cmbIcons;
        private Button btnEdit;
        private Button btnNew;
        private Label label3;
        private Label lblIcon;
        private Label lblRoom;
        private TextBox txbDelay0;
        private TextBox txbDelay9;
        private TextBox txbDelay8;
        private TextBox txbDelay7;
        private TextBox txbDelay6;
        private TextBox txbDelay5;
        private TextBox txbDelay4;
        private TextBox txbDelay3;
        private TextBox txbDelay2;
        private TextBox txbDelay1;
        private FncSelector fncSelector9;
        private FncSelector fncSelector8;
        private FncSelector fncSelector7;
        private FncSelector fncSelector6;
        private FncSelector fncSelector5;
        private FncSelector fncSelector4;
        private FncSelector fncSelector3;
        private FncSelector fncSelector2;
        private FncSelector fncSelector1;
        private FncSelector fncSelector0;
        /// <summary>
        /// Table key of the entry being edited. A value of -1 from the caller means a new entry,
        /// and Initialize replaces it with the next free address.
        /// </summary>
        private int mKey;
        /// <summary>
        /// List form refreshed through FillDataGrid after saving or cancelling. Its FrmMain, Rsm
        /// and RsmPS are also handed to the room dialog.
        /// </summary>
        private FormList FrmList;
        /// <summary>
        /// True when the dialog was opened with key -1. It decides whether cancelling removes the
        /// entry and which FillDataGrid overload OK calls.
        /// </summary>
        private bool mNew;
        /// <summary>
        /// Working copy that every handler writes into. It is not stored in the table as an edit
        /// until btnOK_Click.
        /// </summary>
        private TTLocalMood mLMD;
        /// <summary>
        /// Option code 8, 9 or 118. It selects the table, the title texts, the delay column and the
        /// dimmable checkbox.
        /// </summary>
        private int mOption;
        /// <summary>
        /// Three resource sets from the resources assembly: icon names, this form's texts and
        /// messages, and the dimmable label.
        /// </summary>
        private ResourceManager RsmName;
        private ResourceManager RsmLM;
        private ResourceManager RsmPro;
        private CheckBox cbxDimmable;
        /// <summary>
        /// Maps slot numbers 0 to 9 to the designer selectors, so loops can address a slot by
        /// index. The numbers match each selector's Tag.
        /// </summary>
        private SortedList<int, FncSelector> functionSelectors;
        /// <summary>
        /// Same slot numbering for the read-only delay boxes, which are used only for timed moods.
        /// </summary>
        private SortedList<int, TextBox> txbsDelay;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Opens the editor for key on the given list form. Initialize runs inside the constructor,
        /// so a missing free address surfaces as an exception from new FormLMD.
        /// </summary>
        public FormLMD(int key, FormList parent, int opt)
        {
            mKey = key;
            FrmList = parent;
            mOption = opt;
            Initialize();
        }

        /// <summary>
        /// Used without a list form: one is created so that saving and cancelling still have a
        /// FillDataGrid and FrmMain to call.
        /// </summary>
        public FormLMD(int key, FormMain parent, int opt)
        {
            mKey = key;
            FrmList = new FormList(parent, 206);
            mOption = opt;
            Initialize();
        }

        private void Initialize()
        {
            // Must run first, because the lookups and settings below use the controls the designer
            // creates here.
            InitializeComponent();

            // Filled once. After this point code reaches selectors and delay boxes by slot number
            // rather than by field.
            this.functionSelectors = new SortedList<int, FncSelector>();
            this.functionSelectors[0] = this.fncSelector0;
            this.functionSelectors[1] = this.fncSelector1;
            this.functionSelectors[2] = this.fncSelector2;
            this.functionSelectors[3] = this.fncSelector3;
            this.functionSelectors[4] = this.fncSelector4;
            this.functionSelectors[5] = this.fncSelector5;
            this.functionSelectors[6] = this.fncSelector6;
            this.functionSelectors[7] = this.fncSelector7;
            this.functionSelectors[8] = this.fncSelector8;
            this.functionSelectors[9] = this.fncSelector9;
            this.txbsDelay = new SortedList<int, TextBox>();
            this.txbsDelay[0] = this.txbDelay0;
            this.txbsDelay[1] = this.txbDelay1;
            this.txbsDelay[2] = this.txbDelay2;
            this.txbsDelay[3] = this.txbDelay3;
            this.txbsDelay[4] = this.txbDelay4;
            this.txbsDelay[5] = this.txbDelay5;
            this.txbsDelay[6] = this.txbDelay6;
            this.txbsDelay[7] = this.txbDelay7;
            this.txbsDelay[8] = this.txbDelay8;
            this.txbsDelay[9] = this.txbDelay9;

            // Enter triggers btnOK and Escape triggers btnCancel, so both keyboard paths go
            // through the same save and cancel handlers.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Hooked here so that closing the window by any route can take a new placeholder out
            // of the table.
            FormClosing += FormLMD_FormClosing;

            RsmName = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            RsmLM = new ResourceManager("be.cyladex.resources.Resources.LMDForm", typeof(BelvevikNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(BelvevikNames).Assembly);

            // A key of -1 means a new entry. The next free address for this option is reserved,
            // and if none is left an exception is thrown with a message chosen by option.
            if (mKey == -1)
            {
                mNew = true;
                // Asks the table for the next unused key for this option. A return of -1 means
                // none is left.
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(mOption);
                if (mKey == -1)
                {
                    if (mOption == 9)
                    {
                        throw (new Exception(RsmLM.GetString("msbText1")));
                    }
                    else if (mOption == 118)
                    {
                        throw (new Exception(RsmLM.GetString("msbText3")));
                    }
                    else
                    {
                        throw (new Exception(RsmLM.GetString("msbText2")));
                    }
                }
            }
            // mLMD must exist before the combos are filled, because selecting an item raises the
            // handlers that write Room and Icon into it.
            MakeTempLMD();

            // The name box starts from mLMD, and txbName_Leave falls back to mLMD.Name when the
            // box is left blank.
            txbName.Text = mLMD.Name;
            FillcmbRooms();
            FillcmbIcons();

            // Each selector learns which option and slot it belongs to and receives the table to
            // choose functions from. Its four events are routed to the handlers below.
            for (int x = 0; x < 10; x++)
            {
                functionSelectors[x].setParentFnc(mOption);
                functionSelectors[x].setParentIndex(x);
                functionSelectors[x].setTables(DoipTableManager.Instance.DoipTable);
                functionSelectors[x].Changed += fncSelector_Changed;
                functionSelectors[x].TableChanged += fncSelector_TableChanged;
                functionSelectors[x].New_Button_Clicked += fncSelector_New_Button_Clicked;
                functionSelectors[x].Edit_Button_Clicked += this.fncSelector_Edit_Button_Clicked;
            }
            // Called before the toggle is set, so the selectors get an option even when setting
            // Checked leaves the value unchanged and raises no event.
            SetParentOpts();
            // Setting Checked raises cbxToggle_CheckedChanged only when the value changes. That
            // handler re-applies the parent option and output sets.
            cbxToggle.Checked = mLMD.mToggle;
            // Setting Checked raises cbxDimmable_CheckedChanged when the value changes, and that
            // handler writes the same value back into mLMD.
            cbxDimmable.Checked = mLMD.Dimmable;
            cbxDimmable.Text = RsmPro.GetString("DIMMABLE");

            // Timed moods show delay boxes placed 5 px to the right of each selector. This branch
            // sizes the form itself and returns, skipping the shared layout below.
            if (mOption == 9)
            {
                for (int x = 0; x < 10; x++)
                {
                    // Each selector in a timed mood is given the working mood itself.
                    functionSelectors[x].mFunction = mLMD;
                    // Makes the selectors show their delay part, which is hidden for the other
                    // options.
                    functionSelectors[x].DelayVisible = true;
                }
                for (int x = 0; x < 10; x++)
                {
                    txbsDelay[x].Visible = true;
                    // Delay boxes are aligned to each selector's right edge, so the layout follows
                    // whatever width the selectors have.
                    txbsDelay[x].Left = functionSelectors[x].Right + 5;
                }
                Text = RsmLM.GetString("TIMED_TITLE");
                cbxToggle.Text = RsmLM.GetString("Repeat");
                cbxDimmable.Visible = false;
                // SetFunctionsSets must load mOutput into the selectors before FillDelay, because
                // FillDelay reads each selector's Load to decide which boxes to enable.
                SetParentOpts();
                SetFunctionsSets();
                FillDelay();
                // The width covers the selectors plus the delay column with 10 px gaps. The height
                // reaches 10 px below the last selector.
                grbOutput.Size = new Size(fncSelector0.Right + 10 + txbDelay0.Width + 10, fncSelector9.Bottom + 10);

                // The width and height of the borders and title bar are added, so the client area
                // just fits the output group plus a 10 px margin.
                Bounds = new Rectangle(Left, Top, grbOutput.Right + 10, grbOutput.Bottom + 10 + (Size.Height - ClientSize.Height));
                return;
            }
            else if (mOption == 118)
            {
                // Step functions reuse the toggle checkbox with a different label. Options 8 and
                // 118 then share the layout below.
                Text = RsmLM.GetString("STEP_TITLE");
                cbxToggle.Text = RsmLM.GetString("Include_OFF");
                cbxDimmable.Visible = false;
            }
            // Options other than 9 hide the selectors' delay part.
            for (int x = 0; x < 10; x++)
            {
                functionSelectors[x].DelayVisible = false;
            }

            // Same sizing rule as the timed branch, but without the delay column.
            grbOutput.Size = new Size(fncSelector0.Right + 10, fncSelector9.Bottom + 10);
            Bounds = new Rectangle(Left, Top, grbOutput.Right + 10, grbOutput.Bottom + 10 + (Size.Height - ClientSize.Height));
            // Repeated after layout so the selectors hold the current parent option before their
            // output sets are loaded.
            SetParentOpts();
            SetFunctionsSets();
        }

        /// <summary>
        /// Empty slots are compacted first, then the working copy replaces the table entry for this
        /// option. Dimmable groups are only kept for local moods (option 8).
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving focus away from txbName raises its Leave event, which commits a typed name to
            // mLMD before the mood is stored.
            btnOK.Focus();
            // Compacts the outputs in mLMD before it is stored, so the table receives filled slots
            // first.
            CheckMood();
            switch (mOption)
            {
                case 8:
                    // For a new mood this overwrites the placeholder added by MakeTempLMD. For an
                    // edit it replaces the original with the edited clone.
                    DoipTableManager.Instance.DoipTable.localmoods[mKey] = mLMD;
                    if (mLMD.Dimmable)
                    {
                        // The dimmable group for this key is updated or deleted to match the
                        // checkbox. Options 9 and 118 skip this step.
                        DoipTableManager.Instance.DoipTable.UpdateDimmableGroup(mKey);
                    }
                    else
                    {
                        DoipTableManager.Instance.DoipTable.DeleteDimmableGroup(mKey);
                    }
                    break;
                case 9:
                    DoipTableManager.Instance.DoipTable.timedlmoods[mKey] = mLMD;
                    break;
                case 118:
                    DoipTableManager.Instance.DoipTable.stepfuncties[mKey] = mLMD;
                    break;
            }

            // A new entry passes its key to FillDataGrid. An edit refreshes without one.
            if (mNew)
            {
                FrmList.FillDataGrid(mKey);
            }
            else
            {
                FrmList.FillDataGrid();
            }
            // Marks the project as changed so it needs saving.
            FrmList.FrmMain.SetSaved(false);

            // Closed before it is disposed: Mono enables the list again only when its dialog closes.
            DialogResult = DialogResult.OK;
            // DialogResult is already OK here, so FormLMD_FormClosing leaves the new entry in the
            // table.
            Close();
            Dispose();
        }

        /// <summary>
        /// Under option 9 this box is labelled as repeat, and under 118 as including OFF. In every
        /// case it drives mToggle and the selectors' parent option.
        /// </summary>
        private void cbxToggle_CheckedChanged(object sender, EventArgs e)
        {
            mLMD.mToggle = cbxToggle.Checked;
            // The selectors get the new parent option before their output sets are reloaded.
            SetParentOpts();
            SetFunctionsSets();
        }

        private void cbxDimmable_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the working copy. Only option 8 uses the value when saving.
            mLMD.Dimmable = cbxDimmable.Checked;
        }

        /// <summary>
        /// btnCancel also has DialogResult Cancel from the designer, so FormLMD_FormClosing sees a
        /// result other than OK.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (mNew)
            {
                // Only the placeholder added by MakeTempLMD is removed. Edits to an existing entry
                // were made on a clone and are simply dropped.
                switch (mOption)
                {
                    case 8:
                        DoipTableManager.Instance.DoipTable.localmoods.Remove(mKey);
                        break;
                    case 9:
                        DoipTableManager.Instance.DoipTable.timedlmoods.Remove(mKey);
                        break;
                    case 118:
                        DoipTableManager.Instance.DoipTable.stepfuncties.Remove(mKey);
                        break;
                }
            }
            // The grid is refreshed even for an edit, although the table was not changed in that
            // case.
            FrmList.FillDataGrid();
            Close();
            Dispose();
        }

        /// <summary>
        /// A close without OK, by Cancel, the title-bar box or Alt+F4, takes a new entry out of the
        /// table again.
        /// </summary>
        private void FormLMD_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The grid is only refreshed when DeleteFunction reports that it removed something.
            if (mNew && DialogResult != DialogResult.OK && DoipTableManager.Instance.DoipTable.DeleteFunction(mOption, mKey))
            {
                FrmList.FillDataGrid();
            }
        }

        /// <summary>
        /// RoomFree is read before the room dialog opens, so the key a new room receives can be
        /// recognised afterwards. If no room was added, the previous selection is restored.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // Selection and item count are saved, so the handler can tell afterwards whether the
            // room dialog added a room.
            int selected = cmbRooms.SelectedIndex;
            int count = cmbRooms.Items.Count;
            int tocreate = DoipTableManager.Instance.DoipTable.RoomFree();
            // Key -1 opens the room dialog for a new room.
            FormRoom frm = new FormRoom(FrmList, FrmList.FrmMain.GlbVar, FrmList.Rsm, FrmList.RsmPS, -1);
            frm.ShowDialog();
            FillcmbRooms();
            // A larger list means a room was added. Its entry is found by the key captured as
            // tocreate, and selecting it writes that key into mLMD.Room through
            // cmbRooms_SelectedIndexChanged.
            if (cmbRooms.Items.Count > count)
            {
                for (int x = 0; x < cmbRooms.Items.Count; x++)
                {
                    if (((CmbObject)cmbRooms.Items[x]).Index == tocreate)
                    {
                        cmbRooms.SelectedIndex = x;
                        return;
                    }
                }
                return;
            }
            cmbRooms.SelectedIndex = selected;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            int selected = cmbRooms.SelectedIndex;
            // CmbObject.Index holds the room key, not the position in the combo.
            int toEdit = ((CmbObject)cmbRooms.SelectedItem).Index;
            // Room key 0 is never edited. cmbRooms_SelectedIndexChanged also disables btnEdit
            // unless Room > 0.
            if (toEdit == 0)
            {
                return;
            }
            FormRoom frm = new FormRoom(FrmList, FrmList.FrmMain.GlbVar, FrmList.Rsm, FrmList.RsmPS, toEdit);
            frm.ShowDialog();
            // FillcmbRooms clears and rebuilds the list. The previous position is then selected
            // again, which assumes an edit does not change the room count.
            FillcmbRooms();
            cmbRooms.SelectedIndex = selected;
        }

        /// <summary>
        /// The selector's Tag holds its slot number "0" to "9", as set in the designer. For timed
        /// moods the totals are refreshed because a change of load can enable or disable a delay
        /// box.
        /// </summary>
        private void fncSelector_Changed(object sender)
        {
            var fncSelector = (FncSelector)sender;
            int x = int.Parse(fncSelector.Tag.ToString());
            // The slot number from Tag decides which output in mLMD the selector's current set
            // replaces.
            mLMD.mOutput[x] = fncSelector.GetTTFncSet();
            if (mOption == 9)
            {
                FillDelay();
            }
        }

        /// <summary>
        /// Another selector may have changed the table, so all ten reload it. Layout is suspended
        /// while they do.
        /// </summary>
        private void fncSelector_TableChanged(object sender)
        {
            // Suspending layout avoids ten separate relayouts while every selector reloads its
            // lists.
            SuspendLayout();
            for (int x = 0; x < 10; x++)
            {
                functionSelectors[x].setTables(DoipTableManager.Instance.DoipTable);
            }
            ResumeLayout();
        }

        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            // Creating a function is handed off with the function currently chosen in the slot,
            // using the list form as owner.
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, this.FrmList, sender.GetTTFncSet().mFnc);
        }

        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            var container = sender.GetTTFncSet();
            // The slot's function, load and centrale identify what to edit. Whether editing is
            // possible is decided by TryHandle_Edit_Press.
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, this.FrmList, container.mFnc, container.Load, container.mCentrale);
        }

        private void cmbRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Room keys of 0 or below disable btnEdit, which matches the guard in btnEdit_Click.
            mLMD.Room = ((CmbObject)cmbRooms.SelectedItem).Index;
            if (mLMD.Room > 0)
            {
                btnEdit.Enabled = true;
            }
            else
            {
                btnEdit.Enabled = false;
            }
        }

        private void cmbIcons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The stored icon is the CmbObject index, such as 6 for the motor item, not the combo
            // position.
            mLMD.Icon = ((CmbObject)cmbIcons.SelectedItem).Index;
        }

        /// <summary>
        /// A blank or whitespace-only name is rejected and the previous name restored. Other text
        /// is stored as typed, without trimming.
        /// </summary>
        private void txbName_Leave(object sender, EventArgs e)
        {
            // Trim is used only for the test. For example, "  " restores the old name, while "
            // Hall " is stored with its spaces.
            if (txbName.Text.Trim().Equals(""))
            {
                txbName.Text = mLMD.Name;
                return;
            }
            mLMD.Name = txbName.Text;
        }

        /// <summary>
        /// Builds mLMD for the current option. New entries get a default name from a prefix plus
        /// the key, for example "TLM 12", and the key is cast to short.
        /// </summary>
        private void MakeTempLMD()
        {
            switch (mOption)
            {
                case 8:
                    if (mNew)
                    {
                        // A new mood is added to the table at once, so its key counts as taken.
                        // A close without OK removes it again.
                        mLMD = new TTLocalMood("LMD " + mKey, (short)mKey, 8);
                        DoipTableManager.Instance.DoipTable.localmoods.Add(mKey, mLMD);
                    }
                    else
                    {
                        // Existing entries are edited on a clone, so nothing reaches the table
                        // until OK writes the clone back under the same key.
                        mLMD = (TTLocalMood)DoipTableManager.Instance.DoipTable.localmoods[mKey].Clone();
                    }
                    break;
                case 9:
                    if (mNew)
                    {
                        mLMD = new TTLocalMood("TLM " + mKey, (short)mKey, 9);
                        DoipTableManager.Instance.DoipTable.timedlmoods.Add(mKey, mLMD);
                        // A new timed mood starts with the toggle off.
                        mLMD.mToggle = false;
                    }
                    else
                    {
                        mLMD = (TTLocalMood)DoipTableManager.Instance.DoipTable.timedlmoods[mKey].Clone();
                    }
                    break;
                case 118:
                    if (mNew)
                    {
                        mLMD = new TTLocalMood("STEP " + mKey, (short)mKey, 118);
                        DoipTableManager.Instance.DoipTable.stepfuncties.Add(mKey, mLMD);
                    }
                    else
                    {
                        mLMD = (TTLocalMood)DoipTableManager.Instance.DoipTable.stepfuncties[mKey].Clone();
                    }
                    break;
            }
        }

        private void FillcmbRooms()
        {
            cmbRooms.Items.Clear();
            ObjectList<int, Room> rooms = DoipTableManager.Instance.DoipTable.rooms;

            // A missing room list is treated as empty, which leaves the combo empty and Room
            // unchanged.
            if (rooms == null)
            {
                rooms = new ObjectList<int, Room>();
            }

            for (int x = 0; x < rooms.Count; x++)
            {
                // Rooms are added in the list's key order, each with its key as Index and its name
                // as text.
                cmbRooms.Items.Add(new CmbObject(rooms.Keys[x], rooms.Values[x].Name));
            }

            // If no room key matches mLMD.Room, nothing is selected and Room keeps its value.
            for (int x = 0; x < cmbRooms.Items.Count; x++)
            {
                if (((CmbObject)cmbRooms.Items[x]).Index == mLMD.Room)
                {
                    cmbRooms.SelectedIndex = x;
                    break;
                }
            }
        }

        /// <summary>
        /// Icon indices are not contiguous. If mLMD.Icon matches none of them, nothing is selected
        /// and Icon keeps its value.
        /// </summary>
        private void FillcmbIcons()
        {
            // Only these five icon choices are offered. The index stored in mLMD.Icon is the first
            // argument.
            cmbIcons.Items.Add(new CmbObject(0, RsmName.GetString("ICON_None")));
            cmbIcons.Items.Add(new CmbObject(1, RsmName.GetString("ICON_Device")));
            cmbIcons.Items.Add(new CmbObject(2, RsmName.GetString("ICON_Light")));
            cmbIcons.Items.Add(new CmbObject(6, RsmName.GetString("ICON_Motor")));
            cmbIcons.Items.Add(new CmbObject(7, RsmName.GetString("ICON_Mood")));
            // The loop does not stop at a match. With distinct indices, at most one item can
            // match.
            for (int x = 0; x < cmbIcons.Items.Count; x++)
            {
                if (((CmbObject)cmbIcons.Items[x]).Index == mLMD.Icon)
                {
                    cmbIcons.SelectedIndex = x;
                }
            }
        }

        /// <summary>
        /// Shows running totals, not per-slot delays. For example, mDelay {5, 60, 3600} gives "0h
        /// 0m 5s", "0h 1m 5s", "1h 1m 5s".
        /// </summary>
        private void FillDelay()
        {
            SuspendLayout();
            // Delays are summed as seconds, the unit GetTime expects.
            int total = 0;

            for (int x = 0; x < 10; x++)
            {
                total += mLMD.mDelay[x];
                txbsDelay[x].Text = GetTime(total);
            }

            // Slots with no load are blanked and disabled after the totals are written, but their
            // delay is still counted in the later totals.
            for (int x = 0; x < 10; x++)
            {
                // A Load of -1 marks an unassigned slot. Its box is disabled but its delay still
                // stays in the running total.
                if (functionSelectors[x].GetTTFncSet().Load == -1)
                {
                    txbsDelay[x].Text = "";
                    txbsDelay[x].Enabled = false;
                }
                else
                {
                    txbsDelay[x].Enabled = true;
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// Splits seconds into hours, minutes and seconds. For example, 3725 gives "1h 2m 5s".
        /// </summary>
        private string GetTime(int temp)
        {
            // Hours are not wrapped at 24. For example, 90000 gives "25h 0m 0s".
            int hours = temp / 3600;
            temp -= hours * 3600;
            int min = temp / 60;
            temp -= min * 60;
            return hours + "h " + min + "m " + temp + "s";
        }

        /// <summary>
        /// A checked toggle maps to parent option 1, otherwise 0. The same option goes to all ten
        /// selectors.
        /// </summary>
        private void SetParentOpts()
        {
            // Only 0 and 1 are ever passed as parent option from this form.
            int opt = 0;

            if (mLMD.mToggle)
            {
                opt = 1;
            }

            for (int x = 0; x < 10; x++)
            {
                functionSelectors[x].setParentOpt(opt);
            }
        }

        private void SetFunctionsSets()
        {
            for (int x = 0; x < 10; x++)
            {
                // Pushes each stored output into its selector. Run after SetParentOpts so the
                // selector already knows the option it displays under.
                functionSelectors[x].setFncSet(mLMD.mOutput[x]);
            }
        }

        /// <summary>
        /// Runs only from btnOK_Click and rewrites mLMD.mOutput, and for timed moods mLMD.mDelay,
        /// in place.
        /// </summary>
        private void CheckMood()
        {
            // Slots with no load (Load == -1) are reset first, so the compaction below treats them
            // as empty.
            for (int x = 0; x < 10; x++)
            {
                if (mLMD.mOutput[x].Load == -1)
                {
                    // A fresh TTFncSet is used as the empty value that the compaction loop
                    // recognises by mFnc == 0.
                    mLMD.mOutput[x] = new TTFncSet();
                }
            }
            // Slots with mFnc == 0 count as empty here. Each filled slot is bubbled down past
            // empty ones and i steps back to re-check the new position, so the filled slots keep
            // their order. For example [0, 0, A, 0, B] becomes [A, B, 0, 0, 0]. When the step back
            // reaches 0, the i != 0 branch moves on without reading mOutput[-1].
            int i = 1;
            // Each swap moves a filled slot one position lower and steps back. The loop ends once
            // i reaches 10 with no empty slot left before a filled one.
            while (i < 10)
            {
                if (i != 0)
                {
                    if (mLMD.mOutput[i].mFnc != 0)
                    {
                        if (mLMD.mOutput[i - 1].mFnc == 0)
                        {
                            mLMD.mOutput[i - 1] = mLMD.mOutput[i];
                            mLMD.mOutput[i] = new TTFncSet();
                            // In timed moods the delay travels with its output and the vacated
                            // slot's delay is reset to 0. Other options leave mDelay untouched.
                            if (mOption == 9)
                            {
                                // For example, with slot 0 empty at delay 4 and slot 1 holding A
                                // at delay 7, the result is A at delay 7 and an empty slot at
                                // delay 0. The empty slot's delay of 4 is overwritten.
                                mLMD.mDelay[i - 1] = mLMD.mDelay[i];
                                mLMD.mDelay[i] = 0;
                            }
                            i--;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container, then lets the base Form release its
        /// controls and window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLMD));
            this.grbName = new System.Windows.Forms.GroupBox();
            this.cbxDimmable = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblRoom = new System.Windows.Forms.Label();
            this.cbxToggle = new System.Windows.Forms.CheckBox();
            this.txbName = new System.Windows.Forms.TextBox();
            this.cmbIcons = new System.Windows.Forms.ComboBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.cmbRooms = new System.Windows.Forms.ComboBox();
            this.grbOutput = new System.Windows.Forms.GroupBox();
            this.txbDelay9 = new System.Windows.Forms.TextBox();
            this.txbDelay8 = new System.Windows.Forms.TextBox();
            this.txbDelay7 = new System.Windows.Forms.TextBox();
            this.txbDelay6 = new System.Windows.Forms.TextBox();
            this.txbDelay5 = new System.Windows.Forms.TextBox();
            this.txbDelay4 = new System.Windows.Forms.TextBox();
            this.txbDelay3 = new System.Windows.Forms.TextBox();
            this.txbDelay2 = new System.Windows.Forms.TextBox();
            this.txbDelay1 = new System.Windows.Forms.TextBox();
            this.txbDelay0 = new System.Windows.Forms.TextBox();
            this.fncSelector9 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector8 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector7 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector6 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector5 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector4 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector3 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector2 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector0 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbName.SuspendLayout();
            this.grbOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbName
            // 
            this.grbName.Controls.Add(this.cbxDimmable);
            this.grbName.Controls.Add(this.label3);
            this.grbName.Controls.Add(this.lblIcon);
            this.grbName.Controls.Add(this.lblRoom);
            this.grbName.Controls.Add(this.cbxToggle);
            this.grbName.Controls.Add(this.txbName);
            this.grbName.Controls.Add(this.cmbIcons);
            this.grbName.Controls.Add(this.btnEdit);
            this.grbName.Controls.Add(this.btnNew);
            this.grbName.Controls.Add(this.cmbRooms);
            resources.ApplyResources(this.grbName, "grbName");
            this.grbName.Name = "grbName";
            this.grbName.TabStop = false;
            // 
            // cbxDimmable
            // 
            resources.ApplyResources(this.cbxDimmable, "cbxDimmable");
            this.cbxDimmable.Name = "cbxDimmable";
            this.cbxDimmable.CheckedChanged += new System.EventHandler(this.cbxDimmable_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // cbxToggle
            // 
            resources.ApplyResources(this.cbxToggle, "cbxToggle");
            this.cbxToggle.Name = "cbxToggle";
            this.cbxToggle.CheckedChanged += new System.EventHandler(this.cbxToggle_CheckedChanged);
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            this.txbName.Leave += new System.EventHandler(this.txbName_Leave);
            // 
            // cmbIcons
            // 
            this.cmbIcons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIcons.FormattingEnabled = true;
            resources.ApplyResources(this.cmbIcons, "cmbIcons");
            this.cmbIcons.Name = "cmbIcons";
            this.cmbIcons.SelectedIndexChanged += new System.EventHandler(this.cmbIcons_SelectedIndexChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Tag = "0";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Tag = "0";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // cmbRooms
            // 
            this.cmbRooms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRooms.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRooms, "cmbRooms");
            this.cmbRooms.Name = "cmbRooms";
            this.cmbRooms.SelectedIndexChanged += new System.EventHandler(this.cmbRooms_SelectedIndexChanged);
            // 
            // grbOutput
            // 
            this.grbOutput.Controls.Add(this.txbDelay9);
            this.grbOutput.Controls.Add(this.txbDelay8);
            this.grbOutput.Controls.Add(this.txbDelay7);
            this.grbOutput.Controls.Add(this.txbDelay6);
            this.grbOutput.Controls.Add(this.txbDelay5);
            this.grbOutput.Controls.Add(this.txbDelay4);
            this.grbOutput.Controls.Add(this.txbDelay3);
            this.grbOutput.Controls.Add(this.txbDelay2);
            this.grbOutput.Controls.Add(this.txbDelay1);
            this.grbOutput.Controls.Add(this.txbDelay0);
            this.grbOutput.Controls.Add(this.fncSelector9);
            this.grbOutput.Controls.Add(this.fncSelector8);
            this.grbOutput.Controls.Add(this.fncSelector7);
            this.grbOutput.Controls.Add(this.fncSelector6);
            this.grbOutput.Controls.Add(this.fncSelector5);
            this.grbOutput.Controls.Add(this.fncSelector4);
            this.grbOutput.Controls.Add(this.fncSelector3);
            this.grbOutput.Controls.Add(this.fncSelector2);
            this.grbOutput.Controls.Add(this.fncSelector1);
            this.grbOutput.Controls.Add(this.fncSelector0);
            resources.ApplyResources(this.grbOutput, "grbOutput");
            this.grbOutput.Name = "grbOutput";
            this.grbOutput.TabStop = false;
            // 
            // txbDelay9
            // 
            resources.ApplyResources(this.txbDelay9, "txbDelay9");
            this.txbDelay9.Name = "txbDelay9";
            this.txbDelay9.ReadOnly = true;
            this.txbDelay9.Tag = "9";
            // 
            // txbDelay8
            // 
            resources.ApplyResources(this.txbDelay8, "txbDelay8");
            this.txbDelay8.Name = "txbDelay8";
            this.txbDelay8.ReadOnly = true;
            this.txbDelay8.Tag = "8";
            // 
            // txbDelay7
            // 
            resources.ApplyResources(this.txbDelay7, "txbDelay7");
            this.txbDelay7.Name = "txbDelay7";
            this.txbDelay7.ReadOnly = true;
            this.txbDelay7.Tag = "7";
            // 
            // txbDelay6
            // 
            resources.ApplyResources(this.txbDelay6, "txbDelay6");
            this.txbDelay6.Name = "txbDelay6";
            this.txbDelay6.ReadOnly = true;
            this.txbDelay6.Tag = "6";
            // 
            // txbDelay5
            // 
            resources.ApplyResources(this.txbDelay5, "txbDelay5");
            this.txbDelay5.Name = "txbDelay5";
            this.txbDelay5.ReadOnly = true;
            this.txbDelay5.Tag = "5";
            // 
            // txbDelay4
            // 
            resources.ApplyResources(this.txbDelay4, "txbDelay4");
            this.txbDelay4.Name = "txbDelay4";
            this.txbDelay4.ReadOnly = true;
            this.txbDelay4.Tag = "4";
            // 
            // txbDelay3
            // 
            resources.ApplyResources(this.txbDelay3, "txbDelay3");
            this.txbDelay3.Name = "txbDelay3";
            this.txbDelay3.ReadOnly = true;
            this.txbDelay3.Tag = "3";
            // 
            // txbDelay2
            // 
            resources.ApplyResources(this.txbDelay2, "txbDelay2");
            this.txbDelay2.Name = "txbDelay2";
            this.txbDelay2.ReadOnly = true;
            this.txbDelay2.Tag = "2";
            // 
            // txbDelay1
            // 
            resources.ApplyResources(this.txbDelay1, "txbDelay1");
            this.txbDelay1.Name = "txbDelay1";
            this.txbDelay1.ReadOnly = true;
            this.txbDelay1.Tag = "1";
            // 
            // txbDelay0
            // 
            resources.ApplyResources(this.txbDelay0, "txbDelay0");
            this.txbDelay0.Name = "txbDelay0";
            this.txbDelay0.ReadOnly = true;
            this.txbDelay0.Tag = "0";
            // 
            // fncSelector9
            // 
            this.fncSelector9.ColorVisible = false;
            this.fncSelector9.DelayVisible = false;
            this.fncSelector9.FadeEnabled = true;
            this.fncSelector9.LayOut = "SingleLine";
            this.fncSelector9.LevelVisible = true;
            resources.ApplyResources(this.fncSelector9, "fncSelector9");
            this.fncSelector9.Name = "fncSelector9";
            this.fncSelector9.Tag = "9";
            // 
            // fncSelector8
            // 
            this.fncSelector8.ColorVisible = false;
            this.fncSelector8.DelayVisible = false;
            this.fncSelector8.FadeEnabled = true;
            this.fncSelector8.LayOut = "SingleLine";
            this.fncSelector8.LevelVisible = true;
            resources.ApplyResources(this.fncSelector8, "fncSelector8");
            this.fncSelector8.Name = "fncSelector8";
            this.fncSelector8.Tag = "8";
            // 
            // fncSelector7
            // 
            this.fncSelector7.ColorVisible = false;
            this.fncSelector7.DelayVisible = false;
            this.fncSelector7.FadeEnabled = true;
            this.fncSelector7.LayOut = "SingleLine";
            this.fncSelector7.LevelVisible = true;
            resources.ApplyResources(this.fncSelector7, "fncSelector7");
            this.fncSelector7.Name = "fncSelector7";
            this.fncSelector7.Tag = "7";
            // 
            // fncSelector6
            // 
            this.fncSelector6.ColorVisible = false;
            this.fncSelector6.DelayVisible = false;
            this.fncSelector6.FadeEnabled = true;
            this.fncSelector6.LayOut = "SingleLine";
            this.fncSelector6.LevelVisible = true;
            resources.ApplyResources(this.fncSelector6, "fncSelector6");
            this.fncSelector6.Name = "fncSelector6";
            this.fncSelector6.Tag = "6";
            // 
            // fncSelector5
            // 
            this.fncSelector5.ColorVisible = false;
            this.fncSelector5.DelayVisible = false;
            this.fncSelector5.FadeEnabled = true;
            this.fncSelector5.LayOut = "SingleLine";
            this.fncSelector5.LevelVisible = true;
            resources.ApplyResources(this.fncSelector5, "fncSelector5");
            this.fncSelector5.Name = "fncSelector5";
            this.fncSelector5.Tag = "5";
            // 
            // fncSelector4
            // 
            this.fncSelector4.ColorVisible = false;
            this.fncSelector4.DelayVisible = false;
            this.fncSelector4.FadeEnabled = true;
            this.fncSelector4.LayOut = "SingleLine";
            this.fncSelector4.LevelVisible = true;
            resources.ApplyResources(this.fncSelector4, "fncSelector4");
            this.fncSelector4.Name = "fncSelector4";
            this.fncSelector4.Tag = "4";
            // 
            // fncSelector3
            // 
            this.fncSelector3.ColorVisible = false;
            this.fncSelector3.DelayVisible = false;
            this.fncSelector3.FadeEnabled = true;
            this.fncSelector3.LayOut = "SingleLine";
            this.fncSelector3.LevelVisible = true;
            resources.ApplyResources(this.fncSelector3, "fncSelector3");
            this.fncSelector3.Name = "fncSelector3";
            this.fncSelector3.Tag = "3";
            // 
            // fncSelector2
            // 
            this.fncSelector2.ColorVisible = false;
            this.fncSelector2.DelayVisible = false;
            this.fncSelector2.FadeEnabled = true;
            this.fncSelector2.LayOut = "SingleLine";
            this.fncSelector2.LevelVisible = true;
            resources.ApplyResources(this.fncSelector2, "fncSelector2");
            this.fncSelector2.Name = "fncSelector2";
            this.fncSelector2.Tag = "2";
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = false;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = true;
            this.fncSelector1.LayOut = "SingleLine";
            this.fncSelector1.LevelVisible = true;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            this.fncSelector1.Tag = "1";
            // 
            // fncSelector0
            // 
            this.fncSelector0.ColorVisible = false;
            this.fncSelector0.DelayVisible = false;
            this.fncSelector0.FadeEnabled = true;
            this.fncSelector0.LayOut = "SingleLine";
            this.fncSelector0.LevelVisible = true;
            resources.ApplyResources(this.fncSelector0, "fncSelector0");
            this.fncSelector0.Name = "fncSelector0";
            this.fncSelector0.Tag = "0";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormLMD
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbOutput);
            this.Controls.Add(this.grbName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLMD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grbName.ResumeLayout(false);
            this.grbName.PerformLayout();
            this.grbOutput.ResumeLayout(false);
            this.grbOutput.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
