using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// A brand of the code library with its types, keyed and sorted by type name.
	/// </summary>
	public class SerialBrand
	{
		public string mName;
		public SortedList<string, serialtype.SerialType> mTypes;

		public SerialBrand(string name)
		{
			mName = name;
			mTypes = new SortedList<string, serialtype.SerialType>();
		}

		public override string ToString()
		{
			return mName;
		}
	}
}
