namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// A licence record of an older touch-screen GUI, kept as it was read so it can be written back
	/// and replaced by a newer licence. It is data only: nothing is checked or unlocked with it.
	/// </summary>
	public class GuiLicense
	{
		public string mLicCode;
		public string mPcCode;
		public string mActCode;
		public string mDeviceName;

		public GuiLicense(string licCode, string pcCode, string actCode, string deviceName)
		{
			mLicCode = licCode;
			mPcCode = pcCode;
			mActCode = actCode;
			mDeviceName = deviceName;
		}

		public override bool Equals(object obj)
		{
			GuiLicense other = obj as GuiLicense;
			return other != null && other.mLicCode == mLicCode && other.mPcCode == mPcCode
				&& other.mActCode == mActCode && other.mDeviceName == mDeviceName;
		}

		public override int GetHashCode()
		{
			return (mLicCode ?? "").GetHashCode() ^ (mPcCode ?? "").GetHashCode();
		}
	}
}
