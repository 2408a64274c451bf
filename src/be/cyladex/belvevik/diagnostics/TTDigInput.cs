/*
 * Shows a digital input at function code 52 and marks pulses for a limited time. SetState maps
 * data[0] to on, off or pulsed. A pulse draws a white "P" on the zone and starts a worker thread
 * that sleeps 30 seconds, then clears the flag and repaints. A new pulse interrupts the running
 * timer and starts a fresh one, so the mark stays for 30 seconds after the latest pulse. Refresh
 * is moved to the UI thread because the timer thread calls it, and clicks are never enabled for
 * this tile.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTDigInput : TTDiagDevice
    {
        private bool digiInputPulsed;
        private Thread mPulsedDelayThread;

        /// <summary>
        /// Milliseconds the pulsed mark stays visible after a pulse.
        /// </summary>
        private const int PULSED_MESSAGE_TIME = 30000;
        private System.ComponentModel.IContainer components;

        public TTDigInput(string name, Byte cen, Int16 ld, UpdateCallback updateToParentMethod) :
            base(name, new TTAdres(cen, 52, ld), 350, 30, updateToParentMethod)
        {
            digiInputPulsed = false;
            mPulsedDelayThread = null;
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

            if (digiInputPulsed)
            {
                e.Graphics.DrawString("P", new Font("Arial", 10, FontStyle.Bold), new SolidBrush(Color.White),new Point(10,8));
            }

        }

        internal override byte GetSetting()
        {
            return 1;
        }


        public override void SetState(byte errorLengte, byte[] data)
        {
            try
            {
                if (data == null)
                {
                    mAllowClick = false;
                    return;
                }
                // Clicks stay disabled even with valid data, so the base click handler never calls
                // the parent.
                mAllowClick = false;
                switch (data[0])
                {
                    // 1 is pulsed and shown as off with the "P" mark; 2 and 9 are on; every other
                    // value is off.
                    case 1:
                        digiInputPulsed = true;
                        mIsOnState = false;
                        CreateWaitThread();
                        break;
                    case 2:
                    case 9:
                        digiInputPulsed = false;
                        mIsOnState = true;
                        break;
                    default:
                        digiInputPulsed = false;
                        mIsOnState = false;
                        break;
                }

                // Same error rule as the base class, whose SetState this override does not call.
                byte error = data[data.Length - errorLengte];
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
                Refresh();

            }
            catch (System.Exception)
            {
            }
        }

        private void CreateWaitThread()
        {
            // digiInputPulsed is already true when a pulse calls this, so any earlier timer is
            // interrupted; Join waits up to one second for it to end.
            if (mPulsedDelayThread != null && digiInputPulsed)
            {
                mPulsedDelayThread.Interrupt();
                mPulsedDelayThread.Join(1000);
            }

            mPulsedDelayThread = new Thread(ShowPulsedMessage);
            mPulsedDelayThread.Name = "Delay thread for Digital input pulsed";
            mPulsedDelayThread.Start();
        }

        private void ShowPulsedMessage()
        {
            try
            {
                // An interrupt during the sleep ends the thread here without clearing the flag,
                // which leaves that to the replacement timer.
                Thread.Sleep(PULSED_MESSAGE_TIME);
                digiInputPulsed = false;
                Refresh();
            }
            catch (ThreadInterruptedException)
            {
            }
        }


        public override void Refresh()
        {
            // Called from the timer thread; BeginInvoke queues the repaint on the UI thread
            // without waiting.
            if (InvokeRequired)
            {
                var myDelegate = new RefreshDelegate(Refresh);
                BeginInvoke(myDelegate);
                return;
            }
            base.Refresh();
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Clone copies name, address and callback only; pulse state and timer are not carried
            // over.
            return new TTDigInput(Name, Address.Centrale, Address.mNr, UpdateToParent);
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
