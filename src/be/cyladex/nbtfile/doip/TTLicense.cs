using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// An activation licence of the installation as imported from an .act file: the licence text
	/// ("type,licence code,serial number of the central unit") and the maker's signature over it.
	/// This class only carries the record; no key is made or shipped for it.
	/// </summary>
	public class TTLicense
	{
		private const char SEPARATOR = ',';

		private readonly string mLicentie;
		private readonly string mSignature;
		private readonly string[] mFields;

		public TTLicense(string licentie, string signature)
		{
			mLicentie = (licentie ?? "").Trim();
			mSignature = (signature ?? "").Trim();
			mFields = mLicentie.Split(SEPARATOR);
		}

		public string getLicentie()
		{
			return mLicentie;
		}

		public string getSignature()
		{
			return mSignature;
		}

		public string getType()
		{
			return GetField(0);
		}

		public string getLicCode()
		{
			return GetField(1);
		}

		public string getCentraleSn()
		{
			return GetField(2);
		}

		private string GetField(int index)
		{
			return index < mFields.Length ? mFields[index].Trim() : "";
		}

		/// <summary>
		/// A licence is active only when its text is complete and its signature is the maker's.
		/// The key that verifies the maker's signature is not part of this program, so no
		/// signature verifies and the check refuses every licence.
		/// </summary>
		public bool CheckActivation()
		{
			if (mFields.Length < 3 || getType() == "" || getLicCode() == "" || mSignature == "")
			{
				return false;
			}
			return VerifySignature();
		}

		private bool VerifySignature()
		{
			return false;
		}

		/// <summary>
		/// One line per licence in the licence file, in the layout the reader splits on ';'.
		/// </summary>
		public void WriteToNbt(NbtStreamWriter sw, DoipTable table)
		{
			sw.WriteLine(IniStringTable.Strings.Get(4464) + ";" + mLicentie + ";" + mSignature);
		}

		public override bool Equals(object obj)
		{
			TTLicense other = obj as TTLicense;
			return other != null && other.mLicentie == mLicentie && other.mSignature == mSignature;
		}

		public override int GetHashCode()
		{
			return mLicentie.GetHashCode() ^ mSignature.GetHashCode();
		}
	}
}
