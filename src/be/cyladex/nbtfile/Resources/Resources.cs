namespace be.cyladex.nbtfile.Resources
{
	/// <summary>
	/// Texts and keys of the installation file writer.
	/// </summary>
	public static class Resources
	{
		public static string SaveFailed
		{
			get { return "The installation file could not be saved."; }
		}

		public static string FailedToWriteUsers
		{
			get { return "The users could not be saved."; }
		}

		/// <summary>
		/// The licence type of licences that are sent encrypted.
		/// </summary>
		public static string Encrypted
		{
			get { return "Encrypted"; }
		}

		/// <summary>
		/// The key of the password line in the access control file.
		/// </summary>
		public static string ACINI_SECPASSWD
		{
			get { return "SECPASSWD="; }
		}
	}
}
