/*
 * Byte-backed input functions, numbered from zero (BUTTON) to nine (EXTRA).
 */
namespace be.cyladex.nbtfile.doip
{
	public enum ConfigurableInputFunctions : byte
	{
		BUTTON,
		HEAT,
		COOL,
		HVAC,
		HUMIDITY,
		SETTINGS,
		GALAXY,
		PULSE,
		MOTION,
		EXTRA
	}
}
