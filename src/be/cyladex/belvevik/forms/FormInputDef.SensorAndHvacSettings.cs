/*
 * Handles the editor events for the sensors of an input interface: HVAC-style external sensors,
 * plus the scaling of analog and pulse sensors. Each sensor is found the same way:
 * `mIInterface.mSensors` maps a key to an input number, the key of the entry whose value is
 * `mInputNr` indexes `sensorzones`, and the edited control value is written into that `TTSensor`.
 * The `mBusy`, `InitForm` and `mButtonChanged` flags make handlers skip work while the form itself
 * sets control values. Edits are checked first, by `CheckExternalSensorAvailable` or by the
 * six-character preview limit in `UpdateMinPreview` and `UpdateMaxPreview`. A rejected or
 * unparsable edit puts the stored value back into its control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.classes;
using System.Globalization;

namespace be.cyladex.belvevik.forms
{
    #region AC
    public partial class FormInputDef : Form
    {
        #region Events

        /// <summary>
        /// An emptied name box shows the stored name again instead of saving an empty name; a
        /// non-empty name is stored and every control that shows sensor names is refreshed. If no
        /// sensor has input number `mInputNr`, both branches do nothing.
        /// </summary>
        private void txbSensName_Leave(object sender, EventArgs e)
        {
            if (txbSensorName.Text.Equals(""))
            {
                if (mIInterface.mSensors.ContainsValue(mInputNr))
                {
                    // `IndexOfValue(mInputNr)` gives the position of the current input number
                    // among the map's values, and `Keys` at that position gives the key into
                    // `sensorzones`; the same lookup recurs throughout this class.
                    txbSensorName.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].Name;
                }
            }
            else
            {
                if (mIInterface.mSensors.ContainsValue(mInputNr))
                {
                    sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].Name = txbSensorName.Text;

                    // Only external HVAC interfaces fill `lsbExternalSensors`, so only they need
                    // the list rebuilt to show the new name.
                    if (mIInterface.IsExternalHvacInterface())
                    {
                        FillLsbExternalSensors(mInputNr);
                    }

                    // Both selectors and the zone combo get the updated collection, so the renamed
                    // sensor appears in their choices.
                    dualFncSelectorButton.SensorZones = sensorzones;
                    dualFncSelectorExtra.SensorZones = sensorzones;

                    FillCmbIRZones<TTSensor>(cmbSensorZone, sensorzones, mIInterface.mSensorzone);
                }
            }
        }

        /// <summary>
        /// The `mBusy` guard skips this handler while the form itself sets values. The new system
        /// number is kept only if `CheckExternalSensorAvailable` accepts it together with the
        /// current zone; otherwise the combo goes back to the stored system. Exceptions are
        /// swallowed, including the out-of-range `Keys[-1]` access when `mInputNr` is not in the
        /// map.
        /// </summary>
        private void cmbSystemAdr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mBusy)
            {
                return;
            }

            try
            {
                if (!CheckExternalSensorAvailable(cmbSystemAdr.SelectedKey, cmbZoneNr.SelectedKey))
                {
                    cmbSystemAdr.SelectedKey = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].mSystemNr;
                    return;
                }

                sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].mSystemNr = cmbSystemAdr.SelectedKey;

                // For Modbus interfaces the sensor list is rebuilt here, with `mInputNr` passed to
                // `FillLsbExternalSensors`.
                if (mIInterface.Kind == Interfaces.NBT_HVAC_MODBUS)
                {
                    FillLsbExternalSensors(mInputNr);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors the system handler: the pair of selected system and new zone must pass the
        /// availability check, or the combo goes back to the stored external zone number.
        /// </summary>
        private void cmbZoneNr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mBusy)
            {
                return;
            }

            try
            {
                if (!CheckExternalSensorAvailable(cmbSystemAdr.SelectedKey, cmbZoneNr.SelectedKey))
                {
                    cmbZoneNr.SelectedKey = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].mExternalZoneNr;
                    return;
                }

                sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].mExternalZoneNr = cmbZoneNr.SelectedKey;

                if (mIInterface.Kind == Interfaces.NBT_HVAC_MODBUS)
                {
                    FillLsbExternalSensors(mInputNr);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adding an external sensor takes two free slots. First comes the lowest unused input
        /// number below a per-kind limit: 128 by default, 50 for Daikin, 64 for Modbus, and 50 for
        /// Modbus options 5 and 6. Then comes a free group/zone pair within the interface's bounds.
        /// Only when both are found, and `CheckSensorFree` agrees, is the form switched to the new
        /// input.
        /// </summary>
        private void btnAddExternalSensor_Click(object sender, EventArgs e)
        {
            int tmpInputNr = -1;
            int numZones = 128;
            if (mIInterface.Kind == Interfaces.NBT_HVAC_DAIKIN)
            {
                numZones = 50;
            }
            else if (mIInterface.Kind == Interfaces.NBT_HVAC_MODBUS)
            {
                numZones = 64;
                int option = mIInterface.mOption;
                if (option == 5 || option == 6)
                {
                    numZones = 50;
                }
            }

            // Scans from 0 upward, so the first gap is reused; with inputs 0, 1 and 3 in use the
            // new input is 2.
            for (int i = 0; i < numZones; i++)
            {
                if (!mIInterface.mSensors.ContainsValue(i))
                {
                    tmpInputNr = i;
                    break;
                }
            }

            // No free input number below the limit: a message chosen by interface kind is shown,
            // and nothing changes.
            if (tmpInputNr == -1)
            {
                if (mIInterface.Kind == Interfaces.NBT_HVAC_DALI)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText6"));
                }
                else if (mIInterface.Kind == Interfaces.NBT_HVAC_DAIKIN)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText13"));
                }
                else if (mIInterface.Kind == Interfaces.NBT_HVAC_MODBUS)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText15"));
                }
                else
                {
                    TTMessageBox.Show(RsmInt.GetString("msbtext5"));
                }

                return;
            }

            if (!CheckSensorFree())
                return;

            int tmpExternalGroupNr = -1;
            int tmpExternalzoneNr = -1;
            // Maps each system or group number to the external zone numbers already in use in it.
            // It is seeded with the first group number so that group is listed even when the
            // interface has no sensors yet.
            SortedList<int, List<int>> tmpAllZonesPerSystem = new SortedList<int, List<int>>();
            tmpAllZonesPerSystem.Add(mIInterface.GetFirstGroupNr(), new List<int>());

            // Modbus sensors are grouped by their own system number; for every other kind all used
            // zones go under key 0.
            if (mIInterface.Kind == Interfaces.NBT_HVAC_MODBUS)
            {
                for (int i = 0; i < mIInterface.mSensors.Count; i++)
                {
                    int system = sensorzones[mIInterface.mSensors.Keys[i]].mSystemNr;
                    if (!tmpAllZonesPerSystem.ContainsKey(system))
                    {
                        tmpAllZonesPerSystem.Add(system, new List<int>());
                    }
                    tmpAllZonesPerSystem[system].Add(sensorzones[mIInterface.mSensors.Keys[i]].mExternalZoneNr);
                }
            }
            else
            {
                for (int i = 0; i < mIInterface.mSensors.Count; i++)
                {
                    tmpAllZonesPerSystem[0].Add(sensorzones[mIInterface.mSensors.Keys[i]].mExternalZoneNr);
                }
            }             

            // The four bytes are read as inclusive bounds: minimum group, maximum group, minimum
            // zone, maximum zone.
            byte[] tmpGroupZoneBounds = ((HVACInputInterface)mIInterface).GetGroupZoneBounds();

            byte tmpMinGroupNr = tmpGroupZoneBounds[0];
            byte tmpMaxGroupNr = tmpGroupZoneBounds[1];
            byte tmpMinZoneNr = tmpGroupZoneBounds[2];
            byte tmpMaxZoneNr = tmpGroupZoneBounds[3];

            // Groups are tried in ascending order. A group with no entry in the map takes the
            // minimum zone; otherwise the lowest zone not yet used in that group is taken. Example
            // with groups 1..2 and zones 0..3: if group 1 holds zones 0 to 3, group 2 is absent
            // and the result is group 2, zone 0.
            for (int i = tmpMinGroupNr; i <= tmpMaxGroupNr; i++)
            {
                if (!tmpAllZonesPerSystem.ContainsKey(i))
                {
                    tmpExternalGroupNr = i;
                    tmpExternalzoneNr = tmpMinZoneNr;
                    break;
                }

                bool space = false;
                for (int j = tmpMinZoneNr; j <= tmpMaxZoneNr; j++)
                {
                    if (!tmpAllZonesPerSystem[i].Contains(j))
                    {
                        space = true;
                        tmpExternalGroupNr = i;
                        tmpExternalzoneNr = j;
                        break;
                    }
                }

                if (space)
                {
                    break;
                }
            }

            // Still -1 means every zone of every group in the bounds is taken.
            if (tmpExternalGroupNr == -1 || 
                tmpExternalzoneNr == -1)
            {
                TTMessageBox.Show(RsmInt.GetString("msbText15"));
                return;
            }
            
            // The chosen pair is stored in the same-named form fields, which the `this.` qualifier
            // tells apart from the locals.
            this.tmpExternalzoneNr = tmpExternalzoneNr;
            this.tmpExternalGroupNr = tmpExternalGroupNr;

            // `mInputNr` changes only after every check has passed, so any early return leaves the
            // current sensor selected.
            mInputNr = tmpInputNr;

            // When the type index is already 0, assigning 0 again would not count as a change, so
            // the handler is called directly instead.
            if (cmbSensorType.SelectedIndex == 0)
            {
                cmbSensType_SelectedIndexChanged(sender, e);
            }
            else
            {
                cmbSensorType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Ignored while `mBusy` is set. Otherwise the selected list item's `Index` becomes the
        /// current input number, and the sensor data and panel options are shown again for it.
        /// </summary>
        private void lsbExternalSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mBusy)
                return;

            mInputNr = ((CmbObject)lsbExternalSensors.SelectedItem).Index;
            ToonDataSensor();
            setPanelOptions();
        }

        /// <summary>
        /// Any exception raised by assigning the address puts the stored address back into the box.
        /// </summary>
        private void txbIpAdres_Leave(object sender, EventArgs e)
        {
            try
            {
                mIInterface.Address.IpAddress = txbIpAdres.Text;
            }
            catch (Exception)
            {
                txbIpAdres.Text = mIInterface.Address.IpAddress;
            }
        }

        /// <summary>
        /// Both a text that `int.Parse` rejects and a port that the setter rejects restore the
        /// stored port. For example, "abc" shows the previous port again.
        /// </summary>
        private void txbPortNr_Leave(object sender, EventArgs e)
        {
            try
            {
                int tmpId = int.Parse(txbPortNr.Text);
                mIInterface.Address.IpPort = tmpId;
            }
            catch (Exception)
            {
                txbPortNr.Text = mIInterface.Address.IpPort + "";
            }
        }

        /// <summary>
        /// Turns the typed zone text into an external zone number. For DALI it expects six
        /// characters: the system digit at position 0, the other number at position 2 and a
        /// two-digit zone at positions 4-5. Characters at positions 1 and 3 are not read. The
        /// number is 64 × (system − 1) + 16 × (wsid − 1) + zone, so "2-3-07" gives 64 + 32 + 7 =
        /// 103. Any other kind parses the whole text as an integer. Every rejection restores the
        /// stored zone text.
        /// </summary>
        private void txbDaikinZoneNr_Leave(object sender, EventArgs e)
        {
            string tmpNrStr = txbDaikinZoneNr.Text;

            int tmpNr = -1;
            if (mIInterface.Kind == Interfaces.NBT_HVAC_DALI)
            {
                try
                {
                    // A five-character entry gets a "0" inserted before its last digit, so "1-1-5"
                    // becomes "1-1-05".
                    if (tmpNrStr.Length == 5)
                    {
                        tmpNrStr = tmpNrStr.Insert(4, "0");
                    }

                    if (tmpNrStr.Length != 6)
                    {
                        txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                        return;
                    }

                    int system = int.Parse(tmpNrStr.Substring(0,1));
                    int wsid = int.Parse(tmpNrStr.Substring(2, 1));
                    int zone = int.Parse(tmpNrStr.Substring(4, 2));

                    // Accepted ranges are system 1-2, wsid 1-4 and zone 0-15, which keeps the
                    // result between 0 and 127.
                    if (system < 1 || system > 2)
                    {
                        txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                        return;
                    }

                    if (wsid < 1 || wsid > 4)
                    {
                        txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                        return;
                    }

                    if (zone < 0 || zone > 15)
                    {
                        txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                        return;
                    }

                    tmpNr = 64 * (system - 1) + 16 * (wsid - 1) + zone;
                }
                catch (Exception)
                {
                    txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                    return;
                }
            }
            else
            {
                try
                {
                    tmpNr = int.Parse(tmpNrStr);
                }
                catch (Exception)
                {
                    txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                    return;
                }
            }            

            try
            {
                // The availability check is called with system -1 and only the computed zone
                // number.
                if (!CheckExternalSensorAvailable(-1, tmpNr))
                {
                    txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
                    return;
                }

                sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].mExternalZoneNr = tmpNr;
                FillLsbExternalSensors(mInputNr);
            }
            catch (Exception)
            {
                txbDaikinZoneNr.Text = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].GetExternalSensZoneStr(mIInterface.GetKind());
            }
        }

        /// <summary>
        /// Does nothing if there are no sensors or none is selected in the list. The current sensor
        /// is removed from both `sensorzones` and `mSensors` under the same key, so the two stay
        /// matched. If sensors remain, the first one is selected; otherwise `ToonDataSensor` runs
        /// directly.
        /// </summary>
        private void btnDeleteDaikin_Click(object sender, EventArgs e)
        {
            if (mIInterface.mSensors.Count == 0)
                return;

            if (lsbExternalSensors.SelectedItem == null)
                return;

            int sensorKey = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)];
            sensorzones.Remove(sensorKey);
            mIInterface.mSensors.Remove(sensorKey);

            FillLsbExternalSensors();

            if (lsbExternalSensors.Items.Count > 0)
            {
                lsbExternalSensors.SelectedIndex = 0;
            }
            else
            {
                ToonDataSensor();
            }
        }

        /// <summary>
        /// Stores the selected speed count; the auto-speed checkbox is disabled when key 1 is
        /// selected and enabled otherwise.
        /// </summary>
        private void cmbSpeedMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].SpeedCount = cmbSpeedMode.SelectedKey;
            chbAutoSpeed.Enabled = cmbSpeedMode.SelectedKey != 1;
        }

        /// <summary>
        /// Exceptions are swallowed, for example when `GetCurrentSensor` returns null.
        /// </summary>
        private void cmbHVACResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                GetCurrentSensor().StepSize = cmbHVACResolution.SelectedKey;
            }
            catch (Exception)
            {
            }
        }     
        #endregion
    }
    #endregion

    #region DEF
    public partial class FormInputDef : Form
    {
        #region ModbusSlaveTypes
        /// <summary>
        /// Items are added in this display order rather than key order; the key of the chosen item
        /// is what `cmbModbusSlave_SelectedIndexChanged` stores in `mOption`.
        /// </summary>
        private void FillModBusSlaveTypes()
        {
            cmbModbusSlave.AddItem(1, HVACInputInterface.GetModbusSlaveName(1));
            cmbModbusSlave.AddItem(8, HVACInputInterface.GetModbusSlaveName(8));
            cmbModbusSlave.AddItem(5, HVACInputInterface.GetModbusSlaveName(5));
            cmbModbusSlave.AddItem(9, HVACInputInterface.GetModbusSlaveName(9));
            cmbModbusSlave.AddItem(2, HVACInputInterface.GetModbusSlaveName(2));
            cmbModbusSlave.AddItem(3, HVACInputInterface.GetModbusSlaveName(3));
            cmbModbusSlave.AddItem(10, HVACInputInterface.GetModbusSlaveName(10));
            cmbModbusSlave.AddItem(7, HVACInputInterface.GetModbusSlaveName(7));
            cmbModbusSlave.AddItem(6, HVACInputInterface.GetModbusSlaveName(6));
            cmbModbusSlave.AddItem(11, HVACInputInterface.GetModbusSlaveName(11));
            cmbModbusSlave.AddItem(4, HVACInputInterface.GetModbusSlaveName(4));
        }

        /// <summary>
        /// Removes each key of this interface from `sensorzones` before clearing the map. The index
        /// loop is sound because `mSensors` itself does not change until `Clear`.
        /// </summary>
        private void RemoveInterfaceSensors()
        {
            for (int i = 0; i < mIInterface.mSensors.Count; i++)
            {
                sensorzones.Remove(mIInterface.mSensors.Keys[i]);
            }

            mIInterface.mSensors.Clear();
        }

        /// <summary>
        /// A new slave type discards all sensors of the interface. If sensors exist, the user
        /// confirms first. On refusal the old option is put back under `mBusy`, so the event that
        /// assignment raises returns without prompting, and `superValid` keeps
        /// `InitGroupAndZoneData` from running. During `InitForm`, no prompt is shown and `mOption`
        /// is not changed, but `InitGroupAndZoneData` still runs unless `mBusy` is set.
        /// </summary>
        private void cmbModbusSlave_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool superValid = true;
            if (!InitForm && !mBusy)
            {
                if (mIInterface.mSensors.Count == 0 || TTMessageBox.Show(RsmInt.GetString("msbtext1") + "\n" + RsmInt.GetString("msbtext2"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    mIInterface.mOption = cmbModbusSlave.SelectedKey;
                    RemoveInterfaceSensors();
                    FillLsbExternalSensors();
                    ToonDataSensor();
                }
                else
                {
                    superValid = false;
                    mBusy = true;
                    {
                        cmbModbusSlave.SelectedKey = mIInterface.mOption;
                    }
                    mBusy = false;
                }
            }

            if (superValid && !mBusy)
            {
                InitGroupAndZoneData();
            }
        }

        /// <summary>
        /// Writes the checkbox state to the current sensor; any exception, such as one from a null
        /// current sensor, is ignored.
        /// </summary>
        private void chbAutoMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                GetCurrentSensor().mExternalAutoMode = chbAutoMode.Checked;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as the auto-mode checkbox, for the auto-speed flag.
        /// </summary>
        private void chbAutoSpeed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                GetCurrentSensor().mExternalAutoSpeed = chbAutoSpeed.Checked;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// `ItemCheck` fires before the checked state changes, so `CheckedIndices` still holds the
        /// old state. If exactly one item is checked and that item is being unchecked, the change
        /// is cancelled, so at least one mode always stays allowed.
        /// </summary>
        private void chbModes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (chbModes.CheckedIndices.Count == 1 && e.CurrentValue == CheckState.Checked)
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            // List positions 0 to 3 map to heating, cooling, ventilation and dry; any other index
            // changes nothing.
            switch (e.Index)
            {
                case 0:
                    sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].AllowHeating = (e.NewValue == CheckState.Checked);
                    break;

                case 1:
                    sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].AllowCooling = (e.NewValue == CheckState.Checked);
                    break;

                case 2:
                    sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].AllowVentilation = (e.NewValue == CheckState.Checked);
                    break;

                case 3:
                    sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].AllowDry = (e.NewValue == CheckState.Checked);
                    break;
            }
        }
        #endregion

        #region Analoog

        /// <summary>
        /// Skipped during `InitForm` or `mButtonChanged`. Stores the new signal type and adds the
        /// electrical range, such as "( 4 mA )" and "( 20 mA )", to the minimum and maximum labels.
        /// Then resolution and presets are recomputed; signal types without a case get no range
        /// text.
        /// </summary>
        private void cmbSignalType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitForm || mButtonChanged)
                return;

            int newSignalType = ((CmbObject)cmbSignalType.SelectedItem).Index;
            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            sensor.mSignalType = newSignalType;

            string tmpExtraMin = "";
            string tmpExtraMax = "";
            switch (newSignalType)
            {
                case SensorType.TYPE_TTI0mA20mA_0to20:
                    tmpExtraMin = "( 0 mA )";
                    tmpExtraMax = "( 20 mA )";
                    break;

                case SensorType.TYPE_TTI4mA20mA_4to20:
                    tmpExtraMin = "( 4 mA )";
                    tmpExtraMax = "( 20 mA )";
                    break;

                case SensorType.TYPE_TTI0V10V_0to10:
                    tmpExtraMin = "( 0 V )";
                    tmpExtraMax = "( 10 V )";
                    break;

                case SensorType.TYPE_TTI0V5V_0to5:
                    tmpExtraMin = "( 0 V )";
                    tmpExtraMax = "( 5 V )";
                    break;
            }

            lblMinimun.Text = RsmInt.GetString("Minimum") + " " + tmpExtraMin + ":";
            lblMaximum.Text = RsmInt.GetString("Maximum") + " " + tmpExtraMax + ":";

            UpdateResolution();
            InitSensorPresets(sensor);
        }

        /// <summary>
        /// Runs only when the unit really changed. The previews read `txbUnit.Text`, so the new
        /// unit is checked against the six-character limit before it is stored. On failure the old
        /// unit is restored and both previews are redrawn with it.
        /// </summary>
        private void txbUnit_Leave(object sender, EventArgs e)
        {
            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            if (!sensor.mUnit.Equals(txbUnit.Text))
            {
                if (UpdateMinPreview(sensor.GetSensType()) && UpdateMaxPreview(sensor.GetSensType()))
                {
                    sensor.mUnit = txbUnit.Text;
                    UpdateResolution();
                    InitSensorPresets(sensor);
                }
                else
                {
                    MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    txbUnit.Text = sensor.mUnit;
                    UpdateMinPreview(sensor.GetSensType());
                    UpdateMaxPreview(sensor.GetSensType());
                }
            }
        }

        /// <summary>
        /// Text that cannot be parsed restores the stored minimum without a message. A changed
        /// value is stored only if its preview, built from the box text, fits. Otherwise a message
        /// is shown and the stored minimum comes back, while `lblMinPreview` keeps its previous
        /// text because a failing preview does not write it.
        /// </summary>
        private void txbMinimum_Leave(object sender, EventArgs e)
        {
            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            float newMin = 0;
            try
            {
                newMin = TotaalOverbodigeParseFloat(txbMinimum.Text);
            }
            catch (Exception)
            {
                txbMinimum.Text = TotaalOverbodigeFloatToString(sensor.mMinimum);
                return;
            }

            if (sensor.mMinimum != newMin)
            {
                if (UpdateMinPreview(sensor.GetSensType()))
                {
                    sensor.mMinimum = newMin;
                    UpdateResolution();
                    InitSensorPresets(sensor);
                }
                else
                {
                    MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    txbMinimum.Text = TotaalOverbodigeFloatToString(sensor.mMinimum);
                }
            }
        }

        /// <summary>
        /// Same flow as the minimum handler, for the maximum and `UpdateMaxPreview`.
        /// </summary>
        private void txbMaximum_Leave(object sender, EventArgs e)
        {
            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            float newMax = 0;
            try
            {
                newMax = TotaalOverbodigeParseFloat(txbMaximum.Text);
            }
            catch (Exception)
            {
                txbMaximum.Text = TotaalOverbodigeFloatToString(sensor.mMaximum);
                return;
            }

            if (sensor.mMaximum != newMax)
            {
                if (UpdateMaxPreview(sensor.GetSensType()))
                {
                    sensor.mMaximum = newMax;
                    UpdateResolution();
                    InitSensorPresets(sensor);
                }
                else
                {
                    MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    txbMaximum.Text = TotaalOverbodigeFloatToString(sensor.mMaximum);
                }
            }
        }

        /// <summary>
        /// The previews are built with the spinner's new decimal count; if either would be longer
        /// than six characters, the spinner is set back to `mDecimals` and the previews are
        /// redrawn.
        /// </summary>
        private void udDecimals_ValueChanged(object sender, EventArgs e)
        {
            if (InitForm || mButtonChanged)
                return;

            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            if (UpdateMinPreview(sensor.GetSensType()) && UpdateMaxPreview(sensor.GetSensType()))
            {
                sensor.mDecimals = (int)udDecimals.Value;
                UpdateResolution();
                InitSensorPresets(sensor);
            }
            else
            {
                MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                udDecimals.Value = sensor.mDecimals;
                UpdateMinPreview(sensor.GetSensType());
                UpdateMaxPreview(sensor.GetSensType());
            }

        }

        /// <summary>
        /// The current sensor's key is found by a linear search; if `mInputNr` is not in the map,
        /// `key` stays 0 and `sensorzones[0]` is used.
        /// </summary>
        private void UpdateResolution()
        {
            int key = 0;
            int i;
            for (i = 0; i < mIInterface.mSensors.Count; i++)
            {
                if (mIInterface.mSensors.Values[i] == mInputNr)
                {
                    key = mIInterface.mSensors.Keys[i];
                    break;
                }
            }

            // For pulse sensors the resolution is 1 / `mMinimum`, shown with four decimals; a
            // minimum of 1000 shows "0.0010" followed by the unit.
            if (sensorzones[key].GetSensType() == SensorType.TYPE_PULSESENSOR_1 ||
                sensorzones[key].GetSensType() == SensorType.TYPE_PULSESENSOR_2)
            {
                lblResolution.Text = TotaalOverbodigeFloatToString((float)(1.0 / sensorzones[key].mMinimum), 4) + sensorzones[key].mUnit;
                return;
            }

            // For analog sensors the range is divided by 1024, or by 901 or 721 for the two
            // current signal types, then rounded to four decimals. For 0..100 with a voltage type:
            // 100 / 1024 = 0.09765625, shown as "0.0977". With the 4-20 mA type: 100 / 721 ≈
            // 0.1387.
            double tmpMaximumDig = 1024;
            switch (sensorzones[key].mSignalType)
            {
                case SensorType.TYPE_TTI0mA20mA_0to20:
                    tmpMaximumDig = 901;
                    break;
                case SensorType.TYPE_TTI4mA20mA_4to20:
                    tmpMaximumDig = 721;
                    break;
            }

            double tmpResolution = (sensorzones[key].mMaximum - sensorzones[key].mMinimum) / tmpMaximumDig;
            tmpResolution = Math.Round(tmpResolution, 4);

            lblResolution.Text = TotaalOverbodigeFloatToString((float)tmpResolution, 4) + sensorzones[key].mUnit;
        }

        /// <summary>
        /// Returns false when the largest value the display may show, with its unit, would be
        /// longer than six characters, and writes the preview label only on success. For pulse
        /// sensors the value is built from 9s: with 2 decimals it starts as "9.99", using the
        /// current culture's separator.
        /// </summary>
        private bool UpdateMaxPreview(int senstype)
        {
            if (senstype == SensorType.TYPE_PULSESENSOR_1 || senstype == SensorType.TYPE_PULSESENSOR_2)
            {
                string valueStr = "9";
                if (udDecimalPlacesPulse.Value > 0)
                {
                    valueStr += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                    for (int i = 0; i < udDecimalPlacesPulse.Value; i++)
                    {
                        valueStr += "9";
                    }
                }

                // Without real time the total unit is appended and 9s are added on the left up to
                // six characters. "9.99" + "m3" fits as is, "9" + "l" becomes "99999l", and
                // "9.99kWh" has seven characters and fails.
                if (!chbShowRealTime.Checked)
                {
                    valueStr += txbTotalUnit.Text;
                    while (valueStr.Length < 6) valueStr = "9" + valueStr;
                    if (valueStr.Length > 6) return false;
                }
                else
                {
                    while (valueStr.Length < 6 - txbRealTimeUnit.Text.Length) valueStr = "9" + valueStr;

                    double tmp = 1;
                    // `tmp` is the number of seconds in the chosen time base; index 1 to 4 selects
                    // seconds, minutes, hours or days.
                    switch (((CmbObject)cmbTimeBase.SelectedItem).Index)
                    {
                        case 1: //Seconds
                            tmp = 1;
                            break;
                        case 2: //Minut
                            tmp = 60;
                            break;
                        case 3: //Hour
                            tmp = 3600;
                            break;
                        case 4: //Day
                            tmp = 86400;
                            break;
                    }

                    double tmp1 = 0.0;
                    double tmp2 = 0.0;

                    try
                    {
                        // The computed value is 5 × seconds × real-time units per unit / pulses
                        // per unit. For hours, 1 and 1000 it is 5 × 3600 × 1 / 1000 = 18.
                        // Unparsable text returns false. A pulse count of 0 gives infinity rather
                        // than an exception, so the 9s are kept.
                        tmp1 = 5 * tmp * double.Parse(txbRTUnitsPerUnit.Text) / double.Parse(txbPulsesPerUnit.Text);
                        tmp2 = double.Parse(valueStr);
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                    // The smaller of the computed value and the all-9 value is shown, formatted
                    // with the pulse decimal places.
                    if (tmp1 < tmp2)
                    {
                        valueStr = TotaalOverbodigeFloatToString((float)tmp1, (int)udDecimalPlacesPulse.Value);
                    }

                    valueStr += txbRealTimeUnit.Text;
                    if (valueStr.Length > 6) return false;
                }

                lblPulseMax1.Text = valueStr;
                return true;
            }

            // For analog sensors the maximum box text is formatted with the spinner's decimals
            // plus the unit; 100 with 2 decimals and "%" gives "100.00%", seven characters, so it
            // fails.
            int decimals = (int)udDecimals.Value;
            float newMax = 0;
            string unit = txbUnit.Text;
            try
            {
                newMax = TotaalOverbodigeParseFloat(txbMaximum.Text);
            }
            catch (Exception)
            {
                return false;
            }

            string valueStr_5 = TotaalOverbodigeFloatToString(newMax, decimals) + unit;
            if (valueStr_5.Length > 6) return false;
            lblMaxPreview.Text = valueStr_5;
            return true;
        }

        private bool UpdateMinPreview(int senstype)
        {
            // Pulse sensors have no minimum preview and always pass.
            if (senstype == SensorType.TYPE_PULSESENSOR_1 || senstype == SensorType.TYPE_PULSESENSOR_2)
                return true;
            
            int decimals = (int)udDecimals.Value;
            float newMin = 0;
            string unit = txbUnit.Text;
            try
            {
                newMin = TotaalOverbodigeParseFloat(txbMinimum.Text);
            }
            catch (Exception)
            {
                return false;
            }

            string valueStr = TotaalOverbodigeFloatToString(newMin, decimals) + unit;
            if (valueStr.Length > 6) return false;
            lblMinPreview.Text = valueStr;
            return true;
        }

        /// <summary>
        /// Accepts either "," or "." as the decimal separator, whatever the culture, by turning
        /// commas into points and parsing with a "." separator and an empty group separator; "1,5"
        /// and "1.5" both give 1.5.
        /// </summary>
        private float TotaalOverbodigeParseFloat(string p)
        {
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            provider.NumberGroupSeparator = "";
            
            return float.Parse(p.Replace(",", "."), provider);
        }

        /// <summary>
        /// Uses "." as the separator and no grouping, so the text can be read back by
        /// `TotaalOverbodigeParseFloat`.
        /// </summary>
        private string TotaalOverbodigeFloatToString(float f)
        {
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            provider.NumberGroupSeparator = "";

            return f.ToString(provider);
        }

        /// <summary>
        /// For `dec` &gt; 0 a custom mask of "0." plus `dec` zeros is built; with `dec` = 2 the
        /// mask is "0.00" and 3.14159 gives "3.14".
        /// </summary>
        private string TotaalOverbodigeFloatToString(float f, int dec)
        {
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            provider.NumberDecimalDigits = dec;
            provider.NumberGroupSeparator = "";

            if (dec > 0)
            {
                string mask = "0.";
                for (int i = 0; i < dec; i++)
                {
                    mask += "0";
                }

                return f.ToString(mask, provider);
            }

            // With `dec` ≤ 0 the "0." format rounds to a whole number and omits the point, using
            // the current culture; 2.6 gives "3".
            return f.ToString("0.");
        }
        #endregion

        #region Totaal
        /// <summary>
        /// Skipped during `InitForm` or `mButtonChanged`. A changed total unit is stored and the
        /// presets are rebuilt only if the maximum preview, which reads `txbTotalUnit.Text`, still
        /// fits in six characters; otherwise the stored unit is put back.
        /// </summary>
        private void txbTotalUnit_Leave(object sender, EventArgs e)
        {
            if (InitForm || mButtonChanged)
                return;

            TTSensor sensor = GetCurrentSensor();

            if (sensor == null)
                return;

            if (!sensor.mUnit.Equals(txbTotalUnit.Text))
            {
                if (UpdateMaxPreview(sensor.GetSensType()))
                {
                    sensor.mUnit = txbTotalUnit.Text;
                    InitSensorPresets(sensor);
                }
                else
                {                      
                    MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    txbTotalUnit.Text = sensor.mUnit;
                }
            }
        }

        #endregion
    }
    #endregion
}
