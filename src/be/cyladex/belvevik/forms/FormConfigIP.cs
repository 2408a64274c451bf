/*
 * Shows and edits the IP settings of a central unit, writes the chosen settings to files in
 * FormMain.mDirName and then hands them to the parent ConnectionDisplay. The constructor lists the
 * PC's network adapters in two lists keyed by adapter position. It then loads the central's
 * current address, mask, gateway and name server, from the udp files when opened from a search and
 * from the per-index ipsetup and resolv files otherwise. On Load, getSubnet tests the central's
 * address against each adapter's subnet and records the matching adapter in CorrectNic, which
 * ShowPropose uses to build a suggested static configuration; ShowCurrent only displays what was
 * read. OK validates the entries, writes newipsetup.cf and newdnssetup.conf, and calls
 * WriteIpConfig, closing with OK only when that call returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
    public class FormConfigIP : Form
    {
        /// <summary>
        /// Owner that supplies the central's address, the USB DHCP address and WriteIpConfig.
        /// </summary>
        private ConnectionDisplay mConDisplay;
        /// <summary>
        /// Proposed values, filled only by ShowPropose from the matched adapter.
        /// </summary>
        private string pIpadres, pGateway, pSubnetMask;
        /// <summary>
        /// Current values of the central as read from the setup files; each stays null when its
        /// file or line could not be read, and ShowCurrent copies them to the boxes as they are.
        /// </summary>
        private string cIpadres, cGateway, cSubnetMask, DnsString;
        /// <summary>
        /// True when the first setup line holds DHCP; chooses the dynamic or static text and radio
        /// in ShowCurrent and ShowPropose.
        /// </summary>
        private bool mDHCP;
        /// <summary>
        /// Appended to the ipsetup and resolv file names, so each index reads its own pair of
        /// files, and passed on to WriteIpConfig.
        /// </summary>
        private int mIndex;
        /// <summary>
        /// Chooses the udp files in the constructor and the subnet check and proposal path in
        /// FormConfigIP_Load.
        /// </summary>
        private bool mFromSearch;

        /// <summary>
        /// Both lists are keyed by the adapter's position in GetAllNetworkInterfaces, so one key
        /// links an adapter's address to its gateway; an adapter can have an address entry but no
        /// gateway entry.
        /// </summary>
        private SortedList<int, UnicastIPAddressInformation> pcIpInfo = new SortedList<int, UnicastIPAddressInformation>();
        private SortedList<int, GatewayIPAddressInformation> pcGwInfo = new SortedList<int, GatewayIPAddressInformation>();
        /// <summary>
        /// Key of the adapter whose subnet holds the central's address, or -1 while none has
        /// matched; only getSubnet sets it, and it is never reset to -1.
        /// </summary>
        private int CorrectNic = -1;

        public FormConfigIP(ConnectionDisplay parent, bool fromSearch, int index)
        {
            InitializeComponent();

            // Adapters are read before any file, since getSubnet and ShowPropose rely on these
            // lists.
            GetPcInfo();
            mIndex = index;
            mFromSearch = fromSearch;
            mConDisplay = parent;
            if (fromSearch)
            {
                StreamReader fSr = null;
                try
                {
                    // Cleared before any file is read, so it stays cleared even when the reads
                    // below fail.
                    mConDisplay.mConnection.mCentral.mUSBCom = false;
                    fSr = new StreamReader(FormMain.mDirName + "\\udpsetup.cf");
                    string line = fSr.ReadLine();
                    // Only an empty first line falls back to ReadIpSetup; a missing file throws,
                    // and the current values stay unset.
                    if (line == null || line.Equals(""))
                    {
                        ReadIpSetup();
                    }
                    else
                    {
                        // Lines have the form key=value and the part after the first '=' is kept;
                        // a line without '=' throws, and the catch below swallows it.
                        line = line.Split('=')[1];
                        if (line == "DHCP")
                        {
                            // For DHCP the address comes from the central object, not from the
                            // file, and mask and gateway stay unset.
                            cIpadres = mConDisplay.mConnection.mCentral.mIpAdres;
                            mDHCP = true;
                        }
                        else
                        {
                            cIpadres = line;
                            mDHCP = false;
                            cSubnetMask = fSr.ReadLine().Split('=')[1];
                            // The third line is skipped; in the layout btnOK_Click writes, that
                            // place holds BROADCAST.
                            fSr.ReadLine();
                            cGateway = fSr.ReadLine().Split('=')[1];
                        }
                    }
                    fSr.Close();
                }
                catch (Exception)
                {
                    if (fSr != null)
                        fSr.Close();
                }

                #region Get Dns from Resolv file
                try
                {
                    fSr = new StreamReader(FormMain.mDirName + "\\udpresolv.conf");
                    string line = fSr.ReadLine();
                    // An empty first line calls ReadIpSetup here as well, which also overwrites
                    // the address, mask and gateway read above.
                    if (line == null || line.Equals(""))
                    {
                        ReadIpSetup();
                    }
                    else
                    {
                        while (true)
                        {
                            if (line.StartsWith("nameserver"))
                            {
                                DnsString = line.Split(' ')[1];
                                break;
                            }
                            if (fSr.EndOfStream)
                                break;
                            line = fSr.ReadLine();
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (fSr != null)
                        fSr.Close();
                }
                #endregion
            }
            else
            {
                ReadIpSetup();
            }
        }

        /// <summary>
        /// Reads the current settings from ipsetup{mIndex}.cf and the name server from
        /// resolv{mIndex}.conf, with the same key=value layout and skipped third line as the
        /// constructor. Any error ends the read silently, e.g. a missing file or an empty file
        /// where ReadLine returns null, and values assigned before it stay as they are. The resolv
        /// file is opened only after the setup file was read without error.
        /// </summary>
        private void ReadIpSetup()
        {
            StreamReader fSr = null;
            try
            {
                fSr = new StreamReader(FormMain.mDirName + "\\ipsetup" + mIndex + ".cf");
                string line = fSr.ReadLine().Split('=')[1];
                if (line == "DHCP")
                {
                    cIpadres = mConDisplay.mConnection.mCentral.mIpAdres;
                    mDHCP = true;
                }
                else
                {
                    cIpadres = line;
                    mDHCP = false;
                    cSubnetMask = fSr.ReadLine().Split('=')[1];
                    fSr.ReadLine();
                    cGateway = fSr.ReadLine().Split('=')[1];
                }
                fSr.Close();

                #region getdns
                //read dns
                fSr = new StreamReader(FormMain.mDirName + "\\resolv" + mIndex + ".conf");
                while (!fSr.EndOfStream)
                {
                    line = fSr.ReadLine();
                    if (line.StartsWith("nameserver"))
                    {
                        DnsString = line.Split(' ')[1];
                        break;
                    }
                }
                fSr.Close();
                #endregion
            }
            catch (Exception)
            {

            }
            finally
            {
                if (fSr != null)
                    fSr.Close();
            }
        }

        /// <summary>
        /// Takes from each NIC the first IPv4 unicast address and the first IPv4
        /// gateway. A NIC without one gets no entry under its key.
        /// </summary>
        private void GetPcInfo()
        {
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
            int i = 0;
            // i counts every adapter, including those without IPv4 entries, so the keys of either
            // list can have gaps.
            foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties ipProps = netInterface.GetIPProperties();

                #region Get Ip Info

                foreach (UnicastIPAddressInformation unicastIP in ipProps.UnicastAddresses.Where(x=>x.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    pcIpInfo.Add(i, unicastIP);
                    break;
                }
                #endregion

                #region Get Gateway Info
                foreach (GatewayIPAddressInformation gatewayIPAdredd in ipProps.GatewayAddresses.Where(x=>x.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    pcGwInfo.Add(i, gatewayIPAdredd);
                    break;
                }
                #endregion
                i++;
            }
            
        }

        private void DoPropose()
        {
            try
            {
                string ipRange = mConDisplay.mConnection.mUSB_DHCP_ADR;
                ipRange = ipRange.Substring(0, ipRange.LastIndexOf('.'));

                if (cIpadres.StartsWith(ipRange))
                {
                    MessageBox.Show("The current IP address of the central unit is in the range "+ ipRange +".X, this range can not be used by the central unit");
                    ShowCurrent();
                    return;
                }

                if (cIpadres.StartsWith("192.168.20"))
                {
                    MessageBox.Show("The current IP address of the central unit is in the range 192.168.20.X, this range can not be used by the central unit");
                    ShowCurrent();
                    return;
                }

            }
            catch (Exception) { }

            if (pcGwInfo != null && CorrectNic != -1)
            {
                ShowPropose();
                return;
            }
            ShowCurrent();
        }

        private Boolean getSubnet()
        {
            try
            {
                byte[] ipAdr = IPAddress.Parse(cIpadres).GetAddressBytes();
                foreach (UnicastIPAddressInformation uIP in pcIpInfo.Values)
                { 
                    byte[] nicIP = uIP.Address.GetAddressBytes();
                    byte[] Mask = uIP.IPv4Mask.GetAddressBytes();
                    bool isInRange = true;
                    // An IPv6 cIpadres has 16 bytes and indexes past the 4-byte adapter arrays,
                    // and the catch turns that into false.
                    for (int i = 0; i < ipAdr.Length; i++)
                    {
                        if ((nicIP[i] & Mask[i]) != (ipAdr[i] & Mask[i]))
                        {
                            isInRange = false;
                            break;
                        }
                    }
                    if (isInRange)
                    {
                        // The loop runs over Values, so the matched value is mapped back to its
                        // adapter key.
                        CorrectNic = pcIpInfo.Keys[pcIpInfo.IndexOfValue(uIP)];
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps the current settings when the central already shares a subnet with an adapter;
        /// otherwise DoPropose decides what to show.
        /// </summary>
        private void CheckCurrent()
        {
            if (getSubnet())
            {
                ShowCurrent();
                return;
            }
            DoPropose();
        }

        private void ShowPropose()
        {
            rdbStaticIP.Checked = true;
            try
            {
                pGateway = pcGwInfo[CorrectNic].Address.ToString();
                String[] ipBytes = pcIpInfo[CorrectNic].Address.ToString().Split('.');
                pIpadres = ipBytes[0] + "." + ipBytes[1] + "." + ipBytes[2] + ".201";
                pSubnetMask = pcIpInfo[CorrectNic].IPv4Mask.ToString();
                txbIpAdres.Text = pIpadres;
                txbSubnetMask.Text = pSubnetMask;
                txbGateway.Text = pGateway;
                if (getSubnet() && !string.IsNullOrEmpty(DnsString))
                {
                    txbNameServer.Text = DnsString;
                }
                else
                {
                    txbNameServer.Text = pGateway;
                }
            }
            catch (Exception) { }

            if (mDHCP)
            {
                txbDescription.Text = "The current IP address of the MICROS+ is automaticly assigned to: " + mConDisplay.mConnection.mCentral.mIpAdres + ". Please check the proposed configuration below (ask your network administrator if any doubt), click 'SAVE' to apply the new settings.";
                return;
            }
            else
            {
                txbDescription.Text = "The current IP configuration of the MICROS+ is: " + cIpadres + ". Please check the proposed configuration below (ask your network administrator if any doubt), click 'SAVE' to apply the new settings.";
            }

        }

        /// <summary>
        /// In DHCP mode only the radio and the text change and the static boxes keep what they
        /// hold; in static mode the boxes show the current fields, which can be null when reading
        /// failed.
        /// </summary>
        private void ShowCurrent()
        {
            if (mDHCP)
            {
                rdbDynamicIP.Checked = true;
                txbDescription.Text = "The current IP configuration of the MICROS+ is automaticly assigned, you can changed it below to a static one (ask your network administrator if any doubt), click 'SAVE' to apply the new settings.";
            }
            else
            {
                txbDescription.Text = "The current IP configuration is static\r\nYou can change it below and click 'SAVE' to apply the new settings.";
                rdbStaticIP.Checked = true;
                txbIpAdres.Text = cIpadres;
                txbSubnetMask.Text = cSubnetMask;
                txbGateway.Text = cGateway;
                txbNameServer.Text = DnsString;
            }
        }

        /// <summary>
        /// Writes the chosen settings and passes them to WriteIpConfig; when that call returns
        /// false the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            btnOK.Focus();
            Cursor = Cursors.WaitCursor;
            // Lets the wait cursor appear before the file writes and the WriteIpConfig call.
            Application.DoEvents();
            StreamWriter fSw = null;
            try
            {
                // The file is created or truncated here, so an entry rejected below leaves it
                // empty.
                fSw = new StreamWriter(FormMain.mDirName + "\\newipsetup.cf");
                bool ok, sDHCP;
                if (rdbDynamicIP.Checked)
                {
                    fSw.Write("IPADDR=DHCP");
                    fSw.Write('\n');
                }
                else
                {
                    try
                    {

                        // Only checks that each box parses; the results are discarded.
                        IPAddress.Parse(txbIpAdres.Text.Trim());
                        IPAddress.Parse(txbGateway.Text.Trim());
                        IPAddress.Parse(txbSubnetMask.Text.Trim());
                        IPAddress.Parse(txbNameServer.Text.Trim());
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Please enter valid Addresses for IP address, subnetmask,default gateway and Name server");
                        if (fSw != null)
                            fSw.Close();
                        return;
                    }

                    string subIP = mConDisplay.mConnection.mUSB_DHCP_ADR;
                    try
                    { 
                        subIP = subIP.Substring(0, subIP.LastIndexOf('.') + 1);
                    }
                    catch (Exception)
                    {

                    }

                    if (txbIpAdres.Text.Trim().StartsWith(subIP) && subIP != "")
                    {
                        MessageBox.Show("The IP range " + subIP + ".X can not be used by the central unit");
                        if (fSw != null)
                            fSw.Close();
                        return;
                    }

                    IPAddress IpAdr = IPAddress.Parse(txbIpAdres.Text.Trim());

                    IPAddress smAdr = IPAddress.Parse(txbSubnetMask.Text.Trim()); ;

                    fSw.Write("IPADDR=" + txbIpAdres.Text.Trim());
                    fSw.Write('\n');
                    fSw.Write("NETMASK=" + txbSubnetMask.Text.Trim());
                    fSw.Write('\n');

                    IPAddress y = new IPAddress((~smAdr.Address & 0xFFFFFFFF) | IpAdr.Address);
                    fSw.Write("BROADCAST=" + y.ToString());
                    fSw.Write('\n');
                    fSw.Write("GATEWAY=" + txbGateway.Text.Trim());
                    fSw.Write('\n');

                    // The name server goes to its own file as a single nameserver line, written
                    // only for static settings.
                    StreamWriter conW = new StreamWriter(FormMain.mDirName + "\\newdnssetup.conf");
                    conW.Write("nameserver " + txbNameServer.Text.Trim());
                    conW.Write('\n');
                    conW.Flush();
                    conW.Close();
                }
                // Ends the setup file with an extra newline in both modes.
                fSw.Write('\n');
                fSw.Flush();
                fSw.Close();
                ok = false;
                // Computed from cIpadres, the central's address before the change, not from the
                // entered address.
                sDHCP = getSubnet();
                if (rdbDynamicIP.Checked)
                {
                    // Dynamic mode passes an empty address.
                    ok = mConDisplay.WriteIpConfig("", sDHCP, mIndex);
                }
                else
                {
                    ok = mConDisplay.WriteIpConfig(txbIpAdres.Text.Trim(), sDHCP, mIndex);
                }
                if (ok)
                {
                    DialogResult = DialogResult.OK;
                    Cursor = Cursors.Default;
                    Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Can't Save configuration, Please restart BELVEVIK");
                if (fSw != null)
                    fSw.Close();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Also runs when rdbStaticIP is chosen, because that unchecks rdbDynamicIP; the static
        /// group can be edited only while dynamic is off.
        /// </summary>
        private void rdbDynamicIP_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbDynamicIP.Checked)
            {
                grbStaticSettings.Enabled = false;
            }
            else
            {
                grbStaticSettings.Enabled = true;
            }
        }

        /// <summary>
        /// From a search, the subnet check runs first and sets CorrectNic, which DoPropose needs to
        /// show a proposal. DHCP settings then go to DoPropose, and static ones to CheckCurrent
        /// with DoPropose as fallback if it throws. Otherwise the saved settings are shown as read.
        /// </summary>
        private void FormConfigIP_Load(object sender, EventArgs e)
        {
            if (mFromSearch)
            {
                if (!getSubnet())
                {
                    MessageBox.Show(ActiveForm,"You can not connect to a central unit in a different IP subnet.\n Please configure using USB", "CYLADEX"+mConDisplay.mConnection.mParent.FrmMain.RsmPro.GetString("Domotic_System"));
                    Close();
                    Dispose();
                }
                if (mDHCP)
                {
                    DoPropose();
                }
                else
                {
                    try 
                    { 
                        CheckCurrent();
                    }
                    catch
                    {
                        DoPropose();
                    }
                }
            }
            else
            {
                ShowCurrent();
            }
        }

        /// <summary>
        /// Gateway and the DNS should be the same in general
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txbGateway_Leave(object sender, EventArgs e)
        {
            if (txbGateway.Text.Trim().Equals(""))
            {
                return;
            }
            // Copies the gateway only into an empty name server box and only when it parses as an
            // address, so an existing entry is never overwritten.
            if (txbNameServer.Text.Trim().Equals(""))
            {
                try
                {
                    IPAddress.Parse(txbGateway.Text.Trim());
                    txbNameServer.Text = txbGateway.Text.Trim();
                }
                catch(Exception){}
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigIP));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rdbDynamicIP = new System.Windows.Forms.RadioButton();
            this.rdbStaticIP = new System.Windows.Forms.RadioButton();
            this.grbStaticSettings = new System.Windows.Forms.GroupBox();
            this.txbNameServer = new System.Windows.Forms.TextBox();
            this.lblNameServer = new System.Windows.Forms.Label();
            this.txbGateway = new System.Windows.Forms.TextBox();
            this.lblGateWay = new System.Windows.Forms.Label();
            this.txbSubnetMask = new System.Windows.Forms.TextBox();
            this.lblSubnetMask = new System.Windows.Forms.Label();
            this.txbIpAdres = new System.Windows.Forms.TextBox();
            this.lblIpAdres = new System.Windows.Forms.Label();
            this.txbDescription = new System.Windows.Forms.TextBox();
            this.grbStaticSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rdbDynamicIP
            // 
            resources.ApplyResources(this.rdbDynamicIP, "rdbDynamicIP");
            this.rdbDynamicIP.Name = "rdbDynamicIP";
            this.rdbDynamicIP.TabStop = true;
            this.rdbDynamicIP.UseVisualStyleBackColor = true;
            this.rdbDynamicIP.CheckedChanged += new System.EventHandler(this.rdbDynamicIP_CheckedChanged);
            // 
            // rdbStaticIP
            // 
            resources.ApplyResources(this.rdbStaticIP, "rdbStaticIP");
            this.rdbStaticIP.Name = "rdbStaticIP";
            this.rdbStaticIP.TabStop = true;
            this.rdbStaticIP.UseVisualStyleBackColor = true;
            // 
            // grbStaticSettings
            // 
            this.grbStaticSettings.Controls.Add(this.txbNameServer);
            this.grbStaticSettings.Controls.Add(this.lblNameServer);
            this.grbStaticSettings.Controls.Add(this.txbGateway);
            this.grbStaticSettings.Controls.Add(this.lblGateWay);
            this.grbStaticSettings.Controls.Add(this.txbSubnetMask);
            this.grbStaticSettings.Controls.Add(this.lblSubnetMask);
            this.grbStaticSettings.Controls.Add(this.txbIpAdres);
            this.grbStaticSettings.Controls.Add(this.lblIpAdres);
            resources.ApplyResources(this.grbStaticSettings, "grbStaticSettings");
            this.grbStaticSettings.Name = "grbStaticSettings";
            this.grbStaticSettings.TabStop = false;
            // 
            // txbNameServer
            // 
            resources.ApplyResources(this.txbNameServer, "txbNameServer");
            this.txbNameServer.Name = "txbNameServer";
            // 
            // lblNameServer
            // 
            resources.ApplyResources(this.lblNameServer, "lblNameServer");
            this.lblNameServer.Name = "lblNameServer";
            // 
            // txbGateway
            // 
            resources.ApplyResources(this.txbGateway, "txbGateway");
            this.txbGateway.Name = "txbGateway";
            this.txbGateway.Leave += new System.EventHandler(this.txbGateway_Leave);
            // 
            // lblGateWay
            // 
            resources.ApplyResources(this.lblGateWay, "lblGateWay");
            this.lblGateWay.Name = "lblGateWay";
            // 
            // txbSubnetMask
            // 
            resources.ApplyResources(this.txbSubnetMask, "txbSubnetMask");
            this.txbSubnetMask.Name = "txbSubnetMask";
            // 
            // lblSubnetMask
            // 
            resources.ApplyResources(this.lblSubnetMask, "lblSubnetMask");
            this.lblSubnetMask.Name = "lblSubnetMask";
            // 
            // txbIpAdres
            // 
            resources.ApplyResources(this.txbIpAdres, "txbIpAdres");
            this.txbIpAdres.Name = "txbIpAdres";
            // 
            // lblIpAdres
            // 
            resources.ApplyResources(this.lblIpAdres, "lblIpAdres");
            this.lblIpAdres.Name = "lblIpAdres";
            // 
            // txbDescription
            // 
            this.txbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txbDescription, "txbDescription");
            this.txbDescription.Name = "txbDescription";
            this.txbDescription.ReadOnly = true;
            // 
            // FormConfigIP
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txbDescription);
            this.Controls.Add(this.rdbStaticIP);
            this.Controls.Add(this.rdbDynamicIP);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbStaticSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigIP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormConfigIP_Load);
            this.grbStaticSettings.ResumeLayout(false);
            this.grbStaticSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button btnOK;
        private Button btnCancel;
        private RadioButton rdbDynamicIP;
        private RadioButton rdbStaticIP;
        private GroupBox grbStaticSettings;
        private Label lblSubnetMask;
        private TextBox txbIpAdres;
        private Label lblIpAdres;
        private TextBox txbGateway;
        private Label lblGateWay;
        private TextBox txbSubnetMask;
        private TextBox txbDescription;
        private TextBox txbNameServer;
        private Label lblNameServer;
        private IContainer components;
    }
}
