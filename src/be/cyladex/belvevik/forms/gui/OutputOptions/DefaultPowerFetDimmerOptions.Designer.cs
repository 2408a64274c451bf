namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    partial class DefaultPowerFetDimmerOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private be.cyladex.nbtfile.usercontrols.ImageComboBox cmbAdvCurveType;
        private System.Windows.Forms.RadioButton rbTrailingEdge;
        private System.Windows.Forms.RadioButton rbLeadingEdge;
        private System.Windows.Forms.Label lblCurveType;
        private System.Windows.Forms.Label lblLampType;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbLampType;
        private be.cyladex.nbtbase.usercontrols.TTNumericUpDown nudMinDimLevel;
        private System.Windows.Forms.Label lblMinDimLevel;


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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbAdvCurveType = new be.cyladex.nbtfile.usercontrols.ImageComboBox();
            this.rbTrailingEdge = new System.Windows.Forms.RadioButton();
            this.rbLeadingEdge = new System.Windows.Forms.RadioButton();
            this.lblCurveType = new System.Windows.Forms.Label();
            this.lblLampType = new System.Windows.Forms.Label();
            this.cmbLampType = new be.cyladex.nbtbase.usercontrols.TTComboBox();
            this.nudMinDimLevel = new be.cyladex.nbtbase.usercontrols.TTNumericUpDown();
            this.lblMinDimLevel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbAdvCurveType
            // 
            this.cmbAdvCurveType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbAdvCurveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdvCurveType.FormattingEnabled = true;
            this.cmbAdvCurveType.Location = new System.Drawing.Point(381, 42);
            this.cmbAdvCurveType.Name = "cmbAdvCurveType";
            this.cmbAdvCurveType.Size = new System.Drawing.Size(108, 21);
            this.cmbAdvCurveType.TabIndex = 74;
            this.cmbAdvCurveType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbAdvCurveType_DrawItem);
            this.cmbAdvCurveType.SelectedIndexChanged += new System.EventHandler(this.cmbAdvCurveType_SelectedIndexChanged);
            // 
            // rbTrailingEdge
            // 
            this.rbTrailingEdge.AutoSize = true;
            this.rbTrailingEdge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbTrailingEdge.Location = new System.Drawing.Point(8, 73);
            this.rbTrailingEdge.Name = "rbTrailingEdge";
            this.rbTrailingEdge.Size = new System.Drawing.Size(86, 17);
            this.rbTrailingEdge.TabIndex = 73;
            this.rbTrailingEdge.TabStop = true;
            this.rbTrailingEdge.Text = "Trailing edge";
            this.rbTrailingEdge.UseVisualStyleBackColor = true;
            this.rbTrailingEdge.CheckedChanged += new System.EventHandler(this.rbTrailingEdge_CheckedChanged);
            // 
            // rbLeadingEdge
            // 
            this.rbLeadingEdge.AutoSize = true;
            this.rbLeadingEdge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbLeadingEdge.Location = new System.Drawing.Point(8, 50);
            this.rbLeadingEdge.Name = "rbLeadingEdge";
            this.rbLeadingEdge.Size = new System.Drawing.Size(90, 17);
            this.rbLeadingEdge.TabIndex = 72;
            this.rbLeadingEdge.TabStop = true;
            this.rbLeadingEdge.Text = "Leading edge";
            this.rbLeadingEdge.UseVisualStyleBackColor = true;
            this.rbLeadingEdge.CheckedChanged += new System.EventHandler(this.rbLeadingEdge_CheckedChanged);
            // 
            // lblCurveType
            // 
            this.lblCurveType.AutoSize = true;
            this.lblCurveType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCurveType.Location = new System.Drawing.Point(314, 46);
            this.lblCurveType.Name = "lblCurveType";
            this.lblCurveType.Size = new System.Drawing.Size(61, 13);
            this.lblCurveType.TabIndex = 71;
            this.lblCurveType.Text = "Curve type:";
            this.lblCurveType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLampType
            // 
            this.lblLampType.AutoSize = true;
            this.lblLampType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLampType.Location = new System.Drawing.Point(8, 15);
            this.lblLampType.Name = "lblLampType";
            this.lblLampType.Size = new System.Drawing.Size(59, 13);
            this.lblLampType.TabIndex = 70;
            this.lblLampType.Text = "Lamp type:";
            // 
            // cmbLampType
            // 
            this.cmbLampType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLampType.FormattingEnabled = true;
            this.cmbLampType.Location = new System.Drawing.Point(92, 10);
            this.cmbLampType.Name = "cmbLampType";
            this.cmbLampType.SelectedItem = null;
            this.cmbLampType.SelectedKey = -1;
            this.cmbLampType.Size = new System.Drawing.Size(225, 21);
            this.cmbLampType.TabIndex = 69;
            this.cmbLampType.SelectedIndexChanged += new System.EventHandler(this.cmbLampType_SelectedIndexChanged);
            // 
            // nudMinDimLevel
            // 
            this.nudMinDimLevel.DecimalPlaces = 1;
            this.nudMinDimLevel.Increment = new decimal(new int[] {1,
            0,
            0,
            65536});
            this.nudMinDimLevel.Location = new System.Drawing.Point(406, 70);
            this.nudMinDimLevel.Maximum = new decimal(new int[] {4, 0, 0, 0});
            this.nudMinDimLevel.Name = "nudMinDimLevel";
            this.nudMinDimLevel.Size = new System.Drawing.Size(83, 20);
            this.nudMinDimLevel.TabIndex = 68;
            this.nudMinDimLevel.Unit = "V";
            this.nudMinDimLevel.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudMinDimLevel.ValueChanged += new System.EventHandler(this.nudMinDimLevel_ValueChanged);
            this.nudMinDimLevel.VisibleChanged += new System.EventHandler(this.nudMinDimLevel_VisibleChanged);
            // 
            // lblMinDimLevel
            // 
            this.lblMinDimLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMinDimLevel.Location = new System.Drawing.Point(110, 75);
            this.lblMinDimLevel.Name = "lblMinDimLevel";
            this.lblMinDimLevel.Size = new System.Drawing.Size(265, 13);
            this.lblMinDimLevel.TabIndex = 67;
            this.lblMinDimLevel.Text = "Minimum DIM level:";
            this.lblMinDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DefaultPowerFetDimmerOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbAdvCurveType);
            this.Controls.Add(this.rbTrailingEdge);
            this.Controls.Add(this.rbLeadingEdge);
            this.Controls.Add(this.lblCurveType);
            this.Controls.Add(this.lblLampType);
            this.Controls.Add(this.cmbLampType);
            this.Controls.Add(this.nudMinDimLevel);
            this.Controls.Add(this.lblMinDimLevel);
            this.Name = "DefaultPowerFetDimmerOptions";
            this.Size = new System.Drawing.Size(496, 100);
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
