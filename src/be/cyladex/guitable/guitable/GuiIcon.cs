using System.Drawing;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// An icon of the GUI icon library: the full path of its "-on" (or "-opening") image, the name
	/// shown, the preview image and the kind of item it is for (eGuiIcon). Motor icons have four
	/// states instead of on and off.
	/// </summary>
	public class GuiIcon
	{
		public string mPath;
		public string mName;
		public Image mImage;
		public int mIcon;
		public bool mCyladex;
		public bool mMotor;
		public bool mAnimated;

		public GuiIcon(string path, string name, Image image, int icon, bool cyladex, bool motor, bool animated)
		{
			mPath = path;
			mName = name;
			mImage = image;
			mIcon = icon;
			mCyladex = cyladex;
			mMotor = motor;
			mAnimated = animated;
		}

		/// <summary>
		/// An icon that is only a picture, not a file of the library.
		/// </summary>
		public GuiIcon(Image image, int icon)
			: this(null, "", image, icon, true, false, false)
		{
		}

		public override string ToString()
		{
			return mName;
		}
	}
}
