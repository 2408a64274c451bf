namespace be.cyladex.nbtfile.classes
{
	/// <summary>
	/// The options of a function selector opened for the Main library. CardSoftID: the condition
	/// and function of an access rule of a card reader.
	/// </summary>
	public enum EAutolightFunctions
	{
		CardSoftID = 0
	}
}
