/*
 * Shows a dimmer at function code 2 as a 200-pixel LabelSlider, with its name and error text to
 * the right and a Detail button for per-ballast errors. SetState puts data[0] on the slider and
 * reads the general error byte. When errorLengte is above 1, it keeps the bytes after that byte as
 * ballast errors and shows the button. Moving the slider raises Changed, which reports the address
 * to the parent, and GetSetting returns the slider value. The base click handling and error cross
 * are turned off, so errors show through the slider's IsInError instead.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.dalitable.dalitable;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTDimmer : TTDiagDevice
    {
        /// <summary>
        /// Must be set before the Detail button is used, since its click calls GetBallastErrors on
        /// it; the getter is private to this class.
        /// </summary>
        public DaliDimmer DaliDimmer
        {
            private get;
            set;
        }

        /// <summary>
        /// Bytes after the general error byte, or null when the state carried none.
        /// </summary>
        byte[] mBallastErrors;
        LabelSlider mBar; 
        Button btnDetail;

        byte dimmerValue;
        private System.ComponentModel.IContainer components;

        public TTDimmer(string name, Byte cen, Int16 ld, UpdateCallback updateToParentMethod) :
            base(name, new TTAdres(cen, 2, ld), 500, 45, updateToParentMethod)
        {
            mFeedbackZoneWidth = 200;

            mNameLeftMargin = 202;
            mErrorMessageLeftMargin = 202;
            mErrorMessageTopMargin = 29;

            mBallastErrors = null;


            CreateUserObjects();

        }

        private void CreateUserObjects()
        {
            mBar = new LabelSlider(2);
            Controls.Add(mBar);
            // The slider covers the whole feedback zone, so the tile's own click area lies beneath
            // it.
            mBar.Bounds = new Rectangle(new Point(0, 0), new Size(mFeedbackZoneWidth, Height));
            mBar.Changed += new SliderChanged(mBar_Changed);


            btnDetail = new Button();
            Controls.Add(btnDetail);
            btnDetail.Text = "Detail";
            btnDetail.Click += new EventHandler(btnDetail_Click);
            btnDetail.Visible = false;

            // Bottom half of the tile at x = 450: with height 45 the button is at y = 22 and
            // measures 50×22.
            btnDetail.Bounds = new Rectangle(new Point(450, Height / 2), new Size(50, Height / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty so no cross is drawn over the slider.
        /// </summary>
        protected override void OnPaintOver(PaintEventArgs e)
        {
        }

        public override void SetState(Byte errorLengte, Byte[] data)
        {
            try
            {
                if (data == null)
                {
                    // A null state only disables the slider; earlier values and errors stay.
                    mBar.Enabled = false;
                    return;
                }

                mBar.Enabled = true;

                dimmerValue = data[0];
                mBar.SetLabel(dimmerValue, 0);

                byte error = data[data.Length - errorLengte];
                if (error > 0 && error != 128)
                {
                    mIsInError = true;
                    mBar.IsInError = true;
                    mErrorMessage = "ERROR: " + InterfaceStatus.GetErrorString(error, false);
                }
                else
                {
                    mIsInError = false;
                    mBar.IsInError = false;
                    mErrorMessage = "";
                }

                error = data[data.Length - errorLengte];
                // Example: length 6 with errorLengte 3 puts the general error at data[3] and
                // copies data[4] and data[5] into a 2-byte mBallastErrors.
                if (errorLengte > 1)
                {
                    btnDetail.Visible = true;

                    mBallastErrors = new byte[errorLengte - 1];
                    Array.Copy(data, data.Length - errorLengte + 1, mBallastErrors, 0, mBallastErrors.Length);

                    // A ballast error replaces the message only when there is no general error. It
                    // shows mBallastErrors[1] as a decimal number, so a single ballast byte never
                    // triggers it.
                    if (!mIsInError && mBallastErrors.Length > 1)
                    {
                        mIsInError = true;
                        mBar.IsInError = true;
                        mErrorMessage = "Dimmer ERROR: " + mBallastErrors[1];
                    }
                }
                else
                {
                    mBallastErrors = null;
                    btnDetail.Visible = false;
                }

                Refresh();



            }
            catch (System.Exception)
            {
            }

        }



        internal override byte GetSetting()
        {
            return mBar.GetValue();
        }

        /// <summary>
        /// Empty so clicks on the tile itself do nothing; input comes from the slider.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
        }

        private void mBar_Changed()
        {
            if (UpdateToParent != null)
                UpdateToParent(mAdres);
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            // Does nothing until ballast bytes have been received.
            if (mBallastErrors == null)
                return;

            FormErrorDetail f = new FormErrorDetail(DaliDimmer.GetBallastErrors(mBallastErrors), new SortedList<Int32, Int32>() { { 0, 25 }, { 1, 100 }, { 2, 100 } });
            f.ShowDialog();
        }

        #region ICloneable Members

        public override object Clone()
        {
            TTDimmer copy = new TTDimmer(Name, Address.Centrale, Address.mNr, UpdateToParent);
            // The DALI description and the ballast bytes are copied, so the clone does not share
            // the array; its Detail button stays hidden until its own SetState.
            if (DaliDimmer != null) copy.DaliDimmer = DaliDimmer.Clone();

            if (mBallastErrors != null)
            {
                copy.mBallastErrors = new byte[mBallastErrors.Length];
                Array.Copy(mBallastErrors, copy.mBallastErrors, mBallastErrors.Length);
            }
            return copy;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (mBar != null)
                {
                    mBar.Dispose();
                    mBar = null;
                }
                if (btnDetail != null)
                {
                    btnDetail.Dispose();
                    btnDetail = null;
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion


    }
}
