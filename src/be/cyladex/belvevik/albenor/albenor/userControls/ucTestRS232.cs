/*
 * Hosts a serial-port test panel. The constructor installs an RS232Tester as the shared
 * Communicator and hooks its start and finish events, so the control is disabled and shows a wait
 * cursor while an action runs. Clicking the test button passes the value of
 * comPortSelector.AynbfoKGUE() to the tester's SetPortName before raising the base test event, so
 * the port is already set when handlers run. The carriage-return and line-feed flags are only
 * stored here, for the ILineEndingOptions properties.
 */
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.belvevik.albenor.albenor.communication;
using LicenseChecks;
using SerialTesting;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
    public class ucTestRS232 : ucTest, ILineEndingOptions
    {
        private bool addCarriageReturn;
        private bool addLineFeed;
        private IContainer components;
        private ucComPortSelector comPortSelector;
        public Button btnTestCodeOnPort;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelSpacer;
        private Panel panelComPort;
        private Panel panelComPortLabel;
        private Panel panelTestButton;
        private Label lblComPort;
        public bool AddCarriageReturn
        {
            get
            {
                return this.addCarriageReturn;
            }
            set
            {
                this.addCarriageReturn = value;
            }
        }

        public bool AddLineFeed
        {
            get
            {
                return this.addLineFeed;
            }
            set
            {
                this.addLineFeed = value;
            }
        }

        public ucTestRS232()
        {
            this.InitializeComponent();
            // The casts to RS232Tester in SetBaudRate and the click handler depend on this
            // assignment; a Communicator of another type would make those casts throw
            // InvalidCastException.
            base.Communicator = new RS232Tester();
            base.Communicator.ActionStarting += this.Communicator_ActionStarting;
            base.Communicator.ActionFinished += this.Communicator_ActionFinished;
        }

        private void Communicator_ActionFinished(SerialCommunicator e)
        {
            this.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void Communicator_ActionStarting(SerialCommunicator e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
        }

        public void SetBaudRate(int baudRate)
        {
            ((RS232Tester)base.Communicator).SetBaudRate(baudRate);
        }

        /// <summary>
        /// This control has no record or delete buttons, so only the test flag is used; the port
        /// selector is switched together with the test button.
        /// </summary>
        internal override void SetButtonsEnabled(bool record, bool test, bool delete)
        {
            this.btnTestCodeOnPort.Enabled = test;
            this.comPortSelector.Enabled = test;
        }

        private void btnTestCodeOnPort_Click(object e, System.EventArgs f)
        {
            ((RS232Tester)base.Communicator).SetPortName(this.comPortSelector.AynbfoKGUE());
            base.RaiseButtonTest_ClickedEvent(e, f);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTestRS232));
            this.comPortSelector = new ucComPortSelector();
            this.btnTestCodeOnPort = new Button();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panelSpacer = new Panel();
            this.panelComPort = new Panel();
            this.panelComPortLabel = new Panel();
            this.lblComPort = new Label();
            this.panelTestButton = new Panel();
            this.tableLayoutPanel.SuspendLayout();
            this.panelComPort.SuspendLayout();
            this.panelComPortLabel.SuspendLayout();
            this.panelTestButton.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.comPortSelector, LicenseGuard.dgORutwUl1(20522));
            this.comPortSelector.Name = LicenseGuard.dgORutwUl1(20522);
            resources.ApplyResources(this.btnTestCodeOnPort, LicenseGuard.dgORutwUl1(20562));
            this.btnTestCodeOnPort.Name = LicenseGuard.dgORutwUl1(20562);
            this.btnTestCodeOnPort.Click += this.btnTestCodeOnPort_Click;
            resources.ApplyResources(this.tableLayoutPanel, LicenseGuard.dgORutwUl1(1118));
            this.tableLayoutPanel.Controls.Add(this.panelSpacer, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.panelComPort, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.panelComPortLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelTestButton, 3, 0);
            this.tableLayoutPanel.Name = LicenseGuard.dgORutwUl1(1118);
            resources.ApplyResources(this.panelSpacer, LicenseGuard.dgORutwUl1(6860));
            this.panelSpacer.Name = LicenseGuard.dgORutwUl1(6860);
            resources.ApplyResources(this.panelComPort, LicenseGuard.dgORutwUl1(1210));
            this.panelComPort.Controls.Add(this.comPortSelector);
            this.panelComPort.Name = LicenseGuard.dgORutwUl1(1210);
            resources.ApplyResources(this.panelComPortLabel, LicenseGuard.dgORutwUl1(1194));
            this.panelComPortLabel.Controls.Add(this.lblComPort);
            this.panelComPortLabel.Name = LicenseGuard.dgORutwUl1(1194);
            resources.ApplyResources(this.lblComPort, LicenseGuard.dgORutwUl1(902));
            this.lblComPort.Name = LicenseGuard.dgORutwUl1(902);
            resources.ApplyResources(this.panelTestButton, LicenseGuard.dgORutwUl1(6824));
            this.panelTestButton.Controls.Add(this.btnTestCodeOnPort);
            this.panelTestButton.Name = LicenseGuard.dgORutwUl1(6824);
            resources.ApplyResources(this, LicenseGuard.dgORutwUl1(692));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = LicenseGuard.dgORutwUl1(7688);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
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
