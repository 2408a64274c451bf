/*
 * Source contract that supplies the full list of CoolingSystemType entries.
 */
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
	public interface ICoolingSystemTypeRepository
	{
		List<CoolingSystemType> GetCoolingSystemTypes();
	}
}
