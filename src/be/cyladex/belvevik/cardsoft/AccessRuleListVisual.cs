/*
 * Shows and edits the access rules of one user or group. It has a read-only name box and a combo
 * box that picks no access, all readers, an advanced multi-reader mode or one specific reader. It
 * also has a grid of rules for the advanced mode and a ReaderVisual panel that edits one rule.
 * SetData wires the model and fills the combo box; after that, each ReaderKey change the model
 * reports through PropertyChanged runs UpdateLayout. UpdateLayout either shows the grid, whose
 * selected row feeds the ReaderVisual, or hides it and lets the ReaderVisual edit the list's first
 * rule. It also resizes and restyles the hosting form, so the control must already sit in a Form
 * when SetData runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.userControls;

namespace be.cyladex.belvevik.cardsoft
{
    public partial class AccessRuleListVisual : FncSelectorContainer
    {
        #region Members

        /// <summary>
        /// List model being edited; its ReaderKey picks the mode, with 0 for no access, 1 for all
        /// readers and 2 for advanced, matching the fixed combo entries.
        /// </summary>
        private be.cyladex.nbtfile.users.AccessRuleListModel mModel;
        private be.cyladex.nbtfile.users.UserGroupModelBase mUserGroupModel;
        /// <summary>
        /// Shared table from DoipTableManager, handed to the ReaderVisual and used to build the
        /// empty rule shown for a list without rules.
        /// </summary>
        private be.cyladex.nbtfile.doip.DoipTable mTable;
        private be.cyladex.belvevik.forms.FormMain frmMain;

        #endregion

        #region Constructor

        public AccessRuleListVisual():base()
        {
            InitializeComponent();

            // Relays the reader panel's New, Edit and TableChanged events to the inherited
            // FncSelectorContainer handlers, the same handlers ReaderVisual wires its own
            // selectors to.
            this.readerVisual1.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_New_Button_Clicked);
            this.readerVisual1.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_Edit_Button_Clicked);
            this.readerVisual1.TableChanged += new nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_TableChanged);
        }


        #endregion

        #region Events

        #region Model Events

        private void mModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a mode change needs the layout rebuilt; other property changes are ignored.
            if (e.PropertyName == "ReaderKey")
            {
                UpdateLayout();
            }
        }

        #endregion

        #region Combobox Events

        private void cmbReader_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writing ReaderKey may run UpdateLayout through PropertyChanged before the grid below
            // is rebound to the rules for the new choice.
            this.mModel.ReaderKey = cmbReader.SelectedKey;
            this.dataGridView1.DataSource = this.mModel.GetAccessRulesModel();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region DataGridView Events

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // SelectionChanged also fires when the selection is cleared, so an empty selection
            // leaves the panel on its previous rule.
            if (dataGridView1.SelectedRows.Count > 0)
            {
                // The cast requires the grid's data source to hold AccessRuleModel items, as the
                // BindingList from GetAccessRulesModel does.
                this.readerVisual1.SetAccessRule((be.cyladex.nbtfile.users.AccessRuleModel)dataGridView1.SelectedRows[0].DataBoundItem);
            }
        }

        #endregion

        #endregion

        #region Member Methods

        internal void SetData(be.cyladex.nbtfile.users.UserGroupModelBase userGroupModel, be.cyladex.nbtfile.users.AccessRuleListModel model, be.cyladex.belvevik.forms.FormMain parent)
        {
            this.mTable = be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable;
            this.frmMain = parent;

            this.mModel = model;
            this.mUserGroupModel = userGroupModel;
            // Subscribed before the combo box is filled, so a ReaderKey write caused by setting
            // SelectedKey below is handled too.
            this.mModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(mModel_PropertyChanged);

            this.txbUserName.Text = userGroupModel.Name;


            // SetTable must come before UpdateLayout, because SetAccessRule reads the table when
            // labelling a reader-specific rule.
            this.readerVisual1.SetTable(this.mTable);

            CheckShowGroupLabel();

            this.cmbReader.ClearItems();
            this.cmbReader.AddItem(0, "No access");
            this.cmbReader.AddItem(1, "All readers");
            this.cmbReader.AddItem(2, "Advanced configuration (multiple readers)", true);
            // Each reader is keyed by the hash of its address and is added after the three fixed
            // choices with keys 0, 1 and 2.
            foreach (be.cyladex.nbtfile.doip.interfaces.CardInputInterface c in this.mModel.GetReaders())
            {
                this.cmbReader.Items.Add(new be.cyladex.nbtbase.classes.CmbObject( c.Address.GetHashCode(), "Reader: " + c.ToString()));
            }
            this.cmbReader.SelectedKey = this.mModel.ReaderKey;

            UpdateLayout();
        }

        /// <summary>
        /// Collapses the row with the group text box and edit button to zero height.
        /// </summary>
        private void CheckShowGroupLabel()
        {
            this.panel1.AutoSize = false;
                this.panel1.AutoSize = false;
                this.panel1.Height = 0;
        }

        private void UpdateLayout()
        {
            // Example: choosing key 2 lets the grid row take all remaining height and grows the
            // form to at least 500 pixels high; any other key hides the grid and shrinks the form
            // back to its minimum size.
            if (this.mModel.ReaderKey == 2)
            {
                //Advanced settings
                this.pnlDataGrid.Visible = true;
                this.tlpMain.RowStyles[this.tlpMain.GetRow(this.pnlDataGrid)].SizeType = SizeType.Percent;
                this.tlpMain.RowStyles[this.tlpMain.GetRow(this.pnlDataGrid)].Height = 100;

                // In advanced mode the access checkbox of each rule is editable; in single mode
                // the combo choice alone decides access.
                this.readerVisual1.IsPartOfMultipleAccesRules = true;

                this.ParentForm.AutoSize = false;
                this.ParentForm.FormBorderStyle = FormBorderStyle.Sizable;
                this.ParentForm.SizeGripStyle = SizeGripStyle.Show;
                this.ParentForm.Height = System.Math.Max(this.ParentForm.Height, 500);
                this.ParentForm.MaximizeBox = true;
            }
            else
            {
                this.pnlDataGrid.Visible = false;
                // An absolute row of height 0 keeps the hidden grid from taking space in the
                // table.
                this.tlpMain.RowStyles[this.tlpMain.GetRow(this.pnlDataGrid)].SizeType = SizeType.Absolute;
                this.tlpMain.RowStyles[this.tlpMain.GetRow(this.pnlDataGrid)].Height = 0;

                // A single-mode list is read through its first rule; "No access" has none, and
                // shows a rule that gives no access.
                System.ComponentModel.BindingList<be.cyladex.nbtfile.users.AccessRuleModel> rules = this.mModel.GetAccessRulesModel();
                this.readerVisual1.SetAccessRule(rules.Count > 0 ? rules[0] : new be.cyladex.nbtfile.users.AccessRuleModel(new be.cyladex.nbtfile.users.AccessRule(), this.mTable));
                this.readerVisual1.IsPartOfMultipleAccesRules = false;

                    this.ParentForm.Size = this.ParentForm.MinimumSize;
                    this.ParentForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    this.ParentForm.SizeGripStyle = SizeGripStyle.Hide;
                    this.ParentForm.MaximizeBox = false;
            }
        }

        #endregion
    }
}
