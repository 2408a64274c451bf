/*
 * Source contract that supplies the full list of CurveType entries.
 */
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
	public interface ICurveTypeRepository
	{
		List<CurveType> GetCurveTypes();
	}
}
