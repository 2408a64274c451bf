using System.Windows.Forms;

namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// A drop-down list whose items its owner draws, each with a square picture as high as the row
	/// in front of its text (the owner's DrawItem handler). The rows are high enough to show it.
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		private const int ITEM_HEIGHT = 20;

		public ImageComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			ItemHeight = ITEM_HEIGHT;
		}
	}
}
