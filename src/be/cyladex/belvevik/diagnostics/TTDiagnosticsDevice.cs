/*
 * Base for a diagnostic view of one addressed device. Draw creates the device panel, error overlay
 * and error label, then lets the subclass build its controls on the item panel. Dispose releases
 * the same three controls before the subclass cleanup. Subclasses turn status data into display
 * through SetState and can call SetGeneralError, which reads one error byte and shows or hides the
 * overlay. Clicks reach the Click event with the device address through Device_Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik;

namespace be.cyladex.belvevik.diagnostics
{
    [Obsolete("Replaced by TTDiagDevice")]
    internal abstract class TTDiagnosticsDevice
    {
        internal String mTekst;
        internal TTAdres mAdres;
        internal int mLvl;

        /// <summary>
        /// Created by Draw; SetGeneralError and Device_Click use them, so Draw must run first.
        /// </summary>
        internal Panel mPanel;
        internal ErrorPanel mErrorPanel;
        internal Label mErrorLabel;

        internal bool mError;

        protected int mBreedte;
        protected int mHoogte;

        internal abstract void DrawDevice(ItemPanel pnlItems);
        internal abstract void DisposeDevice();

        internal event ClickHandler Click;

        internal TTDiagnosticsDevice(int width, int height)
        {
            this.mBreedte = width;
            this.mHoogte = height;
        }

        internal void Draw(ItemPanel pnlItems)
        {
            this.mPanel = new Panel();
            this.mErrorPanel = new ErrorPanel(this);
            this.mErrorLabel = new Label();

            this.DrawDevice(pnlItems);
        }

        internal void Dispose()
        {
            this.DisposeControl(this.mPanel);
            this.DisposeControl(this.mErrorPanel);
            this.DisposeControl(this.mErrorLabel);

            this.DisposeDevice();
        }

        internal void DisposeControl(Control c)
        {
            if (c != null)
            {
                c.Dispose();
                c = null;
            }
        }

        internal virtual byte GetSetting()
        {
            return 0x67;
        }

        internal abstract void SetState(byte err, byte[] data);

        internal void Device_Click()
        {
            this.mErrorPanel.Refresh();
            // Raises Click with this device's address; HasClickHandler lets callers check first
            // whether anyone listens.
            this.Click(mAdres);
        }

        internal bool HasClickHandler()
        {
            if (this.Click == null)
                return false;

            return true;
        }

        internal virtual void OnClick(object sender, MouseEventArgs e)
        {

        }

        protected void SetGeneralError(byte errorLengte, byte[] data)
        {
            // The error byte sits errorLengte bytes before the end: with 6 data bytes and
            // errorLengte 2 it is data[4].
            byte errorIndex = data[data.Length - errorLengte];

            // 0 and 128 both count as no error.
            if (errorIndex > 0 && errorIndex != 128)
            {
                mError = true;
                this.mErrorLabel.Text = "ERROR: " + InterfaceStatus.GetErrorString(errorIndex, false);
                // The label is anchored to the panel's lower right corner, 3 pixels in from the
                // right edge.
                int x = this.mPanel.Width - (this.mErrorLabel.PreferredWidth + 3);
                int y = this.mPanel.Height - this.mErrorLabel.PreferredHeight;

                this.mErrorLabel.Location = new Point(x, y);
                this.mErrorPanel.Visible = true;
            }
            else
            {
                mError = false;

                this.mErrorLabel.Text = "";
                int x = this.mPanel.Width - (this.mErrorLabel.PreferredWidth + 3);
                int y = this.mPanel.Height - this.mErrorLabel.PreferredHeight;

                this.mErrorLabel.Location = new Point(x, y);
                this.mErrorPanel.Visible = false;

                this.mErrorPanel.BringToFront();
            }
        }
    }
}
