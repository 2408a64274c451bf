namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	/// <summary>
	/// The state of the telnet session to an IP AV device; the values index the status names of
	/// AudioIpSession.
	/// </summary>
	public enum AudioIpConnStatus
	{
		NOT_CONNECTED = 0,
		CONNECTING = 1,
		CONNECTED = 2
	}
}
