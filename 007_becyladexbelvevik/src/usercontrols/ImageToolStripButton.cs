using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// A tool strip button that is drawn as a picture for each of its states: the background
    /// image normally, and its own images while disabled, under the mouse, checked, and checked
    /// under the mouse. A state without its own image shows the background image.
    /// </summary>
    public class ImageToolStripButton : ToolStripButton
    {
        public Image DisabledBackgroundImage { get; set; }

        public Image MouseOverBackgroundImage { get; set; }

        public Image SelectedBackgroundImage { get; set; }

        public Image SelectedMouseOverBackgroundImage { get; set; }

        private Image GetStateImage()
        {
            Image image = null;
            if (!Enabled)
            {
                image = DisabledBackgroundImage;
            }
            else if (Checked)
            {
                image = Selected ? SelectedMouseOverBackgroundImage ?? SelectedBackgroundImage : SelectedBackgroundImage;
            }
            else if (Selected)
            {
                image = MouseOverBackgroundImage;
            }
            return image ?? BackgroundImage;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = GetStateImage();
            if (image == null)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.DrawImage(image, new Rectangle(Point.Empty, Size));
        }
    }
}
