/*
 * Runs an SSDP search for UPnP media renderers inside a modal dialog and lets the user pick one of
 * the addresses found. When the form is first shown, a background thread calls
 * UPnPDiscovery.Discover. It passes each result and each status change back to the UI thread
 * through AddAdresToList and SetFormStatus, which re-invoke themselves on the form's thread. The
 * pStatus setter drives the status label and the OK button. OK or a double-click closes with OK
 * and sets SelectedUPnPDevice, or with Ignore when the search found nothing; Cancel closes with
 * Cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.albenor.albenor;
using be.cyladex.belvevik.albenor.albenor.classes;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.albenor.albenor
{
    public class FrmUPnPDiscovery : Form
    {
        private ResourceManager mResourceManager;
        /// <summary>
        /// Starts as BusAdres(0) and is replaced only when an item is picked, so callers get a
        /// non-null value even after Cancel or Ignore.
        /// </summary>
        private BusAdres mSelectedUPnPDevice;

        /// <summary>
        /// Replaced as a whole by the result of Discover on the background thread; SelectOrFinish
        /// reads its Count to decide whether an empty selection may close the dialog.
        /// </summary>
        private SortedList<string, BusAdres> mUPnPDevices;

        private int mStatus;

        //0 = SSDP SEARCH NOT COMPLETED
        //1 = SEARCHING FOR DEVICES
        //2 = SSDP SEARCH COMPLETED
        private int pStatus
        {
            get
            {
                return mStatus;
            }
            set
            {
                mStatus = value;
                switch (mStatus)
                {
                    case 0:
                        lblstatus.Text = this.mResourceManager.GetString("searching_device");
                        okCancelPanel.OKButton.Enabled = false;
                        break;
                    case 1:
                        lblstatus.Text = this.mResourceManager.GetString("ssdp_search_sent");
                        okCancelPanel.OKButton.Enabled = false;
                        break;
                    // OK stays disabled while devices are listed, so the user has to select one
                    // first. When the search finds nothing, OK is enabled so the dialog can close
                    // with Ignore.
                    case 2:
                        if (mUPnPDevices.Count > 0)
                        {
                            lblstatus.Text = this.mResourceManager.GetString("select_device");
                            okCancelPanel.OKButton.Enabled = false;
                        }
                        else
                        {
                            lblstatus.Text = this.mResourceManager.GetString("no_suitable_device");
                            okCancelPanel.OKButton.Enabled = true;
                        }
                        break;
                }

            }
        }
        private delegate void StateChangedHandler(int status);
        private delegate void AddDeviceHandler(BusAdres text);

        public FrmUPnPDiscovery()
        {
            InitializeComponent();
            // Loads the status texts from the assembly that holds BelvevikNames; ucIP builds a
            // manager with the same base name.
            mResourceManager = new System.Resources.ResourceManager("twWU10vIpbirbcDRNL.GvWOR8qc8FLwlToaKp", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

            mSelectedUPnPDevice = new BusAdres(0);
            mUPnPDevices = new SortedList<string, BusAdres>();

            //Start Status
            pStatus = 0;

            // Enter and Esc now click these buttons, which go through the same handlers as a mouse
            // click.
            this.AcceptButton = okCancelPanel.OKButton;
            this.CancelButton = okCancelPanel.CancelButton;

            //ADD Control Events
            okCancelPanel.OKButton.Click += new EventHandler(btnOk_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Shown fires after the window handle exists, so the IsHandleCreated checks on the worker
        /// thread pass. Discover is called synchronously, so it runs on its own thread to keep the
        /// dialog responsive. IsBackground means the thread does not keep the process alive after
        /// exit.
        /// </summary>
        private void FrmUPnPDiscover_Shown(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(DoUPnPDiscovery));
            t.Name = "UPnP Discover";
            t.IsBackground = true;
            t.Start();
        }

        private void DoUPnPDiscovery()
        {
            //1 == SEARCHING FOR DEVICES
            SetFormStatus(1);

            // The arguments are the standard SSDP multicast group and port plus the UPnP
            // MediaRenderer device type as the search target.
            mUPnPDevices = UPnPDiscovery.Discover("239.255.255.250", "urn:schemas-upnp-org:device:MediaRenderer:1", 1900, 3);
            foreach (BusAdres ip in mUPnPDevices.Values)
            {
                AddAdresToList(ip);
            }

            //2 == SSDP SEARCH COMPLETED
            SetFormStatus(2);

            // Shown only when nothing was found and the form has not been closed while the search
            // ran.
            if (mUPnPDevices.Count < 1 && this.IsHandleCreated && !this.IsDisposed)
            {
                TTMessageBox.Show(mResourceManager.GetString("no_suitable_device") + Environment.NewLine + mResourceManager.GetString("no_suitable_device_end"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public BusAdres SelectedUPnPDevice
        {
            get
            {
                return mSelectedUPnPDevice;
            }
        }

        private void AddAdresToList(BusAdres ip)
        {
            // Drops the update once the form is gone or before it has a handle; Invoke would fail
            // in either case.
            if (!this.IsHandleCreated || this.IsDisposed)
                return;
            if (this.InvokeRequired)
            {
                AddDeviceHandler d = new AddDeviceHandler(AddAdresToList);
                try
                {
                    // Invoke blocks until the UI thread has added the item. The two exceptions can
                    // arise when the form closes between the check above and this call, so they
                    // are swallowed.
                    this.Invoke(d, new object[] { ip });
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
            else
            {
                // The list holds IPBusAddress values parsed from each BusAdres, not the BusAdres
                // objects themselves.
                IPBusAddress ba = IPBusAddress.Parse(ip);
                lbAddresses.Items.Add(ba);
            }
        }

        private void SetFormStatus(int e)
        {
            if (!this.IsHandleCreated || this.IsDisposed)
                return;
            if (this.InvokeRequired)
            {
                StateChangedHandler d = new StateChangedHandler(SetFormStatus);
                try
                {
                    this.Invoke(d, new object[] { e });
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
            else
            {
                // Runs on the UI thread, so the pStatus setter can touch the label and the button.
                pStatus = e;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.SelectOrFinish();
        }

        private void lbAddresses_DoubleClick(object sender, EventArgs e)
        {
            this.SelectOrFinish();
        }

        private void SelectOrFinish()
        {
            //Fix to make sure no click is lost
            okCancelPanel.OKButton.Focus();

            // With no selection and a non-empty list, the click is ignored and the dialog stays
            // open. With an empty list, the dialog closes with Ignore, which ucIP.UPNPDiscovery
            // treats as a manual entry.
            if (lbAddresses.SelectedItems.Count == 0)
            {
                if (mUPnPDevices.Count > 0)
                    return;
                DialogResult = DialogResult.Ignore;
            }
            else
            {
                mSelectedUPnPDevice = (BusAdres)lbAddresses.SelectedItems[0];
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            //Fix to make sure no click is lost
            okCancelPanel.CancelButton.Focus();

            // ucIP.UPNPDiscovery treats Cancel like any result other than OK or Ignore.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void lbAddresses_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbAddresses.SelectedItems == null)
            {
                okCancelPanel.OKButton.Enabled = false;
                return;
            }
            // Re-enables OK after pStatus 2 disabled it while devices were listed.
            okCancelPanel.OKButton.Enabled = true;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel pnList;
        private System.Windows.Forms.ListBox lbAddresses;
        private System.Windows.Forms.Panel pnButtons;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
        private System.Windows.Forms.Label lblstatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the address list and status label sit above a fixed 40-pixel button
        /// row. Shown is wired here, and that event starts the discovery thread.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUPnPDiscovery));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pnButtons = new System.Windows.Forms.Panel();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.pnList = new System.Windows.Forms.Panel();
            this.lblstatus = new System.Windows.Forms.Label();
            this.lbAddresses = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel.SuspendLayout();
            this.pnButtons.SuspendLayout();
            this.pnList.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.pnButtons, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.pnList, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            // 
            // pnButtons
            // 
            resources.ApplyResources(this.pnButtons, "pnButtons");
            this.pnButtons.Controls.Add(this.okCancelPanel);
            this.pnButtons.Name = "pnButtons";
            // 
            // okCancelPanel
            // 
            resources.ApplyResources(this.okCancelPanel, "okCancelPanel");
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            // 
            // pnList
            // 
            resources.ApplyResources(this.pnList, "pnList");
            this.pnList.Controls.Add(this.lblstatus);
            this.pnList.Controls.Add(this.lbAddresses);
            this.pnList.Name = "pnList";
            // 
            // lblstatus
            // 
            resources.ApplyResources(this.lblstatus, "lblstatus");
            this.lblstatus.Name = "lblstatus";
            // 
            // lbAddresses
            // 
            this.lbAddresses.FormattingEnabled = true;
            resources.ApplyResources(this.lbAddresses, "lbAddresses");
            this.lbAddresses.Name = "lbAddresses";
            this.lbAddresses.SelectedIndexChanged += new System.EventHandler(this.lbAddresses_SelectedIndexChanged);
            this.lbAddresses.DoubleClick += new System.EventHandler(this.lbAddresses_DoubleClick);
            // 
            // FrmUPnPDiscovery
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "FrmUPnPDiscovery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.FrmUPnPDiscover_Shown);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.pnButtons.ResumeLayout(false);
            this.pnButtons.PerformLayout();
            this.pnList.ResumeLayout(false);
            this.pnList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
