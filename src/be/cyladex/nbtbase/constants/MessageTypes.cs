namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Message types as a message stores them: 0 a message shown on the displays.
	/// </summary>
	public static class MessageTypes
	{
		public const int TYPE_BODY = 0;
	}
}
