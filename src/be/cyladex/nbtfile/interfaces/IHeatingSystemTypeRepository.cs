/*
 * Source contract that supplies the full list of HeatingSystemType entries.
 */
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
	public interface IHeatingSystemTypeRepository
	{
		List<HeatingSystemType> GetHeatingSystemTypes();
	}
}
