/*
 * Places equal-sized child controls in a column-major grid inside a scrolling panel. Callers call
 * Reset (or Clear), give the item count with SetCount, then ask GetNextPoint for each control. The
 * first call after a reset works out how many columns fit and how many rows each column holds.
 * Each column is filled top to bottom before the next one starts. When the panel is resized and
 * the grid shape changes, all controls are placed again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.diagnostics
{
    class ItemPanel : Panel
    {
        /// <summary>
        /// Position of the last placed item; GetPointAfter and GetPointBelow step on from it.
        /// </summary>
        public int X, Y;
        private int mCount = 0;
        private int mRows = 0;
        private int mCols = 0;
        private int mRow = 0, mCol = 0;

        private int Vgap = 5;
        private int Hgap = 5;

        #region Constructors

        public ItemPanel()
        {
            this.DoubleBuffered = true;

            X = 0;
            Y = 0;
        }
        #endregion

        public Point GetNextPoint(int breedte, int hoogte)
        {
            // mCols is -1 only after Reset, so the grid is measured once per layout pass. SetCount
            // must come before this call because the row count depends on mCount.
            if (this.mCols == -1)
            {
                this.RecalColsAndRows(breedte);
            }
            if (mRow == 0 && mCol == 0)
            {
                this.X = 5;
                this.Y = 5;
                mRow++;
                return new Point(X, Y);
            }
            else while (mRow < mRows)
                {
                    return GetPointBelow(hoogte);
                }
            return GetPointAfter(breedte);
        }

        private void RecalColsAndRows(int breedte)
        {
            // Example: width 400, item width 120 and count 7 give 3 columns (5 + 360 + 15 = 380
            // fits), and 7 / 3 rounded up gives 3 rows per column.
            mCols = (this.Width) / breedte;
            if (5 + (mCols * breedte) + Hgap * mCols > this.Width)
                mCols--;

            if (mCols < 1)
                mCols = 1;

            mRows = mCount / mCols;
            if ((mCount % mCols) > 0)
                mRows++;
        }

        private Point GetPointAfter(int breedte)
        {
            mRow = 1;
            mCol++;
            Y = 5;
            X = X + Hgap + breedte;

            return new Point(X, Y);
        }

        private Point GetPointBelow(int hoogte)
        {
            mRow++;
            Y = Y + Vgap + hoogte;
            return new Point(X, Y);
        }

        internal void Clear()
        {
            // Disposing a child removes it from Controls, so walking backwards keeps the remaining
            // indices valid.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                this.Controls[i].Dispose();
            }

            this.Controls.Clear();
            this.Reset();
        }

        internal void Reset()
        {
            if (this.VerticalScroll.Visible)
            {
                // Scrolls to the top so new locations measured from (5, 5) are not offset by the
                // scrolled view.
                this.VerticalScroll.Value = 0;
            }

            X = 0;
            Y = 0;
            mRow = 0;
            mCol = 0;
            mCols = -1;
        }

        internal void SetCount(int count)
        {
            this.mCount = count;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.Controls.Count == 0)
                return;

            // Uses the first child's width as the item width for all items; the relayout happens
            // only when the column or row count changes.
            int cols = mCols;
            int rows = mRows;
            this.RecalColsAndRows(this.Controls[0].Width);
            if (cols == mCols && rows == mRows)
                return;

            this.SuspendLayout();

            this.Reset();

            foreach (Control c in this.Controls)
            {
                c.Location = this.GetNextPoint(c.Width, c.Height);
            }

            this.ResumeLayout();
        }

        private bool ResizeBusy = false;

        internal void RepositionControls()
        {
            // Continues from the current position; call Reset first to start again at the top
            // left.
            foreach (Control c in this.Controls)
            {
                c.Location = GetNextPoint(c.Width, c.Height);
            }
        }
    }
}
