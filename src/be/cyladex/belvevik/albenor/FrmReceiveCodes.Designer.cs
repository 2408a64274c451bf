namespace be.cyladex.belvevik.albenor
{
    partial class FrmReceiveCodes
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button BtnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.TabPage tabPollingCodes;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.DataGridView dgvPollingCodes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPollingCode;
        private System.Windows.Forms.TabPage tabRcvCodes;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView dgvRcvCodes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRcvCode;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button BtnRemove;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtCharStop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtCharStart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlMain;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReceiveCodes));
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.TxtCharStop = new System.Windows.Forms.TextBox();
            this.TxtCharStart = new System.Windows.Forms.TextBox();
            this.BtnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tabPollingCodes = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvPollingCodes = new System.Windows.Forms.DataGridView();
            this.colPollingCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabRcvCodes = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvRcvCodes = new System.Windows.Forms.DataGridView();
            this.colRcvCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.BtnRemove = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tabPollingCodes.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPollingCodes)).BeginInit();
            this.tabRcvCodes.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRcvCodes)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // TxtCharStop
            // 
            resources.ApplyResources(this.TxtCharStop, "TxtCharStop");
            this.TxtCharStop.Name = "TxtCharStop";
            this.TxtCharStop.ShortcutsEnabled = false;
            this.toolTip1.SetToolTip(this.TxtCharStop, resources.GetString("TxtCharStop.ToolTip"));
            this.TxtCharStop.Leave += new System.EventHandler(this.TxtCharStop_Leave);
            // 
            // TxtCharStart
            // 
            resources.ApplyResources(this.TxtCharStart, "TxtCharStart");
            this.TxtCharStart.Name = "TxtCharStart";
            this.toolTip1.SetToolTip(this.TxtCharStart, resources.GetString("TxtCharStart.ToolTip"));
            this.TxtCharStart.Leave += new System.EventHandler(this.TxtCharStart_Leave);
            // 
            // BtnAdd
            // 
            resources.ApplyResources(this.BtnAdd, "BtnAdd");
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // tabPollingCodes
            // 
            this.tabPollingCodes.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.tabPollingCodes, "tabPollingCodes");
            this.tabPollingCodes.Name = "tabPollingCodes";
            this.tabPollingCodes.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.dgvPollingCodes, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // dgvPollingCodes
            // 
            this.dgvPollingCodes.AllowUserToAddRows = false;
            this.dgvPollingCodes.AllowUserToDeleteRows = false;
            this.dgvPollingCodes.AllowUserToResizeRows = false;
            this.dgvPollingCodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPollingCodes.ColumnHeadersVisible = false;
            this.dgvPollingCodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPollingCode});
            resources.ApplyResources(this.dgvPollingCodes, "dgvPollingCodes");
            this.dgvPollingCodes.MultiSelect = false;
            this.dgvPollingCodes.Name = "dgvPollingCodes";
            this.dgvPollingCodes.RowHeadersVisible = false;
            this.dgvPollingCodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPollingCodes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPollingCodes_CellDoubleClick);
            this.dgvPollingCodes.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPollingCodes_RowEnter);
            this.dgvPollingCodes.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvPollingCodes_RowsRemoved);
            this.dgvPollingCodes.SelectionChanged += new System.EventHandler(this.dgvPollingCodes_SelectionChanged);
            // 
            // colPollingCode
            // 
            this.colPollingCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPollingCode, "colPollingCode");
            this.colPollingCode.Name = "colPollingCode";
            this.colPollingCode.ReadOnly = true;
            // 
            // tabRcvCodes
            // 
            this.tabRcvCodes.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.tabRcvCodes, "tabRcvCodes");
            this.tabRcvCodes.Name = "tabRcvCodes";
            this.tabRcvCodes.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.dgvRcvCodes, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dgvRcvCodes
            // 
            this.dgvRcvCodes.AllowUserToAddRows = false;
            this.dgvRcvCodes.AllowUserToDeleteRows = false;
            this.dgvRcvCodes.AllowUserToResizeRows = false;
            this.dgvRcvCodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRcvCodes.ColumnHeadersVisible = false;
            this.dgvRcvCodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRcvCode});
            resources.ApplyResources(this.dgvRcvCodes, "dgvRcvCodes");
            this.dgvRcvCodes.MultiSelect = false;
            this.dgvRcvCodes.Name = "dgvRcvCodes";
            this.dgvRcvCodes.RowHeadersVisible = false;
            this.dgvRcvCodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRcvCodes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRcvCodes_CellDoubleClick);
            this.dgvRcvCodes.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrdvRcvCodes_RowEnter);
            this.dgvRcvCodes.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgrdvReceiveCodes_RowsRemoved);
            this.dgvRcvCodes.SelectionChanged += new System.EventHandler(this.dgrdvReceiveCodes_SelectionChanged);
            // 
            // colRcvCode
            // 
            this.colRcvCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colRcvCode, "colRcvCode");
            this.colRcvCode.Name = "colRcvCode";
            this.colRcvCode.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TxtCharStart);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.TxtCharStop);
            this.panel1.Controls.Add(this.label2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabRcvCodes);
            this.tabControl1.Controls.Add(this.tabPollingCodes);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // BtnRemove
            // 
            resources.ApplyResources(this.BtnRemove, "BtnRemove");
            this.BtnRemove.Name = "BtnRemove";
            this.BtnRemove.UseVisualStyleBackColor = true;
            this.BtnRemove.Click += new System.EventHandler(this.OnRemove);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tabControl1);
            this.pnlMain.Controls.Add(this.BtnRemove);
            this.pnlMain.Controls.Add(this.BtnAdd);
            this.pnlMain.Controls.Add(this.btnEdit);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = false;
            this.okCancelPanel1.Name = "okCancelPanel1";
            // 
            // FrmReceiveCodes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmReceiveCodes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmReceiveCodes_FormClosing);
            this.tabPollingCodes.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPollingCodes)).EndInit();
            this.tabRcvCodes.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRcvCodes)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
