namespace be.cyladex.nbtfile.doip
{
	/// <summary>
	/// The protocol a DALI table drives its ballasts with; the numbers are DaliTable.mProtocol.
	/// </summary>
	public enum DaliDsiDmx
	{
		DALI = 1,
		DSI = 2,
		DMX = 3
	}
}
