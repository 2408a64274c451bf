using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// A heading of the interface selection list with the kinds under it, in the order they are
	/// added. A group that is not expanded (discontinued kinds) starts closed.
	/// </summary>
	public class InterfaceGroup
	{
		public bool mExpanded;
		public string mName;
		public List<KeyValuePair<int, string>> mItems = new List<KeyValuePair<int, string>>();

		public InterfaceGroup(bool expanded, string name)
		{
			mExpanded = expanded;
			mName = name;
		}

		/// <summary>
		/// Adds a kind (or type number) with the text it is listed under.
		/// </summary>
		public void AddData(int kind, string text)
		{
			mItems.Add(new KeyValuePair<int, string>(kind, text));
		}
	}
}
