/*
 * Event handlers of the input-definition form that create, retype and remove the sensor on the
 * current input and then edit its load functions, heating and cooling types and setpoints. A
 * sensor is found in two steps: mIInterface.mSensors maps a sensor key (its hash code) to an input
 * number, so the handlers search its values for mInputNr, take the matching key and index
 * sensorzones with it to reach the TTSensor. Type changes in cmbSensorType drive the other
 * handlers: each change writes into the sensor first and then refreshes the panels through
 * setPanelOptions, ToonDataSensor and FillTabsFunctions. Setpoint handlers switch on the selected
 * sensor type, and some types only accept a value when CheckPresetLimits passes.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.usercontrols;

#endregion

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        #region Events

        /// <summary>
        /// Picks one of three paths from the selected type key and whether the input already has a
        /// sensor: key 0 with a sensor removes it, a non-zero key without a sensor creates one, and
        /// a non-zero key with a sensor changes its type. Key 0 with no sensor does nothing.
        /// </summary>
        private void cmbSensType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var numericUpDownSensorType = 0;
            // Stays 0 when no entry in mSensors points at mInputNr, and the branches below read 0
            // as "this input has no sensor".
            var mSensoridx = 0;

            // find the Sensor number in the list of sensors based on the Input Nr
            for (var ms = 0; ms < mIInterface.mSensors.Count; ms++)
            {
                // Linear scan over the values of mSensors; the first key whose value equals the
                // input number wins.
                if (mIInterface.mSensors.Values[ms] == mInputNr)
                {
                    mSensoridx = mIInterface.mSensors.Keys[ms];
                    break;
                }
            }

            // get the number of the SenseType
            numericUpDownSensorType = cmbSensorType.SelectedKey;

            if (numericUpDownSensorType == 0 && mSensoridx != 0)
            {
                // remove this sensor
                var tt = sensorzones[mSensoridx].GetSensType();
                sensorzones.Remove(mSensoridx);
                mIInterface.mSensors.Remove(mSensoridx);
                // For types 8 and 9 the input goes back to a button through
                // CreateAndAddButtonForKey and is reselected as DefForm.Input. Every other type
                // only refreshes the sensor panels and zone combo in place.
                if (tt == 8 || tt == 9)
                {
                    mIInterface.CreateAndAddButtonForKey(mInputNr);
                    SetActiveInput(mInputNr, DefForm.Input);
                }
                else
                {
                    setPanelOptions();
                    ToonDataSensor();
                    dualFncSelectorButton.SensorZones = sensorzones;
                    FillCmbIRZones(cmbSensorZone, sensorzones, mIInterface.mSensorzone);
                }
                // Runs after either removal path so the function tabs no longer list the removed
                // sensor.
                FillTabsFunctions();
            }
            else if (numericUpDownSensorType != 0 && mSensoridx == 0)
            {
                // create this sensor
                var sensIndex = mIInterface.mSensStart + mInputNr;

                // check if already used sensors is already used
                if (!CheckSensorFree())
                    cmbSensorType.SelectedKey = 0;
                else
                {
                    // create a unique hashcode for the sensor
                    var sens = new TTSensor(RsmInt.GetString("Sensor") + " " + sensIndex, mIInterface.Address.CentralUnit, (short) sensIndex);
                    // insert sensor into sensorzones
                    AddSensor(sens, mInputNr);

                    // Sensortype zetten
                    sens.SetType(numericUpDownSensorType);

                    // Runs after SetType so the defaults match the type that was just chosen.
                    SetSensorDefaults(numericUpDownSensorType, sens);

                    // mBusy stays true while the system and zone combos are set from code, and is
                    // cleared again once both values are also in the sensor.
                    if (numericUpDownSensorType == 6)
                    {
                        mBusy = true;
                        cmbSystemAdr.SelectedIndex = 0;
                        // The combo index is 0-based and the stored system number is 1-based, so
                        // the first entry gives mSystemNr 1.
                        sens.mSystemNr = cmbSystemAdr.SelectedIndex + 1;
                        // get mOption from the module. If option == 0 go back to an earlier module that has one.
                        var mOption = mIInterface.mOption;
                        // When this interface has no option value, the loop steps back through
                        // iinterfaces at mKey-1, mKey-2 and so on until it finds one that is
                        // non-zero.
                        if (mOption == 0)
                        {
                            var mkInc = 0;
                            while (mOption == 0)
                            {
                                mkInc++;
                                // get earlier interface.
                                mOption = DoipTableManager.Instance.DoipTable.iinterfaces[mKey - mkInc].mOption;
                            }
                        }
                        // Example: mOption 2 and input 3 give combo index (2-1)*8+3 = 11, and the
                        // sensor stores external zone 12.
                        cmbZoneNr.SelectedIndex = (mOption - 1)*8 + mInputNr;
                        sens.mExternalZoneNr = cmbZoneNr.SelectedIndex + 1;
                        mBusy = false;
                    }
                    else if (numericUpDownSensorType == 104)
                    {
                        mBusy = true;
                        // Types 104 and 101 take their external zone from tmpExternalzoneNr, and
                        // 104 also takes its system number from tmpExternalGroupNr.
                        // FillLsbExternalSensors then reloads the external sensor list for this
                        // input.
                        sens.mExternalZoneNr = tmpExternalzoneNr;
                        sens.mSystemNr = tmpExternalGroupNr;
                        FillLsbExternalSensors(mInputNr);
                        mBusy = false;
                    }
                    else if (numericUpDownSensorType == 101)
                    {
                        mBusy = true;
                        sens.mExternalZoneNr = tmpExternalzoneNr;
                        // in case of a dual relay and a different centrale, the other centrale should also be taken into account.
                        txbDaikinZoneNr.Text = sens.GetExternalSensZoneStr(mIInterface.GetKind());
                        FillLsbExternalSensors(mInputNr);
                        mBusy = false;
                    }
                    else if (numericUpDownSensorType == 106)
                    {
                        mBusy = true;
                        mBusy = false;
                    }

                    setPanelOptions();
                    ToonDataSensor();

                    // After the panels are rebuilt, focus moves to the name box with its text
                    // selected, so a new name replaces the default one when typed.
                    txbSensorName.SelectAll();
                    txbSensorName.Focus();

                    // Both function selectors and the IR zone combo are handed the collection that
                    // now holds the new sensor.
                    dualFncSelectorButton.SensorZones = sensorzones;
                    dualFncSelectorExtra.SensorZones = sensorzones;
                    FillCmbIRZones(cmbSensorZone, sensorzones, mIInterface.mSensorzone);
                    FillTabsFunctions();
                }
            }
            else if (numericUpDownSensorType != 0 && mSensoridx != 0)
            {
                // if it is the same forget it.
                if (numericUpDownSensorType != sensorzones[mSensoridx].GetSensType())
                {
                    // change the type
                    sensorzones[mSensoridx].SetType(numericUpDownSensorType);
                    // set the compensation.
                    if (numericUpDownSensorType == 1) // room temperature -2 degrees
                        sensorzones[mSensoridx].SetCompensation(-2f);
                    else // all other sensors 0 degrees    
                        sensorzones[mSensoridx].SetCompensation(0f);

                    // Compensation is set before SetSensorDefaults, so any compensation default
                    // for the new type is applied after it.
                    SetSensorDefaults(numericUpDownSensorType, sensorzones[mSensoridx]);
                    setPanelOptions();
                    ToonDataSensor();

                    FillTabsFunctions();
                }
            }
        }

        /// <summary>
        /// Adds a sensor to the sensor zones
        /// </summary>
        /// <param name="sens">A <see cref="TTSensor"/> to add to the zones.</param>
        /// <param name="index">The index in the sensor list at which it should be added</param>
        private void AddSensor(TTSensor sens, int index)
        {
            // The sensor's hash code is the shared key: sensorzones maps it to the sensor and
            // mSensors maps it to the input number given in index. Every lookup in this form
            // relies on this pair staying in step.
            sensorzones.Add(sens.GetHashCode(), sens);
            mIInterface.mSensors.Add(sens.GetHashCode(), index);
        }

        private bool CheckSensorFree()
        {
            // SensorFree checks against mCentrale and the current sensorzones. On failure a
            // message box from resource msbtext5 is shown before false is returned.
            if (!DoipTableManager.Instance.DoipTable.SensorFree(mCentrale, sensorzones))
            {
                TTMessageBox.Show(RsmInt.GetString("msbtext5"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Load index 0 is heating and 1 is cooling. The first heating selector passes the cooling
        /// arrangement combo and the first cooling selector, so the shared handler can mirror a fan
        /// coil choice to the other side.
        /// </summary>
        private void fncSelH1_Changed(object sender)
        {
            fncSelHC1_Changed(0, cmbArrangementC, fncSelH1, fncSelC1);
        }
        private void fncSelH2_Changed(object sender)
        {
            // The key lookup needs a sensor registered for mInputNr: IndexOfValue gives its
            // position in mSensors, and Keys turns that position into the sensorzones key.
            sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].SetLd2(0, fncSelH2.GetFncSet().GetLd());
        }
        private void fncSelH3_Changed(object sender)
        {
            sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].SetLd3(0, fncSelH3.GetFncSet().GetLd());
        }
        private void fncSelC1_Changed(object sender)
        {
            // Mirror of the heating case: load index 1, with the heating combo and selector as the
            // targets to update.
            fncSelHC1_Changed(1, cmbArrangementH, fncSelC1, fncSelH1);
        }
        private void fncSelC2_Changed(object sender)
        {
            sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].SetLd2(1, fncSelC2.GetFncSet().GetLd());
        }
        private void fncSelC3_Changed(object sender)
        {
            sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]].SetLd3(1, fncSelC3.GetFncSet().GetLd());
        }

        /// <summary>
        /// Writes the first load of slot index into the sensor. For fan coil function 22 the unit
        /// is looked up in fanCoilFunctions by the selected Load and stored with SetFanCoilLd.
        /// </summary>
        private void fncSelHC1_Changed(int index, ComboBox cmTo, FncSelector ldFrom, FncSelector ldTo)
        {
            var s = sensorzones[mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)]];

            // make sure we do not throw an exception here when switching between centrale scenario types
            if (s is null)
                return;

            if (ldFrom.GetTTFncSet().mFnc == 22)
            {
                var f = DoipTableManager.Instance.DoipTable.fanCoilFunctions[(int)ldFrom.GetTTFncSet().Load];
                s.SetFanCoilLd(index, ldFrom.GetFncSet().GetLd(), f);
                // A fan coil unit that supports both modes 95 and 96 is copied to the other side:
                // its arrangement combo is set to 22 and its selector gets a Clone of the same
                // function set.
                if (f.SupportsMode(95) && f.SupportsMode(96))
                {
                    SetKeySelected(cmTo, 22);
                    ldTo.setFncSet(ldFrom.GetTTFncSet().Clone());
                }
            }
            else if (ldFrom.GetTTFncSet().mFnc == 24)
            {
                // ir cookie , value is always 3, do not do anything here
                s.SetLd1(index, ldFrom.GetFncSet().GetLd());
            }
            else
                s.SetLd1(index, ldFrom.GetFncSet().GetLd());
        }

        /// <summary>
        /// The sensor selector's function goes into slot 0 as function, first load and second load
        /// (taken from GetOpt). The same set is then written back to the selector and the panel
        /// options are rebuilt.
        /// </summary>
        private void fncSelectorSens_Changed(object sender)
        {
            var c = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)];
            var fnc = fncSelectorSens.GetFncSet();
            sensorzones[c].SetFnc(0, fnc.GetFnc());
            sensorzones[c].SetLd1(0, fnc.GetLd());
            sensorzones[c].SetLd2(0, fnc.GetOpt());
            fncSelectorSens.setFncSet(fnc);
            setPanelOptions();
        }

        private void fncSelectorSens_TableChanged(object sender)
        {
            // Keeps both dual selectors pointed at the table instance currently held by
            // DoipTableManager.
            dualFncSelectorButton.Table = DoipTableManager.Instance.DoipTable;
            dualFncSelectorExtra.Table = DoipTableManager.Instance.DoipTable;
        }

        /// <summary>
        /// A selected item that is not a typed cooling entry, null included, means the sensor uses
        /// the default cooling type. A typed entry is stored as the sensor's own cooling type.
        /// </summary>
        private void cmbCooling_SelectedValueChanged(object sender, EventArgs e)
        {
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            if (cmbCooling.SelectedItem == null)
                sensor.CoolingSystemType = null;

            var useDefault = !(cmbCooling.SelectedItem is ResourceCmbObjectT<CoolingSystemType>);
            sensor.UseDeafultCoolingType = useDefault;

            if (sensor.UseDeafultCoolingType)
            {
                // Show help item which was the default.
                var defaultCoolingSet = cmbCooling.Items.OfType<ResourceCmbObjectT<CoolingSystemType>>()
                    .FirstOrDefault(
                        x => DoipTableManager.Instance.DoipTable.glbVar.koeling.Id == x.DataObject.Id);

                if (defaultCoolingSet != null)
                {
                    lblCurrentDefaultCoolingType.Text = defaultCoolingSet.ToString();
                    lblCurrentDefaultCoolingType.Visible = true;
                }
                else
                {
                    lblCurrentDefaultCoolingType.Visible = false;
                }

                return;
            }

            // Only reached with a typed entry, so the cast holds. Clearing the label shows that no
            // default applies.
            sensor.CoolingSystemType = ((ResourceCmbObjectT<CoolingSystemType>)cmbCooling.SelectedItem).DataObject;
            lblCurrentDefaultCoolingType.Text = "";
            lblCurrentDefaultCoolingType.Visible = false;

        }

        /// <summary>
        /// Same rules as the cooling handler, using the heating combo, the global heating type and
        /// UseDefaultHeatingType.
        /// </summary>
        private void cmbHeating_SelectedValueChanged(object sender, EventArgs e)
        {
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            if (cmbHeating.SelectedItem == null)
                sensor.HeatingSystemType = null;

            var useDefault = !(cmbHeating.SelectedItem is ResourceCmbObjectT<HeatingSystemType>);
            sensor.UseDefaultHeatingType = useDefault;

            if (sensor.UseDefaultHeatingType)
            {
                // Show help item which was the default.
                var defaultHeatingSet = cmbHeating.Items.OfType<ResourceCmbObjectT<HeatingSystemType>>()
                    .FirstOrDefault(
                        x => DoipTableManager.Instance.DoipTable.glbVar.verwarming.Id == x.DataObject.Id);

                if (defaultHeatingSet != null)
                {
                    lblCurrentDefaultHeatingType.Text = defaultHeatingSet.ToString();
                    lblCurrentDefaultHeatingType.Visible = true;
                }
                else
                {
                    lblCurrentDefaultHeatingType.Visible = false;
                }
            }
            else
            {
                sensor.HeatingSystemType = ((ResourceCmbObjectT<HeatingSystemType>)cmbHeating.SelectedItem).DataObject;
                lblCurrentDefaultHeatingType.Text = "";
                lblCurrentDefaultHeatingType.Visible = false;
            }
        }

        private void cmbArrangementH_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Heating always uses load index 0 with the H selectors and labels. The heating type
            // row is shown only when an arrangement other than the first entry is selected.
            cmbControlMethod_SelectedIndexChanged(cmbArrangementH, 0, fncSelH1, fncSelH2, fncSelH3, lblH1,
                                                  lblH2, lblH3);

            // NEW: 07/06/2021: Only show the heating type if heating is used.
            if (cmbArrangementH.SelectedIndex > 0)
            {
                lblHeating.Visible = true;
                cmbHeating.Visible = true;
                lblCurrentDefaultHeatingType.Visible = true;
            }
            else
            {
                lblHeating.Visible = false;
                cmbHeating.Visible = false;
                lblCurrentDefaultHeatingType.Visible = false;
            }
        }

        private void cmbArrangementC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cooling uses load index 1 with the C selectors and labels, and shows the cooling
            // type row only when an arrangement other than the first entry is selected.
            cmbControlMethod_SelectedIndexChanged(cmbArrangementC, 1, fncSelC1, fncSelC2, fncSelC3, lblC1,
                                                  lblC2, lblC3);

            // NEW: 07/06/2021: Only show the cooling type if cooling is used.
            if (cmbArrangementC.SelectedIndex > 0)
            {
                lblCooling.Visible = true;
                cmbCooling.Visible = true;
                lblCurrentDefaultCoolingType.Visible = true;
            }
            else
            {
                lblCooling.Visible = false;
                cmbCooling.Visible = false;
                lblCurrentDefaultCoolingType.Visible = false;
            }
        }


        /// <summary>
        /// Stores the chosen function in slot loadIndex, then shows one, two or three load
        /// selectors filled from the sensor's current loads. The centrale for each FncSet comes
        /// from GetCentrale with the function number and the sensor's own centrale.
        /// </summary>
        private void cmbControlMethod_SelectedIndexChanged(ComboBox cmb, int loadIndex, FncSelector fncSel1,
                                                           FncSelector fncSel2, FncSelector fncSel3,
                                                           Label lbl1, Label lbl2, Label lbl3)
        {
            // The function number is the Index of the selected CmbObject, so the combo must hold
            // CmbObject items.
            var fnc = ((CmbObject)cmb.SelectedItem).Index;
            var currentSensorGetHashCode = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)];
            var centrale = GetCentrale(fnc, sensorzones[currentSensorGetHashCode].Centrale);
            sensorzones[currentSensorGetHashCode].SetFnc(loadIndex, fnc);
            setPanelOptions();
            switch (fnc)
            {
                // No function: all three selectors get empty sets and are hidden with their
                // labels, so they keep no loads from an earlier function.
                case 0:
                    // no action selected
                    fncSel1.setFncSet(new TTFncSet());
                    fncSel2.setFncSet(new TTFncSet());
                    fncSel3.setFncSet(new TTFncSet());
                    fncSel1.Visible = false;
                    fncSel2.Visible = false;
                    fncSel3.Visible = false;
                    lbl1.Visible = false;
                    lbl2.Visible = false;
                    lbl3.Visible = false;
                    break;
                // Cases 1, 8, 15, 22 and 24 share one selector built with the chosen function and
                // load 1, and only its label text differs.
                case 1:
                    // Switch Only
                case 8:
                case 15:
                // The module relay connected to a button for a client not nescarily in switch mode
                case 22:
                    // Fan coil function
                case 24:
                    // ir cookie
                    fncSel1.setFncSet(new FncSet(fnc,
                                                 sensorzones[currentSensorGetHashCode].GetLd1(loadIndex), centrale));
                    fncSel1.Visible = true;
                    fncSel2.Visible = false;
                    fncSel3.Visible = false;
                    if (fnc == 22)
                    {
                        lbl1.Text = RsmInt.GetString("FanCoilUnit");
                    }
                    else if (fnc == 24)
                    {
                        lbl1.Text = @"IR Cookie:";
                    }
                    else
                    {
                        lbl1.Text = RsmInt.GetString("OnOff");
                    }
                    lbl1.Visible = true;
                    lbl2.Visible = false;
                    lbl3.Visible = false;
                    break;
                // Two selectors are built with functions 1 and 2 from loads 1 and 2. Example for
                // the second label: an analog delta of 2 gives Math.Round(50/2, 0) = 25 between
                // the two resource texts.
                case 2:
                    // Heating PROP
                    fncSel1.setFncSet(new FncSet(1,
                                                 sensorzones[currentSensorGetHashCode].GetLd1(loadIndex), centrale));
                    fncSel2.setFncSet(new FncSet(2,
                                                 sensorzones[currentSensorGetHashCode].GetLd2(loadIndex), centrale));
                    fncSel1.Visible = true;
                    fncSel2.Visible = true;
                    fncSel3.Visible = false;
                    lbl1.Text = RsmInt.GetString("OnOff");
                    lbl2.Text = RsmInt.GetString("AnalogOutput") +
                                Math.Round(
                                    50.0f /
                                    DoipTableManager.Instance.DoipTable.glbVar.getAnalogDeltaVal(), 0) +
                                RsmInt.GetString("percentage") + ")";
                    lbl1.Visible = true;
                    lbl2.Visible = true;
                    lbl3.Visible = false;
                    break;
                case 56:
                case 57:
                    // For 56 and 57 the centrale is fetched again for function 1, because all
                    // three speed selectors are built as function 1.
                    centrale = GetCentrale(1, sensorzones[currentSensorGetHashCode].Centrale);
                    fncSel1.setFncSet(new FncSet(1,
                                                 sensorzones[currentSensorGetHashCode].GetLd1(loadIndex), centrale));
                    fncSel2.setFncSet(new FncSet(1,
                                                 sensorzones[currentSensorGetHashCode].GetLd2(loadIndex), centrale));
                    fncSel3.setFncSet(new FncSet(1,
                                                 sensorzones[currentSensorGetHashCode].GetLd3(loadIndex), centrale));
                    fncSel1.Visible = true;
                    fncSel2.Visible = true;
                    fncSel3.Visible = true;
                    lbl1.Text = RsmInt.GetString("SpeedLow");
                    // Example: an analog delta of 2 puts "-1" in the medium speed label and "-2"
                    // in the high speed label.
                    lbl2.Text = RsmInt.GetString("SpeedMed") + " -" +
                                DoipTableManager.Instance.DoipTable.glbVar.getAnalogDeltaVal() / 2f + RsmInt.GetString("SpeedEnd");
                    lbl3.Text = RsmInt.GetString("SpeedHigh") + " -" +
                                DoipTableManager.Instance.DoipTable.glbVar.getAnalogDeltaVal() + RsmInt.GetString("SpeedEnd");
                    lbl1.Visible = true;
                    lbl2.Visible = true;
                    lbl3.Visible = true;
                    break;
                // Unknown functions only hide the selectors. Their labels and the sets inside them
                // are left as they were.
                default:
                    fncSel1.Visible = false;
                    fncSel2.Visible = false;
                    fncSel3.Visible = false;
                    break;
            }
            // Both dual selectors are handed sensorzones again after the function change.
            dualFncSelectorButton.SensorZones = sensorzones;
            dualFncSelectorExtra.SensorZones = sensorzones;

        }

        /// <summary>
        /// Stores the day setpoint and, for types 1, 6 and 105, updates the standby and cooling
        /// texts. Types 101, 104 and 106 do the same only when CheckPresetLimits passes, and every
        /// other type only stores the value.
        /// </summary>
        private void udPresetDay_SelectedItemChanged(object sender, EventArgs e)
        {
            if (udPresetDay.SelectedItem == null)
                return;

            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            var sp = ((DudObject)udPresetDay.SelectedItem).GetFloatIndex();
            switch (cmbSensorType.SelectedItem.Index)
            {
                    // these were all the possible combinations in the 
                    // old WinCC-version delphi ported
                case 1:
                case 6:
                case 105:

                    #region Normal day setpoint

                    try
                    {
                        // Example: setpoint 21, standby offset 3 and mDeltaTempVal 2 show 18 for
                        // standby, 23 for cooling by day and 26 for cooling in standby.
                        udPresetStandby.Text = (sp - sensor.GetStandby()) + RsmInt.GetString("degreeC");
                        sensor.SetDay(sp);
                        lblCoolD.Text = RsmInt.GetString("AtCooling") + " " + (sp + mDeltaTempVal) +
                                        RsmInt.GetString("degreeC");
                        lblCoolSB.Text = RsmInt.GetString("AtCooling") + " " +
                                         (sp + mDeltaTempVal + sensor.GetStandby()) +
                                         RsmInt.GetString("degreeC");
                    }
                    catch (Exception) { }

                    #endregion

                    break;
                case 101:
                case 104:
                case 106:

                    #region cooling day setpoint

                    if (CheckPresetLimits(sensor))
                    {
                        try
                        {
                            udPresetStandby.Text = (sp - sensor.GetStandby()) + RsmInt.GetString("degreeC");
                            sensor.SetDay(sp);
                            lblCoolD.Text = RsmInt.GetString("AtCooling") + " " + (sp + mDeltaTempVal) +
                                            RsmInt.GetString("degreeC");
                            lblCoolSB.Text = RsmInt.GetString("AtCooling") + " " +
                                             (sp + mDeltaTempVal + sensor.GetStandby()) +
                                             RsmInt.GetString("degreeC");
                        }
                        catch (Exception) { }
                    }

                    #endregion

                    break;
                case 102:
                case 103:
                default:
                    #region all other stuff

                    // Types 102, 103 and any type not listed above store the day value without
                    // touching the labels or checking limits.
                    sensor.SetDay(sp);

                    break;

                    #endregion
            }
        }

        private void udPresetNight_SelectedItemChanged(object sender, EventArgs e)
        {
            if (udPresetNight.SelectedItem == null)
                return;

            // Reads the sensor straight from the key lookup with no null check, so a sensor has to
            // be registered for mInputNr.
            var currentSensorGetHashCode = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)];
            var currentSensorGetSelected =
                ((DudObject)udPresetNight.SelectedItem).GetFloatIndex();

            switch (cmbSensorType.SelectedItem.Index)
            {
                    // these were all the possible combinations in the 
                    // old WinCC-version delphi ported
                case 1:
                case 6:
                case 101:
                case 104:
                case 105:
                case 106:

                    #region Normal preset night

                    try
                    {
                        // The listed types and the default path both call SetNight. They differ
                        // only in that errors are ignored here.
                        sensorzones[currentSensorGetHashCode].SetNight(currentSensorGetSelected);
                    }
                    catch (Exception) { }

                    #endregion

                    break;
                case 102:
                case 103:
                default:
                    #region all other stuff

                    sensorzones[currentSensorGetHashCode].SetNight(currentSensorGetSelected);

                    break;

                    #endregion
            }
        }

        /// <summary>
        /// Stores the standby offset. Types 101, 104 and 106 must pass CheckPresetLimits first, and
        /// types 102, 103 and any type not listed change nothing, since the switch has no default.
        /// </summary>
        private void udPresetHysteris_SelectedItemChanged(object sender, EventArgs e)
        {
            if (udPresetHysteris.SelectedItem == null)
                return;

            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            var sp = ((DudObject)udPresetHysteris.SelectedItem).GetFloatIndex();
            switch (cmbSensorType.SelectedItem.Index)
            {
                    // these were all the possible combinations in the 
                    // old WinCC-version delphi ported
                case 1:
                case 6:
                case 105:

                    #region Standby room temperature

                    try
                    {
                        sensor.SetStandby(sp);
                        // Example: day 21, offset 3 and mDeltaTempVal 2 show 18 for standby and 26
                        // for cooling in standby.
                        udPresetStandby.Text = (sensor.GetDay() - sp) + RsmInt.GetString("degreeC");
                        lblCoolSB.Text = RsmInt.GetString("AtCooling") + " " +
                                         (sensor.GetDay() + mDeltaTempVal + sp) +
                                         RsmInt.GetString("degreeC");
                    }
                    catch (Exception) { }

                    #endregion

                    break;
                case 101:
                case 104:
                case 106:

                    #region Standby cooling

                    if (CheckPresetLimits(sensor))
                    {
                        try
                        {
                            sensor.SetStandby(sp);
                            udPresetStandby.Text = (sensor.GetDay() - sp) + RsmInt.GetString("degreeC");
                            lblCoolSB.Text = RsmInt.GetString("AtCooling") + " " +
                                             (sensor.GetDay() + mDeltaTempVal + sp) +
                                             RsmInt.GetString("degreeC");
                        }
                        catch (Exception) { }
                    }

                    #endregion

                    break;
                case 102:
                case 103:
                    break;
            }
        }

        /// <summary>
        /// Types 1, 6 and 105 always store the cooling night value, 101, 104 and 106 store it only
        /// when CheckPresetLimits passes, and every other type ignores it.
        /// </summary>
        private void udPresetCoolingNight_SelectedItemChanged(object sender, EventArgs e)
        {
            if (udPresetCoolingNight.SelectedItem == null)
                return;

            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            var sp = ((DudObject)udPresetCoolingNight.SelectedItem).GetFloatIndex();

            switch (cmbSensorType.SelectedItem.Index)
            {
                    // these were all the possible combinations in the 
                    // old WinCC-version delphi ported
                case 1:
                case 6:
                case 105:

                    #region Normal Cooling preset night

                    sensor.SetCoolingNight(sp);

                    break;

                    #endregion

                case 101:
                case 104:
                case 106:

                    #region Cooling preset night

                    if (CheckPresetLimits(sensor))
                        sensor.SetCoolingNight(sp);

                    break;

                    #endregion

                case 102:
                case 103:
                    break;
            }
        }

        private void udPresetDay_Leave(object sender, EventArgs e)
        {
            udPreset_Leave(udPresetDay);
        }

        /// <summary>
        /// Only acts when the text does not match any list entry (SelectedIndex -1). The text is
        /// parsed and SelectValueFromUpDownControl tries to select a matching entry.
        /// </summary>
        private void udPreset_Leave(DomainUpDown dud)
        {
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            // essential check
            // (wildcard) entered by used do not allow to enter other characters!

            if (dud.SelectedIndex == -1)
            {
                var f = 0.0f;

                // Unparsable text, a type 101 sensor that fails CheckPresetLimits, or a value that
                // still matches no entry all end in the catch, which restores the controls from
                // the sensor through InitSensorPresets.
                try
                {
                    // check for cooling preset data that the standby < day .
                    if (sensor.GetSensType() == 101 && !CheckPresetLimits(sensor))
                        throw new InvalidValueException();

                    f = (float)NumberHelper.GetDoubleFromText(dud.Text.Trim());
                    SelectValueFromUpDownControl(dud, f);
                    if (dud.SelectedIndex == -1)
                        throw new InvalidValueException();
                }
                catch (Exception) { InitSensorPresets(sensor); }
            }
        }

        private void udPresetNight_Leave(object sender, EventArgs e)
        {
            udPreset_Leave(udPresetNight);
        }

        private void udPresetCoolingNight_Leave(object sender, EventArgs e)
        {
            udPreset_Leave(udPresetCoolingNight);
        }

        /// <summary>
        /// The Tag holds the last accepted DudObject, and the text is reset from it whenever the
        /// input is rejected or unchanged. Without a Tag nothing happens.
        /// </summary>
        private void txtMaxTemperature_Leave(object sender, EventArgs e)
        {
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;

            if (txtMaxTemperature.Tag == null)
                return;

            var newValue = 0.0f;
            // The unit is removed and the text is parsed with the invariant culture, allowing only
            // a decimal point. A sign or thousands separator fails the parse, so "-5" reverts to
            // the stored value.
            if (!float.TryParse(txtMaxTemperature.Text.Replace("°C", "").Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out newValue))
            {
                txtMaxTemperature.Text = ((DudObject)txtMaxTemperature.Tag).ToString();
                return;
            }

            if (newValue == sensor.SensMaxTemp)
            {
                txtMaxTemperature.Text = ((DudObject)txtMaxTemperature.Tag).ToString();
                return;
            }

            // The typed value snaps to the list entry with the smallest absolute difference, and
            // ties go to the earlier entry. Example: entries 30 and 30.5 and input 30.2 give 30.
            var item = txtMaxTemperature.Items.OfType<DudObject>().OrderBy(x => Math.Abs(x.GetFloatIndex() - newValue)).First();
            // Sensor value, Tag and text are all updated from the same entry so they stay in step.
            sensor.SensMaxTemp = item.GetFloatIndex();
            txtMaxTemperature.Tag = item;
            txtMaxTemperature.Text = item.ToString();

            // Make sure the sensor is reinitialized, otherwise setting a different codeblock temperature limit is not effective.
            InitSensorPresets(sensor);
        }

        private void udSensorCompensation_SelectedItemChanged(object sender, EventArgs e)
        {
            // This exception raises when the program tries to write to updownitem which has no selected item. We needed 
            // to catch it. And NullReferenceException throws when program 
            // tries to get sensor. This means that gettting of sensor acquires from sensorzones (SortedList) and 
            // that valus not exists.
            try
            {
                // A null selection casts to a null DudObject, and calling GetFloatIndex on it
                // raises the NullReferenceException caught below. The value is read before the
                // sensor is fetched.
                var compstr = (((DudObject)udCompensation.SelectedItem).GetFloatIndex());
                var sensor = GetCurrentSensor(); if (sensor == null) return;
                sensor.SetCompensation(compstr);
            }
            catch (NullReferenceException) { }
        }

        #endregion
    }
}
