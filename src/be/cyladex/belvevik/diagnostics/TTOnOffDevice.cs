/*
 * Shows a plain on/off device whose function code is passed in, painting the 30-pixel feedback
 * zone yellow when on and blue when off beside the name; state handling, error display and click
 * reporting all stay with TTDiagDevice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTOnOffDevice : TTDiagDevice
    {
        private System.ComponentModel.IContainer components;
       
        /// <summary>
        /// fnc is narrowed to a byte for the address, so only values 0–255 come back unchanged.
        /// </summary>
        public TTOnOffDevice(string name, Byte cen, int fnc, Int16 ld, UpdateCallback updateToParentMethod) :
            base(name, new TTAdres(cen, (byte)fnc, ld), 350, 30, updateToParentMethod)
        {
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
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Clone rebuilds from the stored function code, so the copy addresses the same device.
            return new TTOnOffDevice(Name, Address.Centrale, Address.mFnc, Address.mNr, UpdateToParent);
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
