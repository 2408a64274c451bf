/*
 * Gives all curve types, those valid for a given LampType, or one by id.
 */
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
	public interface ICurveTypeService
	{
		List<CurveType> GetCurveTypes();

		List<CurveType> GetValidCurveTypes(LampType lampType);

		CurveType GetCurveType(int curveTypeId);
	}
}
