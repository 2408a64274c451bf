/*
 * Edits one general mood in a dialog. On open it either reserves a new key and adds a fresh mood
 * to the shared DoipTable, or clones an existing mood, and all edits go to that working object
 * until OK stores it back under the key. The relay and dimmer grids list the named outputs of one
 * central unit with the mood's level for each. Selecting rows loads the level box, and changing
 * the box writes the level into the mood and into the rows. Five function selectors hold the extra
 * function slots, and the flags mInit and mEventStarted stop handlers from reacting to changes the
 * code makes itself.
 */
namespace be.cyladex.belvevik.forms
{
    using be.cyladex.nbtbase;
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtfile.doip;
    using be.cyladex.nbtfile.usercontrols;
    using be.cyladex.belvevik.Classes;
    using be.cyladex.resources.Resources;
    using NBTTABLE;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class FormGMD : Form
    {
        /// <summary>
        /// Key of the mood in generalmoods. It is -1 when the dialog opens for a new mood, until
        /// makeTempGMD replaces it with a free address.
        /// </summary>
        private int mKey;
        private FormList FrmList;
        /// <summary>
        /// Set only when the dialog is opened with key -1. It decides whether Cancel or closing
        /// takes the key out of the table again, and which FillDataGrid overload OK calls.
        /// </summary>
        private bool mNew;
        /// <summary>
        /// True while code is changing a level box or its rows, so the uncoupled check box handlers
        /// and the dimmer box's Leave handler don't start another round of changes.
        /// </summary>
        private bool mEventStarted;
        /// <summary>
        /// Working mood. For a new mood it is the object already added to the table; for an
        /// existing one it is a clone, so edits reach the table only through OK.
        /// </summary>
        private TTGeneralMood mGMD;
        private ResourceManager RsmPS;
        private ResourceManager RsmG;
        private IContainer components;
        private GroupBox grbGMD;
        private Label lblIcon;
        private Label lblRoom;
        private Label lblName;
        private TextBox txbName;
        private ComboBox cmbIcon;
        private ComboBox cmbRooms;
        private Button btnOK;
        private Button btnCancel;
        private TabControl tabControl;
        private TabPage tabRelais;
        private TabPage tabDimmer;
        private TabPage tabExtra;
        private TextBox txbRelName;
        private CheckBox chbRUncoupled;
        private DomainUpDown dudRLevel;
        private DataGridView dtgRList;
        private DataGridView dtgDList;
        private DomainUpDown dudDLevel;
        private CheckBox chbDUncoupled;
        private TextBox txbDimName;
        private Button btnEdit;
        private Button btnNew;
        private FncSelector fncSelector5;
        private FncSelector fncSelector4;
        private FncSelector fncSelector3;
        private FncSelector fncSelector2;
        private FncSelector fncSelector1;
        private DataGridViewTextBoxColumn LevelRel;
        private DataGridViewTextBoxColumn NameRel;
        private DataGridViewTextBoxColumn LevelDim;
        private DataGridViewTextBoxColumn NameDim;
        private GroupBox grbGlobal;
        private ComboBox cmbDisplayCentrale;
        private Label lblCentralUnit;
        private ComboBox cmbCentralUnit;
        /// <summary>
        /// True until Initialize ends, and set again around code-driven selections that undo a
        /// refused choice. While it is set, the two central unit combo boxes ignore their selection
        /// events.
        /// </summary>
        private bool mInit = true;
        
        /// <summary>
        /// Used from the mood list; pass -1 as key to create a new mood.
        /// </summary>
        public FormGMD(int key, FormList parent)
        {
            this.mKey = key;
            this.FrmList = parent;
            this.Initialize();
        }

        /// <summary>
        /// Builds its own FormList on the main form, so the rest of the dialog reaches the mood
        /// list, the main form and its resources through FrmList in either case.
        /// </summary>
        public FormGMD(int key, FormMain parent)
        {
            this.mKey = key;
            this.FrmList = new FormList(parent, 0xce);
            this.Initialize();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A new mood was added to the table when the dialog opened, so it is removed here. The
            // Close that follows also runs FormClosing, which refills the list only if its own
            // Remove succeeds.
            if (this.mNew)
            {
                DoipTableManager.Instance.DoipTable.generalmoods.Remove(this.mKey);
            }
            this.FrmList.FillDataGrid();
            base.Close();
            base.Dispose();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.cmbRooms.SelectedIndex;
            // The entry with key 0 is never opened in FormRoom. After FormRoom closes, the list is
            // rebuilt to pick up a renamed room, and the old position is reselected, which writes
            // the room back to the mood.
            if (((CmbObject)this.cmbRooms.SelectedItem).Index != 0)
            {
                new FormRoom(this.FrmList, this.FrmList.FrmMain.GlbVar, this.FrmList.Rsm, this.FrmList.RsmPS, ((CmbObject)this.cmbRooms.SelectedItem).Index).ShowDialog();
                this.FillcmbRooms();
            }
            this.cmbRooms.SelectedIndex = selectedIndex;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.cmbRooms.SelectedIndex;
            int count = this.cmbRooms.Items.Count;
            // The free room key is read before the dialog and taken as the key a new room
            // receives. Example: with three rooms listed and RoomFree giving 7, a fourth item
            // after refilling makes the loop select the item with key 7. If the count didn't grow,
            // the old position is selected again.
            int num3 = DoipTableManager.Instance.DoipTable.RoomFree();
            new FormRoom(this.FrmList, this.FrmList.FrmMain.GlbVar, this.FrmList.Rsm, this.FrmList.RsmPS, -1).ShowDialog();
            this.FillcmbRooms();
            if (this.cmbRooms.Items.Count > count)
            {
                for (int i = 0; i < this.cmbRooms.Items.Count; i++)
                {
                    if (((CmbObject)this.cmbRooms.Items[i]).Index == num3)
                    {
                        this.cmbRooms.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                this.cmbRooms.SelectedIndex = selectedIndex;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving focus to OK first raises Leave on the control that had focus, so a name or
            // typed dimmer level still being edited is stored in mGMD before saving.
            this.btnOK.Focus();
            // Five extra function slots, matching the selector Tags 0 to 4. A slot whose Load is
            // -1 is replaced by a new TTFncSet before storing.
            for (int i = 0; i < 5; i++)
            {
                TTFncSet extFncs = this.mGMD.GetExtFncs(i);
                if (extFncs.Load == -1)
                {
                    this.mGMD.SetExtFncs(i, new TTFncSet());
                }
            }
            // For an existing mood this replaces the table's object with the edited clone; for a
            // new one it is the same object that was already added.
            DoipTableManager.Instance.DoipTable.generalmoods[this.mKey] = this.mGMD;
            if (this.mNew)
            {
                this.FrmList.FillDataGrid(this.mKey);
            }
            else
            {
                this.FrmList.FillDataGrid();
            }
            this.FrmList.FrmMain.SetSaved(false);
            // DialogResult is set to OK before Close, so FormClosing keeps a new mood in the
            // table.
            base.DialogResult = DialogResult.OK;
            base.Close();
            base.Dispose();
        }

        /// <summary>
        /// The central unit group appears only when the table has more than one central unit. The
        /// combo box for the shown unit is visible only for a global mood, and not on the third tab
        /// (index 2), which holds the function selectors rather than the grids.
        /// </summary>
        private void CheckGlobalVisible()
        {
            if (DoipTableManager.Instance.DoipTable.centrales.Count > 1)
            {
                this.grbGlobal.Visible = true;
                if (this.mGMD.GetGlobal() && (this.tabControl.SelectedIndex != 2))
                {
                    this.cmbDisplayCentrale.Visible = true;
                }
                else
                {
                    this.cmbDisplayCentrale.Visible = false;
                }
            }
            else
            {
                this.grbGlobal.Visible = false;
                this.cmbDisplayCentrale.Visible = false;
            }
        }

        private void chbDUncoupled_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while mEventStarted is set, as it is when dudDLevel_SelectedItemChanged
            // itself updates this box.
            if (!this.mEventStarted)
            {
                int num;
                // Checking selects level 3, the uncoupled value, and unchecking ON (100), which
                // in turn updates the selected rows through the level handler.
                if (this.chbDUncoupled.Checked)
                {
                    for (num = 0; num < this.dudDLevel.Items.Count; num++)
                    {
                        if (((CmbObject)this.dudDLevel.Items[num]).Index == 3)
                        {
                            this.dudDLevel.SelectedIndex = num;
                            break;
                        }
                    }
                    return;
                }
                for (num = 0; num < this.dudDLevel.Items.Count; num++)
                {
                    if (((CmbObject)this.dudDLevel.Items[num]).Index == 100)
                    {
                        this.dudDLevel.SelectedIndex = num;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Checking selects the item with level 3 and unchecking the ON item, which is level 255 in
        /// the relay list. Selecting it raises dudRLevel_SelectedItemChanged, which applies the
        /// level to the selected relay rows.
        /// </summary>
        private void chbRUncoupled_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.mEventStarted)
            {
                this.mEventStarted = true;
                if (this.chbRUncoupled.Checked)
                {
                    for (int i = 0; i < this.dudRLevel.Items.Count; i++)
                    {
                        if (((CmbObject)this.dudRLevel.Items[i]).Index == 3)
                        {
                            this.dudRLevel.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < this.dudRLevel.Items.Count; j++)
                    {
                        if (((CmbObject)this.dudRLevel.Items[j]).Index == 0xff)
                        {
                            this.dudRLevel.SelectedIndex = j;
                            break;
                        }
                    }
                }
                this.mEventStarted = false;
            }
        }

        /// <summary>
        /// Item 0 is the global entry appended in Initialize; any other index is a central unit
        /// number. A global mood needs GlobalGmdFree for this key, and a unit needs GmdFree for
        /// that unit. When refused, a message is shown and the previous unit is selected again with
        /// mInit set, so this handler doesn't run for the undo.
        /// </summary>
        private void cmbCentralUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.mInit)
            {
                int index = ((CmbObject)this.cmbCentralUnit.SelectedItem).Index;
                if (index == 0)
                {
                    if (DoipTableManager.Instance.DoipTable.GlobalGmdFree(this.mKey))
                    {
                        // Before Centrale becomes 0, the display box is set to the unit the mood
                        // was on, which refills the grids for that unit through
                        // cmbDisplayCentrale_SelectedIndexChanged.
                        this.selectCentrale(this.mGMD.Centrale, this.cmbDisplayCentrale);
                        this.mGMD.Centrale = 0;
                        this.mGMD.SetGlobal(true);
                    }
                    else
                    {
                        MessageBox.Show("No more Global moods available");
                        this.mInit = true;
                        this.selectCentrale(this.mGMD.Centrale, this.cmbCentralUnit);
                        this.mInit = false;
                    }
                }
                else if (DoipTableManager.Instance.DoipTable.GmdFree(index))
                {
                    this.mGMD.Centrale = (byte) index;
                    this.mGMD.SetGlobal(false);
                    // Selecting the same unit in the display box refills both grids for it, so the
                    // rows follow the mood's new unit.
                    this.selectCentrale(this.mGMD.Centrale, this.cmbDisplayCentrale);
                }
                else
                {
                    MessageBox.Show("No more General moods available on this central unit");
                    this.mInit = true;
                    this.selectCentrale(this.mGMD.Centrale, this.cmbCentralUnit);
                    this.mInit = false;
                }
                this.CheckGlobalVisible();
            }
        }

        /// <summary>
        /// This box is visible only for a global mood. Choosing a unit reloads both grids with that
        /// unit's outputs and the mood's levels stored for it.
        /// </summary>
        private void cmbDisplayCentrale_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.mInit)
            {
                int index = ((CmbObject)this.cmbDisplayCentrale.SelectedItem).Index;
                this.FillDimmer(index);
                this.FillRelais(index);
            }
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mGMD.Icon = ((CmbObject)this.cmbIcon.SelectedItem).Index;
        }

        private void cmbRoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mGMD.Room = ((CmbObject)this.cmbRooms.SelectedItem).Index;
            // Keys of 0 and below count as no room, so Edit is disabled for them.
            if (this.mGMD.Room > 0)
            {
                this.btnEdit.Enabled = true;
            }
            else
            {
                this.btnEdit.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void dtgDimmer_SelectionChanged(object sender, EventArgs e)
        {
            // The level box lets go of its item before its list is emptied; under Mono it would
            // otherwise look that item up in the empty list and throw.
            this.dudDLevel.SelectedIndex = -1;
            // Set so that filling the box for these rows is not taken as a user change by the
            // check box and Leave handlers.
            this.mEventStarted = true;
            DataGridViewSelectedRowCollection selectedRows = this.dtgDList.SelectedRows;
            // With no rows selected, the box is emptied and disabled.
            if (selectedRows.Count == 0)
            {
                this.dudDLevel.Items.Clear();
                this.dudDLevel.Enabled = false;
                this.chbDUncoupled.Enabled = false;
                this.dudDLevel.Text = "";
                return;
            }
            else
            {
                this.dudDLevel.Items.Clear();
                this.dudDLevel.Enabled = true;
                this.chbDUncoupled.Enabled = true;
                // One row shows its name and level. Several rows show a masked name and their
                // common level, or "??????" through FillDudDLevel(-1) when the levels differ.
                // Example: rows at 40 %, 40 % and 40 % show "40 %"; rows at 40 % and OFF show
                // "??????".
                if (selectedRows.Count == 1)
                {
                    this.txbDimName.Text = selectedRows[0].Cells[1].Value.ToString();
                    // Cell 0 holds the level as a CmbObject; cell 1 holds the output number and
                    // its name text.
                    int index = ((CmbObject) selectedRows[0].Cells[0].Value).Index;
                    this.FillDudDLevel(index);
                }
                else if (selectedRows.Count > 1)
                {
                    this.txbDimName.Text = "*******";
                    bool flag = true;
                    int num2 = ((CmbObject) selectedRows[0].Cells[0].Value).Index;
                    for (int i = 0; i < selectedRows.Count; i++)
                    {
                        if (((CmbObject) selectedRows[i].Cells[0].Value).Index != num2)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        this.FillDudDLevel(num2);
                    }
                    else
                    {
                        this.FillDudDLevel(-1);
                    }
                }
            }
            this.mEventStarted = false;
        }

        private void dtgRList_SelectionChanged(object sender, EventArgs e)
        {
            // As for dimmers, the level box lets go of its item before its list is emptied.
            this.dudRLevel.SelectedIndex = -1;
            this.mEventStarted = true;
            DataGridViewSelectedRowCollection selectedRows = this.dtgRList.SelectedRows;
            if (selectedRows.Count == 0)
            {
                this.dudRLevel.Items.Clear();
                this.dudRLevel.Enabled = false;
                this.chbRUncoupled.Enabled = false;
                this.dudRLevel.Text = "";
                return;
            }
            else
            {
                this.dudRLevel.Items.Clear();
                this.dudRLevel.Enabled = true;
                this.chbRUncoupled.Enabled = true;
                // Same rules as the dimmer grid, using the relay level list.
                if (selectedRows.Count == 1)
                {
                    this.txbRelName.Text = selectedRows[0].Cells[1].Value.ToString();
                    int index = ((CmbObject) selectedRows[0].Cells[0].Value).Index;
                    this.FillDudRLevel(index);
                }
                else if (selectedRows.Count > 1)
                {
                    this.txbRelName.Text = "*******";
                    bool flag = true;
                    int num2 = ((CmbObject) selectedRows[0].Cells[0].Value).Index;
                    for (int i = 0; i < selectedRows.Count; i++)
                    {
                        if (((CmbObject) selectedRows[i].Cells[0].Value).Index != num2)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        this.FillDudRLevel(num2);
                    }
                    else
                    {
                        this.FillDudRLevel(-1);
                    }
                }
            }
            this.mEventStarted = false;
        }

        private void dudDLevel_Leave(object sender, EventArgs e)
        {
            // Runs only when no list item is selected, as when text was typed or "??????" is
            // shown. The text up to the first space is parsed, so "45" and "45 %" both give 45.
            if (!this.mEventStarted && (this.dudDLevel.SelectedIndex == -1))
            {
                try
                {
                    int num = int.Parse(this.dudDLevel.Text.Split(new char[] { ' ' })[0]);
                    if ((num >= 0) && (num <= 100))
                    {
                        // The typed percentage is looked up in the list, whose levels are
                        // percentages too, and is then applied to the selected rows as if picked
                        // from the list.
                        this.FillDudDLevel(num);
                        this.dudDLevel_SelectedItemChanged(sender, e);
                    }
                    else
                    {
                        // Out of range, for example 150: the box is rebuilt from the selected rows
                        // and the typed text is dropped.
                        this.dtgDimmer_SelectionChanged(sender, e);
                    }
                }
                catch (Exception)
                {
                    // Text that doesn't parse, including "??????", is dropped the same way.
                    this.dtgDimmer_SelectionChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Applies the chosen level to every selected dimmer row. SetDlvl stores it under the row's
        /// output number, for the mood's unit or, when the mood is global, for the displayed unit.
        /// Cell 0 gets a new CmbObject so the grid shows the new text. The uncoupled box is synced
        /// while mEventStarted is set, so its handler doesn't select a level back.
        /// </summary>
        private void dudDLevel_SelectedItemChanged(object sender, EventArgs e)
        {
            this.mEventStarted = true;
            foreach (DataGridViewRow dgr in this.dtgDList.SelectedRows)
            {
                if (this.dudDLevel.SelectedItem != null)
                {
                    string str = this.dudDLevel.SelectedItem.ToString();
                    int index = ((CmbObject) dgr.Cells[1].Value).Index;
                    int nr = this.mGMD.Centrale;
                    if (this.mGMD.GetGlobal())
                    {
                        nr = ((CmbObject) this.cmbDisplayCentrale.SelectedItem).Index;
                    }
                    this.mGMD.SetDlvl(index, ((CmbObject) this.dudDLevel.SelectedItem).Index, nr);
                    dgr.Cells[0].Value = new CmbObject(((CmbObject) this.dudDLevel.SelectedItem).Index, str);
                    if (((CmbObject) this.dudDLevel.SelectedItem).Index == 3)
                    {
                        this.chbDUncoupled.Checked = true;
                    }
                    else
                    {
                        this.chbDUncoupled.Checked = false;
                    }
                }
            }
            this.mEventStarted = false;
        }

        /// <summary>
        /// Works like the dimmer handler, but the cell text comes from GetLevelString instead of
        /// the list item's text.
        /// </summary>
        private void dudRLevel_SelectedItemChanged(object sender, EventArgs e)
        {
            this.mEventStarted = true;
            foreach (DataGridViewRow dgr in this.dtgRList.SelectedRows)
            {
                if (this.dudRLevel.SelectedItem != null)
                {
                    string lvlString = this.mGMD.GetLevelString(((CmbObject) this.dudRLevel.SelectedItem).Index);
                    int index = ((CmbObject) dgr.Cells[1].Value).Index;
                    int nr = this.mGMD.Centrale;
                    if (this.mGMD.GetGlobal())
                    {
                        nr = ((CmbObject) this.cmbDisplayCentrale.SelectedItem).Index;
                    }
                    this.mGMD.SetRlvl(index, ((CmbObject) this.dudRLevel.SelectedItem).Index, nr);
                    dgr.Cells[0].Value = new CmbObject(((CmbObject) this.dudRLevel.SelectedItem).Index, lvlString);
                    if (((CmbObject) this.dudRLevel.SelectedItem).Index == 3)
                    {
                        this.chbRUncoupled.Checked = true;
                    }
                    else
                    {
                        this.chbRUncoupled.Checked = false;
                    }
                }
            }
            this.mEventStarted = false;
        }

        /// <summary>
        /// Rebuilds the room list as key and name pairs in the table's order; a missing room list
        /// gives an empty box. Any selection is lost, so callers reselect afterwards.
        /// </summary>
        private void FillcmbRooms()
        {
            this.cmbRooms.Items.Clear();
            ObjectList<int, Room> rooms = DoipTableManager.Instance.DoipTable.rooms;
            if (rooms == null)
            {
                rooms = new ObjectList<int, Room>();
            }
            for (int i = 0; i < rooms.Count; i++)
            {
                this.cmbRooms.Items.Add(new CmbObject(rooms.Keys[i], rooms.Values[i].Name));
            }
        }

        /// <summary>
        /// Lists each named dimmer of the output interfaces that are on the given central unit and
        /// have dimmers. Rows are keyed by mDimStart plus the dimmer's key, the output number that
        /// SetDlvl and GetDlvl also use, and the SortedList puts them in that order before they go
        /// into the grid.
        /// </summary>
        private void FillDimmer(int centrale)
        {
            this.dtgDList.Rows.Clear();
            SortedList<int, OutputInterface> ointerfaces = DoipTableManager.Instance.DoipTable.ointerfaces;
            SortedList<int, object[]> list2 = new SortedList<int, object[]>();
            for (int i = 0; i < ointerfaces.Count; i++)
            {
                if (ointerfaces.Values[i].mDimCount > 0)
                {
                    int num2 = ointerfaces.Values[i].Address.CentralUnit;
                    if (num2 == centrale)
                    {
                        OutputInterface interface3 = ointerfaces.Values[i];
                        foreach (KeyValuePair<int, TTDimmer> pair in interface3.mDimmers)
                        {
                            if (!pair.Value.Name.Equals(""))
                            {
                                string text2 = this.mGMD.GetLevelString(this.mGMD.GetDlvl(interface3.mDimStart + pair.Key, num2));
                                string text1 = DoipTableManager.Instance.DoipTable.MakeString(2, interface3.mDimStart + pair.Key, num2);
                                list2.Add(interface3.mDimStart + pair.Key, new object[] { new CmbObject(this.mGMD.GetDlvl(interface3.mDimStart + pair.Key, num2), text2), new CmbObject(interface3.mDimStart + pair.Key, text1) });
                            }
                        }
                    }
                }
            }
            foreach (object[] objArray in list2.Values)
            {
                this.dtgDList.Rows.Add(objArray);
            }
            // Switching the scroll bars off and on makes the grid lay them out again for the new
            // rows.
            this.dtgDList.ScrollBars = ScrollBars.None;
            this.dtgDList.ScrollBars = ScrollBars.Both;
            this.dtgDList.Refresh();
        }

        /// <summary>
        /// Builds 102 items: the uncoupled entry (level 3), ON (100), 99 % down to 1 %, then OFF
        /// (0). The first item whose level equals lvl is selected. A value of -1 means the selected
        /// rows differ and leaves only the "??????" text.
        /// </summary>
        private void FillDudDLevel(int lvl)
        {
            this.dudDLevel.Items.Clear();
            this.dudDLevel.SelectedIndex = -1;
            this.dudDLevel.Items.Add(new CmbObject(3, this.RsmG.GetString("Uncoupled")));
            this.dudDLevel.Items.Add(new CmbObject(100, this.RsmG.GetString("ON")));
            for (int i = 0x63; i > 0; i--)
            {
                this.dudDLevel.Items.Add(new CmbObject(i, string.Concat(new object[] { i, " %" })));
            }
            this.dudDLevel.Items.Add(new CmbObject(0, this.RsmG.GetString("OFF")));
            if (lvl != -1)
            {
                for (int j = 0; j < this.dudDLevel.Items.Count; j++)
                {
                    if (lvl == ((CmbObject) this.dudDLevel.Items[j]).Index)
                    {
                        this.dudDLevel.SelectedIndex = j;
                        break;
                    }
                }
                if (((CmbObject) this.dudDLevel.SelectedItem).Index == 3)
                {
                    this.chbDUncoupled.Checked = true;
                }
                else
                {
                    this.chbDUncoupled.Checked = false;
                }
            }
            else
            {
                this.dudDLevel.Text = "??????";
            }
        }

        /// <summary>
        /// Relays have only three levels: uncoupled (3), ON (255) and OFF (0). Otherwise this works
        /// like FillDudDLevel.
        /// </summary>
        private void FillDudRLevel(int lvl)
        {
            this.dudRLevel.Items.Clear();
            this.dudRLevel.SelectedIndex = -1;
            this.dudRLevel.Items.Add(new CmbObject(3, this.RsmG.GetString("Uncoupled")));
            this.dudRLevel.Items.Add(new CmbObject(0xff, this.RsmG.GetString("ON")));
            this.dudRLevel.Items.Add(new CmbObject(0, this.RsmG.GetString("OFF")));
            if (lvl != -1)
            {
                for (int i = 0; i < this.dudRLevel.Items.Count; i++)
                {
                    if (lvl == ((CmbObject) this.dudRLevel.Items[i]).Index)
                    {
                        this.dudRLevel.SelectedIndex = i;
                        break;
                    }
                }
                if (((CmbObject) this.dudRLevel.SelectedItem).Index == 3)
                {
                    this.chbRUncoupled.Checked = true;
                }
                else
                {
                    this.chbRUncoupled.Checked = false;
                }
            }
            else
            {
                this.dudRLevel.Text = "??????";
            }
        }

        /// <summary>
        /// The selector Tags "0" to "4" set in InitializeComponent give the slot index. Each call
        /// attaches the handlers again, and FillFunctions is called only from Initialize. The
        /// parent function 10 is the same value makeTempGMD uses when it reserves the key.
        /// </summary>
        private void FillFunction(FncSelector fncsel)
        {
            fncsel.setTables(DoipTableManager.Instance.DoipTable);
            fncsel.Changed += new FncSelectorHandler(this.fncsel_Changed);
            fncsel.TableChanged += new FncSelectorHandler(this.fncsel_TableChanged);
            fncsel.Edit_Button_Clicked += new FncSelectorHandler(this.fncsel_Edit_Button_Clicked);
            fncsel.New_Button_Clicked += new FncSelectorHandler(this.fncsel_New_Button_Clicked);
            fncsel.setParentFnc(10);
            fncsel.setParentIndex(int.Parse(fncsel.Tag.ToString()));
            fncsel.setFncSet(this.mGMD.GetExtFncs(int.Parse(fncsel.Tag.ToString())));
        }

        private void FillFunctions()
        {
            this.FillFunction(this.fncSelector1);
            this.FillFunction(this.fncSelector2);
            this.FillFunction(this.fncSelector3);
            this.FillFunction(this.fncSelector4);
            this.FillFunction(this.fncSelector5);
        }

        /// <summary>
        /// Works like FillDimmer for relays, but skips more outputs: unnamed relays, relays with
        /// Option set on an interface of Kind 0xf9, and every relay of an interface that
        /// IsSpecialRelayInterface reports as special. Row keys are mRelStart plus the relay key.
        /// </summary>
        private void FillRelais(int centrale)
        {
            this.dtgRList.Rows.Clear();
            SortedList<int, object[]> list = new SortedList<int, object[]>();
            SortedList<int, OutputInterface> ointerfaces = DoipTableManager.Instance.DoipTable.ointerfaces;
            for (int i = 0; i < ointerfaces.Count; i++)
            {
                int num2 = ointerfaces.Values[i].Address.CentralUnit;
                if (num2 != centrale)
                {
                    continue;
                }
                OutputInterface interface2 = ointerfaces.Values[i];
                foreach (KeyValuePair<int, TTRelay> pair in interface2.mRelays)
                {
                    if (pair.Value.Name.Equals(""))
                    {
                        continue;
                    }
                    if (((int) interface2.Kind == 0xf9) && pair.Value.Option)
                    {
                        continue;
                    }
                    if (interface2.IsSpecialRelayInterface())
                    {
                        continue;
                    }
                    int lvl = this.mGMD.GetRlvl(interface2.mRelStart + pair.Key, num2);
                    string text2 = this.mGMD.GetLevelString(lvl);
                    string text1 = DoipTableManager.Instance.DoipTable.MakeString(1, interface2.mRelStart + pair.Key, num2);
                    list.Add(interface2.mRelStart + pair.Key, new object[] { new CmbObject(lvl, text2), new CmbObject(interface2.mRelStart + pair.Key, text1) });
                }
            }
            foreach (object[] objArray in list.Values)
            {
                this.dtgRList.Rows.Add(objArray);
            }
            this.dtgRList.ScrollBars = ScrollBars.None;
            this.dtgRList.ScrollBars = ScrollBars.Both;
            this.dtgRList.Refresh();
        }

        /// <summary>
        /// A close without OK, by Cancel, the title-bar box or Alt+F4, takes a new mood out of the
        /// table again.
        /// </summary>
        private void FormGMD_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.mNew && (base.DialogResult != DialogResult.OK) && DoipTableManager.Instance.DoipTable.generalmoods.Remove(this.mKey))
            {
                this.FrmList.FillDataGrid();
            }
        }

        /// <summary>
        /// The selector's Tag picks which of the five slots receives its current function set.
        /// </summary>
        private void fncsel_Changed(object sender)
        {
            this.mGMD.SetExtFncs(int.Parse(((FncSelector) sender).Tag.ToString()), ((FncSelector) sender).GetTTFncSet());
        }

        private void fncsel_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet tTFncSet = sender.GetTTFncSet();
            // Passes the chosen function, its Load and its central unit to
            // FunctionSelectorButtonHandler.
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, this.FrmList, tTFncSet.mFnc, tTFncSet.Load, tTFncSet.mCentrale);
        }

        private void fncsel_New_Button_Clicked(FncSelector sender)
        {
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, this.FrmList, sender.GetTTFncSet().mFnc);
        }

        /// <summary>
        /// A table change reported by any selector makes all five reload from the table, so they
        /// list the same entries.
        /// </summary>
        private void fncsel_TableChanged(object sender)
        {
            this.fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
            this.fncSelector2.setTables(DoipTableManager.Instance.DoipTable);
            this.fncSelector3.setTables(DoipTableManager.Instance.DoipTable);
            this.fncSelector4.setTables(DoipTableManager.Instance.DoipTable);
            this.fncSelector5.setTables(DoipTableManager.Instance.DoipTable);
        }

        /// <summary>
        /// Order matters here. mNew must be known before makeTempGMD, and the resource managers
        /// must exist first because its error text comes from RsmG. mInit stays true until the end,
        /// so the central unit selections made here don't run their handlers, and the grids are
        /// filled explicitly instead.
        /// </summary>
        private void Initialize()
        {
            if (this.mKey == -1)
            {
                this.mNew = true;
            }
            this.InitializeComponent();
            // InitializeComponent sets LevelVisible to false; it is turned on here for all five
            // selectors.
            this.fncSelector1.LevelVisible = true;
            this.fncSelector2.LevelVisible = true;
            this.fncSelector3.LevelVisible = true;
            this.fncSelector4.LevelVisible = true;
            this.fncSelector5.LevelVisible = true;
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.FormClosing += new FormClosingEventHandler(this.FormGMD_FormClosing);
            // The level column takes 15 % of the grid width; the name column fills the rest.
            this.dtgDList.Columns[0].Width = (int) (this.dtgDList.Width * 0.15);
            this.dtgRList.Columns[0].Width = (int) (this.dtgRList.Width * 0.15);
            this.RsmPS = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            this.RsmG = new ResourceManager("be.cyladex.resources.Resources.GMDForm", typeof(BelvevikNames).Assembly);
            this.makeTempGMD();
            this.txbName.Text = this.mGMD.Name;
            this.FillcmbRooms();
            // Icon codes 0, 1, 2, 6 and 7. A mood icon matching none of them leaves the box
            // without a selection.
            this.cmbIcon.Items.Add(new CmbObject(0, this.RsmPS.GetString("ICON_None")));
            this.cmbIcon.Items.Add(new CmbObject(1, this.RsmPS.GetString("ICON_Device")));
            this.cmbIcon.Items.Add(new CmbObject(2, this.RsmPS.GetString("ICON_Light")));
            this.cmbIcon.Items.Add(new CmbObject(6, this.RsmPS.GetString("ICON_Motor")));
            this.cmbIcon.Items.Add(new CmbObject(7, this.RsmPS.GetString("ICON_Mood")));
            for (int i = 0; i < this.cmbIcon.Items.Count; i++)
            {
                if (((CmbObject) this.cmbIcon.Items[i]).Index == this.mGMD.Icon)
                {
                    this.cmbIcon.SelectedIndex = i;
                    break;
                }
            }
            for (int j = 0; j < this.cmbRooms.Items.Count; j++)
            {
                if (((CmbObject) this.cmbRooms.Items[j]).Index == this.mGMD.Room)
                {
                    this.cmbRooms.SelectedIndex = j;
                    break;
                }
            }
            foreach (CentralUnit current in DoipTableManager.Instance.DoipTable.centrales.Values)
            {
                this.cmbCentralUnit.Items.Add(new CmbObject((int) current.mNr, current.ToLongString()));
                this.cmbDisplayCentrale.Items.Add(new CmbObject((int) current.mNr, current.ToLongString()));
            }
            // Only the unit box gets the global entry, with index 0; the display box lists real
            // units only.
            this.cmbCentralUnit.Items.Add(new CmbObject(0, "All central units (Global Mood)"));
            // A global mood first shows the main form's current central unit; otherwise the grids
            // show the mood's own unit.
            if (this.mGMD.GetGlobal())
            {
                this.selectCentrale(0, this.cmbCentralUnit);
                this.selectCentrale(this.FrmList.FrmMain.mCentrale.mNr, this.cmbDisplayCentrale);
                this.FillRelais(this.FrmList.FrmMain.mCentrale.mNr);
                this.FillDimmer(this.FrmList.FrmMain.mCentrale.mNr);
            }
            else
            {
                this.selectCentrale(this.mGMD.Centrale, this.cmbCentralUnit);
                this.FillRelais(this.mGMD.Centrale);
                this.FillDimmer(this.mGMD.Centrale);
            }
            this.CheckGlobalVisible();
            this.FillFunctions();
            this.mInit = false;
        }

        /// <summary>
        /// Designer layout. The Tags "0" to "4" on the function selectors are the slot indexes read
        /// by FillFunction, and the event handlers for all controls are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormGMD));
            this.grbGMD = new GroupBox();
            this.btnEdit = new Button();
            this.btnNew = new Button();
            this.cmbIcon = new ComboBox();
            this.cmbRooms = new ComboBox();
            this.txbName = new TextBox();
            this.lblIcon = new Label();
            this.lblRoom = new Label();
            this.lblName = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.tabControl = new TabControl();
            this.tabRelais = new TabPage();
            this.dtgRList = new DataGridView();
            this.LevelRel = new DataGridViewTextBoxColumn();
            this.NameRel = new DataGridViewTextBoxColumn();
            this.dudRLevel = new DomainUpDown();
            this.chbRUncoupled = new CheckBox();
            this.txbRelName = new TextBox();
            this.tabDimmer = new TabPage();
            this.dudDLevel = new DomainUpDown();
            this.chbDUncoupled = new CheckBox();
            this.txbDimName = new TextBox();
            this.dtgDList = new DataGridView();
            this.LevelDim = new DataGridViewTextBoxColumn();
            this.NameDim = new DataGridViewTextBoxColumn();
            this.tabExtra = new TabPage();
            this.fncSelector5 = new FncSelector();
            this.fncSelector4 = new FncSelector();
            this.fncSelector3 = new FncSelector();
            this.fncSelector2 = new FncSelector();
            this.fncSelector1 = new FncSelector();
            this.grbGlobal = new GroupBox();
            this.cmbCentralUnit = new ComboBox();
            this.lblCentralUnit = new Label();
            this.cmbDisplayCentrale = new ComboBox();
            this.grbGMD.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabRelais.SuspendLayout();
            ((ISupportInitialize) this.dtgRList).BeginInit();
            this.tabDimmer.SuspendLayout();
            ((ISupportInitialize) this.dtgDList).BeginInit();
            this.tabExtra.SuspendLayout();
            this.grbGlobal.SuspendLayout();
            base.SuspendLayout();
            this.grbGMD.Controls.Add(this.btnEdit);
            this.grbGMD.Controls.Add(this.btnNew);
            this.grbGMD.Controls.Add(this.cmbIcon);
            this.grbGMD.Controls.Add(this.cmbRooms);
            this.grbGMD.Controls.Add(this.txbName);
            this.grbGMD.Controls.Add(this.lblIcon);
            this.grbGMD.Controls.Add(this.lblRoom);
            this.grbGMD.Controls.Add(this.lblName);
            manager.ApplyResources(this.grbGMD, "grbGMD");
            this.grbGMD.Name = "grbGMD";
            this.grbGMD.TabStop = false;
            this.btnEdit.Enabled = false;
            manager.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Tag = "0";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            manager.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Tag = "0";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            this.cmbIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIcon.FormattingEnabled = true;
            manager.ApplyResources(this.cmbIcon, "cmbIcon");
            this.cmbIcon.Name = "cmbIcon";
            this.cmbIcon.SelectedIndexChanged += new EventHandler(this.cmbIcon_SelectedIndexChanged);
            this.cmbRooms.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRooms.FormattingEnabled = true;
            manager.ApplyResources(this.cmbRooms, "cmbRooms");
            this.cmbRooms.Name = "cmbRooms";
            this.cmbRooms.SelectedIndexChanged += new EventHandler(this.cmbRoom_SelectedIndexChanged);
            manager.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            this.txbName.Leave += new EventHandler(this.txbName_Leave);
            manager.ApplyResources(this.lblIcon, "lblIcon");
            this.lblIcon.Name = "lblIcon";
            manager.ApplyResources(this.lblRoom, "lblRoom");
            this.lblRoom.Name = "lblRoom";
            manager.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            manager.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            manager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.tabControl.AllowDrop = true;
            this.tabControl.Controls.Add(this.tabRelais);
            this.tabControl.Controls.Add(this.tabDimmer);
            this.tabControl.Controls.Add(this.tabExtra);
            manager.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = TabSizeMode.Fixed;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabRelais.BackColor = SystemColors.Control;
            this.tabRelais.Controls.Add(this.dtgRList);
            this.tabRelais.Controls.Add(this.dudRLevel);
            this.tabRelais.Controls.Add(this.chbRUncoupled);
            this.tabRelais.Controls.Add(this.txbRelName);
            manager.ApplyResources(this.tabRelais, "tabRelais");
            this.tabRelais.Name = "tabRelais";
            this.dtgRList.AllowUserToAddRows = false;
            this.dtgRList.AllowUserToDeleteRows = false;
            this.dtgRList.AllowUserToResizeColumns = false;
            this.dtgRList.AllowUserToResizeRows = false;
            this.dtgRList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dtgRList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            manager.ApplyResources(this.dtgRList, "dtgRList");
            this.dtgRList.ColumnHeadersVisible = false;
            this.dtgRList.Columns.AddRange(new DataGridViewColumn[] { this.LevelRel, this.NameRel });
            this.dtgRList.Name = "dtgRList";
            this.dtgRList.ReadOnly = true;
            this.dtgRList.RowHeadersVisible = false;
            this.dtgRList.RowTemplate.Height = 0x12;
            this.dtgRList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgRList.SelectionChanged += new EventHandler(this.dtgRList_SelectionChanged);
            this.LevelRel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.LevelRel.FillWeight = 1f;
            manager.ApplyResources(this.LevelRel, "LevelRel");
            this.LevelRel.Name = "LevelRel";
            this.LevelRel.ReadOnly = true;
            this.LevelRel.Resizable = DataGridViewTriState.False;
            this.LevelRel.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.NameRel.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.NameRel.FillWeight = 98.47716f;
            manager.ApplyResources(this.NameRel, "NameRel");
            this.NameRel.Name = "NameRel";
            this.NameRel.ReadOnly = true;
            this.dudRLevel.BackColor = SystemColors.Window;
            manager.ApplyResources(this.dudRLevel, "dudRLevel");
            this.dudRLevel.Name = "dudRLevel";
            this.dudRLevel.ReadOnly = true;
            this.dudRLevel.SelectedItemChanged += new EventHandler(this.dudRLevel_SelectedItemChanged);
            manager.ApplyResources(this.chbRUncoupled, "chbRUncoupled");
            this.chbRUncoupled.Name = "chbRUncoupled";
            this.chbRUncoupled.CheckedChanged += new EventHandler(this.chbRUncoupled_CheckedChanged);
            manager.ApplyResources(this.txbRelName, "txbRelName");
            this.txbRelName.Name = "txbRelName";
            this.tabDimmer.BackColor = SystemColors.Control;
            this.tabDimmer.Controls.Add(this.dudDLevel);
            this.tabDimmer.Controls.Add(this.chbDUncoupled);
            this.tabDimmer.Controls.Add(this.txbDimName);
            this.tabDimmer.Controls.Add(this.dtgDList);
            manager.ApplyResources(this.tabDimmer, "tabDimmer");
            this.tabDimmer.Name = "tabDimmer";
            manager.ApplyResources(this.dudDLevel, "dudDLevel");
            this.dudDLevel.Name = "dudDLevel";
            this.dudDLevel.SelectedItemChanged += new EventHandler(this.dudDLevel_SelectedItemChanged);
            this.dudDLevel.Leave += new EventHandler(this.dudDLevel_Leave);
            manager.ApplyResources(this.chbDUncoupled, "chbDUncoupled");
            this.chbDUncoupled.Name = "chbDUncoupled";
            this.chbDUncoupled.CheckedChanged += new EventHandler(this.chbDUncoupled_CheckedChanged);
            manager.ApplyResources(this.txbDimName, "txbDimName");
            this.txbDimName.Name = "txbDimName";
            this.dtgDList.AllowUserToAddRows = false;
            this.dtgDList.AllowUserToDeleteRows = false;
            this.dtgDList.AllowUserToResizeColumns = false;
            this.dtgDList.AllowUserToResizeRows = false;
            this.dtgDList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dtgDList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dtgDList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            manager.ApplyResources(this.dtgDList, "dtgDList");
            this.dtgDList.ColumnHeadersVisible = false;
            this.dtgDList.Columns.AddRange(new DataGridViewColumn[] { this.LevelDim, this.NameDim });
            this.dtgDList.Name = "dtgDList";
            this.dtgDList.RowHeadersVisible = false;
            this.dtgDList.RowTemplate.Height = 0x12;
            this.dtgDList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtgDList.SelectionChanged += new EventHandler(this.dtgDimmer_SelectionChanged);
            this.LevelDim.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.LevelDim.FillWeight = 1f;
            manager.ApplyResources(this.LevelDim, "LevelDim");
            this.LevelDim.Name = "LevelDim";
            this.LevelDim.ReadOnly = true;
            this.LevelDim.Resizable = DataGridViewTriState.False;
            this.LevelDim.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.NameDim.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.NameDim.FillWeight = 98.47716f;
            manager.ApplyResources(this.NameDim, "NameDim");
            this.NameDim.Name = "NameDim";
            this.NameDim.ReadOnly = true;
            this.tabExtra.BackColor = SystemColors.Control;
            this.tabExtra.Controls.Add(this.fncSelector5);
            this.tabExtra.Controls.Add(this.fncSelector4);
            this.tabExtra.Controls.Add(this.fncSelector3);
            this.tabExtra.Controls.Add(this.fncSelector2);
            this.tabExtra.Controls.Add(this.fncSelector1);
            manager.ApplyResources(this.tabExtra, "tabExtra");
            this.tabExtra.Name = "tabExtra";
            this.fncSelector5.ColorVisible = false;
            this.fncSelector5.DelayVisible = false;
            this.fncSelector5.FadeEnabled = false;
            this.fncSelector5.LayOut = "GMD";
            this.fncSelector5.LevelVisible = false;
            manager.ApplyResources(this.fncSelector5, "fncSelector5");
            this.fncSelector5.Name = "fncSelector5";
            this.fncSelector5.Tag = "4";
            this.fncSelector4.ColorVisible = false;
            this.fncSelector4.DelayVisible = false;
            this.fncSelector4.FadeEnabled = false;
            this.fncSelector4.LayOut = "GMD";
            this.fncSelector4.LevelVisible = false;
            manager.ApplyResources(this.fncSelector4, "fncSelector4");
            this.fncSelector4.Name = "fncSelector4";
            this.fncSelector4.Tag = "3";
            this.fncSelector3.ColorVisible = false;
            this.fncSelector3.DelayVisible = false;
            this.fncSelector3.FadeEnabled = false;
            this.fncSelector3.LayOut = "GMD";
            this.fncSelector3.LevelVisible = false;
            manager.ApplyResources(this.fncSelector3, "fncSelector3");
            this.fncSelector3.Name = "fncSelector3";
            this.fncSelector3.Tag = "2";
            this.fncSelector2.ColorVisible = false;
            this.fncSelector2.DelayVisible = false;
            this.fncSelector2.FadeEnabled = false;
            this.fncSelector2.LayOut = "GMD";
            this.fncSelector2.LevelVisible = false;
            manager.ApplyResources(this.fncSelector2, "fncSelector2");
            this.fncSelector2.Name = "fncSelector2";
            this.fncSelector2.Tag = "1";
            this.fncSelector1.ColorVisible = false;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "GMD";
            this.fncSelector1.LevelVisible = false;
            manager.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            this.fncSelector1.Tag = "0";
            this.grbGlobal.Controls.Add(this.cmbCentralUnit);
            this.grbGlobal.Controls.Add(this.lblCentralUnit);
            manager.ApplyResources(this.grbGlobal, "grbGlobal");
            this.grbGlobal.Name = "grbGlobal";
            this.grbGlobal.TabStop = false;
            this.cmbCentralUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCentralUnit.FormattingEnabled = true;
            manager.ApplyResources(this.cmbCentralUnit, "cmbCentralUnit");
            this.cmbCentralUnit.Name = "cmbCentralUnit";
            this.cmbCentralUnit.SelectedIndexChanged += new EventHandler(this.cmbCentralUnit_SelectedIndexChanged);
            manager.ApplyResources(this.lblCentralUnit, "lblCentralUnit");
            this.lblCentralUnit.Name = "lblCentralUnit";
            this.cmbDisplayCentrale.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplayCentrale.FormattingEnabled = true;
            manager.ApplyResources(this.cmbDisplayCentrale, "cmbDisplayCentrale");
            this.cmbDisplayCentrale.Name = "cmbDisplayCentrale";
            this.cmbDisplayCentrale.SelectedIndexChanged += new EventHandler(this.cmbDisplayCentrale_SelectedIndexChanged);
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cmbDisplayCentrale);
            base.Controls.Add(this.grbGlobal);
            base.Controls.Add(this.tabControl);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.grbGMD);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormGMD";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.grbGMD.ResumeLayout(false);
            this.grbGMD.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabRelais.ResumeLayout(false);
            this.tabRelais.PerformLayout();
            ((ISupportInitialize) this.dtgRList).EndInit();
            this.tabDimmer.ResumeLayout(false);
            this.tabDimmer.PerformLayout();
            ((ISupportInitialize) this.dtgDList).EndInit();
            this.tabExtra.ResumeLayout(false);
            this.grbGlobal.ResumeLayout(false);
            this.grbGlobal.PerformLayout();
            base.ResumeLayout(false);
        }

        private void makeTempGMD()
        {
            if (this.mNew)
            {
                // A new mood takes the next free address for function 10 on the main form's
                // current central unit. A result of -1 means none is free, and the exception
                // propagates out of the constructor.
                this.mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(10, this.FrmList.FrmMain.mCentrale.mNr);
                if (this.mKey == -1)
                {
                    throw new Exception(this.RsmG.GetString("msbText1"));
                }
                // The name is the short name at FncShort[10], a space and the key; key 5, for
                // example, gives that short name followed by " 5".
                this.mGMD = new TTGeneralMood(this.FrmList.FrmMain.GlbVar.FncShort[10] + " " + this.mKey, this.FrmList.FrmMain.mCentrale.mNr, (short) this.mKey, false);
                // Added at once so the key counts as taken while the dialog is open; a close
                // without OK removes it.
                DoipTableManager.Instance.DoipTable.generalmoods.Add(this.mKey, this.mGMD);
            }
            else
            {
                // An existing mood is cloned, so closing without OK only drops the copy.
                TTDevice tTDevice = DoipTableManager.Instance.DoipTable.generalmoods[this.mKey];
                this.mGMD = (TTGeneralMood) tTDevice.Clone();
            }
        }

        /// <summary>
        /// Selects the first item whose Index equals nr, which raises the box's
        /// SelectedIndexChanged. No match leaves the selection as it was.
        /// </summary>
        private void selectCentrale(int nr, ComboBox cmb)
        {
            foreach (CmbObject obj2 in cmb.Items)
            {
                if (obj2.Index == nr)
                {
                    cmb.SelectedItem = obj2;
                    return;
                }
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckGlobalVisible();
        }

        private void txbName_Leave(object sender, EventArgs e)
        {
            // An empty name is refused, and the box shows the mood's current name again.
            if (!this.txbName.Text.Equals(""))
            {
                this.mGMD.Name = this.txbName.Text;
            }
            else
            {
                this.txbName.Text = this.mGMD.Name;
            }
        }
    }
}
