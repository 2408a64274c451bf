/*
 * Shows a fan at function code 19 as a 60-pixel block of colour with its speed label. SetState
 * keeps data[0] as the speed, and the base class reads the same byte as the on/off flag, so any
 * nonzero speed paints the zone yellow. OnPaint looks the label up in TTMultiSpeedFanBase.mSpeeds
 * by that speed and starts speed 2 further left. A click in the zone goes to the parent through
 * the base class, and GetSetting supplies the fixed value 12.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTCeilingFan : TTDiagDevice
    {
        private byte speed;
        private System.ComponentModel.IContainer components;

        public TTCeilingFan(string name, byte cen, Int16 ld, UpdateCallback updateToParentMethod) :
            base(name, new TTAdres(cen, 19, ld), 350, 30, updateToParentMethod)
        {
            mFeedbackZoneWidth = 60;

            mNameLeftMargin = 62;
            mErrorMessageLeftMargin = 62;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (mIsOnState)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), 0, 0, mFeedbackZoneWidth, Height);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Blue), 0, 0, mFeedbackZoneWidth, Height);
            }

            e.Graphics.DrawRectangle(new Pen(Color.Black), 0, 0, mFeedbackZoneWidth, Height - 1);

            string speedStr = "";

            // Speed 0 draws no label; other values index mSpeeds directly, so the table needs an
            // entry for each speed the device reports.
            if (speed != 0)
            {
                speedStr = TTMultiSpeedFanBase.mSpeeds[speed];
            }

            // Speed 2 starts at x = 9, all others at x = 17.
            int startDrawPoint = speed == 2 ? 9 : 17;
            e.Graphics.DrawString(speedStr, new Font("Arial", 8, FontStyle.Bold), new SolidBrush(Color.Black), new Point(startDrawPoint, 9));
        }

        public override void SetState(byte errorLengte, byte[] data)
        {
            // Any exception here is swallowed and leaves the previous state on screen.
            try
            {
                // A null state disables clicks without calling the base, so the previous speed and
                // colours stay visible.
                if (data == null)
                {
                    mAllowClick = false;
                    return;
                }

                speed = data[0];
                base.SetState(errorLengte, data);


            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fixed value 12 for this device, in place of the base's 103.
        /// </summary>
        internal override byte GetSetting()
        {
            return 12;
        }

        #region ICloneable Members

        public override object Clone()
        {
            return new TTCeilingFan(Name, Address.Centrale, Address.mNr, UpdateToParent);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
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
