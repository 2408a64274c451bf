/*
 * Base for a marker panel that shows one clock on a day timeline. It maps the clock's time of day
 * to an x pixel between the day panel's left and right limits and caches its own drawing in a
 * bitmap. Subclasses supply DrawPanel and UpdateClockPosition. The same DrawPanel draws at (0, 0)
 * in OnPaint and at (Left, Top) when the parent renders its own bitmap. Setting Selected drops the
 * cache, brings the panel to the front and repaints it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.usercontrols
{
    public abstract class TIMESOFT_ClockPanel : Panel, IRenderedControl
    {
        public TTClockLine mClock { get; protected set; }
        protected int mKey;
        private bool mSelected = false;
        public int Key { get { return mKey; } }
        public bool mMoving { get; set; }
        protected Image mRenderedImage = null;
        protected Pen mClockPen;
        protected Brush mClockBrush = Brushes.Black;
        public bool Selected
        {
            get { return mSelected; }
            set
            {
                mRenderedImage = null;
                mSelected = value;
                if (mSelected)
                {
                    BringToFront();
                }
                Refresh();
            }
        }
        /// <summary>
        /// Hides Control.Left so only this class and subclasses can set it; code holding a plain
        /// Control reference still reaches the base setter.
        /// </summary>
        public new int Left
        {
            get { return base.Left; }
            protected set { base.Left = value; }
        }
        protected int CalculateXPos(float interval)
        {
            return CalculateXPos(interval, mClock);
        }

        protected int CalculateXPos(float interval, TTClockLine clock)
        {
            float startpos = GetMinXPos(interval);
            float endpos = GetMaxXpos(interval);
            // Scales minutes since midnight over 1440 between the limits. With interval 20 and
            // mOffSet 10 the limits are 30 and 510, and 06:00 (360 min) gives 360*480/1440+30 =
            // 150, which is the day panel's 06:00 tick at 10+20*7.
            return (int)Math.Round((clock.Date.Hour * 60 + clock.Date.Minute) * (endpos - startpos) / 1440 + startpos, 0);
        }

        protected int GetMinXPos(float interval)
        {
            return (int)Math.Round(TIMESOFT_Day_Panel.mOffSet + interval, 0);
        }
        protected int GetMaxXpos(float interval)
        {
            return (int)Math.Round(TIMESOFT_Day_Panel.mOffSet + interval * 25, 0);
        }

        protected abstract void DrawPanel(Graphics g, int x, int y);
        internal abstract void UpdateClockPosition(float interval, int hoogte);

        internal virtual int IsAtLocationX(float xpos, float interval, bool forMove)
        {
            // Hit test on the horizontal span only, with strict bounds; 0 means no hit, so callers
            // cannot tell a miss from a clock whose key is 0.
            if (Left < xpos &&
                Right > xpos)
            {
                return mKey;
            }
            return 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            // Built only after mRenderedImage has been set to null, as the Selected setter does.
            if (mRenderedImage == null)
            {
                mRenderedImage = new Bitmap(Width, Height);

                // Get a renderer from the image
                Graphics g = Graphics.FromImage(mRenderedImage);

                DrawPanel(g, 0, 0);
            }
            e.Graphics.DrawImage(mRenderedImage, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        public void PaintToBitmap(Graphics g, IRenderedControl activeControl)
        {
            DrawPanel(g, Left, Top);
        }

        public bool CheckPerformClickAtPoint(Point Screenpoint)
        {
            // Always false, so RenderPanel.PerformClickAtPoint never stops at a clock panel.
            return false;
        }

        internal virtual void SetLeft(int X, float interval)
        {
            Left = X;
        }

        /// <summary>
        /// Does nothing by default; in thermostat mode the day panel calls it on the previous clock
        /// to stretch that clock's right edge.
        /// </summary>
        internal virtual void SetRight(int X, float interval)
        {
        }

        /// <summary>
        /// Null means there is no neighbour to redraw, and the day panel then skips that step.
        /// </summary>
        internal virtual TTClockLine GetPrevClockToRedraw()
        {
            return null;
        }

        internal virtual TTClockLine GetNextClockToRedraw()
        {
            return null;
        }
    }
}
