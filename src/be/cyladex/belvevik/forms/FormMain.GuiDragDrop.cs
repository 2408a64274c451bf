/*
 * Handles mouse and drag-and-drop work on the GUI design panel pnlGUI: popup previews on hover,
 * resizing and cursor feedback on GuiButton controls, moving popup preview panels, and dropping
 * buttons or icons onto the panel. During a drag, the shared FrmDrag control is added to pnlGUI on
 * DragEnter. Each DragOver repositions it, clamps it and auto-scrolls the view through the
 * scrollbars, and DragDrop removes it. A drop position is the drop point minus the grab offset
 * xCor/yCor; it is checked against the panel bounds and the RechtHoeken items, then added to the
 * page for mSelectedPageNr. Floor-plan-based GUIs and GUIs whose TDS is 15101 follow separate
 * paths; in each, a copy drag clones the source button, a move drag reuses it, and a GuiIcon drop
 * creates a new button and opens FormGuiItem modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Security.Principal;

using be.cyladex.nbtbase.classes;
using be.cyladex.guitable.guitable;
using System.IO.Compression;
using be.cyladex.nbtfile.doip;
using System.Data;

using be.cyladex.belvevik.forms.gui;

namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : Form
    {
        #region Events

        #region IconButton

        /// <summary>
        /// Change cursor for drag and drop
        /// </summary>
        public void IconButton_GiveFeedback(Object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
            // The custom cursor applies only while the FrmDrag proxy is shown; otherwise
            // UseDefaultCursors is left untouched and the system drag cursors stay in effect.
            if (!FrmDrag.Visible)
            {
                return;
            }
            // Default cursors must be turned off, or the Cursor.Current assignment below would be
            // replaced by the system drag cursor.
            e.UseDefaultCursors = false;
            // Set the custom cursor based upon the effect.
            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                Cursor.Current = Cursors.SizeAll;
            }
            else
            {
                Cursor.Current = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// On floor-plan GUIs a hover shows the button's popup preview, unless the button's cursor
        /// is Cross or SizeNWSE or the button does not support a popup for the active GUI.
        /// </summary>
        public void IconButton_MouseHover(Object sender, EventArgs e)
        {
            if (GetActiveGui().IsFloorPlanBased())
            {
                var _tmpbtn = (GuiButton)sender;
                _tmpbtn.PointToClient(Cursor.Position);

                if (_tmpbtn.Cursor != Cursors.Cross && _tmpbtn.Cursor != Cursors.SizeNWSE && _tmpbtn.SupportsPopup(GetActiveGui()))
                {
                    // The popup is added when the button is not open by default, or when
                    // SelectedIcon is 0 and mAllDefaultOpen is off; the popup size is checked
                    // before AddGuiItemPopUp runs.
                    if (_tmpbtn.mDefaultOpen == false || (SelectedIcon == 0 && _tmpbtn.mAllDefaultOpen == false))
                    {
                        CheckGuiButtonPopUpSize(_tmpbtn);

                        /* valideer reeds bestaan node ProcessLink in de GUI, voeg toe indien nodig */
                        AddGuiItemPopUp(_tmpbtn);
                    }
                }
            }
        }

        public void IconButton_MouseLeave(Object sender, EventArgs e)
        {
            GuiButton mBut = (GuiButton)sender;
            // The preview is hidden with a false flag, and the button is repainted at once.
            HidePopUpPreview(mBut, false);
            mBut.Refresh();
        }

        public void IconButton_MouseEnter(Object sender, EventArgs e)
        {
            // Only when the active GUI's TDS is 15105 is a single mActiveButton tracked for
            // drawing rotation controls. The previously active button loses mDrawControls and is
            // repainted before the entered button takes over.
            if (GetActiveGui().TDS == 15105)
            {
                if (mActiveButton != null && mActiveButton != sender)
                {
                    mActiveButton.mDrawControls = false;
                    mActiveButton.Refresh();
                }
                mActiveButton = (GuiButton)sender;
                // Rotation variables are recomputed on every enter, before controls are drawn and
                // before pnlGUI_MouseMove uses them.
                mActiveButton.CalculteRotationVars();
                mActiveButton.mDrawControls = true;
            }
        }

        private void IconButton_MouseMove(Object sender, MouseEventArgs e)
        {
            GuiButton mBut = (GuiButton)sender;

            // While mResizing is set, the size follows the snapped mouse position and keeps the
            // aspect ratio; otherwise only the cursor shape is updated.
            if (mBut.mResizing)
            {
                // e is in the button's own coordinates, so the snapped point plus the stored
                // mClickPos gives the proposed width and height.
                Point mp = GetSnappedPoint(new Point(e.X, e.Y));
                double newWidth = mp.X + mClickPos.X;
                double newHeight = mp.Y + mClickPos.Y;

                // Both proposed dimensions are clamped to MINIMUM_BUTTON_SIZE before the ratio
                // step.
                if (newWidth < GuiButton.MINIMUM_BUTTON_SIZE)
                    newWidth = GuiButton.MINIMUM_BUTTON_SIZE;

                if (newHeight < GuiButton.MINIMUM_BUTTON_SIZE)
                    newHeight = GuiButton.MINIMUM_BUTTON_SIZE;

                // The smaller of the two ratios is applied to both axes, which keeps the current
                // proportions. Example: a 100x50 button dragged to 150x60 gives ratios 1.5 and
                // 1.2; the height ratio is not greater, so the else branch scales by 1.2 to
                // 120x60.
                double newScaleWidth = newWidth / mBut.mScaledWidth;
                double newScaleHeight = newHeight / mBut.mScaledHeight;

                if (newScaleHeight > newScaleWidth)
                {
                    newWidth = mBut.mScaledWidth * newScaleWidth;
                    newHeight = mBut.mScaledHeight * newScaleWidth;
                }
                else
                {
                    newWidth = mBut.mScaledWidth * newScaleHeight;
                    newHeight = mBut.mScaledHeight * newScaleHeight;
                }

                // The control size is truncated to int, while mScaledWidth/mScaledHeight keep the
                // double values at 123, so truncation does not add up over successive moves.
                mBut.Size = new System.Drawing.Size((int)newWidth, (int)newHeight);
                // The image grows by the same pixel delta as the control (the new Width minus the
                // old truncated mScaledWidth). This must run before mScaledWidth is updated.
                // Example: an 80-wide image on a control going from 100 to 120 becomes 100 wide.
                if(mBut.Image != null)
                    mBut.SetImage(mBut.Image.Width + mBut.Width - (int)mBut.mScaledWidth,
                        mBut.Image.Height + mBut.Height - (int)mBut.mScaledHeight);
                mBut.mScaledWidth = newWidth;
                mBut.mScaledHeight = newHeight;
            }
            else
            {
                // In debug mode the top-left and bottom-right corners, within ACTION_RADIUS, show
                // SizeNWSE and the rest of the button shows Hand. The cursor is only assigned when
                // it differs, and IconButton_MouseHover uses the SizeNWSE shape to suppress
                // popups.
                if (ClsGlb.debug)
                {
                    if (e.X < GuiButton.ACTION_RADIUS && e.Y < GuiButton.ACTION_RADIUS)
                    {
                        if (mBut.Cursor != Cursors.SizeNWSE)
                            mBut.Cursor = Cursors.SizeNWSE;
                    }
                    else if (e.X >= mBut.Size.Width - GuiButton.ACTION_RADIUS && e.Y >= mBut.Size.Height - GuiButton.ACTION_RADIUS)
                    {
                        if(mBut.Cursor != Cursors.SizeNWSE)
                            mBut.Cursor = Cursors.SizeNWSE;
                    }
                    else if (mBut.Cursor != Cursors.Hand)
                        mBut.Cursor = Cursors.Hand;
                }
                else if (mBut.Cursor != Cursors.Hand)
                    mBut.Cursor = Cursors.Hand;
            }
        }

        private void IconButton_MouseUp(Object sender, MouseEventArgs e)
        {
            GuiButton mBut = (GuiButton)sender;

            // A finished resize re-registers the button through AddGuiItem, with itself as both
            // arguments, and marks the layout unsaved.
            if (mBut.mResizing)
            {
                mBut.mResizing = false;

                AddGuiItem(mBut, mBut);
                Saved = false;
            }
            // Every mouse-up invalidates the button and repaints the panel bitmap, passing null as
            // the first argument.
            mBut.Invalidate();
            pnlGUI.PaintToBitmap(null, true);
        }
        #endregion IconButton

        #region PopUpPreviewPanel

        private void PopUpPreviewPanel_MouseDown(Object sender, MouseEventArgs e)
        {
            // A left press starts a move. The panel is raised, the bitmap is repainted with this
            // panel passed in, and the grab point inside the panel is stored in xCor/yCor so
            // MouseMove keeps that point under the cursor.
            if (e.Button == MouseButtons.Left)
            {
                var _tmpppp = (PopUpPreviewPanel)sender;
                _tmpppp.BringToFront();
                pnlGUI.PaintToBitmap(_tmpppp, true);

                _tmpppp.xCor = e.X;
                _tmpppp.yCor = e.Y;
                _tmpppp.mMoving = true;
                // Console trace of the press position in panel coordinates.
                Console.WriteLine("previewPanel mouseDown, x = " + e.X + ", y = " + e.Y);

                _tmpppp.Cursor = Cursors.SizeAll;
            }
        }

        private void PopUpPreviewPanel_MouseMove(Object sender, MouseEventArgs e)
        {
            var _tmpppp = (PopUpPreviewPanel)sender;
            // The new origin is the cursor minus the grab offset, taken to screen and then to
            // pnlGUI coordinates, then snapped. Example: grabbed at (10,5) with the cursor now at
            // (30,20) in the panel, the origin moves by (20,15) before snapping.
            if (_tmpppp.mMoving)
            {
                Point screenCoords;
                screenCoords = _tmpppp.PointToScreen(new Point(e.X - _tmpppp.xCor, e.Y - _tmpppp.yCor));
                var guiClientCoords = pnlGUI.PointToClient(screenCoords);
                screenCoords = GetSnappedPoint(guiClientCoords);

                // No bounds test here; MouseUp either accepts the final position or restores it.
                _tmpppp.Location = new Point(screenCoords.X, screenCoords.Y);
            }
        }

        private void PopUpPreviewPanel_MouseUp(Object sender, MouseEventArgs e)
        {
            var _tmpppp = (PopUpPreviewPanel)sender;
            // On release the panel's top-left is re-snapped. If it lies inside pnlGUI, it is
            // stored in the button's display rectangle; otherwise the panel returns to the stored
            // display-rectangle position.
            if (_tmpppp.mMoving)
            {
                _tmpppp.mMoving = false;
                _tmpppp.Cursor = Cursors.Hand;

                Point origScreenCoords;
                origScreenCoords = _tmpppp.PointToScreen(new Point(0, 0));
                var origGuiClientCoords = pnlGUI.PointToClient(origScreenCoords);
                var origSnappedGuiCoords = GetSnappedPoint(origGuiClientCoords);

                // Only the origin is tested, so a panel may reach past the right or bottom edge as
                // long as its top-left lies inside.
                if (origSnappedGuiCoords.X >= 0 && origSnappedGuiCoords.Y >= 0
                    && origSnappedGuiCoords.X < pnlGUI.Width && origSnappedGuiCoords.Y < pnlGUI.Height)
                {
                    _tmpppp.Location = new Point(origSnappedGuiCoords.X, origSnappedGuiCoords.Y);
                    _tmpppp.mGuiButton.SetDisplayRectX(origSnappedGuiCoords.X);
                    _tmpppp.mGuiButton.SetDisplayRectY(origSnappedGuiCoords.Y);
                }
                else
                    _tmpppp.Location = new Point(_tmpppp.mGuiButton.GetDisplayRect().X, _tmpppp.mGuiButton.GetDisplayRect().Y);
                // The owning button and its label are raised above the panel after the move.
                _tmpppp.mGuiButton.BringToFront();
                if(_tmpppp.mGuiButton.mLabel != null)
                    _tmpppp.mGuiButton.mLabel.BringToFront();

                pnlGUI.PaintToBitmap(null, true);

                // Saved is cleared on every completed move, including one that snapped back.
                Saved = false;
            }
        }

        #endregion PopUpPreviewPanel

        #region Panel
        private void panel_DragEnter(Object sender, DragEventArgs e)
        {
            // The drop target accepts whatever effect the source allows, and shows FrmDrag as the
            // on-panel proxy until panel_DragDrop removes it.
            e.Effect = e.AllowedEffect;
            pnlGUI.Controls.Add(FrmDrag);
            FrmDrag.BringToFront();
            FrmDrag.Visible = true;
        }

        private void pnlGUI_DragOver(Object sender, DragEventArgs e)
        {
            // e.X/e.Y are screen coordinates; subtracting the grab offset gives the screen
            // position of the proxy's top-left corner.
            panel_DragOver(sender, new Point(e.X - xCor, e.Y - yCor));
            FrmDrag.Visible = true;
        }

        /// <summary>
        /// Places FrmDrag at the snapped point clamped inside pnlGUI, moving the system cursor
        /// whenever it clamps, so the cursor keeps its grab offset from the proxy. It then scrolls
        /// when the proxy reaches the edge of the visible area.
        /// </summary>
        public void panel_DragOver(Object sender, Point screenPoint)
        {
            /* Convert the Form's Client Coordinates to snapped GUI Coordinates */
            Point guiCoords = GetSnappedPoint(pnlGUI.PointToClient(screenPoint));

            /* Determine whether the item being dragged can be placed on the panel in its current location. */

            /* If it doesn't then realign coords to place within its bounds. */
            if (guiCoords.X < 0)
            {
                // Left clamp: the cursor goes to x = xCor in panel coordinates, which is proxy x 0
                // plus the grab offset.
                guiCoords.X = 0;
                Cursor.Position = pnlGUI.PointToScreen(new Point(xCor, guiCoords.Y + yCor));
            }
            else if (guiCoords.X + FrmDrag.Width > pnlGUI.Width)
            {
                // Right clamp example: with a panel 800 wide and a proxy 60 wide, X becomes 740
                // and the cursor goes to 740 + xCor.
                guiCoords.X = pnlGUI.Width - FrmDrag.Width;
                Cursor.Position = pnlGUI.PointToScreen(new Point(guiCoords.X + xCor, guiCoords.Y + yCor));
            }

            if (guiCoords.Y < 0)
            {
                // The vertical clamp uses guiCoords.X after any horizontal clamp, so both
                // corrections land in one cursor position.
                Cursor.Position = pnlGUI.PointToScreen(new Point(guiCoords.X + xCor, yCor));
                guiCoords.Y = 0;
            }
            else if (guiCoords.Y + FrmDrag.Height > pnlGUI.Height)
            {
                guiCoords.Y = pnlGUI.Height - FrmDrag.Height;
                Cursor.Position = pnlGUI.PointToScreen(new Point(guiCoords.X + xCor, guiCoords.Y + yCor));
            }

            int outerBorderR = 0;
            int outerBorderB = 0;

            // Visible scrollbars are subtracted from the visible area of spcGuisoft.Panel2 in the
            // edge tests below.
            if (vScrollBar1.Visible == true)
                outerBorderR = vScrollBar1.Width;

            if (hScrollBar1.Visible == true)
                outerBorderB = hScrollBar1.Height;

            // horDiff/verDiff hold the shift applied to the proxy and cursor after scrolling; they
            // stay 0 when no scroll happens.
            int horDiff = 0, verDiff = 0;
            /* Als het item buiten het zichtbare deel valt, scroll dan 2 * width in die richting */
            if (guiCoords.X + pnlGUI.Left + pnlGuiScreen.Left + FrmDrag.Width + pnlGuiWithIconsRooms.Left  > spcGuisoft.Panel2.Width - outerBorderR)
            {
                // The proxy's right edge, taken through the nested panel offsets, passed the
                // visible width, so the view scrolls right by twice the proxy width. The value is
                // capped at Maximum - LargeChange, and horDiff stays 0 when capped. Example: a
                // proxy 50 wide at Value 100 gives 200 and horDiff -100.
                var newX = hScrollBar1.Value + (2 * FrmDrag.Width);
                if (newX > hScrollBar1.Maximum - hScrollBar1.LargeChange)
                {
                    newX = hScrollBar1.Maximum - hScrollBar1.LargeChange;
                    horDiff = 0;
                }
                else
                    horDiff = -2 * FrmDrag.Width;

                hScrollBar1.Value = newX;

                // Setting Value from code does not raise the Scroll event, so the handler is
                // called directly to apply the new position.
                hScrollBar1_Scroll(null, null);
            }
            else if (guiCoords.X + pnlGUI.Left + pnlGuiScreen.Left < (-1 * pnlGuiWithIconsRooms.Left))
            {
                // Scrolling left is clamped at Minimum, and horDiff is the full 2 * width even
                // when clamped.
                var newX = hScrollBar1.Value - (2 * FrmDrag.Width);
                if (newX < hScrollBar1.Minimum)
                {
                    newX = hScrollBar1.Minimum;
                }

                hScrollBar1.Value = newX;

                horDiff = 2 * FrmDrag.Width;
                hScrollBar1_Scroll(null, null);
            }

            if (guiCoords.Y + pnlGUI.Top + pnlGuiScreen.Top + FrmDrag.Height + pnlGuiWithIconsRooms.Top > spcGuisoft.Panel2.Height - outerBorderB)
            {
                // Downward scrolling caps at Maximum, unlike the horizontal cap. When capped,
                // verDiff is the old Value minus Maximum. Example: Value 450, Maximum 500 and
                // height 40 give 530, capped to 500, so verDiff is -50.
                var lVert = vScrollBar1.Value + (2 * FrmDrag.Height);
                if (lVert > vScrollBar1.Maximum)
                {
                    lVert = vScrollBar1.Maximum;
                    verDiff = vScrollBar1.Value - vScrollBar1.Maximum;
                }
                else
                    verDiff = -2 * FrmDrag.Height;

                vScrollBar1.Value = lVert;

                vScrollBar1_Scroll(null, null);
            }
            else if (guiCoords.Y + pnlGUI.Top + pnlGuiScreen.Top < (-1 * pnlGuiWithIconsRooms.Top))
            {
                // Upward scrolling clamps at Minimum, with verDiff set to the full 2 * height.
                var lVert = vScrollBar1.Value - (2 * FrmDrag.Height);
                if (lVert < vScrollBar1.Minimum)
                    lVert = vScrollBar1.Minimum;

                vScrollBar1.Value = lVert;
                verDiff = 2 * FrmDrag.Height;
                vScrollBar1_Scroll(null, null);
            }

            // Both the proxy position and the system cursor are shifted by the scroll deltas; the
            // cursor is only moved when a scroll happened.
            guiCoords.X += horDiff;
            guiCoords.Y += verDiff;
            if (horDiff != 0 || verDiff != 0)
                Cursor.Position = new System.Drawing.Point(Cursor.Position.X + horDiff, Cursor.Position.Y + verDiff);

            FrmDrag.Location = guiCoords;
            FrmDrag.Refresh();
        }

        /// <summary>
        /// Takes no event data and reads the cursor directly. A left or top overshoot sets that
        /// coordinate to the grab offset and moves the cursor at once. A right or bottom overshoot
        /// clamps to the panel size minus the proxy size and moves the cursor afterwards.
        /// </summary>
        public void panel_DragLeave()
        {
            /* Convert the Scroll panel1's Client Coordinates to GUI Coordinates */
            Point guiCoords = pnlGUI.PointToClient(Cursor.Position);
            bool xoob = false, yoob = false;
            /* If Item dragged beyond the left bound of GUI Max X snap back to xCor */
            if (guiCoords.X < 0)
            {
                // Example: with the cursor at x -15, guiCoords.X becomes xCor and the cursor jumps
                // there while Y is still unclamped; a Y overshoot then causes a second move.
                guiCoords.X = xCor;
                Cursor.Position = pnlGUI.PointToScreen(guiCoords);
            }
            else if (guiCoords.X + FrmDrag.Width > pnlGUI.Width)
            {
                xoob = true;
                guiCoords.X = pnlGUI.Width - FrmDrag.Width;
            }

            /* If Item dragged beyond the Top bound of GUI Max Y snap back to yCor */
            if (guiCoords.Y < 0)
            {
                guiCoords.Y = yCor;
                Cursor.Position = pnlGUI.PointToScreen(guiCoords);
            }
            else if (guiCoords.Y + FrmDrag.Height > pnlGUI.Height)
            {
                yoob = true;
                guiCoords.Y = pnlGUI.Height - FrmDrag.Height;
            }
            // Only out-of-bounds axes get the grab offset added; an axis within bounds keeps its
            // current coordinate, including a value already corrected on the left or top.
            if (xoob || yoob)
            {
                int offsetX = 0, offsetY = 0;
                if (xoob)
                {
                    offsetX = xCor;
                }
                if (yoob)
                {
                    offsetY = yCor;
                }
                Cursor.Position = pnlGUI.PointToScreen(new Point(guiCoords.X + offsetX, guiCoords.Y + offsetY));
            }
        }


        /// <summary>
        /// Returns when there is no active GUI. Copy versus move is decided by e.AllowedEffect, not
        /// e.Effect: GuiButton data with Copy is cloned, with Move the same button is reused, and
        /// GuiIcon data creates a new button.
        /// </summary>
        public void panel_DragDrop(Object sender, DragEventArgs e)
        {
            /* Convert the Form's Client Coordinates to GUI Coordinates */

            var GuiTable = GetActiveGui();
            if (GuiTable == null)
                return;

            // The proxy is removed before any check, so it is gone even when placement is rejected
            // and the method returns early.
            pnlGUI.Controls.Remove(FrmDrag);
            FrmDrag.Visible = false;

            if (GuiTable.IsFloorPlanBased())
            {
                // Saved is cleared before validation, so a rejected drop still marks the layout
                // unsaved.
                Saved = false;

                GuiButton iBut = null;
                FrmDrag.Visible = false;
                if (e.Data.GetDataPresent(typeof(GuiButton)) && (e.AllowedEffect == DragDropEffects.Copy))
                {
                    // A copy drop works on a clone, leaving the dragged source button as it was.
                    iBut = ((GuiButton)e.Data.GetData(typeof(GuiButton))).Clone();
                    
                    if (iBut != null)
                    {
                        // The drop point minus the grab offset is the button's top-left corner in
                        // pnlGUI coordinates; the drop is rejected, with nothing added, if any
                        // part would fall outside the panel.
                        Point guiCoordinates = (pnlGUI.PointToClient(new Point(e.X - xCor, e.Y - yCor)));
                        
                        Point snappedCoords = GetSnappedPoint(guiCoordinates);
                        if (snappedCoords.X < 0 || snappedCoords.Y < 0 || snappedCoords.X + iBut.Width > pnlGUI.Width || snappedCoords.Y + iBut.Height > pnlGUI.Height)
                        {
                            return;
                        }

                        // Location is set before the overlap test because Bounds follows from it;
                        // a drop overlapping any RechtHoeken item with mOnPanelGUI set is
                        // discarded.
                        iBut.Location = snappedCoords;

                        /* Check if not on Right Angles*/
                        foreach (var item in RechtHoeken)
                            if (item.mOnPanelGUI == true)
                                if (item.Bounds.IntersectsWith(iBut.Bounds))
                                    return;

                        // The button enters the page's item list only after the bounds and overlap
                        // checks pass.
                        GuiTable.GetPageForRoomNr(mSelectedPageNr).mItems.Add(iBut);

                        addEventListeners(iBut);
                        SetItemToolTip(iBut);

                        // The image is chosen by case. Icon 4 uses imgDefaultIcons[4] or [8]
                        // depending on mMotor. The 216/218 pair uses [9] and rebuilds the room
                        // list. Function 13 or 8 forces Act to 2 or 3 first. Every other case uses
                        // imgDefaultIcons[mIcon].
                        if (iBut.mIcon == 4)
                        {
                            if (iBut.mMotor)
                            {
                                iBut.SetImage(imgDefaultIcons[iBut.mIcon]);
                            }
                            else
                            {
                                iBut.SetImage(imgDefaultIcons[8]);
                            }
                        }
                        
                        else if ((iBut.mFncSet.mFnc == 216 && iBut.mFncSet.Act == 218)) 
                        {
                            //InputDoor
                            iBut.SetImage(imgDefaultIcons[9]);

                            CheckGuiButtonPopUpSize(iBut);

                            // After the room list is rebuilt, the first room is selected if none
                            // is selected and the list is not empty.
                            BuildGuiRoomList();

                            if (cmbRooms.SelectedItem == null && cmbRooms.Items.Count > 0)
                                cmbRooms.SelectedItem = cmbRooms.Items[0];
                        }
                        else if (iBut.mFncSet.mFnc == 13)
                        {
                            iBut.mFncSet.Act = 2;
                            iBut.SetImage(imgDefaultIcons[iBut.mIcon]);
                        }
                        else if (iBut.mFncSet.mFnc == 8)
                        {
                            iBut.mFncSet.Act = 3;
                            iBut.SetImage(imgDefaultIcons[iBut.mIcon]);
                        }
                        else
                            iBut.SetImage(imgDefaultIcons[iBut.mIcon]);

                        // Registered with the single-argument AddGuiItem, unlike the two-argument
                        // calls used for moves and resizes.
                        AddGuiItem(iBut);
        
                        //if you drag the gui item from the toolbox you get a copy instead of the real object
                        if (iBut.mFncSet.mFnc == 216 && iBut.mFncSet.Act == 218)
                        {
                            // mIcon is reset only after the image and registration, so it does not
                            // carry the index 9 used for the image.
                            iBut.mIcon = 0;
                        }
                        else if (iBut.mFncSet.mFnc == 216 && iBut.mFncSet.Act == 113)
                        {//streamvideo
                            // For the 216/113 pair, mTarget takes the Url of the screen device at
                            // address (mCentrale, 218, Load). Any exception, a failed cast
                            // included, leaves mTarget unchanged and the drop still completes.
                            try
                            {
                                iBut.mTarget = ((TTVideoDoorPhone)DoipTableManager.Instance.DoipTable.GetScreenDevice(new TTAdres(iBut.mFncSet.mCentrale, 218, iBut.mFncSet.Load))).Url;
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(GuiButton)) && (e.AllowedEffect == DragDropEffects.Move))
                {
                    iBut = e.Data.GetData(typeof(GuiButton)) as GuiButton;
                    if (iBut != null)
                    {
                        var snappedCoords = GetSnappedPoint(pnlGUI.PointToClient(new Point(e.X - xCor, e.Y - yCor)));
                        if (snappedCoords.X < 0 || snappedCoords.Y < 0 || snappedCoords.X + iBut.Width > pnlGUI.Width || snappedCoords. Y + iBut.Height > pnlGUI.Height)
                        {
                            // A moved button that would fall outside the panel is handed to
                            // RemoveGuiItem with true instead of being put back.
                            RemoveGuiItem(iBut, true);
                            return;
                        }
                       
                        iBut.Location = snappedCoords;

                        /* Check if not on Right Angles*/
                        foreach (var item in RechtHoeken)
                            if (item.mOnPanelGUI == true)
                                if (item.Bounds.IntersectsWith(iBut.Bounds))
                                {
                                    // Overlapping an active RechtHoeken item also sends the moved
                                    // button to RemoveGuiItem.
                                    RemoveGuiItem(iBut, true);
                                    return;
                                }

                        // After re-registration, the button and its label are made visible.
                        AddGuiItem(iBut, iBut);

                        iBut.Visible = true;
                        if (iBut.mLabel != null)
                            iBut.mLabel.Visible = true;
                    }
                }
                else if (e.Data.GetDataPresent(typeof(GuiIcon)))
                {
                    // The bounds test uses the icon image size, since no button exists yet.
                    var _tmpicon = (GuiIcon)e.Data.GetData(typeof(GuiIcon));

                    var GuiIconCoords = (pnlGUI.PointToClient(new Point(e.X - xCor, e.Y - yCor)));
                    var snappedGuiIconCoords = GetSnappedPoint(GuiIconCoords);

                    if (snappedGuiIconCoords.X < 0 || snappedGuiIconCoords.Y < 0 || snappedGuiIconCoords.X + _tmpicon.mImage.Width > pnlGUI.Width || snappedGuiIconCoords.Y + _tmpicon.mImage.Height > pnlGUI.Height)
                    {
                        return;
                    }
                    GuiPage _tmpgpage = GuiTable.GetPageForRoomNr(mSelectedPageNr);
                    iBut = new GuiButton(_tmpicon, SelectedIcon);

                    iBut.Location = snappedGuiIconCoords;

                    /* Check if not on Right Angles*/
                    foreach (var item in RechtHoeken)
                        if (item.mOnPanelGUI == true)
                            if (item.Bounds.IntersectsWith(iBut.Bounds))
                                return;

                    // The name is copied from the icon before the button is added to the page,
                    // wired up and placed on pnlGUI.
                    iBut.Text = _tmpicon.mName;

                    _tmpgpage.mItems.Add(iBut);

                    addEventListeners(iBut);
                    SetItemToolTip(iBut);

                    pnlGUI.Controls.Add(iBut);
                    iBut.BringAllClassMembersToFront();
                    var _tmpsize = GetContentSize();

                    // FormGuiItem opens modally with the content size, so the drop handler blocks
                    // until it closes.
                    var newGuiForm = new be.cyladex.belvevik.forms.gui.FormGuiItem(iBut, _tmpsize.Width, _tmpsize.Height, this, GetActiveGui());
                    newGuiForm.ShowDialog();
                }
                // Runs for every floor-plan drop that did not return early; the new or moved
                // button then takes focus.
                pnlGUI.PaintToBitmap(null, true);

                if (iBut != null)
                    iBut.Focus();
            }
            else if(GuiTable.TDS == 15101)
            {
                // TDS 15101 path. Positions are not snapped, and the bounds test checks only the
                // top-left point (drop point minus grab offset), not the button size.
                Saved = false;

                GuiButton iBut = null;
                FrmDrag.Visible = false;
                if (e.Data.GetDataPresent(typeof(GuiButton)) && (e.AllowedEffect == DragDropEffects.Copy))
                {
                    iBut = ((GuiButton)e.Data.GetData(typeof(GuiButton))).Clone();

                    if (iBut != null)
                    {
                        Point guiCoordinates = (pnlGUI.PointToClient(new Point(e.X, e.Y)));

                        if (guiCoordinates.X - xCor < 0 || guiCoordinates.Y - yCor < 0 || guiCoordinates.X - xCor > pnlGUI.Width || guiCoordinates.Y - yCor > pnlGUI.Height)
                        {
                            return;
                        }
                        /* bij 7-inch smartgui gelijk projecteren naar 4-inch gui */
                        if (GuiTable.AutoGenerated)
                        {
                            Add_iSGUI_ItemButton(iBut, FrmDrag.Top);
                        }
                        else
                        {
                            GuiPage _tmpgpage = GuiTable.GetPageForRoomNr(mSelectedPageNr);

                            //verhinder het kopiëren van een item van om het even welke room naar current room!
                            if (ActivePageContainsGuiButton(iBut))
                            {
                                // The drop is cancelled with the msbText42 message when the active
                                // page already holds this button.
                                MessageBox.Show(RsmText.GetString("msbText42"),
                                    "CYLADEX " + RsmPro.GetString("Domotic_System"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            // Scaling is set before RecallSmartGuiButtons receives the top-left
                            // point with false, which marks a copy; the move path passes true.
                            iBut.SetScale(true);
                            RecallSmartGuiButtons(_tmpgpage, iBut, new Point(guiCoordinates.X - xCor, guiCoordinates.Y - yCor), false);
                            _tmpgpage.mItems.Add(iBut);

                            // Only the MouseDown handler is attached here, whereas icon drops call
                            // addEventListeners.
                            iBut.MouseDown += new System.Windows.Forms.MouseEventHandler(IconButton_MouseDown);
                            SetItemToolTip(iBut);

                            iBut.SetImage(imgDefaultIcons[iBut.mIcon]);

                            // The text location is set to 5 before the label is created, so
                            // AddSmartGuiButtonLabel sees it.
                            iBut.mTextLoc = 5;
                            AddSmartGuiButtonLabel(iBut);

                            pnlGUI.Controls.Add(iBut);
                            iBut.BringAllClassMembersToFront();

                            // For icon 7, mTarget is looked up from the screen device at the
                            // button's address; exceptions are swallowed and mTarget stays as it
                            // was.
                            if (iBut.mIcon == 7)
                            {//videostream
                                try
                                {
                                    iBut.mTarget = ((TTVideoDoorPhone)DoipTableManager.Instance.DoipTable.GetScreenDevice(iBut.mFncSet.GetTTAdres())).Url;
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(GuiButton)) && (e.AllowedEffect == DragDropEffects.Move))
                {
                    iBut = e.Data.GetData(typeof(GuiButton)) as GuiButton;
                    if (iBut != null)
                    {
                        // The vertical scroll value turns visible coordinates into content
                        // coordinates for both placement calls. Example: scrolled 120 with a drop
                        // at visible y 40 gives 160.
                        int offset = this.pnlGUI.VerticalScroll.Value;
                        Point guiCoordinates = (pnlGUI.PointToClient(new Point(e.X , e.Y)));

                        // A moved button whose top-left leaves the panel is handed to
                        // RemoveGuiItem.
                        if (guiCoordinates.X - xCor < 0 || guiCoordinates.Y - yCor < 0 || guiCoordinates.X - xCor > pnlGUI.Width || guiCoordinates.Y - yCor > pnlGUI.Height)
                        {
                            RemoveGuiItem(iBut, true);
                            return;
                        }

                        /* bij 7-inch smartgui gelijk projecteren naar 4-inch gui */
                        if (GuiTable.AutoGenerated)
                        {
                            Add_iSGUI_ItemButton(iBut, FrmDrag.Top + offset);
                        }
                        else
                        {
                            RecallSmartGuiButtons(GuiTable.GetPageForRoomNr(mSelectedPageNr), iBut, new Point(guiCoordinates.X - xCor, (guiCoordinates.Y - yCor + offset)), true);

                            AddGuiItem(iBut, iBut);

                            iBut.Visible = true;
                            if (iBut.mLabel != null)
                                iBut.mLabel.Visible = true;
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(GuiIcon)))
                {
                    // Bounds are checked before the icon data is read.
                    Point guiCoordinates = (pnlGUI.PointToClient(new Point(e.X, e.Y)));
                    if (guiCoordinates.X - xCor < 0 || guiCoordinates.Y - yCor < 0 || guiCoordinates.X - xCor > pnlGUI.Width || guiCoordinates.Y - yCor > pnlGUI.Height)
                    {
                        return;
                    }
                    var _tmpicon = (GuiIcon)e.Data.GetData(typeof(GuiIcon));
                    var _tmpgpage = GuiTable.GetPageForRoomNr(mSelectedPageNr);

                    // The new button is built on the "item" image from RsmPic, carrying the
                    // dragged icon's mIcon, not on the icon's own image.
                    iBut = new GuiButton(new GuiIcon(((System.Drawing.Image)RsmPic.GetObject("item")), _tmpicon.mIcon), _tmpicon.mIcon);
                    iBut.Text = _tmpicon.mName;
                    iBut.mTextLoc = 5;
                    RecallSmartGuiButtons(_tmpgpage, iBut, new Point(guiCoordinates.X - xCor, guiCoordinates.Y - yCor), false);
                    iBut.SetScale(true);

                    // The label is created after the text, text location and scale are set, then
                    // the button joins the page and the panel.
                    AddSmartGuiButtonLabel(iBut);
                    _tmpgpage.mItems.Add(iBut);

                    addEventListeners(iBut);
                    SetItemToolTip(iBut);

                    pnlGUI.Controls.Add(iBut);
                    iBut.BringAllClassMembersToFront();
                    var _tmpsize = GetContentSize();

                    // The editor opens modally; unlike the floor-plan path, no bitmap repaint
                    // follows here.
                    var newGuiForm = new be.cyladex.belvevik.forms.gui.FormGuiItem(iBut, _tmpsize.Width, _tmpsize.Height, this, GetActiveGui());
                    newGuiForm.ShowDialog();

                }
                if (iBut != null)
                    iBut.Focus();
            }
        }

        private void pnlGUI_MouseMove(Object sender, MouseEventArgs e)
        {
            // Rotation is handled only in debug mode with an active button; in every other case
            // the form cursor is Default.
            if (ClsGlb.debug)
            {
                if (mActiveButton != null)
                {
                    if (mActiveButton.mRotating)
                    {
                        // The mouse point is converted through screen coordinates into the active
                        // button's client space.
                        Point relLoc = mActiveButton.PointToClient(pnlGUI.PointToScreen(e.Location));
                        rota2 = mActiveButton.mRadius * mActiveButton.mRadius;
                        // Law of cosines: a is the radius, b the distance from the inner rotation
                        // centre to the mouse, c the distance from the button origin to the mouse.
                        // Example: a = 5, b = 5 and c² = 50 give cos 0, so the angle is π/2.
                        rotb2 = (mActiveButton.mInnerRotationCentre.X - relLoc.X) * (mActiveButton.mInnerRotationCentre.X - relLoc.X) + (mActiveButton.mInnerRotationCentre.Y - relLoc.Y) * (mActiveButton.mInnerRotationCentre.Y - relLoc.Y);
                        rotc2 = relLoc.X * relLoc.X + relLoc.Y * relLoc.Y;

                        rota = mActiveButton.mRadius;
                        rotb = Math.Sqrt(rotb2);

                        // A zero b would divide by zero below, so the event is skipped.
                        if (rotb == 0)
                            return;

                        rotcos = (rota2 + rotb2 - rotc2) / (2 * rota * rotb);
                        // Rounding can push the cosine outside [-1, 1], where Math.Acos returns
                        // NaN, so it is clamped.
                        if (rotcos > 1)
                            rotcos = 1;
                        if (rotcos < -1)
                            rotcos = -1;

                        rotangle = Math.Acos(rotcos);

                        // rotm is the slope of the button's diagonal; a point with x < y / rotm
                        // lies below it, and the angle becomes negative. Example: for a 100x50
                        // button rotm is 0.5, and the point (20,30) gives 20 < 60, so the angle is
                        // negated.
                        rotm = (mActiveButton.Height / 2.0) / (mActiveButton.Width / 2.0);
                        if (relLoc.X < relLoc.Y / rotm)
                            rotangle *= -1;

                        // The snapped total angle minus the stored mAngle gives the in-progress
                        // delta, leaving mAngle itself unchanged during the drag.
                        mActiveButton.mAngleWhileRotating = GetSnappedAngle(rotangle + mActiveButton.mAngle) - mActiveButton.mAngle;

                        // The sign of the tangent of the delta chooses which way mHalfAlpha
                        // offsets the angles below.
                        int sig = -1;
                        if (Math.Tan(mActiveButton.mAngleWhileRotating) > 0)
                            sig = 1;

                        // Half the width and height of the rotated bounding box come from the
                        // radius. Example: a radius of 50 with |cos| 0.6 gives a half-width of 30
                        // and a width of 60.
                        rotwhalf = mActiveButton.mRadius * Math.Abs(Math.Cos(mActiveButton.mAngleWhileRotating - sig * mActiveButton.mHalfAlpha));
                        rothhalf = mActiveButton.mRadius * Math.Abs(Math.Sin(mActiveButton.mAngleWhileRotating + sig * mActiveButton.mHalfAlpha));

                        // Scale is reset to 1 before the control is moved and resized around
                        // mOuterRotationCentre.
                        mActiveButton.mScale = 1.0;
                        mActiveButton.Location = new Point((int)Math.Round(mActiveButton.mOuterRotationCentre.X - rotwhalf), (int)Math.Round(mActiveButton.mOuterRotationCentre.Y - rothhalf));

                        mActiveButton.Size = new System.Drawing.Size((int)Math.Round(rotwhalf * 2), (int)Math.Round(rothhalf * 2));
                    }
                    else if (mActiveButton.IsRotationPoint(e.Location))
                    {
                        // Over the rotation point the form shows mRotateCursor; elsewhere it shows
                        // the default cursor.
                        this.Cursor = mRotateCursor;
                    }
                    else
                        this.Cursor = Cursors.Default;
                }
            }
            else
                this.Cursor = Cursors.Default;
        }
        #endregion
        
        #endregion
    }
}
