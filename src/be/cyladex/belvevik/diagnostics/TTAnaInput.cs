using System;
using System.Text;
using System.Windows.Forms;
using be.cyladex.belvevik.OLED;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.usercontrols;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    /// <summary>
    /// A user control that is used in the diagnostics window to represent an
    /// analog input.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TTAnaInput : TTDiagDevice
    {
        #region Constructors

        /// <summary>
        /// Constructor voor de TTAnainput nodig om te deserializeren.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cen"></param>
        /// <param name="ld"></param>
        /// <param name="opt"></param>
        public TTAnaInput(string name, byte cen, short ld, int opt, UpdateCallback updateToParentMethod)
            : base(name, new TTAdres(cen, 20, ld), 500, 45, updateToParentMethod)
        {
            // SetBasicFields must run before CreateSlider, because the slider type depends on
            // mType and its width on mFeedbackZoneWidth.
            SetBasicFields(opt);
            CreateSlider();
        }

        /// <summary>
        /// Constructor voor de TTAnainput nodig om het te creeren met gegeven parameters.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cen"></param>
        /// <param name="ld"></param>
        /// <param name="opt"></param>
        public TTAnaInput(string name, byte cen, short ld, int opt, int sign, int dec, float min, float max, string unit, UpdateCallback updateToParentMethod)
            : base(name, new TTAdres(cen, 20, ld), 500, 45, updateToParentMethod)
        {
            // These fields must be set before CreateSlider, which passes them to the NTC/PT100
            // slider.
            SetBasicFields(opt);
            mMax = max;
            mMin = min;
            mSignalType = sign;
            mDecimals = dec;
            mUnit = unit;
            CreateSlider();
        }

        /// <summary>
        /// Constructor voor de TTAnainput nodig om het te creeren met gegeven parameters.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cen"></param>
        /// <param name="ld"></param>
        /// <param name="opt"></param>
        public TTAnaInput(string name, byte cen, short ld, int opt, int pulseperunit, string unit, string rtunit, int dec, bool showrealtime, int rtunitsperunit, int timebase, UpdateCallback updateToParentMethod)
            : base(name, new TTAdres(cen, 20, ld), 500, 45, updateToParentMethod)
        {
            SetBasicFields(opt);
            // These fields must be set before CreateSlider, which passes them to the Energy/Power
            // slider.
            mPulsePerUnit = pulseperunit;
            mUnit = unit;
            mRTUnit = rtunit;
            mDecimals = dec;
            mShowRealTime = showrealtime;
            mRTUnitsPerUnit = rtunitsperunit;
            mTimeBase = timebase;
            CreateSlider();
        }
        

        private void SetBasicFields(int opt)
        {
            mType = opt;
            // The slider fills the left 200 px. Name and error text start at 202 px, leaving a 2
            // px gap, and the error line sits 29 px down.
            mFeedbackZoneWidth = 200;
            mNameLeftMargin = 202;
            mErrorMessageLeftMargin = 202;
            mErrorMessageTopMargin = 29;
        }

        private void CreateSlider()
        {
            // This type-to-constructor mapping must match the one in Clone, or clones lose their
            // slider settings.
            switch (mType)
            {
                case 8://Energy
                case 9://Power
                    mBar = new LabelSlider(20, mType, mUnit, mRTUnit, mDecimals, mPulsePerUnit, mRTUnitsPerUnit, mShowRealTime, mTimeBase);
                    break;
                case 7://NTC
                case 102://PT100
                    mBar = new LabelSlider(20, mType, mSignalType, mDecimals, mMin, mMax, mUnit);
                    break;
                default:
                    mBar = new LabelSlider(20, mType);//Voor alle andere types
                    break;
            }
            this.Controls.Add(mBar);
            mBar.Bounds = new Rectangle(new Point(0, 0), new Size(mFeedbackZoneWidth, this.Height));
            mBar.Changed += new SliderChanged(mBar_Changed);
        }

        #endregion

        #region Overriden methods

        protected override void OnPaint(PaintEventArgs e)
        {
            //Paint the device normal.
            base.OnPaint(e);
        }

        /// <summary>
        /// Overriden to provide more info to show on the image.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintOver(PaintEventArgs e)
        {
        }

        #endregion

        #region Implentation of TTDiagDevice

        /// <summary>
        /// Methode is used to set the internal state of the analog input via the received data.
        /// </summary>
        /// <param name="errorLengte"></param>
        /// <param name="data"></param>
        public override void SetState(byte errorLengte, byte[] data)
        {
            try
            {
                // Without data, the previous values and error state stay as they are.
                if (data == null)//geen connectie met jb
                {
                    return;
                }
                int localOutput;
                // For Energy/Power without real time, the value is a 32-bit big-endian count from
                // bytes 16..19, e.g. 00 00 01 2C gives 300. Otherwise it is a 16-bit value from
                // bytes 0..1, e.g. 01 2C gives 300. Bit 7 set in byte 16 makes the result
                // negative.
                if (mType == 8 || mType == 9)//Energy or Power
                {
                    if (!mShowRealTime)
                    {
                        localOutput = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                    }
                    else
                    {
                        localOutput = data[0] << 8 | data[1];
                    }
                }
                else
                {
                    localOutput = data[0] << 8 | data[1];
                }

                // The input value is the 16-bit big-endian value in bytes 2..3.
                int localInput = data[2] << 8 | data[3];
                mBar.SetLabel(localOutput, localInput);

                //First check if device is in analog state...
                byte TTError = data[data.Length - errorLengte];
                // The error byte is at data.Length - errorLengte, e.g. index 21 for 24 bytes with
                // errorLengte 3. Zero and 0x80 both count as no error. With errorLengte 0 the
                // index is past the end, so the exception is swallowed after the label was already
                // updated, and no refresh happens.
                if (TTError > 0 && TTError != 0x80)
                {
                    //slot is in error
                    mIsInError = true;
                    mBar.IsInError = true;
                    mErrorMessage = "ERROR: " + InterfaceStatus.GetErrorString(TTError, false);
                }
                else
                {
                    mIsInError = false;
                    mBar.IsInError = false;
                    mErrorMessage = "";
                }
                TTError = data[data.Length - errorLengte];
                //Are there bytes that indicate error in detail?
                if (errorLengte > 1 && !mIsInError)
                {
                    byte[] errors = new byte[errorLengte - 2];
                    Array.Copy(data, data.Length - errors.Length, errors, 0, errors.Length);
                    if (Array.Exists(errors, b => b != 0))
                    {
                        mIsInError = true;
                        mErrorMessage = "HVAC ERROR: ";
                        mErrorMessage += UTF8Encoding.ASCII.GetString(errors);
                    }
                }

                this.Refresh();
            }
            catch (Exception)
            {
            }

        } 
        #endregion

        internal override byte GetSetting()
        {
            return mBar.GetValue();
        }

        #region Eventhandlers

        /// <summary>
        /// Overridden without calling base, so clicks on the tile do nothing and MouseClick is not
        /// raised.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
        }

        void mBar_Changed()
        {
            // Without a parent callback, slider changes are not reported.
            if (UpdateToParent != null)
            {
                UpdateToParent(mAdres);
            }
        }
        #endregion

        #region Implementation of ICloneable

        public override object Clone()
        {
            TTAnaInput clone;

            // Each branch rebuilds through the constructor that matches the original's type, so
            // the clone gets an identical slider.
            if (mType == 7 || mType == 102)//NTC or PT100
            {
                clone = new TTAnaInput(this.Name, this.Address.Centrale, this.Address.mNr, this.mType, mSignalType, mDecimals, mMin, mMax, mUnit, UpdateToParent);
            }
            else if (mType == 9 || mType == 8)//Power or Energy
            {
                clone = new TTAnaInput(this.Name, this.Address.Centrale, this.Address.mNr, this.mType, mPulsePerUnit, mUnit,mRTUnit, mDecimals, mShowRealTime, mRTUnitsPerUnit, mTimeBase, UpdateToParent);
            }
            else
            {
                clone = new TTAnaInput(this.Name, this.Address.Centrale, this.Address.mNr, this.mType, UpdateToParent);
            }
                

            return clone;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (mBar != null)
                {
                    mBar.Dispose();
                    mBar = null;
                }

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
        private LabelSlider mBar;
        private int mType = 0;
        private int mSignalType;
        private int mDecimals;
        private float mMin;
        private float mMax;
        private string mUnit;
        private int mPulsePerUnit;
        private int mRTUnitsPerUnit;
        private int mTimeBase;
        private string mRTUnit;
        private bool mShowRealTime;

    }
}
