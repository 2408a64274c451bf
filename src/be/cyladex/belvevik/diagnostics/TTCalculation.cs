/*
 * Shows a numeric reading from a device at function code 23 as text in a 500×30 tile. SetState
 * takes a double out of the state bytes, rounds it to one decimal and stores it as the status
 * string. It then hands the bytes back to the base class unchanged, and the base sets the on/off
 * flag and the error text. OnPaint draws the string at the left, and the name and error start at x
 * = 80 to leave room for it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTCalculation : TTDiagDevice
    {
        private string mStatus;
        private System.ComponentModel.IContainer components;

        public TTCalculation(string name, Byte cen, Int16 ld, UpdateCallback updateToParentMethod) :
            base(name, new TTAdres(cen, 23, ld), 500, 30, updateToParentMethod)
        {
            // "?" is shown until the first state arrives.
            mStatus = "?"; 
            mNameLeftMargin = 80;
            mErrorMessageLeftMargin = 80;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(mStatus, new Font("Arial", 10, FontStyle.Bold), new SolidBrush(Color.Black), new Point(5, 8));
        }

        public override void SetState(byte errorLengte, byte[] data)
        {

            if (data == null)
            {
                base.SetState(errorLengte, data);
                return;
            }

            // Reversing flips the byte order, so BitConverter reads the value in the opposite
            // order to how it arrives; index 1 is where the eight bytes it reads begin.
            Array.Reverse(data);

            // Rounds to one decimal, e.g. 21.46 becomes 21.5; the string uses the current
            // culture's number format.
            double s = System.Math.Round(BitConverter.ToDouble(data, 1), 1);
            mStatus = s + "";

            // Reversed back so the base finds data[0] and the error byte at their original
            // positions.
            Array.Reverse(data);
            base.SetState(errorLengte, data);
        }

        #region ICloneable Members

        public override object Clone()
        {
            return new TTCalculation(Name, Address.Centrale, Address.mNr, UpdateToParent);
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
