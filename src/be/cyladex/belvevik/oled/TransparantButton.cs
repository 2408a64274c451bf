using System.Windows.Forms;
using System.Drawing;


namespace be.cyladex.belvevik.OLED
{
    /// <summary>
    /// A TransparantButton is a UserControl of which the background is 
    /// transparant. 
    /// </summary>
    public class TransparantButton : UserControl
    {
        #region Instance fields

        /// <summary>
        /// The id for this object.
        /// </summary>
        protected string _Id;
        /// <summary>
        /// Flag that indicates if this device has to be shown in red.
        /// </summary>
        protected bool _ShowInRed;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// A TransparantButton is a UserControl of which the background is 
        /// transparant. 
        /// </summary>
        public TransparantButton()
        {
            InitializeComponent();
            // Opaque stops the framework from erasing the background, so whatever lies beneath
            // stays visible. ResizeRedraw repaints on every resize, so the red fill always covers
            // the full client area.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            _Id = "";
            _ShowInRed = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the id of this transparantbutton.
        /// </summary>
        public string ID
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag that indicates should be shown in red.
        /// </summary>
        public bool OverlayWithRed
        {
            get
            {
                return _ShowInRed;
            }
            // The setter does not repaint. Call Invalidate or Refresh afterwards to make the red
            // overlay appear or vanish.
            set
            {
                _ShowInRed = value;
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Overridden to create transparantobjects.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            //Draws a transparant control
            Graphics g = pevent.Graphics;
            // When the flag is off nothing is drawn, so the control is see-through but still takes
            // mouse input over its bounds.
            if (_ShowInRed)
            {
                g.FillRectangle(Brushes.Red, ClientRectangle);
            }
        }

        /// <summary>
        /// Overridden to create transparant objects.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        { 
            //Do not paint background.
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With WS_EX_TRANSPARENT, Windows paints the sibling windows beneath this one
                // first, so they show through the unpainted areas.
                cp.ExStyle |= 0x20; // 0x20 = WS_EX_TRANSPARENT
                return cp;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransparantButton));
            this.SuspendLayout();
            // 
            // TransparantButton
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Name = "TransparantButton";
            this.ResumeLayout(false);

        }

        #endregion

    }

}
