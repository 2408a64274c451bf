namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Names shared by the serial device library and the file: the code names an amplifier's codes
	/// go by, the device types a serial code belongs to ("AMP" for an amplifier zone, "SRC" for a
	/// source, as SerialTypeAV names its code parts), the delimiters of a SETUP line and the name of
	/// the settings file in the data folder.
	/// </summary>
	public static class Constants
	{
		public const string SERIALDEVICETYPE_AMPLIFIER = "AMP";
		public const string SERIALDEVICETYPE_INTERNALSOURCE = "SRC";

		public const string CODETYPE_CMND = "CMND";

		/// <summary>
		/// Input codes of an amplifier are named this prefix (ten characters) followed by the input
		/// number.
		/// </summary>
		public const string NAME_INPUT_START = "SOURCEINPT";
		public const string INPUT = "INPUT ";

		public const string CODENAME_MUTE = "MUTE";
		public const string CODENAME_VOLUMEUP = "VOLUMEUP";
		public const string CODENAME_VOLUMEDOWN = "VOLUMEDOWN";
		public const string CODENAME_BALANCE_LEFT = "BALANCE_LEFT";
		public const string CODENAME_BALANCE_RIGHT = "BALANCE_RIGHT";
		public const string CODENAME_AMPLIFIER_POWER = "AMPLIFIER_POWER";
		public const string CODENAME_AMPLIFIER_BASS_PLUS = "AMPLIFIER_BASS_PLUS";
		public const string CODENAME_AMPLIFIER_BASS_MIN = "AMPLIFIER_BASS_MIN";
		public const string CODENAME_AMPLIFIER_TREBLE_PLUS = "AMPLIFIER_TREBLE_PLUS";
		public const string CODENAME_AMPLIFIER_TREBLE_MIN = "AMPLIFIER_TREBLE_MIN";
		public const string CODENAME_PARTY_MODE = "PARTY_MODE";
		public const string CODENAME_VIDEO_STATUS = "VIDEO_STATUS";
		public const string CODENAME_AUDIO_STATUS = "AUDIO_STATUS";
		public const string CODENAME_MIXED_STATUS = "MIXED_STATUS";
		public const string CODENAME_VIDEO_POLLSTATUS = "VIDEO_POLLSTATUS";
		public const string CODENAME_AUDIO_POLLSTATUS = "AUDIO_POLLSTATUS";
		public const string CODENAME_MIXED_POLLSTATUS = "MIXED_POLLSTATUS";
		/// <summary>
		/// Followed by a number 0 to 100, one code per source an IP amplifier can report.
		/// </summary>
		public const string CODENAME_POLLWHATSON = "POLLWHATSON";
		public const string CODENAME_SONOS_PLAYER = "SONOS_PLAYER";

		public const string SETUPFILE_DELIM = ",";
		public const string SETUPFILE_IP_DELIM = ";";
		public const string SETUPFILE_OTHER_DELIM = ",";

		/// <summary>
		/// The settings file in the data folder, which the reader waits for before it opens a file.
		/// </summary>
		public const string SetupPath = "NbtSettings.ini";
	}
}
