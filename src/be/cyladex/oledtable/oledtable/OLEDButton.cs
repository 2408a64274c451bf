using System;
using System.Collections.Generic;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// One button of an OLED page: its text lines, its icon and arrow from the OLED library, and
	/// how it is coupled to another button. mCoupled is 0 for a single button, 1 for the first of
	/// a pair side by side (the next button is its partner), 2 for the first of a pair above each
	/// other (the button four further on is its partner) and 3 for the second of a pair.
	/// </summary>
	public class OLEDButton
	{
		public const int NOT_COUPLED = 0;
		public const int COUPLED_HORIZONTAL = 1;
		public const int COUPLED_VERTICAL = 2;
		public const int COUPLED_SECOND = 3;
		private const byte NO_SLAVE = 0xFF;

		public List<string> mText = new List<string>();
		public string mImageName;
		public string mArrowName;
		public int mCoupled;
		public bool mVertical;
		/// <summary>
		/// Feedback codes that, when not both 0, replace the ones made from the functions.
		/// </summary>
		public byte mParam1;
		public byte mParam2;

		/// <summary>
		/// The on image of the button's icon, or null.
		/// </summary>
		public Image getImage()
		{
			OLEDIcon icon;
			if (mImageName == null || !OLEDLibrary.mOledIcons.TryGetValue(mImageName, out icon))
			{
				return null;
			}
			return icon.mOnImage;
		}

		/// <summary>
		/// The arrows of a coupled button: left and right for a pair side by side, up and down for
		/// a pair above each other; null without arrow.
		/// </summary>
		public Image[] getArrows()
		{
			if (string.IsNullOrEmpty(mArrowName))
			{
				return null;
			}
			try
			{
				Bitmap first = new Bitmap(OLEDLibrary.getArrow(mArrowName, mVertical).mImage);
				Bitmap second = new Bitmap(first);
				if (mCoupled == COUPLED_VERTICAL)
				{
					first.RotateFlip(RotateFlipType.Rotate270FlipNone);
					second.RotateFlip(RotateFlipType.Rotate90FlipNone);
				}
				else
				{
					second.RotateFlip(RotateFlipType.RotateNoneFlipX);
				}
				return new Image[] { first, second };
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// The index of the partner of the first button of a pair, given the button's own index
		/// on its page; 0xFF for other buttons.
		/// </summary>
		public byte getSlaveIndex(int index)
		{
			switch (mCoupled)
			{
				case COUPLED_HORIZONTAL:
					return (byte)(index + 1);
				case COUPLED_VERTICAL:
					return (byte)(index + 4);
				default:
					return NO_SLAVE;
			}
		}

		/// <summary>
		/// Fills the button for newly chosen functions: the short function's name on the first
		/// line, the long function's on the second when it is another one, and the library icon
		/// for the kind of device of the press that changed. Without a device no icon is shown.
		/// </summary>
		public void FillDefaults(TTFncSet fsShort, TTFncSet fsLong, string shortName, string longName, int shortIcon, int longIcon, bool shortChanged, IOledDevice device)
		{
			mText.Clear();
			if (!string.IsNullOrEmpty(shortName))
			{
				mText.Add(shortName);
			}
			if (fsLong != null && fsLong.HasDevice() && !string.IsNullOrEmpty(longName) && longName != shortName)
			{
				mText.Add(longName);
			}
			mImageName = device == null ? null : OLEDLibrary.GetIconName(shortChanged ? shortIcon : longIcon);
		}

		/// <summary>
		/// Lays out a button of a coupled pair: the name of the pair, the icon of its kind of
		/// device and the default arrow.
		/// </summary>
		public void SetCoupledLayout(TTFncSet fsShort, TTFncSet fsLong, string name, int icon, IOledDevice device)
		{
			mText.Clear();
			if (!string.IsNullOrEmpty(name))
			{
				mText.Add(name);
			}
			mImageName = device == null ? null : OLEDLibrary.GetIconName(icon);
			mArrowName = OLEDLibrary.GetDefaultArrowName();
		}

		/// <summary>
		/// The second button of a pair shows what the first one shows.
		/// </summary>
		public void SetCoupledLayout(TTFncSet fsShort, TTFncSet fsLong, string name, int icon, OLEDButton first, IOledDevice device)
		{
			SetCoupledLayout(fsShort, fsLong, name, icon, device);
			mImageName = first.mImageName;
			mArrowName = first.mArrowName;
		}

		public OLEDButton Clone()
		{
			OLEDButton clone = (OLEDButton)MemberwiseClone();
			clone.mText = new List<string>(mText);
			return clone;
		}
	}
}
