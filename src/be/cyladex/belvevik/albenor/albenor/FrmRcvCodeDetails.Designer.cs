namespace be.cyladex.belvevik.albenor.albenor
{
	partial class FrmRcvCodeDetails
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDisplayName;
		private System.Windows.Forms.TextBox txtDisplayName;
		private System.Windows.Forms.Label lblSampleCode;
		private System.Windows.Forms.TextBox txtSampleCode;
		private System.Windows.Forms.RadioButton rbnOptionA;
		private System.Windows.Forms.RadioButton rbnOptionB;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.DataGridView dgvCode;
		private System.Windows.Forms.TabControl tabParts;
		private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbZoneType;
		private System.Windows.Forms.Button btnShowZone;
		private System.Windows.Forms.Button btnApplyZone;
		private System.Windows.Forms.TextBox txtZoneField1;
		private System.Windows.Forms.TextBox txtZoneField2;
		private System.Windows.Forms.TextBox txtZoneField3;
		private System.Windows.Forms.TextBox txtZoneField4;
		private System.Windows.Forms.TextBox txtZoneField5;
		private System.Windows.Forms.TextBox txtZoneField6;
		private System.Windows.Forms.GroupBox grpZonePayload;
		private System.Windows.Forms.GroupBox grpZoneStructured;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbSourceType;
		private System.Windows.Forms.Button btnShowSource;
		private System.Windows.Forms.Button btnApplySource;
		private System.Windows.Forms.TextBox txtSourceField1;
		private System.Windows.Forms.TextBox txtSourceField2;
		private System.Windows.Forms.TextBox txtSourceField3;
		private System.Windows.Forms.TextBox txtSourceField4;
		private System.Windows.Forms.TextBox txtSourceField5;
		private System.Windows.Forms.TextBox txtSourceField6;
		private System.Windows.Forms.GroupBox grpSourcePayload;
		private System.Windows.Forms.GroupBox grpSourceStructured;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbPowerType;
		private System.Windows.Forms.Button btnShowPower;
		private System.Windows.Forms.Button btnApplyPower;
		private System.Windows.Forms.TextBox txtPowerField1;
		private System.Windows.Forms.TextBox txtPowerField2;
		private System.Windows.Forms.TextBox txtPowerField3;
		private System.Windows.Forms.TextBox txtPowerField4;
		private System.Windows.Forms.TextBox txtPowerField5;
		private System.Windows.Forms.TextBox txtPowerField6;
		private System.Windows.Forms.GroupBox grpPowerPayload;
		private System.Windows.Forms.GroupBox grpPowerStructured;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbVolumeType;
		private System.Windows.Forms.Button btnShowVolume;
		private System.Windows.Forms.Button btnApplyVolume;
		private System.Windows.Forms.TextBox txtVolumeField1;
		private System.Windows.Forms.TextBox txtVolumeField2;
		private System.Windows.Forms.TextBox txtVolumeField3;
		private System.Windows.Forms.TextBox txtVolumeField4;
		private System.Windows.Forms.TextBox txtVolumeField5;
		private System.Windows.Forms.TextBox txtVolumeField6;
		private System.Windows.Forms.GroupBox grpVolumePayload;
		private System.Windows.Forms.GroupBox grpVolumeStructured;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbLine1Type;
		private System.Windows.Forms.Button btnShowLine1;
		private System.Windows.Forms.Button btnApplyLine1;
		private System.Windows.Forms.TextBox txtLine1Field1;
		private System.Windows.Forms.TextBox txtLine1Field2;
		private System.Windows.Forms.TextBox txtLine1Field3;
		private System.Windows.Forms.TextBox txtLine1Field4;
		private System.Windows.Forms.TextBox txtLine1Field5;
		private System.Windows.Forms.TextBox txtLine1Field6;
		private System.Windows.Forms.GroupBox grpLine1Payload;
		private System.Windows.Forms.GroupBox grpLine1Structured;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbLine2Type;
		private System.Windows.Forms.Button btnShowLine2;
		private System.Windows.Forms.Button btnApplyLine2;
		private System.Windows.Forms.TextBox txtLine2Field1;
		private System.Windows.Forms.TextBox txtLine2Field2;
		private System.Windows.Forms.TextBox txtLine2Field3;
		private System.Windows.Forms.TextBox txtLine2Field4;
		private System.Windows.Forms.TextBox txtLine2Field5;
		private System.Windows.Forms.TextBox txtLine2Field6;
		private System.Windows.Forms.GroupBox grpLine2Payload;
		private System.Windows.Forms.GroupBox grpLine2Structured;
		private System.Windows.Forms.GroupBox grpZoneOptions;
		private System.Windows.Forms.GroupBox grpZoneList;
		private System.Windows.Forms.GroupBox grpSourceOptions;
		private System.Windows.Forms.GroupBox grpSourceList;
		private System.Windows.Forms.DataGridView dgvZones;
		private System.Windows.Forms.DataGridView dgvSources;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbZone;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbSource;
		private System.Windows.Forms.GroupBox grpPowerList;
		private System.Windows.Forms.GroupBox grpPowerExtra;
		private be.cyladex.nbtbase.usercontrols.TTComboBox cmbPower;
		private System.Windows.Forms.TextBox txtPowerOn;
		private System.Windows.Forms.TextBox txtPowerOff;
		private System.Windows.Forms.GroupBox grpVolumeList;
		private System.Windows.Forms.GroupBox grpVolumeExtra;
		private System.Windows.Forms.ComboBox cmbVolumeDirection;
		private System.Windows.Forms.TextBox txtVolumeMin;
		private System.Windows.Forms.TextBox txtVolumeMax;
		private System.Windows.Forms.GroupBox grpLine1Ascii;
		private System.Windows.Forms.GroupBox grpLine2Ascii;
		private System.Windows.Forms.TextBox txtLine1Ascii;
		private System.Windows.Forms.TextBox txtLine2Ascii;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.lblDisplayName = NewLabel("Name", 8, 10);
			this.txtDisplayName = NewTextBox("txtDisplayName", 120, 7, 300);
			this.lblSampleCode = NewLabel("Sample", 8, 38);
			this.txtSampleCode = NewTextBox("txtSampleCode", 120, 35, 600);
			this.txtSampleCode.TextChanged += new System.EventHandler(this.OnSampleCodeChanged);
			this.rbnOptionA = new System.Windows.Forms.RadioButton();
			this.rbnOptionA.Name = "rbnOptionA";
			this.rbnOptionA.Text = "Mark one cell";
			this.rbnOptionA.Location = new System.Drawing.Point(120, 62);
			this.rbnOptionA.AutoSize = true;
			this.rbnOptionB = new System.Windows.Forms.RadioButton();
			this.rbnOptionB.Name = "rbnOptionB";
			this.rbnOptionB.Text = "Mark to the end";
			this.rbnOptionB.Location = new System.Drawing.Point(260, 62);
			this.rbnOptionB.AutoSize = true;
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Height = 88;
			this.pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblDisplayName, this.txtDisplayName, this.lblSampleCode, this.txtSampleCode, this.rbnOptionA, this.rbnOptionB });
			// dgvCode: one row of 200 byte cells, the sample code
			this.dgvCode = new System.Windows.Forms.DataGridView();
			this.dgvCode.Name = "dgvCode";
			this.dgvCode.Dock = System.Windows.Forms.DockStyle.Top;
			this.dgvCode.Height = 66;
			this.dgvCode.AllowUserToAddRows = false;
			this.dgvCode.AllowUserToDeleteRows = false;
			this.dgvCode.RowHeadersVisible = false;
			this.dgvCode.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			for (int i = 0; i < 200; i++)
			{
				this.dgvCode.Columns.Add("colCode" + i, (i + 1).ToString());
				this.dgvCode.Columns[i].Width = 30;
			}
			this.dgvCode.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnCodeGridEditingControlShowing);
			this.dgvCode.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCodeCellEndEdit);
			// the parts, one tab each
			this.cmbZoneType = NewComboBox("cmbZoneType");
			this.cmbZoneType.SelectedIndexChanged += new System.EventHandler(this.OnFirstCodeSelectionChanged);
			this.btnShowZone = NewPartButton("btnShowZone", "Show", 0, 260);
			this.btnShowZone.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplyZone = NewPartButton("btnApplyZone", "Apply", 0, 340);
			this.btnApplyZone.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtZoneField1 = NewTextBox("txtZoneField1", 0, 0, 100);
			this.txtZoneField2 = NewTextBox("txtZoneField2", 0, 0, 100);
			this.txtZoneField3 = NewTextBox("txtZoneField3", 0, 0, 100);
			this.txtZoneField4 = NewTextBox("txtZoneField4", 0, 0, 100);
			this.txtZoneField5 = NewTextBox("txtZoneField5", 0, 0, 100);
			this.txtZoneField6 = NewTextBox("txtZoneField6", 0, 0, 100);
			this.txtZoneField1.Validated += new System.EventHandler(this.OnFirstEditStoreAndHide);
			this.txtZoneField2.Validated += new System.EventHandler(this.OnSecondEditStoreAndHide);
			this.txtZoneField1.TextChanged += new System.EventHandler(this.OnFirstInputResetStateOne);
			this.txtZoneField2.TextChanged += new System.EventHandler(this.OnSeventhInputResetStateOne);
			this.txtZoneField3.TextChanged += new System.EventHandler(this.OnThirdEditHideOne);
			this.txtZoneField4.TextChanged += new System.EventHandler(this.OnFourthEditHideOne);
			this.txtZoneField5.TextChanged += new System.EventHandler(this.OnFifthEditHideOne);
			this.txtZoneField6.TextChanged += new System.EventHandler(this.OnSixthEditHideOne);
			this.grpZonePayload = NewGroup("grpZonePayload", "Text", new string[] { "Position" }, this.txtZoneField6);
			this.grpZoneStructured = NewGroup("grpZoneStructured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtZoneField1, this.txtZoneField2, this.txtZoneField3, this.txtZoneField4, this.txtZoneField5);
			this.cmbSourceType = NewComboBox("cmbSourceType");
			this.cmbSourceType.SelectedIndexChanged += new System.EventHandler(this.OnSecondCodeSelectionChanged);
			this.btnShowSource = NewPartButton("btnShowSource", "Show", 1, 260);
			this.btnShowSource.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplySource = NewPartButton("btnApplySource", "Apply", 1, 340);
			this.btnApplySource.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtSourceField1 = NewTextBox("txtSourceField1", 0, 0, 100);
			this.txtSourceField2 = NewTextBox("txtSourceField2", 0, 0, 100);
			this.txtSourceField3 = NewTextBox("txtSourceField3", 0, 0, 100);
			this.txtSourceField4 = NewTextBox("txtSourceField4", 0, 0, 100);
			this.txtSourceField5 = NewTextBox("txtSourceField5", 0, 0, 100);
			this.txtSourceField6 = NewTextBox("txtSourceField6", 0, 0, 100);
			this.txtSourceField1.Validated += new System.EventHandler(this.OnSecondChangeStoreAndHideTwo);
			this.txtSourceField2.Validated += new System.EventHandler(this.OnThirdChangeStoreAndHideTwo);
			this.txtSourceField1.TextChanged += new System.EventHandler(this.OnFirstChangeHideTwo);
			this.txtSourceField2.TextChanged += new System.EventHandler(this.OnSecondInputResetStateTwo);
			this.txtSourceField3.TextChanged += new System.EventHandler(this.OnFourthChangeHideTwo);
			this.txtSourceField4.TextChanged += new System.EventHandler(this.OnFifthChangeHideTwo);
			this.txtSourceField5.TextChanged += new System.EventHandler(this.OnSixthChangeHideTwo);
			this.txtSourceField6.TextChanged += new System.EventHandler(this.OnSeventhChangeHideTwo);
			this.grpSourcePayload = NewGroup("grpSourcePayload", "Text", new string[] { "Position" }, this.txtSourceField6);
			this.grpSourceStructured = NewGroup("grpSourceStructured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtSourceField1, this.txtSourceField2, this.txtSourceField3, this.txtSourceField4, this.txtSourceField5);
			this.cmbPowerType = NewComboBox("cmbPowerType");
			this.cmbPowerType.SelectedIndexChanged += new System.EventHandler(this.OnThirdCodeSelectionChanged);
			this.btnShowPower = NewPartButton("btnShowPower", "Show", 2, 260);
			this.btnShowPower.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplyPower = NewPartButton("btnApplyPower", "Apply", 2, 340);
			this.btnApplyPower.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtPowerField1 = NewTextBox("txtPowerField1", 0, 0, 100);
			this.txtPowerField2 = NewTextBox("txtPowerField2", 0, 0, 100);
			this.txtPowerField3 = NewTextBox("txtPowerField3", 0, 0, 100);
			this.txtPowerField4 = NewTextBox("txtPowerField4", 0, 0, 100);
			this.txtPowerField5 = NewTextBox("txtPowerField5", 0, 0, 100);
			this.txtPowerField6 = NewTextBox("txtPowerField6", 0, 0, 100);
			this.txtPowerField1.Validated += new System.EventHandler(this.OnSecondChangeStoreAndHideThree);
			this.txtPowerField2.Validated += new System.EventHandler(this.OnThirdChangeStoreAndHideThree);
			this.txtPowerField1.TextChanged += new System.EventHandler(this.OnFirstChangeHideThree);
			this.txtPowerField2.TextChanged += new System.EventHandler(this.OnThirdInputResetStateThree);
			this.txtPowerField3.TextChanged += new System.EventHandler(this.OnFourthChangeHideThree);
			this.txtPowerField4.TextChanged += new System.EventHandler(this.OnFifthChangeHideThree);
			this.txtPowerField5.TextChanged += new System.EventHandler(this.OnSixthChangeHideThree);
			this.txtPowerField6.TextChanged += new System.EventHandler(this.OnFirstChangeHideFour);
			this.grpPowerPayload = NewGroup("grpPowerPayload", "Text", new string[] { "Position" }, this.txtPowerField6);
			this.grpPowerStructured = NewGroup("grpPowerStructured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtPowerField1, this.txtPowerField2, this.txtPowerField3, this.txtPowerField4, this.txtPowerField5);
			this.cmbVolumeType = NewComboBox("cmbVolumeType");
			this.cmbVolumeType.SelectedIndexChanged += new System.EventHandler(this.OnFourthCodeSelectionChanged);
			this.btnShowVolume = NewPartButton("btnShowVolume", "Show", 3, 260);
			this.btnShowVolume.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplyVolume = NewPartButton("btnApplyVolume", "Apply", 3, 340);
			this.btnApplyVolume.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtVolumeField1 = NewTextBox("txtVolumeField1", 0, 0, 100);
			this.txtVolumeField2 = NewTextBox("txtVolumeField2", 0, 0, 100);
			this.txtVolumeField3 = NewTextBox("txtVolumeField3", 0, 0, 100);
			this.txtVolumeField4 = NewTextBox("txtVolumeField4", 0, 0, 100);
			this.txtVolumeField5 = NewTextBox("txtVolumeField5", 0, 0, 100);
			this.txtVolumeField6 = NewTextBox("txtVolumeField6", 0, 0, 100);
			this.txtVolumeField1.Validated += new System.EventHandler(this.OnFirstEditStoreAndHideFour);
			this.txtVolumeField2.Validated += new System.EventHandler(this.OnSecondEditStoreAndHideFour);
			this.txtVolumeField1.TextChanged += new System.EventHandler(this.OnFourthInputResetStateFour);
			this.txtVolumeField2.TextChanged += new System.EventHandler(this.OnSecondChangeHideFour);
			this.txtVolumeField3.TextChanged += new System.EventHandler(this.OnThirdChangeHideFour);
			this.txtVolumeField4.TextChanged += new System.EventHandler(this.OnFourthChangeHideFour);
			this.txtVolumeField5.TextChanged += new System.EventHandler(this.OnFifthChangeHideFour);
			this.txtVolumeField6.TextChanged += new System.EventHandler(this.OnSixthChangeHideFour);
			this.grpVolumePayload = NewGroup("grpVolumePayload", "Text", new string[] { "Position" }, this.txtVolumeField6);
			this.grpVolumeStructured = NewGroup("grpVolumeStructured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtVolumeField1, this.txtVolumeField2, this.txtVolumeField3, this.txtVolumeField4, this.txtVolumeField5);
			this.cmbLine1Type = NewComboBox("cmbLine1Type");
			this.cmbLine1Type.SelectedIndexChanged += new System.EventHandler(this.OnFifthCodeSelectionChanged);
			this.btnShowLine1 = NewPartButton("btnShowLine1", "Show", 4, 260);
			this.btnShowLine1.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplyLine1 = NewPartButton("btnApplyLine1", "Apply", 4, 340);
			this.btnApplyLine1.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtLine1Field1 = NewTextBox("txtLine1Field1", 0, 0, 100);
			this.txtLine1Field2 = NewTextBox("txtLine1Field2", 0, 0, 100);
			this.txtLine1Field3 = NewTextBox("txtLine1Field3", 0, 0, 100);
			this.txtLine1Field4 = NewTextBox("txtLine1Field4", 0, 0, 100);
			this.txtLine1Field5 = NewTextBox("txtLine1Field5", 0, 0, 100);
			this.txtLine1Field6 = NewTextBox("txtLine1Field6", 0, 0, 100);
			this.txtLine1Field1.Validated += new System.EventHandler(this.OnCode1Validated);
			this.txtLine1Field2.Validated += new System.EventHandler(this.OnCode2Validated);
			this.txtLine1Field1.TextChanged += new System.EventHandler(this.OnFifthInputResetStateFive);
			this.txtLine1Field2.TextChanged += new System.EventHandler(this.OnCode3Changed);
			this.txtLine1Field3.TextChanged += new System.EventHandler(this.OnCode4Changed);
			this.txtLine1Field4.TextChanged += new System.EventHandler(this.OnCode5Changed);
			this.txtLine1Field5.TextChanged += new System.EventHandler(this.OnCode6Changed);
			this.txtLine1Field6.TextChanged += new System.EventHandler(this.OnCode7Changed);
			this.grpLine1Payload = NewGroup("grpLine1Payload", "Text", new string[] { "Position" }, this.txtLine1Field6);
			this.grpLine1Structured = NewGroup("grpLine1Structured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtLine1Field1, this.txtLine1Field2, this.txtLine1Field3, this.txtLine1Field4, this.txtLine1Field5);
			this.cmbLine2Type = NewComboBox("cmbLine2Type");
			this.cmbLine2Type.SelectedIndexChanged += new System.EventHandler(this.OnSixthCodeSelectionChanged);
			this.btnShowLine2 = NewPartButton("btnShowLine2", "Show", 5, 260);
			this.btnShowLine2.Click += new System.EventHandler(this.OnShowPartClick);
			this.btnApplyLine2 = NewPartButton("btnApplyLine2", "Apply", 5, 340);
			this.btnApplyLine2.Click += new System.EventHandler(this.OnApplyPartClick);
			this.txtLine2Field1 = NewTextBox("txtLine2Field1", 0, 0, 100);
			this.txtLine2Field2 = NewTextBox("txtLine2Field2", 0, 0, 100);
			this.txtLine2Field3 = NewTextBox("txtLine2Field3", 0, 0, 100);
			this.txtLine2Field4 = NewTextBox("txtLine2Field4", 0, 0, 100);
			this.txtLine2Field5 = NewTextBox("txtLine2Field5", 0, 0, 100);
			this.txtLine2Field6 = NewTextBox("txtLine2Field6", 0, 0, 100);
			this.txtLine2Field1.Validated += new System.EventHandler(this.OnLine1CodeValidated);
			this.txtLine2Field2.Validated += new System.EventHandler(this.OnLine2CodeValidated);
			this.txtLine2Field1.TextChanged += new System.EventHandler(this.OnSixthInputResetStateSix);
			this.txtLine2Field2.TextChanged += new System.EventHandler(this.OnLine1CodeChanged);
			this.txtLine2Field3.TextChanged += new System.EventHandler(this.OnLine2CodeChanged);
			this.txtLine2Field4.TextChanged += new System.EventHandler(this.OnLine3CodeChanged);
			this.txtLine2Field5.TextChanged += new System.EventHandler(this.OnLine4CodeChanged);
			this.txtLine2Field6.TextChanged += new System.EventHandler(this.OnLine5CodeChanged);
			this.grpLine2Payload = NewGroup("grpLine2Payload", "Text", new string[] { "Position" }, this.txtLine2Field6);
			this.grpLine2Structured = NewGroup("grpLine2Structured", "Start and end code", new string[] { "Start code", "End code", "Occurrence", "Offset", "Length" }, this.txtLine2Field1, this.txtLine2Field2, this.txtLine2Field3, this.txtLine2Field4, this.txtLine2Field5);
			this.dgvZones = NewCodeGrid("dgvZones", "Zone");
			this.dgvSources = NewCodeGrid("dgvSources", "Source");
			this.grpZoneOptions = NewGroup("grpZoneOptions", "Codes", new string[] { null }, this.dgvZones);
			this.grpSourceOptions = NewGroup("grpSourceOptions", "Codes", new string[] { null }, this.dgvSources);
			this.cmbZone = NewComboBox("cmbZone");
			this.cmbSource = NewComboBox("cmbSource");
			this.cmbPower = NewComboBox("cmbPower");
			this.cmbVolumeDirection = new System.Windows.Forms.ComboBox();
			this.cmbVolumeDirection.Name = "cmbVolumeDirection";
			this.cmbVolumeDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVolumeDirection.Items.AddRange(new object[] { "Up", "Down" });
			this.grpZoneList = NewGroup("grpZoneList", "Fixed value", new string[] { "Zone" }, this.cmbZone);
			this.grpSourceList = NewGroup("grpSourceList", "Fixed value", new string[] { "Source" }, this.cmbSource);
			this.grpPowerList = NewGroup("grpPowerList", "Fixed value", new string[] { "Power" }, this.cmbPower);
			this.grpVolumeList = NewGroup("grpVolumeList", "Fixed value", new string[] { "Direction" }, this.cmbVolumeDirection);
			this.txtPowerOn = NewTextBox("txtPowerOn", 0, 0, 100);
			this.txtPowerOn.Validated += new System.EventHandler(this.OnFirstTextEditStoreBytes);
			this.txtPowerOff = NewTextBox("txtPowerOff", 0, 0, 100);
			this.txtPowerOff.Validated += new System.EventHandler(this.OnSecondTextEditStoreBytes);
			this.grpPowerExtra = NewGroup("grpPowerExtra", "Codes", new string[] { "On", "Off" }, this.txtPowerOn, this.txtPowerOff);
			this.txtVolumeMin = NewTextBox("txtVolumeMin", 0, 0, 100);
			this.txtVolumeMax = NewTextBox("txtVolumeMax", 0, 0, 100);
			this.grpVolumeExtra = NewGroup("grpVolumeExtra", "Range", new string[] { "Minimum", "Maximum" }, this.txtVolumeMin, this.txtVolumeMax);
			this.txtLine1Ascii = NewTextBox("txtLine1Ascii", 0, 0, 100);
			this.txtLine2Ascii = NewTextBox("txtLine2Ascii", 0, 0, 100);
			this.grpLine1Ascii = NewGroup("grpLine1Ascii", "Text", new string[] { "Code" }, this.txtLine1Ascii);
			this.grpLine2Ascii = NewGroup("grpLine2Ascii", "Text", new string[] { "Code" }, this.txtLine2Ascii);
			this.tabParts = new System.Windows.Forms.TabControl();
			this.tabParts.Name = "tabParts";
			this.tabParts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabParts.TabPages.Add(NewPartPage("tabZone", "Zone", this.cmbZoneType, this.btnShowZone, this.btnApplyZone, this.grpZoneStructured, this.grpZonePayload, this.grpZoneOptions, this.grpZoneList));
			this.tabParts.TabPages.Add(NewPartPage("tabSource", "Source", this.cmbSourceType, this.btnShowSource, this.btnApplySource, this.grpSourceStructured, this.grpSourcePayload, this.grpSourceOptions, this.grpSourceList));
			this.tabParts.TabPages.Add(NewPartPage("tabPower", "Power", this.cmbPowerType, this.btnShowPower, this.btnApplyPower, this.grpPowerStructured, this.grpPowerPayload, this.grpPowerExtra, this.grpPowerList));
			this.tabParts.TabPages.Add(NewPartPage("tabVolume", "Volume", this.cmbVolumeType, this.btnShowVolume, this.btnApplyVolume, this.grpVolumeStructured, this.grpVolumePayload, this.grpVolumeExtra, this.grpVolumeList));
			this.tabParts.TabPages.Add(NewPartPage("tabLine1", "End of line 1", this.cmbLine1Type, this.btnShowLine1, this.btnApplyLine1, this.grpLine1Structured, this.grpLine1Payload, this.grpLine1Ascii));
			this.tabParts.TabPages.Add(NewPartPage("tabLine2", "End of line 2", this.cmbLine2Type, this.btnShowLine2, this.btnApplyLine2, this.grpLine2Structured, this.grpLine2Payload, this.grpLine2Ascii));
			this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
			this.okCancelPanel.Name = "okCancelPanel";
			this.okCancelPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			// FrmRcvCodeDetails
			this.Controls.Add(this.tabParts);
			this.Controls.Add(this.dgvCode);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.okCancelPanel);
			this.ClientSize = new System.Drawing.Size(760, 560);
			this.Name = "FrmRcvCodeDetails";
			this.Text = "Receive code";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label NewLabel(string text, int x, int y)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.Text = text;
			label.Location = new System.Drawing.Point(x, y);
			label.AutoSize = true;
			return label;
		}

		private System.Windows.Forms.TextBox NewTextBox(string name, int x, int y, int width)
		{
			System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
			textBox.Name = name;
			textBox.Location = new System.Drawing.Point(x, y);
			textBox.Width = width;
			return textBox;
		}

		private be.cyladex.nbtbase.usercontrols.TTComboBox NewComboBox(string name)
		{
			be.cyladex.nbtbase.usercontrols.TTComboBox comboBox = new be.cyladex.nbtbase.usercontrols.TTComboBox();
			comboBox.Name = name;
			comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox.Width = 200;
			return comboBox;
		}

		private System.Windows.Forms.Button NewPartButton(string name, string text, int part, int x)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Name = name;
			button.Text = text;
			button.Tag = part;
			button.Location = new System.Drawing.Point(x, 5);
			button.Size = new System.Drawing.Size(75, 23);
			button.Enabled = text != "Apply";
			return button;
		}

		// Two columns: the zone or source and the code received for it.
		private System.Windows.Forms.DataGridView NewCodeGrid(string name, string header)
		{
			System.Windows.Forms.DataGridView grid = new System.Windows.Forms.DataGridView();
			grid.Name = name;
			grid.Size = new System.Drawing.Size(230, 200);
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.Columns.Add("colName", header);
			grid.Columns.Add("colCode", "Code");
			grid.Columns[0].ReadOnly = true;
			return grid;
		}

		// A group box with a label (none where null) before each control, one row a control.
		private System.Windows.Forms.GroupBox NewGroup(string name, string text, string[] labels, params System.Windows.Forms.Control[] controls)
		{
			System.Windows.Forms.GroupBox group = new System.Windows.Forms.GroupBox();
			group.Name = name;
			group.Text = text;
			int y = 20;
			int width = 0;
			for (int i = 0; i < controls.Length; i++)
			{
				int x = 8;
				if (labels[i] != null)
				{
					group.Controls.Add(NewLabel(labels[i], 8, y + 3));
					x = 100;
				}
				controls[i].Location = new System.Drawing.Point(x, y);
				group.Controls.Add(controls[i]);
				y += controls[i].Height + 6;
				width = System.Math.Max(width, x + controls[i].Width + 8);
			}
			group.Size = new System.Drawing.Size(width, y + 4);
			group.Visible = false;
			return group;
		}

		// The part's type and its Show and Apply buttons above its groups, which flow.
		private System.Windows.Forms.TabPage NewPartPage(string name, string text, be.cyladex.nbtbase.usercontrols.TTComboBox cmbType, System.Windows.Forms.Button btnShow, System.Windows.Forms.Button btnApply, params System.Windows.Forms.Control[] groups)
		{
			System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(text);
			page.Name = name;
			System.Windows.Forms.Panel typePanel = new System.Windows.Forms.Panel();
			typePanel.Dock = System.Windows.Forms.DockStyle.Top;
			typePanel.Height = 34;
			cmbType.Location = new System.Drawing.Point(8, 6);
			typePanel.Controls.AddRange(new System.Windows.Forms.Control[] { cmbType, btnShow, btnApply });
			System.Windows.Forms.FlowLayoutPanel flow = new System.Windows.Forms.FlowLayoutPanel();
			flow.Dock = System.Windows.Forms.DockStyle.Fill;
			flow.AutoScroll = true;
			flow.Controls.AddRange(groups);
			page.Controls.Add(flow);
			page.Controls.Add(typePanel);
			return page;
		}
	}
}
