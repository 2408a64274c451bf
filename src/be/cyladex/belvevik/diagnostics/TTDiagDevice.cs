/*
 * Base control for one device tile in the diagnostics view: it holds the device address, the
 * on/off and error flags, and a callback to the parent. SetState turns a state byte array into
 * those flags and an error message, then repaints. OnPaint writes the name and message. After each
 * WM_PAINT the WndProc override paints a red cross over the feedback zone, so the cross lands on
 * top of whatever subclasses filled in OnPaint. Clicks inside the feedback zone report the address
 * to the parent once a non-null state has enabled them, and subclasses set margins and zone width
 * in their constructors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public abstract class TTDiagDevice : UserControl, ICloneable
    {
        protected TTAdres mAdres;
        /// <summary>
        /// Called with mAdres when the user acts on the tile; when null, clicks do nothing.
        /// </summary>
        internal UpdateCallback UpdateToParent;

        protected bool mIsOnState;
        protected bool mIsInError;
        /// <summary>
        /// False until a non-null state arrives, so a tile with no data ignores clicks.
        /// </summary>
        protected bool mAllowClick;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared by every instance, so no single control may dispose them.
        /// </summary>
        protected static readonly Font NORMAL_FONT = new Font("Arial", (float)8.25);
        protected static readonly Font ERROR_FONT = new Font("Arial", (float)8.25, FontStyle.Bold);
        protected static readonly Pen ERROR_PEN = new Pen(Brushes.Red, 3);

        public abstract object Clone();

        public TTAdres Address
        {
            get { return mAdres; }
        }


        protected String mErrorMessage = "";

        protected int mNameTopMargin = 2;
        protected int mErrorMessageTopMargin = 17;

        protected int mNameLeftMargin = 32;
        protected int mErrorMessageLeftMargin = 32;
        /// <summary>
        /// Width in pixels of the coloured area at the left; it bounds both the clickable region
        /// and the error cross.
        /// </summary>
        protected int mFeedbackZoneWidth = 30;

        public TTDiagDevice(string name, TTAdres address, int width, int height, UpdateCallback updateToParentMethod)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.Name = name;
            mAdres = address;
            this.Width = width;
            this.Height = height;
            this.BackColor = SystemColors.Control;
            UpdateToParent = updateToParentMethod;

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // 0xF is the Windows WM_PAINT message; drawing here, after the base has handled it,
            // puts the overlay above the normal paint.
            if (m.Msg == 0xF)
            {
                using (Graphics g = Graphics.FromHwndInternal(m.HWnd))
                {
                    this.OnPaintOver(new PaintEventArgs(g, this.ClientRectangle));

                }
            }

        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.DrawString(Name, NORMAL_FONT, new SolidBrush(Color.Black), new Point(mNameLeftMargin, mNameTopMargin));

            if (mIsInError)
            {
                e.Graphics.DrawString(mErrorMessage, ERROR_FONT, new SolidBrush(Color.Red), new Point(mErrorMessageLeftMargin, mErrorMessageTopMargin));
            }

        }

        protected virtual void OnPaintOver(PaintEventArgs e)
        {
            if (mIsInError)
            {
                // The two diagonals span only the feedback zone, not the whole tile.
                e.Graphics.DrawLine(ERROR_PEN, new Point(0, 0), new Point(mFeedbackZoneWidth, Height));
                e.Graphics.DrawLine(ERROR_PEN, new Point(0, Height), new Point(mFeedbackZoneWidth, 0));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!mAllowClick)
                return;
            // Clicks right of the zone, e.g. on the name text, are ignored; an x equal to the zone
            // width still counts.
            if (e.X < 0 || e.X > mFeedbackZoneWidth)
                return;
            if (UpdateToParent != null)
                UpdateToParent(mAdres);
        }

        internal virtual byte GetSetting()
        {
            // Default setting value; subclasses return their own.
            return 103;
        }

        public virtual void SetState(Byte errorLengte, Byte[] data)
        {
            try
            {
                if (data == null)
                {
                    mAllowClick = false;
                    return;
                }

                mAllowClick = true;

                // Any nonzero first byte means on.
                if (data[0] == 0)
                    mIsOnState = false;
                else
                    mIsOnState = true;

                // The error byte sits errorLengte bytes from the end: a 4-byte array with
                // errorLengte 1 reads data[3]. With errorLengte 0 the index is past the end, and
                // the exception is swallowed after the click and on flags have already changed.
                byte error = data[data.Length - errorLengte];
                // 0 and 128 both count as no error.
                if (error > 0 && error != 128)
                {
                    mIsInError = true;
                    mErrorMessage = "ERROR: " + InterfaceStatus.GetErrorString(error, false);
                }
                else
                {
                    mIsInError = false;
                    mErrorMessage = "";
                }

                // Refresh repaints at once, which also triggers the WM_PAINT overlay.
                Refresh();
            }
            catch (System.Exception)
            {
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }

            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TTDiagDevice));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TTDiagDevice";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
