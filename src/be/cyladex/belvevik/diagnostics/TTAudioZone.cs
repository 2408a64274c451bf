/*
 * Shows an audio zone in the diagnostics view as a status text drawn at its left. SetState turns
 * the first received byte into one of eight source names, OFF or ON, and shows OFF when no data
 * arrives. It then hands the data to the base device. Clone builds a new zone with the same name,
 * address, source names and callback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.belvevik.diagnostics
{
    /// <summary>
    /// A user control that is used in the diagnostics window to represent an
    /// AudioZone.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TTAudioZone : TTDiagDevice
    {
        #region Constructors

        /// <summary>
        /// Constructor for the TTAudioZone, uses to deserialize.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cen"></param>
        /// <param name="ld"></param>
        public TTAudioZone(string name, byte cen, short ld, string[] sourceNames, UpdateCallback updateToParentMethod)
            : base(name, new TTAdres(cen, 31, ld), 500, 30, updateToParentMethod)
        {
            // Shown until the first SetState call.
            this.mStatus = "?";
            // The array reference is stored as given, not copied. Codes up to 0x49 index it up to
            // 7, so it needs eight entries.
            mSourceNames = sourceNames;
            // Leaves room for the status text drawn at x = 5.
            mNameLeftMargin = 80;
            mErrorMessageLeftMargin = 80;
        }

        #endregion

        #region Overriden methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The status is drawn after the base painting, in 10 point bold black Arial at (5, 8).
            e.Graphics.DrawString(mStatus, new Font("Arial", 10, FontStyle.Bold), new SolidBrush(Color.Black), new Point(5, 8));
        } 
        #endregion

        #region Implentation of TTDiagDevice

        public override void SetState(byte errorLengte, byte[] data)
        {
            try
            {
                // OFF is shown, and base.SetState still receives the null data.
                if (data == null)//geen connectie met jb
                {
                    this.mStatus = "OFF";
                }
                else
                {
                    // Codes 0x26 to 0x2A select source names 0 to 4, codes 0x47 to 0x49 select
                    // names 5 to 7, 0x25 gives OFF and any other value gives ON. For example, 0x48
                    // shows mSourceNames[6]. If the array is too short, the exception is
                    // swallowed, so mStatus and the base state are left unchanged.
                    switch (data[0])
                    {
                        case 0x26:
                            mStatus = mSourceNames[0];
                            break;
                        case 0x27:
                            mStatus = mSourceNames[1];
                            break;
                        case 0x28:
                            mStatus = mSourceNames[2];
                            break;
                        case 0x29:
                            mStatus = mSourceNames[3];
                            break;
                        case 0x2A:
                            mStatus = mSourceNames[4];
                            break;
                        case 0x47:
                            mStatus = mSourceNames[5];
                            break;
                        case 0x48:
                            mStatus = mSourceNames[6];
                            break;
                        case 0x49:
                            mStatus = mSourceNames[7];
                            break;
                        case 0x25:
                            mStatus = "OFF";
                            break;
                        default:
                            mStatus = "ON";
                            break;
                    }
                }
                // Runs only after mStatus has been set, and is skipped if anything above throws.
                base.SetState(errorLengte, data);

            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Implementation of ICloneable

        public override object Clone()
        {
            // The clone shares the same source name array and callback as this zone.
            TTAudioZone clone = new TTAudioZone(this.Name, this.Address.Centrale, this.Address.mNr, mSourceNames, UpdateToParent);

            return clone;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private string mStatus;
        private string[] mSourceNames;

    }
}
