namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// Something whose function sets can be searched for a device address (central, function,
	/// load); a central of -1 matches any central.
	/// </summary>
	public interface IDeviceSearchable
	{
		bool SearchDeviceInFunctionSets(int cen, int fnc, int ld);
	}
}
