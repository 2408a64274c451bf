/*
 * Edits the user table of the shared DoipTable through a view model taken from it. The model's
 * Users and Groups lists are bound to two grids, and the Group and CloudRole combo columns get
 * their choices from GroupsWithNone and AllCloudRoles. The two mode radio buttons write
 * PassWordManagement (1 for basic, 2 for advanced) once construction is over, and the password box
 * stores group 1's password when it loses focus. At closing, a bad password cancels the close. OK
 * marks the main form unsaved and has the model verify its data, while any other close restores
 * the model's earlier state. Right-click menus on either grid delete the clicked row's model from
 * the bound list, but a group still assigned to a user is kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.exceptions;
using System.Linq;
using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.users.cloud;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms
{
    public class FormUsers : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cell positions read by dataGridView1_UserAddedRow and the helpers it calls; they are
        /// plain indices, not the bound columns looked up by name.
        /// </summary>
        private const int COL_NAME = 0, COL_PWD = 1, COL_GROUP = 2, COL_LEVEL = 3;
        // reference to frmMain
        private FormMain mFrmMain;
        // the updated users information
        public UserTable mUsers { get; set; }
        // flag to indicate if data is invalid
        private bool mInvalidData;
        // indicates if form is closed with OK button
        private bool mClosingOnOK;
        /// <summary>
        /// View model from mUsers.getModel(); its lists back both grids, and at closing it is told
        /// either to verify the edits (OK) or to restore its earlier state.
        /// </summary>
        private UserTableModel mTableModel;
        // flag to indicate if form is in initialization
        private bool mInit = true;

        /// <summary>
        /// Owns the binding sources, context menus and tooltip created with it, and disposes of
        /// them in Dispose.
        /// </summary>
        private IContainer components;
        private DataGridView dtgUsers;
        private Panel pnlTop;
        private GroupBox grbPassWordManagement;
        private Label lblPassword;
        private RadioButton rdbPwdPerUser;
        private RadioButton rdbPwdPerGroup;
        private RadioButton rdbAdvanced;
        private ToolTip toolTip1;
        private TextBox txbPassword;
        private RadioButton rdbBasic;
        private TabControl tabControl1;
        private TabPage tabUsers;
        private TabPage tabGroups;
        private Button btnCancel;
        private Button btnOK;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn proximityCardDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn proximityFobDataGridViewTextBoxColumn;
        private BindingSource userModelBindingSource;
        private DataGridView dtgGroups;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn1;
        private BindingSource groupModelBindingSource;
        private ContextMenuStrip cmsUser;
        private ToolStripMenuItem tsmDeleteUser;
        private ContextMenuStrip cmsGroups;
        private ToolStripMenuItem tsmDeleteGroup;
        private GroupBox grbCardSoft;
        private BindingSource cloudRoleBaseBindingSource;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn EmailAddress;
        private DataGridViewComboBoxColumn CloudRole;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewCheckBoxColumn AllowLogging;
        private DataGridViewComboBoxColumn Group;
        /// <summary>
        /// Supplies the localized texts and layout applied in InitializeComponent, and the
        /// msbText01 message shown when a group still in use would be deleted.
        /// </summary>
        private ComponentResourceManager translationResources;

        public FormUsers(FormMain parent)
        {
            InitializeComponent();
            mFrmMain = parent;
            mUsers = DoipTableManager.Instance.DoipTable.users;
            // mInit is still true here, so checking a radio button only updates the view and does
            // not write PassWordManagement back. Any value other than 1 selects Advanced, whose
            // handler also shows the tabs and checks per-group.
            if (mUsers.PassWordManagement == 1)
            {
                rdbBasic.Checked = true;
            }
            else
                rdbAdvanced.Checked = true;

            // initialize view model
            mTableModel = mUsers.getModel();

            // Replaces the designer's type-only binding source with the model's user list.
            dtgUsers.DataSource = mTableModel.Users;
            dtgUsers.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dtgUsers.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            ((DataGridViewComboBoxColumn)dtgUsers.Columns["Group"]).DataSource = mTableModel.GroupsWithNone;
            ((DataGridViewComboBoxColumn)dtgUsers.Columns["CloudRole"]).DataSource = mTableModel.AllCloudRoles;
            dtgUsers.DataBindingComplete += DtgUsers_DataBindingComplete;

            // Grid groups
            dtgGroups.DataSource = mTableModel.Groups;
            dtgGroups.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dtgGroups.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            // Both grids start sorted ascending on their first column, which is the Name column in
            // each.
            dtgUsers.Sort(dtgUsers.Columns[0], ListSortDirection.Ascending);
            dtgGroups.Sort(dtgGroups.Columns[0], ListSortDirection.Ascending);
            // From here on, radio changes made by the user are stored in
            // mUsers.PassWordManagement.
            mInit = false;
        }
        // adds a new user row
        private void AddDataGridViewRow(string name)
        {
            try
            {
                // Builds an unbound row holding only a name cell, with the name also kept as the
                // row's Tag.
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewTextBoxCell cellName = new DataGridViewTextBoxCell();
                cellName.Value = name;
                row.Cells.Add(cellName);
                row.Tag = name;
                dtgUsers.Rows.Add(row);
            }
            catch (UserDoesNotExistsException) { }
        }
        // adds group names to a users combobox cell + selects the given group
        private void AddGroupsToCell(DataGridViewComboBoxCell cellGroup, string group)
        {
            // Only the cell being edited has its value cleared before its items are emptied. Other
            // cells keep their value until SelectGroupForCell sets it.
            if (cellGroup == dtgUsers.CurrentCell)
                cellGroup.Value = null;
            cellGroup.Items.Clear();
            // get all the groups from the user table
            foreach (string n in mUsers.GetGroups())
                cellGroup.Items.Add(n);
            SelectGroupForCell(cellGroup, group);
        }
        // selects the given group in the cells combobox items
        private void SelectGroupForCell(DataGridViewComboBoxCell cellGroup, string group)
        {
            // A null group leaves the cell empty. A name not among the items leaves the value as
            // it was.
            if (group == null)
            {
                cellGroup.Value = null;
                return;
            }
            foreach (string s in cellGroup.Items)
            {
                if (s.Equals(group))
                {
                    cellGroup.Value = s;
                    break;
                }
            }
        }
        // adds the cmbobjects to a users combobox cell + selects the given level
        private void AddLevelsToCell(DataGridViewComboBoxCell cellLevel, int lvl)
        {
            // Ten items are built: " 1 (owner)", " 2" to " 9", and "10 (guest)". For example, lvl
            // 10 selects the guest item.
            cellLevel.Items.Clear();
            cellLevel.Items.Add(new CmbObject(1, " " + 1 +
                " (owner)"));
            for (int cnt = 2; cnt <= 9; ++cnt)
                cellLevel.Items.Add(new CmbObject(cnt, " " + cnt));
            cellLevel.Items.Add(new CmbObject(10, 10 + " (guest)"));

            SelectLevelForCell(cellLevel, lvl);
        }
        // selects the cmbobject with the given level in the cells combobox
        private void SelectLevelForCell(DataGridViewComboBoxCell cellLevel, int lvl)
        {
            // A level outside 1 to 10 matches no item, so the cell's value is left unchanged.
            foreach (CmbObject cmbObject in cellLevel.Items)
                if (cmbObject.Index == lvl)
                { cellLevel.Value = cmbObject; break; }
        }
        //places the cursor in a texfield by the row index and column
        private void StartEditCell(int col, int row)
        {
            // BeginEdit(false) opens the editor without selecting the cell's whole text.
            dtgUsers.CurrentCell = dtgUsers.Rows[row].Cells[col];
            dtgUsers.BeginEdit(false);
        }
        // delegate that removes a row using a thread
        private delegate void RemoveRowDelegate(DataGridViewRow row);
        private delegate void StartEditCellDelegate(int col, int row);
        // Removes a row
        private void RemoveRow(DataGridViewRow row)
        {
            dtgUsers.Rows.Remove(row);
        }
        private void RefreshGroups()
        {
        }
        // Not joined to the grid: it fills the level, group and password cells of the former
        // unbound grid, which the bound columns don't have; a new row gets them from its UserModel.
        private void dataGridView1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // In advanced mode, the row the user just committed sits one above e.Row, which is the
            // grid's fresh new-row placeholder. The committed row gets level 1, no group and a "*"
            // password.
            if (!rdbBasic.Checked)
            {
                AddLevelsToCell((DataGridViewComboBoxCell)dtgUsers.Rows[e.Row.Index - 1].Cells[COL_LEVEL], 1);
                AddGroupsToCell((DataGridViewComboBoxCell)dtgUsers.Rows[e.Row.Index - 1].Cells[COL_GROUP], null);
                // set a temporary password
                dtgUsers.Rows[e.Row.Index - 1].Cells[COL_PWD].Value = "*";
            }
        }

        private void GroupField_TextChanged(object sender, EventArgs e)
        {
        }
        private void PwdField_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Taking focus first ends any grid edit and runs txbPassword_Leave. That handler may
            // set mInvalidData, which FormClosing then reads.
            btnOK.Focus();
            // Set first: Mono closes a modal form as soon as its DialogResult is set.
            mClosingOnOK = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the form. Because Cancel has focus,
            // txbPassword_Leave does not store the typed password.
            btnCancel.Focus();
        }

        private void rdbBasic_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // button acts.
            if (!rdbBasic.Checked) return;
            if (!mInit)
                mUsers.PassWordManagement = 1;
        }

        private void rdbAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbAdvanced.Checked) return;
            tabControl1.Visible = true;
            rdbPwdPerGroup.Checked = true;
            if (!mInit)
                mUsers.PassWordManagement = 2;
        }

        /// <summary>
        /// Stores nothing when Cancel has focus or the text was not changed. Each attempt clears
        /// mInvalidData first, so a later valid password lifts the block on closing. A rejected one
        /// shows the exception's message and keeps focus in the box.
        /// </summary>
        private void txbPassword_Leave(object sender, EventArgs e)
        {
            //Verify if it is a password for basic use; only one the user typed is stored
            if (!btnCancel.Focused && txbPassword.Modified)
            {
                mInvalidData = false;
                try
                {
                    // set default password for group1
                    mUsers.SetPassWordForGroup(1, txbPassword.Text);
                }
                catch (InvalidPassWordException ex)
                {
                    MessageBox.Show(ex.Message);
                    mInvalidData = true;
                    txbPassword.Focus();
                }
            }
        }
        private void FormUsers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Moving focus runs txbPassword_Leave if the password box still has it, so
            // mInvalidData is up to date before it is read.
            btnOK.Focus();
            // A rejected password blocks every close, Cancel and the close box included, until a
            // valid one is entered.
            if (mInvalidData)
            {
                e.Cancel = true;
                return;
            }
            // Only the OK path keeps the edits. Escape, Cancel and the close box all restore the
            // model's earlier state.
            if (mClosingOnOK)
            {
                mFrmMain.SetSaved(false);
                // The grids' current cells are taken off first: under Mono an unnamed item that
                // VerifyDataValid drops failed it while a current cell stood on its row.
                dtgUsers.CurrentCell = null;
                dtgGroups.CurrentCell = null;
                mTableModel.VerifyDataValid();
            }
            else
            {
                mTableModel.RestoreModelState();
            }
        }

        /// <summary>
        /// Re-sorts on the clicked column in the direction its glyph now shows. An Ascending glyph
        /// gives ascending, and Descending or None gives descending. The selection is then cleared.
        /// </summary>
        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (grid.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                grid.Sort(grid.Columns[e.ColumnIndex], ListSortDirection.Ascending);
            }
            else
            {
                grid.Sort(grid.Columns[e.ColumnIndex], ListSortDirection.Descending);
            }
            grid.ClearSelection();
        }

        private void dtgUsers_MouseClick(object sender, MouseEventArgs e)
        {
            dataGridView_MouseClick(dtgUsers, e, cmsUser);
        }

        private void dtgGroups_MouseClick(object sender, MouseEventArgs e)
        {
            dataGridView_MouseClick(dtgGroups, e, cmsGroups);
        }

        /// <summary>
        /// Header clicks and right clicks end any edit and return to keystroke/F2 editing, and a
        /// right click also opens the menu. A plain left click on a cell switches to EditOnEnter,
        /// so cells enter editing as soon as they become current.
        /// </summary>
        private void dataGridView_MouseClick(DataGridView dgv, MouseEventArgs e, ContextMenuStrip cms)
        {
            DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader
               || hit.Type == DataGridViewHitTestType.ColumnHeader
               || e.Button == MouseButtons.Right)
            {
                dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                dgv.EndEdit();
                if (e.Button == MouseButtons.Right)
                {
                    ShowPopUpMenu(dgv, hit.RowIndex, e, cms);
                }
            }
            else
            {
                dgv.EditMode = DataGridViewEditMode.EditOnEnter;
            }
        }

        private void dtgUsers_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The editor gets the grid's menu, so a right click inside a cell being edited offers
            // the delete item.
            e.Control.ContextMenuStrip = cmsUser;
        }

        private void dtgGroups_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenuStrip = cmsGroups;
        }

        private void ShowPopUpMenu(DataGridView dgv, int rowindex, MouseEventArgs e, ContextMenuStrip cms)
        {
           // RowIndex is -1 when the click hit a header or the empty area below the rows.
           if (rowindex < 0)
           {
               return;
            }
            if (dgv.Rows[rowindex].IsNewRow)
            {
                return; // do not act on "add new" row
            }
            // All other cells and rows are deselected first, so the menu acts on the clicked row
            // alone.
            foreach (DataGridViewCell c in dgv.SelectedCells)
            {
                if (c.RowIndex != rowindex)
                {
                    c.Selected = false;
                }
            }
            foreach (DataGridViewRow r in dgv.SelectedRows)
            {
                if (r.Index != rowindex)
                {
                    r.Selected = false;
                }
            }
            dgv.Rows[rowindex].Selected = true;
            cms.Show(dgv, e.Location);
        }
        private void tsmDeleteGroup_Click(object sender, EventArgs e)
        {
            // The menu opened at the right-click point, so its screen position leads back to the
            // row that was clicked.
            DeleteUserGroupBase(dtgGroups, cmsGroups.Left, cmsGroups.Top);
        }

        private void tsmDeleteUser_Click(object sender, EventArgs e)
        {
            DeleteUserGroupBase(dtgUsers, cmsUser.Left, cmsUser.Top);
        }

        private void DeleteUserGroupBase(DataGridView dgv, int x, int y)
        {
            // Any exception stops the deletion silently. This includes a point that hits no row,
            // where RowIndex is -1.
            try
            {
                // get our grid locations
                Point screenCoordinates = new Point(x, y);
                // Convert to client coordinates.
                Point clientCoordinates = dgv.PointToClient(screenCoordinates);
                // Test to see where the mouse is relative to the DataGridView client area
                DataGridView.HitTestInfo hitTest = dgv.HitTest(clientCoordinates.X, clientCoordinates.Y);
                if (dgv.Rows[hitTest.RowIndex].IsNewRow)
                {
                    return;
                }

                // The users grid holds UserModels, the groups grid GroupModels.
                var model = (UserGroupModelBase)dgv.Rows[hitTest.RowIndex].DataBoundItem;

                // A group is kept while any user's Group, as text, equals its ID, and a message
                // naming the group is shown instead.
                if (model is GroupModel && mUsers.Users.Any(u => u.Group.ToString() == model.ID))
                {
                    TTMessageBox.Show(String.Format(translationResources.GetString("msbText01"), model.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk));
                    return;
                }
                // Removed from the bound list, as the Delete key does: under Mono a bound row
                // removed through the grid leaves the grid out of step with its list. The current
                // cell is taken off first: Mono moves it from a removed bottom row onto the new row
                // and adds an item there that gets no row of its own.
                dgv.CurrentCell = null;
                ((System.Collections.IList)dgv.DataSource).Remove(model);
            }
            catch (Exception)
            {
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox change is committed at once, so AllowLogging updates on the click and not
            // only when the cell is left.
            if (((DataGridView)sender).CurrentCell is DataGridViewCheckBoxCell)
            {
                (sender as DataGridView).EndEdit();
            }
        }
        private void dtgUsers_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
        /// <summary>
        /// After each binding pass, CloudRole is editable only on rows whose UserModel has a valid
        /// email address. The new-row placeholder, which has no bound item, stays read-only.
        /// </summary>
        private void DtgUsers_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in dtgUsers.Rows)
            {
                var item = (UserModel)row.DataBoundItem;
                if (item != null) {
                    row.Cells["CloudRole"].ReadOnly = !item.HasValidEmailAddress();
                }
                else
                {
                    row.Cells["CloudRole"].ReadOnly = true;
                }
            }
        }

        private void dtgUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Disposing components frees everything registered with it, such as the binding sources,
        /// context menus and tooltip.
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
        /// Builds and localizes the controls. The users grid's columns are bound by
        /// DataPropertyName with automatic column generation turned off. Its binding sources only
        /// name a type, and the constructor replaces the grids' sources with the model's lists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.translationResources = new ComponentResourceManager(typeof(FormUsers));
            this.dtgUsers = new DataGridView();
            this.cloudRoleBaseBindingSource = new BindingSource(this.components);
            this.groupModelBindingSource = new BindingSource(this.components);
            this.userModelBindingSource = new BindingSource(this.components);
            this.cmsUser = new ContextMenuStrip(this.components);
            this.tsmDeleteUser = new ToolStripMenuItem();
            this.pnlTop = new Panel();
            this.grbPassWordManagement = new GroupBox();
            this.rdbPwdPerUser = new RadioButton();
            this.lblPassword = new Label();
            this.rdbPwdPerGroup = new RadioButton();
            this.rdbAdvanced = new RadioButton();
            this.txbPassword = new TextBox();
            this.rdbBasic = new RadioButton();
            this.toolTip1 = new ToolTip(this.components);
            this.tabControl1 = new TabControl();
            this.tabUsers = new TabPage();
            this.tabGroups = new TabPage();
            this.dtgGroups = new DataGridView();
            this.nameDataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.cmsGroups = new ContextMenuStrip(this.components);
            this.tsmDeleteGroup = new ToolStripMenuItem();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.grbCardSoft = new GroupBox();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.EmailAddress = new DataGridViewTextBoxColumn();
            this.CloudRole = new DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.AllowLogging = new DataGridViewCheckBoxColumn();
            this.Group = new DataGridViewComboBoxColumn();
            ((ISupportInitialize)(this.dtgUsers)).BeginInit();
            ((ISupportInitialize)(this.cloudRoleBaseBindingSource)).BeginInit();
            ((ISupportInitialize)(this.groupModelBindingSource)).BeginInit();
            ((ISupportInitialize)(this.userModelBindingSource)).BeginInit();
            this.cmsUser.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.grbPassWordManagement.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabUsers.SuspendLayout();
            this.tabGroups.SuspendLayout();
            ((ISupportInitialize)(this.dtgGroups)).BeginInit();
            this.cmsGroups.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.grbCardSoft.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgUsers
            // 
            this.dtgUsers.AllowUserToResizeColumns = false;
            this.dtgUsers.AllowUserToResizeRows = false;
            this.dtgUsers.AutoGenerateColumns = false;
            this.dtgUsers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgUsers.Columns.AddRange(new DataGridViewColumn[] {
                this.nameDataGridViewTextBoxColumn,
                this.EmailAddress,
                this.CloudRole,
                this.dataGridViewTextBoxColumn3,
                this.dataGridViewTextBoxColumn4,
                this.AllowLogging,
                this.Group});
            this.dtgUsers.DataSource = this.userModelBindingSource;
            this.translationResources.ApplyResources(this.dtgUsers, "dtgUsers");
            this.dtgUsers.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dtgUsers.MultiSelect = false;
            this.dtgUsers.Name = "dtgUsers";
            this.dtgUsers.CellContentClick += new DataGridViewCellEventHandler(this.dtgUsers_CellContentClick);
            this.dtgUsers.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            this.dtgUsers.CurrentCellDirtyStateChanged += new EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dtgUsers.DataError += new DataGridViewDataErrorEventHandler(this.dtgUsers_DataError);
            this.dtgUsers.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dtgUsers_EditingControlShowing);
            this.dtgUsers.MouseClick += new MouseEventHandler(this.dtgUsers_MouseClick);
            // 
            // cloudRoleBaseBindingSource
            // 
            this.cloudRoleBaseBindingSource.DataSource = typeof(CloudRoleBase);
            // 
            // groupModelBindingSource
            // 
            this.groupModelBindingSource.DataSource = typeof(GroupModel);
            // 
            // userModelBindingSource
            // 
            this.userModelBindingSource.DataSource = typeof(UserModel);
            // 
            // cmsUser
            // 
            this.cmsUser.Items.AddRange(new ToolStripItem[] {
                this.tsmDeleteUser});
            this.cmsUser.Name = "cmsUser";
            this.cmsUser.ShowImageMargin = false;
            this.translationResources.ApplyResources(this.cmsUser, "cmsUser");
            // 
            // tsmDeleteUser
            // 
            this.tsmDeleteUser.Name = "tsmDeleteUser";
            this.translationResources.ApplyResources(this.tsmDeleteUser, "tsmDeleteUser");
            this.tsmDeleteUser.Click += new EventHandler(this.tsmDeleteUser_Click);
            // 
            // pnlTop
            // 
            this.translationResources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Controls.Add(this.grbPassWordManagement);
            this.pnlTop.Name = "pnlTop";
            // 
            // grbPassWordManagement
            // 
            this.grbPassWordManagement.Controls.Add(this.rdbPwdPerUser);
            this.grbPassWordManagement.Controls.Add(this.lblPassword);
            this.grbPassWordManagement.Controls.Add(this.rdbPwdPerGroup);
            this.grbPassWordManagement.Controls.Add(this.rdbAdvanced);
            this.grbPassWordManagement.Controls.Add(this.txbPassword);
            this.grbPassWordManagement.Controls.Add(this.rdbBasic);
            this.translationResources.ApplyResources(this.grbPassWordManagement, "grbPassWordManagement");
            this.grbPassWordManagement.Name = "grbPassWordManagement";
            this.grbPassWordManagement.TabStop = false;
            // 
            // rdbPwdPerUser
            // 
            this.translationResources.ApplyResources(this.rdbPwdPerUser, "rdbPwdPerUser");
            this.rdbPwdPerUser.Name = "rdbPwdPerUser";
            this.rdbPwdPerUser.TabStop = true;
            this.rdbPwdPerUser.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            this.translationResources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // rdbPwdPerGroup
            // 
            this.translationResources.ApplyResources(this.rdbPwdPerGroup, "rdbPwdPerGroup");
            this.rdbPwdPerGroup.Name = "rdbPwdPerGroup";
            this.rdbPwdPerGroup.TabStop = true;
            this.rdbPwdPerGroup.UseVisualStyleBackColor = true;
            // 
            // rdbAdvanced
            // 
            this.translationResources.ApplyResources(this.rdbAdvanced, "rdbAdvanced");
            this.rdbAdvanced.Name = "rdbAdvanced";
            this.rdbAdvanced.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbAdvanced, this.translationResources.GetString("rdbAdvanced.ToolTip"));
            this.rdbAdvanced.UseVisualStyleBackColor = true;
            this.rdbAdvanced.CheckedChanged += new EventHandler(this.rdbAdvanced_CheckedChanged);
            // 
            // txbPassword
            // 
            this.translationResources.ApplyResources(this.txbPassword, "txbPassword");
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.UseSystemPasswordChar = true;
            this.txbPassword.KeyPress += new KeyPressEventHandler(this.PwdField_KeyPress);
            this.txbPassword.Leave += new EventHandler(this.txbPassword_Leave);
            // 
            // rdbBasic
            // 
            this.translationResources.ApplyResources(this.rdbBasic, "rdbBasic");
            this.rdbBasic.Name = "rdbBasic";
            this.rdbBasic.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbBasic, this.translationResources.GetString("rdbBasic.ToolTip"));
            this.rdbBasic.UseVisualStyleBackColor = true;
            this.rdbBasic.CheckedChanged += new EventHandler(this.rdbBasic_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 0;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabUsers);
            this.tabControl1.Controls.Add(this.tabGroups);
            this.translationResources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabUsers
            // 
            this.tabUsers.Controls.Add(this.dtgUsers);
            this.translationResources.ApplyResources(this.tabUsers, "tabUsers");
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.UseVisualStyleBackColor = true;
            // 
            // tabGroups
            // 
            this.tabGroups.Controls.Add(this.dtgGroups);
            this.translationResources.ApplyResources(this.tabGroups, "tabGroups");
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.UseVisualStyleBackColor = true;
            // 
            // dtgGroups
            // 
            this.dtgGroups.AllowUserToResizeColumns = false;
            this.dtgGroups.AllowUserToResizeRows = false;
            this.dtgGroups.AutoGenerateColumns = false;
            this.dtgGroups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgGroups.Columns.AddRange(new DataGridViewColumn[] {
                this.nameDataGridViewTextBoxColumn1});
            this.dtgGroups.DataSource = this.groupModelBindingSource;
            this.translationResources.ApplyResources(this.dtgGroups, "dtgGroups");
            this.dtgGroups.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dtgGroups.MultiSelect = false;
            this.dtgGroups.Name = "dtgGroups";
            this.dtgGroups.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            this.dtgGroups.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dtgGroups_EditingControlShowing);
            this.dtgGroups.MouseClick += new MouseEventHandler(this.dtgGroups_MouseClick);
            // 
            // nameDataGridViewTextBoxColumn1
            // 
            this.nameDataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.translationResources.ApplyResources(this.nameDataGridViewTextBoxColumn1, "nameDataGridViewTextBoxColumn1");
            this.nameDataGridViewTextBoxColumn1.Name = "nameDataGridViewTextBoxColumn1";
            // 
            // cmsGroups
            // 
            this.cmsGroups.Items.AddRange(new ToolStripItem[] {
                this.tsmDeleteGroup});
            this.cmsGroups.Name = "csmGroups";
            this.cmsGroups.ShowImageMargin = false;
            this.translationResources.ApplyResources(this.cmsGroups, "cmsGroups");
            // 
            // tsmDeleteGroup
            // 
            this.tsmDeleteGroup.Name = "tsmDeleteGroup";
            this.translationResources.ApplyResources(this.tsmDeleteGroup, "tsmDeleteGroup");
            this.tsmDeleteGroup.Click += new EventHandler(this.tsmDeleteGroup_Click);
            // 
            // btnCancel
            // 
            this.translationResources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.translationResources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tableLayoutPanel1
            // 
            this.translationResources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // grbCardSoft
            // 
            this.grbCardSoft.Controls.Add(this.tabControl1);
            this.translationResources.ApplyResources(this.grbCardSoft, "grbCardSoft");
            this.grbCardSoft.Name = "grbCardSoft";
            this.grbCardSoft.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "EmailAddress";
            this.translationResources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.MaxInputLength = 25;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "CloudRole";
            this.dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.translationResources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.translationResources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "AllowLogging";
            this.translationResources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.translationResources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // EmailAddress
            // 
            this.EmailAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.EmailAddress.DataPropertyName = "EmailAddress";
            this.translationResources.ApplyResources(this.EmailAddress, "EmailAddress");
            this.EmailAddress.Name = "EmailAddress";
            // 
            // CloudRole
            // 
            this.CloudRole.DataPropertyName = "CloudRole";
            this.CloudRole.DataSource = this.cloudRoleBaseBindingSource;
            this.CloudRole.DisplayMember = "DisplayName";
            this.CloudRole.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.translationResources.ApplyResources(this.CloudRole, "CloudRole");
            this.CloudRole.Name = "CloudRole";
            this.CloudRole.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "ProximityTag";
            this.translationResources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ProximityCard";
            this.translationResources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // AllowLogging
            // 
            this.AllowLogging.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.AllowLogging.DataPropertyName = "AllowLogging";
            this.translationResources.ApplyResources(this.AllowLogging, "AllowLogging");
            this.AllowLogging.Name = "AllowLogging";
            this.AllowLogging.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // Group
            // 
            this.Group.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Group.DataPropertyName = "Group";
            this.Group.DataSource = this.groupModelBindingSource;
            this.Group.DisplayMember = "Name";
            this.Group.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.translationResources.ApplyResources(this.Group, "Group");
            this.Group.Name = "Group";
            this.Group.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // FormUsers
            // 
            this.AcceptButton = this.btnOK;
            this.translationResources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbCardSoft);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pnlTop);
            this.MinimizeBox = false;
            this.Name = "FormUsers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.FormUsers_FormClosing);
            ((ISupportInitialize)(this.dtgUsers)).EndInit();
            ((ISupportInitialize)(this.cloudRoleBaseBindingSource)).EndInit();
            ((ISupportInitialize)(this.groupModelBindingSource)).EndInit();
            ((ISupportInitialize)(this.userModelBindingSource)).EndInit();
            this.cmsUser.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.grbPassWordManagement.ResumeLayout(false);
            this.grbPassWordManagement.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabUsers.ResumeLayout(false);
            this.tabGroups.ResumeLayout(false);
            ((ISupportInitialize)(this.dtgGroups)).EndInit();
            this.cmsGroups.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grbCardSoft.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
