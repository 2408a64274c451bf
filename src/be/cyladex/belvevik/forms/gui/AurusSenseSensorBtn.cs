/*
 * Paints a button face from one of three picture resources and stretches it to fill the client
 * area. The image is chosen by the selected flag and by whether the mouse is over the control.
 * Mouse enter and leave update the hover flag and repaint at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.belvevik.OLED;

namespace be.cyladex.belvevik.forms.gui
{
    public partial class AurusSenseSensorBtn : TransparantButton
    {
        private bool mIsSelected;
        private bool mIsMouseOver;

        /// <summary>
        /// Setting this only stores the flag, so the new face shows at the next repaint.
        /// </summary>
        public bool IsSelected
        {
            get { return mIsSelected; }
            set { mIsSelected = value; }
        }

        

        /// <summary>
        /// Images are looked up by name in the pictures resource set of the assembly that holds the
        /// names resource type.
        /// </summary>
        System.Resources.ResourceManager RsmPic = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

        public AurusSenseSensorBtn()
        {
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            
            Graphics g = pevent.Graphics;
            
            // Selected wins over hover, so a selected button keeps the active image while the
            // mouse is over it.
            if (IsSelected)
            {
                g.DrawImage((System.Drawing.Image)(RsmPic.GetObject("sense_btn_active")), 0,0,ClientRectangle.Width, ClientRectangle.Height);
            }
            else
            {
                if (mIsMouseOver)
                {
                    g.DrawImage((System.Drawing.Image)(RsmPic.GetObject("sense_btn_hover")), 0,0,ClientRectangle.Width, ClientRectangle.Height);

                }
                else
                {
                    g.DrawImage((System.Drawing.Image)(RsmPic.GetObject("sense_btn_normal")), 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                }
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The flag is set before Refresh, which repaints straight away, so that paint already
            // uses the hover image.
            this.mIsMouseOver = true;
            this.Refresh();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mIsMouseOver = false;
            this.Refresh();
        }
    }
}
