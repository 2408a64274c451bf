using System.Collections.Generic;
using be.cyladex.guitable.guitable;

namespace be.cyladex.guitable.guilibrary
{
	/// <summary>
	/// The icons found while importing or reading GUIs that the library holds with other pictures,
	/// for the user to choose which to keep.
	/// </summary>
	public class DuplicateGuiImageList
	{
		/// <summary>
		/// One duplicate: the folder and name of the new pictures, whether they are a motor's, the
		/// library folder of their kind and the button that uses them, if any.
		/// </summary>
		public class DuplicateGuiImage
		{
			public string mDir;
			public string mName;
			public bool mMotor;
			public string mIconFolder;
			public GuiButton mButton;
		}

		public List<DuplicateGuiImage> mDuplicates = new List<DuplicateGuiImage>();

		public void AddDuplicateImage(string dir, string name, bool motor, string iconFolder)
		{
			AddDuplicateImage(dir, name, motor, iconFolder, null);
		}

		public void AddDuplicateImage(string dir, string name, bool motor, string iconFolder, GuiButton button)
		{
			DuplicateGuiImage duplicate = new DuplicateGuiImage();
			duplicate.mDir = dir;
			duplicate.mName = name;
			duplicate.mMotor = motor;
			duplicate.mIconFolder = iconFolder;
			duplicate.mButton = button;
			mDuplicates.Add(duplicate);
		}

		public void Clear()
		{
			mDuplicates.Clear();
		}

		public bool IsEmty()
		{
			return mDuplicates.Count == 0;
		}
	}
}
