namespace be.cyladex.belvevik.forms
{
    partial class FormIPCamera
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIPCamera));
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tlpMainContent = new System.Windows.Forms.TableLayoutPanel();
            this.grbGeneral = new System.Windows.Forms.GroupBox();
            this.btnRooms = new System.Windows.Forms.Button();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.grbVideoSettings = new System.Windows.Forms.GroupBox();
            this.pnlExtraCameraProperties = new System.Windows.Forms.Panel();
            this.btnTestVideo = new System.Windows.Forms.Button();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.lblVideoMode = new System.Windows.Forms.Label();
            this.txbUserName = new System.Windows.Forms.TextBox();
            this.rdbStillImage = new System.Windows.Forms.RadioButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.rdbServerStreaming = new System.Windows.Forms.RadioButton();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblAuthentication = new System.Windows.Forms.Label();
            this.txbUrl = new System.Windows.Forms.TextBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.grbPhoneSettings = new System.Windows.Forms.GroupBox();
            this.txbDTMFStopCode = new System.Windows.Forms.TextBox();
            this.lblDtmfStopTalk = new System.Windows.Forms.Label();
            this.txbDtmfTalk = new System.Windows.Forms.TextBox();
            this.lblDtmfTalk = new System.Windows.Forms.Label();
            this.txbCallID = new System.Windows.Forms.TextBox();
            this.lblCallID = new System.Windows.Forms.Label();
            this.grbDoorSettings = new System.Windows.Forms.GroupBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.txbDtmfDoor = new System.Windows.Forms.TextBox();
            this.lblDtmfDoor = new System.Windows.Forms.Label();
            this.lblCloudAccessPort = new System.Windows.Forms.Label();
            this.txbCloudAccessPort = new System.Windows.Forms.TextBox();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.tlpMainContent.SuspendLayout();
            this.grbGeneral.SuspendLayout();
            this.grbVideoSettings.SuspendLayout();
            this.pnlExtraCameraProperties.SuspendLayout();
            this.grbPhoneSettings.SuspendLayout();
            this.grbDoorSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            // 
            // tlpMainContent
            // 
            resources.ApplyResources(this.tlpMainContent, "tlpMainContent");
            this.tlpMainContent.Controls.Add(this.grbGeneral, 0, 0);
            this.tlpMainContent.Controls.Add(this.grbVideoSettings, 0, 1);
            this.tlpMainContent.Controls.Add(this.grbPhoneSettings, 0, 2);
            this.tlpMainContent.Controls.Add(this.grbDoorSettings, 0, 3);
            this.tlpMainContent.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMainContent.Name = "tlpMainContent";
            // 
            // grbGeneral
            // 
            resources.ApplyResources(this.grbGeneral, "grbGeneral");
            this.grbGeneral.Controls.Add(this.btnRooms);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.TabStop = false;
            // 
            // btnRooms
            // 
            resources.ApplyResources(this.btnRooms, "btnRooms");
            this.btnRooms.Name = "btnRooms";
            this.btnRooms.UseVisualStyleBackColor = true;
            this.btnRooms.Click += new System.EventHandler(this.btnRooms_Click);
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // grbVideoSettings
            // 
            resources.ApplyResources(this.grbVideoSettings, "grbVideoSettings");
            this.grbVideoSettings.Controls.Add(this.txbCloudAccessPort);
            this.grbVideoSettings.Controls.Add(this.lblCloudAccessPort);
            this.grbVideoSettings.Controls.Add(this.pnlExtraCameraProperties);
            this.grbVideoSettings.Controls.Add(this.txbUrl);
            this.grbVideoSettings.Controls.Add(this.lblUrl);
            this.grbVideoSettings.Name = "grbVideoSettings";
            this.grbVideoSettings.TabStop = false;
            // 
            // pnlExtraCameraProperties
            // 
            this.pnlExtraCameraProperties.Controls.Add(this.btnTestVideo);
            this.pnlExtraCameraProperties.Controls.Add(this.txbPassword);
            this.pnlExtraCameraProperties.Controls.Add(this.lblVideoMode);
            this.pnlExtraCameraProperties.Controls.Add(this.txbUserName);
            this.pnlExtraCameraProperties.Controls.Add(this.rdbStillImage);
            this.pnlExtraCameraProperties.Controls.Add(this.lblPassword);
            this.pnlExtraCameraProperties.Controls.Add(this.rdbServerStreaming);
            this.pnlExtraCameraProperties.Controls.Add(this.lblUserName);
            this.pnlExtraCameraProperties.Controls.Add(this.lblAuthentication);
            resources.ApplyResources(this.pnlExtraCameraProperties, "pnlExtraCameraProperties");
            this.pnlExtraCameraProperties.Name = "pnlExtraCameraProperties";
            // 
            // btnTestVideo
            // 
            resources.ApplyResources(this.btnTestVideo, "btnTestVideo");
            this.btnTestVideo.Name = "btnTestVideo";
            this.btnTestVideo.UseVisualStyleBackColor = true;
            this.btnTestVideo.Click += new System.EventHandler(this.btnTestVideo_Click);
            // 
            // txbPassword
            // 
            resources.ApplyResources(this.txbPassword, "txbPassword");
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // lblVideoMode
            // 
            resources.ApplyResources(this.lblVideoMode, "lblVideoMode");
            this.lblVideoMode.Name = "lblVideoMode";
            // 
            // txbUserName
            // 
            resources.ApplyResources(this.txbUserName, "txbUserName");
            this.txbUserName.Name = "txbUserName";
            // 
            // rdbStillImage
            // 
            resources.ApplyResources(this.rdbStillImage, "rdbStillImage");
            this.rdbStillImage.Name = "rdbStillImage";
            this.rdbStillImage.TabStop = true;
            this.rdbStillImage.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // rdbServerStreaming
            // 
            resources.ApplyResources(this.rdbServerStreaming, "rdbServerStreaming");
            this.rdbServerStreaming.Name = "rdbServerStreaming";
            this.rdbServerStreaming.TabStop = true;
            this.rdbServerStreaming.UseVisualStyleBackColor = true;
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // lblAuthentication
            // 
            resources.ApplyResources(this.lblAuthentication, "lblAuthentication");
            this.lblAuthentication.Name = "lblAuthentication";
            // 
            // txbUrl
            // 
            resources.ApplyResources(this.txbUrl, "txbUrl");
            this.txbUrl.Name = "txbUrl";
            // 
            // lblUrl
            // 
            resources.ApplyResources(this.lblUrl, "lblUrl");
            this.lblUrl.Name = "lblUrl";
            // 
            // grbPhoneSettings
            // 
            resources.ApplyResources(this.grbPhoneSettings, "grbPhoneSettings");
            this.grbPhoneSettings.Controls.Add(this.txbDTMFStopCode);
            this.grbPhoneSettings.Controls.Add(this.lblDtmfStopTalk);
            this.grbPhoneSettings.Controls.Add(this.txbDtmfTalk);
            this.grbPhoneSettings.Controls.Add(this.lblDtmfTalk);
            this.grbPhoneSettings.Controls.Add(this.txbCallID);
            this.grbPhoneSettings.Controls.Add(this.lblCallID);
            this.grbPhoneSettings.Name = "grbPhoneSettings";
            this.grbPhoneSettings.TabStop = false;
            // 
            // txbDTMFStopCode
            // 
            resources.ApplyResources(this.txbDTMFStopCode, "txbDTMFStopCode");
            this.txbDTMFStopCode.Name = "txbDTMFStopCode";
            // 
            // lblDtmfStopTalk
            // 
            resources.ApplyResources(this.lblDtmfStopTalk, "lblDtmfStopTalk");
            this.lblDtmfStopTalk.Name = "lblDtmfStopTalk";
            // 
            // txbDtmfTalk
            // 
            resources.ApplyResources(this.txbDtmfTalk, "txbDtmfTalk");
            this.txbDtmfTalk.Name = "txbDtmfTalk";
            // 
            // lblDtmfTalk
            // 
            resources.ApplyResources(this.lblDtmfTalk, "lblDtmfTalk");
            this.lblDtmfTalk.Name = "lblDtmfTalk";
            // 
            // txbCallID
            // 
            resources.ApplyResources(this.txbCallID, "txbCallID");
            this.txbCallID.Name = "txbCallID";
            // 
            // lblCallID
            // 
            resources.ApplyResources(this.lblCallID, "lblCallID");
            this.lblCallID.Name = "lblCallID";
            // 
            // grbDoorSettings
            // 
            resources.ApplyResources(this.grbDoorSettings, "grbDoorSettings");
            this.grbDoorSettings.Controls.Add(this.fncSelector1);
            this.grbDoorSettings.Controls.Add(this.lblFunction);
            this.grbDoorSettings.Controls.Add(this.txbDtmfDoor);
            this.grbDoorSettings.Controls.Add(this.lblDtmfDoor);
            this.grbDoorSettings.Name = "grbDoorSettings";
            this.grbDoorSettings.TabStop = false;
            // 
            // lblFunction
            // 
            resources.ApplyResources(this.lblFunction, "lblFunction");
            this.lblFunction.Name = "lblFunction";
            // 
            // txbDtmfDoor
            // 
            resources.ApplyResources(this.txbDtmfDoor, "txbDtmfDoor");
            this.txbDtmfDoor.Name = "txbDtmfDoor";
            // 
            // lblDtmfDoor
            // 
            resources.ApplyResources(this.lblDtmfDoor, "lblDtmfDoor");
            this.lblDtmfDoor.Name = "lblDtmfDoor";
            // 
            // lblCloudAccessPort
            // 
            resources.ApplyResources(this.lblCloudAccessPort, "lblCloudAccessPort");
            this.lblCloudAccessPort.Name = "lblCloudAccessPort";
            // 
            // txbCloudAccessPort
            // 
            resources.ApplyResources(this.txbCloudAccessPort, "txbCloudAccessPort");
            this.txbCloudAccessPort.Name = "txbCloudAccessPort";
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = true;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.LevelVisible = false;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            // 
            // FormIPCamera
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMainContent);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIPCamera";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tlpMainContent.ResumeLayout(false);
            this.tlpMainContent.PerformLayout();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.grbVideoSettings.ResumeLayout(false);
            this.grbVideoSettings.PerformLayout();
            this.pnlExtraCameraProperties.ResumeLayout(false);
            this.pnlExtraCameraProperties.PerformLayout();
            this.grbPhoneSettings.ResumeLayout(false);
            this.grbPhoneSettings.PerformLayout();
            this.grbDoorSettings.ResumeLayout(false);
            this.grbDoorSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
        private System.Windows.Forms.TableLayoutPanel tlpMainContent;
        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox grbVideoSettings;
        private System.Windows.Forms.Button btnTestVideo;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.TextBox txbUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblAuthentication;
        private System.Windows.Forms.RadioButton rdbServerStreaming;
        private System.Windows.Forms.Label lblVideoMode;
        private System.Windows.Forms.RadioButton rdbStillImage;
        private System.Windows.Forms.TextBox txbUrl;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.GroupBox grbPhoneSettings;
        private System.Windows.Forms.Label lblCallID;
        private System.Windows.Forms.GroupBox grbDoorSettings;
        private System.Windows.Forms.TextBox txbDtmfTalk;
        private System.Windows.Forms.Label lblDtmfTalk;
        private System.Windows.Forms.TextBox txbCallID;
        private System.Windows.Forms.Label lblFunction;
        private System.Windows.Forms.TextBox txbDtmfDoor;
        private System.Windows.Forms.Label lblDtmfDoor;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector1;
        private System.Windows.Forms.Button btnRooms;
        private System.Windows.Forms.Panel pnlExtraCameraProperties;
        private System.Windows.Forms.TextBox txbDTMFStopCode;
        private System.Windows.Forms.Label lblDtmfStopTalk;
        private System.Windows.Forms.TextBox txbCloudAccessPort;
        private System.Windows.Forms.Label lblCloudAccessPort;
    }
}
