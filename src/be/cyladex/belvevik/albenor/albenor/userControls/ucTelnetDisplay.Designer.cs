namespace be.cyladex.belvevik.albenor.albenor.userControls
{
    partial class ucTelnetDisplay
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucTelnetDisplay));
            this.txtSpecialCodes = new System.Windows.Forms.TextBox();
            this.gbTelnetConsole = new System.Windows.Forms.GroupBox();
            this.tblLayoutTableConsole = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMEC = new System.Windows.Forms.Panel();
            this.lblChannel = new System.Windows.Forms.Label();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlConnect = new System.Windows.Forms.Panel();
            this.pnlSaveToFile = new System.Windows.Forms.Panel();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.reConsoleMessages = new System.Windows.Forms.RichTextBox();
            this.pnlChannel = new System.Windows.Forms.Panel();
            this.lblMac = new System.Windows.Forms.Label();
            this.pnlIsAsciiComms = new System.Windows.Forms.Panel();
            this.pnlTest = new System.Windows.Forms.Panel();
            this.btnTest = new System.Windows.Forms.Button();
            this.gbTelnetConsole.SuspendLayout();
            this.tblLayoutTableConsole.SuspendLayout();
            this.pnlMEC.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.pnlSaveToFile.SuspendLayout();
            this.pnlChannel.SuspendLayout();
            this.pnlIsAsciiComms.SuspendLayout();
            this.pnlTest.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSpecialCodes
            // 
            resources.ApplyResources(this.txtSpecialCodes, "txtSpecialCodes");
            this.txtSpecialCodes.Name = "txtSpecialCodes";
            // 
            // gbTelnetConsole
            // 
            this.gbTelnetConsole.Controls.Add(this.tblLayoutTableConsole);
            resources.ApplyResources(this.gbTelnetConsole, "gbTelnetConsole");
            this.gbTelnetConsole.Name = "gbTelnetConsole";
            this.gbTelnetConsole.TabStop = false;
            // 
            // tblLayoutTableConsole
            // 
            resources.ApplyResources(this.tblLayoutTableConsole, "tblLayoutTableConsole");
            this.tblLayoutTableConsole.Controls.Add(this.pnlMEC, 6, 0);
            this.tblLayoutTableConsole.Controls.Add(this.pnlInfo, 5, 0);
            this.tblLayoutTableConsole.Controls.Add(this.pnlConnect, 4, 0);
            this.tblLayoutTableConsole.Controls.Add(this.pnlSaveToFile, 2, 0);
            this.tblLayoutTableConsole.Controls.Add(this.reConsoleMessages, 0, 1);
            this.tblLayoutTableConsole.Controls.Add(this.pnlChannel, 0, 0);
            this.tblLayoutTableConsole.Controls.Add(this.pnlIsAsciiComms, 1, 0);
            this.tblLayoutTableConsole.Controls.Add(this.pnlTest, 3, 0);
            this.tblLayoutTableConsole.Name = "tblLayoutTableConsole";
            this.tblLayoutTableConsole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tblLayoutTableConsole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayoutTableConsole.SetColumnSpan(this.reConsoleMessages, 7);
            // 
            // pnlChannel
            // 
            resources.ApplyResources(this.pnlChannel, "pnlChannel");
            this.pnlChannel.Controls.Add(this.lblMac);
            this.pnlChannel.Name = "pnlChannel";
            // 
            // lblMac
            // 
            resources.ApplyResources(this.lblMac, "lblMac");
            this.lblMac.Name = "lblMac";
            // 
            // pnlIsAsciiComms
            // 
            resources.ApplyResources(this.pnlIsAsciiComms, "pnlIsAsciiComms");
            this.pnlIsAsciiComms.Controls.Add(this.txtSpecialCodes);
            this.pnlIsAsciiComms.Name = "pnlIsAsciiComms";
            // 
            // pnlSaveToFile
            // 
            resources.ApplyResources(this.pnlSaveToFile, "pnlSaveToFile");
            this.pnlSaveToFile.Controls.Add(this.btnSaveToFile);
            this.pnlSaveToFile.Name = "pnlSaveToFile";
            // 
            // btnSaveToFile
            // 
            resources.ApplyResources(this.btnSaveToFile, "btnSaveToFile");
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // reConsoleMessages
            // 
            this.tblLayoutTableConsole.SetColumnSpan(this.reConsoleMessages, 7);
            resources.ApplyResources(this.reConsoleMessages, "reConsoleMessages");
            this.reConsoleMessages.Name = "reConsoleMessages";
            this.reConsoleMessages.ReadOnly = true;
            // 
            // pnlMEC
            // 
            resources.ApplyResources(this.pnlMEC, "pnlMEC");
            this.pnlMEC.Controls.Add(this.lblChannel);
            this.pnlMEC.Name = "pnlMEC";
            // 
            // lblChannel
            // 
            resources.ApplyResources(this.lblChannel, "lblChannel");
            this.lblChannel.Name = "lblChannel";
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.Controls.Add(this.lblInfo);
            this.pnlInfo.Name = "pnlInfo";
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // pnlConnect
            // 
            resources.ApplyResources(this.pnlConnect, "pnlConnect");
            this.pnlConnect.Name = "pnlConnect";
            // 
            // pnlTest
            // 
            resources.ApplyResources(this.pnlTest, "pnlTest");
            this.pnlTest.Controls.Add(this.btnTest);
            this.pnlTest.Name = "pnlTest";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // ucTelnetDisplay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbTelnetConsole);
            this.MinimumSize = new System.Drawing.Size(0, 150);
            this.Name = "ucTelnetDisplay";
            this.gbTelnetConsole.ResumeLayout(false);
            this.tblLayoutTableConsole.ResumeLayout(false);
            this.tblLayoutTableConsole.PerformLayout();
            this.pnlMEC.ResumeLayout(false);
            this.pnlMEC.PerformLayout();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.pnlSaveToFile.ResumeLayout(false);
            this.pnlSaveToFile.PerformLayout();
            this.pnlChannel.ResumeLayout(false);
            this.pnlChannel.PerformLayout();
            this.pnlIsAsciiComms.ResumeLayout(false);
            this.pnlIsAsciiComms.PerformLayout();
            this.pnlTest.ResumeLayout(false);
            this.pnlTest.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox txtSpecialCodes;
        private System.Windows.Forms.GroupBox gbTelnetConsole;
        private System.Windows.Forms.Label lblMac;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnSaveToFile;
        private System.Windows.Forms.RichTextBox reConsoleMessages;
        private System.Windows.Forms.TableLayoutPanel tblLayoutTableConsole;
        private System.Windows.Forms.Panel pnlMEC;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Panel pnlConnect;
        private System.Windows.Forms.Panel pnlSaveToFile;
        private System.Windows.Forms.Panel pnlChannel;
        private System.Windows.Forms.Panel pnlIsAsciiComms;
        private System.Windows.Forms.Panel pnlTest;
        private System.Windows.Forms.Button btnTest;
    }
}
