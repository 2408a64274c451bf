/*
 * Adjusts the interface-definition form to the chosen interface kind, and checks and applies bus
 * addresses for the interface being edited. SetInterfaceOptions reads the kind from cmbInterfaces
 * and hides a fixed set of group boxes. It then calls the visibility helpers at the bottom of the
 * file with flags for that kind, and finally adds or removes the advanced tab. Address edits from
 * txbAdress and cmbBusNr go through CheckAdres, which uses GetICount and AddressFromInterface
 * against the shared DoipTableManager table and stores the accepted key in mKey. Several handlers
 * return early while InitForm is set, so selections made in code are not handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml.Schema;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using Constants = be.cyladex.nbtbase.constants;


using Renci.SshNet;
namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Rebuilds which controls the form shows for the selected interface kind. The selected
        /// item must be a CmbObject, and its Index is cast directly to Constants.Interfaces, so
        /// that Index has to hold the enum value. A null selection fails on the cast before
        /// anything is hidden.
        /// </summary>
        private void SetInterfaceOptions()
        {

            int index = ((CmbObject)cmbInterfaces.SelectedItem).Index;

            // The optional boxes are first hidden as a group, so each case below only turns on
            // what its kind uses. Without this reset, a box shown for a previously selected kind
            // would stay visible after switching to a kind that does not use it.
            inputDescription.chbPulse.Visible = false;
            grbFeedback.Visible = false;
            grbDisplay.Visible = false;
            grbInterfaceOrientation.Visible = false;
            grbMitsubishiSpeed.Visible = false;
            pnlIDCode.Visible = false;
            pnlMotionDetectorFeedBackOnIRLed.Visible = false;
            grbPorta.Visible = false;
            
            
            
            // Set only by the kinds that place a group box on the advanced tab. It is read after
            // the switch to decide whether tabAdvanced is added or removed.
            bool addtabAdvanced = false;


            // Hides IP and port and shows the bus address fields by default, because the
            // two-argument overload makes bus visibility the inverse of ipVisible. Only the two
            // IF_BUS kinds turn the IP fields back on, and PULSECOUNTER hides the bus fields
            // again.
            SetIpAddressVisibility(false, false);
            // The zone panel is left untouched for the two IF_BUS kinds, because their case in the
            // next switch shows it. Every other kind hides it here, and MODBUS_SLAVE shows it
            // again later.
            switch ((Constants.Interfaces)index)
            {
                //Daikin DKUbus en Mitsubishi elctric = bus
                case Constants.Interfaces.DAIKIN_IF_BUS:
                case Constants.Interfaces.MITSUBISHI_IF_BUS:
                    break;
                default:
                    SetPanelDaikinVisibility(false);
                    break;
            }
            switch ((Constants.Interfaces)index)
            {
                // These remote-controlled and automatic kinds have no bus address to edit. The
                // address box, its label and the bus combo are hidden, the address box is disabled
                // with a white background, and the last button-group flag is false.
                case Constants.Interfaces.REMOTE_CONTROLLED:
                case Constants.Interfaces.REMOTE_CONTROLLED1:
                case Constants.Interfaces.REMOTE_CONTROLLED2:
                case Constants.Interfaces.REMOTE_CONTROLLED3:
                case Constants.Interfaces.REMOTE_CONTROLLED4:
                case Constants.Interfaces.RZONE_IR_COOKIE:
                case Constants.Interfaces.AUTO_LIGHTSENSOR_RCO:
                case Constants.Interfaces.AUTO_MOTIONDETECTOR_RCO:
                    txbAdress.Visible = false;
                    lblAdress.Visible = false;
                    cmbBusNr.Visible = false;
                    
                    SetInterfaceOptionsVisibility(false);
                    SetInputPropertiesPanelsVisibility();
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = Color.White;
                    
                    SetButtonGroupBoxVisibility(true, true, true,false);
                    
                    break;
                // Shows the full interface option set and leaves the address editable. The
                // remote-control checkbox is enabled only while chbIREnable is checked.
                case Constants.Interfaces.ID_INPUTCODE:
                case Constants.Interfaces.SWITCH_BUTTON:
                    SetInterfaceOptionsVisibility(true);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();
                    
                    SetButtonGroupBoxVisibility(true, true, true, true);

                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // Shows IR enable and beep but not the zone combos. Address and bus number stay
                // visible but are locked. AddressFromInterface treats these kinds as owning their
                // own address and the one below it.
                case Constants.Interfaces.ID_BUTTON:
                case Constants.Interfaces.SWITCH_INPUT:
                    SetInterfaceOptionsVisibility(false, true, true, false,false, false);
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = Color.White;
                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = Color.White;
                 
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // Shows the zone combos and IR enable but hides the beep checkbox. The address
                // field keeps whatever enabled state it already had.
                case Constants.Interfaces.INPUT_BUTTON:
                case Constants.Interfaces.BUTTON_IR:
                case Constants.Interfaces.MOTION_DETECTOR:
                case Constants.Interfaces.RF_SENSOR:
                case Constants.Interfaces.AURUS_TFT:
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);

                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // Scene kinds clear the second button-group flag. CheckAdres keeps their Servus
                // entry in the table under the chosen address key.
                case Constants.Interfaces.LICHTSCENE:
                case Constants.Interfaces.MOOD:
                case Constants.Interfaces.SHUTTERSCENE:
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, false, true, false);
                    break;
                // Hands grbDisplay and grbFeedback to SetAdvancedOptionGroupBoxVisible with
                // different numeric arguments. It then hides the OLED, brightness and LEDs-off
                // panels inside those boxes, so only the rest of their content is shown on the
                // advanced tab.
                case Constants.Interfaces.AURUS_TFT_READER:
                    addtabAdvanced = true;
                    SetInterfaceOptionsVisibility(true);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();
                    SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 0, 1, 1);
                    pnlOledDisplay.Visible = false;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    pnlFeedBackLedsBrightnes.Visible = false;
                    pnlLedsOffIfOledDisplayOFF.Visible = false;
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // The orientation box and radio buttons are set only when the interface reports
                // HasRotation. An Orientation of 0 checks the vertical button, and any other value
                // checks the horizontal one.
                case Constants.Interfaces.AURUS_TX:
                case Constants.Interfaces.AURUS_SIMPLE:
                case Constants.Interfaces.AURUS_TFT_READER_TX:
                case Constants.Interfaces.AURUS_TFT_READER_TX_TIMER:
                case Constants.Interfaces.AURUS_HOTEL:
                    addtabAdvanced = true;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    pnlLedsOffIfOledDisplayOFF.Visible = false;
                    if (mIInterface.HasRotation())
                    {
                        SetAdvancedOptionGroupBoxVisible(grbInterfaceOrientation, 0, 0, 1, 1);

                        if (mIInterface.Orientation == 0)
                        {
                            btnVertical.Checked = true;
                        }
                        else
                        {
                            btnHorizontal.Checked = true;
                        }
                    }
                    // Only the TIMER variant loads the motion detector control. The cast requires
                    // mIInterface to be an AURUS_SENSE_Interface for this kind, otherwise it
                    // throws.
                    if (index == (int)Constants.Interfaces.AURUS_TFT_READER_TX_TIMER)
                    {
                        AURUS_Motion_Detector1.SetData((AURUS_SENSE_Interface)mIInterface, DoipTableManager.Instance.DoipTable);
                        pnlMotionDetectorFeedBackOnIRLed.Visible = true;
                    }
                    SetInputPropertiesPanelsVisibility();

                    SetInterfaceOptionsVisibility(true);
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // Feedback and display boxes are both placed on the advanced tab. Here the
                // LEDs-off panel is shown explicitly and the TFT display panel is hidden.
                case Constants.Interfaces.AURUS_TFT_TX:
                    addtabAdvanced = true;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 0, 1, 1);
                    pnlLedsOffIfOledDisplayOFF.Visible = true; 
                    pnlTftDisplay.Visible = false;
                    SetInputPropertiesPanelsVisibility();
                    SetInterfaceOptionsVisibility(true);
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;
                // Places the feedback and display boxes with different numeric arguments than
                // AURUS_TFT_TX. Unlike the AURUS_TX group, the radio buttons are set even when
                // HasRotation is false, and a non-zero Orientation also sets
                // inputDescription.Rotated.
                case Constants.Interfaces.AURUS_TFT_TX_ROT:
                case Constants.Interfaces.AURUS_TFT_TX_HOTEL:
                    {
                        addtabAdvanced = true;
                        SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 2);
                        SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 1, 1, 1);
                        pnlTftDisplay.Visible = false;
                        SetInputPropertiesPanelsVisibility();
                        SetInterfaceOptionsVisibility(true);
                        if (mIInterface.HasRotation())
                        {
                            SetAdvancedOptionGroupBoxVisible(grbInterfaceOrientation, 0, 0, 1, 1);

                        }
                        if (mIInterface.Orientation == 0)
                        {
                            btnVertical.Checked = true;
                        }
                        else
                        {
                            btnHorizontal.Checked = true;
                            inputDescription.Rotated = true;
                        }
                        SetButtonGroupBoxVisibility(true, true, true, false);
                        inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                        break;
                    }
                // Hides every interface option and puts only pnlIDCode on the advanced tab. The
                // first and third button-group flags are the only ones left true.
                case Constants.Interfaces.MGBUS:
                    {
                        addtabAdvanced = true;
                        SetInterfaceOptionsVisibility(false, false, false, false, false, false);
                        SetAdvancedOptionGroupBoxVisible(pnlIDCode, 0, 0, 1, 1);
                    
                       
                        SetInputPropertiesPanelsVisibility();

                        SetButtonGroupBoxVisibility(true, false, true, false);
                        break;
                    }
                // Both port kinds show grbPorta on the advanced tab. They are among the few kinds
                // that clear the first button-group flag.
                case Constants.Interfaces.PORTA:
                case Constants.Interfaces.PORTB:
                    {
                        addtabAdvanced = true;
                        SetAdvancedOptionGroupBoxVisible(grbPorta, 0, 0, 1, 1);
                        SetInterfaceOptionsVisibility(false);
                        SetInputPropertiesPanelsVisibility();
                        SetButtonGroupBoxVisibility(false, true, true, false);
                        break;
                    }
                case Constants.Interfaces.GALAXY:
                    SetInterfaceOptionsVisibility(false);
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, false, true, false);
                    // The tab caption is taken from the resource manager, so the displayed text
                    // depends on the loaded resources.
                    tab_galaxy.Text = RsmInt.GetString("Galaxy");
                    break;
                case Constants.Interfaces.INPUT:
                case Constants.Interfaces.BUTTON:
                case Constants.Interfaces.SPECIAL:
                case Constants.Interfaces.OUTPUT:
                case Constants.Interfaces.OUTPUT_NO:
                case Constants.Interfaces.SPECIAL_IN_10BIT:
                case Constants.Interfaces.ANALOG_INPUT_IN_10:
                case Constants.Interfaces.ANALOG_INPUT_IN_25:
                    chbBeepOnIR.Visible = false;
                    // BUTTON, OUTPUT_NO and ANALOG_INPUT_IN_25 get the zone combos and IR enable.
                    // The remaining kinds in this group hide every IR-related option.
                    if (index == (int)Constants.Interfaces.BUTTON || index == (int)Constants.Interfaces.OUTPUT_NO
                        || index == (int)Constants.Interfaces.ANALOG_INPUT_IN_25)
                        SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    else
                        SetInterfaceOptionsVisibility(false);
                    // OUTPUT locks the address and bus number. Every other kind in this group
                    // leaves the address editable.
                    if (index == (int)Constants.Interfaces.OUTPUT)
                    {
                        txbAdress.Enabled = false;
                        txbAdress.BackColor = Color.White;
                        cmbBusNr.Enabled = false;
                        cmbBusNr.BackColor = Color.White;
                    }
                    else
                        txbAdress.Enabled = true;

                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    inputDescription.chbEdgeTriggered.Visible = true;
                    // Invert and pulse are offered for INPUT, OUTPUT and SPECIAL. Only invert is
                    // offered for SPECIAL_IN_10BIT and ANALOG_INPUT_IN_25, and the remaining kinds
                    // hide invert. The pulse checkbox was already hidden at the top of the method.
                    if (index == (int)Constants.Interfaces.INPUT || index == (int)Constants.Interfaces.OUTPUT || index == (int)Constants.Interfaces.SPECIAL)
                    {
                        inputDescription.chbInvertInput.Visible = true;
                        inputDescription.chbPulse.Visible = true;
                    }
                    else if (index == (int)Constants.Interfaces.SPECIAL_IN_10BIT || index == (int)Constants.Interfaces.ANALOG_INPUT_IN_25)
                    {
                        inputDescription.chbInvertInput.Visible = true;
                    }
                    else
                        inputDescription.chbInvertInput.Visible = false;
                    inputDescription.chbButtonEnable.Enabled = true;
                    inputDescription.chbButtonEnable.Enabled = true;

                    // Same three kinds as the IR check above. They show the remote-control
                    // checkbox and tie its enabled state to chbIREnable, while the others disable
                    // and hide it.
                    if (index == (int)Constants.Interfaces.BUTTON || index == (int)Constants.Interfaces.OUTPUT_NO
                        || index == (int)Constants.Interfaces.ANALOG_INPUT_IN_25)
                    {
                        inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                        inputDescription.chbRemoteControl.Visible = true;
                    }
                    else
                    {
                        inputDescription.chbRemoteControl.Enabled = false;
                        inputDescription.chbRemoteControl.Visible = false;
                    }
                    break;
                // ANALOGINDIC hides the ALBENOR and system-number boxes and the audio zone label.
                // When the form edits an output, only the audio panel is shown and all button
                // groups are hidden.
                case Constants.Interfaces.ANALOGINDIC:
                    grbEditInALBENOR.Visible = false;
                    grbSystemNumber.Visible = false;
                    lblAudioZone.Visible = false;
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    if (mInputType == DefForm.OUTPUT)
                    {
                        SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, false);
                        SetButtonGroupBoxVisibility(false, false, false, false);
                    }
                    else
                    {
                        SetInputPropertiesPanelsVisibility();
                        SetButtonGroupBoxVisibility(false, true, true, false);
                    }
                    break;
                // Shows only the ALBENOR edit panel. The three-argument call hides the bus address
                // fields as well as IP and port.
                case Constants.Interfaces.PULSECOUNTER:
                    SetInputPropertiesPanelsVisibility(false, false, false, false, true, false, false);
                    SetInterfaceOptionsVisibility(false);
                    SetIpAddressVisibility(false, false, false);
                    break;
                // Same single panel as PULSECOUNTER, but the bus fields stay visible from the
                // default set before the switch, and the address is editable.
                case Constants.Interfaces.TTKNX:
                case Constants.Interfaces.DALIINPUT:
                    SetInputPropertiesPanelsVisibility(false, false, false, false, true, false, false);
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    break;
                // Every kind here shows the audio panel and hides all button groups. The
                // system-number panel is added only for SYSTEMNUMBER and AUDIO_SOURCE.
                case Constants.Interfaces.SYSTEMNUMBER:
                case Constants.Interfaces.AUDIO_ZONE:
                case Constants.Interfaces.AUDIO_TX_SOURCE:
                case Constants.Interfaces.AUDIO_SOURCE:
                case Constants.Interfaces.SECURITY_Z1:
                case Constants.Interfaces.SECURITY_Z2:
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    SetButtonGroupBoxVisibility(false, false, false, false);
                    bool opsystemnumber = false;
                    if (index==(int)Constants.Interfaces.SYSTEMNUMBER || index == (int) Constants.Interfaces.AUDIO_SOURCE)
                        opsystemnumber=true;
                    SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, opsystemnumber);
                    break;
                // Shows both the audio and system-number panels, with the address and bus number
                // locked.
                case Constants.Interfaces.AUDIO_TX_ZONE:
                    SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, true);
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = Color.White;
                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = Color.White;
                    break;
                // Analog outputs show zone combos and IR enable, with address and bus locked.
                case Constants.Interfaces.ANALOG_OUTPUT_OUT_10:
                case Constants.Interfaces.ANALOG_OUTPUT_OUT_25:
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = Color.White;
                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = Color.White;
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    break;
                // The address-count controls start hidden for this whole group. AUTO_LIGHT_SENSOR
                // and HA_OUTPUT also hide the address and bus fields.
                case Constants.Interfaces.AUTO_LIGHT_SENSOR:
                case Constants.Interfaces.SUN_SENSOR:
                case Constants.Interfaces.RAIN_SENSOR:
                case Constants.Interfaces.MEDIA_SOURCE://42
                case Constants.Interfaces.HA_OUTPUT:
                case Constants.Interfaces.DALI_GROUP:
                case Constants.Interfaces.DMX_IN_OUT:
                    SetInterfaceOptionsVisibility(false);
                    lblAantalAdr.Visible = false;
                    cmbAantalAdr.Visible = false;
                    cmbBusNr.Enabled = true;
                    if (index == (int)Constants.Interfaces.AUTO_LIGHT_SENSOR || index == (int)Constants.Interfaces.HA_OUTPUT)
                    {
                        txbAdress.Visible = false;
                        lblAdress.Visible = false;
                        cmbBusNr.Visible = false;
                    }
                    // MEDIA_SOURCE uses mOption as its address count. A value of 0 locks address
                    // and bus. Otherwise the count combo is filled with 1 to 4 and item mOption -
                    // 1 is selected: mOption 3 selects index 2, which shows "3". mOption must
                    // therefore lie between 1 and 4 here, or the SelectedIndex assignment throws.
                    if (index == (int)Constants.Interfaces.MEDIA_SOURCE)
                    {
                        if ((int)((Interface)mIInterface).mOption == 0)
                        {
                            txbAdress.Enabled = false;
                            txbAdress.BackColor = Color.White;
                            cmbBusNr.Enabled = false;
                            cmbBusNr.BackColor = Color.White;
                        }
                        else
                        {
                            cmbBusNr.Enabled = true;
                            cmbAantalAdr.Items.Clear();
                            for (int i = 1; i <= 4; i++)
                            {
                                cmbAantalAdr.Items.Add(i);
                            }
                            cmbAantalAdr.SelectedIndex = (int)(((Interface)mIInterface).mOption) - 1;

                            // The count can only be changed while the interface is new, as given
                            // by mNewII.
                            cmbAantalAdr.Enabled = mNewII;
                            lblAantalAdr.Visible = true;
                            cmbAantalAdr.Visible = true;
                        }
                    }
                    // The three-argument overload maps its second argument to the sensor panel, so
                    // this shows only pnlSensorDefinition.
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    break;
                case Constants.Interfaces.IR_COOKIE_HVAC://59
                    // Only the HVAC type label, text box and edit button are shown. The text comes
                    // from the brand and type of the IR_Cookie_HVAC interface, which requires that
                    // cast to succeed.
                    SetInterfaceOptionsVisibility(false, false, false, false, false, true);
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    txbHvacType.Text = ((IR_Cookie_HVAC)mIInterface).GetBrandTypeString();
                    break;
                case Constants.Interfaces.MODBUS_SLAVE:
                    SetInterfaceOptionsVisibility(false, false, false, false, true, false);
                    // mBusy is raised just around the programmatic selection of the stored mOption
                    // in cmbModbusSlave and lowered right after it.
                    mBusy = true;
                    cmbModbusSlave.SelectedKey =(int) ((Interface)mIInterface).mOption;
                    mBusy = false;
                    cmbBusNr.Enabled = true;
                    SetPanelDaikinVisibility(true);
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    break;
                // The two IF_BUS kinds show the IP address and port and the zone panel. Because
                // bus visibility is the inverse of IP visibility, the bus address fields are
                // hidden.
                case Constants.Interfaces.DAIKIN_IF_BUS:
                case Constants.Interfaces.MITSUBISHI_IF_BUS:
                    SetInterfaceOptionsVisibility(false);
                    SetPanelDaikinVisibility(true);

                    SetIpAddressVisibility(true, true);

                    // DAIKIN_IF_BUS gets a fixed input mask on the zone number. The other kind
                    // clears the mask and adds its speed box to the advanced tab.
                    if ((Constants.Interfaces)index == Constants.Interfaces.DAIKIN_IF_BUS)
                    {
                        txbDaikinZoneNr.Mask = "0:0-00";
                    }
                    else
                    {
                        txbDaikinZoneNr.Mask = "";
                        addtabAdvanced = true;
                        SetAdvancedOptionGroupBoxVisible(grbMitsubishiSpeed, 0, 0, 1, 1);
                    }
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    break;
                // These kinds and any unlisted kind change nothing beyond the resets made before
                // the switch.
                case Constants.Interfaces.ARAKNET_LIVING_LIGHT:
                case Constants.Interfaces.ARAKNET_ONOFF_BEDROOM:
                case Constants.Interfaces.ARAKNET_ONOFF_LIGHT:
                case Constants.Interfaces.ARAKNET_MEDIAROOM:
                case Constants.Interfaces.ARAKNET_DIMMER:
                case Constants.Interfaces.ARAKNET_OTHER:
                    break;
                default://nochange
                    break;
            }
            // The Contains checks keep tabAdvanced from being added twice or removed when it is
            // absent. This lets the method be called repeatedly as the kind changes.
            if (addtabAdvanced && !tbcInterface.TabPages.Contains(tabAdvanced))
            {
                tbcInterface.TabPages.Add(tabAdvanced);
            }
            else if (!addtabAdvanced && tbcInterface.TabPages.Contains(tabAdvanced))
            {
                tbcInterface.TabPages.Remove(tabAdvanced);
            }
        }

        /// <summary>
        /// Returns how many consecutive bus addresses an interface occupies. With Old true it uses
        /// the kind in mType and, where needed, the table entries from OldKey onward; with Old
        /// false it uses the Kind of mIInterface. The two IF_BUS kinds count 0, the paired input
        /// kinds 2, MEDIA_SOURCE its mOption, and anything else not handled below 1.
        /// </summary>
        private int GetICount(bool Old)
        {
            if (Old)
            {
                switch ((Constants.Interfaces)mType)
                {
                    case Constants.Interfaces.DAIKIN_IF_BUS:
                    case Constants.Interfaces.MITSUBISHI_IF_BUS:
                        return 0;
                    case Constants.Interfaces.INPUT:
                    case Constants.Interfaces.ID_INPUTCODE:
                    case Constants.Interfaces.AUDIO_SOURCE:
                    case Constants.Interfaces.SWITCH_BUTTON:
                        return 2;
                    case Constants.Interfaces.MEDIA_SOURCE:
                        // The count for MEDIA_SOURCE is the mOption stored on the table entry at
                        // OldKey, not on the interface being edited.
                        return ((Interface)(DoipTableManager.Instance.DoipTable.iinterfaces[OldKey])).mOption;
                    case Constants.Interfaces.ANALOGINDIC:
                    case Constants.Interfaces.AUDIO_TX_SOURCE:
                        {
                            // Counts the base address plus each following key that exists and
                            // holds an analog output kind, stopping at the first gap. For example,
                            // with analog outputs at OldKey+1 and OldKey+2 and nothing at
                            // OldKey+3, the result is 3.
                            int aant = 1;
                            while (DoipTableManager.Instance.DoipTable.iinterfaces.ContainsKey(OldKey + aant) && (((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[OldKey + aant]).Kind == Constants.Interfaces.ANALOG_OUTPUT_OUT_10 || ((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[OldKey + aant]).Kind == Constants.Interfaces.ANALOG_OUTPUT_OUT_25))
                            {
                                aant++;
                            }
                            return aant;
                        }
                    default:
                        //DO NOT CHANGE
                        return 1;

                }
            }
            //om het aantal adressen van de interface tabel te measure
            switch (((Interface)mIInterface).Kind)
            {
                case Constants.Interfaces.ANALOGINDIC:
                case Constants.Interfaces.AUDIO_TX_SOURCE:
                    {
                        int aant = 1;
                        // A new interface of these kinds always reserves 4 addresses without
                        // scanning the table. Existing ones are counted the same way as in the Old
                        // branch.
                        if (mNewII)
                            return 4;
                        while (DoipTableManager.Instance.DoipTable.iinterfaces.ContainsKey(OldKey + aant) && (((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[OldKey + aant]).Kind == Constants.Interfaces.ANALOG_OUTPUT_OUT_10 || ((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[OldKey + aant]).Kind == Constants.Interfaces.ANALOG_OUTPUT_OUT_25))
                        {
                            aant++;
                        }
                        return aant;
                    }
                case Constants.Interfaces.INPUT:
                case Constants.Interfaces.ID_INPUTCODE:
                case Constants.Interfaces.AUDIO_SOURCE:
                case Constants.Interfaces.SWITCH_BUTTON:
                    return 2;
                case Constants.Interfaces.MEDIA_SOURCE://42
                    return ((Interface)mIInterface).mOption;
                case Constants.Interfaces.DAIKIN_IF_BUS:
                case Constants.Interfaces.MITSUBISHI_IF_BUS:
                    return 0;
                default://nochange
                    return 1;
            }
        }
        /// <summary>
        /// Validates a bus address for mIInterface and, on success, stores its key
        /// (ba.GetHashCode()) in mKey. A null address returns false silently, and an address the
        /// interface kind rejects shows a message. Otherwise the address is accepted when the table
        /// reports it free, when it equals OldKey, or when the interface already occupies it. Kinds
        /// that span several addresses then also check the following keys. CountThis is only passed
        /// on to the table calls.
        /// </summary>
        private bool CheckAdres(BusAdres ba, bool CountThis)
        {
            if (ba == null) return false;
            int input = ba.GetHashCode();
            if (!mIInterface.IsValidAddress(ba))
            {
                TTMessageBox.Show("This type of interface can not work on this address");
                return false;
            }
            if (DoipTableManager.Instance.DoipTable.InterfaceFree(input, CountThis) || input == OldKey || AddressFromInterface(ba))
            {
                //zien of het type toestel met meerdere adressen in gebruik neemt
                switch (((Interface)mIInterface).Kind)
                {
                    case Constants.Interfaces.INPUT:
                    case Constants.Interfaces.ID_INPUTCODE:
                    case Constants.Interfaces.AUDIO_SOURCE:
                    case Constants.Interfaces.SWITCH_BUTTON:
                        //zien of er al geadresseerd is in onze nieuwe interface
                        if (!DoipTableManager.Instance.DoipTable.NextInterfaceFree(input, CountThis) && input != OldKey && !(AddressFromInterface(new BusAdres(ba.CentralUnit, ba.Autobus, ba.AutobusAddress + 1))))
                        {
                            return false;
                        }
                        break;
                    case Constants.Interfaces.ANALOGINDIC:
                    case Constants.Interfaces.AUDIO_TX_SOURCE:
                    case Constants.Interfaces.MEDIA_SOURCE:
                        // The whole block must end within address 99. With a count of 4, address
                        // 97 gives 101 and is rejected, while 95 gives 99 and passes. The keys
                        // input+1 up to input+count-1 must then all be free.
                        int aant = GetICount(false);
                        if (((int)ba.AutobusAddress + aant) > 99)
                            return false;
                        for (int i = 1; i < aant; i++)
                        {
                            if (!DoipTableManager.Instance.DoipTable.InterfaceFree(input + i, CountThis))
                                return false;
                        }
                        break;
                    case Constants.Interfaces.LICHTSCENE:
                    case Constants.Interfaces.MOOD:
                    case Constants.Interfaces.SHUTTERSCENE:
                        // Any Servus already stored at a target key other than mKey is dropped
                        // first, so the Add calls below cannot hit a duplicate key. Then the entry under the
                        // previous mKey is moved across, or a new one is created.
                        if (input != mKey && DoipTableManager.Instance.DoipTable.servussen.ContainsKey(input))
                        {
                            DoipTableManager.Instance.DoipTable.servussen.Remove(input);
                        }
                        if (input != mKey && DoipTableManager.Instance.DoipTable.servussen.ContainsKey(mKey))
                        {
                            DoipTableManager.Instance.DoipTable.servussen.Add(input, DoipTableManager.Instance.DoipTable.servussen[mKey]);
                            DoipTableManager.Instance.DoipTable.servussen.Remove(mKey);
                        }
                        else if (!DoipTableManager.Instance.DoipTable.servussen.ContainsKey(input))
                        {
                            DoipTableManager.Instance.DoipTable.servussen.Add(input, new NBTTABLE.Servus());
                        }
                        break;
                }
                // mKey changes only on success. A later call with the same address therefore sees
                // input equal to mKey and leaves the Servus entries as they are.
                mKey = input;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tells whether ba is one of the addresses mIInterface already occupies, judged from its
        /// current Address and not from the table. Paired input kinds own their address and the
        /// next one. OUTPUT, ID_BUTTON, AUDIO_TX_ZONE and SWITCH_INPUT own their address and the
        /// previous one. Every other kind returns false, even for its own address. For example, an
        /// INPUT at unit 1, bus 2, address 10 matches 10 and 11 on that unit and bus.
        /// </summary>
        private bool AddressFromInterface(BusAdres ba)
        {
            BusAdres itemadres = ((Interface)mIInterface).Address;
            switch (((Interface)mIInterface).Kind)
            {
                case Constants.Interfaces.INPUT:
                case Constants.Interfaces.ID_INPUTCODE:
                case Constants.Interfaces.AUDIO_SOURCE:
                case Constants.Interfaces.SWITCH_BUTTON:
                    if (ba.CentralUnit == itemadres.CentralUnit && ba.Autobus == itemadres.Autobus && ((ba.AutobusAddress == itemadres.AutobusAddress + 1) || ba.AutobusAddress == itemadres.AutobusAddress))
                    {
                        return true;
                    }
                    break;
                case Constants.Interfaces.OUTPUT:
                case Constants.Interfaces.ID_BUTTON:
                case Constants.Interfaces.AUDIO_TX_ZONE:
                case Constants.Interfaces.SWITCH_INPUT:
                    if (ba.CentralUnit == itemadres.CentralUnit && ba.Autobus == itemadres.Autobus && ((ba.AutobusAddress == itemadres.AutobusAddress - 1) || ba.AutobusAddress == itemadres.AutobusAddress))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Ignored while InitForm is set. Otherwise it writes the IR setting to the interface,
        /// enables the remote-control and beep checkboxes only when IR is on, and sets both of them
        /// to the same checked state as chbIREnable.
        /// </summary>
        private void chbIREnable_CheckedChanged(object sender, EventArgs e)
        {
            if (InitForm)
                return;

            mIInterface.SetIREnable(chbIREnable.Checked);
            if (chbIREnable.Checked)
            {
                inputDescription.chbRemoteControl.Enabled = true;
                chbBeepOnIR.Enabled = true;
            }
            else
            {
                inputDescription.chbRemoteControl.Enabled = false;
                chbBeepOnIR.Enabled = false;
            }
            inputDescription.chbRemoteControl.Checked = chbIREnable.Checked;
            chbBeepOnIR.Checked = chbIREnable.Checked;
        }
        /// <summary>
        /// Writes the beep setting straight to the interface, without an InitForm check.
        /// </summary>
        private void chbBeepOnIR_CheckedChanged(object sender, EventArgs e)
        {
            mIInterface.SetBeepOnIR(chbBeepOnIR.Checked);
        }
        /// <summary>
        /// The three zone handlers each copy the Index of the selected CmbObject into the matching
        /// interface field, without an InitForm check.
        /// </summary>
        private void cmbAudioZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            mIInterface.mAudiozone = ((CmbObject)cmbAudioZone.SelectedItem).Index;
        }
        private void cmbSensorZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            mIInterface.mSensorzone = ((CmbObject)cmbSensorZone.SelectedItem).Index;
        }
        private void cmbRgbZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            mIInterface.mRgbZone = ((CmbObject)cmbRgbZone.SelectedItem).Index;
        }
        /// <summary>
        /// Validates a typed bus address when the box loses focus. Text that does not parse, such
        /// as an empty box, and numbers outside 1 to 99 both restore the interface's current
        /// address. A parsed value is combined with the selected central unit and bus into a
        /// BusAdres and checked with CountThis false. If CheckAdres rejects it, the text is
        /// restored; on acceptance only mKey changes here.
        /// </summary>
        private void txbAdress_Leave(object sender, EventArgs e)
        {

            int ad;
            try
            {
                ad = int.Parse(txbAdress.Text);
            }
            catch (FormatException)
            {
                txbAdress.Text = "" + ((Interface)mIInterface).Address.AutobusAddress;
                return;
            }
            if (ad > 99 || ad < 1)
            {
                txbAdress.Text = "" + ((Interface)mIInterface).Address.AutobusAddress;
                return;
            }
            BusAdres ba = new BusAdres(((CmbObject)cmbCentrale.SelectedItem).Index, ((CmbObject)cmbBusNr.SelectedItem).Index, ad);

            if (!CheckAdres(ba, false))
            {
                txbAdress.Text = "" + ((Interface)mIInterface).Address.AutobusAddress;
            }
        }

        /// <summary>
        /// Tries to keep the current address on the newly chosen bus. If that fails, it asks the
        /// table for candidate addresses starting at 1, passing false on the first call and true on
        /// later ones, and stops at the first accepted one or once ad reaches 99.
        /// </summary>
        private void cmbBusNr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitForm) return;
            BusAdres adres = new BusAdres(((Interface)mIInterface).Address.CentralUnit, ((CmbObject)cmbBusNr.SelectedItem).Index, ((Interface)mIInterface).Address.AutobusAddress);
            if (!CheckAdres(adres, true))
            {
                int ad = 1;
                adres = DoipTableManager.Instance.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, false, ((CmbObject)cmbBusNr.SelectedItem).Index, ad);
                while (!CheckAdres(adres, true) && ad < 99)
                {
                    ad++;
                    adres = DoipTableManager.Instance.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, true, ((CmbObject)cmbBusNr.SelectedItem).Index, ad);
                }
                // No address was found. After a message, the bus combo is reset to the interface's
                // current bus, with InitForm raised so that this handler does not run again for
                // that selection.
                if (!CheckAdres(adres, true))
                {
                    MessageBox.Show(string.Format(RsmInt.GetString("msbText14"), txbAdress.Text, cmbBusNr.SelectedItem.ToString()), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    for (int i = 0; i < cmbBusNr.Items.Count; i++)
                    {
                        if (((CmbObject)cmbBusNr.Items[i]).Index == (((Interface)mIInterface).Address.Autobus))
                        {
                            InitForm = true;
                            cmbBusNr.SelectedIndex = i;
                            InitForm = false;
                        }
                    }
                }
                else
                {
                    txbAdress.Text = "" + adres.AutobusAddress;
                }
            }

        }
        /// <summary>
        /// An empty name is refused by restoring the stored one. Any other text becomes the
        /// interface name.
        /// </summary>
        private void txbName_Leave(object sender, EventArgs e)
        {
            if (txbName.Text.Equals(""))
            {
                txbName.Text = ((Interface)mIInterface).Name;
            }
            else
            {
                ((Interface)mIInterface).Name = txbName.Text;
            }
        }

        /// <summary>
        /// Applies a new address count for the interface at mKey. Each following key up to mKey +
        /// count - 1 that is occupied must hold the same kind with an mOption of 0. For example, a
        /// count of 3 with another kind at mKey+2 stops at i = 2. The message then shows the typed
        /// address plus 2, and the previous count is reselected under InitForm.
        /// </summary>
        private void cmbAantalAdr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InitForm)
            {
                int aantal = int.Parse(cmbAantalAdr.SelectedItem.ToString());
                bool bol = true;
                int i = 1;
                for (; i < aantal; i++)
                {
                    if (!DoipTableManager.Instance.DoipTable.InterfaceFree(mKey + i))
                    {
                        if ((((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[mKey + i]).Kind != ((Interface)mIInterface).Kind || (int)((Interface)DoipTableManager.Instance.DoipTable.iinterfaces[mKey + i]).mOption != 0))
                        {
                            bol = false; break;
                        }
                    }
                }
                if (!bol)
                {
                    MessageBox.Show(RsmInt.GetString("msbtext3") + " " + (int.Parse(txbAdress.Text) + i) + " " + RsmInt.GetString("msbtext4"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    InitForm = true;
                    cmbAantalAdr.SelectedIndex = (int)(((Interface)mIInterface).mOption) - 1;
                    InitForm = false;
                    return;
                }
                ((Interface)mIInterface).mOption = aantal;
            }

        }

        /// <summary>
        /// Shows the zone panel in place of the interface picture, or the reverse. Of the two
        /// tlpMainContent columns, one is set to an absolute width of 0 and the other to AutoSize:
        /// showing the panel collapses column 0, and hiding it collapses column 1. The ColumnStyle
        /// objects are edited in place, so the change applies to the layout directly.
        /// </summary>
        private void SetPanelDaikinVisibility(bool visible)//ZONE VISIBIITY
        {
            pnlDaikin.Visible = visible;
            picInterface.Visible = !visible;
            ColumnStyle moimer = tlpMainContent.ColumnStyles[1];
            ColumnStyle moimer1 = tlpMainContent.ColumnStyles[0];
            if (visible)
            {
                moimer = tlpMainContent.ColumnStyles[0];
                moimer1 = tlpMainContent.ColumnStyles[1];
            }
            moimer1.SizeType = SizeType.AutoSize;
            moimer.SizeType = SizeType.Absolute;
            moimer.Width = 0;

        }
        /// <summary>
        /// Default layout: only the function and input-description panels are shown.
        /// </summary>
        private void SetInputPropertiesPanelsVisibility()
        {

            SetInputPropertiesPanelsVisibility(true, true, false, false, false, false, false);
        }

        /// <summary>
        /// Three-flag form: it maps its arguments to the function, sensor and preset panels and
        /// always hides the input-description, ALBENOR, audio and system-number panels.
        /// </summary>
        private void SetInputPropertiesPanelsVisibility(bool function, bool sensor, bool preset)
        {

            SetInputPropertiesPanelsVisibility(function, false, sensor, preset, false, false, false);
        }

        /// <summary>
        /// Each flag sets the visibility of exactly one panel, so a caller must pass all seven.
        /// </summary>
        private void SetInputPropertiesPanelsVisibility(bool function, bool input, bool sensor, bool preset, bool albenor,bool audio,bool systemnr)
        {
            pnlFunctions.Visible = function;
            pnlInputDescription.Visible = input;
            pnlSensorDefinition.Visible = sensor;
            pnlPresets.Visible = preset;
            pnlEditInAlbeNor.Visible = albenor;
            pnlAudioZone.Visible = audio;
            pnlSystemNumber.Visible = systemnr;
        }
        /// <summary>
        /// The bus address fields are shown exactly when the IP fields are hidden.
        /// </summary>
        private void SetIpAddressVisibility(bool ipVisible, bool portVisible)
        {
            SetIpAddressVisibility(ipVisible, portVisible, !ipVisible);
        }
        private void SetIpAddressVisibility(bool ipVisible, bool portVisible,bool busVisible)
        {
            lblIpAdres.Visible = ipVisible;
            txbIpAdres.Visible = ipVisible;
            // The port is never shown without the IP address, whatever portVisible says.
            if (!ipVisible)
                portVisible = false;
            lblPortNr.Visible = portVisible;
            txbPortNr.Visible = portVisible;
            txbAdress.Visible = busVisible;
            lblAdress.Visible = busVisible;
            cmbBusNr.Visible = busVisible; 
        }
        /// <summary>
        /// One flag drives the zone combos, IR enable and beep together. The address count, modbus
        /// and HVAC controls are always hidden.
        /// </summary>
        private void SetInterfaceOptionsVisibility(bool IR_Related)
        {
            SetInterfaceOptionsVisibility(IR_Related, IR_Related, IR_Related,false, false, false);
        }
        /// <summary>
        /// AudSensRGB covers all three zone combos and their labels. Each remaining flag controls
        /// one control group, and AdresCount is the one that shows the address-count combo.
        /// </summary>
        private void SetInterfaceOptionsVisibility(bool AudSensRGB, bool EnableIR, bool BeepOnIR, bool AdresCount, bool modbus,bool ircookiehvac)
        {
            cmbAudioZone.Visible = AudSensRGB;
            cmbSensorZone.Visible = AudSensRGB;
            cmbRgbZone.Visible = AudSensRGB;
            lblAudioZone.Visible = AudSensRGB;
            lblSensorZone.Visible = AudSensRGB;
            lblRgbZone.Visible = AudSensRGB;
            lblAantalAdr.Visible = AdresCount;
            cmbAantalAdr.Visible = AdresCount;
            chbBeepOnIR.Visible = BeepOnIR;
            chbIREnable.Visible = EnableIR;
            lblModbusSlaveType.Visible = modbus;
            cmbModbusSlave.Visible = modbus;
            lblHvacType.Visible = ircookiehvac;
            txbHvacType.Visible = ircookiehvac;
            btnEditHVACDevice.Visible = ircookiehvac;

        }
    }
}
