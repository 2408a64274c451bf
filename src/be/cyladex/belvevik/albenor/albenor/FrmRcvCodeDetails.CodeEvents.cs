/*
 * Parses, stores, decodes and displays the receive codes of a form whose text boxes and grids hold
 * one code per field or row. Text-box handlers parse a single byte into per-field arrays and call
 * UpdateStateFive or UpdateStateSix, and the grid readers turn cell text into code bytes. The
 * decoders turn stored ReceiveCodePart bytes back into row text, chosen by
 * serialType.mProtocolAsString. LoadCodeDisplay fills the form from ReceiveCodeStore into rows
 * that InitializeGrids creates. ApplyCodeToRow, BuildCommandBytes and the Mark methods share a
 * 10-byte command layout and the Tag values 1 and 2 on the cells of dgvCode's first row, which
 * ResetCellColors turns into colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using LicenseChecks;

namespace be.cyladex.belvevik.albenor.albenor
{
	public partial class FrmRcvCodeDetails : Form
	{
		/// <summary>
		/// Stores the parsed byte of txtLine1Field1 in line1Field1Bytes[0]; an unparsable entry
		/// stores 255 and empties the box. A call with null e only refreshes the byte and skips
		/// UpdateStateFive.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode1Validated(object sender, EventArgs e)
		{
			line1Field1Bytes[0] = ReadCodeFromTextBox(txtLine1Field1);
			if (e != null)
			{
				UpdateStateFive(isEnable: false);
			}
		}

		/// <summary>
		/// Same as OnCode1Validated, for txtLine1Field2 and line1Field2Bytes[0].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode2Validated(object sender, EventArgs e)
		{
			line1Field2Bytes[0] = ReadCodeFromTextBox(txtLine1Field2);
			if (e != null)
			{
				UpdateStateFive(isEnable: false);
			}
		}

		/// <summary>
		/// This and the next four Changed handlers store no bytes; every edit only goes through
		/// UpdateStateFive with false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode3Changed(object sender, EventArgs e)
		{
			UpdateStateFive(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode4Changed(object sender, EventArgs e)
		{
			UpdateStateFive(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode5Changed(object sender, EventArgs e)
		{
			UpdateStateFive(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode6Changed(object sender, EventArgs e)
		{
			UpdateStateFive(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCode7Changed(object sender, EventArgs e)
		{
			UpdateStateFive(isEnable: false);
		}

		/// <summary>
		/// Reads txtLine2Field1 into line2Field1Bytes[0], storing 255 and clearing the box when
		/// unparsable, and unless e is null calls UpdateStateSix, the same group as the
		/// Line*CodeChanged handlers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine1CodeValidated(object sender, EventArgs e)
		{
			line2Field1Bytes[0] = ReadCodeFromTextBox(txtLine2Field1);
			if (e != null)
			{
				UpdateStateSix(isEnable: false);
			}
		}

		/// <summary>
		/// Same as OnLine1CodeValidated, for txtLine2Field2 and line2Field2Bytes[0].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine2CodeValidated(object sender, EventArgs e)
		{
			line2Field2Bytes[0] = ReadCodeFromTextBox(txtLine2Field2);
			if (e != null)
			{
				UpdateStateSix(isEnable: false);
			}
		}

		/// <summary>
		/// This and the next four handlers store nothing; every edit only goes through
		/// UpdateStateSix with false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine1CodeChanged(object sender, EventArgs e)
		{
			UpdateStateSix(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine2CodeChanged(object sender, EventArgs e)
		{
			UpdateStateSix(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine3CodeChanged(object sender, EventArgs e)
		{
			UpdateStateSix(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine4CodeChanged(object sender, EventArgs e)
		{
			UpdateStateSix(isEnable: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLine5CodeChanged(object sender, EventArgs e)
		{
			UpdateStateSix(isEnable: false);
		}

		/// <summary>
		/// Reads column 1 of each grid row into codes[row], so codes needs at least one slot per
		/// row and, outside the GetString(4750) protocol, each slot needs at least one byte, as
		/// InitializeGrids allocates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadCodeBytesFromGrid(DataGridView grid, byte[][] codes)
		{
			try
			{
				for (int row = 0; row < grid.Rows.Count; row++)
				{
					// Under this protocol the whole cell text becomes the row's ASCII bytes and
					// replaces the slot; otherwise only byte 0 is set, 255 when the cell does not
					// parse.
					if (serialType.mProtocolAsString == LicenseGuard.GetString(4750))
					{
						codes[row] = GetCellBytes(grid.Rows[row].Cells[1]);
					}
					else
					{
						codes[row][0] = ReadCodeFromCell(grid.Rows[row].Cells[1]);
					}
				}
			}
			catch (CodeFormatException)
			{
				throw;
			}
			catch (Exception)
			{
				// Any other failure, such as a grid with more rows than codes has slots, reaches
				// callers as CodeFormatException, so they only need to catch that one type.
				throw new CodeFormatException();
			}
		}

		/// <summary>
		/// Adds the eight parts to the store in order rcvPart1 to rcvPart8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterReceiveCodeParts()
		{
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart1);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart2);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart3);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart4);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart5);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart6);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart7);
			ReceiveCodeStore.AddSerialRcvCodePartToList(rcvPart8);
		}

		/// <summary>
		/// Chooses the decoder by comparing the protocol string with four strings from
		/// LicenseGuard; a null part or an unmatched protocol yields null, which the Show methods
		/// absorb in their catch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] DecodeReceiveCodes(int count, ReceiveCodePart part)
		{
			if (part == null)
			{
				return null;
			}
			string protocol = serialType.mProtocolAsString;
			if (protocol == LicenseGuard.GetString(4736))
			{
				return DecodeAsciiIndexCodes(count, part.Code);
			}
			if (protocol == LicenseGuard.GetString(4750))
			{
				return DecodeAsciiStrings(count, part.Code);
			}
			if (protocol == LicenseGuard.GetString(4778))
			{
				return DecodeMappedCodes(count, part.Code, part.mPayloadEncoding);
			}
			if (protocol == LicenseGuard.GetString(4768))
			{
				return DecodeIndexedCodes(count, part.Code);
			}
			return null;
		}

		/// <summary>
		/// Entries start at byte 10; each is a length byte followed by that many ASCII bytes.
		/// Example: bytes from 10 of [2,'A','B',0,1,'C'] with count 3 give "AB", "", "C".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] DecodeAsciiStrings(int count, byte[] code)
		{
			string[] result = new string[count];
			int offset = 10;
			for (int i = 0; i < count; i++)
			{
				try
				{
					int length = code[offset];
					offset++;
					if (length > 0)
					{
						byte[] chunk = new byte[length];
						Array.Copy(code, offset, chunk, 0, length);
						result[i] = Encoding.ASCII.GetString(chunk);
					}
					else
					{
						result[i] = "";
					}
					offset += length;
				}
				catch (Exception)
				{
					if (result[i] == null)
					{
						result[i] = "";
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] DecodeMappedCodes(int count, byte[] code, string encoding)
		{
			// Byte 10 follows the 10-byte header and holds the number of entries; entry i is
			// read from code[11 + i]. The loop stops at count or at the end of the code.
			int offset = 11;
			string[] result = new string[count];
			for (int i = 0; i < code.Length - offset && i < count; i++)
			{
				// Entries past the end of code stay null: with a 14-byte code and count 8, only
				// entries 0 to 2 are filled, from bytes 11 to 13.
				result[i] = CodeTextConverter.ToHexText(code[i + offset]);
			}
			return result;
		}

		/// <summary>
		/// Treats code as a reverse table: position i holds the 1-based entry number that byte i
		/// stands for. Example: code[0x31] == 2 sets result[1] to the hex text of 0x31. Zero,
		/// numbers above count and unused entries are skipped, and a later position wins for the
		/// same entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] DecodeIndexedCodes(int count, byte[] code)
		{
			string[] result = new string[count];
			for (int i = 0; i < code.Length; i++)
			{
				if (code[i] > 0 && code[i] <= count)
				{
					result[code[i] - 1] = CodeTextConverter.ToHexText((byte)i);
				}
			}
			return result;
		}

		/// <summary>
		/// Same reverse table as DecodeIndexedCodes, but an entry becomes the one-character ASCII
		/// string of its position, so code[65] == 1 makes result[0] "A".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] DecodeAsciiIndexCodes(int count, byte[] code)
		{
			string[] result = new string[count];
			for (int i = 0; i < code.Length; i++)
			{
				if (code[i] != 0)
				{
					byte index = code[i];
					if (index <= count)
					{
						result[index - 1] = Encoding.ASCII.GetString(new byte[1] { (byte)i });
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes eight decoded source codes into column 1 of dgvSources; a null decode or a
		/// missing row is swallowed and leaves the rows filled so far.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSourceCodes()
		{
			try
			{
				string[] codes = DecodeReceiveCodes(8, ReceiveCodeStore.GetSrcPart());
				for (int i = 0; i < codes.Length; i++)
				{
					dgvSources.Rows[i].Cells[1].Value = codes[i];
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Only amplifier serial types have zones; the count comes from mZoneCount and the rows
		/// from InitializeGrids.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowZoneCodes()
		{
			try
			{
				if (serialType is SerialTypeAmplifier)
				{
					string[] codes = DecodeReceiveCodes(((SerialTypeAmplifier)serialType).mZoneCount, ReceiveCodeStore.GetZonePart());
					for (int i = 0; i < codes.Length; i++)
					{
						dgvZones.Rows[i].Cells[1].Value = codes[i];
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Repaints every cell of dgvCode's first row from its Tag: 2 gets highlightColor, 1
		/// normalColor, any other int is reset to 1. Each Tag must hold a boxed int; a null Tag
		/// throws and the catch stops the loop at that cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetCellColors()
		{
			try
			{
				for (int i = 0; i < dgvCode.Rows[0].Cells.Count; i++)
				{
					if ((int)dgvCode.Rows[0].Cells[i].Tag == 2)
					{
						dgvCode.Rows[0].Cells[i].Style.BackColor = highlightColor;
					}
					else if ((int)dgvCode.Rows[0].Cells[i].Tag == 1)
					{
						dgvCode.Rows[0].Cells[i].Style.BackColor = normalColor;
					}
					else
					{
						dgvCode.Rows[0].Cells[i].Tag = 1;
						dgvCode.Rows[0].Cells[i].Style.BackColor = normalColor;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns 255 for "no value": null or empty text, an ASCII entry that is not a single
		/// printable character, a hex entry that fails to parse, or neither protocol flag set. A
		/// real code of 255 therefore cannot be told apart from an invalid entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte ParseCodeByte(string text)
		{
			if (text == null || text.Length == 0)
			{
				return byte.MaxValue;
			}
			if (serialType.IsAsciiProtocol)
			{
				// Accepts codes 33 to 126 only, so space and control characters count as invalid.
				if (text.Length == 1 && Convert.ToByte(text[0]) > 32 && Convert.ToByte(text[0]) < 127)
				{
					return Encoding.ASCII.GetBytes(text)[0];
				}
			}
			else if (serialType.IsHexProtocol)
			{
				try
				{
					return CodeTextConverter.ParseHex(text);
				}
				catch (HexParseException)
				{
				}
			}
			return byte.MaxValue;
		}

		/// <summary>
		/// Clears the box whenever the result is 255, so the user sees invalid input dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte ReadCodeFromTextBox(TextBox textBox)
		{
			try
			{
				byte value = ParseCodeByte(textBox.Text);
				if (value == byte.MaxValue)
				{
					textBox.Text = "";
				}
				return value;
			}
			catch (Exception)
			{
			}
			return byte.MaxValue;
		}

		/// <summary>
		/// A null Value makes ToString throw; the catch empties the cell and returns 255, the same
		/// as unparsable text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte ReadCodeFromCell(DataGridViewCell cell)
		{
			try
			{
				byte value = ParseCodeByte(cell.Value.ToString());
				if (value == byte.MaxValue)
				{
					cell.Value = "";
				}
				return value;
			}
			catch (Exception)
			{
				if (cell != null)
				{
					cell.Value = "";
				}
			}
			return byte.MaxValue;
		}

		/// <summary>
		/// A null Value yields an empty array instead of an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetCellBytes(DataGridViewCell cell)
		{
			try
			{
				return Encoding.ASCII.GetBytes(cell.Value.ToString());
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}

		/// <summary>
		/// Reads dgvCode's first row up to the first empty cell into bytes, then colors the span
		/// the command selects. Example: row bytes [02,41,42,43,03], command[2]=02, [3]=1, [7]=0,
		/// [4]=03, [8]=255 gives start 0+0+1=1 and end IndexOf(03,1)=4 minus 1=3, marking cells 1
		/// to 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyCodeToRow(byte[] command, bool apply)
		{
			try
			{
				int start = 0;
				int end = 0;
				ResetCellColors();
				List<byte> rowBytes = new List<byte>();
				for (int i = 0; i < dgvCode.Rows[0].Cells.Count; i++)
				{
					if (dgvCode.Rows[0].Cells[i].Value == null || dgvCode.Rows[0].Cells[i].Value.ToString() == "")
					{
						break;
					}
					// A cell holding the LicenseGuard string 2270 counts as 255 so the position
					// still matches the grid column.
					if (dgvCode.Rows[0].Cells[i].Value.ToString() == LicenseGuard.GetString(2270))
					{
						rowBytes.Add(byte.MaxValue);
					}
					else if (serialType.IsAsciiProtocol)
					{
						rowBytes.Add(Convert.ToByte(dgvCode.Rows[0].Cells[i].Value.ToString()[0]));
					}
					else
					{
						rowBytes.Add(CodeTextConverter.ParseHexOrDefault(dgvCode.Rows[0].Cells[i].Value.ToString(), byte.MaxValue));
					}
				}
				try
				{
					// The span starts one past the n-th occurrence of the start byte, shifted by
					// the offset in command[7] unless that is 255; when the start byte is not
					// found nothing is marked.
					start = FindNthIndex(rowBytes, command[2], command[3]);
					if (command[7] != byte.MaxValue)
					{
						start += command[7];
					}
					start++;
				}
				catch (CodeLookupException)
				{
					return;
				}
				// An end byte of 255 means none, and then the span runs to the last filled cell.
				end = ((command[4] != byte.MaxValue) ? rowBytes.IndexOf(command[4], start) : (-1));
				if (end == -1)
				{
					end = rowBytes.Count;
				}
				end--;
				if (end - start < 0)
				{
					return;
				}
				// command[8] caps how many cells are marked; 255 allows up to 255.
				for (int j = start; j <= end && j - start < command[8]; j++)
				{
					MarkCell(j, apply);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the index of the occurrence-th match of value, counting from 1; 255 as
		/// occurrence means the first. Example: [5,7,5,5], value 5, occurrence 2 returns 2. A value
		/// of 255, occurrence 0 or too few matches throws CodeLookupException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FindNthIndex(List<byte> bytes, byte value, int occurrence)
		{
			if (value == byte.MaxValue)
			{
				throw new CodeLookupException();
			}
			if (occurrence == byte.MaxValue)
			{
				occurrence = 1;
			}
			int count = 1;
			for (int i = 0; i < bytes.Count; i++)
			{
				if (bytes[i] == value)
				{
					if (count == occurrence)
					{
						return i;
					}
					count++;
				}
			}
			throw new CodeLookupException();
		}

		/// <summary>
		/// position is 1-based text; a non-number leaves only the reset colors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkSingleCell(string position, bool apply)
		{
			ResetCellColors();
			try
			{
				MarkCell(Convert.ToInt32(position) - 1, apply);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Marks every cell from the 1-based position to the end of the row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkCellsFrom(string position, bool apply)
		{
			ResetCellColors();
			try
			{
				for (int i = Convert.ToInt32(position) - 1; i < dgvCode.Rows[0].Cells.Count; i++)
				{
					MarkCell(i, apply);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// With apply, a cell tagged 2 gets Tag 1, highlightColor and sets cellsChanged; other tags
		/// are left alone. Without apply, the cell only turns yellow with its Tag kept, so the next
		/// ResetCellColors restores it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkCell(int index, bool apply)
		{
			try
			{
				if (apply)
				{
					if ((int)dgvCode.Rows[0].Cells[index].Tag == 2)
					{
						cellsChanged = true;
						dgvCode.Rows[0].Cells[index].Tag = 1;
						dgvCode.Rows[0].Cells[index].Style.BackColor = highlightColor;
					}
				}
				else
				{
					dgvCode.Rows[0].Cells[index].Style.BackColor = Color.Yellow;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds the layout ApplyCodeToRow reads: [2] start byte, [3] occurrence, [4] end byte,
		/// [7] offset, [8] maximum length, with 1, 0 and 255 as the fallbacks passed to
		/// ParseByteOrDefault. length must be at least 10.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] BuildCommandBytes(int length, byte startByte, string occurrence, byte endByte, byte byte5, byte byte6, string offset, string maxLength)
		{
			byte[] command = new byte[length];
			command[0] = 0;
			command[1] = byte.MaxValue;
			command[2] = startByte;
			command[3] = CodeTextConverter.ParseByteOrDefault(occurrence, 1);
			command[4] = endByte;
			command[5] = byte5;
			command[6] = byte6;
			command[7] = CodeTextConverter.ParseByteOrDefault(offset, 0);
			command[8] = CodeTextConverter.ParseByteOrDefault(maxLength, byte.MaxValue);
			command[9] = 0;
			return command;
		}

		/// <summary>
		/// Creates eight source rows and one byte slot per row, the shape ReadCodeBytesFromGrid
		/// expects, and zone rows for amplifiers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeGrids()
		{
			dgvSources.Rows.Add(8);
			sourceCodeBytes = new byte[dgvSources.Rows.Count][];
			for (int i = 0; i < dgvSources.Rows.Count; i++)
			{
				sourceCodeBytes[i] = new byte[1];
			}
			if (serialType is SerialTypeAmplifier)
			{
				// DataGridView's Rows.Add throws for a count below 1, so zero zones adds no rows.
				if (((SerialTypeAmplifier)serialType).mZoneCount != 0)
				{
					dgvZones.Rows.Add(((SerialTypeAmplifier)serialType).mZoneCount);
				}
				zoneCodeBytes = new byte[dgvZones.Rows.Count][];
				for (int j = 0; j < dgvZones.Rows.Count; j++)
				{
					zoneCodeBytes[j] = new byte[1];
				}
			}
			FillGridLabels();
		}

		/// <summary>
		/// Any exception ends the method early, so labels after it and the power combo items are
		/// not added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillGridLabels()
		{
			try
			{
				if (serialType is SerialTypeAmplifier)
				{
					for (int i = 0; i < ((SerialTypeAmplifier)serialType).mZoneCount; i++)
					{
						dgvZones.Rows[i].Cells[0].Value = (LicenseGuard.GetString(10818) + (i + 1)).ToString();
						cmbZone.AddItem(new CmbObject(i, (LicenseGuard.GetString(10818) + (i + 1)).ToString()));
						dgvZones.Rows[i].Cells[1].Value = (i + 1).ToString();
					}
				}
				for (int j = 0; j < 8; j++)
				{
					// Input names are keyed from 1; combo item keys are the 0-based row index.
					if (serialType is SerialTypeAmplifier && ((SerialTypeAmplifier)serialType).GetInputs().ContainsKey(j + 1))
					{
						string inputName = ((SerialTypeAmplifier)serialType).GetInputs()[j + 1].ToString();
						// An unnamed input shows its number and gets no cmbSource item.
						if (inputName == "")
						{
							dgvSources.Rows[j].Cells[0].Value = j + 1;
						}
						else
						{
							dgvSources.Rows[j].Cells[0].Value = inputName;
							cmbSource.AddItem(new CmbObject(j, inputName));
						}
						dgvSources.Rows[j].Cells[1].Value = (j + 1).ToString();
					}
					else
					{
						dgvSources.Rows[j].Cells[0].Value = (j + 1).ToString();
						dgvSources.Rows[j].Cells[1].Value = (j + 1).ToString();
					}
				}
				// Keys 1 and 0 here are the values LoadCodeDisplay selects from the first power
				// code byte.
				cmbPower.AddItem(new CmbObject(1, resourceManager.GetString(LicenseGuard.GetString(10246))));
				cmbPower.AddItem(new CmbObject(0, resourceManager.GetString(LicenseGuard.GetString(10236))));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Order matters: each FillReceiveCodeFields runs before its Show method or power and
		/// volume block, which then overwrite parts of what it set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCodeDisplay()
		{
			LoadCodeIntoGrid();
			FillReceiveCodeFields(ReceiveCodeStore.GetZonePart(), cmbZoneType, txtZoneField1, txtZoneField2, txtZoneField3, txtZoneField4, txtZoneField5, txtZoneField6, cmbZone);
			ShowZoneCodes();
			FillReceiveCodeFields(ReceiveCodeStore.GetSrcPart(), cmbSourceType, txtSourceField1, txtSourceField2, txtSourceField3, txtSourceField4, txtSourceField5, txtSourceField6, cmbSource);
			ShowSourceCodes();
			FillReceiveCodeFields(ReceiveCodeStore.GetPwrPart(), cmbPowerType, txtPowerField1, txtPowerField2, txtPowerField3, txtPowerField4, txtPowerField5, txtPowerField6, cmbPower);
			try
			{
				if (ReceiveCodeStore.GetPwrPart() != null)
				{
					// In this mode the first code byte picks the cmbPower item: 0 selects key 0,
					// anything else key 1.
					if (ReceiveCodeStore.GetPwrPayloadEncoding() == LicenseGuard.GetString(10808) && ReceiveCodeStore.GetPwrPart().mPayloadEncoding == LicenseGuard.GetString(10788))
					{
						cmbPowerType.SelectedKey = 3;
						if (ReceiveCodeStore.GetPwrCodebytes()[0] == 0)
						{
							cmbPower.SelectedKey = 0;
						}
						else
						{
							cmbPower.SelectedKey = 1;
						}
					}
					else if (ReceiveCodeStore.GetPwrPayloadEncoding() == LicenseGuard.GetString(10798))
					{
						// Outside the GetString(4750) protocol, the off and on codes are single
						// bytes at 10 and 11; under it they are two length-prefixed ASCII strings.
						if (serialType.mProtocolAsString != LicenseGuard.GetString(4750))
						{
							txtPowerOff.Text = FormatCodeByte(ReceiveCodeStore.GetPwrCodebytes()[10]);
							txtPowerOn.Text = FormatCodeByte(ReceiveCodeStore.GetPwrCodebytes()[11]);
						}
						else
						{
							string[] powerCodes = DecodeAsciiStrings(2, ReceiveCodeStore.GetPwrCodebytes());
							txtPowerOff.Text = powerCodes[0];
							txtPowerOn.Text = powerCodes[1];
						}
					}
					else if (serialType.CarrierType == CarrierType.IP)
					{
						// Scans a reverse table: the last index holding 1 becomes the on code and
						// the first index holding 0 the off code, but any later 0 resets off to
						// FormatCodeByte(0). Example: [5,0,1,0] sets off to 1, on to 2, then off
						// to 0.
						bool offCodeFound = false;
						for (int index = 0; index < ReceiveCodeStore.GetPwrLength(); index++)
						{
							if (ReceiveCodeStore.GetPwrCodebytes()[index] == 1)
							{
								txtPowerOn.Text = FormatCodeByte((byte)index);
							}
							else if (ReceiveCodeStore.GetPwrCodebytes()[index] == 0)
							{
								if (!offCodeFound)
								{
									txtPowerOff.Text = FormatCodeByte((byte)index);
									offCodeFound = true;
								}
								else if (offCodeFound)
								{
									txtPowerOff.Text = FormatCodeByte(0);
								}
							}
						}
					}
					else
					{
						// Otherwise byte 0 is the off code and byte 1 the on code.
						txtPowerOff.Text = FormatCodeByte(ReceiveCodeStore.GetPwrCodebytes()[0]);
						txtPowerOn.Text = FormatCodeByte(ReceiveCodeStore.GetPwrCodebytes()[1]);
					}
				}
			}
			catch (Exception)
			{
			}
			FillReceiveCodeFields(ReceiveCodeStore.GetVolPart(), cmbVolumeType, txtVolumeField1, txtVolumeField2, txtVolumeField3, txtVolumeField4, txtVolumeField5, txtVolumeField6, null);
			try
			{
				// Defaults shown when the volume part is missing or its branch fails.
				txtVolumeMin.Text = LicenseGuard.GetString(294);
				txtVolumeMax.Text = LicenseGuard.GetString(10778);
				if (ReceiveCodeStore.GetVolPart() != null)
				{
					// The first code byte picks the direction: 0 selects index 1, anything else
					// index 0.
					if (ReceiveCodeStore.GetVolPayloadEncoding() == LicenseGuard.GetString(10808))
					{
						cmbVolumeType.SelectedKey = 3;
						if (ReceiveCodeStore.GetVolCodebytes()[0] == 0)
						{
							cmbVolumeDirection.SelectedIndex = 1;
						}
						else
						{
							cmbVolumeDirection.SelectedIndex = 0;
						}
					}
					else if (ReceiveCodeStore.GetVolPayloadEncoding() == LicenseGuard.GetString(10798))
					{
						// A value 8 at byte 10 marks two floats, the minimum at 11 and the maximum
						// at 15, read in machine byte order.
						if (ReceiveCodeStore.GetVolCodebytes()[10] == 8)
						{
							double volume = BitConverter.ToSingle(ReceiveCodeStore.GetVolCodebytes(), 11);
							txtVolumeMin.Text = volume.ToString(LicenseGuard.GetString(10832));
							volume = BitConverter.ToSingle(ReceiveCodeStore.GetVolCodebytes(), 15);
							txtVolumeMax.Text = volume.ToString(LicenseGuard.GetString(10832));
						}
					}
					else if (ReceiveCodeStore.GetVolPayloadEncoding() == LicenseGuard.GetString(10788))
					{
						ShowVolumeSteps(ReceiveCodeStore.GetVolCodebytes(), 10);
					}
					else if (serialType.mProtocolAsString == LicenseGuard.GetString(4778))
					{
						if (ReceiveCodeStore.GetVolCodebytes()[10] == 8)
						{
							float volumeValue = BitConverter.ToSingle(ReceiveCodeStore.GetVolCodebytes(), 11);
							txtVolumeMin.Text = volumeValue.ToString(LicenseGuard.GetString(10832));
							volumeValue = BitConverter.ToSingle(ReceiveCodeStore.GetVolCodebytes(), 15);
							txtVolumeMax.Text = volumeValue.ToString(LicenseGuard.GetString(10832));
						}
					}
					else
					{
						// The comparison does not use i, so every pass writes the same values:
						// byte 10 below the last byte gives max Length-10, otherwise min
						// Length-10. Example: a 15-byte code rising from 0 to 4 shows max "5".
						int stepCount = 0;
						for (int i = 0; i < ReceiveCodeStore.GetVolCodebytes().Length; i++)
						{
							if (ReceiveCodeStore.GetVolCodebytes()[10] < ReceiveCodeStore.GetVolCodebytes()[ReceiveCodeStore.GetVolCodebytes().Length - 1])
							{
								stepCount = ReceiveCodeStore.GetVolCodebytes().Length - 10;
								txtVolumeMin.Text = LicenseGuard.GetString(294);
								txtVolumeMax.Text = stepCount.ToString();
							}
							else
							{
								stepCount = ReceiveCodeStore.GetVolCodebytes().Length - 10;
								txtVolumeMin.Text = stepCount.ToString();
								txtVolumeMax.Text = LicenseGuard.GetString(294);
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			// Line parts are shown after power and volume, each with its own six fields.
			ShowReceiveCodeDetails(ReceiveCodeStore.GetLine1Part(), cmbLine1Type, txtLine1Field1, txtLine1Field2, txtLine1Field3, txtLine1Field4, txtLine1Field5, txtLine1Field6);
			ShowReceiveCodeDetails(ReceiveCodeStore.GetLine2Part(), cmbLine2Type, txtLine2Field1, txtLine2Field2, txtLine2Field3, txtLine2Field4, txtLine2Field5, txtLine2Field6);
		}
	}
}
