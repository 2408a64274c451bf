using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// An icon of the OLED library: the image shown when the button's device is on and the one
	/// shown when it is off (none for an icon without states). mIcon is the kind of device the
	/// icon is for; 0 is an icon of the user.
	/// </summary>
	public class OLEDIcon
	{
		public string mName;
		public Image mOnImage;
		public Image mOffImage;
		public bool mCyladex;
		public int mIcon;

		public OLEDIcon(string name, Image onImage, Image offImage, bool cyladex, int icon)
		{
			mName = name;
			mOnImage = onImage;
			mOffImage = offImage;
			mCyladex = cyladex;
			mIcon = icon;
		}

		/// <summary>
		/// Writes the icon into the library folder as name_ON.png and name_OFF.png, in the
		/// subfolder of its kind when it has one.
		/// </summary>
		public void Save()
		{
			string folder = OLEDLibrary.GetFolder(mIcon);
			Directory.CreateDirectory(folder);
			if (mOnImage != null)
			{
				new Bitmap(mOnImage).Save(Path.Combine(folder, mName + OLEDLibrary.ON_SUFFIX), ImageFormat.Png);
			}
			if (mOffImage != null)
			{
				new Bitmap(mOffImage).Save(Path.Combine(folder, mName + OLEDLibrary.OFF_SUFFIX), ImageFormat.Png);
			}
		}

		/// <summary>
		/// Icons are equal when their names and the pixels of both images are.
		/// </summary>
		public override bool Equals(object obj)
		{
			OLEDIcon other = obj as OLEDIcon;
			if (other == null || other.mName != mName)
			{
				return false;
			}
			return SameImage(mOnImage, other.mOnImage) && SameImage(mOffImage, other.mOffImage);
		}

		public override int GetHashCode()
		{
			return mName == null ? 0 : mName.GetHashCode();
		}

		private static bool SameImage(Image a, Image b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}
			if (a.Size != b.Size)
			{
				return false;
			}
			Bitmap ba = new Bitmap(a);
			Bitmap bb = new Bitmap(b);
			for (int x = 0; x < ba.Width; x++)
			{
				for (int y = 0; y < ba.Height; y++)
				{
					if (ba.GetPixel(x, y) != bb.GetPixel(x, y))
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
