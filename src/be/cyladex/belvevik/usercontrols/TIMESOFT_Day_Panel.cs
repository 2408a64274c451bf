/*
 * Draws one day as a 24-hour timeline and holds one clock panel for each clock that applies to its
 * date, in classic mode (0) or thermostat mode (1). The caller sets the date and workday, then
 * calls CreateClocks or CreateThermostatClocks. After that, UpdateClock, SetSelectedClock and the
 * SetSelectedClokPosition overloads keep the child panels and the selection in step. The
 * background, axis, ticks, labels and all unselected children are rendered into a shared bitmap.
 * The selected clock is left out of it and paints itself as a child on top. In thermostat mode
 * each panel also knows its previous and next clock across the week, taken from per-day lists
 * sorted by time of day.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms;

namespace be.cyladex.belvevik.usercontrols
{
    public class TIMESOFT_Day_Panel : RenderPanel
    {
        /// <summary>
        /// Left and right margin in pixels. It is static, so it is shared by every day panel and is
        /// also read by TIMESOFT_ClockPanel for x positions.
        /// </summary>
        internal static float mOffSet = 10;

        private SolidBrush mBackGroundBrush = new SolidBrush(SystemColors.ScrollBar);
        private Pen mClockPen = new Pen(Brushes.Black, 1);

        private FormMain mFormMain;

        private SortedList<int, TTClockLine> mAllClocks = new SortedList<int, TTClockLine>();
        /// <summary>
        /// Seven lists indexed by DayOfWeek (0 = Sunday), each sorted by time of day. They are only
        /// needed in thermostat mode, are set to null at the end of CreateThermostatClocks, and are
        /// rebuilt from mAllClocks before each later use.
        /// </summary>
        private List<TTClockLine>[] mClocksPerDay;
        /// <summary>
        /// Same keys as mAllClocks, but holds only clocks that passed ClockMustBeDrawn and, in
        /// thermostat mode, have a registered sensor.
        /// </summary>
        private SortedList<int, TIMESOFT_ClockPanel> mDrawnClocks = new SortedList<int, TIMESOFT_ClockPanel>();

        private int mPaintMode = 0;
        private bool mWorkDay;
        private DateTime mDate;

        private TIMESOFT_ClockPanel mSelectedClock;

        public TIMESOFT_Day_Panel()
            : base()
        {
            DoubleBuffered = true;
        }
        public void SetWorkday(int val)
        {
            if (val == 0)
            {
                mBackGroundBrush = new SolidBrush(SystemColors.GrayText);
                mWorkDay = false;
            }
            else
            {
                mBackGroundBrush = new SolidBrush(SystemColors.ScrollBar);
                mWorkDay = true;
            }
            // Makes the next OnPaint rebuild the bitmap with the new brush; nothing is repainted
            // here.
            mRenderedImage = null;
        }

        internal void setFormMain(FormMain formMain)
        {
            mFormMain = formMain;
        }

        public void SetDate(DateTime date)
        {
            mDate = date;
        }

        /// <summary>
        /// Unlike RenderPanel, it paints the background first and does not call base.OnPaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            // Create and draw work area bitmap first time through
            Graphics g = e.Graphics;

            if (mRenderedImage == null ||
                mRenderedImage.Width != Width ||
                mRenderedImage.Height != Height)
            {
                PaintToBitmap(null, false);
            }

            // Draw Image to paint area
            if (mRenderedImage != null)
                g.DrawImageUnscaled(mRenderedImage, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        public override void PaintToBitmap(IRenderedControl sender, bool refresh)
        {
            // Create empty image the size of the render area
            if (mRenderedImage != null)
                mRenderedImage.Dispose();
            mRenderedImage = new Bitmap(Width, Height);

            // Get a renderer from the image
            Graphics g = Graphics.FromImage(mRenderedImage);

            g.FillRectangle(mBackGroundBrush, new Rectangle(0, 0, Width, Height));
            // Any exception while drawing the axis and labels is swallowed, so the child clocks
            // are still rendered.
            try
            {
                // Integer division gives the y of the horizontal axis; Height 61 gives 30.
                float VVPS = Height / 2;
                g.DrawLine(mClockPen, mOffSet, VVPS, Width - mOffSet, VVPS);
                // Tick i, for hour i (0 to 24), sits at mOffSet + interval*(i+1). With Width 540,
                // interval is 20, so ticks run from 30 to 510 and the axis ends at 530.
                float interval = GetInterval();
                for (int i = 0; i < 25; i++)
                {
                    // Divisor of Height for the tick half-length, where a smaller divisor means a
                    // longer tick. With Height 120, hours 0, 12 and 24 get 20 px, hours 6 and 18
                    // get 15 px, and the rest get 10 px.
                    int topbottomtick = 12;
                    switch (i)
                    {
                        case 0:
                        case 12:
                        case 24:
                            topbottomtick = 6;
                            break;
                        case 6:
                        case 18:
                            topbottomtick = 8;
                            break;
                    }
                    // Thermostat mode draws ticks only below the axis; classic mode draws them on
                    // both sides.
                    if (mPaintMode == 1)
                        g.DrawLine(mClockPen, mOffSet + interval * (i + 1), VVPS + Height / topbottomtick, mOffSet + interval * (i + 1), VVPS);
                    else
                        g.DrawLine(mClockPen, mOffSet + interval * (i + 1), VVPS + Height / topbottomtick, mOffSet + interval * (i + 1), VVPS - Height / topbottomtick);
                } 
                // Each label is centred on its tick by subtracting half its measured width;
                // "23:59" marks the end tick (hour 24).
                Font f = new Font("Courier", 8);
                float textOffset = g.MeasureString("00:00", f).Width / 2;
                g.DrawString("00:00", f, Brushes.Black, mOffSet + interval - textOffset, VVPS + Height / 4);

                textOffset = g.MeasureString("06:00", f).Width / 2;
                g.DrawString("06:00", f, Brushes.Black, mOffSet + interval * 7 - textOffset, VVPS + Height / 4);

                textOffset = g.MeasureString("12:00", f).Width / 2;
                g.DrawString("12:00", f, Brushes.Black, mOffSet + interval * 13 - textOffset, VVPS + Height / 4);

                textOffset = g.MeasureString("18:00", f).Width / 2;
                g.DrawString("18:00", f, Brushes.Black, mOffSet + interval * 19 - textOffset, VVPS + Height / 4);

                textOffset = g.MeasureString("23:59", f).Width / 2;
                g.DrawString("23:59", f, Brushes.Black, mOffSet + interval * 25 - textOffset, VVPS + Height / 4);

            }
            catch (Exception)
            {
            }
            foreach (Control c in Controls)
            {
                // The selected clock is left out because it paints itself as a live child control
                // on top, so no copy of it is baked into the background while it moves.
                if (c != sender && c != mSelectedClock)
                    ((IRenderedControl)c).PaintToBitmap(g, sender);
            }
            if (refresh)
            {
                Refresh();
            }
        }

        internal float GetInterval()
        {
            // 26 slots: one before hour 0, 24 hour gaps and one after hour 24. For example, Width
            // 540 gives (540-20)/26 = 20.
            return ((float)Width - 2 * mOffSet) / 26;
        }

        internal void CreateClocks(SortedList<int, TTClockLine> clocks, bool[] ShowTabel)
        {
            CreateClocks(clocks, ShowTabel, 0);
        }

        internal void CreateThermostatClocks(SortedList<int, TTClockLine> clocks)
        {
            CreateClocksPerDay(clocks);
            // Only clock lists 1 and 2 are shown. The per-day lists must exist first, because
            // DrawClock asks GetPreviousClock and GetNextClock for neighbours.
            CreateClocks(clocks, new bool[] { false, true, true, false, false }, 1);
            mClocksPerDay = null;
        }

        private void CreateClocksPerDay()
        {
            CreateClocksPerDay(mAllClocks);
        }
        private void CreateClocksPerDay(SortedList<int, TTClockLine> clocks)
        {
            mClocksPerDay = new List<TTClockLine>[7];

            for (int i = 0; i < 7; i++)
            {
                mClocksPerDay[i] = new List<TTClockLine>();
                foreach (TTClockLine klok in clocks.Values)
                {
                    if (klok.GetExecuteOnDay(i))
                    {
                        mClocksPerDay[i].Add(klok);
                    }
                }
            }
            foreach (List<TTClockLine> lijst in mClocksPerDay)
            {
                lijst.Sort(TTClockLine.sortClockOnTimeOfDay());
            }
        }

        /// <summary>
        /// Resets all state, so panels from an earlier call are removed and the selection is lost.
        /// </summary>
        private void CreateClocks(SortedList<int, TTClockLine> clocks, bool[] ShowTabel, int paintMode)
        {
            mPaintMode = paintMode;
            mAllClocks = clocks;
            Controls.Clear();
            mDrawnClocks.Clear();
            mRenderedImage = null;
            mSelectedClock = null;

            foreach (KeyValuePair<int, TTClockLine> klok in clocks)
            {
                if (ClockMustBeDrawn(klok.Value, ShowTabel))
                {
                    DrawClock(klok.Value, klok.Key);
                }
            }
            Refresh();
        }

        private bool ClockMustBeDrawn(TTClockLine clock, bool[] ShowTabel)
        {
            try
            {
                // ShowTabel is indexed by ClockList; an out-of-range index or any exception from
                // OnDay counts as not drawn.
                if (clock.OnDay(mDate, mWorkDay) && ShowTabel[clock.ClockList])
                {
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        private void DrawClock(TTClockLine klok, int key)
        {
            TIMESOFT_ClockPanel panel = null;
            if (mPaintMode == 0)
            {
                panel = new TIMESOFT_ClassicClockPanel(klok, key, GetInterval(), Height);
            }
            else
            {
                // In thermostat mode a panel is created only if the output's address has a
                // registered sensor; otherwise the clock gets no panel and is missing from
                // mDrawnClocks.
                int adres = klok.mOutput.GetTTAdres().GetBasicHashCode();
                if (DoipTableManager.Instance.DoipTable.sensors.ContainsKey(adres))
                {
                    panel = new TIMESOFT_ThermostatClockPanel(klok, key, GetPreviousClock(klok), GetNextClock(klok), GetInterval(), Height,
                        DoipTableManager.Instance.DoipTable.sensors[adres],
                        (int)mDate.DayOfWeek);
                }
                else
                {
                    return;
                }
            }
            Controls.Add(panel);
            mDrawnClocks.Add(key, panel);
        }

        private TTClockLine GetPreviousClock(TTClockLine klok)
        {
            int dayofweek = (int)mDate.DayOfWeek;
            // If klok is not in today's list, IndexOf gives -1 and the search falls through to the
            // previous days.
            int index = mClocksPerDay[dayofweek].IndexOf(klok);
            if (index > 0)
            {
                return mClocksPerDay[dayofweek][index - 1];
            }
            // Walks backwards, wrapping from 0 to 6, to the first day that has clocks, and returns
            // that day's latest clock.
            do
            {
                dayofweek = GetPreviousDayOfWeek(dayofweek);
            } while (mClocksPerDay[dayofweek].Count <= 0);
            return mClocksPerDay[dayofweek][mClocksPerDay[dayofweek].Count - 1];
        }

        private int GetPreviousDayOfWeek(int dayofweek)
        {
            if (dayofweek > 0)
            {
                return dayofweek - 1;
            }
            return 6;
        }

        private TTClockLine GetNextClock(TTClockLine klok)
        {
            int dayofweek = (int)mDate.DayOfWeek;
            // With index -1 and a non-empty list, -1 < Count-1 holds, so this returns today's
            // first clock.
            int index = mClocksPerDay[dayofweek].IndexOf(klok);
            if (index < mClocksPerDay[dayofweek].Count - 1)
            {
                return mClocksPerDay[dayofweek][index + 1];
            }
            // Walks forwards, wrapping from 6 to 0, to the first day that has clocks, and returns
            // that day's earliest clock.
            do
            {
                dayofweek = GetNextDayOfWeek(dayofweek);
            } while (mClocksPerDay[dayofweek].Count <= 0);
            return mClocksPerDay[dayofweek][0];
        }

        private int GetNextDayOfWeek(int dayofweek)
        {
            if (dayofweek < 6)
            {
                return dayofweek + 1;
            }
            return 0;
        }

        internal float GetSelectedClockWidth()
        {
            if (mSelectedClock != null)
            {
                return mSelectedClock.Width;
            }
            return 0;
        }

        /// <summary>
        /// No such key does nothing. Drawn and still due moves the panel; drawn and no longer due
        /// removes it; not drawn but now due creates it. The key is always selected last, which
        /// clears the selection if no panel exists for it.
        /// </summary>
        internal void UpdateClock(int key, bool[] ShowTabel)
        {
            if (!mAllClocks.ContainsKey(key))
            {
                return;
            }
            bool mustBeDrawn = ClockMustBeDrawn(mAllClocks[key], ShowTabel);
            if (mDrawnClocks.ContainsKey(key))
            {
                if (mustBeDrawn)
                {
                    if (mPaintMode == 1)
                    {
                        // If the new time passes a neighbour, every panel gets new neighbours.
                        // Otherwise only this panel moves and the previous clock's right edge is
                        // stretched to it.
                        if (OtherClocksNeedRedrawing(mDrawnClocks[key].mClock.Date))
                        {
                            UpdateAdjacentClocks();
                        }
                        else
                        {
                            mDrawnClocks[key].UpdateClockPosition(GetInterval(), Height);
                            TTClockLine prevklok = mDrawnClocks[key].GetPrevClockToRedraw();

                            if (prevklok != null)
                            {
                                mRenderedImage = null;
                                // Looks up the previous clock by its address hash, so this relies
                                // on mDrawnClocks keys matching that hash.
                                mDrawnClocks[prevklok.mAdres.GetHashCode()].SetRight(mDrawnClocks[key].Left, GetInterval());
                                Refresh();
                            }
                        }
                    }
                    else
                    {
                        mDrawnClocks[key].UpdateClockPosition(GetInterval(), Height);
                    }
                }
                else
                {
                    Controls.Remove(mDrawnClocks[key]);
                    mDrawnClocks.Remove(key);
                }
            }
            else
            {
                if (mustBeDrawn)
                {
                    if (mPaintMode == 1)
                    {
                        // mClocksPerDay may be null after CreateThermostatClocks, so it is rebuilt
                        // from mAllClocks before DrawClock needs neighbours.
                        CreateClocksPerDay();
                    }
                    DrawClock(mAllClocks[key], key);
                }
            }
            SetSelectedClock(key);
        }

        internal void SetSelectedClockMoving(bool moving)
        {
            if (mSelectedClock != null)
            {
                mSelectedClock.mMoving = moving;
            }
        }

        /// <summary>
        /// Returns the keys of every panel whose span contains xpos; overlapping clocks yield
        /// several keys, and a miss yields an empty list.
        /// </summary>
        internal List<int> GetClocksAtX(float xpos, bool forMove)
        {
            List<int> Names = new List<int>();
            foreach (TIMESOFT_ClockPanel panel in mDrawnClocks.Values)
            {
                int found = panel.IsAtLocationX(xpos, GetInterval(), forMove);
                if (found != 0)
                {
                    Names.Add(found);
                }
            }
            return Names;
        }

        /// <summary>
        /// Classic mode only; thermostat mode uses the DateTime overload.
        /// </summary>
        internal void SetSelectedClokPosition(int X)
        {
            if (mSelectedClock != null && mPaintMode != 1)
            {
                mSelectedClock.SetLeft(X, GetInterval());
            }
        }

        internal void SetSelectedClokPosition(DateTime dt, int X)
        {
            if (mSelectedClock != null && mPaintMode == 1)
            {
                if (OtherClocksNeedRedrawing(dt))
                {
                    // Writes the new time into the table's clock before the rebuild, because
                    // UpdateAdjacentClocks re-sorts the per-day lists by time of day.
                    DoipTableManager.Instance.DoipTable.clocks[mSelectedClock.Key].Date = dt;
                    DoipTableManager.Instance.DoipTable.clocks[mSelectedClock.Key].RecalToPast();
                    UpdateAdjacentClocks();
                }
                else
                {
                    TTClockLine prevklok = mSelectedClock.GetPrevClockToRedraw();

                    mSelectedClock.SetLeft(X, GetInterval());
                    if (prevklok != null)
                    {
                        mRenderedImage = null;
                        mDrawnClocks[prevklok.mAdres.GetHashCode()].SetRight(X, GetInterval());
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The old panel is deselected first so it drops its cached bitmap. Clearing mRenderedImage
        /// makes the old selection get baked into the background and the new one left out.
        /// </summary>
        internal void SetSelectedClock(int key)
        {
            if (mSelectedClock != null)
            {
                mSelectedClock.Selected = false;
            }
            mSelectedClock = null;
            if (mDrawnClocks.ContainsKey(key))
            {
                mSelectedClock = mDrawnClocks[key];
                mSelectedClock.Selected = true;
            }
            mRenderedImage = null;
            Refresh();
        }

        internal bool SelectedClockVisible()
        {
            return mSelectedClock != null;
        }

        /// <summary>
        /// True when dt would move the selected clock past its previous or next neighbour's time of
        /// day; for example, previous 08:00 and dt 07:30 gives true.
        /// </summary>
        private bool OtherClocksNeedRedrawing(DateTime dt)
        {
            if (mSelectedClock != null && mPaintMode == 1)
            {
                TTClockLine prevklok = mSelectedClock.GetPrevClockToRedraw();
                if (prevklok != null)
                {
                    if (prevklok.Date.TimeOfDay > dt.TimeOfDay )
                    {
                        return true;
                    }
                }
                TTClockLine nextklok = mSelectedClock.GetNextClockToRedraw();
                if (nextklok != null)
                {
                    if (nextklok.Date.TimeOfDay < dt.TimeOfDay )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void UpdateAdjacentClocks()
        {
            if (mPaintMode == 1)
            {
                CreateClocksPerDay();
                // Casts every child to the thermostat panel type, which holds because DrawClock
                // creates only that type when mPaintMode is 1.
                foreach (TIMESOFT_ThermostatClockPanel panel in Controls)
                {
                    panel.UpdateAdjacentClocks(GetPreviousClock(panel.mClock), GetNextClock(panel.mClock), GetInterval(), Height, (int)mDate.DayOfWeek);
                }
            }
        }
    }
}
