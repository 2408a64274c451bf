namespace be.cyladex.irtable.irtable
{
	/// <summary>
	/// One code line of an old-format IR library (see SerialLibrary.ImmportOldIrdb): brand, type,
	/// code name, the key code value (its repeat time), the description and the code bytes.
	/// </summary>
	public class TTIr
	{
		public int mLength;
		public string mBrand;
		public string mType;
		/// <summary>The code name.</summary>
		public string mCodeName;
		/// <summary>The key code value, the repeat time of the code.</summary>
		public string mKeyCodeValue;
		/// <summary>The description, which says what the code does.</summary>
		public string mDescription;
		/// <summary>The code bytes.</summary>
		public byte[] mCode;

		public TTIr(int length, string brand, string type, string codeName, string keyCodeValue, string description, byte[] code)
		{
			mLength = length;
			mBrand = brand;
			mType = type;
			mCodeName = codeName;
			mKeyCodeValue = keyCodeValue;
			mDescription = description;
			mCode = code;
		}
	}
}
