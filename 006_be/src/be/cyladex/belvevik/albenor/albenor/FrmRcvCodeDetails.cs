using System;
using System.Runtime.CompilerServices;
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillProtocolOptions(TTComboBox comboBox)
		{
			// Key 0 is always listed. ASCII protocols also get keys 2, 4 and 5, hex protocols get
			// only 4 and 5, and any other protocol offers key 0 alone.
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
				cmbCodeType1.SelectedKey = 0;
				cmbCodeType2.SelectedKey = 0;
				cmbCodeType3.SelectedKey = 0;
				cmbCodeType4.SelectedKey = 0;
				cmbCodeType5.SelectedKey = 0;
				cmbCodeType6.SelectedKey = 0;
				txbInitialText1.Text = LicenseGuard.GetString(294);
				txbInitialText2.Text = LicenseGuard.GetString(10778);
				txbSecondText.Text = LicenseGuard.GetString(294);
				txbFirstText.Text = LicenseGuard.GetString(648);
				rbnOptionA.Checked = true;
				rbnOptionB.Checked = false;
				txbSampleCode.Visible = false;
				lblSampleCode.Visible = false;
				dgvCode.ReadOnly = false;
				// For ASCII protocols the grid is read-only and the sample text box is shown, so
				// the code is entered as text rather than cell by cell.
				if (((SerialType)serialType).IsAsciiProtocol)
				{
					txbSampleCode.Visible = true;
					lblSampleCode.Visible = true;
					dgvCode.ReadOnly = true;
				}
				// The grid is rebuilt after the visibility flags are set; the empty catch hides
				// any failure in either call.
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
			// Only hex protocols build the grid here; for other protocols the existing rows and
			// columns stay as they are.
			if (((SerialType)serialType).IsHexProtocol)
			{
				if (dgvCode.Rows.Count > 0)
				{
					dgvCode.Rows.Clear();
				}
				if (dgvCode.Columns.Count > 0)
				{
					dgvCode.Columns.Clear();
				}
				// The editing handler is added again on each call, so building the grid twice
				// makes it run more than once per edit.
				dgvCode.EditingControlShowing += OnCodeGridEditingControlShowing;
				// The grid has a fixed 200 columns, headed 1 to 200 but named with a zero-based
				// suffix, so header "1" belongs to the column whose name ends in 0.
				for (int i = 0; i < 200; i++)
				{
					System.Windows.Forms.DataGridViewColumn dataGridViewColumn = new System.Windows.Forms.DataGridViewColumn();
					System.Windows.Forms.DataGridViewTextBoxCell cellTemplate = new System.Windows.Forms.DataGridViewTextBoxCell();
					dataGridViewColumn.CellTemplate = cellTemplate;
					dataGridViewColumn.HeaderText = (i + 1).ToString();
					dataGridViewColumn.Name = LicenseGuard.GetString(10612) + i.ToString();
					dataGridViewColumn.Visible = true;
					dataGridViewColumn.Width = 30;
					dgvCode.Columns.Add(dataGridViewColumn);
				}
				dgvCode.Rows.Add();
				for (int j = 0; j < dgvCode.Rows[0].Cells.Count; j++)
				{
					// Tag 1 marks an unused cell and Tag 2 a used one; the loading code relies on
					// these values.
					dgvCode.Rows[0].Cells[j].Tag = 1;
					dgvCode.Rows[0].Cells[j].Style.BackColor = unusedCellColor;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCodeIntoGrid()
		{
			try
			{
				txbDisplayName.Text = ReceiveCodeStore.GetStringDispName();
				if (ReceiveCodeStore.GetStringPart() != null)
				{
					byte[] stringCodebytes = ReceiveCodeStore.GetStringCodebytes();
					txbSampleCode.Text = System.Text.Encoding.ASCII.GetString(stringCodebytes);
					// The loop runs to GetStringLength(), not to the byte array's length, and
					// indexes grid cells directly; a length above 200, or above the array size,
					// throws and is swallowed by the empty catch, leaving the grid part-filled.
					for (int i = 0; i < ReceiveCodeStore.GetStringLength(); i++)
					{
						// Bytes 255, 254 and 252 in the stored string code mark cells that carry
						// no code byte; they get Tag 1 and the unused colour, every other byte
						// gets Tag 2 and the used colour.
						if (stringCodebytes[i] == 255 || stringCodebytes[i] == 254 || stringCodebytes[i] == 252)
						{
							dgvCode.Rows[0].Cells[i].Tag = 1;
							dgvCode.Rows[0].Cells[i].Value = LicenseGuard.GetString(2270);
							dgvCode.Rows[0].Cells[i].Style.BackColor = unusedCellColor;
						}
						else
						{
							dgvCode.Rows[0].Cells[i].Tag = 2;
							dgvCode.Rows[0].Cells[i].Style.BackColor = usedCellColor;
							// For the two protocols named by these strings the used cell keeps its
							// Tag and colour but gets no hex text, so only the other protocols
							// show hex values here.
							if (((SerialType)serialType).mProtocolAsString != LicenseGuard.GetString(4736) && ((SerialType)serialType).mProtocolAsString != LicenseGuard.GetString(4750))
							{
								dgvCode.Rows[0].Cells[i].Value = ByteToHex(stringCodebytes[i]);
							}
						}
					}
				}
				if (ReceiveCodeStore.GetSamplePart() != null)
				{
					// isLoadingSample stays true while the grid is filled from the sample, so
					// handlers that check it can tell a load from user edits. If a cell write
					// throws, the catch skips the reset and the flag stays true.
					isLoadingSample = true;
					byte[] sampleCodebytes = ReceiveCodeStore.GetSampleCodebytes();
					for (int j = 0; j < sampleCodebytes.Length; j++)
					{
						// In the sample only 255 marks an empty cell; 254 and 252 are shown as
						// characters or hex like any other byte.
						if (sampleCodebytes[j] == 255)
						{
							dgvCode.Rows[0].Cells[j].Value = LicenseGuard.GetString(2270);
						}
						else if (((SerialType)serialType).IsAsciiProtocol)
						{
							// ASCII protocols show each sample byte as a character, other
							// protocols as hex text; for example 0x41 is shown as 'A' in ASCII
							// mode.
							dgvCode.Rows[0].Cells[j].Value = System.Convert.ToChar(sampleCodebytes[j]);
						}
						else
						{
							dgvCode.Rows[0].Cells[j].Value = ByteToHex(sampleCodebytes[j]);
						}
					}
					// The sample text box is set after the grid, so both always show the same
					// bytes.
					txbSampleCode.Text = System.Text.Encoding.ASCII.GetString(sampleCodebytes);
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
					// Both encodings handled here use a fixed byte layout: index 2 holds the start
					// code, 3 and 4 hold field A and the end code, and 7 and 8 hold fields B and
					// C. A value of 255 in these places means the field is unset and shows a
					// default text or an empty box.
					if (codePart.mPayloadEncoding == LicenseGuard.GetString(10788) || codePart.mPayloadEncoding == LicenseGuard.GetString(10798))
					{
						cmbCodeType.SelectedKey = 2;
						txbStartCode.Text = ByteToCode(codePart.Code[2]);
						if (codePart.Code[4] == 255)
						{
							txbEndCode.Text = "";
						}
						else
						{
							txbEndCode.Text = ByteToCode(codePart.Code[4]);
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
						// The list form needs a list combo box; without one the method leaves the
						// fields untouched instead of selecting key 3.
						if (cmbList == null)
						{
							return;
						}
						cmbCodeType.SelectedKey = 3;
						// The list entry is chosen by the byte at index 10 of the code.
						cmbList.SelectedKey = codePart.Code[10];
					}
					else
					{
						// Any other encoding counts as free text: the encoding string is itself
						// the payload shown.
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
						FillReceiveCodeFields(codePart, cmbCodeType, txbStartCode, txbEndCode, txbFieldA, txbFieldB, txbFieldC, txbPayload, null);
					}
					else if (codePart.mPayloadEncoding == LicenseGuard.GetString(10808))
					{
						// This branch always writes to the sixth part's controls, whatever
						// controls were passed in, and decodes the whole code as ASCII.
						cmbCodeType6.SelectedKey = 5;
						txbAsciiCode6.Text = System.Text.Encoding.ASCII.GetString(codePart.Code);
					}
					else
					{
						// Free text here selects key 4, where FillReceiveCodeFields selects key 1
						// for the same case.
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
			UpdateGroupBoxVisibility(codePart1, cmbCodeType1.SelectedKey, grpPayload1, grpStructured1, grpOptions1, grpList1, null, null);
			// Choosing the structured type (key 2) resets fields A and B to their defaults and
			// shows the serial type's receive stop byte as a single ASCII character.
			if (cmbCodeType1.SelectedKey == 2)
			{
				txbFieldA1.Text = LicenseGuard.GetString(648);
				txbFieldB1.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnFifthEditHideOne(sender, args);
				return;
			}
			if (cmbCodeType1.SelectedKey == 1)
			{
				OnFifthEditHideOne(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(codePart2, cmbCodeType2.SelectedKey, grpPayload2, grpStructured2, grpOptions2, grpList2, null, null);
			if (cmbCodeType2.SelectedKey == 2)
			{
				txbFieldA2.Text = LicenseGuard.GetString(648);
				txbFieldB2.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnSixthChangeHideTwo(sender, args);
				return;
			}
			if (cmbCodeType2.SelectedKey == 1)
			{
				OnSixthChangeHideTwo(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(codePart3, cmbCodeType3.SelectedKey, grpPayload3, grpStructured3, null, grpList3, grpExtra3, null);
			if (cmbCodeType3.SelectedKey == 2)
			{
				txbFieldA3.Text = LicenseGuard.GetString(648);
				txbFieldB3.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnSixthChangeHideThree(sender, args);
				return;
			}
			if (cmbCodeType3.SelectedKey == 1 || cmbCodeType3.SelectedKey == 3)
			{
				OnSixthChangeHideThree(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFourthCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(codePart4, cmbCodeType4.SelectedKey, grpPayload4, grpStructured4, null, grpList4, grpExtra4, null);
			if (cmbCodeType4.SelectedKey == 2)
			{
				txbFieldA4.Text = LicenseGuard.GetString(648);
				txbFieldB4.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnFifthChangeHideFour(sender, args);
				return;
			}
			if (cmbCodeType4.SelectedKey == 1 || cmbCodeType4.SelectedKey == 3)
			{
				OnFifthChangeHideFour(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFifthCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(codePart5, cmbCodeType5.SelectedKey, grpPayload5, grpStructured5, null, null, null, grpAscii5);
			if (cmbCodeType5.SelectedKey == 2)
			{
				txbFieldA5.Text = LicenseGuard.GetString(648);
				txbFieldB5.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnCode5Changed(sender, args);
				return;
			}
			if (cmbCodeType5.SelectedKey == 4 || cmbCodeType5.SelectedKey == 5)
			{
				OnCode5Changed(sender, args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSixthCodeSelectionChanged(object sender, EventArgs args)
		{
			UpdateGroupBoxVisibility(codePart6, cmbCodeType6.SelectedKey, grpPayload6, grpStructured6, null, null, null, grpAscii6);
			if (cmbCodeType6.SelectedKey == 2)
			{
				txbFieldA6.Text = LicenseGuard.GetString(648);
				txbFieldB6.Text = LicenseGuard.GetString(294);
				txbStopByte.Text = System.Text.Encoding.ASCII.GetString(new byte[]
				{
					((SerialType)serialType).mRecByteStop
				});
				OnLine3CodeChanged(sender, args);
				return;
			}
			if (cmbCodeType6.SelectedKey == 4 || cmbCodeType6.SelectedKey == 5)
			{
				OnLine3CodeChanged(sender, args);
			}
		}

		/// <summary>
		/// Null group boxes are passed for the groups a part lacks, and SetControlVisible skips
		/// them. Keys 0 and 2 fall through to the later checks, which match no other key, so each
		/// key sets its own groups only once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateGroupBoxVisibility(ReceiveCodePart codePart, int selectedKey, System.Windows.Forms.GroupBox grpPayload, System.Windows.Forms.GroupBox grpStructured, System.Windows.Forms.GroupBox grpOptions, System.Windows.Forms.GroupBox grpList, System.Windows.Forms.GroupBox grpExtra, System.Windows.Forms.GroupBox grpAscii)
		{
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
			// Keys 4 and 5 change only the payload, structured and ASCII groups; the options,
			// extra and list groups keep their last state.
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
			codeBytes1A[0] = ReadCodeFromTextBox(txbCodeByte1A);
			// These handlers are also called with null args to store the byte alone; only a real
			// event resets the state flag.
			if (args != null)
			{
				UpdateStateOne(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondEditStoreAndHide(object sender, EventArgs args)
		{
			codeBytes1B[0] = ReadCodeFromTextBox(txbCodeByte1B);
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
			codeBytes2A[0] = ReadCodeFromTextBox(txbCodeByte2A);
			if (args != null)
			{
				UpdateStateTwo(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdChangeStoreAndHideTwo(object sender, EventArgs args)
		{
			codeBytes2B[0] = ReadCodeFromTextBox(txbCodeByte2B);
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
			codeBytes3A[0] = ReadCodeFromTextBox(txbCodeByte3A);
			if (args != null)
			{
				UpdateStateThree(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThirdChangeStoreAndHideThree(object sender, EventArgs args)
		{
			codeBytes3B[0] = ReadCodeFromTextBox(txbCodeByte3B);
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
				// For the protocol named by this string the whole text box is stored as ASCII
				// bytes and the array is replaced. Otherwise only the first byte of the existing
				// array is overwritten, so that array must already hold at least one element.
				if (((SerialType)serialType).mProtocolAsString == LicenseGuard.GetString(4750))
				{
					firstTextBytes = System.Text.Encoding.ASCII.GetBytes((sender as System.Windows.Forms.TextBox).Text);
				}
				else
				{
					firstTextBytes[0] = ReadCodeFromTextBox(txbFirstText);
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
					secondTextBytes = System.Text.Encoding.ASCII.GetBytes((sender as System.Windows.Forms.TextBox).Text);
				}
				else
				{
					secondTextBytes[0] = ReadCodeFromTextBox(txbSecondText);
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
			// This handler resets state three, though its name refers to part four.
			UpdateStateThree(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFirstEditStoreAndHideFour(object sender, EventArgs args)
		{
			codeBytes4A[0] = ReadCodeFromTextBox(txbCodeByte4A);
			if (args != null)
			{
				UpdateStateFour(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSecondEditStoreAndHideFour(object sender, EventArgs args)
		{
			stopBytes[0] = ReadCodeFromTextBox(txbStopByte);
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
