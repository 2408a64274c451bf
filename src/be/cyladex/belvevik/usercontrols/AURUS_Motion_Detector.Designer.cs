namespace be.cyladex.belvevik.usercontrols {
    partial class AURUS_Motion_Detector {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AURUS_Motion_Detector));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rdbMotionDetector = new System.Windows.Forms.RadioButton();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.pnlTime = new System.Windows.Forms.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.pnlLight = new System.Windows.Forms.Panel();
            this.lblLightLevel = new System.Windows.Forms.Label();
            this.rdbLinkWithOtherSense = new System.Windows.Forms.RadioButton();
            this.cmbLinkedToInterface = new be.cyladex.nbtbase.usercontrols.TTComboBox();
            this.dudLight = new be.cyladex.nbtbase.usercontrols.GoodDomainUpDownCounter();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlTime.SuspendLayout();
            this.pnlLight.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.rdbMotionDetector, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fncSelector1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlTime, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlLight, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.rdbLinkWithOtherSense, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cmbLinkedToInterface, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.dudLight, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.dateTimePicker1, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // rdbMotionDetector
            // 
            resources.ApplyResources(this.rdbMotionDetector, "rdbMotionDetector");
            this.tableLayoutPanel1.SetColumnSpan(this.rdbMotionDetector, 3);
            this.rdbMotionDetector.Name = "rdbMotionDetector";
            this.rdbMotionDetector.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbMotionDetector, resources.GetString("rdbMotionDetector.ToolTip"));
            this.rdbMotionDetector.UseVisualStyleBackColor = true;
            // 
            // fncSelector1
            // 
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.ColorVisible = true;
            this.tableLayoutPanel1.SetColumnSpan(this.fncSelector1, 2);
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.LevelVisible = false;
            this.fncSelector1.Name = "fncSelector1";
            this.toolTip1.SetToolTip(this.fncSelector1, resources.GetString("fncSelector1.ToolTip"));
            // 
            // pnlTime
            // 
            resources.ApplyResources(this.pnlTime, "pnlTime");
            this.pnlTime.Controls.Add(this.lblTime);
            this.pnlTime.Name = "pnlTime";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // pnlLight
            // 
            resources.ApplyResources(this.pnlLight, "pnlLight");
            this.pnlLight.Controls.Add(this.lblLightLevel);
            this.pnlLight.Name = "pnlLight";
            // 
            // lblLightLevel
            // 
            resources.ApplyResources(this.lblLightLevel, "lblLightLevel");
            this.lblLightLevel.Name = "lblLightLevel";
            // 
            // rdbLinkWithOtherSense
            // 
            resources.ApplyResources(this.rdbLinkWithOtherSense, "rdbLinkWithOtherSense");
            this.tableLayoutPanel1.SetColumnSpan(this.rdbLinkWithOtherSense, 3);
            this.rdbLinkWithOtherSense.Name = "rdbLinkWithOtherSense";
            this.rdbLinkWithOtherSense.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbLinkWithOtherSense, resources.GetString("rdbLinkWithOtherSense.ToolTip"));
            this.rdbLinkWithOtherSense.UseVisualStyleBackColor = true;
            // 
            // cmbLinkedToInterface
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbLinkedToInterface, 2);
            resources.ApplyResources(this.cmbLinkedToInterface, "cmbLinkedToInterface");
            this.cmbLinkedToInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinkedToInterface.FormattingEnabled = true;
            this.cmbLinkedToInterface.Name = "cmbLinkedToInterface";
            this.cmbLinkedToInterface.SelectedItem = null;
            this.cmbLinkedToInterface.SelectedKey = -1;
            this.toolTip1.SetToolTip(this.cmbLinkedToInterface, resources.GetString("cmbLinkedToInterface.ToolTip"));
            // 
            // dudLight
            // 
            resources.ApplyResources(this.dudLight, "dudLight");
            this.dudLight.Name = "dudLight";
            this.toolTip1.SetToolTip(this.dudLight, resources.GetString("dudLight.ToolTip"));
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.MaxDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.toolTip1.SetToolTip(this.dateTimePicker1, resources.GetString("dateTimePicker1.ToolTip"));
            this.dateTimePicker1.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // AURUS_Motion_Detector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AURUS_Motion_Detector";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlTime.ResumeLayout(false);
            this.pnlTime.PerformLayout();
            this.pnlLight.ResumeLayout(false);
            this.pnlLight.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rdbMotionDetector;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector1;
        private System.Windows.Forms.Panel pnlTime;
        private System.Windows.Forms.Panel pnlLight;
        private System.Windows.Forms.RadioButton rdbLinkWithOtherSense;
        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbLinkedToInterface;
        private be.cyladex.nbtbase.usercontrols.GoodDomainUpDownCounter dudLight;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblLightLevel;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
