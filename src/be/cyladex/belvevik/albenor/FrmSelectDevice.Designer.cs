namespace be.cyladex.belvevik.albenor
{
    using be.cyladex.belvevik.albenor.albenor.userControls;

    public partial class FrmSelectDevice
    {
        #region Properties

        private System.ComponentModel.IContainer components = null;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectDevice));
            grpSortie = new System.Windows.Forms.GroupBox();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tbxListBoxProperties = new SerialTypePropertiesTextBox();
            lvSortie = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            tbxCommentaire = new CommentTextBox();
            btnEdit = new System.Windows.Forms.Button();
            btnNotes = new System.Windows.Forms.Button();
            btnAdd = new System.Windows.Forms.Button();
            btnDelete = new System.Windows.Forms.Button();
            grpOptions = new System.Windows.Forms.GroupBox();
            btnOKCancel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            rbtFnCodesLearning = new System.Windows.Forms.RadioButton();
            rbtnLearningSerial = new System.Windows.Forms.RadioButton();
            grpSortie.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            grpOptions.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // grpSortie
            // 
            grpSortie.Controls.Add(tableLayoutPanel3);
            resources.ApplyResources(grpSortie, "grpSortie");
            grpSortie.Name = "grpSortie";
            grpSortie.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(tbxListBoxProperties, 1, 1);
            tableLayoutPanel3.Controls.Add(lvSortie, 0, 0);
            tableLayoutPanel3.Controls.Add(tbxCommentaire, 0, 1);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            // 
            // tbxListBoxProperties
            // 
            tbxListBoxProperties.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(tbxListBoxProperties, "tbxListBoxProperties");
            tbxListBoxProperties.Name = "tbxListBoxProperties";
            tbxListBoxProperties.ReadOnly = true;
            // 
            // lvSortie
            // 
            lvSortie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            tableLayoutPanel3.SetColumnSpan(lvSortie, 2);
            resources.ApplyResources(lvSortie, "lvSortie");
            lvSortie.FullRowSelect = true;
            lvSortie.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            lvSortie.HideSelection = false;
            lvSortie.MultiSelect = false;
            lvSortie.Name = "lvSortie";
            lvSortie.Sorting = System.Windows.Forms.SortOrder.Descending;
            lvSortie.UseCompatibleStateImageBehavior = false;
            lvSortie.View = System.Windows.Forms.View.Details;
            lvSortie.SelectedIndexChanged += Fill_SelectedIndexChanged;
            lvSortie.DoubleClick += lvSortie_DoubleClick;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // tbxCommentaire
            // 
            tbxCommentaire.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(tbxCommentaire, "tbxCommentaire");
            tbxCommentaire.Name = "tbxCommentaire";
            tbxCommentaire.ReadOnly = true;
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Click += btnEdit_Click;
            // 
            // btnNotes
            // 
            resources.ApplyResources(btnNotes, "btnNotes");
            btnNotes.Name = "btnNotes";
            btnNotes.UseVisualStyleBackColor = true;
            btnNotes.Click += btnNotes_Click;
            // 
            // btnAdd
            // 
            resources.ApplyResources(btnAdd, "btnAdd");
            btnAdd.Name = "btnAdd";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += btnAdd_Click;
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // grpOptions
            // 
            resources.ApplyResources(grpOptions, "grpOptions");
            grpOptions.Controls.Add(btnAdd);
            grpOptions.Controls.Add(btnNotes);
            grpOptions.Controls.Add(btnEdit);
            grpOptions.Controls.Add(btnDelete);
            grpOptions.Name = "grpOptions";
            grpOptions.TabStop = false;
            // 
            // btnOKCancel
            // 
            resources.ApplyResources(btnOKCancel, "btnOKCancel");
            btnOKCancel.CancelVisible = true;
            btnOKCancel.Name = "btnOKCancel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(grpOptions, 1, 0);
            tableLayoutPanel2.Controls.Add(grpSortie, 0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 126F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel2);
            panel1.Controls.Add(groupBox1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(rbtFnCodesLearning);
            groupBox1.Controls.Add(rbtnLearningSerial);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // rbtFnCodesLearning
            // 
            resources.ApplyResources(rbtFnCodesLearning, "rbtFnCodesLearning");
            rbtFnCodesLearning.Name = "rbtFnCodesLearning";
            rbtFnCodesLearning.TabStop = true;
            rbtFnCodesLearning.UseVisualStyleBackColor = true;
            rbtFnCodesLearning.CheckedChanged += rbtFnCodesLearning_CheckedChanged;
            // 
            // rbtnLearningSerial
            // 
            resources.ApplyResources(rbtnLearningSerial, "rbtnLearningSerial");
            rbtnLearningSerial.Name = "rbtnLearningSerial";
            rbtnLearningSerial.TabStop = true;
            rbtnLearningSerial.UseVisualStyleBackColor = true;
            rbtnLearningSerial.CheckedChanged += rbtnLearningSerial_CheckedChanged;
            // 
            // FrmSelectDevice
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(btnOKCancel);
            MinimizeBox = false;
            Name = "FrmSelectDevice";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += FrmSelectDevice_FormClosing;
            grpSortie.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            grpOptions.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Fields

        private System.Windows.Forms.GroupBox grpSortie;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnNotes;
        private CommentTextBox tbxCommentaire;
        private System.Windows.Forms.Button btnDelete;
        private SerialTypePropertiesTextBox tbxListBoxProperties;
        private System.Windows.Forms.ListView lvSortie;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel btnOKCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtFnCodesLearning;
        private System.Windows.Forms.RadioButton rbtnLearningSerial;

        #endregion
    }
}
