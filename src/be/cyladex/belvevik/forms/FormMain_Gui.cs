/*
 * Sets up the GUI editor page of the main form. InitGui fills the icon category combos and the
 * room and icon lists. It enables the GUI controls only when the DOIP table holds at least one
 * GUI, and then lays out the first one. InitGuiLayOut reads the GUI chosen in
 * ListGuitoolStripComboBox and adapts the category buttons, icon combo, controls tab, scrolling,
 * export menu items, item context menu and arrow buttons. Which layout it applies depends on
 * whether that GUI is floor-plan based or has TDS 15101. mIconChanging is raised around several
 * programmatic selection changes in the icon combos.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Text;
using be.cyladex.guitable;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using System.Xml.Serialization;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain
    {

        #region methods
        private void InitGui()
        {
            toolTip1.ShowAlways = true;

            ListGuitoolStripComboBox.Items.Clear();
            cmbRooms.Items.Clear();
            lsvGuiRoomItems.Items.Clear();
            cmbIconsLib.Items.Clear();
            cmbIcons.Items.Clear();

            //pg1
            cmbIcons.Items.Add(RsmGui.GetString("Lights"));
            cmbIcons.Items.Add(RsmGui.GetString("Devices"));
            cmbIcons.Items.Add(RsmGui.GetString("Moods"));
            cmbIcons.Items.Add(RsmGui.GetString("Motors"));
            cmbIcons.Items.Add(RsmGui.GetString("Sensors"));
            cmbIcons.Items.Add(RsmGui.GetString("Audio"));
            cmbIcons.Items.Add(RsmGui.GetString("Url"));
            cmbIcons.Items.Add(RsmGui.GetString("All"));
            //pg2
            cmbIconsLib.Items.Add(RsmGui.GetString("Lights"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Devices"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Moods"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Motors"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Sensors"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Audio"));
            cmbIconsLib.Items.Add(RsmGui.GetString("Url"));
            cmbIconsLib.Items.Add(RsmGui.GetString("All"));

            BuildGuiRoomList();
            fillGuiIconList();

            // The library combo selects All while mIconChanging is raised.
            mIconChanging = true;
            cmbIconsLib.SelectedIndex = cmbIconsLib.Items.Count - 1;
            mIconChanging = false;
            // With no GUIs the editor is disabled and InitGuiLayOut is not called, since that
            // method indexes the guis list by the combo's selection.
            if (DoipTableManager.Instance.DoipTable.guis.Count == 0) {
                GuiPropertiestoolStripButton.Enabled = false;
                DeleteGuitoolStripButton.Enabled = false;
                ListGuitoolStripComboBox.Enabled = false;
                spcGuisoft.Enabled = false;
            }
            else {
                // fillGuiList must run before index 0 is selected, and the selection must exist
                // before InitGuiLayOut reads it.
                fillGuiList();
                ListGuitoolStripComboBox.SelectedIndex = 0;
                InitGuiLayOut();
                GuiPropertiestoolStripButton.Enabled = true;
                DeleteGuitoolStripButton.Enabled = true;
                ListGuitoolStripComboBox.Enabled = true;
                spcGuisoft.Enabled = true;
            }

            // The rotate cursor is loaded from the Resources folder under the startup path.
            mRotateCursor = CursorBuilder.GetCursor(Application.StartupPath + @"\Resources\rotate.png", 9, 14);

            // Index 0 is set with the flag raised and the last index with it cleared.
            // InitGuiLayOut may have left seven entries in cmbIcons, and then the last entry is
            // Url rather than All.
            mIconChanging = true;
            cmbIcons.SelectedIndex = 0;
            mIconChanging = false;
            cmbIcons.SelectedIndex = cmbIcons.Items.Count - 1;
        }

        private void InitGuiLayOut()
        {
            // Needs a selected GUI in ListGuitoolStripComboBox, whose CmbObject Index picks the
            // entry in the DOIP table's guis.
            DoipGuiTable g = DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index];

            // The eight category buttons are 57 by 57 pixels in one column at x 0, spaced 59
            // pixels apart from y 55 to y 468.
            rdbLight.AutoSize = false;
            rdbLight.Size = new System.Drawing.Size(57, 57);
            rdbLight.Location = new System.Drawing.Point(0, 55);
            rdbLight.BringToFront();
       
            rdbDevice.AutoSize = false;
            rdbDevice.Size = new System.Drawing.Size(57, 57);
            rdbDevice.Location = new System.Drawing.Point(0, 114);
            rdbDevice.BringToFront();
            
            rdbMood.AutoSize = false;
            rdbMood.Size = new System.Drawing.Size(57, 57);
            rdbMood.Location = new System.Drawing.Point(0, 173);
            rdbMood.BringToFront();
       
            rdbMotor.AutoSize = false;
            rdbMotor.Size = new System.Drawing.Size(57, 57);
            rdbMotor.Location = new System.Drawing.Point(0, 232);
            rdbMotor.BringToFront();
      
            rdbSensors.AutoSize = false;
            rdbSensors.Size = new System.Drawing.Size(57, 57);
            rdbSensors.Location = new System.Drawing.Point(0, 291);
            rdbSensors.BringToFront();
            
            rdbAudio.AutoSize = false;
            rdbAudio.Size = new System.Drawing.Size(57, 57);
            rdbAudio.Location = new System.Drawing.Point(0, 350);
            rdbAudio.BringToFront();
            
            rdbCamera.AutoSize = false;
            rdbCamera.Size = new System.Drawing.Size(57, 57);
            rdbCamera.Location = new System.Drawing.Point(0, 409);
            rdbCamera.BringToFront();

            rdbAll.AutoSize = false;
            rdbAll.Size = new System.Drawing.Size(57, 57);
            rdbAll.Location = new System.Drawing.Point(0, 468);
            rdbAll.BringToFront();

            // cmbIcons is rebuilt with seven categories. All is added back only for floor-plan
            // GUIs, which keeps index 7 valid there.
            cmbIcons.Items.Clear();
            cmbIcons.Items.Add(RsmGui.GetString("Lights"));
            cmbIcons.Items.Add(RsmGui.GetString("Devices"));
            cmbIcons.Items.Add(RsmGui.GetString("Moods"));
            cmbIcons.Items.Add(RsmGui.GetString("Motors"));
            cmbIcons.Items.Add(RsmGui.GetString("Sensors"));
            cmbIcons.Items.Add(RsmGui.GetString("Audio"));
            cmbIcons.Items.Add(RsmGui.GetString("Url"));

            if (g.IsFloorPlanBased())
            {
                if (!tbcGUIItemTabs.TabPages.Contains(tabControls))
                {
                    tbcGUIItemTabs.TabPages.Add(tabControls);
                }
                cmbIcons.Items.Add(RsmGui.GetString("All"));
                mIconChanging = true;
                cmbIcons.SelectedIndex = 7;
                try
                {
                    cmbIconsLib.SelectedIndex = 7;
                }
                catch (Exception) { }
                mIconChanging = false;
                ((ScrollableControl)pnlGUI).AutoScroll = false;
                // TDS 15100 hides transmit and shows GUI file creation; other floor-plan GUIs do
                // the reverse.
                if(g.TDS == 15100){                    
                    transmitToolStripMenuItem.Visible = false;
                    createGUIFilesforActiveGUIToolStripMenuItem.Visible = true;
                    
                }else {
                    transmitToolStripMenuItem.Visible = true;
                    createGUIFilesforActiveGUIToolStripMenuItem.Visible = false;
                }                
                cmsGuiItem.Items.Clear();
                cmsGuiItem.Items.AddRange(new ToolStripItem[] { changeImageToolStripMenuItem, tsmEditGuiItem, copyGuiItemToolStripMenuItem, tsmDeleteGuiItem });

                // The right arrow sits 10 pixels past the GUI width, for example at x 810 for a
                // width of 800. If the description cannot be read, the width stays 1024.
                int guiWidth = 1024;
                try
                {
                    guiWidth = DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index].mGuiDescription.mWidth;
                }
                catch (Exception) { }

                rdbAll.Visible = true;
                btnLeft.Size = new Size(57, 45);
                btnLeft.Location = new Point(67, 0);
                btnLeft.BringToFront();

                btnRight.Size = new Size(57, 45);
                btnRight.Location = new Point(guiWidth + 10, 0);
                btnRight.BringToFront();
            }
            else if (g.TDS == 15101)
            {
                // For TDS 15101 the controls tab is removed, the first category is selected,
                // scrolling is enabled, both export items are shown and the context menu is cut to
                // edit and delete. A GUI that matches neither branch gets only the shared setup,
                // leaving cmbIcons with no selection.
                tbcGUIItemTabs.TabPages.Remove(tabControls);
                mIconChanging = true;
                cmbIcons.SelectedIndex = 0;
                mIconChanging = false;

                ((ScrollableControl)pnlGUI).AutoScroll = true;
                transmitToolStripMenuItem.Visible = true;
                createGUIFilesforActiveGUIToolStripMenuItem.Visible = true;
                cmsGuiItem.Items.Clear();
                cmsGuiItem.Items.AddRange(new ToolStripItem[] { tsmEditGuiItem, tsmDeleteGuiItem });

                rdbAll.Visible = false;
                btnLeft.Size = new Size(57, 45);
                btnLeft.Location = new Point(67, 0);
                btnLeft.BringToFront();

                btnRight.Size = new Size(57, 45);
                btnRight.Location = new Point(293, 0);
                btnRight.BringToFront();
            }
        }
        #endregion

    }
}
