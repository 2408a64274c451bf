namespace be.cyladex.nbtfile.doip.service
{
	/// <summary>
	/// A part of the installation that serves functions without being a function itself: the
	/// beeper of an input interface or of a screen (function Bel), listed under the key of that
	/// interface or screen.
	/// </summary>
	public class ServiceDevice
	{
		public string Name;
		public int Centrale;

		public ServiceDevice(string name, int centrale)
		{
			Name = name;
			Centrale = centrale;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
