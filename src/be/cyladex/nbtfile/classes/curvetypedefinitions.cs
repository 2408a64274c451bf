using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.classes 
{
	/// <summary>
	/// The root element of the curve types definition.
	/// </summary>
	[XmlRoot("CurveTypes")]
	public class CurveTypeDefinitions
	{
		/// <summary>
		/// Filled by XmlSerializer from CurveType elements under the CurveTypes root; may be null
		/// when none were read.
		/// </summary>
		private List<CurveType> mCurveTypes;

		/// <summary>
		///  Get or set the list of curve types.
		/// </summary>
		[XmlElement("CurveType")]
		public List<CurveType> CurveTypes {

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  get 
		  {
			return mCurveTypes;
		  }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  set 
		  { 
			mCurveTypes = value;
		  }

		}
	}
}
