/*
 * Polls the devices of a diagnostics view in the background and gives forms for their error
 * details and interface upgrades. DeviceUpdater holds a locked list of addresses and runs one
 * thread. On each pass it connects the port, sends a log and a get request for each address, then
 * sleeps five seconds. Start must run before stop, IsAlive or Join, because they use the thread
 * that Start creates. ErrorPanel is a see-through overlay that draws a red cross while its device
 * reports an error and passes clicks to that device. FormErrorDetail binds a read-only grid to a
 * list with optional column weights. FormUpgrade lists an interface's upgrade parts, starts the
 * upgrade and closes when the status reports that the upgrade has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.OLED;
using be.cyladex.belvevik.usercontrols;

namespace be.cyladex.belvevik.diagnostics
{
    //Class that will update the panels of the device that is currently on it.
    internal class DeviceUpdater
    {
        #region Instance fields

        /// <summary>
        /// Addresses polled by the update thread; Push, Remove and the per-index read in
        /// UpdateDevices all lock on this list itself.
        /// </summary>
        private List<TTAdres> toUpdateList;
        /// <summary>
        /// Set by stop and checked before every pass and before every address, so the loop ends
        /// within the current step.
        /// </summary>
        private bool mNeedToStop;
        private System.Threading.Thread mUpdateThread;
        private be.cyladex.communication.socket.Tds_Port mPort;
        /// <summary>
        /// Set when Push adds a new address; the update loop clears it and ends its current pass
        /// early, so the next pass starts again at index 0.
        /// </summary>
        private bool mDeviceAdded;

        #endregion

        #region Constructors

        /// <summary>
        /// The port is only used by the update thread once Start has been called.
        /// </summary>
        internal DeviceUpdater(be.cyladex.communication.socket.Tds_Port poort)
        {
            toUpdateList = new List<TTAdres>();
            mPort = poort;
        }

        #endregion

        #region Multithreading Methods

        /// <summary>
        /// An address that is already present (by the list's equality check) is ignored and does
        /// not set mDeviceAdded.
        /// </summary>
        internal void Push(TTAdres adr)
        {
            lock (toUpdateList)
            {
                if (toUpdateList.Contains(adr) == false)
                {
                    toUpdateList.Add(adr);
                    mDeviceAdded = true;
                }
            }
        }

        /// <summary>
        /// Removing an address that is not in the list does nothing.
        /// </summary>
        internal void Remove(TTAdres adr)
        {
            lock (toUpdateList)
            {
                if (toUpdateList.Contains(adr))
                {
                    toUpdateList.Remove(adr);
                }
            }
        }

        /// <summary>
        /// Empties the list, so later passes send nothing until Push adds an address again.
        /// </summary>
        internal void RemoveAll()
        {
            toUpdateList.Clear();
        }

        /// <summary>
        /// Each call creates a new thread and stores it in mUpdateThread, which stop, IsAlive and
        /// Join then use.
        /// </summary>
        internal void Start()
        {
            mUpdateThread = new System.Threading.Thread(new System.Threading.ThreadStart(UpdateDevices));

            // A failure while naming the thread is ignored so the thread still starts.
            try
            {
                mUpdateThread.Name = "Diagnostics device update thread";
            }
            catch (Exception)
            {
            }

            mUpdateThread.Start();
        }

        /// <summary>
        /// Thread body. Requests are sent only if mPort.Connect succeeds, but the five second sleep
        /// happens either way. For example, three addresses give six requests per pass, then a
        /// wait.
        /// </summary>
        internal void UpdateDevices()
        {
            while (!mNeedToStop)
            {
                if (mPort.Connect())
                {
                    // Count is read again on every iteration, so a pass follows removals made
                    // while it runs.
                    for (int i = 0; i < toUpdateList.Count && !mNeedToStop; i++)
                    {
                        // A newly pushed address stops this pass before index i is sent; the
                        // remaining addresses wait for the next pass after the sleep.
                        if (mDeviceAdded)
                        {
                            mDeviceAdded = false;
                            break;
                        }

                        TTAdres adr = null;

                        // If the list shrank after the Count check, the indexed read throws. The
                        // exception is swallowed, adr stays null and that slot is skipped.
                        try
                        {
                            lock (toUpdateList)
                            {
                                adr = toUpdateList[i];
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (adr != null)
                        {
                            // For each address the log request goes out before the get request.
                            mPort.FunctionLog((int)adr.mFnc, 255);
                            mPort.FunctionGet(adr.Centrale, adr.mFnc, (int)adr.mNr);
                        }
                    }
                }

                // The Interrupt from stop wakes this sleep with ThreadInterruptedException. It is
                // caught, and the loop condition then sees mNeedToStop and exits.
                try
                {
                    System.Threading.Thread.Sleep(5000);
                }
                catch (System.Threading.ThreadInterruptedException)
                { }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The flag is set before Interrupt so the woken thread sees it. If the thread is not
        /// sleeping, the interrupt takes effect at its next Sleep.
        /// </summary>
        internal void stop()
        {
            mNeedToStop = true;

            mUpdateThread.Interrupt();
        }

        internal bool IsAlive()
        {
            return mUpdateThread.IsAlive;
        }

        /// <summary>
        /// Waits at most five seconds and may return while the thread is still running; if the
        /// thread has already ended, it returns at once.
        /// </summary>
        internal void Join()
        {
            if (mUpdateThread.IsAlive)
            {
                try
                {
                    mUpdateThread.Join(5000);
                }
                catch (Exception)
                { }
            }
        }
        #endregion



    }

    //Panel that is places at the back of every device ('achterkant')
    internal class ErrorPanel : Panel
    {
        #region Instance fields

        /// <summary>
        /// Device whose mError flag decides whether the cross is drawn, and which receives this
        /// panel's clicks.
        /// </summary>
        private TTDiagnosticsDevice mDev;

        #endregion

        #region Constructor

        public ErrorPanel(TTDiagnosticsDevice dev)
        {
            mDev = dev;
            this.MouseClick += new MouseEventHandler(ErrorPanel_MouseClick);
        }

        private void ErrorPanel_MouseClick(object sender, MouseEventArgs e)
        {
            mDev.OnClick(sender, e);
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// When mError is set, draws two 3 pixel red lines from corner to corner. Otherwise nothing
        /// is drawn, so the panel stays invisible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (g != null)
            {
                if (mDev.mError)
                {
                    Pen p = new Pen(Brushes.Red, 3);
                    g.DrawLine(p, new Point(0, 0), new Point(this.Width, this.Height));
                    g.DrawLine(p, new Point(0, this.Height), new Point(this.Width, 0));
                }
            }
        }

        /// <summary>
        /// Together with the empty OnPaintBackground, this lets the controls underneath show
        /// through, so only the cross is seen.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; // 0x20 = WS_EX_TRANSPARENT
                return cp;
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Does not paint background
        }

        #endregion

    }

    /// <summary>
    /// Form that will show the detailed info of a device.
    /// </summary>
    public class FormErrorDetail : Form
    {
        #region Instance fields;

        private System.ComponentModel.IContainer components;
        private DataGridView dtgErrors;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;

        #endregion

        #region Properties

        /// <summary>
        /// Bus address passed to Init and kept for callers of the form.
        /// </summary>
        public be.cyladex.nbtfile.doip.BusAdres Adres { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of FormErrorDetail
        /// </summary>
        public FormErrorDetail()
        {

        }

        /// <summary>
        /// Constructor of FormErrorDetail
        /// </summary>
        public FormErrorDetail(BindingList<be.cyladex.dalitable.dalitable.BallastErrorDescription> list, SortedList<int, int> FillWeightPerColumn, string caption = null, int tds = 0, be.cyladex.nbtfile.doip.BusAdres adr = null)
        {
            // Init must run first because InitializeComponent creates dtgErrors. The weight
            // handler must also be attached before binding so it fires for this data source.
            Init(FillWeightPerColumn, caption, tds, adr);

            SetDataSource(list);
        }

        /// <summary>
        /// Constructor of FormErrorDetail
        /// </summary>
        public FormErrorDetail(BindingList<be.cyladex.nbtfile.classes.InterfaceStatusLine> list, SortedList<int, int> FillWeightPerColumn, string caption, int tds, be.cyladex.nbtfile.doip.BusAdres adr)
        {
            Init(FillWeightPerColumn, caption, tds, adr);

            SetDataSource(list);
        }
        #endregion

        #region Initializing

        /// <summary>
        /// A null caption keeps the title that InitializeComponent loads from resources.
        /// </summary>
        public void Init(SortedList<int, int> FillWeightPerColumn, string caption, int tds, be.cyladex.nbtfile.doip.BusAdres adr)
        {
            InitializeComponent();

            AcceptButton = okCancelPanel1.OKButton;
            okCancelPanel1.OKButton.Click += new EventHandler(OKButton_Click);
            okCancelPanel1.CancelButton.Visible = false;

            Adres = adr;

            if (caption != null)
            {
                this.Text = caption;
            }

            //Resize the datagridview to fill the whole form.
            dtgErrors.AutoGenerateColumns = true;
            dtgErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Key is a column index, value its fill weight. A null list keeps the default weights.
            // An index with no column is skipped silently.
            // The weights are applied once the data source has created the columns.
            if (FillWeightPerColumn != null)
            {
                // Runs after every binding, so the weights are applied again on each rebind.
                // Example: {0: 50, 2: 200} on three columns gives weights 50, 100 (the default)
                // and 200.
                dtgErrors.DataBindingComplete += delegate(object sender, DataGridViewBindingCompleteEventArgs e)
                {
                    foreach (KeyValuePair<int, int> kv in FillWeightPerColumn)
                    {
                        try
                        {
                            dtgErrors.Columns[kv.Key].FillWeight = kv.Value;
                        }
                        catch (Exception)
                        { }
                    }
                };
            }
        }

        #endregion

        #region Eventhandlers

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Instancemethods

        /// <summary>
        /// Columns are generated from the item type because AutoGenerateColumns is set in Init.
        /// </summary>
        public void SetDataSource(BindingList<be.cyladex.nbtfile.classes.InterfaceStatusLine> list)
        {
            dtgErrors.DataSource = list;
        }

        private void SetDataSource(BindingList<be.cyladex.dalitable.dalitable.BallastErrorDescription> list)
        {
            dtgErrors.DataSource = list;
        }
        #endregion

        #region Dispose code

        /// <summary>
        /// Disposes the designer container, if there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormErrorDetail));
            this.dtgErrors = new System.Windows.Forms.DataGridView();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dtgErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // dtgErrors
            // 
            this.dtgErrors.AllowUserToAddRows = false;
            this.dtgErrors.AllowUserToDeleteRows = false;
            this.dtgErrors.AllowUserToResizeRows = false;
            this.dtgErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dtgErrors, "dtgErrors");
            this.dtgErrors.MultiSelect = false;
            this.dtgErrors.Name = "dtgErrors";
            this.dtgErrors.ReadOnly = true;
            this.dtgErrors.RowHeadersVisible = false;
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.Name = "okCancelPanel1";
            // 
            // FormErrorDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.okCancelPanel1);
            this.Controls.Add(this.dtgErrors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormErrorDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dtgErrors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

    /// <summary>
    /// Form that is used to upgrade an interface.
    /// </summary>
    internal class FormUpgrade : Form
    {
        #region Instance fields;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel flpInterfaceUpgradeParts;
        /// <summary>
        /// Interface status that supplies the name, versions, upgrade parts and total progress, and
        /// raises the finished event.
        /// </summary>
        private be.cyladex.nbtfile.classes.InterfaceStatus mStatus;
        private TableLayoutPanel tlpLayoutRoot;
        private Panel pnlInterfaceInfo;
        private TextBox txbInterfaceName;
        private Label lblInterfaceName1;
        private TableLayoutPanel tlpInterfaceInfo;
        private Panel pnlVersionInfo;
        private TextBox txbNewVersion;
        private ToolTip toolTip1;
        private TextBox txbCurrentVersion;
        private Label lblNewVersion;
        private Label lblCurrentVersion;
        private Panel pnlTotalProgress;
        private ProgressBar pgbTotal;
        private Label lblTotalProgress;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
        private bool mUpgrading;

        public System.Resources.ResourceManager RsmText;
        private Panel panel1;
        private long mTotalSize;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of FormUpgrade
        /// </summary>
        internal FormUpgrade(be.cyladex.nbtfile.classes.InterfaceStatus status)
        {
            // Must come first so the controls exist before they are filled in below.
            InitializeComponent();

            // Localized strings for the button texts and the message box are read from this
            // manager.
            RsmText = new System.Resources.ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

            mStatus = status;

            // ok button
            okCancelPanel1.OKButton.Text = RsmText.GetString("Upgrade");
            okCancelPanel1.OKButton.Click += new EventHandler(OKButton_Click);

            txbInterfaceName.Text = status.GetName();
            // Prefixing an empty string turns each version value into text.
            txbCurrentVersion.Text = "" + status.GetVersion(0);
            txbNewVersion.Text = "" + status.GetAvailableVersion();

            // Add the upgrade part controls
            bool disable = false;

            // Parts with a non-zero PartNr are added first and part 0 is added last. For example,
            // parts 0, 1 and 2 appear as 1, 2, 0.
            foreach(be.cyladex.nbtfile.classes.InterfaceUpgradePartInfo iupi in mStatus.UpgradeParts)
            {
                if (iupi.PartNr != 0)
                {
                    flpInterfaceUpgradeParts.Controls.Add(new be.cyladex.belvevik.usercontrols.InterfaceUpgradePart(iupi));

                    if (iupi.IncludeInUpgrade)
                    {
                        disable = true;
                    }
                }
            }

            // Also checks IncludeInUpgrade on every part, so one included part of any number is
            // enough to lock the table.
            foreach (be.cyladex.nbtfile.classes.InterfaceUpgradePartInfo iupi in mStatus.UpgradeParts)
            {
                if (iupi.PartNr == 0)
                {
                    flpInterfaceUpgradeParts.Controls.Add(new be.cyladex.belvevik.usercontrols.InterfaceUpgradePart(iupi));
                }

                if (iupi.IncludeInUpgrade)
                {
                    disable = true;
                }
            }

            // The part table is locked while any part is already included, so its selection cannot
            // be changed here.
            flpInterfaceUpgradeParts.Enabled = !disable;

            // set this upgrade form to upgrading state
            if (status.mUpgrading != be.cyladex.nbtfile.classes.UpgradeSate.Idle)
            {
                SetUpgrading(true);
            }

            // total progress
            pgbTotal.DataBindings.Add("Value", mStatus, be.cyladex.nbtfile.classes.InterfaceStatus.TotalProgressPropertyName);

            // register for upgrade finished event
            mStatus.UpgradeFinishedEvent += new be.cyladex.nbtfile.classes.UpgradeFinishedHandler(mStatus_UpgradeFinishedEvent);
        }

        /// <summary>
        /// Closes the form whichever bus address is reported.
        /// </summary>
        private void mStatus_UpgradeFinishedEvent(be.cyladex.nbtfile.doip.BusAdres adres)
        {
            Close();
        }

        #endregion

        #region OK Button

        /// <summary>
        /// Starts the upgrade only if at least one part is marked; otherwise it shows a message and
        /// leaves the form unchanged.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (mStatus.HasPartMarkedForUpgrade())
            {
                mStatus.DoUpgrade();
                SetUpgrading(true);
            }
            else
            {
                be.cyladex.nbtbase.usercontrols.TTMessageBox.Show(RsmText.GetString("msbText79"));
            }
        }

        #endregion

        #region Instancemethods

        /// <summary>
        /// Switches the cancel text between Hide and Cancel, enables OK only when idle, and passes
        /// the state to every part control. The cast requires that the table holds only
        /// InterfaceUpgradePart controls, as the constructor adds.
        /// </summary>
        private void SetUpgrading(bool upgrading)
        {
            if (upgrading)
            {
                okCancelPanel1.CancelButton.Text = RsmText.GetString("Hide");
            }
            else
            {
                okCancelPanel1.CancelButton.Text = RsmText.GetString("Cancel");
            }

            okCancelPanel1.OKButton.Enabled = !upgrading;

            foreach (object o in flpInterfaceUpgradeParts.Controls)
            {
                be.cyladex.belvevik.usercontrols.InterfaceUpgradePart iup = (be.cyladex.belvevik.usercontrols.InterfaceUpgradePart)o;

                iup.SetUpgrading(upgrading);
            }
        }
        #endregion

        #region Dispose code
        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpgrade));
            this.flpInterfaceUpgradeParts = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLayoutRoot = new System.Windows.Forms.TableLayoutPanel();
            this.tlpInterfaceInfo = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInterfaceInfo = new System.Windows.Forms.Panel();
            this.txbInterfaceName = new System.Windows.Forms.TextBox();
            this.lblInterfaceName1 = new System.Windows.Forms.Label();
            this.pnlVersionInfo = new System.Windows.Forms.Panel();
            this.txbNewVersion = new System.Windows.Forms.TextBox();
            this.txbCurrentVersion = new System.Windows.Forms.TextBox();
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.pnlTotalProgress = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pgbTotal = new System.Windows.Forms.ProgressBar();
            this.lblTotalProgress = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tlpLayoutRoot.SuspendLayout();
            this.tlpInterfaceInfo.SuspendLayout();
            this.pnlInterfaceInfo.SuspendLayout();
            this.pnlVersionInfo.SuspendLayout();
            this.pnlTotalProgress.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpInterfaceUpgradeParts
            // 
            resources.ApplyResources(this.flpInterfaceUpgradeParts, "flpInterfaceUpgradeParts");
            this.flpInterfaceUpgradeParts.MaximumSize = new System.Drawing.Size(0, 400);
            this.flpInterfaceUpgradeParts.Name = "flpInterfaceUpgradeParts";
            // 
            // tlpLayoutRoot
            // 
            resources.ApplyResources(this.tlpLayoutRoot, "tlpLayoutRoot");
            this.tlpLayoutRoot.Controls.Add(this.flpInterfaceUpgradeParts, 0, 1);
            this.tlpLayoutRoot.Controls.Add(this.tlpInterfaceInfo, 0, 0);
            this.tlpLayoutRoot.Controls.Add(this.pnlTotalProgress, 0, 2);
            this.tlpLayoutRoot.Name = "tlpLayoutRoot";
            // 
            // tlpInterfaceInfo
            // 
            resources.ApplyResources(this.tlpInterfaceInfo, "tlpInterfaceInfo");
            this.tlpInterfaceInfo.Controls.Add(this.pnlInterfaceInfo, 0, 0);
            this.tlpInterfaceInfo.Controls.Add(this.pnlVersionInfo, 1, 0);
            this.tlpInterfaceInfo.Name = "tlpInterfaceInfo";
            // 
            // pnlInterfaceInfo
            // 
            resources.ApplyResources(this.pnlInterfaceInfo, "pnlInterfaceInfo");
            this.pnlInterfaceInfo.Controls.Add(this.txbInterfaceName);
            this.pnlInterfaceInfo.Controls.Add(this.lblInterfaceName1);
            this.pnlInterfaceInfo.Name = "pnlInterfaceInfo";
            // 
            // txbInterfaceName
            // 
            resources.ApplyResources(this.txbInterfaceName, "txbInterfaceName");
            this.txbInterfaceName.Name = "txbInterfaceName";
            this.txbInterfaceName.ReadOnly = true;
            // 
            // lblInterfaceName1
            // 
            resources.ApplyResources(this.lblInterfaceName1, "lblInterfaceName1");
            this.lblInterfaceName1.Name = "lblInterfaceName1";
            // 
            // pnlVersionInfo
            // 
            resources.ApplyResources(this.pnlVersionInfo, "pnlVersionInfo");
            this.pnlVersionInfo.Controls.Add(this.txbNewVersion);
            this.pnlVersionInfo.Controls.Add(this.txbCurrentVersion);
            this.pnlVersionInfo.Controls.Add(this.lblNewVersion);
            this.pnlVersionInfo.Controls.Add(this.lblCurrentVersion);
            this.pnlVersionInfo.Name = "pnlVersionInfo";
            // 
            // txbNewVersion
            // 
            resources.ApplyResources(this.txbNewVersion, "txbNewVersion");
            this.txbNewVersion.Name = "txbNewVersion";
            this.txbNewVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txbNewVersion, resources.GetString("txbNewVersion.ToolTip"));
            // 
            // txbCurrentVersion
            // 
            resources.ApplyResources(this.txbCurrentVersion, "txbCurrentVersion");
            this.txbCurrentVersion.Name = "txbCurrentVersion";
            this.txbCurrentVersion.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txbCurrentVersion, resources.GetString("txbCurrentVersion.ToolTip"));
            // 
            // lblNewVersion
            // 
            resources.ApplyResources(this.lblNewVersion, "lblNewVersion");
            this.lblNewVersion.Name = "lblNewVersion";
            // 
            // lblCurrentVersion
            // 
            resources.ApplyResources(this.lblCurrentVersion, "lblCurrentVersion");
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            // 
            // pnlTotalProgress
            // 
            resources.ApplyResources(this.pnlTotalProgress, "pnlTotalProgress");
            this.pnlTotalProgress.Controls.Add(this.panel1);
            this.pnlTotalProgress.Controls.Add(this.lblTotalProgress);
            this.pnlTotalProgress.Name = "pnlTotalProgress";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.pgbTotal);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 28);
            this.panel1.Name = "panel1";
            // 
            // pgbTotal
            // 
            resources.ApplyResources(this.pgbTotal, "pgbTotal");
            this.pgbTotal.MinimumSize = new System.Drawing.Size(0, 23);
            this.pgbTotal.Name = "pgbTotal";
            this.pgbTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblTotalProgress
            // 
            resources.ApplyResources(this.lblTotalProgress, "lblTotalProgress");
            this.lblTotalProgress.Name = "lblTotalProgress";
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.Name = "okCancelPanel1";
            // 
            // FormUpgrade
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpLayoutRoot);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpgrade";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tlpLayoutRoot.ResumeLayout(false);
            this.tlpLayoutRoot.PerformLayout();
            this.tlpInterfaceInfo.ResumeLayout(false);
            this.tlpInterfaceInfo.PerformLayout();
            this.pnlInterfaceInfo.ResumeLayout(false);
            this.pnlInterfaceInfo.PerformLayout();
            this.pnlVersionInfo.ResumeLayout(false);
            this.pnlVersionInfo.PerformLayout();
            this.pnlTotalProgress.ResumeLayout(false);
            this.pnlTotalProgress.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
