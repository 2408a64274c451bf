/*
 * Switches the main form between its work modes (belvevik, timesoft, cardsoft, guisoft, irsoft,
 * dalisoft), arranging toolbars, menus and panels for the chosen mode. Each mode handler clears
 * the mode buttons' highlight, rebuilds the toolbars through SetToolBars, then calls every
 * Set*Controls method in the same fixed order, so the later calls can override menu visibility set
 * by earlier ones. The shared DoipTableManager.Instance.DoipTable and the selected central unit
 * mCentrale drive the central-unit selector, the creation of interfaces and the transmit controls.
 * The file also resolves OLED icon name clashes after a file read, opens the help documents and
 * handles resizing and the monitor window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.oledtable.oledtable;
using be.cyladex.belvevik.connections;

namespace be.cyladex.belvevik.forms
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Three outcomes come from the dialog: KEEP_FILE overwrites the library icons, KEEP_BOTH
		/// stores the file's icons under suffixed names, and any other result leaves both the
		/// library and the icons in duplicates unchanged.
		/// </summary>
		private void File_OLED_Duplicates_Read(SortedList<string, OLEDIcon> duplicates)
		{
			FormReplaceOLEDIcons formReplaceOLEDIcons = new FormReplaceOLEDIcons(duplicates);
			formReplaceOLEDIcons.ShowDialog();
			bool keepFile = formReplaceOLEDIcons.mResult == FormReplaceOLEDIcons.KEEP_FILE;
			if (keepFile)
			{
				foreach (string name in duplicates.Keys)
				{
					OLEDIcon icon = duplicates[name];
					// The indexer replaces the library entry of the same name instead of throwing
					// as Add would on an existing key.
					OLEDLibrary.mOledIcons[name] = icon;
					icon.Save();
				}
			}
			else
			{
				bool keepBoth = formReplaceOLEDIcons.mResult == FormReplaceOLEDIcons.KEEP_BOTH;
				if (keepBoth)
				{
					SortedList<string, string> renamed = new SortedList<string, string>();
					foreach (string name in duplicates.Keys)
					{
						// Suffixes count up from 1 until the name is free: if "arrow_1" exists but
						// "arrow_2" does not, the icon becomes "arrow_2".
						int suffix = 1;
						string newName;
						for (;;)
						{
							newName = string.Concat(new object[] { name, "_", suffix });
							bool nameFree = !OLEDLibrary.mOledIcons.ContainsKey(newName);
							if (nameFree)
							{
								break;
							}
							suffix++;
						}
						// renamed maps each old name to its new name so the button pass below can
						// redirect references; the keys of duplicates are unique, so Add cannot
						// meet a repeated key.
						renamed.Add(name, newName);
						OLEDIcon icon = duplicates[name];
						icon.mName = newName;
						// Adding each renamed icon to the library before the next loop means the
						// next suffix search sees it, so two clashes never get the same new name.
						OLEDLibrary.mOledIcons.Add(newName, icon);
						icon.Save();
					}
					// Every button on every page of every OLED interface whose image name is an
					// old duplicate name is pointed at the suffixed name.
					foreach (InputInterface inputInterface in DoipTableManager.Instance.DoipTable.iinterfaces.Values)
					{
						bool isOled = inputInterface is AURUS_OLED_Interface;
						if (isOled)
						{
							bool hasTable = ((AURUS_OLED_Interface)inputInterface).mOledTable != null;
							// OLED interfaces with no table are given an empty OLEDTable instead
							// of being scanned.
							if (hasTable)
							{
								for (int i = 0; i < ((AURUS_OLED_Interface)inputInterface).mOledTable.mPages.Length; i++)
								{
									OLEDPage oledpage = ((AURUS_OLED_Interface)inputInterface).mOledTable.mPages[i];
									for (int j = 0; j < oledpage.mButtons.Length; j++)
									{
										// The null check comes first because
										// SortedList.ContainsKey throws on a null key.
										bool rename = oledpage.mButtons[j].mImageName != null && renamed.ContainsKey(oledpage.mButtons[j].mImageName);
										if (rename)
										{
											oledpage.mButtons[j].mImageName = renamed[oledpage.mButtons[j].mImageName];
										}
									}
								}
							}
							else
							{
								((AURUS_OLED_Interface)inputInterface).mOledTable = new OLEDTable();
							}
						}
					}
				}
			}
		}

		private void nbtl_GUI_Button_V1_Read(int skin, GuiButton gb, DoipTable tabel)
		{
			CheckGuiButtonPopUpSize(skin, gb, tabel);
		}

		/// <summary>
		/// The button that uses the image is stored together with its duplicate entry.
		/// </summary>
		private void nbtl_GUI_Duplicate_Image_Read(GuiButton gb, string dir, string name, bool motor, string ImageIcon)
		{
			mDuplicateGuiIcons.AddDuplicateImage(dir, name, motor, ImageIcon, gb);
		}

		private void FormMain_Activated(object sender, EventArgs e)
		{
			// The list is rebuilt only when it is shown and an update is pending; mUpdateList is
			// cleared first, so one pending update leads to one rebuild.
			bool refresh = HList && mUpdateList;
			if (refresh)
			{
				mUpdateList = false;
				FillHList();
			}
		}

		private void FormMain_ResizeBegin(object sender, EventArgs e)
		{
			bool timesoftActive = tsbTimesoft.Checked;
			if (timesoftActive)
			{
				// Only timesoft tracks the resize; ResizeEnd clears the flag and then calls
				// tlpWeek_Resize once with null arguments.
				mResizeBusy = true;
			}
		}

		private void FormMain_ResizeEnd(object sender, EventArgs e)
		{
			bool timesoftActive = tsbTimesoft.Checked;
			if (timesoftActive)
			{
				mResizeBusy = false;
				tlpWeek_Resize(null, null);
			}
			bool guisoftActive = tsbGuisoft.Checked;
			if (guisoftActive)
			{
				// Guisoft recalculates its scrollbars at the end of a drag as well as on every
				// size change.
				RecalculateScrollbars();
			}
		}

		/// <summary>
		/// Maximising and restoring change the size without raising ResizeBegin or ResizeEnd, so
		/// this handler also covers guisoft for those.
		/// </summary>
		private void FormMain_SizeChanged(object sender, EventArgs e)
		{
			bool guisoftActive = tsbGuisoft.Checked;
			if (guisoftActive)
			{
				RecalculateScrollbars();
			}
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The technical GUI is hidden before the modal dialog opens, as it is in most of the
			// handlers below.
			SetTechGuiInvisible();
			new FormPrint(this).ShowDialog();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			new AboutBox().ShowDialog();
		}

		private void technicalHandbookToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The document path comes from the "Docs" resource set in the assembly that holds
			// BelvevikNames; the first FormDocumentation argument differs per help entry.
			global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
			new FormDocumentation(2, resourceManager.GetString("Tech_HBook")).Show();
		}

		private void dataSheetsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
			new FormDocumentation(1, resourceManager.GetString("Data_Sheets")).Show();
		}

		private void releaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
			new FormDocumentation(3, resourceManager.GetString("Release_Notes")).Show();
		}

		private void releaseNotesToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Unlike the other help entries, this one passes a literal file name instead of a
			// resource string.
			new FormDocumentation(4, "Release notes.pdf").Show();
		}

		/// <summary>
		/// Every mode toolbar is first hidden and taken out of the top panel, then only the chosen
		/// mode's toolbar is put back; tstGeneral stays in the panel and is only hidden and shown
		/// again. A mode string matching none of the tested values, such as "irsoft" or "dalisoft",
		/// leaves just the general toolbar.
		/// </summary>
		private void SetToolBars(string mode)
		{
			SuspendLayout();
			// The panel's own layout stacks its rows and sets its height; sized automatically, Mono
			// gives it the height of one row whenever the container lays out again.
			toolStripContainer1.TopToolStripPanel.AutoSize = false;
			tstGeneral.Visible = false;
			tstCentralUnit.Visible = false;
			tstBelvevik.Visible = false;
			tstTimesoft.Visible = false;
			tstCardSoft.Visible = false;
			tstGuisoft.Visible = false;
			tstGuiRaster.Visible = false;
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstCentralUnit);
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstBelvevik);
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstTimesoft);
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstCardSoft);
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstGuisoft);
			toolStripContainer1.TopToolStripPanel.Controls.Remove(tstGuiRaster);
			menuStrip1.Top = 0;
			menuStrip1.Left = 0;
			// The general toolbar sits 3 px in from the menu's left edge and 1 px under it; each
			// mode toolbar goes on the same row, 3 px right of it.
			tstGeneral.Left = menuStrip1.Left + 3;
			tstGeneral.Top = menuStrip1.Bottom + 1;
			tstGeneral.Visible = true;
			bool isBelvevik = mode.Equals("belvevik");
			if (isBelvevik)
			{
				tstBelvevik.Left = tstGeneral.Right + 3;
				tstBelvevik.Top = tstGeneral.Top;
				tstBelvevik.Visible = true;
				toolStripContainer1.TopToolStripPanel.Controls.Add(tstBelvevik);
			}
			else
			{
				bool isTimesoft = mode.Equals("timesoft");
				if (isTimesoft)
				{
					tstTimesoft.Left = tstGeneral.Right + 3;
					tstTimesoft.Top = tstGeneral.Top;
					tstTimesoft.Visible = true;
					toolStripContainer1.TopToolStripPanel.Controls.Add(tstTimesoft);
				}
				else
				{
					bool isCardsoft = mode.Equals("cardsoft");
					if (isCardsoft)
					{
						tstCardSoft.Left = tstGeneral.Right + 3;
						tstCardSoft.Top = tstGeneral.Top;
						tstCardSoft.Visible = true;
						toolStripContainer1.TopToolStripPanel.Controls.Add(tstCardSoft);
					}
					else
					{
						bool isGuisoft = mode.Equals("guisoft");
						if (isGuisoft)
						{
							tstGuisoft.Left = tstGeneral.Right + 3;
							tstGuisoft.Top = tstGeneral.Top;
							tstGuisoft.Visible = true;
							toolStripContainer1.TopToolStripPanel.Controls.Add(tstGuisoft);
							tstGuiRaster.Left = tstGeneral.Right + 3;
							// In guisoft the raster toolbar forms a second row, starting at the
							// general toolbar's bottom edge.
							tstGuiRaster.Top = tstGeneral.Bottom;
							tstGuiRaster.Visible = true;
							toolStripContainer1.TopToolStripPanel.Controls.Add(tstGuiRaster);
						}
					}
				}
			}
			// CheckLocation is true because the selector was already removed from the panel a few
			// lines above.
			SetCentralUnitToolBar(true, mode);
			ResumeLayout();
		}

		/// <summary>
		/// Does nothing unless belvevik or timesoft is the checked mode.
		/// </summary>
		private void SetCentralUnitToolBar(bool CheckLocation)
		{
			bool belvevikActive = tsbBelvevik.Checked;
			if (belvevikActive)
			{
				SetCentralUnitToolBar(CheckLocation, "belvevik");
			}
			else
			{
				bool timesoftActive = tsbTimesoft.Checked;
				if (timesoftActive)
				{
					SetCentralUnitToolBar(CheckLocation, "timesoft");
				}
			}
		}

		/// <summary>
		/// Shows the central-unit selector only in belvevik or timesoft, and only when there is more
		/// than one central unit. It sits right of that mode's toolbar.
		/// </summary>
		private void SetCentralUnitToolBar(bool CheckLocation, string mode)
		{
			// With CheckLocation false, the path taken after the hardware dialog, the selector is
			// taken out of the panel before it is placed again; when it then turns out to be
			// unneeded it stays out and hidden.
			bool removeToolBar = !CheckLocation && toolStripContainer1.TopToolStripPanel.Controls.Contains(tstCentralUnit);
			if (removeToolBar)
			{
				toolStripContainer1.TopToolStripPanel.Controls.Remove(tstCentralUnit);
			}
			bool isBelvevik = mode.Equals("belvevik");
			if (isBelvevik)
			{
				tstCentralUnit.Left = tstBelvevik.Right + 3;
				tstCentralUnit.Top = tstGeneral.Top;
				// With two central units the count is 2 > 1 and the selector is shown; with one
				// unit, or no table loaded, it is hidden.
				bool multipleUnits = DoipTableManager.Instance.DoipTable != null && DoipTableManager.Instance.DoipTable.centrales.Count > 1;
				if (multipleUnits)
				{
					// The list is kept 16 px narrower than its toolbar.
					ListCentralUnits.Width = tstCentralUnit.Width - 16;
					tstCentralUnit.Visible = true;
					toolStripContainer1.TopToolStripPanel.Controls.Add(tstCentralUnit);
				}
				else
				{
					tstCentralUnit.Visible = false;
				}
			}
			else
			{
				bool isTimesoft = mode.Equals("timesoft");
				if (isTimesoft)
				{
					tstCentralUnit.Left = tstTimesoft.Right + 3;
					tstCentralUnit.Top = tstGeneral.Top;
					bool multipleUnits = DoipTableManager.Instance.DoipTable != null && DoipTableManager.Instance.DoipTable.centrales.Count > 1;
					if (multipleUnits)
					{
						ListCentralUnits.Width = tstCentralUnit.Width - 16;
						tstCentralUnit.Visible = true;
						toolStripContainer1.TopToolStripPanel.Controls.Add(tstCentralUnit);
					}
					else
					{
						tstCentralUnit.Visible = false;
					}
				}
				else
				{
					tstCentralUnit.Visible = false;
				}
			}
		}

		private void tsbBelvevik_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			ClearModeButtonsBackground();
			// Only the active mode's button gets the "on" image; ClearModeButtonsBackground has
			// just cleared the others.
			tsbBelvevik.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
			SetToolBars("belvevik");
			SetBelveVikControls(true);
			SetTimeSoftControls(false);
			SetCardSoftControls(false);
			SetGuiSoftControls(false);
			SetAlbeNorControls(false);
			SetDaliSoftControls(false);
			picLogo.BackgroundImage = null;
			picLogo.BackColor = Color.White;
			// The production and huge-project menus are visible only when ClsGlb.AT_CYLADEX is
			// true.
			bool inHouse = ClsGlb.AT_CYLADEX;
			if (inHouse)
			{
				productionToolStripMenuItem.Visible = true;
				hUGEPROJECTToolStripMenuItem.Visible = true;
			}
			else
			{
				productionToolStripMenuItem.Visible = false;
				hUGEPROJECTToolStripMenuItem.Visible = false;
			}
			// Belvevik shows both transmit and receive.
			ShowAndEnableTransmit(true, true);
			tsmCentralUnits.Visible = true;
		}

		private void SetBelveVikControls(bool active)
		{
			// Every menu here follows active, while the hierarchic list and monitor items below
			// are reset no matter the value.
			tsbBelvevik.Checked = active;
			editToolStripMenuItem.Visible = active;
			inputsOtherToolStripMenuItem.Visible = active;
			roomsToolStripMenuItem.Visible = active;
			outputsToolStripMenuItem.Visible = active;
			functionsToolStripMenuItem.Visible = active;
			technicalGUIToolStripMenuItem.Visible = active;
			picLogo.Visible = active;
			hierarchiclistToolStripMenuItem.Visible = active;
			LicensestoolStripMenuItem.Visible = active;
			iPCamerasToolStripMenuItem.Visible = active;
			usersToolStripMenuItem.Visible = active;
			// These are hidden and reset even when belvevik is being activated.
			HierarchicList.Checked = false;
			monitorToolStripMenuItem.Visible = false;
			tsbMonitor.Visible = false;
			trvList.Visible = false;
			// HList false stops FormMain_Activated and ListCentralUnits_SelectedIndexChanged from
			// refilling the list until it is enabled again.
			HList = false;
		}

		private void SetTimeSoftControls(bool active)
		{
			tsbTimesoft.Checked = active;
			editClocksToolStripMenuItem.Visible = active;
			viewToolStripMenuItem.Visible = active;
			spcTimesoft.Visible = active;
			importClocksToolStripMenuItem.Visible = active;
		}

		/// <summary>
		/// The users menu is made visible whatever the mode. Every mode handler calls this after
		/// SetBelveVikControls, so the users menu ends up visible in all of them.
		/// </summary>
		private void SetCardSoftControls(bool active)
		{
			tsbCardsoft.Checked = active;
			usersToolStripMenuItem.Visible = true;
			editCardsToolStripMenuItem.Visible = false;
			pnlCardSoft.Visible = active;
			importCardsToolStripMenuItem.Visible = false;
		}

		private void SetGuiSoftControls(bool active)
		{
			tsbGuisoft.Checked = active;
			editGuiToolStripMenuItem1.Visible = active;
			spcGuisoft.Visible = active;
			importGUIImagesgifToolStripMenuItem.Visible = active;
			createGUIFilesforActiveGUIToolStripMenuItem.Visible = active;
		}

		private void SetAlbeNorControls(bool active)
		{
			tsbAlbeNor.Checked = active;
			tsmEditIrdb.Visible = active;
			pnlAlbeNor.Visible = active;
			importIrdbToolStripMenuItem.Visible = false;
			// Hiding clears the panel's controls. Coming back through tsbIRsoft_Click or
			// GotoAlbeNor fills it again.
			bool hide = !active;
			if (hide)
			{
				pnlAlbeNor.ClearControls();
			}
		}

		private void SetDaliSoftControls(bool active)
		{
			tsbDaliSoft.Checked = active;
			// This is inverted: the extra menu is visible in every mode except dalisoft.
			extraToolStripMenuItem.Visible = !active;
			ucDaliAddressing1.Visible = active;
		}

		private void ClearModeButtonsBackground()
		{
			tsbBelvevik.BackgroundImage = null;
			tsbTimesoft.BackgroundImage = null;
			tsbCardsoft.BackgroundImage = null;
			tsbGuisoft.BackgroundImage = null;
			tsbAlbeNor.BackgroundImage = null;
			tsbDaliSoft.BackgroundImage = null;
		}

		private void tsbTimesoft_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			ClearModeButtonsBackground();
			tsbTimesoft.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
			SetToolBars("timesoft");
			// The date picker is reset to today before WeekChanged, so timesoft always opens on
			// the current week.
			dateTimePicker1.Value = DateTime.Now.Date;
			WeekChanged();
			SetBelveVikControls(false);
			SetTimeSoftControls(true);
			SetCardSoftControls(false);
			SetGuiSoftControls(false);
			SetAlbeNorControls(false);
			SetDaliSoftControls(false);
			// mInitTimeSoft stays true while the options are applied and the clock list is
			// ensured, and is cleared before the view is built.
			mInitTimeSoft = true;
			Cursor = Cursors.WaitCursor;
			SetTimeSoftOptions();
			bool noClocks = DoipTableManager.Instance.DoipTable.clocks == null;
			if (noClocks)
			{
				// A null clock list is replaced by an empty one so the view code that follows has
				// a list to read.
				DoipTableManager.Instance.DoipTable.clocks = new SortedList<int, TTClockLine>();
			}
			mInitTimeSoft = false;
			tsbAllClocks.Checked = true;
			SetViewMode(0);
			UpdateAll();
			Cursor = Cursors.Default;
			ShowAndEnableTransmit(true, true);
			tsmCentralUnits.Visible = true;
		}

		private void tsbCardsoft_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			ClearModeButtonsBackground();
			tsbCardsoft.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
			SetToolBars("cardsoft");
			SetBelveVikControls(false);
			SetTimeSoftControls(false);
			SetCardSoftControls(true);
			SetGuiSoftControls(false);
			SetAlbeNorControls(false);
			SetDaliSoftControls(false);
			// InitCardSoft runs before the card list is ensured, so the empty list is created only
			// afterwards.
			InitCardSoft();
			bool noCards = DoipTableManager.Instance.DoipTable.cards == null;
			if (noCards)
			{
				DoipTableManager.Instance.DoipTable.cards = new List<TTCard>();
			}
			ShowAndEnableTransmit(true, true);
			tsmCentralUnits.Visible = true;
		}

		private void tsbGuisoft_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			// Join blocks until the background GUI thread ends; the wait cursor is set only if it
			// was still running.
			bool busy = GuiThread.IsAlive;
			if (busy)
			{
				Cursor = Cursors.WaitCursor;
			}
			GuiThread.Join();
			Cursor = Cursors.Default;
			bool createGui = false;
			bool noGuiTable = DoipTableManager.Instance.DoipTable.guis == null;
			if (noGuiTable)
			{
				DoipTableManager.Instance.DoipTable.guis = new SortedList<int, DoipGuiTable>();
			}
			bool noGuis = DoipTableManager.Instance.DoipTable.guis.Count == 0;
			if (noGuis)
			{
				// With no GUIs the user is asked to create one; Cancel returns with the current
				// mode untouched.
				bool confirmed = MessageBox.Show(RsmText.GetString("msbText17"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK;
				if (confirmed)
				{
					createGui = true;
				}
				else
				{
					return;
				}
			}
			if (createGui)
			{
				NewGuitoolStripButton_Click(sender, e);
			}
			// The count is read again after the create call; if it is still zero no mode switch
			// happens.
			bool stillNoGuis = DoipTableManager.Instance.DoipTable.guis.Count == 0;
			if (!stillNoGuis)
			{
				ClearModeButtonsBackground();
				tsbGuisoft.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
				SetToolBars("guisoft");
				SetBelveVikControls(false);
				SetTimeSoftControls(false);
				SetCardSoftControls(false);
				SetGuiSoftControls(true);
				SetAlbeNorControls(false);
				SetDaliSoftControls(false);
				// SetBelveVikControls(false) has just hidden these two menus, so they are shown
				// again for this mode.
				iPCamerasToolStripMenuItem.Visible = true;
				LicensestoolStripMenuItem.Visible = true;
				InitGui();
				// Transmit is offered only in the menu: the helper shows the Transmit button and
				// the next line hides it again.
				ShowAndEnableTransmit(true, false);
				Transmit.Visible = false;
				tsmCentralUnits.Visible = false;
			}
		}

		private void tsbIRsoft_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			ClearModeButtonsBackground();
			tsbAlbeNor.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
			SetToolBars("irsoft");
			SetBelveVikControls(false);
			SetTimeSoftControls(false);
			SetCardSoftControls(false);
			SetGuiSoftControls(false);
			// Shown after SetBelveVikControls(false) hid it.
			editToolStripMenuItem.Visible = true;
			SetAlbeNorControls(true);
			SetDaliSoftControls(false);
			// Receive is hidden here; the enabled state of transmit then follows
			// pnlAlbeNor_SelectedInterfaceChanged.
			ShowAndEnableTransmit(true, false);
			// A null sender means GotoAlbeNor called this. That caller activates the panel with a
			// specific interface right after, so the call here is skipped.
			bool fromButton = sender != null;
			if (fromButton)
			{
				pnlAlbeNor.ActivateIRsoft(null, DoipTableManager.Instance.DoipTable, GetTdsPortList());
			}
			tsmCentralUnits.Visible = false;
		}

		private void tsbDaliSoft_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			ClearModeButtonsBackground();
			tsbDaliSoft.BackgroundImage = (Image)RsmPic.GetObject("BelvevikSuiteButtonOn");
			SetToolBars("dalisoft");
			SetBelveVikControls(false);
			SetTimeSoftControls(false);
			SetCardSoftControls(false);
			SetGuiSoftControls(false);
			SetAlbeNorControls(false);
			SetDaliSoftControls(true);
			// Passing false twice hides the communication menu and the Transmit button altogether.
			ShowAndEnableTransmit(false, false);
			tsmCentralUnits.Visible = false;
		}

		public SortedList<int, TdsPortWrapper> GetTdsPortList()
		{
			return mConnector.GetTdsPortList();
		}

		internal void GotoAlbeNor(InputInterface mIInterface)
		{
			// The mode switch and the panel activation run inside one layout suspension, so the
			// panel is filled only once, with the given interface.
			SuspendLayout();
			tsbIRsoft_Click(null, null);
			pnlAlbeNor.ActivateIRsoft(mIInterface, DoipTableManager.Instance.DoipTable, GetTdsPortList());
			ResumeLayout();
		}

		private void ShowAndEnableTransmit(bool showTransmit, bool showReceive)
		{
			// When both flags are false only the visibility changes; otherwise both transmit
			// controls are re-enabled, undoing any disable from
			// pnlAlbeNor_SelectedInterfaceChanged.
			bool hideAll = !showTransmit && !showReceive;
			if (hideAll)
			{
				communicationToolStripMenuItem1.Visible = false;
				Transmit.Visible = false;
			}
			else
			{
				communicationToolStripMenuItem1.Visible = true;
				transmitToolStripMenuItem.Visible = true;
				receiveToolStripMenuItem.Visible = showReceive;
				Transmit.Visible = true;
				transmitToolStripMenuItem.Enabled = true;
				Transmit.Enabled = true;
			}
		}

		private void ListCentralUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			bool hasSelection = ListCentralUnits.SelectedItem != null;
			if (hasSelection)
			{
				// The CmbObject's Index selects the entry in centrales; FncSelector receives that
				// unit's number.
				int index = ((CmbObject)ListCentralUnits.SelectedItem).Index;
				mCentrale = DoipTableManager.Instance.DoipTable.centrales[index];
				FncSelector.mCentrale = mCentrale.mNr;
				FillThermostatViewMenu();
				bool timesoftActive = tsbTimesoft.Checked;
				if (timesoftActive)
				{
					SetViewMode(0);
				}
				else
				{
					bool listShown = HList;
					if (listShown)
					{
						FillHList();
					}
				}
			}
			// This check runs even with no selection, against the mCentrale set before; if no
			// connection matches, both controls keep their current enabled state.
			foreach (CentraleConnection centraleConnection in mConnector.GetConnections())
			{
				bool sameCentral = mCentrale == centraleConnection.mCentral;
				if (sameCentral)
				{
					bool notRunning = centraleConnection.ConnectionStatus != ConnectionStatus.RUNNING;
					if (notRunning)
					{
						technicalGUIToolStripMenuItem.Enabled = false;
						tsbDiagnostics1.Enabled = false;
						SetTechGuiInvisible();
					}
					else
					{
						technicalGUIToolStripMenuItem.Enabled = true;
						tsbDiagnostics1.Enabled = true;
					}
				}
			}
		}

		private void tsmCentralUnits_Click(object sender, EventArgs e)
		{
			SetTechGuiInvisible();
			// The unit number is read before the dialog and passed to FillCentralUnits afterwards.
			int nr = mCentrale.mNr;
			new FormHardware(this).ShowDialog();
			Cursor = Cursors.WaitCursor;
			// DoEvents lets the wait cursor appear before the list is refilled.
			Application.DoEvents();
			FillCentralUnits(nr);
			SetCentralUnitToolBar(false);
			// The configuration is marked unsaved whatever the hardware dialog returned.
			Saved = false;
			Cursor = Cursors.Default;
			Application.DoEvents();
		}

		private void technicalGUIToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeTechGuiVisible();
		}

		private void tsbMonitor_Click(object sender, EventArgs e)
		{
			monitorToolStripMenuItem.Checked = true;
			tsbMonitor.Checked = true;
			mFrmMonitor.Show();
		}

		private void monitorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsbMonitor_Click(sender, e);
		}

		public void MonitorClosed()
		{
			// This clears the two checkmarks that tsbMonitor_Click sets.
			tsbMonitor.Checked = false;
			monitorToolStripMenuItem.Checked = false;
		}

		private void tsmEditIrdb_Click(object sender, EventArgs e)
		{
			pnlAlbeNor.tsmEditIrdb_Click();
		}

		private void importIrdbToolStripMenuItem_Click(object sender, EventArgs e)
		{
			pnlAlbeNor.importIrdbToolStripMenuItem_Click();
		}

		private void pnlAlbeNor_SaveNeeded()
		{
			Saved = false;
		}

		private void pnlAlbeNor_SelectedInterfaceChanged(InputInterface inputInterface)
		{
			// Transmit is disabled with no interface selected or with an AC or GSM interface.
			bool cannotTransmit = inputInterface == null || inputInterface.Kind == Interfaces.AC_INTERFACE || inputInterface.Kind == Interfaces.GSM_INTERFACE;
			if (cannotTransmit)
			{
				transmitToolStripMenuItem.Enabled = false;
				Transmit.Enabled = false;
			}
			else
			{
				Transmit.Enabled = true;
				transmitToolStripMenuItem.Enabled = true;
			}
		}

		private InputInterface pnlIRsoft_NewInterfaceEventListener(List<InterfaceGroup> interfaces)
		{
			// -1 means the selection was cancelled or refused, and then null is returned with
			// nothing added.
			int interfaceType = ShowFormSelectInterface(interfaces, 200, false, RsmList.GetString("msbText1"));
			bool cancelled = interfaceType == -1;
			InputInterface result;
			if (cancelled)
			{
				result = null;
			}
			else
			{
				InputInterface inputInterface = DoipTableManager.Instance.DoipTable.CreateInterface(interfaceType, mCentrale);
				// The count is taken before the new interface is added, so it covers only existing
				// interfaces of the same runtime type.
				int sameTypeCount = DoipTableManager.Instance.DoipTable.iinterfaces.Where(delegate(KeyValuePair<int, InputInterface> x)
				{
					return x.Value.GetType() == inputInterface.GetType();
				}).Count<KeyValuePair<int, InputInterface>>();
				bool hasSameType = sameTypeCount > 0;
				if (hasSameType)
				{
					// The first interface of a type keeps its default name. With two "IR"
					// interfaces the first try is "IR 3"; because the test uses StartsWith, an
					// existing "IR 30" also blocks "IR 3" and the name becomes "IR 4".
					int number = sameTypeCount + 1;
					string newName = inputInterface.Name + " " + number.ToString();
					for (;;)
					{
						bool nameFree = !DoipTableManager.Instance.DoipTable.iinterfaces.Any(delegate(KeyValuePair<int, InputInterface> x)
						{
							return x.Value.Name.StartsWith(newName);
						});
						if (nameFree)
						{
							break;
						}
						number++;
						newName = inputInterface.Name + " " + number.ToString();
					}
					inputInterface.Name = newName;
				}
				// The interface is stored under the hash code of its Address.
				DoipTableManager.Instance.DoipTable.iinterfaces.Add(inputInterface.Address.GetHashCode(), inputInterface);
				result = inputInterface;
			}
			return result;
		}

		internal int ShowFormSelectInterface(List<InterfaceGroup> list, int height, bool output, string errorMessage)
		{
			// The free-interface check comes before the dialog, so a full central unit shows
			// errorMessage without offering a choice.
			bool noFreeInterface = !DoipTableManager.Instance.DoipTable.InterfaceFree(mCentrale, output);
			int result;
			if (noFreeInterface)
			{
				MessageBox.Show(errorMessage, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				result = -1;
			}
			else
			{
				FormSelectInterface formSelectInterface = new FormSelectInterface(list, RsmList.GetString("SelectInterface"), RsmList.GetString("InterfaceTypes"), height);
				bool confirmed = formSelectInterface.ShowDialog() == DialogResult.OK;
				if (confirmed)
				{
					// For a central of mType 6 that needs an output, the chosen type is checked
					// once more with PicosOutputFree and refused with the same message.
					bool picosFull = mCentrale.mType == 6 && output && !DoipTableManager.Instance.DoipTable.PicosOutputFree(mCentrale.mNr, formSelectInterface.GetInterfaceType());
					if (picosFull)
					{
						MessageBox.Show(errorMessage, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = -1;
					}
					else
					{
						result = formSelectInterface.GetInterfaceType();
					}
				}
				else
				{
					result = -1;
				}
			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			// The designer components are disposed only when disposing is true; the base class is
			// called in both cases.
			bool disposeComponents = disposing && components != null;
			if (disposeComponents)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
