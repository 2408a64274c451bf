/*
 * Draws one clock of a day's thermostat schedule as a coloured bar on a timeline.
 * UpdateAdjacentClocks stores the neighbouring clocks, decides whether this clock is first or last
 * of the day, then calls UpdateClockPosition. That sets the bounds: the bar runs from this clock's
 * x position to the next clock's, or to the day's end, and rises from a middle line in proportion
 * to the temperature. A first clock of the day is stretched back to the day's start and paints the
 * span before its own time in the previous clock's colour and height. DrawPanel, IsAtLocationX,
 * SetLeft and SetRight read the mStartPos, mHeigtCorrection and first/last flags left by
 * positioning.
 */
using System;
using System.Drawing;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.usercontrols
{
    public class TIMESOFT_ThermostatClockPanel : TIMESOFT_ClockPanel
    {
        /// <summary>
        /// Used only for the first clock of the day: offset from the day's start to where this
        /// clock's own bar begins; -1 until positioned.
        /// </summary>
        private int mStartPos = -1;

        private TTSensor mSensor;
        /// <summary>
        /// For the first clock of the day, this clock's bar height minus the previous clock's;
        /// positive means this clock is taller.
        /// </summary>
        private int mHeigtCorrection;

        private Brush mPrevBruh;
        internal TTClockLine PrevClock { get; private set; }
        internal TTClockLine NextClock { get; private set; }

        private bool FirstClockOfDay { get; set; }

        private bool LastClockOfDay { get; set; }

        public TIMESOFT_ThermostatClockPanel(TTClockLine klok, int key, TTClockLine prevClock, TTClockLine nextClock, float interval, int hoogte, TTSensor sens, int dayofweek)
        {
            DoubleBuffered = true;
            BackColor = Color.Transparent;

            mClockPen = new Pen(Color.Black);
            mClock = klok;
            mKey = key;

            mSensor = sens;
            UpdateAdjacentClocks(prevClock, nextClock, interval, hoogte, dayofweek);
        }

        /// <summary>
        /// Colour by output Act value, red for any value not listed; a new brush is created on each
        /// call.
        /// </summary>
        private Brush GetBrushForClock(TTClockLine clock)
        {
            Brush ret = null;
            switch (clock.mOutput.Act)
            {
                case 26:
                    ret = new SolidBrush(Color.FromArgb(250, 195, 0));    // geel
                    break;
                case 25:
                    ret = new SolidBrush(Color.FromArgb(0, 96, 170));    // blauw
                    break;
                case 93:
                    ret = new SolidBrush(Color.FromArgb(100, 171, 37));    // groen
                    break;
                default:
                    ret = new SolidBrush(Color.FromArgb(227, 31, 0));    // rood
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The result is scaled against 32 in UpdateClockPosition; 26 and 25 take the sensor's day
        /// and night values, 93 the day value minus standby.
        /// </summary>
        private float GetTempForClock(TTClockLine clock, TTSensor sens)
        {
            float ret = 32;
            switch (clock.mOutput.Act)
            {
                case 26:
                    ret = sens.GetDay();
                    break;
                case 25:
                    ret = sens.GetNight();
                    break;
                case 93:
                    ret = sens.GetDay() - sens.GetStandby();
                    break;
                default:
                    // ORs Lvl with mOpt shifted 8 bits left, divides by 10 in integer arithmetic
                    // and subtracts 273: mOpt 11 and Lvl 74 give 2890, then 289, then 16.
                    ret = ((clock.mOutput.Lvl | (clock.mOutput.mOpt << 8)) / 10 - 273);
                    break;
            }
            return ret;
        }

        #region drawing methods

        /// <summary>
        /// Translates to (x, y) and undoes it at the end, leaving the Graphics as it was passed in.
        /// </summary>
        protected override void DrawPanel(Graphics g, int x, int y)
        {
            SuspendLayout();
            g.TranslateTransform(x, y);
            if (!FirstClockOfDay)
            {
                DrawClockRectangle(g, new Rectangle(1, 0, Width - 2, Height));
            }
            else
            {
                int r = 2; // afstand aan de rechterkant
                // No inset when this clock also ends the day, so the bar reaches the panel's right
                // edge.
                if(LastClockOfDay)
                    r = 0;

                // The previous clock's strip ends 2 pixels before mStartPos and this bar starts 1
                // pixel after it. The shorter one is pushed down by the difference so both share
                // the bottom edge: heights 50 and 30 give correction 20, so the strip starts at y
                // = 20 and is 30 high.
                if (mHeigtCorrection > 0)
                {
                    g.FillRectangle(mPrevBruh, new Rectangle(0, mHeigtCorrection, mStartPos - 2, Height - mHeigtCorrection));
                    DrawClockRectangle(g, new Rectangle(mStartPos + 1, 0, Width - mStartPos - r, Height));
                }
                else
                {
                    g.FillRectangle(mPrevBruh, new Rectangle(0, 0, mStartPos - 2, Height));
                    // With a taller previous clock the correction is negative, so this bar starts
                    // at -correction and Height + correction is its own height.
                    DrawClockRectangle(g, new Rectangle(mStartPos + 1, -1 * mHeigtCorrection, Width - mStartPos - r, Height + mHeigtCorrection));
                }
            }
            g.TranslateTransform(-x, -y);
            ResumeLayout();
        }

        private void DrawClockRectangle(Graphics g, Rectangle r)
        {
            g.FillRectangle(mClockBrush, r);
            if (Selected)
            {
                // The outline is one pixel smaller than the fill so its right and bottom edges
                // stay inside it.
                g.DrawRectangle(mClockPen, new Rectangle(r.Location, new Size(r.Width - 1, r.Height - 1)));
            }
        }
        #endregion

        /// <summary>
        /// The integer half of hoogte is the baseline, and the bar height is half * temp / 32:
        /// hoogte 200 and temperature 16 give 100 * 16 / 32 = 50 and top 50. Bars always end on the
        /// baseline.
        /// </summary>
        internal override void UpdateClockPosition(float interval, int hoogte)
        {
            float mPanelHeight = hoogte / 2;
            int newLeft = CalculateXPos(interval);
            float temp = GetTempForClock(mClock, mSensor);
            mClockBrush = GetBrushForClock(mClock);
            hoogte = (int)(mPanelHeight * temp / 32); // 32 = schaalfactor om op de tabel te passen
            int rightPos = GetMaxXpos(interval);
            // All but the last clock end where the next clock begins; the last runs to GetMaxXpos.
            if (!LastClockOfDay)
            {
                rightPos = CalculateXPos(interval, NextClock);
            }
            int newWidth = rightPos - newLeft;
            if (FirstClockOfDay)
            {
                // The panel starts at the day's minimum x and mStartPos keeps the real start:
                // newLeft 120 and minimum 20 give mStartPos 100 and Left 20.
                mStartPos = newLeft - GetMinXPos(interval);
                newLeft = GetMinXPos(interval);
                newWidth = rightPos - newLeft;
                mPrevBruh = GetBrushForClock(PrevClock);
                float prevTemp = GetTempForClock(PrevClock, mSensor);
                int prevHoogte = (int)(mPanelHeight * prevTemp / 32); // 32 = schaalfactor om op de tabel te passen
                mHeigtCorrection = hoogte - prevHoogte;
                // The panel is as high as the taller of the two; mHeigtCorrection tells DrawPanel
                // where to place the other.
                hoogte = Math.Max(hoogte, prevHoogte);
            }
            int newTop = (int)(mPanelHeight - hoogte);
            Bounds = new Rectangle(newLeft, newTop, newWidth, hoogte);
            Visible = true;
        }

        /// <summary>
        /// For moves, a hit is within a quarter interval of the start (interval 20 gives 5 pixels
        /// either side). Otherwise a first clock splits its area: after its start it returns its
        /// own key, before it the previous clock's mAdres hash code. 0 means no hit.
        /// </summary>
        internal override int IsAtLocationX(float xpos, float interval, bool forMove)
        {
            if (forMove)
            {
                int left = Left;
                if (FirstClockOfDay)
                {
                    left = mStartPos + GetMinXPos(interval);
                }
                if (left - interval / 4 < xpos && left + interval / 4 > xpos)
                {
                    return mKey;
                }
            }
            else
            {
                if (FirstClockOfDay)
                {
                    if (mStartPos + GetMinXPos(interval) < xpos && xpos < Right)
                    {
                        return mKey;
                    }
                    else if (xpos < mStartPos + GetMinXPos(interval))
                    {
                        return PrevClock.mAdres.GetHashCode();
                    }
                }
                else
                {
                    return base.IsAtLocationX(xpos, interval, forMove);
                }
            }
            return 0;
        }

        /// <summary>
        /// Other clocks move the left edge and keep the right: Left 100, Width 40, X 90 gives Width
        /// 50, Left 90, right still 140. A first clock stays at the day's start and only moves
        /// mStartPos, then repaints.
        /// </summary>
        internal override void SetLeft(int X, float interval)
        {
            mRenderedImage = null;
            if (!FirstClockOfDay)
            {
                Width += Left - X;
                Left = X;
            }
            else
            {
                mStartPos = X - GetMinXPos(interval);
                Refresh();
            }
        }

        internal override void SetRight(int X, float interval)
        {
            mRenderedImage = null;
            // Keeps Left and moves the right edge to X.
            Width = X - Left;
            Refresh();
        }

        /// <summary>
        /// Null for a first clock, whose previous clock is already painted in this panel's own
        /// strip.
        /// </summary>
        internal override TTClockLine GetPrevClockToRedraw()
        {
            if (FirstClockOfDay)
            {
                return null;
            }
            return PrevClock;
        }

        /// <summary>
        /// Null for a last clock, whose bar already runs to the end of the day.
        /// </summary>
        internal override TTClockLine GetNextClockToRedraw()
        {
            if (LastClockOfDay)
            {
                return null;
            }
            return NextClock;
        }

        internal void UpdateAdjacentClocks(TTClockLine prevClock, TTClockLine nextClock, float interval, int hoogte, int dayofweek)
        {
            mRenderedImage = null;
            PrevClock = prevClock;
            NextClock = nextClock;
            // First when the previous clock sorts after this one with sortClockOnTimeOfDay, is
            // this same clock, or does not execute on dayofweek.
            if ((prevClock != null && TTClockLine.sortClockOnTimeOfDay().Compare(mClock, prevClock) < 0)
                || prevClock == mClock
                || !prevClock.GetExecuteOnDay(dayofweek)) // deze clock is eerste van de dag geworden
            {
                FirstClockOfDay = true;
            }
            else
                FirstClockOfDay = false;

            // The same tests mirrored: the next clock sorts before this one, is this clock, or
            // does not run on dayofweek.
            if ((nextClock != null && TTClockLine.sortClockOnTimeOfDay().Compare(nextClock, mClock) < 0) 
                || nextClock == mClock
                || !nextClock.GetExecuteOnDay(dayofweek)) // deze clock is laatste van de dag geworden
            {
                LastClockOfDay = true;
            }
            else
                LastClockOfDay = false;

            // Runs last because UpdateClockPosition reads both neighbours and both flags set
            // above.
            UpdateClockPosition(interval, hoogte);
        }
    }
}
