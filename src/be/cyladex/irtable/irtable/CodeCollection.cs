using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// A code that a serial type offers: its name and the device type it is filed under.
	/// </summary>
	public class CodeDescription
	{
		public string Name;
		public string DeviceType;

		public CodeDescription(string name, string deviceType)
		{
			Name = name;
			DeviceType = deviceType;
		}
	}

	/// <summary>
	/// The codes of one zone, source or function of a serial type, in the order the code tables
	/// show them; Index is the zone or source number (from 1) the codes are stored under.
	/// </summary>
	public class CodeCollection
	{
		public string Name;
		public int Index;
		public List<CodeDescription> CodeDescriptions;

		public CodeCollection(string name, int index)
		{
			Name = name;
			Index = index;
			CodeDescriptions = new List<CodeDescription>();
		}

		public void AddCodeDescription(string name, string deviceType)
		{
			CodeDescriptions.Add(new CodeDescription(name, deviceType));
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
