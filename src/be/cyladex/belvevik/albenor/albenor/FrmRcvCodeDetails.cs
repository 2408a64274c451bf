/*
 * Edits a copy of one receive code of a serial device: a sample string and up to six parts (zone,
 * source, power, volume and two end-of-line parts), each read from received bytes in the way its
 * type combo box selects. The constructor clones the code and takes its parts. It then fills the
 * type lists by protocol and sets defaults before showing the stored code, so loaded values
 * override the defaults. While editing, per-field handlers keep the code-byte arrays current and
 * disable a part's Apply button on any change; Show marks the sample cells a part reads and
 * enables Apply, which writes that marking into the grid. On OK the grids and power texts are read
 * again, and each part is rebuilt as a 10-byte head plus protocol-specific data. The store's parts
 * are then replaced, and GetResult hands the store back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using LicenseChecks;

namespace be.cyladex.belvevik.albenor.albenor
{
	public partial class FrmRcvCodeDetails : Form
	{
		/// <summary>
		/// The device the code belongs to; its protocol and carrier type choose the type lists, the
		/// grid layout and how part codes are packed.
		/// </summary>
		private SerialTypeAV serialType;
		/// <summary>
		/// Looks up the display texts of the end-of-line type lists in the ResourceStrings
		/// resources.
		/// </summary>
		private ResourceManager resourceManager;
		/// <summary>
		/// The receive code the form edits: a copy of the caller's, so that Cancel leaves that one
		/// as it was. OK puts the parts built from the controls in it.
		/// </summary>
		private SerialReceiveCode ReceiveCodeStore;
		/// <summary>
		/// Device kind written into each new part; amplifier and generic audio source are told
		/// apart by the device's run-time type, and anything else is other.
		/// </summary>
		private string deviceType;
		// The parts in SerialReceiveCode's order: string, sample, zone, source, power, volume, end
		// of line 1 and end of line 2.
		private ReceiveCodePart rcvPart1;
		private ReceiveCodePart rcvPart2;
		private ReceiveCodePart rcvPart3;
		private ReceiveCodePart rcvPart4;
		private ReceiveCodePart rcvPart5;
		private ReceiveCodePart rcvPart6;
		private ReceiveCodePart rcvPart7;
		private ReceiveCodePart rcvPart8;
		// The start and end code bytes of each part, as their text boxes were last read.
		private byte[] zoneField1Bytes = new byte[1];
		private byte[] zoneField2Bytes = new byte[1];
		private byte[] sourceField1Bytes = new byte[1];
		private byte[] sourceField2Bytes = new byte[1];
		private byte[] powerField1Bytes = new byte[1];
		private byte[] powerField2Bytes = new byte[1];
		private byte[] volumeField1Bytes = new byte[1];
		private byte[] volumeField2Bytes = new byte[1];
		private byte[] line1Field1Bytes = new byte[1];
		private byte[] line1Field2Bytes = new byte[1];
		private byte[] line2Field1Bytes = new byte[1];
		private byte[] line2Field2Bytes = new byte[1];
		private byte[] powerOnBytes = new byte[1];
		private byte[] powerOffBytes = new byte[1];
		/// <summary>
		/// One entry per zone or source row, filled from the grids by ReadCodeBytesFromGrid on OK;
		/// EncodeReceiveCodes treats an empty entry or 255 as a row without code.
		/// </summary>
		private byte[][] sourceCodeBytes;
		private byte[][] zoneCodeBytes;
		/// <summary>
		/// True while LoadCodeIntoGrid writes the sample text box, so OnSampleCodeChanged does not
		/// rebuild the grid from that text.
		/// </summary>
		private bool isLoadingSample;
		private bool cellsChanged;
		/// <summary>
		/// Back colour of cells that carry a value (Tag 2); normalColor marks Tag 1 cells.
		/// </summary>
		private Color highlightColor = Color.LightGreen;
		private Color normalColor = Color.White;
		// Per part (zone, source, power, volume, line 1, line 2): its type combo box, its six
		// fields (start code, end code, occurrence, offset, length, text), its code bytes and its
		// Apply button.
		private TTComboBox[] partTypes;
		private TextBox[][] partFields;
		private byte[][][] partBytes;
		private Button[] applyButtons;

		/// <summary>
		/// Parts are taken from the copy before the controls exist; the builders clone them later,
		/// so whatever an old part holds beyond the fields NewPart sets survives an edit.
		/// </summary>
		public FrmRcvCodeDetails(SerialReceiveCode code, SerialTypeAV device, int number)
		{
			serialType = device;
			resourceManager = new ResourceManager(typeof(ResourceStrings).FullName, typeof(ResourceStrings).Assembly);
			ReceiveCodeStore = code.Clone();
			ReceiveCodeStore.VolgNr = number;
			deviceType = device is SerialTypeAmplifier ? DeviceTypeNames.Amplifier : device is SerialTypeSource ? DeviceTypeNames.GenericAudioSource : DeviceTypeNames.Other;
			rcvPart1 = ReceiveCodeStore.GetStringPart();
			rcvPart2 = ReceiveCodeStore.GetSamplePart();
			rcvPart3 = ReceiveCodeStore.GetZonePart();
			rcvPart4 = ReceiveCodeStore.GetSrcPart();
			rcvPart5 = ReceiveCodeStore.GetPwrPart();
			rcvPart6 = ReceiveCodeStore.GetVolPart();
			rcvPart7 = ReceiveCodeStore.GetLine1Part();
			rcvPart8 = ReceiveCodeStore.GetLine2Part();
			InitializeComponent();
			// Enter and Escape map to OK and Cancel; only OK has a handler, so Cancel closes
			// without touching the store.
			AcceptButton = okCancelPanel.OKButton;
			CancelButton = okCancelPanel.CancelButton;
			okCancelPanel.OKButton.Click += OnOkClick;

			// These four arrays are indexed alike by part number 0 to 5, which is also the Tag
			// each Show and Apply button must carry.
			partTypes = new TTComboBox[] { cmbZoneType, cmbSourceType, cmbPowerType, cmbVolumeType, cmbLine1Type, cmbLine2Type };
			partFields = new TextBox[][]
			{
				new TextBox[] { txtZoneField1, txtZoneField2, txtZoneField3, txtZoneField4, txtZoneField5, txtZoneField6 },
				new TextBox[] { txtSourceField1, txtSourceField2, txtSourceField3, txtSourceField4, txtSourceField5, txtSourceField6 },
				new TextBox[] { txtPowerField1, txtPowerField2, txtPowerField3, txtPowerField4, txtPowerField5, txtPowerField6 },
				new TextBox[] { txtVolumeField1, txtVolumeField2, txtVolumeField3, txtVolumeField4, txtVolumeField5, txtVolumeField6 },
				new TextBox[] { txtLine1Field1, txtLine1Field2, txtLine1Field3, txtLine1Field4, txtLine1Field5, txtLine1Field6 },
				new TextBox[] { txtLine2Field1, txtLine2Field2, txtLine2Field3, txtLine2Field4, txtLine2Field5, txtLine2Field6 }
			};
			// Holds the very arrays of the field members, so a write through partBytes in
			// BuildHeader is seen through zoneField1Bytes and the others; assigning a new array to
			// one of those members would break the link.
			partBytes = new byte[][][]
			{
				new byte[][] { zoneField1Bytes, zoneField2Bytes },
				new byte[][] { sourceField1Bytes, sourceField2Bytes },
				new byte[][] { powerField1Bytes, powerField2Bytes },
				new byte[][] { volumeField1Bytes, volumeField2Bytes },
				new byte[][] { line1Field1Bytes, line1Field2Bytes },
				new byte[][] { line2Field1Bytes, line2Field2Bytes }
			};
			applyButtons = new Button[] { btnApplyZone, btnApplySource, btnApplyPower, btnApplyVolume, btnApplyLine1, btnApplyLine2 };
			// Only zone, source, power and volume get these four types; the end-of-line lists
			// depend on the protocol.
			for (int i = 0; i < 4; i++)
			{
				partTypes[i].AddItem(new CmbObject(0, "None"));
				partTypes[i].AddItem(new CmbObject(1, "Position in the code"));
				partTypes[i].AddItem(new CmbObject(2, "Between start and end code"));
				partTypes[i].AddItem(new CmbObject(3, "Fixed value"));
			}
			FillProtocolOptions(cmbLine1Type);
			FillProtocolOptions(cmbLine2Type);
			// Hex protocols build the code grid in ResetFormDefaults; the others use the designer's
			// columns with one row of unused cells.
			dgvCode.Rows.Add();
			foreach (DataGridViewCell cell in dgvCode.Rows[0].Cells)
			{
				cell.Tag = 1;
			}
			// Defaults first, then the stored code, so loaded values win.
			ResetFormDefaults();
			LoadCodeDisplay();
		}

		/// <summary>
		/// After Cancel this is still the untouched copy, not the caller's instance.
		/// </summary>
		public SerialReceiveCode GetResult()
		{
			return ReceiveCodeStore;
		}

		/// <summary>
		/// Builds the parts from the controls and puts them in the receive code; a grid cell that
		/// holds no code keeps the dialog open.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
		{
			try
			{
				// Both grids are read before anything is built, so a bad cell leaves the store as
				// it was.
				ReadCodeBytesFromGrid(dgvZones, zoneCodeBytes);
				ReadCodeBytesFromGrid(dgvSources, sourceCodeBytes);
			}
			catch (CodeFormatException)
			{
				// Setting None stops the close the OK button would cause, keeping the dialog open.
				DialogResult = DialogResult.None;
				return;
			}
			// The power texts are read again because they are otherwise stored only by their edit
			// handlers; null args keep the Apply buttons as they are.
			OnFirstTextEditStoreBytes(txtPowerOn, null);
			OnSecondTextEditStoreBytes(txtPowerOff, null);

			// Each builder gets the old part so NewPart can clone it; a part whose type is None
			// comes back null.
			BuildStringParts();
			rcvPart3 = BuildTablePart("zone", rcvPart3, 0, zoneCodeBytes, cmbZone);
			rcvPart4 = BuildTablePart("source", rcvPart4, 1, sourceCodeBytes, cmbSource);
			rcvPart5 = BuildPowerPart();
			rcvPart6 = BuildVolumePart();
			rcvPart7 = BuildLinePart("endofline", rcvPart7, 4, txtLine1Ascii);
			rcvPart8 = BuildLinePart("endofline2", rcvPart8, 5, txtLine2Ascii);
			// The store's parts are cleared only after every new part is built, since the builders
			// read the old ones.
			ReceiveCodeStore.DeleteAllCodeParts();
			RegisterReceiveCodeParts();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The string part holds the sample with 255 in the cells that carry a value (Tag 1); the
		/// sample part holds the sample as entered.
		/// </summary>
		private void BuildStringParts()
		{
			List<byte> sample = new List<byte>();
			List<byte> mask = new List<byte>();
			// Reading stops at the first empty cell, so cells after a gap are dropped. Example:
			// hex cells "0A" (Tag 2), "1F" (Tag 1), "" give sample {0x0A, 0x1F} and string code
			// {0x0A, 0xFF}.
			foreach (DataGridViewCell cell in dgvCode.Rows[0].Cells)
			{
				string text = cell.Value == null ? "" : cell.Value.ToString();
				if (text == "")
				{
					break;
				}
				// The text LicenseGuard.GetString(2270) returns stands for 255; otherwise an ASCII
				// protocol takes the first character's code, and other protocols parse hex with
				// 255 as the fallback.
				byte value = text == LicenseGuard.GetString(2270) ? byte.MaxValue : serialType.IsAsciiProtocol ? Convert.ToByte(text[0]) : CodeTextConverter.ParseHexOrDefault(text, byte.MaxValue);
				sample.Add(value);
				mask.Add((int)cell.Tag == 2 ? value : byte.MaxValue);
			}
			// The string part keeps its old payload encoding and is built even from an empty grid,
			// with an empty code.
			rcvPart1 = NewPart("string", rcvPart1, rcvPart1 == null ? "" : rcvPart1.mPayloadEncoding, mask.ToArray());
			rcvPart2 = sample.Count == 0 ? null : NewPart("sample", rcvPart2, "", sample.ToArray());
		}

		private ReceiveCodePart NewPart(string name, ReceiveCodePart old, string payloadEncoding, byte[] code)
		{
			// A new part starts with only its name and device kind; an old one is cloned so its
			// other settings stay.
			ReceiveCodePart part = old != null ? old.Clone() : new ReceiveCodePart(name, null, deviceType, null, null, null, null, null, null, null, 0, null);
			// Every rebuilt part takes its display name from the same box.
			part.mDispname = txtDisplayName.Text;
			part.mPayloadEncoding = payloadEncoding;
			part.Code = code;
			// mLength is set from the code, so the two always match.
			part.mLength = code.Length;
			return part;
		}

		/// <summary>
		/// The structured encoding the part had, where it had one of the two, else the first.
		/// </summary>
		private string KeepEncoding(ReceiveCodePart old, string encoding, string other)
		{
			// Example: BuildTablePart passes 10788 as the default and 10798 as the other, so a
			// part stored with 10798 keeps it, while a new part or one with any other encoding
			// gets 10788.
			return old != null && old.mPayloadEncoding == other ? other : encoding;
		}

		/// <summary>
		/// The 10-byte head of a part's code (see BuildCommandBytes) from its fields; the start and
		/// end code are read again, as a field is validated only when it loses the focus.
		/// </summary>
		private byte[] BuildHeader(int part)
		{
			TextBox[] fields = partFields[part];
			// Writing through partBytes also updates the matching field array.
			partBytes[part][0][0] = ReadCodeFromTextBox(fields[0]);
			partBytes[part][1][0] = ReadCodeFromTextBox(fields[1]);
			// Start code, occurrence, end code, offset and length go into the head;
			// FillReceiveCodeFields reads the start code back at index 2 and the end code at index
			// 4.
			return BuildCommandBytes(10, partBytes[part][0][0], fields[2].Text, partBytes[part][1][0], 0, 0, fields[3].Text, fields[4].Text);
		}

		private byte[] Join(byte[] header, params byte[] data)
		{
			// Example: a 10-byte head joined with 3 gives an 11-byte code with 3 at index 10,
			// where FillReceiveCodeFields reads a fixed value.
			List<byte> code = new List<byte>(header);
			code.AddRange(data);
			return code.ToArray();
		}

		private ReceiveCodePart BuildTablePart(string name, ReceiveCodePart old, int part, byte[][] codes, TTComboBox cmbList)
		{
			// Type 1 stores the part's sixth field as its encoding, type 2 a structured encoding,
			// and type 3 the list's key after the head; None and any other key give null.
			switch (partTypes[part].SelectedKey)
			{
				case 1:
					return NewPart(name, old, partFields[part][5].Text, EncodeReceiveCodes(BuildHeader(part), codes));
				case 2:
					return NewPart(name, old, KeepEncoding(old, LicenseGuard.GetString(10788), LicenseGuard.GetString(10798)), EncodeReceiveCodes(BuildHeader(part), codes));
				case 3:
					// The cast keeps only the low byte of the key.
					return NewPart(name, old, LicenseGuard.GetString(10808), Join(BuildHeader(part), (byte)cmbList.SelectedKey));
			}
			return null;
		}

		/// <summary>
		/// The codes of the zone or source rows after the head, as DecodeReceiveCodes reads them
		/// per protocol: a table whose place for each received byte holds the row number, texts
		/// each after its length, or a count followed by one byte a row.
		/// </summary>
		private byte[] EncodeReceiveCodes(byte[] header, byte[][] codes)
		{
			List<byte> code = new List<byte>(header);
			string protocol = serialType.mProtocolAsString;
			// Without rows the code is the head alone.
			if (codes == null)
			{
				return code.ToArray();
			}
			// For these two protocols the head is padded with zeros to 256 bytes and each received
			// byte is an index. Example: row 0 with 0x41 and row 2 with 0x43 set code[0x41] = 1
			// and code[0x43] = 3; rows without code leave their place 0, and when two rows share a
			// byte the later row wins.
			if (protocol == LicenseGuard.GetString(4736) || protocol == LicenseGuard.GetString(4768))
			{
				while (code.Count < 256)
				{
					code.Add(0);
				}
				for (int i = 0; i < codes.Length; i++)
				{
					if (codes[i].Length > 0 && codes[i][0] != byte.MaxValue)
					{
						code[codes[i][0]] = (byte)(i + 1);
					}
				}
			}
			else if (protocol == LicenseGuard.GetString(4750))
			{
				// Example: rows "AB" and "C" add 2, 'A', 'B', 1, 'C'; the length byte keeps only
				// the low 8 bits of a text's length.
				foreach (byte[] text in codes)
				{
					code.Add((byte)text.Length);
					code.AddRange(text);
				}
			}
			else if (protocol == LicenseGuard.GetString(4778))
			{
				// Example: three rows with 0x01, nothing and 0x03 add 3, 0x01, 0xFF, 0x03; any
				// other protocol gets the head alone.
				code.Add((byte)codes.Length);
				foreach (byte[] value in codes)
				{
					code.Add(value.Length > 0 ? value[0] : byte.MaxValue);
				}
			}
			return code.ToArray();
		}

		/// <summary>
		/// The power part as LoadCodeDisplay reads it: off and on codes after the head, as texts
		/// for the string protocol; without a head for the position type, where an IP device's
		/// code is a table holding 0 at the off code's place and 1 at the on code's.
		/// </summary>
		private ReceiveCodePart BuildPowerPart()
		{
			// An empty array, which an empty power text gives for the protocol that stores texts,
			// counts as no code, 255.
			byte off = powerOffBytes.Length > 0 ? powerOffBytes[0] : byte.MaxValue;
			byte on = powerOnBytes.Length > 0 ? powerOnBytes[0] : byte.MaxValue;
			switch (cmbPowerType.SelectedKey)
			{
				case 1:
					if (serialType.CarrierType != CarrierType.IP)
					{
						// Without IP the position type stores just the two bytes, off first.
						return NewPart("power", rcvPart5, txtPowerField6.Text, new byte[] { off, on });
					}
					// Example: off 2 and on 5 give the 6-byte table {255, 255, 0, 255, 255, 1}; if
					// both are 255 the table is the single byte 255.
					byte[] table = new byte[Math.Max(off == byte.MaxValue ? 0 : off, on == byte.MaxValue ? 0 : on) + 1];
					for (int i = 0; i < table.Length; i++)
					{
						table[i] = byte.MaxValue;
					}
					if (off != byte.MaxValue)
					{
						table[off] = 0;
					}
					if (on != byte.MaxValue)
					{
						table[on] = 1;
					}
					return NewPart("power", rcvPart5, txtPowerField6.Text, table);
				case 2:
					if (serialType.mProtocolAsString == LicenseGuard.GetString(4750))
					{
						// Example: off "OFF" and on "ON" give the head, 3, 'O', 'F', 'F', 2, 'O',
						// 'N'.
						byte[] code = Join(BuildHeader(2), (byte)powerOffBytes.Length);
						code = Join(Join(code, powerOffBytes), (byte)powerOnBytes.Length);
						return NewPart("power", rcvPart5, LicenseGuard.GetString(10798), Join(code, powerOnBytes));
					}
					// Other protocols keep one byte each, off then on.
					return NewPart("power", rcvPart5, LicenseGuard.GetString(10798), Join(BuildHeader(2), off, on));
				case 3:
					return NewPart("power", rcvPart5, LicenseGuard.GetString(10808), Join(BuildHeader(2), (byte)cmbPower.SelectedKey));
			}
			return null;
		}

		/// <summary>
		/// The volume part as LoadCodeDisplay reads it: the steps after the head, or for the
		/// structured type the minimum and maximum as two floats after a length byte of 8; the
		/// fixed value keeps the direction in the head's first byte (0 is down).
		/// </summary>
		private ReceiveCodePart BuildVolumePart()
		{
			// The head is built for every type, even None, so the volume start and end arrays are
			// read again on each OK.
			byte[] header = BuildHeader(3);
			switch (cmbVolumeType.SelectedKey)
			{
				case 1:
					return NewPart("volume", rcvPart6, txtVolumeField6.Text, Join(header, BuildVolumeSteps()));
				case 2:
					// Here the default is 10798 and the other 10788, the reverse of the table and
					// end-of-line parts; a part stored with 10788 keeps the step list, and any
					// other part gets the float form.
					string encoding = KeepEncoding(rcvPart6, LicenseGuard.GetString(10798), LicenseGuard.GetString(10788));
					if (encoding == LicenseGuard.GetString(10788))
					{
						return NewPart("volume", rcvPart6, encoding, Join(header, BuildVolumeSteps()));
					}
					// Example: min 0 and max 100 give the head, 8, then the four bytes of 0f and
					// of 100f in the machine's byte order, as BitConverter writes them.
					byte[] code = Join(Join(header, 8), BitConverter.GetBytes(ParseVolume(txtVolumeMin.Text)));
					return NewPart("volume", rcvPart6, encoding, Join(code, BitConverter.GetBytes(ParseVolume(txtVolumeMax.Text))));
				case 3:
					// Index 1 of the direction list gives 0; any other index, including -1 for no
					// selection, gives 1.
					header[0] = (byte)(cmbVolumeDirection.SelectedIndex == 1 ? 0 : 1);
					return NewPart("volume", rcvPart6, LicenseGuard.GetString(10808), header);
			}
			return null;
		}

		/// <summary>
		/// One byte a step from the minimum to the maximum: 1, 2, ... n rising, n ... 1 falling.
		/// </summary>
		private byte[] BuildVolumeSteps()
		{
			// The floats are truncated to ints, so 2.9 counts as 2.
			int min = (int)ParseVolume(txtVolumeMin.Text);
			int max = (int)ParseVolume(txtVolumeMax.Text);
			// The cap keeps the steps to 245 bytes, so with the 10-byte head the code is at most
			// 255. Example: min 0 and max 5 give {1, 2, 3, 4, 5}; min 5 and max 0 give {5, 4, 3,
			// 2, 1}; equal values give no steps.
			int count = Math.Min(Math.Abs(max - min), 245);
			byte[] steps = new byte[count];
			for (int i = 0; i < count; i++)
			{
				steps[i] = (byte)(min < max ? i + 1 : count - i);
			}
			return steps;
		}

		private float ParseVolume(string text)
		{
			float value;
			// Parsing uses the invariant culture, so "12.5" reads as 12.5, while "12,5" or empty
			// text gives 0.
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>
		/// Shows volume steps (see BuildVolumeSteps) as their minimum and maximum.
		/// </summary>
		private void ShowVolumeSteps(byte[] code, int offset)
		{
			// Only the count and direction come back. Example: steps 1 to 5 after offset 10 show
			// as 0 and 5, and 5 down to 1 show as 5 and 0, whatever the min and max were when
			// built; a single step shows as 1 and 0.
			int count = code.Length - offset;
			bool rising = count > 1 && code[offset] < code[code.Length - 1];
			txtVolumeMin.Text = (rising ? 0 : count).ToString();
			txtVolumeMax.Text = (rising ? count : 0).ToString();
		}

		private ReceiveCodePart BuildLinePart(string name, ReceiveCodePart old, int part, TextBox txtAscii)
		{
			switch (partTypes[part].SelectedKey)
			{
				case 2:
					return NewPart(name, old, KeepEncoding(old, LicenseGuard.GetString(10788), LicenseGuard.GetString(10798)), BuildHeader(part));
				case 4:
					return NewPart(name, old, partFields[part][5].Text, BuildHeader(part));
				case 5:
					return NewPart(name, old, LicenseGuard.GetString(10808), Encoding.ASCII.GetBytes(txtAscii.Text));
			}
			return null;
		}

		/// <summary>
		/// The text ParseCodeByte reads back: a printable character for an ASCII protocol, else
		/// hex; 255 (no code) is empty.
		/// </summary>
		private string FormatCodeByte(byte value)
		{
			// Example: on an ASCII protocol 0x41 gives "A", but 0x20 and 0x7F are shown as hex.
			if (value == byte.MaxValue)
			{
				return "";
			}
			if (serialType.IsAsciiProtocol && value > 32 && value < 127)
			{
				return Convert.ToChar(value).ToString();
			}
			return CodeTextConverter.ToHexString(value);
		}

		/// <summary>
		/// Shows in yellow the cells of the sample that the part reads (Show), or makes them value
		/// cells of the string code (Apply): between the start and end code for the structured
		/// type, else at the position in the part's text, one cell or all cells from there.
		/// </summary>
		private void MarkPart(int part, bool apply)
		{
			// Type 2 marks from the head's start and end code; other types take a cell position
			// from the part's sixth field, where option A marks that cell alone and option B every
			// cell from it on.
			if (partTypes[part].SelectedKey == 2)
			{
				ApplyCodeToRow(BuildHeader(part), apply);
			}
			else if (rbnOptionA.Checked)
			{
				MarkSingleCell(partFields[part][5].Text, apply);
			}
			else
			{
				MarkCellsFrom(partFields[part][5].Text, apply);
			}
		}

		private void OnShowPartClick(object sender, EventArgs e)
		{
			// The button's Tag must be a boxed int from 0 to 5, the part's index in the arrays set
			// up in the constructor.
			int part = (int)((Control)sender).Tag;
			MarkPart(part, false);
			// Apply is enabled only here and disabled again after use or by any change to the
			// part, so each Apply follows a Show of the part's current settings.
			applyButtons[part].Enabled = true;
		}

		private void OnApplyPartClick(object sender, EventArgs e)
		{
			int part = (int)((Control)sender).Tag;
			MarkPart(part, true);
			applyButtons[part].Enabled = false;
		}

		// A part's Apply button is enabled by Show and disabled again by any change of the part.
		private void UpdateStateOne(bool isEnable)
		{
			btnApplyZone.Enabled = isEnable;
		}

		private void UpdateStateTwo(bool isEnable)
		{
			btnApplySource.Enabled = isEnable;
		}

		private void UpdateStateThree(bool isEnable)
		{
			btnApplyPower.Enabled = isEnable;
		}

		private void UpdateStateFour(bool isEnable)
		{
			btnApplyVolume.Enabled = isEnable;
		}

		private void UpdateStateFive(bool isEnable)
		{
			btnApplyLine1.Enabled = isEnable;
		}

		private void UpdateStateSix(bool isEnable)
		{
			btnApplyLine2.Enabled = isEnable;
		}

		/// <summary>
		/// Hex bytes are typed in capitals, as the grid shows them.
		/// </summary>
		private void OnCodeGridEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			TextBox box = e.Control as TextBox;
			if (box != null)
			{
				box.CharacterCasing = CharacterCasing.Upper;
			}
		}

		/// <summary>
		/// A cell the user fills is a used cell (Tag 2); an emptied or wildcard cell is unused.
		/// </summary>
		private void OnCodeCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewCell cell = dgvCode.Rows[e.RowIndex].Cells[e.ColumnIndex];
			// The Tag set here decides in BuildStringParts whether the cell's own value or 255
			// goes into the string code.
			bool used = cell.Value != null && cell.Value.ToString() != "" && cell.Value.ToString() != LicenseGuard.GetString(2270);
			cell.Tag = used ? 2 : 1;
			cell.Style.BackColor = used ? highlightColor : normalColor;
		}

		/// <summary>
		/// For ASCII protocols the sample is typed as text: each character fills a used cell.
		/// </summary>
		private void OnSampleCodeChanged(object sender, EventArgs e)
		{
			// Skipped while the sample loads, for protocols other than ASCII, and before the grid
			// has its row.
			if (isLoadingSample || !serialType.IsAsciiProtocol || dgvCode.Rows.Count == 0)
			{
				return;
			}
			// Example: "PWR" puts 'P', 'W', 'R' into cells 0 to 2 as used cells and clears the
			// rest; characters beyond the last cell are dropped.
			for (int i = 0; i < dgvCode.Rows[0].Cells.Count; i++)
			{
				DataGridViewCell cell = dgvCode.Rows[0].Cells[i];
				bool used = i < txtSampleCode.Text.Length;
				cell.Value = used ? (object)txtSampleCode.Text[i] : null;
				cell.Tag = used ? 2 : 1;
				cell.Style.BackColor = used ? highlightColor : normalColor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillProtocolOptions(TTComboBox comboBox)
		{
			// Key 0 is always offered; ASCII protocols add keys 2, 4 and 5, hex protocols 4 and 5,
			// and any other protocol keeps only 0; these keys match the cases BuildLinePart
			// handles.
			comboBox.AddItem(new CmbObject(0, resourceManager.GetString(LicenseGuard.GetString(10416))));
			if (((SerialType)serialType).IsAsciiProtocol)
			{
				comboBox.AddItem(new CmbObject(2, resourceManager.GetString(LicenseGuard.GetString(10254))));
				comboBox.AddItem(new CmbObject(4, resourceManager.GetString(LicenseGuard.GetString(10350))));
				comboBox.AddItem(new CmbObject(5, resourceManager.GetString(LicenseGuard.GetString(10286))));
				return;
			}
			if (((SerialType)serialType).IsHexProtocol)
			{
				comboBox.AddItem(new CmbObject(4, resourceManager.GetString(LicenseGuard.GetString(10350))));
				comboBox.AddItem(new CmbObject(5, resourceManager.GetString(LicenseGuard.GetString(10286))));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetFormDefaults()
		{
			try
			{
				// All six parts start at None, so a part missing from the stored code stays None.
				cmbZoneType.SelectedKey = 0;
				cmbSourceType.SelectedKey = 0;
				cmbPowerType.SelectedKey = 0;
				cmbVolumeType.SelectedKey = 0;
				cmbLine1Type.SelectedKey = 0;
				cmbLine2Type.SelectedKey = 0;
				// The numbers 294 and 648 also give the defaults that the selection handlers put
				// into a structured part's fields.
				txtVolumeMin.Text = LicenseGuard.GetString(294);
				txtVolumeMax.Text = LicenseGuard.GetString(10778);
				txtPowerOff.Text = LicenseGuard.GetString(294);
				txtPowerOn.Text = LicenseGuard.GetString(648);
				rbnOptionA.Checked = true;
				rbnOptionB.Checked = false;
				txtSampleCode.Visible = false;
				lblSampleCode.Visible = false;
				dgvCode.ReadOnly = false;
				// For ASCII protocols the sample is typed in txtSampleCode, and the grid is filled
				// only from that box.
				if (((SerialType)serialType).IsAsciiProtocol)
				{
					txtSampleCode.Visible = true;
					lblSampleCode.Visible = true;
					dgvCode.ReadOnly = true;
				}
				// BuildCodeGrid changes the grid only for hex protocols.
				BuildCodeGrid();
				InitializeGrids();
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildCodeGrid()
		{
			if (((SerialType)serialType).IsHexProtocol)
			{
				// Existing rows and columns, the designer's and the row the constructor added, are
				// cleared first, so a hex sample has at most 200 cells.
				if (dgvCode.Rows.Count > 0)
				{
					dgvCode.Rows.Clear();
				}
				if (dgvCode.Columns.Count > 0)
				{
					dgvCode.Columns.Clear();
				}
				dgvCode.EditingControlShowing += OnCodeGridEditingControlShowing;
				for (int i = 0; i < 200; i++)
				{
					System.Windows.Forms.DataGridViewColumn dataGridViewColumn = new System.Windows.Forms.DataGridViewColumn();
					System.Windows.Forms.DataGridViewTextBoxCell cellTemplate = new System.Windows.Forms.DataGridViewTextBoxCell();
					dataGridViewColumn.CellTemplate = cellTemplate;
					// Headers count from 1, while names and cell indices count from 0.
					dataGridViewColumn.HeaderText = (i + 1).ToString();
					dataGridViewColumn.Name = LicenseGuard.GetString(10612) + i.ToString();
					dataGridViewColumn.Visible = true;
					dataGridViewColumn.Width = 30;
					dgvCode.Columns.Add(dataGridViewColumn);
				}
				dgvCode.Rows.Add();
				// Each new cell starts unused, with the int Tag that BuildStringParts unboxes.
				for (int j = 0; j < dgvCode.Rows[0].Cells.Count; j++)
				{
					dgvCode.Rows[0].Cells[j].Tag = 1;
					dgvCode.Rows[0].Cells[j].Style.BackColor = normalColor;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCodeIntoGrid()
		{
			try
			{
				txtDisplayName.Text = ReceiveCodeStore.GetStringDispName();
				if (ReceiveCodeStore.GetStringPart() != null)
				{
					byte[] stringCodebytes = ReceiveCodeStore.GetStringCodebytes();
					txtSampleCode.Text = System.Text.Encoding.ASCII.GetString(stringCodebytes);
					// Each string byte needs a grid cell; a longer code throws on the cell index,
					// and the catch ends the load there.
					for (int i = 0; i < ReceiveCodeStore.GetStringLength(); i++)
					{
						// 255, 254 and 252 all become unused cells showing the same text as a 255
						// sample byte; any other byte makes a used cell.
						if (stringCodebytes[i] == 255 || stringCodebytes[i] == 254 || stringCodebytes[i] == 252)
						{
							dgvCode.Rows[0].Cells[i].Tag = 1;
							dgvCode.Rows[0].Cells[i].Value = LicenseGuard.GetString(2270);
							dgvCode.Rows[0].Cells[i].Style.BackColor = normalColor;
						}
						else
						{
							dgvCode.Rows[0].Cells[i].Tag = 2;
							dgvCode.Rows[0].Cells[i].Style.BackColor = highlightColor;
							// For the protocols of LicenseGuard.GetString(4736) and (4750) the
							// used cell gets no text here and is left for the sample part below.
							if (((SerialType)serialType).mProtocolAsString != LicenseGuard.GetString(4736) && ((SerialType)serialType).mProtocolAsString != LicenseGuard.GetString(4750))
							{
								dgvCode.Rows[0].Cells[i].Value = CodeTextConverter.ToHexText(stringCodebytes[i]);
							}
						}
					}
				}
				if (ReceiveCodeStore.GetSamplePart() != null)
				{
					isLoadingSample = true;
					byte[] sampleCodebytes = ReceiveCodeStore.GetSampleCodebytes();
					// Sample values overwrite the texts set from the string code, while that
					// code's Tags and colours stay.
					for (int j = 0; j < sampleCodebytes.Length; j++)
					{
						if (sampleCodebytes[j] == 255)
						{
							dgvCode.Rows[0].Cells[j].Value = LicenseGuard.GetString(2270);
						}
						else if (((SerialType)serialType).IsAsciiProtocol)
						{
							dgvCode.Rows[0].Cells[j].Value = System.Convert.ToChar(sampleCodebytes[j]);
						}
						else
						{
							dgvCode.Rows[0].Cells[j].Value = CodeTextConverter.ToHexText(sampleCodebytes[j]);
						}
					}
					// Encoding.ASCII turns bytes above 127 into '?' in this text.
					txtSampleCode.Text = System.Text.Encoding.ASCII.GetString(sampleCodebytes);
					isLoadingSample = false;
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillReceiveCodeFields(ReceiveCodePart codePart, TTComboBox cmbCodeType, System.Windows.Forms.TextBox txbStartCode, System.Windows.Forms.TextBox txbEndCode, System.Windows.Forms.TextBox txbFieldA, System.Windows.Forms.TextBox txbFieldB, System.Windows.Forms.TextBox txbFieldC, System.Windows.Forms.TextBox txbPayload, TTComboBox cmbList = null)
		{
			try
			{
				if (codePart != null)
				{
					// Both structured encodings give type 2 and spread the head into the boxes;
					// 255 in a head byte means not set and shows as empty text or a default text.
					if (codePart.mPayloadEncoding == LicenseGuard.GetString(10788) || codePart.mPayloadEncoding == LicenseGuard.GetString(10798))
					{
						cmbCodeType.SelectedKey = 2;
						txbStartCode.Text = FormatCodeByte(codePart.Code[2]);
						if (codePart.Code[4] == 255)
						{
							txbEndCode.Text = "";
						}
						else
						{
							txbEndCode.Text = FormatCodeByte(codePart.Code[4]);
						}
						if (codePart.Code[3] == 255)
						{
							txbFieldA.Text = LicenseGuard.GetString(648);
						}
						else
						{
							txbFieldA.Text = codePart.Code[3].ToString();
						}
						if (codePart.Code[7] == 255)
						{
							txbFieldB.Text = LicenseGuard.GetString(294);
						}
						else
						{
							txbFieldB.Text = codePart.Code[7].ToString();
						}
						if (codePart.Code[8] == 255)
						{
							txbFieldC.Text = "";
						}
						else
						{
							txbFieldC.Text = codePart.Code[8].ToString();
						}
					}
					else if (codePart.mPayloadEncoding == LicenseGuard.GetString(10808))
					{
						// Without a list box the fixed type cannot be shown, so the part's type
						// stays as it was.
						if (cmbList == null)
						{
							return;
						}
						cmbCodeType.SelectedKey = 3;
						// The fixed value is the first byte after the 10-byte head, where
						// BuildTablePart and BuildPowerPart write it.
						cmbList.SelectedKey = codePart.Code[10];
					}
					else
					{
						// Any other encoding is the position type, whose encoding holds the part's
						// text, as BuildTablePart type 1 stores it.
						cmbCodeType.SelectedKey = 1;
						txbPayload.Text = codePart.mPayloadEncoding;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowReceiveCodeDetails(ReceiveCodePart codePart, TTComboBox cmbCodeType, System.Windows.Forms.TextBox txbStartCode, System.Windows.Forms.TextBox txbEndCode, System.Windows.Forms.TextBox txbFieldA, System.Windows.Forms.TextBox txbFieldB, System.Windows.Forms.TextBox txbFieldC, System.Windows.Forms.TextBox txbPayload)
		{
			try
			{
				if (codePart != null)
				{
					if (codePart.mPayloadEncoding == LicenseGuard.GetString(10788) || codePart.mPayloadEncoding == LicenseGuard.GetString(10798))
					{
						// Structured end-of-line parts use the same loader, which selects type 2.
						FillReceiveCodeFields(codePart, cmbCodeType, txbStartCode, txbEndCode, txbFieldA, txbFieldB, txbFieldC, txbPayload, null);
					}
					else if (codePart.mPayloadEncoding == LicenseGuard.GetString(10808))
					{
						// The whole code is decoded as ASCII into the ASCII box of the part shown.
						cmbCodeType.SelectedKey = 5;
						(cmbCodeType == cmbLine1Type ? txtLine1Ascii : txtLine2Ascii).Text = System.Text.Encoding.ASCII.GetString(codePart.Code);
					}
					else
					{
						// Any other encoding is type 4 and is shown as text, as BuildLinePart
						// stores it.
						cmbCodeType.SelectedKey = 4;
						txbPayload.Text = codePart.mPayloadEncoding;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(rcvPart3, cmbZoneType.SelectedKey, grpZonePayload, grpZoneStructured, grpZoneOptions, grpZoneList, null, null);
			// Choosing the structured type (key 2) resets fields A and B to their defaults and
			// puts the serial type's receive stop byte, as a single ASCII character, in the
			// part's end-code box.
			if (cmbZoneType.SelectedKey == 2)
			{
				txtZoneField3.Text = LicenseGuard.GetString(648);
				txtZoneField4.Text = LicenseGuard.GetString(294);
				txtZoneField2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				// Types 1 and 2 also disable the zone's Apply button; None and fixed value leave
				// it as it is.
				OnFifthEditHideOne(sender, args);
				return;
			}
			if (cmbZoneType.SelectedKey == 1)
			{
				OnFifthEditHideOne(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondCodeSelectionChanged(object sender, EventArgs args)
		{
			// Same steps as for the zone part, on the source controls.
			UpdateGroupBoxVisibility(rcvPart4, cmbSourceType.SelectedKey, grpSourcePayload, grpSourceStructured, grpSourceOptions, grpSourceList, null, null);
			if (cmbSourceType.SelectedKey == 2)
			{
				txtSourceField3.Text = LicenseGuard.GetString(648);
				txtSourceField4.Text = LicenseGuard.GetString(294);
				txtSourceField2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnSixthChangeHideTwo(sender, args);
				return;
			}
			if (cmbSourceType.SelectedKey == 1)
			{
				OnSixthChangeHideTwo(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdCodeSelectionChanged(object sender, EventArgs args)
		{
			// Power and volume have no options group and show their extra group instead; here the
			// fixed value type also disables Apply.
			UpdateGroupBoxVisibility(rcvPart5, cmbPowerType.SelectedKey, grpPowerPayload, grpPowerStructured, null, grpPowerList, grpPowerExtra, null);
			if (cmbPowerType.SelectedKey == 2)
			{
				txtPowerField3.Text = LicenseGuard.GetString(648);
				txtPowerField4.Text = LicenseGuard.GetString(294);
				txtPowerField2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnSixthChangeHideThree(sender, args);
				return;
			}
			if (cmbPowerType.SelectedKey == 1 || cmbPowerType.SelectedKey == 3)
			{
				OnSixthChangeHideThree(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(rcvPart6, cmbVolumeType.SelectedKey, grpVolumePayload, grpVolumeStructured, null, grpVolumeList, grpVolumeExtra, null);
			if (cmbVolumeType.SelectedKey == 2)
			{
				txtVolumeField3.Text = LicenseGuard.GetString(648);
				txtVolumeField4.Text = LicenseGuard.GetString(294);
				txtVolumeField2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnFifthChangeHideFour(sender, args);
				return;
			}
			if (cmbVolumeType.SelectedKey == 1 || cmbVolumeType.SelectedKey == 3)
			{
				OnFifthChangeHideFour(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthCodeSelectionChanged(object sender, EventArgs args)
		{
			// The end-of-line parts pass only payload, structured and ASCII groups; types 2, 4 and
			// 5 disable their Apply button.
			UpdateGroupBoxVisibility(rcvPart7, cmbLine1Type.SelectedKey, grpLine1Payload, grpLine1Structured, null, null, null, grpLine1Ascii);
			if (cmbLine1Type.SelectedKey == 2)
			{
				txtLine1Field3.Text = LicenseGuard.GetString(648);
				txtLine1Field4.Text = LicenseGuard.GetString(294);
				txtLine1Field2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnCode5Changed(sender, args);
				return;
			}
			if (cmbLine1Type.SelectedKey == 4 || cmbLine1Type.SelectedKey == 5)
			{
				OnCode5Changed(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthCodeSelectionChanged(object sender, EventArgs args)
		{
			// Same steps as for the first end-of-line part, on the second one's controls.
			UpdateGroupBoxVisibility(rcvPart8, cmbLine2Type.SelectedKey, grpLine2Payload, grpLine2Structured, null, null, null, grpLine2Ascii);
			if (cmbLine2Type.SelectedKey == 2)
			{
				txtLine2Field3.Text = LicenseGuard.GetString(648);
				txtLine2Field4.Text = LicenseGuard.GetString(294);
				txtLine2Field2.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnLine3CodeChanged(sender, args);
				return;
			}
			if (cmbLine2Type.SelectedKey == 4 || cmbLine2Type.SelectedKey == 5)
			{
				OnLine3CodeChanged(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateGroupBoxVisibility(ReceiveCodePart codePart, int selectedKey, System.Windows.Forms.GroupBox grpPayload, System.Windows.Forms.GroupBox grpStructured, System.Windows.Forms.GroupBox grpOptions, System.Windows.Forms.GroupBox grpList, System.Windows.Forms.GroupBox grpExtra, System.Windows.Forms.GroupBox grpAscii)
		{
			// SetControlVisible skips null groups, so each part passes only the groups it has.
			if (selectedKey == 0)
			{
				SetControlVisible(grpPayload, false);
				SetControlVisible(grpStructured, false);
				SetControlVisible(grpOptions, false);
				SetControlVisible(grpExtra, false);
				SetControlVisible(grpList, false);
				SetControlVisible(grpAscii, false);
				SetControlVisible(grpAscii, false);
			}
			else if (selectedKey == 2)
			{
				SetControlVisible(grpPayload, false);
				SetControlVisible(grpStructured, true);
				SetControlVisible(grpOptions, true);
				SetControlVisible(grpExtra, true);
				SetControlVisible(grpList, false);
			}
			if (selectedKey == 1)
			{
				SetControlVisible(grpPayload, true);
				SetControlVisible(grpStructured, false);
				SetControlVisible(grpOptions, true);
				SetControlVisible(grpExtra, true);
				SetControlVisible(grpList, false);
				return;
			}
			if (selectedKey == 3)
			{
				SetControlVisible(grpPayload, false);
				SetControlVisible(grpStructured, false);
				SetControlVisible(grpExtra, false);
				SetControlVisible(grpOptions, false);
				SetControlVisible(grpList, true);
				return;
			}
			// Types 4 and 5 leave the options, extra and list groups as they were; the end-of-line
			// parts that use these types pass null for them.
			if (selectedKey == 4)
			{
				SetControlVisible(grpPayload, true);
				SetControlVisible(grpStructured, false);
				SetControlVisible(grpAscii, false);
				return;
			}
			if (selectedKey == 5)
			{
				SetControlVisible(grpPayload, false);
				SetControlVisible(grpStructured, false);
				SetControlVisible(grpAscii, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetControlVisible(System.Windows.Forms.Control control, bool visible)
		{
			if (control != null)
			{
				control.Visible = visible;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstInputResetStateOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondInputResetStateTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdInputResetStateThree(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthInputResetStateFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthInputResetStateFive(object sender, EventArgs args)
		{
			UpdateStateFive(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthInputResetStateSix(object sender, EventArgs args)
		{
			UpdateStateSix(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSeventhInputResetStateOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstEditStoreAndHide(object sender, EventArgs args)
		{
			// Each store handler reads its box into index 0 of the part's array; a call from code
			// with null args leaves the Apply button as it is.
			zoneField1Bytes[0] = ReadCodeFromTextBox(txtZoneField1);
			if (args != null)
			{
				UpdateStateOne(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondEditStoreAndHide(object sender, EventArgs args)
		{
			zoneField2Bytes[0] = ReadCodeFromTextBox(txtZoneField2);
			if (args != null)
			{
				UpdateStateOne(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdEditHideOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthEditHideOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthEditHideOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthEditHideOne(object sender, EventArgs args)
		{
			UpdateStateOne(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstChangeHideTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondChangeStoreAndHideTwo(object sender, EventArgs args)
		{
			sourceField1Bytes[0] = ReadCodeFromTextBox(txtSourceField1);
			if (args != null)
			{
				UpdateStateTwo(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdChangeStoreAndHideTwo(object sender, EventArgs args)
		{
			sourceField2Bytes[0] = ReadCodeFromTextBox(txtSourceField2);
			if (args != null)
			{
				UpdateStateTwo(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthChangeHideTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthChangeHideTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthChangeHideTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSeventhChangeHideTwo(object sender, EventArgs args)
		{
			UpdateStateTwo(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstChangeHideThree(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondChangeStoreAndHideThree(object sender, EventArgs args)
		{
			powerField1Bytes[0] = ReadCodeFromTextBox(txtPowerField1);
			if (args != null)
			{
				UpdateStateThree(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdChangeStoreAndHideThree(object sender, EventArgs args)
		{
			powerField2Bytes[0] = ReadCodeFromTextBox(txtPowerField2);
			if (args != null)
			{
				UpdateStateThree(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthChangeHideThree(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthChangeHideThree(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthChangeHideThree(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstTextEditStoreBytes(object sender, EventArgs args)
		{
			try
			{
				// For this protocol the whole text becomes the on code and the array is replaced
				// by one of the text's length; otherwise one byte is written in place.
				if (((SerialType)serialType).mProtocolAsString == LicenseGuard.GetString(4750))
				{
					// The sender must be the power text box; OnOkClick passes txtPowerOn.
					powerOnBytes = System.Text.Encoding.ASCII.GetBytes((sender as System.Windows.Forms.TextBox).Text);
				}
				else
				{
					powerOnBytes[0] = ReadCodeFromTextBox(txtPowerOn);
				}
			}
			catch (Exception)
			{
			}
			if (args != null)
			{
				UpdateStateThree(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondTextEditStoreBytes(object sender, EventArgs args)
		{
			try
			{
				if (((SerialType)serialType).mProtocolAsString == LicenseGuard.GetString(4750))
				{
					// Same as for the on code; OnOkClick passes txtPowerOff as sender.
					powerOffBytes = System.Text.Encoding.ASCII.GetBytes((sender as System.Windows.Forms.TextBox).Text);
				}
				else
				{
					powerOffBytes[0] = ReadCodeFromTextBox(txtPowerOff);
				}
			}
			catch (Exception)
			{
			}
			if (args != null)
			{
				UpdateStateThree(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstEditStoreAndHideFour(object sender, EventArgs args)
		{
			volumeField1Bytes[0] = ReadCodeFromTextBox(txtVolumeField1);
			if (args != null)
			{
				UpdateStateFour(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondEditStoreAndHideFour(object sender, EventArgs args)
		{
			volumeField2Bytes[0] = ReadCodeFromTextBox(txtVolumeField2);
			if (args != null)
			{
				UpdateStateFour(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthChangeHideFour(object sender, EventArgs args)
		{
			UpdateStateFour(false);
		}
	}
}
