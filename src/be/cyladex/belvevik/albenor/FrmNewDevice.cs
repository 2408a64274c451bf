/*
 * A dialog that adds a serial device type to a brand in the shared SerialLibrary, either built
 * from scratch or as a renamed copy of an existing type. Both constructors go through InitForm,
 * which fills the brand list, sets the output-type radios and shows either the AV options or the
 * HVAC selector. On OK the brand and type names are checked and the brand is created if it is
 * missing. The type is then built from the radios and counts and added to the brand's mTypes. A
 * new type then opens FrmRecord modally, and this form relays that form's events. The
 * checked-change handlers keep the count controls enabled, zeroed or limited to match the chosen
 * device kind and carrier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.userControls;
using be.cyladex.belvevik.albenor.albenor.userControls;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.albenor
{
	public class FrmNewDevice : Form
	{
		public ResourceManager RsmText;
		/// <summary>
		/// Not read here; only passed on to FrmRecord.
		/// </summary>
		private SortedList<int, TdsPortWrapper> connectionInfo;
		/// <summary>
		/// Both constructors set this to true, and InitForm clears it when a template type is
		/// given; it selects the create path or the copy path in OkButton_Click and in the option
		/// setup.
		/// </summary>
		private bool isNew;
		/// <summary>
		/// The type being copied, or null when a new type is created.
		/// </summary>
		private SerialType templateType = null;
		/// <summary>
		/// When not null, its output type is shown with the output group locked, and it is passed
		/// to FrmRecord.
		/// </summary>
		private SerialOutput serialOutput = null;
		private SerialFunctionType functionType;

		private IContainer components;
		private Label lblType;
		private Label lblBrand;
		private GroupBox grpDevice;
		private GroupBox grpOutputType;
		private RadioButton rbSerial232;
		private RadioButton rbSerial485;
		public ComboBox cmbBrand;
		public TextBox txbType;
		private RadioButton rbNetwork;
		private OKCancelPanel okCancelPanel;
		private TableLayoutPanel tlpMain;
		private RadioButton rbRs232Network;
		private TableLayoutPanel tlpOptions;
		private GroupBox grpAvType;
		private RadioButton rbOther;
		private CheckBox chkAmplifierControlsSources;
		private NumericUpDown nudSourceCount;
		private CheckBox chkInternalSources;
		private NumericUpDown nudInternalSourceCount;
		private RadioButton rbAmplifier;
		private RadioButton rbSource;
		private NumericUpDown nudZoneCount;
		private Label lblZoneCount;
		private Label lblInternalSourceCount;
		private Label lblSourceCount;
		private Label lblComments;
		private CommentTextBox txbComments;
		private GroupBox grpHvac;
		private ModeAndSpeedSelector modeAndSpeedSelector;

		/// <summary>
		/// Raised with this form as sender whenever the FrmRecord opened for a new type raises its
		/// own SaveIRDBNeeded.
		/// </summary>
		public event EventHandler SaveIRDBNeeded;

		public event EventHandler RefreshOutputsNeeded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmNewDevice(SerialFunctionType serialFunctionType, SerialOutput serialOutput, SortedList<int, TdsPortWrapper> connectionInfo)
		{
			isNew = true;
			InitForm(null, null, serialFunctionType, serialOutput, connectionInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmNewDevice(SerialBrand brand, SerialType type, SerialOutput serialOutput, SortedList<int, TdsPortWrapper> connectionInfo)
		{
			isNew = true;
			// With no template the function type defaults to AV, which shows the AV options group.
			SerialFunctionType serialFunctionType = SerialFunctionType.AV;
			if ((object)type != null)
			{
				serialFunctionType = type.SerialFunctionType;
			}
			InitForm(brand, type, serialFunctionType, serialOutput, connectionInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitForm(SerialBrand brand, SerialType type, SerialFunctionType serialFunctionType, SerialOutput output, SortedList<int, TdsPortWrapper> connectionInfo)
		{
			RsmText = new ResourceManager(BelvevikNames.Text, typeof(BelvevikNames).Assembly);
			// Must run before any control is touched below.
			InitializeComponent();
			AcceptButton = okCancelPanel.OKButton;
			CancelButton = okCancelPanel.CancelButton;
			okCancelPanel.OKButton.Click += OkButton_Click;
			functionType = serialFunctionType;
			serialOutput = output;
			templateType = type;
			this.connectionInfo = connectionInfo;
			// FillBrands must come first because SelectBrand searches the combo items it adds.
			FillBrands();
			SelectBrand(brand);
			if (templateType != null)
			{
				isNew = false;
				// edit: true disables the output group; RestrictOutputTypeSelection may then
				// enable part of it again.
				SelectOutputType(templateType.SerialOutputType, edit: true);
				RestrictOutputTypeSelection();
				DisableDeviceKindSelection();
				// The default name differs from the template's, since a name already in the brand
				// is rejected on OK.
				txbType.Text = type.mName + NewDeviceLoc.copy;
				txbComments.SetComments(templateType);
			}
			else
			{
				if (serialOutput != null)
				{
					SelectOutputType(serialOutput.SerialOutputType, edit: true);
				}
				else if (functionType == SerialFunctionType.AV)
				{
					// An AV type with no fixed output starts on the network radio with the group
					// left editable.
					SelectOutputType(SerialOutputType.IP, edit: false);
				}
				else
				{
					SelectOutputType(SerialOutputType.IR, edit: true);
				}
			}
			if (functionType == SerialFunctionType.AV)
			{
				grpAvType.Visible = true;
				grpHvac.Visible = false;
				InitAvOptions();
			}
			else
			{
				grpAvType.Visible = false;
				grpHvac.Visible = true;
				InitHvacOptions();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableDeviceKindSelection()
		{
			rbAmplifier.Enabled = false;
			rbSource.Enabled = false;
			rbOther.Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestrictOutputTypeSelection()
		{
			// Only a copy of an IR_TDS14042 template with no fixed output gets this; it leaves
			// rbSerial232 and rbRs232Network selectable, and picking rbRs232Network makes
			// ShouldConvertToIrCookie return true.
			if (templateType != null && templateType.SerialOutputType == SerialOutputType.IR_TDS14042 && serialOutput == null)
			{
				grpOutputType.Enabled = true;
				rbNetwork.Enabled = false;
				rbSerial485.Enabled = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ShouldConvertToIrCookie()
		{
			// Returns true only for a copy whose template is IR_TDS14042 and whose output radio
			// has been moved to rbRs232Network.
			if (templateType == null)
			{
				return false;
			}
			if (templateType.SerialOutputType != SerialOutputType.IR_TDS14042)
			{
				return false;
			}
			if (rbRs232Network.Checked)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitHvacOptions()
		{
			HvacModeAndSpeedProperties modeAndSpeeds = new HvacModeAndSpeedProperties();
			if (!isNew)
			{
				// A copy starts from a clone of the template's ModeAndSpeed, and a new type starts
				// from default properties; the cast expects a non-AV template to be a
				// SerialTypeHVAC.
				modeAndSpeeds = (HvacModeAndSpeedProperties)((SerialTypeHVAC)templateType).ModeAndSpeed.Clone();
			}
			modeAndSpeedSelector.SetModeAndSpeeds(modeAndSpeeds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitAvOptions()
		{
			// Checking the amplifier radio fires rbAmplifier_CheckedChanged, which sets the zone
			// count to 1 and enables the amplifier controls.
			if (isNew)
			{
				rbAmplifier.Checked = true;
			}
			else if (templateType is SerialTypeAmplifier)
			{
				SerialTypeAmplifier serialTypeAmplifier = (SerialTypeAmplifier)templateType;
				rbAmplifier.Checked = true;
				// Set after checking the radio, because that handler resets the zone count to 1.
				nudZoneCount.Value = serialTypeAmplifier.mZoneCount;
				if (serialTypeAmplifier.AmplifierControlsSources)
				{
					// Its handler makes the internal-sources box indeterminate and sets the
					// internal count to 0.
					chkAmplifierControlsSources.Checked = true;
				}
				else if (serialTypeAmplifier.mInternalSourceCount > 0)
				{
					chkInternalSources.Checked = true;
					nudInternalSourceCount.Value = serialTypeAmplifier.mInternalSourceCount;
				}
				else
				{
					// With neither option stored, the internal count stays disabled.
					lblInternalSourceCount.Enabled = false;
					nudInternalSourceCount.Enabled = false;
				}
			}
			else if (templateType is SerialTypeSource)
			{
				rbSource.Checked = true;
				nudSourceCount.Value = ((SerialTypeSource)templateType).mSourceCount;
			}
			else
			{
				rbOther.Checked = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectBrand(SerialBrand brand)
		{
			// A null brand leaves the combo with no selection.
			if ((object)brand == null)
			{
				cmbBrand.SelectedItem = null;
				return;
			}
			foreach (string item in cmbBrand.Items)
			{
				// Exact, case-sensitive match on the brand name; with no match the selection stays
				// as it was.
				if (item.Equals(brand.mName))
				{
					cmbBrand.SelectedItem = item;
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SelectOutputType(SerialOutputType outputType, bool edit)
		{
			grpOutputType.Enabled = !edit;
			// RS232 maps to rbSerial485, IP to rbNetwork, IR to rbRs232Network and any other value
			// to rbSerial232; OkButton_Click maps those radios to carrier types again.
			switch (outputType)
			{
			case SerialOutputType.RS232:
				rbSerial485.Checked = true;
				break;
			case SerialOutputType.IP:
				rbNetwork.Checked = true;
				break;
			case SerialOutputType.IR:
				rbRs232Network.Checked = true;
				break;
			default:
				rbSerial232.Checked = true;
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillBrands()
		{
			// The keys of the shared brand dictionary; cmbBrand.Sorted shows them in alphabetical
			// order.
			foreach (string key in SerialLibrary.mSerialBrands.Keys)
			{
				cmbBrand.Items.Add(key);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OkButton_Click(object sender, EventArgs e)
		{
			// Moves focus to the button, so the control being edited loses focus before its text
			// is read.
			okCancelPanel.OKButton.Focus();
			// A brand or type that is blank after trimming does nothing, and DialogResult is not
			// yet set.
			if (cmbBrand.Text.Trim().Equals("") || txbType.Text.Trim().Equals(""))
			{
				return;
			}
			DialogResult = System.Windows.Forms.DialogResult.OK;
			string text = cmbBrand.Text.Trim();
			string text2 = txbType.Text.Trim();
			// A typed brand that is not in the library is added to the shared dictionary even when
			// the type name is then rejected.
			if (!SerialLibrary.mSerialBrands.ContainsKey(text))
			{
				SerialLibrary.mSerialBrands.Add(text, new SerialBrand(text));
			}
			SerialBrand serialBrand = SerialLibrary.mSerialBrands[text];
			// Duplicate names within a brand are refused; DialogResult is changed from OK to
			// Cancel.
			if (serialBrand.mTypes.ContainsKey(text2))
			{
				TTMessageBox.Show(RsmText.GetString(NewDeviceLoc.SerialTypeNameAlreadyExists), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
			else
			{
				SerialType serialType = null;
				if (isNew)
				{
					if (rbSerial485.Checked)
					{
						serialType = CreateSerialType(text2, CarrierType.RS232);
					}
					else if (rbSerial232.Checked)
					{
						serialType = CreateSerialType(text2, CarrierType.IR_36_TDS14042);
					}
					else if (rbRs232Network.Checked)
					{
						serialType = CreateSerialType(text2, CarrierType.IR);
					}
					else
					{
						// With no output radio checked, nothing is added, but DialogResult is
						// already OK.
						if (!rbNetwork.Checked)
						{
							return;
						}
						serialType = CreateSerialType(text2, CarrierType.IP);
					}
					serialType.mComments = txbComments.GetComments();
					// Registered before FrmRecord opens; if that dialog returns OK the entry is
					// replaced by its result, and otherwise the type stays as created here.
					serialBrand.mTypes.Add(text2, serialType);
					FrmRecord frmRecord = new FrmRecord(serialBrand.mTypes[text2], serialBrand, true, serialOutput, connectionInfo);
					frmRecord.RefreshOutputsNeeded += Record_RefreshOutputsNeeded;
					frmRecord.SaveIRDBNeeded += Record_SaveIRDBNeeded;
					// This form closes before FrmRecord is shown modally.
					Close();
					if (frmRecord.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						serialBrand.mTypes[text2] = frmRecord.GetResult();
					}
				}
				else
				{
					if (ShouldConvertToIrCookie())
					{
						// The cast expects an IR_TDS14042 template to be a SerialTypeAV.
						serialType = ((SerialTypeAV)templateType).ConvertToIrCookie();
					}
					else
					{
						serialType = (SerialType)templateType.Clone();
					}
					serialType.mName = text2;
					// A copy always has mCyladex cleared, whatever the template's value.
					serialType.mCyladex = false;
					serialType.mComments = txbComments.GetComments();
					if (serialType is SerialTypeAV)
					{
						// A copy's counts come from the current controls and not from the
						// template.
						ApplyCounts((SerialTypeAV)serialType);
					}
					else
					{
						((SerialTypeHVAC)serialType).ModeAndSpeed = modeAndSpeedSelector.GetModeAndSpeeds();
					}
					// The key equals text2, which the ContainsKey check above has already found
					// free.
					serialBrand.mTypes.Add(serialType.mName, serialType);
					Close();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SerialType CreateSerialType(string name, CarrierType carrierType)
		{
			SerialType serialType = null;
			// When none of the AV kind radios is checked, serialType stays null, and ApplyCounts
			// returns at once on null.
			if (functionType == SerialFunctionType.AV)
			{
				if (rbAmplifier.Checked)
				{
					serialType = new SerialTypeAmplifier(name, carrierType);
				}
				else if (rbSource.Checked)
				{
					serialType = new SerialTypeSource(name, carrierType);
				}
				else if (rbOther.Checked)
				{
					serialType = new SerialTypeOther(name, carrierType);
				}
				ApplyCounts((SerialTypeAV)serialType);
			}
			else
			{
				serialType = new SerialTypeHVAC(name, carrierType);
				((SerialTypeHVAC)serialType).ModeAndSpeed = modeAndSpeedSelector.GetModeAndSpeeds();
			}
			return serialType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyCounts(SerialTypeAV serialType)
		{
			if ((object)serialType == null)
			{
				return;
			}
			if (serialType is SerialTypeAmplifier)
			{
				SerialTypeAmplifier serialTypeAmplifier = (SerialTypeAmplifier)serialType;
				// The casts to byte fit because the control maxima are 8 internal sources, 16
				// sources and 24 zones.
				byte mInternalSourceCount = (byte)nudInternalSourceCount.Value;
				// When the amplifier controls its sources, the internal count already held by the
				// type is kept; the control itself has been set to 0 by its handler.
				if (chkAmplifierControlsSources.Checked)
				{
					mInternalSourceCount = serialTypeAmplifier.mInternalSourceCount;
				}
				((SerialTypeAV)serialTypeAmplifier).SetCounts((byte)nudZoneCount.Value, mInternalSourceCount, 0);
				serialTypeAmplifier.AmplifierControlsSources = chkAmplifierControlsSources.Checked;
			}
			else if (serialType is SerialTypeSource)
			{
				// A source has 0 zones and nudSourceCount sources, e.g. 4 gives SetCounts(0, 4,
				// 0).
				serialType.SetCounts(0, (byte)nudSourceCount.Value, 0);
			}
			else if (serialType is SerialTypeOther)
			{
				// Other types always get 0, 0 and 1 as their counts.
				serialType.SetCounts(0, 0, 1);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Record_SaveIRDBNeeded(object sender, EventArgs e)
		{
			// Relayed with this form as sender, so subscribers never see FrmRecord.
			if (SaveIRDBNeeded != null)
			{
				SaveIRDBNeeded(this, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Record_RefreshOutputsNeeded(object sender, EventArgs e)
		{
			if (RefreshOutputsNeeded != null)
			{
				RefreshOutputsNeeded(this, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbOther_CheckedChanged(object sender, EventArgs e)
		{
			// Also fires when the radio is cleared, so it acts only on becoming checked.
			if (rbOther.Checked)
			{
				DisableAmplifierCounts();
				DisableSourceCount();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbSource_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSource.Checked)
			{
				DisableAmplifierCounts();
				// Choosing Source resets the count to 1; InitAvOptions writes any stored count
				// after this.
				nudSourceCount.Value = 1m;
				lblSourceCount.Enabled = true;
				nudSourceCount.Enabled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbAmplifier_CheckedChanged(object sender, EventArgs e)
		{
			if (rbAmplifier.Checked)
			{
				DisableSourceCount();
				nudZoneCount.Value = 1m;
				lblZoneCount.Enabled = true;
				nudZoneCount.Enabled = true;
				chkInternalSources.Enabled = true;
				chkAmplifierControlsSources.Enabled = true;
				// The internal count follows its checkbox, so it stays disabled unless internal
				// sources are ticked.
				lblInternalSourceCount.Enabled = chkInternalSources.Checked;
				nudInternalSourceCount.Enabled = chkInternalSources.Checked;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkAmplifierControlsSources_CheckedChanged(object sender, EventArgs e)
		{
			if (chkAmplifierControlsSources.Checked)
			{
				// Indeterminate counts as Checked but fails the CheckState test in
				// chkInternalSources_CheckedChanged, so that handler disables the count and sets
				// it to 0 if it fires.
				chkInternalSources.CheckState = CheckState.Indeterminate;
				lblInternalSourceCount.Enabled = false;
				nudInternalSourceCount.Enabled = false;
				nudInternalSourceCount.Value = 0m;
				chkInternalSources.Enabled = false;
			}
			else
			{
				chkInternalSources.CheckState = CheckState.Unchecked;
				chkInternalSources.Enabled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkInternalSources_CheckedChanged(object sender, EventArgs e)
		{
			// Only a fully checked state enables the count; unchecked or indeterminate sets it to
			// 0.
			if (chkInternalSources.CheckState == CheckState.Checked)
			{
				lblInternalSourceCount.Enabled = true;
				nudInternalSourceCount.Enabled = true;
				return;
			}
			lblInternalSourceCount.Enabled = false;
			nudInternalSourceCount.Enabled = false;
			nudInternalSourceCount.Value = 0m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableSourceCount()
		{
			nudSourceCount.Value = 0m;
			lblSourceCount.Enabled = false;
			nudSourceCount.Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableAmplifierCounts()
		{
			nudZoneCount.Value = 0m;
			nudInternalSourceCount.Value = 0m;
			// Clearing this fires its handler, which enables chkInternalSources again, so the
			// Enabled = false lines must come after it.
			chkAmplifierControlsSources.Checked = false;
			lblZoneCount.Enabled = false;
			nudZoneCount.Enabled = false;
			chkInternalSources.Enabled = false;
			lblInternalSourceCount.Enabled = false;
			nudInternalSourceCount.Enabled = false;
			chkAmplifierControlsSources.Enabled = false;
			chkInternalSources.Checked = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbNetwork_CheckedChanged(object sender, EventArgs e)
		{
			if (rbNetwork.Checked)
			{
				// Lowering Maximum also lowers a larger current Value to the new limit.
				nudZoneCount.Maximum = AlbeNorInterface.InterfAudZoneCount;
			}
			// Other is not offered with network output: a checked Other switches to Amplifier, and
			// the radio is hidden.
			if (rbNetwork.Checked && rbOther.Checked)
			{
				rbAmplifier.Checked = true;
			}
			rbOther.Visible = !rbNetwork.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbSerial232_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSerial232.Checked)
			{
				nudZoneCount.Maximum = AlbeNorInterface.InterfAudZoneCount;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbSerial485_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSerial485.Checked)
			{
				nudZoneCount.Maximum = AlbeNorInterface.InterfAudZoneCount;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbRs232Network_CheckedChanged(object sender, EventArgs e)
		{
			if (rbRs232Network.Checked)
			{
				// The RS-232 network carrier takes its zone limit from IR_Cookie_AV, while the
				// other carriers use AlbeNorInterface. Changing the carrier changes how many zones
				// may be entered.
				nudZoneCount.Maximum = IR_Cookie_AV.InterfAudZoneCount;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: rbSerial232 starts checked, and the counts are limited to 16 sources, 8
		/// internal sources and 24 zones until a carrier radio sets the zone limit again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewDevice));
			lblType = new System.Windows.Forms.Label();
			lblBrand = new System.Windows.Forms.Label();
			cmbBrand = new System.Windows.Forms.ComboBox();
			txbType = new System.Windows.Forms.TextBox();
			grpDevice = new System.Windows.Forms.GroupBox();
			txbComments = new CommentTextBox();
			lblComments = new System.Windows.Forms.Label();
			grpOutputType = new System.Windows.Forms.GroupBox();
			rbRs232Network = new System.Windows.Forms.RadioButton();
			rbNetwork = new System.Windows.Forms.RadioButton();
			rbSerial485 = new System.Windows.Forms.RadioButton();
			rbSerial232 = new System.Windows.Forms.RadioButton();
			okCancelPanel = new OKCancelPanel();
			tlpMain = new System.Windows.Forms.TableLayoutPanel();
			tlpOptions = new System.Windows.Forms.TableLayoutPanel();
			grpAvType = new System.Windows.Forms.GroupBox();
			rbOther = new System.Windows.Forms.RadioButton();
			chkAmplifierControlsSources = new System.Windows.Forms.CheckBox();
			nudSourceCount = new System.Windows.Forms.NumericUpDown();
			chkInternalSources = new System.Windows.Forms.CheckBox();
			nudInternalSourceCount = new System.Windows.Forms.NumericUpDown();
			rbAmplifier = new System.Windows.Forms.RadioButton();
			rbSource = new System.Windows.Forms.RadioButton();
			nudZoneCount = new System.Windows.Forms.NumericUpDown();
			lblZoneCount = new System.Windows.Forms.Label();
			lblInternalSourceCount = new System.Windows.Forms.Label();
			lblSourceCount = new System.Windows.Forms.Label();
			grpHvac = new System.Windows.Forms.GroupBox();
			modeAndSpeedSelector = new ModeAndSpeedSelector();
			grpDevice.SuspendLayout();
			grpOutputType.SuspendLayout();
			tlpMain.SuspendLayout();
			tlpOptions.SuspendLayout();
			grpAvType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)nudSourceCount).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudInternalSourceCount).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudZoneCount).BeginInit();
			grpHvac.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(lblType, "lblType");
			lblType.Name = "lblType";
			componentResourceManager.ApplyResources(lblBrand, "lblBrand");
			lblBrand.Name = "lblBrand";
			cmbBrand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			cmbBrand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			cmbBrand.FormattingEnabled = true;
			componentResourceManager.ApplyResources(cmbBrand, "cmbBrand");
			cmbBrand.Name = "cmbBrand";
			cmbBrand.Sorted = true;
			componentResourceManager.ApplyResources(txbType, "txbType");
			txbType.Name = "txbType";
			componentResourceManager.ApplyResources(grpDevice, "grpDevice");
			grpDevice.Controls.Add(txbComments);
			grpDevice.Controls.Add(lblComments);
			grpDevice.Controls.Add(cmbBrand);
			grpDevice.Controls.Add(lblBrand);
			grpDevice.Controls.Add(txbType);
			grpDevice.Controls.Add(lblType);
			grpDevice.Name = "grpDevice";
			grpDevice.TabStop = false;
			txbComments.AcceptsReturn = true;
			componentResourceManager.ApplyResources(txbComments, "txbComments");
			txbComments.Name = "txbComments";
			componentResourceManager.ApplyResources(lblComments, "lblComments");
			lblComments.Name = "lblComments";
			componentResourceManager.ApplyResources(grpOutputType, "grpOutputType");
			grpOutputType.Controls.Add(rbRs232Network);
			grpOutputType.Controls.Add(rbNetwork);
			grpOutputType.Controls.Add(rbSerial485);
			grpOutputType.Controls.Add(rbSerial232);
			grpOutputType.Name = "grpOutputType";
			grpOutputType.TabStop = false;
			componentResourceManager.ApplyResources(rbRs232Network, "rbRs232Network");
			rbRs232Network.Name = "rbRs232Network";
			rbRs232Network.TabStop = true;
			rbRs232Network.UseVisualStyleBackColor = true;
			rbRs232Network.CheckedChanged += rbRs232Network_CheckedChanged;
			componentResourceManager.ApplyResources(rbNetwork, "rbNetwork");
			rbNetwork.Name = "rbNetwork";
			rbNetwork.UseVisualStyleBackColor = true;
			rbNetwork.CheckedChanged += rbNetwork_CheckedChanged;
			componentResourceManager.ApplyResources(rbSerial485, "rbSerial485");
			rbSerial485.Name = "rbSerial485";
			rbSerial485.UseVisualStyleBackColor = true;
			rbSerial485.CheckedChanged += rbSerial485_CheckedChanged;
			componentResourceManager.ApplyResources(rbSerial232, "rbSerial232");
			rbSerial232.Checked = true;
			rbSerial232.Name = "rbSerial232";
			rbSerial232.TabStop = true;
			rbSerial232.UseVisualStyleBackColor = true;
			rbSerial232.CheckedChanged += rbSerial232_CheckedChanged;
			componentResourceManager.ApplyResources(okCancelPanel, "okCancelPanel");
			okCancelPanel.CancelVisible = true;
			okCancelPanel.Name = "okCancelPanel";
			okCancelPanel.OKButtonText = "uSo2d32DU7";
			componentResourceManager.ApplyResources(tlpMain, "tlpMain");
			tlpMain.Controls.Add(grpDevice, 0, 0);
			tlpMain.Controls.Add(tlpOptions, 0, 1);
			tlpMain.Name = "tlpMain";
			componentResourceManager.ApplyResources(tlpOptions, "tlpOptions");
			tlpOptions.Controls.Add(grpAvType, 1, 0);
			tlpOptions.Controls.Add(grpOutputType, 0, 0);
			tlpOptions.Controls.Add(grpHvac, 2, 0);
			tlpOptions.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			tlpOptions.Name = "tlpOptions";
			componentResourceManager.ApplyResources(grpAvType, "grpAvType");
			grpAvType.Controls.Add(rbOther);
			grpAvType.Controls.Add(chkAmplifierControlsSources);
			grpAvType.Controls.Add(nudSourceCount);
			grpAvType.Controls.Add(chkInternalSources);
			grpAvType.Controls.Add(nudInternalSourceCount);
			grpAvType.Controls.Add(rbAmplifier);
			grpAvType.Controls.Add(rbSource);
			grpAvType.Controls.Add(nudZoneCount);
			grpAvType.Controls.Add(lblZoneCount);
			grpAvType.Controls.Add(lblInternalSourceCount);
			grpAvType.Controls.Add(lblSourceCount);
			grpAvType.Name = "grpAvType";
			grpAvType.TabStop = false;
			componentResourceManager.ApplyResources(rbOther, "rbOther");
			rbOther.Name = "rbOther";
			rbOther.TabStop = true;
			rbOther.UseVisualStyleBackColor = true;
			rbOther.CheckedChanged += rbOther_CheckedChanged;
			componentResourceManager.ApplyResources(chkAmplifierControlsSources, "chkAmplifierControlsSources");
			chkAmplifierControlsSources.Name = "chkAmplifierControlsSources";
			chkAmplifierControlsSources.UseVisualStyleBackColor = true;
			chkAmplifierControlsSources.CheckedChanged += chkAmplifierControlsSources_CheckedChanged;
			componentResourceManager.ApplyResources(nudSourceCount, "nudSourceCount");
			nudSourceCount.Maximum = new decimal(new int[4] { 16, 0, 0, 0 });
			nudSourceCount.Name = "nudSourceCount";
			componentResourceManager.ApplyResources(chkInternalSources, "chkInternalSources");
			chkInternalSources.Name = "chkInternalSources";
			chkInternalSources.UseVisualStyleBackColor = true;
			chkInternalSources.CheckedChanged += chkInternalSources_CheckedChanged;
			componentResourceManager.ApplyResources(nudInternalSourceCount, "nudInternalSourceCount");
			nudInternalSourceCount.Maximum = new decimal(new int[4] { 8, 0, 0, 0 });
			nudInternalSourceCount.Name = "nudInternalSourceCount";
			componentResourceManager.ApplyResources(rbAmplifier, "rbAmplifier");
			rbAmplifier.Name = "rbAmplifier";
			rbAmplifier.TabStop = true;
			rbAmplifier.UseVisualStyleBackColor = true;
			rbAmplifier.CheckedChanged += rbAmplifier_CheckedChanged;
			componentResourceManager.ApplyResources(rbSource, "rbSource");
			rbSource.Name = "rbSource";
			rbSource.TabStop = true;
			rbSource.UseVisualStyleBackColor = true;
			rbSource.CheckedChanged += rbSource_CheckedChanged;
			componentResourceManager.ApplyResources(nudZoneCount, "nudZoneCount");
			nudZoneCount.Maximum = new decimal(new int[4] { 24, 0, 0, 0 });
			nudZoneCount.Name = "nudZoneCount";
			componentResourceManager.ApplyResources(lblZoneCount, "lblZoneCount");
			lblZoneCount.Name = "lblZoneCount";
			componentResourceManager.ApplyResources(lblInternalSourceCount, "lblInternalSourceCount");
			lblInternalSourceCount.Name = "lblInternalSourceCount";
			componentResourceManager.ApplyResources(lblSourceCount, "lblSourceCount");
			lblSourceCount.Name = "lblSourceCount";
			componentResourceManager.ApplyResources(grpHvac, "grpHvac");
			grpHvac.Controls.Add(modeAndSpeedSelector);
			grpHvac.Name = "grpHvac";
			grpHvac.TabStop = false;
			componentResourceManager.ApplyResources(modeAndSpeedSelector, "modeAndSpeedSelector");
			modeAndSpeedSelector.Name = "modeAndSpeedSelector";
			componentResourceManager.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tlpMain);
			Controls.Add(okCancelPanel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmNewDevice";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			grpDevice.ResumeLayout(false);
			grpDevice.PerformLayout();
			grpOutputType.ResumeLayout(false);
			grpOutputType.PerformLayout();
			tlpMain.ResumeLayout(false);
			tlpMain.PerformLayout();
			tlpOptions.ResumeLayout(false);
			tlpOptions.PerformLayout();
			grpAvType.ResumeLayout(false);
			grpAvType.PerformLayout();
			((System.ComponentModel.ISupportInitialize)nudSourceCount).EndInit();
			((System.ComponentModel.ISupportInitialize)nudInternalSourceCount).EndInit();
			((System.ComponentModel.ISupportInitialize)nudZoneCount).EndInit();
			grpHvac.ResumeLayout(false);
			grpHvac.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
