using System.Drawing;

namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// An arrow of the OLED library, as drawn on a coupled button.
	/// </summary>
	public class OLEDArrow
	{
		public string mName;
		public Image mImage;

		public OLEDArrow(string name, Image image)
		{
			mName = name;
			mImage = image;
		}
	}
}
