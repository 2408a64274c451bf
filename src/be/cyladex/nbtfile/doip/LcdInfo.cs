namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// Whether a message shows on one display: mKey is the key of the input interface or GUI
	/// (a BusAdres hash) in the message's list of displays.
	/// </summary>
	public class LcdInfo
	{
		public int mKey;
		public bool mVisible;

		public LcdInfo(int key, bool visible)
		{
			mKey = key;
			mVisible = visible;
		}
	}
}
