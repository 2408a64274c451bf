namespace be.cyladex.belvevik.forms
{
    partial class FormHardware
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHardware));
            this.grbCentralUnits = new System.Windows.Forms.GroupBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.dtgCentralUnits = new System.Windows.Forms.DataGridView();
            this.Identifier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grbCentralUnitData = new System.Windows.Forms.GroupBox();
            this.rdbPicos = new System.Windows.Forms.RadioButton();
            this.txbSerialNumber = new System.Windows.Forms.TextBox();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.rdbDoip = new System.Windows.Forms.RadioButton();
            this.rdbMicrosPlus = new System.Windows.Forms.RadioButton();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbrExtension = new System.Windows.Forms.GroupBox();
            this.rdbAuto2Extension = new System.Windows.Forms.RadioButton();
            this.rdbNoExtension = new System.Windows.Forms.RadioButton();
            this.grbCommunication = new System.Windows.Forms.GroupBox();
            this.txbPortNr = new System.Windows.Forms.TextBox();
            this.lblPortNr = new System.Windows.Forms.Label();
            this.txbMacAdres = new System.Windows.Forms.TextBox();
            this.txbIPAdres = new System.Windows.Forms.TextBox();
            this.lblMacAdres = new System.Windows.Forms.Label();
            this.lblIPadres = new System.Windows.Forms.Label();
            this.grbCentralUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgCentralUnits)).BeginInit();
            this.grbCentralUnitData.SuspendLayout();
            this.gbrExtension.SuspendLayout();
            this.grbCommunication.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbCentralUnits
            // 
            this.grbCentralUnits.Controls.Add(this.btnImport);
            this.grbCentralUnits.Controls.Add(this.btnConfigure);
            this.grbCentralUnits.Controls.Add(this.btnSearch);
            this.grbCentralUnits.Controls.Add(this.btnDelete);
            this.grbCentralUnits.Controls.Add(this.btnNew);
            this.grbCentralUnits.Controls.Add(this.dtgCentralUnits);
            resources.ApplyResources(this.grbCentralUnits, "grbCentralUnits");
            this.grbCentralUnits.Name = "grbCentralUnits";
            this.grbCentralUnits.TabStop = false;
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // dtgCentralUnits
            // 
            this.dtgCentralUnits.AllowUserToAddRows = false;
            this.dtgCentralUnits.AllowUserToDeleteRows = false;
            this.dtgCentralUnits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgCentralUnits.ColumnHeadersVisible = false;
            this.dtgCentralUnits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Identifier,
            this.ColName});
            this.dtgCentralUnits.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            resources.ApplyResources(this.dtgCentralUnits, "dtgCentralUnits");
            this.dtgCentralUnits.MultiSelect = false;
            this.dtgCentralUnits.Name = "dtgCentralUnits";
            this.dtgCentralUnits.ReadOnly = true;
            this.dtgCentralUnits.RowHeadersVisible = false;
            this.dtgCentralUnits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgCentralUnits.SelectionChanged += new System.EventHandler(this.dtgCentralUnits_SelectionChanged);
            // 
            // Identifier
            // 
            this.Identifier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Identifier.FillWeight = 15F;
            resources.ApplyResources(this.Identifier, "Identifier");
            this.Identifier.Name = "Identifier";
            this.Identifier.ReadOnly = true;
            // 
            // ColName
            // 
            this.ColName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColName.FillWeight = 85F;
            resources.ApplyResources(this.ColName, "ColName");
            this.ColName.Name = "ColName";
            this.ColName.ReadOnly = true;
            // 
            // grbCentralUnitData
            // 
            this.grbCentralUnitData.Controls.Add(this.rdbPicos);
            this.grbCentralUnitData.Controls.Add(this.txbSerialNumber);
            this.grbCentralUnitData.Controls.Add(this.lblSerialNumber);
            this.grbCentralUnitData.Controls.Add(this.rdbDoip);
            this.grbCentralUnitData.Controls.Add(this.rdbMicrosPlus);
            this.grbCentralUnitData.Controls.Add(this.txbName);
            this.grbCentralUnitData.Controls.Add(this.lblName);
            resources.ApplyResources(this.grbCentralUnitData, "grbCentralUnitData");
            this.grbCentralUnitData.Name = "grbCentralUnitData";
            this.grbCentralUnitData.TabStop = false;
            // 
            // rdbPicos
            // 
            resources.ApplyResources(this.rdbPicos, "rdbPicos");
            this.rdbPicos.Name = "rdbPicos";
            this.rdbPicos.TabStop = true;
            this.rdbPicos.UseVisualStyleBackColor = true;
            this.rdbPicos.CheckedChanged += new System.EventHandler(this.Type_CheckChanged);
            // 
            // txbSerialNumber
            // 
            resources.ApplyResources(this.txbSerialNumber, "txbSerialNumber");
            this.txbSerialNumber.Name = "txbSerialNumber";
            this.txbSerialNumber.ReadOnly = true;
            // 
            // lblSerialNumber
            // 
            resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
            this.lblSerialNumber.Name = "lblSerialNumber";
            // 
            // rdbDoip
            // 
            resources.ApplyResources(this.rdbDoip, "rdbDoip");
            this.rdbDoip.Name = "rdbDoip";
            this.rdbDoip.TabStop = true;
            this.rdbDoip.UseVisualStyleBackColor = true;
            // 
            // rdbMicrosPlus
            // 
            resources.ApplyResources(this.rdbMicrosPlus, "rdbMicrosPlus");
            this.rdbMicrosPlus.Name = "rdbMicrosPlus";
            this.rdbMicrosPlus.TabStop = true;
            this.rdbMicrosPlus.UseVisualStyleBackColor = true;
            this.rdbMicrosPlus.CheckedChanged += new System.EventHandler(this.Type_CheckChanged);
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            this.txbName.Leave += new System.EventHandler(this.txbName_Leave);
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gbrExtension
            // 
            this.gbrExtension.Controls.Add(this.rdbAuto2Extension);
            this.gbrExtension.Controls.Add(this.rdbNoExtension);
            resources.ApplyResources(this.gbrExtension, "gbrExtension");
            this.gbrExtension.Name = "gbrExtension";
            this.gbrExtension.TabStop = false;
            // 
            // rdbAuto2Extension
            // 
            resources.ApplyResources(this.rdbAuto2Extension, "rdbAuto2Extension");
            this.rdbAuto2Extension.Name = "rdbAuto2Extension";
            this.rdbAuto2Extension.TabStop = true;
            this.rdbAuto2Extension.UseVisualStyleBackColor = true;
            this.rdbAuto2Extension.CheckedChanged += new System.EventHandler(this.Extention_CheckChanged);
            // 
            // rdbNoExtension
            // 
            resources.ApplyResources(this.rdbNoExtension, "rdbNoExtension");
            this.rdbNoExtension.Name = "rdbNoExtension";
            this.rdbNoExtension.TabStop = true;
            this.rdbNoExtension.UseVisualStyleBackColor = true;
            this.rdbNoExtension.CheckedChanged += new System.EventHandler(this.Extention_CheckChanged);
            // 
            // grbCommunication
            // 
            this.grbCommunication.Controls.Add(this.txbPortNr);
            this.grbCommunication.Controls.Add(this.lblPortNr);
            this.grbCommunication.Controls.Add(this.txbMacAdres);
            this.grbCommunication.Controls.Add(this.txbIPAdres);
            this.grbCommunication.Controls.Add(this.lblMacAdres);
            this.grbCommunication.Controls.Add(this.lblIPadres);
            resources.ApplyResources(this.grbCommunication, "grbCommunication");
            this.grbCommunication.Name = "grbCommunication";
            this.grbCommunication.TabStop = false;
            // 
            // txbPortNr
            // 
            resources.ApplyResources(this.txbPortNr, "txbPortNr");
            this.txbPortNr.Name = "txbPortNr";
            this.txbPortNr.ReadOnly = true;
            // 
            // lblPortNr
            // 
            resources.ApplyResources(this.lblPortNr, "lblPortNr");
            this.lblPortNr.Name = "lblPortNr";
            // 
            // txbMacAdres
            // 
            resources.ApplyResources(this.txbMacAdres, "txbMacAdres");
            this.txbMacAdres.Name = "txbMacAdres";
            this.txbMacAdres.ReadOnly = true;
            // 
            // txbIPAdres
            // 
            resources.ApplyResources(this.txbIPAdres, "txbIPAdres");
            this.txbIPAdres.Name = "txbIPAdres";
            this.txbIPAdres.ReadOnly = true;
            // 
            // lblMacAdres
            // 
            resources.ApplyResources(this.lblMacAdres, "lblMacAdres");
            this.lblMacAdres.Name = "lblMacAdres";
            // 
            // lblIPadres
            // 
            resources.ApplyResources(this.lblIPadres, "lblIPadres");
            this.lblIPadres.Name = "lblIPadres";
            // 
            // FormHardware
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grbCommunication);
            this.Controls.Add(this.gbrExtension);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbCentralUnitData);
            this.Controls.Add(this.grbCentralUnits);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHardware";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grbCentralUnits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgCentralUnits)).EndInit();
            this.grbCentralUnitData.ResumeLayout(false);
            this.grbCentralUnitData.PerformLayout();
            this.gbrExtension.ResumeLayout(false);
            this.gbrExtension.PerformLayout();
            this.grbCommunication.ResumeLayout(false);
            this.grbCommunication.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbCentralUnits;
        private System.Windows.Forms.DataGridView dtgCentralUnits;
        private System.Windows.Forms.GroupBox grbCentralUnitData;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.RadioButton rdbDoip;
        private System.Windows.Forms.RadioButton rdbMicrosPlus;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.GroupBox gbrExtension;
        private System.Windows.Forms.RadioButton rdbAuto2Extension;
        private System.Windows.Forms.RadioButton rdbNoExtension;
        private System.Windows.Forms.TextBox txbSerialNumber;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.GroupBox grbCommunication;
        private System.Windows.Forms.TextBox txbMacAdres;
        private System.Windows.Forms.TextBox txbIPAdres;
        private System.Windows.Forms.Label lblMacAdres;
        private System.Windows.Forms.Label lblIPadres;
        private System.Windows.Forms.DataGridViewTextBoxColumn Identifier;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;
        private System.Windows.Forms.TextBox txbPortNr;
        private System.Windows.Forms.Label lblPortNr;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.RadioButton rdbPicos;
    }
}
