/*
 * Sets up the sensor part of the input definition form. It fills the sensor type, signal type and
 * control method lists to suit the kind of mIInterface, and seeds a TTSensor with default presets
 * for a chosen sensor code. It then shows or hides preset, zone and speed controls for the
 * selected type. InitializeSensorVisuals fills the lists, and setPanelOptions later reads the
 * selected code and finds the sensor through GetCurrentSensor before toggling controls. The checks
 * report failure through a message box and a false result. CheckModbusSlaveSelected instead throws
 * to stop creation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using System.Linq;

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Builds the lists in a fixed order: function selectors and the group and zone lists
        /// first, then the sensor type list chosen by interface kind, then signal types and the two
        /// control method lists. Each CmbObject carries a numeric code, and that code, not the list
        /// position, is what SetSensorDefaults and setPanelOptions branch on.
        /// </summary>
        private void InitializeSensorVisuals()
        {
            // Init fnc selectors
            InitFncSelectorHeatCool(this.fncSelectorSens, 1, 0);
            // The three heat selectors share parent option 95 and the three cool selectors share
            // 96. The last argument gives each selector in a trio its own parent index, 0 to 2.
            InitFncSelectorHeatCool(this.fncSelH1, 95, 0);
            InitFncSelectorHeatCool(this.fncSelH2, 95, 1);
            InitFncSelectorHeatCool(this.fncSelH3, 95, 2);
            InitFncSelectorHeatCool(this.fncSelC1, 96, 0);
            InitFncSelectorHeatCool(this.fncSelC2, 96, 1);
            InitFncSelectorHeatCool(this.fncSelC3, 96, 2);
            // Runs before the sensor list is built. It returns at once for any kind other than
            // PSU_AIRZONE_CONTROL and PSU_MODBUS_INTERFACE.
            InitGroupAndZoneData();

            // Add sensor input types depending on the interface
            this.cmbSensorType.ClearItems();
            // Code 0 is added for every kind. The PSU_DAIKIN_CONTROL, PSU_MITSUBISHI_CONTROL,
            // PSU_MODBUS_INTERFACE and VOL602/UCVCM602 branches clear the list again, so for those
            // kinds this entry is dropped or replaced.
            this.cmbSensorType.AddItem(new CmbObject(0, RsmInt.GetString("NoSensor")));
            if (mIInterface.Kind == Interfaces.PSU_AIRZONE_CONTROL)	//PSU_AIRZONE_CONTROLE
            {
                this.cmbSensorType.AddItem(new CmbObject(6, RsmInt.GetString("AirzoneSensor")));
            }
            else if (mIInterface.Kind == Interfaces.PSU_DAIKIN_CONTROL)  // PSU_DAIKIN_CONTROL
            {
                // After the clear, code 101 is the only choice. PSU_MITSUBISHI_CONTROL below uses
                // the same code 101 with another label.
                this.cmbSensorType.ClearItems();
                this.cmbSensorType.AddItem(new CmbObject(101, RsmInt.GetString("DaikinSensor")));
            }
            else if (mIInterface.Kind == Interfaces.PSU_MITSUBISHI_CONTROL) // PSU_MITSUBISH_CONTROL
            {
                this.cmbSensorType.ClearItems();
                this.cmbSensorType.AddItem(new CmbObject(101, RsmInt.GetString("MitsubishiSensor")));
            }
            else if (mIInterface.Kind == Interfaces.PSU_MODBUS_INTERFACE) // PSU_MODBUS_INTERFACE
            {
                this.cmbSensorType.ClearItems();
                // After the clear, code 104 is the only choice, and SetSensorDefaults treats it
                // together with code 101.
                this.cmbSensorType.AddItem(new CmbObject(104, RsmInt.GetString("ModbusSensor")));
            }
            else if (mIInterface.Kind == Interfaces.PSU_IR_COOKIE_CONTROL) // PSU_IR_COOKIE_CONTROL
            {
                // No clear happens here, so the list offers codes 0 and 106.
                this.cmbSensorType.AddItem(new CmbObject(106, RsmInt.GetString("IR_COOKIE_SENSOR")));
            }
            else if(mIInterface.Kind == Interfaces.PSU_URCNO||
             	    mIInterface.Kind == Interfaces.PSU_URCNU||
				    mIInterface.Kind == Interfaces.PSU_V1R2||
				    mIInterface.Kind == Interfaces.PSU_U1R2||
					mIInterface.Kind == Interfaces.PSU_URCH||
					mIInterface.Kind == Interfaces.PSU_Sequenzer||
				    mIInterface.Kind == Interfaces.PSU_URCBS)	 // PSU_URCNO, PSU_URCNU, PSU_V1R2,PSU_U1R2,PSU_URCH
            {
                // All seven listed kinds get the same code 1 entry after code 0.
                this.cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("AURUS_TEMPSENS")));
            }
            else if (mIInterface.Kind == Interfaces.PSU_DIM8R) // PSU_DIM8R
            {
                // For PSU_DIM8R, only inputs 0 and 1 get a sensor entry. Any other mInputNr leaves
                // code 0 as the only choice.
                if (mInputNr == 0)
                {
                    this.cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("AURUS_TEMPSENS")));
                }
                else if (mInputNr == 1)
                {
                    this.cmbSensorType.AddItem(new CmbObject(4, RsmInt.GetString("AURUS_LIGHTSENS")));
                }
            }
            else if (mIInterface.Kind == Interfaces.PSU_VOL602COUNTER ||
				     mIInterface.Kind == Interfaces.PSU_VOL602INPUT||
				    mIInterface.Kind == Interfaces.PSU_UCVCM602) // PSU_VOL602COUNTER eller PSU_VOL602INPUT
            {
                this.cmbSensorType.ClearItems();
                // Code 0 is added again after the clear, under a different label. These kinds
                // therefore offer codes 0, 9 and 8, and SetSensorDefaults gives codes 9 and 8
                // their counting settings.
                this.cmbSensorType.AddItem(new CmbObject(0, RsmInt.GetString("UseAsDigInput")));
                this.cmbSensorType.AddItem(new CmbObject(9, RsmInt.GetString("PowerSensor")));
                this.cmbSensorType.AddItem(new CmbObject(8, RsmInt.GetString("PulseSensor")));
            }
            else
            {
                // Any kind not matched above gets codes 1, 105, 2, 3, 4 and 5 after code 0.
                this.cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("TempSensor")));
                this.cmbSensorType.AddItem(new CmbObject(105, RsmInt.GetString("UnderfloorSensor")));
                this.cmbSensorType.AddItem(new CmbObject(2, RsmInt.GetString("HumSensor")));
                this.cmbSensorType.AddItem(new CmbObject(3, RsmInt.GetString("LightSensDark")));
                this.cmbSensorType.AddItem(new CmbObject(4, RsmInt.GetString("LightSensNormal")));
                this.cmbSensorType.AddItem(new CmbObject(5, RsmInt.GetString("LightSensSun")));
                if (mIInterface.Kind == Interfaces.PSU_UWData20) // PSU_UWData20
                {
                    // Only PSU_UWData20 adds codes 7 and 102 on top of the general list.
                    this.cmbSensorType.AddItem(new CmbObject(7, RsmInt.GetString("AnalogSensor")));
                    this.cmbSensorType.AddItem(new CmbObject(102, RsmInt.GetString("WindSensor")));
                }
            }
            // Add items that are not dependent of the interface

            // Signal types
            cmbSignalType.Items.Clear();
            // The list is cleared first, so signal codes 0 to 3 match list positions 0 to 3 for
            // every interface kind.
            this.cmbSignalType.Items.Add(new CmbObject(0, RsmInt.GetString("ZeroToFiveV")));
            this.cmbSignalType.Items.Add(new CmbObject(1, RsmInt.GetString("ZeroToTenV")));
            this.cmbSignalType.Items.Add(new CmbObject(2, RsmInt.GetString("ZeroToTwentymA")));
            this.cmbSignalType.Items.Add(new CmbObject(3, RsmInt.GetString("FourToTwentymA")));

            // Fancoil control method
            this.FillCmbControlMethod(this.cmbArrangementH);
            // The heat and cool arrangement lists get identical contents.
            this.FillCmbControlMethod(this.cmbArrangementC);
            this.FillCoolHeatControlMode();
        }

        /// <summary>
        /// Clears before filling, so repeated calls do not duplicate entries. Codes do not follow
        /// list position: position 3 holds code 57 and position 4 holds code 56.
        /// </summary>
        private void FillCmbControlMethod(ComboBox cmb)
        {
            cmb.Items.Clear();
            cmb.Items.Add(new CmbObject(0, RsmInt.GetString("None")));
            cmb.Items.Add(new CmbObject(1, RsmInt.GetString("StandardRelay")));
            cmb.Items.Add(new CmbObject(2, RsmInt.GetString("AnalogControl")));
            cmb.Items.Add(new CmbObject(57, RsmInt.GetString("StepsOR")));
            cmb.Items.Add(new CmbObject(56, RsmInt.GetString("StepsAND")));
            cmb.Items.Add(new CmbObject(22, RsmInt.GetString("FanCoilUnit")));
            cmb.Items.Add(new CmbObject(8, RsmInt.GetString("LocalMood")));
            cmb.Items.Add(new CmbObject(15, RsmInt.GetString("Flag")));
        }

        /// <summary>
        /// Every selector is bound to the shared DoipTable singleton with parent function 20. Only
        /// the option and index differ between callers.
        /// </summary>
        private void InitFncSelectorHeatCool(FncSelector fncsel, int parentopt, int parentindex)
        {
            fncsel.setTables(DoipTableManager.Instance.DoipTable);
            fncsel.setParentFnc(20);
            fncsel.setParentOpt(parentopt);
            fncsel.setParentIndex(parentindex);
        }

        /// <summary>
        /// The cast to HVACInputInterface requires that both accepted kinds are instances of that
        /// type. The four bytes are read as group min, group max, zone min and zone max, and each
        /// inclusive range fills its list. For example, bounds {1,1,0,7} give one system entry "1"
        /// and eight zone entries 0 to 7. If a minimum exceeds its maximum, that list stays empty
        /// and is enabled.
        /// </summary>
        private void InitGroupAndZoneData()
        {
            // Only for Airzone and modbus.
            if (mIInterface.Kind != Interfaces.PSU_AIRZONE_CONTROL &&
                mIInterface.Kind != Interfaces.PSU_MODBUS_INTERFACE)
            {
                return;
            }
            // Get the group and zone bounds
            byte[] bounds = ((HVACInputInterface)mIInterface).GetGroupZoneBounds();
            // Bytes widen to int, so each bound lies in 0 to 255, and a maximum of 255 still ends
            // the loop normally.
            int curGroupMinNr = bounds[0];
            int curGroupMaxNr = bounds[1];
            int curZoneMinNr = bounds[2];
            int curZoneMaxNr = bounds[3];

            // Airzone System List
            this.cmbSystemAdr.ClearItems();
            for (int i = curGroupMinNr; i <= curGroupMaxNr; i++)
            {
                this.cmbSystemAdr.AddItem(new CmbObject(i, "" + i));
            }
            // With exactly one entry there is nothing to choose, so it is preselected and the list
            // is locked. With two or more entries the list is re-enabled, undoing an earlier lock.
            if (this.cmbSystemAdr.ItemCount == 1)
            {
                this.cmbSystemAdr.SelectedIndex = 0;
                this.cmbSystemAdr.Enabled = false;
            }
            else
            {
                this.cmbSystemAdr.Enabled = true;
            }

            // Zone List
            this.cmbZoneNr.ClearItems();
            for (int i = curZoneMinNr; i <= curZoneMaxNr; i++)
            {
                this.cmbZoneNr.AddItem(new CmbObject(i, "" + i));
            }
            if (this.cmbZoneNr.ItemCount == 1)
            {
                this.cmbZoneNr.SelectedIndex = 0;
                this.cmbZoneNr.Enabled = false;
            }
            else
            {
                this.cmbZoneNr.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the cool/heat mode first, so every code gets it, including the default case.
        /// Codes 1, 6, 105 and 106 return with day, night, standby and cooling-night presets. Codes
        /// 101 and 104 also set fan speed counts. Every other code gets zero day and night presets,
        /// plus counting settings for codes 9 and 8.
        /// </summary>
        private void SetSensorDefaults(int senstype, TTSensor tempsens)
        {
            SetCoolHeatMode(tempsens);
            switch (senstype)
            {
                case 1:						// Temperature sensor
                case 6:					// Airzone sensor
                case 105:				// Underfloor sensor
                    // Only code 1 gets the -2 compensation. Codes 6 and 105 share the rest of this
                    // branch with it.
                    if (senstype == 1)
                    {
                        tempsens.SetCompensation(-2);
                    }
                    tempsens.SetDay(20);
                    tempsens.SetNight(10);
                    tempsens.SetStandby(2.5f);
                    tempsens.SetCoolingNight(30);
                    return;
                case 106:
                    tempsens.SetDay(20);
                    tempsens.SetNight(16);
                    // Code 106 casts mIInterface to IR_Cookie_HVAC and copies its fan speed count,
                    // auto speed flag, allowed modes and swing support. The sensor then mirrors
                    // what that interface reports. Its standby is 2 rather than 2.5.
                    tempsens.SpeedCount = ((IR_Cookie_HVAC)mIInterface).SupportedFanSpeeds;
                    if (((IR_Cookie_HVAC)mIInterface).HasAutoSpeed == true)
                    {
                        tempsens.mExternalAutoSpeed = true;
                    }
                    else
                    {
                        tempsens.mExternalAutoSpeed = false;
                    }
                    tempsens.AllowCooling = ((IR_Cookie_HVAC)mIInterface).AllowCooling;
                    tempsens.AllowDry = ((IR_Cookie_HVAC)mIInterface).AllowDry;
                    tempsens.AllowHeating = ((IR_Cookie_HVAC)mIInterface).AllowHeating;
                    tempsens.AllowVentilation = ((IR_Cookie_HVAC)mIInterface).AllowVentilation;
                    tempsens.HasSwing = ((IR_Cookie_HVAC)mIInterface).HasSwing;
                    tempsens.SetStandby(2f);
                    tempsens.SetCoolingNight(30);
                    return;
                case 101:					// Daikin or Mitsubishi sensor
                case 104:				// Modbus sensor
                    tempsens.SetDay(20);
                    // The night preset is 16 for PSU_DAIKIN_CONTROL and 17 for any other kind
                    // reaching this case, PSU_MODBUS_INTERFACE included.
                    if (mIInterface.Kind == Interfaces.PSU_DAIKIN_CONTROL)	//PSU_DAIKIN_CONTROL
                    {
                        tempsens.SetNight(16);
                    }
                    else
                    {
                        tempsens.SetNight(17);
                    }
                    // SpeedCount is 3 only for PSU_MITSUBISHI_CONTROL and 2 otherwise. The block
                    // below may still replace it.
                    if (mIInterface.Kind != Interfaces.PSU_MITSUBISHI_CONTROL)
                        tempsens.SpeedCount = 2;
                    else
                        tempsens.SpeedCount = 3;
                    tempsens.SetStandby(2.5f);
                    tempsens.SetCoolingNight(30);
                    // If the previous input (mInputNr - 1) already has a sensor, its mode
                    // permissions, speed count and auto speed flag override the defaults. For
                    // example, defining input 4 copies these from the sensor registered for input
                    // 3. Keys of mSensors are sensorzones indexes and values are input numbers, so
                    // IndexOfValue followed by Keys yields that sensor's index.
                    if (mIInterface.mSensors.ContainsValue(mInputNr - 1))
                    {
                        int index = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr - 1)];
                        TTSensor other = sensorzones[index];
                        tempsens.AllowCooling = other.AllowCooling;
                        tempsens.AllowDry = other.AllowDry;
                        tempsens.AllowHeating = other.AllowHeating;
                        tempsens.AllowVentilation = other.AllowVentilation;
                        tempsens.SpeedCount = other.SpeedCount;
                        tempsens.mExternalAutoSpeed = other.mExternalAutoSpeed;
                    }
                    return;
                default:
                    tempsens.SetDay(0);
                    tempsens.SetNight(0);
                    if (senstype == 9)
                    {
                        // Power
                        tempsens.mUnit = "kWh";
                        // Signal type 4 is not one of the four entries placed in cmbSignalType.
                        tempsens.mSignalType = 4;   // Calculated from counting
                        tempsens.mRTUnit = "W";
                        tempsens.PulseCountPerTotalUnit = 1000.0f;
                        tempsens.RTUnitsPerTotalUnit = 1000.0f;
                        tempsens.TimeBase = 4;
                        tempsens.ShowRealTime = false;
                    }
                    else if (senstype == 8)
                    {
                        // Flow
                        tempsens.mUnit = "m³";
                        tempsens.mSignalType = 4;   // Calculated from counting
                        tempsens.mRTUnit = "L/h";
                        tempsens.PulseCountPerTotalUnit = 1000.0f;
                        tempsens.RTUnitsPerTotalUnit = 1000.0f;
                        tempsens.TimeBase = 3;
                        // Unlike power, flow shows its real-time value and uses TimeBase 3 instead
                        // of 4.
                        tempsens.ShowRealTime = true;
                    }
                    break;
            }
        }

        // Set the options in the sensor panel.
        private void setPanelOptions()
        {
            // When nothing is selected, sensortype stays 0 and the first entry gets selected, so
            // this call sets up the panel for code 0.
            int sensortype = 0;
            if (cmbSensorType.SelectedItem != null)
                sensortype = cmbSensorType.SelectedItem.Index;
            else
                cmbSensorType.SelectedIndex = 0;

            // GetCurrentSensor returns null when its lookup throws, and sensorzones[0] when
            // mInputNr has no entry. The cases below test for null before reading sens, except the
            // temperature case, which relies on a catch.
            TTSensor sens = GetCurrentSensor();
            InitSensorPresets(sens);

            // Each case decides panel visibility, which external sensor controls appear, the
            // preset labels and which preset fields show. SENS_HUMIDITY and unknown codes change
            // nothing, leaving the controls as an earlier call left them.
            switch ((Sensors)sensortype)
            {
                case Sensors.NOSENSOR:
                    pnlPresets.Visible = false;
                    break;
                case Sensors.SENS_AIRZONE:					// Airzone
                    SetUIForTemperaturePresetsVisible();
                    this.SetExternalSensVisibility(true, false, false, false);
                    break;
                case Sensors.SENS_MODBUSSENS:               // Modbus
                    SetUIForTemperaturePresetsVisible();
                    // cmbSystemAdr and cmbZoneNr show for either the airzone or the modbus flag.
                    // The modbus case therefore gets the lists without the airzone labels, plus
                    // the speed and mode controls.
                    this.SetExternalSensVisibility(false, true, false, true);
                    break;
                case Sensors.SENS_IR_COOKIE:                // PSU_IR_COOKIE_CONTROL
                    SetUIForTemperaturePresetsVisible();
                    // This runs after SetUIForTemperaturePresetsVisible has shown the max
                    // temperature fields, so they are hidden again. Swapping the order would leave
                    // them visible.
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    this.SetExternalSensVisibility(false, false, false, false);
                    break;
                case Sensors.SENS_DAIKIN:					// Daikin or Mitsubishi
                    SetUIForTemperaturePresetsVisible();
                    if (mIInterface.Kind == Interfaces.PSU_DAIKIN_CONTROL)	//PSU_DAIKIN_CONTROL
                    {
                        // Both branches show the same controls and differ only in the zone label
                        // text.
                        this.SetExternalSensVisibility(false, false, true, true);
                        this.lblDaikinZoneNr.Text = RsmInt.GetString("lblDaikinZoneNr");
                    }
                    else
                    {
                        this.lblDaikinZoneNr.Text = RsmInt.GetString("MitsubishiZoneNr");
                        this.SetExternalSensVisibility(false, false, true, true);
                    }
                    break;
                case Sensors.SENS_LUMSENS:					// Light sensor dark, normal, sun
                case Sensors.SENS_LS_DARK:
                case Sensors.SENS_LS_NORMAL:
                case Sensors.SENS_LS_SUN:
                    // Presets show only when a sensor exists and its function 0 is non-zero. The
                    // cooling and standby fields stay hidden for these light codes.
                    if (sens == null || sens.GetFnc(0) == 0) // 'No'
                    {
                        this.pnlPresets.Visible = false;
                    }
                    else
                    {
                        this.pnlPresets.Visible = true;
                    }
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true, true, false, false);
                    break;
                case Sensors.SENS_ANALOGUE:					// Analoge  Analog Input UWData20
                case Sensors.SENS_WIND:						// Wind Input UWData20
                    if (sens == null || sens.GetFnc(0) == 0) // 'No'
                    {
                        this.pnlPresets.Visible = false;
                    }
                    else
                    {
                        this.pnlPresets.Visible = true;
                    }
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true, true, false, false);
                    break;
                case Sensors.SENS_PULSE:					// Flow
                case Sensors.SENS_POWER:					// Power
                    if (sens == null || sens.GetFnc(0) == 0) // 'No'
                    {
                        this.pnlPresets.Visible = false;
                    }
                    else
                    {
                        this.pnlPresets.Visible = true;
                    }
                    // For power, the total unit box is read only, keeping the kWh unit that
                    // SetSensorDefaults assigns. Flow leaves the unit editable.
                    if ((Sensors)sensortype == Sensors.SENS_POWER)
                    {
                        // Power: make the unit text field read only
                        this.txbTotalUnit.ReadOnly = true;
                    }
                    else
                    {
                        // Flow
                        this.txbTotalUnit.ReadOnly = false;
                    }
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true, true, false, false);
                    break;
                case Sensors.SENS_TEMP:						// Temperature
                case Sensors.SENS_UNDERFLOOR:				// Underfloor
                    // sens is read without a null test here. A null sensor raises
                    // NullReferenceException, and the catch turns that into a hidden panel.
                    // Presets show when function 0 or function 1 is non-zero.
                    try
                    {
                        this.SetExternalSensVisibility(false, false, false, false);
                        if (sens.GetFnc(0) == 0 && sens.GetFnc(1) == 0)
                        {
                            this.pnlPresets.Visible = false;
                        }
                        else
                        {
                            SetUIForTemperaturePresetsVisible();
                        }
                    }
                    catch (NullReferenceException)
                    {
                        this.pnlPresets.Visible = false;
                    }
                    break;
                case Sensors.SENS_HUMIDITY:					// Humidity
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by the temperature-style cases. It shows the panel and the max temperature
        /// fields, sets the day, night and standby labels, and shows every preset field, including
        /// cooling.
        /// </summary>
        private void SetUIForTemperaturePresetsVisible()
        {
            this.pnlPresets.Visible = true;
            lblMaxTemp.Visible = true;
            txtMaxTemperature.Visible = true;
            lblPresetD.Text = RsmInt.GetString("DayTemp");
            lblPresetN.Text = RsmInt.GetString("NightTemp");
            lblPresetSB.Text = RsmInt.GetString("StandbyPreset");
            SetPresetVisibility(true, true, true, true);
        }

        // Determine currentsensor.
        /// <summary>
        /// Fonction qui permet de retourné le capteur actuelle.
        /// Returns
        /// TTSensor  - Retourn le capteur actuelle. s'il n'existe pas retourne null
        /// </summary>
        private TTSensor GetCurrentSensor()
        {
            // The key paired with the value mInputNr selects the sensorzones entry. When mInputNr
            // is absent the index stays 0, so sensorzones[0] is returned rather than null. Null
            // comes only from an exception, such as an index out of range or a null collection.
            try
            {
                int index = 0;
                if (mIInterface.mSensors.ContainsValue(mInputNr))
                    index = mIInterface.mSensors.Keys[mIInterface.mSensors.IndexOfValue(mInputNr)];
                return sensorzones[index];
            }
            catch (Exception)
            {
                // null if sensor not found
                return null;
            }
        }

        /// <summary>
        /// The enabled flag acts on the type label and the name box. The compensation flag shows or
        /// hides the compensation label and its up-down control.
        /// </summary>
        private void SetSensDefinitionsVisibility(bool enabled, bool compensation)
        {
            lblSensorType.Enabled = enabled;
            txbSensorName.Enabled = enabled;
            lblCompensation.Visible = compensation;
            udCompensation.Visible = compensation;
        }

        // chooses what group en zone can be edited for the different zone types.
        private void SetExternalSensVisibility(bool airzone, bool modbus, bool ipsens, bool SpeedAndMode)
        {
            // The modbus and airzone flags show separate labels but share cmbSystemAdr and
            // cmbZoneNr. ipsens shows the zone number box, and SpeedAndMode drives all eight
            // speed, mode and resolution controls together.
            lblModbusGroupNr.Visible = modbus;
            lblModbusZone.Visible = modbus;

            lblSystemAdr.Visible = airzone;
            lblZoneNr.Visible = airzone;
            cmbSystemAdr.Visible = airzone | modbus;
            cmbZoneNr.Visible = airzone | modbus;

            lblDaikinZoneNr.Visible = ipsens;
            txbDaikinZoneNr.Visible = ipsens;

            lblSpeedMode.Visible = SpeedAndMode;
            cmbSpeedMode.Visible = SpeedAndMode;
            chbModes.Visible = SpeedAndMode;
            lblModes.Visible = SpeedAndMode;
            chbAutoSpeed.Visible = SpeedAndMode;
            chbAutoMode.Visible = SpeedAndMode;
            cmbHVACResolution.Visible = SpeedAndMode;
            lblHVACResolution.Visible = SpeedAndMode;
        }

        /// <summary>
        /// lblEquals and udPresetHysteris follow the standby flag. Hiding standby therefore also
        /// hides the hysteresis field that CheckPresetLimits reads. The cool flag covers both
        /// cooling labels and udPresetCoolingNight.
        /// </summary>
        private void SetPresetVisibility(bool day, bool night, bool standby, bool cool)
        {
            lblPresetD.Visible = day;
            lblPresetN.Visible = night;
            lblPresetSB.Visible = standby;
            lblEquals.Visible = standby;
            this.lblCoolD.Visible = cool;
            this.udPresetCoolingNight.Visible = cool;
            this.lblCoolSB.Visible = cool;
            this.udPresetHysteris.Visible = standby;
            this.udPresetDay.Visible = day;
            this.udPresetNight.Visible = night;
            this.udPresetStandby.Visible = standby;
        }

        // Remplit la liste avec les capteurs enregistrés
        private void FillLsbExternalSensors()
        {
            // Rebuilds the list in the key order of mSensors. Each item's code is an input number,
            // and its text is the zone string for the interface kind followed by the sensor name.
            // This lets the overload below find the current input by code.
            lsbExternalSensors.Items.Clear();
            for (int i = 0; i < mIInterface.mSensors.Count; i++)
            {
                lsbExternalSensors.Items.Add(new CmbObject(mIInterface.mSensors.Values[i], sensorzones[mIInterface.mSensors.Keys[i]].GetExternalSensZoneStr(mIInterface.GetKind()) + " " + sensorzones[mIInterface.mSensors.Keys[i]].Name));
            }
        }

        /// <summary>
        /// mBusy is true only while the list is rebuilt and the entry whose code equals mInputNr is
        /// selected. If no entry matches, nothing is selected.
        /// </summary>
        private void FillLsbExternalSensors(int nr)
        {
            mBusy = true;
            FillLsbExternalSensors();
            for (int i = 0; i < lsbExternalSensors.Items.Count; i++)
            {
                if (((CmbObject)lsbExternalSensors.Items[i]).Index == mInputNr)
                {
                    lsbExternalSensors.SelectedIndex = i;
                    break;
                }
            }
            mBusy = false;
        }

        // Controls preset limits in the sensors tab
        private bool CheckPresetLimits(TTSensor sens)
        {
            // While presets are being initialized, the check is skipped and reports success.
            if (mInitializingSensorPresets)
            {
                return true;
            }

            // The day value comes from the selected DudObject or, for typed text, from parsing.
            // Text "21,5 L" splits to "21,5", becomes "21.5" and parses to 21.5. Text that fails
            // to parse ends the check as passed, not failed.
            float text1;
            if (udPresetDay.SelectedItem == null)
            {
                try
                {
                    // A free-typed value is read from its first token, cut at a space or an
                    // 'L'/'l'. A comma is swapped for a dot and the text is parsed with the
                    // invariant culture.
                    text1 = Single.Parse(udPresetDay.Text.Split(new char[] { ' ', 'L', 'l' })[0].Replace(',', '.'), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return true;
                }
            }
            else
            {
                text1 = ((DudObject)udPresetDay.SelectedItem).GetFloatIndex();
            }

            float text2;
            if (udPresetHysteris.SelectedItem == null)
            {
                try
                {
                    // The hysteresis value follows the same rules: a parse failure passes the
                    // check, and "2,5" reads as 2.5.
                    text2 = Single.Parse(udPresetHysteris.Text.Split(new char[] { ' ', 'L', 'l' })[0].Replace(',', '.'), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return true;
                }
            }
            else
            {
                text2 = ((DudObject)udPresetHysteris.SelectedItem).GetFloatIndex();
            }

            if (mIInterface.Kind == Interfaces.PSU_DAIKIN_CONTROL)
            {
                // Fails when day minus hysteresis is below 16, or day plus hysteresis plus the
                // global delta exceeds 32. Day 20, hysteresis 2.5 and delta 2 give 17.5 and 24.5,
                // which passes. Day 18 with hysteresis 3 gives 15, which fails. On failure the
                // message is shown and InitSensorPresets is called with sens before returning
                // false.
                if (text1 - text2 < 16 || text1 + text2 + DoipTableManager.Instance.DoipTable.glbVar.getDeltaTempVal() > 32)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText10"));
                    InitSensorPresets(sens);
                    return false;
                }
            }
            else if (mIInterface.Kind == Interfaces.PSU_MITSUBISHI_CONTROL)
            {
                // The same test with a lower bound of 17 and an upper bound of 30.
                if (text1 - text2 < 17 || text1 + text2 + DoipTableManager.Instance.DoipTable.glbVar.getDeltaTempVal() > 30)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText12"));
                    InitSensorPresets(sens);
                    return false;
                }
            }
            else if (mIInterface.Kind == Interfaces.PSU_IR_COOKIE_CONTROL)
            {
                // Adds a third condition: when AutoModeEnabled is set, day plus delta below 21
                // also fails. Day 18 with delta 2 gives 20, so it fails only in auto mode.
                if (text1 - text2 < 16 || text1 + text2 + DoipTableManager.Instance.DoipTable.glbVar.getDeltaTempVal() > 30 || (text1 + DoipTableManager.Instance.DoipTable.glbVar.getDeltaTempVal() < 21 && DoipTableManager.Instance.DoipTable.glbVar.AutoModeEnabled))
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText16"));
                    InitSensorPresets(sens);
                    return false;
                }
            }

            // Any other interface kind has no preset limits.
            return true;
        }

        // Only one external sensor which is allow to be assigned to a zone of a device
        private bool CheckExternalSensorAvailable(int groupnr, int zonenr)
        {
            // Scans every registered sensor except the one for mInputNr. A sensor on the same zone
            // number fails the check when it also has the same system number, or when groupnr is
            // -1, which matches any system. For example, zonenr 3 with groupnr -1 fails if another
            // sensor uses zone 3 in any system. Only the first conflict is reported.
            for (int i = 0; i < mIInterface.mSensors.Count; i++)
            {
                // The input number of entry i is compared with mInputNr to skip the current sensor.
                if (mIInterface.mSensors.Values[i] != mInputNr)
                {
                    int index = mIInterface.mSensors.Keys[i];

                    if (sensorzones[index].mExternalZoneNr == zonenr)
                    {
                        if (groupnr == sensorzones[index].mSystemNr || groupnr == -1)
                        {
                            string curSensorName = null;
                            // Reading Name is wrapped so that an exception still produces a
                            // message, using the "(sensor ?)" text.
                            try
                            {
                                curSensorName = sensorzones[index].Name;
                            }
                            catch (Exception)
                            {
                            }

                            if (curSensorName != null)
                                TTMessageBox.Show(RsmInt.GetString("msbText8") + " (" + curSensorName + ")");
                            else
                                TTMessageBox.Show(RsmInt.GetString("msbText8") + " (sensor ?)");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        // Ask for the modbus slave type, cancel the creation if none is chosen
        private void CheckModbusSlaveSelected(InputInterface inputInterface)
        {
            // Parse through the slave types
            List<InterfaceGroup> listGroups = new List<InterfaceGroup>();

            // Slave codes are grouped under three headings. Order within a group sets display
            // order and is not numeric: 1, 8, 5, 9, 2, 3.
            InterfaceGroup groupTDS20061 = new InterfaceGroup(true, "TDS20061");
            groupTDS20061.AddData(1, HVACInputInterface.GetModbusSlaveName(1));
            groupTDS20061.AddData(8, HVACInputInterface.GetModbusSlaveName(8));
            groupTDS20061.AddData(5, HVACInputInterface.GetModbusSlaveName(5));
            groupTDS20061.AddData(9, HVACInputInterface.GetModbusSlaveName(9));
            groupTDS20061.AddData(2, HVACInputInterface.GetModbusSlaveName(2));
            groupTDS20061.AddData(3, HVACInputInterface.GetModbusSlaveName(3));
            listGroups.Add(groupTDS20061);

            InterfaceGroup groupTDS20062 = new InterfaceGroup(true, "TDS20062");
            groupTDS20062.AddData(10, HVACInputInterface.GetModbusSlaveName(10));
            groupTDS20062.AddData(7, HVACInputInterface.GetModbusSlaveName(7));
            groupTDS20062.AddData(6, HVACInputInterface.GetModbusSlaveName(6));
            groupTDS20062.AddData(11, HVACInputInterface.GetModbusSlaveName(11));
            listGroups.Add(groupTDS20062);

            InterfaceGroup groupTDS20063 = new InterfaceGroup(true, "TDS20063");
            groupTDS20063.AddData(4, HVACInputInterface.GetModbusSlaveName(4));
            listGroups.Add(groupTDS20063);

            // Ask for the slave type
            FormSelectInterface formSelectSlaves = new FormSelectInterface(listGroups, RsmInt.GetString("SelectModbusSlave"), RsmInt.GetString("ModbusSlaveTypes"));
            
            // OK stores the chosen slave type in mOption. Any other result throws
            // CancelInterfaceCreationException, so creation is stopped by an exception rather than
            // by a return value.
            if (formSelectSlaves.ShowDialog() == DialogResult.OK)
            {
                // Store the selected slave type
                inputInterface.mOption = formSelectSlaves.GetInterfaceType();
            }
            else
            {
                throw new CancelInterfaceCreationException();
            }
        }

        /// <summary>
        /// Appends without clearing first. Item positions follow the order heat, cool, ventilation,
        /// dry.
        /// </summary>
        private void FillModes()
        {
            chbModes.Items.Add(RsmInt.GetString("ModeHeat"));
            chbModes.Items.Add(RsmInt.GetString("ModeCool"));
            chbModes.Items.Add(RsmInt.GetString("ModeVentilation"));
            chbModes.Items.Add(RsmInt.GetString("ModeDry"));
        }

        /// <summary>Adds the inserted sensor.</summary>
        private void AURUS_Motion_Detector1_SensorAdded(TTSensor sens, int index)
        {
            AddSensor(sens, index);
        }
    }
}
