/*
 * Builds the diagnostics part of the main form. It downloads a per-unit GUI description from the
 * central unit, inverts its bytes, parses the XML, and fills the shared dTabel with devices,
 * interfaces and active bus flags. It then creates the control tree of nested split containers,
 * three content panels that share one area, and a column of menu buttons. InitDiagnostics fixes
 * the call order. ReadXML must run before DrawSearchInterfacesPanel, which reads dTabel.mBussen.
 * DrawMainLayout must run before the other Draw methods, because they add controls to
 * spcDiagnosticsV and reuse the margin panels it creates.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using be.cyladex.dalitable.dalitable;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.diagnostics;
using be.cyladex.nbtbase.usercontrols;

#pragma warning disable CS0618 // Type or member is obsolete

namespace be.cyladex.belvevik.forms {
    public partial class FormMain : Form {
        /// <summary>
        /// Sets up the diagnostics view in a fixed order: load data, build the layout, add the
        /// search and monitor panels, then add the menu buttons. ReadXML can fail and hide the
        /// technical GUI, but it returns normally, so the drawing steps below run in every case.
        /// </summary>
        private void InitDiagnostics() {
            using (var g = CreateGraphics()) {
                var dpiX = g.DpiX;
                var dpiY = g.DpiY;
            }
            // A fresh table is made before ReadXML so each load starts empty. ReadXML adds to this
            // object and sets the field back to null if parsing throws.
            dTabel = new Tabel();
            ReadXML();
            this.DrawMainLayout();
            this.DrawSearchInterfacesPanel();
            this.DrawMonitorPanel();
            this.DrawMenuButtons();
            mPort.FunctionLog(255, 255);
            // This runs after DrawMenuButtons, because btnRelais only exists once that method has
            // created it.
            btnRelais.Checked = true;
            SetItems(1);
        }

        /// <summary>
        /// Fetches "relais.gui" from the central unit into mDirName, restores its bytes, and loads
        /// the result as XML into dTabel. It reads the bus flags from HUIS, then the ITEM and
        /// INTERFACE children of every PAGE. Errors are handled at three levels. A download failure
        /// hides the technical GUI and returns. A malformed single ITEM or INTERFACE is skipped.
        /// Any other exception nulls dTabel, and the method then shows a message and hides the GUI.
        /// </summary>
        private void ReadXML()
        {
            MemoryStream memoryStream = null;
            try
            {
                byte[] src;
                int size;
                XmlTextReader reader;
                XmlDocument doc;
                XmlNodeList nodelist;
                XmlNamedNodeMap atts;
                try
                {
                    // Any local copy from an earlier session is deleted first. If the download
                    // then fails, ReadAllBytes cannot pick up a stale file; it throws into the
                    // catch below instead.
                    if (File.Exists(mDirName + "\\relais.gui"))
                    {
                        File.Delete(mDirName + "\\relais.gui");
                    }

                    // The connection is looked up by the central unit number in mCentrale.mNr. The
                    // remote path is fixed, and the target is the same local path that is read
                    // back on the next line.
                    mConnector.GetConnectionForKey(mCentrale.mNr)
                        .GetFile("/cyladex/httpdir/gui_files/relais.gui", mDirName + "\\relais.gui");
                    src = File.ReadAllBytes(mDirName + "\\relais.gui");
                }
                catch (Exception ex)
                {
                    TTMessageBox.Show(
                        "No Diagnostics information on central unit, please transmit the .nbt file to the central unit");
                    // Outside the ClsGlb.AT_CYLADEX case, the user sees only the generic message
                    // above and no exception detail.
                    if (ClsGlb.AT_CYLADEX)
                    {
                        MessageBox.Show(ex.Message + "\n\r" + ex.StackTrace);
                    }
                    // This returns before dTabel is touched, so dTabel stays as the empty table
                    // made in InitDiagnostics, not null, and the later null check does not fire.
                    SetTechGuiInvisible();
                    return;
                }

                memoryStream = new MemoryStream();
                size = src.Length;
                // Every byte except the last three is inverted with XOR 0xFF. The last three bytes
                // are left as they are and are not copied to the stream on the next line. For
                // example, a 10-byte file gives 7 inverted bytes to the parser. A file shorter
                // than three bytes gives a negative count to Write, which throws into the outer
                // catch.
                for (var i = 0; i < size - 3; i++)
                {
                    src[i] ^= 0xFF;
                }
                memoryStream.Write(src, 0, size - 3);
                // The stream position is reset to 0 after writing; otherwise the reader would
                // start at the end and find no content.
                memoryStream.Position = 0;

                reader = new XmlTextReader(memoryStream);
                // Setting XmlResolver to null on both the reader and the document stops external
                // entities and DTDs from being fetched while the document loads.
                reader.XmlResolver = null;
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(reader);

                nodelist = doc.GetElementsByTagName("HUIS");
                // Only the first HUIS element is used. If there is none, Item(0) returns null and
                // the Attributes access throws into the outer catch, which nulls dTabel.
                atts = nodelist.Item(0).Attributes;
                for (var i = 0; i < 4; i++)
                {
                    // Attributes bus1 to bus4 map to mBussen[0] to mBussen[3]. A missing attribute
                    // or a non-boolean value throws to the outer catch, so the whole load fails
                    // and not just this flag.
                    dTabel.mBussen[i] = bool.Parse(atts.GetNamedItem("bus" + (i + 1)).Value);
                }

                nodelist = doc.GetElementsByTagName("PAGE");
                for (int j = 0; j < nodelist.Count; j++)
                {
                    // leest alle PAGES

                    atts = nodelist[j].Attributes;
                    // The page name chooses how that page's ITEMs are read in the switch below.
                    // Pages with other names still have their INTERFACE children read.
                    string page = atts.GetNamedItem("naam").Value;
                    //.......... predefined functions
                    XmlNodeList nodelistPAGE = ((XmlElement)nodelist[j])
                        .GetElementsByTagName("ITEM");
                    // GetElementsByTagName searches all descendants of the PAGE, so ITEM elements
                    // nested deeper than direct children are included.
                    for (int m = 0; m < nodelistPAGE.Count; m++)
                    {
                        // leest alle ITEMS

                        XmlNamedNodeMap atr = nodelistPAGE[m].Attributes;
                        // Each ITEM has its own try block. A missing attribute makes GetNamedItem
                        // return null, and the .Value access then throws. That exception drops
                        // only this item; loading continues with the next one.
                        try
                        {
                            // The six device-style page names share one path, where the device
                            // class is chosen by fnc. The "sensors" page always builds analog
                            // inputs, configured by opt.
                            switch (page)
                            {
                                case "relais":
                                case "dimmers":
                                case "inputs":
                                case "motors":
                                case "audio zones":
                                case "functions":
                                    TTDiagDevice dev = null;
                                    // All five attributes are required. The cen value must fit in
                                    // a byte (0 to 255) and ld must fit in a short; otherwise
                                    // Parse throws and the item is skipped.
                                    byte cen = byte.Parse(atr.GetNamedItem("cen").Value);
                                    int fnc = int.Parse(atr.GetNamedItem("fnc").Value);
                                    int opt = int.Parse(atr.GetNamedItem("opt").Value);
                                    short ld = short.Parse(atr.GetNamedItem("ld").Value);
                                    string name = atr.GetNamedItem("name").Value;
                                    // The numeric fnc codes pick the device class. Any code
                                    // without a case here, for example 1, becomes a generic
                                    // TTOnOffDevice that keeps fnc.
                                    switch (fnc)
                                    {
                                        case 2:
                                            dev = new TTDimmer(name, cen, ld, this.device_Click);
                                            XmlNodeList dimmerNodes = ((XmlElement)nodelistPAGE[m])
                                                .GetElementsByTagName("DIMMER");
                                            // A dimmer's DALI settings are read from its first
                                            // DIMMER descendant. Dimmers without one keep whatever
                                            // DaliDimmer default TTDimmer has.
                                            if (dimmerNodes.Count > 0)
                                            {
                                                ((TTDimmer)dev).DaliDimmer =
                                                    new DaliTable(0, 0).ReadNbtDimmer(dimmerNodes[0]).Value;
                                            }
                                            break;
                                        case 31:
                                            // Audio zones have eight source slots, read from src1
                                            // to src8. The try and catch per slot lets missing
                                            // sources leave a null entry without dropping the
                                            // zone.
                                            string[] srcs = new string[8];
                                            for (int tsds = 1; tsds <= 8; tsds++)
                                            {
                                                try
                                                {
                                                    string source = atr.GetNamedItem("src" + tsds).Value;
                                                    srcs[tsds - 1] = source;
                                                }
                                                catch (Exception e)
                                                {
                                                    // A missing srcN attribute makes GetNamedItem return
                                                    // null, so .Value throws and the slot is set to null
                                                    // here. For example, if only src1 and src2 exist,
                                                    // slots 2 to 7 are null.
                                                    srcs[tsds - 1] = null;
                                                }
                                            }

                                            dev = new TTAudioZone(name, cen, ld, srcs, this.device_Click);
                                            break;
                                        case 52:
                                            dev = new TTDigInput(name, cen, ld, this.device_Click);
                                            break;
                                        case 6:
                                            dev = new TTMotor(name, cen, ld, opt, this.device_Click);
                                            break;
                                        case 20:
                                            dev = new TTAnaInput(name, cen, ld, opt, this.device_Click);
                                            break;
                                        case 19:
                                            dev = new TTCeilingFan(name, cen, ld, this.device_Click);
                                            break;
                                        case 23:
                                            dev = new TTCalculation(name, cen, ld, this.device_Click);
                                            break;
                                        default:
                                            dev = new TTOnOffDevice(name, cen, fnc, ld, this.device_Click);
                                            break;
                                    }

                                    // Only one device is built per ITEM. Pages whose name does not
                                    // match any case add nothing, because the switch has no
                                    // default.
                                    dTabel.AddDevice(dev);
                                    break;

                                // cen, fnc, opt, ld and name reuse the variables declared in the
                                // case block above; C# switch sections share one scope. They are
                                // assigned again here for this path.
                                case "sensors":
                                    TTAnaInput anaInput;
                                    cen = byte.Parse(atr.GetNamedItem("cen").Value);
                                    fnc = int.Parse(atr.GetNamedItem("fnc").Value);
                                    opt = int.Parse(atr.GetNamedItem("opt").Value);
                                    ld = short.Parse(atr.GetNamedItem("ld").Value);
                                    name = atr.GetNamedItem("name").Value;
                                    anaInput = null;
                                    // opt 7 and 102 use the range constructor. It needs min, max,
                                    // sign, dec and unit, and any of these missing drops the item.
                                    if (opt == 7 || opt == 102)
                                    {
                                        float min = float.Parse(atr.GetNamedItem("min").Value);
                                        float max = float.Parse(atr.GetNamedItem("max").Value);
                                        int sign = int.Parse(atr.GetNamedItem("sign").Value);
                                        int dec = int.Parse(atr.GetNamedItem("dec").Value);
                                        string unit = atr.GetNamedItem("unit").Value;
                                        anaInput = new TTAnaInput(name, cen, ld, opt, sign, dec, min, max, unit,
                                            this.device_Click);
                                    }
                                    else if (opt == 9 || opt == 8)
                                    {
                                        // opt 8 and 9 use the constructor that takes pulsperunit,
                                        // unit, rtunit, dec, showRealTime, rtunitsperunit and
                                        // timebase. All seven attributes are required.
                                        int pulsperunit = int.Parse(atr.GetNamedItem("pulsperunit").Value);
                                        string unit = atr.GetNamedItem("unit").Value;
                                        string rtunit = atr.GetNamedItem("rtunit").Value;
                                        int dec = int.Parse(atr.GetNamedItem("dec").Value);
                                        bool showRealTime = bool.Parse(atr.GetNamedItem("showRealTime").Value);
                                        int rtunitsperunit = int.Parse(atr.GetNamedItem("rtunitsperunit").Value);
                                        int timebase = int.Parse(atr.GetNamedItem("timebase").Value);
                                        anaInput = new TTAnaInput(name, cen, ld, opt, pulsperunit, unit, rtunit, dec,
                                            showRealTime, rtunitsperunit, timebase, this.device_Click);
                                    }
                                    else
                                    {
                                        // Every other opt value uses the plain constructor, with
                                        // no extra attributes.
                                        anaInput = new TTAnaInput(name, cen, ld, opt, this.device_Click);
                                    }

                                    dTabel.AddDevice(anaInput);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    //.......... interfaces
                    XmlNodeList nodelistINTERF = ((XmlElement)nodelist[j])
                        .GetElementsByTagName("INTERFACE");
                    // INTERFACE elements are read for every PAGE whatever its name. Like ITEMs,
                    // each one is parsed in its own try block and skipped on any error.
                    for (int m = 0; m < nodelistINTERF.Count; m++)
                    {
                        // Lees alle INTERFACES
                        XmlNamedNodeMap atr = nodelistINTERF[m].Attributes;
                        try
                        {
                            TTInterface interf;
                            // These are parsed as int with no range limit, unlike the byte cen
                            // used for ITEMs.
                            int cen = int.Parse(atr.GetNamedItem("centrale").Value);
                            int bus = int.Parse(atr.GetNamedItem("bus").Value);
                            int adres = int.Parse(atr.GetNamedItem("adres").Value);
                            int tds = int.Parse(atr.GetNamedItem("tds").Value);
                            int index = int.Parse(atr.GetNamedItem("index").Value);
                            string name = atr.GetNamedItem("name").Value;
                            interf = new TTInterface(cen, bus, adres, tds, index, name);
                            dTabel.AddInterface(interf);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }

                // The reader is closed here only on success. The memory stream is closed
                // separately below, so it is also released after the outer catch has run.
                reader.Close();
            }
            catch (Exception e)
            {
                // Setting the field to null is the failure signal for the check below. It also
                // makes DrawSearchInterfacesPanel skip the bus flags and show the "no autobus"
                // option.
                dTabel = null;
            }

            if (memoryStream != null)
            {
                memoryStream.Close();
            }

            // This branch is reached only through the outer catch. The early return after a
            // download failure has already shown its own message.
            if (dTabel == null)
            {
                MessageBox.Show(RsmText.GetString("msbText27"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                this.SetTechGuiInvisible();
                return;
            }
        }
        /// <summary>
        /// Clears the diagnostics host and builds the frame. It contains a horizontal split with
        /// its top pane collapsed, and inside that a vertical split with a fixed 140-pixel menu
        /// column on the left. Panel2 of the vertical split holds pnlItems here; the search and
        /// monitor panels are added to the same Panel2 later. It also creates the three 10-pixel
        /// margin panels, which DrawSearchInterfacesPanel then adds.
        /// </summary>
        private void DrawMainLayout() {
            // The host is cleared first, so each call replaces the layout from a previous call.
            // Otherwise it would stack a second split container in the panel.
            pnlDiagnostics.Controls.Clear();
            spcDiagnosticsH = new SplitContainer();
            spcDiagnosticsH.Orientation = Orientation.Horizontal;
            // With Panel1 collapsed, the horizontal split shows only Panel2, so the vertical split
            // fills the whole host.
            spcDiagnosticsH.Panel1Collapsed = true;
            spcDiagnosticsH.Dock = DockStyle.Fill;
            pnlDiagnostics.Controls.Add(spcDiagnosticsH);

            spcDiagnosticsV = new SplitContainer();
            spcDiagnosticsV.Visible = false;
            spcDiagnosticsV.Orientation = Orientation.Vertical;
            spcDiagnosticsV.Dock = DockStyle.Fill;
            spcDiagnosticsH.Panel2.Controls.Add(spcDiagnosticsV);

            // The menu column is at least 140 pixels wide and stays that width when the form is
            // resized, because Panel1 is fixed and the splitter cannot be moved. The button column
            // uses this width: buttons start at x=10 and are 130 pixels wide.
            spcDiagnosticsV.Panel1MinSize = 140;
            spcDiagnosticsV.Panel2MinSize = 1;
            spcDiagnosticsV.FixedPanel = FixedPanel.Panel1;
            spcDiagnosticsV.IsSplitterFixed = true;
            spcDiagnosticsV.Panel1.VerticalScroll.Enabled = true;
            spcDiagnosticsV.Panel1.HorizontalScroll.Enabled = false;
            spcDiagnosticsV.Panel1.AutoScroll = true;
            spcDiagnosticsV.Panel2.AutoScroll = false;
            spcDiagnosticsV.Visible = true;
            spcDiagnosticsV.Panel2.BackColor = SystemColors.ControlDark;
            spcDiagnosticsV.Panel1.BackColor = SystemColors.Control;

            // These margin panels are only created here. They are placed inside pnlInterfaces by
            // DrawSearchInterfacesPanel, so that method must run after this one.
            pnlLeft = new Panel();
            pnlLeft.BackColor = SystemColors.Control;
            pnlLeft.Dock = DockStyle.Left;
            pnlLeft.MinimumSize = new Size(10, 10);
            pnlLeft.Width = 10;
            pnlRight = new Panel();
            pnlRight.Dock = DockStyle.Right;
            pnlRight.BackColor = SystemColors.Control;
            pnlRight.MinimumSize = new Size(10, 10);
            pnlRight.Width = 10;
            pnlTopTop = new Panel();
            pnlTopTop.Dock = DockStyle.Top;
            pnlTopTop.BackColor = SystemColors.Control;
            pnlTopTop.MinimumSize = new Size(10, 10);
            pnlTopTop.Height = 10;

            // The splitter distance is set after the minimum sizes and the fixed panel. It matches
            // Panel1MinSize, so the menu column is exactly 140 pixels.
            spcDiagnosticsV.SplitterDistance = 140;
            // pnlItems fills Panel2 and is the content shown by default. The interfaces and log
            // panels are docked to fill the same area but start hidden.
            pnlItems = new ItemPanel();
            pnlItems.Dock = DockStyle.Fill;
            spcDiagnosticsV.Panel2.Controls.Add(pnlItems);
            pnlItems.AutoScroll = true;

            pnlItems.Refresh();
        }

        /// <summary>
        /// Builds the interface search panel, which starts hidden and fills Panel2 of the vertical
        /// split. At the top is a group box with a bus selector, an input/output filter and
        /// start/stop toggle buttons. Below it are a bold status label and a 7-column read-only
        /// grid. The bus selector depends on dTabel.mBussen, so ReadXML must run first.
        /// </summary>
        private void DrawSearchInterfacesPanel() {
            pnlInterfaces = new Panel();
            pnlInterfaces.BackColor = SystemColors.Control;
            pnlInterfaces.Dock = DockStyle.Fill;
            spcDiagnosticsV.Panel2.Controls.Add(pnlInterfaces);
            pnlInterfaces.AutoScroll = true;
            pnlInterfaces.Visible = false;

            grbSearch = new GroupBox();
            grbSearch.Text = RsmText.GetString("Search_criteria");
            grbSearch.Dock = DockStyle.Top;
            grbSearch.BackColor = SystemColors.Control;

            lblBussen = new Label();
            lblBussen.Text = RsmText.GetString("AUTOBUS") + ":";
            lblBussen.Location = new Point(5, 15);
            grbSearch.Controls.Add(lblBussen);

            cmbBussen = new ComboBox();
            cmbBussen.Width = 200;
            cmbBussen.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBussen.Location = new Point(210, 12);
            // In this loop, i counts the active buses and s collects their numbers. For example,
            // with buses 1 and 3 active, i becomes 2 and s ends as the label followed by ": 1, 3,
            // ".
            int i = 0;
            string s = RsmText.GetString("AUTOBUS") + ": ";
            if (dTabel != null) {
                for (int j = 0; j < 4; j++) {
                    if (dTabel.mBussen[j]) {
                        i++;
                        s += (j + 1) + ", ";
                    }
                }
            }

            // With no active bus, or no table, the only entry has id -1. The whole search panel is
            // disabled, so no search can be started.
            if (i == 0) {
                s = RsmText.GetString("NO_AUTOBUS");
                pnlInterfaces.Enabled = false;
                cmbBussen.Items.Add(new CmbObject(-1, s));
            } else {
                // Trim removes the trailing space, and Trim(',') then removes the final comma. For
                // example, "...: 1, 3, " becomes "...: 1, 3".
                s = s.Trim();
                s = s.Trim(new char[] { ',' });
                pnlInterfaces.Enabled = true;
                // The combined "all buses" entry with id 0 is offered only when more than one bus
                // is active. Single-bus entries follow, using id k+1 for bus k+1; with buses 1 and
                // 3 the ids are 0, 1 and 3.
                if (i > 1)
                    cmbBussen.Items.Add(new CmbObject(0, s));
                for (int k = 0; k < 4; k++) {
                    if (dTabel.mBussen[k])
                        cmbBussen.Items.Add(new CmbObject(k + 1, RsmText.GetString("AUTOBUS") + " " + (k + 1)));
                }
            }

            // Index 0 always exists because each branch adds at least one item. It is the combined
            // entry, the single bus, or the -1 placeholder.
            cmbBussen.SelectedIndex = 0;
            grbSearch.Controls.Add(cmbBussen);
            lblInOuts = new Label();
            lblInOuts.Text = RsmText.GetString("In_OUT");
            lblInOuts.Location = new Point(5, 42);
            grbSearch.Controls.Add(lblInOuts);
            cmbInOuts = new ComboBox();
            cmbInOuts.Width = 200;
            cmbInOuts.Location = new Point(210, 39);
            cmbInOuts.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbInOuts.Items.Add(RsmText.GetString("Both"));
            cmbInOuts.Items.Add(RsmText.GetString("Input_Interfaces"));
            cmbInOuts.Items.Add(RsmText.GetString("Output_Interfaces"));
            cmbInOuts.SelectedIndex = 0;
            grbSearch.Controls.Add(cmbInOuts);
            // The start and stop buttons are RadioButtons with a button look, placed in the same
            // group box. Because of this, only one can be checked at a time, and stop starts out
            // checked. Only the start button has a CheckedChanged handler, so it fires both when
            // search is started and when stop is pressed.
            btnSearchInterfaces = new RadioButton();
            btnSearchInterfaces.Checked = false;
            btnSearchInterfaces.Appearance = Appearance.Button;
            btnSearchInterfaces.Text = RsmText.GetString("Search_Interfaces");
            btnSearchInterfaces.Location = new Point(5, 66);
            btnSearchInterfaces.TextAlign = ContentAlignment.MiddleCenter;
            btnSearchInterfaces.Size = new Size(200, 25);
            btnSearchInterfaces.CheckedChanged += new EventHandler(this.btnSearchInterfaces_CheckChanged);
            grbSearch.Controls.Add(btnSearchInterfaces);
            // The current group box height is kept as its minimum height so docking cannot shrink
            // it.
            grbSearch.MinimumSize = new Size(10, grbSearch.Height);

            btnStopSearch = new RadioButton();
            btnStopSearch.Checked = true;
            btnStopSearch.Appearance = Appearance.Button;
            btnStopSearch.Text = RsmText.GetString("Stop_Search");
            btnStopSearch.TextAlign = ContentAlignment.MiddleCenter;
            btnStopSearch.Location = new Point(210, 66);
            btnStopSearch.Size = new Size(200, 25);
            grbSearch.Controls.Add(btnStopSearch);

            // The single-space text gives the label a line of height at creation, and that height
            // is kept as its minimum height.
            lblDiagnostics = new Label();
            lblDiagnostics.Font = new Font(lblDiagnostics.Font, FontStyle.Bold);
            lblDiagnostics.Dock = DockStyle.Top;
            lblDiagnostics.Text = " ";
            lblDiagnostics.MinimumSize = new Size(10, lblDiagnostics.Height);

            pnlCenter = new Panel();
            pnlCenter.Dock = DockStyle.Fill;
            pnlTop = new Panel();
            pnlTop.Dock = DockStyle.Top;
            pnlTop.MinimumSize = new Size(10, 10);
            pnlTop.Height = 10;
            pnlBottom = new Panel();
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.MinimumSize = new Size(10, 10);
            pnlBottom.Height = 10;
            pnlBottom.BackColor = SystemColors.Control;

            // The grid has seven fixed, non-sortable columns: address, name, status, info,
            // version, voltage and details. It is read-only with full-row selection, and its cell
            // clicks go to dtgDiagnostics_CellClick.
            dtgDiagnostics = new DataGridView();
            dtgDiagnostics.Dock = DockStyle.Fill;
            dtgDiagnostics.ColumnCount = 7;
            dtgDiagnostics.ScrollBars = ScrollBars.Vertical;

            DataGridViewColumn column = dtgDiagnostics.Columns[0];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_AUTOBUS_ADDRESS");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column = dtgDiagnostics.Columns[1];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_NAME");
            // The name column is the only Fill column. It takes the width left over after the
            // AllCells columns and the fixed details column.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.FillWeight = 100;
            column = dtgDiagnostics.Columns[2];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_STATUS");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column = dtgDiagnostics.Columns[3];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_INFO");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column.FillWeight = 75;
            column = dtgDiagnostics.Columns[4];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_VERSION");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column = dtgDiagnostics.Columns[5];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_AUTOBUS_VOLTAGE");
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column = dtgDiagnostics.Columns[6];
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.HeaderText = RsmText.GetString("DIAGNOSTICS_DETAILS");
            // The details column has a fixed width of 100 pixels with centred content, and it does
            // not resize to its cells.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            column.Width = 100;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dtgDiagnostics.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dtgDiagnostics.ColumnHeadersVisible = true;
            dtgDiagnostics.RowHeadersVisible = false;
            dtgDiagnostics.AllowUserToAddRows = false;
            dtgDiagnostics.AllowUserToDeleteRows = false;
            dtgDiagnostics.AllowUserToResizeColumns = true;
            dtgDiagnostics.AllowUserToResizeRows = false;
            dtgDiagnostics.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dtgDiagnostics.MultiSelect = false;
            dtgDiagnostics.Name = "dtgDiagnostics";
            dtgDiagnostics.ReadOnly = true;
            dtgDiagnostics.CellClick += new DataGridViewCellEventHandler(this.dtgDiagnostics_CellClick);
            dtgDiagnostics.RowTemplate.Height = 16;
            dtgDiagnostics.RowTemplate.ReadOnly = true;
            dtgDiagnostics.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Docked controls are laid out from the last one added to the first. Here pnlBottom
            // takes the bottom edge, pnlTop the top, the label sits under pnlTop, and the grid
            // fills the rest. Changing the order of these Add calls changes the layout.
            pnlCenter.Controls.Add(dtgDiagnostics);
            pnlCenter.Controls.Add(lblDiagnostics);
            pnlCenter.Controls.Add(pnlTop);
            pnlCenter.Controls.Add(pnlBottom);
            // The same reverse order applies here. pnlTopTop takes the top, then pnlRight and
            // pnlLeft take the sides, grbSearch docks below pnlTopTop between the side margins,
            // and pnlCenter fills the remaining space.
            pnlInterfaces.Controls.Add(pnlCenter);
            pnlInterfaces.Controls.Add(grbSearch);
            pnlInterfaces.Controls.Add(pnlLeft);
            pnlInterfaces.Controls.Add(pnlRight);
            pnlInterfaces.Controls.Add(pnlTopTop);
        }

        /// <summary>
        /// Adds nine toggle-style buttons to the fixed menu column, 30 pixels apart from y=10 to
        /// y=250. Because they share one container, checking one button clears the others. The
        /// first seven react to Click. Interfaces and Monitor use CheckedChanged, so their handlers
        /// also run when another button takes over the checked state.
        /// </summary>
        private void DrawMenuButtons() {
            this.btnRelais = new TTRadioButton();
            this.btnRelais.Text = RsmText.GetString("Relays");
            this.btnRelais.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnRelais.Bounds = new System.Drawing.Rectangle(10, 10, 130, 25);
            this.btnRelais.Click += new System.EventHandler(this.btnRelais_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnRelais);
            this.btnDimmer = new TTRadioButton();
            this.btnDimmer.Text = RsmText.GetString("Dimmers");
            this.btnDimmer.Bounds = new System.Drawing.Rectangle(10, 40, 130, 25);
            this.btnDimmer.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnDimmer.Click += new System.EventHandler(this.btnDimmer_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnDimmer);
            this.btnMotor = new TTRadioButton();
            this.btnMotor.Text = RsmText.GetString("Motors");
            this.btnMotor.Bounds = new System.Drawing.Rectangle(10, 70, 130, 25);
            this.btnMotor.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnMotor.Click += new System.EventHandler(this.btnMotor_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnMotor);
            this.btnDigInp = new TTRadioButton();
            this.btnDigInp.Text = RsmText.GetString("Digital_Inputs");
            this.btnDigInp.Bounds = new System.Drawing.Rectangle(10, 100, 130, 25);
            this.btnDigInp.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnDigInp.Click += new System.EventHandler(this.btnDigInp_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnDigInp);
            this.btnAnaInp = new TTRadioButton();
            this.btnAnaInp.Text = RsmText.GetString("Analog_Inputs");
            this.btnAnaInp.Bounds = new System.Drawing.Rectangle(10, 130, 130, 25);
            this.btnAnaInp.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnAnaInp.Click += new System.EventHandler(this.btnAnaInp_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnAnaInp);
            this.btnAudioZones = new TTRadioButton();
            this.btnAudioZones.Text = RsmText.GetString("LIST_AUDIO");
            this.btnAudioZones.Bounds = new System.Drawing.Rectangle(10, 160, 130, 25);
            this.btnAudioZones.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnAudioZones.Click += new System.EventHandler(this.btnAudioZones_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnAudioZones);
            this.btnOther = new TTRadioButton();
            this.btnOther.Text = RsmText.GetString("OtherFunction");
            this.btnOther.Bounds = new System.Drawing.Rectangle(10, 190, 130, 25);
            this.btnOther.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnOther);
            this.btnInterfaces = new TTRadioButton();
            this.btnInterfaces.Text = RsmText.GetString("Interfaces");
            this.btnInterfaces.Bounds = new System.Drawing.Rectangle(10, 220, 130, 25);
            this.btnInterfaces.Appearance = System.Windows.Forms.Appearance.Button;
            // CheckedChanged fires on both checking and unchecking, so btnInterfaces_Click also
            // runs when the user leaves Interfaces for another button.
            this.btnInterfaces.CheckedChanged += new System.EventHandler(this.btnInterfaces_Click);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnInterfaces);
            this.btnMonitor = new TTRadioButton();
            this.btnMonitor.Text = RsmText.GetString("Monitor");
            this.btnMonitor.Bounds = new System.Drawing.Rectangle(10, 250, 130, 25);
            this.btnMonitor.Appearance = System.Windows.Forms.Appearance.Button;
            // As with Interfaces, this handler runs both when Monitor is selected and when it is
            // deselected.
            this.btnMonitor.CheckedChanged += new System.EventHandler(this.btnMonitor_CheckedChanged);
            this.spcDiagnosticsV.Panel1.Controls.Add(this.btnMonitor);
        }

        /// <summary>
        /// Builds the hidden log panel in the shared Panel2 area. It contains a single-column list
        /// box that fills the panel and a strip of buttons at the bottom for clearing the list and
        /// copying it.
        /// </summary>
        private void DrawMonitorPanel() {
            this.pnlLogs = new Panel();
            this.pnlLogs.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLogs.Dock = DockStyle.Fill;
            this.spcDiagnosticsV.Panel2.Controls.Add(this.pnlLogs);
            this.pnlLogs.Visible = false;
            this.lsbLogs = new ListBox();
            this.lsbLogs.Dock = DockStyle.Fill;
            // The list box is added before the button strip, so the strip docks first at the
            // bottom and the list fills the space above it.
            this.pnlLogs.Controls.Add(this.lsbLogs);
            this.lsbLogs.MultiColumn = false;
            this.pnlLogBtns = new Panel();
            this.pnlLogBtns.Dock = DockStyle.Bottom;
            this.pnlLogs.Controls.Add(this.pnlLogBtns);
            this.btnClear = new Button();
            this.btnClear.Text = RsmText.GetString("Clear_window");
            this.btnClear.Bounds = new Rectangle(10, 5, 200, 25);
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.pnlLogBtns.Controls.Add(this.btnClear);
            this.btnCopy = new Button();
            this.btnCopy.Text = RsmText.GetString("Copy_to_clipboard");
            this.btnCopy.Bounds = new Rectangle(220, 5, 200, 25);
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            this.pnlLogBtns.Controls.Add(this.btnCopy);
            // The strip height is set after both buttons are added, so PreferredSize includes them
            // (y=5, height 25). The extra 5 pixels give a margin below them.
            this.pnlLogBtns.Height = this.pnlLogBtns.PreferredSize.Height + 5;
        }

        /// <summary>
        /// These handlers pass to SetLog the same numeric codes that ReadXML uses as fnc values
        /// when building devices: 2 dimmer, 6 motor, 52 digital input, 20 analog input and 31 audio
        /// zone. Relays pass 1, which falls in the generic on/off default case.
        /// </summary>
        private void btnRelais_Click(object sender, EventArgs e)
        {
            SetLog(1);
        }

        private void btnDimmer_Click(object sender, EventArgs e)
        {
            SetLog(2);
        }

        /// <summary>
        /// Motors use code 6, the same value that makes ReadXML build a TTMotor.
        /// </summary>
        private void btnMotor_Click(object sender, EventArgs e)
        {
            SetLog(6);
        }

        private void btnDigInp_Click(object sender, System.EventArgs e)
        {
            SetLog(52);
        }

        private void btnAnaInp_Click(object sender, EventArgs e)
        {
            SetLog(20);
        }

        private void btnAudioZones_Click(object sender, System.EventArgs e)
        {
            SetLog(31);
        }
    }
}
