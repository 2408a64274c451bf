namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// Function codes of GUI buttons that are not a device of the installation.
	/// </summary>
	public enum eISGUIFnc
	{
		Miscellaneous = 216
	}
}
