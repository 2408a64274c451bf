/*
 * Serializable enum of five file version kinds, Unique being zero.
 */
using System;

namespace be.cyladex.nbtfile.doip.metadata
{
	[Serializable]
	public enum FileVersionTypes
	{
		Unique,
		Nbt,
		Users,
		Clocks,
		Sensors
	}
}
