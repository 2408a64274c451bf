/*
 * Event handlers and helpers for the GUI designer part of the main form. They import GIF icon sets
 * into the image library, and create, copy, edit and delete GUIs in the shared DoipTable. They
 * also page through and pick rooms, filter the icon palette, set the snap raster, and drag icons
 * and buttons onto the panel. Most handlers edit DoipTableManager.Instance.DoipTable or a control,
 * then rebuild the room list, layout, GUI list and pages, and set Saved to false so the form knows
 * there are unsaved changes. The selected combo entry's Index is the key used to look up the
 * active GUI in the guis table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Windows.Forms;
using be.cyladex.guitable;
using be.cyladex.guitable.exceptions;
using be.cyladex.guitable.guilibrary;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.screentables;
using be.cyladex.belvevik.Classes;
using be.cyladex.belvevik.forms.gui;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {        
        /// <summary>
        /// Lets the user pick "-on.gif" files (and "-opening.gif" files for the "Motors" folder)
        /// and imports each complete set into the image library. A failure on any file is gathered
        /// into one error box shown after the loop. Name clashes are gathered in mDuplicateGuiIcons
        /// and shown together at the end.
        /// </summary>
        private void importGUIImagesFor(String IconFolder)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            ofd.ShowHelp = true;
            // Only the "Motors" folder offers the four-state "-opening.gif" pattern in the filter;
            // every other folder offers only two-state "-on.gif" files.
            if (IconFolder == "Motors")
            {
                ofd.Filter = "CYLADEX GUI+ Images|*-on.gif;*-opening.gif";
            }
            else
            {
                ofd.Filter = "CYLADEX GUI+ Images|*-on.gif";  
            }
            
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Duplicates are cleared first so the dialog at the end lists only clashes from
                // this import.
                mDuplicateGuiIcons.Clear();
                string fileName = "";
                // Combined with &= so one failed file turns the whole result false without
                // stopping the remaining files.
                Boolean succes = true;
                for (int i = 0; i < ofd.FileNames.Length; i++)
                {
                    fileName = ofd.FileNames[i];
                    if (fileName.EndsWith("-on.gif"))
                    {
                        // A two-state set needs its "-off.gif" sibling. For example, "Lamp-on.gif"
                        // is imported directly only if "Lamp-off.gif" exists in the same folder.
                        if (File.Exists(fileName.Replace("-on.gif", "-off.gif")))
                        {
                            //gewoon iets met twee statussen
                            succes &= importGuiImageToLib(fileName, false, IconFolder);
                        }
                        else
                        {
                            string msg1 = "";
                            string msg2 = "";
                            string msg3 = "";
                            string msg4 = "";
                            // Without the matching off image, the on image is imported only if the
                            // user answers Yes. No is the default button.
                            if (MessageBox.Show(msg1 + "\\n" + msg2 + "\\n" + msg3 + "\\n" + msg4, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                succes &= importGuiImageToLib(fileName, false, IconFolder);
                            }
                        }
                    }
                    else if (fileName.EndsWith("-opening.gif"))
                    {
                        // A motor set is imported only when all three siblings of the
                        // "-opening.gif" file exist; an incomplete set is skipped without any
                        // message.
                        if (File.Exists(fileName.Replace("-opening.gif", "-opened.gif"))
                            && File.Exists(fileName.Replace("-opening.gif", "-closed.gif"))
                            && File.Exists(fileName.Replace("-opening.gif", "-closing.gif")))
                        {
                            //gewoon iets met vier statussen
                            succes &= importGuiImageToLib(fileName, true, "Motors");
                        }
                    }
                }
                // Shown once after the loop, however many files failed.
                if (!succes)
                {
                    MessageBox.Show(RsmText.GetString("FILE_ERROR"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Duplicates found by importGuiImageToLib are offered for resolution in one
                // dialog, in icon-import mode.
                if (!mDuplicateGuiIcons.IsEmty())
                {
                    ShowDuplicateGuiIconsForm(true);
                }
            }
        }

        /// <summary>
        /// Adds one image set to the library by directory and file name. It returns true when the
        /// set was added or was already present, and false on any other error. A name clash raised
        /// by the library is recorded as a duplicate rather than as a failure.
        /// </summary>
        private Boolean importGuiImageToLib(String onName, Boolean motor, string IconFolder)
        {
            FileInfo fi = new FileInfo(onName);
            try
            {
                // When the check reports the image as already present, nothing is added, but the
                // call still counts as a success.
                if (!GuiImageLibrary.CheckImageInLibrary(fi.DirectoryName, fi.Name, motor, IconFolder))
                {
                    GuiImageLibrary.AddImageToLibrary(fi.DirectoryName, fi.Name, motor, IconFolder, true);
                }
                return true;
            }
            catch (ImageExistInLibraryException)
            {
                // The duplicate is stored by its base name, cut at the last '-'. For example,
                // "Blind-opening.gif" is recorded as "Blind".
                mDuplicateGuiIcons.AddDuplicateImage(fi.DirectoryName,
                    fi.Name.Substring(0, fi.Name.LastIndexOf('-')), motor, IconFolder);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the duplicate-resolution dialog modally over the list collected in
        /// mDuplicateGuiIcons.
        /// </summary>
        private void ShowDuplicateGuiIconsForm(Boolean IconImport)
        {
            FormDuplicateImage fdup = new FormDuplicateImage(mDuplicateGuiIcons, IconImport);
            fdup.ShowDialog();
        }
        #region " GUI "

        /// <summary>
        /// Duplicates the selected GUI, adds the copy to the table, selects the copy in the combo
        /// box, and opens its properties dialog.
        /// </summary>
        private void CopyGuitoolStripButton_Click(object sender, EventArgs e)
        {
            DoipGuiTable gui = (DoipGuiTable)DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index].Clone();
            // The key is reset before AddGUI, and the clone's mKey read after AddGUI is then used
            // to find its entry in the refilled combo box.
            gui.mKey = 0;
            DoipTableManager.Instance.DoipTable.AddGUI(gui);
            fillGuiList();
            foreach (CmbObject o in ListGuitoolStripComboBox.Items)
            {
                if (o.Index == gui.mKey)
                {
                    ListGuitoolStripComboBox.SelectedItem = o;
                    break;
                }
            }
            // Runs with the copy now selected, so the properties dialog edits the new GUI.
            GuiProperties_Click(sender, e);
        }

        /// <summary>
        /// Asks for the kind of GUI to create, checks the licence counts for that kind, and opens
        /// the matching editor. Afterwards it selects whichever GUI key did not exist before.
        /// </summary>
        private void NewGuitoolStripButton_Click(object sender, EventArgs e)
        {
            // Snapshot of the existing keys, used at the end to find the GUI the editor added.
            List<int> oldKeys = new List<int>();
            foreach (int key in DoipTableManager.Instance.DoipTable.guis.Keys)
            {
                oldKeys.Add(key);
            }
            var fng = new be.cyladex.belvevik.forms.gui.FormNewGui(DoipTableManager.Instance.DoipTable);
            fng.ShowDialog();
            if (fng.DialogResult != DialogResult.OK)
            {
                return;
            }
            // The 15100, 15105 and 15111 kinds share FormGui; the 15101 kind uses FormSmartGui or
            // is generated automatically.
            if(fng.mTDS == 15100 || fng.mTDS == 15105 || fng.mTDS == 15111)
            {
                var fg = default(be.cyladex.belvevik.forms.gui.FormGui);

                int nTDS1500 = 0;
                int nTDS1505 = 0;
                int nTDS1504 = 0;
                int nTDS1511 = 0;

                // Counts the licences of each type held in the table. The counts then drop by one
                // for each existing GUI that uses one up.
                foreach (TTLicense license in DoipTableManager.Instance.DoipTable.licenties)
                {
                    switch (license.getType())
                    {
                        case "TDS15100":
                            nTDS1500 += 1;
                            break;
                        case "TDS15104":
                            nTDS1504 += 1;
                            break;
                        case "TDS15105":
                            nTDS1505 += 1;
                            break;
                        case "TDS15111":
                            nTDS1511 += 1;
                            break;
                    }
                }

                foreach (DoipGuiTable item in DoipTableManager.Instance.DoipTable.guis.Values)
                {
                    // A 15105 GUI uses a TDS15105 licence if any is left. Otherwise it uses one
                    // TDS15100 and one TDS15104 licence together. For example, licences 15100×2,
                    // 15104×1, 15105×0 and one existing 15105 GUI leave 15100 = 1 and 15104 = 0.
                    if (item.TDS == 15100)
                        nTDS1500 -= 1;
                    else if (item.TDS == 15105)
                        if(nTDS1505 <= 0 && nTDS1504 > 0 && nTDS1500 > 0)
                        {
                            nTDS1500 -= 1;
                            nTDS1504 -= 1;
                        }
                        else
                            nTDS1505 -= 1;
                }

                // Each branch only shows an information message. The editor is still opened below,
                // whatever the counts are.
                if (fng.mTDS == 15111 && nTDS1511 == 0)
                {
                    TTMessageBox.Show(RsmText.GetString("TDS15111_NEEDED"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (fng.mTDS == 15100 && nTDS1500 <= 0)
                {
                    TTMessageBox.Show(RsmText.GetString("TDS1500_NEEDED"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if(fng.mTDS == 15105)
                {
                    // For a new 15105 GUI with no TDS15105 licence left, a missing TDS15100 is
                    // reported first, then a missing TDS15104.
                    if(nTDS1505 <= 0 && nTDS1500 <= 0)
                    {
                        TTMessageBox.Show(RsmText.GetString("TDS1505_NEEDED"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if(nTDS1505 <= 0 && nTDS1504 <= 0)
                    {
                        TTMessageBox.Show(RsmText.GetString("TDS1504_NEEDED"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // The editor gets this form and the chosen kind; any GUI it adds is found later by
                // the key comparison.
                fg = new be.cyladex.belvevik.forms.gui.FormGui(this, fng.mTDS);

                fg.ShowDialog();
            }
            else if(fng.mTDS == 15101)
            {
                // Each TDS15101 licence adds 5 to the allowance for every centrale in the table
                // whose serial matches the licence's centrale serial. Licences for centrales not
                // in the table add nothing.
                int nTDS1501 = 0;
                foreach (TTLicense license in DoipTableManager.Instance.DoipTable.licenties)
                {
                    if (license.getType().Equals("TDS15101"))
                    {
                        String serial = license.getCentraleSn();
                        for (int i = 0; i < DoipTableManager.Instance.DoipTable.centrales.Count; i++)
                        {
                            if (DoipTableManager.Instance.DoipTable.centrales.Values[i].mSerialNr.Equals(serial))
                            {
                                nTDS1501 += 5;
                            }
                        }
                    }
                }

                int nTDS1501InTable = 0;
                foreach (DoipGuiTable item in DoipTableManager.Instance.DoipTable.guis.Values)
                {
                    if (item.TDS == 15101)
                        nTDS1501InTable += 1;
                }

                if (nTDS1501 == 0)
                {
                    MessageBox.Show(RsmText.GetString("TDS1501_NEEDED"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // The warning appears only when at least one 15101 GUI already exists and the new
                // one would exceed the allowance. For example, an allowance of 5 with 5 existing
                // gives 6 > 5, and answering No cancels the creation.
                if (nTDS1501InTable + 1 > 1 && nTDS1501InTable + 1 > nTDS1501
                    && MessageBox.Show(RsmText.GetString("msbText471").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                var fg = default(be.cyladex.belvevik.forms.gui.FormSmartGui);
                // Manual mode opens the smart-GUI editor; otherwise the GUI is generated by
                // CreateGuiFromServus.
                if (fng.mManual)
                {
                    fg = new be.cyladex.belvevik.forms.gui.FormSmartGui(this);
                    fg.ShowDialog();
                }
                else
                {
                    CreateGuiFromServus();
                }
            }
            fillGuiList();
            // Falls back to the first key when no new key appeared, for example when an editor was
            // closed without adding a GUI.
            if(DoipTableManager.Instance.DoipTable.guis.Count > 0)
            {
                var keynr = DoipTableManager.Instance.DoipTable.guis.Keys[0];
                foreach (int key in DoipTableManager.Instance.DoipTable.guis.Keys)
                {
                    if (!oldKeys.Contains(key))
                    {
                        keynr = key;
                        break;
                    }
                }
                foreach(CmbObject item in ListGuitoolStripComboBox.Items)
                {
                    if (item.Index == keynr)
                    {
                        ListGuitoolStripComboBox.SelectedItem = item;
                        break;
                    }
                }
                // Saved is cleared only when at least one GUI exists, even if nothing new was
                // added.
                Saved = false;
            }
        }

        /// <summary>
        /// Opens the editor for the selected GUI, choosing FormSmartGui for the 15101 kind and
        /// FormGui for all others. It then rebuilds the room list, layout, GUI list and pages, so
        /// any edits show up.
        /// </summary>
        private void GuiProperties_Click(object sender, EventArgs e)
        {
            if(DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index].TDS == 15101)
            {
                var fg = new be.cyladex.belvevik.forms.gui.FormSmartGui(DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index], this, ((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index);
                fg.ShowDialog();
            }
            else
            {
                var fg = new be.cyladex.belvevik.forms.gui.FormGui(DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index], this, ((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index);
                fg.ShowDialog();
            }
            BuildGuiRoomList();
            InitGuiLayOut();
            fillGuiList();
            fillGUIPages();         
            Saved = false;
        }

        /// <summary>
        /// Rebuilds the designer for the newly chosen GUI, then resets the icon filter to lights.
        /// </summary>
        private void ListGuitoolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildGuiRoomList();
            InitGuiLayOut();
            SetDefaultGuiIcons();
            fillGUIPages();
            fillGuiIconList();
            // Checking lights goes through rdbLight_CheckedChanged only when the value actually
            // changes; if it was already checked, the icon list is filled by the line above.
            rdbLight.Checked = true;
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected GUI from the table and deletes its save
        /// folder under mDirName, including its contents.
        /// </summary>
        private void DeleteGuitoolStripButton_Click(object sender, EventArgs e)
        {
            int key = ((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index;
            DoipGuiTable gui = DoipTableManager.Instance.DoipTable.guis[key];
            if (MessageBox.Show(string.Format(RsmText.GetString("msbText13"), gui), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                DoipTableManager.Instance.DoipTable.guis.Remove(key);
                // Any error while deleting the folder is ignored, so the GUI leaves the table even
                // if its folder remains on disk.
                try
                {
                    Directory.Delete(mDirName + "\\" + gui.mSavePath, true);
                }
                catch (Exception)
                {
                    
                }
                fillGuiList();
                fillGUIPages();
                Saved = false;
            }
        }

        private void newGUIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewGuitoolStripButton_Click(sender, e);
        }

        private void EditGuiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GuiProperties_Click(sender, e);
        }

        private void DeleteGuiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteGuitoolStripButton_Click(sender, e);
        }

        #endregion

        #region " GUI + "
        #region "Page"
        /// <summary>
        /// Every page radio button shares this handler; the clicked button itself is passed on to
        /// be activated.
        /// </summary>
        private void PageButton_Click(object sender, EventArgs e)
        {
            SetActivePage(((RadioButton)sender));
        }

        /// <summary>
        /// Moves to the next page, wrapping past the last one to the first. The visible strip of
        /// page buttons scrolls when the target falls outside it.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            int index = 0;
            foreach (RadioButton rdb in mPageButtons)
            {
                if ((int)rdb.Tag == mSelectedPageNr)
                {
                    index = mPageButtons.IndexOf(rdb) + 1;
                    break;
                }
            }
            // For example, with 5 pages and the last one selected, index becomes 5, which equals
            // Count, so it wraps to 0.
            if (index == mPageButtons.Count)
            {
                index = 0;
            }
            // The strip shows mNumberPages buttons starting at mLeftPage. With mLeftPage 2 and
            // mNumberPages 3, indexes 2 to 4 are visible, so index 0 forces the strip to be
            // rebuilt.
            if ((index < mLeftPage) || (index > (mLeftPage + (mNumberPages - 1))))
            {
                AddPageButtons(index, false);
            }
            SetActivePageByIndex(index);
        }

        /// <summary>
        /// Mirror of btnRight_Click: moves to the previous page, wrapping from the first page to
        /// the last.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            int index = 0;
            foreach (RadioButton rdb in mPageButtons)
            {
                if ((int)rdb.Tag == mSelectedPageNr)
                {
                    index = mPageButtons.IndexOf(rdb) - 1;
                    break;
                }
            }
            // Stepping left from index 0 gives -1, which wraps to the last button, Count - 1.
            if (index < 0)
            {
                index = mPageButtons.Count - 1;
            }
            if ((index < mLeftPage) || (index > (mLeftPage + (mNumberPages - 1))))
            {
                AddPageButtons(index, true);
            }
            SetActivePageByIndex(index);
        }
        #endregion

        #region "Select Room and Page"
        private void cmbRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is set while the room list is being changed in code, so this handler does
            // nothing during a rebuild.
            if(mRoomChanging)
            {
                return;
            }
            fillGuiItemsList();
            DoipGuiTable gui = GetActiveGui();

            if (gui.TDS == 15101 && gui.AutoGenerated)
            {
                int floor = guirooms.Keys[cmbRooms.SelectedIndex];
                int pageToSelect = -1;
                foreach(RadioButton rdb in mPageButtons)
                {
                    if ((int)rdb.Tag == floor)
                    {
                        pageToSelect = mPageButtons.IndexOf(rdb);
                        break;
                    }
                }
                if (pageToSelect == -1)
                {
                    if (TTMessageBox.Show(string.Format(RsmText.GetString("msbText76"), cmbRooms.SelectedItem.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // The room is made visible in the visualiser, and the designer is rebuilt
                        // so that a page for it exists; the lookup below then finds that page.
                        foreach (RoomVisual room in mVisualiser.Rooms)
                        {
                            if (room.GetRoomNr() == floor)
                            {
                                room.RoomVisible = true;
                                break;
                            }
                        }
                        mVisualiser.ConfirmChanges();
                        BuildGuiRoomList();
                        InitGuiLayOut();
                        fillGuiList();
                        fillGUIPages();
                        foreach (RadioButton rdb in mPageButtons)
                        {
                            if ((int)rdb.Tag == floor)
                            {
                                pageToSelect = mPageButtons.IndexOf(rdb);
                                break;
                            }
                        }
                        Saved = false;
                    }
                    else 
                    {
                        // If the user declines, the current page is re-selected instead.
                        foreach (RadioButton rdb in mPageButtons)
                        {
                            if ((int)rdb.Tag == mSelectedPageNr)
                            {
                                pageToSelect = mPageButtons.IndexOf(rdb);
                                break;
                            }
                        }
                    }                  
                }
                AddPageButtons(pageToSelect, true);
                SetActivePageByIndex(pageToSelect);
            }
        }
        #endregion
        #endregion

        #region "GUI Icons"
        /// <summary>
        /// Maps the combo index to its category radio button. Index 0 is lights and index 7 is all.
        /// The radio button's CheckedChanged handler then does the actual switch.
        /// </summary>
        private void cmbIcons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while the icon combo boxes are being changed in code.
            if(mIconChanging)
            {
                return;
            }
            switch (((ComboBox)sender).SelectedIndex)
            {
                case 0:
                    rdbLight.Checked = true;
                    break;
                case 1:
                    rdbDevice.Checked = true;
                    break;
                case 2:
                    rdbMood.Checked = true;
                    break;
                case 3:
                    rdbMotor.Checked = true;
                    break;
                case 4:
                    rdbSensors.Checked = true;
                    break;
                case 5:
                    rdbAudio.Checked = true;
                    break;
                case 6:
                    rdbCamera.Checked = true;
                    break;
                case 7:
                    rdbAll.Checked = true;
                    break;
                default:
                    break;
            }
        }

        private void cmbIconsLib_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIconChanging)
            {
                return;
            }
            fillGuiIconList();
        }
        #endregion

        /// <summary>
        /// Refills the icon list only when the combo box and SelectedIcon disagree. Combo index 7
        /// ("all") maps to icon number 0, and any other index maps to index + 1; for example, index
        /// 0 maps to icon 1.
        /// </summary>
        private void tabFunctions_Enter(object sender, EventArgs e)
        {
            int actTDS = cmbIcons.SelectedIndex + 1;
            if (actTDS == 8)
            {
                actTDS = 0;
            }
            if (SelectedIcon != actTDS)
            {
                fillGuiIconList();
            }
        }

        /// <summary>
        /// Uses the same index-to-number mapping as tabFunctions_Enter, but on a mismatch it moves
        /// the combo box to match SelectedIcon.
        /// </summary>
        private void tabControls_Enter(object sender, EventArgs e)
        {
            int actTDS = cmbIcons.SelectedIndex + 1;
            if (actTDS == 8)
            {
                actTDS = 0;
            }
            if (SelectedIcon != actTDS)
            {
                // The combo index is set from the icon number, mapping "all" (0) to the last entry
                // and other icon numbers to their number minus one.
                cmbIcons.SelectedIndex = SelectedIcon == 0 ? 7 : SelectedIcon - 1;
            }
        }

        #region " GUI Images "
        /// <summary>
        /// Lets the user choose a new image for the active button, filtered by the active GUI's
        /// kind. The panel is repainted even when the dialog is cancelled.
        /// </summary>
        private void changeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormImage frmImage = new FormImage(mGuiIcons, mActiveButton, mImg64, GetActiveGui().TDS);
            if (frmImage.ShowDialog() == DialogResult.OK)
            {
                mActiveButton.SetShowImage(true);
            }
            pnlGUI.PaintToBitmap(mActiveButton);
            Saved = false;
        }
        #endregion

        #region " GUI Items "
        private void tsmEditGuiItem_Click(object sender, EventArgs e)
        {
            if (mActiveButton == null)
            {
                return;
            }
            Size sz = GetContentSize();
            DoipGuiTable gui = GetActiveGui();
            FormGuiItem fgi = new FormGuiItem(mActiveButton, sz.Width, sz.Height, this, gui);
            fgi.ShowDialog();
            if (fgi.DialogResult != DialogResult.Cancel && gui.TDS == 15101 && gui.AutoGenerated)
            {
                mVisualiser.SetOptionsForAdres(mActiveButton.mFncSet.GetTTAdres(), mActiveButton.mReadOnly, mActiveButton.GetProtectionID());
            }
            pnlGUI.PaintToBitmap();
            Saved = false;
        }

        /// <summary>
        /// Places a copy of the active button 16 pixels right of and 16 pixels below the original.
        /// Event listeners are attached before the copy is added, so it can be dragged and clicked
        /// at once.
        /// </summary>
        private void copyGuiItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mActiveButton == null)
            {
                return;
            }
            GuiButton button = mActiveButton.Clone();
            button.Left += 16;
            button.Top += 16;
            addEventListeners(button);
            AddGuiItem(button);
            Saved = false;
        }

        /// <summary>
        /// Removes the active button after confirmation and clears mActiveButton, so later edit,
        /// copy and delete actions return early.
        /// </summary>
        private void tsmDeleteGuiItem_Click(object sender, EventArgs e)
        {
            if (mActiveButton == null)
            {
                return;
            }
            if (MessageBox.Show(string.Format(RsmText.GetString("msbText14"), mActiveButton.Text), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                RemoveGuiItem(mActiveButton);
                mActiveButton = null;
                Saved = false;
            }
        }
        #endregion

        #region " Current GUI "

        /// <summary>
        /// The menu item's Tag holds a combo index; setting it raises
        /// ListGuitoolStripComboBox_SelectedIndexChanged, which rebuilds the designer.
        /// </summary>
        private void ActiveGuiMenuItem_Clicked(object sender, EventArgs e)
        {
            int index = System.Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
            ListGuitoolStripComboBox.SelectedIndex = index;
        }

        #endregion

        #region Raster

        /// <summary>
        /// Shows or hides the snap raster, and enables its interval and offset inputs only while it
        /// is shown.
        /// </summary>
        private void tsbShowRaster_Click(object sender, EventArgs e)
        {
            pnlGUI.RasterVisible = tsbShowRaster.Checked;
            tslInterval.Enabled = tsbShowRaster.Checked;
            tslOffsetX.Enabled = tsbShowRaster.Checked;
            tslOffsetY.Enabled = tsbShowRaster.Checked;
            tsnInterval.Enabled = tsbShowRaster.Checked;
            tsnOffsetX.Enabled = tsbShowRaster.Checked;
            tsnOffsetY.Enabled = tsbShowRaster.Checked;
        }

        /// <summary>
        /// Keeps both offsets below the interval. For example, changing the interval from 10 to 5
        /// with OffsetX at 7 resets OffsetX to 0, and the offset maximums become 4.
        /// </summary>
        private void tsnInterval_ValueChanged(object sender, EventArgs e)
        {
            // The offsets are reset before the maximums are lowered, because lowering a
            // NumericUpDown maximum below its value would clamp the value instead.
            if (pnlGUI.OffsetX >= tsnInterval.Value)
            {
                tsnOffsetX.Value = 0;
            }
            if (pnlGUI.OffsetY >= tsnInterval.Value)
            {
                tsnOffsetY.Value = 0;
            }
            pnlGUI.Interval = (int)tsnInterval.Value;
            tsnOffsetX.Maximum = pnlGUI.Interval - 1;
            tsnOffsetY.Maximum = pnlGUI.Interval - 1;
        }

        private void tsnOffsetX_ValueChanged(object sender, EventArgs e)
        {
            pnlGUI.OffsetX = (int)tsnOffsetX.Value;
        }

        private void tsnOffsetY_ValueChanged(object sender, EventArgs e)
        {
            pnlGUI.OffsetY = (int)tsnOffsetY.Value;
        }

        /// <summary>
        /// If the box is left with empty text, the text is restored from the last valid Value.
        /// </summary>
        private void tsnInterval_Leave(object sender, EventArgs e)
        {
            if(tsnInterval.Text.Equals(""))
            {
                tsnInterval.Text = "" + tsnInterval.Value;
            }
        }

        private void tsnOffsetX_Leave(object sender, EventArgs e)
        {
            if (tsnOffsetX.Text.Equals(""))
            {
                tsnOffsetX.Text = "" + tsnOffsetX.Value;
            }
        }

        private void tsnOffsetY_Leave(object sender, EventArgs e)
        {
            if (tsnOffsetY.Text.Equals(""))
            {
                tsnOffsetY.Text = "" + tsnOffsetY.Value;
            }
        }
        #endregion
        
        #region GUI Icons

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so each category handler acts
        /// only for the button that became checked. The all button uses icon number 0.
        /// </summary>
        private void rdbAll_CheckedChanged(object sender, EventArgs e)
        {
            if(!rdbAll.Checked)
            {
                return;
            }
            SetActiveIcon(0, "IconOverview-on", rdbAll);
        }

        private void rdbLight_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbLight.Checked)
            {
                return;
            }
            // Floor-plan GUIs use the plain icon names; the others use the "sg"-prefixed set. The
            // same pattern holds for every category below.
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(1, "Light-on", rdbLight);
            else
                SetActiveIcon(1, "sgLight-on", rdbLight);
        }

        private void rdbDevice_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbDevice.Checked)
            {
                return;
            }
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(2, "Device-on", rdbDevice);
            else
                SetActiveIcon(2, "sgDevice-on", rdbDevice);
        }

        private void rdbMotor_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbMotor.Checked)
            {
                return;
            }
            // Motor is icon number 4, and mood below is 3, matching combo indexes 3 and 2 in
            // cmbIcons_SelectedIndexChanged.
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(4, "Motor-on", rdbMotor);
            else
                SetActiveIcon(4, "sgMotor-on", rdbMotor);
        }

        private void rdbMood_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbMood.Checked)
            {
                return;
            }
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(3, "Moods-on", rdbMood);
            else
                SetActiveIcon(3, "sgMood-on", rdbMood);
        }

        private void rdbSensors_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbSensors.Checked)
            {
                return;
            }
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(5, "Sensor-on", rdbSensors);
            else
                SetActiveIcon(5, "sgSensor-on", rdbSensors);
        }

        private void rdbAudio_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbAudio.Checked)
            {
                return;
            }
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(6, "Audio-on", rdbAudio);
            else
                SetActiveIcon(6, "sgAudio-on", rdbAudio);
        }

        private void rdbCamera_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbCamera.Checked)
            {
                return;
            }
            if (GetActiveGui().IsFloorPlanBased())
                SetActiveIcon(7, "Camera-on", rdbCamera);
            else
                SetActiveIcon(7, "sgCamera-on", rdbCamera);
        }
        #endregion

        #region Drag and Drop

        /// <summary>
        /// Starts a copy-drag of a room item, shown with its default icon and with the drag image's
        /// centre as the grab point.
        /// </summary>
        private void lsvGuiRoomItems_ItemDrag(object sender, ItemDragEventArgs e)
        {
            GuiButton dragButton = ((GuiButton)(lsvGuiRoomItems.SelectedItems[0].Tag));
            GuiIcon icon = imgDefaultIcons[dragButton.mIcon];
            // Icon 4 falls back to default icon 8 when the function set is not a motor set. A
            // function 216 with action 218 uses icon 9 and overrides either choice.
            if((dragButton.mIcon == 4) && (!dragButton.mFncSet.IsMotorFunctionSet))
            {
                icon = imgDefaultIcons[8];
            }
            if(dragButton.mFncSet.mFnc == 216 && dragButton.mFncSet.Act == 218)
            {
                icon = imgDefaultIcons[9];
            }
            // The button takes the size of the chosen icon image before the drag image is built
            // from it.
            dragButton.Size = icon.mImage.Size;
            dragButton.SetImage(icon);
            FrmDrag.SetImage(dragButton.GetImageForDragButton(), dragButton.Size);
            xCor = FrmDrag.Width / 2;
            yCor = FrmDrag.Height / 2;
            FrmDrag.SetMouse(xCor, yCor);
            DoDragDrop((GuiButton)(lsvGuiRoomItems.SelectedItems[0].Tag), DragDropEffects.Copy);
        }

        /// <summary>
        /// Starts a copy-drag of a library icon, grabbed at the centre of its image.
        /// </summary>
        private void lsvGuiIcons_ItemDrag(object sender, ItemDragEventArgs e)
        {
            Image img = ((GuiIcon)(lsvGuiIcons.SelectedItems[0].Tag)).mImage;

            FrmDrag.SetImage(img, img.Size);
            xCor = FrmDrag.Width / 2;
            yCor = FrmDrag.Height / 2;
            FrmDrag.SetMouse(xCor, yCor);
            DoDragDrop((GuiIcon)(lsvGuiIcons.SelectedItems[0].Tag), DragDropEffects.Copy);
        }

        /// <summary>
        /// Forwards a mouse press on a button's label to the button itself. The point is converted
        /// to button coordinates: a label at Left 40, a button at Left 30 and a click at X 5 give X
        /// 15. Any exception, such as a Tag that is not a GuiButton, ends the call quietly.
        /// </summary>
        public void IconButtonLabel_MouseDown(Object sender, MouseEventArgs e)
        {
            try{
                GuiLabel lbl = (GuiLabel)sender;
                IconButton_MouseDown(lbl.Tag, new MouseEventArgs(e.Button, e.Clicks, e.X + lbl.Left - ((GuiButton)lbl.Tag).Left, e.Y + lbl.Top - ((GuiButton)lbl.Tag).Top, e.Delta));
            } catch(Exception) {
                return;
            }
            
        }

        /// <summary>
        /// A left press on the resize corner starts resizing. Any other left press hides the button
        /// and drags it as a move. A right press opens the item context menu.
        /// </summary>
        public void IconButton_MouseDown(Object sender, MouseEventArgs e)
        {
            mActiveButton = (GuiButton)sender;
            if (e.Button == MouseButtons.Left)
            {
                if (mActiveButton.Cursor == Cursors.SizeNWSE)
                {
                    mActiveButton.BringToFront();
                    pnlGUI.PaintToBitmap(mActiveButton);
                    HidePopUpPreview(mActiveButton);
                    mActiveButton.mResizing = true;
                    // Stores the click's distance from the bottom-right corner. For example, a
                    // 64×64 button clicked at (60, 58) gives (4, 6), so resizing keeps that gap
                    // under the cursor.
                    mClickPos = new Point(mActiveButton.Size.Width - e.X, mActiveButton.Size.Height - e.Y);
                    mActiveButton.mScaledWidth = mActiveButton.Size.Width;
                    mActiveButton.mScaledHeight = mActiveButton.Size.Height;
                }
                else
                {
                    pnlGUI.PaintToBitmap(mActiveButton);
                    HidePopUpPreview(mActiveButton);
                    if(mActiveButton.mLabel != null)
                    {
                        mActiveButton.mLabel.Visible = false;
                    }
                    // The button and its label are hidden while the drag image stands in for them.
                    mActiveButton.Visible = false;
                    FrmDrag.SetMouse(e.X, e.Y);
                    GuiButton btn = (GuiButton)sender;
                    if (((GuiButton)sender).Image == null)
                    {
                        FrmDrag.SetImage(btn.GetImageForDragButton(), btn.Size);
                    }
                    else
                    {
                        // A failure to build the drag image from the button falls back to a blank
                        // bitmap of the same size.
                        try
                        {
                            FrmDrag.SetImage(btn.GetImageForDragButton(), btn.Size);
                        }
                        catch (NullReferenceException)
                        {
                            FrmDrag.SetImage(new Bitmap(btn.Width, btn.Height), btn.Size);
                        }
                    }
                    // The press point becomes the grab offset for the drag image, so the button
                    // moves without jumping under the cursor.
                    xCor = e.X;
                    yCor = e.Y;
                    pnlGuiWithIconsRooms.Focus();
                    mActiveButton.DoDragDrop(mActiveButton, DragDropEffects.Move);
                }
            }
            else if ((e.Button == MouseButtons.Right))
            {
                // Copying is disabled for items whose function is 216 with action 218, and enabled
                // for all others.
                if (mActiveButton.mFncSet.mFnc == 216 && mActiveButton.mFncSet.Act == 218)
                {
                    if (cmsGuiItem.Items.Contains(copyGuiItemToolStripMenuItem))
                        copyGuiItemToolStripMenuItem.Enabled = false;
                }
                else
                {
                    if (cmsGuiItem.Items.Contains(copyGuiItemToolStripMenuItem))
                        copyGuiItemToolStripMenuItem.Enabled = true;
                }
                cmsGuiItem.Show(Control.MousePosition);
            }
        }
        #endregion
    }
}
