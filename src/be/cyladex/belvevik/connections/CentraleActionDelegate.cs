namespace be.cyladex.belvevik.connections
{
	/// <summary>
	/// The end of a password action on every unit: the action (CentraleConnector.PWD_*) and the
	/// combined result, 0 for success.
	/// </summary>
	public delegate void CentraleActionDelegate(int option, int result);

	/// <summary>
	/// The end of a password action on one unit: its result, 0 for success, and its connection.
	/// </summary>
	public delegate void ReferencedCentraleActionDelegate(int result, CentraleConnection cc);
}
