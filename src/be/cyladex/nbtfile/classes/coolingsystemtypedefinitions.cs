using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.classes 
{
	/// <summary>
	/// The root element of the cooling system types definition.
	/// </summary>
	[XmlRoot("CoolingSystemTypes")]
	public class CoolingSystemTypeDefinitions
	{
		/// <summary>
		/// Stays null until set; deserializing a file with no CoolingSystemType elements may leave
		/// it null, so callers should check before use.
		/// </summary>
		private List<CoolingSystemType> mCoolingSystemTypes;

		/// <summary>
		///  Get or set the list of cooling system types.
		/// </summary>
		[XmlElement("CoolingSystemType")]
		public List<CoolingSystemType> CoolingSystemTypes {

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  get 
		  {
			return mCoolingSystemTypes;
		  }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  set 
		  { 
			mCoolingSystemTypes = value;
		  }

		}
	}
}
