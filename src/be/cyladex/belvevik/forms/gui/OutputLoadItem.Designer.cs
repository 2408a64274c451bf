namespace be.cyladex.belvevik.forms.gui
{
    partial class OutputLoadItem
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support. </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputLoadItem));
            this.txbName0 = new System.Windows.Forms.TextBox();
            this.label0 = new System.Windows.Forms.Label();
            this.cmbIcon0 = new System.Windows.Forms.ComboBox();
            this.btnEdit0 = new System.Windows.Forms.Button();
            this.btnNew0 = new System.Windows.Forms.Button();
            this.cmbRoom0 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // txbName0
            // 
            this.txbName0.Location = new System.Drawing.Point(373, 1);
            this.txbName0.Name = "txbName0";
            this.txbName0.Size = new System.Drawing.Size(95, 20);
            this.txbName0.TabIndex = 69;
            this.txbName0.Tag = "0";
            this.txbName0.TextChanged += new System.EventHandler(this.txbName0_TextChanged);
            // 
            // label0
            // 
            this.label0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label0.Location = new System.Drawing.Point(1, 5);
            this.label0.Name = "label0";
            this.label0.Size = new System.Drawing.Size(25, 16);
            this.label0.TabIndex = 72;
            this.label0.Text = "161";
            this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbIcon0
            // 
            this.cmbIcon0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIcon0.FormattingEnabled = true;
            this.cmbIcon0.Location = new System.Drawing.Point(229, 1);
            this.cmbIcon0.Name = "cmbIcon0";
            this.cmbIcon0.Size = new System.Drawing.Size(139, 21);
            this.cmbIcon0.TabIndex = 68;
            this.cmbIcon0.Tag = "0";
            this.cmbIcon0.SelectedValueChanged += new System.EventHandler(this.cmbIcon0_SelectedValueChanged);
            // 
            // btnEdit0
            // 
            this.btnEdit0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit0.Enabled = false;
            this.btnEdit0.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit0.Image")));
            this.btnEdit0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEdit0.Location = new System.Drawing.Point(197, 1);
            this.btnEdit0.Name = "btnEdit0";
            this.btnEdit0.Size = new System.Drawing.Size(26, 21);
            this.btnEdit0.TabIndex = 71;
            this.btnEdit0.TabStop = false;
            this.btnEdit0.Tag = "0";
            this.btnEdit0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEdit0.Click += new System.EventHandler(this.btnEdit0_Click);
            // 
            // btnNew0
            // 
            this.btnNew0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNew0.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnNew0.Image = ((System.Drawing.Image)(resources.GetObject("btnNew0.Image")));
            this.btnNew0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNew0.Location = new System.Drawing.Point(172, 1);
            this.btnNew0.Name = "btnNew0";
            this.btnNew0.Size = new System.Drawing.Size(26, 21);
            this.btnNew0.TabIndex = 70;
            this.btnNew0.TabStop = false;
            this.btnNew0.Tag = "0";
            this.btnNew0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNew0.Click += new System.EventHandler(this.btnNew0_Click);
            // 
            // cmbRoom0
            // 
            this.cmbRoom0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRoom0.FormattingEnabled = true;
            this.cmbRoom0.Location = new System.Drawing.Point(29, 1);
            this.cmbRoom0.Name = "cmbRoom0";
            this.cmbRoom0.Size = new System.Drawing.Size(138, 21);
            this.cmbRoom0.TabIndex = 67;
            this.cmbRoom0.Tag = "0";
            this.cmbRoom0.SelectedValueChanged += new System.EventHandler(this.cmbRoom0_SelectedValueChanged);
            this.cmbRoom0.Enter += new System.EventHandler(this.cmbRoom0_Enter);
            this.cmbRoom0.Leave += new System.EventHandler(this.cmbRoom0_Leave);
            this.cmbRoom0.MouseEnter += new System.EventHandler(this.cmbRoom0_MouseEnter);
            // 
            // OutputLoadItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbName0);
            this.Controls.Add(this.label0);
            this.Controls.Add(this.cmbIcon0);
            this.Controls.Add(this.btnEdit0);
            this.Controls.Add(this.btnNew0);
            this.Controls.Add(this.cmbRoom0);
            this.Name = "OutputLoadItem";
            this.Size = new System.Drawing.Size(478, 22);
            this.Enter += new System.EventHandler(this.OutputLoadItem_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txbName0;
        private System.Windows.Forms.Label label0;
        private System.Windows.Forms.ComboBox cmbIcon0;
        private System.Windows.Forms.Button btnEdit0;
        private System.Windows.Forms.Button btnNew0;
        private System.Windows.Forms.ComboBox cmbRoom0;
    }
}
