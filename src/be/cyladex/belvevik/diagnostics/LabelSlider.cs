/*
 * Track bar that shows a diagnostic reading. The scale range and end labels are fixed at
 * construction from style, sensor type, signal kind and unit. SetLabel later turns a raw level
 * into a text label and a clamped slider position. Style 2 gives an adjustable 0–100 % slider;
 * style 20 gives a disabled gauge for temperature, percentage, analogue, counter or light values.
 * After each paint message, the labels (and a red cross when IsInError is set) are drawn over the
 * lower strip. Releasing the mouse or a key on a changed value raises Changed and disables the
 * slider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using be.cyladex.nbtbase.classes;
using System.Globalization;

namespace be.cyladex.belvevik.diagnostics
{
    public partial class LabelSlider : TrackBar
    {
        private Graphics mGraphics;

        private int mStyle;
        private int mType;
        private int mSignal;
        private int mDecimals;
        private float mMin;
        private float mMax;
        private string mUnit, mRTUnit;
        private int mPulsePerUnit;
        private int mRTUnitsPerUnit;
        private int mTimeBase;
        private bool mShowRealTime;

        /// <summary>
        /// Last value reported through Changed. Starting at -1, which lies outside every range set
        /// here, makes the first change fire.
        /// </summary>
        private int mPrevVal = -1;
        /// <summary>
        /// Texts drawn by OnPaintOver under the left end, the centre and the right end of the
        /// slider.
        /// </summary>
        private string mMinLabel = "";
        private string mMaxLabel = "";
        private string mCurLabel = "";

        private bool mIsInError = false;

        internal event SliderChanged Changed;

        public bool IsInError { get { return mIsInError; } set { mIsInError = value; } }

        /// <summary>
        /// Analogue variant: min and max are the engineering range that SetLabel maps the raw span
        /// onto, and unit is appended to the labels.
        /// </summary>
        internal LabelSlider(int style, int type, int sign, int dec,
            float min, float max, string unit)
        {
            this.mStyle = style;
            this.mType = type;
            this.mSignal = sign;
            this.mDecimals = dec;
            this.mMax = max;
            this.mMin = min;
            this.mUnit = unit;
            Initialize();
        }

        internal LabelSlider(int style, int type)
        {
            this.mStyle = style;
            this.mType = type;
            Initialize();
        }

        internal LabelSlider(int style)
        {
            this.mStyle = style;
            Initialize();
        }

        /// <summary>
        /// Counter variant: PulsePerUnit converts pulses to units. With ShowRealTime the value is
        /// shown as a rate in rtUnit, scaled by RTUnitsPerUnit and the time base.
        /// </summary>
        public LabelSlider(int style, int type, string unit, string rtUnit, int decimals, int PulsePerUnit, int RTUnitsPerUnit, bool ShowRealTime, int TimeBase)
        {
            this.mStyle = style;
            this.mType = type;
            this.mUnit = unit;
            this.mRTUnit = rtUnit;
            this.mDecimals = decimals;
            this.mPulsePerUnit = PulsePerUnit;
            this.mRTUnitsPerUnit = RTUnitsPerUnit;
            this.mShowRealTime = ShowRealTime;
            this.mTimeBase = TimeBase;
            Initialize();
        }

        private void Initialize()
        {

            mGraphics = Graphics.FromHwnd(this.Handle);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Mouse and key releases share one handler, so either way of moving the thumb reports
            // the change.
            this.MouseUp += new MouseEventHandler(LabelSlider_KeyUp);
            this.KeyUp+=new KeyEventHandler(LabelSlider_KeyUp);

            InitializeComponent();

            switch (mStyle)
            {
                // Style 2 is the adjustable percentage slider; styles other than 2 and 20 keep the
                // TrackBar defaults.
                case 2:
                    SetPercentage();
                    break;

                case 20:
                    switch (mType)
                    {
                        case 1:
                        case 6:
                        case 101:
                        case 104:
                        case 105:
                        case 106:
                            mMinLabel = "-40°C";
                            mMaxLabel = "+80°C";
                            // Through SetLabel's formula (v / 10 − 273), these limits read −40 °C
                            // and +80 °C, matching the end labels; 240 raw steps between ticks are
                            // 24 °C.
                            this.Minimum = 2330;
                            this.Maximum = 3530;

                            this.TickFrequency = 240;
                            this.SmallChange = 1;
                            this.LargeChange = 10;
                            break;

                        case 2:
                            this.SetPercentage();
                            break;

                        case 7:
                        case 102:
                            mMinLabel = mMin + mUnit;
                            mMaxLabel = mMax + mUnit;
                            this.Minimum = 0;
                            this.SmallChange = 1;
                            this.LargeChange = 10;

                            // The raw span depends on the signal kind and matches SetLabel's
                            // scaling: 0 and 1 use 0–1023, 2 uses 0–880, 3 uses 176–880. Other
                            // signal values leave Maximum unchanged.
                            switch (mSignal)
                            {
                                case 0:
                                case 1:
                                    this.Maximum = 1023;
                                    this.TickFrequency = 64;
                                    break;

                                case 2:
                                    this.Maximum = 880;
                                    this.TickFrequency = 55;
                                    break;

                                case 3:
                                    this.Maximum = 880;
                                    this.Minimum = 176;
                                    this.TickFrequency = 103;
                                    break;
                            }

                            break;

                        case 8:
                        case 9:

                            if(mShowRealTime)
                            {
                                mMinLabel = "0" + mRTUnit;

                            }
                            else
                            {
                                mMinLabel = "0" + mUnit;
                            }
                            this.Minimum = 0;
                            this.SmallChange = 1;
                            this.LargeChange = 10;
                            // Calculating the Maximum value and Label
                            string MaximumValue = "9";
                            // The nines string gets the current culture's decimal separator, so
                            // Double.Parse below reads it back in the same culture.
                            if (mDecimals > 0)
                            {
                                MaximumValue += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                                for (int x = 0; x < mDecimals; x++)
                                {
                                    MaximumValue += "9";
                                }
                            }

                            if (mShowRealTime)
                            {
                                // Pads with leading nines until number plus unit fill six
                                // characters; one decimal with a two-letter unit gives 99.9.
                                while (MaximumValue.Length < 6 - mRTUnit.Length)
                                {
                                    MaximumValue = "9" + MaximumValue;
                                }
                                // Raw maximum is the inverse of SetLabel's real-time formula
                                // applied to the nines value.
                                this.Maximum = (int)((Double.Parse(MaximumValue) * 3600 * mPulsePerUnit) / ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase)));
                                this.TickFrequency = Maximum / 10;

                                Double secondsPerTimeBase = 1.0;
                                Double MinValueRT = 0;
                                Double MaxValueRT = 0;
                                secondsPerTimeBase = GetSecondsPerTimeBase(mTimeBase);
                                try
                                {
                                    // Example: time base 2 (60 s), RTUnitsPerUnit 1 and
                                    // PulsePerUnit 100 give MinValueRT 3.0. Maximum then becomes 3
                                    // × 3600 × 100 / 60 = 18000, and SetLabel maps 18000 back to
                                    // 3.0.
                                    MinValueRT = (5 * secondsPerTimeBase * mRTUnitsPerUnit) / mPulsePerUnit;
                                    MaxValueRT = Double.Parse(MaximumValue);
                                }
                                catch (Exception)
                                {
                                }
                                // If parsing fails, MaxValueRT stays 0 and this check skips the
                                // adjustment for a non-negative MinValueRT.
                                if (MinValueRT < MaxValueRT)
                                {
                                    //adjusting standards to support high precision pulse counters
                                    this.Maximum = (int)((MinValueRT * 3600 * mPulsePerUnit) / ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase)));
                                    this.TickFrequency = Maximum / 10;
                                    // adjusting LabelvalueMaximum
                                    NumberFormatInfo numberformattingnoseperators = new NumberFormatInfo();
                                    // The new label uses '.' and no grouping whatever the culture,
                                    // with exactly mDecimals zeros-padded decimals when decimals
                                    // are requested.
                                    numberformattingnoseperators.NumberDecimalSeparator = ".";
                                    numberformattingnoseperators.NumberDecimalDigits = mDecimals;
                                    numberformattingnoseperators.NumberGroupSeparator = "";
                                    if (mDecimals > 0)
                                    {
                                        String decimals = "0.";
                                        for (int i = 0; i < mDecimals; i++)
                                        {
                                            decimals += "0";
                                        }
                                        MaximumValue = MinValueRT.ToString(decimals, numberformattingnoseperators);
                                    }
                                    else
                                    {
                                        MaximumValue = MinValueRT.ToString(numberformattingnoseperators);
                                    }
                                }
                                MaximumValue += mRTUnit;
                            }
                            else
                            {
                                // The unit is added only to measure the six-character padding and
                                // is removed again before parsing. Example: one decimal and unit
                                // "L" give 9.9L, then 999.9L, then 999.9; with PulsePerUnit 10,
                                // Maximum is 9999. The max label keeps the number without the
                                // unit.
                                MaximumValue += mUnit;
                                while (MaximumValue.Length < 6)
                                {
                                    MaximumValue = "9" + MaximumValue;
                                }
                                if (mUnit != "")
                                {
                                    MaximumValue = MaximumValue.Replace(mUnit, "");
                                }
                                this.Maximum = (int)(Double.Parse(MaximumValue) * mPulsePerUnit);
                                this.TickFrequency = Maximum / 10;
                            }
                            mMaxLabel = MaximumValue;
                            break;

                        default:
                            // Any other type is treated as a light value with raw range 0–200,
                            // which SetLabel converts to lux.
                            mMinLabel = "0L";
                            mMaxLabel = "99999L";
                            this.Minimum = 0;
                            this.Maximum = 200;// lux for light values

                            this.TickFrequency = 20;
                            this.SmallChange = 1;
                            this.LargeChange = 10;
                            break;
                    }

                    // Style 20 gauges start disabled, and SetLabel keeps them disabled.
                    this.Enabled = false;
                    break;

                default:
                    break;
            }
        }

        private void SetPercentage()
        {
            mMinLabel = "0%";
            mMaxLabel = "100%";
            this.TickFrequency = 10;
            this.Minimum = 0;
            this.Maximum = 100;
            this.SmallChange = 1;
            this.LargeChange = 10;
        }

        void LabelSlider_KeyUp(object sender, EventArgs e)
        {
            // Fires only when the value differs from the last one reported, so a click without
            // movement raises nothing.
            if (mPrevVal != Value)
            {
                mPrevVal = Value;
                Changed();
                // Disabled after reporting; for style 2 the next SetLabel call enables it again.
                this.Enabled = false;
                this.Refresh();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // 0x000F is the Win32 paint message; drawing after the base handler puts the labels on
            // top of the track bar's own painting.
            if (m.Msg == 0x000F)
            {
                using (Graphics graphics = Graphics.FromHwndInternal(m.HWnd))
                {
                    PaintEventArgs ev = new PaintEventArgs(graphics, this.ClientRectangle);
                    OnPaintOver(ev);
                }
            }
        }

        protected virtual void OnPaintOver(PaintEventArgs e)
        {
            // Clears the 200 × 15 strip at y 30 where the labels go, so a shorter text leaves no
            // trace of a longer one.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(SystemColors.Control), 0, 30, 200, 15);

            int left = 0;
            SizeF sf = e.Graphics.MeasureString(mCurLabel, new Font("Arial", 8, FontStyle.Bold));
            // The current label is centred on x = 100, and the max label is right-aligned to the
            // control's width.
            int middle = (int)(100 - (sf.Width / 2));
            sf = e.Graphics.MeasureString(mMaxLabel, new Font("Arial", 8));
            int right = (int)(this.Width - sf.Width);

            e.Graphics.DrawString(mMinLabel, new Font("Arial", 8),
            new System.Drawing.SolidBrush(Color.Black), left, 30);

            e.Graphics.DrawString(mCurLabel, new Font("Arial", 8, FontStyle.Bold),
                    new System.Drawing.SolidBrush(Color.Black), middle, 30);

            e.Graphics.DrawString(mMaxLabel, new Font("Arial", 8),
                    new System.Drawing.SolidBrush(Color.Black), right, 30);

            // Als er iets mis is moeten er kruisjes komen
            if (mIsInError)
            {
                Pen errorPen = new Pen(Brushes.Red, 3);

                // The two diagonals across the 200 × 45 area form the red cross.
                e.Graphics.DrawLine(errorPen, new Point(0, 0), new Point(200, 45));
                e.Graphics.DrawLine(errorPen, new Point(0, 45), new Point(200, 0));

                errorPen.Dispose();
            }
        }

        internal void SetLabel(int mLvl, int mtarget)
        {
            // Set for type 106, whose label and slider position both come from mtarget instead of
            // mLvl.
            Boolean CONVERT_VALUE = false;
            if (mStyle == 2)
            {
                this.Enabled = true;
                mCurLabel = mLvl + "%";
            }
            else
            {
                this.Enabled = false;
                // Values from 32512 upward are status codes shown as the texts below. The
                // exception is counters (types 8 and 9) without real time, which go through the
                // switch and are shown as numbers.
                if ((mLvl < 32512) || 
                    ((mType == 8 || mType == 9) && !mShowRealTime))
                {
                    switch (mType)
                    {
                        case 1:
                        case 6:
                        case 101:
                        case 104:
                        case 105:
                            // Example: 2930 gives 293.0 − 273 = 20.0 °C; anything above 0x3eff
                            // shows Error.
                            if (mLvl > 0x3eff)
                                mCurLabel = "Error";
                            else
                                mCurLabel =
                                    Math.Round((mLvl / 10d) - 273d, 1) + "°C";
                            break;

                        case 106:
                            CONVERT_VALUE = true;
                            if (mtarget > 0x3eff)
                                mCurLabel = "Error";
                            else
                                mCurLabel =
                                    Math.Round((mtarget / 10d) - 273d, 1) + "°C";
                            break;

                        case 2:
                            if (mLvl > 100)
                                mCurLabel = "Error";
                            else
                                mCurLabel = mLvl + "%";
                            break;

                        case 7: 
                        case 102:
                            if (mLvl > 1023)
                                mCurLabel = "Error";
                            else
                            {
                                float label = 0;
                                // Maps the raw span linearly onto mMin–mMax. With signal 3 the
                                // span starts at 176: min 0, max 10 and raw 528 give 10 / 704 ×
                                // 352 = 5.0. Other signal values leave label at 0.
                                if (mSignal == 1 || mSignal == 0)
                                {
                                    label = (float)(((this.mMax -
                                        this.mMin) / 1023.0) * mLvl
                                        + this.mMin);
                                }
                                else if (mSignal == 2)
                                {
                                    label = (float)(((this.mMax -
                                       this.mMin) / 880.0) * mLvl
                                       + this.mMin);
                                }
                                else if (mSignal == 3)
                                {
                                    label = ((this.mMax -
                                        this.mMin) / 704f) * (mLvl - 176) + this.mMin;
                                }
                                bool error = false;
                                String errorMessage = "";
                                String decimals;

                                // Out-of-range results are still shown, wrapped in a too-high or
                                // too-low message with the unit.
                                if (label > mMax)
                                {
                                    error = true;
                                    errorMessage = "Value to High (";
                                }
                                else if (label < mMin)
                                {
                                    error = true;
                                    errorMessage = "Value to low (";
                                    
                                }
                                // mDecimals 1 formats as 0.0 and any larger value as 0.00, so 2.5
                                // with two decimals shows 2.50.
                                double output = Math.Round((double)label, mDecimals);
                                decimals = output.ToString();
                                if (mDecimals > 0)
                                {
                                    if (mDecimals == 1)
                                    {
                                        decimals = output.ToString("0.0");
                                    }
                                    else
                                    {
                                        decimals = output.ToString("0.00");
                                    }
                                }

                                if (error)
                                {
                                    mCurLabel = errorMessage + " " + decimals + " " + mUnit + " )";
                                }
                                else {
                                    mCurLabel = decimals + mUnit;
                                }
                            }
                            break;

                        case 8:
                        case 9:
                            double pulses = 0;
                            if (mShowRealTime)
                            {
                                // With the example from Initialize (60 s time base, RTUnitsPerUnit
                                // 1, PulsePerUnit 100), raw 18000 gives 18000 × 60 / 360000 = 3.0.
                                // Without real time, raw pulses are divided by PulsePerUnit.
                                pulses = mLvl * ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase)) / (3600.0 * mPulsePerUnit);
                            }
                            else
                            {
                                pulses = mLvl / (double)mPulsePerUnit;
                            }
                            double temp = Math.Round(pulses, mDecimals);
                            String strValue = temp.ToString();
                            if (mDecimals > 0)
                            {
                                if (mDecimals == 1)
                                {
                                    strValue = temp.ToString("0.0");
                                }
                                else
                                {
                                    strValue = temp.ToString("0.00");
                                }
                            }

                            if (mShowRealTime)
                            {
                                mCurLabel = strValue + mRTUnit;
                            }
                            else
                            {
                                mCurLabel = strValue + mUnit;
                            }

                            break;

                        default:
                            // Light sensor codes: 255 and 254 are shown as status texts, other
                            // values above 200 as Error, and the rest are converted to lux.
                            if (mLvl == 255)
                                mCurLabel = "Data ?";
                            else if (mLvl == 254)
                                mCurLabel = "Sens ?";
                            else if (mLvl > 200)
                                mCurLabel = "Error";
                            else
                                mCurLabel =
                                    BelvevikClass.ConvertSensValToLux(
                                        mLvl) + "L";
                            break;
                    }
                }
                else if (mLvl == 32767)
                    mCurLabel = "Data?";
                else if (mLvl == 32762)
                    mCurLabel = "Loop?";
                else if (mLvl == 32763)
                    mCurLabel = "Wait.";
                else if (mLvl == 32766)
                    mCurLabel = "Sens?";
                else if (mLvl == 32764)
                    mCurLabel = "Power?";
                else if (mLvl == 32752)
                    mCurLabel = "Version?";
                else if (mLvl == 32761)
                    mCurLabel = "Slave?";
                else
                    mCurLabel = "Error";
            }
            // The position is clamped into Minimum–Maximum because TrackBar.Value rejects values
            // outside that range; status codes such as 32767 therefore park the thumb at the upper
            // end.
            int temper = mLvl;

            if (CONVERT_VALUE)
                temper = mtarget;
            if (temper < Minimum)
            {
                this.Value = Minimum;
            }
            else if (temper > Maximum)
            {
                this.Value = Maximum;
            }
            else
            {
                this.Value = temper;
            }
        }

        internal byte GetValue()
        {
            // The cast keeps the low eight bits, which covers the whole 0–100 percentage range.
            return (byte)(Value);
        }

        private int GetSecondsPerTimeBase(int timebase)
        {
            // Seconds in one time base: 1 is a second, 2 a minute, 3 an hour, 4 a day; any other
            // code counts as one second.
            int seconds = 1;
            switch (timebase)
            {
                case 1:
                    seconds = 1;
                    break;
                case 2:
                    seconds = 60;
                    break;
                case 3:
                    seconds = 3600;
                    break;
                case 4:
                    seconds = 86400;
                    break;
                default:
                    break;
            }

            return seconds;
        }

        public Boolean R { get; set; }
    }
}
