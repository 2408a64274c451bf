namespace SignalInputs
{
	/// <summary>
	/// An input that carries a signal rather than a push button, with every capability of
	/// TTButton; DigitalSignalInput narrows it down.
	/// </summary>
	internal class SignalInput : be.cyladex.nbtfile.doip.TTButton
	{
		public SignalInput()
		{
		}
	}
}
