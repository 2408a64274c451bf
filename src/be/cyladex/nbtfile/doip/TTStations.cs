namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The numbered TV or radio stations of the installation: a name and a frequency per number.
	/// </summary>
	public class TTStations
	{
		public const int COUNT = 50;

		private readonly string[] mNames = new string[COUNT];
		public int[] frequentie = new int[COUNT];

		public TTStations()
		{
			for (int i = 0; i < COUNT; i++)
			{
				mNames[i] = "";
			}
		}

		public string GetName(int index)
		{
			return mNames[index];
		}

		public void SetName(int index, string name)
		{
			mNames[index] = name ?? "";
		}
	}

	/// <summary>
	/// The numbered cameras: besides name and channel, the function that shows the camera (central
	/// unit, function, load) and the DTMF codes that open the door and start talking.
	/// </summary>
	public class TTCameras : TTStations
	{
		public int[] cen = new int[COUNT];
		public int[] fnc = new int[COUNT];
		public int[] ld = new int[COUNT];
		public string[] dtmfdoor = new string[COUNT];
		public string[] dtmftalk = new string[COUNT];

		public TTCameras()
		{
			for (int i = 0; i < COUNT; i++)
			{
				dtmfdoor[i] = "";
				dtmftalk[i] = "";
			}
		}
	}
}
