/*
 * Shows and edits one amplifier device of a serial or IP output: its brand and type, up to eight
 * input selectors, a grid of per-zone checkboxes that turns each input on or off for each zone,
 * and name boxes for the device's zones and internal sources. The constructor picks the device
 * from the output's device list and calls initLayout, which rebuilds the dynamic controls from the
 * amplifier type in SerialLibrary and from the parent form's DoIpTable. The change handlers write
 * straight back into DoIpTable zones and sources, then ask the parent form to refresh. The shared
 * _init flag is raised while code fills controls, so handlers fired by that filling return without
 * writing. Deleting the device removes its zones and sources from the table and from the selected
 * interface before removing the device from the output.
 */
namespace be.cyladex.belvevik.albenor
{
    using be.cyladex.irtable.irtable;
    using be.cyladex.irtable.irtable.serialtype;
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtbase.usercontrols;
    using be.cyladex.nbtfile.doip;
    using be.cyladex.belvevik.forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ucAmpDevice : UserControl
    {
        /// <summary>
        /// Guard shared by every change handler: while true, handlers return at once, so values set
        /// by code during layout or inside another handler are not written back to DoIpTable.
        /// drawMultiZones raises it and leaves it raised; FillCBox and
        /// cmbInput0_SelectedIndexChanged lower it when they finish.
        /// </summary>
        private bool _init;
        /// <summary>
        /// Output whose mDevices list holds the shown device at position mIndex; brand, type, zone
        /// keys and source keys are all read through it.
        /// </summary>
        private SerialOutput aOutput;
        /// <summary>
        /// The eight fixed input selectors, indexed by input slot; each combo's Tag holds its own
        /// slot.
        /// </summary>
        private ComboBox[] cmbs;
        /// <summary>
        /// Caption labels paired with cmbs, using the same slot indexing.
        /// </summary>
        private Label[] inputText;
        private IContainer components;
        /// <summary>
        /// Header labels built by initLayout, one per input of the amplifier type, placed above the
        /// checkbox columns and showing the source chosen for that input. The count checks in
        /// FillCBox cover slots beyond this list.
        /// </summary>
        private List<Label> labelInputs;
        /// <summary>
        /// Checkbox grid indexed [zone][input] in the order drawMultiZones builds it; each box's
        /// Tag carries the same two indices.
        /// </summary>
        private List<List<CheckBox>> m_CBxMultiZones;
        /// <summary>
        /// Owning form, which gives access to DoIpTable, resource texts, the selected interface and
        /// the refresh calls.
        /// </summary>
        private FrmALBENOR parent;
        private System.Windows.Forms.ToolTip ToolTip1;
        /// <summary>
        /// Position of this device in aOutput.mDevices. The constructor sets it to 0 for an RS232
        /// output and to the passed index otherwise.
        /// </summary>
        public int mIndex;
        private System.Windows.Forms.Label lblBrand;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Label lblinputText0;
        private System.Windows.Forms.ComboBox cmbInput0;
        private System.Windows.Forms.Label lblinputText1;
        private System.Windows.Forms.ComboBox cmbInput1;
        private System.Windows.Forms.Label lblinputText2;
        private System.Windows.Forms.ComboBox cmbInput2;
        private System.Windows.Forms.Label lblinputText3;
        private System.Windows.Forms.ComboBox cmbInput3;
        private System.Windows.Forms.Label lblinputText4;
        private System.Windows.Forms.ComboBox cmbInput4;
        private System.Windows.Forms.Label lblinputText5;
        private System.Windows.Forms.ComboBox cmbInput5;
        private System.Windows.Forms.Label lblinputText6;
        private System.Windows.Forms.ComboBox cmbInput6;
        private System.Windows.Forms.Label lblinputText7;
        private System.Windows.Forms.ComboBox cmbInput7;
        private System.Windows.Forms.GroupBox pnlSelectSerialSource;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.FlowLayoutPanel flowPnlMain;
        private System.Windows.Forms.GroupBox grpMultiZone;
        private System.Windows.Forms.FlowLayoutPanel flowPnlCBoxMultiZone;
        private System.Windows.Forms.GroupBox pnlSelectedSourceName;
        private System.Windows.Forms.FlowLayoutPanel flowPnlSources;
        private System.Windows.Forms.FlowLayoutPanel flowPnlInputs;
        private System.Windows.Forms.GroupBox grpDevice;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSearch;

        /// <summary>
        /// Maps the fixed controls into cmbs and inputText and wires the eight selectors to one
        /// shared handler that tells them apart by Tag. It then builds the rest through initLayout.
        /// The search button shows only for a dedicated device on an IP output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ucAmpDevice(SerialOutput output, SortedList<int, TTAudioSource> sources, FrmALBENOR parent, int index, bool isDedicatedDevice = false)
        {
            InitializeComponent();
            this.cmbs = new System.Windows.Forms.ComboBox[8];
            this.inputText = new Label[8];
            this.m_CBxMultiZones = new System.Collections.Generic.List<System.Collections.Generic.List<System.Windows.Forms.CheckBox>>();
            this.labelInputs = new System.Collections.Generic.List<System.Windows.Forms.Label>();


            this.aOutput = output;
            this.ToolTip1 = new System.Windows.Forms.ToolTip();
            this.parent = parent;
            this.SearchButton.Visible = false;
            // An RS232 output always shows its first device, whatever index is passed. The
            // exact-type tests mean a subclass of RS232 or IPOutput falls through to the last
            // branch.
            if (this.aOutput.GetType() == typeof(RS232))
            {
                this.mIndex = 0;
            }
            else if (this.aOutput.GetType() == typeof(IPOutput))
            {
                this.mIndex = index;
                if (isDedicatedDevice)
                {
                    SearchButton.Visible = true;
                }
            }
            else
            {
                this.mIndex = index;
            }
            this.lblBrand.Text = this.aOutput.mDevices[this.mIndex].mBrand;
            this.lblType.Text = this.aOutput.mDevices[this.mIndex].mType;
            this.cmbs[0] = this.cmbInput0;
            this.cmbs[1] = this.cmbInput1;
            this.cmbs[2] = this.cmbInput2;
            this.cmbs[3] = this.cmbInput3;
            this.cmbs[4] = this.cmbInput4;
            this.cmbs[5] = this.cmbInput5;
            this.cmbs[6] = this.cmbInput6;
            this.cmbs[7] = this.cmbInput7;
            this.inputText[0] = this.lblinputText0;
            this.inputText[1] = this.lblinputText1;
            this.inputText[2] = this.lblinputText2;
            this.inputText[3] = this.lblinputText3;
            this.inputText[4] = this.lblinputText4;
            this.inputText[5] = this.lblinputText5;
            this.inputText[6] = this.lblinputText6;
            this.inputText[7] = this.lblinputText7;
            for (int i = 0; i < 8; i++)
            {
                // The slot number in Tag lets cmbInput0_SelectedIndexChanged find the matching
                // zone input and header label.
                this.cmbs[i].Tag = i;
                this.cmbs[i].DropDownStyle = ComboBoxStyle.DropDownList;
                this.cmbs[i].SelectedIndexChanged += new EventHandler(this.cmbInput0_SelectedIndexChanged);
                // The tooltip text is this literal key string as written.
                this.ToolTip1.SetToolTip(this.cmbs[i], "DoIpSourceAmpInputNr");
            }
            // initLayout must run after cmbs and inputText are filled, because it reads both
            // arrays.
            this.initLayout(sources);
            // Makes sure the handlers act on user changes once construction ends.
            this._init = false;
        }

        /// <summary>
        /// Rebuilds every dynamic control for the device. It can be called again, because it first
        /// empties the zone grid, header labels and source panels. drawMultiZones must run before
        /// the header labels, which size and centre themselves on zone 0's checkboxes. It must also
        /// run before populateSourceSelectors, because FillCBox disables and unchecks grid boxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void initLayout(SortedList<int, TTAudioSource> sources)
        {
            this.m_CBxMultiZones.Clear();
            this.flowPnlCBoxMultiZone.Controls.Clear();
            this.flowPnlSources.Controls.Clear();
            this.labelInputs.Clear();
            // The amplifier type is looked up in the library by the device's brand name, then its
            // type name; the cast expects an amplifier entry.
            SerialTypeAmplifier mType = (SerialTypeAmplifier)SerialLibrary.mSerialBrands[this.aOutput.mDevices[this.mIndex].mBrand].mTypes[this.aOutput.mDevices[this.mIndex].mType];
            int count = mType.GetInputs().Count;
            // For a type with mCyladex set, the edit button is disabled, so FrmRecord can't be
            // opened for it from this control.
            if (mType.mCyladex)
            {
                btnEdit.Enabled = false;
            }
            int num2 = 0;
            for (num2 = 0; num2 < count; num2++)
            {
                // An input with an empty name is labelled with its 1-based number, so an unnamed
                // third input reads "3:".
                if (mType.GetInputs().Values[num2].Equals(""))
                {
                    this.inputText[num2].Text = (num2 + 1) + ":";
                }
                else
                {
                    this.inputText[num2].Text = mType.GetInputs().Values[num2] + ":";
                }
                this.cmbs[num2].Visible = true;
                this.inputText[num2].Visible = true;
            }
            // num2 continues from count, so slots count through 7 are hidden; with 5 inputs, slots
            // 5, 6 and 7 disappear.
            while (num2 < 8)
            {
                this.cmbs[num2].Visible = false;
                this.inputText[num2].Visible = false;
                num2++;
            }
            // Header row for the source names. It is added first so it sits above the zone rows
            // that drawMultiZones adds next.
            System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
            panel.AutoSize = true;
            panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowPnlCBoxMultiZone.Controls.Add(panel);

            this.drawMultiZones(mType);

            for (int i = 0; i < count; i++)
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // Caps the label's width at one checkbox's width, so a long source name can't
                // spread over the neighbouring columns.
                label.MaximumSize = new Size(m_CBxMultiZones[0][0].Width, 100);
                // Zone 0 stands for the whole device here. An mNr of 0 means no source on that
                // input and leaves the label blank.
                if (this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[0]].mInputs[i].mNr != 0)
                {
                    int lookUpKey = TTAudioSource.GenerateLookUpKey((byte)this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[0]].mInputs[i].mCentralNr, this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[0]].mInputs[i].mNr);
                    label.Text = this.parent.DoIpTable.Audsources[lookUpKey].Name;

                }
                else
                {
                    label.Text = "";
                }
                // Centres the label over its zone 0 checkbox. With the box at Left 200, Width 20
                // and a label 100 wide, x = 200 + 10 - 50 = 160.
                int num4 = (this.m_CBxMultiZones[0][i].Left + (this.m_CBxMultiZones[0][i].Width / 2)) - (label.Width / 2);
                label.Location = new Point(num4, 3);
                panel.Controls.Add(label);
                this.labelInputs.Add(label);
            }
            // Filling the selectors can overwrite the header texts set above with the selected
            // source's name. It can also reset inputs that have no matching source.
            this.populateSourceSelectors(sources);
            // When the amplifier itself switches sources, the input selectors are hidden, even
            // though they were filled above.
            if (mType.AmplifierControlsSources)
            {
                pnlSelectSerialSource.Visible = false;
            }


            this.drawSelectedSources(mType);
            // Fixes the control's minimum at the size its new content prefers, so the surrounding
            // layout can't shrink it below that.
            this.MinimumSize = this.PreferredSize;
            base.Refresh();


        }

        /// <summary>
        /// Adds one row per zone of the type: a caption, a name box and one checkbox per input. It
        /// also tidies the table. An input marked available whose source key is missing from
        /// Audsources is reset to unassigned. An unassigned input (mNr 0) is forced unavailable and
        /// its box disabled. The loop runs to mType.mZoneCount but reads the device's zone keys by
        /// the same index, so the device must list at least that many zones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawMultiZones(SerialTypeAmplifier mType)
        {
            int count = mType.GetInputs().Count;
            for (int i = 0; i < mType.mZoneCount; i++)
            {
                m_CBxMultiZones.Add(new System.Collections.Generic.List<System.Windows.Forms.CheckBox>());

                System.Windows.Forms.FlowLayoutPanel panel = new System.Windows.Forms.FlowLayoutPanel();

                panel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
                // One row a zone: Mono measures a wrapping flow as narrow as its widest control.
                panel.WrapContents = false;
                panel.AutoSize = true;
                panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                panel.Dock = System.Windows.Forms.DockStyle.Fill;


                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                string str = "Zone";
                // Zones are numbered only when the device has several: "Zone 2:" rather than plain
                // "Zone:".
                if (aOutput.mDevices[mIndex].mZones.Count > 1)
                {
                    str = str + " " + (i + 1) + ":";
                }
                else
                {
                    str += ":";
                }
                label.Text = str;
                label.Margin = new Padding(19, 8, 3, 0);
                panel.Controls.Add(label);


                System.Windows.Forms.TextBox textBoxZoneName = new TextBox();
                // The text is set before the handler is attached, so filling the box doesn't
                // rename the zone.
                textBoxZoneName.Text = parent.DoIpTable.audiozones[aOutput.mDevices[mIndex].mZones[i]].Name;
                textBoxZoneName.Size = new System.Drawing.Size(163, 20);
                textBoxZoneName.Tag = i;
                textBoxZoneName.TextChanged += new System.EventHandler(this.textBoxZoneName_TextChanged);
                this.ToolTip1.SetToolTip(textBoxZoneName, "TTDeviceNameToolTip");
                panel.Controls.Add(textBoxZoneName);

                // Raised before the checkboxes are checked below, so their CheckedChanged handler
                // returns without writing. It stays raised until FillCBox lowers it.
                this._init = true;

                for (int j = 0; j < count; j++)
                {
                    System.Windows.Forms.CheckBox item = new System.Windows.Forms.CheckBox();
                    item.Tag = new int[] { i, j };
                    item.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    item.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    item.CheckedChanged += new System.EventHandler(this.checkZoneSource_CheckedChanged);
                    // Key under which this input's source would sit in Audsources, built from the
                    // input's central number (cast to byte) and its number.
                    int num4 = TTAudioSource.GenerateLookUpKey((byte)this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mCentralNr, this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mNr);
                    if (this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mAvailable && !this.parent.DoIpTable.Audsources.ContainsKey(num4))
                    {
                        this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mNr = 0;
                        this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mCentralNr = -1;
                        this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mAvailable = false;
                    }
                    // Runs after the reset above, so an input just cleared there also ends up
                    // disabled.
                    if (this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mNr == 0)
                    {
                        this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mAvailable = false;
                        item.Enabled = false;
                    }
                    if (this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]].mInputs[j].mAvailable)
                    {
                        item.Checked = true;
                    }
                    panel.Controls.Add(item);
                    this.m_CBxMultiZones[i].Add(item);
                }


                // The row is sized to its preferred size before it joins flowPnlCBoxMultiZone.
                panel.Size = panel.PreferredSize;
                this.flowPnlCBoxMultiZone.Controls.Add(panel);
            }
        }
        /// <summary>
        /// Adds a row per internal source of the device: caption, name box and an Edit button. The
        /// loop stops at the smaller of the type's internal source count and the device's source
        /// list; with 4 internal sources and 2 listed, it makes two rows. When the amplifier
        /// controls sources, only slots whose 1-based number is an input key get a row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawSelectedSources(SerialTypeAmplifier mType)
        {
            if (aOutput.mDevices[mIndex].mSources.Count == 0)
            {
                pnlSelectedSourceName.Visible = false;
            }

            for (int i = 0; (i < mType.mInternalSourceCount) && (i < aOutput.mDevices[mIndex].mSources.Count); i++)
            {
                if (!mType.AmplifierControlsSources || mType.GetInputs().ContainsKey(i + 1))
                {
                    System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
                    panel.AutoSize = true;
                    panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    panel.Dock = System.Windows.Forms.DockStyle.Fill;
                    Label label = new Label();
                    string str = "Source";
                    if (aOutput.mDevices[mIndex].mSources.Count > 1)
                    {
                        str = str + " " + (i + 1) + ":";
                    }
                    else
                    {
                        str += ":";
                    }
                    label.Text = str;
                    label.Location = new Point(19, 6);
                    panel.Controls.Add(label);
                    TextBox box = new TextBox();
                    // The box shows the current name. Its Tag is the slot i, so
                    // lblSourceName_TextChanged looks the source key up again on each edit, and
                    // MaxLength caps typed names at 20 characters.
                    box.Text = this.parent.DoIpTable.Audsources[aOutput.mDevices[this.mIndex].mSources[i]].Name;
                    box.Location = new Point(120, 3);
                    box.Size = new Size(55, 20);
                    box.Tag = i;
                    box.TextChanged += new EventHandler(this.lblSourceName_TextChanged);
                    this.ToolTip1.SetToolTip(box, "TTDeviceNameToolTip");
                    box.MaxLength = 20;
                    panel.Controls.Add(box);
                    Button button = new Button();
                    button.Text = "Edit";
                    button.Location = new Point(180, 1);
                    button.Size = new Size(75, 24);
                    button.UseVisualStyleBackColor = true;
                    // The button carries the source object itself, so editSourceName opens it
                    // without any index lookup.
                    button.Tag = this.parent.DoIpTable.Audsources[aOutput.mDevices[this.mIndex].mSources[i]];
                    button.Click += new EventHandler(this.editSourceName);
                    panel.Controls.Add(button);
                    flowPnlSources.Controls.Add(panel);
                }
            }
        }
        /// <summary>
        /// Opens the source dialog modally on the object stored in the button's Tag. It refreshes
        /// the parent's zone view only if the dialog reports a change; the name box in this row is
        /// not refilled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void editSourceName(object sender, EventArgs e)
        {
            FormAudioSource source = new FormAudioSource((TTAudioSource)((Button)sender).Tag);
            source.ShowDialog();
            if (source.DataChanged)
            {
                this.parent.RefreshAudiozones(false);
            }
        }

        /// <summary>
        /// All eight selectors are filled, hidden ones included, each against zone 0's input at its
        /// own slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void populateSourceSelectors(SortedList<int, TTAudioSource> sources)
        {
            this.FillCBox(cmbInput0, sources, 0);
            this.FillCBox(cmbInput1, sources, 1);
            this.FillCBox(cmbInput2, sources, 2);
            this.FillCBox(cmbInput3, sources, 3);
            this.FillCBox(cmbInput4, sources, 4);
            this.FillCBox(cmbInput5, sources, 5);
            this.FillCBox(cmbInput6, sources, 6);
            this.FillCBox(cmbInput7, sources, 7);
        }

        /// <summary>
        /// Fills the selector for slot count with "None" (index 0) and every plain source, then
        /// selects the source whose Centrale and Load match zone 0's input mCentralNr and mNr.
        /// Internal or controlled sources are left out, except one of this device whose mNrOnDev
        /// equals slot + 1; it then becomes the only item and the method returns. If nothing
        /// matched, the input is cleared in every zone and its grid boxes are disabled and
        /// unchecked. _init stays raised so nothing is written back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillCBox(ComboBox control, SortedList<int, TTAudioSource> sources, int count)
        {
            this._init = true;
            control.Items.Clear();
            control.Items.Add(new CmbObject(0, "None"));
            int num = 0;
            TTAudZoneInput input = this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[0]].mInputs[count];
            for (int i = 0; i < sources.Count; i++)
            {
                TTAudioSource ts = sources.Values[i];
                if (ts.mInternal || ts.mControlled)
                {
                    // mNrOnDev is 1-based: a source with mNrOnDev 3 belongs to slot 2.
                    if (this.aOutput.mDevices[this.mIndex].mSources.Contains(sources.Keys[i]) && ((ts.mNrOnDev - 1) == count))
                    {
                        control.Items.Clear();
                        control.Items.Add(new CmbObject(sources.Keys[i], sources.Values[i].ToString()));
                        if (count < this.labelInputs.Count)
                        {
                            this.labelInputs[count].Text = sources.Values[i].ToString();
                        }
                        control.SelectedIndex = 0;
                        this._init = false;
                        return;
                    }
                }
                else
                {
                    control.Items.Add(new CmbObject(sources.Keys[i], sources.Values[i].ToString()));
                }
                if ((ts.Centrale == input.mCentralNr) && (ts.Load == input.mNr))
                {
                    // num takes the position of the item just added. "None" sits at position 0, so
                    // num still 0 after the loop is treated below as no source found.
                    num = control.Items.Count - 1;
                    control.SelectedIndex = num;
                    if (count < this.labelInputs.Count)
                    {
                        // A CmbObject Index of 0 marks "None", which gets a blank header instead
                        // of its text.
                        if (((CmbObject)control.Items[num]).Index == 0)
                        {
                            this.labelInputs[count].Text = "";
                        }
                        else
                        {
                            this.labelInputs[count].Text = ((CmbObject)control.Items[num]).ToString();
                        }
                    }
                }
            }
            if (num == 0)
            {
                control.SelectedIndex = 0;
                // The clearing covers every zone of the device, not just zone 0 whose input was
                // checked. The Count test skips zones that have no box at this slot.
                for (int j = 0; j < this.aOutput.mDevices[this.mIndex].mZones.Count; j++)
                {
                    this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[j]].mInputs[count].mNr = 0;
                    this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[j]].mInputs[count].mCentralNr = -1;
                    if ((this.m_CBxMultiZones[j].Count - 1) >= count)
                    {
                        this.m_CBxMultiZones[j][count].Enabled = false;
                        this.m_CBxMultiZones[j][count].Checked = false;
                    }
                }
                if (count < this.labelInputs.Count)
                {
                    this.labelInputs[count].Text = "";
                }
            }
            this._init = false;
        }

        /// <summary>
        /// Shared handler for all eight selectors, with the slot taken from Tag. It applies the
        /// choice to that input in every zone of the device. A source chosen for an unassigned
        /// input turns it on in all zones, and None turns it off. Switching between two sources
        /// keeps each zone's on/off state. The checkbox mirrors the result and is usable only while
        /// a source is chosen. _init stays raised while the boxes change, so their handler writes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbInput0_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._init)
            {
                return;
            }
            this._init = true;
            ComboBox box = (ComboBox)sender;
            int tag = (int)box.Tag;
            this.labelInputs[tag].Text = ((CmbObject)box.SelectedItem).ToString();
            for (int i = 0; i < this.aOutput.mDevices[this.mIndex].mZones.Count; i++)
            {
                TTAudioZone zone = this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[i]];
                int index = ((CmbObject)box.SelectedItem).Index;
                if ((zone.mInputs[tag].mNr == 0) && (index != 0))
                {
                    zone.mInputs[tag].mAvailable = true;
                }
                else if ((zone.mInputs[tag].mNr != 0) && (index == 0))
                {
                    zone.mInputs[tag].mAvailable = false;
                }
                this.m_CBxMultiZones[i][tag].Checked = zone.mInputs[tag].mAvailable;
                if (index == 0)
                {
                    this.m_CBxMultiZones[i][tag].Enabled = false;
                }
                else
                {
                    this.m_CBxMultiZones[i][tag].Enabled = true;
                }
                // mNr takes the selected item's Index, which is the sources key given to CmbObject
                // in FillCBox; mCentralNr takes the zone's own Centrale.
                zone.mInputs[tag].mNr = index;
                zone.mInputs[tag].mCentralNr = zone.Centrale;
            }
            this.parent.RefreshAudiozones(false);
            this._init = false;
        }

        /// <summary>
        /// Renames the device source at the slot in the box's Tag. Blank or spaces-only text is
        /// ignored, so the last non-blank name stays. Non-blank text is stored untrimmed, and the
        /// parent's source lists are refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lblSourceName_TextChanged(object sender, EventArgs e)
        {
            if (this._init)
            {
                return;
            }
            TextBox box = (TextBox)sender;
            int tag = (int)box.Tag;
            if (!box.Text.Trim().Equals(""))
            {
                this.parent.DoIpTable.Audsources[aOutput.mDevices[this.mIndex].mSources[tag]].Name = box.Text;

                this.parent.UpdateSources();
            }
        }

        /// <summary>
        /// Same rule for zone names: blank text is ignored, otherwise the zone at the Tag's index
        /// is renamed and the parent refreshes its zones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxZoneName_TextChanged(object sender, EventArgs e)
        {
            if (this._init)
            {
                return;
            }
            TextBox box = (TextBox)sender;
            int tag = (int)box.Tag;
            if (!box.Text.Trim().Equals(""))
            {
                parent.DoIpTable.audiozones[aOutput.mDevices[this.mIndex].mZones[tag]].Name = box.Text;
                parent.RefreshAudiozones(false);
            }
        }

        /// <summary>
        /// Tag holds {zone, input}, and the box's state becomes that zone input's mAvailable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkZoneSource_CheckedChanged(object sender, EventArgs e)
        {
            if (this._init)
            {
                return;
            }
            CheckBox box = (CheckBox)sender;
            int[] tag = (int[])box.Tag;
            this.parent.DoIpTable.audiozones[this.aOutput.mDevices[this.mIndex].mZones[tag[0]]].mInputs[tag[1]].mAvailable = box.Checked;
            this.parent.RefreshAudiozones(false);
        }

        /// <summary>
        /// Delete handler. The zone and source keys are read from the device before RemoveAt drops
        /// it, so that order must stay. The selected interface also loses its address UUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button2_Click(object sender, EventArgs e)
        {
            string brand = this.aOutput.mDevices[this.mIndex].mBrand;
            string type = this.aOutput.mDevices[this.mIndex].mType;
            // The localized "RemoveDevice" text is formatted with "brand / type"; choosing Cancel
            // leaves everything unchanged.
            if (TTMessageBox.Show(string.Format(parent.RsmText.GetString("RemoveDevice"), brand + " / " + type), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            // Removal acts on the interface currently selected in the parent's list, found through
            // the Index of its CmbObject.
            InputInterface interface2 = this.parent.DoIpTable.iinterfaces[((CmbObject)this.parent.lsbAudInterfaces.SelectedItem).Index];
            interface2.Address.UUID = null;
            foreach (int num in this.aOutput.mDevices[this.mIndex].mZones)
            {
                this.parent.DoIpTable.audiozones.Remove(num);
                interface2.mAudZones.Remove(num);
            }
            foreach (int num2 in this.aOutput.mDevices[this.mIndex].mSources)
            {
                this.parent.DoIpTable.Audsources.Remove(num2);
                interface2.mAudSources.Remove(num2);
            }
            this.aOutput.mDevices.RemoveAt(this.mIndex);
            ((ucAudioOutput)this.Parent.Parent).ReCalChilds();
            // Drops the minimum size set in initLayout so the emptied control can shrink.
            this.MinimumSize = new Size(0, 0);
            base.Refresh();
            this.parent.SetChanged(false);
            this.parent.RefreshAudiozones(false);
        }

        /// <summary>
        /// Opens FrmRecord for this device's type and brand and wires its save and refresh requests
        /// to the parent form. On OK, the brand's type entry is replaced by the dialog's result.
        /// The input captions are then re-labelled with the same empty-name numbering as
        /// initLayout, read from mType as fetched before the dialog opened. Selectors, grid and
        /// header labels are not rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnEdit_Click(object sender, EventArgs e)
        {
            SerialBrand brand = SerialLibrary.mSerialBrands[this.aOutput.mDevices[this.mIndex].mBrand];
            SerialTypeAmplifier mType = (SerialTypeAmplifier)brand.mTypes[this.aOutput.mDevices[this.mIndex].mType];
            FrmRecord record = new FrmRecord(mType, brand, false, this.aOutput, this.parent.getcomPort(), parent.GetSelectedInterface());
            record.SaveIRDBNeeded += new EventHandler(this.frmRecord_SaveIRDB);
            record.RefreshOutputsNeeded += new EventHandler(this.frmRecord_RefreshDoIpOutputs);
            if (record.ShowDialog() == DialogResult.OK)
            {
                brand.mTypes[aOutput.mDevices[this.mIndex].mType] = record.GetResult();
                for (int i = 0; i < mType.GetInputs().Count; i++)
                {
                    if (mType.GetInputs().Values[i].Equals(""))
                    {
                        this.inputText[i].Text = (i + 1) + ":";
                    }
                    else
                    {
                        this.inputText[i].Text = mType.GetInputs().Values[i] + ":";
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmRecord_RefreshDoIpOutputs(object sender, EventArgs e)
        {
            // Passes the dialog's refresh request on to the parent with true.
            parent.RefreshOutputs(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmRecord_SaveIRDB(object sender, EventArgs e)
        {
            // Forwards the dialog's save request to the parent form.
            this.parent.SaveIRDBtoDoIPTable();
        }
        /// <summary>
        /// Raised by the search button, which the constructor shows only for a dedicated device on
        /// an IP output; subscribers get this control as sender.
        /// </summary>
        public event System.EventHandler SearchBtnClicked;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // With no subscriber, the click does nothing.
            if (this.SearchBtnClicked != null)
                SearchBtnClicked(this, new EventArgs());
        }

        /// <summary>
        /// Lets the constructor and outside code show or hide the search button.
        /// </summary>
        public System.Windows.Forms.Button SearchButton
        {
            get { return this.btnSearch; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when one was set; the base call releases the
            // child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed controls. The eight caption and selector pairs go into flowPnlInputs.
        /// flowPnlMain holds the device group, the source-name group, the selector group and the
        /// zone grid group, with a flow break after the grid group. Sizes and positions come from
        /// the resources through ApplyResources. The edit, delete and search buttons are wired
        /// here; the selectors' handler is attached in the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAmpDevice));
            this.lblBrand = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lblinputText0 = new System.Windows.Forms.Label();
            this.cmbInput0 = new System.Windows.Forms.ComboBox();
            this.lblinputText1 = new System.Windows.Forms.Label();
            this.cmbInput1 = new System.Windows.Forms.ComboBox();
            this.lblinputText2 = new System.Windows.Forms.Label();
            this.cmbInput2 = new System.Windows.Forms.ComboBox();
            this.lblinputText3 = new System.Windows.Forms.Label();
            this.cmbInput3 = new System.Windows.Forms.ComboBox();
            this.lblinputText4 = new System.Windows.Forms.Label();
            this.cmbInput4 = new System.Windows.Forms.ComboBox();
            this.lblinputText5 = new System.Windows.Forms.Label();
            this.cmbInput5 = new System.Windows.Forms.ComboBox();
            this.lblinputText6 = new System.Windows.Forms.Label();
            this.cmbInput6 = new System.Windows.Forms.ComboBox();
            this.lblinputText7 = new System.Windows.Forms.Label();
            this.cmbInput7 = new System.Windows.Forms.ComboBox();
            this.pnlSelectSerialSource = new System.Windows.Forms.GroupBox();
            this.flowPnlInputs = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.flowPnlMain = new System.Windows.Forms.FlowLayoutPanel();
            this.grpDevice = new System.Windows.Forms.GroupBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pnlSelectedSourceName = new System.Windows.Forms.GroupBox();
            this.flowPnlSources = new System.Windows.Forms.FlowLayoutPanel();
            this.grpMultiZone = new System.Windows.Forms.GroupBox();
            this.flowPnlCBoxMultiZone = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlSelectSerialSource.SuspendLayout();
            this.flowPnlInputs.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.flowPnlMain.SuspendLayout();
            this.grpDevice.SuspendLayout();
            this.pnlSelectedSourceName.SuspendLayout();
            this.grpMultiZone.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBrand
            // 
            resources.ApplyResources(this.lblBrand, "lblBrand");
            this.lblBrand.Name = "lblBrand";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lblinputText0
            // 
            resources.ApplyResources(this.lblinputText0, "lblinputText0");
            this.lblinputText0.Name = "lblinputText0";
            // 
            // cmbInput0
            // 
            this.cmbInput0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput0.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput0, "cmbInput0");
            this.cmbInput0.Name = "cmbInput0";
            // 
            // lblinputText1
            // 
            resources.ApplyResources(this.lblinputText1, "lblinputText1");
            this.lblinputText1.Name = "lblinputText1";
            // 
            // cmbInput1
            // 
            this.cmbInput1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput1.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput1, "cmbInput1");
            this.cmbInput1.Name = "cmbInput1";
            // 
            // lblinputText2
            // 
            resources.ApplyResources(this.lblinputText2, "lblinputText2");
            this.lblinputText2.Name = "lblinputText2";
            // 
            // cmbInput2
            // 
            this.cmbInput2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput2, "cmbInput2");
            this.cmbInput2.Name = "cmbInput2";
            // 
            // lblinputText3
            // 
            resources.ApplyResources(this.lblinputText3, "lblinputText3");
            this.lblinputText3.Name = "lblinputText3";
            // 
            // cmbInput3
            // 
            this.cmbInput3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput3.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput3, "cmbInput3");
            this.cmbInput3.Name = "cmbInput3";
            // 
            // lblinputText4
            // 
            resources.ApplyResources(this.lblinputText4, "lblinputText4");
            this.lblinputText4.Name = "lblinputText4";
            // 
            // cmbInput4
            // 
            this.cmbInput4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput4.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput4, "cmbInput4");
            this.cmbInput4.Name = "cmbInput4";
            // 
            // lblinputText5
            // 
            resources.ApplyResources(this.lblinputText5, "lblinputText5");
            this.lblinputText5.Name = "lblinputText5";
            // 
            // cmbInput5
            // 
            this.cmbInput5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput5.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput5, "cmbInput5");
            this.cmbInput5.Name = "cmbInput5";
            // 
            // lblinputText6
            // 
            resources.ApplyResources(this.lblinputText6, "lblinputText6");
            this.lblinputText6.Name = "lblinputText6";
            // 
            // cmbInput6
            // 
            this.cmbInput6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput6.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput6, "cmbInput6");
            this.cmbInput6.Name = "cmbInput6";
            // 
            // lblinputText7
            // 
            resources.ApplyResources(this.lblinputText7, "lblinputText7");
            this.lblinputText7.Name = "lblinputText7";
            // 
            // cmbInput7
            // 
            this.cmbInput7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput7.FormattingEnabled = true;
            resources.ApplyResources(this.cmbInput7, "cmbInput7");
            this.cmbInput7.Name = "cmbInput7";
            // 
            // pnlSelectSerialSource
            // 
            resources.ApplyResources(this.pnlSelectSerialSource, "pnlSelectSerialSource");
            this.pnlSelectSerialSource.Controls.Add(this.flowPnlInputs);
            this.pnlSelectSerialSource.Name = "pnlSelectSerialSource";
            this.pnlSelectSerialSource.TabStop = false;
            // 
            // flowPnlInputs
            // 
            resources.ApplyResources(this.flowPnlInputs, "flowPnlInputs");
            this.flowPnlInputs.Controls.Add(this.lblinputText0);
            this.flowPnlInputs.Controls.Add(this.cmbInput0);
            this.flowPnlInputs.Controls.Add(this.lblinputText1);
            this.flowPnlInputs.Controls.Add(this.cmbInput1);
            this.flowPnlInputs.Controls.Add(this.lblinputText2);
            this.flowPnlInputs.Controls.Add(this.cmbInput2);
            this.flowPnlInputs.Controls.Add(this.lblinputText3);
            this.flowPnlInputs.Controls.Add(this.cmbInput3);
            this.flowPnlInputs.Controls.Add(this.lblinputText4);
            this.flowPnlInputs.Controls.Add(this.cmbInput4);
            this.flowPnlInputs.Controls.Add(this.lblinputText5);
            this.flowPnlInputs.Controls.Add(this.cmbInput5);
            this.flowPnlInputs.Controls.Add(this.lblinputText6);
            this.flowPnlInputs.Controls.Add(this.cmbInput6);
            this.flowPnlInputs.Controls.Add(this.lblinputText7);
            this.flowPnlInputs.Controls.Add(this.cmbInput7);
            this.flowPnlInputs.Name = "flowPnlInputs";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.flowPnlMain);
            this.pnlMain.Name = "pnlMain";
            // 
            // flowPnlMain
            // 
            resources.ApplyResources(this.flowPnlMain, "flowPnlMain");
            this.flowPnlMain.BackColor = System.Drawing.Color.White;
            this.flowPnlMain.Controls.Add(this.grpDevice);
            this.flowPnlMain.Controls.Add(this.pnlSelectedSourceName);
            this.flowPnlMain.Controls.Add(this.pnlSelectSerialSource);
            this.flowPnlMain.Controls.Add(this.grpMultiZone);
            this.flowPnlMain.Name = "flowPnlMain";
            // 
            // grpDevice
            // 
            resources.ApplyResources(this.grpDevice, "grpDevice");
            this.grpDevice.Controls.Add(this.btnSearch);
            this.grpDevice.Controls.Add(this.btnDelete);
            this.grpDevice.Controls.Add(this.btnEdit);
            this.grpDevice.Controls.Add(this.lblBrand);
            this.grpDevice.Controls.Add(this.lblType);
            this.grpDevice.Name = "grpDevice";
            this.grpDevice.TabStop = false;
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.button2_Click);
            // 
            // pnlSelectedSourceName
            // 
            resources.ApplyResources(this.pnlSelectedSourceName, "pnlSelectedSourceName");
            this.pnlSelectedSourceName.Controls.Add(this.flowPnlSources);
            this.pnlSelectedSourceName.Name = "pnlSelectedSourceName";
            this.pnlSelectedSourceName.TabStop = false;
            // 
            // flowPnlSources
            // 
            resources.ApplyResources(this.flowPnlSources, "flowPnlSources");
            this.flowPnlSources.Name = "flowPnlSources";
            // 
            // grpMultiZone
            // 
            resources.ApplyResources(this.grpMultiZone, "grpMultiZone");
            this.grpMultiZone.Controls.Add(this.flowPnlCBoxMultiZone);
            this.flowPnlMain.SetFlowBreak(this.grpMultiZone, true);
            this.grpMultiZone.Name = "grpMultiZone";
            this.grpMultiZone.TabStop = false;
            // 
            // flowPnlCBoxMultiZone
            // 
            resources.ApplyResources(this.flowPnlCBoxMultiZone, "flowPnlCBoxMultiZone");
            this.flowPnlCBoxMultiZone.Name = "flowPnlCBoxMultiZone";
            // 
            // ucAmpDevice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pnlMain);
            this.Name = "ucAmpDevice";
            this.pnlSelectSerialSource.ResumeLayout(false);
            this.pnlSelectSerialSource.PerformLayout();
            this.flowPnlInputs.ResumeLayout(false);
            this.flowPnlInputs.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.flowPnlMain.ResumeLayout(false);
            this.flowPnlMain.PerformLayout();
            this.grpDevice.ResumeLayout(false);
            this.grpDevice.PerformLayout();
            this.pnlSelectedSourceName.ResumeLayout(false);
            this.pnlSelectedSourceName.PerformLayout();
            this.grpMultiZone.ResumeLayout(false);
            this.grpMultiZone.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
