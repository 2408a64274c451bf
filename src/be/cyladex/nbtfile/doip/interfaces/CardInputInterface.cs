namespace be.cyladex.nbtfile.doip.interfaces
{
	/// <summary>
	/// A card reader: its address is the reader key of the users' access rules.
	/// </summary>
	public class CardInputInterface : AURUSInterface
	{
		/// <summary>
		/// The reader also drives the door (porta) output.
		/// </summary>
		public bool PortaEnabled { get; set; }

		internal CardInputInterface(int kind, bool fillDefaults)
			: base(kind, fillDefaults)
		{
		}

		protected override string GetOptionLine()
		{
			return base.GetOptionLine() + ";" + PortaEnabled;
		}

		protected override void ProcesOptionLineFromNbt(string[] sets, int version, bool fixAudioZoneLoad = false)
		{
			base.ProcesOptionLineFromNbt(sets, version, fixAudioZoneLoad);
			PortaEnabled = ReadBool(sets, 12, PortaEnabled);
		}

		/// <summary>
		/// The name and address, as the reader lists show it.
		/// </summary>
		public override string ToString()
		{
			return Name + " (" + Address + ")";
		}
	}
}
