/*
 * Internal contract for types that return a System.Drawing Image when asked.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace Imaging
{
    internal interface IImageProvider
    {
        Image GetImage();
    }
}
