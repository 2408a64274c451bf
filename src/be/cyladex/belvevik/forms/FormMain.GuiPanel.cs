/*
 * Runs the button-designer panel, the GUI export and the clock view of the main form. Dragging a
 * button's rotation point turns it: MouseDown starts the turn and MouseUp adds the dragged angle
 * to the button. Buttons that share an icon form a column that starts at top 25 and left 15 with a
 * 32-pixel step, so every insert, move or removal shifts the other buttons in that column. Pop-up
 * sizes come from per-skin tables keyed by function code. The clock members share mSelectedClock,
 * mViewMode, mCentrale and mSensor with the day panels and the clock tree, and all members read
 * and write the table in DoipTableManager.Instance.DoipTable.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Management;
using System.Collections.Generic;
using NBTTABLE;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.guitable.guitable;
using be.cyladex.belvevik;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.belvevik.forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.belvevik.forms.gui;

namespace be.cyladex.belvevik.forms {
	public partial class FormMain {

        /// <summary>
        /// Starts a turn only when the press lands on the active button's rotation point. The image
        /// and size are saved first, and the pop-up is hidden while the button stays the
        /// highlighted control of the panel bitmap.
        /// </summary>
        private void pnlGUI_MouseDown(object sender, MouseEventArgs e) {
            if (mActiveButton != null) {
                if (mActiveButton.IsRotationPoint(e.Location)) {
                    mActiveButton.BringToFront();
                    mActiveButton.CalculteRotationVars();
                    mActiveButton.mRotating = true;

                    mOriginalImage = mActiveButton.Image;
                    mOriginalSize = mActiveButton.Size;
                    pnlGUI.PaintToBitmap(mActiveButton, true);
                    HidePopUpPreview(mActiveButton, true);
                }
            }
        }

        /// <summary>
        /// Ends a turn by adding the angle dragged so far to mAngle and setting it back to 0, so
        /// the next turn starts from the stored angle. When a button is active, the panel bitmap is
        /// repainted without a highlighted control even if no turn was under way.
        /// </summary>
        private void pnlGUI_MouseUp(object sender, MouseEventArgs e) {
            if (mActiveButton != null) {
                if (mActiveButton.mRotating) {
                    mActiveButton.mRotating = false;
                    mActiveButton.mAngle += mActiveButton.mAngleWhileRotating;

                    // A press on the rotation point with no drag gives an angle of 0, which leaves
                    // the Saved flag as it was.
                    if (mActiveButton.mAngleWhileRotating != 0) {
                        Saved = false;
                    }


                    mActiveButton.mAngleWhileRotating = 0;
                    mActiveButton.Invalidate();
                }
                pnlGUI.PaintToBitmap(null, true);
            }
        }

        /// <summary>
        /// Hides the pop-up of the button that is being pressed, which stays the active control.
        /// </summary>
        public void HidePopUpPreview(GuiButton gi) {
            HidePopUpPreview(gi, true);
        }

        /// <summary>
        /// Removes the pop-up unless it should stay open. That happens when the button is not
        /// default-open, or when SelectedIcon is 0 and not every pop-up is default-open. For
        /// example, with mDefaultOpen true and SelectedIcon 3 the pop-up stays. ControlStillActive
        /// chooses whether the repaint keeps gi highlighted or highlights nothing.
        /// </summary>
        public void HidePopUpPreview(GuiButton gi, Boolean ControlStillActive) {
            if (gi.mPopUpPreview != null) {
                if (!gi.mDefaultOpen || (SelectedIcon == 0 && !gi.mAllDefaultOpen)) {
                    pnlGUI.Controls.Remove(gi.mPopUpPreview);
                    gi.mPopUpPreview = null;
                    if (ControlStillActive) {
                        pnlGUI.PaintToBitmap(gi, true);
                    } else {
                        pnlGUI.PaintToBitmap(null, true);
                    }

                }
            }
        }

        /// <summary>
        /// Returns true when the selected page already holds a button with the same icon, central,
        /// function and load. A button whose function is 216 never counts as a match.
        /// </summary>
        private bool ActivePageContainsGuiButton(GuiButton gi) {
            foreach (GuiButton b in this.GetActiveGui().GetPageForRoomNr(this.mSelectedPageNr).mItems) {
                if (b.mFncSet.mFnc != 216 && b.mIcon == gi.mIcon && b.mFncSet.mCentrale == gi.mFncSet.mCentrale && b.mFncSet.mFnc == gi.mFncSet.mFnc && b.mFncSet.Load == gi.mFncSet.Load) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places gi in its icon column. i2 is the vertical scroll offset, and it turns panel
        /// positions into content positions. topIcons starts at 25 and grows by 32 for each other
        /// same-icon button above the drop point, and gi ends at left 15.
        /// </summary>
        private void RecallSmartGuiButtons(GuiPage curpage, GuiButton gi, Point point, Boolean move) {
            int i3 = -1;
            int i2 = pnlGUI.VerticalScroll.Value;
            point.Y += i2;
            int topIcons = 25;
            int leftIcons = 15;
            bool moveup = false;
            // For a move, i3 is gi's current content top. A drop above i3 means moving up, and a
            // drop exactly at i3 changes nothing.
            if (move) {
                i3 = gi.Top + i2;
                if (i3 > point.Y) {
                    moveup = true;
                } else if (i3 == point.Y) {
                    return;
                }
            }
            if (move) {
                // Moving up: same-icon buttons between the drop point and gi's old top go down 32
                // together with their labels to fill the slot gi leaves. Buttons above the drop
                // point each add one slot to topIcons.
                if (moveup) {
                    foreach (GuiButton tempButton in curpage.mItems) {
                        if (tempButton.mIcon == gi.mIcon && !tempButton.Equals(gi)) {
                            if (tempButton.Top + i2 < point.Y) {
                                topIcons += 32;
                            } else if (tempButton.Top + i2 < i3) {
                                tempButton.Top += 32;
                                if (tempButton.mLabel != null) {
                                    tempButton.mLabel.Top += 32;
                                }
                            }

                        }
                    }
                } else {
                    // Moving down: buttons between gi's old top and the drop point go up 32, and
                    // every other button above the drop point adds a slot. With gi at 25, others
                    // at 57 and 89 and a drop at 100, they go to 25 and 57 and gi lands at 89.
                    foreach (GuiButton tempButton in curpage.mItems) {
                        if (tempButton.mIcon == gi.mIcon) {
                            if (!tempButton.Equals(gi) && tempButton.Top + i2 < point.Y) {
                                if (tempButton.Top + i2 > i3) {
                                    tempButton.Top -= 32;
                                    if (tempButton.mLabel != null) {
                                        tempButton.mLabel.Top -= 32;
                                    }

                                }

                                topIcons += 32;

                            }

                        }
                    }
                }
            } else {
                // Inserting: each same-icon button at or below the drop point goes down 32 to make
                // room, and each one above it adds a slot.
                foreach (GuiButton tempButton in curpage.mItems) {
                    if (tempButton.mIcon == gi.mIcon && !tempButton.Equals(gi)) {
                        if (tempButton.Top + i2 < point.Y) {
                            topIcons += 32;

                        } else {
                            tempButton.Top += 32;
                            if (tempButton.mLabel != null) {
                                tempButton.mLabel.Top += 32;
                            }

                        }

                    }
                }
            }
            // Subtracts the scroll offset again because Location is in panel coordinates. With
            // scroll 0 and two buttons above, gi lands at (15, 89).
            gi.Location = new Point(leftIcons, topIcons - i2);

        }

        /// <summary>
        /// Closes the gap left by gi by lifting every same-icon button below gi's Top by 32, labels
        /// included. This relies on gi.Top still holding its old position. A null gi does nothing.
        /// </summary>
        private void RecallGuiButtonsAfterRemove(GuiPage curpage, GuiButton gi) {
            if (gi != null) {
                foreach (GuiButton tempButton in curpage.mItems) {
                    if (tempButton.mIcon == gi.mIcon) {
                        if (tempButton.Top > gi.Top) {
                            tempButton.Top -= 32;
                            if (tempButton.mLabel != null) {
                                tempButton.mLabel.Top -= 32;
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Centres a label on the button. The label is sized from its PreferredSize before it is
        /// placed, so the centring uses the real text size. For example, a button at left 15 and
        /// width 32 has its centre at 31, so a 40-wide label starts at 11.
        /// </summary>
        private void AddSmartGuiButtonLabel(GuiButton gi) {
            Label lbl = null;

            int controlCenterX = gi.Left + gi.Width / 2;
            int controlCenterY = gi.Top + gi.Height / 2;
            lbl = new Label();
            lbl.AutoSize = true;
            lbl.BackColor = Color.Black;
            lbl.ForeColor = Color.White;
            lbl.Text = gi.Text;
            lbl.Size = lbl.PreferredSize;
            lbl.Update();
            int width = lbl.Size.Width;
            int height = lbl.Size.Height;
            int labelX = controlCenterX - width / 2; /* Linkerpositie */
            int labelY = controlCenterY - height / 2;
            lbl.Location = new Point(labelX, labelY); /* Fysieke plaats tekening */
            pnlGUI.Controls.Add(lbl);
            // The Tag links the label back to its button, so the label's MouseDown handler can
            // reach the button.
            lbl.Tag = gi;
            lbl.MouseDown += new MouseEventHandler(IconButtonLabel_MouseDown);
            gi.mLabel = lbl;
            // Brings the button and its members forward again after the new label was added to the
            // panel.
            gi.BringAllClassMembersToFront();
        }

        private void FormMain_GiveFeedback(object sender, GiveFeedbackEventArgs e) {
            // Turns off the default drag cursors and sets SizeAll instead.
            e.UseDefaultCursors = false;
            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
            else
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
        }
		/// <summary>
		/// Scrolling moves the inner panel by the negative scroll value. The vertical handler below
		/// does the same on the Y axis.
		/// </summary>
		private void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
			pnlGuiWithIconsRooms.Location = new Point(-1 * hScrollBar1.Value, pnlGuiWithIconsRooms.Location.Y);
				
		}
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) {
			pnlGuiWithIconsRooms.Location = new Point(pnlGuiWithIconsRooms.Location.X, -1 * vScrollBar1.Value);
		}
		/// <summary>
		/// Shows each scrollbar only when the inner panel is larger than the visible area minus the
		/// other bar. When a bar is hidden, the panel is reset to 0 on that axis so no hidden
		/// offset is left.
		/// </summary>
		private void RecalculateScrollbars() {
			int height = 0;
			int width = 0;
			if ((spcGuisoft.Height - hScrollBar1.Height) < pnlGuiWithIconsRooms.Height) {
				vScrollBar1.Visible = true;
				vScrollBar1.BringToFront();
				vScrollBar1.Left = vScrollBar1.Parent.Width - vScrollBar1.Width;
				width = vScrollBar1.Width;
				
			} else {
				pnlGuiWithIconsRooms.Location = new Point(pnlGuiWithIconsRooms.Location.X, 0);
				vScrollBar1.Visible = false;
			}
			if ((spcGuisoft.Panel2.Width - vScrollBar1.Width) < pnlGuiWithIconsRooms.Width) {
				hScrollBar1.Visible = true;
				hScrollBar1.BringToFront();
				height = hScrollBar1.Height;
			} else {
				pnlGuiWithIconsRooms.Location = new Point(0, pnlGuiWithIconsRooms.Location.Y);
				hScrollBar1.Visible = false;
			}

			// Sets LargeChange to the visible share of Maximum. For example, 300 visible pixels of
			// a 600-pixel panel with Maximum 100 give 50. Zero panel sizes are skipped, and any
			// exception in this block is ignored.
			try {
				int vLarge=0;
				int hLarge=0;
				if (pnlGuiWithIconsRooms.Height != 0)
					vLarge = (spcGuisoft.Height - height) * vScrollBar1.Maximum / pnlGuiWithIconsRooms.Height;
				if (pnlGuiWithIconsRooms.Width !=0)
					hLarge = (spcGuisoft.Panel2.Width - width) * hScrollBar1.Maximum / pnlGuiWithIconsRooms.Width;
				vScrollBar1.LargeChange = vLarge;
				hScrollBar1.LargeChange = hLarge;
			} catch (Exception ef) {
			}

		}

		private void createGUIFilesforActiveGUIToolStripMenuItem_Click(object sender, EventArgs e) {
	
			try {
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// Exports the GUI chosen in the toolbar combo. Its TDS code picks the license
				// type, and other codes leave the type empty.
				DoipGuiTable gui = DoipTableManager.Instance.DoipTable.guis[((CmbObject)this.ListGuitoolStripComboBox.SelectedItem).Index];
				bool noLisenceFile = true;
                String GuiType="";
                switch (gui.TDS){
					case 15100:
					    GuiType="TDS15100";
						break;
					case 15101:
						GuiType="TDS15101";
						break;
					case 15105:
						GuiType="TDS15105";
						break;
					case 15111:
                        GuiType="TDS15111";
						break;
				}
				//Check lisence.txt files
				foreach (TTLicense  li in DoipTableManager.Instance.DoipTable.licenties) {
					if(li.getType().Equals(GuiType)){
						foreach (CentralUnit cu in DoipTableManager.Instance.DoipTable.centrales.Values) {
							if (cu.mSerialNr.Equals(li.getCentraleSn())) {
								noLisenceFile = false;
								break;
							}
						}
						if (!noLisenceFile)
							break;
					}
				}
				// For TDS 15101 there is a further count: licenses of that type whose serial
				// matches a central, against GUIs with TDS 15101. Three such GUIs and two matching
				// licenses are treated as unlicensed, while a single such GUI keeps its license.
				if (!noLisenceFile && GuiType.Equals("TDS15101")) {
					int numLicenses=0;
					foreach (TTLicense li in DoipTableManager.Instance.DoipTable.licenties) {
						if (li.getType().Equals("TDS15101")) {
							String curCenSN=li.getCentraleSn();
							for(int i=0; i<DoipTableManager.Instance.DoipTable.centrales.Count;i++) {
								if (DoipTableManager.Instance.DoipTable.centrales.Values[i].mSerialNr.Equals(curCenSN)) {
									numLicenses++;
								}
							}
						}
					}
					int numOLEDGui=0;
					
						foreach (DoipGuiTable tempgt in DoipTableManager.Instance.DoipTable.guis.Values) {
							if (tempgt.TDS == 15101) {
								numOLEDGui++;
							}
						}
						if (numOLEDGui > 1 && numOLEDGui>numLicenses) {
							noLisenceFile = true;
						}
					
					
				}

				
				// An unlicensed export goes on only if the user chooses a test export and
				// FormTestLic reports mOk.
				if (noLisenceFile) {
					if (MessageBox.Show("No Lisence codes are added for this GUI, do you want to export for TEST purposes?","CYLADEX "+this.RsmPro.GetString("Domotic_System"),MessageBoxButtons.YesNo)==DialogResult.Yes) {
						FormTestLic testform=new FormTestLic();
						testform.ShowDialog();
						if (!testform.mOk)
							return;
					} else {
						return;
					}
				}
				// The folder dialog opens at the GUI's last export path, or else at the project
				// file's folder. Errors while setting this up are ignored, and the dialog still
				// opens.
				FolderBrowserDialog fbdgui = new FolderBrowserDialog();
				try {
					if (!gui.mPath.Equals("")) {
						fbdgui.SelectedPath = gui.mPath;
					} else
						fbdgui.SelectedPath = new FileInfo(this.mFilename).DirectoryName;
					fbdgui.Description = this.RsmText.GetString("SELECT_DIR");
				} catch (Exception ef) {
					
				}
				if (fbdgui.ShowDialog() == DialogResult.OK) {
                    // Stores the chosen folder in the GUI before writing, so the next export opens
                    // there.
                    gui.mPath = fbdgui.SelectedPath;
					
					IniWriter writer = new IniWriter(mDirName);

					writer.WriteGui(gui, 2, DoipTableManager.Instance.DoipTable);
				    this.Cursor = System.Windows.Forms.Cursors.Default;
				
					// After writing, the user is offered a window on the folder named after the
					// GUI inside the chosen path. Any failure to start it is ignored.
					if (
						MessageBox.Show(string.Format(RsmText.GetString("msbText21"), fbdgui.SelectedPath.Trim('\\') + "\\" + gui.GetName()) + " \n " + RsmText.GetString("msbText22"),
									"CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes
						) {
						try {
							String opdir=fbdgui.SelectedPath.TrimEnd('\\');
							Process.Start("explorer", opdir + "\\" + gui.GetName());
						} catch (Exception ey) {
						} 
					}
				}
				
				return;
			} catch (IOException ei) {
				// IOException during the export shows an error box. The finally block resets the
				// cursor on every exit, including the early returns.
				MessageBox.Show(RsmText.GetString("msbText16"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			
			} finally {
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Each of the five handlers is removed before it is added, so repeated calls leave exactly
		/// one subscription from this method per event.
		/// </summary>
		public void addEventListeners(GuiButton gi) {
					gi.MouseHover -= new System.EventHandler(IconButton_MouseHover);
					gi.GiveFeedback -= new GiveFeedbackEventHandler(IconButton_GiveFeedback);
					gi.MouseDown -= new MouseEventHandler(IconButton_MouseDown);
			gi.MouseLeave -= new System.EventHandler(IconButton_MouseLeave);
			gi.MouseEnter -= new System.EventHandler(IconButton_MouseEnter);
			gi.MouseHover += new System.EventHandler(IconButton_MouseHover);
					gi.MouseLeave += new System.EventHandler(IconButton_MouseLeave);
					gi.MouseEnter += new System.EventHandler(IconButton_MouseEnter);
					gi.GiveFeedback += new GiveFeedbackEventHandler(IconButton_GiveFeedback);
					gi.MouseDown += new MouseEventHandler(IconButton_MouseDown);
		}

        #region CheckGuiButtonPopUpSize
        /// <summary>
        /// The shorter overloads fill in the active GUI's skin and the shared table.
        /// </summary>
        internal void CheckGuiButtonPopUpSize(GuiButton gi) {
            CheckGuiButtonPopUpSize(this.GetActiveGui().mSkin, gi);
        }

        internal void CheckGuiButtonPopUpSize(int skin, GuiButton gi) {
            CheckGuiButtonPopUpSize(skin, gi, DoipTableManager.Instance.DoipTable);
        }

        /// <summary>
        /// Function 216 only goes on when Act is 218. Functions 216 and 218 with a non-zero Load
        /// return unchanged, and the others with those codes use the key 218. A skin other than 1
        /// or 2, or a code missing from the table (such as 19 under skin 1), makes the lookup
        /// throw, and the catch leaves the size as it was.
        /// </summary>
        internal void CheckGuiButtonPopUpSize(int skin, GuiButton gi, DoipTable table) {
            try {
                if (gi.mFncSet.mFnc != 216 || (gi.mFncSet.Act == 218)) {
                    SortedList<int, Size> popSizes = new SortedList<int, Size>();
                    int fnc = gi.mFncSet.mFnc;
                    if (fnc == 216 || fnc == 218) {
                        if (gi.mFncSet.Load != 0) {
                            return;
                        }
                        fnc = 218;
                    }

                    switch (skin) {
                        case 1:

                            popSizes.Add(20, new Size(186, 186));
                            popSizes.Add(65, new Size(186, 45));
                            popSizes.Add(31, new Size(233, 471));
                            popSizes.Add(2, new Size(99, 289));
                            popSizes.Add(217, new Size(301, 289));
                            popSizes.Add(218, new Size(320, 334));
                            popSizes.Add(13, new Size(99, 289));
                            popSizes.Add(8, new Size(99, 289));
                            popSizes.Add(103, new Size(186, 94));
                            popSizes.Add(6, new Size(186, 45));
                            break;
                        case 2:
                            popSizes.Add(20, new Size(250, 134));
                            popSizes.Add(65, new Size(250, 42));
                            popSizes.Add(31, new Size(250, 394));
                            popSizes.Add(2, new Size(250, 74));
                            popSizes.Add(217, new Size(250, 289));
                            popSizes.Add(218, new Size(330, 314));
                            popSizes.Add(19, new Size(250, 74));
                            popSizes.Add(13, new Size(250, 74));
                            popSizes.Add(8, new Size(250, 74));
                            popSizes.Add(103, new Size(250, 74));
                            popSizes.Add(6, new Size(250, 42));
                            break;
                    }


                    // Sensors and motors choose their table entry from the device itself, and
                    // every other function uses its own code as the key.
                    if (fnc == 20) { //sensor
                        SetPopupSizeForSensor(gi, table, popSizes);
                    } else if (fnc == 103 || fnc == 6) { //motor 
                        SetPopupSizeForMotor(gi, table, popSizes);
                    } else {
                        SetPopupSize(gi, fnc, popSizes);
                    }

                }
            } catch (Exception e) {
            }
        }

        /// <summary>
        /// The SortedList indexer throws for a missing key, which relies on the caller's catch.
        /// </summary>
        private void SetPopupSize(GuiButton gi, int fnc, SortedList<int, Size> popSizes) {
            gi.SetDisplayRectWidth(popSizes[fnc].Width);
            gi.SetDisplayRectHeight(popSizes[fnc].Height);
        }

        /// <summary>
        /// Looks up the motor by the button's address. Motors with direction enabled get the 103
        /// size and the others get the 6 size. A device that is not a TTMotorBase throws into the
        /// caller's catch.
        /// </summary>
        private void SetPopupSizeForMotor(GuiButton gi, DoipTable table, SortedList<int, Size> popSizes) {
            TTMotorBase motor = (TTMotorBase)table.GetScreenDevice(gi.mFncSet.GetTTAdres());
            if (motor.IsDirectionEnabled()) {
                SetPopupSize(gi, 103, popSizes);
            } else {
                SetPopupSize(gi, 6, popSizes);
            }
        }

        /// <summary>
        /// A sensor found by Load that is not controlled gets the 65 size. Controlled sensors, and
        /// loads with no sensor entry, get the 20 size.
        /// </summary>
        private void SetPopupSizeForSensor(GuiButton gi, DoipTable table, SortedList<int, Size> popSizes) {
            if (table.sensors.ContainsKey((int)gi.mFncSet.Load)) {
                if (!table.sensors[(int)gi.mFncSet.Load].IsControlled()) {
                    SetPopupSize(gi, 65, popSizes);
                } else {
                    SetPopupSize(gi, 20, popSizes);
                }
            } else {
                SetPopupSize(gi, 20, popSizes);
            }
        }

        #endregion 


        #region CLOCKS


        /// <summary>
        /// -1 means no clock is selected. The setter passes the value to every day panel and
        /// selects the child node whose Tag parses to it.
        /// </summary>
        private int SelectedClock {
			get {
				return mSelectedClock;
			}
			set {
				mSelectedClock = value;
				foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels) {
					dayPanel.SetSelectedClock(mSelectedClock);
				}
				for (int i = 0; i < trvClocks.Nodes.Count; i++) {
					for (int j = 0; j < trvClocks.Nodes[i].Nodes.Count; j++) {
						if (Convert.ToInt32(trvClocks.Nodes[i].Nodes[j].Tag.ToString()) == value) {
							trvClocks.SelectedNode = trvClocks.Nodes[i].Nodes[j];
							// This break only leaves the inner loop, so the remaining root nodes
							// are still searched.
							break;
						}
					}
				}

				// With no selection, edit and delete are disabled and the tree selection is
				// cleared. Otherwise they are enabled and the tree gets focus.
				if (mSelectedClock == -1) {
					EditClockToolStripButton.Enabled = false;
					editClockToolStripMenuItem.Enabled = false;
					DeleteClockToolStripButton.Enabled = false;
					deleteClockToolStripMenuItem.Enabled = false;
					trvClocks.SelectedNode = null;
				} else {
					EditClockToolStripButton.Enabled = true;
					editClockToolStripMenuItem.Enabled = true;
					DeleteClockToolStripButton.Enabled = true;
					deleteClockToolStripMenuItem.Enabled = true;
					trvClocks.Focus();
				}
			}

		}

		private bool MovingClock {
			get {
				return mMovingClock;
			}
			// Passes the moving state to every day panel.
			set {
				mMovingClock = value;
				foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels) {
					dayPanel.SetSelectedClockMoving(mMovingClock);
				}
			}
		}

        /// <summary>
        /// A toolbar button clears mNewClockPoint, so a clock made from the toolbar gets no preset
        /// time. Thermostat view (mode 1) needs a sensor and passes its address. Key -1 asks
        /// FormClock for a new clock.
        /// </summary>
        private void newClock(object sender, int lijst) {
            if (sender is ToolStripButton) {
                mNewClockPoint = null;
            }

            try {
                if (mViewMode == 1 && mSensor == null) {
                    return;
                }

                FormClock clock = null;

                if (mNewClockPoint != null) {
                    Point p = (Point)mNewClockPoint;
                    DateTime dayStart = GetStartOfWeek();
                    // The day is the week start plus the day index under the point's Y, and the
                    // time comes from the point itself.
                    DateTime dt = CalculateDateTimeFromPoint(p, dayStart.AddDays(GetHoveredDay(((Point)mNewClockPoint).Y)));
                    if (mViewMode == 1) {
                        clock = new FormClock(-1, lijst, this, dt, mSensor.mAdres);
                    } else {
                        clock = new FormClock(-1, lijst, this, dt);
                    }
                } else {
                    if (mViewMode == 1) {
                        clock = new FormClock(-1, lijst, this, mSensor.mAdres);
                    } else {
                        clock = new FormClock(-1, lijst, this);
                    }
                }
                // The refresh and the unsaved flag follow the dialog whatever its result.
                // Exceptions are shown in a message box.
                clock.ShowDialog();
                UpdateAll();
                Saved = false;
            } catch (Exception ex) {
                TTMessageBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

		/// <summary>
		/// Opens only keys that exist. In thermostat view the clock's output address is passed
		/// along. A NullReferenceException is ignored.
		/// </summary>
		private void EditClock(int key) {
			try {
				if (DoipTableManager.Instance.DoipTable.clocks.ContainsKey(key)) {
                    FormClock clock;
                    if (mViewMode == 1) {
                        clock = new FormClock(key, DoipTableManager.Instance.DoipTable.clocks[key].ClockList, this, DoipTableManager.Instance.DoipTable.clocks[key].mOutput.GetTTAdres());
                    } else {
                        clock = new FormClock(key, DoipTableManager.Instance.DoipTable.clocks[key].ClockList, this);
                    }
					clock.ShowDialog();
					UpdateAll();
					Saved = false;
				}
			} catch (NullReferenceException nullEx) {
			}
		}


		private void FillDayPanels() {
			// Skipped while mInitTimeSoft is set. Each day panel is rebuilt, thermostat clocks in
			// mode 1 and normal clocks otherwise, and the selection is applied again after the
			// rebuild.
			if (mInitTimeSoft) {
				return;
			}
			SortedList<int, TTClockLine> clocks = GetClocksForCurrentView();
			if (mViewMode == 1) {
				foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels) {
					dayPanel.CreateThermostatClocks(clocks);
					dayPanel.SetSelectedClock(mSelectedClock);
				}
			} else {
				foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels) {
                    dayPanel.CreateClocks(clocks, ShowTabel);
					dayPanel.SetSelectedClock(mSelectedClock);
				}
			}
		}

		/// <summary>
		/// Keeps only clocks of the current central, under their original keys so tree Tags still
		/// match. Mode 1 keeps the thermostat clocks of mSensor and is empty without a sensor. Mode
		/// 2 leaves thermostat clocks out, and any other mode keeps all of them.
		/// </summary>
		private SortedList<int, TTClockLine> GetClocksForCurrentView() {
			//alle klokken van centrale

			SortedList<int, TTClockLine> clocks = new SortedList<int, TTClockLine>();
			if (mViewMode == 1) {
				if (mSensor != null) {
					foreach (KeyValuePair<int, TTClockLine> curClockKeyPair in DoipTableManager.Instance.DoipTable.clocks) {
						if (curClockKeyPair.Value.Centrale == mCentrale.mNr && curClockKeyPair.Value.IsThermoStatForSensor(mSensor.mAdres)) {
							clocks.Add(curClockKeyPair.Key, curClockKeyPair.Value);
						}
					}
				}
			} else if (mViewMode == 2) {

				foreach (KeyValuePair<int, TTClockLine> curClockKeyPair in DoipTableManager.Instance.DoipTable.clocks) {
					if (curClockKeyPair.Value.Centrale == mCentrale.mNr && !curClockKeyPair.Value.IsThermoStatClock(DoipTableManager.Instance.DoipTable)) {
                        clocks.Add(curClockKeyPair.Key, curClockKeyPair.Value);
					}
				}
			} else {
				foreach (KeyValuePair<int, TTClockLine> curClockKeyPair in DoipTableManager.Instance.DoipTable.clocks) {
					if (curClockKeyPair.Value.Centrale == mCentrale.mNr) {
						clocks.Add(curClockKeyPair.Key, curClockKeyPair.Value);
					}
				}
			}
			return clocks;
		}


		private void trvClocks_DrawNode(object sender, DrawTreeNodeEventArgs e) {
			// DrawingNode blocks drawing from inside a draw, and drawing is skipped while a resize
			// is busy.
			if (DrawingNode || mResizeBusy)
				return;
			DrawingNode = true;
			try {
				Font myFont = new Font("Courier New", 8, FontStyle.Regular);
				int width = e.Node.TreeView.Width;
				// Takes 18 pixels per level off the left edge. A level-1 node at 40 gives 4, so
				// the dot starts at 9 and the text at 19.
				int leftEdge = e.Node.Bounds.Left - 18 * (e.Node.Level + 1);
				int itemHeight = e.Node.TreeView.ItemHeight;
				int top = 0;
				// The first visible node has no previous node, and the null access falls back to a
				// top of 0.
				try {
					top = e.Node.PrevVisibleNode.Bounds.Bottom;
				} catch (NullReferenceException) {
					top = 0;
				}
				// Root nodes get a gray band with the expand or collapse image, placed at
				// (itemHeight - 8) / 2 below the top.
				if (e.Node.Level == 0) {
					e.Graphics.FillRectangle(System.Drawing.Brushes.LightGray, 0, top, width, itemHeight);
					if (e.Node.IsExpanded) {
						e.Graphics.DrawImage((System.Drawing.Image)RsmPic.GetObject("ExpandedTree"), 3, top + (itemHeight - 8) / 2);
					} else {
						e.Graphics.DrawImage((System.Drawing.Image)RsmPic.GetObject("CollapsedTree"), 3, top + (itemHeight - 8) / 2);
					}
                    e.Graphics.DrawString(e.Node.Text, myFont, System.Drawing.Brushes.Black, leftEdge + 15, top);
				} else {

					Brush colorBrush = System.Drawing.Brushes.Black;
					// The child's Tag must be a clock key. Lists 0 to 4 get their own dot colours
					// and other lists stay black. A missing key throws into the catch, so that
					// node is not drawn.
					switch (DoipTableManager.Instance.DoipTable.clocks[(int)e.Node.Tag].ClockList) {
						case 3:
							colorBrush = System.Drawing.Brushes.Green;
							break;
						case 4:
							colorBrush = System.Drawing.Brushes.Yellow;
							break;
						case 2:
							colorBrush = System.Drawing.Brushes.Blue;
							break;
						case 1:
							colorBrush = System.Drawing.Brushes.Red;
							break;
						case 0:
							colorBrush = System.Drawing.Brushes.Black;
							break;
					}

					// A selected node gets the highlight band, the dot and highlight-coloured
					// text.
					if (e.Node.IsSelected) {
						e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, top, width, itemHeight);
                        
						e.Graphics.FillEllipse(
							colorBrush,
							new Rectangle(leftEdge + 5, top + 4, 6, 6)
							);
						e.Graphics.DrawString(
							e.Node.Text,
							myFont,
							SystemBrushes.HighlightText,
							leftEdge + 15,
							top
							);
					} else {
						e.Graphics.FillEllipse(
							colorBrush,
							new Rectangle(leftEdge + 5, top + 4, 6, 6)
							);
					}
 					
					e.Graphics.DrawString(
						e.Node.Text,
						myFont,
						System.Drawing.Brushes.Black,
						leftEdge + 15,
						top
						);
				}
			} catch (Exception ex) {

			} finally {
				// Cleared in finally so drawing is never left blocked after an exception.
				DrawingNode = false;
			}
		}
		#endregion
		private void importClocksToolStripMenuItem_Click(object sender, EventArgs e) {
			String filter="TIMESOFT "+this.RsmPro.GetString("files");
			// Lists .clk files first and all files second.
			this.DlgOpen.Filter = filter + "(*.clk)|*.clk|" + this.RsmPro.GetString("All_files")+" (*.*)|*.*";
			if (this.DlgOpen.ShowDialog() == DialogResult.OK) {
				
				
				try {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					String filename = this.DlgOpen.FileName;
					nbtLezer ttl = new nbtLezer(mDirName);

					// Replaces the whole clock collection with the file's clocks, then
					// recalculates them and marks the project unsaved. Read errors are ignored.
					DoipTableManager.Instance.DoipTable.clocks = 
							ttl.ReadKlokken(filename, DoipTableManager.Instance.DoipTable);
					DoipTableManager.Instance.DoipTable.RecalculateClocks();
					Saved = false;


				} catch (Exception err) {
				}

			}
			// Runs whether or not a file was chosen.
			UpdateAll();
		}
	}
}
