/*
 * Handles edits to a pulse-counting sensor's settings on the input definition form, and creates
 * and loads the interface shown in its controls. Each sensor handler returns early while InitForm
 * or mButtonChanged is set. Otherwise it calls UpdateMaxPreview with the sensor's type before
 * anything is written. If that call accepts, the control value goes into the current sensor and
 * InitSensorPresets refreshes the presets; if it refuses, a message is shown and the control is
 * set back from the sensor. The time base combo is rebuilt by FillCmbTimeBase, and its item set
 * depends on whether real time is shown.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.belvevik.albenor;
using be.cyladex.belvevik.usercontrols;

namespace be.cyladex.belvevik.forms
{
	public partial class FormInputDef : Form
	{
		private void txbPulsesPerUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;

			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			if (UpdateMaxPreview(sensor.GetSensType()))
			{
				// The sensor is changed only after UpdateMaxPreview accepts the new configuration.
				// On refusal the control is set back from the sensor so the form and the model
				// stay the same. Text that is not a number is set back from the sensor.
				float pulses;
				if (float.TryParse(txbPulsesPerUnit.Text, out pulses)) sensor.PulseCountPerTotalUnit = pulses;
				else txbPulsesPerUnit.Text = sensor.PulseCountPerTotalUnit.ToString();
				InitSensorPresets(sensor);
			}
			else
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbPulsesPerUnit.Text = sensor.PulseCountPerTotalUnit.ToString();
			}
		}

		/// <summary>
		/// Same accept-or-restore pattern as the pulses field, for the number of decimals kept on
		/// the sensor.
		/// </summary>
		private void udDecimalPlacesPulse_ValueChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;

			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			if (UpdateMaxPreview(sensor.GetSensType()))
			{
				sensor.mDecimals = (int)udDecimalPlacesPulse.Value;
				InitSensorPresets(sensor);
			}
			else
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				udDecimalPlacesPulse.Value = (decimal)sensor.mDecimals;
			}
		}

		/// <summary>
		/// This handler has no InitForm or mButtonChanged check, so it also runs whenever Checked
		/// is set from code.
		/// </summary>
		private void chbShowRealTime_CheckedChanged(object sender, EventArgs e)
		{
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			// For sensor type 9 the real-time unit fields are left alone, and the time base combo
			// is locked while real time is shown.
			if (sensor.GetSensType() != 9)
			{
				lblRealTimeUnit.Visible = chbShowRealTime.Checked;
				lblRTUnitsPerUnit.Visible = chbShowRealTime.Checked;
				txbRealTimeUnit.Visible = chbShowRealTime.Checked;
				txbRTUnitsPerUnit.Visible = chbShowRealTime.Checked;
			}
			else
			{
				cmbTimeBase.Enabled = !chbShowRealTime.Checked;
			}

			FillCmbTimeBase(chbShowRealTime.Checked);
			// The default time base follows the item set FillCmbTimeBase builds: with real time
			// shown the list holds 1 to 4 and 3 is chosen; without it the list holds 4 and 5 and 4
			// is chosen.
			int num = 4;
			if (chbShowRealTime.Checked) num = 3;

			for (int i = 0; i < cmbTimeBase.Items.Count; i++)
			{
				if (((CmbObject)cmbTimeBase.Items[i]).Index == num)
				{
					// The selection handler is detached so that changing the selection here does
					// not run a separate preview and write TimeBase before this method decides.
					cmbTimeBase.SelectedIndexChanged -= cmbTimeBase_SelectedIndexChanged;
					cmbTimeBase.SelectedIndex = i;
					cmbTimeBase.SelectedIndexChanged += cmbTimeBase_SelectedIndexChanged;
					break;
				}
			}

			if (UpdateMaxPreview(sensor.GetSensType()))
			{
				sensor.ShowRealTime = chbShowRealTime.Checked;
				sensor.TimeBase = num;
				// Switching the real-time mode clears the day and night values together with the
				// new time base.
				sensor.SetDay(0f);
				sensor.SetNight(0f);
				InitSensorPresets(sensor);
			}
			else
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				// On refusal the checkbox is flipped back and the list is rebuilt for the old
				// mode. The entry matching the sensor's stored TimeBase is selected; if none
				// matches, the combo is left without a selection because Items.Clear reset it.
				chbShowRealTime.Checked = !chbShowRealTime.Checked;
				FillCmbTimeBase(chbShowRealTime.Checked);
				for (int j = 0; j < cmbTimeBase.Items.Count; j++)
				{
					if (((CmbObject)cmbTimeBase.Items[j]).Index == sensor.TimeBase)
					{
						cmbTimeBase.SelectedIndex = j;
						break;
					}
				}
			}
		}

		private void cmbTimeBase_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;

			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			if (UpdateMaxPreview(sensor.GetSensType()))
			{
				// SelectedItem is cast to CmbObject, so every item FillCmbTimeBase adds must be
				// one.
				sensor.TimeBase = ((CmbObject)cmbTimeBase.SelectedItem).Index;
				InitSensorPresets(sensor);
			}
			else
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				for (int i = 0; i < cmbTimeBase.Items.Count; i++)
				{
					if (((CmbObject)cmbTimeBase.Items[i]).Index == sensor.TimeBase)
					{
						cmbTimeBase.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void txbRealTimeUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;

			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			// Leaving the field without changing the text skips the preview and the refusal
			// message.
			if (!sensor.mRTUnit.Equals(txbRealTimeUnit.Text))
			{
				if (UpdateMaxPreview(sensor.GetSensType()))
				{
					sensor.mRTUnit = txbRealTimeUnit.Text;
					InitSensorPresets(sensor);
				}
				else
				{
					MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					txbRealTimeUnit.Text = sensor.mRTUnit;
				}
			}
		}

		/// <summary>
		/// A value that does not parse is not stored. The box is reset to the sensor's current
		/// value, and the presets are still refreshed.
		/// </summary>
		private void txbRTUnitsPerUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;

			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;

			if (UpdateMaxPreview(sensor.GetSensType()))
			{
				float rtUnits;
				if (float.TryParse(txbRTUnitsPerUnit.Text, out rtUnits)) sensor.RTUnitsPerTotalUnit = rtUnits;
				else txbRTUnitsPerUnit.Text = sensor.RTUnitsPerTotalUnit.ToString();
				InitSensorPresets(sensor);
			}
			else
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbRTUnitsPerUnit.Text = sensor.RTUnitsPerTotalUnit.ToString();
			}
		}

		/// <summary>
		/// Index 4 appears in both lists, under a day label and a today label, so a time base of 4
		/// stays selectable after real time is toggled.
		/// </summary>
		private void FillCmbTimeBase(bool ShowRealTime)
		{
			cmbTimeBase.Items.Clear();
			if (ShowRealTime)
			{
				cmbTimeBase.Items.Add(new CmbObject(1, RsmInt.GetString("TB_SECOND")));
				cmbTimeBase.Items.Add(new CmbObject(2, RsmInt.GetString("TB_MINUTE")));
				cmbTimeBase.Items.Add(new CmbObject(3, RsmInt.GetString("TB_HOUR")));
				cmbTimeBase.Items.Add(new CmbObject(4, RsmInt.GetString("TB_DAY")));
			}
			else
			{
				cmbTimeBase.Items.Add(new CmbObject(4, RsmInt.GetString("TB_TODAY")));
				cmbTimeBase.Items.Add(new CmbObject(5, RsmInt.GetString("TB_24H")));
			}
		}

		/// <summary>
		/// Shows the device selection dialog for one IR flasher slot and builds an interface from
		/// the device placed in slot 0. It sets the mType field as a side effect. Cancelling the
		/// dialog, or picking a device that is neither a heater nor HVAC, throws
		/// CancelInterfaceCreationException, which callers must handle.
		/// </summary>
		private InputInterface GetOrCreateHVACDeviceAndCreateInterface(int InterfType)
		{
			SerialFunctionType serialFunctionType = SerialFunctionType.HVAC;
			Flasher flasher = new Flasher(1, SerialOutputType.IR);
			FrmSelectDevice frmSelectDevice = new FrmSelectDevice(flasher, 1, serialFunctionType, FrmList.FrmMain.GetTdsPortList(), DoipTableManager.Instance);
			// Lets the dialog ask for the IR database to be saved while it is open.
			frmSelectDevice.SaveIRDBNeeded += delegate(object o, EventArgs i)
			{
				new SerialLibrary().SaveIRDB("", false);
			};
			if (frmSelectDevice.ShowDialog() == DialogResult.Cancel)
			{
				throw new CancelInterfaceCreationException();
			}
			// The brand and type stored on the chosen device are used as keys into the serial
			// library's brand and type tables.
			SerialType serialType = SerialLibrary.mSerialBrands[flasher.mDevices[0].mBrand].mTypes[flasher.mDevices[0].mType];
			if (serialType.SerialFunctionType == SerialFunctionType.HEATER)
			{
				mType = 60;
			}
			else
			{
				if (serialType.SerialFunctionType != SerialFunctionType.HVAC)
				{
					throw new CancelInterfaceCreationException();
				}
				mType = 59;
			}
			// The new interface is created on mCentrale with the type just chosen: 60 for a
			// heater, 59 for HVAC.
			InputInterface inputInterface = DoipTableManager.Instance.DoipTable.CreateInterface(mType, mCentrale);
			if (inputInterface is IR_Cookie_HVAC)
			{
				((IR_Cookie_HVAC)inputInterface).SetHVAC(flasher.mDevices[0]);
			}
			return inputInterface;
		}

		/// <summary>
		/// Copies mIInterface into the form controls. The LED combos are not filled here; their
		/// loops only select among items that are already present.
		/// </summary>
		private void FillInterfaceData()
		{
			txbName.Text = mIInterface.Name;
			for (int i = 0; i < DoipTableManager.Instance.DoipTable.centrales.Count; i++)
			{
				cmbCentrale.Items.Add(new CmbObject(DoipTableManager.Instance.DoipTable.centrales.Keys[i], DoipTableManager.Instance.DoipTable.centrales.Values[i].ToLongString()));
			}
			for (int j = 0; j < cmbCentrale.Items.Count; j++)
			{
				if (((CmbObject)cmbCentrale.Items[j]).Index == mIInterface.Address.CentralUnit)
				{
					cmbCentrale.SelectedIndex = j;
					break;
				}
			}
			// The central unit is shown but fixed; the white background keeps the disabled combo
			// readable.
			cmbCentrale.Enabled = false;
			cmbCentrale.BackColor = Color.White;
			// Only bus numbers the central unit reports as available are offered. If the
			// interface's own bus is not among them, no bus is selected.
			var availableAutobusNumbers = DoipTableManager.Instance.DoipTable.centrales[mIInterface.Address.CentralUnit].GetAvailableAutobusNumbers();
			foreach (int value in availableAutobusNumbers)
			{
				cmbBusNr.Items.Add(new CmbObject(value, "AUTOBUS " + value));
			}
			for (int k = 0; k < cmbBusNr.Items.Count; k++)
			{
				if (mIInterface.Address.Autobus == ((CmbObject)cmbBusNr.Items[k]).Index)
				{
					cmbBusNr.SelectedIndex = k;
					break;
				}
			}
			txbAdress.Text = mIInterface.Address.AutobusAddress.ToString();
			txbIpAdres.Text = mIInterface.Address.IpAddress;
			txbPortNr.Text = mIInterface.Address.IpPort.ToString();
			FillCmbIRZones(cmbAudioZone, DoipTableManager.Instance.DoipTable.audiozones, mIInterface.mAudiozone);
			FillCmbIRZones(cmbSensorZone, DoipTableManager.Instance.DoipTable.sensors, mIInterface.mSensorzone);
			FillCmbIRZones(cmbRgbZone, DoipTableManager.Instance.DoipTable.rgbDimmers, mIInterface.mRgbZone);
			chbIREnable.Checked = mIInterface.GetIREnable();
			// When IR is off, the beep option is cleared and locked, and the remote control option
			// is disabled.
			if (!mIInterface.GetIREnable())
			{
				inputDescription.chbRemoteControl.Enabled = false;
				chbBeepOnIR.Enabled = false;
				chbBeepOnIR.Checked = false;
			}
			else
			{
				chbBeepOnIR.Checked = mIInterface.GetBeepOnIR();
			}
			for (int l = 0; l < cmbLedsOn.Items.Count; l++)
			{
				if (((CmbObject)cmbLedsOn.Items[l]).Index == mIInterface.getLedsOn())
				{
					cmbLedsOn.SelectedIndex = l;
					break;
				}
			}
			for (int m = 0; m < cmbLedsNight.Items.Count; m++)
			{
				if (((CmbObject)cmbLedsNight.Items[m]).Index == mIInterface.getLedsNight())
				{
					cmbLedsNight.SelectedIndex = m;
					break;
				}
			}
			// The TFT brightness combo is keyed by the same value as the LEDs-on combo.
			cmbTftBrightness.SelectedKey = mIInterface.getLedsOn();
			chbAuditiveFeedback.Checked = mIInterface.GetAuditiveFeedback();
			if (mIInterface is AURUS_SENSE_Interface)
			{
				chbMotionDetectorFeedBackOnIRLed.Checked = ((AURUS_SENSE_Interface)mIInterface).MotionDetectorFeedbackOnIRLed;
			}
			else if (mIInterface is CardInputInterface)
			{
				chbPorta.Checked = ((CardInputInterface)mIInterface).PortaEnabled;
			}
			SelectDisplayOffTimeout();
			chbOledLedsOff.Checked = mIInterface.mFeedBackLedsOFF;
			// The ID code is the six TeltoNummer elements joined in reverse order, element 5 first
			// and element 0 last.
			txbIDCode.Text = string.Concat(DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[5], DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[4], DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[3], DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[2], DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[1], DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[0]);
			SetMitsubishiSpeedTable();
			FillModBusSlaveTypes();
			FillModes();
			// The Modbus slave key is set only after FillModBusSlaveTypes has filled the list it
			// selects from.
			cmbModbusSlave.SelectedKey = mIInterface.mOption;
		}

		/// <summary>
		/// Offers only the interface type in mType and locks the combo, so the type cannot change
		/// while editing.
		/// </summary>
		private void FillCmbInterfaces()
		{
			cmbInterfaces.Items.Clear();
			string interfaceTDSName = mIInterface.GetInterfaceTDSName();
			cmbInterfaces.Items.Add(new CmbObject(mType, interfaceTDSName));
			SelectInterface(mType);
			cmbInterfaces.Enabled = false;
		}

		private void SelectInterface(int index)
		{
			// For an interface that already exists, the kind stored in the table under mKey
			// replaces the index passed in.
			if (!mNewII)
			{
				index = DoipTableManager.Instance.DoipTable.iinterfaces[mKey].GetKind();
			}
			for (int i = 0; i < cmbInterfaces.Items.Count; i++)
			{
				if (((CmbObject)cmbInterfaces.Items[i]).Index == index)
				{
					cmbInterfaces.SelectedIndex = i;
					break;
				}
			}
			// If no item matches, the first item is selected.
			if (cmbInterfaces.SelectedIndex == -1)
			{
				cmbInterfaces.SelectedIndex = 0;
			}
			if (cmbInterfaces.Items.Count == 1)
			{
				cmbInterfaces.Enabled = false;
			}
		}

		/// <summary>
		/// Fills an IR zone combo with a None entry at index 0, then each device in the list that
		/// has a name. Devices with an empty name are skipped. For example, if IRzone is 7 and
		/// device 7 has no name, no entry matches, and the loop falls through to select None.
		/// </summary>
		private void FillCmbIRZones<T>(ComboBox cmbIRzone, TTDeviceList<int, T> list, int IRzone) where T : TTScreenDevice
		{
			cmbIRzone.Items.Clear();
			cmbIRzone.Items.Add(new CmbObject(0, RsmInt.GetString("None")));
			for (int i = 0; i < list.Count; i++)
			{
				if (!list.Values[i].Name.Equals(""))
				{
					cmbIRzone.Items.Add(new CmbObject(list.Keys[i], list.Values[i].Name));
				}
			}
			for (int j = 0; j < cmbIRzone.Items.Count; j++)
			{
				if (IRzone == ((CmbObject)cmbIRzone.Items[j]).Index)
				{
					cmbIRzone.SelectedIndex = j;
					return;
				}
			}
			cmbIRzone.SelectedIndex = 0;
		}
	}
}
