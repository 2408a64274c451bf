using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// A tool strip button that shows its state by its background image: one for disabled, one
    /// for the mouse over it, one for checked and one for checked with the mouse over it. A state
    /// without an image shows the normal background image.
    /// </summary>
    public class ImageToolStripButton : ToolStripButton
    {
        private Image mBackgroundImage;
        private bool mMouseOver;

        [DefaultValue(null)]
        public Image DisabledBackgroundImage { get; set; }

        [DefaultValue(null)]
        public Image MouseOverBackgroundImage { get; set; }

        [DefaultValue(null)]
        public Image SelectedBackgroundImage { get; set; }

        [DefaultValue(null)]
        public Image SelectedMouseOverBackgroundImage { get; set; }

        /// <summary>
        /// Set: the normal background image. Get: the image of the current state, which the
        /// renderer draws.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                Image stateImage = null;
                if (!Enabled)
                {
                    stateImage = DisabledBackgroundImage;
                }
                else if (Checked)
                {
                    stateImage = mMouseOver && SelectedMouseOverBackgroundImage != null ? SelectedMouseOverBackgroundImage : SelectedBackgroundImage;
                }
                else if (mMouseOver)
                {
                    stateImage = MouseOverBackgroundImage;
                }
                return stateImage ?? mBackgroundImage;
            }
            set
            {
                mBackgroundImage = value;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            mMouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            mMouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            Invalidate();
            base.OnCheckedChanged(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
