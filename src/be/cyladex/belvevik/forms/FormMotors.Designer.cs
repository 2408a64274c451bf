namespace be.cyladex.belvevik.forms {

    partial class FormMotors {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private be.cyladex.belvevik.usercontrols.FullFunctionDefinition fctDefinition1;
        private System.Windows.Forms.GroupBox groupBox2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector3;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector2;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector1;
        private be.cyladex.nbtbase.usercontrols.TTComboBox ttComboBox1;
        private System.Windows.Forms.Label lblMotorFunctionType;
        private System.Windows.Forms.GroupBox grbParameters;
        private be.cyladex.belvevik.usercontrols.MotorDefinition motorDefinition1;
        private System.Windows.Forms.Label lblRelay1;
        private System.Windows.Forms.Label lblRelay3;
        private System.Windows.Forms.Label lblRelay2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMotors));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblRelay3 = new System.Windows.Forms.Label();
            this.lblRelay2 = new System.Windows.Forms.Label();
            this.lblRelay1 = new System.Windows.Forms.Label();
            this.fncSelector3 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector2 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.ttComboBox1 = new be.cyladex.nbtbase.usercontrols.TTComboBox();
            this.lblMotorFunctionType = new System.Windows.Forms.Label();
            this.grbParameters = new System.Windows.Forms.GroupBox();
            this.motorDefinition1 = new be.cyladex.belvevik.usercontrols.MotorDefinition();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fctDefinition1 = new be.cyladex.belvevik.usercontrols.FullFunctionDefinition();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grbParameters.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.grbParameters);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Name = "panel1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.lblRelay3);
            this.groupBox2.Controls.Add(this.lblRelay2);
            this.groupBox2.Controls.Add(this.lblRelay1);
            this.groupBox2.Controls.Add(this.fncSelector3);
            this.groupBox2.Controls.Add(this.fncSelector2);
            this.groupBox2.Controls.Add(this.fncSelector1);
            this.groupBox2.Controls.Add(this.ttComboBox1);
            this.groupBox2.Controls.Add(this.lblMotorFunctionType);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblRelay3
            // 
            resources.ApplyResources(this.lblRelay3, "lblRelay3");
            this.lblRelay3.Name = "lblRelay3";
            // 
            // lblRelay2
            // 
            resources.ApplyResources(this.lblRelay2, "lblRelay2");
            this.lblRelay2.Name = "lblRelay2";
            // 
            // lblRelay1
            // 
            resources.ApplyResources(this.lblRelay1, "lblRelay1");
            this.lblRelay1.Name = "lblRelay1";
            // 
            // fncSelector3
            // 
            this.fncSelector3.ColorVisible = true;
            this.fncSelector3.DelayVisible = false;
            this.fncSelector3.FadeEnabled = false;
            this.fncSelector3.LayOut = "LoadOnlyFill";
            this.fncSelector3.LevelVisible = false;
            resources.ApplyResources(this.fncSelector3, "fncSelector3");
            this.fncSelector3.Name = "fncSelector3";
            // 
            // fncSelector2
            // 
            this.fncSelector2.ColorVisible = true;
            this.fncSelector2.DelayVisible = false;
            this.fncSelector2.FadeEnabled = false;
            this.fncSelector2.LayOut = "LoadOnlyFill";
            this.fncSelector2.LevelVisible = false;
            resources.ApplyResources(this.fncSelector2, "fncSelector2");
            this.fncSelector2.Name = "fncSelector2";
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = true;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "LoadOnlyFill";
            this.fncSelector1.LevelVisible = false;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            // 
            // ttComboBox1
            // 
            this.ttComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ttComboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.ttComboBox1, "ttComboBox1");
            this.ttComboBox1.Name = "ttComboBox1";
            this.ttComboBox1.SelectedItem = null;
            this.ttComboBox1.SelectedKey = -1;
            this.ttComboBox1.SelectedIndexChanged += new System.EventHandler(this.ttComboBox1_SelectedIndexChanged);
            // 
            // lblMotorFunctionType
            // 
            resources.ApplyResources(this.lblMotorFunctionType, "lblMotorFunctionType");
            this.lblMotorFunctionType.Name = "lblMotorFunctionType";
            // 
            // grbParameters
            // 
            resources.ApplyResources(this.grbParameters, "grbParameters");
            this.grbParameters.Controls.Add(this.motorDefinition1);
            this.grbParameters.Name = "grbParameters";
            this.grbParameters.TabStop = false;
            // 
            // motorDefinition1
            // 
            resources.ApplyResources(this.motorDefinition1, "motorDefinition1");
            this.motorDefinition1.Name = "motorDefinition1";
            this.motorDefinition1.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.motorDefinition1_New_Button_Clicked);
            this.motorDefinition1.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.motorDefinition1_Edit_Button_Clicked);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.fctDefinition1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // fctDefinition1
            // 
            resources.ApplyResources(this.fctDefinition1, "fctDefinition1");
            this.fctDefinition1.Name = "fctDefinition1";
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            // 
            // FormMotors
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMotors";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grbParameters.ResumeLayout(false);
            this.grbParameters.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
