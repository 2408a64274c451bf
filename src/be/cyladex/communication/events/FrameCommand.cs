namespace be.cyladex.communication.events
{
	/// <summary>
	/// The command byte of a frame that the central unit sends. The requests that Tds_Port writes
	/// as plain numbers (3, 5, 6, 7, 9, 11, 13, 23) keep their own values; these take the others.
	/// UPGRADE and INTERFACE_MESSAGE go both ways.
	/// </summary>
	public enum FrameCommand : byte
	{
		SERVER_TIMESTAMP = 1,
		LOG_MESSAGE = 2,
		LOG_BUFFER = 4,
		FUNCTION_MODE_STATUS = 8,
		UPGRADE = 10,
		KEEP_ALIVE_REPLY = 12,
		INTERFACE_MESSAGE = 14,
		CLOUD_STATUS = 24
	}
}
