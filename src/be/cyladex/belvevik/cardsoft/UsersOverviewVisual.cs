/*
 * Shows the users and the groups of a table in two read-only grids that sit side by side in a
 * split container. SetData takes the table's user model and binds its Users and Groups lists to
 * the grids. It also keeps the main form, which FormCardSoft later receives, so it must run before
 * any double click. SetLayout can hide either side. A double click on a row sends that grid and
 * row to EditAccessRules, which opens the access rules of the row's item in a modal dialog.
 */
using System;
using System.Windows.Forms;

namespace be.cyladex.belvevik.cardsoft
{
    /// <summary>
    /// The Cardsoft view: the users with their cards and the groups of the installation. A double
    /// click on a user or a group opens its access rules on the card readers (FormCardSoft).
    /// </summary>
    public class UsersOverviewVisual : UserControl
    {
        #region Members

        /// <summary>
        /// Stays null until SetData runs; EditAccessRules passes it to every FormCardSoft it opens.
        /// </summary>
        private be.cyladex.belvevik.forms.FormMain frmMain;
        /// <summary>
        /// Replaced on each SetData call; its Users and Groups lists are the data sources of the
        /// two grids.
        /// </summary>
        private be.cyladex.nbtfile.users.UserTableModel mModel;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer spcUsersGroups;
        private GroupBox grbUsers;
        private DataGridView dtgUsers;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn proximityCardDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn proximityTagDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn groupDataGridViewTextBoxColumn;
        private DataGridViewImageColumn accessDefinedDataGridViewImageColumn;
        private GroupBox grbGroups;
        private DataGridView dtgGroups;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn1;

        #endregion

        #region Constructor

        public UsersOverviewVisual()
        {
            InitializeComponent();
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// Shows the users and groups of the table; called again after they were edited.
        /// </summary>
        internal void SetData(be.cyladex.nbtfile.doip.DoipTable table, be.cyladex.belvevik.forms.FormMain parent)
        {
            this.frmMain = parent;
            this.mModel = table.users.getModel();
            this.dtgUsers.DataSource = this.mModel.Users;
            this.dtgGroups.DataSource = this.mModel.Groups;
        }

        /// <summary>
        /// Shows the users, the groups or both, as the installation manages its access rules.
        /// </summary>
        internal void SetLayout(bool showUsers, bool showGroups)
        {
            // Both panels are shown again first, so a side collapsed by an earlier call does not
            // stay hidden; SetLayout(false, false) also shows both sides.
            this.spcUsersGroups.Panel1Collapsed = false;
            this.spcUsersGroups.Panel2Collapsed = false;
            if (!showUsers && showGroups)
            {
                this.spcUsersGroups.Panel1Collapsed = true;
            }
            else if (showUsers && !showGroups)
            {
                this.spcUsersGroups.Panel2Collapsed = true;
            }
        }

        private void EditAccessRules(DataGridView grid, int rowIndex)
        {
            // A double click on a column header gives row index -1, so it opens nothing.
            if (rowIndex < 0 || rowIndex >= grid.Rows.Count)
            {
                return;
            }
            // Users and groups share this path; a row whose bound item is not a UserGroupModelBase
            // opens nothing.
            be.cyladex.nbtfile.users.UserGroupModelBase model = grid.Rows[rowIndex].DataBoundItem as be.cyladex.nbtfile.users.UserGroupModelBase;
            if (model == null)
            {
                return;
            }
            FormCardSoft form = new FormCardSoft(this.frmMain, model);
            // ShowDialog blocks until the dialog closes; both grids are then repainted so that
            // changes made there show.
            form.ShowDialog();
            this.dtgUsers.Refresh();
            this.dtgGroups.Refresh();
        }

        #endregion

        #region Events

        private void dtgUsers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditAccessRules(this.dtgUsers, e.RowIndex);
        }

        private void dtgGroups_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditAccessRules(this.dtgGroups, e.RowIndex);
        }

        /// <summary>
        /// A value that cannot be shown leaves its cell empty.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Columns are not generated, so each grid shows only the columns listed here, each bound
        /// by its DataPropertyName; both grids route DataError to the empty handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersOverviewVisual));
            this.spcUsersGroups = new System.Windows.Forms.SplitContainer();
            this.grbUsers = new System.Windows.Forms.GroupBox();
            this.dtgUsers = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.proximityCardDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.proximityTagDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accessDefinedDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.grbGroups = new System.Windows.Forms.GroupBox();
            this.dtgGroups = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spcUsersGroups.Panel1.SuspendLayout();
            this.spcUsersGroups.Panel2.SuspendLayout();
            this.spcUsersGroups.SuspendLayout();
            this.grbUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgUsers)).BeginInit();
            this.grbGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // spcUsersGroups
            // 
            resources.ApplyResources(this.spcUsersGroups, "spcUsersGroups");
            this.spcUsersGroups.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spcUsersGroups.Name = "spcUsersGroups";
            this.spcUsersGroups.SplitterDistance = 380;
            // 
            // spcUsersGroups.Panel1
            // 
            this.spcUsersGroups.Panel1.Controls.Add(this.grbUsers);
            // 
            // spcUsersGroups.Panel2
            // 
            this.spcUsersGroups.Panel2.Controls.Add(this.grbGroups);
            // 
            // grbUsers
            // 
            this.grbUsers.Controls.Add(this.dtgUsers);
            resources.ApplyResources(this.grbUsers, "grbUsers");
            this.grbUsers.Name = "grbUsers";
            this.grbUsers.TabStop = false;
            // 
            // dtgUsers
            // 
            this.dtgUsers.AllowUserToAddRows = false;
            this.dtgUsers.AllowUserToDeleteRows = false;
            this.dtgUsers.AutoGenerateColumns = false;
            this.dtgUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dtgUsers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.proximityCardDataGridViewTextBoxColumn,
            this.proximityTagDataGridViewTextBoxColumn,
            this.groupDataGridViewTextBoxColumn,
            this.accessDefinedDataGridViewImageColumn});
            resources.ApplyResources(this.dtgUsers, "dtgUsers");
            this.dtgUsers.MultiSelect = false;
            this.dtgUsers.Name = "dtgUsers";
            this.dtgUsers.ReadOnly = true;
            this.dtgUsers.RowHeadersVisible = false;
            this.dtgUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgUsers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgUsers_CellDoubleClick);
            this.dtgUsers.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // proximityCardDataGridViewTextBoxColumn
            // 
            this.proximityCardDataGridViewTextBoxColumn.DataPropertyName = "ProximityCard";
            resources.ApplyResources(this.proximityCardDataGridViewTextBoxColumn, "proximityCardDataGridViewTextBoxColumn");
            this.proximityCardDataGridViewTextBoxColumn.Name = "proximityCardDataGridViewTextBoxColumn";
            this.proximityCardDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // proximityTagDataGridViewTextBoxColumn
            // 
            this.proximityTagDataGridViewTextBoxColumn.DataPropertyName = "ProximityTag";
            resources.ApplyResources(this.proximityTagDataGridViewTextBoxColumn, "proximityTagDataGridViewTextBoxColumn");
            this.proximityTagDataGridViewTextBoxColumn.Name = "proximityTagDataGridViewTextBoxColumn";
            this.proximityTagDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // groupDataGridViewTextBoxColumn
            // 
            this.groupDataGridViewTextBoxColumn.DataPropertyName = "Group";
            resources.ApplyResources(this.groupDataGridViewTextBoxColumn, "groupDataGridViewTextBoxColumn");
            this.groupDataGridViewTextBoxColumn.Name = "groupDataGridViewTextBoxColumn";
            this.groupDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // accessDefinedDataGridViewImageColumn
            // 
            this.accessDefinedDataGridViewImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.accessDefinedDataGridViewImageColumn.DataPropertyName = "AccessDefined";
            resources.ApplyResources(this.accessDefinedDataGridViewImageColumn, "accessDefinedDataGridViewImageColumn");
            this.accessDefinedDataGridViewImageColumn.Name = "accessDefinedDataGridViewImageColumn";
            this.accessDefinedDataGridViewImageColumn.ReadOnly = true;
            // 
            // grbGroups
            // 
            this.grbGroups.Controls.Add(this.dtgGroups);
            resources.ApplyResources(this.grbGroups, "grbGroups");
            this.grbGroups.Name = "grbGroups";
            this.grbGroups.TabStop = false;
            // 
            // dtgGroups
            // 
            this.dtgGroups.AllowUserToAddRows = false;
            this.dtgGroups.AllowUserToDeleteRows = false;
            this.dtgGroups.AutoGenerateColumns = false;
            this.dtgGroups.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dtgGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn1});
            resources.ApplyResources(this.dtgGroups, "dtgGroups");
            this.dtgGroups.MultiSelect = false;
            this.dtgGroups.Name = "dtgGroups";
            this.dtgGroups.ReadOnly = true;
            this.dtgGroups.RowHeadersVisible = false;
            this.dtgGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgGroups.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgGroups_CellDoubleClick);
            this.dtgGroups.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            // 
            // nameDataGridViewTextBoxColumn1
            // 
            this.nameDataGridViewTextBoxColumn1.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn1, "nameDataGridViewTextBoxColumn1");
            this.nameDataGridViewTextBoxColumn1.Name = "nameDataGridViewTextBoxColumn1";
            this.nameDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // UsersOverviewVisual
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spcUsersGroups);
            this.Name = "UsersOverviewVisual";
            this.spcUsersGroups.Panel1.ResumeLayout(false);
            this.spcUsersGroups.Panel2.ResumeLayout(false);
            this.spcUsersGroups.ResumeLayout(false);
            this.grbUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgUsers)).EndInit();
            this.grbGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgGroups)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
