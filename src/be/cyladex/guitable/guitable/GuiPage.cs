using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// One page of a GUI: its buttons, its background colour and picture. Pages are numbered by
	/// their index from 1; on a generated GUI a page is a room and its index the room number.
	/// </summary>
	public class GuiPage
	{
		public string mName;
		public Color mBackColor = Color.White;
		public List<GuiButton> mItems = new List<GuiButton>();
		/// <summary>
		/// Whether the page is shown on the screen (only generated GUIs hide pages).
		/// </summary>
		public bool mVisible = true;
		private int mIndex;
		private Image mImage;
		private string mImagePath;

		public GuiPage(string name, int index)
		{
			mName = name;
			mIndex = index;
		}

		public int GetIndex()
		{
			return mIndex;
		}

		public void SetIndex(int index)
		{
			mIndex = index;
		}

		/// <summary>
		/// The picture is read into memory; a file that cannot be read leaves the page without a
		/// picture.
		/// </summary>
		public void SetImage(string path)
		{
			mImagePath = path;
			mImage = null;
			try
			{
				if (File.Exists(path))
				{
					using (Image image = Image.FromFile(path))
					{
						mImage = new Bitmap(image);
					}
				}
			}
			catch (Exception)
			{
				mImage = null;
			}
		}

		public Image GetImage()
		{
			return mImage;
		}

		/// <summary>
		/// The extension of the picture's file, such as ".png"; empty without a picture.
		/// </summary>
		public string GetImageExt()
		{
			if (mImage == null || mImagePath == null)
			{
				return "";
			}
			return Path.GetExtension(mImagePath);
		}

		public GuiPage Clone()
		{
			GuiPage clone = (GuiPage)MemberwiseClone();
			clone.mItems = new List<GuiButton>();
			foreach (GuiButton button in mItems)
			{
				clone.mItems.Add(button.Clone());
			}
			return clone;
		}

		public override string ToString()
		{
			return mName;
		}
	}
}
