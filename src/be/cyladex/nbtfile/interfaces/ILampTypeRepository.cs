/*
 * Source contract that supplies the full list of LampType entries.
 */
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
	public interface ILampTypeRepository
	{
		List<LampType> GetLampTypes();
	}
}
