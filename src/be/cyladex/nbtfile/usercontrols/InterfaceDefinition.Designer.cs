namespace be.cyladex.nbtfile.userControls
{
    partial class InterfaceDefinition
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceDefinition));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.portTxtBx = new System.Windows.Forms.TextBox();
            this.uuidTxtBx = new be.cyladex.nbtfile.usercontrols.InfoTextBox();
            this.busAddressTxtBx = new System.Windows.Forms.TextBox();
            this.namePnl = new System.Windows.Forms.Panel();
            this.nameLbl = new System.Windows.Forms.Label();
            this.autobusCmbBx = new System.Windows.Forms.ComboBox();
            this.unitPnl = new System.Windows.Forms.Panel();
            this.unitLbl = new System.Windows.Forms.Label();
            this.unitCmbBx = new System.Windows.Forms.ComboBox();
            this.autobusPnl = new System.Windows.Forms.Panel();
            this.autobusLbl = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.ipPnl = new System.Windows.Forms.Panel();
            this.ipLbl = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.namePnl.SuspendLayout();
            this.unitPnl.SuspendLayout();
            this.autobusPnl.SuspendLayout();
            this.ipPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.portTxtBx, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.uuidTxtBx, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.busAddressTxtBx, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.namePnl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.autobusCmbBx, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.unitPnl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.unitCmbBx, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.autobusPnl, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.NameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ipPnl, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // portTxtBx
            // 
            resources.ApplyResources(this.portTxtBx, "portTxtBx");
            this.portTxtBx.Name = "portTxtBx";
            // 
            // uuidTxtBx
            // 
            resources.ApplyResources(this.uuidTxtBx, "uuidTxtBx");
            this.uuidTxtBx.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.uuidTxtBx.InfoText = "";
            this.uuidTxtBx.Name = "uuidTxtBx";
            this.uuidTxtBx.UsePasswordChar = false;
            // 
            // busAddressTxtBx
            // 
            resources.ApplyResources(this.busAddressTxtBx, "busAddressTxtBx");
            this.busAddressTxtBx.Name = "busAddressTxtBx";
            // 
            // namePnl
            // 
            resources.ApplyResources(this.namePnl, "namePnl");
            this.namePnl.Controls.Add(this.nameLbl);
            this.namePnl.Name = "namePnl";
            // 
            // nameLbl
            // 
            resources.ApplyResources(this.nameLbl, "nameLbl");
            this.nameLbl.Name = "nameLbl";
            // 
            // autobusCmbBx
            // 
            resources.ApplyResources(this.autobusCmbBx, "autobusCmbBx");
            this.autobusCmbBx.FormattingEnabled = true;
            this.autobusCmbBx.Name = "autobusCmbBx";
            // 
            // unitPnl
            // 
            resources.ApplyResources(this.unitPnl, "unitPnl");
            this.unitPnl.Controls.Add(this.unitLbl);
            this.unitPnl.Name = "unitPnl";
            // 
            // unitLbl
            // 
            resources.ApplyResources(this.unitLbl, "unitLbl");
            this.unitLbl.Name = "unitLbl";
            // 
            // unitCmbBx
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.unitCmbBx, 2);
            resources.ApplyResources(this.unitCmbBx, "unitCmbBx");
            this.unitCmbBx.FormattingEnabled = true;
            this.unitCmbBx.Name = "unitCmbBx";
            // 
            // autobusPnl
            // 
            resources.ApplyResources(this.autobusPnl, "autobusPnl");
            this.autobusPnl.Controls.Add(this.autobusLbl);
            this.autobusPnl.Name = "autobusPnl";
            // 
            // autobusLbl
            // 
            resources.ApplyResources(this.autobusLbl, "autobusLbl");
            this.autobusLbl.Name = "autobusLbl";
            // 
            // NameTextBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.NameTextBox, 2);
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
            // 
            // ipPnl
            // 
            resources.ApplyResources(this.ipPnl, "ipPnl");
            this.ipPnl.Controls.Add(this.ipLbl);
            this.ipPnl.Name = "ipPnl";
            // 
            // ipLbl
            // 
            resources.ApplyResources(this.ipLbl, "ipLbl");
            this.ipLbl.Name = "ipLbl";
            // 
            // InterfaceDefinition
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "InterfaceDefinition";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.namePnl.ResumeLayout(false);
            this.namePnl.PerformLayout();
            this.unitPnl.ResumeLayout(false);
            this.unitPnl.PerformLayout();
            this.autobusPnl.ResumeLayout(false);
            this.autobusPnl.PerformLayout();
            this.ipPnl.ResumeLayout(false);
            this.ipPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox busAddressTxtBx;
        private System.Windows.Forms.Panel namePnl;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.ComboBox autobusCmbBx;
        private System.Windows.Forms.Panel unitPnl;
        private System.Windows.Forms.Label unitLbl;
        private System.Windows.Forms.ComboBox unitCmbBx;
        private System.Windows.Forms.Panel autobusPnl;
        private System.Windows.Forms.Label autobusLbl;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Panel ipPnl;
        private System.Windows.Forms.Label ipLbl;
        private System.Windows.Forms.TextBox portTxtBx;
        private be.cyladex.nbtfile.usercontrols.InfoTextBox uuidTxtBx;
    }
}
