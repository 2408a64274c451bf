namespace be.cyladex.oledtable.oledtable
{
	/// <summary>
	/// The pages an OLED interface shows, four of eight buttons; input n of the interface is
	/// button n % 8 of page n / 8.
	/// </summary>
	public class OLEDTable
	{
		public const int PAGES = 4;

		public OLEDPage[] mPages = new OLEDPage[PAGES];

		public OLEDTable()
		{
			for (int i = 0; i < PAGES; i++)
			{
				mPages[i] = new OLEDPage(i);
			}
		}

		public OLEDButton getButton(int input)
		{
			return mPages[input / OLEDPage.BUTTONS].mButtons[input % OLEDPage.BUTTONS];
		}

		/// <summary>
		/// The partner of the first button of a pair, or null.
		/// </summary>
		public OLEDButton getCoupledButton(int page, int button)
		{
			switch (mPages[page].mButtons[button].mCoupled)
			{
				case OLEDButton.COUPLED_HORIZONTAL:
					return button + 1 < OLEDPage.BUTTONS ? mPages[page].mButtons[button + 1] : null;
				case OLEDButton.COUPLED_VERTICAL:
					return button + 4 < OLEDPage.BUTTONS ? mPages[page].mButtons[button + 4] : null;
				default:
					return null;
			}
		}

		public bool getVertical()
		{
			return mPages[0].getVertical();
		}

		public void setVertical(bool vertical)
		{
			foreach (OLEDPage page in mPages)
			{
				page.setVertical(vertical);
			}
		}

		/// <summary>
		/// Undoes couplings that do not hold: a first button whose partner is missing or not
		/// marked second, and a second button no first button points at, become single again.
		/// </summary>
		public void CheckTable()
		{
			for (int p = 0; p < mPages.Length; p++)
			{
				bool[] isSecond = new bool[OLEDPage.BUTTONS];
				for (int b = 0; b < OLEDPage.BUTTONS; b++)
				{
					OLEDButton button = mPages[p].mButtons[b];
					if (button.mCoupled == OLEDButton.COUPLED_HORIZONTAL || button.mCoupled == OLEDButton.COUPLED_VERTICAL)
					{
						OLEDButton partner = getCoupledButton(p, b);
						if (partner == null || partner.mCoupled != OLEDButton.COUPLED_SECOND)
						{
							button.mCoupled = OLEDButton.NOT_COUPLED;
						}
						else
						{
							isSecond[b + (button.mCoupled == OLEDButton.COUPLED_HORIZONTAL ? 1 : 4)] = true;
						}
					}
				}
				for (int b = 0; b < OLEDPage.BUTTONS; b++)
				{
					if (mPages[p].mButtons[b].mCoupled == OLEDButton.COUPLED_SECOND && !isSecond[b])
					{
						mPages[p].mButtons[b].mCoupled = OLEDButton.NOT_COUPLED;
					}
				}
			}
		}

		/// <summary>
		/// A checked copy to send to the interface with this serial number; the table itself is
		/// left as it is.
		/// </summary>
		public OLEDTable getTableForTransmit(string serial)
		{
			OLEDTable copy = new OLEDTable();
			for (int i = 0; i < mPages.Length; i++)
			{
				copy.mPages[i] = mPages[i].Clone();
			}
			copy.CheckTable();
			return copy;
		}
	}
}
