/*
 * Event handlers and helpers of an input-definition form that edit the settings of one input,
 * mInputNr, on the interface held in mIInterface. The checkbox and text box handlers write
 * straight into the button object that GetButtonForKey returns, and they skip the write when there
 * is none. btnCustomize_Click opens a dialog chosen by the interface kind. CoupleButtons pairs the
 * current OLED button with a partner on the selected page: it writes coupled markers, derives
 * short and long function sets for both keys, and then refreshes the form through
 * SetButtonOptions, FillFunctionData and FillSwitchData. txbAudio_Leave creates, renames or
 * removes the audio zone tied to this input, taking its number from a reserved range or from the
 * shared table's next free address.
 */
#region using

using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.aurustft.table;
using be.cyladex.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.screentables;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.belvevik.oled;
using be.cyladex.belvevik.usercontrols;

#endregion

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        #region Events

        /// <summary>
        /// Opens an editor dialog that depends on the interface kind. Three kinds share FormServus,
        /// titled with a resource string. Both OLED kinds open FormOLED at the selected page tab.
        /// The TFT kind edits a clone. Any kind not listed falls through to FormLCD with the shared
        /// sensor table.
        /// </summary>
        private void btnCustomize_Click(object sender, EventArgs e)
        {
            switch (mIInterface.Kind)
            {
                case Interfaces.TDS12110:
                    ShowFormServus(RsmInt.GetString("TDS12110"));
                    break;
                case Interfaces.TDS12061:
                    ShowFormServus(RsmInt.GetString("TDS12061"));
                    break;
                case Interfaces.TDS14050:
                    ShowFormServus(RsmInt.GetString("TDS14050"));
                    break;
                case Interfaces.AURUS_4_TEMP:
                    ShowFormAURUS_4_TEMP((AURUS_4_TEMP_Interface)mIInterface);
                    break;
                case Interfaces.AURUS_OLED:
                case Interfaces.AURUS_LIFE_OLED:
                    // FormOLED receives this form's sensorzones and audiozones collections and the
                    // selected tab index, so it opens on the page the user is viewing.
                    var FormOLED = new FormOLED(FrmList.FrmMain, (AURUS_OLED_Interface)mIInterface, sensorzones, audiozones, tbcAurusOLED.SelectedIndex);
                    FormOLED.ShowDialog();
                    // After the dialog closes, each page name is copied back into its tab caption
                    // so that renames show up. The loop indexes mPages by tab index, so it expects
                    // at least as many pages as tabs.
                    for (int i = 0; i < tbcAurusOLED.TabPages.Count; i++)
                    {
                        tbcAurusOLED.TabPages[i].Text = ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[i].mName;
                    }
                    break;
                case Interfaces.AURUS_TFT:
                    // The TFT editor works on a clone, and mIInterface is replaced only when the
                    // dialog closes with OK. Cancelling leaves the original interface as it was.
                    var clone = (AURUS_TFT_Interface)mIInterface.Clone();
                    var visualiser = new ScreenVisualiser(DoipTableManager.Instance.DoipTable);
                    // The visualiser is initialised with the clone's screen table, built from the
                    // shared DoIP table and cast to TftTable.
                    visualiser.init((TftTable)clone.GetScreenTable(DoipTableManager.Instance.DoipTable));
                    var formTouch = new FormTouchScreen(visualiser, clone, FrmList.FrmMain);
                    formTouch.ShowDialog();
                    if (formTouch.DialogResult == DialogResult.OK)
                        mIInterface = formTouch.GetInterface();
                    break;
                default:
                    var lcdForm = new FormLCD(mIInterface, DoipTableManager.Instance.DoipTable.sensors);
                    lcdForm.ShowDialog();
                    break;
            }
        }

        private void ShowFormServus(string title)
        {
            // mInit is set to true in the object initializer, before the modal dialog is shown.
            var tmpFrm = new FormServus(mKey, FrmList, mIInterface.GetKind(), title) { mInit = true };
            tmpFrm.ShowDialog();
        }

        private void chbRemoteControl_CheckedChanged(object sender, EventArgs e)
        {
            // Each of these handlers looks up the button for the current input again. When no
            // button exists for that key, the checkbox change is not stored anywhere.
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.EnableRemote = inputDescription.chbRemoteControl.Checked;
        }

        private void chbButtonControl_CheckedChanged(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.EnableButton = inputDescription.chbButtonEnable.Checked;
        }

        private void chbInputInverted_CheckedChanged(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.Invert = inputDescription.chbInvertInput.Checked;
        }

        private void chbEdgeTriggered_CheckedChanged(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.IsBistable = inputDescription.chbEdgeTriggered.Checked;

            // When a button exists, its stored IsBistable value decides whether the
            // extra-functions tab is shown; without a button, the checkbox state decides.
            ShowHidExtraFunctionsTab(tmpButton != null ? tmpButton.IsBistable : inputDescription.chbEdgeTriggered.Checked);

            // Both dual function selectors are laid out again from the checkbox state, so their
            // layout follows the edge-triggered setting even when no button exists.
            dualFncSelectorButton.SetLayout(mIInterface, inputDescription.chbEdgeTriggered.Checked);
            dualFncSelectorExtra.SetLayout(mIInterface, inputDescription.chbEdgeTriggered.Checked);
        }

        private void chbPulseSensor_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking the box has an effect. Unchecking it leaves the button and the sensor
            // type as they are.
            if (inputDescription.chbPulse.Checked)
            {
                // This message is only a warning; the switch to pulse goes ahead whatever the user
                // clicks.
                if (mIInterface.Kind == Interfaces.TDS12115 || mIInterface.Kind == Interfaces.TDS12116)
                    MessageBox.Show("The software in the TDS12116, must be V112 or higher, use 'Diagnostics', 'Interfaces' to check the software version. \nIf no version information is available in 'Diagnostics', the TDS12116 is running an older version.", "CYLADEX Domotic system");
                // Switching to pulse first deletes any button for this input. SetActiveInput with
                // DefForm.Pulse then sets the input up again, and sensor type index 1 is selected
                // to match.
                mIInterface.DeleteButtonForKey((int)mInputNr);
                SetActiveInput((Int32)mInputNr, DefForm.Pulse);
                cmbSensorType.SelectedIndex = 1;
            }
        }

        private void chbCoupleHorizontal_CheckedChanged(object sender, EventArgs e)
        {
            CoupleButtons(true);
        }

        private void chbCoupleVertical_CheckedChanged(object sender, EventArgs e)
        {
            CoupleButtons(false);
        }

        /// <summary>
        /// Couples or uncouples the current OLED button with its partner key from getOledCoupleNr
        /// on the selected page. coupleHorizontal picks which checkbox is read: the horizontal one
        /// when true, the vertical one otherwise.
        /// </summary>
        private void CoupleButtons(bool coupleHorizontal)
        {
            var box = inputDescription.chbCoupleVertical;
            if (coupleHorizontal)
            {
                box = inputDescription.chbCoupleHorizontal;
            }

            // mButtonChanged is raised around the programmatic revert below. The CheckedChanged
            // event that the revert fires therefore returns here at once instead of coupling
            // again. Changes made while the form is still initialising are ignored the same way.
            if (InitForm || mButtonChanged)
            {
                return;
            }

            int coupleNr = getOledCoupleNr();

            // When the box is unchecked, the else branch only resets both buttons' mCoupled
            // markers on the selected page to 0; no function sets are changed.
            if (box.Checked)
            {
                // If the partner already has a short or long function, the user must confirm
                // overwriting it, and answering No unchecks the box again. The message shows a
                // one-based position on the page, (coupleNr % 8) + 1; for example coupleNr 13 is
                // shown as 6.
                if (mIInterface.GetFncSet(coupleNr).mFnc != 0 || mIInterface.GetFncSet(coupleNr, false).mFnc != 0)
                {
                    if (MessageBox.Show(string.Format(FrmList.FrmMain.RsmText.GetString("msbText63").Replace(@"\n", "\n"), (coupleNr % 8) + 1), "CYLADEX " + FrmList.FrmMain.RsmPro.GetString("Domotic_System"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        mButtonChanged = true;
                        box.Checked = !box.Checked;
                        mButtonChanged = false;
                        return;
                    }
                }
                // firstButton tells whether this input leads the pair. Horizontally, even input
                // numbers lead: input 4 leads and input 5 follows. Vertically, positions 0 to 3 in
                // each group of eight lead: input 10 (10 % 8 = 2) leads and input 14 (position 6)
                // follows.
                bool firstButton;
                if (coupleHorizontal)
                {
                    if (mInputNr % 2 == 0)
                        firstButton = true;
                    else
                        firstButton = false;
                }
                else
                {
                    //top and bottom
                    if (mInputNr % 8 < 4)
                        firstButton = true;
                    else
                        firstButton = false;
                }

                //Clear mCoupled program first
                if (firstButton)
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mCoupled = 3;
                else
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 3;

                // The leading button gets the direction marker, 1 for horizontal or 2 for
                // vertical, while the following button was set to 3 just above. Each index
                // expression picks mInputNr or coupleNr by firstButton. The partner's texts and
                // pictures are then cleared.
                if (coupleHorizontal && firstButton)
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 1;
                else if (coupleHorizontal && !firstButton)
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mCoupled = 1;
                else if (!coupleHorizontal && firstButton)
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 2;
                else if (!coupleHorizontal && !firstButton)
                    ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mCoupled = 2;

                //Set template texts to blank because they override the leds in the simulator
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mText.Clear();

                //Clear Custom pictures
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mImageName = null;
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mArrowName = null;
                
                // The source set is this input's short function. If its mFnc is 0 while its Load
                // is not -1, the long function is used instead. Functions are derived only when
                // the chosen set has a nonzero mFnc and a Load other than -1. Otherwise only the
                // markers and the cleared texts take effect.
                TTFncSet fncSet = mIInterface.GetFncSet(mInputNr);
                if (fncSet.mFnc == 0 && fncSet.Load != -1)
                    fncSet = mIInterface.GetFncSet(mInputNr, false);

                // The four sets start empty. A function code that the switch does not handle
                // leaves them empty, and they are still written to both keys below.
                var setFirstButtonShort = new TTFncSet();
                var setFirstButtonLong = new TTFncSet();
                var setSecondButtonShort = new TTFncSet();
                var setSecondButtonLong = new TTFncSet();
                bool tempLCD = false;

                if (fncSet.mFnc != 0 && fncSet.Load != -1)
                {
                    // Each case builds short and long sets for both buttons from the source's
                    // function, load and central unit, using the action and parameter values
                    // exactly as listed.
                    switch (fncSet.mFnc)
                    {
                        //Motor
                        case 2:
                            setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 40, 0, 49);
                            setFirstButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 19, 255, 0);
                            setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 43, 255, 49);
                            setSecondButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 18, 255, 0);
                            break;
                        case 6:
                            setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 8, 255, 0);
                            setFirstButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 10, 255, 0);
                            setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 7, 255, 0);
                            setSecondButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 9, 255, 0);
                            break;
                        //Dimmer/Colour/...
                        case 20:
                            // For function 20, act 51 gives both buttons the same short action,
                            // 51, and leaves the long sets empty. Any other act gives the two
                            // buttons different short and long actions.
                            if (fncSet.Act == 51)
                            {
                                //Toggle input
                                setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 51, 255, 0);
                                setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 51, 255, 0);
                            }
                            else
                            {
                                setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 22, 255, 0);
                                setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 21, 255, 0);
                                setFirstButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 25, 255, 0);
                                setSecondButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 26, 255, 0);
                            }
                            break;
                        case 31:
                            // For function 31, only acts 32/33 and 88/89 produce sets. Either act
                            // of a pair gives the same result, and the first button takes the
                            // higher act. Other acts leave all four sets empty and tempLCD false.
                            switch (fncSet.Act)
                            {
                                case 32:
                                case 33:
                                    setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 33, 255, 0);
                                    setFirstButtonLong = new TTFncSet();
                                    setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 32, 255, 0);
                                    setSecondButtonLong = new TTFncSet();
                                    tempLCD = true;
                                    break;
                                case 88:
                                case 89:
                                    setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 89, 255, 0);
                                    setFirstButtonLong = new TTFncSet();
                                    setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 88, 255, 0);
                                    setSecondButtonLong = new TTFncSet();
                                    tempLCD = true;
                                    break;
                            }
                            break;
                        //Thermostat
                        case 30:
                            // Function 30 copies the source to the side this input occupies and
                            // derives the other side with GetCoupledLCDFncSet. The long sets stay
                            // empty, and tempLCD makes the existing long sets be kept.
                            tempLCD = true;
                            if (firstButton)
                            {
                                setFirstButtonShort = fncSet.Clone();
                                setSecondButtonShort = GetCoupledLCDFncSet(setFirstButtonShort);
                            }
                            else
                            {
                                setSecondButtonShort = fncSet.Clone();
                                setFirstButtonShort = GetCoupledLCDFncSet(setSecondButtonShort);
                            }
                            break;
                        //Sensor
                        case 14:
                            tempLCD = true;
                            // Function 14 does not use the source load; each button gets the fixed
                            // load written here, with action 0.
                            setFirstButtonShort = new TTFncSet(fncSet.mFnc, 122, fncSet.mCentrale, 0, 255, 0);
                            setSecondButtonShort = new TTFncSet(fncSet.mFnc, 121, fncSet.mCentrale, 0, 255, 0);
                            break;
                        //Shutter
                        case 19:
                            setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 11, 255, 0);
                            setFirstButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 13, 0, 0);
                            setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 10, 255, 0);
                            setSecondButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 13, 4, 0);
                            break;
                        //Fireplace
                        case 8:
                            setFirstButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 0, 0, 0);
                            setFirstButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 19, 255, 0);
                            setSecondButtonShort = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 255, 255, 0);
                            setSecondButtonLong = new TTFncSet(fncSet.mFnc, fncSet.Load, fncSet.mCentrale, 18, 255, 0);
                            break;
                    }

                    //Switch functions when moving a horizontal button over a vertical button
                    if (!coupleHorizontal)
                    {
                        // For vertical coupling, the listed codes swap the first-button and
                        // second-button sets, short with short and long with long. Clones keep the
                        // former first-button sets during the swap. Function 30 is not listed, so
                        // its side assignment from above stands.
                        switch (fncSet.mFnc)
                        {
                            case 2:
                            case 6:
                            case 8:
                            case 14:
                            case 19:
                            case 20:
                            case 31:
                                TTFncSet firstbuttonlong = setFirstButtonShort.Clone();
                                TTFncSet secondbuttonlong = setFirstButtonLong.Clone();
                                setFirstButtonShort = setSecondButtonShort;
                                setFirstButtonLong = setSecondButtonLong;
                                setSecondButtonShort = firstbuttonlong;
                                setSecondButtonLong = secondbuttonlong;
                                break;
                        }
                    }

                    // Long sets that this method writes are flagged mAutoFilled. With tempLCD the
                    // long sets are never written, so they are not flagged.
                    if (!tempLCD)
                    {
                        setFirstButtonLong.mAutoFilled = true;
                        setSecondButtonLong.mAutoFilled = true;
                    }

                    // The leading button always receives the first-button sets. When this input
                    // leads, it takes them and the partner takes the second-button sets. The
                    // layout calls then pass each key its own short and long set, while the name,
                    // icon and device come from the first button's short set.
                    if (firstButton)
                    {
                        mIInterface.SetFncSet((Int32)mInputNr, true, setFirstButtonShort, DoipTableManager.Instance.DoipTable);
                        mIInterface.SetFncSet((Int32)coupleNr, true, setSecondButtonShort, DoipTableManager.Instance.DoipTable);

                        if (tempLCD)
                        {
                            // With tempLCD, the long sets already on the interface are read back
                            // so that SetCoupledLayout gets them unchanged.
                            setFirstButtonLong = mIInterface.GetFncSet((Int32)mInputNr, false);
                            setSecondButtonLong = mIInterface.GetFncSet((Int32)coupleNr, false);
                        }
                        else
                        {
                            mIInterface.SetFncSet((int)mInputNr, false, setFirstButtonLong, DoipTableManager.Instance.DoipTable);
                            mIInterface.SetFncSet((int)coupleNr, false, setSecondButtonLong, DoipTableManager.Instance.DoipTable);
                        }

                        ((AURUS_OLED_Interface)mIInterface).mOledTable.getButton((int)mInputNr).SetCoupledLayout(setFirstButtonShort, setFirstButtonLong,
                            GetDeviceName(setFirstButtonShort), GetOledIcon(setFirstButtonShort), (IOledDevice)GetDevice(setFirstButtonShort));
                        ((AURUS_OLED_Interface)mIInterface).mOledTable.getButton(coupleNr).SetCoupledLayout(setSecondButtonShort, setSecondButtonLong,
                            GetDeviceName(setFirstButtonShort), GetOledIcon(setFirstButtonShort), (IOledDevice)GetDevice(setFirstButtonShort));
                    }
                    else
                    {
                        // This mirrors the branch above with coupleNr as the leading key. Here the
                        // partner's layout call also receives this input's OLED button object.
                        mIInterface.SetFncSet(mInputNr, true, setSecondButtonShort, DoipTableManager.Instance.DoipTable);
                        mIInterface.SetFncSet(coupleNr, true, setFirstButtonShort, DoipTableManager.Instance.DoipTable);

                        if (tempLCD)
                        {
                            setFirstButtonLong = mIInterface.GetFncSet(coupleNr, false);
                            setSecondButtonLong = mIInterface.GetFncSet(mInputNr, false);
                        }
                        else
                        {
                            mIInterface.SetFncSet(mInputNr, false, setSecondButtonLong, DoipTableManager.Instance.DoipTable);
                            mIInterface.SetFncSet(coupleNr, false, setFirstButtonLong, DoipTableManager.Instance.DoipTable);
                        }

                        ((AURUS_OLED_Interface)mIInterface).mOledTable.getButton((int)mInputNr).SetCoupledLayout(setSecondButtonShort, setSecondButtonLong,
                            GetDeviceName(setFirstButtonShort), GetOledIcon(setFirstButtonShort), (IOledDevice)GetDevice(setFirstButtonShort));
                        ((AURUS_OLED_Interface)mIInterface).mOledTable.getButton(coupleNr).SetCoupledLayout(setFirstButtonShort, setFirstButtonLong,
                            GetDeviceName(setFirstButtonShort), GetOledIcon(setFirstButtonShort), ((AURUS_OLED_Interface)mIInterface).mOledTable.getButton((int)mInputNr),
                            (IOledDevice)GetDevice(setFirstButtonShort));
                    }
                }
            }
            else
            {
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 0;
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8].mCoupled = 0;
            }

            // Both coupling and uncoupling end with this refresh, even when no function was
            // derived. It shows the new options, functions and switch data.
            SetButtonOptions();
            FillFunctionData();
            FillSwitchData(mInputNr);
        }

        /// <summary>
        /// The text boxes commit on Leave rather than on each keystroke. Each writes its text to
        /// the button only when one exists for the input.
        /// </summary>
        private void txbInfo_Leave(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.Comment = inputDescription.txbDescription.Text;
        }

        private void txbEngraveBottom_Leave(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.EngravingBottom = inputDescription.txbEngraveBottom.Text;
        }

        private void txbEngraveTop_Leave(object sender, EventArgs e)
        {
            var tmpButton = mIInterface.GetButtonForKey((int)mInputNr);
            if (tmpButton != null)
                tmpButton.EngravingTop = inputDescription.txbEngraveTop.Text;
        }

        #endregion

        #region Methods

        #region private
        /// <summary>
        /// Sets which group boxes are visible.
        /// </summary>
        private void SetButtonGroupBoxVisibility(bool kort, bool lang, bool info, bool engraving)
        {
            // kort and lang set the short and long visibility of the function selector. When info
            // is false, the whole description control is hidden and engraving is ignored. When
            // info is true, only the engraving controls change, and the description control's own
            // visibility is left alone.
            dualFncSelectorButton.ShowShort = kort;
            dualFncSelectorButton.ShowLong = lang;
            if (info)
            {
                inputDescription.txbEngraveTop.Visible = engraving;
                inputDescription.txbEngraveBottom.Visible = engraving;
                inputDescription.lblEngravingTop.Visible = engraving;
                inputDescription.lblEngravingBottom.Visible = engraving;
            }
            else
            {
                inputDescription.Visible = false;
            }
        }

        /// <summary>
        /// Returns an audiozone that can be created without causing conflicts.
        /// Based on settings of AudZoneStart and AudZoneCount in the Interface object.
        /// Returns -1 if no reserved slot is available.
        /// </summary>
        /// <param name="inputInterface">Interface for which the audiozone is determined</param>
        /// <returns>Load of the audio zone or -1 if no reserved slot is available</returns>
        private Int16 GetNextReservedAudioZoneLoad(InputInterface inputInterface)
        {
            // A start below 1 throws an exception rather than returning -1. txbAudio_Leave calls
            // this only when AudZoneStart is above 0.
            if (inputInterface.AudZoneStart < 1)
				throw new Exception("No range reserved");
				
			// The candidate number is the range start plus the zones already on the interface; for
			// example start 100 with 3 zones gives 103. The result is -1 if the number exceeds
			// 4095 or its key for this central unit is already in the shared table.
			int newNr = inputInterface.mAudZones.Count + inputInterface.AudZoneStart;
			if (newNr > 4095)
				return -1;

			int key = TTAudioZone.GenerateLookUpKey((byte)inputInterface.Address.CentralUnit, newNr);
			if (DoipTableManager.Instance.DoipTable.audiozones.ContainsKey(key))
				return -1;

			return (Int16)newNr;
        }

        /// <summary>
        /// Creates or updates an audio zone corresponding to this button.
        /// </summary>
        private void txbAudio_Leave(object sender, EventArgs e)
        {
            //Voert deze pas uit als het vakje werd verlaten
            int nr = -1;
            // A key of 0 means no zone is linked to this input yet. The loop looks for the zone
            // key whose mapped value equals mInputNr.
            int key = 0;
            for (int i = 0; i < mIInterface.mAudZones.Count; i++)
                if (mIInterface.mAudZones.Values[i] == mInputNr)
                {
                    key = mIInterface.mAudZones.Keys[i];
                    break;
                }

            // There are three outcomes. Text with no zone creates a zone, and text with an
            // existing zone renames it. Empty text with a zone removes it from both the interface
            // map and the form's collection. Empty text with no zone does nothing.
            if (!txbAudio.Text.Equals(""))
            {//er werd geschreven
                if (key == 0)
                {//aangemaakt moet worden
                    // If the shared table reports no free audio slot for this central unit, the
                    // text is cleared and no zone is created.
                    if (!DoipTableManager.Instance.DoipTable.AudioFree(mCentrale, audiozones))
                    {
                        txbAudio.Text = "";
                        return;
                    }
                    bool freenr = true;
                    // With a reserved range, the reserved number is tried first. If that gives -1,
                    // the table's next free address for function 31 is used. It asks for
                    // mAudZoneCount addresses when no range is reserved and for 1 otherwise,
                    // taking the first.
                    if (mIInterface.AudZoneStart > 0)
                    {
                        nr = GetNextReservedAudioZoneLoad(mIInterface);
                        freenr = false;
                    }
                    if (nr == -1)
                    {
                        if (freenr)
                            nr = DoipTableManager.Instance.DoipTable.GetNextFunctionAdresses(31, (byte)mIInterface.Address.CentralUnit, mIInterface.mAudZoneCount, true)[0];
                        else
                            nr = DoipTableManager.Instance.DoipTable.GetNextFunctionAdresses(31, (byte)mIInterface.Address.CentralUnit, 1, true)[0];
                    }
                    mAudioZone = new TTAudioZone(txbAudio.Text, mIInterface.Address.CentralUnit, (short)nr);
                    // The zone's hash code is the key in both mAudZones, where it maps to the
                    // input, and audiozones, where it maps to the zone. Renaming and removal rely
                    // on both maps sharing that key.
                    key = mAudioZone.GetHashCode();
                    mIInterface.mAudZones.Add(key, mInputNr);
                    audiozones.Add(key, mAudioZone);
                    // mKind and mParam are set by interface kind. Most listed kinds use the
                    // one-based input number as mParam, so input 2 gives 3. TDS14011, TDS14016 and
                    // any kind not listed keep the values the zone was created with.
                    switch (mIInterface.Kind)
                    {
                        case Interfaces.TDS12063:
                            audiozones[key].mKind = 1;
                            // For TDS12063, the top three bits (mask 0xE0) come from another
                            // zone's mParam, and the one-based input number is added. For example,
                            // a found value of 0x40 and input 2 give 0x43. If the loop finds
                            // nothing, mParam is just the input number plus one.
                            int adrGevonden = 0;
                            for (var i = 0; i < mIInterface.mAudZones.Count; i++)
                            {
                                if (i != mInputNr)
                                {//Stuk ok
                                    adrGevonden = audiozones[mIInterface.mAudZones.Keys[i]].mParam;
                                    break;
                                }
                            }
                            //Aangezien er 3 bits de input moeten weergeven en slechts 2 bits gegeven zijn van het zwakstroom doipadres moet er hier een stuk code worden toegevoegd
                            audiozones[key].mParam = (adrGevonden & 0xE0) + mInputNr + 1;
                            break;
                        case Interfaces.TDS12160:
                            audiozones[key].mKind = 2;
                            audiozones[key].mParam = (Byte)(mInputNr + 1);
                            break;
                        case Interfaces.TDS12035:
                        case Interfaces.TDS12036:
                            audiozones[key].mKind = 3;
                            audiozones[key].mParam = (Byte)(mInputNr + 1);
                            break;
                        case Interfaces.TDS12028:
                            audiozones[key].mKind = 4;
                            audiozones[key].mParam = (Byte)(mInputNr + 1);
                            break;
                        case Interfaces.TDS400399:
                            audiozones[key].mKind = 5;
                            audiozones[key].mParam = (Byte)(mInputNr + 1);
                            break;
                        case Interfaces.TDS14013:
                        case Interfaces.TDS14015:
                            audiozones[key].mKind = 6;
                            audiozones[key].mParam = (Byte)(mInputNr + 1);
                            break;
                        case Interfaces.TDS14011:
                            break;
                        case Interfaces.TDS14016:
                            break;
                    }
                    // The audio display is refreshed only after a new zone is created, not after a
                    // rename or a removal.
                    ToonDataAudio();
                }
                else
                {
                    ((TTDevice)audiozones[key]).Name = txbAudio.Text;
                }
            }
            else
            {
                if (key != 0)
                {
                    mIInterface.mAudZones.Remove(key);
                    audiozones.Remove(key);
                }
            }
        }

        /// <summary>
        /// Closes the current form and opens avsculpt with this interface.
        /// </summary>
        private void btnGoToIRSoft_Click(object sender, EventArgs e)
        {
            //The form should be closed for this hack to work, so OK if there were no errors, abort otherwise.
            btnOK_Click(sender, e);
            // The normal OK handler runs first. If it does not leave DialogResult as OK, the form
            // stays open and no navigation happens.
            if (DialogResult != DialogResult.OK)
                return;

            // The form list is closed before the main form is given this interface.
            FrmList.Close();
            FrmList.FrmMain.GotoAlbeNor(mIInterface);
        }

        /// <summary>
        /// Returns the lowest key from 1 to 50 that audiozones does not contain, or -1 when all 50
        /// are taken.
        /// </summary>
        private int GetNextAudioZone()
        {
            for (var i = 1; i <= 50; i++)
                if (audiozones.ContainsKey(i) == false)
                    return i;
            return -1;
        }
        #endregion

        #endregion
    }
}
