using System.Xml;

namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// Something that writes itself as an element of an XML export.
	/// </summary>
	public interface IXMLWritable
	{
		void WriteToXml(XmlTextWriter writer);
	}
}
