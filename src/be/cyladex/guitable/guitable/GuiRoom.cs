using System.Collections.Generic;

namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// A room in the GUI designer's item list, with the buttons for the room's items.
	/// </summary>
	public class GuiRoom
	{
		public List<GuiButton> Items = new List<GuiButton>();
		private string mName;

		public GuiRoom(string name)
		{
			mName = name;
		}

		public override string ToString()
		{
			return mName;
		}
	}
}
