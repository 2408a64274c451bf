/*
 * Hosts the panel for an IR code recorder on a serial port. The constructor installs a
 * SerialIrCodeRecorder as the Communicator, and the record, test and delete buttons each raise the
 * matching base event. Record and test first copy the selected port into the recorder, and test
 * also copies the flasher address, so listeners find the recorder already set up.
 * SetButtonsEnabled lets the owner switch each button separately. When an action finishes, the
 * control is enabled and the cursor is reset to the default.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using be.cyladex.belvevik.albenor.albenor.communication;
using IrCodeRecorder;
using LicenseChecks;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
    public class ucTestTDS14042 : ucTest
    {
        private IContainer components;
        private Label lblComPort;
        private Label lblFlasherAddress;
        private ucComPortSelector comPortSelector;
        private NumericUpDown nudFlasherAddress;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelSpacer1;
        private Button btnTest;
        private Panel panelSpacer2;
        private Panel panelFlasherAddress;
        private Panel panelFlasherAddressLabel;
        private Panel panelRecordButton;
        private Button btnRecord;
        private Panel panelSpacer3;
        private Panel panelComPort;
        private Panel panelComPortLabel;
        private Panel panelTestButton;
        private Button btnDelete;
        private Panel panelDeleteButton;

        public ucTestTDS14042()
        {
            this.InitializeComponent();
            // The casts to SerialIrCodeRecorder in the handlers depend on this type, and the
            // SelectPort call below needs the recorder to exist already.
            base.Communicator = new SerialIrCodeRecorder();
            // The selector starts on the port of the settings, which the recorder opens until
            // another is picked.
            this.comPortSelector.SelectPort(((SerialIrCodeRecorder)base.Communicator).GetPortName());
            base.Communicator.ActionFinished += this.Communicator_ActionFinished;
            base.Communicator.ActionStarting += this.Communicator_ActionStarting;
        }

        private void Communicator_ActionStarting(SerialCommunicator e)
        {
        }

        private void Communicator_ActionFinished(SerialCommunicator e)
        {
            this.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Record sets the port but, unlike test, leaves the flasher address as it was.
        /// </summary>
        private void btnRecord_Click(object e, System.EventArgs f)
        {
            ((SerialIrCodeRecorder)base.Communicator).SetPortName(this.comPortSelector.AynbfoKGUE());
            base.RaiseButtonRecord_ClickedEvent(e, f);
        }

        /// <summary>
        /// The port and the address are set before the test event is raised; the byte cast is
        /// lossless because the spinner only holds whole values 1 to 8.
        /// </summary>
        private void btnTest_Click(object e, System.EventArgs f)
        {
            ((SerialIrCodeRecorder)base.Communicator).SetPortName(this.comPortSelector.AynbfoKGUE());
            ((SerialIrCodeRecorder)base.Communicator).SetFlasherAddress((byte)this.nudFlasherAddress.Value);
            base.RaiseButtonTest_ClickedEvent(e, f);
        }

        private void btnDelete_Click(object e, System.EventArgs f)
        {
            // Delete gives the recorder no port or address; it only raises the base event.
            base.RaiseButtonDelete_ClickedEvent(e, f);
        }

        internal override void SetButtonsEnabled(bool record, bool test, bool delete)
        {
            this.btnRecord.Enabled = record;
            this.btnTest.Enabled = test;
            // The address is only used by a test, so its spinner is enabled and disabled together
            // with the test button.
            this.nudFlasherAddress.Enabled = test;
            this.btnDelete.Enabled = delete;
        }

        internal void SetRepeatCount(int poll)
        {
            this.nudFlasherAddress.Value = poll;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTestTDS14042));
            this.lblComPort = new Label();
            this.lblFlasherAddress = new Label();
            this.comPortSelector = new ucComPortSelector();
            this.nudFlasherAddress = new NumericUpDown();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panelDeleteButton = new Panel();
            this.btnDelete = new Button();
            this.panelSpacer1 = new Panel();
            this.panelSpacer2 = new Panel();
            this.panelFlasherAddress = new Panel();
            this.panelFlasherAddressLabel = new Panel();
            this.panelRecordButton = new Panel();
            this.btnRecord = new Button();
            this.panelSpacer3 = new Panel();
            this.panelComPort = new Panel();
            this.panelComPortLabel = new Panel();
            this.panelTestButton = new Panel();
            this.btnTest = new Button();
            ((ISupportInitialize)this.nudFlasherAddress).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.panelDeleteButton.SuspendLayout();
            this.panelFlasherAddress.SuspendLayout();
            this.panelFlasherAddressLabel.SuspendLayout();
            this.panelRecordButton.SuspendLayout();
            this.panelComPort.SuspendLayout();
            this.panelComPortLabel.SuspendLayout();
            this.panelTestButton.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.lblComPort, LicenseGuard.dgORutwUl1(20600));
            this.lblComPort.Name = LicenseGuard.dgORutwUl1(20600);
            resources.ApplyResources(this.lblFlasherAddress, LicenseGuard.dgORutwUl1(20656));
            this.lblFlasherAddress.Name = LicenseGuard.dgORutwUl1(20656);
            resources.ApplyResources(this.comPortSelector, LicenseGuard.dgORutwUl1(20522));
            this.comPortSelector.Name = LicenseGuard.dgORutwUl1(20522);
            resources.ApplyResources(this.nudFlasherAddress, LicenseGuard.dgORutwUl1(20710));
            this.nudFlasherAddress.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.nudFlasherAddress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFlasherAddress.Name = LicenseGuard.dgORutwUl1(20710);
            this.nudFlasherAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.tableLayoutPanel, LicenseGuard.dgORutwUl1(1118));
            this.tableLayoutPanel.Controls.Add(this.panelDeleteButton, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.panelSpacer1, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.panelSpacer2, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.panelFlasherAddress, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.panelFlasherAddressLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.panelRecordButton, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.panelSpacer3, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.panelComPort, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.panelComPortLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelTestButton, 4, 0);
            this.tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel.Name = LicenseGuard.dgORutwUl1(1118);
            resources.ApplyResources(this.panelDeleteButton, LicenseGuard.dgORutwUl1(6926));
            this.panelDeleteButton.Controls.Add(this.btnDelete);
            this.panelDeleteButton.Name = LicenseGuard.dgORutwUl1(6926);
            resources.ApplyResources(this.btnDelete, LicenseGuard.dgORutwUl1(20358));
            this.btnDelete.Name = LicenseGuard.dgORutwUl1(20358);
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += this.btnDelete_Click;
            resources.ApplyResources(this.panelSpacer1, LicenseGuard.dgORutwUl1(6730));
            this.panelSpacer1.Name = LicenseGuard.dgORutwUl1(6730);
            resources.ApplyResources(this.panelSpacer2, LicenseGuard.dgORutwUl1(6746));
            this.panelSpacer2.Name = LicenseGuard.dgORutwUl1(6746);
            resources.ApplyResources(this.panelFlasherAddress, LicenseGuard.dgORutwUl1(6792));
            this.panelFlasherAddress.Controls.Add(this.nudFlasherAddress);
            this.panelFlasherAddress.Name = LicenseGuard.dgORutwUl1(6792);
            resources.ApplyResources(this.panelFlasherAddressLabel, LicenseGuard.dgORutwUl1(6808));
            this.panelFlasherAddressLabel.Controls.Add(this.lblFlasherAddress);
            this.panelFlasherAddressLabel.Name = LicenseGuard.dgORutwUl1(6808);
            resources.ApplyResources(this.panelRecordButton, LicenseGuard.dgORutwUl1(6824));
            this.panelRecordButton.Controls.Add(this.btnRecord);
            this.panelRecordButton.Name = LicenseGuard.dgORutwUl1(6824);
            resources.ApplyResources(this.btnRecord, LicenseGuard.dgORutwUl1(20472));
            this.btnRecord.Name = LicenseGuard.dgORutwUl1(20472);
            this.btnRecord.UseVisualStyleBackColor = true;
            this.btnRecord.Click += this.btnRecord_Click;
            resources.ApplyResources(this.panelSpacer3, LicenseGuard.dgORutwUl1(6860));
            this.panelSpacer3.Name = LicenseGuard.dgORutwUl1(6860);
            resources.ApplyResources(this.panelComPort, LicenseGuard.dgORutwUl1(1210));
            this.panelComPort.Controls.Add(this.comPortSelector);
            this.panelComPort.Name = LicenseGuard.dgORutwUl1(1210);
            resources.ApplyResources(this.panelComPortLabel, LicenseGuard.dgORutwUl1(1194));
            this.panelComPortLabel.Controls.Add(this.lblComPort);
            this.panelComPortLabel.Name = LicenseGuard.dgORutwUl1(1194);
            resources.ApplyResources(this.panelTestButton, LicenseGuard.dgORutwUl1(6714));
            this.panelTestButton.Controls.Add(this.btnTest);
            this.panelTestButton.Name = LicenseGuard.dgORutwUl1(6714);
            resources.ApplyResources(this.btnTest, LicenseGuard.dgORutwUl1(20446));
            this.btnTest.Name = LicenseGuard.dgORutwUl1(20446);
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += this.btnTest_Click;
            resources.ApplyResources(this, LicenseGuard.dgORutwUl1(692));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = LicenseGuard.dgORutwUl1(7772);
            ((ISupportInitialize)this.nudFlasherAddress).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelDeleteButton.ResumeLayout(false);
            this.panelDeleteButton.PerformLayout();
            this.panelFlasherAddress.ResumeLayout(false);
            this.panelFlasherAddressLabel.ResumeLayout(false);
            this.panelFlasherAddressLabel.PerformLayout();
            this.panelRecordButton.ResumeLayout(false);
            this.panelRecordButton.PerformLayout();
            this.panelComPort.ResumeLayout(false);
            this.panelComPortLabel.ResumeLayout(false);
            this.panelComPortLabel.PerformLayout();
            this.panelTestButton.ResumeLayout(false);
            this.panelTestButton.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
