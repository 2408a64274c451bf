using System.Collections.Generic;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// An Aurus panel with an OLED display: its inputs are shown in pages of eight buttons
	/// (input n is button n % 8 of page n / 8), whose look mOledTable holds.
	/// </summary>
	public class AURUS_OLED_Interface : AURUS_OLED_BASE
	{
		public const int BUTTONS_PER_PAGE = 8;

		public OLEDTable mOledTable;

		internal AURUS_OLED_Interface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
			mOledTable = new OLEDTable();
		}

		/// <summary>
		/// Four pages of eight buttons.
		/// </summary>
		protected override void InitializeCounts()
		{
			mInpCount = 4 * BUTTONS_PER_PAGE;
		}

		/// <summary>
		/// Moves page oldIndex to newIndex, the pages between shift one place, and the buttons go
		/// with their page. Returns for every input its new number, keyed by the old one.
		/// </summary>
		public SortedList<int, int> MovePage(int oldIndex, int newIndex)
		{
			int pageCount = mOledTable.mPages.Length;
			List<int> order = new List<int>();
			for (int i = 0; i < pageCount; i++)
				order.Add(i);
			order.RemoveAt(oldIndex);
			order.Insert(newIndex, oldIndex);

			SortedList<int, int> newNumbers = new SortedList<int, int>();
			OLEDPage[] pages = (OLEDPage[])mOledTable.mPages.Clone();
			SortedList<int, TTButton> buttons = new SortedList<int, TTButton>();
			for (int newPage = 0; newPage < pageCount; newPage++)
			{
				int oldPage = order[newPage];
				mOledTable.mPages[newPage] = pages[oldPage];
				mOledTable.mPages[newPage].Key = newPage;
				for (int slot = 0; slot < BUTTONS_PER_PAGE; slot++)
				{
					int oldKey = oldPage * BUTTONS_PER_PAGE + slot;
					int newKey = newPage * BUTTONS_PER_PAGE + slot;
					newNumbers.Add(oldKey, newKey);
					if (mButtons.ContainsKey(oldKey))
						buttons[newKey] = mButtons[oldKey];
				}
			}
			// Inputs beyond the pages keep their number.
			foreach (KeyValuePair<int, TTButton> pair in mButtons)
			{
				if (!newNumbers.ContainsKey(pair.Key))
				{
					newNumbers.Add(pair.Key, pair.Key);
					buttons[pair.Key] = pair.Value;
				}
			}
			mButtons = buttons;
			return newNumbers;
		}

		/// <summary>
		/// A copy of the interface to prepare the transmit with, so the interface itself is left
		/// as it is; the page table is the same.
		/// </summary>
		public AURUS_OLED_Interface copyOledinputInterface()
		{
			return (AURUS_OLED_Interface)Clone();
		}
	}
}
