/*
 * Builds the clickable input buttons that sit over the interface picture, tracks which input is
 * being edited, and moves function-set data between that input and the function selectors. Layout
 * methods create buttons through MakeButton, which stores each button's zero-based index in its
 * Tag. A click passes that index to SetActiveInput, which moves the highlight and then calls
 * btnClicked. btnClicked first commits the previous input's function sets, then updates
 * mInputNr/mInputType and reloads the panels. The selector change events write edits back into
 * mIInterface at mInputNr, so that field must already point at the input being shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.oledtable.oledtable;
using be.cyladex.belvevik.Classes;
using be.cyladex.belvevik.forms.gui;

namespace be.cyladex.belvevik.forms {
    public partial class FormInputDef : Form {
        #region Controls
        #region Aurus Buttons
        /// <summary>
        /// Lays out eight switch buttons and one temperature sensor button for this panel type.
        /// Coordinates are on a 320x320 design grid, and GetWidth/GetHeigth scale them to the
        /// picture's real size.
        /// </summary>
        void SetButtonsForAURUS_4_S()
        {
            MakeSwitchButtons(8);
            MakeSensorButtons(1);

            SetSwitchButtonSize(32, 32);

            btnVertical.Visible = true;
            btnHorizontal.Visible = true;

            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));

            mSensorButtons[0].Text = "";
            mSensorButtons[0].Image = (System.Drawing.Image)this.RsmPic.GetObject("TDS12021_temperature");

            // Buttons 4 to 7 form one column at design x 267 with a 34-unit pitch (y 93, 127, 161,
            // 195 below the picture top). The picture's Left/Top are added before scaling, so the
            // offset is scaled too.
            mSwitchButtons[7].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 160 + 32 + 2 + 1));
            mSwitchButtons[6].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 160 + 1));
            mSwitchButtons[5].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 160 - 32 - 1));
            mSwitchButtons[4].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 160 - 64 - 2 - 1));

            // Buttons 0 to 3 form a 2x2 grid at fixed design points (x 115/186, y 148/218), with
            // no picture offset added.
            mSwitchButtons[3].Location = new System.Drawing.Point(GetWidth(186), GetHeigth(218));
            mSwitchButtons[2].Location = new System.Drawing.Point(GetWidth(115), GetHeigth(218));
            mSwitchButtons[1].Location = new System.Drawing.Point(GetWidth(186), GetHeigth(148));
            mSwitchButtons[0].Location = new System.Drawing.Point(GetWidth(115), GetHeigth(148));

            // Left+160-83-32-24 works out to Left+21, and Top+160+83-32 to Top+211, which puts the
            // sensor button near the lower left of the picture.
            mSensorButtons[0].Location = new System.Drawing.Point(GetWidth((int)(picInterface.Left + 160 - 83 - 32 - 24)), GetHeigth(picInterface.Top + 160 + 83 - 32));
        }

        /// <summary>
        /// Same eight switches and one sensor as the variant above, but buttons 1 to 7 form a
        /// single column and button 0 is a large centre button.
        /// </summary>
        void SetButtonsForAURUS_1()
        {
            MakeSwitchButtons(8);
            MakeSensorButtons(1);

            SetSwitchButtonSize(32, 32);

            btnVertical.Visible = true;
            btnHorizontal.Visible = true;

            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));
            mSensorButtons[0].Text = "";
            mSensorButtons[0].Image = (System.Drawing.Image)this.RsmPic.GetObject("TDS12021_temperature");

            // Column pitch is 34 units around y 176: button 7 is at Top+245 and button 1 at
            // Top+41, stepping down by 34 each time.
            mSwitchButtons[7].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 64 + 4 + 1));
            mSwitchButtons[6].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 32 + 2 + 1));
            mSwitchButtons[5].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 1));
            mSwitchButtons[4].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 176 - 32 - 1));
            mSwitchButtons[3].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 176 - 64 - 2 - 1));
            mSwitchButtons[2].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 176 - 96 - 4 - 1));
            mSwitchButtons[1].Location = new System.Drawing.Point(GetWidth((picInterface.Left + 267)), GetHeigth(picInterface.Top + 176 - 128 - 6 - 1));

            // Top-left at 160-32 with a 64x64 size centres button 0 on design point (160,160).
            // This size overrides the 32x32 set for all switches above.
            mSwitchButtons[0].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 160 - 32), GetHeigth(picInterface.Top + 160 - 32));
            mSwitchButtons[0].Size = new System.Drawing.Size(GetWidth(64), GetHeigth(64));


            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));

            mSensorButtons[0].Location = new System.Drawing.Point(GetWidth((int)(picInterface.Left + 160 - 83 - 32 - 24)), GetHeigth(picInterface.Top + 160 + 83 - 32));
        }

        /// <summary>
        /// Sets the captions of list[start]..list[end] inclusive to nr+index, so start 0, end 3, nr
        /// 1 gives "1" to "4". An end index past the list throws, because nothing catches it here.
        /// </summary>
        void SetButtonNumber(List<Button> list, int start, int end, int nr)
        {
            for (int count = start; count <= end; count++)
                list[count].Text = (nr + count).ToString();
        }

        /// <summary>
        /// Each button gets a new Font in its current family at the given size, so any bold or
        /// italic style is dropped.
        /// </summary>
        void SetButtonFontSize(List<Button> list, float fontSize)
        {
            foreach (Button btn in list)
            {
                btn.Font = new System.Drawing.Font(btn.Font.FontFamily, fontSize);
            }
        }

        /// <summary>
        /// Assigns the same image to an inclusive index range.
        /// </summary>
        void SetButtonImage(List<Button> list, int start, int end, System.Drawing.Image img)
        {
            for (int count = start; count <= end; count++)
            {
                // Failures are swallowed per index, so an out-of-range end only skips the missing
                // buttons.
                try
                {
                    list[count].Image = img;
                }
                catch (Exception) { }
            }
        }

        void SetSwitchButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mSwitchButtons);
        }

        void SetSenorButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mSensorButtons);
        }

        void SetAudioButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mAudioButtons);
        }

        /// <summary>
        /// Scales the design size once and then gives that pixel size to every button in the list.
        /// </summary>
        void SetButtonSize(int w, int h, List<Button> list)
        {
            // Parameters are reused to hold the scaled pixel values.
            w = GetWidth(w);
            h = GetHeigth(h);

            foreach (Button btn in list)
            {
                btn.Size = new System.Drawing.Size(w, h);
            }
        }

        /// <summary>
        /// Maps a design-grid height (0..320) to pixels of the picture's current height.
        /// </summary>
        int GetHeigth(int h)
        {
            // The product is divided as integers before the cast, so fractions are dropped: height
            // 400 with h 33 gives 13200/320 = 41.
            return (int)Math.Round((double)(picInterface.Height * h / 320));
        }

        int GetWidth(int w)
        {
            return (int)Math.Round((double)(picInterface.Width * w / 320));
        }

        void MakeSensorButtons(int count)
        {
            MakeButton(count, mSensorButtons, new EventHandler(BtnSensor_Click));
        }

        void MakeAudioButtons(int count)
        {
            MakeButton(count, mAudioButtons, new EventHandler(BtnAudio_Click));
        }

        void MakeSwitchButtons(int count)
        {

            MakeButton(count, mSwitchButtons, new EventHandler(BtnSwitch_Click));
        }

        /// <summary>
        /// Appends count new buttons to the list and to the group box. The list is not cleared
        /// first, so ClearButtons must run before a layout is rebuilt or the indexes will no longer
        /// start at 0.
        /// </summary>
        void MakeButton(int count, List<Button> list, EventHandler fnc)
        {
            for (int count2 = 0; count2 < count; count2++)
            {
                var button = new System.Windows.Forms.Button();
                button.FlatStyle = FlatStyle.Flat;
                button.BackColor = System.Drawing.Color.White;
                button.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
                button.ForeColor = System.Drawing.SystemColors.ControlText;
                // The caption is 1-based while Tag is 0-based: the third button shows "3" and
                // carries Tag 2.
                button.Text = (count2 + 1).ToString();
                button.Click += fnc;
                button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                // The click handlers unbox this Tag as an int, and it becomes the input index
                // passed to SetActiveInput.
                button.Tag = count2;
                list.Add(button);
                // Each new button is brought to the front, so it is drawn above controls added
                // earlier to the group box.
                grbTypeInterface.Controls.Add(button);
                button.BringToFront();
            }
        }

        /// <summary>
        /// Creates the single motion-sense control, replacing any earlier one.
        /// </summary>
        private void MakeAurusSenseBtn(int x, int y, int width, int height)
        {
            // The old control is disposed before the field is overwritten, so repeated layouts do
            // not leave stale controls behind.
            if (aurusSenseSensorBtn != null)
                aurusSenseSensorBtn.Dispose();
            aurusSenseSensorBtn = new AurusSenseSensorBtn();
            aurusSenseSensorBtn.Width = width;
            aurusSenseSensorBtn.Height = height;
            aurusSenseSensorBtn.Location = new System.Drawing.Point(x, y);
            aurusSenseSensorBtn.BackColor = System.Drawing.Color.Transparent;
            aurusSenseSensorBtn.ID = "Aurus Sense btn";
            // Tag 8 is the index SetActiveInput and SetButtonSelectedState treat as this control
            // for AURUS_SENSE interfaces, where it lies past the end of the switch list.
            aurusSenseSensorBtn.Tag = 8;
            aurusSenseSensorBtn.MouseClick += new MouseEventHandler(BtnMotionSense_Click);
            grbTypeInterface.Controls.Add(aurusSenseSensorBtn);
            aurusSenseSensorBtn.BringToFront();
        }

        /// <summary>
        /// Detaches every switch, audio and sensor button from the group box and empties the three
        /// lists. The buttons are only removed, not disposed, and aurusSenseSensorBtn is left
        /// alone.
        /// </summary>
        void ClearButtons()
        {
            for (int count = 0; count < mSwitchButtons.Count; count++)
                grbTypeInterface.Controls.Remove(mSwitchButtons[count]);
            for (int count = 0; count < mAudioButtons.Count; count++)
                grbTypeInterface.Controls.Remove(mAudioButtons[count]);
            for (int count = 0; count < mSensorButtons.Count; count++)
                grbTypeInterface.Controls.Remove(mSensorButtons[count]);


            //cleanup
            mSensorButtons.Clear();
            mAudioButtons.Clear();
            mSwitchButtons.Clear();
        }
        #endregion
        #endregion
        /// <summary>
        /// For a MASTERFST interface the panels and group boxes are reset before the input changes.
        /// For all other interfaces only SetActiveInput runs.
        /// </summary>
        private void BtnSwitch_Click(object sender, EventArgs e)
        {
            // master FST
            if (((CmbObject)cmbInterfaces.SelectedItem).Index == (byte)Interfaces.MASTERFST)
            {
                this.SetInputPropertiesPanelsVisibility();
                this.SetButtonGroupBoxVisibility(false, true, true, false);
            }
            SetActiveInput((int)((Button)sender).Tag, DefForm.DEFFORM_SWITCH);
        }

        void BtnSensor_Click(object sender, EventArgs e)
        {
            SetActiveInput((int)((Button)sender).Tag, DefForm.DEFFORM_SENSOR);
        }
        void BtnAudio_Click(object sender, EventArgs e)
        {
            // master FST
            if (((CmbObject)cmbInterfaces.SelectedItem).Index == (byte)(Interfaces.MASTERFST))
            {
                SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, false);
                SetButtonGroupBoxVisibility(false, false, false, false);
            }
            SetActiveInput((int)((Button)sender).Tag, DefForm.DEFFORM_AUDIO);
        }
        void BtnMotionSense_Click(object sender, EventArgs e)
        {
            // The motion-sense control is handled as a switch input, using its Tag 8.
            SetActiveInput((int)((AurusSenseSensorBtn)sender).Tag, DefForm.DEFFORM_SWITCH);
        }

        /// <summary>
        /// Single entry point for changing the active input. It moves the highlight from the old
        /// input to the new one and then lets btnClicked reload the panels. mInputNr/mInputType
        /// still hold the old input until btnClicked runs, except on the external-HVAC path.
        /// </summary>
        public void SetActiveInput(int index, DefForm inputType)
        {
            #region Enkel enkele aanroep toelaten bij zelfde btn zelfde functietype
            // Re-clicking the same button of the same type does nothing. This check uses the type
            // passed in, before any pulse-counter override.
            if ((mInputNr == index) && (mInputType == inputType)) return;
            #endregion
            #region If hvac interface
            // External HVAC interfaces have no button highlight and no panel reload. The index is
            // only recorded and the matching entry in lsbExternalSensors is selected; if no entry
            // matches, the selection is left as it was.
            if (mIInterface.IsExternalHvacInterface())
            {
                mInputNr = index;
                mInputType = inputType;

                for (int i = 0; i < lsbExternalSensors.Items.Count; i++)
                {
                    if (((CmbObject)lsbExternalSensors.Items[i]).Index == mInputNr)
                    {
                        lsbExternalSensors.SelectedIndex = i;
                        return;
                    }
                }
                return;
            }
            #endregion

            #region If used as pulse counter, force as sensor
            // A digital input that counts pulses is always edited as a sensor. Clicking switch 3
            // while sensor 3 is active still redraws the highlight, but btnClicked then sees the
            // same index and type and returns without reloading.
            if (mIInterface.DigitalInputUsedAsPulseCounter(index))
            {
                inputType = DefForm.DEFFORM_SENSOR;
            }
            #endregion
            #region Selectie terug verwijderen
            // Un-highlights the previous input in the list that matches its old type; every type
            // other than sensor or audio maps to the switch list.
            switch (mInputType)
            {
                case DefForm.DEFFORM_SENSOR:
                    SetButtonSelectedState(mSensorButtons, mInputNr, false);
                    break;
                case DefForm.DEFFORM_AUDIO:
                    SetButtonSelectedState(mAudioButtons, mInputNr, false);
                    break;
                default:
                    SetButtonSelectedState(mSwitchButtons, mInputNr, false);
                    break;
            }
            #endregion
            #region Vastleggen en Selectie aanduiden
            // Highlights the new input in the list that matches its type; the switch branch also
            // selects the right OLED page when needed.
            switch (inputType)
            {
                case DefForm.DEFFORM_SENSOR:
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    SetButtonSelectedState(mSensorButtons, index, true);
                    break;
                case DefForm.DEFFORM_AUDIO:
                    SetButtonSelectedState(mAudioButtons, index, true);
                    break;
                default:
                    // master FST - onzichtbaar maken
                    SetInputPropertiesPanelsVisibility();
                    if ((mSwitchButtons.Count > index))
                    {
                        if (mIInterface is AURUS_OLED_Interface)
                        {
                            // OLED interfaces show eight buttons per tab, so input 13 lies on tab
                            // 13/8 = 1.
                            int tabIndex = index / (int)8;
                            if (tbcAurusOLED.SelectedIndex != tabIndex)
                            {
                                // InitForm stays raised while the tab changes and the handler is
                                // called directly. Any CheckFunctionSets call during that time
                                // returns early instead of committing data.
                                InitForm = true;
                                tbcAurusOLED.SelectedIndex = tabIndex;
                                tbcAurusOLED_SelectedIndexChanged(null, null);
                                InitForm = false;
                            }
                        }
                        SetButtonSelectedState(mSwitchButtons, index, true);
                    }
                    else
                        if (mIInterface.Kind == Interfaces.AURUS_SENSE && index == 8)
                    {
                        // Index 8 on AURUS_SENSE is past the switch list, so
                        // SetButtonSelectedState falls through to the motion-sense control.
                        SetButtonSelectedState(mSwitchButtons, index, true);
                    }
                    break;
            }

            #endregion

            // Called while mInputNr/mInputType still describe the previous input, so btnClicked
            // can commit that input's edits before switching.
            btnClicked(index, inputType);
        }

        /// <summary>
        /// Toggles the visual selection: yellow, border 2 and bold when selected; white, border 1
        /// and regular when not.
        /// </summary>
        void SetButtonSelectedState(List<Button> list, int index, bool selected)
        {
            try
            {
                // An index past the list end is only meaningful for AURUS_SENSE. Any exception in
                // the try, such as a negative index or a missing motion-sense control, is
                // swallowed.
                if ((list.Count > index))
                {
                    if (selected)
                    {
                        list[index].BackColor = System.Drawing.Color.Yellow;
                        list[index].FlatAppearance.BorderSize = 2;
                        list[index].Font = new System.Drawing.Font(list[index].Font, System.Drawing.FontStyle.Bold);
                    }
                    else
                    {
                        list[index].BackColor = System.Drawing.Color.White;
                        list[index].FlatAppearance.BorderSize = 1;
                        list[index].Font = new System.Drawing.Font(list[index].Font, System.Drawing.FontStyle.Regular);
                    }
                }
                else
                {
                    // The control is refreshed only when its state really changes.
                    if (mIInterface.Kind == Interfaces.AURUS_SENSE)
                    {
                        if (aurusSenseSensorBtn.IsSelected != selected)
                        {
                            aurusSenseSensorBtn.IsSelected = selected;
                            aurusSenseSensorBtn.Refresh();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Commits the old input, switches the index and type, then fills the panels for the new
        /// input. mButtonChanged is true for the whole reload.
        /// </summary>
        void btnClicked(int index, DefForm inputType)

        {
            #region Enkel enkele aaroep toelaten bij zelfde btn zelfde functietype
            // Repeats the guard from SetActiveInput. It matters when the pulse-counter override
            // turned a new click into the same index and type.
            if ((mInputNr == index) && (mInputType == inputType)) return;
            #endregion

            mButtonChanged = true;

            #region Voor we de knop Switchen de laatste veranderingen doorvoeren

            // Pending function sets are checked when either the new input or the previous one is a
            // switch type. This runs before mInputNr changes, so the check applies to the input
            // being left.
            switch (inputType)
            {
                case DefForm.DEFFORM_SWITCH:
                case DefForm.DEFFORM_AURUS_SWITCH_8:
                case DefForm.DEFFORM_AURUS_SWITCH_8_ALT:
                    this.CheckFunctionSets();
                    break;
                default:
                    if ((mInputType == DefForm.DEFFORM_SWITCH) || (mInputType == DefForm.DEFFORM_AURUS_SWITCH_8) || (mInputType == DefForm.DEFFORM_AURUS_SWITCH_8_ALT))
                        this.CheckFunctionSets();
                    break;
            }
            #endregion
            #region Indexen en FrmElements Omzetten
            // Everything below reads mInputNr, so it must be updated before the fill methods run.
            mInputNr = index;
            mInputType = inputType;
            #endregion
            #region Eerst deactiveren van de controls voorzover het een switchknop is

            int k = ((CmbObject)cmbInterfaces.SelectedItem).Index;


            switch (inputType)
            {
                case DefForm.DEFFORM_SWITCH:
                case DefForm.DEFFORM_AURUS_SWITCH_8:
                case DefForm.DEFFORM_AURUS_SWITCH_8_ALT:
                    // Order matters: SetButtonOptions reads the OLED coupling for the selected
                    // tab, then the selectors and description are filled from the button at
                    // mInputNr.
                    SetButtonOptions();
                    FillFunctionData();
                    FillSwitchData(mInputNr);
                    break;
                case DefForm.DEFFORM_AUDIO:
                    ToonDataAudio();
                    break;
            }
            // Sensor inputs rebuild their visuals before the data is shown and the panel options
            // are applied.
            if (inputType == DefForm.DEFFORM_SENSOR)
            {
                InitializeSensorVisuals();
                ToonDataSensor();
                setPanelOptions();
            }
            #endregion
            #region tab pages activeren
            FillTabsFunctions();
            #endregion
            mButtonChanged = false;
        }
        #region FncSetSwitch_ChangedEvent

        /// <summary>
        /// Loads the current input's function sets into both selectors, choosing the Galaxy layout
        /// when needed.
        /// </summary>
        private void FillFunctionData()
        {
            TTButton btn = mIInterface.GetButtonForKey(mInputNr);

            if (mIInterface.Kind == Interfaces.GALAXY)
            {
                FillFunctionDataForGalaxy(btn);
            }
            else
            {
                FillFunctionData(btn);
            }
            // The flags are raised only after filling. CheckFunctionSets lowers them again before
            // it commits.
            dualFncSelectorButton.DataChangedByUser = true;
            dualFncSelectorExtra.DataChangedByUser = true;
        }

        /// <summary>
        /// Non-Galaxy fill: the main selector gets the short/long pair and the extra selector gets
        /// the extra pair. The Galaxy zone controls are hidden.
        /// </summary>
        private void FillFunctionData(TTButton btn)
        {
            lblGalaxyZoneName.Visible = false;
            lblGalaxyZoneNr.Visible = false;
            cmbGalaxyZoneNr.Visible = false;
            txbGalaxyZoneName.Visible = false;

            // An input with no button object gets empty sets, so the selectors do not keep showing
            // the previous input's data.
            if (btn == null)
            {
                FillFunctionDataToSelector(dualFncSelectorButton, new TTFncSet(), new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, new TTFncSet(), new TTFncSet());
            }
            else
            {
                FillFunctionDataToSelector(dualFncSelectorButton, btn.kort, btn.lang);
                FillFunctionDataToSelector(dualFncSelectorExtra, btn.ExtraShort, btn.ExtraLong);
            }
        }

        /// <summary>
        /// Galaxy fill: the main selector shows only the short function, and the long function
        /// becomes a zone choice in cmbGalaxyZoneNr.
        /// </summary>
        private void FillFunctionDataForGalaxy(TTButton btn)
        {
            lblGalaxyZoneNr.Visible = true;
            cmbGalaxyZoneNr.Visible = true;
            if (btn != null)
            {
                FillFunctionDataToSelector(dualFncSelectorButton, btn.kort, new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, btn.ExtraShort, btn.ExtraLong);

                // Long function 0 means no zone: the first zone is selected if the combo has any
                // items, the short selector is disabled, and the zone name is hidden.
                if (btn.getLFnc() == 0)
                {
                    if (cmbGalaxyZoneNr.Items.Count > 0)
                    {
                        cmbGalaxyZoneNr.SelectedIndex = 0;
                    }
                    dualFncSelectorButton.EnableShortFncSelector = false;
                    lblGalaxyZoneName.Visible = false;
                    txbGalaxyZoneName.Visible = false;
                }
                else
                {
                    // The zone key is the load number, plus 256 for GalaxyZone2: load 5 becomes
                    // 261. If no combo item has that Index, the previous selection stays.
                    int zoneNr = btn.getLFncSet().Load;
                    if (btn.getLFnc() == (byte)Functions.GalaxyZone2)
                    { // Whole zone
                        zoneNr += 256;
                    }

                    // Linear search over the combo items by their CmbObject Index.
                    for (int i = 0; i < cmbGalaxyZoneNr.Items.Count; i++)
                    {
                        if (((CmbObject)cmbGalaxyZoneNr.Items[i]).Index == zoneNr)
                        {
                            cmbGalaxyZoneNr.SelectedIndex = i;
                            break;
                        }
                    }

                    dualFncSelectorButton.EnableShortFncSelector = true;
                    lblGalaxyZoneName.Visible = true;
                    txbGalaxyZoneName.Visible = true;
                }
            }
            else
            {
                FillFunctionDataToSelector(dualFncSelectorButton, new TTFncSet(), new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, new TTFncSet(), new TTFncSet());
            }
        }

        /// <summary>
        /// Points a selector at the shared DOIP table and the current input, then gives it the
        /// short and long sets.
        /// </summary>
        private void FillFunctionDataToSelector(nbtfile.userControls.DualFncSelector dualFncSelector, TTFncSet shortFncSet, TTFncSet longFncSet)
        {
            dualFncSelector.Table = DoipTableManager.Instance.DoipTable;
            // Each input takes two slots here, so input 3 has parent index 6.
            dualFncSelector.ParentIndex = mInputNr * 2;
            dualFncSelector.ParentOption = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            dualFncSelector.ParentFnc = Functions.NOFUNCTION;
            dualFncSelector.ParentBusAddress = mIInterface.Address;

            // A null set leaves the set the selector already holds unchanged.
            if (shortFncSet != null)
            {
                dualFncSelector.ShortTTFncSet = shortFncSet;
            }
            if (longFncSet != null)
            {
                dualFncSelector.LongTTFncSet = longFncSet;
            }
        }

        // Vul de data van een switch in.... en bewaar op die plaats in het object
        private void FillSwitchData(int sw)
        {
            // With no button for this key, every description field keeps the previous input's
            // values.
            TTButton btn = mIInterface.GetButtonForKey(sw);

            if (btn != null)
            {
                inputDescription.txbEngraveBottom.Text = btn.EngravingBottom;
                inputDescription.txbEngraveTop.Text = btn.EngravingTop;
                inputDescription.txbDescription.Text = btn.Comment;
                inputDescription.chbButtonEnable.Checked = btn.EnableButton;
                inputDescription.chbRemoteControl.Checked = btn.EnableRemote;
                inputDescription.chbEdgeTriggered.Checked = btn.IsBistable;
                inputDescription.chbInvertInput.Checked = btn.Invert;
                // The pulse box is always cleared here, whatever the button holds.
                inputDescription.chbPulse.Checked = false;

                dualFncSelectorButton.SetLayout(mIInterface, btn.IsBistable);
                dualFncSelectorExtra.SetLayout(mIInterface, btn.IsBistable);
                ShowHidExtraFunctionsTab(btn.IsBistable);
                // A short function that requires edge triggering locks the edge-triggered box.
                if (btn.getSFncSet().IsEdgeTriggeredRequired())
                {
                    inputDescription.chbEdgeTriggered.Enabled = false;
                }
                else
                {
                    inputDescription.chbEdgeTriggered.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows or hides the extra-functions tab from the current input's bistable flag. It does
        /// nothing when the input has no button object.
        /// </summary>
        private void ShowHidExtraFunctionsTab()
        {
            TTButton btn = mIInterface.GetButtonForKey(mInputNr);

            if (btn != null)
            {
                ShowHidExtraFunctionsTab(btn.IsBistable);
            }
        }

        /// <summary>
        /// The extra-functions tab exists only for bistable inputs.
        /// </summary>
        private void ShowHidExtraFunctionsTab(bool show)
        {
            if (show)
            {
                // The Contains check prevents the same page being added twice.
                if (!TBC_functions.TabPages.Contains(tab_ExtraFunctions))
                {
                    TBC_functions.TabPages.Add(tab_ExtraFunctions);
                }
            }
            else
            {
                TBC_functions.TabPages.Remove(tab_ExtraFunctions);
            }
        }

        /// <summary>
        /// Sets the function tab caption and which description checkboxes are visible for the
        /// current button. For Aurus panels it also sets the coupling boxes.
        /// </summary>
        void SetButtonOptions()
        {
            int interfaceKind = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            // Looks the button up by index, unlike the fill methods, which look it up by key. With
            // no button, nothing changes.
            TTButton btn = mIInterface.GetButtonAtIndex(mInputNr);

            if (btn == null) { return; }

            // Caption order: touch-panel button first, then digital input, otherwise the generic
            // "Function".
            if (btn.IsTouchPanelButton)
            {
                tab_buttonFncs.Text = "Button functions";
            }
            else if (btn.IsDigitalInput)
            {
                tab_buttonFncs.Text = "Input functions";
            }
            else
            {
                tab_buttonFncs.Text = "Function";
            }

            // Each checkbox is shown only when the button supports that feature.
            inputDescription.chbButtonEnable.Visible = btn.HasButtonEnbable;
            inputDescription.chbRemoteControl.Visible = btn.HasRemoteEnable;
            inputDescription.chbEdgeTriggered.Visible = btn.HasEdgeTriggered;
            inputDescription.chbInvertInput.Visible = btn.HasInputInverted;
            inputDescription.chbPulse.Visible = btn.HasPulseCounter;
            inputDescription.CoupeVisible = btn.HasCoupleButton;

            #region Aurus
            if ((interfaceKind == (byte)Interfaces.AURUS) | (interfaceKind == (byte)Interfaces.AURUS_PLUS))
            {
                // The coupling code is read from the currently selected OLED tab at slot mInputNr
                // % 8. SetActiveInput has already moved the tab to mInputNr / 8.
                int coupling = ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled;
                switch (coupling)
                {
                    case 0: // No couple
                        inputDescription.chbCoupleHorizontal.Checked = false;
                        inputDescription.chbCoupleVertical.Checked = false;
                        // Only the box for the panel's orientation is re-enabled, and only if
                        // ButtonCanCouple allows it. The other box keeps its enabled state. Codes
                        // outside 0..3 change nothing.
                        if (mIInterface.Orientation == (byte)eOrientation.Horizontal)
                        {
                            inputDescription.chbCoupleHorizontal.Enabled = this.ButtonCanCouple();
                        }
                        else
                        {
                            inputDescription.chbCoupleVertical.Enabled = this.ButtonCanCouple();
                        }
                        break;
                    // Codes 1 and 2 mean this button started the coupling. Its own direction stays
                    // editable and the other direction is cleared and locked.
                    case 1: // Horizontal
                        inputDescription.chbCoupleHorizontal.Checked = true;
                        inputDescription.chbCoupleHorizontal.Enabled = true;
                        inputDescription.chbCoupleVertical.Checked = false;
                        inputDescription.chbCoupleVertical.Enabled = false;
                        break;
                    case (2): // Vertical
                        inputDescription.chbCoupleHorizontal.Checked = false;
                        inputDescription.chbCoupleHorizontal.Enabled = false;
                        inputDescription.chbCoupleVertical.Enabled = true;
                        inputDescription.chbCoupleVertical.Checked = true;
                        break;
                    // Code 3 marks a button coupled into another. Both boxes are locked so the
                    // coupling can only be changed from the partner.
                    case (3): // Coupled
                        if (mIInterface.Orientation == (byte)eOrientation.Horizontal)
                        {
                            inputDescription.chbCoupleHorizontal.Checked = true;
                            inputDescription.chbCoupleHorizontal.Enabled = false;
                        }
                        else
                        {
                            // On a vertical panel, slots 0..7 of the page are searched for the
                            // button whose coupled partner is this one. Its code decides whether
                            // the vertical box shows checked.
                            OLEDButton b = ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8];
                            for (int counter = 0; counter < 8; counter++)
                            {
                                if (((AURUS_OLED_Interface)mIInterface).mOledTable.getCoupledButton(tbcAurusOLED.SelectedIndex, counter) == b)
                                {
                                    if (((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[counter].mCoupled == 2)
                                    {
                                        inputDescription.chbCoupleVertical.Checked = true;
                                        inputDescription.chbCoupleVertical.Enabled = false;
                                    }
                                    else
                                    {
                                        inputDescription.chbCoupleVertical.Checked = false;
                                        inputDescription.chbCoupleVertical.Enabled = false;
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Stores a new main short function for the current input, keeps the edge-triggered box in
        /// step, and stores the long set. On a fresh choice for an OLED panel it also fills that
        /// button's defaults.
        /// </summary>
        private void dualFncSelectorButton_FncSetShortChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            // use clone version of FncSet to pass as argument; this avoid problems when changing ButtonType
            mIInterface.SetFncSet(mInputNr, true, fsShort.Clone(), DoipTableManager.Instance.DoipTable);

            // Only a box locked by an earlier requirement is unlocked and cleared. A box the user
            // set freely is left as it is.
            if (fsShort.IsEdgeTriggeredRequired())
            {
                inputDescription.chbEdgeTriggered.Checked = true;
                inputDescription.chbEdgeTriggered.Enabled = false;
            }
            else if (!inputDescription.chbEdgeTriggered.Enabled)
            {
                inputDescription.chbEdgeTriggered.Enabled = true;
                inputDescription.chbEdgeTriggered.Checked = false;
            }

            // Galaxy buttons store only the short function from this event; their long function is
            // the zone choice.
            if (mIInterface.Kind == Interfaces.GALAXY)
                return;

            if (fslong != null)
            {
                mIInterface.SetFncSet(mInputNr, false, fslong, DoipTableManager.Instance.DoipTable);
            }
            else
            {
                // With no long set in the event, the stored one is used so FillDefaults still gets
                // both sets.
                fslong = mIInterface.GetFncSet(mInputNr, false);
            }

            // The page is mInputNr / 8 and the slot mInputNr % 8, so input 13 lands on page 1,
            // slot 5.
            if (fsNew && (mIInterface is AURUS_OLED_Interface))
            {
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[mInputNr / 8].mButtons[mInputNr % 8].FillDefaults(fsShort, fslong, this.GetDeviceName(fsShort), this.GetDeviceName(fslong), GetOledIcon(fsShort), GetOledIcon(fslong), true, (IOledDevice)GetDevice(fsShort));
            }
            CheckOLEDCoupling();
        }

        /// <summary>
        /// Stores a new main long function for the current input, fills OLED defaults on a fresh
        /// choice, then rechecks the coupling.
        /// </summary>
        private void dualFncSelectorButton_FncSetLongChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            // Marks the long set as chosen by the user rather than auto-filled.
            fslong.mAutoFilled = false;
            // For card inputs, these three functions with load -1 get act value 255 before
            // storing.
            if (mIInterface is CardInputInterface)
            {
                switch (fslong.mFnc)
                {
                    // Speciale waarden
                    case (byte)Functions.HammerFst:
                    case (byte)Functions.CardElecWithTimer:
                    case (byte)Functions.CardElecWithoutTimer:
                        if (fslong.Load == -1) { fslong.Act = 255; }
                        break;
                }
            }

            // Unlike the short handler, the set is stored as passed, not cloned.
            mIInterface.SetFncSet(mInputNr, false, fslong, DoipTableManager.Instance.DoipTable);

            // Defaults use the selector's current sets, while the device names and icons come from
            // the event's sets.
            if ((mIInterface is AURUS_OLED_Interface) && fsNew)
            {
                TTFncSet sh = this.dualFncSelectorButton.ShortTTFncSet;
                TTFncSet lo = this.dualFncSelectorButton.LongTTFncSet;
                ((AURUS_OLED_Interface)mIInterface).mOledTable.mPages[mInputNr / 8].mButtons[mInputNr % 8].FillDefaults(sh, lo, this.GetDeviceName(fsShort), this.GetDeviceName(fslong), GetOledIcon(fsShort), GetOledIcon(fslong), false, (IOledDevice)GetDevice(fsShort));
            }
            CheckOLEDCoupling();
        }

        /// <summary>
        /// Stores the extra short set and, when the event provides one, the extra long set.
        /// </summary>
        private void dualFncSelectorExtra_FncSetShortChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            mIInterface.SetExtraFncSet(mInputNr, true, fsShort);
            if (fslong != null)
            {
                mIInterface.SetExtraFncSet(mInputNr, false, fslong);
            }
        }

        /// <summary>
        /// The extra long set is marked as user-chosen before it is stored.
        /// </summary>
        private void dualFncSelectorExtra_FncSetLongChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            fslong.mAutoFilled = false;

            mIInterface.SetExtraFncSet(mInputNr, false, fslong);
        }

        /// <summary>
        /// Rebinds both main selectors to the current DOIP table, with layout suspended while they
        /// update.
        /// </summary>
        private void fncSelector_TableChanged(object sender)
        {
            this.SuspendLayout();
            dualFncSelectorButton.Table = DoipTableManager.Instance.DoipTable;
            dualFncSelectorExtra.Table = DoipTableManager.Instance.DoipTable;
            this.ResumeLayout();
        }

        /// <summary>
        /// Only informs the user; no data changes here.
        /// </summary>
        private void dualFncSelectorButton_InterfaceNeedsToBeAddedEvent(FncSelector sender)
        {
            TTMessageBox.Show("To continue with this action the new input interface, " + mIInterface.Name + ", must be added to the BELVEVIK file.\nTo do this click 'OK' in this window.");
        }

        /// <summary>
        /// Commits the selectors' pending state for the input being left and clears the
        /// bistable/invert flags when no device remains.
        /// </summary>
        private void CheckFunctionSets()
        {
            // The user-change flags are lowered even when InitForm makes the method return early.
            dualFncSelectorButton.DataChangedByUser = false;
            dualFncSelectorExtra.DataChangedByUser = false;

            // During a programmatic tab change nothing is committed.
            if (InitForm) { return; }

            TTButton btn = mIInterface.GetButtonForKey(mInputNr);

            dualFncSelectorButton.CheckFunctionSets();
            dualFncSelectorExtra.CheckFunctionSets();

            // When neither selector has a device, the button's bistable and invert flags are
            // cleared.
            if (!dualFncSelectorButton.HasDevice() && !dualFncSelectorExtra.HasDevice() && btn != null)
            {
                btn.IsBistable = false;
                btn.Invert = false;
            }

            // A sensor function with load -1 is reset to function 0.
            if (fncSelectorSens.GetTTFncSet().Load == -1)
            {
                fncSelectorSens.GetTTFncSet().mFnc = 0;
            }
        }

        /// <summary>
        /// Starts creating a new item of the selector's function type in the current DOIP table.
        /// </summary>
        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, FrmList, sender.GetTTFncSet().mFnc);
        }

        /// <summary>
        /// Opens an editor for the selected item, identified by its function, load and mCentrale.
        /// </summary>
        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet xfs = sender.GetTTFncSet();
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, FrmList, xfs.mFnc, xfs.Load, xfs.mCentrale);
        }
        #endregion FncSetSwitch_ChangedEvent
    }
}
