/*
 * Shows a motor at function code 6 in a 220-pixel zone. Most function types get a down button at
 * 0–30, a start/stop bar at 35–185 and an up button at 190–220; when direction is disabled there
 * is one full-width bar. SetState reads the last command from data[0], running from data[1] and,
 * when present, a position from data[3]. An error byte of 0x0B switches the tile to a calibrating
 * state that blocks clicks and paints "CALIBRATING". A click or the Calibrate button stores a
 * command code in mClickedBtn before reporting the address to the parent, and GetSetting returns
 * that code.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.diagnostics
{
    public class TTMotor : TTDiagDevice
    {
        private static Font mFont = new Font("Arial", 8, FontStyle.Bold);

        /// <summary>
        /// Stored with a trailing percent sign, so 40 becomes "40%" and "40%" stays as it is; null
        /// becomes empty, which OnPaint treats as no position.
        /// </summary>
        private string Position
        {
            get { return mPosition; }
            set
            {
                if (value == null)
                {
                    mPosition = "";
                    return;
                }
                if (value.EndsWith("%"))
                    mPosition = value;
                else
                {
                    mPosition = value + "%";
                }
            }
        }

        public bool IsCalibrateEnabled
        {
            // Only the universal 4-button time type shows the Calibrate button.
            get { return mMotorFunctionType == MotorFunctionTypes.CONFIG_UNIVERSAL_TIME_4_BUTTONS; }
        }

        /// <summary>
        /// Every type except the awning one gets separate up and down buttons.
        /// </summary>
        public bool IsDirectionEnabled
        {
            get { return mMotorFunctionType != MotorFunctionTypes.CONFIG_AWNING_RH_TIME; }
        }

        ResourceManager RsmPic;

        private String mPosition = "";
        private MotorFunctionTypes mMotorFunctionType = MotorFunctionTypes.CONFIG_POS_TIME;
        private byte mSetting;
        private Button btnCalibrate;
        /// <summary>
        /// Command code chosen by the last click and returned by GetSetting: 8 for the left button,
        /// 6 for start/stop, 7 for the right button, 16 for calibrate.
        /// </summary>
        private byte mClickedBtn;
        public const byte MTR_UP = 1;
        public const byte MTR_DOWN = 2;
        public const byte MTR_STARTSTOP = 6;

        private bool mIsCalibrating;
        private System.ComponentModel.IContainer components;

        public TTMotor(string name, Byte cen, Int16 ld, int opt, UpdateCallback updateToParentMethod) : base(name, new TTAdres(cen, 6, ld), 500, 45, updateToParentMethod)
        {
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            
            // opt is cast to MotorFunctionTypes; it decides which buttons show and how clicks map.
            mMotorFunctionType = (MotorFunctionTypes) opt;
            mFeedbackZoneWidth = 220;

            mNameLeftMargin = 222;
            mErrorMessageLeftMargin = 222;


            CreateUserObjects();
        }

        private void CreateUserObjects()
        {
            btnCalibrate = new Button();
            Controls.Add(btnCalibrate);
            
            btnCalibrate.Text = "Calibrate";
            btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            btnCalibrate.Visible = IsCalibrateEnabled;
            btnCalibrate.AutoSize = true;
            // AutoSize with a maximum height of half the tile keeps the button in the bottom half;
            // it is then aligned to the bottom-right corner.
            btnCalibrate.MaximumSize = new Size(0, Height / 2);
            btnCalibrate.Left = Width - btnCalibrate.Width;
            btnCalibrate.Top = Height - btnCalibrate.Height;

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int add = 0;

            if (mIsCalibrating)
            {
                // While calibrating, the whole zone is blue with the label, and painting stops
                // here, so no buttons or cross appear.
                e.Graphics.FillRectangle(new SolidBrush(Color.Blue), 0, 0, 220, Height);
                DrawCenterText(e.Graphics, "CALIBRATING", Color.White);
                return;
            }


            if (IsDirectionEnabled)
            {
                // The side buttons take opposite colours: with setting MTR_UP the right (up)
                // button is yellow and the left blue, otherwise the left is yellow.
                if (mSetting == MTR_UP)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Blue), 0, 0, 30, Height);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), 0, 0, 30, Height);
                }

                e.Graphics.DrawRectangle(new Pen(Color.Black), 0, 0, 30, Height - 1);
                e.Graphics.DrawImage((Image)RsmPic.GetObject("ArrowDown"), -6, 0);
                // add shifts the middle bar: with direction it spans 35 to 185 (width 220 - 70 =
                // 150), otherwise 0 to 220.
                add = 35;
            }

            if (mIsOnState)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), add,0,220-2*add, Height);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Blue), add, 0, 220-2*add, Height);
            }

            e.Graphics.DrawRectangle(new Pen(Color.Black), add, 0, 220-2*add, Height-1);


            if (mIsOnState)
            {
                if (!IsDirectionEnabled)
                {
                    DrawCenterText(e.Graphics, "RUNNING", Color.Black);
                }
                else if (Position == "")
                {
                    // When the motor runs with no position reported, the text follows the last
                    // command.
                    if (mSetting == MTR_UP)
                        DrawCenterText(e.Graphics, "UP", Color.Black);
                    else
                        DrawCenterText(e.Graphics, "DOWN", Color.Black);
                }
                else
                {
                    DrawCenterText(e.Graphics, "RUNNING TO " + Position, Color.Black);
                }
            }
            else
            {
                // When stopped, only the position is shown, or nothing when none was reported.
                DrawCenterText(e.Graphics, Position, Color.White);
            }

            if (IsDirectionEnabled)
            {
                if (mSetting == MTR_UP)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), 190, 0, 30, Height);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Blue), 190, 0, 30, Height);
                }
                e.Graphics.DrawRectangle(new Pen(Color.Black), 190, 0, 30, Height - 1);
                e.Graphics.DrawImage((Image)RsmPic.GetObject("ArrowUp"), 184, 0);
            }

            // The cross covers the full 220-pixel zone, including both side buttons.
            if (mIsInError)
            {
                Pen p = new Pen(Brushes.Red, 3);
                e.Graphics.DrawLine(p, new Point(0, 0), new Point(mFeedbackZoneWidth, Height));
                e.Graphics.DrawLine(p, new Point(0, Height), new Point(mFeedbackZoneWidth, 0));
                p.Dispose();
            }
        }

        private void DrawCenterText(Graphics graphics, string text, Color color)
        {
            // Half the measured width is taken from 110, the middle of the zone: text 60 pixels
            // wide starts at x = 80.
            var center = (int)Math.Round(graphics.MeasureString(text, mFont).Width / 2.0, 0);
            graphics.DrawString(text, mFont, new SolidBrush(color), new Point(110 - center, 9));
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

                // ProcessError may clear this again while the device is calibrating.
                mAllowClick = true;

                mSetting = data[0];

                if (data[1] == 0)
                    mIsOnState = false;
                else
                    mIsOnState = true;

                // A position is present only when more than three bytes come before the error
                // bytes: length 5 with errorLengte 1 gives 4 > 3, so data[3] is used.
                if (data.Length - errorLengte > 3)
                    Position = "" + data[3];
                else
                    Position = null;

                ProcessError(data[data.Length - errorLengte]);

                Refresh();



            }
            catch (System.Exception)
            {
            }

        }

        private void ProcessError(byte error)
        {
            // 0x0B counts as calibrating rather than an error: the message is cleared and clicks
            // stay disabled until a different error byte arrives.
            if (error == 0x0B)
            {
                mIsInError = false;
                mErrorMessage = "";

                mIsCalibrating = true;
                mAllowClick = false;
            }
            else
            {
                mIsCalibrating = false;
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

            }
        }

        internal override byte GetSetting()
        {
            return mClickedBtn;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!mAllowClick)
                return;

            if (IsDirectionEnabled)
            {
                // The gaps 31–34 and 186–189, and anything right of 220, fall through to the
                // return without reporting.
                if (e.X >= 0 && e.X <= 30)
                {
                    mClickedBtn = 8;
                }
                else if (e.X >= 35 && e.X <= 185)
                {
                    mClickedBtn = MTR_STARTSTOP;
                }
                else if (e.X >= 190 && e.X <= 220)
                {
                    mClickedBtn = 7;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Button can only be used to start or stop
                mClickedBtn = MTR_STARTSTOP;
            }

            if (UpdateToParent != null)
                UpdateToParent(mAdres);

        }

        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            // Calibrate sends command 16 through the same callback as the zone clicks.
            mClickedBtn = 16;
            if (UpdateToParent != null)
                UpdateToParent(mAdres);
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Only name, address, function type and callback are copied; state and position come
            // with the next SetState.
            return new TTMotor(Name, Address.Centrale, Address.mNr, (int)mMotorFunctionType, UpdateToParent);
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
