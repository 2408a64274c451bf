/*
 * Hosts log views in one window: live views keyed by central unit in mViews, and views of central
 * logs, zip logs or directories in mFiles. Showing the window syncs mViews with the connector's
 * links, starting a live download for each running link and stopping it for others. Every change
 * rebuilds pnlLayoutRoot from scratch as tabs or as a horizontal or vertical tile, picked by the
 * View menu. Closing only hides the window and tells FormMain, unless CloseWindow set mStop first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Log_DataNet2;
using Log_DataNet2.Control;
using be.cyladex.nbtfile.doip;
using be.cyladex.communication.socket;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.connections;

namespace be.cyladex.belvevik.forms
{
    public class FormMonitor : Form
    {
        private delegate void UpdateTileDelegate(FlowDirection fl);
        private delegate void OpenConnectionDelegate(CentralUnit c, Tds_Port tds_port);
        private delegate void CloseConnectionDelegate(CentralUnit c);

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem liveToolStripMenuItem;
        private ToolStripMenuItem centralToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openFileziplogToolStripMenuItem;
        private ToolStripMenuItem openDirectoryToolStripMenuItem;
        private ToolStripMenuItem tsmView;
        private ToolStripMenuItem tsmTabPages;
        private ToolStripMenuItem tsmTileHorizontal;
        private ToolStripMenuItem tsmTileVertical;
        private Panel pnlLayoutRoot;

        /// <summary>
        /// Set only by CloseWindow; while false, OnClosing turns a close into a hide.
        /// </summary>
        public  bool mStop;
        private List<MonitorMessage> mMessages = new List<MonitorMessage>();
        private FormMain mFrmMain;

        /// <summary>
        /// Live views, one per central unit; the tile and tab layouts show them in the list's key
        /// order, before the entries of mFiles.
        /// </summary>
        private SortedList<CentralUnit, LogWorker> mViews = new SortedList<CentralUnit, LogWorker>();
        private List<LogWorker> mFiles = new List<LogWorker>();

        private bool mShow = false;

        public FormMonitor(FormMain frmMain)
        {
            InitializeComponent();
            mFrmMain = frmMain;
        }

        public void ShowForm()
        {
            this.Show();
        }

        internal void CloseWindow()
        {
            mStop = true;
            this.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The window is kept alive and only hidden so its views keep running; e.Cancel stops
            // the close.
            if (!mStop)
            {
                this.Hide();
                mFrmMain.MonitorClosed();
                mShow = false;
                e.Cancel = true;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Each time the window appears the live views are resynced, since links may have
            // started or stopped while it was hidden.
            if (this.Visible)
            {
                UpdateConnections();
                UpdateViews();
                this.BringToFront();
            }
        }

        /// <summary>
        /// The live views follow the links to the central units: one for each running link.
        /// </summary>
        private void UpdateConnections()
        {
            foreach (CentraleConnection cc in mFrmMain.mConnector.GetConnections())
            {
                // Running links without a view get one; any other status drops the view, and
                // CloseConnection does nothing when none exists.
                if (cc.ConnectionStatus == ConnectionStatus.RUNNING)
                {
                    if (!mViews.ContainsKey(cc.mCentral))
                    {
                        OpenConnection(cc.mCentral, cc.TdsPort);
                    }
                }
                else
                {
                    CloseConnection(cc.mCentral);
                }
            }
        }

        public void OpenConnection(CentralUnit centralUnit, Tds_Port tds_Port)
        {
            // A view already open for this unit has its live download stopped before it is
            // replaced, so the unit never has two downloads.
            if (mViews.ContainsKey(centralUnit))
            {
                mViews[centralUnit].StopDownloadLive();
                mViews.Remove(centralUnit);
            }
            
            LogWorker mLogWorker = new LogWorker(centralUnit, tds_Port);
            mLogWorker.DoipTable = DoipTableManager.Instance.DoipTable;
            mLogWorker.StartDownLoadLive();
            (mLogWorker.View as LogWorkerView).ShowHeader(false);
            mViews.Add(centralUnit, mLogWorker);
            // May be called before the window has a handle; the layout is then built on the next
            // visible change.
            if(IsHandleCreated)
                UpdateViews();
        }

        public void CloseConnection(CentralUnit centralUnit)
        {
            if (mViews.ContainsKey(centralUnit))
            {
                mViews[centralUnit].StopDownloadLive();
                mViews.Remove(centralUnit);
                if(IsHandleCreated)
                    UpdateViews();
            }
        }

        public void UpdateViews()
        {
            // Checked states are tested in this order; clicking the checked item unchecks it
            // through CheckOnClick, and with nothing checked the panel keeps its old content.
            if (tsmTileHorizontal.Checked)
            {
                UpdateTileView(FlowDirection.LeftToRight);
                return;
            }

            if (tsmTileVertical.Checked)
            {
                UpdateTileView(FlowDirection.TopDown);
                return;
            }

            if (tsmTabPages.Checked)
            {
                UpdateTabView();
            }
        }

        private void UpdateTabView()
        {
            // A new TabControl is built on every call; each existing view control is moved into a
            // fresh page, and the page title stands in for its hidden header.
            pnlLayoutRoot.Controls.Clear();

            TabControl tControl = new TabControl();
            tControl.Dock = DockStyle.Fill;

            foreach (KeyValuePair<CentralUnit, LogWorker> view in mViews)
            {
                TabPage tPage = new TabPage((view.Value.View as LogWorkerView).Header);
                tPage.Controls.Add(view.Value.View as LogWorkerView);
                (view.Value.View as LogWorkerView).ShowHeader(false);
                (view.Value.View as LogWorkerView).AutoSize = false;
                (view.Value.View as LogWorkerView).MinimumSize = new System.Drawing.Size(300, 300);
                tControl.TabPages.Add(tPage);
            }
            foreach (LogWorker lw in mFiles)
            {
                TabPage tPage = new TabPage((lw.View as LogWorkerView).Header);
                tPage.Controls.Add(lw.View as LogWorkerView);
                (lw.View as LogWorkerView).ShowHeader(false);
                (lw.View as LogWorkerView).AutoSize = false;
                (lw.View as LogWorkerView).MinimumSize = new System.Drawing.Size(300, 300);
                tControl.TabPages.Add(tPage);
            }
 
           pnlLayoutRoot.Controls.Add(tControl);
        }

        private void UpdateTileView(FlowDirection flowDirection)
        {
            pnlLayoutRoot.Controls.Clear();

            TableLayoutPanel mTablePanel = new TableLayoutPanel();
            mTablePanel.Dock = DockStyle.Fill;
            mTablePanel.AutoSize = false;
            mTablePanel.AutoScroll = true;
            if (flowDirection == FlowDirection.TopDown)
            {
                mTablePanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            }
            else
            {
                mTablePanel.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            }

            // One index walks live views then files: with 2 live views and 1 file, i = 0 and 1
            // read mViews.Values and i = 2 reads mFiles[0].
            for (int i = 0; i < mViews.Count + mFiles.Count; i++)
            {
                LogWorkerView lw;
                if (i < mViews.Count)
                {
                    lw = mViews.Values[i].View as LogWorkerView;
                }
                else
                {
                    lw = mFiles[i - mViews.Count].View as LogWorkerView;
                }
                if (flowDirection == FlowDirection.TopDown)
                {
                    // Counts are set to the full total on each pass; with 4 views each row style
                    // asks for 100 / 4 = 25.
                    mTablePanel.ColumnCount = 1;
                    mTablePanel.RowCount = mViews.Count + mFiles.Count;
                    mTablePanel.SetRow(lw, i);
                    ///Important!!
                    /// The row styles must be specified in amounts of 100%
                    mTablePanel.RowStyles.Add(new RowStyle(SizeType.AutoSize, 100f / mTablePanel.RowCount));
                }
                else
                {
                    mTablePanel.ColumnCount = mViews.Count + mFiles.Count;
                    mTablePanel.RowCount = 1;
                    mTablePanel.SetColumn(lw, i);
                    ///Important!!
                    /// The column styles must be specified in amounts of 100%
                    mTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 100f / mTablePanel.ColumnCount));
                }

                mTablePanel.Controls.Add(lw);
                lw.ShowHeader(true);
                lw.AutoSize = true;
                lw.MinimumSize = new System.Drawing.Size(300, 300);
            }
            // The last style is switched from AutoSize to Percent so the final view takes the
            // space left over; with no views there is no style to change.
            if (mViews.Count + mFiles.Count > 0)
            {
                if (flowDirection == FlowDirection.TopDown)
                {
                    mTablePanel.RowStyles[mTablePanel.RowStyles.Count - 1].SizeType = SizeType.Percent;
                    mTablePanel.RowStyles[mTablePanel.RowStyles.Count - 1].Height = 100f / mTablePanel.RowCount;
                }
                else
                {
                    mTablePanel.ColumnStyles[mTablePanel.ColumnStyles.Count - 1].SizeType = SizeType.Percent;
                    mTablePanel.ColumnStyles[mTablePanel.ColumnStyles.Count - 1].Width = 100f / mTablePanel.RowCount;
                }
            }
           
                pnlLayoutRoot.Controls.Add(mTablePanel);
        }

        private void tsmTabPages_Click(object sender, EventArgs e)
        {
            // With the menu's CheckOnClick, the three layout items act as one radio group: the
            // clicked item toggles itself and its handler clears the other two.
            tsmTileHorizontal.Checked = false;
            tsmTileVertical.Checked = false;
            UpdateViews();
        }

        private void tsmTileHorizontal_Click(object sender, EventArgs e)
        {
            tsmTileVertical.Checked = false;
            tsmTabPages.Checked = false;
            UpdateViews();
        }

        private void tsmTileVertical_Click(object sender, EventArgs e)
        {
            tsmTileHorizontal.Checked = false;
            tsmTabPages.Checked = false;
            UpdateViews();
        }

        private void centralToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens one log view per central unit in the DoipTable; each joins mFiles and
            // subscribes to its close event so it can later be dropped.
            foreach (CentralUnit central in DoipTableManager.Instance.DoipTable.centrales.Values)
            {
                LogWorker lw = new LogWorker();
                lw.DoipTable = DoipTableManager.Instance.DoipTable;
                lw.StartDownloadCentralLogs(central);
                (lw.View as LogWorkerView).ShowHeader(false);
                (lw.View as LogWorkerView).LogWorkerViewCloseEvent += new LogWorkerViewCloseDelegate(FormMonitor_LogWorkerViewCloseEvent);
                mFiles.Add(lw);
            }
            UpdateViews();
        }

        private void FormMonitor_LogWorkerViewCloseEvent(LogWorker lw, bool mustClose)
        {
            foreach (LogWorker x in mFiles)
            {
                // Removed only when mustClose is true, and break leaves the loop before the
                // altered list is enumerated again; the layout is redrawn either way.
                if (x == lw && mustClose)
                {
                    mFiles.Remove(x);
                    break;
                }
            }
            UpdateViews();
        }

        private void openFileziplogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogWorker lw = new LogWorker();
            lw.DoipTable = DoipTableManager.Instance.DoipTable;
            lw.StartDownloadFiles();
            (lw.View as LogWorkerView).ShowHeader(false);
            (lw.View as LogWorkerView).LogWorkerViewCloseEvent += new LogWorkerViewCloseDelegate(FormMonitor_LogWorkerViewCloseEvent);
            mFiles.Add(lw);
            UpdateViews();
        }

        private void openDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogWorker lw = new LogWorker();
            lw.DoipTable = DoipTableManager.Instance.DoipTable;
            lw.StartDownloadDirectory();
            (lw.View as LogWorkerView).ShowHeader(false);
            (lw.View as LogWorkerView).LogWorkerViewCloseEvent += new LogWorkerViewCloseDelegate(FormMonitor_LogWorkerViewCloseEvent);
            mFiles.Add(lw);
            UpdateViews();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMonitor));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centralToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileziplogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTabPages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTileVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlLayoutRoot = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.tsmView});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.liveToolStripMenuItem,
            this.centralToolStripMenuItem,
            this.fileToolStripMenuItem});
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
            // 
            // liveToolStripMenuItem
            // 
            this.liveToolStripMenuItem.Checked = true;
            this.liveToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.liveToolStripMenuItem.Name = "liveToolStripMenuItem";
            resources.ApplyResources(this.liveToolStripMenuItem, "liveToolStripMenuItem");
            // 
            // centralToolStripMenuItem
            // 
            this.centralToolStripMenuItem.Name = "centralToolStripMenuItem";
            resources.ApplyResources(this.centralToolStripMenuItem, "centralToolStripMenuItem");
            this.centralToolStripMenuItem.Click += new System.EventHandler(this.centralToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileziplogToolStripMenuItem,
            this.openDirectoryToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openFileziplogToolStripMenuItem
            // 
            this.openFileziplogToolStripMenuItem.Name = "openFileziplogToolStripMenuItem";
            resources.ApplyResources(this.openFileziplogToolStripMenuItem, "openFileziplogToolStripMenuItem");
            this.openFileziplogToolStripMenuItem.Click += new System.EventHandler(this.openFileziplogToolStripMenuItem_Click);
            // 
            // openDirectoryToolStripMenuItem
            // 
            this.openDirectoryToolStripMenuItem.Name = "openDirectoryToolStripMenuItem";
            resources.ApplyResources(this.openDirectoryToolStripMenuItem, "openDirectoryToolStripMenuItem");
            this.openDirectoryToolStripMenuItem.Click += new System.EventHandler(this.openDirectoryToolStripMenuItem_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTabPages,
            this.tsmTileHorizontal,
            this.tsmTileVertical});
            this.tsmView.Name = "tsmView";
            resources.ApplyResources(this.tsmView, "tsmView");
            // 
            // tsmTabPages
            // 
            this.tsmTabPages.Checked = true;
            this.tsmTabPages.CheckOnClick = true;
            this.tsmTabPages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmTabPages.Name = "tsmTabPages";
            resources.ApplyResources(this.tsmTabPages, "tsmTabPages");
            this.tsmTabPages.Click += new System.EventHandler(this.tsmTabPages_Click);
            // 
            // tsmTileHorizontal
            // 
            this.tsmTileHorizontal.CheckOnClick = true;
            this.tsmTileHorizontal.Name = "tsmTileHorizontal";
            resources.ApplyResources(this.tsmTileHorizontal, "tsmTileHorizontal");
            this.tsmTileHorizontal.Click += new System.EventHandler(this.tsmTileHorizontal_Click);
            // 
            // tsmTileVertical
            // 
            this.tsmTileVertical.CheckOnClick = true;
            this.tsmTileVertical.Name = "tsmTileVertical";
            resources.ApplyResources(this.tsmTileVertical, "tsmTileVertical");
            this.tsmTileVertical.Click += new System.EventHandler(this.tsmTileVertical_Click);
            // 
            // pnlLayoutRoot
            // 
            resources.ApplyResources(this.pnlLayoutRoot, "pnlLayoutRoot");
            this.pnlLayoutRoot.Name = "pnlLayoutRoot";
            // 
            // FormMonitor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlLayoutRoot);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMonitor";
            this.ShowIcon = false;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
