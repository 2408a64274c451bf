/*
 * A WinForms control that shows one central unit's connection: a name and status line, IP and port
 * fields, and either a checked list of what to transmit or, when receiving, buttons for logs, SD
 * check, SD format and reboot. The constructor fills the fields from the CentraleConnection and
 * picks the transmit or receive layout, and UpdateClbTables builds the list. Methods that may be
 * called off the UI thread re-queue themselves with BeginInvoke. Every check change made in code
 * is wrapped in mCodeEvent so clbTables_ItemCheck lets it through. IP and port edits pause the
 * connection and are written back to the central when the field loses focus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.connections;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms
{
    public class ConnectionDisplay : UserControl, IComparable
    {
        /// <summary>
        /// Its mCentral fields, such as mIpAdres, mPortNr and mUSBCom, are read and written
        /// directly by this control.
        /// </summary>
        public CentraleConnection mConnection;
        public FormCom mParent;

        /// <summary>
        /// Holds the interface entries added by the last UpdateClbTables, in list order. It is
        /// cleared with the list, so GetServus always reflects the current list.
        /// </summary>
        private List<ListBoxObject> mScreens = new List<ListBoxObject>();
        private ResourceManager SshRes;

        /// <summary>
        /// Stays null until UpdateClbTables adds an upgrade or downgrade entry, which is why
        /// SetUpgradeChecked returns early on null.
        /// </summary>
        private ListBoxObject mUpgrade;
        private ListBoxObject mTables;
        private IContainer components;
        private Label lblName;
        private Panel pnlName;
        private Label lblState;
        private CheckedListBox clbTables;
        private Panel pnlTop;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label lblIpAdres;
        private TextBox txbIpAdres;
        private Label lblPortNr;
        private TextBox txbIpPortNr;
        private Panel pnlListBox;
        private Panel pnlListBoxLeft;
        private Panel panel1;
        private Button btnConfigure;
        private Button btnSearch;
        private Panel pnlState;
        private Panel pnlReceive;
        private Button btnCheckSD;
        private Button btnGetLogs;
        private Button btnFormatSD;
        private Button btnReboot;
        /// <summary>
        /// Starts true so ItemCheck events raised while the constructor builds and fills the list
        /// are ignored. The constructor clears it when it ends.
        /// </summary>
        private bool mCodeEvent = true;

        public ConnectionDisplay()
        {
            this.InitializeComponent();
        }

        public ConnectionDisplay(CentraleConnection c, FormCom parent, bool USB, bool transmit)
        {
            // Localized strings for list entries and message boxes come from the assembly that
            // holds BelvevikNames.
            this.SshRes = new ResourceManager("be.cyladex.resources.Resources.SshComForm",
                typeof(BelvevikNames).Assembly);
            this.InitializeComponent();
            this.mConnection = c;
            this.mParent = parent;
            // The label reads as the unit name looked up by number, then the central's own name,
            // then a colon.
            this.lblName.Text = CentralUnit.GetCentralUnitName((int) this.mConnection.mCentral.mNr) + " " +
                                this.mConnection.mCentral.mName + ": ";
            this.lblState.Text = this.mConnection.getStatusText();
            this.txbIpAdres.Text = this.mConnection.mCentral.mIpAdres;
            this.txbIpPortNr.Text = this.mConnection.mCentral.mPortNr.ToString();
            if (USB)
            {
                this.lblIpAdres.Visible = false;
                this.lblPortNr.Visible = false;
                this.txbIpAdres.Visible = false;
                this.txbIpPortNr.Visible = false;
            }
            this.SetTransmit(transmit);
            // From here on, any check change not wrapped by this flag is treated as a user click.
            this.mCodeEvent = false;
        }

        /// <summary>
        /// Transmit hides the receive buttons and fills the list; receive hides the list. It only
        /// ever sets Visible to false, so a part hidden by an earlier call stays hidden.
        /// </summary>
        public void SetTransmit(bool transmit)
        {
            if (transmit)
            {
                this.pnlReceive.Visible = false;
                this.UpdateClbTables();
            }
            else
                this.clbTables.Visible = false;
        }

        internal void SetUpgradeChecked(bool p)
        {
            // Off the UI thread the call is queued and returns at once, so the check is applied
            // later, not before the caller continues.
            if (this.InvokeRequired)
            {
                var b = new CheckedEventHandler(this.SetUpgradeChecked);
                this.BeginInvoke(b, new object[] {p});
            }
            else
            {
                if (this.mUpgrade == null)
                    return;
                // The flag keeps clbTables_ItemCheck from treating this change as user input and
                // reverting it on a non-checkable entry.
                this.mCodeEvent = true;
                this.clbTables.SetItemChecked(this.clbTables.Items.IndexOf(this.mUpgrade), p);
                this.mCodeEvent = false;
            }
        }

        internal bool getNbt()
        {
            return this.clbTables.CheckedItems.Contains(this.mTables);
        }

        internal void setNbt(bool p)
        {
            if (this.InvokeRequired)
            {
                var b = new CheckedEventHandler(this.setNbt);
                this.BeginInvoke(b, new object[] {p});
            }
            else
            {
                this.mCodeEvent = true;
                this.clbTables.SetItemChecked(this.clbTables.Items.IndexOf(this.mTables), p);
                this.mCodeEvent = false;
            }
        }

        /// <summary>
        /// Maps each interface entry's mIndex, its DOIP table key, to 2 if checked and 0 if not.
        /// For example, entries with keys 5 and 9 with only 9 checked give {5: 0, 9: 2}. The keys
        /// come from a SortedList, so Add never sees a duplicate.
        /// </summary>
        internal SortedList<int, int> GetServus()
        {
            var servussen = new SortedList<int, int>();
            foreach (ListBoxObject o in this.mScreens)
            {
                if (this.clbTables.CheckedItems.Contains(o))
                    servussen.Add(o.mIndex, 2);
                else
                    servussen.Add(o.mIndex, 0);
            }
            return servussen;
        }

        internal void SetServus(int servus, bool p)
        {
            // The parent and list box are checked as well; if any of them needs an invoke, the
            // call is rerouted through this control's BeginInvoke.
            if (this.InvokeRequired || this.mParent.InvokeRequired || this.clbTables.InvokeRequired)
            {
                var b = new CheckedEventHandler1(this.SetServus);
                this.BeginInvoke(b, new object[] {servus, p});
            }
            else
            {
                try
                {
                    // Checks or unchecks the first entry whose mIndex equals servus and stops
                    // there; if none matches, nothing changes. Any exception is swallowed, so the
                    // caller never sees a failure.
                    for (var i = 0; i < this.clbTables.Items.Count; i++)
                    {
                        if (((ListBoxObject) this.clbTables.Items[i]).mIndex != servus) continue;
                        this.mCodeEvent = true;
                        this.clbTables.SetItemChecked(i, p);
                        this.mCodeEvent = false;
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        internal void SetIpChecked(bool Ipcom)
        {
            // In IP mode the search button follows lblIpAdres.Enabled, so it is only usable while
            // the control is enabled; in USB mode it is always off. The choice is stored on the
            // central as mUSBCom, the inverse of Ipcom.
            this.mConnection.Pause();
            this.lblIpAdres.Visible = Ipcom;
            this.lblPortNr.Visible = Ipcom;
            this.txbIpAdres.Visible = Ipcom;
            this.txbIpPortNr.Visible = Ipcom;
            if (Ipcom)
                this.btnSearch.Enabled = this.lblIpAdres.Enabled;
            else
                this.btnSearch.Enabled = false;
            this.mConnection.mCentral.mUSBCom = !Ipcom;
        }

        internal void SetlblStatusText(string statustext)
        {
            if (this.InvokeRequired)
            {
                var b = new ThreadStringEventHandler(this.SetlblStatusText);
                this.BeginInvoke(b, new object[] {statustext});
            }
            else
            {
                this.lblState.Text = statustext;
                // DoEvents repaints the label right away, even while the UI thread is busy with a
                // longer operation.
                Application.DoEvents();
            }
        }

        internal void SetEnabled(bool all, bool configure)
        {
            this.SetEnabled(this.Controls, all, configure);
        }

        /// <summary>
        /// Walks the controls recursively. Panels and flow panels are recursed into, and
        /// pnlReceive's children follow configure for both flags. Labels stay enabled, the
        /// configure button and list follow configure, search and reboot are off while the parent's
        /// USB radio button is checked, and the rest follow all. SetEnabled(false, false), used
        /// before log and SD actions, disables every button and the list. Types are matched
        /// exactly, so a subclass of Panel is handled as a plain control.
        /// </summary>
        internal void SetEnabled(Control.ControlCollection items, bool all, bool configure)
        {
            foreach (Control c in items)
            {
                if (c.GetType() == typeof(Panel) || c.GetType() == typeof(FlowLayoutPanel))
                {
                    if (c == this.pnlReceive)
                        this.SetEnabled(this.pnlReceive.Controls, configure, configure);
                    else
                        this.SetEnabled(c.Controls, all, configure);
                }
                else if (c.GetType() == typeof(Label))
                    c.Enabled = true;
                else if (c == this.btnConfigure || c == this.clbTables)
                    c.Enabled = configure;
                else if (c == this.btnSearch)
                {
                    if (this.mParent.rdbUSBCom.Checked)
                        c.Enabled = false;
                    else
                        c.Enabled = all;
                }
                else if (c == this.btnReboot)
                {
                    if (this.mParent.rdbUSBCom.Checked)
                        c.Enabled = false;
                    else
                        c.Enabled = all;
                }
                else
                    c.Enabled = all;
            }
        }

        internal void SetMicData(string ipadr, string mac, string srnr)
        {
            // Only a change of IP address sets mDataChanged. MAC and serial number are overwritten
            // without setting it.
            if (!this.mConnection.mCentral.mIpAdres.Equals(ipadr))
                this.mConnection.mDataChanged = true;
            this.mConnection.mCentral.mIpAdres = ipadr;
            this.mConnection.mCentral.mMacAdres = mac;
            this.mConnection.mCentral.mSerialNr = srnr;
        }

        internal string getIpAdres()
        {
            // Resolves the text, an IP literal or a host name, through DNS and returns the first
            // address as text. GetHostAddresses throws on a name that cannot be resolved.
            string dnsAdress = Dns.GetHostAddresses(this.txbIpAdres.Text.Trim())[0].ToString();
            if (dnsAdress == null)
                return "";
            else
                return dnsAdress;

        }

        internal string getPortNr()
        {
            // Returns the raw trimmed text, not a parsed number. It can differ from mPortNr until
            // txbIpPortNr_Leave has run.
            return this.txbIpPortNr.Text.Trim();
        }

        internal bool WriteIpConfig(string newip, bool subnet, int mIndex)
        {
            // The wait cursor is shown before the blocking call, and DoEvents makes it visible.
            // Setting txbIpAdres.Text afterwards raises TextChanged, which pauses the connection
            // again. The method always returns true.
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            this.mConnection.WriteIpConfig(newip, subnet);
            this.txbIpAdres.Text = newip;
            this.Cursor = Cursors.Default;
            Application.DoEvents();
            return true;
        }

        /// <summary>
        /// Rebuilds the list. An upgrade entry is added when mUpdownGrade[0] is set, otherwise a
        /// downgrade entry when [1] is set; neither can be unchecked by the user. The table entry
        /// is always added checked, and it is user-checkable only when mConnection.mUpgrade is
        /// false. Only in that case are interfaces of kind 29, 32 or 33 belonging to this central
        /// added, checked and checkable.
        /// </summary>
        internal void UpdateClbTables()
        {
            if (this.InvokeRequired || this.mParent.InvokeRequired || this.clbTables.InvokeRequired)
            {
                var b = new EmptyEventHandler(this.UpdateClbTables);
                this.BeginInvoke(b);
            }
            else
            {
                // Set for the whole rebuild, because adding checked items raises ItemCheck.
                this.mCodeEvent = true;
                this.clbTables.Items.Clear();
                this.mScreens.Clear();
                if (this.mConnection.mUpdownGrade[0])
                {
                    this.mUpgrade = new ListBoxObject(this.SshRes.GetString("Upgrade"), false);
                    this.clbTables.Items.Add(this.mUpgrade, true);
                }
                else if (this.mConnection.mUpdownGrade[1])
                {
                    this.mUpgrade = new ListBoxObject(this.SshRes.GetString("Downgrade"), false);
                    this.clbTables.Items.Add(this.mUpgrade, true);
                }
                if (this.mConnection.mUpgrade)
                {
                    this.mTables = new ListBoxObject(this.SshRes.GetString("LanraLio"), false);
                    this.clbTables.Items.Add(this.mTables, true);
                }
                else
                {
                    this.mTables = new ListBoxObject(this.SshRes.GetString("LanraLio"), true);
                    this.clbTables.Items.Add(this.mTables, true);
                    SortedList<int, InputInterface> items = DoipTableManager.Instance.DoipTable.iinterfaces;
                    for (int i = 0; i < items.Count; i++)
                    {
                        int ikind = ((be.cyladex.nbtfile.doip.Interface) items.Values[i]).GetKind();
                        if (ikind == 29 || ikind == 32 || ikind == 33)
                        {
                            if (((be.cyladex.nbtfile.doip.Interface) items.Values[i]).Address.CentralUnit == this.mConnection.mCentral.mNr)
                            {
                                // Entry text is "I ", the address, the short kind name from
                                // GlbVar.IntShort indexed by kind, and the object name.
                                var o = new ListBoxObject(items.Keys[i],
                                    "I " + ((be.cyladex.nbtfile.doip.Interface) items.Values[i]).Address + " " +
                                    this.mParent.FrmMain.GlbVar.IntShort[((be.cyladex.nbtfile.doip.Interface) items.Values[i]).GetKind()] +
                                    " " + ((NbtObject) items.Values[i]).Name);
                                this.mScreens.Add(o);
                                this.clbTables.Items.Add(o, true);
                            }
                        }

                    }
                }
                // Grows the list to its preferred height so every entry shows without scrolling.
                // It never shrinks the list, and the panel's minimum height follows it.
                if (this.clbTables.Height < this.clbTables.PreferredSize.Height)
                {
                    this.clbTables.MinimumSize = new Size(this.clbTables.PreferredSize.Width,
                        this.clbTables.PreferredSize.Height);
                    this.clbTables.Height = this.clbTables.PreferredSize.Height;
                }
                this.pnlListBox.MinimumSize = new Size(this.pnlListBox.PreferredSize.Width, this.clbTables.Height);
                this.mCodeEvent = false;
            }
        }

        /// <summary>
        /// Runs both Leave handlers so pending edits reach the central even if focus never left the
        /// boxes.
        /// </summary>
        public void LeaveForm()
        {
            this.txbIpAdres_Leave(null, null);
            this.txbIpPortNr_Leave(null, null);
        }


        private void txbIpPortNr_TextChanged(object sender, EventArgs e)
        {
            this.mConnection.Pause();
        }

        private void txbIpAdres_TextChanged(object sender, EventArgs e)
        {
            this.mConnection.Pause();
        }

        private void txbIpAdres_Leave(object sender, EventArgs e)
        {
            // An empty field gets the stored address back; anything else is stored trimmed,
            // without validation.
            if (this.txbIpAdres.Text.Trim().Equals(""))
            {
                this.txbIpAdres.Text = this.mConnection.mCentral.mIpAdres;
            }
            else
            {
                this.mConnection.mCentral.mIpAdres = this.txbIpAdres.Text.Trim();
            }
        }

        private void txbIpPortNr_Leave(object sender, EventArgs e)
        {
            // Empty text or text that int.Parse rejects, such as "abc" or a value past int range,
            // gets the stored port back. "502" sets mPortNr to 502.
            if (this.txbIpPortNr.Text.Trim().Equals(""))
            {
                this.txbIpPortNr.Text = this.mConnection.mCentral.mPortNr.ToString();
            }
            else
            {
                try
                {
                    this.mConnection.mCentral.mPortNr = int.Parse(this.txbIpPortNr.Text);
                }
                catch (Exception)
                {
                    this.txbIpPortNr.Text = this.mConnection.mCentral.mPortNr.ToString();
                }
            }
        }

        private void clbTables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Code-driven changes pass untouched. For user clicks, the entry is taken from
            // SelectedItem rather than e.Index, and the change is undone if that entry is not
            // checkable.
            if (this.mCodeEvent)
                return;
            if ((!((ListBoxObject) ((CheckedListBox) sender).SelectedItem).mCanCheck))
                e.NewValue = e.CurrentValue;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.btnSearch_Click();
        }

        /// <summary>
        /// After a confirmation, opens FormConfigIP in search mode for this unit. It then reloads
        /// IP and port from the central, which the dialog may have changed; the reload pauses the
        /// connection through TextChanged.
        /// </summary>
        public void btnSearch_Click()
        {
            var f2 = new FormMessageBox(this);
            if (f2.ShowDialog() == DialogResult.OK)
            {
                var frmIpConfig = new FormConfigIP(this, true, this.mConnection.mCentral.mNr);
                frmIpConfig.ShowDialog();
                this.txbIpAdres.Text = this.mConnection.mCentral.mIpAdres;
                this.txbIpPortNr.Text = this.mConnection.mCentral.mPortNr.ToString();
            }
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            this.btnConfigure_Click();
        }

        public void btnConfigure_Click()
        {
                // Same dialog as the search, but opened with false and without a confirmation
                // first.
                var frmIpConfig = new FormConfigIP(this, false, this.mConnection.mCentral.mNr);
                frmIpConfig.ShowDialog();
        }

        private void btnGetLogs_Click(object sender, EventArgs e)
        {
            var sfd = new SaveFileDialog();
            // With a single central, the prefix depends on mType: 3, 6 or any other value. With
            // several centrals, the central's name is used instead. Slashes and colons in the date
            // and time are replaced because they are not allowed in Windows file names. One
            // central of type 6 gives "Log PICOS <date> <time>.zip".
            if (DoipTableManager.Instance.DoipTable.centrales.Count == 1)
            {
                if (this.mConnection.mCentral.mType == 3)
                    sfd.FileName = "Log MICROS " + DateTime.Now.ToShortDateString().Replace('/', '-') + " " +
                                   DateTime.Now.ToShortTimeString().Replace(':', '_') + ".zip";
                else if (this.mConnection.mCentral.mType == 6)
                    sfd.FileName = "Log PICOS " + DateTime.Now.ToShortDateString().Replace('/', '-') + " " +
                                   DateTime.Now.ToShortTimeString().Replace(':', '_') + ".zip";
                else
                    sfd.FileName = "Log NANOS " + DateTime.Now.ToShortDateString().Replace('/', '-') + " " +
                                   DateTime.Now.ToShortTimeString().Replace(':', '_') + ".zip";
            }
            else
                sfd.FileName = "Log " + this.mConnection.mCentral.mName + " " +
                               DateTime.Now.ToShortDateString().Replace('/', '-') + " " +
                               DateTime.Now.ToShortTimeString().Replace(':', '_') + ".zip";
            sfd.Filter = "ZIP " + this.mParent.FrmMain.RsmPro.GetString("files") + "(*.zip)|*.zip";
            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    bool boolResp = false;
                    // Controls are disabled before the connection starts the transfer and receives
                    // this control.
                    this.SetEnabled(false, false);
                    this.mConnection.getLogs(this, sfd.FileName, boolResp);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnCheckSD_Click(object sender, EventArgs e)
        {
            // The resource text holds literal backslash-n sequences, which are turned into real
            // line breaks.
            if (MessageBox.Show(this.SshRes.GetString("MsbText6").Replace("\\n", "\n"),
                    "CYLADEX " + this.mParent.FrmMain.RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) ==
                DialogResult.Yes)
            {
                this.SetEnabled(false, false);
                this.mConnection.CheckSD(this);
            }
        }

        private void btnFormatSD_Click(object sender, EventArgs e)
        {
            this.FormatSD();
        }

        private void btnReboot_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this.SshRes.GetString("MsbText8").Replace("\\n", "\n"),
                    "CYLADEX " + this.mParent.FrmMain.RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) ==
                DialogResult.Yes)
            {
                this.mConnection.Reboot();
            }
        }

        /// <summary>
        /// Needs two confirmations, each defaulting to No (Button2), before controls are disabled
        /// and the connection formats the card.
        /// </summary>
        public void FormatSD()
        {
            if (MessageBox.Show(this.SshRes.GetString("FormatSD1").Replace("\\n", "\n"),
                    "CYLADEX " + this.mParent.FrmMain.RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                if (MessageBox.Show(this.SshRes.GetString("FormatSD2"),
                        "CYLADEX " + this.mParent.FrmMain.RsmPro.GetString("Domotic_System"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) ==
                    DialogResult.Yes)
                {
                    this.SetEnabled(false, false);
                    this.mConnection.FormatSD(this);
                }
            }
        }

        /// <summary>
        /// Orders by central number, ascending. Any object that is not a ConnectionDisplay gets -1,
        /// so this display sorts before it. A null argument throws on GetType.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj.GetType() != typeof(ConnectionDisplay))
                return -1;
            var c = (ConnectionDisplay) obj;
            if (c.mConnection.mCentral.mNr < this.mConnection.mCentral.mNr)
                return 1;
            if (c.mConnection.mCentral.mNr > this.mConnection.mCentral.mNr)
                return -1;
            return 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlTop holds the state, the name and the IP/port flow panel. pnlListBox holds the
        /// receive buttons, the list, the configure/search panel and a fixed 20-pixel left spacer.
        /// Most sizes and positions come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ConnectionDisplay));
            this.lblName = new Label();
            this.pnlName = new Panel();
            this.lblState = new Label();
            this.clbTables = new CheckedListBox();
            this.pnlTop = new Panel();
            this.pnlState = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.lblIpAdres = new Label();
            this.txbIpAdres = new TextBox();
            this.lblPortNr = new Label();
            this.txbIpPortNr = new TextBox();
            this.pnlListBox = new Panel();
            this.pnlReceive = new Panel();
            this.btnReboot = new Button();
            this.btnFormatSD = new Button();
            this.btnCheckSD = new Button();
            this.btnGetLogs = new Button();
            this.panel1 = new Panel();
            this.btnConfigure = new Button();
            this.btnSearch = new Button();
            this.pnlListBoxLeft = new Panel();
            this.pnlName.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlState.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlListBox.SuspendLayout();
            this.pnlReceive.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // pnlName
            // 
            resources.ApplyResources(this.pnlName, "pnlName");
            this.pnlName.Controls.Add(this.lblName);
            this.pnlName.MinimumSize = new Size(375, 20);
            this.pnlName.Name = "pnlName";
            // 
            // lblState
            // 
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            // 
            // clbTables
            // 
            this.clbTables.BackColor = Color.White;
            this.clbTables.BorderStyle = BorderStyle.None;
            this.clbTables.CheckOnClick = true;
            resources.ApplyResources(this.clbTables, "clbTables");
            this.clbTables.FormattingEnabled = true;
            this.clbTables.Name = "clbTables";
            this.clbTables.ItemCheck += new ItemCheckEventHandler(this.clbTables_ItemCheck);
            // 
            // pnlTop
            // 
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Controls.Add(this.pnlState);
            this.pnlTop.Controls.Add(this.pnlName);
            this.pnlTop.Controls.Add(this.flowLayoutPanel1);
            this.pnlTop.MaximumSize = new Size(0, 75);
            this.pnlTop.Name = "pnlTop";
            // 
            // pnlState
            // 
            resources.ApplyResources(this.pnlState, "pnlState");
            this.pnlState.Controls.Add(this.lblState);
            this.pnlState.Name = "pnlState";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.lblIpAdres);
            this.flowLayoutPanel1.Controls.Add(this.txbIpAdres);
            this.flowLayoutPanel1.Controls.Add(this.lblPortNr);
            this.flowLayoutPanel1.Controls.Add(this.txbIpPortNr);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // lblIpAdres
            // 
            resources.ApplyResources(this.lblIpAdres, "lblIpAdres");
            this.lblIpAdres.MinimumSize = new Size(0, 20);
            this.lblIpAdres.Name = "lblIpAdres";
            // 
            // txbIpAdres
            // 
            resources.ApplyResources(this.txbIpAdres, "txbIpAdres");
            this.txbIpAdres.MinimumSize = new Size(4, 20);
            this.txbIpAdres.Name = "txbIpAdres";
            this.txbIpAdres.TextChanged += new EventHandler(this.txbIpAdres_TextChanged);
            this.txbIpAdres.Leave += new EventHandler(this.txbIpAdres_Leave);
           
            // 
            // lblPortNr
            // 
            resources.ApplyResources(this.lblPortNr, "lblPortNr");
            this.lblPortNr.MinimumSize = new Size(0, 20);
            this.lblPortNr.Name = "lblPortNr";
            // 
            // txbIpPortNr
            // 
            resources.ApplyResources(this.txbIpPortNr, "txbIpPortNr");
            this.txbIpPortNr.MinimumSize = new Size(4, 20);
            this.txbIpPortNr.Name = "txbIpPortNr";
            this.txbIpPortNr.TextChanged += new EventHandler(this.txbIpPortNr_TextChanged);
            this.txbIpPortNr.Leave += new EventHandler(this.txbIpPortNr_Leave);
        
            // 
            // pnlListBox
            // 
            resources.ApplyResources(this.pnlListBox, "pnlListBox");
            this.pnlListBox.Controls.Add(this.pnlReceive);
            this.pnlListBox.Controls.Add(this.clbTables);
            this.pnlListBox.Controls.Add(this.panel1);
            this.pnlListBox.Controls.Add(this.pnlListBoxLeft);
            this.pnlListBox.MinimumSize = new Size(0, 80);
            this.pnlListBox.Name = "pnlListBox";
            // 
            // pnlReceive
            // 
            resources.ApplyResources(this.pnlReceive, "pnlReceive");
            this.pnlReceive.Controls.Add(this.btnReboot);
            this.pnlReceive.Controls.Add(this.btnFormatSD);
            this.pnlReceive.Controls.Add(this.btnCheckSD);
            this.pnlReceive.Controls.Add(this.btnGetLogs);
            this.pnlReceive.Name = "pnlReceive";
            // 
            // btnReboot
            // 
            resources.ApplyResources(this.btnReboot, "btnReboot");
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.UseVisualStyleBackColor = true;
            this.btnReboot.Click += new EventHandler(this.btnReboot_Click);
            // 
            // btnFormatSD
            // 
            resources.ApplyResources(this.btnFormatSD, "btnFormatSD");
            this.btnFormatSD.Name = "btnFormatSD";
            this.btnFormatSD.UseVisualStyleBackColor = true;
            this.btnFormatSD.Click += new EventHandler(this.btnFormatSD_Click);
            // 
            // btnCheckSD
            // 
            resources.ApplyResources(this.btnCheckSD, "btnCheckSD");
            this.btnCheckSD.Name = "btnCheckSD";
            this.btnCheckSD.UseVisualStyleBackColor = true;
            this.btnCheckSD.Click += new EventHandler(this.btnCheckSD_Click);
            // 
            // btnGetLogs
            // 
            resources.ApplyResources(this.btnGetLogs, "btnGetLogs");
            this.btnGetLogs.Name = "btnGetLogs";
            this.btnGetLogs.UseVisualStyleBackColor = true;
            this.btnGetLogs.Click += new EventHandler(this.btnGetLogs_Click);
           
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnConfigure);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Name = "panel1";
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new EventHandler(this.btnConfigure_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // pnlListBoxLeft
            // 
            resources.ApplyResources(this.pnlListBoxLeft, "pnlListBoxLeft");
            this.pnlListBoxLeft.MaximumSize = new Size(20, 0);
            this.pnlListBoxLeft.MinimumSize = new Size(20, 0);
            this.pnlListBoxLeft.Name = "pnlListBoxLeft";
            // 
            // ConnectionDisplay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlListBox);
            this.MinimumSize = new Size(500, 130);
            this.Name = "ConnectionDisplay";
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlState.ResumeLayout(false);
            this.pnlState.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlListBox.ResumeLayout(false);
            this.pnlListBox.PerformLayout();
            this.pnlReceive.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// ToString returns mName, so the list box shows that text. The first constructor builds
        /// the fixed entries with a given checkability and mIndex left at 0. The second builds
        /// interface entries keyed by their DOIP index, always checkable.
        /// </summary>
        internal class ListBoxObject
        {
            public string mName;
            public bool mCanCheck;
            public int mIndex;

            public ListBoxObject(string name, bool cancheck)
            {
                this.mName = name;
                this.mCanCheck = cancheck;
            }

            public ListBoxObject(int index, string name)
            {
                this.mIndex = index;
                this.mName = name;
                this.mCanCheck = true;
            }

            public override string ToString()
        {
            return mName;
        }



        }
    }
}
