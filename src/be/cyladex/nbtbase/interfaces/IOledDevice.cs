namespace be.cyladex.nbtbase.interfaces
{
	/// <summary>
	/// A device that an OLED button can be filled in for; the input form hands the device of a
	/// button's function set over under this type.
	/// </summary>
	public interface IOledDevice
	{
	}
}
