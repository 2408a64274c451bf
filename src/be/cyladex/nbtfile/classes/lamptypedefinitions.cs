using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.classes 
{
	/// <summary>
	/// The root element of the lamp types definition.
	/// </summary>
	[XmlRoot("LampTypes")]
	public class LampTypeDefinitions
	{
		/// <summary>
		/// Filled by XmlSerializer from LampType elements under the LampTypes root; may be null
		/// when none were read.
		/// </summary>
		private List<LampType> mLampTypes;

		/// <summary>
		///  Get or set the list of LED lamp types.
		/// </summary>
		[XmlElement("LampType")]
		public List<LampType> LampTypes {

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  get 
		  {
			return mLampTypes;
		  }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  set 
		  { 
			mLampTypes = value;
		  }

		}
	}
}
