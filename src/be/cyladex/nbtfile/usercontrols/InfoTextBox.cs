using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using Designers;

namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// Textbox with infotext that can be set.
    /// </summary>
    [Designer(typeof(InfoTextBoxDesigner))]
    public class InfoTextBox : UserControl
    {
        /// <summary>
        /// Gets or sets whether the password char is used.
        /// </summary>
        public bool UsePasswordChar
        {
            get
            {
                // These members pass straight through to the inner watermark box, so the outer
                // control holds no state of its own.
                return textBoxTransparantNoBorders1.GetPasswordChar();
            }
            set
            {
                textBoxTransparantNoBorders1.SetPasswordChar(value);
            }
        }

        /// <summary>
        /// Gets and sets the infotext
        /// </summary>
        public string InfoText
        {
            get
            {
                return textBoxTransparantNoBorders1.GetInfoText();
            }
            set
            {
                textBoxTransparantNoBorders1.SetInfoText(value);
            }
        }

        /// <summary>
        /// Gets or sets the real textbox text.
        /// </summary>
        public override string Text
        {
            get
            {
                // The value comes from GetText of the inner box, which is meant to hold the typed
                // text and not the hint.
                return textBoxTransparantNoBorders1.GetText();
            }
            set
            {
                textBoxTransparantNoBorders1.SetText(value);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public InfoTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Determine the height of the usercontrol
        /// </summary>
        public new int Height
        {
            get
            {
                return base.Height;
            }
            // Any height that is set is ignored and replaced with 20, so the control stays one
            // line high in the designer and in code.
            set
            {
                base.Height = 20;
            }
        }

        /// <summary>
        /// The designer uses this to get at the inner box.
        /// </summary>
        internal IComponent GetInnerComponent()
        {
            return textBoxTransparantNoBorders1;
        }

        /// <summary>
        /// Sets the foreground color of the real textbox.
        /// </summary>
        /// <param name="color"></param>
        public void SetForeGroundColor(Color color)
        {
            // This replaces the gray colour set in InitializeComponent.
            textBoxTransparantNoBorders1.ForeColor = color;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoTextBox));
            this.textBoxTransparantNoBorders1 = new WatermarkTextBox();
            this.SuspendLayout();
            // 
            // textBoxTransparantNoBorders1
            // 
            resources.ApplyResources(this.textBoxTransparantNoBorders1, "textBoxTransparantNoBorders1");
            this.textBoxTransparantNoBorders1.ForeColor = System.Drawing.Color.Gray;
            this.textBoxTransparantNoBorders1.Name = "textBoxTransparantNoBorders1";
            // 
            // InfoTextBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textBoxTransparantNoBorders1);
            this.Name = "InfoTextBox";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private WatermarkTextBox textBoxTransparantNoBorders1;
    }
}
