namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Message types as a message stores them: 2 is an e-mail (1 an alarm, 0 a plain message).
	/// </summary>
	public static class Message
	{
		public const int Email = 2;
	}
}
