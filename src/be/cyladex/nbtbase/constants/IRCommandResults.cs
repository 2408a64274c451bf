namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Result of a command to an IR interface: the byte the interface answers with after the
	/// command byte (InterfaceCommands), and the results the program itself reports when the port
	/// or the code fails before the interface is reached.
	/// </summary>
	public enum IRCommandResults : byte
	{
		SUCCESS = 0,
		CodeAvailable = 1,
		WAITING_FOR_CODE = 2,
		NOTHING_RECORDED = 3,
		CODE_TOO_LONG = 4,
		RECORDING_ALREADY_IN_PROGRESS = 5,
		TIMEOUT = 6,
		NO_REPLY = 7,
		NO_CMD = 8,
		NO_INIT = 9,
		NO_INTERFACE = 10,
		ERR_HWIF = 11,
		ERR_RANGE = 12,
		ERR_TYPE = 13,
		ERR_VERSION = 14,
		TEST_FAIL = 15,
		COM_ERROR = 16,
		COM_TIME_OUT = 17,
		COMMUNICATION_ERROR = 18,
		UNKNOWN_AV_INSTALLER = 19,
		NULL_REFERENCE_CODE_LUIE = 20,
		UNKNOWN_ERROR = 21
	}
}
