using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.classes 
{
	/// <summary>
	/// The root element of the heating system types definition.
	/// </summary>
	[XmlRoot("HeatingSystemTypes")]
	public class HeatingSystemTypeDefinitions
	{
		/// <summary>
		/// Filled by XmlSerializer from HeatingSystemType elements under the HeatingSystemTypes
		/// root; may be null when none were read.
		/// </summary>
		private List<be.cyladex.nbtfile.doip.HeatingSystemType> mHeatingSystemTypes;

		/// <summary>
		///  Get or set the list of heating system types.
		/// </summary>
		[XmlElement("HeatingSystemType")]
		public List<be.cyladex.nbtfile.doip.HeatingSystemType> HeatingSystemTypes {

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  get 
		  {
			return mHeatingSystemTypes;
		  }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  set 
		  { 
			mHeatingSystemTypes = value;
		  }

		}
	}
}
