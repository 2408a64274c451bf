/*
 * Drives the Timesoft clock view of the main form and builds the form itself. The ShowTabel array
 * holds one visibility flag per clock table. The toolbar buttons, menu items and regime setters
 * write those flags, the hover handlers read them, and UpdateAll redraws after a change. Clocks in
 * the tree are found through node Tag keys into DoipTable.clocks, and can be edited, deleted or
 * stepped in time from the mouse and keyboard. The week picker, the Cardsoft card import and the
 * constructor are also here. The constructor sets DoipTableManager.Instance and the instance temp
 * directory before InitializeComponent, then configures controls and starts the background init
 * threads.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Belvevik;

using System.Security;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guilibrary;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.belvevik.albenor;
using be.cyladex.oledtable.oledtable;
using be.cyladex.resources.Resources;

using System.Threading;
using be.cyladex.nbtfile.usercontrols;

using be.cyladex.belvevik.Classes.cloud.rest;


namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Sets all non-thermostat regimes to a new state
        /// </summary>
        /// <param name="pSelect"></param>
        private void SelectNoneThermoStatRegimes(bool pSelect)
        {
            // Only the menu checks, button images and flags change here; nothing is redrawn, so
            // the caller has to refresh the view afterwards.
            showContiniousClocksToolStripMenuItem.Checked   = pSelect;
            showPrescenceSimulationTableToolStripMenuItem.Checked = pSelect;
            showSpecialClockTableToolStripMenuItem.Checked  = pSelect;

            // A null image leaves the buttons with no background, which marks the deselected
            // state.
            Image DefaultRegime = GetDefaultRegimeBackGround(pSelect);

            tsbShowPresence.BackgroundImage     = DefaultRegime;
            tsbShowCont.BackgroundImage         = DefaultRegime;
            tsbShowSpecial.BackgroundImage      = DefaultRegime;

            // Indices 0, 3 and 4 are the continuous, presence and special tables, the same numbers
            // the newClock calls below use for those types.
            ShowTabel[0] = pSelect;
            ShowTabel[3] = pSelect;
            ShowTabel[4] = pSelect;
        }

        /// <summary>
        /// Sets all Thermostat regimes to a new state
        /// </summary>
        /// <param name="pSelect"></param>
        private void SelectThermoStatRegimes(bool pSelect)
        {
            showWeekendClocksToolStripMenuItem.Checked = pSelect;
            showWorkdayClocksToolStripMenuItem.Checked = pSelect;

            Image DefaultRegime = GetDefaultRegimeBackGround(pSelect);

            tsbShowWorkday.BackgroundImage      = DefaultRegime;
            tsbShowWeekend.BackgroundImage      = DefaultRegime;

            // Indices 1 and 2 are the workday and weekend tables, the two thermostat regimes.
            ShowTabel[1] = pSelect;
            ShowTabel[2] = pSelect;
        }

        /// <summary>
        /// Returns the "Button" picture for a shown table and null for a hidden one, so the image
        /// alone tells the state when the mouse is away.
        /// </summary>
        private Image GetDefaultRegimeBackGround(Boolean selected)
        {
            return selected ? (Image)RsmPic.GetObject("Button") : null;
        }



        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showContiniousClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item flips its own check first, then ShowClockTable flips the flag with
            // updateMenu false so the menu is not resynced. Check and flag stay equal only if they
            // were equal before the click.
            showContiniousClocksToolStripMenuItem.Checked = !showContiniousClocksToolStripMenuItem.Checked;
            ShowClockTable(tsbShowCont, false);
        }

        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showWorkdayClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showWorkdayClocksToolStripMenuItem.Checked = !showWorkdayClocksToolStripMenuItem.Checked;
            ShowClockTable(tsbShowWorkday, false);
        }


        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showWeekendClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showWeekendClocksToolStripMenuItem.Checked = !showWeekendClocksToolStripMenuItem.Checked;
            ShowClockTable(tsbShowWeekend, false);
        }

        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showPrescenceSimulationTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showPrescenceSimulationTableToolStripMenuItem.Checked = !showPrescenceSimulationTableToolStripMenuItem.Checked;
            ShowClockTable(tsbShowPresence, false);
        }

        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showSpecialClockTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showSpecialClockTableToolStripMenuItem.Checked = !showSpecialClockTableToolStripMenuItem.Checked;
            ShowClockTable(tsbShowSpecial, false);
        }

        /// <summary>
        /// Sets the corresponding menuitem for a clock type
        /// </summary>
        /// <param name="index"></param>
        private void SelectCorrespondingToolStripMenuItem(int index)
        {
            ToolStripMenuItem correspondingMenuItem = null;
            // The index is cast to the clock type enum; an index matching no case leaves the item
            // null, and nothing is changed.
            switch ((TimesoftConstants.CLOCKTYPE)index)
            {
                case TimesoftConstants.CLOCKTYPE.CONT:
                    correspondingMenuItem = showContiniousClocksToolStripMenuItem;
                    break;
                case TimesoftConstants.CLOCKTYPE.WORK:
                    correspondingMenuItem = showWorkdayClocksToolStripMenuItem;
                    break;
                case TimesoftConstants.CLOCKTYPE.WKND:
                    correspondingMenuItem = showWeekendClocksToolStripMenuItem;
                    break;
                case TimesoftConstants.CLOCKTYPE.PRES:
                    correspondingMenuItem = showPrescenceSimulationTableToolStripMenuItem;
                    break;
                case TimesoftConstants.CLOCKTYPE.SPEC:
                    correspondingMenuItem = showSpecialClockTableToolStripMenuItem;
                    break;
            }

            if (correspondingMenuItem != null)
            {
                // The menu check copies the flag that ShowClockTable has just set.
                correspondingMenuItem.Checked = ShowTabel[index];
            }
        }

        /// <summary>
        /// on/off-case of the showTable-button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShowtable_Click(object sender, EventArgs e)
        {
            // Toolbar path: the sender must be a ToolStripButton whose Tag holds its table index,
            // and updateMenu is true so the matching menu item follows.
            ShowClockTable((ToolStripButton)sender, true);
        }

        /// <summary>
        /// Update the GUI corresponding to a clock type (on/off or show/hide)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="updateMenu">Update corresponding menuitem</param>
        private void ShowClockTable(ToolStripButton sender, bool updateMenu)
        {
            // The button Tag text is the ShowTabel index; int.Parse throws if the Tag is not a
            // number.
            int Index = int.Parse(sender.Tag.ToString());

            if (!ShowTabel[Index])
            {
                // A toolbar click happens with the mouse still on the button, so it gets the hover
                // image for the new state; a menu click gets the plain default image.
                if (updateMenu)
                {
                    sender.BackgroundImage = (Image)RsmPic.GetObject("OnMouseOverButton");
                }
                else
                {
                    sender.BackgroundImage = GetDefaultRegimeBackGround(true);
                }
                ShowTabel[Index] = true;
            }
            else
            {
                if (updateMenu)
                {
                    sender.BackgroundImage = (Image)RsmPic.GetObject("OnMouseOverButtonOff");
                }
                else
                {
                    sender.BackgroundImage = GetDefaultRegimeBackGround(false);
                }
                ShowTabel[Index] = false;
            }

            // Menu resync happens only on the toolbar path, because the menu handlers have already
            // toggled their own check.
            if (updateMenu)
            {
                SelectCorrespondingToolStripMenuItem(Index);
            }
            // Redraws the views so the table just shown or hidden appears or disappears.
            UpdateAll();
        }


        /// <summary>
        /// Restore normal background if mouse is moved off the button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShowtable_MouseLeave(object sender, EventArgs e)
        {
            // On leaving, the button goes back to the plain image for its current flag: the
            // "Button" picture when shown, no image when hidden.
            int Index = int.Parse(((ToolStripButton)sender).Tag.ToString());
            ((ToolStripButton)sender).BackgroundImage = GetDefaultRegimeBackGround(ShowTabel[Index]);
        }

        /// <summary>
        /// sets the background image if mouse is moved over the button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShowtable_MouseEnter(object sender, EventArgs e)
        {
            int Index = int.Parse(((ToolStripButton)sender).Tag.ToString());
            // Hover image: "OnMouseOverButtonOff" for a hidden table, "OnMouseOverButton" for a
            // shown one. This matches the images ShowClockTable sets on a toolbar click.
            if (!ShowTabel[Index])
            {
                ((ToolStripButton)sender).BackgroundImage = (Image)RsmPic.GetObject("OnMouseOverButtonOff");
            }
            else
            {
                ((ToolStripButton)sender).BackgroundImage = (Image)RsmPic.GetObject("OnMouseOverButton");
            }
        }


        /// <summary>
        /// makes a new continiouos clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newContClocktoolStripButton_Click(object sender, EventArgs e)
        {
            // The clock type index passed to newClock is 0 for continuous; the handlers below use
            // 1 workday, 2 weekend, 3 presence and 4 special.
            newClock(sender, 0);
        }


        /// <summary>
        /// makes a new workday clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newWorkClocktoolStripButton_Click(object sender, EventArgs e)
        {
            newClock(sender, 1);
        }


        /// <summary>
        /// makes a new weekend clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newWkndClocktoolStripButton_Click(object sender, EventArgs e)
        {
            newClock(sender, 2);
        }


        /// <summary>
        /// makes a new prescence clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newPresClocktoolStripButton_Click(object sender, EventArgs e)
        {
            newClock(sender, 3);
        }


        /// <summary>
        /// makes a new special clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newSpecClocktoolStripButton_Click(object sender, EventArgs e)
        {
            newClock(sender, 4);
        }

        /// <summary>
        /// Opens the edit Clock form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trvClocks_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // mSelectedClock is -1 from construction until a clock has been selected.
            EditClock(mSelectedClock);
        }

        /// <summary>
        /// Selects a new node and selects the corresponding cell on the CLockTable
        /// </summary>
        private void trvClocks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // While the tree is being rebuilt, selection changes come from code and are ignored,
            // so SelectNode is not re-entered.
            if (DrawingClockTree) return;

            // Only keyboard selection is handled here; mouse clicks go through
            // trvClocks_NodeMouseClick.
            if (e.Action == TreeViewAction.ByKeyboard)
            {
                SelectNode(e.Node);
            }
        }

        /// <summary>
        /// Mouse click on a treenode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trvClocks_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // The node is selected before the popup opens, so Edit and Delete act on the node
            // under the mouse.
            SelectNode(e.Node);
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip popupMenu = new ContextMenuStrip();
                // new items: adding the menu's own items would take them out of the Edit clocks menu
                popupMenu.Items.Add(editClockToolStripMenuItem.Text, null, EditClockToolStripButton_Click);
                popupMenu.Items.Add(deleteClockToolStripMenuItem.Text, null, DeleteClockToolStripButton_Click);
                // The menu opens at the click point, in tree coordinates.
                popupMenu.Show(trvClocks, e.Location);	
            }
        }

        /// <summary>
        /// Moves the selected clock until it no longer conflicts with another clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trvClocks_KeyUp(object sender, KeyEventArgs e)
        {
            // Level 0 nodes are the top-level tree nodes; only deeper nodes carry a clock key in
            // their Tag, so arrow keys act only on those.
            if (trvClocks.SelectedNode == null) return;
			
            if (trvClocks.SelectedNode.Level != 0)
            {
                if (e.KeyCode == Keys.Left)
                {
                    e.Handled = true;
					
                    // KeyDown has already moved the clock one step. Key release then keeps
                    // stepping earlier while another clock conflicts at the new time, stopping at
                    // 00:00. Example: a clock pushed to 08:00 onto another clock keeps stepping
                    // down until the slot is free or midnight is reached.
                    TTClockLine clock = DoipTableManager.Instance.DoipTable.clocks[System.Convert.ToInt32(trvClocks.SelectedNode.Tag.ToString())];
                    while (GetConflictinClockForClock(clock, clock.Date) != null && clock.Date.TimeOfDay.TotalMinutes > 0)
                    {
                        clock.StepDown();
                    }
                    // The tree is rebuilt after the move so its text and order show the new time.
                    UpdateSelectedClock();
                    UpdateClockTree();					
                }
                else if (e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    TTClockLine clock = DoipTableManager.Instance.DoipTable.clocks[System.Convert.ToInt32(trvClocks.SelectedNode.Tag.ToString())];
                    // Mirror of the Left case: step later while a conflict remains, stopping when
                    // the time reaches 23:59.
                    while (GetConflictinClockForClock(clock, clock.Date) != null && (clock.Date.TimeOfDay.Minutes != 59 || clock.Date.Hour != 23))
                    {
                        clock.StepUp();						
                    }
                    UpdateSelectedClock();
                    UpdateClockTree();					                	
                }
            }
        }

        /// <summary>
        /// Deletes the clock or moves it a step earlier or later
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trvClocks_KeyDown(object sender, KeyEventArgs e)
        {
            if (trvClocks.SelectedNode == null) return;
            if (trvClocks.SelectedNode.Level != 0)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    // The delete handler ignores sender and event args, so nulls are passed.
                    DeleteClockToolStripButton_Click(null, null);
                }
                else if (e.KeyCode == Keys.Left)
                {
                    e.Handled = true;
                    int ClockIndex = System.Convert.ToInt32(trvClocks.SelectedNode.Tag.ToString());

                    // One step earlier per key press; with key repeat this runs for each repeat,
                    // and the conflict check waits for KeyUp.
                    DoipTableManager.Instance.DoipTable.clocks[ClockIndex].StepDown();
                    UpdateSelectedClock();
                    // Marks the document as changed so it counts as unsaved.
                    Saved = false;
                }
                else if (e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    int ClockIndex = System.Convert.ToInt32(trvClocks.SelectedNode.Tag.ToString());

                    DoipTableManager.Instance.DoipTable.clocks[ClockIndex].StepUp();
                    UpdateSelectedClock();
                    Saved = false;
                }
            }
        }

        /// <summary>
        /// Remembered location for a new clock; null means none is remembered.
        /// </summary>
        Point? mNewClockPoint = null;
        /// <summary>
        /// clears the remembered location for a new clock when the dropdownlist opens
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editClocksToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // Cleared each time the Edit clocks drop-down opens.
            mNewClockPoint = null;
        }
    
         
        /// <summary>
        /// opens the edit clock form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditClockToolStripButton_Click(object sender, EventArgs e)
        {
            EditClock(mSelectedClock);
        }


        /// <summary>
        /// asks confirmation before the clock is deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteClockToolStripButton_Click(object sender, EventArgs e)
        {
            // With no selected node, Node.Level throws a NullReferenceException, which the empty
            // catch turns into doing nothing.
            try
            {
                TreeNode Node = trvClocks.SelectedNode;
                if (Node.Level != 0)
                {
                    string Temp = Node.Text;
                    // The node text is put into the DEL_CLOCK text, and the clock is removed only
                    // when the user confirms with OK.
                    Boolean Remove = TTMessageBox.Show(
                        string.Format(RsmText.GetString("DEL_CLOCK"), Temp),
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning) == DialogResult.OK;
                    if (Remove)
                    {
                        Int32 pos = Convert.ToInt32(Node.Tag.ToString());
                        // The Tag holds the key of the clock in DoipTable.clocks, not its position
                        // in the tree.
                        DoipTableManager.Instance.DoipTable.clocks.Remove(pos);
                        // The full refresh rebuilds the tree and tables so the removed clock no
                        // longer appears.
                        UpdateAll();
                        Saved = false;
                    }
                }
            }
            catch (NullReferenceException)
            { }
        }

        /// <summary>
        /// Selects the clicked clock
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsSelectClock_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Menu item i stands for SelectedClocks[i], so the popup items must be built in the
            // same order as that list. The first item reporting Selected wins.
            for (int i = 0; i < cmsSelectClock.Items.Count; i++)
            {
                if (cmsSelectClock.Items[i].Selected)
                {
                    SelectedClock = SelectedClocks[i];
                    return;
                }
            }
        }

        /// <summary>
        /// Date has been changed in the DateTimePicker changed, so week has to be updataed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Wait cursor while the week and the seven day panels are rebuilt. WeekChanged runs
            // before FillDayPanels.
            this.Cursor = Cursors.WaitCursor;
            WeekChanged();
            FillDayPanels();
            DateTime StartOfWeek = this.GetStartOfWeek();

            // Next week is allowed only while a week after the start of this week stays below
            // MaxDate.
            if (StartOfWeek.AddDays(7) < dateTimePicker1.MaxDate)
            {
                btnNextWeek.Enabled = true;
            }
            else
            {
                btnNextWeek.Enabled = false;
            }
            // Previous week is allowed only while the day before the week start is after MinDate.
            // Example: with MinDate on the 1st and a week starting on the 3rd, the 2nd is later,
            // so the button is on. A week starting on the 2nd gives the 1st, which is not later,
            // so the button is off.
            if (StartOfWeek.AddDays(-1) > dateTimePicker1.MinDate)
            {
                btnPrevWeek.Enabled = true;
            }
            else
            {
                btnPrevWeek.Enabled = false;
            }
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Sets the Timesoft dates to the next week
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextWeek_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting Value fires ValueChanged, which refreshes the week and the buttons.
                dateTimePicker1.Value = dateTimePicker1.Value.AddDays(7);
            }
            catch (ArgumentOutOfRangeException)
            {
                // A value past MaxDate makes the picker throw, so the date is clamped to MaxDate
                // instead.
                dateTimePicker1.Value = dateTimePicker1.MaxDate;
            }
        }

        /// <summary>
        /// Sets the Timesoft dates to the previous week
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevWeek_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as next week, clamping to MinDate when a week back falls below it.
                dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-7);
            }
            catch (ArgumentOutOfRangeException)
            {
                dateTimePicker1.Value = dateTimePicker1.MinDate;
            }
        }

        /// <summary>
        /// Sets the users of cardsoft
        /// </summary>
        private void InitCardSoft()
        {
            // The overview gets the table and this form, then the layout is chosen from the
            // table's user settings.
            usersOverviewVisual1.SetData(DoipTableManager.Instance.DoipTable, this);
            SetCardsoftLayout();            
        }

        /// <summary>
        /// Set the Layout 
        /// </summary>
        void SetCardsoftLayout()
        {
            // The first argument is set when cards are managed by users or by users and groups;
            // the second when managed by groups or by users and groups. The combined mode
            // therefore feeds both.
            usersOverviewVisual1.SetLayout(
                DoipTableManager.Instance.DoipTable.users.ManageCardSoftByUsers
                | DoipTableManager.Instance.DoipTable.users.ManageCardSoftByUsersAndGroups,
                DoipTableManager.Instance.DoipTable.users.ManageCardSoftByGroups
                | DoipTableManager.Instance.DoipTable.users.ManageCardSoftByUsersAndGroups);
        }

        /// <summary>
        /// Imports the cards of an old cardsoft file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importCardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClsCards CardsToImport = null;
            
            // Offers .crt files first, with an all-files fallback.
            DlgOpen.Filter = "CARDSOFT " + RsmPro.GetString("files") + " (*.crt)|*.crt|" + RsmPro.GetString("All_files") + " (*.*)|*.*";

            if (DlgOpen.ShowDialog() == DialogResult.OK)
            {
                String Filename = DlgOpen.FileName;
                try
                {
                    System.IO.Stream StrmRead = System.IO.File.Open(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // The formatter is given the Vers0ToVers1Bind binder before any reading, and
                    // the header branches below set the same binder again.
                    System.Runtime.Serialization.IFormatter FrmtInen = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new Vers0ToVers1Bind() };
                    // The header is five bytes: three signature bytes, then a version byte, then a
                    // byte named LenSize that picks the header layout.
                    Byte One = (Byte)StrmRead.ReadByte();
                    Byte Zero = (Byte)StrmRead.ReadByte();

                    Byte Two = (Byte)StrmRead.ReadByte();
                    Byte Version = (Byte)StrmRead.ReadByte();
                    Byte LenSize = (Byte)StrmRead.ReadByte();

                    // The signature must be the bytes 'C', 'R', 'T'; any other file is reported
                    // and an empty card set is used.
                    if (!(One == 'C' && Zero == 'R' && Two == 'T'))
                    {
                        MessageBox.Show(RsmText.GetString("NO_CARD_FILE"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // An empty set makes the import loop add nothing, and the FILE_ERROR
                        // message below is not shown.
                        CardsToImport = new ClsCards();
                        Filename = "Cards.crt";
                    }
                    else if (Version != 1)
                    {
                        // Only version 1 is read; other versions are reported and import nothing.
                        MessageBox.Show(RsmText.GetString("WRONG_VERSION"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CardsToImport = new ClsCards();
                        Filename = "Cards.crt";
                    }

                    else
                    {
                        // LenSize 16 means the serialized cards follow the header at once.
                        if (LenSize == 16) FrmtInen.Binder = new Vers0ToVers1Bind();
                        // LenSize 17 and 27 have two more zero bytes and a two-byte card count,
                        // high byte first. Bytes 0x01 0x02 give 256 * 1 + 2 = 258. Reading them
                        // moves the stream to the serialized data.
                        if ((LenSize == 17))
                        {
                            // 2 bytes 0;
                            StrmRead.ReadByte();
                            StrmRead.ReadByte();
                            int cards = (256 * StrmRead.ReadByte()) + StrmRead.ReadByte();

                            FrmtInen.Binder = new Vers0ToVers1Bind();
                        }

                        if ((LenSize == 27))
                        {
                            // 2 bytes 0;
                            StrmRead.ReadByte();
                            StrmRead.ReadByte();
                            int cards = (256 * StrmRead.ReadByte()) + StrmRead.ReadByte();

                            FrmtInen.Binder = new Vers0ToVers1Bind();
                        }

                        // The rest of the stream is deserialized; `as` gives null when the object
                        // is not a ClsCards.
                        CardsToImport = FrmtInen.Deserialize(StrmRead) as ClsCards;
                    }
                    StrmRead.Close();
                }
                catch (Exception error)
                {
                    // Any failure in opening, reading or deserializing is shown with its message,
                    // and CardsToImport stays as it was, usually null.
                    MessageBox.Show(this, error.Message);
                }

                // A null result is reported as FILE_ERROR and replaced by an empty set, so the
                // loop below always has an object.
                if (CardsToImport == null)
                {
                    MessageBox.Show(RsmText.GetString("FILE_ERROR"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CardsToImport = new ClsCards();
                    Filename = "Cards.crt";
                }

                try
                {
                    // Each card of the file joins the table's cards, once.
                    foreach (KeyValuePair<uint, string> card in CardsToImport.mCards)
                    {
                        // Each entry of mCards maps a uint key to a string, and TTCard takes them
                        // as (value, key).
                        TTCard ttcard = new TTCard(card.Value, card.Key);
                        // Whether a card is already present is decided by the cards collection's
                        // Contains with the new TTCard.
                        if (!DoipTableManager.Instance.DoipTable.cards.Contains(ttcard))
                        {
                            DoipTableManager.Instance.DoipTable.cards.Add(ttcard);
                        }
                    }
                }
                catch (NullReferenceException)
                { ;}
            }
        }

        private void tsbUsers_Click(object sender, EventArgs e)
        {
            ShowFormUsers();
        }

        /// <summary>
        /// Creates the main form
        /// </summary>
        public FormMain()
        {
            // Fields get their start values before InitializeComponent, because designer-created
            // events can reach handlers that read them.
            mStatusList = new SortedList<BusAdres, InterfaceStatus>();
            mToUpdate = new List<TTAdres>();
            SearchedBus = -1;
            SearchedTypeIO = -1;
            mDtgvrList = new SortedList<BusAdres, DataGridViewRow>();
            mSelectedPageNr = -1;
            imgDefaultIcons = new GuiIcon[10];
            mGuiIcons = new SortedList<string, GuiIcon>();
            mDuplicateGuiIcons = new DuplicateGuiImageList();
            mPageButtons = new List<RadioButton>();
            ANGLE_SNAP = 0.2617993877991494;
            // All five clock tables start visible, matching the initial menu and button state.
            ShowTabel = new bool[] { true, true, true, true, true };
            mClockPen = new Pen(Brushes.Black, 1f);
            mCloudConnectionStatus = new CloudRestClient();
            mFilename = "";
            mOldFileName = "";
            mPassWord = "";
            mOldPassWord = "";
            mSaved = true;
            mNew = true;
            mDayPanels = new TIMESOFT_Day_Panel[7];
            SelectedClocks = new List<int>();
            mUpdateList = true;
            mConStates = new StatusStrip[10];
            // -1 marks no selected clock; SelectedList uses the same value.
            mSelectedClock = -1;
            SelectedList = -1;
            mZoekFuncties = new SortedList<int, int[]>();
            mMainNodeText = "";

            // All resource managers read from the assembly holding BelvevikNames, and the names
            // are manifest resource base names in it.
            RsmPic  = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(BelvevikNames).Assembly);
            RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(BelvevikNames).Assembly);
            RsmPro  = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            RsmGui  = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(BelvevikNames).Assembly);
            RsmSsh  = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(BelvevikNames).Assembly);
            RsmPS   = new ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(BelvevikNames).Assembly);
            RmIR    = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(BelvevikNames).Assembly);
            RsmList = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(BelvevikNames).Assembly);

            Assembly resourceAssembly = typeof(BelvevikNames).Assembly;
            string curveTypeResource = "be.cyladex.resources.Resources.Configurations.CurveType.xml";
            string lampTypeResource = "be.cyladex.resources.Resources.Configurations.LampType.xml";
            string coolingTypeResource = "be.cyladex.resources.Resources.Configurations.CoolingSystemTypes.xml";
            string heatingTypeResource = "be.cyladex.resources.Resources.Configurations.HeatingSystemTypes.xml";

            // Local configuration files take precedence over the embedded ones
            Classes.LampRepository lampRepository;
            // Both local files must exist. If only one is present, both curve and lamp types come
            // from the embedded resources.
            if (File.Exists("CurveType.xml") && File.Exists("LampType.xml"))
            {
                lampRepository = new Classes.LampRepository(new FileInfo("CurveType.xml"), new FileInfo("LampType.xml"));
            }
            else
            {
                // The streams are disposed as soon as the repository constructor returns, so it
                // must read them there.
                using (Stream curveStream = resourceAssembly.GetManifestResourceStream(curveTypeResource))
                using (Stream lampStream = resourceAssembly.GetManifestResourceStream(lampTypeResource))
                {
                    lampRepository = new Classes.LampRepository(curveStream, lampStream);
                }
            }

            Classes.CoolHeatingSystemRepository coolHeatingRepository;
            // Same both-or-nothing rule for the cooling and heating system files.
            if (File.Exists("CoolingSystemTypes.xml") && File.Exists("HeatingSystemTypes.xml"))
            {
                coolHeatingRepository = new Classes.CoolHeatingSystemRepository(new FileInfo("CoolingSystemTypes.xml"), new FileInfo("HeatingSystemTypes.xml"));
            }
            else
            {
                using (Stream coolingStream = resourceAssembly.GetManifestResourceStream(coolingTypeResource))
                using (Stream heatingStream = resourceAssembly.GetManifestResourceStream(heatingTypeResource))
                {
                    coolHeatingRepository = new Classes.CoolHeatingSystemRepository(coolingStream, heatingStream);
                }
            }

            // Each repository object is passed for two parameters of the manager. The global
            // manager is set before InitializeComponent and everything after it that uses
            // DoipTableManager.Instance.
            DoipTableManager.Instance = new DoipTableManager(lampRepository, lampRepository, coolHeatingRepository, coolHeatingRepository);
            // FncSelector gets the same manager instance.
            FncSelector.DoipTableManager = DoipTableManager.Instance;

            // Every running instance gets its own temp directory
            string tempPath = Path.GetTempPath();
            // A product folder under the user temp path holds one subfolder per running instance.
            if (!Directory.Exists(tempPath + Application.ProductName))
            {
                Directory.CreateDirectory(tempPath + Application.ProductName);
            }
            string[] directories = Directory.GetDirectories(tempPath + Application.ProductName);
            List<int> usedInstances = new List<int>();
            for (int i = 0; i < directories.Length; i++)
            {
                if (directories[i].Contains("instance"))
                {
                    FileInfo directoryInfo = new FileInfo(directories[i]);
                    // "instance" is 8 characters, so Substring(8) leaves the number: "instance3"
                    // gives 3. The filter tests the full path for "instance".
                    usedInstances.Add(int.Parse(directoryInfo.Name.Substring(8)));
                }
            }
            // Picks the smallest positive number not in use. With instance1 and instance3 present,
            // instance2 is created.
            int instance = 1;
            while (usedInstances.Contains(instance))
            {
                instance++;
            }
            Directory.CreateDirectory(tempPath + Application.ProductName + "\\instance" + instance);
            // mDirName ends with a backslash, so file names can be appended directly.
            mDirName = tempPath + Application.ProductName + "\\instance" + instance + "\\";

            try
            {
                // If ClsGlb cannot be built, the message is shown and startup goes on without Glb
                // set.
                Glb = new ClsGlb();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "ERROR Creating Global parameters; please check security settings");
            }
            GlbVar = new ShortNames();

            // Creates the designer controls; every control access below depends on this having
            // run.
            InitializeComponent();

            technicalGUIToolStripMenuItem.Image = (Image)RsmPic.GetObject("diagnostics v07");
            tsbDiagnostics1.Image = (Image)RsmPic.GetObject("diagnostics v07");
            tstCentralUnit.AutoSize = false;
            ListCentralUnits.AutoSize = false;
            // The central unit list is made 16 pixels narrower than its toolbar host.
            ListCentralUnits.Width = tstCentralUnit.Width - 16;
            pnlCardSoft.Dock = DockStyle.Fill;
            spcGuisoft.Dock = DockStyle.Fill;
            spcTimesoft.Dock = DockStyle.Fill;
            trvList.Dock = DockStyle.Fill;
            picLogo.Dock = DockStyle.Fill;
            pnlDiagnostics.Dock = DockStyle.Fill;
            ucDaliAddressing1.Dock = DockStyle.Fill;

            // Shrink the font until the button text fits
            Graphics graphics = this.CreateGraphics();
            SizeF textSize = graphics.MeasureString("CARDSOFT", tsbCardsoft.Font);
            int imageWidth = tsbCardsoft.Image.Width;
            float space = tsbCardsoft.Width - imageWidth - textSize.Width;
            while (space < 5f)
            {
                tsbCardsoft.Font = new Font(tsbCardsoft.Font.FontFamily, tsbCardsoft.Font.Size - 0.25f, FontStyle.Bold);
                textSize = graphics.MeasureString("CARDSOFT", tsbCardsoft.Font);
                imageWidth = tsbCardsoft.Image.Width;
                space = tsbCardsoft.Width - imageWidth - textSize.Width;
            }
            // The other main buttons take the shrunken font so all labels match.
            tsbTimesoft.Font = tsbCardsoft.Font;
            tsbBelvevik.Font = tsbCardsoft.Font;
            tsbGuisoft.Font = tsbCardsoft.Font;
            tsbAlbeNor.Font = tsbCardsoft.Font;

            picLogo.Image = (Image)RsmPic.GetObject("Background-3.6");

            // Ten images go into the 16-pixel list. Positions 0 and 1 hold the same picture, and
            // the key names set next must follow these positions.
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SpotLight001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SpotLight001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("WallSocket001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Mood001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SunShade001-L-opening"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Thermostat008-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Speaker007-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Camera001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Motor001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Camera002-L-on"));
            GuiItems16.Images.SetKeyName(0, "SpotLight001-S-on.gif");
            GuiItems16.Images.SetKeyName(1, "SpotLight001-S-on.gif");
            GuiItems16.Images.SetKeyName(2, "WallSocket001-L-on.gif");
            GuiItems16.Images.SetKeyName(3, "Mood001-L-on.gif");
            GuiItems16.Images.SetKeyName(4, "SunShade001-L-opening.gif");
            GuiItems16.Images.SetKeyName(5, "Thermostat008-S-on.gif");
            GuiItems16.Images.SetKeyName(6, "Speaker007-L-on.gif");
            GuiItems16.Images.SetKeyName(7, "Camera001-L-on.gif");
            GuiItems16.Images.SetKeyName(8, "Motor001-S-on.gif");
            GuiItems16.Images.SetKeyName(9, "Camera002-L-on.gif");

            // Menu item texts are copied from the matching toolbar tooltips, so both show the same
            // wording.
            showAllClocksToolStripMenuItem.Text = tsbAllClocks.ToolTipText;
            showAllnoneThermostatClocksToolStripMenuItem.Text = tsbNonThermostat.ToolTipText;
            showThermostatClocksToolStripMenuItem.Text = tsbThermostat.ToolTipText;
            showContiniousClocksToolStripMenuItem.Text = tsbShowCont.ToolTipText;
            showWorkdayClocksToolStripMenuItem.Text = tsbShowWorkday.ToolTipText;
            showWeekendClocksToolStripMenuItem.Text = tsbShowWeekend.ToolTipText;
            showSpecialClockTableToolStripMenuItem.Text = tsbShowSpecial.ToolTipText;
            showPrescenceSimulationTableToolStripMenuItem.Text = tsbShowPresence.ToolTipText;

            TDSSystem = 3;
            // Opens the starting view through the same handler a click on that button would run.
            tsbBelvevik_Click(this, new EventArgs());
            cloudToolStripMenuItem.Enabled = false;
            this.Text = Application.ProductName;

            // Index 0 is Monday through index 6 Sunday, the order the week code uses for
            // mDayPanels.
            mDayPanels[0] = pnlMonday;
            mDayPanels[1] = pnlTuesDay;
            mDayPanels[2] = pnlWednesDay;
            mDayPanels[3] = pnlThursDay;
            mDayPanels[4] = pnlFriDay;
            mDayPanels[5] = pnlSaturDay;
            mDayPanels[6] = pnlSunday;
            foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels)
            {
                dayPanel.setFormMain(this);
                // the week (tlpWeek) takes the mouse over the day panels and their clocks
                dayPanel.Enabled = false;
            }

            menuStrip1.Location = new Point(0, 0);
            tstGeneral.Location = new Point(3, menuStrip1.Bottom);
            // The tree is drawn entirely by trvClocks_DrawNode.
            trvClocks.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            trvClocks.DrawNode += new DrawTreeNodeEventHandler(trvClocks_DrawNode);
            // Double buffering reduces flicker when the form repaints.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            ToolTip nextWeekToolTip = new ToolTip();
            nextWeekToolTip.SetToolTip(btnNextWeek, RsmText.GetString("NEXT_WEEK"));
            ToolTip prevWeekToolTip = new ToolTip();
            prevWeekToolTip.SetToolTip(btnPrevWeek, RsmText.GetString("PREV_WEEK"));

            // The first selectable date is the first day of the month of the current week's monday
            DateTime startOfWeek = DateTime.Now.Date;
            // DayOfWeek has Sunday as 0, so Sunday goes back 6 days to Monday. Other days go back
            // DayOfWeek - 1; Wednesday (3) goes back 2 days.
            if (startOfWeek.DayOfWeek == DayOfWeek.Sunday)
            {
                startOfWeek = startOfWeek.AddDays(-6);
            }
            else
            {
                startOfWeek = startOfWeek.AddDays(-1 * (int)startOfWeek.DayOfWeek + 1);
            }
            // Subtracting Day - 1 days gives the 1st of that month. A Monday on the 29th goes back
            // 28 days.
            dateTimePicker1.MinDate = startOfWeek.AddDays(-1 * (startOfWeek.Day - 1));
            dateTimePicker1.MaxDate = new DateTime(2099, 12, 31, 23, 59, 59);

            // The drag window is created and shown once, hidden and with zero size, so it exists
            // before any drag starts.
            FrmDrag = new GuiDragButton(this, pnlGUI);
            FrmDrag.Visible = false;
            FrmDrag.Size = new Size(0, 0);
            FrmDrag.Show();
            FrmDrag.Visible = false;

            // GuiInit runs on its own thread. The name is set inside a try so a failure there does
            // not stop the thread from starting.
            GuiThread = new Thread(new ThreadStart(GuiInit));
            try
            {
                GuiThread.Name = "GUI Init";
            }
            catch (Exception)
            { }
            GuiThread.Start();

            // The OLED library gets the application startup path as its thread argument.
            OLEDThread = new Thread(new ParameterizedThreadStart(new OLEDLibrary().OLEDInit));
            OLEDThread.Start(Application.StartupPath);

            // The AlbeNor panel is initialised before its save and interface change events are
            // hooked to this form.
            pnlAlbeNor.InitIRsoft();
            pnlAlbeNor.SaveNeeded += new SaveNeededHandler(pnlAlbeNor_SaveNeeded);
            pnlAlbeNor.SelectedInterfaceChanged += new SelectedInterfaceChangedHandler(pnlAlbeNor_SelectedInterfaceChanged);

            // The monitor form is created last, after the form state it receives is set up.
            mFrmMonitor = new FormMonitor(this);
        }
    }
}
