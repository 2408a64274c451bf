/*
 * Holds one OLED page's eight buttons: the constructor fills every slot, setVertical copies the
 * orientation into each button, and Clone gives a page with copied buttons.
 */
namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// One page of an OLED display: eight buttons, four side by side in two rows.
	/// </summary>
	public class OLEDPage
	{
		public const int BUTTONS = 8;

		public string mName;
		public int Key;
		public OLEDButton[] mButtons = new OLEDButton[BUTTONS];
		private bool mVertical;

		public OLEDPage(int key)
		{
			Key = key;
			// The key counts from 0, so key 0 is named "Page 1".
			mName = "Page " + (key + 1);
			for (int i = 0; i < BUTTONS; i++)
			{
				mButtons[i] = new OLEDButton();
			}
		}

		public bool getVertical()
		{
			return mVertical;
		}

		public void setVertical(bool vertical)
		{
			mVertical = vertical;
			foreach (OLEDButton button in mButtons)
			{
				// Each button keeps its own flag because getArrows reads the button's mVertical to
				// turn its arrow.
				button.mVertical = vertical;
			}
		}

		public OLEDPage Clone()
		{
			OLEDPage clone = new OLEDPage(Key);
			clone.mName = mName;
			clone.mVertical = mVertical;
			for (int i = 0; i < BUTTONS; i++)
			{
				clone.mButtons[i] = mButtons[i].Clone();
			}
			return clone;
		}
	}
}
