namespace be.cyladex.belvevik.connections
{
	/// <summary>
	/// The state of a CentraleConnection's link to its central unit. CONNECTED: the link is open
	/// and the handshake under way; RUNNING: the unit answers and takes commands; REFUSED: the
	/// unit's password is not the one of the open file.
	/// </summary>
	public enum ConnectionStatus
	{
		IDLE,
		SEARCHING,
		CONNECTING,
		CONNECTED,
		RUNNING,
		REFUSED
	}
}
