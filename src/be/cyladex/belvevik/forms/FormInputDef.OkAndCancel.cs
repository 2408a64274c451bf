/*
 * Lets the user pick which function tabs an input shows, then saves or throws away the edits made
 * to an input interface in the shared DoipTable singleton. FillTabsFunctions rebuilds the tab
 * control. For normal and mixed inputs it uses the interface's configurable function list; for
 * other inputs it uses the selected sensor's type. It hides the panel when no tab results. On OK,
 * focus moves and pending messages are pumped before HandleOK runs. HandleOK checks the data, adds
 * the interface to the table's iinterfaces dictionary or moves it to a new key, copies the zone
 * collections back, refreshes the list form and marks the project unsaved. Cancel, and any close
 * without OK, puts back the sensor collection kept in OriginalSensorZones.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using System.Linq;
using be.cyladex.belvevik.albenor;
using be.cyladex.nbtfile.usercontrols;

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : System.Windows.Forms.Form
    {
        private void SetPicture()
        {
            // TDS12500 takes its picture from the resource manager under a fixed key; every other
            // kind is handed the same resource manager and supplies its own image.
            if (mIInterface.Kind == Interfaces.TDS12500)
            {
                picInterface.Image = (System.Drawing.Image)(RsmPic.GetObject("TDS12500"));
            }
            else
            {
                picInterface.Image = mIInterface.GetImage(RsmPic);
            }
        }
        /// <summary>
        /// Passes the central number through only for the listed function numbers and gives 0 for
        /// any other; for example, fnc 24 with Centrale 3 returns 3, while fnc 25 returns 0.
        /// </summary>
        private int GetCentrale(int fnc, int Centrale)
        {
            switch (fnc)
            {
                case 1:
                case 2:
                case 6:
                case 10:
                case 20:
                case 22:
                case 24:
                case 31:
                case 55:
                case 65:
                case 103:
                    return Centrale;
                default:
                    return 0;
            }
        }

        //Added to translate function numbers to names
        private string GetDeviceName(TTFncSet fs)
        {
            return be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.GetName(fs);
        }

        private TTDevice GetDevice(TTFncSet fs)
        {
            return be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.GetDevice(fs.GetTTAdres());
        }

        /// <summary>
        /// With an interface present, the table is asked for the next free latches using that
        /// interface and its own central unit; without one, addMInterface is ignored and the form's
        /// central number is used instead. The returned array is wrapped in InputStartOffsets.
        /// </summary>
        private InputStartOffsets GetNextLatch(int kind, bool addMInterface)
        {
            int[] iLatches;
            if (mIInterface != null)
            {
                iLatches = be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.GetNextILatch(kind, addMInterface, mIInterface, mIInterface.Address.CentralUnit);
            }
            else
            {
                iLatches = be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.GetNextILatch(kind, false, null, mCentrale.mNr);

            }

            return new InputStartOffsets(iLatches);
        }

        private void FillTabsFunctions()
        {
            // Clearing first stops repeated calls from stacking duplicate tabs, since each branch
            // below only adds pages.
            TBC_functions.Controls.Clear();
            if (mInputType == DefForm.MIXED_INPUT || mInputType == DefForm.NORMAL_INPUT)
            {
                this.pnlFunctions.MinimumSize = new Size(511, 235);

                // Tabs are added in a fixed order, whatever order the function list has, and HVAC
                // brings two tabs.
                List<ConfigurableInputFunctions> availableFunctions = mIInterface.ConfigurableFunctionsForInput(mInputNr, mInputType);

                if (availableFunctions.Contains(ConfigurableInputFunctions.GALAXY))
                {
                    TBC_functions.TabPages.Add(tab_galaxy);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.MOTION))
                {
                    TBC_functions.TabPages.Add(tabAURUS_SENSE);
                }
                
                if (availableFunctions.Contains(ConfigurableInputFunctions.BUTTON))
                {
                    TBC_functions.TabPages.Add(tab_buttonFncs);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.HVAC))
                {
                    TBC_functions.TabPages.Add(tab_hvac);
                    TBC_functions.TabPages.Add(tabHVACModeAndSpeed);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.HEAT))
                {
                    TBC_functions.TabPages.Add(tab_heat);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.HUMIDITY))
                {
                    TBC_functions.TabPages.Add(tab_humidity);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.COOL))
                {
                    TBC_functions.TabPages.Add(tab_cool);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.SETTINGS))
                {
                    TBC_functions.TabPages.Add(tab_settings);
                }

                if (availableFunctions.Contains(ConfigurableInputFunctions.PULSE))
                {
                    TBC_functions.TabPages.Add(tab_pulse);
                }

                // The extra-functions tab is decided separately, after the configurable tabs are
                // in place.
                this.ShowHidExtraFunctionsTab();
            }
            else
            {
                //Sensor
                TTSensor sensor = this.GetCurrentSensor();
                // Sensor inputs use a smaller minimum panel height; with no current sensor nothing
                // is added, so the panel ends up hidden.
                this.pnlFunctions.MinimumSize = new Size(511, 182);
                if (sensor != null)
                {
                    // Type 106 adds no tab. Because the default label shares the humidity case,
                    // any unlisted type also gets only the humidity tab.
                    switch (sensor.GetSensType())
                    {
                        case 106:
                            break;
                        case 1:
                        case 105: 	//Heat&Cool BTP Sensor
                            //We can switch between Heat and Cool, but not HVAC, humidity, settings
                            TBC_functions.TabPages.Add(tab_heat);
                            TBC_functions.TabPages.Add(tab_cool);
                            break;
                        case 101:   //HVAC Only BTP Sensor
                        case 104:	//HVAC Only BTP Sensor
                        case 6: //HVAC Only
                            TBC_functions.TabPages.Add(tab_hvac);
                            TBC_functions.TabPages.Add(tabHVACModeAndSpeed);
                            break;
                        case 102:   //Humidity Settings BTP Sensor
                        case 7: // Settings Only
                            TBC_functions.TabPages.Add(tab_settings);
                            TBC_functions.TabPages.Add(tab_humidity);
                            break;
                        case 8:
                        case 9:
                            TBC_functions.TabPages.Add(tab_pulse);
                            TBC_functions.TabPages.Add(tab_humidity);
                            break;
                        //If we don't have any of these, we will need to set the humidity tab including when the sensor is 103 (HUMIDITY)
                        default:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 103:
                            TBC_functions.TabPages.Add(tab_humidity);
                            break;
                    }
                }
            }
            // An empty tab control hides the panel; otherwise the first tab is selected so a page
            // is always active when shown.
            if (TBC_functions.TabCount == 0)
            {
                pnlFunctions.Visible = false;
            }
            else
            {
                this.TBC_functions.SelectedIndex = 0;
                pnlFunctions.Visible = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving focus to the OK button makes the control being edited lose focus, and
            // DoEvents lets the queued messages run, so bound values are written before HandleOK
            // reads them.
            okCancelPanel.OKButton.Select();

            //Let MS fill in the data sources
            Application.DoEvents();

            // The dialog closes with OK only when HandleOK returns true; on false it stays open
            // for correction.
            if (this.HandleOK())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private Boolean HandleOK()
        {
            var isNewII = false;

            // Network interfaces other than VIRTUAL need a non-blank IP address; the message is
            // shown and false returned before anything in the table changes.
            if (mIInterface.IsIPInterface() && mIInterface.Kind != Interfaces.VIRTUAL && mIInterface.Address.IpAddress.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show(RsmInt.GetString("msbText7"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                return false;
            }
            // Function sets are not checked for line and interface inputs.
            if (mInputType != DefForm.LINE_INPUT && mInputType != DefForm.INTERFACE_INPUT)
            {
                this.CheckFunctionSets();
            }

            mIInterface.CheckRemoveExtraFunctions();

            // A new interface is stored under the hash code of its address, kept in OldKey, and
            // its extra interfaces are added to the same table.
            if (mNewII)
            {
                this.OldKey = mIInterface.Address.GetHashCode();
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.iinterfaces.Add(OldKey, mIInterface);

                mIInterface.AddExtraInterfaces(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable);

                isNewII = true;

            }
            if (mIInterface.GetKind() == (int)Interfaces.AURUS_SENSE)
            {
                // The motion detector control writes its data onto the interface the table holds
                // under OldKey, so OldKey must point at an AURUS_SENSE interface here.
                AURUS_Motion_Detector1.ConfirmData((AURUS_SENSE_Interface)be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.GetInputInterface(OldKey));
            }

            // When the keys differ, the interface is written under OldKey and the table's
            // address-change call gets OldKey and mKey. This counts as new, so the list refresh
            // below is given mKey.
            if (mKey != OldKey)
            {
                //Add new interface
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.iinterfaces[OldKey] = mIInterface;

                //move timers
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.ChangeAddresForInputInterface(this.OldKey, mKey);
                isNewII = true;
            }
            else
            {
                // For an existing interface with an unchanged key, the entry is replaced in place;
                // a new one was already added above.
                if (!mNewII)
                {
                    //change interface
                    be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.iinterfaces[mKey] = mIInterface;
                }
                //else ->Already added
            }

            //save deltatemp
            be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.glbVar.SetDeltaTemp(mDeltaTempVal);

            // Each zone collection is copied back only when this form holds one; a null leaves the
            // table's current collection untouched.
            if (audiozones != null)
            {
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.audiozones = audiozones;
            }

            if (sensorzones != null)
            {
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.sensors = sensorzones;
            }

            if (seczones != null)
            {
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.seczones = seczones;
            }
            // After a new or re-keyed interface, the list is refilled with mKey; otherwise a plain
            // refill is enough. Either way the main form is then marked unsaved.
            if (isNewII)
            {
                this.FrmList.FillDataGrid(mKey);
            }
            else
            {
                this.FrmList.FillDataGrid();
            }
            this.FrmList.FrmMain.SetSaved(false);
            return true;
        }

        private void FormInputDef_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close other than OK puts back the sensor collection saved in
            // OriginalSensorZones.
            if (this.DialogResult != DialogResult.OK)
            {
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.sensors = this.OriginalSensorZones;
            }
        }

        private void btnEditHVACDevice_Click(object sender, EventArgs e)
        {
            // The cast requires mIInterface to be an IR_Cookie_HVAC. The device's brand indexes
            // the serial library's brand list, and its type indexes that brand's type list.
            var hvac = ((IR_Cookie_HVAC)mIInterface).GetHVACDevice();
            var cookieBrand = be.cyladex.irtable.irtable.SerialLibrary.mSerialBrands[hvac.mBrand];
            var savedCookieType = cookieBrand.mTypes[hvac.mType];
            var editSerialOutput = new be.cyladex.irtable.irtable.Flasher(1, be.cyladex.irtable.irtable.SerialOutputType.IR);
            var frmRecord = new FrmRecord(savedCookieType, cookieBrand, false, editSerialOutput, this.FrmList.FrmMain.GetTdsPortList());

            // Whenever the record dialog asks for a save, the IR database is saved through a new
            // SerialLibrary instance.
            frmRecord.SaveIRDBNeeded += (o, args) => { new be.cyladex.irtable.irtable.SerialLibrary().SaveIRDB("", false); };

            if (frmRecord.ShowDialog() == DialogResult.OK)
            {
                // Only after OK is the brand and type text refreshed from the interface.
                txbHvacType.Text = ((IR_Cookie_HVAC)mIInterface).GetBrandTypeString();
            }
        }

        private void cmbSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TTSensor sensor = this.GetCurrentSensor();
            // With no sensor selected, nothing changes; otherwise the heat and cool mode follows
            // the newly chosen sensor.
            if (sensor == null)
            {
                return;
            }
            SetCoolHeatMode(sensor);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel restores the sensors itself, then hides and disposes the form without setting
            // a DialogResult.
            be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable.sensors = this.OriginalSensorZones; //we closed editing, so back in action
            this.Visible = false;
            this.Dispose();
        }
        private void okCancelPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
