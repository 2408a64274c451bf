namespace be.cyladex.guitable.guitable
{
	/// <summary>
	/// The settings of the regime (mode) page of a GUI: the protection that locks it.
	/// </summary>
	public class RegimeSettings
	{
		private int mProtectionID;

		public int GetProtectionID()
		{
			return mProtectionID;
		}

		public void SetProtectionID(int protectionID)
		{
			mProtectionID = protectionID;
		}

		public RegimeSettings Clone()
		{
			return (RegimeSettings)MemberwiseClone();
		}
	}
}
