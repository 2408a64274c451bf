/*
 * Fills the audio-zone and sensor parts of the input definition form from the interface and sensor
 * data, and writes some edits straight back into those objects. ToonDataAudio finds the audio zone
 * linked to this input, rewrites that zone's kind and packed parameter for the interface kind, and
 * fills the system-number list. The two audio handlers keep that list in step with the zone text
 * and the chosen system. ToonDataSensor picks the panels, tabs and values that fit the current
 * sensor's type. The helpers below fill the heating and cooling lists, the preset up-down controls
 * and the speed and mode options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using Newtonsoft.Json;

// ReSharper disable LoopCanBeConvertedToQuery

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Shows the audio zone linked to this input and, for multi-system audio interfaces, its
        /// system number. AlbeNor interfaces and inputs 8 and above leave the audio controls
        /// untouched.
        /// </summary>
        private void ToonDataAudio()
        {
            // 0 serves as "no zone found", so a zone keyed 0 is handled as if no zone were linked.
            int audioZoneIndex = 0;
            if (mIInterface.IsAlbeNorInterface())
                return;

            if (mInputNr < 8)
            {
                // mAudZones maps zone numbers (keys) to input numbers (values); the first zone
                // whose value equals this input wins.
                for (int t = 0; t < mIInterface.mAudZones.Count; t++)
                {
                    if (mIInterface.mAudZones.Values[t] == mInputNr)
                    {
                        audioZoneIndex = mIInterface.mAudZones.Keys[t];
                        break;
                    }
                }
                if (audioZoneIndex == 0)
                {
                    // With no linked zone and no free zone left, the zone controls are switched
                    // off and the system-number group is hidden.
                    if (!DoipTableManager.Instance.DoipTable.AudioFree(mCentrale,audiozones))
                    {
                        grbAudioZone.Enabled = false;
                        txbAudio.Enabled = false;
                        txbAudio.Text = "";
                        grbSystemNumber.Visible = false;
                    }
                    else
                    {
                        grbAudioZone.Enabled = true;
                        txbAudio.Enabled = true;
                        txbAudio.Text = "";
                        // For these three kinds the system-number list stays visible but disabled;
                        // txbAudio_TextChanged enables it once a zone name is typed.
                        switch (mIInterface.Kind)
                        {
                            case Interfaces.mAudVideo:
                            case Interfaces.mWS_Audio:
                            case Interfaces.mWS_Aud220:
                                lblSystemNumber.Enabled = false;
                                cmbSystemNumber.Enabled = false;
                                cmbSystemNumber.Visible = true;
                                break;
                            default:
                                cmbSystemNumber.Visible = false;
                                break;
                        }
                    }
                }
                else
                {
                    grbAudioZone.Enabled = true;
                    txbAudio.Enabled = true;
                    try
                    {
                        // The audiozones indexer throws KeyNotFoundException for a missing key,
                        // which jumps to the catch below, so none of the kind or parameter updates
                        // run for that zone.
                        txbAudio.Text = audiozones[audioZoneIndex].Name.TrimEnd();
                        // mParam packs the input number plus one into the low five bits and the
                        // system number times 32 into bits 5 to 7 (mask 224). For example,
                        // mAudVideo, input 2 and old mParam 69 give (69 & 224) + 3 = 64 + 3 = 67,
                        // keeping system 2.
                        switch (mIInterface.Kind)
                        {
                            case Interfaces.mAudExtdal:
                            case Interfaces.mAudInternal:
                                audiozones[audioZoneIndex].mKind = 3;
                                audiozones[audioZoneIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.mAudVideo:
                                {
                                    audiozones[audioZoneIndex].mKind = 1;
                                    int tel = audiozones[audioZoneIndex].mParam;
                                    audiozones[audioZoneIndex].mParam = (tel & 224) + mInputNr + 1;
                                    break;
                                }
                            case Interfaces.mAudioBrd:
                                audiozones[audioZoneIndex].mKind = 4;
                                audiozones[audioZoneIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.mSGV2AUD:
                                audiozones[audioZoneIndex].mKind = 5;
                                audiozones[audioZoneIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.mWS_Audio:
                                audiozones[audioZoneIndex].mKind = 6;
                                audiozones[audioZoneIndex].mParam = (audiozones[audioZoneIndex].mParam & 224) + mInputNr + 1;
                                break;
                            case Interfaces.mWS_Aud220:
                                audiozones[audioZoneIndex].mKind = 6;
                                // mWS_Aud220 puts its inputs 8 higher than mWS_Audio: input 2
                                // stores 2 + 1 + 8 = 11 in the low bits.
                                audiozones[audioZoneIndex].mParam = (audiozones[audioZoneIndex].mParam & 224) + mInputNr + 1 + 8;
                                break;
                            case Interfaces.mMediaServer:
                                audiozones[audioZoneIndex].mKind = 2;
                                audiozones[audioZoneIndex].mParam = 0;
                                break;
                        }
                        // This second switch runs after the parameter has been rewritten, so the
                        // selected system number below reads the bits just kept.
                        switch (mIInterface.Kind)
                        {
                            case Interfaces.mAudVideo:
                            case Interfaces.mWS_Audio:
                            case Interfaces.mWS_Aud220:
                                cmbSystemNumber.Items.Clear();
                                int count;
                                // mAudVideo offers systems 0 to 6; the two WS kinds offer only 0
                                // and 1.
                                if (mIInterface.Kind == Interfaces.mAudVideo)
                                    count = 7;
                                else
                                    count = 2;
                                for (int i = 0; i < count; i++)
                                    cmbSystemNumber.Items.Add(new CmbObject(i, i.ToString()));

                                grbSystemNumber.Visible = true;
                                for (int t = 0; t < cmbSystemNumber.Items.Count; t++)
                                {
                                    // Bits 5 to 7 give the system number: mParam 67 gives (67 &
                                    // 224) / 32 = 64 / 32 = 2, which selects the item with index
                                    // 2. If nothing matches, the selection is left as it was.
                                    if (((CmbObject)cmbSystemNumber.Items[t]).Index == (audiozones[audioZoneIndex].mParam & 224) / 32)
                                    {
                                        cmbSystemNumber.SelectedIndex = t;
                                    }
                                }
                                grbAudioZone.Enabled = true;
                                cmbSystemNumber.Enabled = true;
                                grbSystemNumber.Enabled = true;
                                break;
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        txbAudio.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// The system number only means something once a zone is linked, so an empty zone name
        /// disables both the label and the list.
        /// </summary>
        private void txbAudio_TextChanged(object sender, EventArgs e)
        {
            if (txbAudio.Text.Equals(""))
            {
                lblSystemNumber.Enabled = false;
                cmbSystemNumber.Enabled = false;
            }
            else
            {
                cmbSystemNumber.Enabled = true;
                lblSystemNumber.Enabled = true;
            }
        }

        private void cmbSystemNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // InitForm is checked so that filling the list while the form loads does not rewrite
            // zone parameters.
            if (!InitForm)
            {
                
                int audioZoneIndex = 0;
                for (int t = 0; t < mIInterface.mAudZones.Count; t++)
                {
                    if (mIInterface.mAudZones.Values[t] == mInputNr)
                    {
                        audioZoneIndex = mIInterface.mAudZones.Keys[t];
                        break;
                    }
                }

                // For mAudVideo the chosen system number goes into every zone in mAudZones, not
                // only the one linked to this input.
                if (mIInterface.Kind == Interfaces.mAudVideo)
                {
                    for (int i = 0; i < mIInterface.mAudZones.Count; i++)
                    {
                        audioZoneIndex = mIInterface.mAudZones.Keys[i];
                        int param = audiozones[audioZoneIndex].mParam;
                        // The system number goes into bits 5 to 7 and the input bits are kept:
                        // param 35 with system 2 gives (35 & 31) | 64 = 3 | 64 = 67.
                        int idx = ((CmbObject)cmbSystemNumber.SelectedItem).Index * 32;
                        param &= 31;
                        param |= idx;
                        audiozones[audioZoneIndex].mParam = param;
                    }
                }
                else
                {
                    // For other kinds only the zone found above is changed; if no zone matched,
                    // key 0 is used.
                    int param = audiozones[audioZoneIndex].mParam;
                    int idx = ((CmbObject)cmbSystemNumber.SelectedItem).Index * 32;
                    param = (param & 31) | idx;
                    audiozones[audioZoneIndex].mParam = param;
                }
            }
        }

        private void ToonDataSensor()
        {
            // External HVAC interfaces put their brand name into the tab title and the zone group
            // caption through format resources.
            if (this.mIInterface.IsExternalHvacInterface())
            {
                var hvacbrand = ((HVACInputInterface)this.mIInterface).GetHVACBrandName();
                this.tab_hvac.Text = string.Format(this.RsmInt.GetString("HVACIndoorUnitProperties"), hvacbrand);
                this.grbExternalSensor.Text = string.Format(this.RsmInt.GetString("HVACZones"), hvacbrand);
            }
            
            // A null sensor takes the else branch below, which disables or resets the sensor
            // controls instead of filling them.
            TTSensor sens = GetCurrentSensor();
            if (sens != null)
            {
                pnlSensorDefinition.Enabled = true;
                cmbSensorType.SelectedKey = sens.GetSensType();
                try
                {
                    // If reading the name throws KeyNotFoundException, a name built from the
                    // "Sensor" resource and the sensor's address number is shown instead.
                    txbSensorName.Text = sens.Name.TrimEnd();
                }
                catch (KeyNotFoundException)
                {
                    txbSensorName.Text = RsmInt.GetString("Sensor") + " " + sens.mAdres.mNr;
                }

                switch (sens.GetSensType())
                {
                    case 1:
                    case 105:
                        SetSensDefinitionsVisibility(true, true);
                        // For types 1 and 105 the first two stored functions pick the H and C
                        // arrangement entries.
                        SetKeySelected(cmbArrangementH, sens.GetFnc(0));
                        SetKeySelected(cmbArrangementC, sens.GetFnc(1));

                        break;
                    case 106:
                        SetSensDefinitionsVisibility(true, false);
                        setPanelOptions();
                        break;
                    case 6:
                        SetSensDefinitionsVisibility(true, false);
                        mBusy = true;
                        // The stored system and zone numbers start at 1 and the combo indexes at
                        // 0, so system 1 selects index 0. Type 104 below selects by key instead.
                        cmbSystemAdr.SelectedIndex = sens.mSystemNr - 1;
                        cmbZoneNr.SelectedIndex = sens.mExternalZoneNr - 1;
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 104:
                        SetSensDefinitionsVisibility(true, false);
                        mBusy = true;
                        cmbSystemAdr.SelectedKey = sens.mSystemNr;
                        cmbZoneNr.SelectedKey = sens.mExternalZoneNr;
                        ToonDataSpeedAndMode(sens);
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 101:
                        // DAIKIN
                        SetSensDefinitionsVisibility(true, false);
                        // Type 101 shows the zone as text that the sensor formats for this
                        // interface kind, instead of using the zone combo.
                        txbDaikinZoneNr.Text = sens.GetExternalSensZoneStr(this.mIInterface.GetKind());
                        cmbSpeedMode.SelectedKey = sens.SpeedCount;
                        mBusy = true;
                        ToonDataSpeedAndMode(sens);
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 7:
                    case 102:
                        SetSensDefinitionsVisibility(true, false);
                        tab_humidity.Text = RsmInt.GetString("LowAction");

                        // The signal type is matched by CmbObject.Index; with no match the earlier
                        // selection stays.
                        for (int t = 0; t < cmbSignalType.Items.Count; t++)
                        {
                            if (sens.mSignalType == ((CmbObject)cmbSignalType.Items[t]).Index)
                            {
                                cmbSignalType.SelectedIndex = t;
                                break;
                            }
                        }

                        txbUnit.Text = sens.mUnit.Trim();
                        txbMinimum.Text = TotaalOverbodigeFloatToString(sens.mMinimum);
                        txbMaximum.Text = TotaalOverbodigeFloatToString(sens.mMaximum);
                        udDecimals.Value = sens.mDecimals;

                        // The previews are refreshed only after the unit, limits and decimals are
                        // in place, since they depend on those values.
                        UpdateMaxPreview(sens.GetSensType());
                        UpdateMinPreview(sens.GetSensType());
                        UpdateResolution();
                        // The function selector gets the table, parent function 20 and an FncSet
                        // built from the sensor's first function, its two load values and a
                        // centrale resolved by GetCentrale. The pulse and default branches repeat
                        // this sequence.
                        fncSelectorSens.setTables(DoipTableManager.Instance.DoipTable);
                        fncSelectorSens.setParentFnc(20);
                        FncSet fn = new FncSet();
                        fn.SetFnc(sens.GetFnc(0));
                        fn.SetLd(sens.GetLd1(0));
                        fn.SetOpt(sens.GetLd2(0));
                        fn.mCen = GetCentrale(fn.GetFnc(), sens.Centrale);
                        fncSelectorSens.setFncSet(fn);
                        setPanelOptions();
                        break;
                    case 8:
                    case 9:
                        SetSensDefinitionsVisibility(true, false);
                        tab_humidity.Text = RsmInt.GetString("HighAction");
                        tab_pulse.Text = tab_settings.Text; // tab "Settings"
                        txbTotalUnit.Text = sens.mUnit.Trim();
                        // A pulse count of zero or less shows an empty box; a positive count loses
                        // any fractional part through the int cast.
                        if (sens.PulseCountPerTotalUnit > 0)
                            txbPulsesPerUnit.Text = ((int)sens.PulseCountPerTotalUnit).ToString();
                        else
                            txbPulsesPerUnit.Text = "";

                        // The handler is detached while the stored value is set, so loading the
                        // form does not count as a user change, and is attached again afterwards.
                        chbShowRealTime.CheckedChanged -= this.chbShowRealTime_CheckedChanged;
                        chbShowRealTime.Checked = sens.ShowRealTime;
                        chbShowRealTime.CheckedChanged += this.chbShowRealTime_CheckedChanged;

                        // The time-base list is refilled for the real-time setting before the loop
                        // at the end of this case searches it for the stored time base.
                        FillCmbTimeBase(sens.ShowRealTime);

                        // Type 9 in real-time mode fixes the sensor's TimeBase to 3 on the sensor
                        // object itself and locks the combo; the loop below then selects the item
                        // with index 3 if there is one.
                        if (sens.GetSensType() == 9 && sens.ShowRealTime)
                        {
                            cmbTimeBase.Enabled = false;
                            sens.TimeBase = 3;
                            lblRealTimeUnit.Visible = false;
                            txbRealTimeUnit.Visible = false;
                            lblRTUnitsPerUnit.Visible = false;
                            txbRTUnitsPerUnit.Visible = false;
                        }
                        else if (sens.ShowRealTime)
                        {
                            lblRealTimeUnit.Visible = true;
                            txbRealTimeUnit.Visible = true;
                            lblRTUnitsPerUnit.Visible = true;
                            txbRTUnitsPerUnit.Visible = true;

                            cmbTimeBase.Enabled = true;
                        }
                        else
                        {
                            cmbTimeBase.Enabled = true;
                            lblRealTimeUnit.Visible = false;
                            txbRealTimeUnit.Visible = false;
                            lblRTUnitsPerUnit.Visible = false;
                            txbRTUnitsPerUnit.Visible = false;
                        }

                        // The int cast drops any fractional part of the stored ratio.
                        txbRTUnitsPerUnit.Text = ((int)sens.RTUnitsPerTotalUnit).ToString();
                        txbRealTimeUnit.Text = sens.mRTUnit;

                        for (int t = 0; t < cmbTimeBase.Items.Count; t++)
                        {
                            if (sens.TimeBase == ((CmbObject)cmbTimeBase.Items[t]).Index)
                            {
                                cmbTimeBase.SelectedIndex = t;
                                break;
                            }
                        }
                        
                        udDecimalPlacesPulse.Value = sens.mDecimals;
                        UpdateMaxPreview(sens.GetSensType());

                        fncSelectorSens.setTables(DoipTableManager.Instance.DoipTable);
                        fncSelectorSens.setParentFnc(20);
                        FncSet fn2 = new FncSet();
                        fn2.SetFnc(sens.GetFnc(0));
                        fn2.SetLd(sens.GetLd1(0));
                        fn2.SetOpt(sens.GetLd2(0));
                        fn2.mCen = GetCentrale(fn2.GetFnc(), sens.Centrale);
                        fncSelectorSens.setFncSet(fn2);
                        setPanelOptions();
                        break;
                    default:
                        // Among the remaining types, only 2 gets the humidity caption; every other
                        // type gets the light caption.
                        switch (sens.GetSensType())
                        {
                            case 2:
                                tab_humidity.Text = RsmInt.GetString("HumiditySensor");
                                break;
                            default:
                                tab_humidity.Text = RsmInt.GetString("LightSensor");
                                break;
                        }
                        SetSensDefinitionsVisibility(true, false);
                        fncSelectorSens.setTables(DoipTableManager.Instance.DoipTable);
                        fncSelectorSens.setParentFnc(20);
                        FncSet fn1 = new FncSet();
                        fn1.SetFnc(sens.GetFnc(0));
                        fn1.SetLd(sens.GetLd1(0));
                        fn1.SetOpt(sens.GetLd2(0));
                        fn1.mCen = GetCentrale(fn1.GetFnc(), sens.Centrale);
                        fncSelectorSens.setFncSet(fn1);
                        setPanelOptions();
                        break;
                }
            }
            else
            {
                // With no sensor, HVAC interfaces keep the type but disable the whole definition
                // panel, while other interfaces reset the type combo to key 0.
                if (this.mIInterface.IsExternalHvacInterface())
                {
                    pnlSensorDefinition.Enabled = false;
                }
                else
                {
                    this.cmbSensorType.SelectedKey = 0;
                }

                pnlPresets.Visible = false;
                FillTabsFunctions();
                txbSensorName.Enabled = false;
                txbSensorName.Text = "";
                lblCompensation.Visible = false;
                udCompensation.Visible = false;
            }
        }

        /// <summary>
        /// Selects the first item whose CmbObject.Index equals fnc; with no match the selection
        /// does not change.
        /// </summary>
        private void SetKeySelected(ComboBox cmbArrangement, int fnc)
        {
            for (int t = 0; t < cmbArrangement.Items.Count; t++)
            {
                if (((CmbObject)cmbArrangement.Items[t]).Index == fnc)
                {
                    cmbArrangement.SelectedIndex = t;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the sensor's speed, step size and allowed modes into the HVAC controls. It is
        /// called inside the mBusy blocks of ToonDataSensor.
        /// </summary>
        private void ToonDataSpeedAndMode(TTSensor sensor)
        {
            this.cmbSpeedMode.SelectedKey = sensor.SpeedCount;
            this.chbAutoSpeed.Checked = sensor.mExternalAutoSpeed;
            this.cmbHVACResolution.SelectedKey = sensor.StepSize;

            // When auto mode is off globally, the checkbox is cleared and disabled whatever the
            // sensor holds.
            if (DoipTableManager.Instance.DoipTable.glbVar.AutoModeEnabled)
            {
                this.chbAutoMode.Enabled = true;
                this.chbAutoMode.Checked = sensor.mExternalAutoMode;
            }
            else
            {
                this.chbAutoMode.Enabled = false;
                this.chbAutoMode.Checked = false;
            }

            // chbModes needs at least four items, in the order heating, cooling, ventilation, dry.
            this.chbModes.SetItemChecked(0, sensor.AllowHeating);
            this.chbModes.SetItemChecked(1, sensor.AllowCooling);
            this.chbModes.SetItemChecked(2, sensor.AllowVentilation);
            this.chbModes.SetItemChecked(3, sensor.AllowDry);
        }

        /// <summary>
        /// Selects the heating and cooling entries for the sensor; the lists must first be filled
        /// by FillCoolHeatControlMode.
        /// </summary>
        private void SetCoolHeatMode(TTSensor sensor)
        {
            // The first ResourceKeyWrapper entry in the heating list is the DEFAULT item that
            // FillCoolHeatControlMode adds at the top.
            var useCustomValueObject = this.cmbHeating.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault();
            if (sensor.UseDefaultHeatingType)
            {
                this.cmbHeating.SelectedItem = useCustomValueObject;
                // Using the default also writes the global heating type into the sensor, so the
                // sensor object changes here.
                sensor.HeatingSystemType = DoipTableManager.Instance.DoipTable.glbVar.verwarming;
            }
            else
            {
                // Matches by the type's Id; if no entry has that Id, FirstOrDefault returns null.
                this.cmbHeating.SelectedItem = this.cmbHeating.Items.OfType<ResourceCmbObjectT<HeatingSystemType>>()
                    .FirstOrDefault(x => x.DataObject.Id == sensor.HeatingSystemType.Id);
            }

            if (sensor.UseDeafultCoolingType)
            {
                this.cmbCooling.SelectedItem = useCustomValueObject;
                sensor.CoolingSystemType = DoipTableManager.Instance.DoipTable.glbVar.koeling;
            }
            else
            {
                this.cmbCooling.SelectedItem = this.cmbCooling.Items.OfType<ResourceCmbObjectT<CoolingSystemType>>()
                    .FirstOrDefault(x => x.DataObject.Id == sensor.CoolingSystemType.Id);
            }
        }

        /// <summary>
        /// Each list is cleared and then gets a DEFAULT entry with value -1 first, then the
        /// available system types in ascending Order.
        /// </summary>
        private void FillCoolHeatControlMode()
        {
            this.cmbHeating.Items.Clear();
            this.cmbCooling.Items.Clear();

            ResourceKeyWrapper valuesResourceKeyWrapper = new ResourceKeyWrapper("List_FormInputDef_Type_Link");
            ResourceCmbObjectT<ResourceKeyWrapper> defaultHeatOption = new ResourceCmbObjectT<ResourceKeyWrapper>(-1, "DEFAULT", valuesResourceKeyWrapper, this._listValuesResource);
            
            this.cmbHeating.Items.Add(defaultHeatOption);
            foreach (HeatingSystemType heatingSystemType in DoipTableManager.Instance.HeatingSystemTypeService.GetHeatingSystemTypes().OrderBy(x => x.Order))
            {
                this.cmbHeating.Items.Add(new ResourceCmbObjectT<HeatingSystemType>(heatingSystemType.Value, heatingSystemType.Alias, heatingSystemType,
                    _listValuesResource));
            }

            // The cooling list gets its own DEFAULT object, built from the same resource wrapper
            // as the heating one.
            this.cmbCooling.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(-1, "DEFAULT", valuesResourceKeyWrapper, this._listValuesResource));
            foreach (CoolingSystemType coolingSystemType in DoipTableManager.Instance.CoolingSystemTypeService.GetCoolingSystemTypes().OrderBy(x => x.Order))
            {
                this.cmbCooling.Items.Add(new ResourceCmbObjectT<CoolingSystemType>(coolingSystemType.Value, coolingSystemType.Alias, coolingSystemType,
                    _listValuesResource));
            }
        }

        /// <summary>
        /// Fills the maximum-temperature list and the preset controls from a sensor; a null sensor
        /// leaves them untouched.
        /// </summary>
        private void InitSensorPresets(TTSensor sens)
        {
            if (sens == null)
            {
                return;
            }

            // mInitializingSensorPresets stays true for the whole fill and is cleared only at the
            // end.
            mInitializingSensorPresets = true;

            // INITIALIZE DUD_MAXTEMP
            // The selection goes before the items: Mono keeps the index through Clear and moves it
            // on with every Add, past the end of the new list.
            this.txtMaxTemperature.SelectedIndex = -1;
            // The maximum-temperature list is emptied for every sensor, but only refilled for
            // temperature sensors.
            this.txtMaxTemperature.Items.Clear();
            if (sens.IsTemperatureSensor())
            {
                // fill up the UpDownControl with values from 40 down to 20 with the appropriate stepsize
                float stepsize = sens.StepSize / 10f;
                // The step is StepSize tenths of a degree: StepSize 5 gives 0.5, so the list runs
                // 40, 39.5 and so on down to 20, which is 41 items.
                for (float j = 40; j >= 20; j -= stepsize)
                {
                    this.txtMaxTemperature.Items.Add(new DudObject(j, 1, true));
                }

                // initialize the value of the control from the database sens.SensMaxTemp
                this.SelectValueFromUpDownControl(this.txtMaxTemperature, sens.SensMaxTemp);
                // Tag keeps the selected item, and the text is set from it. The lookup returns the
                // nearest item when there is no exact match, so the filled list always has a
                // selection here.
                this.txtMaxTemperature.Tag = this.txtMaxTemperature.SelectedItem;
                this.txtMaxTemperature.Text = this.txtMaxTemperature.SelectedItem.ToString();

                if (sens.GetSensType() == 106)
                {
                    this.txtMaxTemperature.Enabled = false;
                }
            }


            // INITIALIZE DUD_PRESETS
            this.udPresetDay.Tag = "DAY";
            this.udPresetNight.Tag = "NIGHT";
            // The preset values are checked and updated on the sensor before the getters below
            // read them.
            sens.CheckAndUpdatePresetValues(this.mIInterface);

            InitPresetUpDownControl(this.udPresetCoolingNight, Presets.cooling_night, sens, sens.GetCoolingNight());
            InitPresetUpDownControl(this.udPresetHysteris, Presets.hysteris, sens, sens.GetStandby());
            InitPresetUpDownControl(this.udPresetDay, Presets.day, sens, sens.GetDay());
            InitPresetUpDownControl(this.udPresetNight, Presets.night, sens, sens.GetNight());
            InitPresetUpDownControl(this.udCompensation, Presets.compensation, sens, sens.GetCompensation());

            // The day and night Leave handlers are called with null sender and args, so those
            // handlers must work without either.
            this.udPresetDay_Leave(null, null);
            this.udPresetNight_Leave(null, null);

            mInitializingSensorPresets = false;
        }

        /// <summary>
        /// The sensor fills the control's items for the given preset before the value is looked up
        /// among them.
        /// </summary>
        private void InitPresetUpDownControl(DomainUpDown dud, Presets prst, TTSensor sens, float val)
        {
            sens.InitPresetUpDownControl(dud, prst, this.mIInterface);
            this.SelectValueFromUpDownControl(dud, val);
        }

        /// <summary>
        /// Selects the item equal to val, or otherwise the nearest one; an empty list leaves
        /// SelectedItem null.
        /// </summary>
        private void SelectValueFromUpDownControl(DomainUpDown dud, float val)
        {
            for (int t = 0; t < dud.Items.Count; t++)
            {
                // An exact float match is tried first and returns at once.
                if (((DudObject)dud.Items[t]).GetFloatIndex() == val)
                {
                    dud.SelectedIndex = t;
                    return;
                }
            }

            // The fallback picks the smallest absolute difference, with ties going to the earlier
            // item. For items 20, 20.5 and 21 and val 20.7, the differences 0.7, 0.2 and 0.3
            // select 20.5.
            dud.SelectedItem = dud.Items.OfType<DudObject>().Select(item => new { item, value = item.GetFloatIndex() })
                                  .OrderBy(b => Math.Abs(b.value - val))
                                  .Select(b => b.item)
                                  .FirstOrDefault();

        }
    }
}
