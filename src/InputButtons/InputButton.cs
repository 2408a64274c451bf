namespace InputButtons
{
	/// <summary>
	/// A button on an input of an input interface, with every capability of TTButton; kinds such
	/// as DigitalInput narrow it down.
	/// </summary>
	internal class InputButton : be.cyladex.nbtfile.doip.TTButton
	{
		public InputButton()
		{
		}
	}
}
