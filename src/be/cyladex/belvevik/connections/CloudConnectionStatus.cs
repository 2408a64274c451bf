namespace be.cyladex.belvevik.connections
{
	/// <summary>
	/// The central unit's own link to the cloud, as its CLOUD_STATUS frame reports it (first byte).
	/// </summary>
	public enum CloudConnectionStatus
	{
		CLOUD_NOT_CONFIGURED,
		CLOUD_CONNECTING,
		CLOUD_CONNECTED,
		CLOUD_DISCONNECTED
	}
}
